/*
 * Runs one battle warrior's behaviour: walking a queue of waypoints with detours, pushing out of
 * other warriors and buildings, swinging attacks, taking damage, dying and releasing a soul, and
 * recomputing its stats from level, spells and time of day. Each call to C splits the elapsed time
 * into fixed steps of stepDelay, runs Step for each one, and blends the drawn position and heading
 * between the last two step results. Step acts on state: the Moving branch advances along
 * currentWaypoint through MoveBy and NextWaypoint, and the Attacking branch drives the attack
 * timer whose thresholds call Hit, which reaches HitWarrior or HitBuilding and, through
 * AddExperience, LevelUp and L, the stat methods czp and K. Goals arrive through H(LD), G(LD), T,
 * U and V, which all share route, detours, currentWaypoint, legStart, legLength and legProgress.
 * The constructor sets Game, Battle and the model before calling H and L, because L reads them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed class LL : JL
    {
        /// <summary>
        /// Goal of the leg now being walked, or null while nothing is pending. H(LD) and
        /// NextWaypoint set it, and when its State matches their compared value they read it as a
        /// PC and make its object the Target.
        /// </summary>
        private LD currentWaypoint;
        /// <summary>
        /// Where the current leg began: the waypoint just left when NextWaypoint moves on, or a
        /// fresh LD at the model position when there was none. legLength is measured from its
        /// Place.
        /// </summary>
        private LD legStart;
        /// <summary>
        /// Share of the current leg walked. Step recomputes it after each move and calls
        /// NextWaypoint once it reaches the value it is compared with, so this value drives
        /// waypoint advance.
        /// </summary>
        private XP legProgress;
        private XP legLength;
        private XP bqt;
        /// <summary>
        /// Waypoints still to visit after the current one, in order. G(LD) appends here and H(LD)
        /// clears it; NextWaypoint serves every queued detour before it takes the next route
        /// waypoint.
        /// </summary>
        private Queue<LD> route;
        private Queue<LD> detours;
        /// <summary>
        /// Object this warrior is heading for or fighting. The field is written only in the Target
        /// setter, which keeps the object's Batch counter in step with it.
        /// </summary>
        private W target;
        /// <summary>
        /// Records which queue currentWaypoint came from, so AddDetour and ReplaceDetour push the
        /// current waypoint back onto route only when it is a route waypoint.
        /// </summary>
        private bool onDetour;
        /// <summary>
        /// Health and experience bars over the warrior; R() creates them, S() drops them, and
        /// Visible tests this field for null.
        /// </summary>
        private FH bqy;
        /// <summary>
        /// bqz is the dying timer and bra the cooling timer after death; D restarts both when
        /// health runs out, and Step advances them over DyingDuration and
        /// GettingColderAfterDeathDuration.
        /// </summary>
        private OM bqz;
        private OM bra;
        /// <summary>
        /// brb paces the enemy search P while walking to a PC, and brc paces TurnToTarget.
        /// </summary>
        private OM brb;
        private OM brc;
        /// <summary>
        /// Push received from hits and collisions. Each moving branch of Step spends part of it and
        /// takes that part off, so a push fades over several steps; ResolveCollision also writes
        /// this field on other LL instances.
        /// </summary>
        private ZP brd;
        private OM bre;
        /// <summary>
        /// brf is AttackSpeedMult set by L, brg the attack speed StartAttack derives from it, brh
        /// the ScaleMult used in K, bri and brj the HealthMult and DamageMult used in L, brk
        /// HealHP.
        /// </summary>
        private XP brf;
        private XP brg;
        private XP brh;
        private XP bri;
        private XP brj;
        private XP brk;
        /// <summary>
        /// brl is the length of the current swing, and brm and brn the attack timer values at which
        /// the first and second Hit land; StartAttack fills all three from ItemManager values,
        /// taking brg into account.
        /// </summary>
        private XP brl;
        private XP brm;
        private XP brn;
        /// <summary>
        /// Hits already dealt in the current swing; StartAttack resets it, and the Attacking branch
        /// of Step checks it so each hit threshold fires once.
        /// </summary>
        private int hitCount;
        /// <summary>
        /// brp is the attack type rolled by StartAttack, and brq the ItemManager.cxk value for it
        /// that HitWarrior and HitBuilding combine with BaseDamage; brr backs Homeless.
        /// </summary>
        private EAttackType brp;
        private int brq;
        private bool brr;
        private int deathType;
        /// <summary>
        /// brt marks the current swing as a rare hit: StartAttack then uses separate swing timings
        /// and animation, and both hit methods raise the damage.
        /// </summary>
        private bool brt;
        /// <summary>
        /// bru is Poison, brv the blinking timer UpdateVisuals runs while poisoned, brw
        /// PoisonTimer, brx Kills, bry HasSoul.
        /// </summary>
        private XP bru;
        private OM brv;
        private XP brw;
        private int brx;
        private bool bry;
        /// <summary>
        /// brz is where the stuck check last anchored and bsa its timer; bsb counts stuck checks in
        /// a row that did not reset it, and P also reads it as its gate before it switches away
        /// from a held target.
        /// </summary>
        private AQ brz;
        private OM bsa;
        private int bsb;
        /// <summary>
        /// BlockedBuilding: filled when the warrior is stuck on the way to a building, handed to
        /// Battle.G by V, checked at the end of a swing on a building, and cleared when a leg
        /// finishes.
        /// </summary>
        private V bsc;
        private BC bsd;
        /// <summary>
        /// bse paces RefreshStatsIfDue; bsf backs WasHurt and bsh IsBuried.
        /// </summary>
        private OM bse;
        private bool bsf;
        private EWarriorState state;
        private bool bsh;
        /// <summary>
        /// Asks C to restart interpolation from the current model position before its next step, so
        /// a placement done outside C is not blended from a stale point.
        /// </summary>
        private bool snapPending;
        /// <summary>
        /// The two most recent step results that C blends between; ResetInterpolation and
        /// E(Vector3) overwrite them when the warrior jumps.
        /// </summary>
        private AQ previousStepPosition;
        private AQ lastStepPosition;
        private XP previousStepHeading;
        private XP lastStepHeading;
        /// <summary>
        /// stepDelay is the step length in use and updateDelay the one requested; C copies
        /// updateDelay into stepDelay only at a step boundary, so a running step keeps its length.
        /// </summary>
        private XP stepDelay;
        private XP updateDelay;
        /// <summary>
        /// stepTimer holds the progress inside the current step, and shortDelayTimer times how long
        /// a changed updateDelay has lasted.
        /// </summary>
        private OM stepTimer;
        private OM shortDelayTimer;
        private Color bsr;
        private V bss;
        /// <summary>
        /// Active spells; the stat and damage methods query it with C, and Step ticks it once per
        /// step.
        /// </summary>
        private RK bst;

        /// <summary>
        /// Fills every field, then attaches the given objects, then calls H and L. H and L come
        /// last because L reads Battle.ItemManager, Game.SharedState, God and the model's type and
        /// then calls czp and K, which query Spells and the model.
        /// </summary>
        public LL(Game game, Battle battle, BC model, XI god)
        {
            legProgress = XP.D(VQ.cte(52596));
            legLength = XP.D(VQ.cte(52600));
            bqt = XP.D(VQ.cte(52604));
            route = new Queue<LD>();
            detours = new Queue<LD>();
            bqz = new OM();
            bra = new OM();
            brb = new OM();
            brc = new OM();
            brd = ZP.get_G();
            bre = new OM();
            brf = XP.D(VQ.cte(52608));
            brg = XP.D(VQ.cte(52612));
            brh = XP.D(VQ.cte(52616));
            bri = XP.D(VQ.cte(52620));
            brj = XP.D(VQ.cte(52624));
            brk = XP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);
            brq = VQ.C(52628);
            deathType = VQ.C(52632);
            bru = XP.D(VQ.C(52636));
            brv = new OM();
            brw = XP.D(VQ.cte(52640));
            bry = VQ.C(52644) != 0;
            brz = AQ.C(Vector3.zero);
            bsa = new OM();
            bse = new OM();
            bsf = VQ.C(52648) != 0;
            snapPending = VQ.C(52652) != 0;
            previousStepPosition = AQ.C(Vector3.zero);
            lastStepPosition = AQ.C(Vector3.zero);
            stepDelay = Global.Consts.Battle.Warriors.Souls.UpdateDelay.Default;
            updateDelay = Global.Consts.Battle.Warriors.Souls.UpdateDelay.Default;
            // stepTimer starts at OM.bwq, the value ResetInterpolation and a pending snap also
            // use; shortDelayTimer starts at OM.bwp, the value C gives it after restoring the
            // default delay.
            stepTimer = new OM(OM.bwq);
            shortDelayTimer = new OM(OM.bwp);
            bsr = Color.white;
            // Spells exists before H and L run, because L and the methods it calls query it.
            bst = new RK(this);

            Game = game;
            Battle = battle;
            WarriorModel = model;
            God = god;

            H();
            L();
        }

        public OM DyingTimer
        {
            get
            {
                return bqz;
            }
        }

        public OM ColdTimer
        {
            get
            {
                return bra;
            }
        }

        public ZP PushForce { get { return brd; } set { brd = value; } }
        public OM AttackTimer { get { return bre; } set { bre = value; } }
        public XP AttackSpeedMult { get { return brf; } set { brf = value; } }
        public XP AttackSpeed { get { return brg; } }
        public XP ScaleMult { get { return brh; } set { brh = value; } }
        public XP HealthMult { get { return bri; } set { bri = value; } }
        public XP DamageMult { get { return brj; } set { brj = value; } }
        public XP HealHP { get { return brk; } set { brk = value; } }
        // Letter names J (heal at home) and K. K is 60 on a warrior made from a fresh item, is
        // carried into the item when the warrior goes back to its building, and a nonzero K at
        // death counts toward the multi-kill streak before it is zeroed (A/XI.cs).
        private XP lifeValue;
        public XP LifeValue { get { return lifeValue; } set { lifeValue = value; } }
        public XP J { get { return HealHP; } set { HealHP = value; } }
        [System.Runtime.CompilerServices.SpecialName]
        public BC get_F() { return WarriorModel; }
        [System.Runtime.CompilerServices.SpecialName]
        public RK get_E() { return Spells; }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(bool value) { Homeless = value; }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_K(XP value) { LifeValue = value; }
        public int HitCount { get { return hitCount; } set { hitCount = value; } }
        public bool Homeless { get { return brr; } set { brr = value; } }
        public XP Poison { get { return bru; } set { bru = value; } }
        public XP PoisonTimer { get { return brw; } set { brw = value; } }
        public int Kills { get { return brx; } set { brx = value; } }
        public bool HasSoul { get { return bry; } set { bry = value; } }
        public V BlockedBuilding { get { return bsc; } set { bsc = value; } }
        public BC ChaseTarget
        {
            get
            {
                return bsd;
            }
            set
            {
                bsd = value;
                // A new chaser reroutes the warrior at once only when state matches the compared
                // value and the chaser is not already the Target; MoveToWarrior then clears route
                // and detours through H(LD). Setting null, as H() and H(BC) do, does not reroute.
                if (bsd != null && state == (EWarriorState)VQ.C(50980) && target != bsd) {
                    MoveToWarrior(bsd);
                }
            }
        }
        public BC WarriorModel
        {
            get
            {
                return Model as BC;
            }
            set
            {
                Model = value;
            }
        }
        public bool WasHurt { get { return bsf; } set { bsf = value; } }
        public LD CurrentWaypoint { get { return currentWaypoint; } }
        public EWarriorState State { get { return state; } set { state = value; } }

        public W Target
        {
            get
            {
                return target;
            }
            set
            {
                // Takes a looked-up amount off the old object's Batch before switching and adds
                // one to the new object's, so Batch follows the warriors aiming at that object; P
                // skips candidates whose Batch is not below MaxWarriorsAttackOneWarrior. Setting
                // the same object again removes and then re-adds.
                if (target != null) {
                    target.Batch -= VQ.C(50984);
                }
                target = value;
                if (target != null) {
                    target.Batch += VQ.C(50992);
                }
            }
        }

        public bool IsBuried { get { return bsh; } }

        private void RequestUpdateDelay(XP delay)
        {
            // Combines the requested delay with updateDelay through CQ.D and sets stepTimer to the
            // value C gives it at the start of each step, so the next step is measured from now.
            // Step asks for UpdateDelay.Attack near a target and at each swing end, and C brings
            // the default back after BackToDefault.
            updateDelay = CQ.D(updateDelay, delay);
            stepTimer.Value = OM.bwp;
        }

        private void ResetInterpolation()
        {
            // Used after a retreat reroute: the blend's end point moves to where the model stands
            // and the timer takes OM.bwq, the value a pending snap also uses, so the next C does
            // not blend back toward an older position.
            lastStepPosition = WarriorModel.Position;
            lastStepHeading = WarriorModel.J;
            stepTimer.Value = OM.bwq;
        }

        private void ResetStuckCheck()
        {
            // Starts a fresh stuck check: timer restarted, anchor at the current position, count
            // reset. Step calls it after turning home, so the new leg is not judged by the
            // progress of the old one.
            bsa.Value = OM.bwp;
            brz = WarriorModel.Position;
            bsb = VQ.C(50996);
        }

        public void G()
        {
            // Sets IsBuried from a constant and moves the dying timer with CQ.C against the same
            // DescentToGraveDuration over DyingDuration mark that Step uses with CQ.D to hold a
            // corpse that still has a home; the marketplace view is then refreshed, as Step does
            // when a corpse becomes buried.
            bsh = VQ.C(51008) != 0;

            bqz.Value = CQ.C(bqz.Value, XP.F(XP.D(VQ.cte(51012)), XP.D(Global.Consts.Battle.Warriors.DescentToGraveDuration, Global.Consts.Battle.Warriors.DyingDuration)));
            Battle.BattleGUI.Marketplace.cxz();
        }

        public XP RunSpeed { get { return bqt; } set { bqt = value; } }
        public V HomeBuilding { get { return bss; } set { bss = value; } }

        public RK Spells { get { return bst; } }

        public void E(ESpell spellType)
        {
            // Wraps the spell type in a Spell tied to the world's effects and this warrior and
            // hands it to RK. No stats are recomputed here: czp and K catch up through
            // RefreshStatsIfDue, and L, which holds the damage and attack speed effects, runs
            // within this class only from the constructor and LevelUp.
            Spell spell = new Spell(Game.World.Effects, this, spellType);
            bst.C(spell);
        }

        public void H()
        {
            // Returns per-life values to their starting constants: poison, state, the attack,
            // dying and cold timers, push, hit count, flags, attack speed and scale multipliers.
            // ChaseTarget is cleared through its setter, which does not reroute on null; Level,
            // experience, the queues and Target are left as they are.
            Poison = XP.D(VQ.C(51016));
            PoisonTimer = XP.D(VQ.cte(51020));

            State = (EWarriorState)VQ.C(51024);
            AttackTimer.Value = OM.bwp;
            DyingTimer.Value = OM.bwp;
            ColdTimer.Value = OM.bwp;
            PushForce = ZP.D(Vector2.zero);
            HitCount = VQ.C(51028);
            Homeless = VQ.C(51032) != 0;
            HasSoul = VQ.C(51036) != 0;
            bsh = VQ.C(51040) != 0;
            brf = XP.D(VQ.cte(51044));
            ChaseTarget = null;
            snapPending = VQ.C(51048) != 0;

            brh = XP.D(VQ.cte(51052));
        }

        private void ReplaceDetour(LD waypoint)
        {
            // Throws away the detours already waiting. On a route waypoint, the current one goes
            // back to the front of route ahead of the waypoints the loop moved behind it, and
            // NextWaypoint then starts the new detour, since it serves detours first. On a detour
            // the new one is only queued and the detour in progress goes on; with no current
            // waypoint the new detour is dropped too.
            detours.Clear();
            if (currentWaypoint != null) {
                if (!onDetour) {
                    List<LD> pending = new List<LD>(route.Count + VQ.C(51056));
                    pending.Add(currentWaypoint);
                    while (route.Count > VQ.C(51060)) {
                        pending.Add(route.Dequeue());
                    }
                    route.Clear();
                    foreach (LD item in pending) {
                        route.Enqueue(item);
                    }

                    detours.Enqueue(waypoint);
                    currentWaypoint = null;
                    NextWaypoint();
                } else {
                    detours.Enqueue(waypoint);
                }
            }
        }

        private void AddDetour(LD waypoint)
        {
            // Same as ReplaceDetour except that queued detours are kept, so several calls line
            // detours up in call order. With current A and route B, C, a detour D leaves route
            // starting A, B, C, as far as the loop moved them, and makes D current, its leg
            // starting at the model position because currentWaypoint is cleared first.
            if (currentWaypoint != null && !onDetour) {
                List<LD> pending = new List<LD>(route.Count + VQ.C(51064));
                pending.Add(currentWaypoint);
                while (route.Count > VQ.C(51068)) {
                    pending.Add(route.Dequeue());
                }
                route.Clear();
                foreach (LD item in pending) {
                    route.Enqueue(item);
                }

                detours.Enqueue(waypoint);
                currentWaypoint = null;
                NextWaypoint();
            } else if (currentWaypoint != null) {
                detours.Enqueue(waypoint);
            }
        }

        public void G(LD waypoint)
        {
            // Adds a waypoint to the plan. With nothing under way it goes through H(LD), which
            // clears both queues and starts the leg at once; otherwise it waits in route until
            // NextWaypoint reaches it. U uses this to go home after the current goal.
            if (currentWaypoint == null) {
                H(waypoint);
            } else {
                route.Enqueue(waypoint);
            }
        }
        private void MoveToBuilding(V building)
        {
            // The PC carries the building's Soul, and its arrive distance, built from the building
            // radius and this warrior's radius scaled by CloseToTargetDistanceMult, becomes the
            // waypoint's TimeAtPlace, the distance at which Step counts the goal as reached. K
            // rebuilds the same value when the radius changes.
            XP arriveDistance = XP.E(building.Radius, XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult));
            H(new PC(building.Soul, ZP.D(building.Position), arriveDistance));
        }

        private void MoveToWarrior(BC warrior)
        {
            // Like MoveToBuilding for a warrior; the PC holds the warrior's Info, so Step can read
            // where that warrior is heading and follow its model as it moves.
            XP arriveDistance = XP.E(warrior.Radius, XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult));
            H(new PC(warrior.Info, ZP.D(warrior.Position), arriveDistance));
        }

        /// <summary>
        /// Drops every queued waypoint and detour and makes this waypoint current. The leg start
        /// and length are recorded for the progress value legProgress.
        /// </summary>
        public void H(LD waypoint)
        {
            route.Clear();
            detours.Clear();
            // Only Home, Moving and Attacking take the waypoint. In any other state the queues are
            // still cleared, but currentWaypoint and the leg stay as they are, while Target below
            // is set from the waypoint all the same.
            switch (state)
            {
                case EWarriorState.Home:
                    // From Home a leg starts only when ZP.C holds for the waypoint place and the
                    // model position. Otherwise the waypoint is stored with a constant progress
                    // while state stays Home, and as Step does nothing in Home, the warrior waits
                    // there until its state changes.
                    if (ZP.C(waypoint.Place, ZP.D(WarriorModel.Position))) {
                        state = (EWarriorState)VQ.C(51072);
                        legProgress = XP.D(VQ.cte(51076));
                        legStart = new LD(ZP.D(WarriorModel.Position), XP.D(VQ.cte(51080)));
                        currentWaypoint = waypoint;
                        ZP leaveOffset = ZP.K(legStart.Place, currentWaypoint.Place);
                        // legLength is the distance from the leg start to the waypoint less its
                        // arrive radius, never below the floor given by the constant.
                        legLength = CQ.C(XP.D(VQ.cte(51084)), XP.F(leaveOffset.G(), currentWaypoint.TimeAtPlace));
                    } else {
                        legProgress = XP.D(VQ.cte(51088));
                        currentWaypoint = waypoint;
                    }
                    break;
                case EWarriorState.Moving:
                case EWarriorState.Attacking:
                    // From Moving or Attacking the leg always restarts at the current model
                    // position, so a swing in progress is broken off at once.
                    state = (EWarriorState)VQ.C(51092);
                    legProgress = XP.D(VQ.cte(51096));
                    legStart = new LD(ZP.D(WarriorModel.Position), XP.D(VQ.cte(51100)));
                    currentWaypoint = waypoint;
                    ZP offset = ZP.K(legStart.Place, currentWaypoint.Place);
                    legLength = CQ.C(XP.D(VQ.cte(51104)), XP.F(offset.G(), currentWaypoint.TimeAtPlace));
                    break;
            }
            // Target follows the new waypoint: the object's model for a waypoint with the compared
            // State, otherwise null; the Target setter moves the Batch counts for both.
            if (waypoint != null && (int)waypoint.State == VQ.C(51108)) {
                Target = (waypoint as PC).C.Model;
            } else {
                Target = null;
            }
            if (XP.H(Model.M, XP.D(VQ.cte(51112)))) {
                Model.K.animation.CrossFade(UQ.C(30775));
            }
        }

        private bool ResolveCollision(ref ZP position, W obstacle)
        {
            // Pushes a circle of this model's radius at position out of one obstacle and reports
            // whether position changed. Separate x and z checks reject far obstacles before any
            // square root, and obstacles not InPool are ignored. A point exactly on the obstacle
            // center is moved along the second axis by minDistance, since no away direction
            // exists; an overlap is otherwise pushed to pushedOut, blended by share for warriors.
            XP ownRadius = Model.Radius;
            XP minDistance = XP.E(ownRadius, obstacle.Radius);
            XP distanceX = CQ.I(XP.F(position.cmr, obstacle.Position.cmu));
            if (XP.H(distanceX, minDistance)) {
                return VQ.C(51116) != 0;
            }
            XP distanceZ = CQ.I(XP.F(position.cms, obstacle.Position.cmv));
            if (XP.H(distanceZ, minDistance)) {
                return VQ.C(51120) != 0;
            }
            AQ obstaclePosition = obstacle.Position;
            ZP center = new ZP(obstaclePosition.cmu, obstacle.Position.cmv);
            if (!obstacle.InPool) {
                return VQ.C(51124) != 0;
            }
            ZP away = ZP.K(position, center);
            XP sqrDistance = away.H();
            if (XP.IsEqual(sqrDistance, XP.D(VQ.cte(51128)))) {
                position = new ZP(center.cmr, XP.E(center.cms, minDistance));
                return VQ.C(51132) != 0;
            }
            if (XP.G(sqrDistance, XP.C(minDistance, minDistance))) {
                XP distance = CQ.C(sqrDistance);
                ZP pushedOut = ZP.L(center, ZP.J(away, XP.D(minDistance, distance)));
                if (obstacle is BC) {
                    BC otherModel = obstacle as BC;
                    LL other = otherModel.Info;
                    XP weight = otherModel.Mass;
                    XP otherWeight = other.WarriorModel.Mass;
                    XP share = XP.D(weight, XP.E(otherWeight, weight));
                    XP blend = CQ.F(XP.D(VQ.cte(51136)), XP.D(VQ.cte(51140)), share);
                    position = ZP.C(position, pushedOut, blend);
                    if (other.State == (EWarriorState)VQ.C(51144) || other.State == (EWarriorState)VQ.C(51148) || other.State == (EWarriorState)VQ.C(51152)) {
                        // The other warrior, when in one of the three compared states, receives
                        // push along the line between the two in its own brd, sized from share and
                        // the overlap, so both sides separate over the following steps.
                        other.brd = ZP.L(other.brd, ZP.J(ZP.J(away, XP.D(XP.C(share, XP.F(distance, minDistance)), distance)), XP.D(VQ.cte(51156))));
                    }
                } else {
                    position = pushedOut;
                }
                return VQ.C(51160) != 0;
            }
            return VQ.C(51164) != 0;
        }

        private void SlideAround(ref ZP position, ZP desired, ZP step, ZP destination, XP ownRadius, ZP obstacleCenter, XP obstacleRadius)
        {
            // MoveBy uses this when its hit count matches its constant. If the obstacle lies no
            // nearer the destination than the pushed-out point, by squared distances, that point
            // is kept. Otherwise travel, built from the step length and how far the push moved the
            // point, becomes an angle through arc, the sign comes from which side of the obstacle
            // the step passes, and the pushed-out point is rotated about the obstacle center.
            ZP fromDestination = ZP.K(destination, obstacleCenter);
            if (XP.IsGreaterOrEqual(fromDestination.H(), ZP.K(destination, desired).H())) {
                position = desired;
                return;
            }
            XP arc = XP.E(XP.E(ownRadius, obstacleRadius), XP.D(VQ.cte(51168)));
            XP stepLength = step.G();
            XP blocked = ZP.K(desired, position).G();
            XP travel = XP.F(stepLength, blocked);
            ZP toCenter = ZP.K(obstacleCenter, position);
            ZP normal = new ZP(toCenter.cms, XP.D(toCenter.cmr));
            XP side = ZP.F(step, normal);
            bool clockwise = XP.IsGreaterOrEqual(side, XP.D(VQ.cte(51172)));
            XP perDegree = XP.C(arc, XP.D(VQ.cte(51176)));
            XP angle = XP.C(XP.C(XP.D(travel, perDegree), XP.D(VQ.C(51180))), XP.D(clockwise ? VQ.cte(51184) : VQ.cte(51188)));
            ZP offset = ZP.K(desired, obstacleCenter);
            // Quaternion.AngleAxis takes degrees, so the angle is handed over in that unit; the
            // ground offset is placed in the first two components of the Vector3 and read back the
            // same way through ZP.D.
            Quaternion rotation = Quaternion.AngleAxis(angle.dfh(), new Vector3(VQ.cte(51192), VQ.cte(51196), VQ.cte(51200)));
            AQ rotated = AQ.C(rotation * new Vector3(offset.cmr.dfh(), offset.cms.dfh(), VQ.cte(51204)));
            ZP result = ZP.L(obstacleCenter, ZP.D(rotated));
            position = result;
        }

        /// <summary>
        /// This unit's InPool flag is switched off during the query so that it does not collide with
        /// itself. The flag is restored afterwards.
        /// </summary>
        private void CollideWith<TTarget>(OK<TTarget> obstacles, ref ZP position, ref int hits, ref W lastHit) where TTarget : W
        {
            bool wasSolid = WarriorModel.InPool;
            WarriorModel.InPool = VQ.C(51208) != 0;
            // Obstacles are looked up around the model's current position, not the moved one, and
            // each resolved obstacle can shift position further for the next; hits counts those
            // that moved it and lastHit keeps the last one for MoveBy's slide.
            foreach (TTarget obstacle in obstacles.C(WarriorModel.Position)) {
                if (ResolveCollision(ref position, obstacle)) {
                    hits = hits + VQ.C(51212);
                    lastHit = obstacle;
                }
            }
            WarriorModel.InPool = wasSolid;
        }

        private void MoveBy(ZP offset, bool avoidWarriors, bool avoidBuildings)
        {
            // Moves the model by offset on the ground, resolving overlaps with warriors first and
            // buildings second, so buildings get the final correction. When the hit count equals
            // the compared constant, the resolved point becomes the desired point and SlideAround
            // works out the final one from the original start. The height cmw is kept from the
            // model.
            int hits = VQ.C(51216);
            W lastHit = null;
            ZP start = ZP.D(WarriorModel.Position);
            ZP position = ZP.L(start, offset);
            if (avoidWarriors) {
                CollideWith<BC>(God.World.Rules.get_Tracker(), ref position, ref hits, ref lastHit);
            }
            if (avoidBuildings) {
                CollideWith<V>(God.World.Timers.get_Tracker(), ref position, ref hits, ref lastHit);
            }
            if (hits == VQ.C(51220)) {
                ZP desired = position;
                position = start;
                ZP obstacleCenter = ZP.D(lastHit.Position);
                XP obstacleRadius = lastHit.Radius;
                // currentWaypoint must not be null here because the slide aims at it.
                SlideAround(ref position, desired, offset, currentWaypoint.Place, WarriorModel.Radius, obstacleCenter, obstacleRadius);
            }
            WarriorModel.Position = new AQ(position.cmr, position.cms, WarriorModel.Position.cmw);
        }

        private void TurnTowards(ZP direction, XP speed)
        {
            // Turns the heading J toward a ground direction by a share given by speed, not all the
            // way. A direction matching the compared values on both axes leaves J alone. The
            // target heading comes from Global.Math.CalcHeading with a constant offset and scale,
            // and a difference past either compared bound is shifted by a constant before it is
            // scaled by speed and applied.
            if (XP.IsNotEqual(direction.cmr, XP.D(VQ.C(51224))) || XP.IsNotEqual(direction.cms, XP.D(VQ.C(51228)))) {
                XP heading = XP.C(XP.E(Global.Math.CalcHeading(direction), XP.D(VQ.cte(51232))), XP.D(VQ.cte(51236)));
                XP turn = XP.F(heading, WarriorModel.J);
                if (XP.G(turn, XP.D(VQ.cte(51240)))) {
                    turn = XP.E(turn, XP.D(VQ.cte(51244)));
                } else if (XP.H(turn, XP.D(VQ.cte(51248)))) {
                    turn = XP.F(turn, XP.D(VQ.cte(51252)));
                }
                BC model = WarriorModel;
                model.J = XP.E(model.J, XP.C(turn, speed));
            }
        }

        public void H(V building)
        {
            // Called when a building goes away. If it was the Target, the warrior drops it in the
            // compared state or picks a new goal with V. If it was home, HomeBuilding is cleared,
            // Homeless is set from a constant and God.cwv is told of the type while the warrior
            // carries a soul.
            if (Target == building) {
                if (State == (EWarriorState)VQ.C(51256)) {
                    Target = null;
                } else {
                    V();
                }
            }
            if (HomeBuilding == building) {
                HomeBuilding = null;
                Homeless = VQ.C(51260) != 0;
                if (HasSoul) {
                    God.cwv(WarriorModel.WarriorType);
                }
                // When the current waypoint was the lost home, a new goal is picked. currentWaypoint
                // is read without a null check.
                ZP waypoint = currentWaypoint.Place;
                if (XP.IsEqual(waypoint.cmr, building.Position.cmu)) {
                    if (XP.IsEqual(currentWaypoint.Place.cms, building.Position.cmv)) {
                        V();
                    }
                }
            }
        }

        public void H(BC warrior)
        {
            // Called when a warrior goes away. It stops being ChaseTarget, and when it was the
            // Target the same choice as in H(V) follows; the Target's soul is read first, and a
            // Target that is not a warrior ends the call after the chase is cleared.
            LL targetSoul = Target is BC ? (Target as BC).Info : null;
            if (ChaseTarget == warrior) {
                ChaseTarget = null;
            }
            if (targetSoul == null) {
                return;
            }
            if (targetSoul == warrior.Info) {
                if (State == (EWarriorState)VQ.C(51264)) {
                    Target = null;
                } else {
                    V();
                }
            }
        }

        public void E(AQ point, XP speed)
        {
            // Turns toward a world point. The direction uses cmu and cmv, the ground coordinates
            // of AQ that ZP holds as cmr and cms; cmw is the height that MoveBy keeps and the
            // grave descent lowers.
            ZP direction = new ZP(XP.F(point.cmu, WarriorModel.Position.cmu), XP.F(point.cmv, WarriorModel.Position.cmv));
            TurnTowards(direction, speed);
        }

        /// <summary>
        /// Takes a hit that comes from position. Callers set
        /// WasHurt and ChaseTarget themselves and count a kill when health has reached zero, so
        /// here the damage is scaled by the time of day (TakeDamageTimeMult) and by the
        /// damage-received multipliers of the active spells (picked as L picks the dealt ones),
        /// taken from health (never below zero), and pushes the unit away from position
        /// (PushImpulse). At zero health the unit starts dying: DeathType2Chance picks the death
        /// animation (deathType) that the Dying state plays, and the side's death sound is
        /// played.
        /// </summary>
        public override void D(AQ position, XP damage)
        {
            // A warrior already dying, dead or released ignores further hits, so the death roll,
            // timers and sound run once.
            if (state == EWarriorState.Dying || state == EWarriorState.Dead || state == EWarriorState.Released) {
                return;
            }
            // timeLeft from Battle.deg feeds the same time-of-day interpolation that attack speed,
            // run speed and scale use.
            XP timeLeft = Battle.deg(WarriorModel.Side, WarriorModel.IsMarked);
            XP taken = damage * TakeDamageTimeMult(timeLeft);
            if (Spells.C(ESpell.Might) > 0) {
                taken = taken * Global.Consts.Battle.Spells.Effect.MightDamageReceivedMult;
            } else if (Spells.C(ESpell.Berserker) > 0) {
                taken = taken * Global.Consts.Battle.Spells.Effect.BerserkerDamageReceivedMult;
            }
            if (Spells.C(ESpell.StoneSkin) > 0) {
                taken = taken * Global.Consts.Battle.Spells.Effect.StoneSkinDamageReceivedMult;
            }
            XP health = CQ.C(0, WarriorModel.Health - taken);
            WarriorModel.Health = health;
            bool killed = health <= 0;

            // A hit from the unit's own position (poison, duplicate decay) has no direction and
            // pushes nothing.
            ZP away = ZP.K(ZP.D(WarriorModel.Position), ZP.D(position));
            away.dfl();
            // The push grows with the damage taken through PushImpulse, which uses the death
            // multiplier on the killing hit.
            PushForce = ZP.L(PushForce, ZP.J(away, PushImpulse(killed, taken)));

            if (killed) {
                state = EWarriorState.Dying;
                // Both timers restart so the Dying branch of Step counts from this hit, and Target
                // is dropped through its setter so the old object's Batch count goes down at once.
                bqz.Value = OM.bwp;
                bra.Value = OM.bwp;
                Target = null;
                deathType = Global.NetRandom.GetValue("LL.D death type") < Global.Consts.Battle.Warriors.DeathType2Chance ? 2 : 1;
                bool isOrder = WarriorModel.Side == ESide.Order;
                UnityEngine.AudioClip deathSound = isOrder
                    ? (deathType == 2 ? Battle.m_sndOrderDeath2 : Battle.m_sndOrderDeath1)
                    : (deathType == 2 ? Battle.m_sndChaosDeath2 : Battle.m_sndChaosDeath1);
                Game.SoundPlayer.PlayOneShot(deathSound);
            }
        }

        private void StartAttack()
        {
            // Begins one swing. A rare hit is rolled when the spell check passes or the NetRandom
            // roll is within RareHitProbability, otherwise an attack type by AttackType2Chance.
            // brg is rebuilt before anything else from health share, time of day and
            // AttackSpeedMult, because brl, brm and brn are all derived from ItemManager values by
            // way of it. The animation then restarts from its beginning.
            hitCount = VQ.C(51268);
            if (XP.H(Spells.C((ESpell)VQ.C(51272)), XP.D(VQ.C(51276))) || XP.IsLessOrEqual(Global.NetRandom.GetValue(UQ.C(35921)), Global.Consts.Battle.Warriors.Weapons.RareHitProbability)) {
                brt = VQ.C(51280) != 0;
                brp = (EAttackType)VQ.C(51284);
            } else {
                brt = VQ.C(51288) != 0;
                brp = XP.IsLessOrEqual(Global.NetRandom.GetValue(UQ.C(35994)), Global.Consts.Battle.Warriors.AttackType2Chance) ? (EAttackType)VQ.C(51292) : (EAttackType)VQ.C(51296);
            }
            XP healthMult = CQ.F(Global.Consts.Battle.Warriors.Weapons.AttackSpeedMultHealthWorst, Global.Consts.Battle.Warriors.Weapons.AttackSpeedMultHealthBest, XP.D(WarriorModel.M, WarriorModel.N));
            XP timeLeft = Battle.deg(WarriorModel.Side, WarriorModel.IsMarked);
            XP timeMult = CQ.F(Global.Consts.Battle.Warriors.AttackSpeedWorstTimeMult, Global.Consts.Battle.Warriors.AttackSpeedBestTimeMult, timeLeft);
            brg = XP.C(XP.C(healthMult, timeMult), brf);
            brq = Battle.ItemManager.cxk(WarriorModel.WarriorType, brp);
            brn = XP.D(Battle.ItemManager.E(WarriorModel.WarriorType, brp), brg);
            string animation;
            if (brt) {
                brl = XP.D(Battle.ItemManager.I(WarriorModel.WarriorType), brg);
                brm = XP.D(Battle.ItemManager.J(WarriorModel.WarriorType), brg);
                animation = UQ.C(30836);
            } else {
                brl = XP.D(Battle.ItemManager.C(WarriorModel.WarriorType, brp), brg);
                brm = XP.D(Battle.ItemManager.D(WarriorModel.WarriorType, brp), brg);
                if (brp != 0) {
                    animation = UQ.C(30809);
                } else {
                    animation = UQ.C(30782);
                }
            }
            Model.K.animation.Rewind();
            Model.K.animation.Play(animation);
            God.C(WarriorModel);
        }

        private XP DistanceTo(W other)
        {
            // Ground distance between centers; for null a fallback built from XP.cmm is returned,
            // which P takes as the distance to its target when there is none.
            XP distance = XP.D(XP.cmm, XP.D(VQ.C(51300)));
            if (other != null) {
                distance = ZP.K(ZP.D(other.Position), ZP.D(WarriorModel.Position)).G();
            }
            return distance;
        }

        private XP GapToTarget()
        {
            // Distance between the surfaces of this model and the target, less a constant margin;
            // the XP.cmm fallback stands in when there is no target.
            XP gap = XP.D(XP.cmm, XP.D(VQ.C(51304)));
            if (target != null) {
                gap = XP.F(XP.F(XP.F(ZP.K(ZP.D(target.Position), ZP.D(WarriorModel.Position)).G(), WarriorModel.Radius), target.Radius), XP.D(VQ.cte(51308)));
            }
            return gap;
        }

        private bool ShouldRetreat()
        {
            // A Homeless warrior gets the constant answer without any health check. Otherwise the
            // health share M over N is compared with the side's threshold from Battle.dek, and a
            // share at or below it means retreat; Step and P both ask this.
            if (brr) {
                return VQ.C(51312) != 0;
            }
            XP health = XP.D(WarriorModel.M, WarriorModel.N);
            XP threshold = Battle.dek(WarriorModel.Side);
            return XP.IsLessOrEqual(health, threshold);
        }

        public void czp()
        {
            // RunSpeed is the type's item speed combined in turn with health, poison, level, time
            // of day and spell factors, with the spell bonus applied last through XP.E. Might wins
            // over Berserker, and StoneSkin replaces either instead of combining, so a warrior
            // with Might and StoneSkin runs at the StoneSkin rate. Poison is measured in darts of
            // PoisonPerDartDamage and shaped by PoisonSlowDownStrengthPow before it picks between
            // a constant and PoisonRunSpeedMult.
            XP woundedMult = CQ.F(Global.Consts.Battle.Warriors.WoundedRunSpeedSlowest, XP.D(VQ.cte(51316)), XP.D(WarriorModel.M, WarriorModel.N));
            XP spellBonus = Spells.C((ESpell)VQ.C(51320));
            XP timeLeft = Battle.deg(WarriorModel.Side, WarriorModel.IsMarked);
            XP timeMult = CQ.F(Global.Consts.Battle.Warriors.RunSpeedWorstTimeMult, Global.Consts.Battle.Warriors.RunSpeedBestTimeMult, timeLeft);
            XP levelMult = CQ.E(Global.Consts.Battle.Warriors.LevelUp.RunSpeedMult, XP.D(Level - VQ.C(51324)));
            XP poisonStrength = CQ.E(CQ.dft(XP.D(Poison, Global.Consts.Battle.Warriors.PoisonPerDartDamage)), Global.Consts.Battle.Warriors.PoisonSlowDownStrengthPow);
            XP poisonMult = CQ.F(XP.D(VQ.cte(51328)), Global.Consts.Battle.Warriors.PoisonRunSpeedMult, poisonStrength);
            XP spellMult = XP.D(VQ.cte(51332));
            if (XP.H(Spells.C((ESpell)VQ.C(51336)), XP.D(VQ.C(51340)))) {
                spellMult = Global.Consts.Battle.Spells.Effect.MightRunSpeedMult;
            } else if (XP.H(Spells.C((ESpell)VQ.C(51344)), XP.D(VQ.C(51348)))) {
                spellMult = Global.Consts.Battle.Spells.Effect.BerserkerRunSpeedMult;
            }
            if (XP.H(Spells.C((ESpell)VQ.C(51352)), XP.D(VQ.C(51356)))) {
                spellMult = Global.Consts.Battle.Spells.Effect.StoneSkinRunSpeedMult;
            }
            RunSpeed = XP.E(XP.C(XP.C(XP.C(XP.C(XP.C(Battle.ItemManager.F(WarriorModel.WarriorType), woundedMult), poisonMult), levelMult), timeMult), spellMult), spellBonus);

        }

        public void K()
        {
            // Recomputes size: the model's G from the type's base scale, the level, the spell and
            // the time of day, with ScaleMult folded into the time part, then Mass and Radius from
            // G. Only Might and StoneSkin change scale and mass; Berserker has no case here.
            int level = FJ.D(Level);
            XP scaleMult = XP.D(VQ.cte(51360));
            XP massMult = XP.D(VQ.cte(51364));
            XP timeLeft = Battle.deg(WarriorModel.Side, WarriorModel.IsMarked);
            XP timeScale = XP.C(CQ.F(Global.Consts.Battle.Warriors.ScaleWorstTimeMult, Global.Consts.Battle.Warriors.ScaleBestTimeMult, CQ.E(timeLeft, Global.Consts.Battle.Warriors.ScaleLeftPow)), brh);
            if (XP.H(Spells.C((ESpell)VQ.C(51368)), XP.D(VQ.C(51372)))) {
                scaleMult = Global.Consts.Battle.Spells.Effect.MightScaleMult;
                massMult = Global.Consts.Battle.Spells.Effect.MightMassMult;
            } else if (XP.H(Spells.C((ESpell)VQ.C(51376)), XP.D(VQ.C(51380)))) {
                scaleMult = Global.Consts.Battle.Spells.Effect.StoneSkinScaleMult;
                massMult = Global.Consts.Battle.Spells.Effect.StoneSkinMassMult;
            }
            WarriorModel.G = XP.C(XP.C(XP.C(FJ.M(WarriorModel.WarriorType), CQ.E(Global.Consts.Battle.Warriors.LevelUp.ScaleMult, XP.D(level - VQ.C(51384)))), scaleMult), timeScale);
            WarriorModel.Mass = XP.C(XP.C(FJ.H(WarriorModel.WarriorType), WarriorModel.G), massMult);
            WarriorModel.Radius = XP.C(FJ.L(WarriorModel.WarriorType), WarriorModel.G);
            // Arrive distances depend on Radius, so the current waypoint's TimeAtPlace is rebuilt
            // for the Target, or for home when the waypoint sits exactly on the home center.
            if (CurrentWaypoint != null) {
                if (Target != null) {
                    CurrentWaypoint.TimeAtPlace = XP.E(Target.Radius, XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult));
                } else if (HomeBuilding != null) {
                    ZP waypoint = CurrentWaypoint.Place;
                    if (XP.IsEqual(waypoint.cmr, HomeBuilding.Position.cmu)) {
                        if (XP.IsEqual(CurrentWaypoint.Place.cms, HomeBuilding.Position.cmv)) {
                            CurrentWaypoint.TimeAtPlace = XP.E(HomeBuilding.Radius, XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult));
                        }
                    }
                }
            }
        }

        public void L()
        {
            // Recomputes what depends on level and spells: ExperienceMax, maximum health N with
            // HealthMult, damage O with DamageMult, and AttackSpeedMult. Here StoneSkin combines
            // on top of Might or Berserker instead of replacing them as in czp. Current health M
            // is not touched, which is why LevelUp adds the gained health itself; czp, K and the
            // texture follow because they read the new level.
            int level = FJ.D(Level);
            XP damageMult = XP.D(VQ.cte(51388));
            XP attackSpeedMult = XP.D(VQ.cte(51392));
            if (XP.H(Spells.C((ESpell)VQ.C(51396)), XP.D(VQ.C(51400)))) {
                damageMult = Global.Consts.Battle.Spells.Effect.MightDamageDealtMult;
                attackSpeedMult = Global.Consts.Battle.Spells.Effect.MightAttackSpeedMult;
            } else if (XP.H(Spells.C((ESpell)VQ.C(51404)), XP.D(VQ.C(51408)))) {
                damageMult = Global.Consts.Battle.Spells.Effect.BerserkerDamageDealtMult;
                attackSpeedMult = Global.Consts.Battle.Spells.Effect.BerserkerAttackSpeedMult;
            }
            if (XP.H(Spells.C((ESpell)VQ.C(51412)), XP.D(VQ.C(51416)))) {
                damageMult = XP.C(damageMult, Global.Consts.Battle.Spells.Effect.StoneSkinDamageDealtMult);
                attackSpeedMult = XP.C(attackSpeedMult, Global.Consts.Battle.Spells.Effect.StoneSkinAttackSpeedMult);
            }
            ExperienceMax = FJ.cxg(WarriorModel.WarriorType, level - VQ.C(51420));
            WarriorModel.N = XP.C(Game.SharedState.ItemManager.C(WarriorModel.WarriorType, level - VQ.C(51424)), bri);
            WarriorModel.O = XP.C(XP.C(CQ.E(Global.Consts.Battle.Warriors.LevelUp.DamageMult, XP.D(level - VQ.C(51428))), damageMult), brj);
            AttackSpeedMult = XP.C(CQ.E(Global.Consts.Battle.Warriors.LevelUp.AttackSpeedMult, XP.D(level - VQ.C(51432))), attackSpeedMult);
            czp();
            K();
            God.C(WarriorModel);
            E(WarriorModel, Level);
        }

        public void E(BC model, int level)
        {
            // Picks the body texture from type and level, using level less a constant as the index
            // into a table per type. A type with no case keeps the starting value, and the last
            // check leaves the model alone when the texture equals the compared value; otherwise
            // the value indexes Battle.m_texAllWarriorTextures.
            EWarriorTexture texture = (EWarriorTexture)VQ.C(51436);
            int index = level - VQ.C(51440);
            switch (model.WarriorType)
            {
                case EWarrior.Mercenary:
                    EWarriorTexture[] mercenaryTextures = new EWarriorTexture[VQ.C(51444)];
                    mercenaryTextures[VQ.C(51448)] = (EWarriorTexture)VQ.C(51452);
                    mercenaryTextures[VQ.C(51456)] = (EWarriorTexture)VQ.C(51460);
                    mercenaryTextures[VQ.C(51464)] = (EWarriorTexture)VQ.C(51468);
                    texture = mercenaryTextures[index];
                    break;
                case EWarrior.Knight:
                    EWarriorTexture[] knightTextures = new EWarriorTexture[VQ.C(51472)];
                    knightTextures[VQ.C(51476)] = (EWarriorTexture)VQ.C(51480);
                    knightTextures[VQ.C(51484)] = (EWarriorTexture)VQ.C(51488);
                    knightTextures[VQ.C(51492)] = (EWarriorTexture)VQ.C(51496);
                    knightTextures[VQ.C(51500)] = (EWarriorTexture)VQ.C(51504);
                    texture = knightTextures[index];
                    break;
                case EWarrior.Paladin:
                    EWarriorTexture[] paladinTextures = new EWarriorTexture[VQ.C(51508)];
                    paladinTextures[VQ.C(51512)] = (EWarriorTexture)VQ.C(51516);
                    paladinTextures[VQ.C(51520)] = (EWarriorTexture)VQ.C(51524);
                    paladinTextures[VQ.C(51528)] = (EWarriorTexture)VQ.C(51532);
                    paladinTextures[VQ.C(51536)] = (EWarriorTexture)VQ.C(51540);
                    texture = paladinTextures[index];
                    break;
                case EWarrior.Goblin:
                    EWarriorTexture[] goblinTextures = new EWarriorTexture[VQ.C(51544)];
                    goblinTextures[VQ.C(51548)] = (EWarriorTexture)VQ.C(51552);
                    goblinTextures[VQ.C(51556)] = (EWarriorTexture)VQ.C(51560);
                    goblinTextures[VQ.C(51564)] = (EWarriorTexture)VQ.C(51568);
                    goblinTextures[VQ.C(51572)] = (EWarriorTexture)VQ.C(51576);
                    texture = goblinTextures[index];
                    break;
                case EWarrior.Orc:
                    EWarriorTexture[] orcTextures = new EWarriorTexture[VQ.C(51580)];
                    orcTextures[VQ.C(51584)] = (EWarriorTexture)VQ.C(51588);
                    orcTextures[VQ.C(51592)] = (EWarriorTexture)VQ.C(51596);
                    orcTextures[VQ.C(51600)] = (EWarriorTexture)VQ.C(51604);
                    orcTextures[VQ.C(51608)] = (EWarriorTexture)VQ.C(51612);
                    texture = orcTextures[index];
                    break;
                case EWarrior.Mutant:
                    EWarriorTexture[] mutantTextures = new EWarriorTexture[VQ.C(51616)];
                    mutantTextures[VQ.C(51620)] = (EWarriorTexture)VQ.C(51624);
                    mutantTextures[VQ.C(51628)] = (EWarriorTexture)VQ.C(51632);
                    mutantTextures[VQ.C(51636)] = (EWarriorTexture)VQ.C(51640);
                    mutantTextures[VQ.C(51644)] = (EWarriorTexture)VQ.C(51648);
                    texture = mutantTextures[index];
                    break;
            }
            if ((int)texture != VQ.C(51652)) {
                Texture2D image = Battle.m_texAllWarriorTextures[(int)texture];
                model.L(image);
            }
        }

        private void LevelUp()
        {
            // Raises Level and reruns L so maximum health and ExperienceMax follow. Current health
            // then gains the difference of two ItemManager.C values for this type, read at level
            // offsets given by constants, and the whole change in health is credited to the side's
            // SideStats D. Achievements, the cap statistic, the tutorial count and the floating
            // text apply only to warriors of the player's side.
            Level += VQ.C(51656);
            XP oldHealth = WarriorModel.M;
            L();
            XP gained = XP.F(Game.SharedState.ItemManager.C(WarriorModel.WarriorType, Level - VQ.C(51660)), Game.SharedState.ItemManager.C(WarriorModel.WarriorType, Level - VQ.C(51664)));
            WarriorModel.M = XP.E(WarriorModel.M, gained);
            XP delta = XP.F(WarriorModel.M, oldHealth);
            XI.SideStats sideInfo = God.C(WarriorModel.Side);
            sideInfo.D = XP.E(sideInfo.D, delta);
            if (WarriorModel.Side == Game.SharedState.Side) {
                Achievement orderLevelUps = Battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(51668));
                orderLevelUps.Progress = orderLevelUps.Progress + VQ.C(51672);
                Achievement chaosLevelUps = Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(51676));
                chaosLevelUps.Progress = chaosLevelUps.Progress + VQ.C(51680);
                // Reaching LevelCap counts once per warrior in BattleStatistics.C, since
                // AddExperience stops at the cap; in the tutorial the warrior counted when
                // LeveledWarriorsForTutorial reaches the limit, and each later one, is stored as
                // LeveledWarriorSoul.
                if (Level == Global.Consts.Battle.Warriors.LevelCap) {
                    Battle.BattleStatistics.C += VQ.C(51684);
                    if (Battle.G()) {
                        Battle.LeveledWarriorsForTutorial += VQ.C(51688);
                        if (Battle.LeveledWarriorsForTutorial >= VQ.C(51692)) {
                            Battle.LeveledWarriorSoul = this;
                        }
                    }
                }
                string text = string.Empty;
                // The message depends on the level now reached; only the last branch also counts
                // the type-specific achievement for the compared type.
                int kind = WarriorModel.Info.Level;
                if (kind == VQ.C(51696)) {
                    text = Battle.Game.SharedState.Texts.C(UQ.C(36067));
                } else if (kind == VQ.C(51700)) {
                    text = Battle.Game.SharedState.Texts.C(UQ.C(36094));
                } else {
                    text = Battle.Game.SharedState.Texts.C(UQ.C(36121));
                    if ((int)WarriorModel.WarriorType == VQ.C(51704)) {
                        Achievement orcLevelUps = Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(51708));
                        orcLevelUps.Progress = orcLevelUps.Progress + VQ.C(51712);
                    }
                }
                ShowFloatingText(text);
            }
        }

        private void ShowFloatingText(string text)
        {
            M label = Game.World.Physics.ctj();
            AQ position = AQ.U(WarriorModel.Position, new AQ(XP.D(VQ.C(51716)), WarriorModel.I, XP.D(VQ.C(51720))));
            label.C(position, text);
        }

        private void AddExperience(int amount)
        {
            // The guard reads as (Homeless and the spell check) or LevelCap, since && binds
            // tighter than ||. ExperienceMax is rebuilt inside LevelUp, so each pass pays the cost
            // of the next level: with ExperienceNow 10, amount 120 and costs 50 then 80, the
            // warrior ends two levels up with 0 left. At the cap the remainder is set to a
            // constant.
            if (Homeless && XP.IsEqual(Spells.C((ESpell)VQ.C(51724)), XP.D(VQ.C(51728))) || Level == Global.Consts.Battle.Warriors.LevelCap) {
                return;
            }

            ExperienceNow += amount;
            while (ExperienceNow >= ExperienceMax && Level < Global.Consts.Battle.Warriors.LevelCap) {
                ExperienceNow -= ExperienceMax;
                LevelUp();
            }
            if (Level == Global.Consts.Battle.Warriors.LevelCap) {
                ExperienceNow = VQ.C(51732);
            }
        }

        private string TargetToString()
        {
            // Builds a text of the target's two ground coordinates between looked-up pieces, or
            // returns a looked-up text when there is no target.
            if (target != null) {
                AQ position = target.Position;
                object[] parts = new object[VQ.C(51736)];
                parts[VQ.C(51740)] = UQ.C(36152);
                parts[VQ.C(51744)] = position.cmu;
                parts[VQ.C(51748)] = UQ.C(30005);
                parts[VQ.C(51752)] = position.cmv;
                parts[VQ.C(51756)] = UQ.C(7540);
                return string.Concat(parts);
            }
            return UQ.C(36177);
        }

        private void ExpireHitSpell()
        {
            // The checked spell is removed after every hit that HitWarrior or HitBuilding lands.
            if (XP.H(Spells.C((ESpell)VQ.C(51760)), XP.D(VQ.C(51764)))) {
                Spells.cyu((ESpell)VQ.C(51768));
            }
        }

        private XP DealSplashDamage(LL primaryVictim, XP damage)
        {
            // Hits each warrior of the looked-up side that passes the M check, is not
            // primaryVictim and lies within range plus its own radius, compared by squared
            // distance. Each takes the full splash damage from this warrior's position, so it is
            // pushed away from here, chases this warrior and has WasHurt set; one brought to the
            // compared health adds to Kills. The returned sum feeds experience and damage
            // statistics.
            XP total = XP.D(VQ.cte(51772));
            XP range = XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.MaxSlpashDamageDistanceMult);
            using (LinkedList<BC>.Enumerator enumerator = Game.World.Rules.C((ESide)VQ.C(51776)).GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    BC victim = enumerator.Current;
                    if (XP.H(victim.M, XP.D(VQ.cte(51780))) && victim.Info != primaryVictim && XP.G(AQ.T(victim.Position, WarriorModel.Position).H(), XP.C(XP.E(range, victim.Radius), XP.E(range, victim.Radius)))) {
                        victim.Info.D(WarriorModel.Position, damage);
                        victim.Info.ChaseTarget = WarriorModel;
                        victim.Info.WasHurt = VQ.C(51784) != 0;
                        if (XP.IsLessOrEqual(victim.M, XP.D(VQ.cte(51788)))) {
                            brx += VQ.C(51792);
                        }
                        total = XP.E(total, damage);
                    }
                }
            }
            return total;
        }

        public void E(UnityEngine.Vector3 position)
        {
            // Places the model at once and sets both interpolation ends there, so the next C does
            // not draw a slide from the old spot.
            WarriorModel.Position = AQ.C(position);
            previousStepPosition = AQ.C(position);
            lastStepPosition = AQ.C(position);
        }

        /// <summary>
        /// Runs the soldier's logic in fixed steps of length stepDelay and blends the drawn position
        /// and heading between the last two step results by the step timer's fraction, so movement
        /// looks smooth whatever the frame rate.
        /// </summary>
        public override void C(XP deltaTime)
        {
            if (snapPending) {
                previousStepPosition = WarriorModel.Position;
                lastStepPosition = WarriorModel.Position;
                // Headings go through CQ.F with a constant here and after each step, so both ends
                // of the heading blend have the same form when CQ.K mixes them.
                previousStepHeading = CQ.F(WarriorModel.J, XP.D(VQ.C(51796)));
                lastStepHeading = previousStepHeading;
                stepTimer.Value = OM.bwq;
                snapPending = VQ.C(51800) != 0;
            }
            // Time left in the current step is the unspent share of the timer times stepDelay. The
            // loop runs one Step per completed step, so a long frame can run several, each taking
            // its time out of remaining.
            XP untilStep = XP.C(stepTimer.InvertedValue, stepDelay);
            bool stepped = VQ.C(51804) != 0;
            XP remaining = deltaTime;
            while (XP.IsLessOrEqual(untilStep, remaining)) {
                stepTimer.Value = OM.bwp;
                previousStepPosition = lastStepPosition;
                previousStepHeading = lastStepHeading;
                stepDelay = updateDelay;
                Step(stepDelay);
                lastStepPosition = WarriorModel.Position;
                remaining = XP.F(remaining, untilStep);
                lastStepHeading = CQ.F(WarriorModel.J, XP.D(VQ.C(51808)));
                untilStep = XP.C(stepTimer.InvertedValue, stepDelay);
                // Between steps the model is put at a point derived from the last two step
                // positions and re-registered in the warrior tracker, so other warriors' collision
                // queries find it there.
                WarriorModel.Position = AQ.J(AQ.U(lastStepPosition, previousStepPosition), XP.D(VQ.cte(51812)));
                Game.World.Rules.get_Tracker().C(WarriorModel);
                stepped = VQ.C(51816) != 0;
            }
            // The leftover time goes into the timer, so its value below tells how far this frame
            // lies between the last two step results.
            stepTimer.E(remaining, stepDelay);
            // A shortened update delay lasts only until shortDelayTimer runs out, and then the delay
            // goes back to the default.
            if (XP.G(updateDelay, Global.Consts.Battle.Warriors.Souls.UpdateDelay.Default) && shortDelayTimer.dal(deltaTime, Global.Consts.Battle.Warriors.Souls.UpdateDelay.BackToDefault)) {
                updateDelay = Global.Consts.Battle.Warriors.Souls.UpdateDelay.Default;
                shortDelayTimer.Value = OM.bwp;
            }
            // The drawn position and, outside the compared state, the drawn heading are blends at
            // that fraction.
            WarriorModel.Position = AQ.C(previousStepPosition, lastStepPosition, stepTimer.Value);
            if (state != (EWarriorState)VQ.C(51820)) {
                WarriorModel.J = CQ.K(previousStepHeading, lastStepHeading, stepTimer.Value);
            }
            if (stepped) {
                UpdateVisuals(deltaTime);
            }
        }

        private void RefreshStatsIfDue(XP deltaTime)
        {
            // On each tick of bse, run speed and size are recomputed so that time of day, poison
            // and spells take effect between level changes, and God.C gets the updated model.
            if (bse.daj(deltaTime)) {
                czp();
                K();
                God.C(WarriorModel);
            }
        }

        /// <summary>
        /// Hits the target when it is in reach. Otherwise hits the nearest enemy in reach.
        /// hitCount counts hits in the current swing either way.
        /// </summary>
        private void Hit()
        {
            if (IsInHitRange(target)) {
                V building = target as V;
                if (building != null) {
                    IL buildingSoul = building.Soul;
                    if (buildingSoul != null) {
                        HitBuilding(buildingSoul);
                    }
                }
                BC warrior = target as BC;
                if (warrior != null) {
                    LL warriorSoul = warrior.Info;
                    if (warriorSoul != null) {
                        HitWarrior(warriorSoul);
                    }
                }
            } else {
                // The fallback is the nearest warrior of the side FJ.C gives for this side, found
                // through World.Rules, and it is hit only when in reach.
                ESide enemySide = FJ.C(WarriorModel.Side);
                BC nearest = Game.World.Rules.C(ZP.D(WarriorModel.Position), enemySide);
                if (nearest != null && IsInHitRange(nearest)) {
                    HitWarrior(nearest.Info);
                }
            }
            hitCount += VQ.C(51824);
        }

        private void Step(XP deltaTime)
        {
            // Runs one fixed step: duplicate decay, the state branch, poison ticks, then visuals
            // and spell timers. deltaTime here is the step length chosen by C, not the frame time.
            XP duplicateLoss;
            // A marked warrior loses health each step from maximum health N, DuplicateHeathLoss
            // and the step length, taken as a hit from its own position.
            if (WarriorModel.IsMarked) {
                duplicateLoss = XP.C(XP.C(Global.Consts.Battle.Spells.Effect.DuplicateHeathLoss, WarriorModel.N), deltaTime);
                bsf = VQ.C(51828) != 0;
                D(WarriorModel.Position, duplicateLoss);
            }
            switch (state)
            {
                case EWarriorState.Home:
                    break;
                case EWarriorState.Moving:
                    // A finished leg moves to the next waypoint and restarts the stuck check from
                    // here; BlockedBuilding is cleared as the warrior has got somewhere.
                    if (XP.IsGreaterOrEqual(legProgress, XP.D(VQ.cte(51832)))) {
                        NextWaypoint();
                        bsa.Value = OM.bwp;
                        brz = WarriorModel.Position;
                        bsc = null;
                    } else {
                        // A leg whose length is not above the compared value sets legProgress to a
                        // constant and skips movement for this step.
                        if (XP.IsLessOrEqual(legLength, XP.D(VQ.C(51836)))) {
                            legProgress = XP.D(VQ.cte(51840));
                            break;
                        }
                        // On a waypoint of the compared State, a warrior that should retreat turns
                        // home through T, and the blend and stuck check start afresh for the new
                        // leg.
                        if ((int)currentWaypoint.State == VQ.C(51844) && ShouldRetreat()) {
                            T();
                            ResetInterpolation();
                            ResetStuckCheck();
                            break;
                        }
                        // Every StuckCheckDelay the distance moved since the anchor is set against
                        // RunSpeed over that delay scaled by NoStuckDistanceMult. While XP.G holds
                        // the count grows, and at the limit, which ShouldRetreat chooses, the
                        // warrior gives up on its goal; otherwise the anchor moves here and the
                        // count restarts.
                        if (bsa.dal(deltaTime, Global.Consts.Battle.Warriors.StuckCheckDelay)) {
                            AQ moved = AQ.T(brz, WarriorModel.Position);
                            XP movedDistance = moved.G();
                            XP expectedDistance = XP.C(XP.C(RunSpeed, Global.Consts.Battle.Warriors.StuckCheckDelay), Global.Consts.Battle.Warriors.NoStuckDistanceMult);
                            if (XP.G(movedDistance, expectedDistance)) {
                                bsb += VQ.C(51848);
                                int stuckLimit = !ShouldRetreat() ? VQ.C(51856) : VQ.C(51852);
                                if (bsb >= stuckLimit) {
                                    // When the goal was a building soul, that building is kept in
                                    // bsc so V passes it to Battle.G and the end of a swing gives
                                    // it up.
                                    PC stuckWaypoint = currentWaypoint as PC;
                                    if (stuckWaypoint != null && stuckWaypoint.C != null) {
                                        IL stuckSoul = stuckWaypoint.C as IL;
                                        bsc = stuckSoul != null ? stuckSoul.LevelObj : null;
                                    }
                                    V();
                                }
                            } else {
                                brz = WarriorModel.Position;
                                bsb = VQ.C(51860);
                            }
                        }
                        // The goal follows the target's model as it moves. For a PC the enemy
                        // search P runs on brb, with an interval that depends on whether the
                        // object is a building soul or a warrior.
                        ZP goal = currentWaypoint.Place;
                        PC targetWaypoint = currentWaypoint as PC;
                        if (targetWaypoint != null) {
                            XP lookDelay = targetWaypoint.C is IL ? Global.Consts.Battle.Warriors.LookForEnemyWarriors.WhenTargetingBuilding : Global.Consts.Battle.Warriors.LookForEnemyWarriors.WhenTargetingWarrior;
                            if (brb.dal(deltaTime, lookDelay)) {
                                P();
                            }
                            if (targetWaypoint.C != null) {
                                LL targetSoul = targetWaypoint.C as LL;
                                // When the chased warrior walks toward its own waypoint, the
                                // squared distance from this goal to that waypoint is set against
                                // this warrior's squared distance to it, and when XP.G holds a new
                                // goal is picked with V.
                                if (targetSoul != null && targetSoul.CurrentWaypoint != null && (int)targetSoul.CurrentWaypoint.State != VQ.C(51864)) {
                                    ZP targetToItsGoal = ZP.K(((LD)targetWaypoint).Place, targetSoul.CurrentWaypoint.Place);
                                    XP targetDistance = targetToItsGoal.H();
                                    ZP selfToItsGoal = ZP.K(targetSoul.CurrentWaypoint.Place, ZP.D(WarriorModel.Position));
                                    XP ownDistance = selfToItsGoal.H();
                                    if (XP.G(targetDistance, ownDistance)) {
                                        V();
                                    }
                                }
                                if (targetWaypoint.C.Model != null) {
                                    goal = ZP.D(targetWaypoint.C.Model.Position);
                                }
                            }
                        }
                        ZP toGoal = ZP.K(goal, ZP.D(WarriorModel.Position));
                        XP goalDistance = toGoal.G();
                        XP speedMult = XP.D(VQ.C(51868));
                        // For the compared warrior type heading for a PC, a gap beyond OrcDashTime
                        // of running gives a speed multiplier between a constant and
                        // OrcDashSpeedMult, picked from the gap squared relative to the dash
                        // distance squared.
                        if ((int)WarriorModel.WarriorType == VQ.C(51872) && targetWaypoint != null) {
                            XP gap = CQ.C(XP.D(VQ.C(51876)), XP.F(goalDistance, ((LD)targetWaypoint).TimeAtPlace));
                            XP dashDistance = XP.C(Global.Consts.Battle.Warriors.Specials.OrcDashTime, RunSpeed);
                            if (XP.G(gap, dashDistance)) {
                                speedMult = CQ.F(XP.D(VQ.C(51880)), Global.Consts.Battle.Warriors.Specials.OrcDashSpeedMult, XP.F(XP.D(VQ.C(51884)), XP.D(XP.D(XP.C(gap, gap), dashDistance), dashDistance)));
                            }
                        }
                        // The step length comes from the step time, RunSpeed and speedMult; when
                        // it passes the distance to the goal, toGoal is rescaled so the warrior
                        // stops on the goal instead of passing it.
                        XP stepLength = XP.C(XP.C(deltaTime, bqt), speedMult);
                        if (XP.G(stepLength, goalDistance)) {
                            toGoal = ZP.J(toGoal, XP.D(stepLength, goalDistance));
                        }
                        // A share of brd, from PushForceEffectMult and the step time bounded
                        // through CQ.D, joins this step's movement and is taken off brd, so the
                        // push dies out over several steps.
                        XP pushDamping = CQ.D(XP.D(VQ.cte(51888)), XP.C(Global.Consts.Battle.Warriors.PushForceEffectMult, deltaTime));
                        ZP push = ZP.J(brd, pushDamping);
                        brd = ZP.K(brd, push);
                        AQ previousPosition = WarriorModel.Position;
                        ZP movement = ZP.L(toGoal, push);
                        MoveBy(movement, VQ.C(51892) != 0, VQ.C(51896) != 0);
                        AQ actualMovement = AQ.T(WarriorModel.Position, previousPosition);
                        ZP remainingOffset = ZP.K(goal, ZP.D(WarriorModel.Position));
                        // Distance still to go after the move, with the arrive distance
                        // TimeAtPlace taken off and bounded through CQ.C.
                        XP remainingDistance = CQ.C(XP.D(VQ.cte(51900)), XP.F(remainingOffset.G(), currentWaypoint.TimeAtPlace));
                        // legProgress is the fraction of the leg done: one minus remaining over
                        // legLength.
                        legProgress = XP.H(legLength, XP.D(VQ.C(51904))) ? XP.F(XP.D(VQ.cte(51908)), XP.D(remainingDistance, legLength)) : XP.D(VQ.cte(51912));
                        // Near the goal the warrior asks for the Attack update delay, so arriving
                        // and the first swing run in shorter steps.
                        if (XP.IsLessOrEqual(remainingDistance, Global.Consts.Battle.Warriors.Souls.CloseToTargetDist)) {
                            RequestUpdateDelay(Global.Consts.Battle.Warriors.Souls.UpdateDelay.Attack);
                        }
                        // Facing mixes the actual movement, shortened by how much of the planned
                        // movement was achieved, with a constant share of the goal direction, so a
                        // warrior pressed against an obstacle still looks toward its goal; the
                        // turn speed grows with the distance moved, bounded through CQ.D.
                        ZP goalDirection = ZP.K(goal, ZP.D(WarriorModel.Position));
                        goalDirection.dfl();
                        ZP facing = ZP.D(actualMovement);
                        XP movedLength = actualMovement.G();
                        facing.dfl();
                        facing = ZP.J(facing, XP.D(movedLength, movement.G()));
                        facing = ZP.L(facing, ZP.J(goalDirection, XP.D(VQ.cte(51916))));
                        XP turnSpeed = XP.C(XP.D(VQ.cte(51920)), CQ.D(XP.D(VQ.cte(51924)), XP.C(movedLength, XP.D(VQ.C(51928)))));
                        TurnTowards(facing, turnSpeed);
                    }
                    break;
                case EWarriorState.Attacking:
                    // While attacking the warrior moves only by its push. A ready attack timer
                    // starts a new swing, the timer then advances over brl, the first Hit lands
                    // once it reaches brm with no hit yet, and the second at brn after the
                    // compared count, so each lands once.
                    XP attackPushDamping = CQ.D(XP.D(VQ.cte(51932)), XP.C(Global.Consts.Battle.Warriors.PushForceEffectMult, deltaTime));
                    ZP attackPush = ZP.J(brd, attackPushDamping);
                    brd = ZP.K(brd, attackPush);
                    MoveBy(attackPush, VQ.C(51936) != 0, VQ.C(51940) != 0);
                    if (bre.dai()) {
                        StartAttack();
                    }
                    bre.E(deltaTime, brl);
                    if (hitCount == 0 && XP.IsGreaterOrEqual(bre.Value, brm)) {
                        Hit();
                    }
                    if (hitCount == VQ.C(51944) && XP.IsGreaterOrEqual(bre.Value, brn)) {
                        Hit();
                    }
                    if (bre.D()) {
                        // At the end of a swing the next action is chosen in order: retreat home,
                        // chase whoever hit last, pick a new goal when the target is gone or the
                        // targeting check holds, keep hitting a building unless the escape roll or
                        // the blocked building says leave, keep hitting a warrior, or pick a new
                        // goal.
                        IL targetBuilding = (target as V) != null ? (target as V).Soul : null;
                        LL targetWarrior = target is BC ? (target as BC).Info : null;
                        if (ShouldRetreat()) {
                            T();
                            ResetInterpolation();
                            ResetStuckCheck();
                        } else if (ChaseTarget != null) {
                            MoveToWarrior(ChaseTarget);
                        } else if (target == null || (XP.IsEqual(Spells.C((ESpell)VQ.C(51948)), XP.D(VQ.C(51952))) && Battle.TargetingManager.cyy(FJ.C(WarriorModel.Side)) && !target.IsTargeted)) {
                            V();
                        } else if (targetBuilding != null) {
                            // The escape chance is ItemManager.K for the type, unless the
                            // building's ObjState matches the compared value.
                            XP escapeChance = (int)targetBuilding.ObjState != VQ.C(51956) ? Battle.ItemManager.K(WarriorModel.WarriorType) : XP.D(VQ.C(51960));
                            if (XP.IsLessOrEqual(Global.NetRandom.GetValue(UQ.C(36186)), escapeChance) || targetBuilding.LevelObj == bsc) {
                                V();
                            } else {
                                bre.Value = OM.bwp;
                                // When the target is beyond reach the warrior walks back to it and
                                // queues home behind it; P may then switch to a nearer enemy.
                                XP buildingReach = XP.E(XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult), ((W)targetBuilding.LevelObj).Radius);
                                bool buildingInReach = DistanceTo(target) < buildingReach;
                                if (!buildingInReach) {
                                    I(targetBuilding.LevelObj);
                                    U();
                                }
                                P();
                            }
                        } else if (targetWarrior != null) {
                            bre.Value = OM.bwp;
                            XP warriorReach = XP.E(XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult), targetWarrior.WarriorModel.Radius);
                            bool warriorInReach = DistanceTo(target) < warriorReach;
                            if (!warriorInReach) {
                                MoveToWarrior(targetWarrior.WarriorModel);
                                U();
                            }
                            P();
                        } else {
                            V();
                        }
                        // Each swing end asks for the Attack update delay, keeping fights in short
                        // steps.
                        RequestUpdateDelay(Global.Consts.Battle.Warriors.Souls.UpdateDelay.Attack);
                    }
                    break;
                case EWarriorState.Dying:
                    // The corpse still slides by its push, cools and counts down DyingDuration;
                    // when the timer finishes, state changes and God.E gets the model.
                    XP dyingPushDamping = CQ.D(XP.D(VQ.cte(51964)), XP.C(Global.Consts.Battle.Warriors.PushForceEffectMult, deltaTime));
                    ZP dyingPush = ZP.J(brd, dyingPushDamping);
                    brd = ZP.K(brd, dyingPush);
                    MoveBy(dyingPush, VQ.C(51968) != 0, VQ.C(51972) != 0);
                    bra.E(deltaTime, Global.Consts.Battle.Warriors.GettingColderAfterDeathDuration);
                    bqz.E(deltaTime, Global.Consts.Battle.Warriors.DyingDuration);
                    if (bqz.D()) {
                        state = (EWarriorState)VQ.C(51976);
                        God.E(WarriorModel);
                    }
                    XP dyingTime = XP.C(bqz.InvertedValue, Global.Consts.Battle.Warriors.DyingDuration);
                    // After ReleaseSoulDelay of dying, a warrior with a soul spawns it at a bone
                    // of its death animation, sampled at once so the bone has its pose, with
                    // SwapYZ turning the Unity coordinates into the game's order. The soul's
                    // lifetime over DyingDuration moves the dying timer through CQ.C, and HasSoul
                    // is then reset from a constant.
                    if (HasSoul && XP.G(dyingTime, XP.F(Global.Consts.Battle.Warriors.DyingDuration, Global.Consts.Battle.Warriors.ReleaseSoulDelay))) {
                        string dyingAnimation = UQ.C(36247) + deathType;
                        AL soulItem = Battle.ItemManager.C(WarriorModel);
                        soulItem.ValueC = XP.D(VQ.C(51980));
                        AQ soulPosition = WarriorModel.Position;
                        Model.K.animation.Play(dyingAnimation);
                        Model.K.animation.Sample();
                        UnityEngine.Transform[] bones = Model.K.GetComponentsInChildren<UnityEngine.Transform>();
                        if (bones != null) {
                            soulPosition = AQ.C(bones[VQ.C(51984)].position);
                            Global.Helper.SwapYZ(ref soulPosition);
                        }
                        F soul = Game.World.Souls.Add(soulPosition, soulItem, this);
                        if (soul != null) {
                            ELevelObj soulObject = (ELevelObj)((int)WarriorModel.Side != VQ.C(51988) ? VQ.C(51996) : VQ.C(51992));
                            XP soulDuration = XP.D(VQ.cte(52000));
                            V soulSource = Game.World.Timers.ctt(soulObject);
                            if (soulSource != null) {
                                soulDuration = IL.E(soulSource, soulItem);
                            }
                            XP soulLifetime = XP.E(soul.Speed, soulDuration);
                            bqz.Value = CQ.C(bqz.Value, XP.F(XP.D(VQ.cte(52004)), XP.D(soulLifetime, Global.Consts.Battle.Warriors.DyingDuration)));
                        }
                        HasSoul = VQ.C(52008) != 0;
                    }
                    // A buried or homeless corpse sinks after DescentToGraveDuration, its height
                    // following GraveDepth and the share of descent time, and the marketplace view
                    // is refreshed the first time. A corpse with a home has its timer held at the
                    // descent mark by CQ.D, so it stays above ground.
                    if (IsBuried || HomeBuilding == null) {
                        if (XP.G(dyingTime, Global.Consts.Battle.Warriors.DescentToGraveDuration)) {
                            if (!IsBuried) {
                                bsh = VQ.C(52012) != 0;
                                Battle.BattleGUI.Marketplace.cxz();
                            }
                            XP depth = XP.C(XP.D(Global.Consts.Battle.Warriors.GraveDepth), XP.F(XP.D(VQ.cte(52016)), XP.D(dyingTime, Global.Consts.Battle.Warriors.DescentToGraveDuration)));
                            WarriorModel.Position = new AQ(WarriorModel.Position.cmu, WarriorModel.Position.cmv, depth);
                        }
                    } else {
                        bqz.Value = CQ.D(bqz.Value, XP.F(XP.D(VQ.cte(52020)), XP.D(Global.Consts.Battle.Warriors.DescentToGraveDuration, Global.Consts.Battle.Warriors.DyingDuration)));
                    }
                    break;
                case EWarriorState.Dead:
                    bra.E(deltaTime, Global.Consts.Battle.Warriors.GettingColderAfterDeathDuration);
                    break;
            }
            // Outside the two compared states poison ticks every ApplyPoisonDamageDelay: the
            // damage comes from Poison and maximum health N, counts toward the player's building
            // damage when the victim is not on the player's side, and is taken through D from the
            // warrior's own position. brw keeps the overshoot instead of restarting, Poison
            // shrinks by CQ.D of PoisonDamageLost and itself, and at the compared value run speed
            // is recomputed.
            if (XP.H(bru, XP.D(VQ.C(52024))) && state != (EWarriorState)VQ.C(52028) && state != (EWarriorState)VQ.C(52032)) {
                brw = XP.E(brw, deltaTime);
                if (XP.IsGreaterOrEqual(brw, Global.Consts.Battle.Warriors.ApplyPoisonDamageDelay)) {
                    XP poisonDamage = XP.C(bru, WarriorModel.N);
                    if (WarriorModel.Side != Battle.Game.SharedState.Side) {
                        Battle.Game.SharedState.DamageDoneByPlayerBuildings += poisonDamage.dfh();
                    }
                    D(Model.Position, poisonDamage);
                    bsf = VQ.C(52036) != 0;
                    brw = XP.F(brw, Global.Consts.Battle.Warriors.ApplyPoisonDamageDelay);
                    bru = XP.F(bru, CQ.D(Global.Consts.Battle.Warriors.PoisonDamageLost, bru));
                    if (XP.IsEqual(bru, XP.D(VQ.cte(52040)))) {
                        czp();
                        God.C(WarriorModel);
                    }
                }
            }
            // Visuals and spell timers run after the state logic, so they see this step's state.
            UpdateVisuals(deltaTime);
            bst.C(deltaTime);
        }

        private void HitBuilding(IL building)
        {
            // Builds one swing's damage for the building soul of the current waypoint: base damage
            // with brq, the rare multiplier, and the type multipliers for buildings and for the
            // two compared building kinds. The counted amount, dealt, differs from what the
            // building took: with enchantment value 0 it is scaled by the Armour effect, and with
            // the compared enchantment spikes send a share back at this warrior and dealt is
            // scaled by SpikesDamageToBuildingMult.
            XP damage = XP.D(BaseDamage(), XP.D(brq));
            if (brt) {
                damage = XP.C(damage, Global.Consts.Battle.Warriors.Weapons.RareHitDamageMult);
            }
            if ((int)WarriorModel.WarriorType == VQ.C(52044) || (int)WarriorModel.WarriorType == VQ.C(52048)) {
                damage = XP.C(damage, Global.Consts.Battle.Warriors.Specials.PaladinsExtraDamageToBuildingsMult);
            }
            if (((int)WarriorModel.WarriorType == VQ.C(52052) || (int)WarriorModel.WarriorType == VQ.C(52056)) && ((int)building.LevelObj.LevelObj == VQ.C(52060) || (int)building.LevelObj.LevelObj == VQ.C(52064))) {
                damage = XP.C(damage, Global.Consts.Battle.Warriors.Specials.SuperWarriorsAttackMainBuildingDamageMult);
            }
            ((PC)currentWaypoint).C.D(WarriorModel.Position, damage);
            XP dealt = damage;
            EEnchantment enchantment = building.Enchantment;
            if ((int)enchantment == 0) {
                dealt = XP.C(dealt, Game.SharedState.ItemManager.C((EEnchantment)VQ.C(52072), Global.Consts.Battle.Enchantments.Effect.Armour));
            } else if ((int)enchantment == VQ.C(52068)) {
                XP reflected = XP.C(dealt, Game.SharedState.ItemManager.C((EEnchantment)VQ.C(52076), Global.Consts.Battle.Enchantments.Effect.SpikesDamageToWarriorsMult));
                bsf = VQ.C(52080) != 0;
                D(target.Position, reflected);
                if (XP.IsLessOrEqual(WarriorModel.M, XP.D(VQ.C(52084)))) {
                    Achievement spikesKills = Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(52088));
                    spikesKills.Progress = spikesKills.Progress + VQ.C(52092);
                }
                dealt = XP.C(dealt, Global.Consts.Battle.Enchantments.Effect.SpikesDamageToBuildingMult);
            }
            XP splash = XP.D(VQ.C(52096));
            if ((int)WarriorModel.WarriorType == VQ.C(52100) || (int)WarriorModel.WarriorType == VQ.C(52104)) {
                if (brt) {
                    XP splashDamage = XP.C(damage, Global.Consts.Battle.Warriors.Specials.MutantsSplashDamageMult);
                    splash = DealSplashDamage(null, splashDamage);
                }
            }
            // Player damage statistics and experience both use dealt plus any splash; experience
            // also passes through DamageMult brj.
            if (WarriorModel.Side == Game.SharedState.Side) {
                Game.SharedState.DamageDoneByPlayerWarriors += XP.E(dealt, splash).dfh();
            }
            AddExperience(CQ.E(XP.D(XP.E(dealt, splash), brj)));
            ExpireHitSpell();
            // Freeing a caged slave: for the compared building kind with no prisoners, the
            // compared ObjState and both target and this warrior above the compared M, the cage
            // widget takes this warrior's health share, God.cwx is called with the building and
            // model, and the warrior leaves the fight with a state change, cleared spells and
            // God.E.
            if ((int)building.LevelObj.LevelObj == VQ.C(52108) && building.Prisoners.Warriors.Count == 0 && (int)building.ObjState == VQ.C(52112) && XP.H(target.M, XP.D(VQ.C(52116))) && XP.H(WarriorModel.M, XP.D(VQ.C(52120)))) {
                building.Widgets.SlaveInCage.cxn();
                building.Widgets.SlaveInCage.set_C(XP.D(WarriorModel.M, WarriorModel.N));
                Target = null;
                God.cwx(building.LevelObj, WarriorModel);
                if ((int)Game.SharedState.Side == VQ.C(52124)) {
                    Battle.BattleStatistics.S += VQ.C(52128);
                    if (Battle.BattleStatistics.S >= VQ.C(52132)) {
                        Achievement freedSlaves = Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(52136));
                        freedSlaves.Progress = freedSlaves.Progress + VQ.C(52140);
                    }
                }
                state = (EWarriorState)VQ.C(52144);
                bst.D();
                God.E(WarriorModel);
            }
        }

        private bool IsInHitRange(W other)
        {
            if (other == null) {
                return VQ.C(52148) != 0;
            }
            // Reach uses MaxHitDistanceMult rather than the CloseToTargetDistanceMult used for
            // arriving, so a hit lands while the other stays within that circle; null gets the
            // constant answer.
            XP reach = XP.E(XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.MaxHitDistanceMult), other.Radius);
            bool inRange = DistanceTo(other) < reach;
            return inRange;
        }

        private void HitWarrior(LL victim)
        {
            // Damage to a warrior is not reduced here; the victim applies its own multipliers in
            // D. The victim then chases this warrior, a kill counts when its health reaches the
            // compared value, and for the two compared types a rare hit also splashes nearby
            // warriors, the splash added to the damage that earns experience.
            XP damage = XP.D(BaseDamage(), XP.D(brq));
            if (brt) {
                damage = XP.C(damage, Global.Consts.Battle.Warriors.Weapons.RareHitDamageMult);
            }
            if (WarriorModel.Side == Game.SharedState.Side) {
                Game.SharedState.DamageDoneByPlayerWarriors += damage.dfh();
            }
            // WasHurt is set for every type except value 0 and the other compared type.
            if ((int)WarriorModel.WarriorType != 0 && (int)WarriorModel.WarriorType != VQ.C(52152)) {
                victim.WasHurt = VQ.C(52156) != 0;
            }
            victim.D(WarriorModel.Position, damage);
            victim.ChaseTarget = WarriorModel;
            if (XP.IsLessOrEqual(victim.WarriorModel.M, XP.D(VQ.C(52160)))) {
                brx += VQ.C(52164);
            }
            if ((int)WarriorModel.WarriorType == VQ.C(52168) || (int)WarriorModel.WarriorType == VQ.C(52172)) {
                if (brt) {
                    XP splashDamage = XP.C(damage, Global.Consts.Battle.Warriors.Specials.MutantsSplashDamageMult);
                    damage = XP.E(damage, DealSplashDamage(victim, splashDamage));
                }
            }
            AddExperience(CQ.E(XP.D(damage, brj)));
            ExpireHitSpell();
        }

        private void UpdateVisuals(XP deltaTime)
        {
            // The warrior's own O, N, M and C: PoisonAmount, PoisonBlend,
            // BlackOutAmount and Level, the appearance values of BC in their order.
            WarriorModel.PoisonAmount = CQ.dft(bru);
            if (XP.H(WarriorModel.PoisonAmount, XP.D(VQ.cte(52176)))) {
                brv.dal(deltaTime, Global.Consts.Battle.Warriors.PoisonedBlinkingDuration);
                WarriorModel.PoisonBlend = CQ.G(XP.C(brv.Value, CQ.cnb));
            }
            // State is offset by a constant so the cases select by position: one state turns
            // toward the target, and two others set BlackOutAmount from the model's Level once it
            // is at or below the compared value.
            switch ((int)state - VQ.C(52180))
            {
                case 0:
                    TurnToTarget(deltaTime);
                    break;
                case 2:
                case 3:
                    if (XP.IsLessOrEqual(WarriorModel.BlackOutAmount, XP.D(VQ.cte(52184)))) {
                        WarriorModel.BlackOutAmount = WarriorModel.Level;
                    }
                    break;
            }
            RefreshStatsIfDue(deltaTime);
        }

        private void TurnToTarget(XP deltaTime)
        {
            if (target == null) {
                return;
            }
            // brc.C gives how many WarriorLookAtTargetUpdateDelay intervals have passed, and each
            // turns by a fixed share, so turning speed does not depend on how often this runs.
            for (int steps = brc.C(deltaTime, Global.Consts.Battle.Physics.WarriorLookAtTargetUpdateDelay); steps > VQ.C(52196); steps -= VQ.C(52192))
            {
                E(target.Position, XP.D(VQ.cte(52188)));
            }
        }

        public void R(XP deltaTime)
        {
            if (bqy != null) {
                // The experience bar fill is ExperienceNow over ExperienceMax, and the bars
                // advance by the frame time; nothing happens while they are hidden.
                bqy.ExperienceBar.FillRatio = XP.D(XP.D(ExperienceNow), XP.D(ExperienceMax));
                bqy.C(deltaTime);
            }
        }

        public void P()
        {
            // Looks for an enemy warrior to switch to. The sight range starts from the distance to
            // the target plus EnemyWarriorSightRangeAdd, bounded by EnemyWarriorSightRangeNormal
            // through CQ.D. When the target is already taken by others and the spell is absent, or
            // is the chaser, the search waits until bsb reaches the limit and then looks only as
            // far as that target.
            ZP position = ZP.D(WarriorModel.Position);
            ESide enemySide = FJ.C(WarriorModel.Side);
            XP sightRange = CQ.D(XP.E(DistanceTo(target), Global.Consts.Battle.Warriors.EnemyWarriorSightRangeAdd), Global.Consts.Battle.Warriors.EnemyWarriorSightRangeNormal);
            bool hasSpell = XP.H(Spells.C((ESpell)VQ.C(52200)), XP.D(VQ.cte(52204)));
            if (target != null) {
                if ((!hasSpell && target.IsTargeted) || target == ChaseTarget) {
                    if (bsb < (!ShouldRetreat() ? VQ.C(52212) : VQ.C(52208))) {
                        return;
                    }
                    bsb = VQ.C(52216);
                    sightRange = XP.E(XP.E(target.Radius, WarriorModel.Radius), AQ.T(target.Position, WarriorModel.Position).G());
                }
            }
            XP sqrSightRange = XP.C(sightRange, sightRange);
            XP best = sqrSightRange;
            BC bestTarget = null;
            bool foundApproaching = VQ.C(52220) != 0;
            using (LinkedList<BC>.Enumerator enumerator = Game.World.Rules.C(enemySide).GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    BC candidate = enumerator.Current;
                    // Candidates must pass the M check, be InPool and have Batch below
                    // MaxWarriorsAttackOneWarrior, which spreads attackers over enemies. One whose
                    // waypoint has the compared State counts by whether it is within sight; others
                    // by whether XP.H holds between its squared distance to its goal and this
                    // warrior's.
                    if (XP.H(candidate.M, XP.D(VQ.C(52224))) && candidate.InPool && candidate.Batch < Global.Consts.Battle.Warriors.MaxWarriorsAttackOneWarrior) {
                        LD waypoint = candidate.Info.CurrentWaypoint;
                        if (waypoint != null) {
                            bool approaching = VQ.C(52228) != 0;
                            if ((int)waypoint.State == VQ.C(52232)) {
                                AQ offset = AQ.T(candidate.Position, WarriorModel.Position);
                                XP sqrDistance = offset.H();
                                if (XP.G(sqrDistance, sqrSightRange)) {
                                    approaching = VQ.C(52236) != 0;
                                }
                            } else {
                                ZP candidateToGoal = ZP.K(ZP.D(candidate.Position), waypoint.Place);
                                XP candidateDistance = candidateToGoal.H();
                                ZP selfToGoal = ZP.K(position, waypoint.Place);
                                XP ownDistance = selfToGoal.H();
                                if (XP.H(candidateDistance, ownDistance)) {
                                    approaching = VQ.C(52240) != 0;
                                }
                            }
                            // Approaching candidates compete on surface gap against best, which
                            // starts at the squared sight range. The other branch applies only
                            // while foundApproaching holds and picks among candidates bound for a
                            // building by their distance to their goal.
                            if (approaching) {
                                XP gap = XP.F(XP.F(AQ.T(candidate.Position, WarriorModel.Position).G(), candidate.Radius), WarriorModel.Radius);
                                if (XP.G(gap, best) || foundApproaching) {
                                    best = gap;
                                    bestTarget = candidate;
                                    foundApproaching = VQ.C(52244) != 0;
                                }
                            } else if (foundApproaching && (int)waypoint.State == VQ.C(52248) && (candidate.Info.Target as V) != null) {
                                XP distanceToGoal = ZP.K(waypoint.Place, ZP.D(candidate.Position)).G();
                                if (XP.G(distanceToGoal, best)) {
                                    best = distanceToGoal;
                                    bestTarget = candidate;
                                }
                            }
                        }
                    }
                }
            }
            // The pick becomes the new goal with home queued behind it.
            if (bestTarget != null) {
                MoveToWarrior(bestTarget);
                U();
            }
        }

        private void NextWaypoint()
        {
            // Advances the plan when a leg ends, in order: a current waypoint of the compared
            // State starts an attack with the timer reset and short steps; else the next detour;
            // else the next route waypoint; else the warrior settles home when within arrive
            // distance of it, clearing spells and calling God.E, or asks V for a new goal. New
            // legs start at the waypoint just left, without the CQ.C bound H(LD) applies to
            // legLength.
            if (currentWaypoint != null && (int)currentWaypoint.State == VQ.C(52252) && state != (EWarriorState)VQ.C(52256)) {
                bre.Value = OM.bwp;
                state = (EWarriorState)VQ.C(52260);
                RequestUpdateDelay(Global.Consts.Battle.Warriors.Souls.UpdateDelay.Attack);
            } else if (detours.Count > VQ.C(52264)) {
                onDetour = VQ.C(52268) != 0;
                state = (EWarriorState)VQ.C(52272);
                legProgress = XP.D(VQ.cte(52276));
                if (currentWaypoint != null) {
                    legStart = currentWaypoint;
                } else {
                    legStart = new LD(ZP.D(WarriorModel.Position), XP.D(VQ.cte(52280)));
                }
                currentWaypoint = detours.Dequeue();
                ZP detourOffset = ZP.K(legStart.Place, currentWaypoint.Place);
                legLength = XP.F(detourOffset.G(), currentWaypoint.TimeAtPlace);
            } else if (route.Count > VQ.C(52284)) {
                onDetour = VQ.C(52288) != 0;
                state = (EWarriorState)VQ.C(52292);
                legProgress = XP.D(VQ.cte(52296));
                if (currentWaypoint != null) {
                    legStart = currentWaypoint;
                } else {
                    legStart = new LD(ZP.D(WarriorModel.Position), XP.D(VQ.cte(52300)));
                }
                currentWaypoint = route.Dequeue();
                ZP routeOffset = ZP.K(legStart.Place, currentWaypoint.Place);
                legLength = XP.F(routeOffset.G(), currentWaypoint.TimeAtPlace);
            } else {
                onDetour = VQ.C(52304) != 0;
                legStart = CurrentWaypoint;
                currentWaypoint = null;
                if (HomeBuilding != null && AQ.T(HomeBuilding.Position, WarriorModel.Position).G() < XP.E(HomeBuilding.Radius, XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult))) {
                    state = (EWarriorState)VQ.C(52308);
                    bst.D();
                    God.E(WarriorModel);
                } else {
                    V();
                }
            }
            // For a model passing the M check, Target and the animation follow the current
            // waypoint as it now stands.
            if (XP.H(Model.M, XP.D(VQ.cte(52312)))) {
                if (CurrentWaypoint != null && (int)CurrentWaypoint.State == VQ.C(52316)) {
                    Target = (CurrentWaypoint as PC).C.Model;
                    Model.K.animation.CrossFade(UQ.C(30775));
                } else {
                    Target = null;
                    Model.K.animation.CrossFade(UQ.C(30857));
                }
            }
        }

        private XP BaseDamage()
        {
            // Damage lies between the type's minimum and maximum from ItemManager, placed by the
            // side's time factor from Battle.dej, then scaled by the model's O, which L sets from
            // level, spells and DamageMult.
            XP timeFactor = Battle.dej(WarriorModel.Side);
            XP minDamage = Game.SharedState.ItemManager.D(WarriorModel.WarriorType);
            XP maxDamage = Game.SharedState.ItemManager.E(WarriorModel.WarriorType);
            XP damage = XP.C(XP.E(minDamage, XP.C(XP.F(maxDamage, minDamage), timeFactor)), WarriorModel.O);
            return damage;
        }

        public void R()
        {
            // Creates the bars on first use, calls cyp on both and advances them by a constant so
            // they draw at once.
            if (bqy == null) {
                bqy = new FH(Battle, Game.World, Model);
            }
            bqy.HealthBar.cyp();
            bqy.ExperienceBar.cyp();
            bqy.C(XP.D(VQ.cte(52320)));
        }

        public void S()
        {
            // Removes both bars through F and forgets them; R may create them again later.
            if (bqy != null) {
                bqy.ExperienceBar.F();
                bqy.HealthBar.F();
                bqy = null;
            }
        }

        private XP PushImpulse(bool onDeath, XP force)
        {
            // Picks NormalPushImpulseMult, or OnDeathPushImpulseMult on a killing hit, and
            // combines it with the force over the model radius; a result past the compared value
            // goes through CQ.C.
            XP impulse = Global.Consts.Battle.Warriors.NormalPushImpulseMult;
            if (onDeath) {
                impulse = Global.Consts.Battle.Warriors.OnDeathPushImpulseMult;
            }
            impulse = XP.C(impulse, XP.D(force, WarriorModel.Radius));
            if (XP.H(impulse, XP.D(VQ.cte(52324)))) {
                impulse = CQ.C(impulse);
            }
            return impulse;
        }

        private XP TakeDamageTimeMult(XP timeLeft)
        {
            // Picks between the worst and best time multipliers through CQ.F by timeLeft from
            // Battle.deg.
            XP mult = CQ.F(Global.Consts.Battle.Warriors.TakeDamageWorstTimeMult, Global.Consts.Battle.Warriors.TakeDamageBestTimeMult, timeLeft);
            return mult;
        }

        public bool czq()
        {
            // Gives a constant while the model's M is above the compared value, it is marked, or
            // it is buried; otherwise the answer depends on whether state matches the compared
            // value.
            return (!XP.IsLessOrEqual(WarriorModel.M, XP.D(VQ.cte(52328))) || WarriorModel.IsMarked || bsh) ? VQ.C(52340) != 0 : (state == (EWarriorState)VQ.C(52332) ? 1 : 0) == VQ.C(52336);
        }

        public void T()
        {
            // Sends the warrior home at once: H(LD) clears route and detours and starts a leg to
            // the home center with the usual arrive distance. Without a home nothing changes.
            if (HomeBuilding == null) {
                return;
            }
            XP arriveDistance = XP.E(HomeBuilding.Radius, XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult));
            ZP home;
            AQ homePosition = HomeBuilding.Position;
            home = new ZP(homePosition.cmu, HomeBuilding.Position.cmv);
            H(new LD(home, arriveDistance));
        }

        public void U()
        {
            // Queues home behind the current goal through G(LD), so the warrior returns once its
            // target is done; without a home nothing is queued.
            if (HomeBuilding == null) {
                return;
            }
            XP arriveDistance = XP.E(HomeBuilding.Radius, XP.C(WarriorModel.Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult));
            ZP home;
            AQ homePosition = HomeBuilding.Position;
            home = new ZP(homePosition.cmu, HomeBuilding.Position.cmv);
            G(new LD(home, arriveDistance));
        }

        public void F(W target)
        {
            // A building goes through I(V); anything else is cast to BC, which yields null for
            // other kinds.
            if ((target as V) != null) {
                I(target as V);
            } else {
                I(target as BC);
            }
        }

        public void I(V building)
        {
            MoveToBuilding(building);
        }

        public void I(BC warrior)
        {
            MoveToWarrior(warrior);
        }

        public void V()
        {
            // Picks a new goal from Battle.G with position, side, the blocked building and the
            // spell check. With no result the warrior goes home; otherwise it heads for the goal,
            // home is queued behind it, and P may still prefer a nearby enemy warrior.
            bool spellActive = XP.IsEqual(Spells.C((ESpell)VQ.C(52588)), XP.D(VQ.C(52592)));
            W newTarget = Battle.G(WarriorModel.Position, WarriorModel.Side, bsc, spellActive);
            if (newTarget == null) {
                T();
                return;
            }
            F(newTarget);
            U();
            P();
        }

        // The tutorial's names: UpdateScale = K (scale, mass and radius from the
        // level), SetOffset = E(Vector3) (puts the warrior at a point).
        public void UpdateScale()
        {
            K();
        }

        public void SetOffset(UnityEngine.Vector3 position)
        {
            E(position);
        }

        /// <summary>
        /// The tutorial's Visible: whether the bars over the warrior (FH: health and
        /// experience) are shown; R() shows them, S() takes them away.
        /// </summary>
        public bool Visible
        {
            get { return bqy != null; }
            set
            {
                if (value)
                {
                    R();
                }
                else
                {
                    S();
                }
            }
        }

        // Battle's names, by the order of the fields: set_E with a building =
        // BlockedBuilding (set_E(bool) is Homeless), set_E with a warrior = ChaseTarget, set_F with
        // a building = HomeBuilding, G = HasSoul (bry, after Homeless brr and brt), M = RunSpeed.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(V value) { BlockedBuilding = value; }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(BC value) { ChaseTarget = value; }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_F(V value) { HomeBuilding = value; }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_G(bool value) { HasSoul = value; }
        [System.Runtime.CompilerServices.SpecialName]
        public XP get_M() { return RunSpeed; }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_M(XP value) { RunSpeed = value; }
    }
}
