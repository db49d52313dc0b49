namespace A {
    public sealed class PF : RF {
        private readonly WG m_checkBoxGroup;
        private BH m_facebookCheckBox;
        private BH m_twitterCheckBox;
        private static readonly XP s_checkBoxOffsetX = XP.D(VQ.cte(14640));
        private static readonly XP s_checkBoxOffsetY = XP.D(VQ.cte(14644));
        public BH FacebookCheckBox {
            get {
                return m_facebookCheckBox;
            }
            private set {
                m_facebookCheckBox = value;
            }
        }
        public BH TwitterCheckBox {
            get {
                return m_twitterCheckBox;
            }
            private set {
                m_twitterCheckBox = value;
            }
        }
        /// <summary>
        /// EndGame builds it for every result that is not an online
        /// game and reads FacebookCheckBox and TwitterCheckBox when the player leaves. One share
        /// box per network, drawn from EndGame's share textures (m_texVirality) above the panel
        /// backdrop, stacked at the panel's check box offset: Facebook above, Twitter mirrored
        /// below. A box slides in once the results panel is due on screen (the end screen's
        /// initial delay plus its show delay), and only where CreateCheckBox lets it.
        /// </summary>
        public PF(EndGame endGame, MissionsPanelElements missionsPanelElements, CommonElements commonElements, FastTexture background, int priority) : base(endGame, missionsPanelElements, commonElements, background, priority) {
            SharedState sharedState = endGame.Game.SharedState;
            int layer = SpritePanelBackground.get_E() + 1;
            XP showDelay = XP.E(Global.Consts.UI.EndGame.Animations.InitialDelay, Global.Consts.UI.EndGame.Animations.ShowThePanelDelay);
            XP offsetX = XP.C(s_checkBoxOffsetX, Stage.FixNoStretch);
            XP offsetY = XP.C(s_checkBoxOffsetY, Stage.FixNoStretch);
            FacebookCheckBox = CreateCheckBox(endGame.m_texVirality, sharedState, BH.AH.C, new ZP(offsetX, offsetY), layer, sharedState.OrderFacebookRewardedMapsArray, sharedState.ChaosFacebookRewardedMapsArray, showDelay);
            TwitterCheckBox = CreateCheckBox(endGame.m_texVirality, sharedState, BH.AH.D, new ZP(offsetX, XP.F((XP)0.0f, offsetY)), layer, sharedState.OrderTwitterRewardedMapsArray, sharedState.ChaosTwitterRewardedMapsArray, showDelay);
        }
        /// <summary>
        /// The boxes follow the panel and run their slide every frame.
        /// </summary>
        public override void C(XP deltaTime) {
            base.C(deltaTime);
            FacebookCheckBox.D(deltaTime);
            TwitterCheckBox.D(deltaTime);
        }
        /// <summary>
        /// The side chooses the flag array, which is indexed by MapNumber, so it needs an entry for
        /// every map number. The offset is always applied when LastGame differs from the checked
        /// value. Otherwise it is applied only if that map's flag matches.
        /// </summary>
        private BH CreateCheckBox(FastTexture[] textures, SharedState sharedState, BH.AH type, ZP position, int priority, bool[] orderFlags, bool[] chaosFlags, XP offset) {
            BH checkBox = new BH(sharedState, World, this, textures, type, position, priority);
            bool[] flags = (int)sharedState.Side != VQ.C(14576) ? chaosFlags : orderFlags;
            bool flagMatches = (flags[sharedState.MapNumber] ? 1 : 0) == VQ.C(14580);
            bool apply = (int)sharedState.LastGame != VQ.C(14584) ? VQ.C(14588) != 0 : flagMatches;
            if (apply) {
                checkBox.C(offset);
            }
            return checkBox;
        }
    }
}
