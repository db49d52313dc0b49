/*
 * Runs the campaign map stage. Init loads the side's UI element bundles, builds the panels and
 * dialogs, wires their buttons to the handlers here, refunds an unused battle start bonus and
 * starts the entry transition. Update ticks each panel every frame. It also polls for server time,
 * daily rewards, the version prompt and the one-time offer, drives the hints and long-press
 * tooltips, and brings the map buttons back once no panel is open. Starting play takes two steps:
 * a click handler stores the target in _nextStage and calls Play, and ToStage, which is subscribed
 * to the transition, later leaves for that target.
 */
using System;
using UnityEngine;

using A;
using static Global;

public partial class CampaignMap : Stage
{
   #region Public fields

   public enum FP
   {
      C,
      D,
      E,
      F,
      G,
      H,
      I,
      J,
      K,
      L,
      M,
      N,
      O,
      P,
      Q,
      R,
      S,
      T,
      U,
      V,
      W,
      Z,
      AB,
      BB,
      CB,
      DB,
      EB,
      FB,
      GB,
      HB,
      IB,
      JB,
      KB,
      LB,
      MB,
      NB,
      OB,
      PB,
      QB,
      RB,
      SB
   }

   #endregion

   #region Protected fields

   #region Main Fields

   /// <summary>
   /// Pending stage target, written by the play handlers and read by ToStage. C is the campaign, D
   /// is survival with map 51, E is the draft reached from the master lobby, and F switches to the
   /// other side.
   /// </summary>
   protected enum GP
   {
      C,
      D,
      E,
      F,
      G
   }

   /// <summary>
   /// Result of GetRewardInfo. C means reward tracking has only just started, D means a due reward
   /// was shown, and E covers everything else, including the first reward being shown.
   /// ShowUpdatesAndRewards keeps checking only after C.
   /// </summary>
   private enum IP
   {
      C,
      D,
      E
   }

   /// <summary>
   /// Until a play handler sets it, this field holds its default value GP.C, the campaign.
   /// </summary>
   protected GP _nextStage;
   protected UD _battleMap;
   /// <summary>
   /// Stays null unless Init finds the Order side with ShowSelectDifficulty set and fewer than two
   /// won Order maps, which is why Update null-checks it.
   /// </summary>
   protected CH _hintOrderDifficulty;
   protected CH _hintShop;
   /// <summary>
   /// The four chaos hints are created together, and only for the Chaos side, so Update null-checks
   /// only the first before it uses the other three.
   /// </summary>
   protected CH _hintChaosCompleted1;
   protected CH _hintChaosCompleted2;
   protected CH _hintChaosCompleted3;
   protected CH _hintChaosCompleted4;
   /// <summary>
   /// The single panel holder, also passed to IG and FF. Panels open through its C method, and
   /// Update reads its CurrentPanel to decide whether the map buttons may return.
   /// </summary>
   private readonly CG _panels;

   #endregion

   #region Textures
   public FastTexture m_texPureWhite;
   public FastTexture m_texBtnChangeSide;
   public FastTexture m_texBattleMap;

   public FastTexture m_texLoadingOrder;
   public FastTexture m_texLoadingChaos;

   public FastTexture m_texBattleTowersLogo;

   public FastTexture m_texBtnOptions;
   public FastTexture m_texBtnAchievements;

   public FastTexture m_texOptionsPic;
   public FastTexture m_texOptionsCheckbox;
   public FastTexture m_texOptionsCheck;

   public FastTexture m_texMentorPic;
   public FastTexture m_texBtnMentor;

   public FastTexture m_texBtnMultiplayer;

   /// <summary>
   /// Init reads index 0 always, index 1 for the Order difficulty hint and indices 2 to 5 for the
   /// chaos hints, so the Chaos side needs at least six entries. The whole array also goes to the
   /// battle map.
   /// </summary>
   public FastTexture[] m_texBattleMarkerPics;
   #endregion

   #region Sounds
   // Sounds
   public AudioClip m_sndMenuClick;
   public AudioClip m_sndPlayGame;
   public AudioClip m_musicPause;
   public AudioClip m_musicCampaign;

   public AudioClip m_sndContextHelpPopup;
   #endregion

   /// <summary>
   /// Null until Play creates it. After that, Update sets its value from the transition every
   /// frame.
   /// </summary>
   public TB m_spriteBattleTowersLogo;

   #region Fonts
   // Fonts
   public Font m_fontSystemText;
   public Font m_fontSystemTitle;
   #endregion

   #region Panels
   // Panels
   protected FF _mentor;
   protected EE _campaignButtons;
   protected SI _transition;
   /// <summary>
   /// Null until Play creates it. Update then keeps it in step with the transition, like the logo.
   /// </summary>
   protected WB _loadingText;
   protected OF _mapStartPanel;
   protected NI _dailyRewardPanel;
   protected DailyRewardPanelElements _dailyRewardElements;
   protected AchievementsElements _achievementsElements;
   protected YF _mentorPanel;
   protected ZF _optionsPanel;
   protected Q _helper;

   /// <summary>
   /// Press position and accumulated hold time for the long-press tooltips. A hold time of zero
   /// means no press is being timed; HintStatsClicked depends on this.
   /// </summary>
   protected ZP _stylusDownPos;
   protected XP _stylusHoldTime;

   protected MissionsPanelElements _missionsElements;
   protected CommonElements _commonElements;
   protected CommonElements _otherSideCommonElements;

   protected LoginPanelElements _loginElements;

   protected IG _sharedPanels;

   protected AchievementsPanel _achievementsPanel;
   protected AchievementsPanel _achievementsPanelLeft;
   protected AchievementsPanel _achievementsPanelRight;

   protected YE _goToBattleDialog;
   protected YE _newVersionDialog;

   private LF _aboutPanel;

   protected JG _privacyPolicyPanel;
   protected JG _termsOfServicePanel;

   protected FE _sideDifficultyPanel;
   #endregion

   protected XP _zoom;

   /// <summary>
   /// HideCampaignButtons clears it, and only ShowCampaignButtons sets it again.
   /// </summary>
   protected bool _zoomEnabled;

   // state
   protected int _mapNumber;
   /// <summary>
   /// Once Button_MasterLobby_Click clears it, ShowCampaignButtons does nothing for the rest of
   /// this stage.
   /// </summary>
   protected bool _campaignButtonsEnabled;
   #endregion

   #region Private fields

   /// <summary>
   /// Set by BtnGreat_Click; it makes WantToStartOneTimeOffer return true.
   /// </summary>
   private bool _dailyRewardCollected;
   /// <summary>
   /// Makes CheckSpecialOffer decide once. It is cleared after the first check made while
   /// _transition.C() is true.
   /// </summary>
   private bool _checkSpecialOffer;
   /// <summary>
   /// The server is polled on this timer only until _serverTimeKnown turns true; after that the
   /// polling stops.
   /// </summary>
   private readonly OM _serverTimeCheckTimer;
   private bool _serverTimeKnown;
   #endregion

   #region Contructors

   /// <summary>
   /// Sets starting values only. Every panel is built in Init, so the panel fields stay null until
   /// Init runs.
   /// </summary>
   public CampaignMap()
   {
      _panels = new CG();
      _stylusDownPos = ZP.D(Vector2.zero);
      _stylusHoldTime = XP.D(0f);
      _zoom = XP.D(1f);
      _zoomEnabled = true;
      _mapNumber = 0;
      _campaignButtonsEnabled = true;
      _checkSpecialOffer = true;
      _serverTimeCheckTimer = new OM();
   }

   #endregion

   #region Public properties

   public Q Helper
   {
      get
      {
         return _helper;
      }
   }

   public CommonElements CommonElements
   {
      get
      {
         return _commonElements;
      }
   }

   public IG SharedPanels
   {
      get
      {
         return _sharedPanels;
      }
   }

   public XP Zoom
   {
      get
      {
         return _zoom;
      }
      set
      {
         _zoom = value;
      }
   }

   public bool ZoomEnabled
   {
      get
      {
         return _zoomEnabled;
      }
      set
      {
         _zoomEnabled = value;
      }
   }
   #endregion

