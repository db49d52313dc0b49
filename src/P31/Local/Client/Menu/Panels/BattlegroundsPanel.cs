/*
 * Builds and lays out a battlegrounds menu panel that adds three start-battle buttons to those
 * handled by PowerupsPanel, plus an online-players label and a player-count label. The constructor
 * creates every sprite, button and text, registers the buttons in StartGameplayButtons, pairs each
 * title with its sprite in Buttons, and ends with one Layout call. Each Layout pass asks
 * MainServerCommunications for the obtained sub-modes. It enables or disables the start buttons,
 * shows or hides both labels, fills the count text for the stage's side and repositions everything
 * from the panel's Position.
 */
using A;
using FontColour = Global.Consts.UI.FontColour;
using Sprite = A.TB;
using Text = A.WB;
using Vector2 = A.ZP;

namespace P31.Local.Client.Menu.Panels {
    public sealed class BattlegroundsPanel : PowerupsPanel {
        #region CONST

        /// <summary>
        /// The 30 slots split into 1 observer and 29 players. TotalPlayers (29) is also the count
        /// Layout uses when no sub-mode data is available.
        /// </summary>
        private const int	TotalTotalPlayers	= 30;
        private const int	TotalObserver		= 1;
        private const int	TotalPlayers		= TotalTotalPlayers - TotalObserver;

        #endregion
        #region STATIC & INSTANCE DATA

        /// <summary>
        /// The start sprites and texts are readonly, so they are set once in the constructor; the
        /// later code changes only their texture, text, visibility and position.
        /// </summary>
        private readonly Sprite     BtnPrivateStartSprite;
        private readonly Sprite     BtnPublicStartSprite;
        private readonly Sprite     BtnGlobalStartSprite;

        private readonly Text       BtnPrivateStartText;
        private readonly Text       BtnPublicStartText;
        private readonly Text       BtnGlobalStartText;

        private readonly Text       OnlinePlayersText;

        private readonly Text       TimeLeftText;


        private BoundButton    _btnPrivateStart;
        public BoundButton BtnPrivateStart { get { return this._btnPrivateStart; } private set { this._btnPrivateStart = value; } }
        private BoundButton    _btnPublicStart;
        public BoundButton BtnPublicStart { get { return this._btnPublicStart; } private set { this._btnPublicStart = value; } }
        private BoundButton    _btnGlobalStart;
        public BoundButton BtnGlobalStart { get { return this._btnGlobalStart; } private set { this._btnGlobalStart = value; } }

        #endregion

