/*
 * Runs the stage shown after a battle. Init settles the battle's statistics, stores the gold and
 * diamond rewards in the shared state, builds the results, rate-the-game and social login panels,
 * and fades in through a LoadingTransition. Each Update then drives a reward state machine that
 * waits, shows the results panel, pays diamonds one per delay and counts gold up, and it also runs
 * the hints, long-press context help and the back key. A tap pays out any pending reward at once
 * through GiveAllRewards, and so does every exit through TransitionFinished. Buttons choose an
 * AfterTransitionAction and start the fade-out, and TransitionFinished then loads the battle,
 * menu, multiplayer or ending scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using Sprite = A.TB;

public partial class EndGame : Stage
{
	// Constants
	public enum LP {
	C,D,E,F,G,H,I,J,K,L,M,
	N,O,P,Q,R,S,T,U,V,W,Z,AB,BB,CB,DB,EB,FB,GB,HB,IB,JB,KB,LB,MB,NB
	};
	/// <summary>
	/// Button handlers choose a value before the fade-out starts, and TransitionFinished reads it.
	/// None is the default, and it is still set when the fade-in started by Init finishes, so that
	/// transition loads no scene.
	/// </summary>
	protected enum AfterTransitionAction {None, PlayAgain, BackToMenu, ShowEnding};
	/// <summary>
	/// Steps of the reward animation, in the order UpdateRewardAnimation walks them. The field
	/// starts at InitialDelay, the first value. GiveAllRewards jumps straight to Finished when
	/// everything is paid at once.
	/// </summary>
	protected enum RewardState {InitialDelay, ShowPanel, BeforeDiamonds, GiveDiamonds, BeforeGold, GiveGold, AfterGold, Finished};

	protected EndGame.AfterTransitionAction ActionAfterMessage;
	// Animation Control
	protected EndGame.RewardState GiveRewardState;
	// Animation State
	protected int InitialGoldToBeGiven;
	/// <summary>
	/// Gold already paid during the GiveGold step. Each frame pays only the difference between the
	/// eased target and this sum, so the payments add up to InitialGoldToBeGiven.
	/// </summary>
	protected int TotalGoldGiven;
	
	public FastTexture m_texPureWhite;
	public FastTexture m_texLoading;
	public FastTexture m_texBattleTowersLogo;
	public FastTexture m_texBackground;
	public FastTexture[] m_texVirality;
	public FastTexture m_texShareWithFriends;
	public FastTexture m_texTapHere;
	
	public AudioClip m_sndMenuClick;
	public AudioClip m_sndPlayGame;
	public AudioClip m_music;
	public AudioClip m_musicPause;
	public AudioClip m_sndContextHelpPopup;
	public AudioClip m_sndStarReward;
	
	/// <summary>
	/// Fades in at the end of Init and out when the stage is left. Its Finished event drives
	/// TransitionFinished.
	/// </summary>
	private LoadingTransition SpriteLoadingTransition;
	private SpriteScene Scene;
	private SpriteText SpriteLoadingText;
	private Sprite SpriteBackground;
	protected Sprite SpriteMessageReward;
	protected SpriteText SpriteUnloadingTextTwitter;
	private Sprite SpriteLoadingLogo;
	private ResultsPanel ResultsPanel;
	private SocialLoginPanel SocialLoginPanel;
	protected MissionsPanelElements MissionsPanelElements;
	protected RateTheGamePanel RateTheGamePanel;
	protected SlidePanel RateTheGamePanelSlide;
	private HintText HintShop;
	private HintText HintLeftFactions;
	private HintText HintRightFactions;
	private HintText HintPlay;
	private HintText HintMode;
	/// <summary>
	/// Set when the last campaign map is won, so leaving goes to the ending instead of the menu.
	/// </summary>
	private bool DisplayVictory;
	protected bool StarsHaveBeenRewarded;
	/// <summary>
	/// After the first skip tap, CheckSkipTap ignores every later tap.
	/// </summary>
	private bool RewardsSkipped;
	/// <summary>
	/// Set only on device builds, when the rate-the-game cooldown has passed or the player was
	/// never asked. It stays false everywhere else.
	/// </summary>
	private bool PendingMessage;
	/// <summary>
	/// Stylus state from the previous frame. CheckSkipTap uses it to detect a release that follows
	/// a press.
	/// </summary>
	private bool StylusWasDown;

	// Controls
	protected Animator Animator = new Animator(Animator.Default);
	private readonly PanelManager PanelManager = new PanelManager();
	/// <summary>
	/// How long the stylus has been held in the current press. Zero means no press is under way.
	/// </summary>
	protected FixedPoint HoldTime = (FixedPoint)0f;

	// EndGame's name for the shared state (Stage.GetSharedState).
	private SharedState GameData
	{
		get { return GetSharedState(); }
	}

	/// <summary>
	/// The cast holds only when Init built a CampaignResultsPanel, which is whenever
	/// MultiplayerGameType is not Online.
	/// </summary>
	private CampaignResultsPanel CampaignPanel
	{
		get { return (CampaignResultsPanel)ResultsPanel; }
	}

	public ContextHelp Helper { get; protected set; }
	public CommonElements CommonElements { get; private set; }
	public LoginPanelElements LoginPanelElements { get; private set; }
	public SharedPanels SharedPanels { get; private set; }
	
	/// <summary>
	/// Prepares every texture the stage draws at scale 1. Init calls it before any sprite is given
	/// these textures.
	/// </summary>
	protected void InitializeTextures()
	{
		m_texBackground.Prepare(1f);
		m_texLoading.Prepare(1f);
		m_texPureWhite.Prepare(1f);
		m_texBattleTowersLogo.Prepare(1f);
		m_texShareWithFriends.Prepare(1f);
		m_texTapHere.Prepare(1f);
		FastTexture.Prepare(m_texVirality, 1f);
	}

	public override void Init(SpriteScene scene)
	{
		base.Init(scene);
		FixedPoint MinutesPlayed = GameData.TotalSecondsPlayed / (FixedPoint)60f;
		// The factor starts after 5 minutes of play, grows by 2 per extra minute, caps at 20 and
		// is divided by 20. It is 0 up to 5 minutes and 1 from 15 minutes on. For example, 8
		// minutes gives (8 − 5) × 2 = 6, and 6 / 20 = 0.3.
		FixedPoint ShopOffersFactor = FixedMath.Clamp(FixedMath.Min(FixedMath.Max((FixedPoint)0f, (MinutesPlayed - (FixedPoint)5f) * (FixedPoint)2), (FixedPoint)20f) / (FixedPoint)20f, (FixedPoint)0f, (FixedPoint)1f);
		GameData.ShopOffers.Initialize(GameData.ItemManager, GameData.Side, ShopOffersFactor);
		InitializeTextures();
		Scene = scene;
		MissionsPanelElements = PrefabLoader.Instantiate<MissionsPanelElements>(PrefabNames.missionsPanelPrefab, GameData.Side);
		PrefabLoader.Attach(MissionsPanelElements);
		CommonElements = PrefabLoader.Instantiate<CommonElements>(PrefabNames.commonPanelsPrefab, GameData.Side);
		PrefabLoader.Attach(CommonElements);
		LoginPanelElements = PrefabLoader.Instantiate<LoginPanelElements>(PrefabNames.loginPanelManagerPrefab, GameData.Side);
		PrefabLoader.Attach(LoginPanelElements);
		Game.MusicPlayer.clip = m_music;
		Game.MusicPlayer.Play();
		Game.MainServerCommunications.SendPendingStats();
		// The menu and story timers restart for the next session.
		GameData.TotalSecondsMainMenu = (FixedPoint)0f;
		GameData.TotalSecondsStory = (FixedPoint)0f;
		// This try's FPS is frames over seconds, or 30 when no time was recorded, so the division
		// never sees zero.
		FixedPoint FramesPerSecondOfCurrentTry = !(GameData.TotalSecondsPlayed > (FixedPoint)0) ? (FixedPoint)30 : (FixedPoint)GameData.TotalFramesRendered / GameData.TotalSecondsPlayed;
		// The weight of this try grows linearly with play time and reaches 1 at 120 seconds.
		FixedPoint WeightOfCurrentTry = FixedMath.Lerp((FixedPoint)0, (FixedPoint)1f, FixedMath.Clamp(GameData.TotalSecondsPlayed, (FixedPoint)0, (FixedPoint)120) / (FixedPoint)120);
		// With a stored weight below 0.01, this try replaces the average outright instead of
		// dividing by a near-zero weight.
		FixedPoint ShareOfCurrentTry = !(GameData.AverageFPSWeight < (FixedPoint)0.01f) ? FixedMath.Saturate(WeightOfCurrentTry / GameData.AverageFPSWeight) : (FixedPoint)1;
		// Example: 1800 frames in 60 s gives 30 FPS and weight 0.5. With a stored weight of 1 and
		// an average of 40, the share is 0.5, so the new average is 35. The stored weight then
		// saturates at 1.
		GameData.AverageFramesPerSecond = FramesPerSecondOfCurrentTry * ShareOfCurrentTry + GameData.AverageFramesPerSecond * ((FixedPoint)1 - ShareOfCurrentTry);
		GameData.AverageFPSWeight = FixedMath.Saturate(GameData.AverageFPSWeight + WeightOfCurrentTry);
		
		// Spells in battle were bought correctly
		foreach(EMarketplaceItem MarketplaceItem in GameData.SelectedSpellsWithCostsInGold.Keys)
		{
			PMarketplaceItem IMarketplaceItem = (PMarketplaceItem)GameData.ItemManager.Get(MarketplaceItem);
			IMarketplaceItem.TimeBought = DateTime.Now;
		}
		GameData.SelectedSpellsWithCostsInGold.Clear();
		
		SharedPanels = new SharedPanels(this, PanelManager, m_sndMenuClick, 0);
		// When the shared panels report play, SharedPanelsPlayClicked starts the leaving
		// transition.
		SharedPanels.ButtonClickedOrAnimationEnded += SharedPanelsPlayClicked;
		SharedPanels.Initialize(CommonElements, MissionsPanelElements);
		// These four panels are hidden centred half a screen width left of the screen's left edge,
		// at their visible Y. They therefore slide in and out horizontally on this stage.
		SharedPanels.PowerupsPanelForCampaign.HiddenPanelPos = new PosVector((FixedPoint)(-Stage.ScreenWidth / 2), SharedPanels.PowerupsPanelForCampaign.VisiblePanelPos.Y);
		SharedPanels.PowerupsPanelForMultiplayer.HiddenPanelPos = new PosVector((FixedPoint)(-Stage.ScreenWidth / 2), SharedPanels.PowerupsPanelForMultiplayer.VisiblePanelPos.Y);
		SharedPanels.PasswordDialog.HiddenPanelPos = new PosVector((FixedPoint)(-Stage.ScreenWidth / 2), SharedPanels.PasswordDialog.VisiblePanelPos.Y);
		SharedPanels.GlobalGamePanel.HiddenPanelPos = new PosVector((FixedPoint)(-Stage.ScreenWidth / 2), SharedPanels.GlobalGamePanel.VisiblePanelPos.Y);
		
		// Multiplayer results are counted separately for automatch and private-password games. Any
		// result other than Victory counts as a defeat.
		if (GameData.GameType == EGameType.Multiplayer)
		{
			if (!GameData.UsePrivatePassword)
			{
				if (GameData.LastGame == EGameResult.Victory) GameData.TotalAutomatchVictories++; else GameData.TotalAutomatchDefeats++;
			}
			else
			{
				if (GameData.LastGame == EGameResult.Victory) GameData.TotalPrivateVictories++; else GameData.TotalPrivateDefeats++;
			}
		}
		
		// Winning the last campaign map marks that side's campaign complete and makes the leaving
		// transition show the ending.
		bool IsCampaignVictory = GameData.GameType == EGameType.Campaign? GameData.LastGame == EGameResult.Victory : false;
		if (IsCampaignVictory && GameData.MapNumber == Global.Consts.Campaign.BattleMap.LastMapIndex)
		{
			DisplayVictory = true;
			if (GameData.Side == ESide.Order)
			{
				GameData.CompletedLastOrderBattle = true;
			}
			else
			{
				GameData.CompletedLastChaosBattle = true;
			}
		}
		
		// Rewards are stored in GameData before any panel is built, so the reward animation and
		// PublishOpenGraphStats both read the final amounts.
		CalculateRewards();
		
		SpriteBackground = scene.Root.AddSprite();
		SpriteBackground.Texture = m_texBackground;
		SpriteBackground.CenterOnScreen();
		SpriteBackground.Depth = 0;
		
		// The panel type depends on MultiplayerGameType alone, not on GameType.
		if (GameData.MultiplayerGameType == EMultiplayerGameType.Online)
		{
			ResultsPanel = new MultiplayerResultsPanel(this, MissionsPanelElements, CommonElements, null, 0);
		}
		else
		{
			ResultsPanel = new CampaignResultsPanel(this, MissionsPanelElements, CommonElements, null, 0);
		}
		SetupResultsPanel(ResultsPanel);
		
		// The score trackers start only after an online multiplayer victory, seeded with the last
		// known country and city.
		if (GameData.GameType == EGameType.Multiplayer && GameData.MultiplayerGameType == EMultiplayerGameType.Online && GameData.LastGame == EGameResult.Victory)
		{
			string CountryId = GameData.LastKnownDeviceLocationCountry;
			string CityId = GameData.LastKnownDeviceLocationCity;
			Game.GlobalScoreTracker.Initialize(CountryId, CityId, 0);
			Game.PlayersScoreTracker.Initialize(CountryId, CityId, 0);
		}
		
		HintShop = TutorialHints.CreateShopHint(this, GameData, m_texTapHere, CommonElements.FontSmall, 50);
		
		// The faction, play and mode hints exist only for Order. They are created together, so
		// Update's null test on HintLeftFactions covers all four.
		if (GameData.Side == ESide.Order)
		{
			HintLeftFactions = new HintText(this, m_texTapHere, CommonElements.FontSmall, GameData.Texts.Get(Texts.BI_SpriteLeftFactionsHint), 50);
			HintLeftFactions.Initialize();
			HintRightFactions = new HintText(this, m_texTapHere, CommonElements.FontSmall, GameData.Texts.Get(Texts.BI_SpriteRightFactionsHint), 50);
			HintRightFactions.Initialize();
			HintPlay = new HintText(this, m_texTapHere, CommonElements.FontSmall, GameData.Texts.Get(Texts.BI_SpritePlayHint), 50);
			HintPlay.Initialize();
			HintMode = new HintText(this, m_texTapHere, CommonElements.FontSmall, GameData.Texts.Get(Texts.BI_SpriteModeHint), 50);
			HintMode.Initialize();
		}
		
		if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
		{
			if (!Platform.IsUnityEditor)
			{
				// LastAskedToRateTime stores DateTime.ToBinary. The value 0 means the player was
				// never asked, and the test below accepts it explicitly.
				System.DateTime LastAskedToRateTime = System.DateTime.FromBinary(GameData.LastAskedToRateTime);
				double TimeSinceLastRequest = System.DateTime.Now.Subtract(LastAskedToRateTime).TotalSeconds;
				
				PendingMessage = TimeSinceLastRequest > Global.Consts.UI.EndGame.RateTheGameMessageCooldown || GameData.LastAskedToRateTime == 0;
				// The ask time is recorded as soon as the panel is built, so the cooldown restarts
				// even if the player never opens the panel.
				if (ShouldAskToRate())
				{
					GameData.LastAskedToRateTime = System.DateTime.Now.ToBinary();
					RateTheGamePanel = new RateTheGamePanel(this, CommonElements, (FixedPoint)0 * Stage.FixX, (FixedPoint)0 * Stage.FixY, CommonElements.m_texBtnEmpty[0], CommonElements.m_texBtnX, 400, GameData.Texts.Get(Texts.SP_RateTheGame), GameData.Texts.Get(Texts.SP_RateTheGamePressed), GameData.Texts.Get(Texts.SP_RateNow), GameData.Texts.Get(Texts.SP_RemindAgainLater));
					// Closing the rate panel leaves the results just as the menu button would.
					RateTheGamePanel.BtnClose.Click += LeaveResultsClicked;
					RateTheGamePanel.BtnChoice1.Click += RateTheGamePanelBtnChoice1Clicked;
					RateTheGamePanel.BtnChoice2.Click += RateTheGamePanelBtnChoice2Clicked;
					RateTheGamePanel.RelatedButtons.ClickSound = m_sndMenuClick;
					RateTheGamePanelSlide = new SlidePanel(this, CommonElements, (FixedPoint)0 * Stage.FixNoStretch, (FixedPoint)0 * Stage.FixNoStretch, CommonElements.m_texBtnEmpty[4], CommonElements.m_texBtnX, 400, GameData.Texts.Get(Texts.SP_DisplayProgression), GameData.Texts.Get(Texts.SP_DisplayProgressionPressed), GameData.Texts.Get(Texts.SP_Okay));
					RateTheGamePanelSlide.BtnClose.Click += RateTheGamePanelSlideBtnCloseClicked;
					RateTheGamePanelSlide.RelatedButtons.ClickSound = m_sndMenuClick;
				}
				
				// The social login panel is built only on a device for a non-multiplayer victory.
				// Clear removes the Twitter handlers under the same tests, so the two sets of
				// conditions must stay matched.
				if (GameData.LastGame == EGameResult.Victory && GameData.GameType != EGameType.Multiplayer)
				{
					SocialLoginPanel = new SocialLoginPanel(this, CommonElements, LoginPanelElements, 0);
					SocialLoginPanel.BtnClose.Click += LoginPanelClosed;
					SocialLoginPanel.BtnClose.ClickSound = m_sndMenuClick;
					SocialLoginPanel.BtnConnectFacebook.Click += ConnectFacebookClicked;
					SocialLoginPanel.BtnConnectFacebook.ClickSound = m_sndMenuClick;
					SocialLoginPanel.BtnConnectTwitter.Click += ConnectTwitterClicked;
					SocialLoginPanel.BtnConnectTwitter.ClickSound = m_sndMenuClick;
					TwitterManager.loginSucceededEvent += HandleLoginSucceededEvent;
					TwitterManager.loginFailedEvent += HandleLoginFailedEvent;
				}
			}
		}
		
		Helper = new ContextHelp(scene, this, CommonElements.m_texContextHelp, m_sndContextHelpPopup, CommonElements.FontSmall, 40);
		
		bool IsPrivateGame = GameData.UsePrivatePassword;
		GameData.Achievements.Refresh(Game, GameData.Side, IsPrivateGame, (EventHandler)null);
		
		// The loading overlay starts hidden and fully opaque, at depth 100, so it covers the stage
		// whenever it is shown.
		SpriteNode LoadingRoot = scene.Root.CreateOverlay();
		LoadingRoot.Hide();
		LoadingRoot.Opacity = (FixedPoint)1f;
		LoadingRoot.Depth = 100;
		SpriteLoadingTransition = new LoadingTransition(LoadingRoot);
		// Finished fires after both the fade-in and the fade-out. ActionAfterMessage decides
		// whether anything happens.
		SpriteLoadingTransition.Finished += TransitionFinished;
		FrameDrawn += SpriteLoadingTransition.OnFrameDrawn;
		if (GameData.GameType == EGameType.Campaign && GameData.LastGame == EGameResult.Victory)
		{
			// RefreshStars is set only when the win raises the side's won-map count. Replaying a
			// map below the tested threshold raises nothing, and then no banner or leaderboard
			// update follows.
			bool RefreshStars = false;
			if (GameData.Side == ESide.Order)
			{
				if (GameData.MapNumber + 1 >= GameData.WonOrderMaps)
				{
					GameData.WonOrderMaps++; RefreshStars = true;
				}
			}
			else
			{
				if (GameData.MapNumber >= GameData.WonChaosMaps)
				{
					GameData.WonChaosMaps++; RefreshStars = true;
				}
			}
			
			int TotalCompletedMaps = GameData.WonOrderMaps + GameData.WonChaosMaps;
			// The all-maps achievement unlocks only on the win that brings the combined count to
			// exactly 24.
			if (RefreshStars && TotalCompletedMaps == 24)
			{
				GameData.UnlockAllMapsAchievement();
			}
			// This runs on every campaign victory, whether or not the win raised the count.
			GameData.UpdateGameCenterRewardIfNeeded(TotalCompletedMaps);
			if (RefreshStars)
			{
				GameData.ShowGameCenterAchievementCompleteBanner(TotalCompletedMaps);
				GameData.UpdateGameCenterLeaderBoardIfNeeded(TotalCompletedMaps);
			}
		}
		
		SharedPanels.CurrencyBoxes.Visible = true;
		// These values are reset so the next battle starts fresh.
		GameData.GoldSpentOnPowerups = 0;
		GameData.BattleStartType = EBattleStartType.Start;
		
		PublishOpenGraphStats();
		
		GameData.SetDimensionString(Texts.BI_DimensionEndGame);
		GameData.LogEvent(Texts.ST_EndGameReached + GameData.MapNumber + Texts.ST_White + GameData.LastGame);
		GameData.SetGameplayActive(false);
		
		// This fade-in finishes with ActionAfterMessage still None.
		SpriteLoadingTransition.Start(GameData.Side, LoadingTransition.RI.FadeIn);
	}

	private void SetupResultsPanel(ButtonsPanel Panel)
	{
		// The title depends on both the side and whether the battle was won.
		if (GameData.Side == ESide.Order)
		{
			Panel.Title = GameData.LastGame != EGameResult.Victory ? GameData.Texts.Get(Texts.EG_OrderDefeatTitle) : GameData.Texts.Get(Texts.EG_OrderVictoryTitle);
		}
		else
		{
			Panel.Title = GameData.LastGame != EGameResult.Victory ? GameData.Texts.Get(Texts.EG_ChaosDefeatTitle) : GameData.Texts.Get(Texts.EG_ChaosVictoryTitle);
		}
		// The panel sits right-aligned, 10 scaled units in from the right edge. It hides straight
		// below at Y = 600 × FixY, so it slides vertically.
		Panel.VisiblePanelPos = new PosVector((FixedPoint)Stage.ScreenWidth - Panel.SpritePanelBackground.Width / (FixedPoint)2 - (FixedPoint)10 * Stage.FixNoStretch, Panel.VisiblePanelPos.Y);
		Panel.HiddenPanelPos = new PosVector(Panel.VisiblePanelPos.X, (FixedPoint)600 * Stage.FixY);
		// The buttons swap with the result: on a victory, left plays and right goes to the menu;
		// on a defeat, it is the other way round. BackKeyPressed and LoginPanelClosed both depend
		// on this layout.
		if (GameData.LastGame == EGameResult.Victory)
		{
			Panel.BtnLeft.Click += PlayButtonClicked;
			Panel.BtnRight.Click += MenuButtonClicked;
		}
		else
		{
			Panel.BtnLeft.Click += MenuButtonClicked;
			Panel.BtnRight.Click += PlayButtonClicked;
		}
		Panel.RelatedButtons.ClickSound = m_sndMenuClick;
		Panel.SetAppearDelay((FixedPoint)0.3f);
	}

	public override void Clear(SpriteScene scene)
	{
		// These tests mirror the ones under which Init subscribed the Twitter handlers.
		if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
		{
			if (!Platform.IsUnityEditor && GameData.LastGame == EGameResult.Victory && GameData.GameType != EGameType.Multiplayer)
			{
				TwitterManager.loginSucceededEvent -= HandleLoginSucceededEvent;
				TwitterManager.loginFailedEvent -= HandleLoginFailedEvent;
			}
		}
		// Achievement progress is saved before base.Clear tears the stage down.
		GameData.Achievements.SaveAllAchievementsProgressToDB();
		base.Clear(scene);
	}

	private void PublishOpenGraphStats()
	{
		// Nothing is published, and the per-item totals are not updated, unless Facebook is
		// connected.
		if (Game.MainServerCommunications.IsFacebookConnected())
		{
			for (int i = 0; i < GameData.LastBattleMarketItemUses.Length; i += 1)
			{
				if (GameData.LastBattleMarketItemUses[i] != 0)
				{
					GameData.TotalMarketplaceItemUses[i] += GameData.LastBattleMarketItemUses[i];
					int TotalUses = GameData.TotalMarketplaceItemUses[i];
					// An item is published once its total use count passes 5, so the sixth use is
					// the first to publish. After that it is published again in every battle that
					// uses it.
					if (TotalUses > 5)
					{
						EMarketplaceItem MarketplaceItem = (EMarketplaceItem)i;
						// Towers and walls share the "built" story. Types not listed publish
						// nothing.
						switch (Marketplace.GetItemType(MarketplaceItem))
						{
							case EMarketplaceItemType.Warrior:
								Game.OpenGraph.PublishTrained(MarketplaceItem, TotalUses, GameData);
								break;
							case EMarketplaceItemType.Tower:
							case EMarketplaceItemType.Wall:
								Game.OpenGraph.PublishBuilt(MarketplaceItem, TotalUses, GameData);
								break;
							case EMarketplaceItemType.Spell:
								Game.OpenGraph.PublishCast(MarketplaceItem, TotalUses, GameData);
								break;
						}
					}
				}
			}
			if (GameData.RewardDiamonds.Get() != 0)
			{
				// The rewards have not been paid yet during Init, so the pending amount is added
				// to the current stars. For example, 12 stars with 3 pending publishes 15.
				Game.OpenGraph.PublishStars(GameData.PlayerStars.Get() + GameData.RewardDiamonds.Get(), GameData);
			}
		}
	}

	private void ShowCurrencyHelp(SpriteEntity Bar, EHelper HelperType)
	{
		// The sensitive area is a box centred on the bar. Its half-extents are half the bar's size
		// times the CurrencyBox sensitivity multipliers.
		FixedPoint HalfWidth = Bar.Width * (FixedPoint)0.5f * Global.Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult;
		FixedPoint HalfHeight = Bar.Height * (FixedPoint)0.5f * Global.Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult;
		PosVector BarPos = Bar.Position;
		PosVector Distance = new PosVector(FixedMath.Abs(BarPos.X - (FixedPoint)Game.Stylus.PosX), FixedMath.Abs(Bar.Position.Y - (FixedPoint)Game.Stylus.PosY));
		if (Distance.X < HalfWidth && Distance.Y < HalfHeight)
		{
			// The help appears offset by −40 scaled units in Y from the bar.
			PosVector HelpPos = Bar.Position + new PosVector((FixedPoint)0, (FixedPoint)(-40) * Stage.FixNoStretch);
			Helper.Show(new ContextHelp.P(GameData.Texts, GameData.Side, HelperType), HelpPos, true);
			// Cancelling and locking the currency buttons stops the release of this long press
			// from also counting as a click.
			SharedPanels.CurrencyBoxes.RelatedButtons.Cancel();
			SharedPanels.CurrencyBoxes.RelatedButtons.Locked = true;
		}
	}

	private void CheckSkipTap(Stylus Stylus)
	{
		if (RewardsSkipped)
		{
			return;
		}
		// A tap is a release on the frame after a press. The first one pays every pending reward
		// at once and ends the animation. Later taps, even after the animation has finished, are
		// ignored because RewardsSkipped is set.
		if (StylusWasDown && !Stylus.IsDown)
		{
			ShowResultsPanel();
			GiveAllRewards();
			RewardsSkipped = true;
		}
		else
		{
			StylusWasDown = Game.Stylus.IsDown;
		}
	}

	private void UpdateContextHelp(FixedPoint TimePassed)
	{
		if (Game.Stylus.IsDown)
		{
			// A new press, seen while HoldTime is still 0, closes any help left open from the
			// previous press.
			if (HoldTime == (FixedPoint)0f && Helper.IsVisible)
			{
				Helper.Hide();
			}
			// Comparing before and after adding TimePassed makes these checks fire on exactly one
			// frame, the one where the hold crosses ItemHoldDuration.
			bool WasHeldLongEnough = HoldTime > Global.Consts.UI.Helper.ItemHoldDuration;
			HoldTime = HoldTime + TimePassed;
			bool IsHeldLongEnough = HoldTime > Global.Consts.UI.Helper.ItemHoldDuration;
			if (!WasHeldLongEnough)
			{
				if (IsHeldLongEnough)
				{
					ShowPowerupHelp((PowerupsPanel)SharedPanels.PowerupsPanelForCampaign);
					ShowPowerupHelp((PowerupsPanel)SharedPanels.PowerupsPanelForMultiplayer);
					ShowCurrencyHelp((SpriteEntity)SharedPanels.CurrencyBoxes.SpriteGoldBar, EHelper.Gold);
					ShowCurrencyHelp((SpriteEntity)SharedPanels.CurrencyBoxes.SpriteDiamondBar, EHelper.Diamonds);
				}
			}
		}
		else
		{
			// The star bar is checked on release instead, for any press that lasted at least one
			// frame.
			if (HoldTime != (FixedPoint)0)
			{
				ShowCurrencyHelp((SpriteEntity)SharedPanels.CurrencyBoxes.SpriteStarBar, EHelper.Stars);
			}
			HoldTime = (FixedPoint)0f;
		}
		// The help window updates every frame, whether or not anything new was shown.
		Helper.Update(TimePassed);
	}

	private void ShowPowerupHelp(PowerupsPanel panel)
	{
		// Only a visible panel with unlocked buttons can show help, so a panel that is already
		// showing help is skipped until it is unlocked again.
		if (((Panel)panel).IsVisible && !panel.PowerupButtons.Locked)
		{
			Button button = panel.PowerupButtons.HitTest(Game.Stylus.PosX, Game.Stylus.PosY);
			if (button != null)
			{
				// Each button's FloatValue holds its index into Powerups.
				PowerupButton Powerup = panel.Powerups[(int)button.FloatValue];
				// The help appears 60 scaled Y units from the button. The buttons are then
				// cancelled and locked so the release does not buy anything.
				PosVector HelpPos = button.Entity.Position + new PosVector((FixedPoint)0, (FixedPoint)60 * Stage.FixY);
				Helper.Show(new ContextHelp.P(GameData.Texts, GameData.Side, Powerup.EMarketItem), HelpPos, true);
				panel.PowerupButtons.Cancel();
				panel.PowerupButtons.Locked = true;
			}
		}
	}

	public void BackKeyPressed()
	{
		// With no visible panel, for example after HideAll during the leaving transition, the back
		// key does nothing.
		if (PanelManager == null || PanelManager.CurrentPanel == null || !PanelManager.CurrentPanel.IsVisible)
		{
			return;
		}
		if ((object)PanelManager.CurrentPanel == (object)ResultsPanel)
		{
			// This presses the menu button, which SetupResultsPanel put on the right for a victory
			// and on the left for a defeat.
			if (GameData.LastGame == EGameResult.Victory)
			{
				ResultsPanel.BtnRight.PerformClick();
			}
			else
			{
				ResultsPanel.BtnLeft.PerformClick();
			}
		}
		else
		{
			if ((object)PanelManager.CurrentPanel == (object)SocialLoginPanel)
			{
				SocialLoginPanel.BtnClose.PerformClick();
			}
			else
			{
				// Any other panel is handled by SharedPanels' own back logic.
				SharedPanels.BackPressed(this, null);
			}
		}
	}

	private void ReturnToMultiplayer()
	{
		Game.ReturnToMultiplayer(m_musicPause);
	}

	private void PlayButtonClicked(object sender, EventArgs e)
	{
		// The handler requires e to be a ButtonEventArgs.
		ButtonEventArgs ButtonArgs = (ButtonEventArgs)e;
		Button ClickedButton = ButtonArgs.Button;
		// While the social login offer is pending, the clicked button is remembered and the offer
		// is shown. LoginPanelClosed later continues from that button.
		if (IsSocialLoginOfferPending())
		{
			SocialLoginPanel.ClickedMissionsPanelButton = ClickedButton;
			PanelManager.Show((Panel)SocialLoginPanel);
		}
		else
		{
			SharedPanels.PowerupsPanelForCampaign.Refresh();
			Game.GlobalScoreTracker.Cancel();
			Game.DeviceLocationRefresher.RefreshLocationIfNeeded((FixedPoint)300);
			// The first Order campaign map shows the tutorial instead of the power-ups panel.
			if (GameData.Side == ESide.Order && GameData.MapNumber == 0 && GameData.GameType != EGameType.Multiplayer)
			{
				SharedPanels.ShowTutorial(this, null);
			}
			else if (GameData.GameType != EGameType.Multiplayer)
			{
				PanelManager.Show((Panel)SharedPanels.PowerupsPanelForCampaign);
			}
			else
			{
				// Multiplayer asks the server for the turn before showing its own power-ups panel.
				Game.MainServerCommunications.GetTurnOver();
				PanelManager.Show((Panel)SharedPanels.PowerupsPanelForMultiplayer);
			}
		}
	}

	private void CalculateRewards()
	{
		// Gold is computed before diamonds, and StoreRewards saves both together.
		int RewardGold = CalculateRewardGold();
		int RewardDiamonds = CalculateRewardDiamonds();
		StoreRewards(RewardGold, RewardDiamonds);
	}

	private int CalculateRewardGold()
	{
		// Gold grows with the larger of the two damage totals, as (damage × 0.1)^0.75. For
		// example, 10000 damage gives 1000^0.75 ≈ 177.8, which rounds to 178.
		int RewardGold = Mathf.RoundToInt(Mathf.Pow(Mathf.Max(GameData.DamageDoneByPlayerWarriors, GameData.DamageDoneByPlayerBuildings) * 0.1f, 0.75f));
		if (GameData.LastGame == EGameResult.Victory)
		{
			// A victory multiplies the gold by 1.5 and rounds again, so 178 becomes 267.
			RewardGold = Mathf.RoundToInt(RewardGold * 1.5f);
		}
		return RewardGold;
	}

	private int CalculateRewardDiamonds()
	{
		int RewardDiamonds = 0;
		if (GameData.GameType == EGameType.Multiplayer)
		{
			switch (GameData.MultiplayerGameType)
			{
				case EMultiplayerGameType.Local:
				{
					break;
				}
				case EMultiplayerGameType.Online:
				{
					// Online battles: a victory earns 3 diamonds, plus 2 if the battle ran longer
					// than 60 seconds. A defeat earns 1 only if the battle lasted 60 seconds or
					// less. So a 90-second win gives 5, a 45-second loss gives 1, and a 90-second
					// loss gives 0.
					int SecondsPlayed = FixedMath.RoundToInt(GameData.TotalSecondsPlayed);
					bool IsLongBattle = SecondsPlayed > 60;
					if (GameData.LastGame == EGameResult.Victory)
					{
						RewardDiamonds = RewardDiamonds + 3;
						if (IsLongBattle)
						{
							RewardDiamonds = RewardDiamonds + 2;
						}
					}
					else
					{
						if (!IsLongBattle)
						{
							RewardDiamonds = RewardDiamonds + 1;
						}
					}
					break;
				}
				// Private games pay 5 diamonds for a victory and nothing for a defeat. Local games
				// always pay 0.
				case EMultiplayerGameType.Private:
				{
					if (GameData.LastGame == EGameResult.Victory)
					{
						RewardDiamonds = 5;
					}
					break;
				}
			}
		}
		else
		{
			// The campaign pays one diamond per newly completed mission. GiveOneDiamond removes
			// one list entry per diamond, so the count and the list must stay equal.
			RewardDiamonds = GameData.CompletedMissionsList.Count;
		}
		return RewardDiamonds;
	}

	private void StoreRewards(int RewardGold, int RewardDiamonds)
	{
		GameData.RewardGold.Set(RewardGold);
		GameData.RewardDiamonds.Set(RewardDiamonds);
		Game.MainServerCommunications.SaveStatsToDB(Texts.ST_Battle, Texts.ST_Reward, Texts.ST_Victory, Texts.ST_EndGameReached, RewardGold, Texts.ST_Gold);
		// The diamond stats row is tagged Campaign, Online, or Private for any other multiplayer
		// type, local included.
		string Case = GameData.GameType != EGameType.Multiplayer? Texts.ST_Campaign : GameData.MultiplayerGameType != EMultiplayerGameType.Online? Texts.ST_Private : Texts.ST_Online;
		Game.MainServerCommunications.SaveStatsToDB(Texts.ST_Battle, Texts.ST_Reward, Case, Texts.ST_EndGameReached, RewardDiamonds, Texts.ST_Diamonds);
	}
	
	protected void RateTheGamePanelBtnChoice1Clicked(object sender, EventArgs e)
	{
		// The first choice swaps the rate panel for the slide panel, whose confirm button opens
		// Texts.URL_IOSRateItNow.
		PanelManager.HideCurrent();
		// The handler is taken off before it is added, so opening the slide twice does not
		// attach RateNowConfirmed twice.
		RateTheGamePanelSlide.BtnConfirm.Click -= RateNowConfirmed;
		RateTheGamePanelSlide.BtnConfirm.Click += RateNowConfirmed;
		PanelManager.Show((Panel)RateTheGamePanelSlide);
	}

	protected void RateNowConfirmed(object sender, EventArgs e)
	{
		Application.OpenURL(Texts.URL_IOSRateItNow);
		GameData.DontAskToRateAgain = true; // Never ask again after accepting
		// The sender and e are passed on, so they must come from a button click that carries
		// ButtonEventArgs.
		LeaveResultsClicked(sender, e);
	}
	
	protected void RateTheGamePanelBtnChoice2Clicked(object sender, EventArgs e)
	{
		PanelManager.HideCurrent();
		// The second choice reuses the same slide panel, rewriting its title, message and confirm
		// label for feedback.
		RateTheGamePanelSlide.Title = GameData.Texts.Get(Texts.SP_SendFeedback);
		RateTheGamePanelSlide.Message.SetText(GameData.Texts.Get(Texts.SP_SendFeedbackMessage));
		RateTheGamePanelSlide.TextConfirm.Text = GameData.Texts.Get(Texts.SP_Okay);
		RateTheGamePanelSlide.TextConfirm.RefreshModel();
		
		RateTheGamePanelSlide.BtnConfirm.Click -= SendFeedbackConfirmed;
		RateTheGamePanelSlide.BtnConfirm.Click += SendFeedbackConfirmed;
		PanelManager.Show((Panel)RateTheGamePanelSlide);
	}
	
	protected void RateTheGamePanelSlideBtnCloseClicked(object sender, EventArgs e)
	{
		GameData.DontAskToRateAgain = true; // Never ask again after clicking on X
		LeaveResultsClicked(sender, e);
	}

	protected void SendFeedbackConfirmed(object sender, EventArgs e)
	{
		Application.OpenURL(Texts.URL_IOSSendYourFeedBack);
		GameData.DontAskToRateAgain = false; // Keep asking to rate game until user accepted
		LeaveResultsClicked(sender, e);
	}

	private void SharedPanelsPlayClicked(object sender, EventArgs e)
	{
		// The panel manager is closed and locked so nothing can open during the fade-out. Rewards
		// are paid later, in TransitionFinished.
		Game.SoundPlayer.PlayOneShot(m_sndPlayGame);
		PanelManager.CloseAll();
		PanelManager.Lock();
		ActionAfterMessage = EndGame.AfterTransitionAction.PlayAgain;
		StartLeavingTransition();
	}
	
	protected bool ShouldAskToRate()
	{
		// PendingMessage is set only on device builds, so on other platforms this always returns
		// false.
		if (!PendingMessage || GameData.DontAskToRateAgain || GameData.LastGame != EGameResult.Victory || GameData.MapNumber < Global.Consts.UI.EndGame.LowestMapNumToRateTheGame)
		{
			return false;
		}
		return GameData.GameType == EGameType.Campaign;
	}

	private void MenuButtonClicked(object sender, EventArgs e)
	{
		if (ShouldAskToRate())
		{
			// RateTheGamePanel is built in Init exactly when ShouldAskToRate returned true at that
			// time.
			PanelManager.Show((Panel)RateTheGamePanel);
		}
		else
		{
			LeaveResultsClicked(sender, e);
		}
	}
	
	private void LeaveResultsClicked(object sender, EventArgs e)
	{
		ButtonEventArgs ButtonArgs = (ButtonEventArgs)e;
		Button ClickedButton = ButtonArgs.Button;
		// The pending social login offer intercepts leaving in the same way it intercepts play.
		if (IsSocialLoginOfferPending())
		{
			SocialLoginPanel.ClickedMissionsPanelButton = ClickedButton;
			PanelManager.Show((Panel)SocialLoginPanel);
		}
		else
		{
			// A completed campaign goes to the ending; every other case goes back to the menu.
			ActionAfterMessage = !DisplayVictory? EndGame.AfterTransitionAction.BackToMenu : EndGame.AfterTransitionAction.ShowEnding;
			StartLeavingTransition();
			// HideAll runs after the transition has started, leaving no visible panel, which
			// BackKeyPressed then ignores.
			PanelManager.HideAll();
		}
	}

	private string GetFacebookMissionMessage()
	{
		int Map = GameData.MapNumber + 1;
		string MissionSummary = ResultsPanel.GetShareText();
		// Completion percentage is (MapNumber + 1) × 100 over the map count, rounded. With
		// MapNumber 5 and 12 maps, that is 6 × 100 / 12 = 50.
		int Perc = Mathf.RoundToInt(Map * 100.0f / Global.Consts.Campaign.BattleMap.Count);
		bool IsOrder = GameData.Side == ESide.Order;
		string Score = GameData.Texts.Get(IsOrder? Texts.ET_IMessageFacebook2 : Texts.ET_IMessageFacebook1).Replace(Texts.ET_KParameterMessageMap, MissionSummary);
		string Percentage = GameData.Texts.Get(IsOrder? Texts.ET_IMessageFacebook4 : Texts.ET_IMessageFacebook3).Replace(Texts.ET_KParameterMessagePoints, Perc.ToString());
		// The message is the side's mission text with the share summary filled in, a separator,
		// then the side's percentage text.
		return Score + Texts.ST_White + Percentage;
	}
	
	private string GetTwitterMessage()
	{
		int Map = GameData.MapNumber + 1;
		int Perc = Mathf.RoundToInt(Map * 100.0f / Global.Consts.Campaign.BattleMap.Count);
		bool IsOrder = GameData.Side == ESide.Order;
		// This builds the same map and percentage parts as the Facebook message, using the Twitter
		// texts, and appends a line from SocialTexts.
		string Score = GameData.Texts.Get(Texts.ET_IMessageFacebook5).Replace(Texts.ET_KParameterMessageMap, ResultsPanel.GetShareText());
		string Percentage = GameData.Texts.Get(IsOrder? Texts.ET_IMessageFacebook7 : Texts.ET_IMessageFacebook6).Replace(Texts.ET_KParameterMessagePoints, Perc.ToString());
		string UniqueText = SocialTexts.GetMessageFinished();
		return Score + Texts.ST_White + Percentage + Texts.ST_White + UniqueText;
	}
	
	private void StartLeavingTransition()
	{
		// The loading screen, its text and the logo are set up before sharing, so they show during
		// the fade-out.
		SpriteLoadingTransition.Setup(Scene, m_texLoading, true, false, 30);
		SpriteLoadingText = Global.Helper.CreateLoadingText(Scene, GameData.Texts, CommonElements.FontSmall, GameData.Side, (FixedPoint)107f, 20);
		SpriteLoadingLogo = Global.Helper.CreateLoadingLogo(Scene, m_texBattleTowersLogo, (FixedPoint)475f, 20);
		// Sharing applies only to a non-multiplayer victory, which is when the campaign results
		// panel has the two share checkboxes.
		if (GameData.LastGame == EGameResult.Victory && GameData.GameType != EGameType.Multiplayer)
		{
			if (CampaignPanel.FacebookCheckBox.Checked && Game.MainServerCommunications.IsFacebookConnected())
			{
				Dictionary<string, object> action = new Dictionary<string, object>();
				action.Add("game_url", GameData.Texts.Get(Texts.ET_FBGameURL));
				if (!Platform.IsUnityEditor)
				{
					if (Platform.IsUnityAndroid)
					{
						action.Add("app_id", "YOUR_ANDROID_FACEBOOK_APP_ID");
					}
					if (Platform.IsUnityIPhone)
					{
						action.Add("app_id", "YOUR_IOS_FACEBOOK_APP_ID");
					}
				}
				action.Add("action_mission", GameData.Texts.Get(Texts.ET_FBActionMission));
				action.Add("place_mission", GetFacebookMissionMessage());
				action.Add("iam_action", GameData.Side != ESide.Order? Texts.ET_FBIAmActionChaos : Texts.ET_FBIAmActionOrder);
				// No callback is passed, so the outcome of the post is not observed here.
				Facebook.instance.graphRequest("me/battle_towers:mission", Prime31.HTTPVerb.POST, action, (Action<string, object>)null);
				
				MarkFacebookShared();
				// The share flags are saved right after MarkFacebookShared changes them.
				GameData.SaveFlags2ToDB();
				GameData.LogEvent(Texts.ST_FacebookProgress + GameData.MapNumber);
			}
			
			if (CampaignPanel.TwitterCheckBox.Checked && Game.TwitterWrapper.IsLoggedIn())
			{
				Game.TwitterWrapper.SayTweet(GetTwitterMessage());
				MarkTwitterShared();
				GameData.SaveTwitterFlagsToDB();
				GameData.LogEvent(Texts.ST_TwitterProgress + GameData.MapNumber);
			}
		}
		// The fade-out's Finished event reaches TransitionFinished, which acts on
		// ActionAfterMessage.
		SpriteLoadingTransition.Start(GameData.Side, LoadingTransition.RI.FadeOut);
	}
	
	protected void MarkFacebookShared()
	{
		// Achievement progress rises only on the first Facebook share of each map for each side.
		if (GameData.Side == ESide.Order && !GameData.OrderFacebookRewardedMapsArray[GameData.MapNumber])
		{
			GameData.OrderFacebookRewardedMapsArray[GameData.MapNumber] = true;
			Achievement OrderShared = GameData.Achievements.Get(EOrderAchievementType.FacebookShare);
			OrderShared.Progress += 1;
		}
		else if (GameData.Side == ESide.Chaos && !GameData.ChaosFacebookRewardedMapsArray[GameData.MapNumber])
		{
			GameData.ChaosFacebookRewardedMapsArray[GameData.MapNumber] = true;
			Achievement ChaosShared = GameData.Achievements.Get(EChaosAchievementType.FacebookShare);
			ChaosShared.Progress += 1;
		}
	}
	
	protected void MarkTwitterShared()
	{
		// This sets the map's Twitter flag for the current side and raises that side's
		// TwitterShare achievement by one.
		switch (GameData.Side)
		{
			case ESide.Order:
			{
				GameData.OrderTwitterRewardedMapsArray[GameData.MapNumber] = true;
				Achievement OrderShared = GameData.Achievements.Get(EOrderAchievementType.TwitterShare);
				OrderShared.Progress += 1;
				break;
			}
			case ESide.Chaos:
			{
				GameData.ChaosTwitterRewardedMapsArray[GameData.MapNumber] = true;
				Achievement ChaosShared = GameData.Achievements.Get(EChaosAchievementType.TwitterShare);
				ChaosShared.Progress += 1;
				break;
			}
		}
	}
	
	protected void LoadingTransitionClicked(object sender, EventArgs e)
	{
		// Starts the fade-out and plays the click sound.
		SpriteLoadingTransition.Start(GameData.Side, LoadingTransition.RI.FadeOut);
		Game.SoundPlayer.PlayOneShot(m_sndMenuClick);
	}

	private void FacebookLoggedIn()
	{
		// This is the callback passed to LoginToFacebook. If Facebook is still not connected when
		// it runs, nothing changes.
		if (!Game.MainServerCommunications.IsFacebookConnected())
		{
			return;
		}
		// The login bonus of gold and diamonds is paid only once, guarded by
		// FacebookLoginRewarded.
		if (!GameData.FacebookLoginRewarded)
		{
			GameData.PlayerGold.Add(Global.Consts.SocialBonuses.FacebookLoginGold);
			GameData.RecordCurrencyEarned(Global.Consts.SocialBonuses.FacebookLoginGold, false);
			GameData.PlayerDiamonds.Add(Global.Consts.SocialBonuses.FacebookLoginDiamonds);
			GameData.RecordCurrencyEarned(Global.Consts.SocialBonuses.FacebookLoginDiamonds, true);
			Game.MainServerCommunications.SaveStatsToDB(Texts.ST_Battle, Texts.ST_Reward, Texts.ST_Login, Texts.ST_FacebookReward, Global.Consts.SocialBonuses.FacebookLoginGold, Texts.ST_Gold);
			Game.MainServerCommunications.SaveStatsToDB(Texts.ST_Battle, Texts.ST_Reward, Texts.ST_Login, Texts.ST_FacebookReward, Global.Consts.SocialBonuses.FacebookLoginDiamonds, Texts.ST_Diamonds);
			GameData.FacebookLoginRewarded = true;
			Game.SoundPlayer.PlayOneShot(SharedPanels.SharedPanelsElements.m_sndGoldReward);
		}
		SocialLoginPanel.ConnectedToFacebook = true;
		SocialLoginPanel.RefreshFacebook();
		SocialLoginPanel.RefreshTwitter();
		Game.MainServerCommunications.SaveLoginFlags();
		GameData.SaveFlags1ToDB();
		// Setting ShowShareWithFriends keeps the social login offer pending until the panel is
		// closed.
		GameData.ShowShareWithFriends = true;
	}
	
	protected void TwitterLoggedIn()
	{
		// The user argument is not read, so null is passed.
		HandleLoginSucceededEvent((string)null);
	}
	
	/// <summary>
	/// This runs from TwitterManager.loginSucceededEvent, which Init subscribed. The bonus is paid
	/// once, guarded by TwitterLoginRewarded.
	/// </summary>
	private void HandleLoginSucceededEvent(string user)
	{
		Game.RegisterSocialLogin();
		if (!GameData.TwitterLoginRewarded)
		{
			GameData.PlayerGold.Add(Global.Consts.SocialBonuses.TwitterLoginGold);
			GameData.RecordCurrencyEarned(Global.Consts.SocialBonuses.TwitterLoginGold, false);
			GameData.PlayerDiamonds.Add(Global.Consts.SocialBonuses.TwitterLoginDiamonds);
			GameData.RecordCurrencyEarned(Global.Consts.SocialBonuses.TwitterLoginDiamonds, true);
			Game.MainServerCommunications.SaveStatsToDB(Texts.ST_Battle, Texts.ST_Reward, Texts.ST_Login, Texts.ST_TwitterReward, Global.Consts.SocialBonuses.TwitterLoginGold, Texts.ST_Gold);
			Game.MainServerCommunications.SaveStatsToDB(Texts.ST_Battle, Texts.ST_Reward, Texts.ST_Login, Texts.ST_TwitterReward, Global.Consts.SocialBonuses.TwitterLoginDiamonds, Texts.ST_Diamonds);
			GameData.TwitterLoginRewarded = true;
			Game.SoundPlayer.PlayOneShot(SharedPanels.SharedPanelsElements.m_sndGoldReward);
		}
		SocialLoginPanel.ConnectedToTwitter = true;
		SocialLoginPanel.RefreshFacebook();
		SocialLoginPanel.RefreshTwitter();
		GameData.IncrementTwitterLogins();
		GameData.ShowShareWithFriends = true;
	}
	
	protected void HandleLoginFailedEvent(string error)
	{
		GameData.LogTwitterLoginFailure(error);
	}
	
	protected void ConnectFacebookClicked(object sender, EventArgs e)
	{
		// The result arrives later, through the FacebookLoggedIn callback.
		if (!Game.MainServerCommunications.IsFacebookConnected())
		{
			Game.MainServerCommunications.LoginToFacebook(FacebookLoggedIn);
		}
	}
	
	protected void ConnectTwitterClicked(object sender, EventArgs e)
	{
		// The outcome arrives through the TwitterManager events subscribed in Init.
		if (Connectivity.IsThereInternetConnectionAvailable(Game) && !Game.TwitterWrapper.IsLoggedIn())
		{
			Game.TwitterWrapper.Login();
		}
	}

	public void GiveAllRewards()
	{
		ShowResultsPanel();
		// Moving to Finished stops UpdateRewardAnimation from paying anything more.
		SetRewardState(EndGame.RewardState.Finished);
		int RewardGold = GameData.RewardGold.Get();
		if (RewardGold > 0)
		{
			GiveGold(RewardGold);
		}
		int RewardedDiamonds = 0;
		// Each GiveOneDiamond call lowers RewardDiamonds by one, which is what ends this loop.
		while (GameData.RewardDiamonds.Get() > 0)
		{
			GiveOneDiamond();
			RewardedDiamonds = RewardedDiamonds + 1;
		}
		// Persistence is saved only when something was paid, so calling this again once everything
		// is paid saves nothing.
		if (RewardGold > 0 || RewardedDiamonds > 0)
		{
			Game.MainServerCommunications.SavePersistence();
		}
	}
	
	public void LoginPanelClosed(object sender, EventArgs e)
	{
		// The offer exists only after a campaign victory, when BtnLeft is the play button. That
		// path continues the way PlayButtonClicked does for a campaign, and the other button
		// leaves.
		if ((object)SocialLoginPanel.ClickedMissionsPanelButton == (object)ResultsPanel.BtnLeft)
		{
			PanelManager.HideCurrent();
			SharedPanels.PowerupsPanelForCampaign.Refresh();
			if (GameData.Side == ESide.Order && GameData.MapNumber == 0)
			{
				SharedPanels.ShowTutorial(this, null);
			}
			else
			{
				PanelManager.Show((Panel)SharedPanels.PowerupsPanelForCampaign);
			}
		}
		else
		{
			ActionAfterMessage = !DisplayVictory? EndGame.AfterTransitionAction.BackToMenu : EndGame.AfterTransitionAction.ShowEnding;
			StartLeavingTransition();
			PanelManager.HideAll();
		}
		// The connection state is remembered for the share checkboxes. Clearing
		// ShowShareWithFriends ends the offer.
		GameData.LastFacebookBoxChecked = SocialLoginPanel.ConnectedToFacebook;
		GameData.LastTwitterBoxChecked = SocialLoginPanel.ConnectedToTwitter;
		GameData.ShowShareWithFriends = false;
	}

	protected void TransitionFinished(object sender, EventArgs e)
	{
		// A fade-in finishes with None and falls through, so nothing happens. Each of the other
		// cases pays any pending reward before changing scene.
		switch (ActionAfterMessage)
		{
			case EndGame.AfterTransitionAction.PlayAgain:
			{
				GiveAllRewards();
				// The next battle's shop offers start again from factor 0.
				FixedPoint ShopOffersFactor = (FixedPoint)0f;
				GameData.ShopOffers.Initialize(GameData.ItemManager, GameData.Side, ShopOffersFactor);
				GameData.NextStageName = Texts.SN_BattleStage + GameData.Side;
				Game.PrepareSceneChange();
				Game.LoadScene(Texts.SN_BattleStage + GameData.Side);
				break;
			}
			case EndGame.AfterTransitionAction.BackToMenu:
			{
				GiveAllRewards();
				if (GameData.GameType == EGameType.Multiplayer)
				{
					ReturnToMultiplayer();
				}
				else
				{
					// NextStageName names the main menu stage, while the scene loaded is
					// Game.LastGameplaySceneName.
					GameData.NextStageName = Texts.SN_MainMenuStage + GameData.Side;
					Game.PrepareSceneChange();
					Game.MusicPlayer.clip = m_musicPause;
					Game.MusicPlayer.Play();
					Game.LoadScene(Game.LastGameplaySceneName);
				}
				break;
			}
			case EndGame.AfterTransitionAction.ShowEnding:
			{
				GiveAllRewards();
				GameData.NextStageName = Texts.SN_EndingStage + GameData.Side;
				// The ending is loaded directly, without PrepareSceneChange.
				Game.LoadSceneImmediately(Texts.SN_EndingStage + GameData.Side);
				break;
			}
		}
	}

	/// <summary>
	/// Returns true only on the frame Duration completes. On that frame it resets the animator mode
	/// and moves to NextState.
	/// </summary>
	protected bool AdvanceRewardState(FixedPoint TimePassed, FixedPoint Duration, EndGame.RewardState NextState)
	{
		Animator.Advance(TimePassed, Duration);
		if (Animator.IsFinished())
		{
			Animator.Mode = Animator.Default;
			GiveRewardState = NextState;
			return true;
		}
		return false;
	}

	protected void SetRewardState(EndGame.RewardState State)
	{
		// Resetting the mode keeps a repeating animator from carrying over into the new state.
		Animator.Mode = Animator.Default;
		GiveRewardState = State;
	}

	/// <summary>
	/// Moves one diamond from the pending reward to the player and animates the diamond box to the
	/// new total.
	/// </summary>
	private void GiveOneDiamond()
	{
		GameData.RewardDiamonds.Subtract(1);
		GameData.PlayerDiamonds.Add(1);
		GameData.RecordCurrencyEarned(1, true);
		ResultsPanel.DiamondsReward.Value += 1;
		SharedPanels.CurrencyBoxes.CurrencyDiamonds.AnimateTo(Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration, GameData.PlayerDiamonds.Get());
		if (GameData.GameType != EGameType.Multiplayer)
		{
			int Map = GameData.MapNumber;
			// Each diamond completes the first remaining mission in the list, marks it in this
			// map's mission list for the side, and adds one star.
			int MissionIndex = GameData.CompletedMissionsList[0];
			GameData.CompletedMissionsList.Remove(MissionIndex);
			MissionList Missions = GameData.Side != ESide.Order? GameData.ChaosMissionLists[Map] : GameData.OrderMissionLists[Map];
			Missions.Items[MissionIndex].Completed = true;
			ResultsPanel.MissionBars.Complete(MissionIndex);
			GameData.PlayerStars.Add(1);
			int ActualPlayerStars = GameData.PlayerStars.Get();
			GameCenter.UpdateLeaderboards(ActualPlayerStars);
			SharedPanels.CurrencyBoxes.CurrencyStars.AnimateTo(Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration, ActualPlayerStars);
			// A new star can make shop items affordable, so the shops and power-ups are refreshed.
			SharedPanels.ShopPanelCenter.RefreshAll();
			SharedPanels.ShopPanelLeft.RefreshAll();
			SharedPanels.ShopPanelRight.RefreshAll();
			RefreshItemsPowerupSidePanel();
		}
		// Online multiplayer diamonds arrive without the star sound.
		if (GameData.GameType != EGameType.Multiplayer || GameData.MultiplayerGameType != EMultiplayerGameType.Online)
		{
			Game.SoundPlayer.PlayOneShot(m_sndStarReward);
		}
	}

	/// <summary>
	/// Items the player now has enough stars for become available.
	/// </summary>
	private void RefreshItemsPowerupSidePanel()
	{
		EMarketplaceItem[] starsCheckOrder;
		if (GameData.Side == ESide.Order)
		{
			starsCheckOrder = new EMarketplaceItem[8] {EMarketplaceItem.OrderArcher, EMarketplaceItem.OrderHook, EMarketplaceItem.OrderScorpion, EMarketplaceItem.OrderRaider, EMarketplaceItem.OrderFireEasy, EMarketplaceItem.OrderFireMedium, EMarketplaceItem.OrderFireHard, EMarketplaceItem.OrderWall};
		}
		else
		{
			starsCheckOrder = new EMarketplaceItem[8] {EMarketplaceItem.ChaosAlchemist, EMarketplaceItem.ChaosProtectorPins, EMarketplaceItem.ChaosElectro, EMarketplaceItem.ChaosPsycho, EMarketplaceItem.ChaosFountainEasy, EMarketplaceItem.ChaosFountainMedium, EMarketplaceItem.ChaosFountainHard, EMarketplaceItem.ChaosBrick};
		}
		EMarketplaceItem[] useOrder;
		if (GameData.Side == ESide.Order)
		{
			useOrder = new EMarketplaceItem[8] {EMarketplaceItem.OrderArcher, EMarketplaceItem.OrderHook, EMarketplaceItem.OrderScorpion, EMarketplaceItem.OrderRaider, EMarketplaceItem.OrderFireEasy, EMarketplaceItem.OrderFireMedium, EMarketplaceItem.OrderFireHard, EMarketplaceItem.OrderWall};
		}
		else
		{
			useOrder = new EMarketplaceItem[8] {EMarketplaceItem.ChaosAlchemist, EMarketplaceItem.ChaosProtectorPins, EMarketplaceItem.ChaosElectro, EMarketplaceItem.ChaosPsycho, EMarketplaceItem.ChaosFountainEasy, EMarketplaceItem.ChaosFountainMedium, EMarketplaceItem.ChaosFountainHard, EMarketplaceItem.ChaosBrick};
		}
		for (int i = 0; i < Global.Consts.Campaign.MaxPowerups; i += 1)
		{
			EMarketplaceItem MarketplaceItem = starsCheckOrder[i];
			PMarketplaceItem IMarketplaceItem = (PMarketplaceItem)GameData.ItemManager.Get(MarketplaceItem);
			int Cost = IMarketplaceItem.CostInStars;
			// For example, with a cost of 10 and 9 stars the item stays locked and its slot shows
			// 10. The diamond that brings the count to 10 unlocks it, and the slot then shows 0.
			if (GameData.PlayerStars.Get() >= Cost)
			{
				GameData.ItemManager.Get(MarketplaceItem).Available = true;
				SharedPanels.PowerupsPanelForCampaign.Powerups[i].Refresh();
			}
			SharedPanels.PowerupsPanelForCampaign.Powerups[i].CostDiamonds = !GameData.ItemManager.Get(MarketplaceItem).Available? Cost : 0;
			MarketplaceItem = useOrder[i];
			IMarketplaceItem = (PMarketplaceItem)GameData.ItemManager.Get(MarketplaceItem);
			Cost = IMarketplaceItem.CostInStars;
			if (GameData.PlayerStars.Get() >= Cost)
			{
				GameData.ItemManager.Get(MarketplaceItem).Available = true;
			}
		}
	}

	private void GiveGold(int GoldToGive)
	{
		// Also called with 0 on GiveGold frames where the eased amount did not change.
		ResultsPanel.GoldReward.Value += GoldToGive;
		GameData.PlayerGold.Add(GoldToGive);
		GameData.RecordCurrencyEarned(GoldToGive, false);
		GameData.RewardGold.Subtract(GoldToGive);
		SharedPanels.CurrencyBoxes.CurrencyGold.AnimateTo(Global.Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration, GameData.PlayerGold.Get());
		SharedPanels.ShopPanelCenter.RefreshAll();
		SharedPanels.ShopPanelLeft.RefreshAll();
		SharedPanels.ShopPanelRight.RefreshAll();
	}

	private void ShowResultsPanel()
	{
		// The results panel is shown only when no panel is current and it is not already visible.
		// Repeated calls from the state machine, a skip tap or GiveAllRewards therefore change
		// nothing.
		if (PanelManager.CurrentPanel == null && !((Panel)ResultsPanel).IsVisible)
		{
			PanelManager.Show((Panel)ResultsPanel);
			SharedPanels.CurrencyBoxes.Visible = true;
		}
	}

	private void UpdateRewardAnimation(FixedPoint TimePassed)
	{
		switch (GiveRewardState)
		{
			case EndGame.RewardState.InitialDelay:
			{
				AdvanceRewardState(TimePassed, Global.Consts.UI.EndGame.Animations.InitialDelay, EndGame.RewardState.ShowPanel);
				break;
			}
			case EndGame.RewardState.ShowPanel:
			{
				if (AdvanceRewardState(TimePassed, Global.Consts.UI.EndGame.Animations.ShowThePanelDelay, EndGame.RewardState.BeforeDiamonds))
				{
					ShowResultsPanel();
				}
				break;
			}
			case EndGame.RewardState.BeforeDiamonds:
			{
				// With no diamonds to pay, the state moves straight on without waiting out the
				// delay.
				if (GameData.RewardDiamonds.Get() == 0)
				{
					GiveRewardState = EndGame.RewardState.BeforeGold;
				}
				else if (AdvanceRewardState(TimePassed, Global.Consts.UI.EndGame.Animations.BeforeDiamondsReward, EndGame.RewardState.GiveDiamonds))
				{
					// The animator is switched to repeating for the per-diamond delays.
					Animator.Mode = Animator.Repeating;
				}
				break;
			}
			case EndGame.RewardState.GiveDiamonds:
			{
				// This state targets itself, so each finished delay pays one diamond. With 3
				// diamonds, three delays pay one each, and the fourth finds none and moves to
				// BeforeGold.
				if (AdvanceRewardState(TimePassed, Global.Consts.UI.EndGame.Animations.GiveDiamondsDelay, EndGame.RewardState.GiveDiamonds))
				{
					if (GameData.RewardDiamonds.Get() > 0)
					{
						GiveOneDiamond();
					}
					else
					{
						GiveRewardState = EndGame.RewardState.BeforeGold;
					}
				}
				break;
			}
			case EndGame.RewardState.BeforeGold:
			{
				if (AdvanceRewardState(TimePassed, Global.Consts.UI.EndGame.Animations.BeforeGoldDelay, EndGame.RewardState.GiveGold))
				{
					// The gold to count up is captured when the BeforeGold delay ends.
					InitialGoldToBeGiven = GameData.RewardGold.Get();
					if (GameData.RewardGold.Get() != 0)
					{
						Game.SoundPlayer.PlayOneShot(SharedPanels.SharedPanelsElements.m_sndGoldReward);
					}
				}
				break;
			}
			case EndGame.RewardState.GiveGold:
			{
				AdvanceRewardState(TimePassed, Global.Consts.UI.EndGame.Animations.ShowGoldReward, EndGame.RewardState.AfterGold);
				// The paid share is 1 − Remaining^10, so most of the gold arrives early. When
				// Remaining reads 0.8, 0.8^10 ≈ 0.107, and about 89% has been paid. Once the state
				// has moved to AfterGold, the share is 1, so any rounding remainder is paid.
				float PercentageTimePassed = (GiveRewardState != EndGame.RewardState.AfterGold)? 1.0f - Mathf.Pow(Animator.Remaining.ToFloat(), 10.0f) : 1.0f;
				int CurrentTimeGoldToBeGiven = Mathf.RoundToInt(InitialGoldToBeGiven * PercentageTimePassed);
				int ToBeGivenGoldSinceLastUpdate = CurrentTimeGoldToBeGiven - TotalGoldGiven;
				TotalGoldGiven += ToBeGivenGoldSinceLastUpdate;
				GiveGold(ToBeGivenGoldSinceLastUpdate);
				break;
			}
			case EndGame.RewardState.AfterGold:
			{
				AdvanceRewardState(TimePassed, Global.Consts.UI.EndGame.Animations.AfterGoldDelay, EndGame.RewardState.Finished);
				break;
			}
			case EndGame.RewardState.Finished:
			{
				break;
			}
		}
	}

	private void ShowPendingRewardMessage()
	{
		// Pending reward messages are shown only when the loading transition is idle and an
		// on-screen panel other than the message itself is current. Rewards are therefore popped
		// and shown one at a time.
		if (SpriteLoadingTransition.IsIdle() && (object)PanelManager.CurrentPanel != (object)SharedPanels.MessageReward && PanelManager.CurrentPanel != null && PanelManager.CurrentPanel.Position.IsOnScreen())
		{
			PendingReward Reward = Game.PopPendingReward();
			if (Reward != null)
			{
				SharedPanels.MessageReward.SetReward(Reward);
				PanelManager.Show((Panel)SharedPanels.MessageReward);
			}
		}
	}

	public override void Update(SpriteScene scene, FixedPoint TimePassed)
	{
		base.Update(scene, TimePassed);
		UpdateRewardAnimation(TimePassed);
		// Pending reward messages wait until every end-of-battle reward has been paid.
		if (GiveRewardState == EndGame.RewardState.Finished)
		{
			ShowPendingRewardMessage();
		}
		ResultsPanel.Update(TimePassed);
		if (SocialLoginPanel != null)
		{
			if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
			{
				SocialLoginPanel.Update(TimePassed);
			}
		}
		SharedPanels.Update(TimePassed);
		
		if (HintShop != null)
		{
			if (GameData.ShowClickOnShopFirstTime || GameData.ShowClickOnShopOffer)
			{
				// While a shop hint flag is set, the shop hint shows exactly when the results
				// panel does.
				HintShop.Visible = ((Panel)ResultsPanel).IsVisible;
				HintShop.Update(TimePassed);
			}
			else
			{
				HintShop.Hide();
			}
		}
		if (HintLeftFactions != null)
		{
			// The faction hints apply only on map 0, outside multiplayer, while the campaign
			// power-ups panel is on screen. The left page shows the left-faction hint; the right
			// page shows the other three.
			if (GameData.MapNumber == 0 && ((Panel)SharedPanels.PowerupsPanelForCampaign).Position.IsOnScreen() && GameData.GameType != EGameType.Multiplayer)
			{
				if (!SharedPanels.PowerupsPanelForCampaign.IsShowingRightPage())
				{
					HintLeftFactions.SetPosition(((Panel)SharedPanels.PowerupsPanelForCampaign).Position + new PosVector((FixedPoint)(-101) * Stage.FixNoStretch, (FixedPoint)71 * Stage.FixNoStretch));
					HintLeftFactions.Update(TimePassed);
					HintRightFactions.Hide();
					HintPlay.Hide();
					HintMode.Hide();
				}
				else
				{
					HintRightFactions.SetPosition(((Panel)SharedPanels.PowerupsPanelForCampaign).Position + new PosVector((FixedPoint)101 * Stage.FixNoStretch, (FixedPoint)71 * Stage.FixNoStretch));
					HintRightFactions.Update(TimePassed);
					HintPlay.SetPosition(((Panel)SharedPanels.PowerupsPanelForCampaign).Position + new PosVector((FixedPoint)(-106) * Stage.FixNoStretch, (FixedPoint)(-156) * Stage.FixNoStretch));
					HintPlay.Update(TimePassed);
					HintMode.SetPosition(((Panel)SharedPanels.PowerupsPanelForCampaign).Position + new PosVector((FixedPoint)37 * Stage.FixNoStretch, (FixedPoint)(-147) * Stage.FixNoStretch));
					HintMode.Update(TimePassed);
					HintLeftFactions.Hide();
				}
			}
			else
			{
				HintLeftFactions.Hide();
				HintRightFactions.Hide();
				HintPlay.Hide();
				HintMode.Hide();
			}
		}
		if (SpriteLoadingText != null)
		{
			// The loading text and logo follow the transition overlay's visibility.
			SpriteLoadingText.Visible = SpriteLoadingTransition.Root.Visible;
		}
		if (SpriteLoadingLogo != null)
		{
			SpriteLoadingLogo.Visible = SpriteLoadingTransition.Root.Visible;
		}
		// RateTheGamePanelSlide is always built together with RateTheGamePanel, so one null test
		// covers both.
		if (RateTheGamePanel != null)
		{
			RateTheGamePanel.Update(TimePassed);
			RateTheGamePanelSlide.Update(TimePassed);
		}
		// The skip tap is checked every frame, so the first completed tap anywhere, even on a
		// button, pays all rewards at once.
		CheckSkipTap(Game.Stylus);
		UpdateContextHelp(TimePassed);
		// The device's back key, polled each frame as CampaignMap polls it.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackKeyPressed();
		}
	}

	public void OnGUI()
	{
		// Guards against a call arriving before Init has built SharedPanels.
		if (SharedPanels != null)
		{
			SharedPanels.OnGUI();
		}
	}

	/// <summary>
	/// Whether leaving the results goes through the social login offer first: the offer panel
	/// exists only on device builds after a campaign victory, and closing it clears
	/// ShowShareWithFriends, so it is offered until the player has closed it once.
	/// </summary>
	private bool IsSocialLoginOfferPending()
	{
		return SocialLoginPanel != null && GameData.ShowShareWithFriends;
	}

	/// <summary>
	/// Game calls it when the application is paused on this stage (where Battle pauses): the
	/// panels opened over the results (shop, purchase, power-ups, password, social login, rate
	/// the game) and the help window close, so the results panel is shown on resume. While the
	/// leaving transition runs the manager is locked and nothing is shown again.
	/// </summary>
	public void ClosePanelsAndWindows()
	{
		if (PanelManager.CurrentPanel != null && (object)PanelManager.CurrentPanel != (object)ResultsPanel)
		{
			PanelManager.HideAll();
			ShowResultsPanel();
		}
		if (Helper != null && Helper.IsVisible)
		{
			Helper.Hide();
		}
	}

	/// <summary>
	/// Game calls it each frame an external controller is in use on this stage. It changes
	/// nothing.
	/// </summary>
	public void LazyDestroySharedPanels()
	{
	}
}