   #region Private methods
   private void PayForBattleStart()
   {
      // Refunds an unused start bonus on return to the map: the shared panels charged its
      // diamonds (and the powerups' gold) when the battle was requested; EndGame clears
      // BattleStartType and GoldSpentOnPowerups after a battle that ended, so only a battle left
      // without the results gets them back. BattleStartType is reset to None at the end, so a
      // later entry does not refund again.
      if (G.BattleStartType != EBattleStartType.None)
      {
         // A start type without a case refunds no diamonds but still reaches the gold refund and
         // the reset below.
         switch (G.BattleStartType)
         {
            case EBattleStartType.Better:
               G.PlayerDiamonds.E(Global.Consts.Battle.StartBonuses.Better.PriceDiamonds);
               G.OB(Global.Consts.Battle.StartBonuses.Better.PriceDiamonds, false);
               Game.MainServerCommunications.C("Coins", "Diamonds", "Start Better", "Stats", Global.Consts.Battle.StartBonuses.Better.PriceDiamonds, "g");
               break;
            case EBattleStartType.Best:
               G.PlayerDiamonds.E(Global.Consts.Battle.StartBonuses.Best.PriceDiamonds);
               G.OB(Global.Consts.Battle.StartBonuses.Best.PriceDiamonds, false);
               Game.MainServerCommunications.C("Coins", "Diamonds", "Start Best", "Stats", Global.Consts.Battle.StartBonuses.Best.PriceDiamonds, "d");
               break;
         }
         // Gold for powerups is only refunded inside the start-type branch, so with start type
         // None any stored gold spend stays spent.
         if (G.GoldSpentOnPowerups > 0)
         {
            // G returns this.Game.SharedState, so this is the same GoldSpentOnPowerups that is
            // zeroed below. The zeroing stops a second pass from crediting it again.
            G.PlayerGold.E(this.Game.SharedState.GoldSpentOnPowerups);
            G.OB(this.Game.SharedState.GoldSpentOnPowerups, false);
            Game.MainServerCommunications.C("Coins", "Diamonds", "Powerups", "Stats", G.GoldSpentOnPowerups, "g");
            G.GoldSpentOnPowerups = 0;
         }
         G.BattleStartType = EBattleStartType.None;
      }
   }
   /// <summary>
   /// Passes each texture its resource path. It must run before the panels are built, because Init
   /// hands these textures to their constructors. The multiplayer texture may be unassigned, so it
   /// is skipped when null.
   /// </summary>
   public void H()
   {
      FastTexture.C(m_texBattleMarkerPics, "BattleMarker_");
      m_texBtnChangeSide.C("Graphics/UI/Campaign/MapChange");
      m_texBtnOptions.C("Graphics/UI/WelcomeBack/WelcomeBackOptions");
      m_texBtnAchievements.C("Graphics/UI/Campaign/PrimeTrophies");
      m_texLoadingChaos.C("Graphics/UI/common/Loader_Fiery");
      m_texLoadingOrder.C("Graphics/UI/common/Loader_Sixty");
      m_texOptionsCheck.C("Graphics/UI/WelcomeBack/WelcomeBackOptionsCheckBox_Segue_clear");
      m_texOptionsCheckbox.C("Graphics/UI/WelcomeBack/WelcomeBackOptionsCheckBox_blank");
      m_texMentorPic.C("Graphics/UI/WelcomeBack/NewsPic");

      m_texBtnMentor.C("Graphics/UI/WelcomeBack/NewsButton");

      if (m_texBtnMultiplayer != null)
      {
         m_texBtnMultiplayer.C("Graphics/UI/Campaign/MapBattleMapButtonMultiplayer");
      }

      m_texOptionsPic.C("Graphics/UI/ShopOptions/ShopOptionsMentorPic");

      m_texPureWhite.C("Graphics/UI/common/PureWhite");

      m_texBattleMap.C("Graphics/UI/Campaign/MapBattleMapBk");

      m_texBattleTowersLogo.C("Graphics/UI/Common/BattleTowersLogo");
   }
   #endregion

   #region Public methods

