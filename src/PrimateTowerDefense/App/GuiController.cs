/*
 * Builds and wires the menu layer that sits over a stage: currency boxes, gold and diamond
 * purchase panels, campaign and multiplayer power-up panels, party, password and name dialogs, a
 * three-pane shop carousel, confirmation dialogs and a reward message. Each panel gets the shared
 * click sound and handlers from this class. The handlers switch panels through the AppController,
 * move gold and diamonds in SharedState and queue matching reward or spending entries. Every
 * battle start ends in UseDiamondsForStartBonus, which raises StartBattleRequested.
 * CreateGUIAndMenu (or Initialize, or the two-argument C) must run before Update or any click
 * handler, because they dereference the panels it creates; the members at the end expose the same
 * operations under other names.
 */
using System;

using PrimateTowerDefense.Platform;

using UnityEngine;

using Object = System.Object;
using ShopOffer = A.ShopOffer;
using Utils = A.CM;

namespace PrimateTowerDefense.App
{
    public sealed class GuiController
    {
        /// <summary>
        /// Records which button opened the shared PasswordDialog, so BtnConfirmPassword_Click can
        /// tell whether to start a private battle, create a party or join one.
        /// </summary>
        private enum PasswordState { ForPrivateStart, ForCreateParty, ForJoinParty }

        private readonly AudioClip m_sndClick;
        private readonly Stage m_rStage;
        private readonly Game m_rGame;
        private readonly AppController m_rAppController;
        private ShopElements m_rShopElements;
        private CommonElements m_rCommonElements;
        private PurchasePanel m_rPurchasePanelGold;
        private PurchasePanel m_rPurchasePanelDiamonds;
        /// <summary>
        /// Base draw depth. Most panels are created at this value plus an offset, from +1 for the
        /// currency boxes up to +80 for the reward message. The three shop panes and the first-buy
        /// dialog use the base value itself.
        /// </summary>
        private readonly int m_iDrawDepth;
        /// <summary>
        /// Starts at construction time. If no expiry is stored, the triple offer counts as already
        /// expired; UpdateTrippleOfferValidUntil can replace the value from SharedState.
        /// </summary>
        private DateTime m_dtTrippleOfferValidUntil = DateTime.Now;
        private ConfirmationDialog m_rQuitConfirmationDialog;
        private ConfirmationDialog m_rQuitTrialConfirmationDialog;
        private UseDiamondsDialog m_rUseDiamondsDialog;
        /// <summary>
        /// Written by the three buttons that open PasswordDialog and read only when its confirm
        /// button is pressed.
        /// </summary>
        private PasswordState m_eCalledFromPanel;
        private FirstBuyDialog m_rFirstBuyDialog;

        /// <summary>
        /// Stores references only; no panel exists until CreateGUIAndMenu runs.
        /// </summary>
        public GuiController(Stage _stage, AppController _appController, AudioClip _sndClick, Int32 _iDrawDepth)
        {
            m_rStage = _stage;
            m_rGame = _stage.Game;
            m_rAppController = _appController;
            m_sndClick = _sndClick;
            m_iDrawDepth = _iDrawDepth;
        }

        #region Events and Event Handling

        /// <summary>
        /// Raised through SetDefaultDOFTarget just before the shop, the first-buy dialog or a
        /// purchase panel is opened, and by the parameterless C.
        /// </summary>
        public event EventHandler DefaultDOFTargetRequested;
        /// <summary>
        /// Raised only by BtnClose_Click, when no panel is current and QuittingGame is false.
        /// </summary>
        public event EventHandler QuitGame;
        /// <summary>
        /// Raised at the end of UseDiamondsForStartBonus. ButtonClickedOrAnimationEnded, add_E and
        /// remove_E all act on this same event.
        /// </summary>
        public event EventHandler StartBattleRequested;

        public void SetDefaultDOFTarget()
        {
            Utils.FireEventAsync(DefaultDOFTargetRequested, this);
        }

        private void OnQuitGame()
        {
            Utils.FireEventAsync(QuitGame, this);
        }
        
        private void OnStartBattleRequested()
        {
            Utils.FireEventAsync(StartBattleRequested, this);
        }

        #endregion

        /// <summary>
        /// Read through the game on every access rather than cached.
        /// </summary>
        private SharedState SharedState
        {
            get { return m_rGame.SharedState; }
        }

        private GameWrappers Wrappers
        {
            // Reads the type-level Game.Wrappers, not the m_rGame instance.
            get { return Game.Wrappers; }
        }
        
        // GUI and Menu Elements
        public CurrencyBoxes CurrencyBoxes { get; private set; }
        public SharedPanelsElements SharedPanelsElements { get; private set; }
        public PowerupsPanelForCampaign PowerupsPanelForCampaign { get; private set; }
        public PowerupsPanelForMultiplayer PowerupsPanelForMultiplayer { get; private set; }
        public BattlePanel BattlePanel { get; private set; }
        public PasswordDialog PasswordDialog { get; private set; }
        public PlayerNameDialog PlayerNameDialog { get; private set; }
        public GlobalGamePanel GlobalGamePanel { get; private set; }
        public MessageReward MessageReward { get; private set; }

        public Shop ShopPanelCenter { get; private set; }
        public Shop ShopPanelLeft { get; private set; }
        public Shop ShopPanelRight { get; private set; }
                
        /// <summary>
        /// While true, BtnClose_Click returns at once, so panels cannot be closed and QuitGame
        /// cannot be raised.
        /// </summary>
        public bool QuittingGame { get; set; }