        public BattlegroundsPanel(Stage stage, CommonElements commonElements,
                                        SharedPanelsElements sharedPanelsElements,
                                        int depth)
            : base(stage, commonElements, sharedPanelsElements, depth)
        {
            // start battle button private
            BtnPrivateStartSprite = this.Stage.CreateSprite();
            // A locked panel gets the disabled texture and a disabled button. SetStartButtons
            // applies the same texture and enable pairing later, driven by server data instead of
            // Locked.
            BtnPrivateStartSprite.Texture = !Locked ? commonElements.m_texBtnEmpty[1] : m_commonElements.m_texBtnEmptyDisabled[1];
            BtnPrivateStartSprite.ResetSize();
            BtnPrivateStartSprite.Scale *= 0.8f;
            // Sprites sit at depth + 1 and all texts at depth + 2, so the titles and labels are
            // drawn one depth step apart from the button sprites.
            BtnPrivateStartSprite.Depth = depth + 1;

            BtnPrivateStart = this.Stage.CreateButton(BtnPrivateStartSprite);
            BtnPrivateStart.Enable = !Locked;
            // Each start button is added to StartGameplayButtons as well as kept in its own
            // property.
            this.StartGameplayButtons.Add(BtnPrivateStart);

            // start battle button public
            BtnPublicStartSprite = this.Stage.CreateSprite();
            BtnPublicStartSprite.Texture = !Locked ? commonElements.m_texBtnEmpty[1] : m_commonElements.m_texBtnEmptyDisabled[1];
            BtnPublicStartSprite.ResetSize();
            BtnPublicStartSprite.Scale *= 0.8f;
            BtnPublicStartSprite.Depth = depth + 1;
            BtnPublicStart = this.Stage.CreateButton(BtnPublicStartSprite);
            BtnPublicStart.Enable = !Locked;
            this.StartGameplayButtons.Add(BtnPublicStart);


            // start battle button global
            BtnGlobalStartSprite = this.Stage.CreateSprite();
            BtnGlobalStartSprite.Texture = !Locked ? commonElements.m_texBtnEmpty[1] : m_commonElements.m_texBtnEmptyDisabled[1];
            BtnGlobalStartSprite.ResetSize();
            BtnGlobalStartSprite.Scale *= 0.8f;
            BtnGlobalStartSprite.Depth = depth + 1;
            BtnGlobalStart = this.Stage.CreateButton(BtnGlobalStartSprite);
            BtnGlobalStart.Enable = !Locked;
            this.StartGameplayButtons.Add(BtnGlobalStart);

            // button titles
            BtnPrivateStartText = this.Stage.CreateText();
            BtnPrivateStartText.Font = commonElements.FontSmall;
            BtnPrivateStartText.Text = this.SharedState.Texts.GetText("Menu_Battlegrounds_Words_PrivateBattleStart");
            BtnPrivateStartText.Depth = depth + 2;
            // Side 0 selects the Chaos title colour and any other side the Order colour; every
            // text below follows the same rule.
            BtnPrivateStartText.Colour = (int)this.Stage.Side == 0 ? FontColour.ChaosPanelTitleTextColour : FontColour.OrderPanelTitleTextColour;
            BtnPrivateStartText.Update();
            BtnPrivateStartText.Alignment = TextAlignment.HORIZONTAL_LEFT | TextAlignment.VERTICAL_TOP;

            BtnPublicStartText = this.Stage.CreateText();
            BtnPublicStartText.Font = commonElements.FontSmall;
            BtnPublicStartText.Text = this.SharedState.Texts.GetText("Menu_Battlegrounds_Words_PublicBattleStart");
            BtnPublicStartText.Depth = depth + 2;
            BtnPublicStartText.Colour = (int)this.Stage.Side == 0 ? FontColour.ChaosPanelTitleTextColour : FontColour.OrderPanelTitleTextColour;
            BtnPublicStartText.Update();
            BtnPublicStartText.Alignment = TextAlignment.HORIZONTAL_LEFT | TextAlignment.VERTICAL_TOP;

            BtnGlobalStartText = this.Stage.CreateText();
            BtnGlobalStartText.Font = commonElements.FontSmall;
            BtnGlobalStartText.Text = this.SharedState.Texts.GetText("Menu_Battlegrounds_Words_GlobalBattleStart");
            BtnGlobalStartText.Depth = depth + 2;
            BtnGlobalStartText.Colour = (int)this.Stage.Side == 0 ? FontColour.ChaosPanelTitleTextColour : FontColour.OrderPanelTitleTextColour;
            BtnGlobalStartText.Update();
            BtnGlobalStartText.Alignment = TextAlignment.HORIZONTAL_LEFT | TextAlignment.VERTICAL_TOP;

            // online players
            OnlinePlayersText = this.Stage.CreateText();
            OnlinePlayersText.Font = commonElements.FontSmall;
            OnlinePlayersText.Text = this.SharedState.Texts.GetText("Menu_Battlegrounds_Words_OnlinePlayers");
            OnlinePlayersText.Depth = depth + 2;
            OnlinePlayersText.Colour = (int)this.Stage.Side == 0 ? FontColour.ChaosMenuInfoTextColour : FontColour.OrderMenuInfoTextColour;
            OnlinePlayersText.Update();
            // Both info labels start hidden. Layout shows them only when sub-mode data exists or
            // the player count is in range.
            OnlinePlayersText.Alignment = TextAlignment.VERTICAL_CENTER | TextAlignment.HORIZONTAL_RIGHT;
            OnlinePlayersText.Visible = false;

            // time left
            TimeLeftText = this.Stage.CreateText();
            TimeLeftText.Font = commonElements.FontSmall;
            TimeLeftText.Depth = depth + 2;
            TimeLeftText.Colour = (int)this.Stage.Side == 0 ? FontColour.ChaosMenuInfoTextColour : FontColour.OrderMenuInfoTextColour;
            TimeLeftText.Alignment = TextAlignment.VERTICAL_CENTER | TextAlignment.HORIZONTAL_RIGHT;
            TimeLeftText.Visible = false;

            // Each title is placed 24 units from its button, scaled per axis by FixX and FixY. The
            // button positions are read here, before the Layout call below sets them.
            const int offset = 24;
            BtnPrivateStartText.WorldPosition = BtnPrivateStart.Entity.WorldPosition + new Vector2(offset * Stage.FixX, offset * Stage.FixY);
            BtnPublicStartText.WorldPosition = BtnPublicStart.Entity.WorldPosition + new Vector2(offset * Stage.FixX, offset * Stage.FixY);
            BtnGlobalStartText.WorldPosition = BtnGlobalStart.Entity.WorldPosition + new Vector2(offset * Stage.FixX, offset * Stage.FixY);

            // Each title text is paired with its button sprite in Buttons, which Layout refreshes
            // with Buttons.Update at the end of each pass.
            Buttons.Add(BtnPrivateStartText, BtnPrivateStartSprite);
            Buttons.Add(BtnPublicStartText, BtnPublicStartSprite);
            Buttons.Add(BtnGlobalStartText, BtnGlobalStartSprite);

            // This must run last because Layout reads every field assigned above.
            Layout(0.0f);
        }

