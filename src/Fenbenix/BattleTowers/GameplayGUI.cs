/*
 * Runs the in-battle HUD: side-specific panels, resource and warrior counters, spawn, pause and
 * screenshot buttons, an objective timer panel, a screenshot flash, and popups for unlocking,
 * buying currency, rewards, quitting and social login. The constructor only wires the pause menu,
 * so Setup must run before the per-frame C(current, shown, deltaTime, hold), because C and every
 * layout helper read sprites Setup creates. Each frame C updates the popups, copies counts into
 * the counters, steps the ShowHide timers and lays the HUD out for the side. Unlock-panel confirms
 * spend currency through TryPayForItem or TryBuyResource, and back presses and the pause button
 * share OnBackPressed.
 */
namespace Fenbenix.BattleTowers
{
  using System;
  using UnityEngine;

  public sealed partial class GameplayGUI
  {
    protected Game m_game;
    protected Battle m_battle;
    protected BattleResources m_battleResources;
    protected UIPointer m_pointer;

    /// <summary>
    /// m_btnPause is created in Setup only outside the tutorial, so it is null there; the layout
    /// methods then place m_pauseSprite directly instead of moving the button.
    /// </summary>
    protected ICustomButton m_btnPause;
    protected ICustomButton m_btnSpawn;
    protected ICustomButton m_btnScreenshot;

    /// <summary>
    /// Setup builds either the two order panels or the top and side panels, chosen by a side test,
    /// so the other pair stays null and only the layout method for the built pair may run.
    /// </summary>
    protected GuiSprite m_orderPanelLeft;
    protected GuiSprite m_orderPanelRight;
    protected GuiSprite m_chaosTopPanel;
    protected GuiSprite m_chaosSidePanel;

    /// <summary>
    /// Built in Setup only when Global.Defines.IsBattleTowers1 is false, otherwise left null.
    /// </summary>
    private RestartButton m_restartButton;
    private RestartPanel m_restartPanel;

    /// <summary>
    /// Holds the currency and purchase popups and the unlock panel; handlers open panels with Show,
    /// step back with Back, and compare CurrentPanel to toggle a panel that is already on top.
    /// </summary>
    protected PanelManager m_panelManager = new PanelManager();
    protected PauseMenu m_pauseMenu;
    /// <summary>
    /// Created only on Android or iPhone builds outside the editor, so it is null elsewhere;
    /// OnUserLoggedInTwitter, OnBackPressed and the per-frame panel loop check it for null before
    /// use.
    /// </summary>
    protected LoginPanelGUI m_loginPanel;
    protected SuperchargedOfferPanel m_superchargedOfferPanel;
    protected ConfirmationPanel m_quitConfirmPanel;
    protected ScreenshotPanel m_screenshotPanel;
    protected UnlockPanel m_unlockPanel;

    /// <summary>
    /// Starting value comes from the constant table; OpenUnlockPanel and OnCloseUnlockPanelClick
    /// set it when outside the battle intro, and K sets it to true.
    /// </summary>
    protected bool m_hudShown = ConstantTable.Int(8768) != 0;

    /// <summary>
    /// Four independent show/hide timers: gameplay panels feed CalculatePauseScreenPosY, resource
    /// panels feed the currency anchor and the side and top panel slide offsets, and the screenshot
    /// button timer drives that button's slide.
    /// </summary>
    protected ShowHide m_gameplayPanelsVisibility = new ShowHide();
    protected ShowHide m_topPanelsVisibility = new ShowHide();
    protected ShowHide m_resourcePanelsVisibility = new ShowHide();
    protected ShowHide m_screenshotButtonVisibility = new ShowHide();

    /// <summary>
    /// While set, UpdateFlash spends one call clearing it instead of advancing the flash;
    /// OnScreenshotButtonClick reloads it from the table before each capture.
    /// </summary>
    protected bool m_skipFlashFrame = ConstantTable.Int(8772) != 0;
    protected ShowHide m_flashVisibility = new ShowHide();
    /// <summary>
    /// Raised by OnScreenshotButtonClick and cleared by UpdateFlash once the flash timer reports
    /// fully shown.
    /// </summary>
    protected bool m_flashActive;
    /// <summary>
    /// Both requests are consumed together in C once m_screenshot.D() returns true, so a save or
    /// share asked for before the capture is ready waits for it.
    /// </summary>
    protected bool m_screenshotSaveRequested;
    protected bool m_screenshotShareRequested;
    protected ColorOverlay m_flash;

    /// <summary>
    /// Read by CalculatePauseScreenPosY to choose between the bounce curve and the plain quadratic.
    /// </summary>
    protected bool m_showGameplayPanels;
    protected bool m_menuOpen;

    /// <summary>
    /// Starting item comes from the table; SuperchargedItem or set_C replace it, and
    /// CreateSuperchargedOfferPanel and OnBuySuperchargedClick read it.
    /// </summary>
    protected EMarketplaceItem m_superchargedItem = (EMarketplaceItem)ConstantTable.Int(8776);

    protected CommonResourceCountText m_firstResourceText;
    protected StatusWidget m_statusWidget;
    protected CommonResourceCountText m_secondResourceText;
    protected CommonResourceCountText m_firstWarriorText;
    protected CommonResourceCountText m_secondWarriorText;
    protected CommonResourceCountText m_thirdWarriorText;

    protected GuiSprite m_pauseSprite;
    protected GuiSprite m_spawnSprite;

    protected BattleMarketplace m_marketplace;
    protected CountdownOverlay m_countdown;

    /// <summary>
    /// Recomputed by UpdateWarriorPurchaseTexts from the marketplace and the item manager each time
    /// it runs.
    /// </summary>
    protected bool m_firstWarriorPurchased;
    protected bool m_secondWarriorPurchased;
    protected bool m_thirdWarriorPurchased;

    protected ShowHide m_objectivePanelVisibility = new ShowHide();
    /// <summary>
    /// Target state for the objective panel; UpdateTimeOrderScreenPosition moves
    /// m_objectivePanelVisibility toward it, and set_H writes it.
    /// </summary>
    protected bool m_showObjectivePanel;
    protected GuiSprite m_objectivePanel;
    protected TextLabel m_objectiveText;
    /// <summary>
    /// Last seconds value written into m_objectiveText; it starts at 0, so a first
    /// UpdateObjectiveTimer call with 0 leaves the text as Setup left it.
    /// </summary>
    protected int m_shownTime;

    protected ScreenshotGUI m_screenshot;

    /// <summary>
    /// Starting values come from the table; OpenUnlockPanel, OnCloseUnlockPanelClick and
    /// OnRewardConfirmClick set the first three as a group, and UpdateScreenshotButton reads the
    /// screenshot flag.
    /// </summary>
    protected bool m_spawnButtonActive = ConstantTable.Int(8780) != 0;
    protected bool m_pauseButtonActive = ConstantTable.Int(8784) != 0;
    protected bool m_screenshotButtonActive = ConstantTable.Int(8788) != 0;
    protected bool m_resourceTextsActive = ConstantTable.Int(8792) != 0;

    protected ConfirmationPanel m_noDiamondsPanel;
    protected ConfirmationPanel m_noGoldPanel;
    protected PurchasePanel m_goldPurchasePanel;
    protected PurchasePanel m_diamondPurchasePanel;
    protected RewardPanel m_rewardPanel;

    /// <summary>
    /// Defaults to the current local time, which fails the strict later-than-now test in Setup, so
    /// no offer counts as running until LoadOfferExpiry loads a saved expiry.
    /// </summary>
    protected DateTime m_offerValidUntil = DateTime.Now;

    protected AudioClip m_sndMenuClick;

    /// <summary>
    /// Creates the countdown overlay here so Setup can configure it; the pause menu exists only
    /// outside the tutorial, so PauseMenu returns null during the tutorial.
    /// </summary>
    public GameplayGUI(Game game, Battle battle, AudioClip menuClickSound, BattleResources battleResources, UIPointer pointer)
    {
      m_game = game;
      m_battle = battle;
      m_sndMenuClick = menuClickSound;
      m_battleResources = battleResources;
      m_pointer = pointer;

      m_countdown = new CountdownOverlay();

      if (!m_battle.IsTutorial())
      {
        m_pauseMenu = new PauseMenu(battle, battle.MissionElements, battle.CommonElements, null, ConstantTable.Int(8796));
        m_pauseMenu.RelatedButtons.Sound = battle.m_sndMenuClick;
        // The left button leads to the quit confirmation and the right one resumes through
        // OnResumeClick, which does nothing unless the battle is paused.
        m_pauseMenu.BtnLeft.clicked += OnQuitClick;
        m_pauseMenu.BtnRight.clicked += OnResumeClick;
        m_pauseMenu.SetScale((Scalar)ConstantTable.Float(8800));
      }
    }

    /// <summary>
    /// Reads the static Game.Wrappers, not the instance held in m_game.
    /// </summary>
    private GameWrappers Wrappers
    {
      get { return Game.Wrappers; }
    }

    public PauseMenu PauseMenu
    {
      get { return m_pauseMenu; }
    }

    public SuperchargedOfferPanel SuperchargedOfferPanel
    {
      get { return m_superchargedOfferPanel; }
      set { m_superchargedOfferPanel = value; }
    }

    public ConfirmationPanel QuitConfirmPanel
    {
      get { return m_quitConfirmPanel; }
      set { m_quitConfirmPanel = value; }
    }

    public ScreenshotPanel ScreenshotPanel
    {
      get { return m_screenshotPanel; }
      set { m_screenshotPanel = value; }
    }

    public UnlockPanel UnlockPanel
    {
      get { return m_unlockPanel; }
    }

    public bool HudShown
    {
      get { return m_hudShown; }
      set { m_hudShown = value; }
    }

    public ShowHide GameplayPanelsVisibility
    {
      get { return m_gameplayPanelsVisibility; }
      set { m_gameplayPanelsVisibility = value; }
    }

    public ShowHide TopPanelsVisibility
    {
      get { return m_topPanelsVisibility; }
      set { m_topPanelsVisibility = value; }
    }

    public ShowHide ResourcePanelsVisibility
    {
      get { return m_resourcePanelsVisibility; }
      set { m_resourcePanelsVisibility = value; }
    }

    public bool MenuOpen
    {
      get { return m_menuOpen; }
      set { m_menuOpen = value; }
    }

    public EMarketplaceItem SuperchargedItem
    {
      get { return m_superchargedItem; }
      set { m_superchargedItem = value; }
    }

    public CommonResourceCountText FirstResourceText
    {
      get { return m_firstResourceText; }
    }

    public CommonResourceCountText SecondResourceText
    {
      get { return m_secondResourceText; }
      set { m_secondResourceText = value; }
    }

    public CommonResourceCountText FirstWarriorText
    {
      get { return m_firstWarriorText; }
    }

    public CommonResourceCountText SecondWarriorText
    {
      get { return m_secondWarriorText; }
    }

    public CommonResourceCountText ThirdWarriorText
    {
      get { return m_thirdWarriorText; }
    }

    public BattleMarketplace BattleMarketplace
    {
      get { return m_marketplace; }
    }

    public CountdownOverlay Countdown
    {
      get { return m_countdown; }
      set { m_countdown = value; }
    }

    public bool FirstWarriorPurchased
    {
      get { return m_firstWarriorPurchased; }
      set { m_firstWarriorPurchased = value; }
    }

    public bool SecondWarriorPurchased
    {
      get { return m_secondWarriorPurchased; }
      set { m_secondWarriorPurchased = value; }
    }

    public bool ThirdWarriorPurchased
    {
      get { return m_thirdWarriorPurchased; }
      set { m_thirdWarriorPurchased = value; }
    }

    public ShowHide ObjectivePanelVisibility
    {
      get { return m_objectivePanelVisibility; }
      set { m_objectivePanelVisibility = value; }
    }

    public bool ShowObjectivePanel
    {
      get { return m_showObjectivePanel; }
      set { m_showObjectivePanel = value; }
    }

    public GuiSprite ObjectivePanel
    {
      get { return m_objectivePanel; }
      set { m_objectivePanel = value; }
    }

    public TextLabel ObjectiveText
    {
      get { return m_objectiveText; }
      set { m_objectiveText = value; }
    }

    public bool SpawnButtonActive
    {
      get { return m_spawnButtonActive; }
      set { m_spawnButtonActive = value; }
    }

    public bool PauseButtonActive
    {
      get { return m_pauseButtonActive; }
      set { m_pauseButtonActive = value; }
    }

    public bool ScreenshotButtonActive
    {
      get { return m_screenshotButtonActive; }
      set { m_screenshotButtonActive = value; }
    }

