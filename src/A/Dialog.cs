/*
 * Draws and animates a currency bar, a shop hint popup, a two-part number label and a typed-out
 * story text. CurrencyBox takes its pieces from the world's LabelPool and builds two nested
 * CurrencyCounter instances fed from the player's gold and diamonds in SharedState. Its two plus
 * buttons are registered with one UG group. Each frame, Update moves every piece relative to an
 * origin that slides with showTimer, refreshes the counters, sets the button flag and flashes, and
 * then scales the buttons. ShopHint picks a message from SharedState and builds a CH popup, or
 * returns null when there is none. StoryText turns a string into StoryLetter objects, spawning
 * them on a delay that depends on each character; calling Show again fades out the previous
 * string's letters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    #region HUD
    /// <summary>
    /// Builds every piece once in its constructor; after that, all movement comes from Update,
    /// which the owner calls once per frame with the elapsed time.
    /// </summary>
    public sealed class CurrencyBox
    {
        #region Units
        private readonly Game game;
        /// <summary>
        /// The battle is kept so that UpdateButtons can check HasBattleIntro on every frame; game
        /// is used for the SharedState reads of gold and diamonds.
        /// </summary>
        private readonly Battle battle;
        #endregion Units

        #region State
        /// <summary>
        /// Both plus buttons are added to this group. Its get_D/set_D flag is what ButtonsEnabled
        /// and Shown read and write, and PulseButton only rescales a button while the flag is set.
        /// </summary>
        private readonly UG buttons;

        /// <summary>
        /// Each plus button has its own OM, which is passed into PulseButton and advanced there on
        /// every Update.
        /// </summary>
        private readonly OM goldPulse = new OM();
        private readonly OM diamondPulse = new OM();

        /// <summary>
        /// Set from a table value tested against zero; PulseEnabled reads and writes it, and
        /// PulseButton checks it together with the button group's flag.
        /// </summary>
        protected bool pulseEnabled = VQ.C(12292) != 0;
        #endregion State

        #region Currencies
        private readonly CurrencyCounter goldCounter;
        private readonly CurrencyCounter diamondCounter;

        /// <summary>
        /// Each TB here is taken from LabelPool in the constructor and placed again by UpdateLayout
        /// on every frame.
        /// </summary>
        private readonly TB background;
        private readonly TB goldPanel;
        private readonly TB goldIcon;
        private readonly TB diamondPanel;
        private readonly TB diamondIcon;
        private readonly TB diamondPlus;
        private readonly TB goldPlus;
        private readonly SharedPanelsElements sharedPanels;
        /// <summary>
        /// Chooses the texture index of the plus buttons at construction. It also decides whether
        /// UpdateButtons animates the flashes outside a battle intro. StopHighlight can rewrite it
        /// once.
        /// </summary>
        private bool highlightPlus;
        /// <summary>
        /// UpdateLayout advances this from the shown flag with showDuration and hideDuration; its
        /// get_D sets where origin lies between the start and end points.
        /// </summary>
        private readonly OM showTimer = new OM();

        /// <summary>
        /// Each flash timer starts from a value drawn with UnityEngine.Random.Range between two
        /// table bounds. These fields are not readonly because AnimateFlash takes them by ref, and
        /// C# forbids passing a readonly field by ref outside a constructor.
        /// </summary>
        private OM diamondFlashTimer = new OM(XP.D(UnityEngine.Random.Range(VQ.cte(12296), VQ.cte(12300))));
        private OM goldFlashTimer = new OM(XP.D(UnityEngine.Random.Range(VQ.cte(12304), VQ.cte(12308))));
        /// <summary>
        /// The constructor replaces these initial values with values built from goldFlashTimer.
        /// </summary>
        private OM diamondFlash2Timer = new OM();
        private OM goldFlash2Timer = new OM();
        private readonly TB diamondFlash;
        private readonly TB diamondFlash2;
        private readonly TB goldFlash;
        private readonly TB goldFlash2;
        #endregion Currencies

        #region State
        private bool shown;

        private XP showDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;
        private XP hideDuration = Global.Consts.Campaign.Panel.HideDuration;
        /// <summary>
        /// Rewritten by every UpdateLayout. Background, panels, plus buttons and counter positions
        /// are offsets from it; icons are offsets from their panel; flashes copy the plus buttons'
        /// positions.
        /// </summary>
        private ZP origin;
        #endregion State

        #region Buttons
        /// <summary>
        /// Backing fields for BtnGoldPlus and BtnDiamondPlus, set only in the constructor.
        /// </summary>
        private ZD goldPlusButton;
        private ZD diamondPlusButton;
        #endregion Buttons

        #region General

        /// <summary>
        /// Creates every piece with layer plus a table offset, so the caller's layer decides where
        /// the whole bar sits in draw order. It ends with one UpdateLayout so positions exist
        /// before the first frame.
        /// </summary>
        public CurrencyBox
        (
            Battle battle,
            CommonElements common,
            SharedPanelsElements shared,
            bool highlightPlus,
            int layer
        )
        {
            #region Initialize
            // Reading goldFlashTimer here works because field initializers run before the
            // constructor body. Both second-flash timers are built from goldFlashTimer's get_C
            // combined with two different table values.
            this.diamondFlash2Timer = new OM(XP.E(this.goldFlashTimer.get_C(), XP.D(VQ.cte(12312))));
            this.goldFlash2Timer = new OM(XP.E(this.goldFlashTimer.get_C(), XP.D(VQ.cte(12316))));

            this.game = battle.Game;
            this.battle = battle;
            this.sharedPanels = shared;
            this.highlightPlus = highlightPlus;

            // The group gets the game's Stylus and SoundPlayer. OnButtonsEvent is subscribed
            // through add_C, and the battle's G event is wired to the group's C method, so the
            // group sees the battle's events.
            this.buttons = new UG(battle.Game.Stylus, battle.Game.SoundPlayer);
            this.buttons.add_C(new EventHandler(this.OnButtonsEvent));
            battle.add_G(new EventHandler(this.buttons.C));
            #endregion Initialize

            this.background = battle.Game.World.LabelPool.C();
            this.background.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12320)]);
            this.background.set_E(layer);
            this.background.set_H(XP.D(Stage.ScreenWidth));
            this.background.set_I(XP.C(XP.D(VQ.C(12324)), Stage.FixNoStretch));

            #region Gold
            this.goldPanel = battle.Game.World.LabelPool.C();
            this.goldPanel.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12328)]);
            this.goldPanel.N();
            this.goldPanel.set_E(layer + VQ.C(12332));

            this.goldIcon = battle.Game.World.LabelPool.C();
            this.goldIcon.set_L(common.m_texCurrency[VQ.C(12336)]);
            this.goldIcon.N();
            this.goldIcon.set_E(layer + VQ.C(12340));
            // The icon's own get_G is scaled here. UpdateLayout reads get_H together with get_G to
            // place the icon, so this must happen before the call to UpdateLayout at the end of
            // the constructor.
            this.goldIcon.set_G(XP.C(this.goldIcon.get_G(), XP.D(VQ.cte(12344))));

            // Starts from the current PlayerGold.dfr(). CurrencyCounter sets both from and to to
            // this value, so the bar does not count up when it is created.
            this.goldCounter = new CurrencyCounter
            (
                battle.Game.World,
                common.FontMain,
                layer + VQ.C(12348),
                new ZP
                (
                    XP.C(XP.D(VQ.C(12352)), Stage.FixX),
                    XP.C(XP.D(VQ.C(12356)), Stage.FixNoStretch)),
                this.game.SharedState.PlayerGold.dfr(),
                Global.Consts.UI.FontColour.OrderGoldCurrency,
                string.Empty,
                battle.Game.SharedState.Side);

            this.goldPlus = battle.Game.World.LabelPool.C();
            // highlightPlus chooses between two texture indices; StopHighlight later switches to a
            // fixed index.
            this.goldPlus.set_L(this.sharedPanels.m_texCurrencyBarPics[!this.highlightPlus ? VQ.C(12364) : VQ.C(12360)]);
            this.goldPlus.N();
            this.goldPlus.set_E(layer + VQ.C(12368));
            this.goldPlus.set_C(XP.D(VQ.cte(12372)));
            // AE.C wraps the plus sprite. The touchable ScreenArea is built from the panel's
            // position and its get_H and get_I times the sensitivity multipliers, so it follows
            // the panel rather than the plus sprite. UpdateLayout rebuilds it on every frame.
            this.BtnGoldPlus = AE.C(this.goldPlus);
            this.BtnGoldPlus.Entity.ScreenArea = new LB
            (
                this.goldPanel.get_D(),
                XP.C(this.goldPanel.get_H(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult),
                XP.C(this.goldPanel.get_I(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult)
            );
            // Registering the button with the group puts it under the shared enable flag and the
            // group's events.
            this.buttons.C(this.BtnGoldPlus);
            #endregion Gold

            #region Diamonds
            this.diamondPanel = battle.Game.World.LabelPool.C();
            this.diamondPanel.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12376)]);
            this.diamondPanel.N();
            this.diamondPanel.set_E(layer + VQ.C(12380));

            this.diamondIcon = battle.Game.World.LabelPool.C();
            this.diamondIcon.set_L(common.m_texCurrency[VQ.C(12384)]);
            this.diamondIcon.N();
            this.diamondIcon.set_E(layer + VQ.C(12388));
            this.diamondIcon.set_G(XP.C(this.diamondIcon.get_G(), XP.D(VQ.cte(12392))));

            this.diamondCounter = new CurrencyCounter
            (
                battle.Game.World,
                common.FontMain,
                layer + VQ.C(12396),
                new ZP
                (
                    XP.C(XP.D(VQ.C(12400)), Stage.FixX),
                    XP.C(XP.D(VQ.C(12404)), Stage.FixNoStretch)),
                this.game.SharedState.PlayerDiamonds.dfr(),
                Global.Consts.UI.FontColour.OrderDiamondsCurrency,
                string.Empty,
                battle.Game.SharedState.Side);

            this.diamondPlus = battle.Game.World.LabelPool.C();
            this.diamondPlus.set_L(this.sharedPanels.m_texCurrencyBarPics[!this.highlightPlus ? VQ.C(12412) : VQ.C(12408)]);
            this.diamondPlus.N();
            this.diamondPlus.set_E(layer + VQ.C(12416));
            this.diamondPlus.set_C(XP.D(VQ.cte(12420)));
            this.BtnDiamondPlus = AE.C(this.diamondPlus);
            this.BtnDiamondPlus.Entity.ScreenArea = new LB
            (
                this.diamondPanel.get_D(),
                XP.C(this.diamondPanel.get_H(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult),
                XP.C(this.diamondPanel.get_I(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult)
            );
            this.buttons.C(this.BtnDiamondPlus);
            #endregion Diamonds

            #region Flashes
            this.goldFlash = battle.Game.World.LabelPool.C();
            this.goldFlash.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12424)]);
            this.goldFlash.N();
            this.goldFlash.set_E(layer + VQ.C(12428));

            this.goldFlash2 = battle.Game.World.LabelPool.C();
            this.goldFlash2.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12432)]);
            this.goldFlash2.N();
            this.goldFlash2.set_E(layer + VQ.C(12436));

            this.diamondFlash = battle.Game.World.LabelPool.C();
            this.diamondFlash.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12440)]);
            this.diamondFlash.N();
            this.diamondFlash.set_E(layer + VQ.C(12444));

            this.diamondFlash2 = battle.Game.World.LabelPool.C();
            this.diamondFlash2.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12448)]);
            this.diamondFlash2.N();
            this.diamondFlash2.set_E(layer + VQ.C(12452));
            #endregion Flashes

            // Runs one layout step with a table elapsed value while shown is still false (the
            // default for bool), so the pieces start at the position for that state.
            this.UpdateLayout(XP.D(VQ.C(12456)));
        }

        /// <summary>
        /// Shares the flag that Shown also writes. UpdateButtons writes it on every Update, so any
        /// value set here or through Shown lasts only until the next Update.
        /// </summary>
        public bool ButtonsEnabled
        {
            get
            {
                return this.buttons.get_D();
            }
            set
            {
                this.buttons.set_D(value);
            }
        }

        /// <summary>
        /// Only turns off the rescaling in PulseButton; the pulse timers keep advancing while it is
        /// off.
        /// </summary>
        public bool PulseEnabled
        {
            get
            {
                return this.pulseEnabled;
            }
            set
            {
                this.pulseEnabled = value;
            }
        }

        /// <summary>
        /// Stores the target state for showTimer, which UpdateLayout reads, and also writes the
        /// button group's flag.
        /// </summary>
        public bool Shown
        {
            get
            {
                return this.shown;
            }
            set
            {
                this.shown = value;
                this.buttons.set_D(value);
            }
        }
        #endregion General

        #region UI
        #region Buttons

        public ZD BtnGoldPlus
        {
            get
            {
                return this.goldPlusButton;
            }
            private set
            {
                this.goldPlusButton = value;
            }
        }

        public ZD BtnDiamondPlus
        {
            get
            {
                return this.diamondPlusButton;
            }
            private set
            {
                this.diamondPlusButton = value;
            }
        }

        /// <summary>
        /// Passes every group event on to the group's own no-argument C method.
        /// </summary>
        protected void OnButtonsEvent(object sender, EventArgs e)
        {
            this.buttons.C();
        }
        #endregion Buttons

        #region Bars
        /// <summary>
        /// Reads the current SharedState values on every frame; each CurrencyCounter restarts its
        /// animation only when the value differs from its current target.
        /// </summary>
        protected void UpdateCounters(XP elapsed)
        {
            this.goldCounter.Update(elapsed, this.game.SharedState.PlayerGold.dfr());
            this.diamondCounter.Update(elapsed, this.game.SharedState.PlayerDiamonds.dfr());
        }
        #endregion Bars

        #region Buttons
        /// <summary>
        /// The timer advances by elapsed over period even while buttons or pulsing are off, so
        /// pulsing resumes at the current phase instead of restarting. A phase comes from the
        /// timer's get_C through CQ functions, and CQ.F blends between a table base and maxScale to
        /// give a value for the button's state entry. While off, the last value written stays in
        /// place.
        /// </summary>
        protected void PulseButton
        (
            ZD button,
            XP elapsed,
            OM timer,
            XP period,
            XP maxScale
        )
        {
            timer.dal(elapsed, period);
            if (this.buttons.get_D() && this.PulseEnabled)
            {
                XP phase = CQ.E(CQ.G(XP.C(timer.get_C(), CQ.cnb)), XP.D(VQ.C(12092)));

                button.C((ZD.EStableState)VQ.C(12096)).set_E(CQ.F(XP.D(VQ.C(12100)), maxScale, phase));
            }
        }
        #endregion Buttons

        #region Panels
        /// <summary>
        /// Returns early when highlightPlus is already off, so the textures are swapped at most
        /// once for each time highlighting is on. Otherwise it rewrites highlightPlus from a table
        /// value, swaps both plus textures to fixed indices and calls M on each. That also changes
        /// what UpdateButtons does with the flashes outside an intro.
        /// </summary>
        public void StopHighlight()
        {
            if (!this.highlightPlus)
            {
                return;
            }
            this.highlightPlus = VQ.C(12104) != 0;
            this.goldPlus.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12108)]);
            this.goldPlus.M();
            this.diamondPlus.set_L(this.sharedPanels.m_texCurrencyBarPics[VQ.C(12112)]);
            this.diamondPlus.M();
        }
        #endregion Panels

        #region Flashes
        /// <summary>
        /// Takes the timer by ref so the call works on the field itself. When daj reports true for
        /// this step, the sprite gets a new set_J from a random value between two table bounds. On
        /// every call, set_C and set_G are taken from the timer's get_D and get_C.
        /// </summary>
        protected void AnimateFlash
        (
            ref OM timer,
            TB sprite,
            XP elapsed
        )
        {
            if (timer.daj(elapsed))
            {
                sprite.set_J(XP.D(UnityEngine.Random.Range(VQ.cte(12116), VQ.cte(12120))));
            }
            sprite.set_C(timer.get_D());
            sprite.set_G(XP.E(XP.D(VQ.C(12124)), timer.get_C()));
        }

        /// <summary>
        /// With animate true, all four flashes advance on their own timers. Otherwise each flash
        /// sprite's set_C is pinned to a table constant and its timer stays where it was.
        /// </summary>
        public void UpdateFlashes(XP elapsed, bool animate)
        {
            if (animate)
            {
                this.AnimateFlash(ref this.goldFlashTimer, this.goldFlash, elapsed);
                this.AnimateFlash(ref this.goldFlash2Timer, this.goldFlash2, elapsed);
                this.AnimateFlash(ref this.diamondFlashTimer, this.diamondFlash, elapsed);
                this.AnimateFlash(ref this.diamondFlash2Timer, this.diamondFlash2, elapsed);
            }
            else
            {
                this.diamondFlash.set_C(XP.D(VQ.cte(12128)));
                this.diamondFlash2.set_C(XP.D(VQ.cte(12132)));
                this.goldFlash.set_C(XP.D(VQ.cte(12136)));
                this.goldFlash2.set_C(XP.D(VQ.cte(12140)));
            }
        }
        #endregion Flashes

        #region Moving
        /// <summary>
        /// The order of steps matters. Panels are placed before their icons because each icon reads
        /// its panel's get_D, and plus buttons before flashes because each flash copies its plus
        /// button's position. Horizontal offsets are scaled by Stage.FixX and vertical ones by
        /// Stage.FixNoStretch.
        /// </summary>
        public void UpdateLayout(XP elapsed)
        {
            this.showTimer.C(this.shown, elapsed, this.showDuration, this.hideDuration);

            // slide comes from showTimer's get_D through CQ.E and table values; ZP.C then gives
            // origin between start and end at that slide value.
            XP slide = XP.F(XP.D(VQ.cte(12144)), CQ.E(this.showTimer.get_D(), XP.D(VQ.cte(12148))));

            ZP start = new ZP(XP.C(XP.D(VQ.C(12152)), Stage.FixX), XP.C(XP.D(VQ.C(12156)), Stage.FixNoStretch));
            ZP end = new ZP(XP.C(XP.D(VQ.C(12160)), Stage.FixX), XP.C(XP.D(VQ.C(12164)), Stage.FixNoStretch));
            this.origin = ZP.C(start, end, slide);

            #region Gold
            this.background.set_D(ZP.L(this.origin,
                new ZP(XP.D(VQ.C(12168)), XP.C(XP.D(VQ.C(12172)), Stage.FixNoStretch))));
            this.goldPanel.set_D(ZP.L(this.origin,
                new ZP(XP.C(XP.D(VQ.C(12176)), Stage.FixX), XP.C(XP.D(VQ.C(12180)), Stage.FixNoStretch))));
            // The icon's horizontal offset depends on its own get_H and get_G, the panel's get_H,
            // two table factors and a FixX-scaled table offset. Resizing either the icon or the
            // panel therefore moves the icon.
            this.goldIcon.set_D(ZP.L(this.goldPanel.get_D(), new ZP
            (
                XP.E(
                    XP.C(
                        XP.F(
                            XP.C(
                                XP.C(this.goldIcon.get_H(), this.goldIcon.get_G()),
                                XP.D(VQ.cte(12184))),
                            this.goldPanel.get_H()),
                        XP.D(VQ.cte(12188))),
                    XP.C(XP.D(VQ.C(12192)), Stage.FixX)),
                XP.C(XP.D(VQ.C(12196)), Stage.FixNoStretch)
            )));
            this.goldPlus.set_D(ZP.L(this.origin,
                new ZP(XP.C(XP.D(VQ.C(12200)), Stage.FixX), XP.C(XP.D(VQ.C(12204)), Stage.FixNoStretch))));
            #endregion Gold

            #region Diamonds
            this.diamondPanel.set_D(ZP.L(this.origin,
                new ZP(XP.C(XP.D(VQ.C(12208)), Stage.FixX), XP.C(XP.D(VQ.C(12212)), Stage.FixNoStretch))));
            this.diamondIcon.set_D(ZP.L(this.diamondPanel.get_D(), new ZP
            (
                XP.E(
                    XP.C(
                        XP.F(
                            XP.C(
                                XP.C(this.diamondIcon.get_H(), this.diamondIcon.get_G()),
                                XP.D(VQ.cte(12216))),
                            this.diamondPanel.get_H()),
                        XP.D(VQ.cte(12220))),
                    XP.C(XP.D(VQ.C(12224)), Stage.FixX)),
                XP.C(XP.D(VQ.C(12228)), Stage.FixNoStretch)
            )));
            this.diamondPlus.set_D(ZP.L(this.origin,
                new ZP(XP.C(XP.D(VQ.C(12232)), Stage.FixX), XP.C(XP.D(VQ.C(12236)), Stage.FixNoStretch))));
            #endregion Diamonds

            #region Flashes
            // Flash sprites share the plus buttons' positions exactly, so they move with the bar
            // without their own offsets.
            this.goldFlash.set_D(this.goldPlus.get_D());
            this.goldFlash2.set_D(this.goldPlus.get_D());
            this.diamondFlash.set_D(this.diamondPlus.get_D());
            this.diamondFlash2.set_D(this.diamondPlus.get_D());
            #endregion Flashes

            #region HUD digits
            // The counters only store Position here; the text itself is placed when UpdateCounters
            // calls CurrencyCounter.Update, which Update runs after this method.
            this.goldCounter.Position = ZP.L(this.origin,
                new ZP(XP.C(XP.D(VQ.C(12240)), Stage.FixX), XP.C(XP.D(VQ.C(12244)), Stage.FixNoStretch)));
            this.diamondCounter.Position = ZP.L(this.origin,
                new ZP(XP.C(XP.D(VQ.C(12248)), Stage.FixX), XP.C(XP.D(VQ.C(12252)), Stage.FixNoStretch)));
            #endregion HUD digits

            #region Button sensitive areas
            // Rebuilt with the same formula as in the constructor, so the touch areas follow the
            // panels as the bar slides.
            this.BtnGoldPlus.Entity.ScreenArea = new LB
            (
                this.goldPanel.get_D(),
                XP.C(this.goldPanel.get_H(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult),
                XP.C(this.goldPanel.get_I(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult)
            );
            this.BtnDiamondPlus.Entity.ScreenArea = new LB
            (
                this.diamondPanel.get_D(),
                XP.C(this.diamondPanel.get_H(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult),
                XP.C(this.diamondPanel.get_I(), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult)
            );
            #endregion Button sensitive areas
        }
        #endregion Moving

        /// <summary>
        /// Writes ButtonsEnabled and calls E on both buttons with table values in both branches.
        /// During a battle intro the flash flag comes from a table value; otherwise highlightPlus
        /// decides it.
        /// </summary>
        public void UpdateButtons(XP elapsed)
        {
            if (this.battle.HasBattleIntro)
            {
                this.ButtonsEnabled = VQ.C(12256) != 0;
                this.BtnDiamondPlus.E(XP.D(VQ.C(12260)));
                this.BtnGoldPlus.E(XP.D(VQ.C(12264)));

                this.UpdateFlashes(elapsed, VQ.C(12268) != 0);
            }
            else
            {
                this.ButtonsEnabled = VQ.C(12272) != 0;
                this.BtnDiamondPlus.E(XP.D(VQ.C(12276)));
                this.BtnGoldPlus.E(XP.D(VQ.C(12280)));

                this.UpdateFlashes(elapsed, this.highlightPlus);
            }
        }

        // The unlock panel's names: set_E = Shown, F = Update.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(bool value)
        {
            this.Shown = value;
        }

        public void F(XP elapsed)
        {
            this.Update(elapsed);
        }

        /// <summary>
        /// The order matters. Layout runs first so counters read fresh positions, and UpdateButtons
        /// sets the button flag before PulseButton checks it. Both buttons use the same default
        /// maximum scale but different table periods.
        /// </summary>
        public void Update(XP elapsed)
        {
            this.UpdateLayout(elapsed);
            this.UpdateCounters(elapsed);
            this.UpdateButtons(elapsed);

            this.PulseButton
            (
                this.BtnGoldPlus,
                elapsed,
                this.goldPulse,
                XP.D(VQ.cte(12284)),
                Global.Consts.Campaign.CurrencyBox.Buttons.MaxScale.Default
            );
            this.PulseButton
            (
                this.BtnDiamondPlus,
                elapsed,
                this.diamondPulse,
                XP.D(VQ.cte(12288)),
                Global.Consts.Campaign.CurrencyBox.Buttons.MaxScale.Default
            );
        }
        #endregion UI

        /// <summary>
        /// Shows an int that moves from its previous target to a new one over a timed animation,
        /// redrawn and placed by each Update call.
        /// </summary>
        public sealed class CurrencyCounter // The HUD text.
        {
            /// <summary>
            /// Appended after the number before GetSeparatedNumbers formats the string; CurrencyBox
            /// passes string.Empty.
            /// </summary>
            private readonly string suffix;
            private int from;
            private int to;
            private readonly OM timer;
            /// <summary>
            /// Compared in Update with a table value to choose between two vertical offsets for the
            /// text.
            /// </summary>
            private readonly ESide side;
            private readonly WB text;
            private ZP position;

            /// <summary>
            /// from and to both start at value, so the first Update shows value whatever the timer
            /// holds. The closing Update with a table elapsed sets the text and its position at
            /// once.
            /// </summary>
            public CurrencyCounter
            (
                DC world,
                TO font,
                int layer,
                ZP position,
                int value,
                UnityEngine.Color colour,
                string suffix,
                ESide side
            )
            {
                #region Initialize
                this.side = side;

                this.text = world.Hud.C();
                this.text.set_L(font);
                this.text.set_E(layer + VQ.C(12488));
                this.text.set_F(colour);
                this.text.set_G(XP.D(VQ.cte(12492)));
                #endregion Initialize

                this.from = value;
                this.to = value;

                this.timer = new OM(OM.bwq);
                this.suffix = suffix;
                this.Position = position;
                this.Update(XP.D(VQ.cte(12496)), value);
            }

            public ZP Position
            {
                get
                {
                    return this.position;
                }
                set
                {
                    this.position = value;
                }
            }

            /// <summary>
            /// Mathf.Lerp clamps progress to 0..1, and RoundToInt then gives the integer. For
            /// example, from 100, to 250 and progress 0.4 give Lerp 160, so 160 is shown. The
            /// exponent for the timer's value depends on whether the change goes up or down.
            /// </summary>
            public int GetDisplayedValue()
            {
                float progress = VQ.cte(12460) -
                    UnityEngine.Mathf.Pow(
                        this.timer.get_D().dfh(),
                        this.to <= this.from ? VQ.cte(12468) : VQ.cte(12464));

                int shownValue = UnityEngine.Mathf.RoundToInt(UnityEngine.Mathf.Lerp(this.from, this.to, progress));

                return shownValue;
            }

            /// <summary>
            /// Only a changed value restarts the timer. The new animation starts from the previous
            /// target, not from the number on screen at that moment. When to equals from, as after
            /// construction, the down duration is used.
            /// </summary>
            protected void SetTarget(XP elapsed, int value)
            {
                if (value != this.to)
                {
                    this.from = this.to;
                    this.to = value;
                    this.timer.set_C(OM.bwp);
                }
                XP duration = this.to <= this.from
                    ? Global.Consts.Campaign.CurrencyBox.ValueChangeDownAnimationDuration
                    : Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration;

                this.timer.E(elapsed, duration);
            }

            /// <summary>
            /// Runs SetTarget first so the text shows this frame's progress, then calls Q before
            /// reading get_H to place the text. The horizontal placement combines Position.cmr with
            /// the text's get_H and get_G.
            /// </summary>
            public void Update(XP elapsed, int value)
            {
                this.SetTarget(elapsed, value);
                this.text.set_L(Global.Helper.GetSeparatedNumbers(this.GetDisplayedValue() + this.suffix));
                this.text.Q();
                XP offsetY = (int)this.side != VQ.C(12472)
                    ? XP.C(XP.D(VQ.C(12480)), Stage.FixNoStretch)
                    : XP.D(VQ.C(12476));

                this.text.set_D(new ZP(
                    XP.F(
                        this.Position.cmr,
                        XP.C(
                            XP.D(this.text.get_H(), XP.D(VQ.C(12484))),
                            this.text.get_G())),
                    XP.E(this.Position.cms, offsetY)));
            }
        }
    }

    /// <summary>
    /// Holds no state; the static Create reads SharedState and may return null, so every caller
    /// must handle a missing popup.
    /// </summary>
    public sealed class ShopHint // Shop popup.
    {
        #region General
        /// <summary>
        /// Skips MarketplaceList items that are not ZK through the as-cast. It returns one
        /// table-derived flag as soon as any ZK has a nonzero E(), and another one after the whole
        /// list.
        /// </summary>
        protected static bool HasItemInStock(SharedState state)
        {
            foreach (EJ item in state.ItemManager.MarketplaceList)
            {
                ZK stock = item as ZK;

                if (stock != null && stock.E() != 0)
                {
                    return VQ.C(12500) != 0;
                }
            }

            return VQ.C(12504) != 0;
        }
        #endregion General

        #region Initialize
        public static CH Create
        (
            Stage stage,
            SharedState state,
            FastTexture texture,
            TO font,
            int layer
        )
        {
            CH popup = null;

            string text = null;

            // && short-circuits, so the marketplace is scanned only after the side, won-map and
            // first-time checks pass.
            if ((int)state.Side == VQ.C(12508) &&
                state.WonOrderMaps > VQ.C(12512) &&
                state.ShowClickOnShopFirstTime &&
                HasItemInStock(state))
            {
                text = state.Texts.C(UQ.C(8167));
            }
            else
            {
                // Used only when the first-time message does not apply. A null offer leaves text
                // null, and no popup is built.
                OB offer = state.ShopOffers.C(state.Side);

                if (offer != null)
                {
                    // The text template's placeholder is replaced with the offer's
                    // PercentDiscount. Building the hint also rewrites ShowClickOnShopOffer in
                    // SharedState, so Create has a side effect.
                    text = state.Texts.C(UQ.C(8186)).Replace(UQ.C(6630), offer.PercentDiscount.ToString());
                    state.ShowClickOnShopOffer = VQ.C(12516) != 0;
                }
            }

            if (text != null)
            {
                // The popup is built only when one of the two branches produced text; C is called,
                // and then the overloads taking a position and a table value.
                popup = new CH(stage, texture, font, text, layer);
                popup.C();
                popup.C(new ZP(
                    XP.C(XP.D(VQ.C(12520)), Stage.FixNoStretch),
                    XP.C(XP.D(VQ.C(12524)), Stage.FixNoStretch)));
                popup.C(XP.D(VQ.C(12528)));
            }

            return popup;
        }

        /// <summary>
        /// The campaign map's name for Create.
        /// </summary>
        public static CH C(Stage stage, SharedState state, FastTexture texture, TO font, int layer)
        {
            return Create(stage, state, texture, font, layer);
        }

        /// <summary>
        /// EndGame's name for Create (it calls this class TutorialHints).
        /// </summary>
        public static CH CreateShopHint(Stage stage, SharedState state, FastTexture texture, TO font, int layer)
        {
            return Create(stage, state, texture, font, layer);
        }
        #endregion Initialize
    }
    #endregion HUD

    #region Story text
    /// <summary>
    /// Pairs a background TB and a WB label; every change to Value or Position lays out both parts
    /// again around position.
    /// </summary>
    public sealed class NumberLabel
    {
        #region Elements
        protected TB background;
        protected WB label;
        /// <summary>
        /// The constructor never goes through the Visible setter, so this initial value does not
        /// set any alpha by itself.
        /// </summary>
        private bool visible = VQ.C(12560) != 0;
        protected ZP position;
        protected int value;
        #endregion Elements

        #region General
        /// <summary>
        /// position must be set before Value, because the Value setter passes this.position back
        /// into the Position setter.
        /// </summary>
        public NumberLabel
        (
            DC world,
            FastTexture texture,
            TO font,
            int value,
            UnityEngine.Color colour,
            XP scale,
            int layer
        )
        {
            #region Background
            this.background = world.LabelPool.C();
            this.background.set_L(texture);
            this.background.N();
            this.background.set_E(layer);
            this.background.set_G(XP.C(scale, XP.D(VQ.cte(12564))));
            #endregion Background

            #region Text
            this.label = world.Hud.C();
            this.label.set_L(font);
            this.label.set_E(layer);
            this.label.set_G(scale);
            this.label.set_F(colour);
            #endregion Text

            // The default position comes from the screen width and height divided by table values.
            this.position = ZP.D(new UnityEngine.Vector2(
                Stage.ScreenWidth / VQ.C(12568),
                Stage.ScreenHeight / VQ.C(12572)));
            this.Value = value;
        }
        #endregion General

        #region Properties
        // Letter names (RF calls this class TE): set_C(bool) = Visible, set_C(ZP) =
        // Position.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(bool value)
        {
            this.Visible = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(ZP value)
        {
            this.Position = value;
        }

        /// <summary>
        /// Chooses one of two table alphas and applies the same value to both parts, so background
        /// and label always appear or disappear together.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
                XP alpha = XP.D(!this.visible ? VQ.C(12536) : VQ.C(12532));
                this.background.set_C(alpha);
                this.label.set_C(alpha);
            }
        }

        /// <summary>
        /// Adds the scaled widths of background and label to a FixNoStretch gap, then offsets each
        /// part from position using that total and its own width. A longer number therefore moves
        /// both parts.
        /// </summary>
        public ZP Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;

                XP backgroundWidth = XP.C(this.background.get_H(), this.background.get_G());
                XP gap = XP.C(XP.D(VQ.C(12540)), Stage.FixNoStretch);
                XP labelWidth = XP.C(this.label.get_H(), this.label.get_G());
                XP totalWidth = XP.E(XP.E(backgroundWidth, gap), labelWidth);

                this.background.set_D(ZP.L(this.position, new ZP(
                    XP.D(XP.F(backgroundWidth, totalWidth), XP.D(VQ.C(12544))),
                    XP.C(XP.D(VQ.C(12548)), Stage.FixNoStretch))));
                this.label.set_D(ZP.L(this.position, new ZP(
                    XP.D(XP.F(totalWidth, labelWidth), XP.D(VQ.C(12552))),
                    XP.C(XP.D(VQ.C(12556)), Stage.FixNoStretch))));
            }
        }

        /// <summary>
        /// Sets the text and calls Q before running the Position setter again, so the layout reads
        /// the new label's get_H.
        /// </summary>
        public int Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;

                this.label.set_L(this.value.ToString());
                this.label.Q();

                this.Position = this.position;
            }
        }
        #endregion Properties
    }

    /// <summary>
    /// One character sprite from the Hud that fades in and animates its top and bottom edges, then
    /// fades out after FadeOut; nothing here clears fadingOut, so a faded letter stays in that
    /// branch.
    /// </summary>
    public sealed class StoryLetter
    {
        private readonly OM fadeInTimer;
        private readonly OM jumpTimer;

        private XP height;
        private XP baseY;
        private bool fadingOut;

        private readonly OM fadeOutTimer;
        private XP fadeStartAlpha;
        private readonly XP alpha;

        private WB sprite;

        /// <summary>
        /// height is read right after P() and before set_G and set_H change the sprite. baseY and
        /// the animation in Update are built from that unscaled reading.
        /// </summary>
        public StoryLetter
        (
            DC world,
            ZP position,
            string letter,
            TO font,
            UnityEngine.Color colour,
            XP scale,
            XP widthMult,
            int layer
        )
        {
            #region Initialize
            this.fadeInTimer = new OM();
            this.jumpTimer = new OM();
            this.fadeOutTimer = new OM();
            #endregion Initialize

            this.Sprite = world.Hud.C();
            this.Sprite.set_L(font);
            this.Sprite.set_L(letter);
            this.Sprite.P();
            this.height = this.Sprite.get_I();
            this.Sprite.set_F(colour);
            this.Sprite.set_E(layer);
            this.Sprite.set_D(position);
            this.Sprite.set_G(scale);
            this.Sprite.set_H(XP.C(this.Sprite.get_H(), widthMult));

            this.baseY = XP.E(position.cms, XP.D(this.height, XP.D(VQ.C(12612))));

            // The colour's own alpha is kept so fade-in and fade-out are measured relative to it
            // rather than to a fixed opacity.
            this.alpha = XP.D(colour.a);
        }

        public WB Sprite
        {
            get
            {
                return this.sprite;
            }
            set
            {
                this.sprite = value;
            }
        }

        /// <summary>
        /// Restores the sprite's stored height and rests it on baseY, lowers its layer by a table
        /// value so newer letters are drawn above it, and saves the current alpha. The fade-out
        /// therefore starts from wherever the fade-in had reached.
        /// </summary>
        public void FadeOut()
        {
            this.fadingOut = VQ.C(12576) != 0;
            this.Sprite.set_I(this.height);
            this.Sprite.set_D(new ZP(
                this.Sprite.get_D().cmr,
                XP.F(this.baseY, XP.D(this.height, XP.D(VQ.C(12580))))));
            this.Sprite.set_E(this.Sprite.get_E() - VQ.C(12584));
            this.fadeStartAlpha = this.Sprite.get_C();
        }

        /// <summary>
        /// Each letter has its own timers started at creation, so letters spawned later are further
        /// behind in their animation.
        /// </summary>
        public void Update(XP elapsed)
        {
            if (this.fadingOut)
            {
                this.fadeOutTimer.E(elapsed, Global.Consts.Story.Letters.FadeOutDelay.Default);

                this.Sprite.set_C(XP.C(
                    XP.C(this.fadeStartAlpha, XP.F(XP.D(VQ.cte(12588)), this.fadeOutTimer.get_C())),
                    this.alpha));
            }
            else
            {
                this.fadeInTimer.E(elapsed, Global.Consts.Story.Letters.FadeInDelay.Default);
                this.jumpTimer.E(elapsed, Global.Consts.Story.Letters.JumpDelay.Default);

                this.Sprite.set_C(XP.C(this.fadeInTimer.get_C(), this.alpha));

                // bottom and top are worked out separately from baseY, height, the jump
                // multipliers and CQ functions of jump. set_I and the vertical position are then
                // derived from both, so height and placement change together.
                XP jump = XP.C(this.jumpTimer.get_C(), this.jumpTimer.get_C());
                XP bottomMult = Global.Consts.Story.Letters.BottomJumpMult.Default;
                XP topMult = Global.Consts.Story.Letters.TopJumpMult.Default;

                XP bottom = XP.F(this.baseY,
                    XP.C(
                        XP.C(
                            XP.C(this.height, bottomMult),
                            CQ.I(CQ.G(XP.C(XP.C(jump, XP.D(VQ.C(12592))), CQ.cnb)))),
                        XP.F(XP.D(VQ.cte(12596)), jump)));

                XP top = XP.E(XP.F(this.baseY, this.height),
                    XP.C(
                        XP.C(
                            XP.C(topMult, this.height),
                            CQ.H(XP.C(XP.C(jump, XP.D(VQ.C(12600))), CQ.cnb))),
                        XP.F(XP.D(VQ.cte(12604)), jump)));

                this.Sprite.set_I(XP.F(bottom, top));
                this.Sprite.set_D(new ZP(
                    this.Sprite.get_D().cmr,
                    XP.D(XP.E(bottom, top), XP.D(VQ.C(12608)))));
            }
        }
    }

    /// <summary>
    /// Feeds characters of text into StoryLetter objects at the cursor. letters holds the current
    /// text and oldLetters the fading previous one, so at most two texts' letters are alive at
    /// once.
    /// </summary>
    public sealed class StoryText
    {
        #region Elements
        protected DC world;
        protected TO font;
        protected int layer;
        protected XP spawnTimer;
        protected string text = string.Empty;
        protected int index;
        protected List<StoryLetter> oldLetters = new List<StoryLetter>(VQ.C(12748));
        protected List<StoryLetter> letters = new List<StoryLetter>(VQ.C(12752));
        protected XP scale = XP.D(VQ.cte(12756));
        protected ZP start;
        protected ZP cursor;
        protected XP widthMult = XP.D(VQ.C(12760));
        protected int row;
        /// <summary>
        /// Makes only the first Show wait initialDelay; Show rewrites it from a table value after
        /// reading it.
        /// </summary>
        protected bool firstText = VQ.C(12764) != 0;
        protected XP rowHeight;
        protected UnityEngine.Color colour;
        protected XP initialDelay = Global.Consts.Story.Letters.SpawnDelay.InitialDelay;
        #endregion Elements

        #region General
        public StoryText
        (
            DC world,
            TO font,
            XP rowHeight,
            UnityEngine.Color colour,
            XP scale,
            int layer
        )
        {
            this.world = world;
            this.font = font;
            this.rowHeight = rowHeight;
            this.colour = colour;
            this.scale = scale;
            this.layer = layer;
        }

        public DC World
        {
            get
            {
                return this.world;
            }
        }

        public XP InitialDelay
        {
            get
            {
                return this.initialDelay;
            }
            set
            {
                this.initialDelay = value;
            }
        }

        /// <summary>
        /// Measures the whole string with the font and scales the width by scale, FixX and
        /// widthMult and the height by scale and FixY. It then derives the starting corner from
        /// centre and that size before calling Show.
        /// </summary>
        public void ShowCentered(string text, ZP centre, XP widthMult)
        {
            XP width;
            XP height;
            this.font.C(out width, out height, text);

            width = XP.C(width, XP.C(XP.C(this.scale, Stage.FixX), widthMult));
            height = XP.C(height, XP.C(this.scale, Stage.FixY));

            this.Show(
                text,
                new ZP(
                    XP.F(centre.cmr, XP.D(width, XP.D(VQ.C(12616)))),
                    XP.F(centre.cms, XP.D(height, XP.D(VQ.C(12620))))),
                widthMult);
        }

        /// <summary>
        /// Resets the typing state for the new text. An empty string leaves HasLettersLeft false,
        /// so Update only animates existing letters; a null text makes HasLettersLeft throw when it
        /// reads Length.
        /// </summary>
        public void Show(string text, ZP position, XP widthMult)
        {
            this.text = text;
            this.index = VQ.C(12624);
            this.spawnTimer = !this.firstText ? XP.D(VQ.cte(12628)) : XP.D(this.initialDelay);

            this.firstText = VQ.C(12632) != 0;
            this.row = VQ.C(12636);
            this.start = position;
            this.cursor = position;
            this.widthMult = widthMult;

            #region Sprites
            // Letters that were still fading from the text before last are given back to World.Hud
            // before the list is cleared. Calling Show twice in quick succession cuts their fade
            // short.
            foreach (StoryLetter letter in this.oldLetters)
            {
                this.World.Hud.C(letter.Sprite);
            }
            this.oldLetters.Clear();

            foreach (StoryLetter letter in this.letters)
            {
                letter.FadeOut();
            }
            #endregion Sprites

            // The current letters, now fading, become oldLetters, and a new empty list collects
            // the new text.
            this.oldLetters = this.letters;
            this.letters = new List<StoryLetter>(VQ.C(12640));
        }

        /// <summary>
        /// If there is a letter to draw, this returns true; otherwise, false.
        /// </summary>
        public bool HasLettersLeft()
        {
            return this.index < this.text.Length;
        }

        // EndCampaignScreen's names (it calls this class VScrollingText): Delays = InitialDelay,
        // Add = Show, IsTyping = HasLettersLeft.
        public XP Delays
        {
            get { return this.InitialDelay; }
            set { this.InitialDelay = value; }
        }

        public void Add(string text, ZP position, XP widthMult)
        {
            this.Show(text, position, widthMult);
        }

        public bool IsTyping()
        {
            return this.HasLettersLeft();
        }

        /// <summary>
        /// Scans forward from start until a table-defined stop character or the end of the text. A
        /// stop character found at length 0 is included as a one-character result. Characters in
        /// the listed ranges and values end the scan only once a character outside them has been
        /// seen.
        /// </summary>
        protected string GetWord(string text, int start)
        {
            int length = VQ.C(12644);
            bool inWord = VQ.C(12648) != 0;
            for (; start + length < text.Length; length += VQ.C(12704))
            {
                char c = text[start + length];
                if (c == VQ.C(12652))
                {
                    if (length == 0)
                    {
                        length += VQ.C(12656);
                    }
                    break;
                }

                if ((c >= VQ.C(12660) && c <= VQ.C(12664)) ||
                    (c >= VQ.C(12668) && c <= VQ.C(12672)) ||
                    (c >= VQ.C(12676) && c <= VQ.C(12680)) ||
                    c == VQ.C(12684) ||
                    c == VQ.C(12688) ||
                    c == VQ.C(12692) ||
                    c == VQ.C(12696))
                {
                    if (inWord)
                    {
                        break;
                    }
                }
                else
                {
                    inWord = VQ.C(12700) != 0;
                }
            }

            return text.Substring(start, length);
        }

        /// <summary>
        /// letter is always one character from Update, so the Contains check tests membership in
        /// that set of characters. Anything not matched gets the default delay.
        /// </summary>
        protected XP GetSpawnDelay(string letter)
        {
            if (letter == UQ.C(3527))
            {
                return Global.Consts.Story.Letters.SpawnDelay.Space;
            }
            if (letter == UQ.C(8211))
            {
                return Global.Consts.Story.Letters.SpawnDelay.Comma;
            }
            if (UQ.C(8214).Contains(letter))
            {
                return Global.Consts.Story.Letters.SpawnDelay.Sentence;
            }

            return Global.Consts.Story.Letters.SpawnDelay.Default;
        }

        /// <summary>
        /// Runs a single Update with a table elapsed value; how many letters that spawns depends on
        /// that value against the spawn delays.
        /// </summary>
        public void Finish()
        {
            this.Update(XP.D(VQ.cte(12708)));
        }

        /// <summary>
        /// Moves the cursor back to the start column and down by rowHeight. Past RowsMax it also
        /// sets index to the text length, so HasLettersLeft turns false for later Updates too.
        /// </summary>
        protected bool NextRow()
        {
            this.cursor = new ZP(this.start.cmr, XP.E(this.cursor.cms, this.rowHeight));

            this.row += VQ.C(12712);

            if (this.row > Global.Consts.Story.TextWindow.RowsMax.Default)
            {
                // Stop drawing once the last row is passed.
                this.index = this.text.Length;
                return VQ.C(12716) != 0;
            }
            return VQ.C(12720) != 0;
        }
        #endregion General

        #region Update
        public void Update(XP elapsed)
        {
            // Old and current letters are animated before any new letters spawn, so a letter
            // created this frame gets only the Update call inside the loop.
            foreach (StoryLetter letter in this.oldLetters)
            {
                letter.Update(elapsed);
            }
            foreach (StoryLetter letter in this.letters)
            {
                letter.Update(elapsed);
            }

            // The timer collects time only while letters remain, so time that passes after the
            // text is finished does not carry over to a later Show.
            if (this.HasLettersLeft())
            {
                this.spawnTimer = XP.E(this.spawnTimer, elapsed);
            }

            // A long frame can spawn several letters in one call; each pass uses up
            // SpawnDelay.Default, and the per-character adjustment at the end of the loop changes
            // when the next character is due.
            while (this.HasLettersLeft() &&
                   XP.IsGreaterOrEqual(this.spawnTimer, Global.Consts.Story.Letters.SpawnDelay.Default))
            {
                string letter = this.text[this.index].ToString();
                // Wait between letters.
                this.spawnTimer = XP.F(this.spawnTimer, Global.Consts.Story.Letters.SpawnDelay.Default);

                #region Spaces
                // A space only moves the cursor by the font's advance for a table character index
                // times widthMult, scale and FixX; no StoryLetter is created for it.
                if (letter == UQ.C(3527))
                {
                    this.cursor = new ZP(
                        XP.E(
                            this.cursor.cmr,
                            XP.C(
                                XP.C(
                                    XP.C(XP.D(this.font.Chars[VQ.C(12724)].G), this.widthMult),
                                    this.scale),
                                Stage.FixX)),
                        this.cursor.cms);
                }
                #endregion Spaces
                #region Row separation
                else if (letter == UQ.C(8227))
                {
                    // The row separator creates no sprite; when NextRow reports the last row has
                    // been passed, the loop stops without the final index and delay steps.
                    if (!this.NextRow())
                    {
                        // Break if we passed the last available row.
                        break;
                    }
                }
                #endregion Row separation
                #region Letters
                else
                {
                    string word = this.GetWord(this.text, this.index);
                    XP wordWidth;
                    XP wordHeight;
                    this.font.C(out wordWidth, out wordHeight, word);

                    // The character is measured on its own, and its width is scaled by scale,
                    // widthMult and FixX; ZP.J of that size with a table value gives the letter's
                    // offset from the cursor.
                    XP letterWidth;
                    XP letterHeight;
                    this.font.C(out letterWidth, out letterHeight, letter);
                    letterWidth = XP.C(letterWidth, XP.C(XP.C(this.scale, this.widthMult), Stage.FixX));

                    ZP letterPosition = ZP.L(
                        this.cursor,
                        ZP.J(new ZP(letterWidth, letterHeight), XP.D(VQ.cte(12728))));
                    StoryLetter sprite = new StoryLetter(
                        this.World,
                        letterPosition,
                        letter,
                        this.font,
                        this.colour,
                        this.scale,
                        this.widthMult,
                        this.layer);
                    this.letters.Add(sprite);

                    // Character codes at or beyond font.Chars.Length use a table fallback advance,
                    // so characters missing from the font do not index past the array.
                    int advance = letter[VQ.C(12732)] >= this.font.Chars.Length
                        ? VQ.C(12740)
                        : this.font.Chars[letter[VQ.C(12736)]].G;
                    this.cursor = new ZP(
                        XP.E(
                            this.cursor.cmr,
                            XP.C(
                                XP.C(
                                    XP.C(XP.D(advance), this.widthMult),
                                    this.scale),
                                Stage.FixX)),
                        this.cursor.cms);
                    // The new letter is advanced once by the spawnTimer value left after this
                    // pass, so its starting animation state depends on how much collected time
                    // remains.
                    sprite.Update(this.spawnTimer);
                }
                #endregion Letters

                this.index += VQ.C(12744);

                // GetSpawnDelay is what makes spaces, commas and sentence characters hold the next
                // letter back by a different amount than other characters.
                this.spawnTimer = XP.E(
                    this.spawnTimer,
                    XP.F(Global.Consts.Story.Letters.SpawnDelay.Default, this.GetSpawnDelay(letter)));
            }
        }
        #endregion Update
    }
    #endregion Story text
}
