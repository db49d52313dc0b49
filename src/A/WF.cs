/*
 * Builds and runs a social login panel with one connect button each for Facebook and Twitter, a
 * connected label drawn on top of each button, two reward rows per network showing the diamonds
 * and gold from Global.Consts.SocialBonuses, four icon-and-text rows and a footer. The constructor
 * creates every element, reads both connected flags and ends by calling F. F turns the flags into
 * visibility, enabled state and target positions, and writes the button positions into static
 * fields. C reads those fields every frame, places all elements relative to the panel, and drives
 * a close timer that calls BtnClose.C() once it reaches its limit.
 */
using System;
using UnityEngine;
using System.Threading;
using System.Diagnostics;
using System.Xml.Serialization;
using Dbg = UnityEngine.Debug;
using Object = UnityEngine.Object;
using ThreadPriority = System.Threading.ThreadPriority;

namespace A
{
    public sealed class WF : BG
    {
        /// <summary>
        /// Holds both connect buttons. The constructor routes the group's own event to
        /// OnButtonGroupEvent and subscribes the group's C method to the stage's G event.
        /// </summary>
        private readonly UG buttonGroup = null;
        /// <summary>
        /// Each connected label is placed at its button's position every frame in C, so label and
        /// button overlap. F sets both from the same connected flag.
        /// </summary>
        private readonly UB facebookConnectedLabel = null;
        private readonly UB twitterConnectedLabel = null;
        private readonly TB picIcon = null;
        private readonly TB diamondIcon = null;
        private readonly TB shieldIcon = null;
        private readonly TB smileIcon = null;
        private readonly WB picText = null;
        private readonly WB diamondText = null;
        private readonly WB shieldText = null;
        private readonly WB smileText = null;
        private readonly WB footerText = null;
        /// <summary>
        /// Two reward rows per network. Their amounts are copied from Global.Consts.SocialBonuses
        /// once, in the constructor. F decides whether a network's pair shows, and C anchors each
        /// pair to its button.
        /// </summary>
        private readonly WD facebookDiamondsReward = null;
        private readonly WD facebookGoldReward = null;
        private readonly WD twitterDiamondsReward = null;
        private readonly WD twitterGoldReward = null;
        /// <summary>
        /// Advances by elapsed only while closeTimerRunning is set. C compares it with
        /// LoginPanelCloseTime every frame and resets both fields after firing.
        /// </summary>
        private XP closeTimer;
        private bool closeTimerRunning = false;
        /// <summary>
        /// These fields are static, so every WF instance shares them. The static constructor seeds
        /// them, F overwrites them from the calling instance's connected flags, and C reads them.
        /// Whichever instance last ran F therefore sets the button layout for all instances.
        /// </summary>
        private static ZP facebookButtonPos;
        private static ZP twitterButtonPos;
        /// <summary>
        /// This field is also static, but the instance constructor assigns it from that instance's
        /// side.
        /// </summary>
        private static XP rewardOffsetY;
        /// <summary>
        /// This shift is added to the X of each icon and of picText in C. The other texts are
        /// anchored to their icons, so they inherit it. It is assigned only inside the
        /// constructor's width branch; otherwise it keeps its default value.
        /// </summary>
        private readonly XP iconOffsetX;
        private ZD btnConnectFacebook = null;
        private ZD btnConnectTwitter = null;
        /// <summary>
        /// Set from platform checks in the constructor and writable afterwards. F must run after
        /// any change, or the panel keeps showing the old state.
        /// </summary>
        private bool connectedToTwitter = false;
        private bool connectedToFacebook = false;
        private ZD clickedMissionsPanelButton = null;