   /// <summary>
   /// Build order matters here. The element bundles come first because every panel takes them.
   /// _sharedPanels comes before any panel whose close button is wired to _sharedPanels.Z.
   /// _battleMap and _mentor come after the objects whose buttons or transition they receive.
   /// BtnDifficulty_Click runs only once _mapStartPanel exists, since it calls into that panel.
   /// </summary>
   public override void Init(DC dc)
   {
      base.Init(dc);

      this.H();
      // On screens at least 4096 wide, the title font replaces the system text font.
      if (ScreenWidth >= 4096)
      {
         m_fontSystemText = m_fontSystemTitle;
      }
      // Called before any panel exists; it uses only shared state and the server calls.
      this.PayForBattleStart();

      FJ.PredictionSide = this.Game.SharedState.Side;

      // The clip is left alone when it is already the campaign music, so returning to the map does
      // not restart it.
      if (this.Game.MusicPlayer.clip != m_musicCampaign)
      {
         // Play the campaign music.
         this.Game.MusicPlayer.clip = m_musicCampaign;
         this.Game.MusicPlayer.Play();
      }

      // Each element bundle is loaded for the current side. Only _otherSideCommonElements uses the
      // opposite side, so that Play can draw the loading text in that side's font.
      _missionsElements = MD.C<MissionsPanelElements>("AssetBundles/MissionsPanelElements", G.Side);
      MD.C(_missionsElements);

      _commonElements = MD.C<CommonElements>("AssetBundles/CommonElements", G.Side);
      MD.C(_commonElements);

      _otherSideCommonElements = MD.C<CommonElements>("AssetBundles/CommonElements", FJ.GetExclusiveSide(G.Side));
      MD.C(_otherSideCommonElements);

      _dailyRewardElements = MD.C<DailyRewardPanelElements>("AssetBundles/DailyRewardPanelElements", G.Side);
      MD.C(_dailyRewardElements);

      _achievementsElements = MD.C<AchievementsElements>("AssetBundles/AchievementsPanelElements", G.Side);
      MD.C(_achievementsElements);

      _loginElements = MD.C<LoginPanelElements>("AssetBundles/LoginPanelElements", G.Side);
      MD.C(_loginElements);

      // _sharedPanels receives this map's hide, survival and play handlers. BtnPlay_Click starts
      // out as the play handler, and Button_Multiplayer_Click and MultPowerups_Click swap it with
      // Button_MasterLobby_Click as GameType changes.
      _sharedPanels = new IG(this, _panels, m_sndMenuClick, 480);

      _sharedPanels.add_C(HideCampaignButtons);
      _sharedPanels.add_D(Survival_SetActive);
      _sharedPanels.add_E(BtnPlay_Click);

      _sharedPanels.C(
         _commonElements,
         _missionsElements
         );

      // Practice in the battle panel is the survival game (GP.D, map 51).
      _sharedPanels.BattlePanel.BtnPractice.add_C(BtnPractice_Click);
      _sharedPanels.BattlePanel.BtnPractice.ClickSound = m_sndMenuClick;

      // Defense matches BtnPlay_Click being the subscribed play handler. The two click handlers
      // that change GameType swap the handler at the same moment, so the two stay in step.
      this.Game.SharedState.GameType = EGameType.Defense;

      _campaignButtons = new EE(this, _commonElements, m_texBtnChangeSide, m_texBtnMultiplayer, m_texBtnOptions, m_texBtnAchievements, 400);
      _campaignButtons.BtnChangeSide.add_C(Button_ChangeSide_Click);
      _campaignButtons.BtnChangeSide.ClickSound = m_sndMenuClick;

      // The multiplayer and achievements buttons get handlers only outside Metro, WP8 and the web
      // player. The multiplayer button can also be null, for example when its texture was
      // unassigned.
      if (!Platform.IsUnityMetro && !Platform.IsUnityWP8 && !Platform.IsUnityWebPlayer)
      {
         if (_campaignButtons.BtnMultiplayer != null)
         {
            _campaignButtons.BtnMultiplayer.add_C(Button_Multiplayer_Click);
            _campaignButtons.BtnMultiplayer.ClickSound = m_sndMenuClick;
         }

         _campaignButtons.BtnAchievements.add_C(Button_Achievements_Click);
         _campaignButtons.BtnAchievements.ClickSound = m_sndMenuClick;
      }

      _campaignButtons.BtnOptions.add_C(Button_Options_Click);
      _campaignButtons.BtnOptions.ClickSound = m_sndMenuClick;

      _achievementsPanel = new AchievementsPanel(
         this,
         _commonElements,
         _achievementsElements,
         530
         );

      _achievementsPanel.BtnClose.add_C(_sharedPanels.Z);
      _achievementsPanel.BtnClose.ClickSound = m_sndMenuClick;

      ShopElements shopElements = MD.C<ShopElements>("AssetBundles/ShopElements", this.Game.SharedState.Side);

      // Two extra achievements panels are positioned from the main panel's background sprite
      // width. The main panel is then given both of them along with the shop textures.
      _achievementsPanelLeft = new AchievementsPanel(
         this,
         _commonElements,
         _achievementsElements,
         534
         );

      _achievementsPanelLeft.F(_achievementsPanel,
           new ZP(XP.F(XP.D(_achievementsPanel.SpritePanelBackground.get_H()), XP.C(XP.D(30), Stage.FixX)), XP.D(50))
           );

      _achievementsPanelRight = new AchievementsPanel(
         this,
         _commonElements,
         _achievementsElements,
         532
         );

      _achievementsPanelRight.F(_achievementsPanel,
           new ZP(XP.E(_achievementsPanel.SpritePanelBackground.get_H(), XP.C(XP.D(15), Stage.FixX)), XP.D(50))
           );

      _achievementsPanel.F(this, _achievementsPanelLeft, _achievementsPanelRight, shopElements.m_texShopTextures);

      // The achievements group depends on the side. The two side panels get groups computed from
      // it by Achievement.D and Achievement.cvq.
      EAchievmentGroup achievmentGroup =
         this.Game.SharedState.Side == ESide.Order ? this.Game.SharedState.CurrentOrderAchievementsGroup : this.Game.SharedState.CurrentChaosAchievementsGroup;

      _achievementsPanel.G(achievmentGroup);

      _achievementsPanelLeft.G(Achievement.D(achievmentGroup));
      _achievementsPanelRight.G(Achievement.cvq(achievmentGroup));

      // MultPowerups_Click opens this dialog for the Order marker with value 0, and confirming
      // goes through BtnWarning_GoToBattle_Click.
      _goToBattleDialog = new YE(
         this,
         _commonElements,
         XP.C(XP.D(750), Stage.FixNoStretch),
         XP.C(XP.D(560), Stage.FixNoStretch),
         _commonElements.m_texBtnEmpty[0],
         _commonElements.m_texBtnX,
         420,
         this.Game.SharedState.Texts.C("PickStage"),
         this.Game.SharedState.Texts.C("NB"),
         this.Game.SharedState.Texts.C("Y"));
      _goToBattleDialog.BtnClose.add_C(_sharedPanels.Z);
      _goToBattleDialog.BtnClose.ClickSound = m_sndMenuClick;
      _goToBattleDialog.BtnConfirm.add_C(BtnWarning_GoToBattle_Click);
      _goToBattleDialog.BtnConfirm.ClickSound = m_sndMenuClick;
      // The hidden position lies half a screen width to the left.
      _goToBattleDialog.HiddenPanelPos = new ZP(XP.D(-ScreenWidth / 2), XP.C(XP.D(240), Stage.FixY));

      _aboutPanel = new LF(
         this,
         _commonElements,
         _commonElements.m_texBtnX,
         _sharedPanels.SharedPanelsElements.m_texSpecialOfferTimerBox,
         431
         );

      _aboutPanel.BtnClose.add_C(_sharedPanels.Z);
      _aboutPanel.BtnClose.ClickSound = m_sndMenuClick;
      _aboutPanel.BtnWebsite.add_C(CampaignMap_BtnWebsite_Click);
      _aboutPanel.BtnSupport.add_C(CampaignMap_BtnSupport_Click);
      _aboutPanel.BtnPrivacyPolicy.add_C(BtnPrivacyPolicy_Click);
      _aboutPanel.RelatedButtons.set_C(m_sndMenuClick);

      _privacyPolicyPanel = new JG(
         this,
         _commonElements,
         G.Texts.D("Txt_Welcome"),
         G.Texts.D("Txt_Privacy1"),
         432
         );
      _privacyPolicyPanel.BtnClose.add_C(_sharedPanels.Z);
      _privacyPolicyPanel.BtnClose.ClickSound = m_sndMenuClick;

      _termsOfServicePanel = new JG(
         this,
         _commonElements,
         G.Texts.D("Txt_Welcome2"),
         G.Texts.D("Txt_Facebook2"),
         433
         );
      _termsOfServicePanel.BtnClose.add_C(_sharedPanels.Z);
      _termsOfServicePanel.BtnClose.ClickSound = m_sndMenuClick;

      _mapStartPanel = new OF(
         this,
         _missionsElements,
         _commonElements,
         _commonElements.m_texBtnX,
         433
         );

      // The left button cycles the difficulty. The right button opens the campaign powerups panel,
      // or on Order map 0 calls the shared panels' K instead.
      _mapStartPanel.BtnLeft.add_C(Choice2_SideDifficulty_Click);
      _mapStartPanel.BtnRight.add_C(BtnRight_MultPowerups_Click);
      _mapStartPanel.BtnClose.add_C(_sharedPanels.Z);
      _mapStartPanel.RelatedButtons.set_C(m_sndMenuClick);

      _hintShop = SE.C(
         this,
         Game.SharedState,
         m_texBattleMarkerPics[0],
         _commonElements.FontSmall,
         13029);

      // The difficulty hint is created only while a new Order player still has the difficulty
      // choice showing.
      if (Game.SharedState.Side == ESide.Order && Game.SharedState.ShowSelectDifficulty && Game.SharedState.WonOrderMaps < 2)
      {
         _hintOrderDifficulty = new CH(
             this,
             m_texBattleMarkerPics[1],
             _commonElements.FontSmall,
             Game.SharedState.Texts.C("Jb"),
             4054);
         _hintOrderDifficulty.D();
      }

      // Each chaos hint uses its own marker texture, indices 2 to 5.
      if (Game.SharedState.Side == ESide.Chaos)
      {
         _hintChaosCompleted1 = new CH(
            this,
            m_texBattleMarkerPics[2],
            _commonElements.FontSmall,
            Game.SharedState.Texts.C("Ub"),
            451);
         _hintChaosCompleted1.D();

         _hintChaosCompleted2 = new CH(
            this,
            m_texBattleMarkerPics[3],
            _commonElements.FontSmall,
            Game.SharedState.Texts.C("Vb"),
            449);
         _hintChaosCompleted2.D();

         _hintChaosCompleted3 = new CH(
            this,
            m_texBattleMarkerPics[4],
            _commonElements.FontSmall,
            Game.SharedState.Texts.C("Wb"),
            4050);
         _hintChaosCompleted3.D();

         _hintChaosCompleted4 = new CH(
            this,
            m_texBattleMarkerPics[5],
            _commonElements.FontSmall,
            Game.SharedState.Texts.C("Dc"),
            4052);
         _hintChaosCompleted4.D();
      }

      _sideDifficultyPanel = new FE(
         this,
         _commonElements,
         XP.C(XP.D(750), Stage.FixNoStretch),
         XP.C(XP.D(480), Stage.FixNoStretch),
         _commonElements.m_texBtnEmpty[0],
         _commonElements.m_texBtnX,
         420,
         Game.SharedState.Texts.C("Qc"),
         Game.SharedState.Texts.C("Rc"),
         Game.SharedState.Texts.C("Sc"),
         Game.SharedState.Texts.C("Tc")
         );
      // Survival_SetActive opens this panel. Choice1 starts play through
      // PlayStart_SideDifficulty_Click, and Choice2 closes the panel like the other close buttons
      // do. Fragile is set on this panel only.
      _sideDifficultyPanel.BtnClose.E(XP.D(250));
      _sideDifficultyPanel.BtnChoice1.add_C(PlayStart_SideDifficulty_Click);
      _sideDifficultyPanel.BtnChoice2.add_C(_sharedPanels.Z);
      _sideDifficultyPanel.RelatedButtons.set_C(m_sndMenuClick);
      _sideDifficultyPanel.Fragile = true;

      _mentorPanel = new YF(
         this,
         _commonElements,
         _sharedPanels.SharedPanelsElements,
         m_texMentorPic,
         125
         );

      _mentorPanel.BtnClose.add_C(_sharedPanels.Z);
      _mentorPanel.BtnClose.ClickSound = m_sndMenuClick;
      _mentorPanel.get_F().ClickSound = m_sndMenuClick;
      _mentorPanel.add_F(_sharedPanels.Z);

      _optionsPanel = new ZF(
         this,
         _commonElements,
         _loginElements,
         480
         );
      _optionsPanel.BtnClose.add_C(_sharedPanels.Z);
      _optionsPanel.BtnClose.ClickSound = m_sndMenuClick;
      _optionsPanel.BtnPrivacyPolicy.add_C(BtnPrivacyPolicy_Click);
      _optionsPanel.BtnTermsOfService.add_C(BtnTermsOfService_Click);
      _optionsPanel.BtnConnectFacebook.add_C(Connect_Facebook_Click);
      _optionsPanel.BtnConnectTwitter.add_C(BtnTwitter_Click);
      _optionsPanel.BtnAbout.add_C(BtnAbout_Click);
      _optionsPanel.RelatedButtons.set_C(m_sndMenuClick);

      // Closing the options panel calls Options_Closed, which hands control back to the shared
      // panels.
      _optionsPanel.add_F(Options_Closed);

      // These TwitterManager events are static. Clear therefore removes both handlers; otherwise
      // they would keep calling into this map after it is cleared.
      TwitterManager.loginSucceededEvent += twitterLoginSucceeded;
      TwitterManager.loginFailedEvent += twitterLoginFailed;

      // The battle map takes the currency boxes' and campaign buttons' RelatedButtons, so both of
      // those must already exist.
      _battleMap = new UD(
         this,
         _sharedPanels.CurrencyBoxes.RelatedButtons,
         _campaignButtons.RelatedButtons,
         _commonElements.FontSmall,
         m_sndMenuClick,
         m_texBattleMap,
         m_texBattleMarkerPics,
         300
         );
      // Marker clicks arrive at MultPowerups_Click with the marker's value in the event arguments.
      _battleMap.get_C().add_C(MultPowerups_Click);

      _helper = new Q(
         dc,
         this,
         _commonElements.m_texContextHelp,
         m_sndContextHelpPopup,
         _commonElements.FontSmall,
         720);

      // A marker from the pool is configured and then owned by the transition.
      MB transitionParams = dc.MarkerPool.C();
      transitionParams.R();
      transitionParams.set_C(XP.D(0.003f));
      transitionParams.set_E(820);

      _transition = new SI(
         transitionParams
         );

      // Because ToStage is subscribed here, the target stored in _nextStage is acted on from the
      // transition rather than from the click itself.
      _transition.add_C(ToStage);
      add_G(_transition.C);

      _mentor = new FF(
         this,
         _transition,
         _panels,
         _sharedPanels.CurrencyBoxes.RelatedButtons,
         _commonElements.FontMain,
         m_texBtnMentor,
         _sharedPanels.SharedPanelsElements.m_texSpecialOfferTimerBox,
         518
         );
      _mentor.Button.add_C(BtnMentor_Click);
      _mentor.Button.ClickSound = m_sndMenuClick;

      // Applies the Obvious fallback to LastDifficulty before the map is first shown. The
      // Difficulty value is then set separately just below.
      BtnDifficulty_Click();

      this.Game.SharedState.Difficulty = XP.D(4);
      this.Game.MainServerCommunications.Q();
      G.T("CrusadeSwitch");
      G.VB(false);

      // Starts the entry transition for the current side, using the same SI.RI.C mode that Play
      // uses.
      _transition.C(this.Game.SharedState.Side, SI.RI.C);

      // On iPhone, a login already reported by dbx() but not yet rewarded is rewarded here on
      // entry.
      if (Platform.IsUnityIPhone && Game.MainServerCommunications.dbx() && !Game.SharedState.FacebookLoginRewarded)
      {
         Connect_Facebook_Reward();
      }

      // RefreshLocation_Action is subscribed before the refresher is asked to refresh with 60.
      this.Game.DeviceLocationRefresher.add_C(RefreshLocation_Action);
      this.Game.DeviceLocationRefresher.Refresh(XP.D(60));
   }