    public bool ResourceTextsActive
    {
      get { return m_resourceTextsActive; }
      set { m_resourceTextsActive = value; }
    }

    public RewardPanel RewardPanel
    {
      get { return m_rewardPanel; }
      set { m_rewardPanel = value; }
    }

    // Names Battle and the tutorial use (accessor style of A/OD.cs).
    [System.Runtime.CompilerServices.SpecialName]
    public BattleMarketplace get_C()
    {
      return m_marketplace;
    }

    public BattleMarketplace Marketplace
    {
      get { return m_marketplace; }
    }

    /// <summary>
    /// Forwards to UpdateObjectiveTimer, so the label is rebuilt only when the second count
    /// changes.
    /// </summary>
    public void C(int seconds)
    {
      UpdateObjectiveTimer(seconds);
    }

    public void D(GuiContext context)
    {
      Setup(context);
    }

    /// <summary>
    /// A stored value of 0 means no saved expiry, and m_offerValidUntil keeps its previous value;
    /// otherwise DateTime.FromBinary turns the stored 64-bit form back into a DateTime, kind
    /// included.
    /// </summary>
    public void LoadOfferExpiry()
    {
      if (m_game.SharedState.TrippleOfferValidUntil != 0L)
      {
        m_offerValidUntil = DateTime.FromBinary(m_game.SharedState.TrippleOfferValidUntil);
      }
    }

    /// <summary>
    /// Caches the last count so the label is rebuilt at most once per distinct value: calls with
    /// 65, 65 and 64 rebuild twice. The text joins a localized label, a separator string and the
    /// helper's minute form of the seconds.
    /// </summary>
    public void UpdateObjectiveTimer(int seconds)
    {
      if (seconds != m_shownTime)
      {
        m_objectiveText.Text = m_battle.Game.SharedState.Texts.Get(StringTable.Get(7543)) + StringTable.Get(3527) +
                               Global.Helper.GetTimeInMinutes(seconds);
        m_objectiveText.UpdateLayout();
        m_objectiveText.Rebuild();
        m_shownTime = seconds;
      }
    }

    /// <summary>
    /// Not called from Setup, so the offer panel stays null until this runs; the per-frame loop in
    /// C skips it while null. The item is passed to the constructor and also assigned to Item
    /// afterwards.
    /// </summary>
    public void CreateSuperchargedOfferPanel()
    {
      m_superchargedOfferPanel = new SuperchargedOfferPanel(m_battle, m_battle.CommonElements, ConstantTable.Int(7392),
        m_battle.ShopElements, m_superchargedItem);
      m_superchargedOfferPanel.Item = m_superchargedItem;
      m_superchargedOfferPanel.BtnClose.clicked += OnCloseSuperchargedOfferClick;
      m_superchargedOfferPanel.BtnBuyWithDiamonds.Button.clicked += OnBuySuperchargedClick;
    }

    /// <summary>
    /// Order of steps: diamonds are taken and the spend tracked, the item is recorded as last
    /// purchased, the marketplace refreshes so its entries see the new balance, the battle applies
    /// the offer, and the close handler then hides the panel and moves the countdown on.
    /// </summary>
    protected void OnBuySuperchargedClick(object sender, EventArgs args)
    {
      m_game.SharedState.PlayerDiamonds.Decrease(Global.Consts.Battle.SuperchargedOffer.CostDiamonds);
      Wrappers.TrackSpending(Global.Consts.Battle.SuperchargedOffer.CostDiamonds, ConstantTable.Int(7396) != 0);
      PurchaseState.LastPurchasedItem = m_superchargedItem;
      m_marketplace.Refresh();
      m_battle.ApplySuperchargedOffer(m_superchargedItem);
      OnCloseSuperchargedOfferClick(this, null);
    }

    /// <summary>
    /// Writes the countdown's State from the table and then calls OnStateChanged directly, so the
    /// countdown reacts to the new state at once.
    /// </summary>
    protected void OnCloseSuperchargedOfferClick(object sender, EventArgs args)
    {
      m_superchargedOfferPanel.Visible = ConstantTable.Int(7400) != 0;
      m_countdown.State = (CountdownOverlay.KJ)ConstantTable.Int(7404);
      m_countdown.OnStateChanged(this, null);
    }

    /// <summary>
    /// Sets both the panel and its label alpha from table values; UpdateTimeOrderScreenPosition
    /// calls this only after the hide timer reports fully hidden, and calls
    /// ShowObjectivePanelContent before a show starts.
    /// </summary>
    public void HideObjectivePanelContent()
    {
      m_objectivePanel.Alpha = (Scalar)ConstantTable.Float(7408);
      m_objectiveText.Alpha = (Scalar)ConstantTable.Float(7412);
    }

    public void ShowObjectivePanelContent()
    {
      m_objectivePanel.Alpha = (Scalar)ConstantTable.Float(7416);
      m_objectiveText.Alpha = (Scalar)ConstantTable.Float(7420);
    }

    /// <summary>
    /// Runs each frame from C. When showing, the timer is stepped only until it reports shown; when
    /// hiding, it is stepped until hidden and the content alphas are set once that is reached. The
    /// position is recomputed on every call either way.
    /// </summary>
    public void UpdateTimeOrderScreenPosition(Scalar deltaTime)
    {
      if (m_showObjectivePanel)
      {
        if (!m_objectivePanelVisibility.IsShown())
        {
          ShowObjectivePanelContent();
          Scalar durationToShow = Global.Consts.UI.ObjectivePanel.ShowTimeOrder;
          m_objectivePanelVisibility.Show(deltaTime, durationToShow);
        }
      }
      else if (!m_objectivePanelVisibility.IsHidden())
      {
        Scalar durationToHide = Global.Consts.UI.ObjectivePanel.HideTimeOrder;
        m_objectivePanelVisibility.Hide(deltaTime, durationToHide);
        if (m_objectivePanelVisibility.IsHidden())
        {
          HideObjectivePanelContent();
        }
      }

      m_objectivePanel.ScreenPos = CalculatePanelPos();
      // The label sits at the panel's position plus a fixed x offset from the table and a y offset
      // that is a table fraction of the panel height, so it follows the panel's slide.
      m_objectiveText.ScreenPos = CalculatePanelPos() +
        new ScreenPoint((Scalar)ConstantTable.Int(7424),
          m_objectivePanel.Height * (Scalar)ConstantTable.Int(7428) / (Scalar)ConstantTable.Int(7432));
    }

    /// <summary>
    /// The x position is a per-side table value; the y position is a table base plus the slide
    /// offset from ReleaseScreenPosY, and both are scaled by Stage.FixNoStretch. Each call reads
    /// the timer afresh, so the panel and label calls in the same frame agree.
    /// </summary>
    protected ScreenPoint CalculatePanelPos()
    {
      return (int)m_game.SharedState.Side != ConstantTable.Int(7436)
        ? new ScreenPoint((Scalar)ConstantTable.Int(7448) * Stage.FixNoStretch,
          ((Scalar)ConstantTable.Float(7452) + ReleaseScreenPosY()) * Stage.FixNoStretch)
        : new ScreenPoint((Scalar)ConstantTable.Int(7440) * Stage.FixNoStretch,
          ((Scalar)ConstantTable.Float(7444) + ReleaseScreenPosY()) * Stage.FixNoStretch);
    }

    /// <summary>
    /// While showing, the first ExtractPhase of progress rises quadratically to MaxOffset, then a
    /// sine bump dips by BumpOffset and returns. With ExtractPhase 0.5 and progress 0.25, phase is
    /// 0.5 and the offset is a quarter of MaxOffset. The two curves meet at MaxOffset where the
    /// bump starts, since sin 0 is 0. Hiding uses MaxOffset times progress squared.
    /// </summary>
    protected Scalar ReleaseScreenPosY()
    {
      Scalar progress = m_objectivePanelVisibility.Progress;
      if (m_showObjectivePanel)
      {
        if (m_objectivePanelVisibility.Progress < Global.Consts.UI.ObjectivePanel.ExtractPhase)
        {
          Scalar phase = progress / Global.Consts.UI.ObjectivePanel.ExtractPhase;
          return Global.Consts.UI.ObjectivePanel.MaxOffset * phase * phase;
        }

        // bounceTime is 0 at ExtractPhase and grows toward 1 as progress nears the table value in
        // the denominator; at its midpoint sin(π/2) is 1, so the offset reaches MaxOffset minus
        // BumpOffset there.
        Scalar bounceTime = (progress - Global.Consts.UI.ObjectivePanel.ExtractPhase) /
                            ((Scalar)ConstantTable.Float(7456) - Global.Consts.UI.ObjectivePanel.ExtractPhase);
        return Global.Consts.UI.ObjectivePanel.MaxOffset -
               Global.Consts.UI.ObjectivePanel.BumpOffset * MathEx.Sin(bounceTime * MathEx.Pi);
      }

      return Global.Consts.UI.ObjectivePanel.MaxOffset * progress * progress;
    }

    /// <summary>
    /// Same extract-then-bounce curve as ReleaseScreenPosY, built from the Pause constants and
    /// m_gameplayPanelsVisibility, with every branch scaled by Stage.FixNoStretch.
    /// </summary>
    protected Scalar CalculatePauseScreenPosY()
    {
      if (m_showGameplayPanels)
      {
        if (m_gameplayPanelsVisibility.Progress < Global.Consts.UI.Pause.ExtractPhase)
        {
          Scalar phase = m_gameplayPanelsVisibility.Progress / Global.Consts.UI.Pause.ExtractPhase;
          return Global.Consts.UI.Pause.MaxOffset * phase * phase * Stage.FixNoStretch;
        }

        Scalar bounceTime = (m_gameplayPanelsVisibility.Progress - Global.Consts.UI.Pause.ExtractPhase) /
                            ((Scalar)ConstantTable.Float(7460) - Global.Consts.UI.Pause.ExtractPhase);
        return (Global.Consts.UI.Pause.MaxOffset -
                Global.Consts.UI.Pause.BumpOffset * MathEx.Sin(bounceTime * MathEx.Pi)) * Stage.FixNoStretch;
      }

      return Global.Consts.UI.Pause.MaxOffset * m_gameplayPanelsVisibility.Progress *
             m_gameplayPanelsVisibility.Progress * Stage.FixNoStretch;
    }

    /// <summary>
    /// Anchor point for the order layout: x is the summed width of both order panels over a table
    /// divisor, and y moves from a panel-height-based hidden value to a scaled shown value. It
    /// reads m_orderPanelLeft and m_orderPanelRight, so it only works for the side that built them.
    /// </summary>
    protected ScreenPoint CalculateInGameCurrencyPosition()
    {
      Scalar hiddenY = m_orderPanelLeft.Height / (Scalar)ConstantTable.Int(7464);
      Scalar shownY = (Scalar)ConstantTable.Int(7468) * Stage.FixY;
      // The progress is raised to a table power before the lerp; with an exponent of 2, progress
      // 0.5 gives t 0.25, so the anchor has moved a quarter of the way from hiddenY to shownY.
      Scalar t = MathEx.Pow(m_resourcePanelsVisibility.Progress, (Scalar)ConstantTable.Int(7472));
      return new ScreenPoint((m_orderPanelLeft.Width + m_orderPanelRight.Width) / (Scalar)ConstantTable.Int(7476),
        MathEx.Lerp(hiddenY, shownY, t));
    }

    /// <summary>
    /// Normalises value between inMin and inMax (note inMax comes first in the parameter list),
    /// reshapes t with a quadratic built from three table values, then maps it onto outMin..outMax.
    /// inMax equal to inMin divides by zero.
    /// </summary>
    protected Scalar MapEaseOut(Scalar value, Scalar inMax, Scalar inMin, Scalar outMax, Scalar outMin)
    {
      Scalar t = (value - inMin) / (inMax - inMin);
      t = (Scalar)ConstantTable.Float(7480) -
          ((Scalar)ConstantTable.Float(7484) - t) * ((Scalar)ConstantTable.Float(7488) - t);
      Scalar result = outMin + (outMax - outMin) * t;
      return result;
    }

    /// <summary>
    /// Squares the normalised position: a value halfway between inMin and inMax gives t 0.5, then
    /// 0.25, so the result is outMin plus a quarter of (outMax - outMin).
    /// </summary>
    protected Scalar MapEaseIn(Scalar value, Scalar inMax, Scalar inMin, Scalar outMax, Scalar outMin)
    {
      Scalar t = (value - inMin) / (inMax - inMin);
      t = t * t;
      Scalar result = outMin + (outMax - outMin) * t;
      return result;
    }

