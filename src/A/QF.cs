/*
 * Shows score totals for the device's last known country and city in two groups of rows, one fed
 * by the game's global score tracker and one by the players score tracker. The constructor creates
 * a header and two NE entries for each group. Each C call reads the current location from
 * SharedState, queries both trackers and formats the numbers with separators. It then rewrites
 * every entry and header at row positions recomputed from the panel position. The D hook returns
 * null, so this panel supplies no XJ through it.
 */
namespace A {
    public sealed class QF : RF {
        private readonly SharedState m_sharedState;
        private readonly WB m_globalHeaderText;
        private readonly NE m_globalCountryEntry;
        private readonly NE m_globalCityEntry;
        private readonly WB m_playersHeaderText;
        private readonly NE m_playersCountryEntry;
        private readonly NE m_playersCityEntry;
        private readonly WO m_globalScoreTracker;
        private readonly BP m_playersScoreTracker;
        /// <summary>
        /// Positions passed here are only starting values: the row properties read get_F() when
        /// called, and C sets every position again each frame. The trackers are taken from Game
        /// once and reused in every C call.
        /// </summary>
        public QF(EndGame endGame, MissionsPanelElements missionsPanelElements, CommonElements commonElements, FastTexture background, int priority) : base(endGame, missionsPanelElements, commonElements, background, priority) {
            m_sharedState = endGame.Game.SharedState;
            m_globalHeaderText = endGame.Game.World.Hud.C();
            m_globalHeaderText.set_L(commonElements.FontSmall);
            m_globalHeaderText.set_L(string.Concat(endGame.Game.SharedState.Texts.C(UQ.C(9577)), UQ.C(9592)));
            m_globalHeaderText.Q();
            m_globalHeaderText.set_E(priority + VQ.C(14688));
            m_globalHeaderText.set_F((int)endGame.Game.SharedState.Side != VQ.C(14692) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            m_globalHeaderText.set_D(PlayersHeaderPos);
            m_globalCountryEntry = new NE(endGame.Game, commonElements, GlobalCountryPos, EntryWidth, EntryHeight, XP.D(VQ.cte(14696)), priority + VQ.C(14700));
            m_globalCityEntry = new NE(endGame.Game, commonElements, GlobalCityPos, EntryWidth, EntryHeight, XP.D(VQ.cte(14704)), priority + VQ.C(14708));
            m_playersHeaderText = endGame.Game.World.Hud.C();
            m_playersHeaderText.set_L(commonElements.FontSmall);
            m_playersHeaderText.set_L(string.Concat(endGame.Game.SharedState.Texts.C(UQ.C(9595)), UQ.C(9592)));
            m_playersHeaderText.Q();
            m_playersHeaderText.set_E(priority + VQ.C(14712));
            m_playersHeaderText.set_F((int)endGame.Game.SharedState.Side != VQ.C(14716) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
            m_playersHeaderText.set_D(PlayersHeaderPos);
            m_playersCountryEntry = new NE(endGame.Game, commonElements, PlayersCountryPos, EntryWidth, EntryHeight, XP.D(VQ.cte(14720)), priority + VQ.C(14724));
            m_playersCityEntry = new NE(endGame.Game, commonElements, PlayersCityPos, EntryWidth, EntryHeight, XP.D(VQ.cte(14728)), priority + VQ.C(14732));
            m_globalScoreTracker = endGame.Game.GlobalScoreTracker;
            m_playersScoreTracker = endGame.Game.PlayersScoreTracker;
        }
        /// <summary>
        /// Recomputed on each read; EntryHeight also sets the row pitch used by GetRowPosition.
        /// </summary>
        private XP EntryWidth {
            get {
                return XP.C(XP.D(VQ.C(14648)), Stage.FixNoStretch);
            }
        }
        private XP EntryHeight {
            get {
                return XP.C(XP.D(VQ.C(14652)), Stage.FixNoStretch);
            }
        }
        private ZP GlobalHeaderPos {
            get {
                return GetRowPosition(VQ.C(14656));
            }
        }
        private ZP GlobalCountryPos {
            get {
                return GetRowPosition(VQ.C(14660));
            }
        }
        private ZP GlobalCityPos {
            get {
                return GetRowPosition(VQ.C(14664));
            }
        }
        private ZP PlayersHeaderPos {
            get {
                return GetRowPosition(VQ.C(14668));
            }
        }
        private ZP PlayersCountryPos {
            get {
                return GetRowPosition(VQ.C(14672));
            }
        }
        private ZP PlayersCityPos {
            get {
                return GetRowPosition(VQ.C(14676));
            }
        }
        /// <summary>
        /// Positions are relative to the panel's get_F(), with Y derived from a base offset and the
        /// row number scaled by EntryHeight. The six position properties differ only in their row
        /// constant, so the on-screen order follows those constants.
        /// </summary>
        private ZP GetRowPosition(int row) {
            return ZP.L(get_F(), new ZP(XP.D(VQ.C(14680)), XP.E(XP.C(XP.D(VQ.C(14684)), Stage.FixNoStretch), XP.C(XP.D(row), EntryHeight))));
        }
        /// <summary>
        /// Returning null means the base class hook builds no XJ for this panel.
        /// </summary>
        protected override XJ D(Game game, FastTexture[] textures, TO owner, XJ.WJ type, int priority) {
            return null;
        }
        public override void C(XP deltaTime) {
            base.C(deltaTime);
            // The location is read fresh on each update, so a change in SharedState appears on the
            // next frame without rebuilding the panel.
            string country = m_sharedState.LastKnownDeviceLocationCountry;
            string city = m_sharedState.LastKnownDeviceLocationCity;
            // The global country total comes from ddg; the other three come from C overloads
            // taking either the country alone or the country and city.
            int globalCountryScore = m_globalScoreTracker.ddg(country);
            int globalCityScore = m_globalScoreTracker.C(country, city);
            int playersCountryScore = m_playersScoreTracker.C(country);
            int playersCityScore = m_playersScoreTracker.C(country, city);
            // Each score is turned into a string, passed through GetSeparatedNumbers, then put
            // into the UQ format key through UM.C, the same key NF.InfoRow uses for its values.
            string globalCountryText = UM.C(UQ.C(9510), (object)Global.Helper.GetSeparatedNumbers(globalCountryScore.ToString()));
            string globalCityText = UM.C(UQ.C(9510), (object)Global.Helper.GetSeparatedNumbers(globalCityScore.ToString()));
            string playersCountryText = UM.C(UQ.C(9510), (object)Global.Helper.GetSeparatedNumbers(playersCountryScore.ToString()));
            string playersCityText = UM.C(UQ.C(9510), (object)Global.Helper.GetSeparatedNumbers(playersCityScore.ToString()));
            m_globalHeaderText.set_D(GlobalHeaderPos);
            // The country or city name itself serves as the entry's label.
            m_globalCountryEntry.C(GlobalCountryPos, country, globalCountryText);
            m_globalCityEntry.C(GlobalCityPos, city, globalCityText);
            m_playersHeaderText.set_D(PlayersHeaderPos);
            m_playersCountryEntry.C(PlayersCountryPos, country, playersCountryText);
            m_playersCityEntry.C(PlayersCityPos, city, playersCityText);
        }
    }
}