        /// <summary>
        /// Order matters. SharedPanelsElements and the shop elements are loaded first, because most
        /// panels take them as constructor arguments. The offer expiry is read before CurrencyBoxes
        /// and the purchase panels are built, because they receive it. ShopPanelCenter must exist
        /// before GetShopStartItem runs, because that method reads its ShopInput.
        /// </summary>
        public void CreateGUIAndMenu(CommonElements _commonElements, MissionsPanelElements _missionsPanelElements)
        {
            m_rCommonElements = _commonElements;

            SharedPanelsElements = ElementLoader.GetElementFor<SharedPanelsElements>(UTF16EncryptedString.SharedPanels, SharedState.Side);
            ElementLoader.InitializeFor(SharedPanelsElements);

            m_rShopElements = ElementLoader.GetElementFor<ShopElements>(UTF16EncryptedString.Shop, SharedState.Side);
            ElementLoader.InitializeFor(m_rShopElements);

            UpdateTrippleOfferValidUntil();

            // Computed once here. For example, a stored expiry one hour ahead gives true; with
            // none stored, the field still holds its construction time, which is earlier than now,
            // so the result is false.
            bool bTrippleOfferValid = m_dtTrippleOfferValidUntil > DateTime.Now;

            CurrencyBoxes = new CurrencyBoxes(m_rStage, _commonElements, SharedPanelsElements, bTrippleOfferValid, m_iDrawDepth + 1);
            CurrencyBoxes.BtnUpgrades.Click += ShopBtnClick;
            CurrencyBoxes.BtnUpgrades.ClickSound = m_sndClick;
            CurrencyBoxes.BtnGoldPlus.Click += BtnGoldPlusClick;
            CurrencyBoxes.BtnGoldPlus.ClickSound = m_sndClick;
            CurrencyBoxes.BtnDiamondPlus.Click += BtnDiamondPlusClick;
            CurrencyBoxes.BtnDiamondPlus.ClickSound = m_sndClick;

            // The more-puppies button is wired only on Android and iPhone builds; on other
            // platforms it gets no handler here.
            if (Platform.Platform.IsUnityAndroid || Platform.Platform.IsUnityIPhone)
            {
                CurrencyBoxes.BtnMorePuppies.Click += BtnMorePuppiesClick;
                CurrencyBoxes.BtnMorePuppies.ClickSound = m_sndClick;
            }

            // Both purchase panels share the currency boxes and receive the offer expiry date; the
            // diamond panel is drawn 5 above the gold panel.
            m_rPurchasePanelGold = new PurchasePanel(m_rStage, CurrencyBoxes, m_rCommonElements, SharedPanelsElements, ECurrency.Gold, m_dtTrippleOfferValidUntil, m_iDrawDepth + 20);
            m_rPurchasePanelGold.BtnClose.Click += BtnClose_Click;
            m_rPurchasePanelGold.RelatedButtons.m_snd = m_sndClick;

            m_rPurchasePanelDiamonds = new PurchasePanel(m_rStage, CurrencyBoxes, m_rCommonElements, SharedPanelsElements, ECurrency.Diamonds, m_dtTrippleOfferValidUntil, m_iDrawDepth + 25);
            m_rPurchasePanelDiamonds.BtnClose.Click += BtnClose_Click;
            m_rPurchasePanelDiamonds.RelatedButtons.m_snd = m_sndClick;

            PowerupsPanelForCampaign = new PowerupsPanelForCampaign(m_rStage, _commonElements, SharedPanelsElements, m_iDrawDepth + 30);
            PowerupsPanelForCampaign.BtnClose.Click += BtnClose_Click;
            PowerupsPanelForCampaign.BtnNormalStart.Click += BtnStart_Click;
            PowerupsPanelForCampaign.BtnBetterStart.Click += BtnBetterStart_Click;
            PowerupsPanelForCampaign.BtnBestStart.Click += BtnBestStart_Click;
            PowerupsPanelForCampaign.PowerupButtons.Click += PowerupButtonsClick;
            PowerupsPanelForCampaign.RelatedButtons.m_snd = m_sndClick;
            PowerupsPanelForCampaign.PowerupButtons.m_snd = m_sndClick;

            PowerupsPanelForMultiplayer = new PowerupsPanelForMultiplayer(m_rStage, _commonElements, SharedPanelsElements, m_iDrawDepth + 35);
            PowerupsPanelForMultiplayer.BtnClose.Click += BtnClose_Click;
            PowerupsPanelForMultiplayer.BtnPrivateStart.ClickSound = m_sndClick;
            PowerupsPanelForMultiplayer.BtnGlobalStart.ClickSound = m_sndClick;
            PowerupsPanelForMultiplayer.BtnPrivateStart.Click += BtnPrivateStart_Click;
            PowerupsPanelForMultiplayer.BtnPublicStart.Click += BtnStart_Click;
            PowerupsPanelForMultiplayer.BtnGlobalStart.Click += BtnGlobalStart_Click;
            PowerupsPanelForMultiplayer.PowerupButtons.Click += PowerupButtonsClick;
            PowerupsPanelForMultiplayer.RelatedButtons.m_snd = m_sndClick;
            PowerupsPanelForMultiplayer.PowerupButtons.m_snd = m_sndClick;

            BattlePanel = new BattlePanel(m_rStage, _commonElements, m_iDrawDepth + 40);
            BattlePanel.BtnClose.Click += BtnClose_Click;
            BattlePanel.BtnCreateParty.Click += BtnCreateParty_Click;
            BattlePanel.BtnJoinParty.Click += BtnJoinParty_Click;
            BattlePanel.RelatedButtons.m_snd = m_sndClick;

            PasswordDialog = new PasswordDialog(m_rStage, _commonElements, m_iDrawDepth + 45);
            PasswordDialog.BtnClose.Click += BtnClose_Click;
            PasswordDialog.BtnConfirm.Click += BtnConfirmPassword_Click;
            PasswordDialog.RelatedButtons.m_snd = m_sndClick;

            PlayerNameDialog = new PlayerNameDialog(m_rStage, _commonElements, m_iDrawDepth + 50);
            PlayerNameDialog.BtnClose.Click += BtnClose_Click;
            PlayerNameDialog.BtnConfirm.Click += BtnConfirmPlayerName_Click;
            PlayerNameDialog.RelatedButtons.m_snd = m_sndClick;

            GlobalGamePanel = new GlobalGamePanel(m_rStage, _commonElements, m_rShopElements, _missionsPanelElements, m_iDrawDepth + 55, m_sndClick);
            GlobalGamePanel.BtnClose.Click += BtnClose_Click;
            GlobalGamePanel.BtnPlay.Click += BtnGlobalGamePlay_Click;

            // Picking an item in this dialog jumps straight into the shop at that category and
            // item, through ChangeShopCategory.
            m_rFirstBuyDialog = new FirstBuyDialog(m_rStage, _commonElements, SharedPanelsElements, _commonElements.m_texBtnX, m_iDrawDepth);
            m_rFirstBuyDialog.BtnClose.Click += BtnClose_Click;
            m_rFirstBuyDialog.BtnClose.ClickSound = m_sndClick;
            m_rFirstBuyDialog.FirstBuyItemSelect += ChangeShopCategory;

            // Only the center pane gets the click sound and the close and out-of-currency
            // handlers. The side panes receive null for the sound and only show the neighbouring
            // items.
            ShopPanelCenter = new Shop(m_rStage, _commonElements, SharedPanelsElements, m_iDrawDepth, m_rShopElements, m_sndClick);
            // The side panes show the items before and after the start index; for example, a start
            // index of 4 gives 3, 4 and 5 across left, center and right.
            int iInitialItem = GetShopStartItem();
            ShopPanelCenter.CurrentItem = ShopPanelCenter.ShopInput.RetrieveItem(iInitialItem);
            ShopPanelCenter.BtnClose.Click += BtnClose_Click;
            ShopPanelCenter.BtnClose.ClickSound = m_sndClick;
            ShopPanelCenter.OutOfGoldEvent += ShopPanelOutOfGoldEvent;
            ShopPanelCenter.OutOfDiamondsEvent += ShopPanelOutOfDiamondsEvent;

            ShopPanelLeft = new Shop(m_rStage, _commonElements, SharedPanelsElements, m_iDrawDepth, m_rShopElements, null);
            // Each side pane is offset horizontally by the center background width, aligned toward
            // -Stage.FixX here and +Stage.FixX for the right pane, and vertically by -65 at the
            // current resolution.
            ShopPanelLeft.UpdateItems(ShopPanelCenter, new FixedPointVector(FixedPoint.ApplyAlignmentX(ShopPanelCenter.SpritePanelBackground.m_fW, -Stage.FixX), FixedPoint.RetrieveAtCurrentResolution(-65)));
            ShopPanelLeft.CurrentItem = ShopPanelLeft.ShopInput.RetrieveItem(iInitialItem - 1);
            // The center pane's input keeps links to both side panes.
            ShopPanelCenter.ShopInput.LeftShop = ShopPanelLeft;

            ShopPanelRight = new Shop(m_rStage, _commonElements, SharedPanelsElements, m_iDrawDepth, m_rShopElements, null);
            ShopPanelRight.UpdateItems(ShopPanelCenter, new FixedPointVector(FixedPoint.ApplyAlignmentX(ShopPanelCenter.SpritePanelBackground.m_fW, Stage.FixX), FixedPoint.RetrieveAtCurrentResolution(-65)));
            ShopPanelRight.CurrentItem = ShopPanelRight.ShopInput.RetrieveItem(iInitialItem + 1);
            ShopPanelCenter.ShopInput.RightShop = ShopPanelRight;

            // Shown on the out-of-diamonds path; its confirm button opens the diamond purchase
            // panel.
            m_rQuitConfirmationDialog = new YesNoDialog(m_rStage, _commonElements, _commonElements.m_texCurrency[0], SharedState.Texts.GetTextByKey("confirm_quit_btn"), SharedState.Texts.GetTextByKey("yes"), SharedState.Texts.GetTextByKey("no"), m_iDrawDepth + 65);
            m_rQuitConfirmationDialog.BtnClose.Click += BtnClose_Click;
            m_rQuitConfirmationDialog.BtnConfirm.Click += BtnConfirmQuit_Click;
            m_rQuitConfirmationDialog.RelatedButtons.m_snd = m_sndClick;

            // Shown on the out-of-gold path; its confirm button opens the gold purchase panel.
            m_rQuitTrialConfirmationDialog = new YesNoDialog(m_rStage, _commonElements, _commonElements.m_texCurrency[1], SharedState.Texts.GetTextByKey("confirm_quit_trial"), SharedState.Texts.GetTextByKey("yes"), SharedState.Texts.GetTextByKey("no"), m_iDrawDepth + 70);
            m_rQuitTrialConfirmationDialog.BtnClose.Click += BtnClose_Click;
            m_rQuitTrialConfirmationDialog.BtnConfirm.Click += BtnConfirmTrialQuit_Click;
            m_rQuitTrialConfirmationDialog.RelatedButtons.m_snd = m_sndClick;

            m_rUseDiamondsDialog = new UseDiamondsDialog(m_rStage, _commonElements, SharedPanelsElements, _commonElements.m_texCurrency[1], m_iDrawDepth + 75);
            m_rUseDiamondsDialog.BtnClose.Click += BtnClose_Click;
            m_rUseDiamondsDialog.BtnConfirm.Click += BtnConfirmBuyPowerupForDiamonds_Click;
            // The confirm button plays the upgrade sound, while the dialog's other buttons use the
            // click sound.
            m_rUseDiamondsDialog.BtnConfirm.ClickSound = SharedPanelsElements.m_sndUpgrade;
            m_rUseDiamondsDialog.RelatedButtons.m_snd = m_sndClick;

            MessageReward = new MessageReward(m_rStage, _commonElements, m_iDrawDepth + 80);
            // Confirming the message credits the reward in MessageReward_Removed.
            MessageReward.BtnConfirm.Click += MessageReward_Removed;
            MessageReward.BtnConfirm.ClickSound = SharedPanelsElements.m_sndGoldReward;
        }
        