    /// <summary>
    /// Straight interpolation: value 3 with inMin 2 and inMax 6 gives t 0.25, and with outMin 0 and
    /// outMax 100 the result is 25.
    /// </summary>
    protected Scalar MapLinear(Scalar value, Scalar inMax, Scalar inMin, Scalar outMax, Scalar outMin)
    {
      Scalar t = (value - inMin) / (inMax - inMin);
      Scalar result = outMin + (outMax - outMin) * t;
      return result;
    }

    /// <summary>
    /// Horizontal slide of the top panel: a table constant minus the eased resource-panel progress
    /// raised to a table power, times the panel width. UpdateInGameUIPositions adds the same offset
    /// to the warrior texts, spawn sprite and status widget, so they all move with the panel.
    /// </summary>
    protected Scalar CalculateChaosTopPanelOffset()
    {
      Scalar width = m_chaosTopPanel.Width;
      Scalar offset = ((Scalar)ConstantTable.Int(7492) -
                       MathEx.Pow(m_resourcePanelsVisibility.EasedProgress, (Scalar)ConstantTable.Float(7496))) * width;
      return offset;
    }

    protected Scalar CalculateChaosSidePanelOffset()
    {
      // Uses the negated width, so the side panel's offset has the opposite sign to the top
      // panel's for the same progress.
      Scalar width = -m_chaosSidePanel.Width;
      Scalar offset = ((Scalar)ConstantTable.Int(7500) -
                       MathEx.Pow(m_resourcePanelsVisibility.EasedProgress, (Scalar)ConstantTable.Float(7504))) * width;
      return offset;
    }

    protected ScreenPoint CalculateChaosSidePanelPos()
    {
      // The x position floors half-ish of the panel width (a table divisor) before adding the
      // slide offset, which keeps the resting x on whole units; CalculateFirstResourcePos and
      // CalculateSecondResourcePos anchor on the resulting ScreenPos.
      return new ScreenPoint(
        (Scalar)MathEx.Floor(m_chaosSidePanel.Width / (Scalar)ConstantTable.Int(7508)) + CalculateChaosSidePanelOffset(),
        m_chaosSidePanel.Height / (Scalar)ConstantTable.Int(7512));
    }

    protected ScreenPoint CalculateChaosTopPanelPos()
    {
      return new ScreenPoint(
        (Scalar)Stage.ScreenWidth - m_chaosTopPanel.Width / (Scalar)ConstantTable.Int(7516) + CalculateChaosTopPanelOffset(),
        m_chaosTopPanel.Height / (Scalar)ConstantTable.Int(7520));
    }

    /// <summary>
    /// Chooses three item and warrior pairs by side from the table, sets the three purchased flags
    /// through IsWarriorPurchased, and shows or hides each warrior counter. It runs from Setup,
    /// after each successful TryPayForItem and every frame from C.
    /// </summary>
    protected void UpdateWarriorPurchaseTexts()
    {
      if ((int)m_game.SharedState.Side == ConstantTable.Int(7540))
      {
        m_firstWarriorPurchased = IsWarriorPurchased((EMarketplaceItem)ConstantTable.Int(7544), (EWarrior)ConstantTable.Int(7548));
        m_secondWarriorPurchased = IsWarriorPurchased((EMarketplaceItem)ConstantTable.Int(7552), (EWarrior)ConstantTable.Int(7556));
        m_thirdWarriorPurchased = IsWarriorPurchased((EMarketplaceItem)ConstantTable.Int(7560), (EWarrior)ConstantTable.Int(7564));
      }
      else
      {
        m_firstWarriorPurchased = IsWarriorPurchased((EMarketplaceItem)ConstantTable.Int(7568), (EWarrior)ConstantTable.Int(7572));
        m_secondWarriorPurchased = IsWarriorPurchased((EMarketplaceItem)ConstantTable.Int(7576), (EWarrior)ConstantTable.Int(7580));
        m_thirdWarriorPurchased = IsWarriorPurchased((EMarketplaceItem)ConstantTable.Int(7584), (EWarrior)ConstantTable.Int(7588));
      }

      if (m_firstWarriorText != null && m_firstWarriorPurchased)
      {
        m_firstWarriorText.Show();
      }
      else
      {
        m_firstWarriorText.Hide();
      }

      if (m_secondWarriorText != null && m_secondWarriorPurchased)
      {
        m_secondWarriorText.Show();
      }
      else
      {
        m_secondWarriorText.Hide();
      }

      if (m_thirdWarriorText != null && m_thirdWarriorPurchased)
      {
        m_thirdWarriorText.Show();
      }
      else
      {
        m_thirdWarriorText.Hide();
      }
    }

