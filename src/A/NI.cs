/*
 * Builds the daily-reward panel on top of BG. The constructor creates one MI per day up to
 * DayCount, plus the rewardGirl picture, a currency icon, caption and amount texts, and a button.
 * It then sets the hidden and visible panel positions and starts at the hidden one. Each
 * C(elapsed) lets the base update first, then lays every element out relative to base.get_F(), so
 * the contents follow the panel. The times and day count passed in are only stored and exposed.
 */
using System;
using System.Collections.Generic;

namespace A
{
    public sealed class NI : BG
    {
        public NI(Stage stage, CommonElements elements, DailyRewardPanelElements panelElements, int depth, DateTime currentTime, DateTime serverTimeNew, int daysCompleted) : base(stage, elements, XP.C(XP.D(VQ.C(30052)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(30056)), Stage.FixNoStretch), stage.Game.SharedState.Texts.C(UQ.C(30695)), elements.m_texBtnX, depth)
        {
            this.panelElements = panelElements;
            this.commonElements = elements;
            this.RewardDayCompletionCurrentTime = currentTime;
            this.RewardDayCompletionServerTimeNew = serverTimeNew;
            this.DaysCompleted = daysCompleted;
            // buttons.C is subscribed to the stage through add_G, and every Click of the set goes
            // to OnButtonsEvent.
            this.buttons = new UG(this.ahp.Stylus, this.ahp.SoundPlayer);
            this.buttons.Click += this.OnButtonsEvent;
            stage.add_G(this.buttons.C);
            int i = A.VQ.C(30060);
            while (i < Global.Consts.DailyRewards.DayCount)
            {
                NI.MI item;
                // Completed days share one marker texture and a fixed reward value. Each later day
                // gets its own texture from m_texDayMarkers and the reward CampaignMap.I gives for
                // its index. The last argument differs between the branches, and MI makes a reward
                // label only when it is false.
                if (i < daysCompleted)
                {
                    item = new NI.MI(base.World, base.SharedState.Texts, this.panelElements.m_texDayMarkers[A.VQ.C(30068)], elements.FontSmall, depth, i, A.VQ.C(30072), A.VQ.C(30076) != 0);
                }
                else
                {
                    item = new NI.MI(base.World, base.SharedState.Texts, this.panelElements.m_texDayMarkers[i], elements.FontSmall, depth, i, CampaignMap.I(i), A.VQ.C(30064) != 0);
                }
                this.dayMarkers.Add(item);
                i += A.VQ.C(30080);
            }
            this.rewardGirl = base.World.LabelPool.C();
            this.rewardGirl.set_L(this.panelElements.m_texRewardGirl);
            this.rewardGirl.N();
            this.rewardGirl.set_E(depth + A.VQ.C(30084));
            // The picture's horizontal offset depends on the player's side. Both choices are
            // scaled by Stage.FixNoStretch, like the other layout offsets.
            this.rewardGirlOffsetX = (((int)base.SharedState.Side != A.VQ.C(30088)) ? XP.C(XP.D((float)A.VQ.C(30096)), Stage.FixNoStretch) : XP.C(XP.D((float)A.VQ.C(30092)), Stage.FixNoStretch));
            this.currencyIcon = base.World.LabelPool.C();
            // The texture choice changes only once daysCompleted passes DiamondsDayNum. With
            // DiamondsDayNum at 5, a count of 5 still takes the first choice and 6 takes the
            // second.
            this.currencyIcon.set_L(elements.m_texCurrency[(daysCompleted <= Global.Consts.DailyRewards.DiamondsDayNum) ? A.VQ.C(30104) : A.VQ.C(30100)]);
            this.currencyIcon.N();
            this.currencyIcon.set_E(depth + A.VQ.C(30108));
            this.currencyIcon.set_G(XP.D(A.VQ.cte(30112)));
            this.rewardCaption = base.World.Hud.C();
            this.rewardCaption.set_L(elements.FontSmall);
            this.rewardCaption.set_L(stage.Game.SharedState.Texts.C(UQ.C(30720)));
            this.rewardCaption.Q();
            this.rewardCaption.set_E(depth + A.VQ.C(30116));
            this.rewardCaption.set_G(XP.D(A.VQ.cte(30120)));
            this.rewardCaption.set_F(Global.Consts.UI.FontColour.OrderMoney);
            this.rewardAmount = base.World.Hud.C();
            this.rewardAmount.set_L(elements.FontSmall);
            // The amount is CampaignMap.I for daysCompleted minus a constant. This is the same
            // function that gives uncollected days their reward in the loop above.
            this.rewardAmount.set_L(CampaignMap.I(daysCompleted - A.VQ.C(30124)).ToString());
            this.rewardAmount.Q();
            this.rewardAmount.set_E(depth + A.VQ.C(30128));
            this.rewardAmount.set_G(XP.D(A.VQ.cte(30132)));
            this.rewardAmount.set_F(Global.Consts.UI.FontColour.OrderMoney);
            DC renderer = base.World;
            FastTexture texBtnGreat = elements.m_texBtnGreat;
            // The second argument is an array whose size and filled slot come from constants,
            // holding one m_texBtnEmpty texture.
            FastTexture[] array = new FastTexture[A.VQ.C(30136)];
            array[A.VQ.C(30140)] = elements.m_texBtnEmpty[A.VQ.C(30144)];
            I button = new I(renderer, texBtnGreat, array, elements.FontMain, base.SharedState.Side);
            button.set_L(base.SharedState.Texts.C(UQ.C(8494)));
            button.set_L(XP.D(A.VQ.cte(30148)));
            button.set_E(depth + A.VQ.C(30152));
            // The ZD that AE.C returns, not the button itself, is what joins the set and is placed
            // in C(elapsed).
            this.BtnGreat = AE.C(button);
            this.buttons.C(this.BtnGreat);
            base.BtnClose.E(XP.D(A.VQ.C(30156)));
            base.HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * A.VQ.cte(30160)), XP.C(XP.D(A.VQ.C(30164)), Stage.FixY));
            base.VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / A.VQ.C(30168)), XP.C(XP.D(A.VQ.C(30172)), Stage.FixY));
            // Starting at HiddenPanelPos, then calling C once with a fixed elapsed, lays out every
            // element before the first frame.
            base.set_F(base.HiddenPanelPos);
            this.C(XP.D(A.VQ.cte(30176)));
        }

        public ZD BtnGreat
        {
            get
            {
                return this.btnGreat;
            }
            private set
            {
                this.btnGreat = value;
            }
        }

        public DateTime RewardDayCompletionCurrentTime
        {
            get
            {
                return this.rewardDayCompletionCurrentTime;
            }
            private set
            {
                this.rewardDayCompletionCurrentTime = value;
            }
        }

        public DateTime RewardDayCompletionServerTimeNew
        {
            get
            {
                return this.rewardDayCompletionServerTimeNew;
            }
            private set
            {
                this.rewardDayCompletionServerTimeNew = value;
            }
        }

        public int DaysCompleted
        {
            get
            {
                return this.daysCompleted;
            }
            private set
            {
                this.daysCompleted = value;
            }
        }

        private void OnButtonsEvent(object sender, EventArgs e)
        {
            // Any click raised by the set is answered with buttons.C(), whichever button sent it.
            this.buttons.C();
        }

        /// <summary>
        /// The button set is active only while the panel is visible.
        /// </summary>
        protected override void E()
        {
            this.buttons.set_D(base.Visible);
        }

        public override void C(XP elapsed)
        {
            // base.C must run first so that base.get_F() is current before everything is placed
            // from it.
            base.C(elapsed);
            this.rewardGirl.set_D(ZP.L(base.get_F(), new ZP(this.rewardGirlOffsetX, XP.C(XP.D((float)A.VQ.C(30004)), Stage.FixNoStretch))));
            using (List<NI.MI>.Enumerator enumerator = this.dayMarkers.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    NI.MI marker = enumerator.Current;
                    marker.C(base.get_F());
                }
            }
            // captionHalfWidth comes from the caption's get_H and get_G. It shifts both the
            // caption and the currency icon, so a longer caption moves the icon with it.
            XP captionHalfWidth = XP.D(XP.C(this.rewardCaption.get_H(), this.rewardCaption.get_G()), XP.D(A.VQ.C(30008)));
            this.rewardCaption.set_D(ZP.L(base.get_F(), new ZP(XP.E(XP.C(XP.D((float)A.VQ.C(30012)), Stage.FixNoStretch), captionHalfWidth), XP.C(XP.D((float)A.VQ.C(30016)), Stage.FixNoStretch))));
            // Order matters here. The icon is placed from the caption's new position, and the
            // amount from the icon's, so each step reads a value written earlier in this call.
            this.currencyIcon.set_D(ZP.L(this.rewardCaption.get_D(), new ZP(XP.E(XP.C(XP.D((float)A.VQ.C(30020)), Stage.FixNoStretch), captionHalfWidth), XP.C(XP.D((float)A.VQ.C(30024)), Stage.FixNoStretch))));
            this.rewardAmount.set_D(ZP.L(this.currencyIcon.get_D(), new ZP(XP.E(XP.C(XP.D((float)A.VQ.C(30028)), Stage.FixNoStretch), XP.D(XP.C(this.rewardAmount.get_H(), this.rewardAmount.get_G()), XP.D(A.VQ.C(30032)))), XP.C(XP.D((float)A.VQ.C(30036)), Stage.FixNoStretch))));
            this.BtnGreat.C(ZP.L(base.get_F(), new ZP(XP.C(XP.D((float)A.VQ.C(30040)), Stage.FixNoStretch), XP.C(XP.D((float)A.VQ.C(30044)), Stage.FixNoStretch))));
            // BtnGreat.D() runs only after its new position has been set.
            this.BtnGreat.D();
        }

        private readonly UG buttons;

        private readonly DailyRewardPanelElements panelElements;

        private readonly CommonElements commonElements;

        private readonly TB rewardGirl;

        private readonly TB currencyIcon;

        private readonly List<NI.MI> dayMarkers = new List<NI.MI>();

        private readonly WB rewardCaption;

        private readonly WB rewardAmount;

        private readonly XP rewardGirlOffsetX;

        private ZD btnGreat;

        private DateTime rewardDayCompletionCurrentTime;

        private DateTime rewardDayCompletionServerTimeNew;

        private int daysCompleted;

        /// <summary>
        /// One day's column: a marker picture, a translated day label, and a reward label only when
        /// collected is false. For collected days, rewardLabel stays null.
        /// </summary>
        private sealed class MI
        {
            public MI(DC renderer, UM texts, FastTexture markerTexture, TO font, int depth, int dayIndex, int reward, bool collected)
            {
                this.dayIndex = dayIndex;
                this.marker = renderer.LabelPool.C();
                this.marker.set_L(markerTexture);
                this.marker.N();
                this.marker.set_E(depth + A.VQ.C(30216));
                this.dayLabel = renderer.Hud.C();
                this.dayLabel.set_L(font);
                // The text key is a fixed prefix followed by dayIndex plus a constant, so each day
                // looks up its own translated name.
                this.dayLabel.set_L(texts.C(A.UQ.C(30745) + (dayIndex + A.VQ.C(30220)).ToString()));
                this.dayLabel.Q();
                this.dayLabel.set_E(depth + A.VQ.C(30224));
                this.dayLabel.set_G(XP.D(A.VQ.cte(30228)));
                this.dayLabel.set_F(Global.Consts.UI.FontColour.OrderMoney);
                this.dayLabel.set_H(CQ.D(this.dayLabel.get_H(), XP.C(XP.D((float)A.VQ.C(30232)), Stage.FixX)));
                if (!collected)
                {
                    this.rewardLabel = renderer.Hud.C();
                    this.rewardLabel.set_L(font);
                    this.rewardLabel.set_L(reward.ToString());
                    this.rewardLabel.Q();
                    this.rewardLabel.set_E(depth + A.VQ.C(30236));
                    // Indexes below DiamondsDayNum get the gold colour and one scale; from
                    // DiamondsDayNum on, they get the diamonds colour and another. With
                    // DiamondsDayNum at 5, indexes 0 to 4 are gold.
                    this.rewardLabel.set_G(XP.D((dayIndex < Global.Consts.DailyRewards.DiamondsDayNum) ? A.VQ.cte(30244) : A.VQ.cte(30240)));
                    this.rewardLabel.set_F((dayIndex < Global.Consts.DailyRewards.DiamondsDayNum) ? Global.Consts.UI.FontColour.OrderGoldCurrency : Global.Consts.UI.FontColour.OrderDiamondsCurrency);
                }
            }

            public void C(ZP origin)
            {
                // Markers step along x by a constant times dayIndex from a fixed start, so
                // consecutive days sit evenly apart. The labels are placed from the marker's new
                // position, so the marker must go first.
                this.marker.set_D(ZP.L(origin, new ZP(XP.C(XP.D((float)(A.VQ.C(30180) + A.VQ.C(30184) * this.dayIndex)), Stage.FixNoStretch), XP.C(XP.D((float)A.VQ.C(30188)), Stage.FixNoStretch))));
                this.dayLabel.set_D(ZP.L(this.marker.get_D(), new ZP(XP.C(XP.D((float)A.VQ.C(30192)), Stage.FixNoStretch), XP.C(XP.D((float)A.VQ.C(30196)), Stage.FixNoStretch))));
                if (this.rewardLabel != null)
                {
                    // The reward label's offset from the marker uses the same DiamondsDayNum split
                    // as its colour.
                    this.rewardLabel.set_D((this.dayIndex < Global.Consts.DailyRewards.DiamondsDayNum) ? ZP.L(this.marker.get_D(), new ZP(XP.C(XP.D((float)A.VQ.C(30208)), Stage.FixNoStretch), XP.C(XP.D((float)A.VQ.C(30212)), Stage.FixNoStretch))) : ZP.L(this.marker.get_D(), new ZP(XP.C(XP.D((float)A.VQ.C(30200)), Stage.FixNoStretch), XP.C(XP.D((float)A.VQ.C(30204)), Stage.FixNoStretch))));
                }
            }

            private readonly TB marker;

            private readonly WB dayLabel;

            private readonly WB rewardLabel;

            private readonly int dayIndex;
        }
    }
}