   /// <summary>
   /// Only the SL.C result triggers MainServerCommunications.O; every other result is ignored.
   /// </summary>
   private void RefreshLocation_Action(UL a,
                                       SL b)
   {
      if (b == SL.C)
      {
         this.Game.MainServerCommunications.O();
      }
   }

   /// <summary>
   /// The website and support buttons open the same address.
   /// </summary>
   private void CampaignMap_BtnWebsite_Click(object sender, System.EventArgs e)
   {
      Application.OpenURL("https://www.game-site.example/");
   }
   private void CampaignMap_BtnSupport_Click(object sender, System.EventArgs e)
   {
      Application.OpenURL("https://www.game-site.example/");
   }

   protected void BtnPrivacyPolicy_Click(object sender, System.EventArgs e)
   {
      _panels.C(_privacyPolicyPanel);
   }

   protected void BtnTermsOfService_Click(object sender, System.EventArgs e)
   {
      _panels.C(_termsOfServicePanel);
   }

   /// <summary>
   /// This is the play handler while GameType is Empty. Unlike the other play handlers, it also
   /// clears _campaignButtonsEnabled, so the map buttons stay hidden until the stage changes. GP.E
   /// later leads ToStage to PlayDraft.
   /// </summary>
   protected void Button_MasterLobby_Click(object sender, System.EventArgs e)
   {
      Game.SoundPlayer.PlayOneShot(m_sndPlayGame);
      _campaignButtonsEnabled = false;
      _panels.D();
      _nextStage = GP.E;
      Play(Game.SharedState.Side);
   }

   /// <summary>
   /// Follows the same steps as BtnPlay_Click but with GP.D, so ToStage later runs PlaySurvival. It
   /// leaves _campaignButtonsEnabled set.
   /// </summary>
   protected void BtnPractice_Click(object sender, System.EventArgs e)
   {
      Game.SoundPlayer.PlayOneShot(m_sndPlayGame);
      _panels.D();
      _nextStage = GP.D;
      Play(Game.SharedState.Side);
   }

   /// <summary>
   /// The handlers are removed before base.Clear runs.
   /// </summary>
   public override void Clear(DC dc)
   {
      TwitterManager.loginSucceededEvent -= twitterLoginSucceeded;
      TwitterManager.loginFailedEvent -= twitterLoginFailed;
      this.Game.DeviceLocationRefresher.G -= RefreshLocation_Action;

      base.Clear(dc);
   }

   /// <summary>
   /// Treats the string as UTF-16 bytes. For each four-byte group, which is two chars, it appends
   /// the fourth byte and then the first as decimals, with a space between groups. On a
   /// little-endian machine "AB" yields bytes 65,0,66,0 and so "065". Integer division drops a
   /// trailing odd char, and an empty string returns empty.
   /// </summary>
   protected string PackColors(string strColor)
   {
      string packedColors = string.Empty;
      byte[] colorBytes = BytesFromString(strColor);

      for (int i = 0; i < colorBytes.Length / 4; ++i)
      {
         if (packedColors.Length > 0)
            packedColors += " ";

         packedColors += string.Format("{0}{1}", colorBytes[i * 4 + 3], colorBytes[i * 4]);
      }

      return packedColors;
   }

   /// <summary>
   /// Copies the chars as raw bytes, two per char, in the machine's byte order.
   /// </summary>
   private static byte[] BytesFromString(string str)
   {
      byte[] bytes = new byte[str.Length * sizeof(char)];
      System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
      return bytes;
   }

   /// <summary>
   /// Reverses BytesFromString. The byte count must be even: an odd count asks BlockCopy to write
   /// one byte more than the char array holds, and BlockCopy throws.
   /// </summary>
   private static string StringFromBytes(byte[] bytes)
   {
      char[] chars = new char[bytes.Length / sizeof(char)];
      System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
      return new string(chars);
   }
   /// <summary>
   /// firstCheckThisSession is true when more than NewVersionAvailableMessageCooldown seconds have
   /// passed since the stored check, or when no check was stored (0). The dialog appears only when
   /// dcd() is also true. The time is saved only when the dialog is shown, so a check that finds no
   /// new version leaves the cooldown untouched.
   /// </summary>
   protected void VersionCheck()
   {
      DateTime lastVersionCheckTime = DateTime.FromBinary(this.Game.SharedState.LastVersionCheckTime);
      DateTime now = DateTime.Now;

      double secs = now.Subtract(lastVersionCheckTime).TotalSeconds;

      bool firstCheckThisSession = (secs > Global.Consts.NewVersionAvailableMessageCooldown) ? true : this.Game.SharedState.LastVersionCheckTime == 0 ? true : false;

      if (Game.MainServerCommunications.dcd())
      {
         if (firstCheckThisSession)
         {
            // A new dialog is built each time it is shown; Update ticks it once the field is
            // non-null.
            _newVersionDialog = new YE(
               this,
               _commonElements,
               XP.C(XP.D(750), Stage.FixNoStretch),
               XP.C(XP.D(520), Stage.FixNoStretch),
               _commonElements.m_texBtnEmpty[0],
               _commonElements.m_texBtnX,
               420,
               this.Game.SharedState.Texts.C("Ac"),
               this.Game.SharedState.Texts.C("Cc"),
               this.Game.SharedState.Texts.C("Ic"));
            _newVersionDialog.BtnClose.add_C(_sharedPanels.Z);
            _newVersionDialog.BtnClose.ClickSound = m_sndMenuClick;
            _newVersionDialog.BtnConfirm.add_C(NewVersion_Confirm_Click);
            _newVersionDialog.BtnConfirm.ClickSound = m_sndMenuClick;
            _panels.C(_newVersionDialog);
            HideCampaignButtons(this, null);
            Game.SharedState.LastVersionCheckTime = DateTime.Now.ToBinary();
         }
      }
   }

   /// <summary>
   /// Builds a fresh reward panel each time and wires Great to BtnGreat_Click. It opens the panel
   /// and hides the map buttons. GetRewardInfo passes the local now as timeThen and the server now,
   /// possibly MinValue, as timeNow.
   /// </summary>
   protected void ShowDailyReward(DateTime timeThen,
                                  DateTime timeNow,
                                  int dayNum)
   {
      _dailyRewardPanel = new NI(
             this,
             _commonElements,
             _dailyRewardElements,
             2531,
             timeThen,
             timeNow,
             dayNum);
      _dailyRewardPanel.BtnClose.add_C(_sharedPanels.Z);
      _dailyRewardPanel.BtnClose.ClickSound = m_sndMenuClick;
      _dailyRewardPanel.BtnGreat.add_C(BtnGreat_Click);
      _dailyRewardPanel.BtnGreat.ClickSound = _sharedPanels.SharedPanelsElements.m_sndGoldReward;
      _panels.C(_dailyRewardPanel);

      HideCampaignButtons(this, null);
   }

   /// <summary>
   /// A span is TimeSpan.MinValue when its start is unset or server time is unavailable. On a first
   /// visit, tracking starts with zero days and C is returned, so the check repeats and then shows
   /// day 1. Example: DaysCompleted 2, a battle played since, local span 30 hours and server time
   /// unknown. H is then true, day 3 is shown, and D is returned.
   /// </summary>
   private IP GetRewardInfo()
   {
      DateTime timeNow = DateTime.Now;
      DateTime timeThen = G.DailyRewardStartLocalTime;
      System.TimeSpan timeSinceStart = timeThen != DateTime.MinValue ? timeNow - timeThen : System.TimeSpan.MinValue;

      DateTime timeThenServer = G.DailyRewardStartServerTime;
      DateTime timeNowServer = Game.MainServerCommunications.dbt() ? Game.MainServerCommunications.dbp() : DateTime.MinValue;
      System.TimeSpan timeCheckServer = (timeNowServer != DateTime.MinValue) && (timeThenServer != DateTime.MinValue) ? timeNowServer - timeThenServer : System.TimeSpan.MinValue;
      bool playedSince = G.PlayedSeriouslySinceLastBonus;

      // A MinValue local start time means rewarding has not begun; TrackStartLoginRewardsTimes is
      // what sets it.
      if (RewardingNotStarted())
      {
         TrackStartLoginRewardsTimes(timeNow, timeNowServer, 0);
         return IP.C;
      }
      else if (NoRewardCollectedYet())
      {
         // Zero completed days means the first reward is shown at once, with no wait and no battle
         // needed.
         ShowNextDailyReward(timeSinceStart, timeNow, timeNowServer);
         return IP.E;
      }
      else if (this.H(timeSinceStart, timeCheckServer, playedSince))
      {
         ShowNextDailyReward(timeSinceStart, timeNow, timeNowServer);
         return IP.D;
      }
      else
      {
         return IP.E;
      }
   }

   private bool RewardingNotStarted()
   {
      return G.DailyRewardStartLocalTime == DateTime.MinValue;
   }