    /// <summary>
    /// Must run once before the first C call. It builds the side panels, counters, pause and spawn
    /// sprites and buttons, countdown, quit and screenshot panels, marketplace, objective panel,
    /// flash overlay, mobile login panel, unlock panel and currency popups, wiring each button to
    /// its handler here.
    /// </summary>
    public void Setup(GuiContext context)
    {
      if ((int)m_game.SharedState.Side == ConstantTable.Int(7592))
      {
        m_orderPanelLeft = context.Sprites.Create();
        m_orderPanelLeft.Texture = m_battle.m_texAllGUIPics[ConstantTable.Int(7596)];
        m_orderPanelLeft.SetNativeSize();
        // The native texture size is scaled by FixX horizontally and FixNoStretch vertically, and
        // the x position is the leftover screen width divided by a table value, so it follows the
        // scaled width.
        m_orderPanelLeft.Width *= Stage.FixX;
        m_orderPanelLeft.Height *= Stage.FixNoStretch;
        m_orderPanelLeft.ScreenPos = new ScreenPoint(
          ((Scalar)Stage.ScreenWidth - m_orderPanelLeft.Width) / (Scalar)ConstantTable.Float(7600),
          m_orderPanelLeft.Height / (Scalar)ConstantTable.Float(7604));
        m_orderPanelLeft.Layer = ConstantTable.Int(7608);

        m_orderPanelRight = context.Sprites.Create();
        m_orderPanelRight.Texture = m_battle.m_texAllGUIPics[ConstantTable.Int(7612)];
        m_orderPanelRight.SetNativeSize();
        m_orderPanelRight.Width *= Stage.FixX;
        m_orderPanelRight.Height *= Stage.FixNoStretch;
        m_orderPanelRight.ScreenPos = new ScreenPoint(
          ((Scalar)Stage.ScreenWidth + m_orderPanelRight.Width) / (Scalar)ConstantTable.Float(7616),
          m_orderPanelRight.Height / (Scalar)ConstantTable.Float(7620));
        m_orderPanelRight.Layer = ConstantTable.Int(7624);
      }
      else
      {
        m_chaosTopPanel = context.Sprites.Create();
        m_chaosTopPanel.Texture = m_battle.m_texAllGUIPics[ConstantTable.Int(7628)];
        // These panels use SetScaledSize instead of native size with manual scaling, and their
        // positions come from the slide helpers, so they start at the offset the resource-panel
        // timer gives.
        m_chaosTopPanel.SetScaledSize();
        m_chaosTopPanel.ScreenPos = CalculateChaosTopPanelPos();
        m_chaosTopPanel.Layer = ConstantTable.Int(7632);

        m_chaosSidePanel = context.Sprites.Create();
        m_chaosSidePanel.Texture = m_battle.m_texAllGUIPics[ConstantTable.Int(7636)];
        m_chaosSidePanel.SetScaledSize();
        // Width and height are floored to whole units before positioning, matching the floor
        // CalculateChaosSidePanelPos applies to its x term.
        m_chaosSidePanel.Width = (Scalar)MathEx.Floor(m_chaosSidePanel.Width);
        m_chaosSidePanel.Height = (Scalar)MathEx.Floor(m_chaosSidePanel.Height);
        m_chaosSidePanel.ScreenPos = CalculateChaosSidePanelPos();
        m_chaosSidePanel.Layer = ConstantTable.Int(7640);
      }

      m_firstResourceText = new CommonResourceCountText(m_battle, ConstantTable.Int(7644));
      // Starts empty; UpdateCounters writes the counts each frame through Count.
      m_firstResourceText.ResourceText.Text = string.Empty;
      m_firstResourceText.TextShown = ConstantTable.Int(7648) != 0;
      m_firstResourceText.Zoom = Global.Consts.UI.CountText.MaxZoom.Resources;
      m_firstResourceText.Scale = (Scalar)ConstantTable.Float(7652);
      m_firstResourceText.ResourceText.Layer = ConstantTable.Int(7656);
      // On the non-matching side the position comes from CalculateFirstResourcePos, which reads
      // m_chaosSidePanel, so that panel must have been built in the side branch above.
      if ((int)m_game.SharedState.Side == ConstantTable.Int(7660))
      {
        m_firstResourceText.Icon = GetIcon((EBattleResource)ConstantTable.Int(7664));
        m_firstResourceText.ScreenPos = new ScreenPoint((Scalar)ConstantTable.Int(7668) * Stage.FixX,
          (Scalar)ConstantTable.Int(7672) * Stage.FixNoStretch);
      }
      else
      {
        m_firstResourceText.Icon = GetIcon((EBattleResource)ConstantTable.Int(7676));
        m_firstResourceText.ScreenPos = CalculateFirstResourcePos();
      }

      m_secondResourceText = new CommonResourceCountText(m_battle, ConstantTable.Int(7680));
      m_secondResourceText.ResourceText.Text = string.Empty;
      m_secondResourceText.TextShown = ConstantTable.Int(7684) != 0;
      m_secondResourceText.Zoom = Global.Consts.UI.CountText.MaxZoom.Resources;
      m_secondResourceText.Scale = (Scalar)ConstantTable.Float(7688);
      m_secondResourceText.ResourceText.Layer = ConstantTable.Int(7692);
      if ((int)m_game.SharedState.Side == ConstantTable.Int(7696))
      {
        m_secondResourceText.ScreenPos = new ScreenPoint((Scalar)ConstantTable.Int(7700) * Stage.FixX,
          (Scalar)ConstantTable.Int(7704) * Stage.FixNoStretch);
        // The two sides give the second counter different text colours and icons; GetIcon indexes
        // the shared resource pictures by the same table-read resource UpdateCounters uses for
        // this counter.
        m_secondResourceText.ResourceText.TextColor = Global.Consts.UI.FontColour.DefaultOrder;
        m_secondResourceText.Icon = GetIcon((EBattleResource)ConstantTable.Int(7708));
      }
      else
      {
        m_secondResourceText.ScreenPos = CalculateSecondResourcePos();
        m_secondResourceText.ResourceText.TextColor = Global.Consts.UI.FontColour.RageRes;
        m_secondResourceText.Icon = GetIcon((EBattleResource)ConstantTable.Int(7712));
      }

      m_firstWarriorText = new CommonResourceCountText(m_battle, ConstantTable.Int(7716));
      m_firstWarriorText.Count = ConstantTable.Int(7720);
      // The starting position depends on the side, scaled by FixX on one side and FixNoStretch on
      // the other; UpdateOrderPanelPositions or UpdateInGameUIPositions overwrite it every frame.
      m_firstWarriorText.ScreenPos = (int)m_game.SharedState.Side != ConstantTable.Int(7724)
        ? new ScreenPoint((Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(7736) * Stage.FixNoStretch,
          (Scalar)ConstantTable.Int(7740) * Stage.FixNoStretch)
        : new ScreenPoint((Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(7728) * Stage.FixX,
          (Scalar)ConstantTable.Int(7732) * Stage.FixNoStretch);
      m_firstWarriorText.Scale = (Scalar)ConstantTable.Float(7744);
      m_firstWarriorText.ResourceText.Layer = ConstantTable.Int(7748);

      m_secondWarriorText = new CommonResourceCountText(m_battle, ConstantTable.Int(7752));
      m_secondWarriorText.Count = ConstantTable.Int(7756);
      m_secondWarriorText.ScreenPos = (int)m_game.SharedState.Side != ConstantTable.Int(7760)
        ? new ScreenPoint((Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(7772) * Stage.FixNoStretch,
          (Scalar)ConstantTable.Int(7776) * Stage.FixNoStretch)
        : new ScreenPoint((Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(7764) * Stage.FixX,
          (Scalar)ConstantTable.Int(7768) * Stage.FixNoStretch);
      m_secondWarriorText.Scale = (Scalar)ConstantTable.Float(7780);
      m_secondWarriorText.ResourceText.Layer = ConstantTable.Int(7784);

      m_thirdWarriorText = new CommonResourceCountText(m_battle, ConstantTable.Int(7788));
      m_thirdWarriorText.Count = ConstantTable.Int(7792);
      m_thirdWarriorText.ScreenPos = (int)m_game.SharedState.Side != ConstantTable.Int(7796)
        ? new ScreenPoint((Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(7808) * Stage.FixNoStretch,
          (Scalar)ConstantTable.Int(7812) * Stage.FixNoStretch)
        : new ScreenPoint((Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(7800) * Stage.FixX,
          (Scalar)ConstantTable.Int(7804) * Stage.FixNoStretch);
      m_thirdWarriorText.Scale = (Scalar)ConstantTable.Float(7816);
      m_thirdWarriorText.ResourceText.Layer = ConstantTable.Int(7820);

      if ((int)m_game.SharedState.Side == ConstantTable.Int(7824))
      {
        m_pauseSprite = context.Sprites.Create();
        // The pause picture is picked by comparing the game type with a table value, so different
        // game types show different pause textures; the spawn sprite texture depends only on the
        // side.
        EOrderGameplayGUIPics orderPic = (EOrderGameplayGUIPics)((int)m_game.SharedState.GameType != ConstantTable.Int(7828)
          ? ConstantTable.Int(7836)
          : ConstantTable.Int(7832));
        m_pauseSprite.Texture = m_battle.m_texAllGUIPics[(int)orderPic];
        m_pauseSprite.SetScaledSize();
        m_pauseSprite.Layer = ConstantTable.Int(7840);

        m_spawnSprite = context.Sprites.Create();
        m_spawnSprite.Texture = m_battle.m_texAllGUIPics[ConstantTable.Int(7844)];
        m_spawnSprite.SetNativeSize();
        m_spawnSprite.Width *= Stage.FixX;
        m_spawnSprite.Height *= Stage.FixNoStretch;
        m_spawnSprite.Layer = ConstantTable.Int(7848);
      }
      else
      {
        m_pauseSprite = context.Sprites.Create();
        EChaosGameplayGUIPics chaosPic = (EChaosGameplayGUIPics)((int)m_game.SharedState.GameType != ConstantTable.Int(7852)
          ? ConstantTable.Int(7860)
          : ConstantTable.Int(7856));
        m_pauseSprite.Texture = m_battle.m_texAllGUIPics[(int)chaosPic];
        m_pauseSprite.SetScaledSize();
        m_pauseSprite.Layer = ConstantTable.Int(7864);

        m_spawnSprite = context.Sprites.Create();
        m_spawnSprite.Texture = m_battle.m_texAllGUIPics[ConstantTable.Int(7868)];
        m_spawnSprite.SetScaledSize();
        m_spawnSprite.Layer = ConstantTable.Int(7872);
      }

      m_statusWidget = new StatusWidget(context, m_battle);

      // The spawn hit area is a circle centred on the sprite's current position with radius (width
      // + height) over a table divisor; for 80 by 60 and a divisor of 4 that is 35.
      // SetTowersLoginPositions later re-centres it on the moved sprite.
      m_spawnSprite.ScreenArea = new CircleArea(m_spawnSprite.ScreenPos.x, m_spawnSprite.ScreenPos.y,
        (m_spawnSprite.Width + m_spawnSprite.Height) / (Scalar)ConstantTable.Int(7876));
      m_btnSpawn = ButtonFactory.Create(m_spawnSprite);
      m_btnSpawn.clicked += OnSpawnButtonClick;
      m_btnSpawn.ClickSound = m_battle.m_sndMenuClick;
      m_pointer.AddButton(m_btnSpawn);

      // No pause button in the tutorial, so clicks on the pause sprite there produce no handler
      // call; m_btnPause stays null.
      if (!m_battle.IsTutorial())
      {
        m_btnPause = ButtonFactory.Create(m_pauseSprite);
        m_btnPause.clicked += OnPauseButtonClick;
        m_pointer.AddButton(m_btnPause);
      }

      // The overlay was created in the constructor; here it gets the battle and world and
      // OnCountdownFinished is hooked to its Finished event.
      m_countdown.Setup(m_battle, m_game.World, ConstantTable.Int(7880));
      m_countdown.Finished += OnCountdownFinished;

      m_quitConfirmPanel = new ConfirmationPanel(m_battle, m_battle.CommonElements,
        (Scalar)ConstantTable.Int(7884) * Stage.FixNoStretch, (Scalar)ConstantTable.Int(7888) * Stage.FixNoStretch,
        m_battle.CommonElements.m_texBtnEmpty[ConstantTable.Int(7892)], m_battle.CommonElements.m_texBtnX,
        ConstantTable.Int(7896),
        m_battle.Game.SharedState.Texts.Get(StringTable.Get(7572)),
        m_battle.Game.SharedState.Texts.Get(StringTable.Get(7593)),
        m_battle.Game.SharedState.Texts.Get(StringTable.Get(7642)));
      m_quitConfirmPanel.BtnConfirm.clicked += OnQuitConfirmClick;
      m_quitConfirmPanel.BtnClose.clicked += OnCloseQuitConfirmClick;
      m_quitConfirmPanel.RelatedButtons.Sound = m_battle.m_sndMenuClick;

      // The marketplace must exist before UpdateWarriorPurchaseTexts runs further down, because
      // IsWarriorPurchased reads its UnlockedItems.
      m_marketplace = new BattleMarketplace(m_game, m_battle, m_battleResources);
      m_marketplace.Initialize();

      m_objectiveText = context.Sprites.CreateLabel();
      m_objectivePanel = context.Sprites.Create();
      m_objectiveText.Font = m_battle.CommonElements.FontSmall;
      // The first positions come from CalculatePanelPos, which reads the objective timer's
      // progress; UpdateTimeOrderScreenPosition recomputes both every frame.
      m_objectiveText.ScreenPos = CalculatePanelPos();
      m_objectivePanel.Texture = m_battle.m_texObjectivePanel;
      m_objectivePanel.ScreenPos = CalculatePanelPos();
      m_objectiveText.Alpha = (Scalar)ConstantTable.Float(7900);
      m_objectiveText.Color = Color.black;
      m_objectiveText.Depth = (Scalar)ConstantTable.Float(7904);
      m_objectiveText.Layer = ConstantTable.Int(7908);
      m_objectivePanel.Alpha = (Scalar)ConstantTable.Float(7912);
      m_objectivePanel.Depth = (Scalar)ConstantTable.Float(7916);
      m_objectivePanel.Layer = ConstantTable.Int(7920);
      m_objectivePanel.SetScaledSize();

      // A full-screen white overlay whose alpha UpdateFlash drives from the flash timer after each
      // screenshot click.
      m_flash = m_game.World.Layout.CreateOverlay();
      m_flash.FillScreen();
      m_flash.Color = Color.white;
      m_flash.Alpha = (Scalar)ConstantTable.Float(7924);
      m_flash.Layer = ConstantTable.Int(7928);

      if (!Global.Defines.IsBattleTowers1)
      {
        m_restartButton = new RestartButton(m_battle, m_battle.CommonElements, ConstantTable.Int(7932));
      }

      GuiSprite screenshotSprite = context.Sprites.Create();
      screenshotSprite.Texture = m_battle.m_texBtnScreenshot;
      screenshotSprite.SetScaledSize();
      screenshotSprite.Layer = ConstantTable.Int(7936);
      // The screenshot button gets no position here; UpdateScreenshotButton sets it every frame
      // from its own show/hide timer.
      m_btnScreenshot = ButtonFactory.Create(screenshotSprite);
      m_btnScreenshot.clicked += OnScreenshotButtonClick;
      m_pointer.AddButton(m_btnScreenshot);

      m_screenshotPanel = new ScreenshotPanel(m_battle, m_battle.CommonElements,
        (Scalar)ConstantTable.Int(7940) * Stage.FixNoStretch, (Scalar)ConstantTable.Int(7944) * Stage.FixNoStretch,
        m_battle.CommonElements.m_texBtnEmpty[ConstantTable.Int(7948)], m_battle.CommonElements.m_texBtnX,
        ConstantTable.Int(7952),
        m_battle.Game.SharedState.Texts.Get(StringTable.Get(7661)),
        m_battle.Game.SharedState.Texts.Get(StringTable.Get(7684)),
        m_battle.Game.SharedState.Texts.Get(StringTable.Get(7731)),
        m_battle.Game.SharedState.Texts.Get(StringTable.Get(7744)));
      // Choice one saves and choice two shares; both set the request flags that C acts on once the
      // capture finishes.
      m_screenshotPanel.BtnChoice1.clicked += OnSaveScreenshotClick;
      m_screenshotPanel.RelatedButtons.Sound = m_battle.m_sndMenuClick;
      m_screenshotPanel.BtnChoice2.clicked += OnShareScreenshotClick;
      m_screenshotPanel.BtnClose.clicked += OnCloseScreenshotPanelClick;

      m_screenshot = new ScreenshotGUI(m_battle.Game, m_battle.Game.World.Layout.TopLayer, m_battle.m_texScreenshotFrame,
        m_battle.m_texBattleTowersLogo, m_battle.m_texQRcode, m_battle.CommonElements.FontSmall);

      UpdateWarriorPurchaseTexts();

      // The login panel and the Twitter login subscription exist only on device builds; Cleanup
      // removes the subscription, and removing a handler that was never added has no effect.
      if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
      {
        if (!Platform.IsUnityEditor)
        {
          m_loginPanel = new LoginPanelGUI(m_battle, m_battle.CommonElements, m_battle.LoginPanelElements, ConstantTable.Int(7956));
          m_loginPanel.BtnClose.clicked += OnCloseLoginFormClick;
          m_loginPanel.BtnClose.ClickSound = m_battle.m_sndMenuClick;
          m_loginPanel.BtnConnectFacebook.clicked += OnFacebookLoginClick;
          m_loginPanel.BtnConnectFacebook.ClickSound = m_battle.m_sndMenuClick;
          m_loginPanel.BtnConnectTwitter.clicked += OnTwitterLoginClick;
          m_loginPanel.BtnConnectTwitter.ClickSound = m_battle.m_sndMenuClick;

          TwitterManager.loginSucceededEvent += OnUserLoggedInTwitter;
        }
      }

      // The unlock panel learns whether an offer runs by comparing m_offerValidUntil with the
      // current local time.
      bool offerActive = m_offerValidUntil > DateTime.Now;
      m_unlockPanel = new UnlockPanel(m_battle, m_battle.CommonElements, m_battle.SharedElements, m_battle.ShopElements,
        ConstantTable.Int(7960), offerActive);
      m_unlockPanel.BtnClose.clicked += OnCloseUnlockPanelClick;
      m_unlockPanel.BtnClose.ClickSound = m_battle.m_sndMenuClick;
      m_unlockPanel.BtnConfirm1.clicked += OnUnlockConfirm1Click;
      m_unlockPanel.BtnConfirm2.clicked += OnUnlockConfirm2Click;
      m_unlockPanel.InGameCurrencyBoxes.BtnGoldPlus.clicked += OnGoldPlusClick;
      m_unlockPanel.InGameCurrencyBoxes.BtnGoldPlus.ClickSound = m_sndMenuClick;
      m_unlockPanel.InGameCurrencyBoxes.BtnDiamondPlus.clicked += OnDiamondPlusClick;
      m_unlockPanel.InGameCurrencyBoxes.BtnDiamondPlus.ClickSound = m_sndMenuClick;

      // Loads the saved expiry before the two purchase panels, which receive m_offerValidUntil in
      // their constructors.
      LoadOfferExpiry();

      m_goldPurchasePanel = new PurchasePanel(m_battle, null, m_battle.CommonElements, m_battle.SharedElements,
        (ECurrency)ConstantTable.Int(7964), m_offerValidUntil, ConstantTable.Int(7968));
      m_goldPurchasePanel.BtnClose.clicked += OnClosePanelClick;
      m_goldPurchasePanel.RelatedButtons.Sound = m_sndMenuClick;

      m_diamondPurchasePanel = new PurchasePanel(m_battle, null, m_battle.CommonElements, m_battle.SharedElements,
        (ECurrency)ConstantTable.Int(7972), m_offerValidUntil, ConstantTable.Int(7976));
      m_diamondPurchasePanel.BtnClose.clicked += OnClosePanelClick;
      m_diamondPurchasePanel.RelatedButtons.Sound = m_sndMenuClick;

      // Built as CurrencyOfferPanel and held as ConfirmationPanel; its confirm opens the matching
      // purchase panel through m_panelManager and its close steps back.
      m_noDiamondsPanel = new CurrencyOfferPanel(m_battle, m_battle.CommonElements,
        m_battle.CommonElements.m_texCurrency[ConstantTable.Int(7980)],
        m_game.SharedState.Texts.Get(StringTable.Get(7761)),
        m_game.SharedState.Texts.Get(StringTable.Get(7796)),
        m_game.SharedState.Texts.Get(StringTable.Get(7849)),
        ConstantTable.Int(7984));
      m_noDiamondsPanel.BtnClose.clicked += OnClosePanelClick;
      m_noDiamondsPanel.BtnConfirm.clicked += OnBuyDiamondsClick;
      m_noDiamondsPanel.RelatedButtons.Sound = m_sndMenuClick;

      m_noGoldPanel = new CurrencyOfferPanel(m_battle, m_battle.CommonElements,
        m_battle.CommonElements.m_texCurrency[ConstantTable.Int(7988)],
        m_game.SharedState.Texts.Get(StringTable.Get(7858)),
        m_game.SharedState.Texts.Get(StringTable.Get(7796)),
        m_game.SharedState.Texts.Get(StringTable.Get(7849)),
        ConstantTable.Int(7992));
      m_noGoldPanel.BtnClose.clicked += OnClosePanelClick;
      m_noGoldPanel.BtnConfirm.clicked += OnBuyGoldClick;
      m_noGoldPanel.RelatedButtons.Sound = m_sndMenuClick;

      m_rewardPanel = new RewardPanel(m_battle, m_battle.CommonElements, ConstantTable.Int(7996));
      m_rewardPanel.BtnConfirm.clicked += OnRewardConfirmClick;
      m_rewardPanel.BtnConfirm.ClickSound = m_battle.SharedElements.m_sndGoldReward;
    }

    /// <summary>
    /// Shared close handler for the purchase and currency popups; OnGoldPlusClick,
    /// OnDiamondPlusClick, OnRewardConfirmClick and OnBackPressed also use it to step back.
    /// </summary>
    public void OnClosePanelClick(object sender, EventArgs args)
    {
      m_panelManager.Back();
    }

    /// <summary>
    /// Toggles: if the gold purchase panel is already on top it steps back, otherwise it shows it.
    /// OnDiamondPlusClick does the same for diamonds.
    /// </summary>
    public void OnGoldPlusClick(object sender, EventArgs args)
    {
      if (m_panelManager.CurrentPanel == m_goldPurchasePanel)
      {
        OnClosePanelClick(sender, args);
      }
      else
      {
        m_panelManager.Show(m_goldPurchasePanel);
      }
    }

    public void OnDiamondPlusClick(object sender, EventArgs args)
    {
      if (m_panelManager.CurrentPanel == m_diamondPurchasePanel)
      {
        OnClosePanelClick(sender, args);
      }
      else
      {
        m_panelManager.Show(m_diamondPurchasePanel);
      }
    }

    protected void OnBuyGoldClick(object sender, EventArgs args)
    {
      m_panelManager.Show(m_goldPurchasePanel);
    }

    protected void OnBuyDiamondsClick(object sender, EventArgs args)
    {
      m_panelManager.Show(m_diamondPurchasePanel);
    }

    /// <summary>
    /// Credits the reward in the panel's currency, tracks it as income unless the reward reason
    /// matches a table value, and saves. With no panels left open, it closes everything and, in one
    /// table-chosen game state, resumes the battle and restores the three button flags; otherwise
    /// it steps back one panel.
    /// </summary>
    protected void OnRewardConfirmClick(object sender, EventArgs args)
    {
      if ((int)m_rewardPanel.Currency == ConstantTable.Int(8000))
      {
        m_game.SharedState.PlayerDiamonds.Increase(m_rewardPanel.Reward);
        if ((int)m_rewardPanel.RewardReason != ConstantTable.Int(8004))
        {
          Wrappers.TrackIncome(m_rewardPanel.Reward, ConstantTable.Int(8008) != 0);
        }
      }
      else
      {
        m_game.SharedState.PlayerGold.Increase(m_rewardPanel.Reward);
        if ((int)m_rewardPanel.RewardReason != ConstantTable.Int(8012))
        {
          Wrappers.TrackIncome(m_rewardPanel.Reward, ConstantTable.Int(8016) != 0);
        }
      }

      m_game.Save();

      if (m_panelManager.Count() == 0)
      {
        m_panelManager.CloseAll();
        if ((int)m_battle.GameState == ConstantTable.Int(8020))
        {
          m_battle.Resume();
          m_pauseButtonActive = ConstantTable.Int(8024) != 0;
          m_spawnButtonActive = ConstantTable.Int(8028) != 0;
          m_screenshotButtonActive = ConstantTable.Int(8032) != 0;
        }
      }
      else
      {
        m_panelManager.Back();
      }
    }

    public void Cleanup(GuiContext context)
    {
      TwitterManager.loginSucceededEvent -= OnUserLoggedInTwitter;
    }

    /// <summary>
    /// Order-side layout: every HUD element is placed relative to the anchor from
    /// CalculateInGameCurrencyPosition, so they all slide with the resource-panel timer. The two
    /// order panels are clipped to a band around the anchor's y, split at a table fraction of the
    /// screen width.
    /// </summary>
    protected void UpdateOrderPanelPositions()
    {
      ScreenPoint pos = CalculateInGameCurrencyPosition();

      m_orderPanelLeft.SetClipArea(
        (Scalar)ConstantTable.Float(8036),
        pos.y - m_orderPanelLeft.Height / (Scalar)ConstantTable.Int(8040) - (Scalar)ConstantTable.Float(8044),
        (Scalar)(Stage.ScreenWidth / ConstantTable.Int(8048)),
        pos.y + m_orderPanelLeft.Height / (Scalar)ConstantTable.Int(8052) - (Scalar)ConstantTable.Float(8056));
      m_orderPanelRight.SetClipArea(
        (Scalar)(Stage.ScreenWidth / ConstantTable.Int(8060) + ConstantTable.Float(8064)),
        pos.y - m_orderPanelRight.Height / (Scalar)ConstantTable.Int(8068) - (Scalar)ConstantTable.Float(8072),
        (Scalar)(Stage.ScreenWidth - ConstantTable.Float(8076)),
        pos.y + m_orderPanelRight.Height / (Scalar)ConstantTable.Int(8080) - (Scalar)ConstantTable.Float(8084));

      m_firstWarriorText.ScreenPos = pos + new ScreenPoint((Scalar)ConstantTable.Int(8088) * Stage.FixX,
        (Scalar)ConstantTable.Int(8092) * Stage.FixNoStretch);
      m_secondWarriorText.ScreenPos = pos + new ScreenPoint((Scalar)ConstantTable.Int(8096) * Stage.FixX,
        (Scalar)ConstantTable.Int(8100) * Stage.FixNoStretch);
      m_thirdWarriorText.ScreenPos = pos + new ScreenPoint((Scalar)ConstantTable.Int(8104) * Stage.FixX,
        (Scalar)ConstantTable.Int(8108) * Stage.FixNoStretch);

      ScreenPoint pausePos = pos + new ScreenPoint((Scalar)ConstantTable.Int(8112) * Stage.FixX,
        (Scalar)ConstantTable.Int(8116) * Stage.FixNoStretch);
      // Outside the tutorial the button is moved and refreshed; in the tutorial only the sprite is
      // moved, since no button wraps it.
      if (m_btnPause != null)
      {
        m_btnPause.SetPosition(pausePos);
        m_btnPause.Refresh();
      }
      else
      {
        m_pauseSprite.ScreenPos = pausePos;
      }

      m_statusWidget.SetPosition(pos + new ScreenPoint((Scalar)ConstantTable.Float(8120) * Stage.FixX,
        (Scalar)ConstantTable.Int(8124) * Stage.FixNoStretch));

      // The spawn button's y adds a fraction of the sprite's own height, so its offset from the
      // anchor scales with the texture.
      m_btnSpawn.SetPosition(pos + new ScreenPoint((Scalar)ConstantTable.Int(8128) * Stage.FixX,
        m_spawnSprite.Height / (Scalar)ConstantTable.Float(8132) - (Scalar)ConstantTable.Float(8136) * Stage.FixNoStretch));
      m_btnSpawn.Refresh();

      m_firstResourceText.ScreenPos = pos + new ScreenPoint((Scalar)ConstantTable.Int(8140) * Stage.FixX,
        (Scalar)ConstantTable.Int(8144) * Stage.FixNoStretch);
      m_secondResourceText.ScreenPos = pos + new ScreenPoint((Scalar)ConstantTable.Int(8148) * Stage.FixX,
        (Scalar)ConstantTable.Int(8152) * Stage.FixNoStretch);
    }

    /// <summary>
    /// The button may only show when its active flag is set, it is clickable, the gameplay panels
    /// are fully hidden and the resource panels fully shown; otherwise show is read from the table.
    /// When all hold, show depends on comparing the capture's busy state with a table value.
    /// </summary>
    protected void UpdateScreenshotButton(Scalar deltaTime)
    {
      bool show;
      if (!m_screenshotButtonActive || !m_btnScreenshot.clickEnabled || !m_gameplayPanelsVisibility.IsHidden() ||
          !m_resourcePanelsVisibility.IsShown())
      {
        show = ConstantTable.Int(8160) != 0;
      }
      else
      {
        show = (m_screenshot.IsBusy() ? 1 : 0) == ConstantTable.Int(8156);
      }

      m_screenshotButtonVisibility.Update(show, deltaTime, Global.Consts.UI.Screenshot.ShowDuration,
        Global.Consts.UI.Screenshot.HideDuration);

      // Slides between hiddenY, the screen height plus a table offset, and shownY, the screen
      // height minus one, using the timer progress raised to a table power; x stays fixed relative
      // to the right edge.
      Scalar hiddenY = (Scalar)Stage.ScreenHeight + (Scalar)ConstantTable.Int(8164) * Stage.FixY;
      Scalar shownY = (Scalar)Stage.ScreenHeight - (Scalar)ConstantTable.Int(8168) * Stage.FixNoStretch;
      Scalar t = MathEx.Pow(m_screenshotButtonVisibility.Progress, (Scalar)ConstantTable.Float(8172));
      m_btnScreenshot.SetPosition(new ScreenPoint(
        (Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(8176) * Stage.FixX,
        MathEx.Lerp(hiddenY, shownY, t)));
    }

    /// <summary>
    /// Flash sequence after a screenshot click: a skip call clears m_skipFlashFrame, later calls
    /// step the timer and copy its eased progress into the overlay alpha, and once fully shown the
    /// timer resets, the battle is unfrozen and then paused, the screenshot panel is shown and the
    /// flash ends.
    /// </summary>
    protected void UpdateFlash(Scalar deltaTime)
    {
      if (m_flashActive)
      {
        if (!m_flashVisibility.IsShown())
        {
          if (m_skipFlashFrame)
          {
            m_skipFlashFrame = ConstantTable.Int(8180) != 0;
          }
          else
          {
            m_flashVisibility.Show(deltaTime, Global.Consts.UI.Screenshot.FlashDuration);
          }

          m_flash.Alpha = m_flashVisibility.EasedProgress;
        }
        else
        {
          // Resetting progress to MinProgress lets the next capture's flash start from the
          // beginning; Unfreeze releases the freeze from OnScreenshotButtonClick before Pause
          // holds the battle while the panel is up.
          m_flashVisibility.Progress = ShowHide.MinProgress;
          m_battle.Unfreeze();
          m_battle.Pause();
          m_screenshotPanel.Visible = ConstantTable.Int(8184) != 0;
          m_flashActive = ConstantTable.Int(8188) != 0;
        }
      }
    }

    /// <summary>
    /// Callback passed to Authenticate; it returns if authentication did not succeed. The gold and
    /// diamond bonus is paid, tracked and reported once, guarded by FacebookLoginRewarded. It then
    /// updates the login panel and, through OnCloseScreenshotPanelClick, hides the screenshot panel
    /// and resumes the battle.
    /// </summary>
    protected void OnFacebookLoggedIn()
    {
      if (!m_battle.Game.MainServerCommunications.IsAuthenticated())
      {
        return;
      }

      if (!m_battle.Game.SharedState.FacebookLoginRewarded)
      {
        m_battle.Game.SharedState.PlayerGold.Increase(Global.Consts.SocialBonuses.FacebookLoginGold);
        Wrappers.TrackIncome(Global.Consts.SocialBonuses.FacebookLoginGold, ConstantTable.Int(8192) != 0);
        m_battle.Game.SharedState.PlayerDiamonds.Increase(Global.Consts.SocialBonuses.FacebookLoginDiamonds);
        Wrappers.TrackIncome(Global.Consts.SocialBonuses.FacebookLoginDiamonds, ConstantTable.Int(8196) != 0);
        m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7885), StringTable.Get(7898), StringTable.Get(7911),
          StringTable.Get(7744), Global.Consts.SocialBonuses.FacebookLoginGold, StringTable.Get(7922));
        m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7885), StringTable.Get(7898), StringTable.Get(7911),
          StringTable.Get(7744), Global.Consts.SocialBonuses.FacebookLoginDiamonds, StringTable.Get(7931));
        m_battle.Game.SharedState.FacebookLoginRewarded = ConstantTable.Int(8200) != 0;
        m_battle.Game.SoundPlayer.PlayOneShot(m_battle.m_sndGoldReward);
        Wrappers.TrackFacebookLogin();
      }

      m_loginPanel.Visible = ConstantTable.Int(8204) != 0;
      m_loginPanel.ConnectedToFacebook = ConstantTable.Int(8208) != 0;
      m_screenshotShareRequested = ConstantTable.Int(8212) != 0;
      OnCloseScreenshotPanelClick(this, null);
      m_loginPanel.Refresh();
    }

    /// <summary>
    /// OnTwitterLoggedIn runs on every successful login; the bonus is paid once, guarded by
    /// TwitterLoginRewarded. The login panel is updated only if it exists, since it is built only
    /// on device builds.
    /// </summary>
    protected void OnUserLoggedInTwitter(string obj)
    {
      m_battle.Game.OnTwitterLoggedIn();

      if (!m_battle.Game.SharedState.TwitterLoginRewarded)
      {
        m_battle.Game.SharedState.PlayerGold.Increase(Global.Consts.SocialBonuses.TwitterLoginGold);
        Wrappers.TrackIncome(Global.Consts.SocialBonuses.TwitterLoginGold, ConstantTable.Int(8216) != 0);
        m_battle.Game.SharedState.PlayerDiamonds.Increase(Global.Consts.SocialBonuses.TwitterLoginDiamonds);
        Wrappers.TrackIncome(Global.Consts.SocialBonuses.TwitterLoginDiamonds, ConstantTable.Int(8220) != 0);
        m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7885), StringTable.Get(7898), StringTable.Get(7911),
          StringTable.Get(7948), Global.Consts.SocialBonuses.TwitterLoginGold, StringTable.Get(7922));
        m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7885), StringTable.Get(7898), StringTable.Get(7911),
          StringTable.Get(7948), Global.Consts.SocialBonuses.TwitterLoginDiamonds, StringTable.Get(7931));
        m_battle.Game.SharedState.TwitterLoginRewarded = ConstantTable.Int(8224) != 0;
        m_battle.Game.SoundPlayer.PlayOneShot(m_battle.m_sndGoldReward);
        Wrappers.TrackTwitterLogin();
      }

