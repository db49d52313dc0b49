/*
 * Turns battle touches into camera moves, unit selection and shop-strip actions. Each frame D
 * smooths the touch list, runs the touchState machine in UpdateInput, replays a paid pending order
 * and then applies camera and strip inertia. Press decides what a new touch belongs to, and later
 * frames move the state through taps, pans, pinches, strip scrolling or dragging a market item. A
 * dropped item goes through Use, which checks the target for its item type and then buys it, sends
 * it over the network, or stores it in the CJ held by gesture when the player cannot afford it.
 * The On…Bought/Used handlers then update battle statistics, market-use counts, achievements and
 * sounds.
 */
namespace A
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// touchState, the two touch lists, the velocity fields and gesture are shared by the per-frame
    /// steps, so the order of the calls in D matters.
    /// </summary>
    public sealed class VH
    {
        /// <summary>
        /// When false, D returns at once: no touches are read, no pending order runs and no inertia
        /// is applied.
        /// </summary>
        protected bool enabled;
        /// <summary>
        /// Also backs ScrollEnabled, so the one flag turns off both finger scrolling of the strip
        /// and its coasting.
        /// </summary>
        protected bool scrollInertiaEnabled;
        /// <summary>
        /// Chooses how DragMarketplace positions the dragged item: pinned to the strip's drag
        /// position on one axis, or following the pointer freely.
        /// </summary>
        protected bool relativeDrag;
        protected Battle battle;
        protected ML overlay;
        protected DC scene;
        protected ESide side;
        protected UG item;
        protected EI marketView;
        protected Tutorial tutorial;
        protected UM texts;
        /// <summary>
        /// C copies this into previousSelectedUnit before picking again, so Tap can restore the old
        /// selection when the tap lands on an enemy.
        /// </summary>
        protected W selectedUnit;
        protected W previousSelectedUnit;
        /// <summary>
        /// Changed only inside this class: by UpdateInput, by Press, and by OnItemDropped after
        /// every drop.
        /// </summary>
        protected VH.TH touchState;
        /// <summary>
        /// The point of the latest press. UpdateInput measures drag activation from it while the
        /// state is pressed or panning.
        /// </summary>
        protected ZP touchStartPosition;
        protected ZP touchLastPosition;
        /// <summary>
        /// Pointer movement since the previous frame. In strip-scroll state it is turned into
        /// scrollVelocity.
        /// </summary>
        protected ZP touchDelta;
        protected ZP dragStartPosition;
        protected ZP dragLastPosition;
        protected XP tapTimer;
        protected ZP tapPosition;
        protected XP holdTimer;
        protected ZP holdPosition;
        protected int touchCount;
        /// <summary>
        /// Set while the finger scrolls the strip and decayed in fixed steps by E, which moves the
        /// strip by velocity times frame time.
        /// </summary>
        protected float scrollVelocity;
        protected bool dragging;
        protected bool canDrag;
        protected EGameState gameState;
        /// <summary>
        /// Leftover frame time that is not yet a whole decay step. It carries over between frames
        /// so the decay does not depend on frame rate.
        /// </summary>
        protected XP scrollAccumulator;
        protected OM autoScroll;
        protected bool resetSmoothing;
        /// <summary>
        /// Last smoothed touch positions, matched to currentTouches by index when the touch count
        /// has not changed.
        /// </summary>
        protected List<ZP> previousTouches;
        protected List<ZP> currentTouches;
        /// <summary>
        /// Set when a strip item is pulled out in state G, and cleared by Drop once the drop has
        /// been handled.
        /// </summary>
        protected TJ draggedItem;
        protected V selectedBuilding;
        /// <summary>
        /// Camera speed in world units per second, set by Pan from the last drag frame and decayed
        /// by UpdateCameraInertia after release.
        /// </summary>
        protected Vector3 cameraVelocity;
        /// <summary>
        /// Pivot for inertial rotation and zoom. Pan and the inertia step move it by the same
        /// amount as the camera, and Zoom puts it at the pinch center.
        /// </summary>
        protected Vector3 cameraTarget;
        protected float rotationVelocity;
        /// <summary>
        /// Time carried between frames for the camera decay steps, in the same way as
        /// scrollAccumulator.
        /// </summary>
        protected XP inertiaAccumulator;
        protected float zoomVelocity;
        protected QI effects;
        protected bool inputAllowed;
        /// <summary>
        /// Holds an order that waits for payment. Use replaces it with a new CJ when the player
        /// cannot afford the item, and RunPendingOrder replaces it once the order is handled.
        /// </summary>
        protected CJ gesture;

        /// <summary>
        /// battle must not be null: its shared state supplies texts and side here, and it is passed
        /// to the effects helper.
        /// </summary>
        public VH(Battle battle, DC scene, UG item, ML overlay, EI marketView)
        {
            // The initial flags, timers and list capacities come from VQ lookups, not literals.
            this.enabled = VQ.C(27536) != 0;
            this.scrollInertiaEnabled = VQ.C(27540) != 0;
            this.touchStartPosition = ZP.get_G();
            this.touchLastPosition = ZP.get_G();
            this.touchDelta = ZP.get_G();
            this.dragStartPosition = ZP.get_G();
            this.dragLastPosition = ZP.get_G();
            this.tapTimer = XP.D(VQ.cte(27544));
            this.tapPosition = ZP.get_G();
            this.holdTimer = XP.D(VQ.cte(27548));
            this.holdPosition = ZP.get_G();
            this.canDrag = VQ.C(27552) != 0;
            this.gameState = (EGameState)VQ.C(27556);
            this.scrollAccumulator = XP.D(VQ.cte(27560));
            this.autoScroll = new OM();
            this.resetSmoothing = VQ.C(27564) != 0;
            this.previousTouches = new List<ZP>(VQ.C(27568));
            this.currentTouches = new List<ZP>(VQ.C(27572));
            this.cameraVelocity = Vector3.zero;
            this.cameraTarget = Vector3.zero;
            this.inertiaAccumulator = XP.D(VQ.cte(27576));
            this.inputAllowed = VQ.C(27580) != 0;
            this.battle = battle;
            this.texts = this.battle.Game.SharedState.Texts;
            // side is copied once here, so it does not follow later changes to the shared state's
            // side.
            this.side = this.battle.Game.SharedState.Side;
            this.scene = scene;
            this.item = item;
            this.overlay = overlay;
            this.marketView = marketView;
            this.effects = new QI(battle, marketView);
            this.gesture = new CJ();
        }

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public bool ScrollInertiaEnabled
        {
            get { return this.scrollInertiaEnabled; }
            set { this.scrollInertiaEnabled = value; }
        }

        public bool RelativeDrag
        {
            get { return this.relativeDrag; }
            set { this.relativeDrag = value; }
        }

        public Battle Battle
        {
            get { return this.battle; }
            set { this.battle = value; }
        }

        public ML Overlay
        {
            get { return this.overlay; }
            set { this.overlay = value; }
        }

        public DC Scene
        {
            get { return this.scene; }
            set { this.scene = value; }
        }

        public EI MarketView
        {
            get { return this.marketView; }
            set { this.marketView = value; }
        }

        public W SelectedUnit
        {
            get { return this.selectedUnit; }
            set { this.selectedUnit = value; }
        }

        public W PreviousSelectedUnit
        {
            get { return this.previousSelectedUnit; }
            set { this.previousSelectedUnit = value; }
        }

        /// <summary>
        /// Read-only outside the class. Callers see the state, but only the input code moves it.
        /// </summary>
        public VH.TH TouchState
        {
            get { return this.touchState; }
        }

        public float ScrollVelocity
        {
            get { return this.scrollVelocity; }
            set { this.scrollVelocity = value; }
        }

        /// <summary>
        /// OnItemDropped resets this to OM.bwp after every drop, whether or not the item was
        /// placed.
        /// </summary>
        public OM AutoScroll
        {
            get { return this.autoScroll; }
            set { this.autoScroll = value; }
        }

        public bool InputAllowed
        {
            get { return this.inputAllowed; }
            set { this.inputAllowed = value; }
        }

        public CJ Gesture
        {
            get { return this.gesture; }
            set { this.gesture = value; }
        }

        /// <summary>
        /// Picks the warrior under screen point a. The point is cast through the camera, each
        /// warrior's Bounds.IsHit is tested against the camera point, the hit point and range, and
        /// the candidate that XP.G ranks ahead of the running best (seeded with XP.cmm) is kept. So
        /// at most one warrior is selected, and with no camera, no hit or no candidate selectedUnit
        /// stays null.
        /// </summary>
        public void C(ZP a)
        {
            // The old selection is saved before clearing, so Tap can put it back.
            this.previousSelectedUnit = this.selectedUnit;
            this.selectedUnit = null;
            XP nearest = XP.cmm;
            PB camera = this.scene.Camera;
            if (camera == null)
            {
                return;
            }
            Vector3? hit = camera.ctn(a);
            AQ? point = hit.HasValue ? (AQ?)AQ.C(hit.Value) : null;
            if ((point.HasValue ? 1 : 0) == VQ.C(26092))
            {
                return;
            }
            AQ target = AQ.C(AQ.D(point.Value));
            AQ offset = AQ.T(target, ((L)camera).get_L());
            XP range = offset.G();
            foreach (W unit in this.scene.Warriors)
            {
                if (unit.Bounds.IsHit(((L)camera).get_L(), target, range))
                {
                    XP distance = AQ.T(((L)unit).get_L(), target).G();
                    if (XP.G(distance, nearest))
                    {
                        this.selectedUnit = unit;
                        nearest = distance;
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether touchState is in one of the states tested against VQ values; the ternary
        /// returns a VQ value for two of them and 1 for a third.
        /// </summary>
        public bool G()
        {
            int state = (int)this.touchState;
            return (state == VQ.C(26096) || state == VQ.C(26100) ? VQ.C(26108) : state == VQ.C(26104) ? 1 : 0) != 0;
        }

        /// <summary>
        /// Rebuilds currentTouches from Unity's touches, leaving out touches in the two phases
        /// named by VQ values. When the count matches the previous frame and smoothing is not being
        /// reset, each touch is blended with its previous smoothed value by index; otherwise the
        /// history restarts from the raw positions.
        /// </summary>
        protected void UpdateTouches()
        {
            this.currentTouches.Clear();
            Touch[] touches = Input.touches;
            for (int i = VQ.C(26112); i < touches.Length; i += VQ.C(26128))
            {
                Touch touch = touches[i];
                if ((int)touch.phase != VQ.C(26116) && (int)touch.phase != VQ.C(26120))
                {
                    // Unity reports touch positions from the bottom of the screen, so y is flipped
                    // against Stage.ScreenHeight to count rows from the top like the overlay
                    // pointer.
                    this.currentTouches.Add(ZP.D(new Vector2(touch.position.x, Stage.ScreenHeight - VQ.C(26124) - touch.position.y)));
                }
            }
            if (this.previousTouches.Count > VQ.C(26132) && this.previousTouches.Count == this.currentTouches.Count && !this.resetSmoothing)
            {
                for (int i = VQ.C(26136); i < this.previousTouches.Count; i += VQ.C(26144))
                {
                    // The blended value is written back to the history too, so each frame blends
                    // against the already smoothed position and not the raw one.
                    this.currentTouches[i] = ZP.C(this.previousTouches[i], this.currentTouches[i], XP.D(VQ.cte(26140)));
                    this.previousTouches[i] = this.currentTouches[i];
                }
            }
            else
            {
                // A change in touch count, or resetSmoothing, drops the history so touches are
                // never blended with a finger that has gone.
                this.previousTouches.Clear();
                foreach (ZP touch in this.currentTouches)
                {
                    Vector2 position = ZP.ToVector2(touch);
                    this.previousTouches.Add(ZP.D(position));
                }
            }
        }

        /// <summary>
        /// Builds the pinch for this frame from the current touches. The values are filled only
        /// when the touch count matches the VQ count; otherwise the constructor defaults are
        /// returned. Zoom compares the result with previous to get scale and turn.
        /// </summary>
        protected VH.Pinch ReadPinch(PB camera, VH.Pinch previous)
        {
            VH.Pinch pinch = new VH.Pinch();
            if (this.currentTouches.Count == VQ.C(26148))
            {
                pinch.Touches[VQ.C(26152)] = this.currentTouches[VQ.C(26156)];
                pinch.Touches[VQ.C(26160)] = this.currentTouches[VQ.C(26164)];
                Vector3? hit = camera.ctn(this.currentTouches[VQ.C(26168)]);
                AQ? first = hit.HasValue ? (AQ?)AQ.C(hit.Value) : null;
                hit = camera.ctn(this.currentTouches[VQ.C(26172)]);
                AQ? second = hit.HasValue ? (AQ?)AQ.C(hit.Value) : null;
                if (first.HasValue && second.HasValue)
                {
                    // Center always comes from the unshifted ground hits of both touches. If
                    // either ray misses, Center keeps its default.
                    pinch.Center = AQ.K(AQ.U(first.Value, second.Value), XP.D(VQ.C(26176)));
                    // On the first pinch frame there is no previous pinch, so Distance, Heading
                    // and ScreenDistance come straight from the two hits and serve as the
                    // baseline.
                    if (previous == null)
                    {
                        AQ span = AQ.T(first.Value, second.Value);
                        pinch.Distance = span.G();
                        pinch.Heading = XP.C(XP.D(Global.Math.CalcHeading(ZP.D(span))), CQ.cnc);
                        pinch.ScreenDistance = ZP.K(this.currentTouches[VQ.C(26180)], this.currentTouches[VQ.C(26184)]).G();
                    }
                }
                if (previous != null)
                {
                    // shift is built from the current and the previous touch pairs. Both current
                    // touches are moved by it before casting again, so Distance and Heading are
                    // measured between the shifted hits.
                    ZP shift = ZP.K(ZP.K(ZP.L(this.currentTouches[VQ.C(26188)], this.currentTouches[VQ.C(26192)]), XP.D(VQ.C(26196))), ZP.K(ZP.L(previous.Touches[VQ.C(26200)], previous.Touches[VQ.C(26204)]), XP.D(VQ.C(26208))));
                    hit = camera.ctn(ZP.K(this.currentTouches[VQ.C(26212)], shift));
                    first = hit.HasValue ? (AQ?)AQ.C(hit.Value) : null;
                    hit = camera.ctn(ZP.K(this.currentTouches[VQ.C(26216)], shift));
                    second = hit.HasValue ? (AQ?)AQ.C(hit.Value) : null;
                    // If either shifted ray misses, Distance keeps its default. Zoom checks
                    // Distance with XP.H against zero before dividing by it.
                    if (first.HasValue && second.HasValue)
                    {
                        AQ span = AQ.T(first.Value, second.Value);
                        pinch.Distance = span.G();
                        pinch.Heading = XP.C(XP.D(Global.Math.CalcHeading(ZP.D(span))), XP.D(VQ.cte(26220)));
                        pinch.ScreenDistance = ZP.K(this.currentTouches[VQ.C(26224)], this.currentTouches[VQ.C(26228)]).G();
                    }
                }
            }
            return pinch;
        }

        /// <summary>
        /// Coasts the camera after release. Each velocity is decayed in fixed steps and then
        /// applied for the elapsed time as a move, a rotation about cameraTarget and a zoom toward
        /// it. While touchState is one of three VQ-named states the camera is left to the finger
        /// and nothing coasts.
        /// </summary>
        protected void UpdateCameraInertia(XP elapsed)
        {
            PB camera = this.scene.Camera;
            if (camera == null || (int)this.touchState == VQ.C(26232) || (int)this.touchState == VQ.C(26236) || (int)this.touchState == VQ.C(26240))
            {
                return;
            }
            // The step length comes from InertialMovementUpdateFrequency. For example, if the step
            // were 0.02 and 0.05 passed, two decay steps would run and 0.01 would carry over.
            XP step = XP.D(XP.D(VQ.cte(26244)), Global.Consts.Battle.Camera.InertialMovementUpdateFrequency);
            this.inertiaAccumulator = XP.E(this.inertiaAccumulator, elapsed);
            while (XP.IsGreaterOrEqual(this.inertiaAccumulator, step))
            {
                // Each factor depends on the velocity's own magnitude, with constants from VQ, so
                // the damping changes with speed.
                this.cameraVelocity *= VQ.cte(26248) / (VQ.cte(26252) + this.cameraVelocity.magnitude / VQ.cte(26256));
                this.rotationVelocity *= VQ.cte(26260) / (VQ.cte(26264) + Mathf.Abs(this.rotationVelocity) / VQ.cte(26268));
                this.zoomVelocity *= VQ.cte(26272) / (VQ.cte(26276) + Mathf.Abs(this.zoomVelocity) / VQ.cte(26280));
                this.inertiaAccumulator = XP.F(this.inertiaAccumulator, step);
            }
            camera.N(AQ.C(this.cameraVelocity * elapsed.dfh()));
            // The pivot moves with the camera, so rotation and zoom inertia keep turning about the
            // same ground point.
            this.cameraTarget += this.cameraVelocity * elapsed.dfh();
            // Negated here, so Zoom stores rotationVelocity with the opposite sign of the finger's
            // turn.
            camera.M(XP.C(XP.D(-this.rotationVelocity), elapsed), AQ.C(this.cameraTarget));
            XP distance = AQ.T(((L)camera).get_L(), AQ.C(this.cameraTarget)).G();
            XP zoomed = XP.E(distance, XP.C(XP.D(this.zoomVelocity), elapsed));
            // factor compares the zoom-adjusted distance with the current camera-to-pivot distance
            // and is applied through camera.L, the same call Zoom uses with its pinch ratio.
            XP factor = XP.D(zoomed, distance);
            camera.L(factor, AQ.C(this.cameraTarget));
        }

        /// <summary>
        /// Moves the dragged item to follow the pointer. In relative mode x stays at the strip's
        /// TargetDragPos and y is computed by CQ.E from the pointer, the target and the strip's
        /// cwa() position.
        /// </summary>
        protected void DragMarketplace(ZP position)
        {
            if (this.relativeDrag)
            {
                ZP target = this.marketView.TargetDragPos;
                int x = XP.C(target.cmr);
                int y = XP.C(CQ.E(XP.D(XP.C(position.cms)), this.marketView.TargetDragPos.cms, XP.D(XP.C(this.marketView.cwa().cms))));
                ((Marketplace)this.marketView).D(x, y);
            }
            else
            {
                ((Marketplace)this.marketView).C(XP.C(position.cmr), XP.C(position.cms));
            }
        }

        /// <summary>
        /// Decides whether a spell dropped at target has a valid unit nearby. The spell's side
        /// selects which units are scanned, and the first unit that passes ends the scan with found
        /// set to a VQ value. Spells outside the listed cases keep the initial VQ value.
        /// </summary>
        protected bool IsSpellTargetInRange(TJ item, AQ target)
        {
            bool found = VQ.C(27148) != 0;
            ESpell spell = Marketplace.D(item.get_C());
            ESide spellSide = FJ.cxj(spell);
            XP radius = this.battle.ItemManager.D(spell);
            // Cases are relative to a VQ base value. Case 3 runs the same scan as the group above
            // it but with its own VQ constants.
            switch ((int)spell - VQ.C(27152))
            {
                case 0:
                case 1:
                case 2:
                case 4:
                case 5:
                case 6:
                    foreach (BC unit in this.battle.Game.World.Rules.C(spellSide))
                    {
                        XP reach = XP.E(radius, ((W)unit).Radius);
                        XP reachSquared = XP.C(reach, reach);
                        // A unit counts only if its Health passes the XP.H check and get_P() is
                        // false. The offset test compares offset.H() with reachSquared, which is
                        // built from the spell radius and the unit's Radius.
                        if (XP.H(((W)unit).Health, XP.D(VQ.cte(27156))) && !unit.get_P())
                        {
                            AQ offset = AQ.T(((L)unit).get_L(), target);
                            if (XP.IsLessOrEqual(offset.H(), reachSquared))
                            {
                                found = VQ.C(27160) != 0;
                                // break leaves only the foreach; the switch's own break follows.
                                break;
                            }
                        }
                    }
                    break;
                case 3:
                    foreach (BC unit in this.battle.Game.World.Rules.C(spellSide))
                    {
                        XP reach = XP.E(radius, ((W)unit).Radius);
                        XP reachSquared = XP.C(reach, reach);
                        if (XP.H(((W)unit).Health, XP.D(VQ.cte(27164))) && !unit.get_P())
                        {
                            AQ offset = AQ.T(((L)unit).get_L(), target);
                            if (XP.IsLessOrEqual(offset.H(), reachSquared))
                            {
                                found = VQ.C(27168) != 0;
                                break;
                            }
                        }
                    }
                    break;
                case 7:
                    // This case scans get_C() without the side filter and requires unit.Info.czq()
                    // instead of the health and get_P checks.
                    foreach (BC unit in this.battle.Game.World.Rules.get_C())
                    {
                        XP reach = XP.E(radius, ((W)unit).Radius);
                        XP reachSquared = XP.C(reach, reach);
                        if (unit.Info.czq() && XP.IsLessOrEqual(AQ.T(((L)unit).get_L(), target).H(), reachSquared))
                        {
                            found = VQ.C(27172) != 0;
                            break;
                        }
                    }
                    break;
            }
            return found;
        }

        /// <summary>
        /// Records a successful spell use: battle count, last-battle use per market item and a
        /// sound. Two specific spells keep their own counters, and each use at or above the VQ
        /// threshold adds to an achievement again.
        /// </summary>
        protected void OnSpellUsed(ESpell spell)
        {
            EMarketplaceItem marketItem = Marketplace.C(spell);
            this.battle.BattleStatistics.OB += VQ.C(27176);
            this.battle.Game.SharedState.LastBattleMarketItemUses[(int)marketItem] += VQ.C(27180);
            this.battle.Game.SoundPlayer.PlayOneShot(this.battle.m_sndBoughtEnchantment);
            if ((int)spell == VQ.C(27184))
            {
                this.battle.BattleStatistics.UB += VQ.C(27192);
                if (this.battle.BattleStatistics.UB >= VQ.C(27196))
                {
                    // V, W and Z are the Mercenary, Knight and Paladin counters that
                    // OnWarriorBought increments, so this achievement also depends on those
                    // purchases.
                    bool mercenaries = this.battle.BattleStatistics.V == VQ.C(27200);
                    bool knights = this.battle.BattleStatistics.W == VQ.C(27204);
                    bool paladins = this.battle.BattleStatistics.Z == VQ.C(27208);
                    if (mercenaries && knights && paladins)
                    {
                        Achievement achievement = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27212));
                        achievement.set_D(achievement.get_D() + VQ.C(27216));
                    }
                }
            }
            else if ((int)spell == VQ.C(27188))
            {
                this.battle.BattleStatistics.VB += VQ.C(27220);
                if (this.battle.BattleStatistics.VB >= VQ.C(27224))
                {
                    Achievement achievement = this.battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(27228));
                    achievement.set_D(achievement.get_D() + VQ.C(27232));
                }
            }
        }

        /// <summary>
        /// Finds a building of the enchantment's side whose Soul.E accepts the enchantment and
        /// whose distance to target, from G() and not squared, is within the enchantment radius
        /// extended by the building's Radius. The first match wins.
        /// </summary>
        protected bool IsEnchantmentTargetInRange(EEnchantment enchantment, AQ target)
        {
            bool found = VQ.C(27236) != 0;
            ESide enchantmentSide = FJ.cxi(enchantment);
            XP radius = this.battle.ItemManager.D(enchantment);
            foreach (V building in this.battle.Game.World.Timers.C(enchantmentSide))
            {
                IL soul = building.Soul;
                if (soul.E(enchantment) && XP.IsLessOrEqual(AQ.T(((L)building).get_L(), target).G(), XP.E(radius, ((W)building).Radius)))
                {
                    found = VQ.C(27240) != 0;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Records an enchantment use. Counts and an achievement come first (the achievement only
        /// when the battle has no intro), and two specific enchantments add to their own counters
        /// and threshold achievements.
        /// </summary>
        protected void OnEnchantmentUsed(EEnchantment enchantment)
        {
            EMarketplaceItem marketItem = Marketplace.C(enchantment);
            this.battle.Game.SharedState.LastBattleMarketItemUses[(int)marketItem] += VQ.C(27244);
            this.battle.BattleStatistics.PB += VQ.C(27248);
            // The sound index is picked by the player's side: one side maps the market item
            // through cxu, the other through cxt, and the result indexes m_sndEnchantments.
            int sound = (int)((int)this.side != VQ.C(27252) ? (EOrderPowerup)Marketplace.cxu(marketItem) : Marketplace.cxt(marketItem));
            this.battle.Game.SoundPlayer.PlayOneShot(this.battle.m_sndEnchantments[sound]);
            if (!this.battle.HasBattleIntro)
            {
                Achievement achievement = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27256));
                achievement.set_D(achievement.get_D() + VQ.C(27260));
            }
            if ((int)enchantment == VQ.C(27264))
            {
                this.battle.BattleStatistics.WB += VQ.C(27272);
                if (this.battle.BattleStatistics.WB >= VQ.C(27276))
                {
                    Achievement achievement = this.battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(27280));
                    achievement.set_D(achievement.get_D() + VQ.C(27284));
                }
            }
            else if ((int)enchantment == VQ.C(27268))
            {
                this.battle.BattleStatistics.ZB += VQ.C(27288);
                if (this.battle.BattleStatistics.ZB >= VQ.C(27292))
                {
                    Achievement achievement = this.battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(27296));
                    achievement.set_D(achievement.get_D() + VQ.C(27300));
                }
            }
        }

        /// <summary>
        /// Records a bought warrior. The market-use count is kept only for warriors of the player's
        /// own side, the two VQ-named warriors skip the general count and achievements, and the
        /// per-type counters feed the spell achievement in OnSpellUsed.
        /// </summary>
        protected void OnWarriorBought(EWarrior warrior)
        {
            ESide warriorSide = FJ.cxf(warrior);
            EMarketplaceItem marketItem = Marketplace.C(warrior);
            if (warriorSide == this.battle.Game.SharedState.Side)
            {
                this.battle.Game.SharedState.LastBattleMarketItemUses[(int)marketItem] += VQ.C(27304);
            }
            if ((int)warrior != VQ.C(27308) && (int)warrior != VQ.C(27312))
            {
                this.battle.BattleStatistics.DB += VQ.C(27316);
                // The three achievements are added only when battle.G() is false.
                if (!this.battle.G())
                {
                    Achievement first = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27320));
                    first.set_D(first.get_D() + VQ.C(27324));
                    Achievement second = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27328));
                    second.set_D(second.get_D() + VQ.C(27332));
                    Achievement third = this.battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(27336));
                    third.set_D(third.get_D() + VQ.C(27340));
                }
                V building = this.battle.Game.World.Timers.ctt((ELevelObj)VQ.C(27344));
                if (building != null)
                {
                    // Prisoners and freed prisoners of the building found by ctt are added
                    // together, so freeing a prisoner keeps the total unchanged.
                    int count = building.Soul.Prisoners.get_C().Count + building.Soul.FreedPrisoners.get_C().Count;
                    if (count >= VQ.C(27348))
                    {
                        Achievement achievement = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27352));
                        achievement.set_D(achievement.get_D() + VQ.C(27356));
                    }
                }
            }
            switch (warrior)
            {
                case EWarrior.Mercenary:
                    this.battle.BattleStatistics.V += VQ.C(27360);
                    break;
                case EWarrior.Knight:
                    this.battle.BattleStatistics.W += VQ.C(27364);
                    break;
                case EWarrior.Paladin:
                    this.battle.BattleStatistics.Z += VQ.C(27368);
                    break;
                case EWarrior.Goblin:
                    this.battle.BattleStatistics.AB += VQ.C(27372);
                    break;
                case EWarrior.Orc:
                    this.battle.BattleStatistics.BB += VQ.C(27376);
                    break;
                case EWarrior.Mutant:
                    this.battle.BattleStatistics.CB += VQ.C(27380);
                    break;
            }
            this.battle.Game.SoundPlayer.PlayOneShot(this.battle.m_sndBoughtWarrior);
        }

        /// <summary>
        /// Finishes every drag, placed or not. A placed item is charged through battle.G with its
        /// resource and TargetCost and is handed a start position. Then the strip's drag flag, the
        /// strip selection, touchState, selection, auto-scroll and the placing effects are all
        /// reset.
        /// </summary>
        protected void OnItemDropped(TJ item, bool placed)
        {
            if (placed)
            {
                ZP position = item.Position;
                this.battle.BattleStatistics.SB += VQ.C(27384);
                // For items other than the two VQ-named types, the position is taken from the
                // selected unit projected to the screen with its cmw replaced. OnBuildingBought
                // sets selectedUnit to the target building just before, so building purchases
                // start from that building.
                if ((int)item.ItemType != VQ.C(27388) && (int)item.ItemType != VQ.C(27392) && this.selectedUnit != null)
                {
                    AQ unitPosition = ((L)this.selectedUnit).get_L();
                    unitPosition.cmw = XP.D(VQ.C(27396));
                    AQ? screenPosition = this.scene.Camera.L(unitPosition);
                    // If the projection fails, the item keeps its own drop position.
                    if (screenPosition.HasValue)
                    {
                        AQ value = screenPosition.Value;
                        position = new ZP(value.cmu, value.cmv);
                    }
                }
                this.battle.G(item.ItemResource, XP.D(item.TargetCost));
                item.D(position);
            }
            else
            {
                // The snap sound plays only when the item goes back to the strip.
                this.battle.Game.SoundPlayer.PlayOneShot(this.battle.m_sndItemSnap);
            }
            if (((Marketplace)this.marketView).DraggedItem != null)
            {
                ((Marketplace)this.marketView).DraggedItem.set_C(VQ.C(27400) != 0);
            }
            this.marketView.cxq();
            // Always reset, so a drop or a replayed order ends whatever gesture was in progress.
            this.touchState = (VH.TH)VQ.C(27404);
            this.selectedUnit = null;
            this.autoScroll.set_C(OM.bwp);
            this.effects.I();
        }

        /// <summary>
        /// Looks up the prefab for type through battle.G and places it on the existing building;
        /// the return value reports whether that placement succeeded.
        /// </summary>
        private bool PlaceBuilding(TJ item, V building, ELevelObj type)
        {
            GameObject prefab = this.battle.G(type);
            bool placed = this.battle.G(prefab, building);
            return placed;
        }

        /// <summary>
        /// Scans the buildings of the VQ-named side. It returns one VQ value as soon as a building
        /// has LevelObj 0 or a level below LevelCap, and the other VQ value only when every
        /// building passes.
        /// </summary>
        protected bool CheckBuildingLevels()
        {
            foreach (V building in this.battle.Game.World.Timers.C((ESide)VQ.C(27408)))
            {
                if ((int)building.LevelObj == 0 || building.Soul.Level < Global.Consts.Battle.LevelObjs.LevelUp.LevelCap)
                {
                    return VQ.C(27412) != 0;
                }
            }
            return VQ.C(27416) != 0;
        }

        /// <summary>
        /// Records a building purchase and selects the building so OnItemDropped can anchor the
        /// effect on it. sameType separates buying the type the building already has from changing
        /// it to a new type; the per-type counters, except cases 0 and 5, count only changes.
        /// </summary>
        protected void OnBuildingBought(ELevelObj type, V building)
        {
            this.selectedUnit = building;
            bool sameType = building.LevelObj == type;
            if (!sameType)
            {
                this.battle.BattleStatistics.NB += VQ.C(27420);
                if (!this.battle.G())
                {
                    Achievement first = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27424));
                    first.set_D(first.get_D() + VQ.C(27428));
                    Achievement second = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27432));
                    second.set_D(second.get_D() + VQ.C(27436));
                    Achievement third = this.battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(27440));
                    third.set_D(third.get_D() + VQ.C(27444));
                }
            }
            else
            {
                if (!this.battle.HasBattleIntro)
                {
                    Achievement achievement = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27448));
                    achievement.set_D(achievement.get_D() + VQ.C(27452));
                }
                // Checked only in multiplayer and only while the achievement from the first VQ
                // lookup reports E() as false, so CheckBuildingLevels is skipped once that
                // achievement is done.
                if (this.battle.Multiplayer && !this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27456)).E() && this.CheckBuildingLevels())
                {
                    Achievement achievement = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27460));
                    achievement.set_D(achievement.get_D() + VQ.C(27464));
                }
            }
            // Cases are relative to a VQ base value. Cases 0 and 5 count every purchase, and the
            // others count only type changes.
            switch ((int)type - VQ.C(27468))
            {
                case 0:
                    this.battle.BattleStatistics.EB += VQ.C(27472);
                    break;
                case 5:
                    this.battle.BattleStatistics.FB += VQ.C(27476);
                    break;
                case 1:
                    if (!sameType)
                    {
                        this.battle.BattleStatistics.GB += VQ.C(27480);
                    }
                    break;
                case 2:
                    if (!sameType)
                    {
                        this.battle.BattleStatistics.HB += VQ.C(27484);
                    }
                    break;
                case 3:
                    if (!sameType)
                    {
                        this.battle.BattleStatistics.IB += VQ.C(27488);
                    }
                    break;
                case 4:
                    if (!sameType)
                    {
                        this.battle.BattleStatistics.JB += VQ.C(27492);
                        // Each purchase at or past the threshold adds to the achievement again.
                        if (this.battle.BattleStatistics.JB >= VQ.C(27496))
                        {
                            Achievement achievement = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(27500));
                            achievement.set_D(achievement.get_D() + VQ.C(27504));
                        }
                    }
                    break;
                case 6:
                    if (!sameType)
                    {
                        this.battle.BattleStatistics.KB += VQ.C(27508);
                    }
                    break;
                case 7:
                    if (!sameType)
                    {
                        this.battle.BattleStatistics.LB += VQ.C(27512);
                    }
                    break;
                case 8:
                    if (!sameType)
                    {
                        this.battle.BattleStatistics.MB += VQ.C(27516);
                    }
                    break;
            }
            this.battle.Game.SoundPlayer.PlayOneShot(this.battle.m_sndBoughtBuilding);
        }

        public void E(XP a)
        {
            if (this.scrollInertiaEnabled)
            {
                XP step = XP.D(XP.D(VQ.cte(27520)), Global.Consts.Battle.Marketplace.AutoScrollUpdateFrequency);
                this.scrollAccumulator = XP.E(this.scrollAccumulator, a);
                while (XP.IsGreaterOrEqual(this.scrollAccumulator, step))
                {
                    // The damping factor depends on the current speed, with constants from VQ, in
                    // the same form as the camera inertia.
                    float velocity = this.scrollVelocity * VQ.cte(27524) / (VQ.cte(27528) + Mathf.Abs(this.scrollVelocity) / VQ.cte(27532));
                    this.scrollVelocity = velocity;
                    this.scrollAccumulator = XP.F(this.scrollAccumulator, step);
                }
                ((Marketplace)this.marketView).E(this.scrollVelocity * a.dfh());
            }
        }

        /// <summary>
        /// One frame of a two-finger gesture. Zoom keeps the previous frame's Pinch and divides and
        /// subtracts against the new one.
        /// </summary>
        protected sealed class Pinch
        {
            protected List<ZP> touches;
            protected AQ center;
            protected XP distance;
            protected XP heading;
            protected XP screenDistance;

            /// <summary>
            /// Two placeholder touches are added so ReadPinch can write both slots by index.
            /// </summary>
            public Pinch()
            {
                this.touches = new List<ZP>(VQ.C(27584));
                this.center = AQ.get_K();
                this.distance = XP.D(VQ.cte(27588));
                this.heading = XP.D(VQ.cte(27592));
                this.screenDistance = XP.D(VQ.cte(27596));
                this.touches.Add(ZP.get_G());
                this.touches.Add(ZP.get_G());
            }

            public List<ZP> Touches
            {
                get { return this.touches; }
                set { this.touches = value; }
            }

            public AQ Center
            {
                get { return this.center; }
                set { this.center = value; }
            }

            public XP Distance
            {
                get { return this.distance; }
                set { this.distance = value; }
            }

            public XP Heading
            {
                get { return this.heading; }
                set { this.heading = value; }
            }

            public XP ScreenDistance
            {
                get { return this.screenDistance; }
                set { this.screenDistance = value; }
            }
        }

        /// <summary>
        /// Several checks cast VQ values to this enum (G, UpdateCameraInertia, OnItemDropped), so
        /// renumbering the members changes those tests.
        /// </summary>
        public enum TH
        {
            C = 0,
            D = 1,
            E = 2,
            F = 3,
            G = 4,
            H = 5,
            I = 6,
            J = 7,
            K = 8,
            L = 9
        }

        // Caller names (accessor style of A/OD.cs) and the switches the intro, the tutorial and
        // the battle GUI set.
        [System.Runtime.CompilerServices.SpecialName]
        public W get_C()
        {
            return this.selectedUnit;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(W value)
        {
            this.selectedUnit = value;
        }

        /// <summary>
        /// Overloaded on the parameter type: a float sets the strip scroll velocity, not the
        /// selection.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(float value)
        {
            this.scrollVelocity = value;
        }

        /// <summary>
        /// Per-frame step called by Battle: reads the touches, then runs the camera and the
        /// shop-strip inertia. Nothing runs while input is disabled.
        /// </summary>
        public void D(XP a)
        {
            if (!this.enabled)
            {
                return;
            }
            // Touches are smoothed even while the overlay blocks input, so the history is current
            // when input resumes.
            this.UpdateTouches();
            // While the intro's overlay swallows touches (BK.BlocksInput) the battle reads none.
            if (this.battle.Overlay == null || !this.battle.Overlay.BlocksInput)
            {
                this.UpdateInput(a);
            }
            // Runs after the touch step and before inertia, so an order handled this frame is
            // placed before the camera coasts.
            this.RunPendingOrder();
            // Inertia still runs while input is blocked, so a fling started before the block
            // finishes coasting.
            this.UpdateCameraInertia(a);
            this.E(a);
        }

        // The per-frame touch dispatch. touchState letters
        // as used here: C idle, D pressed on the field, E panning, F pinching, G holding a strip
        // item, H dragging an item, I scrolling the strip, J a press that belongs to someone else.
        protected VH.Pinch pinch;

        /// <summary>
        /// camera may be null. Pan and Zoom check it, and Drop treats a missing camera as a miss.
        /// </summary>
        protected void UpdateInput(XP a)
        {
            PB camera = this.scene.Camera;
            ZP pointer = this.overlay.get_C();
            this.touchCount = this.currentTouches.Count;
            // Measured against the pointer stored at the end of the previous call.
            this.touchDelta = pointer - this.touchLastPosition;
            bool down = this.overlay.IsDown;
            this.tapTimer = this.tapTimer + a;
            switch (this.touchState)
            {
                case VH.TH.C:
                    if (down)
                    {
                        this.Press(pointer);
                    }
                    break;
                case VH.TH.D:
                case VH.TH.E:
                    if (!down)
                    {
                        // A tap needs the press to end without ever passing the activation
                        // distance, because moving past it switches the state to panning.
                        if (this.touchState == VH.TH.D && this.TapEnabled)
                        {
                            this.Tap(pointer);
                        }
                        this.touchState = VH.TH.C;
                    }
                    else if (this.touchCount >= 2)
                    {
                        this.pinch = null;
                        this.touchState = VH.TH.F;
                    }
                    else if (this.touchState == VH.TH.E || (pointer - this.touchStartPosition).G() > Global.Consts.UI.Drag.ActivationDistance)
                    {
                        this.touchState = VH.TH.E;
                        this.Pan(camera, pointer, a);
                    }
                    break;
                case VH.TH.F:
                    if (!down || this.touchCount < 2)
                    {
                        this.pinch = null;
                        // If one finger lifts, the press moves to state J, which waits for full
                        // release, so the remaining finger does not start a pan.
                        this.touchState = down ? VH.TH.J : VH.TH.C;
                    }
                    else
                    {
                        this.Zoom(camera, a);
                    }
                    break;
                case VH.TH.G:
                    if (!down)
                    {
                        // Released without moving far enough: the strip selection is cleared and
                        // nothing is bought.
                        this.marketView.cxq();
                        this.touchState = VH.TH.C;
                    }
                    else if ((pointer - this.dragStartPosition).G() > Global.Consts.UI.Drag.ActivationDistance)
                    {
                        ZP moved = pointer - this.dragStartPosition;
                        // Pulled out of the strip (more up or down than sideways) the item is
                        // dragged; moved along it, the strip scrolls.
                        if (this.DragEnabled && CQ.I(moved.cms) > CQ.I(moved.cmr))
                        {
                            // The strip's current entry becomes the dragged item.
                            this.draggedItem = this.marketView.F();
                            this.draggedItem.set_C(true);
                            this.dragging = true;
                            this.touchState = VH.TH.H;
                            this.effects.StartPlacing();
                        }
                        else
                        {
                            this.marketView.cxq();
                            this.touchState = VH.TH.I;
                        }
                    }
                    break;
                case VH.TH.H:
                    // Runs on the release frame too, so entry.Position is current when Drop casts
                    // it.
                    this.DragMarketplace(pointer);
                    this.effects.Tick(a);
                    if (!down)
                    {
                        // Drop ends in OnItemDropped, which resets touchState.
                        this.Drop(camera, this.draggedItem);
                    }
                    break;
                case VH.TH.I:
                    if (!down)
                    {
                        this.touchState = VH.TH.C;
                    }
                    else if (XP.H(a, XP.D(0)))
                    {
                        // The strip follows the finger through the inertia step (E), which keeps
                        // the last speed after release.
                        this.scrollVelocity = this.touchDelta.cmr.dfh() / a.dfh();
                    }
                    break;
                default:
                    // State J and any other state ignore movement until every finger lifts.
                    if (!down)
                    {
                        this.touchState = VH.TH.C;
                    }
                    break;
            }
            this.touchLastPosition = pointer;
        }

        /// <summary>
        /// Starts a new gesture. Pointer bookkeeping is reset and the camera and strip flings stop.
        /// The touch then goes, in this order, to a HUD button, to a strip item, to the strip
        /// background, or to the battlefield.
        /// </summary>
        protected void Press(ZP pointer)
        {
            this.touchStartPosition = pointer;
            this.touchLastPosition = pointer;
            this.tapPosition = pointer;
            this.tapTimer = XP.D(0);
            this.scrollVelocity = 0f;
            this.cameraVelocity = Vector3.zero;
            int x = this.overlay.PosX;
            int y = this.overlay.PosY;
            // A press on a HUD button is the buttons' own.
            if (this.item.C(x, y) != null)
            {
                this.touchState = VH.TH.J;
                return;
            }
            if (this.marketView.D(x, y))
            {
                // The entry is read before the lock check, so a locked item opens its panel
                // without being dragged.
                TJ entry = this.marketView.F();
                this.dragStartPosition = pointer;
                this.touchState = VH.TH.G;
                // A locked item offers its unlock, one the player cannot pay for the missing
                // resource.
                if (entry.Locked)
                {
                    this.marketView.cxq();
                    this.touchState = VH.TH.J;
                    this.battle.BattleGUI.ShowUnlockPanel(entry);
                }
                return;
            }
            // A press on the strip outside an item scrolls it only when scrolling is enabled;
            // otherwise it is ignored until release. Only a press that the strip reports as Close
            // reaches the field.
            this.touchState = this.marketView.C(x, y) != EMarketplaceSelect.Close ? (this.ScrollEnabled ? VH.TH.I : VH.TH.J) : VH.TH.D;
        }

        /// <summary>
        /// Handles a tap on the field through the pick in C. An enemy does not change the
        /// selection; an own unit is kept only if the selecting switches allow its kind.
        /// battle.AB() runs for every non-enemy outcome, including no unit.
        /// </summary>
        protected void Tap(ZP pointer)
        {
            this.C(pointer);
            W unit = this.selectedUnit;
            if (unit != null && unit.get_L() != this.side)
            {
                // An enemy is marked (or unmarked) as the warriors' target, not selected.
                this.selectedUnit = this.previousSelectedUnit;
                if (this.TargetingEnabled)
                {
                    this.battle.J(unit);
                }
                return;
            }
            if (unit != null && (!this.SelectingEnabled || (unit is V ? !this.BuildingsEnabled : !this.WarriorsEnabled)))
            {
                this.selectedUnit = null;
            }
            // Called also when the selection was cleared or nothing was hit.
            this.battle.AB();
        }

        /// <summary>
        /// Drags the ground under the finger. Both the previous and the current pointer are cast,
        /// and the camera moves by their difference. Example: hits at (10,0,5) then (12,0,5) move
        /// the camera by (-2,0,0), and over 0.02 s give a velocity of (-100,0,0) for the release
        /// fling.
        /// </summary>
        protected void Pan(PB camera, ZP pointer, XP a)
        {
            // With panning switched off the state still becomes panning, so the press can no
            // longer end as a tap.
            if (camera == null || !this.Options.PanEnabled)
            {
                return;
            }
            Vector3? from = camera.ctn(this.touchLastPosition);
            Vector3? to = camera.ctn(pointer);
            if (from.HasValue && to.HasValue)
            {
                Vector3 move = from.Value - to.Value;
                camera.N(AQ.C(move));
                this.cameraTarget += move;
                if (XP.H(a, XP.D(0)))
                {
                    this.cameraVelocity = move / a.dfh();
                }
            }
        }

        /// <summary>
        /// Applies one pinch frame. The scale passed to camera.L is the previous Distance over the
        /// new one: fingers spreading from 4 to 5 apart give 0.8. The rotation is the heading
        /// difference, both about the pinch center.
        /// </summary>
        protected void Zoom(PB camera, XP a)
        {
            if (camera == null)
            {
                return;
            }
            VH.Pinch now = this.ReadPinch(camera, this.pinch);
            // Nothing is applied on the baseline frame, and with zoom disabled the baseline still
            // moves each frame, so enabling zoom later does not jump.
            if (this.pinch != null && this.Options.ZoomEnabled && XP.H(now.Distance, XP.D(0)))
            {
                this.cameraTarget = AQ.D(now.Center);
                camera.L(this.pinch.Distance / now.Distance, now.Center);
                XP turn = now.Heading - this.pinch.Heading;
                camera.M(turn, now.Center);
                if (XP.H(a, XP.D(0)))
                {
                    // Stored negated because UpdateCameraInertia rotates by the negated velocity.
                    // For example, a turn of 0.1 in 0.05 stores -2, and the inertia keeps turning
                    // the same way.
                    this.rotationVelocity = -(turn / a).dfh();
                }
            }
            this.pinch = now;
        }

        /// <summary>
        /// The item is let go: over a valid target it is bought and used (or, short of resources,
        /// the order waits in State while the buy-resource panel is open); otherwise it snaps back.
        /// </summary>
        protected void Drop(PB camera, TJ entry)
        {
            this.effects.StopPlacing();
            this.dragging = false;
            // No camera or a missed ray counts as an invalid drop, and the item snaps back.
            Vector3? hit = camera == null ? null : camera.ctn(entry.Position);
            // Use runs only when the ray hit; paid is false, so an unaffordable item records a
            // pending order.
            bool placed = hit.HasValue && this.Use(entry, AQ.C(hit.Value), false);
            this.OnItemDropped(entry, placed);
            // Cleared after OnItemDropped, which still reads the strip's own dragged item.
            this.draggedItem = null;
        }

        /// <summary>
        /// Carries out a dropped or replayed order. Each item type first checks its target and
        /// returns false if it is invalid. If the player cannot afford the item, the order is
        /// stored in a new CJ and the unlock panel opens. Otherwise the order goes to the network
        /// manager in multiplayer, or is applied to the battle, and the matching statistics handler
        /// runs.
        /// </summary>
        protected bool Use(TJ entry, AQ target, bool paid)
        {
            // paid skips the resource check, which is how RunPendingOrder replays an order after
            // the missing resource was bought.
            bool afford = paid || entry.G();
            switch (entry.ItemType)
            {
                case EMarketplaceItemType.Building:
                {
                    ELevelObj type = Marketplace.cxy(entry.ItemName);
                    V building = this.battle.Game.World.Timers.C(ZP.D(AQ.D(target)), FJ.cxc(type));
                    // A building accepts drops within its Radius plus IconDropDistance. With a
                    // radius of 2 and a distance of 1.5, drops up to 3.5 away are accepted.
                    XP reach = building == null ? XP.D(0) : ((W)building).Radius + Global.Consts.Battle.LevelObjs.LevelUp.IconDropDistance;
                    if (building == null || (ZP.D(AQ.D(target)) - ZP.D(AQ.D(((L)building).get_L()))).G() > reach || !this.battle.G(building, type) || (this.battle.G() && !building.Selectable))
                    {
                        return false;
                    }
                    if (!afford)
                    {
                        // Storing a new CJ replaces any order still waiting.
                        this.gesture = new CJ { C = new CJ.YI(entry, building, type) };
                        break;
                    }
                    if (this.battle.Multiplayer)
                    {
                        // In multiplayer the order is sent and counted as done without a local
                        // placement result.
                        this.battle.NetworkManager.C(type, target);
                    }
                    else if (!this.PlaceBuilding(entry, building, type))
                    {
                        return false;
                    }
                    this.OnBuildingBought(type, building);
                    return true;
                }
                case EMarketplaceItemType.Warrior:
                {
                    EWarrior warrior = Marketplace.cxx(entry.ItemName);
                    // Warriors are placed through their side's castle; with no castle the drop
                    // fails.
                    V home = this.battle.Game.World.Timers.ctt(FJ.cxf(warrior) == ESide.Order ? ELevelObj.OrderCastle : ELevelObj.ChaosCastle);
                    if (home == null)
                    {
                        return false;
                    }
                    if (!afford)
                    {
                        this.gesture = new CJ { bca = new CJ.ZI(entry, target, home) };
                        break;
                    }
                    if (this.battle.Multiplayer)
                    {
                        this.battle.NetworkManager.C(warrior, target);
                    }
                    else if (!this.battle.G(warrior, target, home))
                    {
                        return false;
                    }
                    this.OnWarriorBought(warrior);
                    return true;
                }
                case EMarketplaceItemType.Enchantment:
                {
                    EEnchantment enchantment = Marketplace.cxw(entry.ItemName);
                    if (!this.IsEnchantmentTargetInRange(enchantment, target))
                    {
                        return false;
                    }
                    if (!afford)
                    {
                        this.gesture = new CJ { bcb = new CJ.AJ(entry, enchantment, target) };
                        break;
                    }
                    if (this.battle.Multiplayer)
                    {
                        this.battle.NetworkManager.C(enchantment, target);
                    }
                    else
                    {
                        // The local call has no result check, so after the range test the
                        // enchantment always counts as used.
                        this.battle.G(target, enchantment);
                    }
                    this.OnEnchantmentUsed(enchantment);
                    return true;
                }
                case EMarketplaceItemType.Spell:
                {
                    ESpell spell = Marketplace.D(entry.ItemName);
                    if (!this.IsSpellTargetInRange(entry, target))
                    {
                        return false;
                    }
                    if (!afford)
                    {
                        this.gesture = new CJ { bcc = new CJ.BJ(entry, spell, target) };
                        break;
                    }
                    if (this.battle.Multiplayer)
                    {
                        this.battle.NetworkManager.C(spell, target);
                    }
                    else
                    {
                        this.battle.G(target, spell);
                    }
                    this.OnSpellUsed(spell);
                    return true;
                }
                default:
                    return false;
            }
            // Short of the item's resource: the order waits while the player buys what is missing.
            this.battle.BattleGUI.ShowUnlockPanel(entry, entry.TargetCost - entry.GetAvailableResource());
            return false;
        }

        /// <summary>
        /// The HUD marks the waiting order handled once the missing resource is bought; the order
        /// then runs as if dropped just now.
        /// </summary>
        protected void RunPendingOrder()
        {
            // A new CJ is stored before Use runs, so the replayed order cannot be handled twice.
            CJ order = this.gesture;
            if (!order.Handled)
            {
                return;
            }
            this.gesture = new CJ();
            this.gesture.Triggered = false;
            // The first filled slot, checked in the order C, bca, bcb, bcc, supplies both the
            // entry and the target. A building order targets the building's own get_L(), not the
            // drop point.
            TJ entry = order.C != null ? order.C.C : order.bca != null ? order.bca.C : order.bcb != null ? order.bcb.C : order.bcc != null ? order.bcc.C : null;
            AQ target = order.C != null ? ((L)order.C.bce).get_L() : order.bca != null ? order.bca.bcg : order.bcb != null ? order.bcb.bcj : order.bcc != null ? order.bcc.bcl : default(AQ);
            if (entry != null)
            {
                // The target is checked again, because the battle may have changed while the panel
                // was open. OnItemDropped runs whatever the result, so a failed replay snaps back
                // like a normal miss.
                this.OnItemDropped(entry, this.Use(entry, target, true));
            }
        }

        /// <summary>
        /// Backed by the same field as ScrollInertiaEnabled. Turning it off makes Press ignore
        /// strip presses and stops E from moving the strip.
        /// </summary>
        public bool ScrollEnabled
        {
            get { return this.scrollInertiaEnabled; }
            set { this.scrollInertiaEnabled = value; }
        }

        public bool DragEnabled
        {
            // When false, pulling an item out of the strip scrolls the strip instead of dragging
            // the item.
            get { return this.canDrag; }
            set { this.canDrag = value; }
        }

        /// <summary>
        /// Read in UpdateInput before a tap is handled.
        /// </summary>
        public bool TapEnabled { get; set; } = true;

        public bool WarriorsEnabled { get; set; } = true;

        public bool BuildingsEnabled { get; set; } = true;

        /// <summary>
        /// Tap reads this together with BuildingsEnabled and WarriorsEnabled, which decide by the
        /// unit's kind; a failed check clears the selection.
        /// </summary>
        public bool SelectingEnabled { get; set; } = true;

        public bool TargetingEnabled { get; set; } = true;

        /// <summary>
        /// Get-only: the switches inside can change, but the instance stays the same.
        /// </summary>
        public VH.TouchOptions Options { get; } = new VH.TouchOptions();

        /// <summary>
        /// The orders recorded by the input (A/CJ.cs); replacing it drops them.
        /// </summary>
        public CJ State
        {
            get { return this.gesture; }
            set { this.gesture = value; }
        }

        /// <summary>
        /// Camera gestures the intro switches on and off.
        /// </summary>
        public sealed class TouchOptions
        {
            /// <summary>
            /// Read by Pan. A disabled pan still moves the state to panning.
            /// </summary>
            public bool PanEnabled = true;

            /// <summary>
            /// Read by Zoom. While it is false the pinch baseline still updates each frame.
            /// </summary>
            public bool ZoomEnabled = true;
        }
    }
}