        /// <summary>
        /// Credits the reward to diamonds when its currency is Diamonds, and to gold for any other
        /// currency. Rewards whose reason is not Purchase are also added to the reward queue. The
        /// method then picks the next screen: the default panel when AppController has no queued
        /// panels, otherwise it just closes the current one.
        /// </summary>
        private void MessageReward_Removed(object sender, EventArgs e)
        {
            if (MessageReward.Currency == ECurrency.Diamonds)
            {
                SharedState.PlayerDiamonds.Add(MessageReward.Reward);

                if (MessageReward.RewardReason != PurchaseResult.EReason.Purchase)
                {
                    SharedState.AddRewardToQueue(MessageReward.Reward, false);
                }
            }
            else
            {
                SharedState.PlayerGold.Add(MessageReward.Reward);

                if (MessageReward.RewardReason != PurchaseResult.EReason.Purchase)
                {
                    SharedState.AddRewardToQueue(MessageReward.Reward, false);
                }
            }

            m_rGame.PlayerLoginResponseReceived();

            if (m_rAppController.GetQueuedPanelCount() == 0)
            {
                m_rAppController.ShowDefaultPanel();
            }
            else
            {
                m_rAppController.CloseCurrentPanel();
            }
        }

        /// <summary>
        /// The center pane's item list is replaced with this category's items for the player's side
        /// before anything is selected. That way the -1 and +1 neighbours for the side panes are
        /// looked up in the new list. The center shop then becomes the current panel.
        /// </summary>
        private void ChangeShopCategory(EMarketplaceItemCategory a_MarketplaceCategory, EMarketplaceItem a_MarketItem)
        {
            ShopPanelCenter.ShopNavigation.CurrentCategory = a_MarketplaceCategory;

            ShopPanelCenter.ShopInput.AllItems = MarketplaceItems.GetAllItemTypesFor(a_MarketplaceCategory, SharedState.Side);

            ShopPanelCenter.CurrentItem = a_MarketItem;

            ShopPanelLeft.CurrentItem = ShopPanelCenter.ShopInput.GetItemAsIsValidItem(a_MarketItem, -1);
            ShopPanelRight.CurrentItem = ShopPanelCenter.ShopInput.GetItemAsIsValidItem(a_MarketItem, 1);

            m_rAppController.SetCurrentPanel(ShopPanelCenter);
        }