   /// <summary>
   /// Restarts the reward clock. BtnGreat_Click calls it with the collected day, so the next reward
   /// is measured from collection. timeNowServer may be MinValue, which
   /// RetrieveCurrentServerTimeIfNeeded fills in later.
   /// </summary>
   private void TrackStartLoginRewardsTimes(DateTime timeNow,
                                            DateTime timeNowServer,
                                            int days)
   {
      G.DailyRewardStartLocalTime = timeNow;
      G.DailyRewardStartServerTime = timeNowServer;
      G.DailyRewardDaysCompleted = days;
   }

   private bool NoRewardCollectedYet()
   {
      return G.DailyRewardDaysCompleted == 0 ? true : false;
   }

   private void ShowNextDailyReward(TimeSpan timeSinceStart,
                                    DateTime timeNow,
                                    DateTime timeNowServer)
   {
      int dayNum = CalculateDaysCompleted(timeSinceStart);
      ShowDailyReward(timeNow, timeNowServer, dayNum);
   }

   /// <summary>
   /// Example: DaysCompleted 5 gives 6, which exceeds 5 and resets to 1. DaysCompleted 2 with 50
   /// hours since the start gives 1. With 30 hours it gives 3.
   /// </summary>
   private int CalculateDaysCompleted(TimeSpan timeSinceStart)
   {
      int dayNum = G.DailyRewardDaysCompleted + 1;
      if (ResetLoginDayCount(timeSinceStart, dayNum))
      {
         dayNum = 1;
      }
      return dayNum;
   }

   private bool ResetLoginDayCount(TimeSpan timeSinceStart,
                                   int dayNum)
   {
      // The local span alone decides here. When the start is unset it is TimeSpan.MinValue, whose
      // hours are negative, so it never resets.
      if (timeSinceStart.TotalHours > 48.0)
      {
         return true;
      }
      else if (dayNum > 5)
      {
         return true;
      }
      else
      {
         return false;
      }
   }

   /// <summary>
   /// Opens the mentor panel and then calls the shared panels' C. Both BtnMentor_Click and
   /// CheckSpecialOffer use it.
   /// </summary>
   private void ShowMentor()
   {
      _panels.C(_mentorPanel);
      _sharedPanels.C();
   }

   /// <summary>
   /// Does nothing while the reward message is already the current panel, so the per-frame calls
   /// from Update and RetrieveAndProcessNotifications do not reopen it. A null reward from
   /// Game.dag() also leaves things unchanged.
   /// </summary>
   protected void ShowLastDayInfo()
   {
      if (_transition.C() && (_panels.CurrentPanel != _sharedPanels.MessageReward))
      {
         DJ reward = this.Game.dag();

         if (reward != null)
         {
            _sharedPanels.MessageReward.F(reward);
            HideCampaignButtons(this, null);

            _panels.C(_sharedPanels.MessageReward);
         }
      }
   }

   /// <summary>
   /// Runs only while _transition.C() is true, no panel is current and no one-time offer is in
   /// progress. The version check clears its flag after one attempt. The reward flag clears only
   /// once GetRewardInfo returns something other than C.
   /// </summary>
   protected void ShowUpdatesAndRewards()
   {
      if (_transition.C() && _panels.CurrentPanel == null && G.OneTimeOfferInProgress == false)
      {
         if (G.CheckForUpdates)
         {
            this.VersionCheck();
            G.CheckForUpdates = false;
         }

         if (G.CheckForRewards)
         {
            IP rewardInfo = GetRewardInfo();
            if (rewardInfo != IP.C)
            {
               G.CheckForRewards = false;
            }
         }
      }
   }

   /// <summary>
   /// Polls the server every ServerTimeCheckPeriod until dbt() reports the time. It then fills in a
   /// DailyRewardStartServerTime that was stored as MinValue when rewarding began without server
   /// time.
   /// </summary>
   private void RetrieveCurrentServerTimeIfNeeded(XP timeDelta)
   {
      if (!_serverTimeKnown && _serverTimeCheckTimer.dal(timeDelta, Global.Consts.Campaign.ServerTimeCheckPeriod))
      {
         _serverTimeKnown = this.Game.MainServerCommunications.dbt();
      }

      if (_serverTimeKnown && G.DailyRewardStartServerTime == DateTime.MinValue)
      {
         G.DailyRewardStartServerTime = this.Game.MainServerCommunications.dbp();
      }
   }

   /// <summary>
   /// Decides once per visit. When the offer starts, its local start time and side are recorded
   /// before the mentor panel opens.
   /// </summary>
   private void CheckSpecialOffer()
   {
      if (_checkSpecialOffer && _transition.C())
      {
         if (WantToStartOneTimeOffer())
         {
            G.OneTimeOfferStartLocalTime = DateTime.Now;
            G.OneTimeOfferStartSide = Game.SharedState.Side;
            ShowMentor();
         }

         _checkSpecialOffer = false;
      }
   }

   /// <summary>
   /// An offer already started, or a reward collected during this visit, is enough on its own.
   /// Otherwise the diamond count must exceed DiamondMinCountToTriggerOffer.
   /// </summary>
   private bool WantToStartOneTimeOffer()
   {
      bool diamondCountReached =
         Game.SharedState.PlayerDiamonds.dfr() > Global.Consts.OneTimeOffers.DiamondMinCountToTriggerOffer ? true : false;

      return Game.SharedState.OneTimeOfferStarted || _dailyRewardCollected ? true : diamondCountReached;
   }

   /// <summary>
   /// The sensitivity area is built from the sprite's size and the CurrencyBox multipliers, and the
   /// stylus offset from the sprite position is tested against it. On a hit, the tooltip for hint
   /// opens at an offset of 17 and -40 (Y scaled) from the sprite. The currency boxes' and battle
   /// map's related buttons are then updated.
   /// </summary>
   protected void HintStatsCheck(K sprite,
                                 EHelper hint)
   {
      XP sensitivityAreaWidthMult = XP.C(XP.C(sprite.get_H(), XP.D(1f)), Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult);
      XP sensitivityAreaHeightMult = XP.C(XP.C(sprite.get_I(), XP.D(1f)), Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult);

      ZP spritePos = sprite.get_D();
      ZP p1;
      p1 = new ZP(
         CQ.I(XP.F(spritePos.cmr, XP.D(this.Game.Stylus.PosX))),
         CQ.I(XP.F(sprite.get_D().cms, XP.D(this.Game.Stylus.PosY))));

      if (XP.G(p1.cmr, sensitivityAreaWidthMult) && XP.G(p1.cms, sensitivityAreaHeightMult))
      {
         ZP helpPos = ZP.L(
            sprite.get_D(),
            new ZP(XP.D(17),
            XP.C(XP.D(-40), Stage.FixY)
            ));
         Helper.C(
            new Q.P(
               this.Game.SharedState.Texts,
               this.Game.SharedState.Side,
               hint),
            helpPos,
            true);
         _sharedPanels.CurrencyBoxes.RelatedButtons.C();
         _sharedPanels.CurrencyBoxes.RelatedButtons.set_C(true);
         _battleMap.get_C().C();
         _battleMap.get_C().set_C(true);
      }
   }

   /// <summary>
   /// The first frame of a press, when the hold time is zero, hides any open tooltip and records
   /// the position. helpShown is computed before and after adding tickDelta, so the powerup and
   /// gold or diamond checks run once per press, on the frame it crosses ItemHoldDuration, and only
   /// if the stylus stayed near its start. Releasing after any hold checks the score bar and then
   /// resets the time.
   /// </summary>
   protected void HintStatsClicked(XP tickDelta)
   {
      if (this.Game.Stylus.IsDown)
      {
         if (XP.IsEqual(_stylusHoldTime, XP.D(0f)))
         {
            if (Helper.get_C())
            {
               Helper.C();
            }

            _stylusDownPos = ZP.D(new Vector2(this.Game.Stylus.PosX, this.Game.Stylus.PosY));
         }

         bool prevHelpShown = XP.H(_stylusHoldTime, Global.Consts.UI.Helper.ItemHoldDuration);
         _stylusHoldTime = XP.E(_stylusHoldTime, tickDelta);
         bool helpShown = XP.H(_stylusHoldTime, Global.Consts.UI.Helper.ItemHoldDuration);

         if (!prevHelpShown)
         {
            if (helpShown)
            {
               Vector2 position = new Vector2(this.Game.Stylus.PosX, this.Game.Stylus.PosY);
               XP delta = ZP.K(ZP.D(position), _stylusDownPos).G();

               if (XP.G(delta, XP.C(Global.Consts.UI.DoubleTap.ActivationDistance, Stage.FixNoStretch)))
               {
                  HintPowerupsClicked(_sharedPanels.PowerupsPanelForCampaign);
                  HintPowerupsClicked(_sharedPanels.PowerupsPanelForMultiplayer);
                  HintStatsCheck(_sharedPanels.CurrencyBoxes.SpriteGoldBar, EHelper.TooltipGold);
                  HintStatsCheck(_sharedPanels.CurrencyBoxes.SpriteDiamondBar, EHelper.TooltipDiamond);
               }
            }
         }
      }
      else
      {
         if (XP.IsNotEqual(_stylusHoldTime, XP.D(0)))
         {
            HintStatsCheck(_sharedPanels.CurrencyBoxes.SpriteStarBar, EHelper.TooltipScore);
         }

         _stylusHoldTime = XP.D(0f);
      }

      // The helper is ticked every frame, whether or not a press is active.
      _helper.C(tickDelta);
   }

