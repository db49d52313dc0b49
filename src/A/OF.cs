/*
 * Runs a missions panel on top of XF: a left and right button, a difficulty line and a custom
 * screen area for the left button. The constructor measures the left button and the star bar strip
 * into two rectangles and hands both to BtnLeft's ScreenArea. Each C call recentres those
 * rectangles, swaps the right button's picture and caption when the side or map calls for it, and
 * places the difficulty text. F rebuilds the difficulty text and can be called again after the
 * difficulty changes.
 */
namespace A {
    public sealed class OF : XF {
        private readonly WB m_difficultyText;
        private readonly LB m_leftButtonArea;
        private readonly LB m_barsArea;
        private readonly K m_firstStarBar;
        private readonly K m_lastStarBar;
        private readonly UM m_texts;
        private EMissionsPanelPic m_rightButtonPic;
        public OF(Stage stage, MissionsPanelElements missionsPanelElements, CommonElements commonElements, FastTexture background, int priority) : base(stage, commonElements, missionsPanelElements.m_texMissionsPanelPics, background, (XJ.WJ)VQ.C(14520), priority) {
            BtnLeft = this.F((EMissionsPanelPic)VQ.C(14524), UQ.C(9556));
            BtnRight = this.F((EMissionsPanelPic)VQ.C(14528), UQ.C(9538));
            base.C(XP.D(VQ.cte(14532)));
            m_texts = stage.Game.SharedState.Texts;
            m_firstStarBar = MissionBars.get_C()[VQ.C(14536)];
            // The bars list must be long enough for the index StarCount minus a constant.
            m_lastStarBar = MissionBars.get_C()[Global.Consts.UI.EndGame.StarCount - VQ.C(14540)];
            m_leftButtonArea = new LB(BtnLeft.Entity.get_D(), BtnLeft.Entity.get_H(), BtnLeft.Entity.get_I());
            // Rectangle sizes are fixed here; the bars rectangle's height comes from the gap
            // between the first and last bar's cms values and the bar height. Later only the
            // centres move.
            m_barsArea = new LB(SpritePanelBackground.get_D(), SpritePanelBackground.get_H(), XP.E(XP.F(m_lastStarBar.get_D().cms, m_firstStarBar.get_D().cms), XP.C(m_firstStarBar.get_I(), XP.D(VQ.cte(14544)))));
            IB screenArea = new IB();
            screenArea.get_D().Add((JB)m_leftButtonArea);
            screenArea.get_D().Add((JB)m_barsArea);
            BtnLeft.Entity.ScreenArea = screenArea;
            m_difficultyText = World.Hud.C();
            m_difficultyText.set_L(commonElements.FontSmall);
            m_difficultyText.set_F((int)SharedState.Side != VQ.C(14548) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            m_difficultyText.set_G(XP.D(VQ.cte(14552)));
            m_difficultyText.set_E(priority + VQ.C(14556));
            this.F();
            HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(14560)), XP.C(XP.D(VQ.C(14564)), Stage.FixY));
            VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(14568)), XP.C(XP.D(VQ.C(14572)), Stage.FixY));
        }
        public void F() {
            // The enum name of LastDifficulty is itself used as the text key for its translated
            // name.
            m_difficultyText.set_L(string.Concat(m_texts.C(UQ.C(9523)), UQ.C(3527), m_texts.C(((System.Enum)SharedState.LastDifficulty).ToString())));
            m_difficultyText.Q();
        }
        private void UpdateScreenAreas() {
            m_leftButtonArea.CenterPos = BtnLeft.Entity.get_D();
            m_barsArea.CenterPos = new ZP(SpritePanelBackground.get_D().cmr, XP.C(XP.E(m_firstStarBar.get_D().cms, m_lastStarBar.get_D().cms), XP.D(VQ.cte(14492))));
        }
        private void UpdateRightButton() {
            // m_rightButtonPic starts at the enum's default value, so if the first computed pic
            // equals it, the button keeps the texture and caption from the constructor. Checking
            // against the cached pic limits the swap to frames where the choice changes.
            EMissionsPanelPic pic = (EMissionsPanelPic)((int)SharedState.Side != VQ.C(14496) || SharedState.MapNumber != 0 ? VQ.C(14504) : VQ.C(14500));
            if (pic != m_rightButtonPic) {
                m_rightButtonPic = pic;
                I button = (I)BtnRight.Entity;
                button.L(afy[(int)m_rightButtonPic]);
                string caption = SharedState.Texts.C((int)pic != VQ.C(14508) ? UQ.C(9547) : UQ.C(9538));
                button.set_L(caption);
            }
        }
        public override void C(XP deltaTime) {
            base.C(deltaTime);
            UpdateScreenAreas();
            UpdateRightButton();
            m_difficultyText.set_D(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(14512)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(14516)), Stage.FixNoStretch))));
        }
    }
}