        /// <summary>
        /// Works as a toggle. If the shop is already current, or the upgrades button is disabled,
        /// the click behaves like close. Otherwise the method clears the first-visit and offer
        /// hints, resets the visited mark for the current item, and disables the button;
        /// BtnClose_Click re-enables it when the shop closes.
        /// </summary>
        public void ShopBtnClick(object sender, EventArgs e)
        {
            if (m_rAppController.CurrentPanel == ShopPanelCenter || !CurrencyBoxes.BtnUpgradesEnabled)
                BtnClose_Click(sender, e);
            else
            {
                SetDefaultDOFTarget();

                SharedState.ShowClickOnShopFirstTime = false;
                SharedState.ShowClickOnShopOffer = false;
                SharedState.ShopOffers.ResetVisited(ShopPanelCenter.CurrentItem);

                CurrencyBoxes.BtnUpgradesEnabled = false;

                // With Global.Defines.IsBattleTowers1 set, the shop opens directly; otherwise the
                // first-buy dialog is shown first.
                m_rAppController.SetCurrentPanel(Global.Defines.IsBattleTowers1 ? (MenuPanel)ShopPanelCenter : m_rFirstBuyDialog);
            }
        }

        /// <summary>
        /// Toggle: opens the gold purchase panel, or closes it if it is already current.
        /// </summary>
        private void BtnGoldPlusClick(object sender, EventArgs e)
        {
            if (m_rAppController.CurrentPanel == m_rPurchasePanelGold)
                BtnClose_Click(sender, e);
            else
            {
                SetDefaultDOFTarget();
                m_rAppController.SetCurrentPanel(m_rPurchasePanelGold);
            }
        }

        /// <summary>
        /// Same toggle as the gold button, for the diamond purchase panel.
        /// </summary>
        private void BtnDiamondPlusClick(object sender, EventArgs e)
        {
            if (m_rAppController.CurrentPanel == m_rPurchasePanelDiamonds)
                BtnClose_Click(sender, e);
            else
            {
                SetDefaultDOFTarget();
                m_rAppController.SetCurrentPanel(m_rPurchasePanelDiamonds);
            }
        }

        /// <summary>
        /// Does nothing beyond the click sound unless LocalizedAppStorePage reports a page
        /// available for this game.
        /// </summary>
        private void BtnMorePuppiesClick(object sender, EventArgs e)
        {
            if (LocalizedAppStorePage.IsAppStorePageAvailable(m_rGame))
                Wrappers.OpenAppStorePage();
        }