   /// <summary>
   /// Acts only while the window is visible and its powerup buttons are not Active. The button
   /// under the stylus has a FloatValue that indexes window.Powerups, and that entry's market item
   /// picks the tooltip. The tooltip opens at an offset of 10 and -50 from the button.
   /// </summary>
   protected void HintPowerupsClicked(DG window)
   {
      if (((BG)window).Visible && !window.PowerupButtons.Active)
      {
         ZD boughtButton = window.PowerupButtons.C(this.Game.Stylus.PosX,
                                                         this.Game.Stylus.PosY);
         if (boughtButton != null)
         {
            DK powerup = window.Powerups[XP.C(boughtButton.FloatValue)];

            ZP helpPos = ZP.L(
               boughtButton.Entity.get_D(),
               new ZP(XP.D(10),
               XP.C(XP.D(-50), Stage.FixY)
               ));
            Helper.C(
               new Q.P(
                  this.Game.SharedState.Texts,
                  this.Game.SharedState.Side,
                  powerup.EMarketItem),
               helpPos,
               true);
            window.PowerupButtons.C();
            window.PowerupButtons.set_C(true);
         }
      }
   }

   /// <summary>
   /// dayNum counts from zero here, because GiveDailyReward passes the day minus one. Values 0 to 3
   /// pick the four gold amounts, and 4 or more falls to DayFiveDiamonds.
   /// </summary>
   public static int I(int dayNum)
   {
      switch (dayNum)
      {
         case 0:
            return Global.Consts.DailyRewards.DayOneGold;
         case 1:
            return Global.Consts.DailyRewards.DayTwoGold;
         case 2:
            return Global.Consts.DailyRewards.DayThreeGold;
         case 3:
            return Global.Consts.DailyRewards.DayFourGold;
         default:
            return Global.Consts.DailyRewards.DayFiveDiamonds;
      }
   }

   /// <summary>
   /// Example: day 3 calls I(2) and gets DayThreeGold. Days above DiamondsDayNum add the amount to
   /// diamonds, and all others add it to gold. In both cases the amount comes from I.
   /// </summary>
   protected void GiveDailyReward(int dayNum)
   {
      int rewardGold = I(dayNum - 1);

      if (dayNum > Global.Consts.DailyRewards.DiamondsDayNum)
      {
         Game.SharedState.PlayerDiamonds.E(rewardGold);
         G.OB(rewardGold, false);
         Game.MainServerCommunications.C(
            "CrusadeSwitch",
            "Diamonds",
            "Daily Rewards",
            "Daily reward " + dayNum,
            rewardGold,
            "d");
      }
      else
      {
         Game.SharedState.PlayerGold.E(rewardGold);
         G.OB(rewardGold, false);
         Game.MainServerCommunications.C(
            "CrusadeSwitch",
            "Diamonds",
            "Daily Rewards",
            "Daily reward " + dayNum,
            rewardGold,
            "g");
      }
   }

   /// <summary>
   /// Returns at once unless dbx() is true. The gold and diamond bonus is paid once, guarded by
   /// FacebookLoginRewarded. The options panel is updated only on Android or iPhone builds outside
   /// the editor, and G.HB() runs in every case that passes the first check.
   /// </summary>
   protected void Connect_Facebook_Reward()
   {
      if (!Game.MainServerCommunications.dbx()) return;

      if (!Game.SharedState.FacebookLoginRewarded)
      {
         Game.SharedState.PlayerGold.E(Global.Consts.SocialBonuses.FacebookLoginGold);
         G.OB(Global.Consts.SocialBonuses.FacebookLoginGold, false);
         Game.SharedState.PlayerDiamonds.E(Global.Consts.SocialBonuses.FacebookLoginDiamonds);
         G.OB(Global.Consts.SocialBonuses.FacebookLoginDiamonds, false);
         Game.MainServerCommunications.C("CrusadeSwitch", "Diamonds", "Social", "Facebook", Global.Consts.SocialBonuses.FacebookLoginGold, "g");
         Game.MainServerCommunications.C("CrusadeSwitch", "Diamonds", "Social", "Facebook", Global.Consts.SocialBonuses.FacebookLoginDiamonds, "d");
         Game.SharedState.FacebookLoginRewarded = true;
         Game.SoundPlayer.PlayOneShot(_sharedPanels.SharedPanelsElements.m_sndGoldReward);
      }
      if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
      {
         if (!Platform.IsUnityEditor)
         {
            _optionsPanel.ConnectedToFacebook = true;
            _optionsPanel.F();
            Game.MainServerCommunications.Q();
         }
      }
      G.HB();
   }

   /// <summary>
   /// Follows the Facebook pattern, with TwitterLoginRewarded guarding the one-time gold and
   /// diamond bonus. Game.Z() runs first, and G.IB() runs last in every case.
   /// </summary>
   protected void twitterLoginSucceeded(string obj)
   {
      Game.Z();
      if (!Game.SharedState.TwitterLoginRewarded)
      {
         Game.SharedState.PlayerGold.E(Global.Consts.SocialBonuses.TwitterLoginGold);
         G.OB(Global.Consts.SocialBonuses.TwitterLoginGold, false);
         Game.SharedState.PlayerDiamonds.E(Global.Consts.SocialBonuses.TwitterLoginDiamonds);
         G.OB(Global.Consts.SocialBonuses.TwitterLoginDiamonds, false);
         Game.MainServerCommunications.C("CrusadeSwitch", "Diamonds", "Social", "Twitter", Global.Consts.SocialBonuses.TwitterLoginGold, "g");
         Game.MainServerCommunications.C("CrusadeSwitch", "Diamonds", "Social", "Twitter", Global.Consts.SocialBonuses.TwitterLoginDiamonds, "d");
         Game.SharedState.TwitterLoginRewarded = true;
         Game.SoundPlayer.PlayOneShot(_sharedPanels.SharedPanelsElements.m_sndGoldReward);
      }
      if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
      {
         if (!Platform.IsUnityEditor)
         {
            _optionsPanel.ConnectedToTwitter = true;
            _optionsPanel.F();
         }
      }
      G.IB();
   }

   protected void twitterLoginFailed(string m)
   {
      G.QB(m);
   }

   /// <summary>
   /// Acts only on Android or iPhone devices outside the editor, and only while dbx() is false.
   /// Connect_Facebook_Reward is handed over as an Action, and it pays nothing unless dbx() is true
   /// by the time it runs.
   /// </summary>
   protected void Connect_Facebook_Click(object sender, System.EventArgs e)
   {
      if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
      {
         if (!Platform.IsUnityEditor && !Game.MainServerCommunications.dbx())
         {
            this.Game.MainServerCommunications.C(new System.Action(Connect_Facebook_Reward));
         }
      }
   }

   /// <summary>
   /// TwitterWrapper.E() is called only when LO.C(Game) is true and TwitterWrapper.C() is false.
   /// </summary>
   protected void BtnTwitter_Click(object sender, System.EventArgs e)
   {
      if (LO.C(this.Game))
      {
         if (!this.Game.TwitterWrapper.C())
         {
            this.Game.TwitterWrapper.E();
         }
      }
   }

   private void Options_Closed(object sender, System.EventArgs e)
   {
      _sharedPanels.J();
   }

   private void BtnAbout_Click(object sender, System.EventArgs e)
   {
      _panels.C(_aboutPanel);
   }

   protected void Button_Achievements_Click(object sender, System.EventArgs e)
   {
      _panels.C(_achievementsPanel);
      HideCampaignButtons(this, null);
   }

   /// <summary>
   /// Skips ShowMentor when the mentor panel is already current, so a second click does not reopen
   /// it.
   /// </summary>
   private void BtnMentor_Click(object sender,
                                System.EventArgs e)
   {
      if (_panels.CurrentPanel != _mentorPanel)
      {
         ShowMentor();
      }
   }

   protected void Button_Options_Click(object sender, System.EventArgs e)
   {
      _panels.C(_optionsPanel);

      HideCampaignButtons(this, null);
   }

   /// <summary>
   /// The reward is given before tracking resets, and both read DaysCompleted from the panel.
   /// Clearing PlayedSeriouslySinceLastBonus makes H wait for another battle. _dailyRewardCollected
   /// lets the one-time offer start.
   /// </summary>
   protected void BtnGreat_Click(object sender, System.EventArgs e)
   {
      GiveDailyReward(_dailyRewardPanel.DaysCompleted);
      TrackStartLoginRewardsTimes(_dailyRewardPanel.RewardDayCompletionCurrentTime, _dailyRewardPanel.RewardDayCompletionServerTimeNew, _dailyRewardPanel.DaysCompleted);
      G.PlayedSeriouslySinceLastBonus = false;
      _dailyRewardCollected = true;
      _panels.G();
   }

   protected void NewVersion_Confirm_Click(object sender, System.EventArgs e)
   {
      Application.OpenURL(Game.MainServerCommunications.dcq());
      _panels.G();
   }

   /// <summary>
   /// Cycles to the next difficulty and wraps to Clisthenis when the next value would reach
   /// EDifficulty.Max. Clearing ShowSelectDifficulty also makes Update hide the Order difficulty
   /// hint.
   /// </summary>
   protected void Choice2_SideDifficulty_Click(object sender, System.EventArgs e)
   {
      SharedState game = Game.SharedState;

      this.Game.SharedState.ShowSelectDifficulty = false;
      game.LastDifficulty = (game.LastDifficulty + 1 >= EDifficulty.Max) ? EDifficulty.Clisthenis : game.LastDifficulty + 1;
      BtnDifficulty_Click();
   }