      if (m_loginPanel != null)
      {
        m_loginPanel.ConnectedToTwitter = ConstantTable.Int(8228) != 0;
        m_loginPanel.Refresh();
      }
    }

    /// <summary>
    /// Starts authentication only when not yet authenticated; the reward and panel updates happen
    /// later in OnFacebookLoggedIn.
    /// </summary>
    private void OnFacebookLoginClick(object sender, EventArgs args)
    {
      if (!m_battle.Game.MainServerCommunications.IsAuthenticated())
      {
        m_battle.Game.MainServerCommunications.Authenticate(OnFacebookLoggedIn);
      }
    }

    private void OnTwitterLoginClick(object sender, EventArgs args)
    {
      if (SocialNetworks.IsAvailable(m_game) && !m_game.TwitterWrapper.IsAuthenticated())
      {
        m_game.TwitterWrapper.Authenticate();
      }
    }

    /// <summary>
    /// Sets the login and screenshot panel visibility from the table without resuming the battle,
    /// which stays paused from the screenshot flash.
    /// </summary>
    private void OnCloseLoginFormClick(object sender, EventArgs args)
    {
      m_loginPanel.Visible = ConstantTable.Int(8232) != 0;
      m_screenshotPanel.Visible = ConstantTable.Int(8236) != 0;
    }