        /// <summary>
        /// The private flag is cleared first, so it stays off even when diamonds are short. With
        /// fewer diamonds than the Best price, the click plays and the out-of-diamonds path runs.
        /// Otherwise the price is removed and queued as spending, and the server request carries
        /// the negated price. For example, a price of 10 with 25 diamonds leaves 15 and reports
        /// -10. The battle then starts as Best.
        /// </summary>
        private void BtnBestStart_Click(object sender, EventArgs e)
        {
            SharedState.UsePrivatePassword = false;

            if (SharedState.PlayerDiamonds.GetAmount() < Global.Consts.Battle.StartBonuses.Best.PriceDiamonds)
            {
                m_rGame.SoundPlayer.PlayOneShot(m_sndClick);
                ShopPanelOutOfDiamondsEvent(sender, e);
            }
            else
            {
                SharedState.PlayerDiamonds.Remove(Global.Consts.Battle.StartBonuses.Best.PriceDiamonds);

                SharedState.AddSpendingToQueue(Global.Consts.Battle.StartBonuses.Best.PriceDiamonds, false);

                m_rGame.MainServerCommunications.SendRequest(
                    UTF16EncryptedString.GA, UTF16EncryptedString.EventName, UTF16EncryptedString.StartBestEvent,
                    UTF16EncryptedString.StateInGame, (Int64)(-Global.Consts.Battle.StartBonuses.Best.PriceDiamonds), UTF16EncryptedString.Diamonds);


                SharedState.BattleStartType = EBattleStartType.Best;
                UseDiamondsForStartBonus();
            }
        }

        /// <summary>
        /// Same flow as BtnBestStart_Click, using the Better price and start type. Neither method
        /// sets MultiplayerGameType, unlike the normal start.
        /// </summary>
        private void BtnBetterStart_Click(object sender, EventArgs e)
        {
            SharedState.UsePrivatePassword = false;

            if (SharedState.PlayerDiamonds.GetAmount() < Global.Consts.Battle.StartBonuses.Better.PriceDiamonds)
            {
                m_rGame.SoundPlayer.PlayOneShot(m_sndClick);
                ShopPanelOutOfDiamondsEvent(sender, e);
            }
            else
            {
                SharedState.PlayerDiamonds.Remove(Global.Consts.Battle.StartBonuses.Better.PriceDiamonds);

                SharedState.AddSpendingToQueue(Global.Consts.Battle.StartBonuses.Better.PriceDiamonds, false);

                m_rGame.MainServerCommunications.SendRequest(
                    UTF16EncryptedString.GA, UTF16EncryptedString.EventName, UTF16EncryptedString.StartBetterEvent,
                    UTF16EncryptedString.StateInGame, (Int64)(-Global.Consts.Battle.StartBonuses.Better.PriceDiamonds), UTF16EncryptedString.Diamonds);


                SharedState.BattleStartType = EBattleStartType.Better;

                UseDiamondsForStartBonus();
            }
        }

        /// <summary>
        /// Only opens the password dialog with its prompt text; the battle starts later, from
        /// BtnConfirmPassword_Click.
        /// </summary>
        private void BtnPrivateStart_Click(object sender, EventArgs e)
        {
            m_eCalledFromPanel = PasswordState.ForPrivateStart;
            PasswordDialog.Password = SharedState.Texts.GetTextByKey("edtPrivatePassword");
            m_rAppController.SetCurrentPanel(PasswordDialog);
        }

        /// <summary>
        /// Public, normal, casual start at no diamond cost. ShowTutorial and K use this same path.
        /// </summary>
        public void BtnStart_Click(object sender, EventArgs e)
        {
            SharedState.UsePrivatePassword = false;
            SharedState.BattleStartType = EBattleStartType.Normal;

            SharedState.MultiplayerGameType = EMultiplayerGameType.Casual;

            UseDiamondsForStartBonus();
        }

        private void BtnGlobalStart_Click(object sender, EventArgs e)
        {
            m_rAppController.SetCurrentPanel(GlobalGamePanel);
        }

        /// <summary>
        /// An invalid password leaves the dialog open and changes nothing. The two party paths
        /// close the dialog after acting on BattlePanel; the private-start path does not close it
        /// here.
        /// </summary>
        private void BtnConfirmPassword_Click(object sender, EventArgs e)
        {
            if (PasswordDialog.PasswordIsValid())
            {
                if ( m_eCalledFromPanel == PasswordState.ForPrivateStart )
                {
                    EnterOrLeaveBattle();
                }
                else if ( m_eCalledFromPanel == PasswordState.ForCreateParty )
                {
                    BattlePanel.CreatePartyWithPassword();

                    m_rAppController.CloseCurrentPanel();
                }
                else if ( m_eCalledFromPanel == PasswordState.ForJoinParty )
                {
                    BattlePanel.AcceptPasswordAndJoin();

                    m_rAppController.CloseCurrentPanel();
                }
            }
        }
        
        /// <summary>
        /// Marks the start as private, normal and casual. If the server already has a battle whose
        /// password differs from SharedState.PrivatePassword, that battle is quit on server and
        /// client first. The static string.Equals is ordinal and case-sensitive, and treats two
        /// nulls as equal, so a battle with the same password is kept.
        /// </summary>
        private void EnterOrLeaveBattle()
        {
            SharedState.UsePrivatePassword = true;
            SharedState.BattleStartType = EBattleStartType.Normal;
            SharedState.MultiplayerGameType = EMultiplayerGameType.Casual;

            ServerBattle battle = m_rGame.MainServerCommunications.GetCurrentBattle();
            
            if (battle != null && !string.Equals(battle.Password, SharedState.PrivatePassword))
            {
                m_rGame.MainServerCommunications.QuitBattleOnServerAndClient();
            }

            UseDiamondsForStartBonus();
        }

        /// <summary>
        /// The name is copied from TempPlayerName only when valid; the dialog closes either way, so
        /// an invalid edit is dropped.
        /// </summary>
        private void BtnConfirmPlayerName_Click(object sender, EventArgs e)
        {
            if (PlayerNameDialog.PlayerNameIsValid())
            {
                SharedState.PlayerName = SharedState.TempPlayerName;
            }

            m_rAppController.CloseCurrentPanel();
        }