   /// <summary>
   /// Obvious is kept only when the last battle on the current side was completed; otherwise the
   /// difficulty falls back to Clisthenis. That means cycling cannot stop on Obvious before that
   /// battle is completed.
   /// </summary>
   protected void BtnDifficulty_Click()
   {
      SharedState state = this.Game.SharedState;

      bool lastCompleted = state.Side == ESide.Chaos ? state.CompletedLastChaosBattle : state.CompletedLastOrderBattle;

      if (state.LastDifficulty == EDifficulty.Obvious && !lastCompleted)
      {
         state.LastDifficulty = EDifficulty.Clisthenis;
      }

      _mapStartPanel.F();
   }
   /// <summary>
   /// Closes the panels and starts the transition with SI.RI.D rather than Play's mode.
   /// QuittingGame is cleared before Game.T() is called.
   /// </summary>
   protected void PlayStart_SideDifficulty_Click(object sender, System.EventArgs e)
   {
      _panels.D();

      _transition.C(this.Game.SharedState.Side, SI.RI.D);
      _sharedPanels.QuittingGame = false;
      this.Game.T();
   }

   /// <summary>
   /// Acts like clicking a shared close button. L calls it when Escape is pressed.
   /// </summary>
   public void Q()
   {
      _sharedPanels.Z(this, null);
   }

   /// <summary>
   /// isOtherSide compares against the stored side. Button_ChangeSide_Click calls Play before it
   /// updates Side, so in that case the loading text uses the other side's font. The loading
   /// background is picked by the side passed in, not by the stored side.
   /// </summary>
   protected void Play(ESide side)
   {
      bool isOrder = side == ESide.Order;
      bool isOtherSide = side != this.Game.SharedState.Side;

      FastTexture loadBk = isOrder ? m_texLoadingOrder : m_texLoadingChaos;

      _transition.C(this.Game.World, loadBk, true, true, 500);
      _transition.C(Game.SharedState.Side, SI.RI.C);

      TO font =
         isOtherSide ? _otherSideCommonElements.FontSmall : _commonElements.FontSmall;

      _loadingText = Global.Helper.CreateLoadingText(this.Game.World, this.Game.SharedState.Texts, font, side, XP.D(0f), 111);

      m_spriteBattleTowersLogo = Global.Helper.CreateLoadingLogo(this.Game.World, m_texBattleTowersLogo, XP.D(0f), 112);
      m_spriteBattleTowersLogo.set_C(XP.D(1));
   }

   /// <summary>
   /// On Order map 0, the shared panels' K action replaces the campaign powerups panel.
   /// </summary>
   protected void BtnRight_MultPowerups_Click(object sender, System.EventArgs e)
   {
      _sharedPanels.PowerupsPanelForCampaign.I();
      if (Game.SharedState.Side == ESide.Order && Game.SharedState.MapNumber == 0)
      {
         _sharedPanels.K(this, null);
      }
      else
      {
         _panels.C(_sharedPanels.PowerupsPanelForCampaign);
      }
   }

   /// <summary>
   /// Adds the seconds since level load to TotalSecondsMainMenu before leaving. Example: Order with
   /// _mapNumber 4 sets NextStageName to "CrusadeOrder" and passes "GoTo Order Crusade 4" to
   /// Game.C.
   /// </summary>
   protected void PlayCampaign()
   {
      this.Game.MusicPlayer.clip = m_musicPause;
      this.Game.MusicPlayer.Play();

      SharedState state = Game.SharedState;
      state.TotalSecondsMainMenu = XP.E(state.TotalSecondsMainMenu, XP.D(UnityEngine.Time.timeSinceLevelLoad));
      this.Game.SharedState.MapNumber = _mapNumber;
      this.Game.SharedState.NextStageName = "Crusade" + this.Game.SharedState.Side;
      this.Game.H();
      this.Game.C("GoTo " + this.Game.SharedState.Side + " Crusade " + _mapNumber);
   }

   /// <summary>
   /// Stores map 51 in both _mapNumber and the shared state, then passes the pause music to Game.C.
   /// </summary>
   private void PlaySurvival()
   {
      _mapNumber = 51;
      G.MapNumber = _mapNumber;
      this.Game.C(m_musicPause);
   }

   /// <summary>
   /// Sets map 49. On the Chaos side it sets NextStageName to "PickStageChaos" and passes
   /// "PickStageChaos Crusade " to Game.C.
   /// </summary>
   protected void PlayDraft()
   {
      this.Game.MusicPlayer.clip = m_musicPause;
      this.Game.MusicPlayer.Play();

      SharedState state = G;
      state.TotalSecondsMainMenu = XP.E(state.TotalSecondsMainMenu, XP.D(UnityEngine.Time.timeSinceLevelLoad));
      G.MapNumber = 49;
      G.NextStageName = "PickStage" + G.Side;
      this.Game.H();
      this.Game.C("PickStage" + G.Side + " Crusade ");
   }

   private void CheckWriteState(string strDataFile, object state)
   {
      if (strDataFile != null)
      {
      }
      else
      {
         Prime31.Utils.logObject(state);
      }
   }

   /// <summary>
   /// Play runs with the new side before Side is stored, so the loading screen shows the
   /// destination side. ToStage then calls ChangeSide through GP.F.
   /// </summary>
   protected void Button_ChangeSide_Click(object sender, System.EventArgs e)
   {
      HideCampaignButtons(this, null);

      _nextStage = GP.F;
      ESide side = FJ.GetExclusiveSide(this.Game.SharedState.Side);
      Play(side);
      this.Game.SharedState.Side = side;
   }

   /// <summary>
   /// Runs after Side has already changed, so the names use the new side, for example
   /// "CrusadeSwitchChaos" when leaving Order.
   /// </summary>
   protected void ChangeSide()
   {
      this.Game.SharedState.NextStageName = "CrusadeSwitch" + this.Game.SharedState.Side;
      this.Game.H();
      this.Game.C("CrusadeSwitch" + this.Game.SharedState.Side);
   }

   /// <summary>
   /// The campaign, survival and draft targets call MainServerCommunications.K() first, while a
   /// side change does not. A value without a case, such as GP.G, does nothing.
   /// </summary>
   protected void ToStage(object sender, System.EventArgs e)
   {
      switch (_nextStage)
      {
         case GP.C:
            this.Game.MainServerCommunications.K();
            PlayCampaign();
            break;
         case GP.D:
            this.Game.MainServerCommunications.K();
            PlaySurvival();
            break;
         case GP.F:
            ChangeSide();
            break;
         case GP.E:
            this.Game.MainServerCommunications.K();
            PlayDraft();
            break;
      }
   }

   /// <summary>
   /// Always plays on the Order side, because this dialog opens only for Order's 0 marker.
   /// </summary>
   protected void BtnWarning_GoToBattle_Click(object sender, System.EventArgs e)
   {
      this.Game.SoundPlayer.PlayOneShot(m_sndPlayGame);
      _panels.D();
      _nextStage = GP.C;
      G.VB(false);
      Play(ESide.Order);
   }

   /// <summary>
   /// The guard makes the handler swap happen only on the change into Empty, so
   /// Button_MasterLobby_Click is never subscribed twice. Map 45 is stored with the switch.
   /// Global.Defines.IsBattleTowers1 picks which panel opens.
   /// </summary>
   protected void Button_Multiplayer_Click(object sender, System.EventArgs e)
   {
      if (Game.SharedState.GameType != EGameType.Empty)
      {
         _sharedPanels.remove_E(BtnPlay_Click);

         _sharedPanels.add_E(Button_MasterLobby_Click);

         this.Game.SharedState.MapNumber = 45;
         this.Game.SharedState.GameType = EGameType.Empty;
         this.Game.MainServerCommunications.D();
      }

      _sharedPanels.PowerupsPanelForMultiplayer.I();
      this.Game.GlobalScoreTracker.C();

      _panels.C(Global.Defines.IsBattleTowers1 ? (BG)_sharedPanels.PowerupsPanelForMultiplayer : _sharedPanels.BattlePanel);
      HideCampaignButtons(this, null);
   }

   /// <summary>
   /// Mirrors Button_Multiplayer_Click: leaving Empty swaps BtnPlay_Click back in. The marker's
   /// FloatValue gives the map number, and on the Order side it is reduced by two. Example: Order
   /// marker 6 becomes map 4 with PredictionCamp 2, while Chaos marker 3 stays map 3 with
   /// PredictionCamp max(2, 1) = 2.
   /// </summary>
   protected void MultPowerups_Click(object sender, System.EventArgs e)
   {
      if (Game.SharedState.GameType != EGameType.Defense)
      {
         _sharedPanels.remove_E(Button_MasterLobby_Click);
         _sharedPanels.add_E(BtnPlay_Click);
         this.Game.SharedState.GameType = EGameType.Defense;
      }

      UG.ButtonEventArgs args = (UG.ButtonEventArgs)e;

      ZD button = args.Button;
      int mapNumber = XP.C(button.FloatValue);

      // PredictionCamp is set before the Order 0 check returns early, so marker 0 leaves it at
      // max(0, -1) = 0.
      FJ.PredictionCamp = Game.SharedState.Side == ESide.Chaos ? System.Math.Max(2, mapNumber / 2) : System.Math.Max(0, (mapNumber - 2) / 2);

      HideCampaignButtons(this, null);

      if (Game.SharedState.Side == ESide.Order)
      {
         if (XP.C(button.FloatValue) == 0)
         {
            _panels.C(_goToBattleDialog);
            return;
         }

         mapNumber -= 2;
      }

      // The right button keeps the map number in its FloatValue, alongside _mapNumber and the
      // shared state.
      _mapStartPanel.BtnRight.FloatValue = XP.D(mapNumber);

      _mapNumber = mapNumber;

      this.Game.SharedState.MapNumber = mapNumber;

      _mapStartPanel.cvc();

      _panels.C(_mapStartPanel);
   }

