/*
 * Builds a menu panel with an info line, five captioned buttons, a list of label and value rows,
 * and keeps them all pinned to the panel while it moves. The constructor creates the elements,
 * wraps the button entities for RelatedButtons and starts with Leave hidden. Each C call runs the
 * base update, then repositions everything from the panel position get_F(), with the info rows
 * placed last. F and G switch to reduced button sets and change the rows' alpha, and the two
 * password methods route to them.
 */
namespace A {
    public sealed class NF : BG {
        private readonly WB m_infoText;
        private readonly UB m_createPartyEntity;
        private readonly UB m_joinPartyEntity;
        private readonly UB m_practiceEntity;
        private readonly UB m_multiplayerEntity;
        private readonly UB m_leaveEntity;
        /// <summary>
        /// Filled only by AddInfoRow during construction; LayoutInfoRows positions rows by their
        /// list index, so insertion order is display order.
        /// </summary>
        private readonly System.Collections.Generic.List<NF.InfoRow> m_infoRows;
        private ZD m_btnCreateParty;
        private ZD m_btnJoinParty;
        private ZD m_btnPractice;
        private ZD m_btnMultiplayer;
        private ZD m_btnLeave;
        /// <summary>
        /// Text colours come from comparing SharedState.Side with a constant: that one value gets
        /// the Order colour, any other value gets the Chaos colour. Every draw priority is the
        /// given priority plus a constant, so the layers keep the same order relative to each other
        /// wherever the panel sits.
        /// </summary>
        public NF(Stage stage, CommonElements commonElements, int priority) : base(stage, commonElements, XP.C(XP.D(VQ.C(14324)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(14328)), Stage.FixNoStretch), stage.Game.SharedState.Texts.C(UQ.C(7885)), commonElements.m_texBtnX, priority) {
            m_infoText = World.Hud.C();
            m_infoText.set_L(commonElements.FontSmall);
            m_infoText.set_F((int)stage.Game.SharedState.Side != VQ.C(14332) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
            m_infoText.set_E(priority + VQ.C(14336));
            m_infoText.set_L(SharedState.Texts.C(UQ.C(9310)));
            m_infoText.Q();
            // Each button block does the same steps with its own keys and constants: blank button
            // texture, translated caption, an XP setting through the other set_L overload, a
            // side-dependent title colour and a priority offset.
            m_createPartyEntity = new UB(World, commonElements.m_texBtnEmpty[VQ.C(14340)], commonElements.FontMain);
            m_createPartyEntity.set_L(SharedState.Texts.C(UQ.C(9321)));
            m_createPartyEntity.set_L(XP.D(VQ.cte(14344)));
            m_createPartyEntity.set_F((int)SharedState.Side != VQ.C(14348) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            m_createPartyEntity.set_E(priority + VQ.C(14352));
            m_joinPartyEntity = new UB(World, commonElements.m_texBtnEmpty[VQ.C(14356)], commonElements.FontMain);
            m_joinPartyEntity.set_L(SharedState.Texts.C(UQ.C(9344)));
            m_joinPartyEntity.set_L(XP.D(VQ.cte(14360)));
            m_joinPartyEntity.set_F((int)SharedState.Side != VQ.C(14364) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            m_joinPartyEntity.set_E(priority + VQ.C(14368));
            m_practiceEntity = new UB(World, commonElements.m_texBtnEmpty[VQ.C(14372)], commonElements.FontMain);
            m_practiceEntity.set_L(SharedState.Texts.C(UQ.C(9363)));
            m_practiceEntity.set_L(XP.D(VQ.cte(14376)));
            m_practiceEntity.set_F((int)SharedState.Side != VQ.C(14380) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            m_practiceEntity.set_E(priority + VQ.C(14384));
            m_multiplayerEntity = new UB(World, commonElements.m_texBtnEmpty[VQ.C(14388)], commonElements.FontMain);
            m_multiplayerEntity.set_L(SharedState.Texts.C(UQ.C(8124)));
            m_multiplayerEntity.set_L(XP.D(VQ.cte(14392)));
            m_multiplayerEntity.set_F((int)SharedState.Side != VQ.C(14396) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            m_multiplayerEntity.set_E(priority + VQ.C(14400));
            m_leaveEntity = new UB(World, commonElements.m_texBtnEmpty[VQ.C(14404)], commonElements.FontMain);
            m_leaveEntity.set_L(SharedState.Texts.C(UQ.C(9380)));
            m_leaveEntity.set_L(XP.D(VQ.cte(14408)));
            m_leaveEntity.set_F((int)SharedState.Side != VQ.C(14412) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
            m_leaveEntity.set_E(priority + VQ.C(14416));
            // The list must exist before the AddInfoRow calls below add to it; moving this line
            // after them would throw a NullReferenceException.
            m_infoRows = new System.Collections.Generic.List<NF.InfoRow>();
            AddInfoRow(commonElements, UQ.C(9391), VQ.C(14420), priority + VQ.C(14424));
            AddInfoRow(commonElements, UQ.C(9416), VQ.C(14428), priority + VQ.C(14432));
            AddInfoRow(commonElements, UQ.C(9441), VQ.C(14436), priority + VQ.C(14440));
            AddInfoRow(commonElements, UQ.C(9466), VQ.C(14444), priority + VQ.C(14448));
            AddInfoRow(commonElements, UQ.C(9489), VQ.C(14452), priority + VQ.C(14456));
            // Sets the starting alpha for all rows; F and G later set other alpha values.
            SetInfoRowsAlpha(XP.D(VQ.C(14460)));
            // The ZD wrappers returned by AE.C are what the public properties, HideButton,
            // ShowButton and RelatedButtons work with; the UB entities stay private and are only
            // moved in C.
            BtnCreateParty = AE.C((K)m_createPartyEntity);
            BtnJoinParty = AE.C((K)m_joinPartyEntity);
            BtnPractice = AE.C((K)m_practiceEntity);
            BtnMultiplayer = AE.C((K)m_multiplayerEntity);
            BtnLeave = AE.C((K)m_leaveEntity);
            // Must come after BtnLeave is assigned. G is the only method in this class that shows
            // Leave again.
            HideButton(BtnLeave);
            RelatedButtons.C(BtnCreateParty);
            RelatedButtons.C(BtnJoinParty);
            RelatedButtons.C(BtnPractice);
            RelatedButtons.C(BtnMultiplayer);
            RelatedButtons.C(BtnLeave);
            // The hidden X is screen width times a constant and the visible X is screen width
            // divided by one; both Y values go through Stage.FixY.
            HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(14464)), XP.C(XP.D(VQ.C(14468)), Stage.FixY));
            VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(14472)), XP.C(XP.D(VQ.C(14476)), Stage.FixY));
        }
        public ZD BtnCreateParty {
            get {
                return m_btnCreateParty;
            }
            private set {
                m_btnCreateParty = value;
            }
        }
        public ZD BtnJoinParty {
            get {
                return m_btnJoinParty;
            }
            private set {
                m_btnJoinParty = value;
            }
        }
        public ZD BtnPractice {
            get {
                return m_btnPractice;
            }
            private set {
                m_btnPractice = value;
            }
        }
        public ZD BtnMultiplayer {
            get {
                return m_btnMultiplayer;
            }
            private set {
                m_btnMultiplayer = value;
            }
        }
        public ZD BtnLeave {
            get {
                return m_btnLeave;
            }
            private set {
                m_btnLeave = value;
            }
        }
        /// <summary>
        /// The label goes into the row as given, with no Texts lookup; the int value is kept raw
        /// and formatted only when the row is laid out.
        /// </summary>
        private void AddInfoRow(CommonElements commonElements, string label, int value, int priority) {
            m_infoRows.Add(new NF.InfoRow(ahp, commonElements, label, value, priority));
        }
        /// <summary>
        /// The explicit enumerator with Dispose in finally behaves like a foreach; all rows receive
        /// the same alpha value.
        /// </summary>
        private void SetInfoRowsAlpha(XP alpha) {
            NF.InfoRow row;
            System.Collections.Generic.List<NF.InfoRow>.Enumerator enumerator = m_infoRows.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    row = enumerator.Current;
                    row.Alpha = alpha;
                }
            } finally {
                ((System.IDisposable)enumerator).Dispose();
            }
        }
        /// <summary>
        /// Practice and multiplayer are left as they are; the rows also move to a different alpha
        /// constant.
        /// </summary>
        public void F() {
            HideButton(BtnCreateParty);
            HideButton(BtnJoinParty);
            SetInfoRowsAlpha(XP.D(VQ.C(14232)));
        }
        /// <summary>
        /// F only hides buttons, so calling F after G does not bring back practice or multiplayer;
        /// only Leave is shown here, and it is also passed to AE.F.
        /// </summary>
        public void G() {
            HideButton(BtnCreateParty);
            HideButton(BtnJoinParty);
            HideButton(BtnPractice);
            HideButton(BtnMultiplayer);
            ShowButton(BtnLeave);
            AE.F(BtnLeave);
            SetInfoRowsAlpha(XP.D(VQ.C(14236)));
        }
        /// <summary>
        /// The password dialog's confirm for a new party: the creator keeps practice and
        /// multiplayer, so only create and join go (F).
        /// </summary>
        public void CreatePartyWithPassword() {
            F();
        }
        /// <summary>
        /// The password dialog's confirm for joining a party: the joiner only gets Leave (G).
        /// </summary>
        public void AcceptPasswordAndJoin() {
            G();
        }
        /// <summary>
        /// HideButton and ShowButton make the same two calls, E with an XP and set_C with a bool
        /// from comparing a constant to zero, and differ only in those constants.
        /// </summary>
        private void HideButton(ZD button) {
            button.E(XP.D(VQ.C(14240)));
            button.set_C(VQ.C(14244) != 0);
        }
        private void ShowButton(ZD button) {
            button.E(XP.D(VQ.C(14248)));
            button.set_C(VQ.C(14252) != 0);
        }
        /// <summary>
        /// base.C runs before the repositioning, so every offset below is applied to the panel
        /// position that base update leaves.
        /// </summary>
        public override void C(XP deltaTime) {
            base.C(deltaTime);
            // The info text's Y is derived from the background height get_I() and constants, so a
            // taller background moves it down the panel, while its X is a fixed offset.
            m_infoText.set_D(ZP.L(get_F(), new ZP(XP.D(VQ.C(14256)), XP.E(XP.D(XP.D(SpritePanelBackground.get_I()), XP.D(VQ.C(14260))), XP.C(XP.D(VQ.C(14264)), Stage.FixNoStretch)))));
            m_createPartyEntity.set_D(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(14268)), Stage.FixNoStretch), XP.D(VQ.C(14272)))));
            m_joinPartyEntity.set_D(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(14276)), Stage.FixNoStretch), XP.D(VQ.C(14280)))));
            // Practice, multiplayer and Leave take their Y from the background height; create and
            // join use fixed offsets instead.
            m_practiceEntity.set_D(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(14284)), Stage.FixNoStretch), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(14288))))));
            m_multiplayerEntity.set_D(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(14292)), Stage.FixNoStretch), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(14296))))));
            m_leaveEntity.set_D(ZP.L(get_F(), new ZP(XP.D(VQ.C(14300)), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(14304))))));
            // Must stay after the info text is placed: LayoutInfoRows reads m_infoText.get_D(), so
            // calling it earlier would lay the rows out one frame behind while the panel slides.
            LayoutInfoRows();
        }
        private void LayoutInfoRows() {
            XP rowHeight = XP.C(XP.D(VQ.C(14308)), Stage.FixNoStretch);
            XP firstRowY;
            int index;
            ZP rowPos;
            ZP infoTextPos = m_infoText.get_D();
            // The rows hang off the info text's cms value rather than the panel, so moving the
            // info text moves the whole list with it.
            firstRowY = XP.E(infoTextPos.cms, XP.C(XP.D(VQ.C(14312)), Stage.FixNoStretch));
            for (index = VQ.C(14316); index < m_infoRows.Count; index += VQ.C(14320)) {
                // X is the panel's cmr value; Y is derived from firstRowY and the index scaled by
                // rowHeight, so each higher index sits one row height further along.
                rowPos = new ZP(get_F().cmr, XP.E(firstRowY, XP.C(XP.D(index), rowHeight)));
                m_infoRows[index].Layout(rowPos);
            }
        }
        /// <summary>
        /// Pairs a text label with an int value shown through one NE entry; the entry is created at
        /// ZP.get_G() and only gets a real position once Layout runs.
        /// </summary>
        private sealed class InfoRow {
            private readonly string m_label;
            private readonly int m_value;
            private readonly TB m_icon;
            private readonly NE m_entry;
            public InfoRow(Game game, CommonElements commonElements, string label, int value, int priority) {
                m_label = label;
                m_value = value;
                ZP startPos = ZP.get_G();
                m_entry = new NE(game, commonElements, startPos, XP.C(XP.D(VQ.C(14480)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(14484)), Stage.FixNoStretch), XP.D(VQ.cte(14488)), priority);
            }
            /// <summary>
            /// Reads and writes the entry's value directly, keeping no copy in the row.
            /// </summary>
            public XP Alpha {
                get {
                    return m_entry.get_C();
                }
                set {
                    m_entry.set_C(value);
                }
            }
            /// <summary>
            /// Runs every frame from LayoutInfoRows, so the value is formatted again on each call
            /// through UM.C with the same format key that QF uses for its scores.
            /// </summary>
            public void Layout(ZP position) {
                string valueText = UM.C(UQ.C(9510), (object)m_value);
                m_entry.C(position, m_label, valueText);
            }
        }
    }
}