        /// <summary>
        /// A global game costs exactly one diamond, removed here. With zero diamonds, the
        /// out-of-diamonds path runs instead.
        /// </summary>
        private void BtnGlobalGamePlay_Click(Object sender, EventArgs e)
        {
            if (SharedState.PlayerDiamonds.GetAmount() >= 1)
            {
                SharedState.UsePrivatePassword = false;

                SharedState.BattleStartType = EBattleStartType.Normal;

                SharedState.MultiplayerGameType = EMultiplayerGameType.Global;

                SharedState.PlayerDiamonds.Remove(1);

                UseDiamondsForStartBonus();
            }
            else
            {
                ShopPanelOutOfDiamondsEvent(sender, e);
            }
        }

        /// <summary>
        /// For each power-up in the active panel that is both Available and Sold, one server
        /// request reports its gold cost negated. StartBattleRequested is raised next, and only
        /// after that is the start bonus offer hidden.
        /// </summary>
        private void UseDiamondsForStartBonus()
        {
            PowerupsPanel pP = GetPowerupsPanel();
            
            for (Int32 i = 0; i < pP.Powerups.Count; i++)
            {
                Powerup p = pP.Powerups[i];

                if (p.Available && p.Sold)
                {
                    m_rGame.MainServerCommunications.SendRequest(UTF16EncryptedString.GA, UTF16EncryptedString.BattleStartBonus, UTF16EncryptedString.Sink, p.GetEventName(),
                        (Int64)(-p.CostGold), UTF16EncryptedString.Gold);
                }
            }
            
            OnStartBattleRequested();

            SharedState.SetStartBonusOfferVisible(false);
        }

        /// <summary>
        /// Out of gold leads to the trial quit dialog, whose confirm opens the gold purchase panel.
        /// </summary>
        private void ShopPanelOutOfGoldEvent(object sender, EventArgs e)
        {
            m_rAppController.SetCurrentPanel(m_rQuitTrialConfirmationDialog);
        }

        /// <summary>
        /// Out of diamonds leads to the quit dialog, whose confirm opens the diamond purchase
        /// panel.
        /// </summary>
        private void ShopPanelOutOfDiamondsEvent(object sender, EventArgs e)
        {
            m_rAppController.SetCurrentPanel(m_rQuitConfirmationDialog);
        }

        /// <summary>
        /// The clicked button's FloatValue holds the index into the active panel's Powerups list,
        /// truncated to int; for example, 2.0 selects entry 2. Power-ups with a nonzero
        /// StarsRequired go to the unlock dialog. The others toggle on and off, and the panel's
        /// buttons are refreshed afterwards.
        /// </summary>
        private void PowerupButtonsClick(object sender, EventArgs e)
        {
            var args = (BtnEventArgs) e;
            var clickedButton = (BtnTextureDynamicExtended) args.Button;

            PowerupsPanel pP = GetPowerupsPanel();
            
            Powerup p = pP.Powerups[(Int32)clickedButton.FloatValue];

            if (p.StarsRequired == 0)
            {
                // Deselecting refunds the gold cost, queues it as a reward, lowers
                // GoldSpentOnPowerups and removes the item from the selected spells.
                if (p.Available)
                {
                    p.Available = false;

                    if (p.CostGold > 0)
                    {
                        SharedState.PlayerGold.Add(p.CostGold);
                        SharedState.AddRewardToQueue(p.CostGold, false);
                        SharedState.GoldSpentOnPowerups -= p.CostGold;
                        p.Sold = false;
                    }

                    SharedState.SelectedSpellsWithCostsInGold.Remove(p.EMarketItem);
                }
                else
                {
                    // If gold is short, the out-of-gold path runs and nothing is selected; the
                    // buttons are still refreshed below.
                    if (SharedState.PlayerGold.GetAmount() < p.CostGold)
                        ShopPanelOutOfGoldEvent(sender, e);
                    else
                    {
                        p.Available = true;

                        if (p.CostGold > 0)
                        {
                            SharedState.PlayerGold.Remove(p.CostGold);
                            SharedState.AddSpendingToQueue(p.CostGold, false);
                            SharedState.GoldSpentOnPowerups += p.CostGold;
                            p.Sold = false;
                        }

                        // The stored price is 0 when the start bonus includes the item, and its
                        // gold cost otherwise.
                        Int32 iItemPrice = !pP.IsIncludedInStartBonus(p.EMarketItem) ? p.CostGold : 0;

                        SharedState.SelectedSpellsWithCostsInGold.Add(p.EMarketItem, iItemPrice);
                    }
                }

                pP.UpdateActiveButtons();
            }
            else
            {
                ShowUnlockPowerupDialog(p);
            }
        }

        /// <summary>
        /// The dialog gets the power-up before it is shown. Its confirm handler, however, finds the
        /// power-up again from the FloatValue index on the confirm button.
        /// </summary>
        private void ShowUnlockPowerupDialog(Powerup _powerup)
        {
            m_rUseDiamondsDialog.SetPowerup(_powerup);
            m_rAppController.SetCurrentPanel(m_rUseDiamondsDialog);
        }

        /// <summary>
        /// Sets the mode and prompt so the shared password dialog creates a party on confirm.
        /// </summary>
        private void BtnCreateParty_Click(Object _sneder, EventArgs _e)
        {
            m_eCalledFromPanel = PasswordState.ForCreateParty;
            PasswordDialog.Password = SharedState.Texts.GetTextByKey("create_party_password");
            m_rAppController.SetCurrentPanel(PasswordDialog);
        }