    /// <summary>
    /// The three overloads differ only in how the panel is filled: by marketplace entry, by battle
    /// resource, or by entry and amount; each then calls OpenUnlockPanel.
    /// </summary>
    public void ShowUnlockPanel(MarketplaceEntry entry)
    {
      m_unlockPanel.Setup(entry);
      OpenUnlockPanel();
    }

    public void ShowUnlockPanel(EBattleResource resource)
    {
      m_unlockPanel.Setup(resource);
      OpenUnlockPanel();
    }

    public void ShowUnlockPanel(MarketplaceEntry entry, int amount)
    {
      m_unlockPanel.Setup(entry, amount);
      OpenUnlockPanel();
    }

    public void OpenUnlockPanel()
    {
      // The tutorial has no pause button (m_btnPause) and offers no unlocks.
      if (m_battle.IsTutorial())
      {
        return;
      }
      // Shows the panel, plays the click and resets the pointer. Outside the battle intro it also
      // freezes the battle, turns off battle input, hides the HUD and sets the button flags;
      // OnCloseUnlockPanelClick sets the same set of fields on closing.
      m_panelManager.Show(m_unlockPanel);
      m_battle.Game.SoundPlayer.PlayOneShot(m_sndMenuClick);
      m_pointer.Reset();
      if (!m_battle.HasBattleIntro)
      {
        m_battle.Freeze();
        m_battle.BattleInput.Enabled = ConstantTable.Int(8240) != 0;
        HudShown = ConstantTable.Int(8244) != 0;
        m_btnPause.clickEnabled = ConstantTable.Int(8248) != 0;
        m_battle.Overlay.Visible = ConstantTable.Int(8252) != 0;
        m_pauseButtonActive = ConstantTable.Int(8256) != 0;
        m_spawnButtonActive = ConstantTable.Int(8260) != 0;
        m_screenshotButtonActive = ConstantTable.Int(8264) != 0;
      }
    }

    /// <summary>
    /// Only calls with non-null args reset the battle input state; the internal callers here (the
    /// confirm handlers, OnPurchaseResult and OnBackPressed) all pass null. The remaining steps
    /// mirror OpenUnlockPanel, using m_btnPause, which is null in the tutorial.
    /// </summary>
    protected void OnCloseUnlockPanelClick(object sender, EventArgs args)
    {
      if (args != null)
      {
        m_battle.BattleInput.State = new InputState();
      }

      m_panelManager.Back();
      m_pointer.Reset();
      if (!m_battle.HasBattleIntro)
      {
        m_battle.Unfreeze();
        m_battle.BattleInput.Enabled = ConstantTable.Int(8268) != 0;
        HudShown = ConstantTable.Int(8272) != 0;
        m_btnPause.clickEnabled = ConstantTable.Int(8276) != 0;
        m_battle.Overlay.Visible = ConstantTable.Int(8280) != 0;
        m_pauseButtonActive = ConstantTable.Int(8284) != 0;
        m_spawnButtonActive = ConstantTable.Int(8288) != 0;
        m_screenshotButtonActive = ConstantTable.Int(8292) != 0;
      }
    }