        /// <summary>
        /// Gives the shared button positions a value before any instance exists. Every instance
        /// constructor replaces them through its final call to F.
        /// </summary>
        static WF()
        {
            WF.facebookButtonPos = new ZP(XP.C(XP.D(VQ.C(16652)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16656)), Stage.FixNoStretch));
            WF.twitterButtonPos = new ZP(XP.C(XP.D(VQ.C(16660)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16664)), Stage.FixNoStretch));
        }

        /// <summary>
        /// The order of steps matters. The shield text is fully configured before the width check
        /// reads its size, the connected flags are read before F, and F runs last so the first
        /// frame already has the right visibility and positions.
        /// </summary>
        public WF(Stage stage, CommonElements common, LoginPanelElements loginElements, int depth) : base(stage, common, XP.C(XP.D(VQ.C(16380)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16384)), Stage.FixNoStretch), stage.Game.SharedState.Texts.C(UQ.C(10757)), common.m_texBtnX, depth)
        {
            ESide side = base.SharedState.Side;
            this.buttonGroup = new UG(ahp.Stylus, ahp.SoundPlayer);
            this.buttonGroup.add_C(new EventHandler(this.OnButtonGroupEvent));
            stage.add_G(new EventHandler(this.buttonGroup.C));
            // Each button texture array is sized by a constant, and only one slot is filled with
            // the network's login texture. The other slots keep the array default of null.
            FastTexture[] facebookTextures = new FastTexture[VQ.C(16388)];
            facebookTextures[VQ.C(16392)] = loginElements.m_texLoginFacebook;
            UB facebookButton = new UB(base.World, facebookTextures, common.FontMain);
            facebookButton.set_L(base.SharedState.Texts.C(UQ.C(7911)));
            facebookButton.set_L(XP.D(VQ.cte(16396)));
            facebookButton.set_L(new ZP(XP.C(XP.D(VQ.C(16400)), Stage.FixNoStretch), XP.D(VQ.C(16404))));
            facebookButton.set_E(depth + VQ.C(16408));
            // AE.C wraps the sprite into a ZD. The property and the button group hold this wrapped
            // object, not the sprite itself.
            this.BtnConnectFacebook = AE.C(facebookButton);
            this.buttonGroup.C(this.BtnConnectFacebook);
            FastTexture[] twitterTextures = new FastTexture[VQ.C(16412)];
            twitterTextures[VQ.C(16416)] = loginElements.m_texLoginTwitter;
            UB twitterButton = new UB(base.World, twitterTextures, common.FontMain);
            twitterButton.set_L(base.SharedState.Texts.C(UQ.C(7911)));
            twitterButton.set_L(XP.D(VQ.cte(16420)));
            twitterButton.set_L(new ZP(XP.C(XP.D(VQ.C(16424)), Stage.FixNoStretch), XP.D(VQ.C(16428))));
            twitterButton.set_E(depth + VQ.C(16432));
            this.BtnConnectTwitter = AE.C(twitterButton);
            this.buttonGroup.C(this.BtnConnectTwitter);
            FastTexture[] facebookConnectedTextures = new FastTexture[VQ.C(16436)];
            facebookConnectedTextures[VQ.C(16440)] = loginElements.m_texConnectedFacebook;
            // Both connected labels use the same text key. They differ only in texture, colour and
            // offsets.
            this.facebookConnectedLabel = new UB(base.World, facebookConnectedTextures, common.FontSmall);
            this.facebookConnectedLabel.set_L(base.SharedState.Texts.C(UQ.C(10784)));
            this.facebookConnectedLabel.set_L(XP.D(VQ.cte(16444)));
            this.facebookConnectedLabel.set_L(new ZP(XP.C(XP.D(VQ.C(16448)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16452)), Stage.FixNoStretch)));
            this.facebookConnectedLabel.set_F(Global.Consts.UI.FontColour.FacebookColour);
            this.facebookConnectedLabel.set_E(depth + VQ.C(16456));
            this.facebookConnectedLabel.set_C(XP.D(VQ.C(16460)));
            FastTexture[] twitterConnectedTextures = new FastTexture[VQ.C(16464)];
            twitterConnectedTextures[VQ.C(16468)] = loginElements.m_texConnectedTwitter;
            this.twitterConnectedLabel = new UB(base.World, twitterConnectedTextures, common.FontSmall);
            this.twitterConnectedLabel.set_L(base.SharedState.Texts.C(UQ.C(10784)));
            this.twitterConnectedLabel.set_L(XP.D(VQ.cte(16472)));
            this.twitterConnectedLabel.set_L(new ZP(XP.C(XP.D(VQ.C(16476)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16480)), Stage.FixNoStretch)));
            this.twitterConnectedLabel.set_F(Global.Consts.UI.FontColour.TwitterColour);
            this.twitterConnectedLabel.set_E(depth + VQ.C(16484));
            this.twitterConnectedLabel.set_C(XP.D(VQ.C(16488)));
            // Each of the four rows follows the same pattern: an icon taken from LabelPool, a text
            // taken from Hud, a font, a text key and a depth. Positions are not set here; C
            // assigns them every frame.
            this.picIcon = base.World.LabelPool.C();
            this.picIcon.set_L(loginElements.m_texPic);
            this.picIcon.N();
            this.picIcon.set_E(depth + VQ.C(16492));
            this.picText = base.World.Hud.C();
            this.picText.set_L(common.FontSmall);
            this.picText.set_L(stage.Game.SharedState.Texts.C(UQ.C(10803)));
            this.picText.Q();
            this.picText.set_E(depth + VQ.C(16496));
            this.picText.set_G(XP.D(VQ.cte(16500)));
            // The side equal to VQ.C(16504) gets OrderMoney and every other side gets
            // ChaosMenuInfoTextColour. The same test repeats for each text, each with its own
            // constant.
            this.picText.set_F(((int)side != VQ.C(16504)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            this.diamondIcon = base.World.LabelPool.C();
            this.diamondIcon.set_L(loginElements.m_texDiamond);
            this.diamondIcon.N();
            this.diamondIcon.set_E(depth + VQ.C(16508));
            this.diamondText = base.World.Hud.C();
            this.diamondText.set_L(common.FontSmall);
            this.diamondText.set_L(stage.Game.SharedState.Texts.C(UQ.C(10820)));
            this.diamondText.Q();
            this.diamondText.set_E(depth + VQ.C(16512));
            this.diamondText.set_G(XP.D(VQ.cte(16516)));
            this.diamondText.set_F(((int)side != VQ.C(16520)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            this.shieldIcon = base.World.LabelPool.C();
            this.shieldIcon.set_L(loginElements.m_texShield);
            this.shieldIcon.N();
            this.shieldIcon.set_E(depth + VQ.C(16524));
            this.shieldText = base.World.Hud.C();
            this.shieldText.set_L(common.FontSmall);
            this.shieldText.set_L(stage.Game.SharedState.Texts.C(UQ.C(10835)));
            this.shieldText.Q();
            this.shieldText.set_E(depth + VQ.C(16528));
            this.shieldText.set_G(XP.D(VQ.cte(16532)));
            this.shieldText.set_F(((int)side != VQ.C(16536)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            // This check must come after shieldText is configured, because it reads that label's
            // get_H and get_G. XP.H compares a value built from those with the background's
            // current width. Only when that comparison holds is the background resized and
            // iconOffsetX computed.
            if (XP.H(XP.E(XP.C(XP.D(VQ.C(16540)), Stage.FixX), XP.C(this.shieldText.get_H(), this.shieldText.get_G())), this.SpritePanelBackground.get_H()))
            {
                // The old width has to be read before the set_H call below changes it. iconOffsetX
                // is then rebuilt from the old and the new width, so the icons shift by an amount
                // tied to how much the background changed.
                this.iconOffsetX = this.SpritePanelBackground.get_H();
                this.SpritePanelBackground.set_H(XP.E(XP.C(this.shieldText.get_H(), this.shieldText.get_G()), XP.C(XP.D(VQ.C(16544)), Stage.FixX)));
                this.iconOffsetX = XP.D(XP.F(this.iconOffsetX, this.SpritePanelBackground.get_H()), XP.D(VQ.C(16548)));
            }
            this.smileIcon = base.World.LabelPool.C();
            this.smileIcon.set_L(loginElements.m_texSmile);
            this.smileIcon.N();
            this.smileIcon.set_E(depth + VQ.C(16552));
            this.smileText = base.World.Hud.C();
            this.smileText.set_L(common.FontSmall);
            this.smileText.set_L(stage.Game.SharedState.Texts.C(UQ.C(10868)));
            this.smileText.Q();
            this.smileText.set_E(depth + VQ.C(16556));
            this.smileText.set_G(XP.D(VQ.cte(16560)));
            this.smileText.set_F(((int)side != VQ.C(16564)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            this.footerText = base.World.Hud.C();
            this.footerText.set_L(common.FontSmall);
            this.footerText.set_L(stage.Game.SharedState.Texts.C(UQ.C(10909)));
            this.footerText.Q();
            this.footerText.set_E(depth + VQ.C(16568));
            this.footerText.set_G(XP.D(VQ.cte(16572)));
            this.footerText.set_F(((int)side != VQ.C(16576)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            // The four amounts are copied as ints at construction. Changing the constants later
            // does not alter rows that already exist.
            int facebookDiamonds = Global.Consts.SocialBonuses.FacebookLoginDiamonds, facebookGold = Global.Consts.SocialBonuses.FacebookLoginGold, twitterDiamonds = Global.Consts.SocialBonuses.TwitterLoginDiamonds, twitterGold = Global.Consts.SocialBonuses.TwitterLoginGold;
            // Reward rows use OrderMenuInfoTextColour for the matching side, whereas the texts
            // above use OrderMoney.
            Color rewardColour = ((int)side != VQ.C(16580)) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour;
            this.facebookDiamondsReward = new WD(base.World, common.m_texCurrency[VQ.C(16584)], common.FontSmall, rewardColour, facebookDiamonds, depth + VQ.C(16588));
            this.facebookGoldReward = new WD(base.World, common.m_texCurrency[VQ.C(16592)], common.FontSmall, rewardColour, facebookGold, depth + VQ.C(16596));
            this.twitterDiamondsReward = new WD(base.World, common.m_texCurrency[VQ.C(16600)], common.FontSmall, rewardColour, twitterDiamonds, depth + VQ.C(16604));
            this.twitterGoldReward = new WD(base.World, common.m_texCurrency[VQ.C(16608)], common.FontSmall, rewardColour, twitterGold, depth + VQ.C(16612));
            this.facebookDiamondsReward.set_C(Global.Consts.SocialBonuses.IconsScale);
            this.facebookGoldReward.set_C(Global.Consts.SocialBonuses.IconsScale);
            this.twitterDiamondsReward.set_C(Global.Consts.SocialBonuses.IconsScale);
            this.twitterGoldReward.set_C(Global.Consts.SocialBonuses.IconsScale);
            // Hidden X scales Stage.ScreenWidth by one constant and visible X divides it by
            // another, so both follow the screen width. Y passes through Stage.FixY.
            this.HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(16616)), XP.C(XP.D(VQ.C(16620)), Stage.FixY));
            this.VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(16624)), XP.C(XP.D(VQ.C(16628)), Stage.FixY));
            // Because rewardOffsetY is static, the side of the most recently built instance sets
            // the reward offset for every WF.
            WF.rewardOffsetY = ((int)side != VQ.C(16632)) ? XP.C(XP.D(VQ.C(16640)), Stage.FixY) : XP.C(XP.D(VQ.C(16636)), Stage.FixY);
            // Only a device build (Android or iPhone, outside the editor) queries
            // ahp.MainServerCommunications and ahp.TwitterWrapper. The editor and all other
            // platforms take both flags from fixed constants.
            if ((Platform.IsUnityAndroid || Platform.IsUnityIPhone) && !Platform.IsUnityEditor)
            {
                this.ConnectedToFacebook = ahp.MainServerCommunications.dbx();
                this.ConnectedToTwitter = ahp.TwitterWrapper.C();
            }
            else
            {
                this.ConnectedToFacebook = VQ.C(16644) != 0;
                this.ConnectedToTwitter = VQ.C(16648) != 0;
            }
            // Without this call, the static button positions would keep the static constructor's
            // values and the reward rows would keep their initial state.
            this.F();
        }

        public ZD BtnConnectFacebook
        {
            get
            {
                return this.btnConnectFacebook;
            }
            private set
            {
                this.btnConnectFacebook = value;
            }
        }

        public ZD BtnConnectTwitter
        {
            get
            {
                return this.btnConnectTwitter;
            }
            private set
            {
                this.btnConnectTwitter = value;
            }
        }

        public bool ConnectedToTwitter
        {
            get
            {
                return this.connectedToTwitter;
            }
            set
            {
                this.connectedToTwitter = value;
            }
        }

        public bool ConnectedToFacebook
        {
            get
            {
                return this.connectedToFacebook;
            }
            set
            {
                this.connectedToFacebook = value;
            }
        }

        public ZD ClickedMissionsPanelButton
        {
            get
            {
                return this.clickedMissionsPanelButton;
            }
            set
            {
                this.clickedMissionsPanelButton = value;
            }
        }

        private void OnButtonGroupEvent(object sender, EventArgs e)
        {
            this.buttonGroup.C();
        }

        /// <summary>
        /// Passes base.Visible to the button group each time this override runs, so the group
        /// follows the panel's visibility.
        /// </summary>
        protected override void E()
        {
            this.buttonGroup.set_D(base.Visible);
        }

        /// <summary>
        /// Both networks are handled the same way. The connected flag picks between paired
        /// constants for the button, the label and the position, and a separate condition decides
        /// the reward rows.
        /// </summary>
        public void F()
        {
            // When a network is connected, its reward visibility comes from a fixed constant and
            // the LoginRewarded flag is ignored. When it is not connected, the rows show only if
            // the LoginRewarded flag, read as 0 or 1, equals the constant it is compared with.
            bool showFacebookRewards = (this.ConnectedToFacebook ? VQ.C(16172) : ((base.SharedState.FacebookLoginRewarded ? 1 : 0) == VQ.C(16168) ? 1 : 0)) != 0, showTwitterRewards = (this.ConnectedToTwitter ? VQ.C(16180) : ((base.SharedState.TwitterLoginRewarded ? 1 : 0) == VQ.C(16176) ? 1 : 0)) != 0;
            this.BtnConnectFacebook.E(XP.D(this.ConnectedToFacebook ? VQ.C(16184) : VQ.C(16188)));
            this.facebookConnectedLabel.set_C(XP.D(this.ConnectedToFacebook ? VQ.C(16192) : VQ.C(16196)));
            // The button's bool setting is true exactly when the connected flag, read as 0 or 1,
            // equals VQ.C(16200).
            this.BtnConnectFacebook.set_C((this.ConnectedToFacebook ? 1 : 0) == VQ.C(16200));
            this.facebookDiamondsReward.set_C(showFacebookRewards);
            this.facebookGoldReward.set_C(showFacebookRewards);
            this.BtnConnectTwitter.E(XP.D(this.ConnectedToTwitter ? VQ.C(16204) : VQ.C(16208)));
            this.twitterConnectedLabel.set_C(XP.D(this.ConnectedToTwitter ? VQ.C(16212) : VQ.C(16216)));
            this.twitterDiamondsReward.set_C(showTwitterRewards);
            this.twitterGoldReward.set_C(showTwitterRewards);
            this.BtnConnectTwitter.set_C((this.ConnectedToTwitter ? 1 : 0) == VQ.C(16220));
            // This only writes the shared static positions. Nothing moves on screen until the next
            // call to C reads them.
            WF.facebookButtonPos = (this.ConnectedToFacebook ? new ZP(XP.C(XP.D(VQ.C(16224)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16228)), Stage.FixNoStretch)) : new ZP(XP.C(XP.D(VQ.C(16232)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16236)), Stage.FixNoStretch)));
            WF.twitterButtonPos = (this.ConnectedToTwitter ? new ZP(XP.C(XP.D(VQ.C(16240)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16244)), Stage.FixNoStretch)) : new ZP(XP.C(XP.D(VQ.C(16248)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16252)), Stage.FixNoStretch)));
        }

        // EndGame's names: after a login it refreshes each network's row; F syncs both rows.

        public void RefreshFacebook()
        {
            this.F();
        }

        public void RefreshTwitter()
        {
            this.F();
        }

        /// <summary>
        /// base.C runs first so that base.get_F() is current for this frame. Every position below
        /// is an offset either from it or from an element placed earlier in this same method.
        /// </summary>
        public override void C(XP elapsed)
        {
            base.C(elapsed);
            // Only the icons and picText add iconOffsetX. diamondText, shieldText and smileText
            // are offset from their icon's get_D, which already includes the shift.
            this.picIcon.set_D(ZP.L(base.get_F(), new ZP(XP.E(XP.C(XP.D(VQ.C(16260)), Stage.FixNoStretch), this.iconOffsetX), XP.C(XP.D(VQ.C(16264)), Stage.FixNoStretch))));
            // Each text's X offset also uses its own get_H and get_G. Text of a different length
            // therefore lands at a different X.
            this.picText.set_D(ZP.L(base.get_F(), new ZP(XP.E(XP.E(XP.C(XP.D(VQ.C(16268)), Stage.FixNoStretch), XP.D(XP.C(this.picText.get_H(), this.picText.get_G()), XP.D(VQ.C(16272)))), this.iconOffsetX), XP.C(XP.D(VQ.C(16276)), Stage.FixNoStretch))));
            this.diamondIcon.set_D(ZP.L(base.get_F(), new ZP(XP.E(XP.C(XP.D(VQ.C(16280)), Stage.FixNoStretch), this.iconOffsetX), XP.C(XP.D(VQ.C(16284)), Stage.FixNoStretch))));
            this.diamondText.set_D(ZP.L(this.diamondIcon.get_D(), new ZP(XP.E(XP.C(XP.D(VQ.C(16288)), Stage.FixNoStretch), XP.D(XP.C(this.diamondText.get_H(), this.diamondText.get_G()), XP.D(VQ.C(16292)))), XP.C(XP.D(VQ.C(16296)), Stage.FixNoStretch))));
            this.shieldIcon.set_D(ZP.L(base.get_F(), new ZP(XP.E(XP.C(XP.D(VQ.C(16300)), Stage.FixNoStretch), this.iconOffsetX), XP.C(XP.D(VQ.C(16304)), Stage.FixNoStretch))));
            this.shieldText.set_D(ZP.L(this.shieldIcon.get_D(), new ZP(XP.E(XP.C(XP.D(VQ.C(16308)), Stage.FixNoStretch), XP.D(XP.C(this.shieldText.get_H(), this.shieldText.get_G()), XP.D(VQ.C(16312)))), XP.C(XP.D(VQ.C(16316)), Stage.FixNoStretch))));
            this.smileIcon.set_D(ZP.L(base.get_F(), new ZP(XP.E(XP.C(XP.D(VQ.C(16320)), Stage.FixNoStretch), this.iconOffsetX), XP.C(XP.D(VQ.C(16324)), Stage.FixNoStretch))));
            this.smileText.set_D(ZP.L(this.smileIcon.get_D(), new ZP(XP.E(XP.C(XP.D(VQ.C(16328)), Stage.FixNoStretch), XP.D(XP.C(this.smileText.get_H(), this.smileText.get_G()), XP.D(VQ.C(16332)))), XP.C(XP.D(VQ.C(16336)), Stage.FixNoStretch))));
            this.footerText.set_D(ZP.L(base.get_F(), new ZP(XP.C(XP.D(VQ.C(16340)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16344)), Stage.FixNoStretch))));
            // The buttons must be placed before the connected labels and reward rows, because
            // those read the buttons' Entity.get_D in the same frame.
            this.BtnConnectFacebook.Entity.set_D(ZP.L(base.get_F(), WF.facebookButtonPos));
            this.facebookConnectedLabel.set_D(this.BtnConnectFacebook.Entity.get_D());
            this.BtnConnectTwitter.Entity.set_D(ZP.L(base.get_F(), WF.twitterButtonPos));
            this.twitterConnectedLabel.set_D(this.BtnConnectTwitter.Entity.get_D());
            // All four reward rows share rewardOffsetY for their vertical offset and differ only
            // in their X constant.
            this.facebookDiamondsReward.set_C(ZP.L(this.BtnConnectFacebook.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(16348)), Stage.FixNoStretch), WF.rewardOffsetY)));
            this.facebookGoldReward.set_C(ZP.L(this.BtnConnectFacebook.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(16352)), Stage.FixNoStretch), WF.rewardOffsetY)));
            this.twitterDiamondsReward.set_C(ZP.L(this.BtnConnectTwitter.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(16356)), Stage.FixNoStretch), WF.rewardOffsetY)));
            this.twitterGoldReward.set_C(ZP.L(this.BtnConnectTwitter.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(16360)), Stage.FixNoStretch), WF.rewardOffsetY)));
            // The timer advances only while it is running, but the limit check below runs every
            // frame regardless of the flag.
            if (this.closeTimerRunning)
            {
                this.closeTimer = XP.E(this.closeTimer, elapsed);
            }
            // Once the timer reaches LoginPanelCloseTime, BtnClose.C() is called and both the flag
            // and the timer are reset to constants. If the reset value is below the limit, it
            // fires again only after the timer climbs back up.
            if (XP.IsGreaterOrEqual(this.closeTimer, Global.Consts.SocialBonuses.LoginPanelCloseTime))
            {
                this.BtnClose.C();
                this.closeTimerRunning = VQ.C(16364) != 0;
                this.closeTimer = XP.D(VQ.C(16368));
            }
        }

        // GameplayGUI's name: after a login it refreshes the panel; F syncs both rows.
        public void Refresh()
        {
            this.F();
        }
    }
}