        /// <summary>
        /// Sets the mode and prompt so the shared password dialog joins a party on confirm.
        /// </summary>
        private void BtnJoinParty_Click(object _sneder, EventArgs _e)
        {
            m_eCalledFromPanel = PasswordState.ForJoinParty;
            PasswordDialog.Password = SharedState.Texts.GetTextByKey("enter_dice_password");
            m_rAppController.SetCurrentPanel(PasswordDialog);
        }

        /// <summary>
        /// Confirming this dialog opens the diamond purchase panel; it does not quit.
        /// </summary>
        private void BtnConfirmQuit_Click(Object sender, EventArgs e)
        {
            m_rAppController.SetCurrentPanel(m_rPurchasePanelDiamonds);
        }

        /// <summary>
        /// Confirming this dialog opens the gold purchase panel; it does not quit.
        /// </summary>
        private void BtnConfirmTrialQuit_Click(Object sender, EventArgs e)
        {
            m_rAppController.SetCurrentPanel(m_rPurchasePanelGold);
        }

        /// <summary>
        /// The index comes from the confirm button's FloatValue. If diamonds are sufficient, the
        /// cost is removed, queued as spending and reported; the power-up is sold for diamonds,
        /// made available and recorded using the same price rule as PowerupButtonsClick, and the
        /// dialog closes. Otherwise the out-of-diamonds path runs with null event args.
        /// </summary>
        private void BtnConfirmBuyPowerupForDiamonds_Click(object sender, EventArgs e)
        {
            var args = (BtnEventArgs) e;
            var clickedButton = (BtnTextureDynamicExtended) args.Button;

            var idx = (int) clickedButton.FloatValue;

            PowerupsPanel pP = GetPowerupsPanel();
            Powerup p = pP.Powerups[idx];

            if (SharedState.PlayerDiamonds.GetAmount() >= p.CostDiamonds)
            {
                SharedState.PlayerDiamonds.Remove(p.CostDiamonds);
                SharedState.AddSpendingToQueue(p.CostDiamonds, false);

                m_rGame.MainServerCommunications.SendRequest(
                    UTF16EncryptedString.GA, UTF16EncryptedString.UnlockSkill, UTF16EncryptedString.Sink,
                    p.GetEventName(), -p.CostDiamonds, UTF16EncryptedString.Diamonds);

                p.SellForDiamonds();
                p.Available = true;

                Int32 iItemPrice = !pP.IsIncludedInStartBonus(p.EMarketItem) ? p.CostGold : 0;

                SharedState.SelectedSpellsWithCostsInGold.Add(p.EMarketItem, iItemPrice);

                // The ItemManager entry for the same market item is cast to PowerupState; the cast
                // throws InvalidCastException if the stored item is of another type.
                PowerupState ps = (PowerupState)SharedState.ItemManager.RetrieveItem(pP.Powerups[idx].EMarketItem);

                ps.Available = true;
                ps.UnlockedAt = DateTime.Now - TimeSpan.FromDays(-10);

                m_rAppController.CloseCurrentPanel();
            }
            else
            {
                ShopPanelOutOfDiamondsEvent(this, null);
            }
        }

        /// <summary>
        /// Shared close handler for almost every panel. With no current panel, close becomes a quit
        /// request.
        /// </summary>
        public void BtnClose_Click(Object sender, EventArgs e)
        {
            if (QuittingGame)
                return;

            if (m_rAppController.CurrentPanel == null)
                OnQuitGame();
            else
            {
                // Closing the shop re-enables the upgrades button that ShopBtnClick disabled, and
                // sends the pause-coin-packages request.
                if (m_rAppController.CurrentPanel == ShopPanelCenter)
                {
                    CurrencyBoxes.BtnUpgradesEnabled = true;

                    m_rGame.MainServerCommunications.SendPauseCoinsPackages();
                }

                PowerupsPanel pP = GetPowerupsPanel();

                // The backup must come before the reset, so the current selection is saved before
                // it is cleared.
                if (m_rAppController.CurrentPanel == pP)
                {
                    pP.BackupActivePowerups();
                    pP.ResetActivePowerups();
                }

                m_rAppController.CloseCurrentPanel();
            }
        }

        /// <summary>
        /// This class sets m_dtTrippleOfferValidUntil only in CreateGUIAndMenu, so once that time
        /// has passed, the offer refresh runs every frame except while either purchase panel is
        /// current. After it, every panel's Update is called in a fixed order, whether or not that
        /// panel is shown.
        /// </summary>
        public void Update(FixedPoint _xp)
        {
            if ( m_dtTrippleOfferValidUntil < DateTime.Now && m_rAppController.CurrentPanel != m_rPurchasePanelDiamonds && m_rAppController.CurrentPanel != m_rPurchasePanelGold)
            {
                m_rPurchasePanelGold.UpdateOMLPanel();
                m_rPurchasePanelDiamonds.UpdateOMLPanel();

                CurrencyBoxes.UpdateCurrencyBoxes();
            }

           PowerupsPanelForCampaign.Update(_xp);
           PowerupsPanelForMultiplayer.Update(_xp);
            BattlePanel.Update(_xp);
            PasswordDialog.Update(_xp);
            PlayerNameDialog.Update(_xp);
            GlobalGamePanel.Update(_xp);

            m_rPurchasePanelGold.Update(_xp);
            m_rPurchasePanelDiamonds.Update(_xp);
            m_rFirstBuyDialog.Update(_xp);
            ShopPanelCenter.Update(_xp);
            ShopPanelLeft.Update(_xp);
            ShopPanelRight.Update(_xp);

            CurrencyBoxes.Update(_xp);

            m_rQuitConfirmationDialog.Update(_xp);
            m_rQuitTrialConfirmationDialog.Update(_xp);
            m_rUseDiamondsDialog.Update(_xp);
            MessageReward.Update(_xp);
        }