    /// <summary>
    /// When the panel holds an item (its UnlockedItem differs from a table value), TryUnlockItem
    /// pays and marks the item available, and the server event tag differs for an item already
    /// unlocked. Otherwise the panel holds a resource, bought through TryBuyResource. Prices are
    /// reported negated; a failure plays the click sound.
    /// </summary>
    protected void OnUnlockConfirm1Click(object sender, EventArgs args)
    {
      bool success;
      if ((int)m_unlockPanel.UnlockedItem != ConstantTable.Int(8296))
      {
        success = TryUnlockItem(m_unlockPanel.UnlockedItem, m_unlockPanel.Currency1, m_unlockPanel.Price1);
        OnPurchaseResult(success);
        if (success)
        {
          if (m_unlockPanel.AlreadyUnlocked)
          {
            m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7963), StringTable.Get(7972),
              m_unlockPanel.UnlockedItem.ToString(), StringTable.Get(3719), -m_unlockPanel.Price1,
              m_unlockPanel.Currency1.ToString());
          }
          else
          {
            m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7963), StringTable.Get(7985),
              m_unlockPanel.UnlockedItem.ToString(), StringTable.Get(3719), -m_unlockPanel.Price1,
              m_unlockPanel.Currency1.ToString());
          }

          OnCloseUnlockPanelClick(this, null);
        }
      }
      else
      {
        success = TryBuyResource(m_unlockPanel.PurchasedResource, m_unlockPanel.PurchaseAmount1, m_unlockPanel.Currency1,
          m_unlockPanel.Price1);
        OnPurchaseResult(success);
        if (success)
        {
          m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7963), StringTable.Get(3093),
            m_unlockPanel.PurchasedResource.ToString(), m_unlockPanel.PurchaseAmount1.ToString(), -m_unlockPanel.Price1,
            m_unlockPanel.Currency1.ToString());
          OnCloseUnlockPanelClick(this, null);
        }
      }

      if (!success)
      {
        m_game.SoundPlayer.PlayOneShot(m_battle.m_sndMenuClick);
      }
    }

    /// <summary>
    /// The item path here calls TryPayForItem directly, so unlike the first confirm it does not set
    /// the item manager's Available flag; the resource path matches the first confirm but uses the
    /// second amount, currency and price.
    /// </summary>
    protected void OnUnlockConfirm2Click(object sender, EventArgs args)
    {
      bool success;
      if ((int)m_unlockPanel.UnlockedItem != ConstantTable.Int(8300))
      {
        success = TryPayForItem(m_unlockPanel.UnlockedItem, m_unlockPanel.Currency2, m_unlockPanel.Price2);
        OnPurchaseResult(success);
        if (success)
        {
          m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7963), StringTable.Get(7998),
            m_unlockPanel.UnlockedItem.ToString(), StringTable.Get(3719), -m_unlockPanel.Price2,
            m_unlockPanel.Currency2.ToString());
          OnCloseUnlockPanelClick(this, null);
        }
      }
      else
      {
        success = TryBuyResource(m_unlockPanel.PurchasedResource, m_unlockPanel.PurchaseAmount2, m_unlockPanel.Currency2,
          m_unlockPanel.Price2);
        OnPurchaseResult(success);
        if (success)
        {
          m_battle.Game.MainServerCommunications.SendEvent(StringTable.Get(7963), StringTable.Get(3093),
            m_unlockPanel.PurchasedResource.ToString(), m_unlockPanel.PurchaseAmount2.ToString(), -m_unlockPanel.Price2,
            m_unlockPanel.Currency2.ToString());
          OnCloseUnlockPanelClick(this, null);
        }
      }

      if (!success)
      {
        m_game.SoundPlayer.PlayOneShot(m_battle.m_sndMenuClick);
      }
    }

    /// <summary>
    /// On success closes the unlock panel; if a battle input gesture is active it is marked
    /// cancelled, otherwise the unlock sound plays.
    /// </summary>
    protected void OnPurchaseResult(bool success)
    {
      if (success)
      {
        OnCloseUnlockPanelClick(this, null);
        if (m_battle.BattleInput.State.IsActive)
        {
          m_battle.BattleInput.State.Cancelled = ConstantTable.Int(8304) != 0;
        }
        else
        {
          m_battle.Game.SoundPlayer.PlayOneShot(m_battle.m_sndUnlockItem);
        }
      }
    }

    /// <summary>
    /// Pays through TryPayForItem, then sets Available on the item manager entry for
    /// m_unlockPanel.UnlockedItem, which is the item its only caller passes in.
    /// </summary>
    protected bool TryUnlockItem(EMarketplaceItem item, ECurrency currency, int price)
    {
      if (TryPayForItem(item, currency, price))
      {
        ItemInfo info = m_battle.Game.SharedState.ItemManager.GetItem(m_unlockPanel.UnlockedItem);
        info.Available = ConstantTable.Int(8308) != 0;
        return ConstantTable.Int(8312) != 0;
      }

      return ConstantTable.Int(8316) != 0;
    }

    /// <summary>
    /// Affordability is checked by the unlock panel. Gold is spent when the currency is Gold and
    /// diamonds for any other currency, then the item is marked unlocked and the warrior counters
    /// refresh. If not affordable, the matching no-gold or no-diamonds panel is shown. Both paths
    /// return a table-read flag that callers treat as success.
    /// </summary>
    protected bool TryPayForItem(EMarketplaceItem item, ECurrency currency, int price)
    {
      if (m_unlockPanel.CanAfford(currency, price))
      {
        if (currency == ECurrency.Gold)
        {
          m_battle.Game.SharedState.PlayerGold.Decrease(price);
          Wrappers.TrackSpending(price, ConstantTable.Int(8320) != 0);
        }
        else
        {
          m_battle.Game.SharedState.PlayerDiamonds.Decrease(price);
          Wrappers.TrackSpending(price, ConstantTable.Int(8324) != 0);
        }

        MarkItemUnlocked(item);
        UpdateWarriorPurchaseTexts();
        return ConstantTable.Int(8328) != 0;
      }

      if (currency == ECurrency.Gold)
      {
        m_panelManager.Show(m_noGoldPanel);
      }
      else
      {
        m_panelManager.Show(m_noDiamondsPanel);
      }

      return ConstantTable.Int(8332) != 0;
    }

    protected bool TryBuyResource(EBattleResource resource, int amount, ECurrency currency, int price)
    {
      if (m_unlockPanel.CanAfford(currency, price))
      {
        // The resource is added before the currency is taken; get_Resources is indexed by the
        // resource's enum value.
        m_battleResources.get_Resources()[(int)resource].Increase(amount);
        if (currency == ECurrency.Gold)
        {
          m_battle.Game.SharedState.PlayerGold.Decrease(price);
          Wrappers.TrackSpending(price, ConstantTable.Int(8336) != 0);
        }
        else
        {
          m_battle.Game.SharedState.PlayerDiamonds.Decrease(price);
          Wrappers.TrackSpending(price, ConstantTable.Int(8340) != 0);
        }

        return ConstantTable.Int(8344) != 0;
      }

      if (currency == ECurrency.Gold)
      {
        m_panelManager.Show(m_noGoldPanel);
      }
      else
      {
        m_panelManager.Show(m_noDiamondsPanel);
      }

      return ConstantTable.Int(8348) != 0;
    }

    /// <summary>
    /// Every marketplace entry for the item is flagged and refreshed, duplicates included, and the
    /// item is recorded in UnlockedItems, which IsWarriorPurchased consults.
    /// </summary>
    protected void MarkItemUnlocked(EMarketplaceItem item)
    {
      foreach (MarketplaceEntry entry in m_marketplace.Items)
      {
        if (entry.Item == item)
        {
          entry.Unlocked = ConstantTable.Int(8352) != 0;
          entry.Refresh();
        }
      }

      m_marketplace.UnlockedItems.Add(item);
    }

    /// <summary>
    /// Freezes the battle and captures, then primes the flash (skip flag, starting alpha, active
    /// flag) and disables the button; UpdateScreenshotButton then hides it until
    /// OnCloseScreenshotPanelClick enables it again.
    /// </summary>
    protected void OnScreenshotButtonClick(object sender, EventArgs args)
    {
      m_pointer.Reset();
      m_battle.Freeze();
      m_screenshot.Capture();
      m_skipFlashFrame = ConstantTable.Int(8356) != 0;
      m_flash.Alpha = (Scalar)ConstantTable.Float(8360);
      m_flashActive = ConstantTable.Int(8364) != 0;
      m_btnScreenshot.clickEnabled = ConstantTable.Int(8368) != 0;
    }

    /// <summary>
    /// Sets both request flags from the table and closes the panel; the write happens later in C
    /// once the capture reports ready.
    /// </summary>
    protected void OnSaveScreenshotClick(object sender, EventArgs args)
    {
      m_screenshotSaveRequested = ConstantTable.Int(8372) != 0;
      m_screenshotShareRequested = ConstantTable.Int(8376) != 0;
      OnCloseScreenshotPanelClick(this, null);
    }

    /// <summary>
    /// On devices an authenticated user gets the request flags set and the panel closed; otherwise
    /// the login panel opens in its place and the method returns with the battle still paused. Off
    /// device it only closes the panel without setting any request.
    /// </summary>
    protected void OnShareScreenshotClick(object sender, EventArgs args)
    {
      if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
      {
        if (m_battle.Game.MainServerCommunications.IsAuthenticated())
        {
          m_screenshotSaveRequested = ConstantTable.Int(8380) != 0;
          m_screenshotShareRequested = ConstantTable.Int(8384) != 0;
        }
        else
        {
          m_loginPanel.Visible = ConstantTable.Int(8388) != 0;
          m_screenshotPanel.Visible = ConstantTable.Int(8392) != 0;
          return;
        }
      }

      OnCloseScreenshotPanelClick(this, null);
    }

    /// <summary>
    /// Hides the panel, resumes the battle paused by UpdateFlash, resets the pointer and enables
    /// the screenshot button again.
    /// </summary>
    protected void OnCloseScreenshotPanelClick(object sender, EventArgs args)
    {
      m_screenshotPanel.Visible = ConstantTable.Int(8396) != 0;
      m_battle.Resume();
      m_pointer.Reset();
      m_btnScreenshot.clickEnabled = ConstantTable.Int(8400) != 0;
    }

    protected void OnSpawnButtonClick(object sender, EventArgs args)
    {
      m_battle.ToggleSpawn();
      m_pointer.Reset();
    }

    /// <summary>
    /// Only resets the pointer; the countdown's Finished event is hooked up in Setup.
    /// </summary>
    protected void OnCountdownFinished(object sender, EventArgs args)
    {
      m_pointer.Reset();
      m_pointer.Reset();
    }

    /// <summary>
    /// Reached from the pause menu's left button: swaps the pause menu for the quit confirmation.
    /// </summary>
    protected void OnQuitClick(object sender, EventArgs args)
    {
      m_pauseMenu.Visible = ConstantTable.Int(8404) != 0;
      m_quitConfirmPanel.Visible = ConstantTable.Int(8408) != 0;
    }

    /// <summary>
    /// In multiplayer the battle resumes directly; otherwise the pause menu is shown again, since
    /// OnQuitClick hid it.
    /// </summary>
    protected void OnCloseQuitConfirmClick(object sender, EventArgs args)
    {
      if (m_battle.Multiplayer)
      {
        m_battle.Resume();
      }
      else
      {
        m_pauseMenu.Visible = ConstantTable.Int(8412) != 0;
      }

      m_quitConfirmPanel.Visible = ConstantTable.Int(8416) != 0;
    }

    protected void OnQuitConfirmClick(object sender, EventArgs args)
    {
      m_battle.Quit();
      // Sets the panel's hidden position to its visible position plus a table offset, then sets
      // its visibility from the table after the battle has been told to quit.
      m_quitConfirmPanel.HiddenPanelPos = m_quitConfirmPanel.VisiblePanelPos +
        new ScreenPoint((Scalar)ConstantTable.Int(8420), (Scalar)ConstantTable.Int(8424) * Stage.FixY);
      m_quitConfirmPanel.Visible = ConstantTable.Int(8428) != 0;
    }

    /// <summary>
    /// The tutorial hands back presses to its own handler. During the battle intro, once no quit or
    /// screenshot panel is showing or animating, it skips the intro and opens the pause menu.
    /// Multiplayer toggles pause and the quit panel by game state. Otherwise the first visible
    /// panel in this order closes: pause menu, quit panel, screenshot panel, unlock panel, popup,
    /// login panel; with none open the pause menu opens.
    /// </summary>
    public void OnBackPressed()
    {
      if (m_battle.IsTutorial())
      {
        m_battle.Tutorial.OnBackPressed();
        return;
      }

      if (m_battle.HasBattleIntro && !m_quitConfirmPanel.Visible && !m_screenshotPanel.Visible)
      {
        // Both panels must also be fully hidden, not just set invisible, so a press during their
        // hide animation is ignored.
        if (m_quitConfirmPanel.Visibility.IsHidden() && m_screenshotPanel.Visibility.IsHidden())
        {
          m_battle.BattleIntro.Skip();
          OpenPauseMenu();
          m_unlockPanel.Visible = ConstantTable.Int(8432) != 0;
        }

        return;
      }

      if (m_battle.Multiplayer)
      {
        if ((int)m_battle.GameState == ConstantTable.Int(8436))
        {
          m_battle.Pause();
          m_quitConfirmPanel.Visible = ConstantTable.Int(8440) != 0;
        }
        else
        {
          m_battle.Resume();
          m_quitConfirmPanel.Visible = ConstantTable.Int(8444) != 0;
        }
      }
      else if (m_pauseMenu.Visible)
      {
        ClosePauseMenu();
      }
      else if (m_quitConfirmPanel.Visible)
      {
        OnCloseQuitConfirmClick(this, null);
      }
      else if (m_screenshotPanel.Visible)
      {
        OnCloseScreenshotPanelClick(this, null);
      }
      else if (m_unlockPanel.Visible)
      {
        OnCloseUnlockPanelClick(this, null);
      }
      else if (m_panelManager.CurrentPanel != null && m_panelManager.CurrentPanel.Visible)
      {
        OnClosePanelClick(this, null);
      }
      else if (m_loginPanel != null && m_loginPanel.Visible)
      {
        if (Platform.IsUnityAndroid || Platform.IsUnityIPhone)
        {
          if (!Platform.IsUnityEditor)
          {
            OnCloseLoginFormClick(this, null);
          }
        }
      }
      else
      {
        OpenPauseMenu();
      }
    }

    /// <summary>
    /// Game's name for OpenPauseMenu (a stalled battle whose pause menu is hidden gets paused).
    /// </summary>
    public void PauseBattle()
    {
      OpenPauseMenu();
    }

    /// <summary>
    /// Does nothing when already paused or in the tutorial. The battle is paused before the menu is
    /// shown, and the menu is shown only when the game state differs from a table value.
    /// </summary>
    private void OpenPauseMenu()
    {
      if (!m_battle.IsPaused() && !m_battle.IsTutorial())
      {
        m_game.SoundPlayer.PlayOneShot(m_sndMenuClick);
        m_battle.Pause();
        if ((int)m_battle.GameState != ConstantTable.Int(8476))
        {
          PauseMenu.Visible = ConstantTable.Int(8480) != 0;
        }
      }
    }

    /// <summary>
    /// The pause menu closes through OnResumeClick, which resumes the battle and hides the menu
    /// only while the battle is paused.
    /// </summary>
    private void ClosePauseMenu()
    {
      if (m_battle.IsPaused())
      {
        m_game.SoundPlayer.PlayOneShot(m_sndMenuClick);
        OnResumeClick(this, null);
      }
    }

    private void OnResumeClick(object sender, EventArgs args)
    {
      if (m_battle.IsPaused())
      {
        m_battle.Resume();
        m_pauseMenu.Visible = ConstantTable.Int(8484) != 0;
      }
    }

    /// <summary>
    /// The pause button behaves exactly like a back press, so it first closes whichever panel is
    /// open before it can open the pause menu.
    /// </summary>
    private void OnPauseButtonClick(object sender, EventArgs args)
    {
      m_pointer.Reset();
      OnBackPressed();
    }

    /// <summary>
    /// Both resource counters sit at fixed scaled offsets from the side panel's current position,
    /// so they follow its slide; the side panel must exist, since neither method checks it.
    /// </summary>
    private ScreenPoint CalculateFirstResourcePos()
    {
      return m_chaosSidePanel.ScreenPos + new ScreenPoint((Scalar)ConstantTable.Int(8488) * Stage.FixNoStretch,
        (Scalar)ConstantTable.Int(8492) * Stage.FixNoStretch);
    }

    private ScreenPoint CalculateSecondResourcePos()
    {
      return m_chaosSidePanel.ScreenPos + new ScreenPoint((Scalar)ConstantTable.Int(8496) * Stage.FixNoStretch,
        (Scalar)ConstantTable.Int(8500) * Stage.FixNoStretch);
    }

    /// <summary>
    /// Layout for the side that built the top and side panels: the warrior counters, spawn sprite
    /// and status widget share CalculateChaosTopPanelOffset so they slide together, and the pause
    /// control follows the side panel. The spawn button is moved to the sprite's position.
    /// </summary>
    private void UpdateInGameUIPositions()
    {
      m_firstResourceText.ScreenPos = CalculateFirstResourcePos();
      m_secondResourceText.ScreenPos = CalculateSecondResourcePos();

      m_firstWarriorText.ScreenPos = new ScreenPoint(
        (Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(8504) * Stage.FixNoStretch + CalculateChaosTopPanelOffset(),
        (Scalar)ConstantTable.Int(8508) * Stage.FixNoStretch);
      m_secondWarriorText.ScreenPos = new ScreenPoint(
        (Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(8512) * Stage.FixNoStretch + CalculateChaosTopPanelOffset(),
        (Scalar)ConstantTable.Int(8516) * Stage.FixNoStretch);
      m_thirdWarriorText.ScreenPos = new ScreenPoint(
        (Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Int(8520) * Stage.FixNoStretch + CalculateChaosTopPanelOffset(),
        (Scalar)ConstantTable.Int(8524) * Stage.FixNoStretch);

      m_spawnSprite.ScreenPos = new ScreenPoint(
        (Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Float(8528) * Stage.FixNoStretch + CalculateChaosTopPanelOffset(),
        (Scalar)ConstantTable.Float(8532) * Stage.FixNoStretch);
      m_btnSpawn.SetPosition(m_spawnSprite.ScreenPos);

      ScreenPoint pausePos = CalculateChaosSidePanelPos() + new ScreenPoint(
        (Scalar)ConstantTable.Float(8536) * Stage.FixNoStretch, (Scalar)ConstantTable.Float(8540) * Stage.FixNoStretch);
      if (m_btnPause != null)
      {
        m_btnPause.SetPosition(pausePos);
        m_btnPause.Refresh();
      }
      else
      {
        m_pauseSprite.ScreenPos = pausePos;
      }

      m_statusWidget.SetPosition(new ScreenPoint(
        (Scalar)Stage.ScreenWidth - (Scalar)ConstantTable.Float(8544) * Stage.FixNoStretch + CalculateChaosTopPanelOffset(),
        (Scalar)ConstantTable.Float(8548) * Stage.FixNoStretch));
    }

    /// <summary>
    /// Runs only when alpha is above a table threshold. wave is sin of the fractional part of time
    /// times speed, times π, so it stays between 0 and 1: for time times speed 2.25 the fraction is
    /// 0.25 and wave about 0.707. Alpha is pulled toward a table value minus the alpha strength,
    /// and scale grows by wave times the scale strength.
    /// </summary>
    protected void UpdateObjectivePowerBounceOfsset(ref Scalar alpha, ref Scalar scale)
    {
      if (alpha > (Scalar)ConstantTable.Float(8552))
      {
        Scalar blinkingSpeed = Global.Consts.UI.DayNightIcons.BlinkingSpeed;
        Scalar alphaStrength = Global.Consts.UI.DayNightIcons.AlphaBlinkingStrength;
        Scalar scaleStrength = Global.Consts.UI.DayNightIcons.ScaleBlinkingStrength;
        Scalar wave = MathEx.Sin(((Scalar)Time.time * blinkingSpeed -
                                  (Scalar)MathEx.Floor((Scalar)Time.time * blinkingSpeed)) * MathEx.Pi);

        alpha = alpha - (alpha - ((Scalar)ConstantTable.Int(8556) - alphaStrength)) *
                ((Scalar)ConstantTable.Float(8560) - wave);
        scale = scale + wave * scaleStrength;
      }
    }

    /// <summary>
    /// Re-centres the spawn hit circle on the sprite's current position, casting ScreenArea to the
    /// CircleArea Setup assigned. flip selects which clickEnabled state is rewritten from the
    /// table. The texture is then chosen by side and by whether that side's warriors are spawning;
    /// the starting textureIndex is replaced on every path.
    /// </summary>
    protected void SetTowersLoginPositions(bool flip)
    {
      ((CircleArea)m_spawnSprite.ScreenArea).CenterX = m_spawnSprite.ScreenPos.x;
      ((CircleArea)m_spawnSprite.ScreenArea).CenterY = m_spawnSprite.ScreenPos.y;
      int textureIndex = ConstantTable.Int(8564);

      if (flip)
      {
        if (!m_btnSpawn.clickEnabled)
        {
          m_btnSpawn.clickEnabled = ConstantTable.Int(8568) != 0;
        }

        if ((int)m_battle.Game.SharedState.Side == ConstantTable.Int(8572))
        {
          textureIndex = !m_battle.SpawnOrderWarriors ? ConstantTable.Int(8580) : ConstantTable.Int(8576);
        }
        else
        {
          textureIndex = !m_battle.SpawnChaosWarriors ? ConstantTable.Int(8588) : ConstantTable.Int(8584);
        }
      }
      else
      {
        if (m_btnSpawn.clickEnabled)
        {
          m_btnSpawn.clickEnabled = ConstantTable.Int(8592) != 0;
        }

        if ((int)m_battle.Game.SharedState.Side == ConstantTable.Int(8596))
        {
          textureIndex = !m_battle.SpawnOrderWarriors ? ConstantTable.Int(8604) : ConstantTable.Int(8600);
        }
        else
        {
          textureIndex = !m_battle.SpawnChaosWarriors ? ConstantTable.Int(8612) : ConstantTable.Int(8608);
        }
      }

      m_spawnSprite.Texture = m_battle.m_texAllGUIPics[textureIndex];
    }

    /// <summary>
    /// Goes through the SuperchargedItem setter; panels built before this keep the item they were
    /// given.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void set_C(EMarketplaceItem item)
    {
      SuperchargedItem = item;
    }

    // Switches the tutorial and the battle intro use; each forwards to the HUD part
    // it stands for.

    /// <summary>The in-battle marketplace strip (the intro keeps it as its marketplace).</summary>
    public BattleMarketplace Panel
    {
      get { return m_marketplace; }
    }

    /// <summary>Opens or closes the marketplace strip.</summary>
    public bool MarketplaceVisible
    {
      get { return m_marketplace.IsOpen; }
      set { m_marketplace.IsOpen = value; }
    }

    /// <summary>Lets the marketplace strip react to the player or not.</summary>
    public bool MarketplaceEnabled
    {
      set { m_marketplace.SetActive(value); }
    }

    /// <summary>Enables or disables every entry of the strip, refreshing each one.</summary>
    public bool ItemsEnabled
    {
      set
      {
        foreach (MarketplaceEntry entry in m_marketplace.Items)
        {
          entry.IsEnabled = value;
          entry.Refresh();
        }
      }
    }

    /// <summary>The spawn button (the tutorial's spawn hint points at it).</summary>
    public bool ButtonsVisible
    {
      get { return m_spawnButtonActive; }
      set { m_spawnButtonActive = value; }
    }

    /// <summary>The pause (menu) button.</summary>
    public bool MenuVisible
    {
      get { return m_pauseButtonActive; }
      set { m_pauseButtonActive = value; }
    }

    /// <summary>
    /// The tutorial has no pause button object; its pause sprite is the skip control (Back opens
    /// the tutorial's skip dialog).
    /// </summary>
    public bool SkipVisible
    {
      get { return m_pauseButtonActive; }
      set { m_pauseButtonActive = value; }
    }

    /// <summary>The HUD panels (resource texts, top and side panels).</summary>
    public bool ToolbarVisible
    {
      get { return HudShown; }
      set { HudShown = value; }
    }

    /// <summary>
    /// Whether the HUD buttons take touches: the button group's enabling flag (UG.set_D); UG.Active
    /// is the lock EndGame calls Locked, which is the other way round.
    /// </summary>
    public bool Interactive
    {
      get { return m_pointer.CanClickAgainIfButtonIsDown; }
      set { m_pointer.CanClickAgainIfButtonIsDown = value; }
    }

    /// <summary>
    /// A warrior counter is shown once its marketplace item is unlocked in this battle or
    /// available in the item manager.
    /// </summary>
    protected bool IsWarriorPurchased(EMarketplaceItem item, EWarrior warrior)
    {
      if (m_marketplace.UnlockedItems.Contains(item))
      {
        return true;
      }
      return m_game.SharedState.ItemManager.GetItem(item).Available;
    }

    /// <summary>
    /// The unlock panel's name (VF shows its own currency boxes by it): they are shown while the
    /// HUD is hidden, as it is while the panel is open outside the battle intro.
    /// </summary>
    public bool M()
    {
      return !HudShown;
    }

    /// <summary>
    /// Battle's name while the survival timer runs: the objective panel, whose text
    /// UpdateObjectiveTimer (C) fills, is shown or hidden.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public void set_H(bool value)
    {
      ShowObjectivePanel = value;
    }

    /// <summary>
    /// A battle resource's icon: the shared panels' resource pictures, by resource, as the unlock
    /// panel (VF) shows them.
    /// </summary>
    protected FastTexture GetIcon(EBattleResource resource)
    {
      return m_battle.SharedElements.m_texBattleResourcesPics[(int)resource];
    }

    // Battle's names. get_L: the HUD is shown (the survival timer counts only
    // then); get_E: the resource panels' show/hide timer; K(): the HUD is shown (Battle.N brings
    // every panel in at once).
    [System.Runtime.CompilerServices.SpecialName]
    public bool get_L()
    {
      return HudShown;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ShowHide get_E()
    {
      return m_resourcePanelsVisibility;
    }

    public void K()
    {
      HudShown = true;
    }

    /// <summary>
    /// The per-frame update Battle.Update calls: the marketplace strip, the menu panels (as
    /// CampaignMap updates its own), the counters, the objective panel, the screenshot button,
    /// the flash and the panel positions. The shown resource set takes the current counts the
    /// resource counters show.
    /// </summary>
    public void C(BattleResources current, BattleResources shown, Scalar deltaTime, bool hold)
    {
      m_marketplace.C(deltaTime);
      // The panel array is rebuilt each frame; null entries are skipped, which covers the pause
      // menu in the tutorial, the login panel off device and the offer panel before
      // CreateSuperchargedOfferPanel.
      foreach (Panel panel in new Panel[] { m_pauseMenu, m_unlockPanel, m_quitConfirmPanel, m_screenshotPanel, m_goldPurchasePanel,
        m_diamondPurchasePanel, m_noDiamondsPanel, m_noGoldPanel, m_rewardPanel, m_loginPanel, m_superchargedOfferPanel })
      {
        if (panel != null)
        {
          panel.Update(deltaTime);
        }
      }
      UpdateCounters(current, shown, deltaTime);
      // The start/waiting panel (Setup builds it; Battle's set-up shows it and Battle.Update
      // reads its state): its show, wait and hide steps.
      m_countdown.C(deltaTime);
      UpdateTimeOrderScreenPosition(deltaTime);
      UpdateScreenshotButton(deltaTime);
      UpdateFlash(deltaTime);
      // A finished capture the player chose to save or share is written out; HI hands the saved
      // file's path to the platform bridge.
      if (m_screenshot.D() && (m_screenshotSaveRequested || m_screenshotShareRequested))
      {
        // Both flags are cleared before the capture is written, so one finished capture is written
        // once even when both save and share were requested.
        m_screenshotSaveRequested = m_screenshotShareRequested = false;
        m_screenshot.C(m_screenshot.cwj());
      }
      UpdateWarriorPurchaseTexts();
      // Chooses the layout by comparing with ESide.Order directly; the order layout reads the
      // order panels, the other layout the top and side panels, matching what Setup built.
      if (m_game.SharedState.Side == ESide.Order)
      {
        UpdateOrderPanelPositions();
      }
      else
      {
        UpdateInGameUIPositions();
      }
    }

    /// <summary>
    /// The resource counters show the side's two resources (the ones their icons picture), the
    /// warrior counters the count of the side's three warriors (the ones UpdateWarriorPurchaseTexts
    /// checks); each counter then flashes and zooms.
    /// </summary>
    private void UpdateCounters(BattleResources current, BattleResources shown, Scalar deltaTime)
    {
      // Uses the same table indices as Setup's icon choice (7664 or 7676, 7708 or 7712) and
      // UpdateWarriorPurchaseTexts' warrior choice (7548 to 7564 or 7572 to 7588), so each counter
      // shows the resource or warrior its icon and purchase check refer to.
      int side = (int)m_game.SharedState.Side;
      EBattleResource first = (EBattleResource)ConstantTable.Int(side == ConstantTable.Int(7660) ? 7664 : 7676);
      EBattleResource second = (EBattleResource)ConstantTable.Int(side == ConstantTable.Int(7696) ? 7708 : 7712);
      bool order = side == ConstantTable.Int(7540);
      // The current count of each of the two resources is handed to the shown set, and the
      // counters then read their values back from the shown set.
      shown.D(first, current.C(first));
      shown.D(second, current.C(second));
      m_firstResourceText.Count = shown.C(first);
      m_secondResourceText.Count = shown.C(second);
      m_firstWarriorText.Count = m_battle.CountWarriors((EWarrior)ConstantTable.Int(order ? 7548 : 7572));
      m_secondWarriorText.Count = m_battle.CountWarriors((EWarrior)ConstantTable.Int(order ? 7556 : 7580));
      m_thirdWarriorText.Count = m_battle.CountWarriors((EWarrior)ConstantTable.Int(order ? 7564 : 7588));
      foreach (CommonResourceCountText counter in new[] { m_firstResourceText, m_secondResourceText, m_firstWarriorText,
        m_secondWarriorText, m_thirdWarriorText })
      {
        counter.G(deltaTime);
      }
    }
  }
}