        /// <summary>
        /// Splits the count into whole observer groups and a remainder. With TotalObserver at 1, an
        /// input of 12 gives observerCount 12 and a remainder of 0, so the format receives (12, 0).
        /// </summary>
        private void SetPlayerCount(int playersCount)
        {
            int observerCount = playersCount / TotalObserver;
            playersCount -= observerCount * TotalObserver;

            string format = this.SharedState.Texts.GetText("Menu_Battlegrounds_Words_PlayersOutOf");

            // The localized "PlayersOutOf" format receives observerCount as argument 0 and the
            // remaining count as argument 1.
            TimeLeftText.Text = string.Format(format, observerCount, playersCount);
            TimeLeftText.Update();
        }

        /// <summary>
        /// Sets texture and Enable together for all three buttons, so a disabled button always
        /// shows the disabled texture.
        /// </summary>
        private void SetStartButtons(bool enable)
        {
            BtnPrivateStartSprite.Texture = !enable ? m_commonElements.m_texBtnEmptyDisabled[1] : m_commonElements.m_texBtnEmpty[1];
            BtnPrivateStart.Enable = enable;
            BtnPublicStartSprite.Texture = !enable ? m_commonElements.m_texBtnEmptyDisabled[1] : m_commonElements.m_texBtnEmpty[1];
            BtnPublicStart.Enable = enable;
            BtnGlobalStartSprite.Texture = !enable ? m_commonElements.m_texBtnEmptyDisabled[1] : m_commonElements.m_texBtnEmpty[1];
            BtnGlobalStart.Enable = enable;
        }

        /// <summary>
        /// Runs the base layout first, then updates state from server data only while the panel is
        /// Enabled. The positioning below runs on every call.
        /// </summary>
        public override void Layout(float offset)
        {
            base.Layout(offset);

            if (Enabled)
            {
                var subModes = this.Stage.MainServerCommunications.GetObtainedSubModes();

                // A null sub-modes result disables all three start buttons and hides the
                // online-players label.
                bool enableStart = subModes != null;
                this.SetStartButtons(enableStart);

                bool enableNotify = subModes != null;
                OnlinePlayersText.Visible = !enableNotify ? false : true;

                // Without sub-mode data the count falls back to TotalPlayers (29). A count of 29
                // passes the range check, so the count label is still shown in that case.
                int playersCount = TotalPlayers;
                if (subModes != null)
                    playersCount = (int)this.Stage.Side == 0 ? subModes.NumberOfPlayerSide0 : subModes.NumberOfPlayerSide1;


                // Only counts from 1 to 29 are shown. For example, 0 or 30 hides the label and
                // leaves its previous text unchanged.
                if (playersCount > 0 && playersCount < TotalTotalPlayers)
                {
                    SetPlayerCount(playersCount);
                    TimeLeftText.Visible = true;
                }
                else
                {
                    TimeLeftText.Visible = false;
                }
            }

            // All three buttons use the same offset from Position: X is 395 and Y is -315 + 50 =
            // -265, both multiplied by FixNoStretch.
            BtnPrivateStart.Entity.WorldPosition = Position + new Vector2((395.0f * Stage.FixNoStretch), (-315.0f + 50.0f) * Stage.FixNoStretch);
            BtnPublicStart.Entity.WorldPosition = Position + new Vector2((395.0f * Stage.FixNoStretch), (-315.0f + 50.0f) * Stage.FixNoStretch);
            BtnGlobalStart.Entity.WorldPosition = Position + new Vector2((395.0f * Stage.FixNoStretch), (-315.0f + 50.0f) * Stage.FixNoStretch);

            // SetPosition and Size are called after the entity position is set, so each button is
            // synced to the new placement.
            BtnPrivateStart.SetPosition(BtnPrivateStart.Entity.WorldPosition);
            BtnPrivateStart.Size();
            BtnPublicStart.SetPosition(BtnPublicStart.Entity.WorldPosition);
            BtnPublicStart.Size();
            BtnGlobalStart.SetPosition(BtnGlobalStart.Entity.WorldPosition);
            BtnGlobalStart.Size();

            // Position.X is added and then subtracted, so the final X is the midpoint of the
            // public and global button X values. Y is Position.Y plus half the background sprite's
            // Scale, minus 24 scaled units.
            TimeLeftText.WorldPosition = Position + new Vector2((BtnPublicStart.Entity.WorldPosition.X + BtnGlobalStart.Entity.WorldPosition.X) / 2 - Position.X, SpritePanelBackground.Scale * 0.5f - (24.0f * Stage.FixNoStretch));

            // The online-players label shares the count label's position.
            OnlinePlayersText.WorldPosition = TimeLeftText.WorldPosition;
            Buttons.Update();
        }
    }
}