        /// <summary>
        /// Both dialogs are null-checked, so this can be called before CreateGUIAndMenu has created
        /// them.
        /// </summary>
        public void ClearPassword()
        {
            if (PasswordDialog != null)
                PasswordDialog.ClearPassword();

            if (PlayerNameDialog != null)
                PlayerNameDialog.ClearPassword();
        }
        
        
        /// <summary>
        /// The dialog edits a temporary copy of the name; BtnConfirmPlayerName_Click copies it back
        /// only if it is valid.
        /// </summary>
        public void DemandPlayerName()
        {
            SharedState.TempPlayerName = SharedState.PlayerName;
            m_rAppController.SetCurrentPanel(PlayerNameDialog);
        }

        /// <summary>
        /// Returns the multiplayer panel when GameType is Multiplayer, and the campaign panel for
        /// any other game type.
        /// </summary>
        private PowerupsPanel GetPowerupsPanel()
        {
            return (SharedState.GameType == EGameType.Multiplayer ? (PowerupsPanel)PowerupsPanelForMultiplayer : PowerupsPanelForCampaign);
        }

        #region EndGame's names

        /// <summary>
        /// The GUI pass (EndGame.OnGUI); CampaignMap calls it I.
        /// </summary>
        public void OnGUI()
        {
            I();
        }

        /// <summary>
        /// Same as CreateGUIAndMenu; each call builds a fresh set of panels and handlers.
        /// </summary>
        public void Initialize(CommonElements _commonElements, MissionsPanelElements _missionsPanelElements)
        {
            CreateGUIAndMenu(_commonElements, _missionsPanelElements);
        }

        /// <summary>
        /// The end screen's play button goes the way of StartBattleRequested.
        /// </summary>
        public event EventHandler ButtonClickedOrAnimationEnded
        {
            // Handlers added here join StartBattleRequested's own list, so remove_E can also
            // remove them.
            add { StartBattleRequested += value; }
            remove { StartBattleRequested -= value; }
        }

        /// <summary>
        /// Where CampaignMap calls K (the normal start without the power-ups panel).
        /// </summary>
        public void ShowTutorial(object sender, EventArgs e)
        {
            // Runs the normal public start through BtnStart_Click, the same as K.
            BtnStart_Click(sender, e);
        }

        public void BackPressed(object sender, EventArgs e)
        {
            // Same as close, including the quit request when no panel is current.
            BtnClose_Click(sender, e);
        }

        #endregion

        /// <summary>
        /// A stored shop offer for the player's side takes priority, and its market item is mapped
        /// to an index. Without one, the Order side uses OrderUpgradesItemIndex and any other side
        /// uses ChaosUpgradesItemIndex.
        /// </summary>
        private Int32 GetShopStartItem()
        {
            ShopOffer offer = SharedState.ShopOffers.Retrieve(SharedState.Side);
            return offer != null ? ShopPanelCenter.ShopInput.RetrieveIndexOfMarketItem(offer.MarketplaceItem) :
                (SharedState.Side == ESide.Order ? SharedState.OrderUpgradesItemIndex : SharedState.ChaosUpgradesItemIndex);
        }

        /// <summary>
        /// Updates the trippele offer valid until.
        /// </summary>
        private void UpdateTrippleOfferValidUntil()
        {
            // Zero means no stored expiry and leaves the construction-time value in place. Any
            // other value is decoded as DateTime's binary form with FromBinary.
            if (SharedState.TrippleOfferValidUntil != 0L)
            {
                m_dtTrippleOfferValidUntil = DateTime.FromBinary(SharedState.TrippleOfferValidUntil);
            }
        }

        // --- The campaign map's names ---
        // The events in declaration order: C = DefaultDOFTargetRequested (the map hides its
        // buttons), D = QuitGame (the map asks to confirm), E = StartBattleRequested.

        [System.Runtime.CompilerServices.SpecialName]
        public void add_C(EventHandler value) { DefaultDOFTargetRequested += value; }

        /// <summary>
        /// Only E has a remove counterpart here; handlers added through add_C or add_D cannot be
        /// removed through this block.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void add_D(EventHandler value) { QuitGame += value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void add_E(EventHandler value) { StartBattleRequested += value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void remove_E(EventHandler value) { StartBattleRequested -= value; }

        /// <summary>
        /// The three C overloads differ only by parameters: this one builds the menu, the
        /// FixedPoint one runs Update, and the parameterless one raises DefaultDOFTargetRequested.
        /// </summary>
        public void C(CommonElements _commonElements, MissionsPanelElements _missionsPanelElements)
        {
            CreateGUIAndMenu(_commonElements, _missionsPanelElements);
        }

        public void C(FixedPoint _xp) { Update(_xp); }

        /// <summary>
        /// After the map shows a panel of its own (the one-time offer): the map hides its buttons.
        /// </summary>
        public void C() { SetDefaultDOFTarget(); }

        /// <summary>
        /// After the options panel closed (CampaignMap's Options_Closed).
        /// </summary>
        public void J() { ClearPassword(); }

        /// <summary>
        /// The GUI pass (CampaignMap.OnGUI): the text fields of the name and password dialogs
        /// are drawn while those dialogs are shown.
        /// </summary>
        public void I()
        {
            // Null checks let this run in a GUI pass before CreateGUIAndMenu; H is called only on
            // a dialog whose Visible is true.
            if (PlayerNameDialog != null && PlayerNameDialog.Visible)
                PlayerNameDialog.H();

            if (PasswordDialog != null && PasswordDialog.Visible)
                PasswordDialog.H();
        }

        /// <summary>
        /// K starts a normal battle and Z closes the current panel, through the same handlers the
        /// buttons use.
        /// </summary>
        public void K(object sender, EventArgs e) { BtnStart_Click(sender, e); }

        public void Z(object sender, EventArgs e) { BtnClose_Click(sender, e); }
    }

}