   /// <summary>
   /// Handler that _sharedPanels calls through add_D. It hides the map and opens the difficulty
   /// panel, whose Choice1 starts play.
   /// </summary>
   protected void Survival_SetActive(object sender, System.EventArgs args)
   {
      HideCampaignButtons(this, null);
      _panels.C(_sideDifficultyPanel);
   }

   /// <summary>
   /// Also blocks zoom until ShowCampaignButtons runs.
   /// </summary>
   protected void HideCampaignButtons(object sender, System.EventArgs e)
   {
      _campaignButtons.set_C(false);
      _battleMap.set_C(false);
      _zoomEnabled = false;
   }

   /// <summary>
   /// Update calls this whenever no visible panel is open. The _campaignButtonsEnabled guard keeps
   /// the buttons down after the master lobby is chosen.
   /// </summary>
   protected void ShowCampaignButtons(object sender, System.EventArgs e)
   {
      if (_campaignButtonsEnabled)
      {
         _campaignButtons.set_C(true);
         _battleMap.set_C(true);
         _zoomEnabled = true;
      }
   }

   protected void BtnPlay_Click(object sender, System.EventArgs e)
   {
      this.Game.SoundPlayer.PlayOneShot(m_sndPlayGame);
      _panels.D();
      _nextStage = GP.C;
      Play(Game.SharedState.Side);
   }

   /// <summary>
   /// The battle map's E runs before base.Update and its F runs near the end, with every panel
   /// ticked in between. The dialogs and the daily reward panel are null-checked because they exist
   /// only after first use.
   /// </summary>
   public override void Update(DC dc,
                          XP delta)
   {
      _battleMap.E(delta);
      base.Update(dc, delta);

      RetrieveCurrentServerTimeIfNeeded(delta);

      // Skipped on the web player, so that platform gets no reward message, Escape handling,
      // version prompt, daily reward or offer check.
      if (!Platform.IsUnityWebPlayer)
      {
         ShowLastDayInfo();

         L();

         ShowUpdatesAndRewards();

         CheckSpecialOffer();
      }

      _sharedPanels.C(delta);

      _achievementsPanel.C(delta);
      _achievementsPanelLeft.C(delta);
      _achievementsPanelRight.C(delta);
      _mentor.C(delta);
      _campaignButtons.C(delta);
      _mapStartPanel.C(delta);
      _sideDifficultyPanel.C(delta);

      _goToBattleDialog.C(delta);
      _mentorPanel.C(delta);
      _optionsPanel.C(delta);

      // While the first-time or offer flag is set, the shop hint is shown only when no visible
      // panel is open and the transition allows it. Otherwise E() is called on the hint.
      if (_hintShop != null)
      {
         if (Game.SharedState.ShowClickOnShopFirstTime || Game.SharedState.ShowClickOnShopOffer)
         {
            _hintShop.Visible = !(_panels.CurrentPanel != null && _panels.CurrentPanel.Visible) && !_transition.get_D().D();
            _hintShop.C(delta);
         }
         else
         {
            _hintShop.E();
         }
      }

      // The difficulty hint follows the map start panel's left button, offset by -75 and 40, while
      // that panel is visible and the choice is still shown.
      if (_hintOrderDifficulty != null)
      {
         if (_mapStartPanel.Visibility.D() && this.Game.SharedState.ShowSelectDifficulty)
         {
            K orderDifficultySelection = _mapStartPanel.BtnLeft.Entity;
            ZP hintPos = ZP.L(orderDifficultySelection.get_D(), new ZP(XP.C(XP.D(-75), Stage.FixNoStretch), XP.C(XP.D(40), Stage.FixNoStretch)));

            _hintOrderDifficulty.C(hintPos);
            _hintOrderDifficulty.C(delta);
         }
         else
         {
            _hintOrderDifficulty.E();
         }
      }

      // Shown only for map 0 with the campaign powerups panel visible and a GameType other than
      // Defense. cvf() chooses between hint 1 on its own and hints 2 to 4 stacked at heights 170,
      // 115 and 60. E() is called on each hint not shown.
      if (_hintChaosCompleted1 != null)
      {
         if (this.Game.SharedState.MapNumber == 0 && _sharedPanels.PowerupsPanelForCampaign.Visibility.D() && this.Game.SharedState.GameType != EGameType.Defense)
         {
            if (!_sharedPanels.PowerupsPanelForCampaign.cvf())
            {
               _hintChaosCompleted1.C(ZP.L(_sharedPanels.PowerupsPanelForCampaign.get_F(), new ZP(XP.C(XP.D(-180), Stage.FixNoStretch), XP.C(XP.D(60), Stage.FixNoStretch))));
               _hintChaosCompleted1.C(delta);

               _hintChaosCompleted2.E();
               _hintChaosCompleted3.E();
               _hintChaosCompleted4.E();
            }
            else
            {
               _hintChaosCompleted2.C(ZP.L(_sharedPanels.PowerupsPanelForCampaign.get_F(), new ZP(XP.C(XP.D(-90), Stage.FixNoStretch), XP.C(XP.D(170), Stage.FixNoStretch))));
               _hintChaosCompleted2.C(delta);

               _hintChaosCompleted3.C(ZP.L(_sharedPanels.PowerupsPanelForCampaign.get_F(), new ZP(XP.C(XP.D(-90), Stage.FixNoStretch), XP.C(XP.D(115), Stage.FixNoStretch))));
               _hintChaosCompleted3.C(delta);

               _hintChaosCompleted4.C(ZP.L(_sharedPanels.PowerupsPanelForCampaign.get_F(), new ZP(XP.C(XP.D(-90), Stage.FixNoStretch), XP.C(XP.D(60), Stage.FixNoStretch))));
               _hintChaosCompleted4.C(delta);

               _hintChaosCompleted1.E();
            }
         }
         else
         {
            _hintChaosCompleted1.E();
            _hintChaosCompleted2.E();
            _hintChaosCompleted3.E();
            _hintChaosCompleted4.E();
         }
      }

      if (_dailyRewardPanel != null)
      {
         _dailyRewardPanel.C(delta);
      }

      if (_newVersionDialog != null)
      {
         _newVersionDialog.C(delta);
      }

      _aboutPanel.C(delta);

      _privacyPolicyPanel.C(delta);
      _termsOfServicePanel.C(delta);

      _battleMap.F(delta);

      if (_loadingText != null)
      {
         _loadingText.set_C(_transition.get_D().get_C());
      }

      if (m_spriteBattleTowersLogo != null)
      {
         m_spriteBattleTowersLogo.set_C(_transition.get_D().get_C());
      }

      // The map buttons return only when _panels.cve() is 0 and the current panel is null or
      // hidden.
      if (_panels.cve() == 0)
      {
         if (_panels.CurrentPanel == null ||
             !_panels.CurrentPanel.Visible)
         {
            ShowCampaignButtons(this, null);
         }
      }

      // Runs every frame, so a release or a held press is timed even when no panel is open.
      HintStatsClicked(delta);
   }
   #endregion

   /// <summary>
   /// Null-checked because Init creates _sharedPanels, and until then there is nothing to draw.
   /// </summary>
   public void OnGUI()
   {
      if (SharedPanels != null)
      {
         SharedPanels.I();
      }
   }

   #region Members the map's own code calls

   /// <summary>
   /// The shared game state, under the short name the map's methods use.
   /// </summary>
   private SharedState G
   {
      get
      {
         return this.Game.SharedState;
      }
   }

   /// <summary>
   /// Whether the next day's reward is due: a day (24 hours) has passed since the last collected
   /// reward and a battle was played since. The server span counts when both server times are
   /// known (it is TimeSpan.MinValue otherwise), the local span otherwise.
   /// </summary>
   private bool H(TimeSpan timeSinceStart,
                  TimeSpan timeCheckServer,
                  bool playedSince)
   {
      // Example: a server span of 20 hours and a local span of 30 hours. The server span wins, so
      // the reward is not yet due even after a battle.
      TimeSpan span = timeCheckServer != TimeSpan.MinValue ? timeCheckServer : timeSinceStart;
      return playedSince && span.TotalHours >= 24.0;
   }

   /// <summary>
   /// Checked every frame: the back key acts as the shared close button, Q closes the
   /// open panel, or asks to quit when none is open.
   /// </summary>
   private void L()
   {
      // GetKeyDown is true only on the frame of the press, so one press calls Q once.
      if (Input.GetKeyDown(KeyCode.Escape))
      {
         Q();
      }
   }

   /// <summary>
   /// Game calls it from OnGUI: a pending purchase or gift reward is shown in the reward message.
   /// </summary>
   public void RetrieveAndProcessNotifications()
   {
      // Calling this as well as Update's own call does not open the message twice, because
      // ShowLastDayInfo skips when the reward message is already current.
      ShowLastDayInfo();
   }

   #endregion
}//end of class CampaignMap
