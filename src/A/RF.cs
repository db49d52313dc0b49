/*
 * Base for end-game reward panels. It picks the left and right buttons for the last game type and
 * builds a reward backdrop with a caption and gold and diamond counters. It keeps all of these
 * anchored to the panel as it moves. The subclasses shown call base.C first in their own update
 * and then add their own elements.
 */
namespace A {
    public abstract class RF : XF {
        private readonly TB m_rewardBackground;
        private readonly WB m_rewardText;
        private TE m_goldReward;
        private TE m_diamondsReward;
        protected RF(EndGame endGame, MissionsPanelElements missionsPanelElements, CommonElements commonElements, FastTexture background, int priority) : base(endGame, commonElements, missionsPanelElements.m_texMissionsPanelPics, background, (XJ.WJ)VQ.C(14768), priority + VQ.C(14772)) {
            // The one LastGame value matched here picks one pair of pictures and caption keys for
            // both buttons; every other value gets the other pair.
            bool isMatchingGame = (int)SharedState.LastGame == VQ.C(14776);
            BtnLeft = this.F((EMissionsPanelPic)(!isMatchingGame ? VQ.C(14784) : VQ.C(14780)), !isMatchingGame ? UQ.C(9641) : UQ.C(9628));
            BtnRight = this.F((EMissionsPanelPic)(!isMatchingGame ? VQ.C(14792) : VQ.C(14788)), !isMatchingGame ? UQ.C(9665) : UQ.C(9656));
            m_rewardBackground = World.LabelPool.C();
            m_rewardBackground.set_L(missionsPanelElements.m_texMissionsPanelPics[VQ.C(14796)]);
            m_rewardBackground.N();
            // The backdrop width is derived once from the panel background width and a constant
            // and is not resized later.
            m_rewardBackground.set_H(XP.C(SpritePanelBackground.get_H(), XP.D(VQ.cte(14800))));
            m_rewardBackground.set_E(priority + VQ.C(14804));
            m_rewardText = World.Hud.C();
            m_rewardText.set_L(commonElements.FontSmall);
            m_rewardText.set_E(priority + VQ.C(14808));
            m_rewardText.set_L(SharedState.Texts.C(UQ.C(7898)));
            m_rewardText.Q();
            XP maxTextWidth = XP.C(XP.D(VQ.C(14812)), Stage.FixNoStretch);
            // The caption's width is passed through CQ.D together with maxTextWidth, which uses
            // the same Stage.FixNoStretch scaling as the other sizes.
            m_rewardText.set_H(CQ.D(m_rewardText.get_H(), maxTextWidth));
            m_rewardText.set_G(Global.Consts.Campaign.MissionsPanel.RewardFontScale);
            m_rewardText.set_F(Global.Consts.UI.FontColour.OrderGoldCurrency);
            GoldReward = new TE(World, commonElements.m_texCurrency[VQ.C(14816)], commonElements.FontSmall, VQ.C(14820), Global.Consts.UI.FontColour.OrderGoldCurrency, Global.Consts.Campaign.MissionsPanel.RewardFontScale, priority + VQ.C(14824));
            DiamondsReward = new TE(World, commonElements.m_texCurrency[VQ.C(14828)], commonElements.FontSmall, VQ.C(14832), Global.Consts.UI.FontColour.OrderDiamondsCurrency, Global.Consts.Campaign.MissionsPanel.RewardFontScale, priority + VQ.C(14836));
            // Whether diamonds show is decided once here from RewardDiamonds.dfr() compared with a
            // constant; nothing later in this class changes it.
            DiamondsReward.set_C((SharedState.RewardDiamonds.dfr() > VQ.C(14840)));
            VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(14844)), XP.C(XP.D(VQ.C(14848)), Stage.FixY));
        }
        /// <summary>
        /// The map's name for the share messages (EndGame puts it in place of the map parameter):
        /// the title XF.F() builds from the side and MapNumber.
        /// </summary>
        public string GetShareText() {
            return this.F();
        }
        public TE GoldReward {
            get {
                return m_goldReward;
            }
            private set {
                m_goldReward = value;
            }
        }
        public TE DiamondsReward {
            get {
                return m_diamondsReward;
            }
            private set {
                m_diamondsReward = value;
            }
        }
        public override void C(XP deltaTime) {
            base.C(deltaTime);
            // The backdrop is placed first because the caption and both counters use this frame's
            // backdrop position as their anchor; moving it later would leave them one frame
            // behind.
            m_rewardBackground.set_D(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(14736)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(14740)), Stage.FixNoStretch))));
            m_rewardText.set_D(ZP.L(m_rewardBackground.get_D(), new ZP(XP.C(XP.D(VQ.C(14744)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(14748)), Stage.FixNoStretch))));
            // This set_C overload takes a position, unlike the bool overload used for the diamonds
            // in the constructor.
            GoldReward.set_C(ZP.L(m_rewardBackground.get_D(), new ZP(XP.C(XP.D(VQ.C(14752)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(14756)), Stage.FixNoStretch))));
            DiamondsReward.set_C(ZP.L(m_rewardBackground.get_D(), new ZP(XP.C(XP.D(VQ.C(14760)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(14764)), Stage.FixNoStretch))));
        }
    }
}
