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
        /// The side chooses the flag array, which is indexed by MapNumber, so it needs an entry for
        /// every map number. The offset is always applied when LastGame differs from the checked
        /// value. Otherwise it is applied only if that map's flag matches.
        /// </summary>
        private BH CreateCheckBox(FastTexture[] textures, SharedState sharedState, BH.AH type, ZP position, int priority, bool[] orderFlags, bool[] chaosFlags, XP offset) {
            BH checkBox = new BH(sharedState, ((BG)this).get_F(), this, textures, type, position, priority);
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
