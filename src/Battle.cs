using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Battle : Stage
{
    /// <summary>
    /// EP's 32 members take implicit int values in declaration order: C is 0, W is 20, Z is 21, AB
    /// is 22 and JB is 31. Inserting or reordering a member shifts the value of every member after
    /// it.
    /// </summary>
    public enum EP : int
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
        JB
    }

    public bool HasBattleIntro;
    /// <summary>
    /// Public fields are serialized by Unity and set on the scene object; the constructor assigns
    /// none of these textures. J() passes each FastTexture field to C, or each array to
    /// FastTexture.C, together with a constant from A.VQ.
    /// </summary>
    public FastTexture m_texPureWhite;
    /// <summary>
    /// Only Draw uses this renderer, passing the projectiles manager, the camera's get_L() and
    /// Lights.get_C(). The constructor does not create it.
    /// </summary>
    protected A.HB m_sceneRenderer;
    public FastTexture m_texObjectivePanel;
    public FastTexture[] m_texAllGUIPics;
    public FastTexture m_texLoading;
    public FastTexture m_texBattleTowersLogo;
    public FastTexture m_texBtnScreenshot;
    public FastTexture m_texScreenshotFrame;
    public FastTexture m_texBtnSell;
    public FastTexture m_texBtnSellDisabled;
    public FastTexture m_texSlaveInCage;
    public FastTexture[] m_texAllResources;
    /// <summary>
    /// The defeat and victory images and texts reach G(FastTexture, FastTexture, AudioClip) through
    /// H(bool) and G(bool). That method stores them so UpdateEndGame can show them later.
    /// </summary>
    public FastTexture m_texEndInDefeat;
    public FastTexture m_texEndInVictory;
    public FastTexture m_texDefeatText;
    public FastTexture m_texVictoryText;
    public FastTexture[] m_texAllEnchantments;
    public FastTexture m_texBigResourceFood;
    public FastTexture m_texBigResourceSpell;
    public Texture2D[] m_texAllWarriorTextures;
    public Texture2D[] m_texProjectileTails;
    public FastTexture m_texQRcode;

    /// <summary>
    /// Clips are set in the inspector. m_sndFanfareVictory also acts as a marker: G(FastTexture,
    /// FastTexture, AudioClip) compares the fanfare it receives with it to decide whether to
    /// collect completed missions.
    /// </summary>
    public AudioClip m_sndGoldReward;
    public AudioClip m_sndUnlockItem;
    public AudioClip m_sndFanfareDefeat;
    public AudioClip m_sndFanfareVictory;
    public AudioClip m_sndItemAttach;
    public AudioClip m_sndItemSnap;
    public AudioClip m_sndMenuClick;
    public AudioClip m_sndBoughtBuilding;
    public AudioClip m_sndBoughtWarrior;
    public AudioClip m_sndBoughtEnchantment;
    public AudioClip m_sndCannonTowerFire;
    public AudioClip m_sndGuardTowerFire;
    public AudioClip m_sndPoisonTowerFire;
    public AudioClip m_sndScoutTowerFire;
    public AudioClip m_sndChaosBuildingComplete;
    public AudioClip[] m_sndChaosBuildingDamageList;
    public AudioClip m_sndChaosBuildingDestroyed;
    public AudioClip m_sndOrderBuildingComplete;
    public AudioClip[] m_sndOrderBuildingDamageList;
    public AudioClip m_sndOrderBuildingDestroyed;
    public AudioClip m_sndSelected;
    public AudioClip m_sndSellBuilding;
    public AudioClip m_sndPauseResume;
    public AudioClip m_sndOrderDeath1;
    public AudioClip m_sndOrderDeath2;
    public AudioClip[] m_sndOrderWarriorHitSoundsList;
    public AudioClip m_sndChaosDeath1;
    public AudioClip m_sndChaosDeath2;
    public AudioClip[] m_sndChaosWarriorHitSoundsList;
    /// <summary>
    /// These are the four day-time tracks and m_musicPause. U() switches Game.MusicPlayer to
    /// m_musicPause and restarts it only when that clip is not already the one playing.
    /// </summary>
    public AudioClip m_musicMorning;
    public AudioClip m_musicDay;
    public AudioClip m_musicEvening;
    public AudioClip m_musicNight;
    public AudioClip m_musicPause;
    public AudioClip m_sndContextHelpPopup;
    public AudioClip[] m_sndEnchantments;
    /// <summary>
    /// Start assigns this clip to m_marketplaceScrollSource, a component it adds at runtime.
    /// UpdateScrollLoopVolume then sets that source's volume on each frame where m_battleInput is
    /// set.
    /// </summary>
    public AudioClip m_musicMarketplaceScrollLoop;
    protected AudioSource m_marketplaceScrollSource;

    public GameObject m_prfbTargetBuilding;
    public GameObject m_prfbSelectedEntity;
    public GameObject m_prfbSelectedTowerRange;
    public GameObject m_prfbSpellRange;
    public GameObject m_prfbBuildingPlaceChaos;
    public GameObject m_prfbBuildingPlaceOrder;
    public GameObject m_prfbMercenary;
    public GameObject m_prfbKnight;
    public GameObject m_prfbPaladin;
    public GameObject m_prfbGoblin;
    public GameObject m_prfbOrc;
    public GameObject m_prfbMutant;
    /// <summary>
    /// G(ELevelObj) searches these arrays. The array is picked by the side of the building type,
    /// and each prefab in them must carry a LevelObjData component.
    /// </summary>
    public GameObject[] m_prfbOrderLevelObjs;
    public GameObject[] m_prfbChaosLevelObjs;
    public GameObject[] m_prfbOtherObjects;
    public GameObject[] m_prfbTowerProjectiles;

    /// <summary>
    /// Both end-game sprites stay null until UpdateEndGame takes them from World.LabelPool after
    /// the show delay. That null test is what limits their creation to once per battle.
    /// </summary>
    protected A.TB m_endGameSprite;
    protected A.TB m_endGameTextSprite;
    protected EBattleType m_battleType;
    protected A.VB m_storyManager;
    protected TutorialElements m_tutorialElements;
    protected MarketplaceElements m_marketElements;
    protected CommonElements m_commonElements;
    protected SharedPanelsElements m_sharedElements;
    protected MissionsPanelElements m_missionElements;
    protected LoginPanelElements m_loginPanelElements;
    protected ShopElements m_shopElements;
    protected AchievementsElements m_achievementsElements;
    protected A.UK m_targetingManager;
    protected A.PO m_networkManager;
    protected A.BK m_overlay;
    protected A.UG m_relatedButtons;
    /// <summary>
    /// The current resource store is changed by starting amounts, bonuses, rewards and refunds.
    /// Update passes it and m_gameResourcesShown to m_battleGUI each frame.
    /// </summary>
    protected A.FI m_gameResourcesCurrent;
    protected A.VH m_battleInput;
    protected A.XI m_god;
    protected A.FJ m_itemManager;
    /// <summary>
    /// The state is compared against A.VQ constants throughout this class. S, T, U, V, W and Z act
    /// only when it holds the value they test; R() and G(FastTexture, FastTexture, AudioClip) write
    /// it without such a test.
    /// </summary>
    protected EGameState m_gameState;
    protected A.HL m_cameraSoul;
    protected A.Q m_helper;
    protected A.JI m_battleTime;
    protected A.OC m_ai;
    /// <summary>
    /// These are per-side spawn progress timers, and both start from A.OM.bwq. SetSpawning resets a
    /// side's timer to that value when spawning is switched off, and dek returns the timer value
    /// while that side is not spawning.
    /// </summary>
    protected A.OM m_orderSpawnProgress;
    protected A.OM m_chaosSpawnProgress;
    /// <summary>
    /// These are the selection and tower-range markers. AB() takes them from World.Projectiles on
    /// demand, and hands them back and nulls them when the selection is cleared or the range no
    /// longer applies.
    /// </summary>
    protected A.W m_selectedMarker;
    protected A.W m_towerRangeMarker;
    protected A.L m_lastSelected;
    protected A.JJ m_lights;
    protected A.NG m_quickInfo;
    /// <summary>
    /// These are the per-side spawn flags. In this class they change only through SetSpawning,
    /// reached via G(ESide, bool), and they are read by dee, dek and the SpawnOrderWarriors and
    /// SpawnChaosWarriors properties.
    /// </summary>
    protected bool m_spawnOrderWarriors;
    protected bool m_spawnChaosWarriors;
    protected bool m_tutorialCheckPending;
    protected bool m_isTutorial;
    protected bool m_multiplayer;
    /// <summary>
    /// The constructor does not set this field, so it holds default(DateTime), which is
    /// DateTime.MinValue, until the first reconnect. The first elapsed-time check in Update
    /// therefore sees a very large number of seconds.
    /// </summary>
    protected DateTime m_lastReconnectTime;
    protected bool m_canOrderUseFaith;
    protected bool m_canChaosUseRage;
    protected bool m_selectingEnabled;
    protected bool m_targetingEnabled;
    /// <summary>
    /// When m_checkIfSold is set, Q(A.V) records the sale in m_soldBuilding. Both flags have public
    /// setters, and nothing in this class resets m_soldBuilding.
    /// </summary>
    protected bool m_checkIfSold;
    protected bool m_soldBuilding;
    protected A.HK m_projectilesManager;
    /// <summary>
    /// Update multiplies the frame delta by this value. J(A.XP) changes it and passes every warrior
    /// to m_god.C again; the end-game sequence calls J with a constant.
    /// </summary>
    protected A.XP m_debugTimeMult;
    protected int m_leveledWarriorsForTutorial;
    protected A.II m_battleStatistics;
    protected A.ZJ m_missionStatus;
    public Texture2D m_texZombie;
    public Texture2D m_texStoneSkin;
    public Material m_matAlphaBlend;
    protected A.SI m_fade;
    protected A.FI m_gameResourcesShown;
    /// <summary>
    /// The constructor does not create m_battleGUI, yet Init calls m_battleGUI.D(world) right after
    /// CreateBattle. It must therefore be set by that point.
    /// </summary>
    protected RD m_battleGUI;
    /// <summary>
    /// These are the end-game timers. The show-delay timer holds back the sprites, the animation
    /// timer drives their C and G values, and the fade timer starts the closing fade. G(bool) and
    /// H(bool) can preset the show-delay timer.
    /// </summary>
    protected A.OM m_endGameAnimTimer;
    protected AudioClip m_endGameFanfare;
    protected FastTexture m_endGameTexture;
    protected FastTexture m_endGameText;
    protected A.OM m_endGameShowDelayTimer;
    protected A.OM m_endGameFadeTimer;
    protected A.OM m_extraTimer;
    protected A.OM m_extraTimerFull1;
    protected A.OM m_extraTimerFull2;
    protected ValidMarketplaceItems m_validMarketplaceItems;
    /// <summary>
    /// These are the items usable in this battle. InitMarketplaceItems fills the list,
    /// G(EMarketplaceItem) adds items without duplicates, ddw searches it, and PickSuperOfferItem
    /// draws the super offer from it.
    /// </summary>
    protected List<EMarketplaceItem> m_availableMarketplaceItems;
    protected Tutorial m_tutorial;
    protected BattleIntro m_battleIntro;
    protected bool m_selectingOnlyOrcsEnabled;
    protected A.AQ m_selectingThisWarriorPos;
    protected A.AQ m_selectingThisBuildingPos;
    /// <summary>
    /// This is a running total: G(EBattleResource, A.XP) folds each amount into it through A.XP.E,
    /// starting from a constant set in the constructor.
    /// </summary>
    protected A.XP m_collectedResources;
    protected AutoSpawn m_autoSpawn;
    protected A.MB m_loadingBackground;
    protected A.WB m_loadingText;
    protected A.TB m_loadingImage;
    protected A.TB m_loadingLogo;
    protected bool m_reservedFlag;
    /// <summary>
    /// This is the fixed-step accumulator for Update. Frame time is added to it, and each
    /// simulation pass removes scaledStep until the A.XP.H test against a constant fails.
    /// </summary>
    protected A.XP m_physicsTimeAccumulator;
    /// <summary>
    /// This float is the target amount of buffered network time in multiplayer. Update raises it
    /// while the buffer runs low and lowers it otherwise, keeping it between a constant floor and
    /// ReservedMovieTimeLimit.
    /// </summary>
    protected float m_reservedMovieTime;
    /// <summary>
    /// The value flips on each multiplayer simulation pass. m_networkManager.ddb() runs only on
    /// passes where it reads true, which makes it every other pass.
    /// </summary>
    protected bool m_evenPhysicsStep;
    /// <summary>
    /// This holds the last BattleTime.Day seen by UpdateAchievements, stored as an A.XP. When the
    /// day changes, the once-per-day checks run.
    /// </summary>
    protected A.XP m_lastDayTimeChecked;
    /// <summary>
    /// Q() resets this whenever the player toggles spawning, and UpdateAchievements adds the frame
    /// time on every call. One Chaos achievement compares it against a multiple of the day-time
    /// duration.
    /// </summary>
    protected A.XP m_timeSinceSpawnToggle;
    /// <summary>
    /// This throttles UpdateAchievements: everything after its first statement runs only on calls
    /// where daj(deltaTime) reports true.
    /// </summary>
    protected A.OM m_achievementCheckTimer;
    /// <summary>
    /// Q() sets this to the spawning state read before a toggle, and the next day change clears it.
    /// While it is set, that day change skips the achievement for spawning left on.
    /// </summary>
    protected bool m_spawnToggledThisDayTime;
    /// <summary>
    /// S() sets this when called from its second accepted state. T() clears it and calls U() right
    /// after resuming.
    /// </summary>
    protected bool m_pauseAfterResume;
    /// <summary>
    /// This dictionary holds integer values per item. G(EMarketplaceItem, int) inserts or
    /// overwrites an entry, and ddv returns a constant for items never stored.
    /// </summary>
    protected Dictionary<EMarketplaceItem, int> m_marketplaceItemValues;
    /// <summary>
    /// This is the survival countdown. ApplyInitialSettings may set it, G(A.XP) steps it each
    /// frame, and G(FastTexture, FastTexture, AudioClip) resets it from a constant when the battle
    /// ends.
    /// </summary>
    protected A.XP m_timeToSurviveLeft;
    protected A.SK m_reservedHelper;
    protected A.OM m_reservedTimer;
    protected int m_reservedCounter;
    /// <summary>
    /// This is the interval timer for UpdateWarriorHealing. It is tested with dal against
    /// AllWarriorsHealDelay once per fixed step.
    /// </summary>
    protected A.OM m_healTimer;
    /// <summary>
    /// This stores the main building level per side. SpawnLevelObjects adds both entries with Add,
    /// which throws ArgumentException if a side is already present. I(ESide) indexes directly and
    /// throws KeyNotFoundException before the entries exist, while ded falls back to a constant.
    /// </summary>
    protected Dictionary<ESide, int> m_mainBuildingLevels;
    protected int m_reservedValue;
    protected bool m_reservedSwitch;
    /// <summary>
    /// These are the backing fields for FrequentSoundsManager, which is created in Start, and
    /// GameplayMusic, which no method in this class assigns but whose setter is public.
    /// </summary>
    private A.TI m_frequentSoundsManager;
    private A.VI m_gameplayMusic;

    /// <summary>
    /// The constructor creates the parts that need no scene data and seeds flags and A.XP values
    /// from A.VQ constants. m_battleGUI, m_god, m_itemManager, m_networkManager, m_cameraSoul,
    /// m_helper, m_fade and similar fields stay null here, so methods that use them depend on those
    /// fields being assigned during the battle's setup.
    /// </summary>
    public Battle()
    {
        m_targetingManager = new A.UK();
        m_overlay = new A.BK();
        m_battleTime = new A.JI();
        m_ai = new A.OC();
        m_orderSpawnProgress = new A.OM(A.OM.bwq);
        m_chaosSpawnProgress = new A.OM(A.OM.bwq);
        m_lights = new A.JJ();
        // Flags are read from the constant table as A.VQ.C(...) != 0 instead of as literals. The
        // same pattern produces most bool results in this class, so their actual values cannot be
        // read from this code.
        m_tutorialCheckPending = A.VQ.C(67918) != 0;
        m_selectingEnabled = A.VQ.C(67922) != 0;
        m_targetingEnabled = A.VQ.C(67926) != 0;
        // Numeric A.XP values come from A.VQ.cte or A.VQ.C through A.XP.D. This pattern repeats
        // for the numeric constants in every method below.
        m_debugTimeMult = A.XP.D(A.VQ.cte(67930));
        m_battleStatistics = new A.II();
        m_endGameAnimTimer = new A.OM();
        m_endGameShowDelayTimer = new A.OM();
        m_endGameFadeTimer = new A.OM();
        m_extraTimer = new A.OM();
        m_extraTimerFull1 = new A.OM(A.OM.bwp);
        m_extraTimerFull2 = new A.OM(A.OM.bwp);
        m_availableMarketplaceItems = new List<EMarketplaceItem>();
        m_selectingThisWarriorPos = A.AQ.get_K();
        m_selectingThisBuildingPos = A.AQ.get_K();
        m_collectedResources = A.XP.D(A.VQ.cte(67934));
        m_physicsTimeAccumulator = A.XP.D(A.VQ.cte(67938));
        m_evenPhysicsStep = A.VQ.C(67942) != 0;
        m_lastDayTimeChecked = A.XP.D(A.VQ.C(67946));
        m_timeSinceSpawnToggle = A.XP.D(A.VQ.C(67950));
        m_achievementCheckTimer = new A.OM();
        m_marketplaceItemValues = new Dictionary<EMarketplaceItem, int>();
        m_timeToSurviveLeft = A.XP.D(A.VQ.cte(67954));
        m_reservedTimer = new A.OM(A.OM.bwq);
        m_healTimer = new A.OM(A.OM.bwp);
        m_mainBuildingLevels = new Dictionary<ESide, int>();
        m_reservedSwitch = A.VQ.C(67958) != 0;
    }

    /// <summary>
    /// This is assigned only in Start, through the private setter.
    /// </summary>
    public A.TI FrequentSoundsManager
    {
        get { return m_frequentSoundsManager; }
        private set { m_frequentSoundsManager = value; }
    }

    public A.VI GameplayMusic
    {
        get { return m_gameplayMusic; }
        set { m_gameplayMusic = value; }
    }

    public EBattleType BattleType
    {
        get { return m_battleType; }
        set { m_battleType = value; }
    }

    public A.VB StoryManager
    {
        get { return m_storyManager; }
    }

    public TutorialElements TutorialElements
    {
        get { return m_tutorialElements; }
    }

    public MarketplaceElements MarketElements
    {
        get { return m_marketElements; }
    }

    public CommonElements CommonElements
    {
        get { return m_commonElements; }
    }

    public SharedPanelsElements SharedElements
    {
        get { return m_sharedElements; }
    }

    public MissionsPanelElements MissionElements
    {
        get { return m_missionElements; }
    }

    public LoginPanelElements LoginPanelElements
    {
        get { return m_loginPanelElements; }
    }

    public ShopElements ShopElements
    {
        get { return m_shopElements; }
    }

    public AchievementsElements AchievementsElements
    {
        get { return m_achievementsElements; }
    }

    public A.UK TargetingManager
    {
        get { return m_targetingManager; }
    }

    public A.PO NetworkManager
    {
        get { return m_networkManager; }
    }

    public A.BK Overlay
    {
        get { return m_overlay; }
    }

    public A.UG RelatedButtons
    {
        get { return m_relatedButtons; }
        set { m_relatedButtons = value; }
    }

    public A.FI GameResourcesCurrent
    {
        get { return m_gameResourcesCurrent; }
    }

    public A.VH BattleInput
    {
        get { return m_battleInput; }
    }

    public A.XI God
    {
        get { return m_god; }
    }

    public A.FJ ItemManager
    {
        get { return m_itemManager; }
    }

    /// <summary>
    /// The public setter writes m_gameState directly. It skips the state tests that S, T, U, V, W
    /// and Z perform before they change it.
    /// </summary>
    public EGameState GameState
    {
        get { return m_gameState; }
        set { m_gameState = value; }
    }

    public A.HL CameraSoul
    {
        get { return m_cameraSoul; }
    }

    public A.Q Helper
    {
        get { return m_helper; }
    }

    public A.JI BattleTime
    {
        get { return m_battleTime; }
    }

    public A.OC AI
    {
        get { return m_ai; }
    }

    public A.JJ Lights
    {
        get { return m_lights; }
    }

    public A.NG QuickInfo
    {
        get { return m_quickInfo; }
    }

    public bool SpawnOrderWarriors
    {
        get { return m_spawnOrderWarriors; }
    }

    public bool SpawnChaosWarriors
    {
        get { return m_spawnChaosWarriors; }
    }

    /// <summary>
    /// This is the tutorial test used for texture setup, marketplace items, the super offer, the
    /// end game and stage loading. While m_tutorialCheckPending holds, a call compares
    /// Application.loadedLevelName with a prefix string from A.UQ, caches the result in
    /// m_isTutorial, and reloads the pending flag from another constant. If the pending flag starts
    /// false, m_isTutorial keeps its default value of false.
    /// </summary>
    public bool G()
    {
        if (m_tutorialCheckPending)
        {
            m_isTutorial = Application.loadedLevelName.StartsWith(A.UQ.C(8147));
            m_tutorialCheckPending = A.VQ.C(64306) != 0;
        }
        return m_isTutorial;
    }

    public bool Multiplayer
    {
        get { return m_multiplayer; }
    }

    public bool CanOrderUseFaith
    {
        get { return m_canOrderUseFaith; }
    }

    public bool CanChaosUseRage
    {
        get { return m_canChaosUseRage; }
    }

    public bool SelectingEnabled
    {
        get { return m_selectingEnabled; }
        set { m_selectingEnabled = value; }
    }

    public bool TargetingEnabled
    {
        get { return m_targetingEnabled; }
        set { m_targetingEnabled = value; }
    }

    public bool CheckIfSold
    {
        get { return m_checkIfSold; }
        set { m_checkIfSold = value; }
    }

    public bool SoldBuilding
    {
        get { return m_soldBuilding; }
        set { m_soldBuilding = value; }
    }

    public A.HK ProjectilesManager
    {
        get { return m_projectilesManager; }
    }

    public A.XP DebugTimeMult
    {
        get { return m_debugTimeMult; }
    }

    public int LeveledWarriorsForTutorial
    {
        get { return m_leveledWarriorsForTutorial; }
        set { m_leveledWarriorsForTutorial = value; }
    }

    public A.LL LeveledWarriorSoul
    {
        get { return cfl; }
        set { cfl = value; }
    }

    public A.II BattleStatistics
    {
        get { return m_battleStatistics; }
    }

    public A.ZJ MissionStatus
    {
        get { return m_missionStatus; }
    }

    public A.SI Fade
    {
        get { return m_fade; }
        set { m_fade = value; }
    }

    public RD BattleGUI
    {
        get { return m_battleGUI; }
    }

    public Tutorial Tutorial
    {
        get { return m_tutorial; }
    }

    public BattleIntro BattleIntro
    {
        get { return m_battleIntro; }
    }

    public bool SelectingOnlyOrcsEnabled
    {
        get { return m_selectingOnlyOrcsEnabled; }
        set { m_selectingOnlyOrcsEnabled = value; }
    }

    public A.AQ SelectingThisWarriorPos
    {
        get { return m_selectingThisWarriorPos; }
        set { m_selectingThisWarriorPos = value; }
    }

    public A.AQ SelectingThisBuildingPos
    {
        get { return m_selectingThisBuildingPos; }
        set { m_selectingThisBuildingPos = value; }
    }

    /// <summary>
    /// The item is added only once; a second call with the same item leaves the list unchanged.
    /// InitMarketplaceItems uses this method in the tutorial path but calls List.Add directly in
    /// the side paths.
    /// </summary>
    public void G(EMarketplaceItem item)
    {
        if (!m_availableMarketplaceItems.Contains(item))
        {
            m_availableMarketplaceItems.Add(item);
        }
    }

    public AutoSpawn AutoSpawn
    {
        get { return m_autoSpawn; }
        set { m_autoSpawn = value; }
    }

    /// <summary>
    /// This is the survival-timer step. Update calls it each frame, with the delta already
    /// multiplied by m_debugTimeMult, when m_battleType equals a constant. It counts down only
    /// while the game state matches a constant, m_timeToSurviveLeft passes the A.XP.H test and
    /// m_battleGUI.get_L() holds. In any other case it only sets the GUI's H flag from another
    /// constant.
    /// </summary>
    public void G(A.XP deltaTime)
    {
        if ((int)m_gameState == A.VQ.C(64310) && A.XP.H(m_timeToSurviveLeft, A.XP.D(A.VQ.C(64314))) && m_battleGUI.get_L())
        {
            int secondsLeft = A.CQ.dfs(m_timeToSurviveLeft);
            m_battleGUI.C(secondsLeft);
            m_battleGUI.set_H(A.VQ.C(64318) != 0);
            // The seconds are shown before the timer is stepped with A.XP.F, so the display shows
            // the value from the start of this frame.
            m_timeToSurviveLeft = A.XP.F(m_timeToSurviveLeft, deltaTime);
            // The end of a survival battle: the player who outlasts the time
            // wins (G(bool) is the local victory, as for the main building in G(V)).
            if (!A.XP.H(m_timeToSurviveLeft, A.XP.D(0)))
            {
                // G(false) leads to G(FastTexture, FastTexture, AudioClip), which resets
                // m_timeToSurviveLeft from a constant. Any later call returns early at the
                // m_endGameTexture test.
                this.G(false);
            }
        }
        else
        {
            m_battleGUI.set_H(A.VQ.C(64322) != 0);
        }
    }

    /// <summary>
    /// This is an upsert: an existing value is replaced and a new item is added, so each item keeps
    /// only the last value passed for it.
    /// </summary>
    public void G(EMarketplaceItem item, int value)
    {
        if (m_marketplaceItemValues.ContainsKey(item))
        {
            m_marketplaceItemValues[item] = value;
        }
        else
        {
            m_marketplaceItemValues.Add(item, value);
        }
    }

    /// <summary>
    /// This returns the stored value, or a constant for items never stored with G(EMarketplaceItem,
    /// int). The lookup makes two dictionary searches, ContainsKey and then the indexer.
    /// </summary>
    public int ddv(EMarketplaceItem item)
    {
        int value = !m_marketplaceItemValues.ContainsKey(item) ? A.VQ.C(64326) : m_marketplaceItemValues[item];
        return value;
    }

    /// <summary>
    /// This casts a spell at a position and returns whether it affected anything. The spell's side
    /// comes from A.FJ.cxj and its radius from ItemManager.D, and the switch groups spells by their
    /// offset from a constant. Cases 0–2 and 4–6 apply the spell to each matching warrior, case 3
    /// creates copies of matching warriors, and case 7 replaces matching entries of the full
    /// warrior list with new warriors. Spell values outside 0–7 return the initial applied value.
    /// </summary>
    public bool G(A.AQ position, ESpell spell)
    {
        bool applied = A.VQ.C(64330) != 0;
        ESide side = A.FJ.cxj(spell);
        A.XP radius = ItemManager.D(spell);
        // Subtracting a constant turns the spell value into a case index. Because the arithmetic
        // runs on the int, any spell value is accepted, and values with no case skip the switch.
        switch ((int)spell - A.VQ.C(64334))
        {
            case 0:
            case 1:
            case 2:
            case 4:
            case 5:
            case 6:
            {
                // A warrior matches when its M passes the A.XP.H test against a constant, get_P()
                // is false, and offset.H() is at most reachSquared. Each match receives the spell
                // through Info.E(spell).
                LinkedList<A.BC> warriors = this.Game.World.Rules.C(side);
                LinkedList<A.BC>.Enumerator warriorEnum = warriors.GetEnumerator();
                try
                {
                    while (warriorEnum.MoveNext())
                    {
                        A.BC warrior = warriorEnum.Current;
                        // Reach is built from the spell radius and the warrior's own Radius, so a
                        // larger warrior can match from farther away. It is rebuilt for each
                        // warrior because Radius differs per warrior.
                        A.XP reach = A.XP.E(radius, ((A.W)warrior).Radius);
                        A.XP reachSquared = A.XP.C(reach, reach);
                        if (A.XP.H(((A.W)warrior).M, A.XP.D(A.VQ.cte(64338))) && !warrior.get_P())
                        {
                            A.AQ offset = A.AQ.T(((A.L)warrior).get_L(), position);
                            if (A.XP.IsLessOrEqual(offset.H(), reachSquared))
                            {
                                warrior.Info.E(spell);
                                // Every match sets applied from the same constant, so one match
                                // decides the result and later matches change nothing.
                                applied = A.VQ.C(64342) != 0;
                            }
                        }
                    }
                }
                finally
                {
                    warriorEnum.Dispose();
                }

                break;
            }

            case 3:
            {
                // Matches are gathered first and copied afterwards, so the walk over the side's
                // list finishes before God.C creates anything. A LinkedList changed during
                // enumeration makes the next MoveNext throw InvalidOperationException.
                LinkedList<A.BC> affected = new LinkedList<A.BC>();
                LinkedList<A.BC> warriors = this.Game.World.Rules.C(side);
                LinkedList<A.BC>.Enumerator warriorEnum = warriors.GetEnumerator();
                try
                {
                    while (warriorEnum.MoveNext())
                    {
                        A.BC warrior = warriorEnum.Current;
                        A.XP reach = A.XP.E(radius, ((A.W)warrior).Radius);
                        A.XP reachSquared = A.XP.C(reach, reach);
                        if (A.XP.H(((A.W)warrior).M, A.XP.D(A.VQ.cte(64346))) && !warrior.get_P())
                        {
                            A.AQ offset = A.AQ.T(((A.L)warrior).get_L(), position);
                            if (A.XP.IsLessOrEqual(offset.H(), reachSquared))
                            {
                                affected.AddLast(warrior);
                            }
                        }
                    }
                }
                finally
                {
                    warriorEnum.Dispose();
                }

                // applied compares the count with a constant. The achievement's counter D grows by
                // the count itself, so a cast that catches five warriors adds five.
                int affectedCount = affected.Count;
                applied = affectedCount > A.VQ.C(64350);
                Achievement achievement = this.Game.SharedState.Achievements.C((EOrderAchievementType)A.VQ.C(64354));
                achievement.set_D(achievement.get_D() + affectedCount);
                LinkedList<A.BC>.Enumerator affectedEnum = affected.GetEnumerator();
                try
                {
                    while (affectedEnum.MoveNext())
                    {
                        A.BC original = affectedEnum.Current;
                        // Each copy is placed at the original's position, combined through A.AQ.U
                        // with this shift. The first two components each come from a
                        // Global.NetRandom draw under its own string key, adjusted by constants,
                        // and the third component is a constant.
                        A.AQ shift = new A.AQ(
                            A.XP.F(A.XP.C(Global.NetRandom.GetValue(A.UQ.C(267672)), A.XP.D(A.VQ.C(64358))), A.XP.D(A.VQ.C(64362))),
                            A.XP.F(A.XP.C(Global.NetRandom.GetValue(A.UQ.C(267729)), A.XP.D(A.VQ.C(64366))), A.XP.D(A.VQ.C(64370))),
                            A.XP.D(A.VQ.C(64374)));
                        A.BC copy = God.C(original.WarriorType, A.AQ.U(((A.L)original).get_L(), shift));
                        // The copy takes Level, M and N from its original. Then F is cleared, E is
                        // set from a constant, and Info.L() runs before the copy's own L and P
                        // flags are set.
                        copy.Info.Level = original.Info.Level;
                        ((A.W)copy).M = ((A.W)original).M;
                        ((A.W)copy).N = ((A.W)original).N;
                        copy.Info.set_F((A.V)null);
                        copy.Info.set_E(A.VQ.C(64378) != 0);
                        copy.Info.L();
                        copy.set_L(A.VQ.C(64382) != 0);
                        copy.set_P(A.VQ.C(64386) != 0);
                    }
                }
                finally
                {
                    affectedEnum.Dispose();
                }

                break;
            }

            case 7:
            {
                // Candidates come from Rules.get_C(), the same list that the pause, resume and
                // update loops walk. An entry is kept only when Info.czq() holds and it lies
                // within reach of the position.
                LinkedList<A.BC> corpses = new LinkedList<A.BC>();
                LinkedList<A.BC> deadWarriors = this.Game.World.Rules.get_C();
                LinkedList<A.BC>.Enumerator deadEnum = deadWarriors.GetEnumerator();
                try
                {
                    while (deadEnum.MoveNext())
                    {
                        A.BC dead = deadEnum.Current;
                        A.XP reach = A.XP.E(radius, ((A.W)dead).Radius);
                        A.XP reachSquared = A.XP.C(reach, reach);
                        if (dead.Info.czq())
                        {
                            if (A.XP.IsLessOrEqual(A.AQ.T(((A.L)dead).get_L(), position).H(), reachSquared))
                            {
                                corpses.AddLast(dead);
                            }
                        }
                    }
                }
                finally
                {
                    deadEnum.Dispose();
                }

                int corpseCount = corpses.Count;
                // There are two achievement checks. The first compares the number caught in this
                // cast with a threshold; the second uses BattleStatistics.XB, which adds up the
                // counts from every cast in the battle.
                if (corpseCount >= A.VQ.C(64390))
                {
                    Achievement firstAchievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(64394));
                    firstAchievement.set_D(firstAchievement.get_D() + A.VQ.C(64398));
                }

                applied = corpseCount > A.VQ.C(64402);
                BattleStatistics.XB += corpseCount;
                if (BattleStatistics.XB >= A.VQ.C(64406))
                {
                    Achievement secondAchievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(64410));
                    secondAchievement.set_D(secondAchievement.get_D() + A.VQ.C(64414));
                }

                LinkedList<A.BC>.Enumerator corpseEnum = corpses.GetEnumerator();
                try
                {
                    while (corpseEnum.MoveNext())
                    {
                        A.BC corpse = corpseEnum.Current;
                        // The old entry is handled before its replacement exists. Info.G() runs,
                        // and World.Souls.DestroyAll removes the souls tied to its Info; then
                        // God.C creates a warrior of the same type at the same position.
                        corpse.Info.G();
                        this.Game.World.Souls.DestroyAll(corpse.Info);
                        A.BC zombie = God.C(corpse.WarriorType, ((A.L)corpse).get_L());
                        zombie.Info.Level = corpse.Info.Level;
                        ((A.W)zombie).M = ((A.W)corpse).N;
                        ((A.W)zombie).N = ((A.W)corpse).N;
                        zombie.Info.set_F((A.V)null);
                        zombie.Info.set_E(A.VQ.C(64418) != 0);
                        zombie.Info.L();
                        zombie.set_L(A.VQ.C(64422) != 0);
                        // When the new warrior's side equals a constant, it moves between side
                        // lists. Remove must use the node saved in Settings.D before AddLast
                        // stores the new node there. The side is then set, Info.V() runs, and the
                        // warrior's World.Warriors node, if it has one, is removed and cleared.
                        if ((int)((A.W)zombie).get_L() == A.VQ.C(64426))
                        {
                            this.Game.World.Rules.C((ESide)A.VQ.C(64430)).Remove(zombie.Settings.D);
                            zombie.Settings.D = this.Game.World.Rules.C((ESide)A.VQ.C(64434)).AddLast(zombie);
                            ((A.W)zombie).set_L((ESide)A.VQ.C(64438));
                            zombie.Info.V();
                            if (((A.W)zombie).Node != null)
                            {
                                this.Game.World.Warriors.Remove(((A.W)zombie).Node);
                                ((A.W)zombie).Node = (LinkedListNode<A.W>)null;
                            }
                        }

                        // Info.L() runs again after the possible move. The warrior then gets
                        // m_texZombie, the O flag, and the spell constant through Info.E.
                        zombie.Info.L();
                        zombie.set_M(m_texZombie);
                        zombie.set_O(A.VQ.C(64442) != 0);
                        zombie.Info.E((ESpell)A.VQ.C(64446));
                        A.LL attackSoul = zombie.Info;
                        // AttackSpeedMult, O, and the value behind get_M and set_M are each
                        // combined by A.XP.C with the matching Reanimate multiplier from
                        // Global.Consts.Battle.Spells.Effect. This happens once per raised
                        // warrior.
                        attackSoul.AttackSpeedMult = A.XP.C(attackSoul.AttackSpeedMult, Global.Consts.Battle.Spells.Effect.ReanimateAttackSpeedMult);
                        ((A.W)zombie).O = A.XP.C(((A.W)zombie).O,
                            Global.Consts.Battle.Spells.Effect.ReanimateDamageMult);
                        A.LL runSoul = zombie.Info;
                        runSoul.set_M(A.XP.C(runSoul.get_M(), Global.Consts.Battle.Spells.Effect.ReanimateRunSpeedMult));
                    }
                }
                finally
                {
                    corpseEnum.Dispose();
                }

                break;
            }
        }

        return applied;
    }

    /// <summary>
    /// This applies an enchantment at a position and returns whether any building took it. A
    /// building of the enchantment's side qualifies when Soul.E(enchantment) allows it and
    /// offset.G() is within the radius combined with the building's Radius. This bound is not
    /// squared, whereas the spell method compares offset.H() with reachSquared. One enchantment
    /// constant also acts on nearby warriors.
    /// </summary>
    public bool G(A.AQ position, EEnchantment enchantment)
    {
        bool applied = A.VQ.C(64450) != 0;
        ESide side = A.FJ.cxi(enchantment);
        A.XP radius = m_itemManager.D(enchantment);
        LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.C(side).GetEnumerator();
        try
        {
            while (buildingEnum.MoveNext())
            {
                A.V building = buildingEnum.Current;
                A.IL soul = building.Soul;
                if (soul.E(enchantment))
                {
                    A.AQ offset = A.AQ.T(((A.L)building).get_L(), position);
                    if (A.XP.IsLessOrEqual(offset.G(), A.XP.E(radius, ((A.W)building).Radius)))
                    {
                        applied = A.VQ.C(64454) != 0;
                        // QB counts only for the player's own side and only for two enchantment
                        // constants. The enchantment itself is still applied to every qualifying
                        // building.
                        if (side == this.Game.SharedState.Side)
                        {
                            if ((int)enchantment == A.VQ.C(64458) || (int)enchantment == A.VQ.C(64462))
                            {
                                BattleStatistics.QB += A.VQ.C(64466);
                            }
                        }

                        soul.G(enchantment);
                    }
                }
            }
        }
        finally
        {
            buildingEnum.Dispose();
        }

        // For this enchantment, warriors of a constant side within range are sent away when their
        // State is one of two constants. Warriors out of range whose Target is a building with a
        // soul E equal to a constant get Info.V() instead.
        if ((int)enchantment == A.VQ.C(64470))
        {
            LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.C((ESide)A.VQ.C(64474)).GetEnumerator();
            try
            {
                while (warriorEnum.MoveNext())
                {
                    A.BC warrior = warriorEnum.Current;
                    if (A.XP.IsLessOrEqual(A.AQ.T(((A.L)warrior).get_L(), position).G(), A.XP.E(radius, ((A.W)warrior).Radius)))
                    {
                        if ((int)warrior.Info.State == A.VQ.C(64478) || (int)warrior.Info.State == A.VQ.C(64482))
                        {
                            warrior.Info.V();
                            // closeDistance scales the warrior's Radius by
                            // CloseToTargetDistanceMult. fleeDistance combines get_M() with
                            // constants and a Global.NetRandom draw, so the distance varies from
                            // warrior to warrior.
                            A.XP closeDistance = A.XP.C(((A.W)warrior).Radius, Global.Consts.Battle.Warriors.CloseToTargetDistanceMult);
                            A.XP fleeDistance = A.XP.C(A.CQ.E(warrior.Info.get_M(), A.XP.D(A.VQ.cte(64486))),
                                A.XP.E(A.XP.D(A.VQ.cte(64490)), A.XP.C(A.XP.D(A.VQ.cte(64494)), Global.NetRandom.GetValue(A.UQ.C(267786)))));
                            // When A.AQ.C(the warrior's position, position) is false, a constant
                            // direction is used instead of the normalized offset. The destination
                            // is the warrior's position moved along that direction by
                            // fleeDistance, and it goes to Info.H as a new LD together with
                            // closeDistance.
                            A.ZP direction = !A.AQ.C(((A.L)warrior).get_L(), position)
                                ? A.ZP.D(new Vector2(A.VQ.cte(64498), A.VQ.cte(64502)))
                                : A.ZP.D(A.AQ.T(((A.L)warrior).get_L(), position)).Normalized;
                            A.ZP destination = A.ZP.L(A.ZP.D(((A.L)warrior).get_L()), A.ZP.J(direction, fleeDistance));
                            warrior.Info.H(new LD(destination, closeDistance));
                        }
                    }
                    else
                    {
                        A.V target = warrior.Info.Target as A.V;
                        if (target != null && (int)target.Soul.get_E() == A.VQ.C(64506))
                        {
                            warrior.Info.V();
                        }
                    }
                }
            }
            finally
            {
                warriorEnum.Dispose();
            }
        }

        return applied;
    }

    /// <summary>
    /// Start creates the FrequentSoundsManager on this GameObject. It also adds an AudioSource for
    /// m_musicMarketplaceScrollLoop, with loop and volume taken from constants, and starts it
    /// playing at once; UpdateScrollLoopVolume sets its volume afterwards.
    /// </summary>
    public void Start()
    {
        FrequentSoundsManager = new A.TI(base.gameObject, A.VQ.C(64510));
        m_marketplaceScrollSource = base.gameObject.AddComponent<AudioSource>();
        m_marketplaceScrollSource.clip = m_musicMarketplaceScrollLoop;
        m_marketplaceScrollSource.loop = A.VQ.C(64514) != 0;
        m_marketplaceScrollSource.volume = A.VQ.cte(64518);
        m_marketplaceScrollSource.Play();
    }

    /// <summary>
    /// This builds m_availableMarketplaceItems. It returns early, leaving the list as it is, when
    /// the scene lacks the named GameObject or its ValidMarketplaceItems component. In the tutorial
    /// five fixed items are added. Otherwise the side decides whether m_itemManager.C() or D()
    /// supplies the candidates. An item is kept when Marketplace.D(item) is nonzero and a constant
    /// allows it, when Marketplace.cxw(item) equals a constant, or when
    /// SelectedSpellsWithCostsInGold contains it.
    /// </summary>
    protected void InitMarketplaceItems()
    {
        GameObject itemsObject = GameObject.Find(A.UQ.C(267859));
        if (itemsObject == null)
        {
            return;
        }

        m_validMarketplaceItems = itemsObject.GetComponent<ValidMarketplaceItems>();
        if (m_validMarketplaceItems == null)
        {
            return;
        }

        CheckValidItemsInEditor();
        if (G())
        {
            G((EMarketplaceItem)A.VQ.C(64522));
            G((EMarketplaceItem)A.VQ.C(64526));
            G((EMarketplaceItem)A.VQ.C(64530));
            G((EMarketplaceItem)A.VQ.C(64534));
            G((EMarketplaceItem)A.VQ.C(64538));
        }
        else if ((int)this.Game.SharedState.Side == A.VQ.C(64542))
        {
            EMarketplaceItem[] items = m_itemManager.C();
            // Loop starts and steps come from constants, as in the other array walks in this
            // class.
            for (int i = A.VQ.C(64546); i < items.Length; i += A.VQ.C(64558))
            {
                EMarketplaceItem item = items[i];
                bool available = (int)Marketplace.D(item) != 0
                    ? A.VQ.C(64554) != 0
                    : (int)Marketplace.cxw(item) == A.VQ.C(64550);
                if (available || this.Game.SharedState.SelectedSpellsWithCostsInGold.ContainsKey(item))
                {
                    m_availableMarketplaceItems.Add(item);
                }
            }
        }
        else
        {
            EMarketplaceItem[] items = m_itemManager.D();
            for (int i = A.VQ.C(64562); i < items.Length; i += A.VQ.C(64574))
            {
                EMarketplaceItem item = items[i];
                bool available = (int)Marketplace.D(item) != 0
                    ? A.VQ.C(64570) != 0
                    : (int)Marketplace.cxw(item) == A.VQ.C(64566);
                if (available || this.Game.SharedState.SelectedSpellsWithCostsInGold.ContainsKey(item))
                {
                    m_availableMarketplaceItems.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// This runs only when Platform.IsUnityEditor is true. It walks m_validItemsArray and compares
    /// each item's side from Marketplace.C with the player's side.
    /// </summary>
    protected void CheckValidItemsInEditor()
    {
        if (Platform.IsUnityEditor)
        {
            EMarketplaceItem[] items = m_validMarketplaceItems.m_validItemsArray;
            for (int i = A.VQ.C(64578); i < items.Length; i += A.VQ.C(64582))
            {
                EMarketplaceItem item = items[i];
                ESide side = Marketplace.C(item);
                if (side == this.Game.SharedState.Side)
                {
                }
            }
        }
    }

    /// <summary>
    /// This looks up two shaders by name with Shader.Find and discards the results.
    /// </summary>
    protected void PreloadShaders()
    {
        Shader.Find(A.UQ.C(6671));
        Shader.Find(A.UQ.C(267882));
    }

    /// <summary>
    /// This is a linear membership test on m_availableMarketplaceItems. It returns one constant at
    /// the first equal item and another after walking the whole list.
    /// </summary>
    public bool ddw(EMarketplaceItem item)
    {
        List<EMarketplaceItem>.Enumerator itemEnum = m_availableMarketplaceItems.GetEnumerator();
        try
        {
            while (itemEnum.MoveNext())
            {
                EMarketplaceItem available = itemEnum.Current;
                if (item == available)
                {
                    return A.VQ.C(64586) != 0;
                }
            }
        }
        finally
        {
            itemEnum.Dispose();
        }

        return A.VQ.C(64590) != 0;
    }

    /// <summary>
    /// This runs the same test against the scene's m_validItemsArray. m_validMarketplaceItems must
    /// be set, and InitMarketplaceItems sets it only when the scene object and its component exist;
    /// otherwise this line throws NullReferenceException.
    /// </summary>
    public bool H(EMarketplaceItem item)
    {
        EMarketplaceItem[] validItems = m_validMarketplaceItems.m_validItemsArray;
        for (int i = A.VQ.C(64594); i < validItems.Length; i += A.VQ.C(64602))
        {
            EMarketplaceItem valid = validItems[i];
            if (item == valid)
            {
                return A.VQ.C(64598) != 0;
            }
        }

        return A.VQ.C(64606) != 0;
    }

    /// <summary>
    /// Items of the player's own side are checked against what this battle made available (ddw).
    /// Items of the other side are checked against the scene's valid list (H).
    /// </summary>
    public bool I(EMarketplaceItem item)
    {
        ESide side = Marketplace.C(item);
        bool usable = side != this.Game.SharedState.Side ? H(item) : ddw(item);
        return usable;
    }

    /// <summary>
    /// When the texture is wider than Stage.ScreenWidth, it is replaced with a copy sized to the
    /// screen. The copy always takes the full screen size, so a 2048×1024 source on a 1280×720
    /// screen becomes 1280×720 and the aspect ratio follows the screen. Each target pixel samples
    /// the source bilinearly at normalized coordinates, so x 640 of 1280 reads u 0.5.
    /// </summary>
    protected void DownscaleToScreen(ref Texture2D texture)
    {
        if (texture.width > Stage.ScreenWidth)
        {
            int width = Stage.ScreenWidth;
            int height = Stage.ScreenHeight;
            Texture2D scaled = new Texture2D(width, height, (TextureFormat)A.VQ.C(64610), A.VQ.C(64614) != 0);
            for (int y = A.VQ.C(64618); y < height; y += A.VQ.C(64630))
            {
                for (int x = A.VQ.C(64622); x < width; x += A.VQ.C(64626))
                {
                    scaled.SetPixel(x, y, texture.GetPixelBilinear((float)x / (float)width, (float)y / (float)height));
                }
            }

            // Apply uploads the SetPixel changes, with both of its flags taken from constants.
            // Because the parameter is passed by ref, the caller's variable ends up pointing at
            // the new texture.
            scaled.Apply(A.VQ.C(64634) != 0, A.VQ.C(64638) != 0);
            texture = scaled;
        }
    }

    /// <summary>
    /// The screenshot frame is skipped when G() reports the tutorial. Every other texture field is
    /// passed on each call.
    /// </summary>
    public void J()
    {
        FastTexture.C(this.m_texAllEnchantments, A.VQ.cte(64642));
        FastTexture.C(this.m_texAllGUIPics, A.VQ.cte(64646));
        FastTexture.C(this.m_texAllResources, A.VQ.cte(64650));
        this.m_texBtnScreenshot.C(A.VQ.cte(64654));
        this.m_texBtnSell.C(A.VQ.cte(64658));
        this.m_texBtnSellDisabled.C(A.VQ.cte(64662));
        this.m_texEndInDefeat.C(A.VQ.cte(64666));
        this.m_texEndInVictory.C(A.VQ.cte(64670));
        this.m_texDefeatText.C(A.VQ.cte(64674));
        this.m_texVictoryText.C(A.VQ.cte(64678));
        this.m_texLoading.C(A.VQ.cte(64682));
        this.m_texObjectivePanel.C(A.VQ.cte(64686));
        this.m_texPureWhite.C(A.VQ.cte(64690));
        this.m_texSlaveInCage.C(A.VQ.cte(64694));
        if (!this.G())
        {
            this.m_texScreenshotFrame.C(A.VQ.cte(64698));
        }

        this.m_texBigResourceFood.C(A.VQ.cte(64702));
        this.m_texBigResourceSpell.C(A.VQ.cte(64706));
        this.m_texBattleTowersLogo.C(A.VQ.cte(64710));
        this.m_texQRcode.C(A.VQ.cte(64714));
    }

    /// <summary>
    /// This is the achievement-unlock handler. args is cast to A.OH.NH, so any other EventArgs type
    /// throws InvalidCastException. The achievement goes to QuickInfo, and m_sndUnlockItem plays
    /// once.
    /// </summary>
    protected void OnAchievementUnlocked(object sender, EventArgs args)
    {
        A.OH.NH unlockArgs = (A.OH.NH)args;
        QuickInfo.D(unlockArgs.Achievement);
        this.Game.SoundPlayer.PlayOneShot(m_sndUnlockItem);
    }

    /// <summary>
    /// This passes the first building of the player's main building type to m_cameraSoul.E.
    /// First.Value needs at least one such building, because an empty list has a null First;
    /// G(string) therefore calls this only after SpawnLevelObjects.
    /// </summary>
    protected void FocusCameraOnMainBuilding()
    {
        ELevelObj mainBuildingType =
            (ELevelObj)((int)this.Game.SharedState.Side != A.VQ.C(65026) ? A.VQ.C(65034) : A.VQ.C(65030));
        A.V mainBuilding = this.Game.World.Timers.C(mainBuildingType).First.Value;
        m_cameraSoul.E((A.L)mainBuilding);
    }

    /// <summary>
    /// The base stage gets the world before the GUI does.
    /// </summary>
    public override void Init(A.DC world)
    {
        // The base stage drops every update handler added before it (Stage.Init: overrides call
        // it first), so it runs before the GUI's panels register their buttons' updates.
        base.Init(world);
        // CreateBattle runs before the GUI receives the world. Achievements' C() and JoinBattle
        // come after the GUI call.
        this.CreateBattle(world);
        m_battleGUI.D(world);
        this.Game.SharedState.Achievements.C();
        this.JoinBattle(world);
    }

    /// <summary>
    /// This reads the player's main building level with ded, which returns a constant until
    /// SpawnLevelObjects fills the map, and passes it to the GUI's get_C().cxr. Builds, upgrades,
    /// building loss and the multiplayer setup call it.
    /// </summary>
    protected void UpdateMainBuildingLevelDisplay()
    {
        int level = ded(this.Game.SharedState.Side);
        m_battleGUI.get_C().cxr(level);
    }

    /// <summary>
    /// This takes a background from World.MarkerPool and colours it by side: Order colours when the
    /// side equals a constant, Chaos colours otherwise. It then adds a loading text, a logo, and
    /// m_texLoading on a label from World.LabelPool, and each element gets its E and C values from
    /// constants.
    /// </summary>
    protected void CreateLoadingScreen(ESide side)
    {
        m_loadingBackground = this.Game.World.MarkerPool.C();
        m_loadingBackground.S();
        m_loadingBackground.set_F((int)side != A.VQ.C(65038) ? Global.Consts.Fade.Colours.Chaos : Global.Consts.Fade.Colours.Order);
        m_loadingBackground.set_E(A.VQ.C(65042));
        m_loadingBackground.set_C(A.XP.D(A.VQ.cte(65046)));
        m_loadingText = Global.Helper.CreateLoadingText(this.Game.World, this.Game.SharedState.Texts, m_commonElements.FontSmall,
            this.Game.SharedState.Side, A.XP.D(A.VQ.cte(65050)), A.VQ.C(65054));
        m_loadingLogo = Global.Helper.CreateLoadingLogo(this.Game.World, this.m_texBattleTowersLogo, A.XP.D(A.VQ.cte(65058)),
            A.VQ.C(65062));
        m_loadingImage = this.Game.World.LabelPool.C();
        m_loadingImage.set_L(m_texLoading);
        m_loadingImage.S();
        m_loadingImage.set_E(A.VQ.C(65066));
        m_loadingImage.set_C(A.XP.D(A.VQ.cte(65070)));
    }

    /// <summary>
    /// This reads the scene's InitialSettings components and applies them according to the game
    /// type. Cases 0 and 2 expect a constant number of components and read one of them; case 1
    /// reads two and blends between them by difficulty. A missing settings object, or a component
    /// count other than the one expected, leaves everything unchanged.
    /// </summary>
    protected void ApplyInitialSettings(A.DC world)
    {
        GameObject settingsObject = GameObject.Find(A.UQ.C(268204));
        if (settingsObject != null)
        {
            InitialSettings[] settings = settingsObject.GetComponents<InitialSettings>();
            switch ((int)this.Game.SharedState.GameType - A.VQ.C(65074))
            {
                case 0:
                case 2:
                {
                    if (settings.Length == A.VQ.C(65078))
                    {
                        // A StartingTime of zero keeps the battle time that is already set.
                        if (settings[A.VQ.C(65082)].StartingTime != 0)
                        {
                            m_battleTime.set_C(settings[A.VQ.C(65086)].StartingTime);
                        }

                        // The survival timer is set only when m_fTimeToSurvive differs from a
                        // constant. Its value is built from m_fTimeToSurvive, DayTimeDuration and
                        // DayTimesPerDay.
                        if (settings[A.VQ.C(65090)].m_fTimeToSurvive != A.VQ.cte(65094))
                        {
                            m_timeToSurviveLeft = A.XP.C(A.XP.C(A.XP.D(settings[A.VQ.C(65098)].m_fTimeToSurvive),
                                Global.Consts.Battle.Time.DayTimeDuration), A.XP.D(Global.Consts.Battle.Time.DayTimesPerDay));
                        }

                        // Update tests m_battleType each frame to decide whether the survival
                        // countdown G(A.XP) runs.
                        m_battleType = settings[A.VQ.C(65102)].m_eBattleType;
                        if ((int)this.Game.SharedState.GameType == A.VQ.C(65106))
                        {
                            // campaignProgress pairs FirstMapIndex − MapNumber with FirstMapIndex
                            // − LastMapIndex. On the first map the first difference is 0, and on
                            // the last map the two differences are equal. A.CQ.F then uses the
                            // result between the Early and Late difficulty constants.
                            A.XP campaignProgress = A.XP.D(A.XP.D(Global.Consts.Campaign.BattleMap.FirstMapIndex - this.Game.SharedState.MapNumber),
                                A.XP.D(Global.Consts.Campaign.BattleMap.FirstMapIndex -
                                  Global.Consts.Campaign.BattleMap.LastMapIndex));
                            if ((int)this.Game.SharedState.Side == A.VQ.C(65110))
                            {
                                // Only Easy, Hard, Unfair and Impossible are handled here. Any
                                // other LastDifficulty leaves SharedState.Difficulty as it was
                                // before this method.
                                switch (this.Game.SharedState.LastDifficulty)
                                {
                                    case EDifficulty.Easy:
                                    {
                                        this.Game.SharedState.Difficulty = A.CQ.F(
                                            Global.Consts.Battle.DifficultyMods.OrderEarlyEasy,
                                            Global.Consts.Battle.DifficultyMods.OrderLateEasy, campaignProgress);
                                        break;
                                    }

                                    case EDifficulty.Hard:
                                    {
                                        this.Game.SharedState.Difficulty = A.CQ.F(
                                            Global.Consts.Battle.DifficultyMods.OrderEarlyHard,
                                            Global.Consts.Battle.DifficultyMods.OrderLateHard, campaignProgress);
                                        break;
                                    }

                                    case EDifficulty.Unfair:
                                    case EDifficulty.Impossible:
                                    {
                                        this.Game.SharedState.Difficulty = A.CQ.F(
                                            Global.Consts.Battle.DifficultyMods.OrderEarlyUnfair,
                                            Global.Consts.Battle.DifficultyMods.OrderLateUnfair, campaignProgress);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                switch (this.Game.SharedState.LastDifficulty)
                                {
                                    case EDifficulty.Easy:
                                    {
                                        this.Game.SharedState.Difficulty = A.CQ.F(
                                            Global.Consts.Battle.DifficultyMods.ChaosEarlyEasy,
                                            Global.Consts.Battle.DifficultyMods.ChaosLateEasy, campaignProgress);
                                        break;
                                    }

                                    case EDifficulty.Hard:
                                    {
                                        this.Game.SharedState.Difficulty = A.CQ.F(
                                            Global.Consts.Battle.DifficultyMods.ChaosEarlyHard,
                                            Global.Consts.Battle.DifficultyMods.ChaosLateHard, campaignProgress);
                                        break;
                                    }

                                    case EDifficulty.Unfair:
                                    case EDifficulty.Impossible:
                                    {
                                        this.Game.SharedState.Difficulty = A.CQ.F(
                                            Global.Consts.Battle.DifficultyMods.ChaosEarlyUnfair,
                                            Global.Consts.Battle.DifficultyMods.ChaosLateUnfair, campaignProgress);
                                        break;
                                    }
                                }
                            }

                            // A boss map is one whose MapNumber modulo a constant equals a
                            // constant, and it gets BossLevelDifficultyAdd through A.XP.E and
                            // A.CQ.dft. Impossible adds its own amount after that, so an
                            // Impossible boss map receives both.
                            bool bossLevel = this.Game.SharedState.MapNumber % A.VQ.C(65114) == A.VQ.C(65118);
                            if (bossLevel)
                            {
                                this.Game.SharedState.Difficulty =
                                    A.CQ.dft(A.XP.E(this.Game.SharedState.Difficulty,
                                        Global.Consts.Battle.DifficultyMods.BossLevelDifficultyAdd));
                            }

                            if ((int)this.Game.SharedState.LastDifficulty == A.VQ.C(65122))
                            {
                                this.Game.SharedState.Difficulty =
                                    A.CQ.dft(A.XP.E(this.Game.SharedState.Difficulty,
                                        Global.Consts.Battle.DifficultyMods.ImpossibleDifficultyAdd));
                            }
                        }

                        // Base resources are written with D. The start bonuses further down use F.
                        m_gameResourcesCurrent.D((EBattleResource)A.VQ.C(65126), settings[A.VQ.C(65130)].m_nOrderFood);
                        m_gameResourcesCurrent.D((EBattleResource)A.VQ.C(65134), settings[A.VQ.C(65138)].m_nFaith);
                        m_gameResourcesCurrent.D((EBattleResource)A.VQ.C(65142), settings[A.VQ.C(65146)].m_nChaosFood);
                        m_gameResourcesCurrent.D((EBattleResource)A.VQ.C(65150), settings[A.VQ.C(65154)].m_nBlood);
                        // Starting warriors are added to each main building only when
                        // world.Timers.ctt finds it. The count overload G(A.V, ..., int) adds them
                        // one at a time and stops at the first add that returns false.
                        A.V orderMainBuilding = world.Timers.ctt((ELevelObj)A.VQ.C(65158));
                        if (orderMainBuilding != null)
                        {
                            this.G(orderMainBuilding, (EWarrior)A.VQ.C(65162), settings[A.VQ.C(65166)].m_nMercenaries);
                            this.G(orderMainBuilding, (EWarrior)A.VQ.C(65170), settings[A.VQ.C(65174)].m_nKnights);
                            this.G(orderMainBuilding, (EWarrior)A.VQ.C(65178), settings[A.VQ.C(65182)].m_nPaladins);
                        }

                        A.V chaosMainBuilding = world.Timers.ctt((ELevelObj)A.VQ.C(65186));
                        if (chaosMainBuilding != null)
                        {
                            this.G(chaosMainBuilding, (EWarrior)A.VQ.C(65190), settings[A.VQ.C(65194)].m_nGoblins);
                            this.G(chaosMainBuilding, (EWarrior)A.VQ.C(65198), settings[A.VQ.C(65202)].m_nOrcs);
                            this.G(chaosMainBuilding, (EWarrior)A.VQ.C(65206), settings[A.VQ.C(65210)].m_nMutants);
                        }

                        // These are the start bonuses for one game type. The player's side gets
                        // the Easy extras when difficulty is 0, or the Hard extras when it equals
                        // a constant. It then gets Better or Best extras according to
                        // BattleStartType. On Impossible, the side not being played gets extra
                        // warriors and two resources that grow with MapNumber.
                        if ((int)this.Game.SharedState.GameType == A.VQ.C(65214))
                        {
                            if ((int)this.Game.SharedState.Side == A.VQ.C(65218))
                            {
                                EDifficulty difficulty = this.Game.SharedState.LastDifficulty;
                                if (difficulty == 0)
                                {
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65226),
                                        Global.Consts.Battle.StartBonuses.Easy.PlayerFoodBonus);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65230),
                                        Global.Consts.Battle.StartBonuses.Easy.PlayerSpiritualBonus);
                                }
                                else if ((int)difficulty == A.VQ.C(65222))
                                {
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65234),
                                        Global.Consts.Battle.StartBonuses.Hard.PlayerFoodBonus);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65238),
                                        Global.Consts.Battle.StartBonuses.Hard.PlayerSpiritualBonus);
                                }

                                if ((int)this.Game.SharedState.BattleStartType == A.VQ.C(65242))
                                {
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65246), Global.Consts.Battle.StartBonuses.Better.OrderFood);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65250), Global.Consts.Battle.StartBonuses.Better.Faith);
                                }
                                else if ((int)this.Game.SharedState.BattleStartType == A.VQ.C(65254))
                                {
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65258), Global.Consts.Battle.StartBonuses.Best.OrderFood);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65262), Global.Consts.Battle.StartBonuses.Best.Faith);
                                    if (orderMainBuilding != null)
                                    {
                                        this.G(orderMainBuilding, (EWarrior)A.VQ.C(65266), Global.Consts.Battle.StartBonuses.Best.Knights);
                                    }
                                }

                                if ((int)this.Game.SharedState.LastDifficulty == A.VQ.C(65270))
                                {
                                    this.G(chaosMainBuilding, (EWarrior)A.VQ.C(65274), Global.Consts.Battle.StartBonuses.Impossible.Orcs);
                                    // This is plain int arithmetic. With a start of 100, 20 per
                                    // map and MapNumber 5, the bonus is 100 + 20 × 5 = 200.
                                    int chaosFoodBonus = Global.Consts.Battle.StartBonuses.Impossible.ChaosFoodStart +
                                            Global.Consts.Battle.StartBonuses.Impossible.ChaosFoodPerMap *
                                            this.Game.SharedState.MapNumber;
                                    int rageBonus = Global.Consts.Battle.StartBonuses.Impossible.RageStart +
                                                       Global.Consts.Battle.StartBonuses.Impossible.RagePerMap *
                                                       this.Game.SharedState.MapNumber;
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65278), chaosFoodBonus);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65282), rageBonus);
                                }
                            }
                            else
                            {
                                EDifficulty difficulty = this.Game.SharedState.LastDifficulty;
                                if (difficulty == 0)
                                {
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65290),
                                        Global.Consts.Battle.StartBonuses.Easy.PlayerFoodBonus);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65294),
                                        Global.Consts.Battle.StartBonuses.Easy.PlayerSpiritualBonus);
                                }
                                else if ((int)difficulty == A.VQ.C(65286))
                                {
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65298),
                                        Global.Consts.Battle.StartBonuses.Hard.PlayerFoodBonus);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65302),
                                        Global.Consts.Battle.StartBonuses.Hard.PlayerSpiritualBonus);
                                }

                                if ((int)this.Game.SharedState.BattleStartType == A.VQ.C(65306))
                                {
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65310), Global.Consts.Battle.StartBonuses.Better.ChaosFood);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65314), Global.Consts.Battle.StartBonuses.Better.Rage);
                                }
                                else if ((int)this.Game.SharedState.BattleStartType == A.VQ.C(65318))
                                {
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65322), Global.Consts.Battle.StartBonuses.Best.ChaosFood);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65326), Global.Consts.Battle.StartBonuses.Best.Rage);
                                    if (chaosMainBuilding != null)
                                    {
                                        this.G(chaosMainBuilding, (EWarrior)A.VQ.C(65330), Global.Consts.Battle.StartBonuses.Best.Orcs);
                                    }
                                }

                                if ((int)this.Game.SharedState.LastDifficulty == A.VQ.C(65334))
                                {
                                    this.G(orderMainBuilding, (EWarrior)A.VQ.C(65338), Global.Consts.Battle.StartBonuses.Impossible.Knights);
                                    int orderFoodBonus = Global.Consts.Battle.StartBonuses.Impossible.OrderFoodStart +
                                                        Global.Consts.Battle.StartBonuses.Impossible.OrderFoodPerMap *
                                                        this.Game.SharedState.MapNumber;
                                    int faithBonus = Global.Consts.Battle.StartBonuses.Impossible.FaithStart +
                                                        Global.Consts.Battle.StartBonuses.Impossible.FaithPerMap *
                                                        this.Game.SharedState.MapNumber;
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65342), orderFoodBonus);
                                    m_gameResourcesCurrent.F((EBattleResource)A.VQ.C(65346), faithBonus);
                                }
                            }
                        }
                    }

                    break;
                }

                case 1:
                {
                    // Game type case 1 uses two settings components. Each amount is blended
                    // between them with lerpFactor and rounded through A.CQ.E.
                    if (settings.Length == A.VQ.C(65350))
                    {
                        // lerpFactor starts from a constant. At or below the smaller difficulty
                        // constant, or at or above the larger one, it is set to one of two
                        // constants chosen by A.XP.G(first, second), which pins it to an end.
                        // Between them it is built from current − first and second − first. When
                        // first equals second the middle branch is skipped, so that second
                        // difference is never used at zero.
                        A.XP lerpFactor = A.XP.D(A.VQ.cte(65354));
                        A.XP firstDifficulty = A.XP.D(A.VQ.cte(65358));
                        A.XP secondDifficulty = A.XP.D(A.VQ.cte(65362));
                        A.XP minDifficulty = A.CQ.D(firstDifficulty, secondDifficulty);
                        A.XP maxDifficulty = A.CQ.C(firstDifficulty, secondDifficulty);
                        A.XP currentDifficulty = this.Game.SharedState.Difficulty;
                        if (A.XP.IsLessOrEqual(currentDifficulty, minDifficulty))
                        {
                            lerpFactor = A.XP.D(!A.XP.G(firstDifficulty, secondDifficulty) ? A.VQ.cte(65370) : A.VQ.cte(65366));
                        }
                        else if (A.XP.IsGreaterOrEqual(currentDifficulty, maxDifficulty))
                        {
                            lerpFactor = A.XP.D(!A.XP.G(firstDifficulty, secondDifficulty) ? A.VQ.cte(65378) : A.VQ.cte(65374));
                        }
                        else if (A.XP.IsNotEqual(firstDifficulty, secondDifficulty))
                        {
                            lerpFactor = A.XP.D(A.XP.F(currentDifficulty, firstDifficulty), A.XP.F(secondDifficulty, firstDifficulty));
                        }

                        int orderFood = A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65382)].m_nOrderFood),
                            A.XP.D(settings[A.VQ.C(65386)].m_nOrderFood), lerpFactor));
                        m_gameResourcesCurrent.D((EBattleResource)A.VQ.C(65390), orderFood);
                        int faith = A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65394)].m_nFaith), A.XP.D(settings[A.VQ.C(65398)].m_nFaith),
                            lerpFactor));
                        m_gameResourcesCurrent.D((EBattleResource)A.VQ.C(65402), faith);
                        int chaosFood = A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65406)].m_nChaosFood),
                            A.XP.D(settings[A.VQ.C(65410)].m_nChaosFood), lerpFactor));
                        m_gameResourcesCurrent.D((EBattleResource)A.VQ.C(65414), chaosFood);
                        int blood =
                            A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65418)].m_nBlood), A.XP.D(settings[A.VQ.C(65422)].m_nBlood), lerpFactor));
                        m_gameResourcesCurrent.D((EBattleResource)A.VQ.C(65426), blood);
                        A.V orderMainBuilding = world.Timers.ctt((ELevelObj)A.VQ.C(65430));
                        if (orderMainBuilding != null)
                        {
                            int mercenaries =
                                A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65434)].m_nMercenaries), A.XP.D(settings[A.VQ.C(65438)].m_nMercenaries),
                                    lerpFactor));
                            this.G(orderMainBuilding, (EWarrior)A.VQ.C(65442), mercenaries);
                            int knights =
                                A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65446)].m_nKnights), A.XP.D(settings[A.VQ.C(65450)].m_nKnights), lerpFactor));
                            this.G(orderMainBuilding, (EWarrior)A.VQ.C(65454), knights);
                            int paladins =
                                A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65458)].m_nPaladins), A.XP.D(settings[A.VQ.C(65462)].m_nPaladins), lerpFactor));
                            this.G(orderMainBuilding, (EWarrior)A.VQ.C(65466), paladins);
                        }

                        A.V chaosMainBuilding = world.Timers.ctt((ELevelObj)A.VQ.C(65470));
                        if (chaosMainBuilding != null)
                        {
                            int goblins =
                                A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65474)].m_nGoblins), A.XP.D(settings[A.VQ.C(65478)].m_nGoblins), lerpFactor));
                            this.G(chaosMainBuilding, (EWarrior)A.VQ.C(65482), goblins);
                            int orcs =
                                A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65486)].m_nOrcs), A.XP.D(settings[A.VQ.C(65490)].m_nOrcs), lerpFactor));
                            this.G(chaosMainBuilding, (EWarrior)A.VQ.C(65494), orcs);
                            int mutants =
                                A.CQ.E(A.CQ.F(A.XP.D(settings[A.VQ.C(65498)].m_nMutants), A.XP.D(settings[A.VQ.C(65502)].m_nMutants), lerpFactor));
                            this.G(chaosMainBuilding, (EWarrior)A.VQ.C(65506), mutants);
                        }
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// This routes to SetSpawning, passing the matching flag by reference. Any side other than the
    /// constant goes to the Chaos flag.
    /// </summary>
    public void G(ESide side, bool spawn)
    {
        if ((int)side == A.VQ.C(65510))
        {
            this.SetSpawning(ref m_spawnOrderWarriors, spawn, (ESide)A.VQ.C(65514));
        }
        else
        {
            this.SetSpawning(ref m_spawnChaosWarriors, spawn, (ESide)A.VQ.C(65518));
        }
    }

    /// <summary>
    /// This walks every ordered pair of distinct level objects whose LevelObj differs from a
    /// constant, computing each object's range with A.FJ.D and the distance between the two. Each
    /// unordered pair is visited twice, so the cost grows with the square of the object count.
    /// </summary>
    protected void CheckLevelObjRanges()
    {
        LinkedList<A.V>.Enumerator outerEnum = this.Game.World.Timers.get_C().GetEnumerator();
        try
        {
            while (outerEnum.MoveNext())
            {
                A.V first = outerEnum.Current;
                LinkedList<A.V>.Enumerator innerEnum = this.Game.World.Timers.get_C().GetEnumerator();
                try
                {
                    while (innerEnum.MoveNext())
                    {
                        A.V second = innerEnum.Current;
                        if (first != second && (int)first.LevelObj != A.VQ.C(65522) && (int)second.LevelObj != A.VQ.C(65526))
                        {
                            A.XP firstRadius = A.FJ.D(first.LevelObj, ((A.W)first).get_L(), ((A.W)first).Radius);
                            A.XP secondRadius = A.FJ.D(second.LevelObj, ((A.W)second).get_L(), ((A.W)second).Radius);
                            A.XP minDistance = A.XP.E(firstRadius, secondRadius);
                            A.XP distance = A.AQ.T(((A.L)first).get_L(), ((A.L)second).get_L()).G();
                            if (A.XP.IsLessOrEqual(distance, minDistance))
                            {
                            }
                        }
                    }
                }
                finally
                {
                    innerEnum.Dispose();
                }
            }
        }
        finally
        {
            outerEnum.Dispose();
        }
    }

    /// <summary>
    /// When the state matches a constant and this is not the tutorial, it calls m_battleGUI.K(). It
    /// resets the marketplace Offset and get_E() to A.OM.bwq, and does the same to the Visibility
    /// of whichever panel is visible. The cast to Marketplace throws InvalidCastException if
    /// get_C() returns another type.
    /// </summary>
    public void N()
    {
        if ((int)m_gameState == A.VQ.C(65530) && !G())
        {
            m_battleGUI.K();
            ((Marketplace)m_battleGUI.get_C()).Offset.set_C(A.OM.bwq);
            m_battleGUI.get_E().set_C(A.OM.bwq);
            // The GUI's sliding panels (BG) that can be open here: the pause menu and the unlock panel.
            if (((A.BG)m_battleGUI.PauseMenu).Visible)
            {
                ((A.BG)m_battleGUI.PauseMenu).Visibility.set_C(A.OM.bwq);
            }

            if (((A.BG)m_battleGUI.UnlockPanel).Visible)
            {
                ((A.BG)m_battleGUI.UnlockPanel).Visibility.set_C(A.OM.bwq);
            }
        }
    }

    /// <summary>
    /// This sets battle time to the given day time and progress, then passes the same pair to
    /// GameplayMusic.D.
    /// </summary>
    public void G(EDayTime dayTime, A.XP progress)
    {
        m_battleTime.set_C(dayTime);
        m_battleTime.Timer.set_C(progress);
        this.GameplayMusic.D(dayTime, progress);
    }

    /// <summary>
    /// From the matching state it calls S() first. It then resets the marketplace Offset (outside
    /// the tutorial) and calls the marketplace's D().
    /// </summary>
    public void O()
    {
        if ((int)m_gameState == A.VQ.C(65534))
        {
            this.S();
            if (!this.G())
            {
                ((Marketplace)m_battleGUI.get_C()).Offset.set_C(A.OM.bwq);
            }

            m_battleGUI.get_C().D();
        }
    }

    /// <summary>
    /// This switches one side's spawning and acts only on a real change. Turning on: the side's
    /// main building soul gets R() if the building exists, and each warrior passing the M test that
    /// is not Homeless has E cleared and V() called. Turning off: the side's progress timer goes
    /// back to A.OM.bwq, and each building of the other side still in a targeting list (ListNode
    /// set) is passed to both targeting-manager C calls with constants.
    /// </summary>
    protected void SetSpawning(ref bool spawning, bool enable, ESide side)
    {
        if (enable && !spawning)
        {
            ELevelObj mainBuildingType = (ELevelObj)((int)side != A.VQ.C(65538) ? A.VQ.C(65546) : A.VQ.C(65542));
            if (this.Game.World.Timers.C(mainBuildingType).Count > A.VQ.C(65550))
            {
                A.V mainBuilding = this.Game.World.Timers.C(mainBuildingType).First.Value;
                mainBuilding.Soul.R();
            }

            LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.C(side).GetEnumerator();
            try
            {
                while (warriorEnum.MoveNext())
                {
                    A.BC warrior = warriorEnum.Current;
                    if (A.XP.H(((A.W)warrior).M, A.XP.D(A.VQ.C(65554))) && !warrior.Info.Homeless)
                    {
                        A.LL warriorSoul = warrior.Info;
                        warriorSoul.set_E((A.V)null);
                        warriorSoul.V();
                    }
                }
            }
            finally
            {
                warriorEnum.Dispose();
            }
        }
        else if (!enable)
        {
            if (spawning)
            {
                if ((int)side == A.VQ.C(65558))
                {
                    m_orderSpawnProgress.set_C(A.OM.bwq);
                }
                else
                {
                    m_chaosSpawnProgress.set_C(A.OM.bwq);
                }

                ESide enemySide = A.FJ.C(side);
                LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.C(enemySide).GetEnumerator();
                try
                {
                    while (buildingEnum.MoveNext())
                    {
                        A.V building = buildingEnum.Current;
                        if (((A.W)building).ListNode != null)
                        {
                            m_targetingManager.C((A.W)building, A.VQ.C(65562) != 0);
                            m_targetingManager.C((A.W)building, enemySide, A.VQ.C(65566) != 0);
                        }
                    }
                }
                finally
                {
                    buildingEnum.Dispose();
                }
            }
        }

        // The flag is written on every call, including when enable equals its current value; in
        // that case the assignment is the only thing that happens.
        spawning = enable;
    }

    /// <summary>
    /// This decides whether to show the super offer, and when it does, sets the item on m_battleGUI
    /// before returning. One game type returns a constant at once. Otherwise the side's map
    /// threshold (MinMapToShowOrder or MinMapToShowChaos) decides eligibility. Outside the
    /// tutorial, the offer also needs the diamond check, a random roll, and a game type other than
    /// a constant.
    /// </summary>
    public bool ddx()
    {
        if ((int)this.Game.SharedState.GameType == A.VQ.C(65570))
        {
            return A.VQ.C(65574) != 0;
        }

        bool orderEligible = (int)this.Game.SharedState.Side != A.VQ.C(65578)
            ? A.VQ.C(65586) != 0
            : (this.Game.SharedState.MapNumber < Global.Consts.SuperOfferPanel.MinMapToShowOrder ? 1 : 0) == A.VQ.C(65582);
        bool chaosEligible = (int)this.Game.SharedState.Side != A.VQ.C(65590)
            ? A.VQ.C(65598) != 0
            : (this.Game.SharedState.MapNumber < Global.Consts.SuperOfferPanel.MinMapToShowChaos ? 1 : 0) == A.VQ.C(65594);
        // UnityEngine.Random.value lies in [0, 1], so the IsGreaterOrEqual test against
        // MinChanceToShow passes with a chance of about 1 − MinChanceToShow; a threshold of 0.7
        // gives about 30 %. This roll is local to the client, not drawn from Global.NetRandom.
        A.XP roll = A.XP.D(UnityEngine.Random.value);
        bool canAfford = (this.Game.SharedState.PlayerDiamonds.dfr() <
                  Global.Consts.SuperOfferPanel.PriceDiamonds ? 1 : 0) ==
                 A.VQ.C(65602);
        if (orderEligible || chaosEligible)
        {
            if (!G())
            {
                if (canAfford && A.XP.IsGreaterOrEqual(roll, Global.Consts.SuperOfferPanel.MinChanceToShow) && (int)this.Game.SharedState.GameType != A.VQ.C(65606))
                {
                    m_battleGUI.set_C(PickSuperOfferItem());
                    // The result depends on the item that PickSuperOfferItem chose, which is a
                    // constant item when nothing qualifies.
                    return ((int)m_battleGUI.SuperchargedItem == A.VQ.C(65610) ? 1 : 0) == A.VQ.C(65614);
                }
            }
        }

        return A.VQ.C(65618) != 0;
    }

    /// <summary>
    /// This collects the available items that pass IsSuperOfferCandidate and picks one with
    /// UnityEngine.Random.Range(int, int). The upper bound candidates.Count is exclusive, so the
    /// index stays inside the list; with no candidates a constant item is returned.
    /// </summary>
    protected EMarketplaceItem PickSuperOfferItem()
    {
        List<EMarketplaceItem> candidates = new List<EMarketplaceItem>();
        List<EMarketplaceItem>.Enumerator itemEnum = m_availableMarketplaceItems.GetEnumerator();
        try
        {
            while (itemEnum.MoveNext())
            {
                EMarketplaceItem item = itemEnum.Current;
                if (IsSuperOfferCandidate(item))
                {
                    candidates.Add(item);
                }
            }
        }
        finally
        {
            itemEnum.Dispose();
        }

        if (candidates.Count != 0)
        {
            int index = UnityEngine.Random.Range(A.VQ.C(65622), candidates.Count);
            return candidates[index];
        }

        return (EMarketplaceItem)A.VQ.C(65626);
    }

    /// <summary>
    /// An item qualifies when its type is one of two constants and the shared item manager's data
    /// for it reports E() below a constant. That data is cast to A.ZK, which throws
    /// InvalidCastException for any other type.
    /// </summary>
    protected bool IsSuperOfferCandidate(EMarketplaceItem item)
    {
        EMarketplaceItemType itemType = Marketplace.cxs(item);
        if ((int)itemType == A.VQ.C(65630) || (int)itemType == A.VQ.C(65634))
        {
            A.ZK itemData = (A.ZK)this.Game.SharedState.ItemManager.C(item);
            if (itemData.E() < A.VQ.C(65638))
            {
                return A.VQ.C(65642) != 0;
            }
        }

        return A.VQ.C(65646) != 0;
    }

    /// <summary>
    /// This shows the loading screen for the side, sets the next side from a constant and the next
    /// stage name, calls Game.H(), and loads that stage with Game.C. The side argument affects only
    /// the loading screen.
    /// </summary>
    protected void LoadStageForSide(ESide side)
    {
        this.CreateLoadingScreen(side);
        this.Game.SharedState.NextSide = (ESide)A.VQ.C(65650);
        this.Game.SharedState.NextStageName = A.UQ.C(268235);
        this.Game.H();
        this.Game.C(A.UQ.C(268235));
    }

    /// <summary>
    /// This handles the end of a fade according to the game state, offset by a constant. Case 2
    /// picks the next stage by side and tutorial; case 1 calls Game.H() and reloads the current
    /// scene with Application.LoadLevel; case 0 calls P(). Other states do nothing.
    /// </summary>
    private void OnFadeFinished(object sender, EventArgs args)
    {
        switch ((int)m_gameState - A.VQ.C(65654))
        {
            case 2:
            {
                if ((int)this.Game.SharedState.Side == A.VQ.C(65658))
                {
                    // NextStageName gets LastGame appended to the base name, while Game.C receives
                    // the base name alone.
                    this.Game.SharedState.NextStageName = A.UQ.C(268268) + this.Game.SharedState.LastGame;
                    this.Game.H();
                    this.Game.C(A.UQ.C(268268));
                }
                else if (this.G())
                {
                    this.LoadStageForSide((ESide)A.VQ.C(65662));
                }
                else
                {
                    this.Game.SharedState.NextStageName = A.UQ.C(268293) + this.Game.SharedState.LastGame;
                    this.Game.H();
                    this.Game.C(A.UQ.C(268293));
                }

                break;
            }

            case 1:
            {
                this.Game.H();
                Application.LoadLevel(Application.loadedLevelName);
                break;
            }

            case 0:
            {
                this.P();
                break;
            }
        }
    }

    /// <summary>
    /// This picks the next stage name by the player's side, stores it in NextStageName, calls
    /// Game.H(), and then calls Game.C with the same name.
    /// </summary>
    public void P()
    {
        if ((int)this.Game.SharedState.Side == A.VQ.C(65666))
        {
            this.Game.SharedState.NextStageName = A.UQ.C(268318);
            this.Game.H();
            this.Game.C(A.UQ.C(268318));
        }
        else
        {
            this.Game.SharedState.NextStageName = A.UQ.C(268235);
            this.Game.H();
            this.Game.C(A.UQ.C(268235));
        }
    }

    /// <summary>
    /// This checks whether the building can take buildingType, either built on an empty slot or
    /// upgraded in place. Each early exit returns its own A.VQ constant: a null building, a
    /// building whose side differs from the type's side, or a slot holding a different type. An
    /// existing building of the same type also exits early when it has no soul, when its state is
    /// not one of two constants, or when its level has reached the cap.
    /// </summary>
    public bool G(A.V building, ELevelObj buildingType)
    {
        if (building == null)
        {
            return A.VQ.C(65670) != 0;
        }

        ESide side = A.FJ.cxc(buildingType);
        if (((A.W)building).get_L() != side)
        {
            return A.VQ.C(65674) != 0;
        }

        if (building.LevelObj != 0 && building.LevelObj != buildingType)
        {
            return A.VQ.C(65678) != 0;
        }

        int levelCap;
        if ((int)buildingType == A.VQ.C(65682) || (int)buildingType == A.VQ.C(65686))
        {
            levelCap = Global.Consts.Battle.LevelObjs.LevelUp.LevelCap;
        }
        else
        {
            // Other types are capped by the side's main building level. With a main building at
            // level 2 and LevelCap 3, Math.Min gives 2, so a level-2 building of such a type
            // cannot be upgraded until the main building reaches 3.
            levelCap = System.Math.Min(ded(side), Global.Consts.Battle.LevelObjs.LevelUp.LevelCap);
        }

        if (building.LevelObj == buildingType)
        {
            if (building.Soul == null || ((int)building.Soul.get_E() != A.VQ.C(65690) && (int)building.Soul.get_E() != A.VQ.C(65694) ||
                                   building.Soul.Level >= levelCap))
            {
                return A.VQ.C(65698) != 0;
            }
        }

        return A.VQ.C(65702) != 0;
    }

    /// <summary>
    /// Folds the amount into m_collectedResources through A.XP.E.
    /// </summary>
    public void G(EBattleResource resource, A.XP amount)
    {
        m_collectedResources = A.XP.E(m_collectedResources, amount);
    }

    /// <summary>
    /// This finds the prefab for a building type in the array for that type's side. The first
    /// prefab whose LevelObjData.m_levelObj matches is returned, and null means no match. Every
    /// prefab needs a LevelObjData, because otherwise GetComponent returns null and the next line
    /// throws.
    /// </summary>
    public GameObject G(ELevelObj buildingType)
    {
        ESide side = A.FJ.cxc(buildingType);
        GameObject[] prefabs = (int)side != A.VQ.C(65706) ? this.m_prfbChaosLevelObjs : this.m_prfbOrderLevelObjs;
        for (int i = A.VQ.C(65710); i < prefabs.Length; i += A.VQ.C(65714))
        {
            GameObject prefab = prefabs[i];
            LevelObjData data = prefab.GetComponent<LevelObjData>();
            if (data.m_levelObj == buildingType)
            {
                return prefab;
            }
        }

        return null;
    }

    /// <summary>
    /// This builds the prefab's type on the building or upgrades it. A prefab without LevelObjData,
    /// or a negative G(A.V, ELevelObj) result, returns an early constant. An empty slot (LevelObj
    /// 0) gets a new building from m_god.C, whose soul runs H() before H(A.V) refreshes the level
    /// display. The player's own builds also count in BattleStatistics.M and
    /// LastBattleMarketItemUses.
    /// </summary>
    public bool G(GameObject prefab, A.V building)
    {
        LevelObjData data = prefab.GetComponent<LevelObjData>();
        if (data == null)
        {
            return A.VQ.C(65718) != 0;
        }

        ELevelObj buildingType = data.m_levelObj;
        if (!this.G(building, buildingType))
        {
            return A.VQ.C(65722) != 0;
        }

        if (building.LevelObj == 0)
        {
            if (((A.W)building).get_L() == this.Game.SharedState.Side)
            {
                this.BattleStatistics.M += A.VQ.C(65726);
                this.Game.SharedState.LastBattleMarketItemUses[(int)Marketplace.C(buildingType)] += A.VQ.C(65730);
            }

            A.V built = m_god.C(building, prefab);
            built.Soul.H();
            this.H(built);
            return A.VQ.C(65734) != 0;
        }

        if (building.LevelObj == buildingType)
        {
            // An upgrade passes SpawnTimer through A.CQ.D with a value derived from JumpToTime and
            // SpawnDuration. It then sets the soul's E to a constant and raises Level by a
            // constant.
            building.Soul.SpawnTimer.set_C(A.CQ.D(building.Soul.SpawnTimer.get_C(),
                A.XP.F(A.XP.D(A.VQ.cte(65738)),
                    A.XP.D(Global.Consts.Battle.LevelObjs.Spawning.JumpToTime, building.Soul.SpawnDuration))));
            building.Soul.set_E((ELevelObjState)A.VQ.C(65742));
            building.Soul.Level += A.VQ.C(65746);
            // Reaching LevelCap adds to a statistic chosen by the upgraded type; offsets with no
            // case, such as 4, add nothing. Any other upgrade adds to BattleStatistics.L.
            if (building.Soul.Level == Global.Consts.Battle.LevelObjs.LevelUp.LevelCap)
            {
                ELevelObj upgradedType = building.Soul.LevelObj.LevelObj;
                switch ((int)upgradedType - A.VQ.C(65750))
                {
                    case 0:
                        this.BattleStatistics.G += A.VQ.C(65754);
                        break;

                    case 1:
                        this.BattleStatistics.H += A.VQ.C(65758);
                        break;

                    case 2:
                    case 3:
                    case 7:
                    case 8:
                    {
                        if (((A.W)building).get_L() == this.Game.SharedState.Side)
                        {
                            this.BattleStatistics.I += A.VQ.C(65762);
                        }

                        break;
                    }

                    case 5:
                        this.BattleStatistics.J += A.VQ.C(65766);
                        break;

                    case 6:
                        this.BattleStatistics.K += A.VQ.C(65770);
                        break;
                }
            }
            else
            {
                this.BattleStatistics.L += A.VQ.C(65774);
            }

            // For two types the upgrade also raises m_mainBuildingLevels through I(side). When the
            // new level equals a constant and the side is the player's, the GUI's cxv receives the
            // type's marketplace item.
            if ((int)buildingType == A.VQ.C(65778) || (int)buildingType == A.VQ.C(65782))
            {
                ESide side = A.FJ.cxc(buildingType);
                this.I(side);
                if (ded(side) == A.VQ.C(65786) && this.Game.SharedState.Side == side)
                {
                    EMarketplaceItem item = Marketplace.C(buildingType);
                    m_battleGUI.get_C().cxv(item);
                }

                this.Game.World.Timers.C(buildingType);
            }

            m_god.C(building);
            this.UpdateMainBuildingLevelDisplay();
            // The health gain is built by A.XP.C from the item manager's base health for the type
            // and an A.XP.F of two A.CQ.E terms of HealthMaxMult at two level offsets. The new M
            // is A.CQ.D of (A.XP.E of M and that gain) and N.
            A.XP baseHealth = this.Game.SharedState.ItemManager.C(buildingType);
            A.XP healthGain = A.XP.C(baseHealth,
                A.XP.F(A.CQ.E(Global.Consts.Battle.LevelObjs.LevelUp.HealthMaxMult,
                    A.XP.D(building.Soul.Level - A.VQ.C(65790))),
                    A.CQ.E(Global.Consts.Battle.LevelObjs.LevelUp.HealthMaxMult,
                        A.XP.D(building.Soul.Level - A.VQ.C(65794)))));
            ((A.W)building).M = A.CQ.D(A.XP.E(((A.W)building).M, healthGain), ((A.W)building).N);
            if (((A.W)building).get_L() == this.Game.SharedState.Side)
            {
                building.Soul.F();
            }

            return A.VQ.C(65798) != 0;
        }

        return A.VQ.C(65802) != 0;
    }

    /// <summary>
    /// This places a building from the prefab at a scene position through m_god.C and runs its
    /// soul's H(). A prefab without LevelObjData is ignored.
    /// </summary>
    public void G(Vector3 position, GameObject prefab)
    {
        LevelObjData data = prefab.GetComponent<LevelObjData>();
        if (data == null)
        {
            return;
        }

        A.V building = m_god.C(position, prefab);
        building.Soul.H();
    }

    /// <summary>
    /// This toggles the player's own spawning. It updates statistics, restarts
    /// m_timeSinceSpawnToggle, and records the current spawning state in m_spawnToggledThisDayTime;
    /// when spawning was off, it also advances a Chaos achievement. In multiplayer the request goes
    /// to the network manager, and otherwise G(ESide, bool) applies it locally.
    /// </summary>
    public void Q()
    {
        this.BattleStatistics.Q += A.VQ.C(65806);
        m_timeSinceSpawnToggle = A.XP.D(A.VQ.C(65810));
        this.BattleStatistics.SB += A.VQ.C(65814);
        bool spawning = this.dee(this.Game.SharedState.Side);
        m_spawnToggledThisDayTime = spawning;
        if (!spawning)
        {
            Achievement achievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(65818));
            achievement.set_D(achievement.get_D() + A.VQ.C(65822));
        }

        if (this.Multiplayer)
        {
            // ESide + string converts the side with ToString and appends one of two strings,
            // chosen by the spawning state read before the toggle.
            this.NetworkManager.C(this.Game.SharedState.Side + (!spawning ? A.UQ.C(268364) : A.UQ.C(268351)));
        }
        else
        {
            this.G(this.Game.SharedState.Side, (spawning ? 1 : 0) == A.VQ.C(65826));
        }
    }

    /// <summary>
    /// Returns the stored main building level, or a constant for a side not yet in the map.
    /// </summary>
    public int ded(ESide side)
    {
        if (!m_mainBuildingLevels.ContainsKey(side))
        {
            return A.VQ.C(65830);
        }

        return m_mainBuildingLevels[side];
    }

    /// <summary>
    /// This raises a side's stored level by a constant. The side must already be in
    /// m_mainBuildingLevels, or the indexer throws KeyNotFoundException.
    /// </summary>
    public void I(ESide side)
    {
        int level = m_mainBuildingLevels[side];
        m_mainBuildingLevels[side] = level + A.VQ.C(65834);
    }

    /// <summary>
    /// This counts buildings of one type and side that pass the M test and are below their cap. Two
    /// types use LevelCap as the cap, and all others use the side's main building level.
    /// </summary>
    public int G(ELevelObj buildingType, ESide side)
    {
        int count = A.VQ.C(65838);
        int levelCap = (int)buildingType != A.VQ.C(65842) && (int)buildingType != A.VQ.C(65846)
            ? this.ded(side)
            : Global.Consts.Battle.LevelObjs.LevelUp.LevelCap;
        LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.C(buildingType).GetEnumerator();
        try
        {
            while (buildingEnum.MoveNext())
            {
                A.V building = buildingEnum.Current;
                if (((A.W)building).get_L() == side && A.XP.H(((A.W)building).M, A.XP.D(A.VQ.cte(65850))) && building.Soul.Level < levelCap)
                {
                    count += A.VQ.C(65854);
                }
            }
        }
        finally
        {
            buildingEnum.Dispose();
        }

        return count;
    }

    /// <summary>
    /// Counts buildings of one type and side, whatever their state or health.
    /// </summary>
    public int H(ELevelObj buildingType, ESide side)
    {
        int count = A.VQ.C(65858);
        LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.C(buildingType).GetEnumerator();
        try
        {
            while (buildingEnum.MoveNext())
            {
                A.V building = buildingEnum.Current;
                if (((A.W)building).get_L() == side)
                {
                    count += A.VQ.C(65862);
                }
            }
        }
        finally
        {
            buildingEnum.Dispose();
        }

        return count;
    }

    /// <summary>
    /// Counts buildings of the enchantment's side whose soul holds exactly this enchantment.
    /// </summary>
    public int G(EEnchantment enchantment)
    {
        int count = A.VQ.C(65866);
        ESide side = A.FJ.cxi(enchantment);
        LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.C(side).GetEnumerator();
        try
        {
            while (buildingEnum.MoveNext())
            {
                A.V building = buildingEnum.Current;
                if (building.Soul.Enchantment == enchantment)
                {
                    count += A.VQ.C(65870);
                }
            }
        }
        finally
        {
            buildingEnum.Dispose();
        }

        return count;
    }

    /// <summary>
    /// This is the short form that takes the side from the building type.
    /// </summary>
    public int G(ELevelObj buildingType, ref A.XP builtRatio)
    {
        ESide side = A.FJ.cxc(buildingType);
        return this.G(buildingType, side, ref builtRatio);
    }

    /// <summary>
    /// This returns how many buildings of buildingType on the side pass the M test. It also writes
    /// builtRatio from built and built + emptyPlaces. built counts every non-empty slot of the
    /// side, so buildings that fail the M test still count in the ratio but not in the return
    /// value.
    /// </summary>
    public int G(ELevelObj buildingType, ESide side, ref A.XP builtRatio)
    {
        int count = A.VQ.C(65874);
        int built = A.VQ.C(65878);
        int emptyPlaces = A.VQ.C(65882);
        LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.C(side).GetEnumerator();
        try
        {
            while (buildingEnum.MoveNext())
            {
                A.V building = buildingEnum.Current;
                ELevelObj type = building.LevelObj;
                if (type == 0)
                {
                    emptyPlaces += A.VQ.C(65886);
                }
                else
                {
                    built += A.VQ.C(65890);
                }

                if (type == buildingType && A.XP.H(((A.W)building).M, A.XP.D(A.VQ.C(65894))))
                {
                    count += A.VQ.C(65898);
                }
            }
        }
        finally
        {
            buildingEnum.Dispose();
        }

        builtRatio = A.XP.D(A.XP.D(built), A.XP.D(built + emptyPlaces));
        return count;
    }

    /// <summary>
    /// This recruits a warrior at its side's main building when that building passes the M test and
    /// its soul's state equals a constant. The result of ctt is dereferenced directly, so the main
    /// building must exist.
    /// </summary>
    public bool G(EWarrior warriorType)
    {
        ESide side = A.FJ.cxf(warriorType);
        ELevelObj mainBuildingType = (ELevelObj)((int)side != A.VQ.C(65902) ? A.VQ.C(65910) : A.VQ.C(65906));
        A.V mainBuilding = this.Game.World.Timers.ctt(mainBuildingType);
        if (A.XP.H(((A.W)mainBuilding).M, A.XP.D(A.VQ.cte(65914))) &&
            (int)mainBuilding.Soul.get_E() == A.VQ.C(65918))
        {
            return this.G(mainBuilding, warriorType);
        }

        return A.VQ.C(65922) != 0;
    }

    /// <summary>
    /// Two warrior types are placed directly at the position through God.C. Any other type is
    /// queued at the building through God.C with the side's spawning flag, and God.cwt runs only
    /// when that queue call returns an entry.
    /// </summary>
    public bool G(EWarrior warriorType, A.AQ position, A.V building)
    {
        bool spawned = A.VQ.C(65926) != 0;
        if ((int)warriorType == A.VQ.C(65930) || (int)warriorType == A.VQ.C(65934))
        {
            this.God.C(warriorType, position);
            spawned = A.VQ.C(65938) != 0;
        }
        else
        {
            ESide side = A.FJ.cxf(warriorType);
            bool spawning = dee(side);
            A.AL queued = this.God.C(building, warriorType, spawning);
            if (queued != null)
            {
                this.God.cwt(warriorType);
                spawned = A.VQ.C(65942) != 0;
            }
        }

        return spawned;
    }

    /// <summary>
    /// This adds up to count warriors, one per pass. Each pass steps count by a constant and stops
    /// once the value before the step reaches the constant bound. The first add that returns false
    /// ends the loop with a constant.
    /// </summary>
    public bool G(A.V building, EWarriorType warriorType, int count)
    {
        for (;;)
        {
            int remaining = count;
            count = remaining - A.VQ.C(65950);
            if (remaining <= A.VQ.C(65954))
            {
                break;
            }

            bool added = this.G(building, warriorType);
            if (!added)
            {
                return A.VQ.C(65946) != 0;
            }
        }

        return A.VQ.C(65958) != 0;
    }

    /// <summary>
    /// This queues one warrior at the building with its side's spawning flag, calls m_god.cwt for
    /// the type, and returns a constant.
    /// </summary>
    public bool G(A.V building, EWarrior warriorType)
    {
        ESide side = A.FJ.cxf(warriorType);
        bool spawning = dee(side);
        m_god.C(building, warriorType, spawning);
        m_god.cwt(warriorType);
        return A.VQ.C(65962) != 0;
    }

    /// <summary>
    /// This rotates a vector by a quarter turn: (x, y) becomes (−y, x). So (1, 0) gives (0, 1) and
    /// (0, 1) gives (−1, 0), which is counterclockwise when y points up.
    /// </summary>
    private Vector2 Perpendicular(Vector2 vector)
    {
        return new Vector2(-vector.y, vector.x);
    }

    /// <summary>
    /// This sets m_gameState to a constant, calls m_helper.C(), and sets the overlay's D flag. S()
    /// calls it from both states it accepts.
    /// </summary>
    public void R()
    {
        m_gameState = (EGameState)A.VQ.C(65966);
        m_helper.C();
        m_overlay.set_D(A.VQ.C(65970) != 0);
    }

    /// <summary>
    /// This picks a target near a position for a warrior of the given side. With preferTargeted, it
    /// walks the targeting manager's list for the other side (blx or blw, chosen by enemySide).
    /// Each eligible entity may replace the current pick through a Global.NetRandom draw whose
    /// range grows with the number of candidates seen. When nothing is picked, Timers.C searches
    /// near the position instead.
    /// </summary>
    public A.W G(A.AQ position, ESide side, A.V excluded, bool preferTargeted)
    {
        int candidates = A.VQ.C(65974);
        A.W target = null;
        ESide enemySide = A.FJ.C(side);
        LinkedList<A.W> targeted = (int)enemySide != A.VQ.C(65978) ? m_targetingManager.blx : m_targetingManager.blw;
        if (preferTargeted)
        {
            // When the targeted list's count equals a constant, excluded is dropped, so the
            // fallback search may return the excluded building again.
            if (targeted.Count == A.VQ.C(65982))
            {
                excluded = null;
            }

            LinkedList<A.W>.Enumerator targetEnum = targeted.GetEnumerator();
            try
            {
                while (targetEnum.MoveNext())
                {
                    A.W entity = targetEnum.Current;
                    if (A.XP.H(entity.M, A.XP.D(A.VQ.C(65986))) && entity.get_L() != side)
                    {
                        A.V building = entity as A.V;
                        if (building != null)
                        {
                            // Building candidates must not be the excluded one, must be
                            // Destructable, and need a soul whose E differs from a constant.
                            // Warrior candidates need only a non-null Info. Both must pass the M
                            // test and belong to a side other than the given side.
                            if (building != excluded && building.Destructable)
                            {
                                A.IL buildingSoul = building.Soul;
                                if (buildingSoul != null && (int)buildingSoul.get_E() != A.VQ.C(65990))
                                {
                                    candidates += A.VQ.C(65994);
                                    bool pick = Global.NetRandom.Range(A.VQ.C(65998), candidates, A.UQ.C(268377)) ==
                                        A.VQ.C(66002);
                                    if (pick)
                                    {
                                        target = building;
                                    }
                                }
                            }
                        }
                        else
                        {
                            A.BC warrior = entity as A.BC;
                            if (warrior != null)
                            {
                                A.LL warriorSoul = warrior.Info;
                                if (warriorSoul != null)
                                {
                                    candidates += A.VQ.C(66006);
                                    bool pick = Global.NetRandom.Range(A.VQ.C(66010), candidates, A.UQ.C(268454)) ==
                                        A.VQ.C(66014);
                                    if (pick)
                                    {
                                        target = warrior;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                targetEnum.Dispose();
            }
        }

        if (target == null)
        {
            target = this.Game.World.Timers.C(position, enemySide, excluded, preferTargeted);
        }

        return target;
    }

    /// <summary>
    /// Forwards to L(A.BC).
    /// </summary>
    public void G(A.BC warrior)
    {
        this.L(warrior);
    }

    public void G(bool delayFanfare)
    {
        // Only the first victory or defeat call ends the battle; later ones are ignored.
        if (m_endGameTexture != null)
        {
            return;
        }
        // This stores the victory image, text and fanfare. G(FastTexture, FastTexture, AudioClip)
        // tests m_endGameTexture again, so the end sequence starts only once.
        this.G(this.m_texEndInVictory, this.m_texVictoryText, this.m_sndFanfareVictory);
        this.Game.SharedState.LastGame = (ELastGame)A.VQ.C(66018);
        // With delayFanfare, the show-delay timer is preset to A.XP.F(A.OM.bwq, A.XP.cml) instead
        // of starting from its initial value.
        if (delayFanfare)
        {
            m_endGameShowDelayTimer.set_C(A.XP.F(A.OM.bwq, A.XP.cml));
        }
    }

    public void H(bool delayFanfare)
    {
        // Only the first victory or defeat call ends the battle; later ones are ignored.
        if (m_endGameTexture != null)
        {
            return;
        }
        // This mirrors G(bool), using the defeat assets and a different LastGame constant.
        this.G(this.m_texEndInDefeat, this.m_texDefeatText, this.m_sndFanfareDefeat);
        this.Game.SharedState.LastGame = (ELastGame)A.VQ.C(66022);
        if (delayFanfare)
        {
            m_endGameShowDelayTimer.set_C(A.XP.F(A.OM.bwq, A.XP.cml));
        }
    }

    /// <summary>
    /// This handles a lost building. In one game state it returns at once. Otherwise N(building)
    /// releases everything tied to the building, and buildings of one type or one side stop there.
    /// The rest update the loss or kill statistics and the tutorial. For two side and type pairs,
    /// the building goes to m_cameraSoul.F and the player's side, compared with a constant, decides
    /// between G(bool) and H(bool). The level display is refreshed last.
    /// </summary>
    public void G(A.V building)
    {
        ELevelObj buildingType = building.LevelObj;
        ESide side = ((A.W)building).get_L();
        if ((int)m_gameState == A.VQ.C(66026))
        {
            return;
        }

        this.N(building);
        if ((int)building.LevelObj == A.VQ.C(66030) || (int)((A.W)building).get_L() == A.VQ.C(66034))
        {
            return;
        }

        if (side == this.Game.SharedState.Side)
        {
            this.Game.SharedState.BuildingsLost += A.VQ.C(66038);
            this.BattleStatistics.F += A.VQ.C(66042);
        }
        else
        {
            // BattleStatistics.E counts only while MissionStatus.cyk() holds, while D counts every
            // loss on this branch.
            if (this.MissionStatus.cyk())
            {
                this.BattleStatistics.E += A.VQ.C(66046);
            }

            this.BattleStatistics.D += A.VQ.C(66050);
        }

        if (this.G())
        {
            m_tutorial.C(buildingType);
        }

        if ((int)side == A.VQ.C(66054) && (int)buildingType == A.VQ.C(66058))
        {
            // The building and MoveToLookAtMainBuildingInTheEndTime go to m_cameraSoul.F before
            // G(bool) or H(bool) starts the end sequence.
            m_cameraSoul.F((A.L)building, Global.Consts.Battle.Camera.MoveToLookAtMainBuildingInTheEndTime);
            if ((int)this.Game.SharedState.Side == A.VQ.C(66062))
            {
                if (this.Multiplayer)
                {
                    // In multiplayer the result is sent first, as the player's side name followed
                    // by one of two strings.
                    m_networkManager.C(this.Game.SharedState.Side.ToString() + A.UQ.C(265429));
                }

                this.G(A.VQ.C(66066) != 0);
            }
            else
            {
                if (this.Multiplayer)
                {
                    m_networkManager.C(this.Game.SharedState.Side.ToString() + A.UQ.C(265436));
                }

                this.H(A.VQ.C(66070) != 0);
            }

            m_helper.C();
        }
        else if ((int)side == A.VQ.C(66074) && (int)buildingType == A.VQ.C(66078))
        {
            m_cameraSoul.F((A.L)building, Global.Consts.Battle.Camera.MoveToLookAtMainBuildingInTheEndTime);
            if ((int)this.Game.SharedState.Side == A.VQ.C(66082))
            {
                if (this.Multiplayer)
                {
                    m_networkManager.C(this.Game.SharedState.Side.ToString() + A.UQ.C(265429));
                }

                this.G(A.VQ.C(66086) != 0);
            }
            else
            {
                if (this.Multiplayer)
                {
                    m_networkManager.C(this.Game.SharedState.Side.ToString() + A.UQ.C(265436));
                }

                this.H(A.VQ.C(66090) != 0);
            }

            m_helper.C();
        }

        this.UpdateMainBuildingLevelDisplay();
    }

    /// <summary>
    /// This is called after a building is placed, and it only refreshes the main building level
    /// display.
    /// </summary>
    public void H(A.V building)
    {
        this.UpdateMainBuildingLevelDisplay();
    }

    /// <summary>
    /// From one state it calls R(), calls GameplayMusic.G(), and passes every warrior to m_god.D.
    /// From a second state it sets m_pauseAfterResume and calls R(), leaving music and warriors
    /// untouched.
    /// </summary>
    public void S()
    {
        if ((int)m_gameState == A.VQ.C(66094))
        {
            this.R();
            this.GameplayMusic.G();
            LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.get_C().GetEnumerator();
            try
            {
                while (warriorEnum.MoveNext())
                {
                    A.BC warrior = warriorEnum.Current;
                    m_god.D(warrior);
                }
            }
            finally
            {
                warriorEnum.Dispose();
            }
        }
        else if ((int)m_gameState == A.VQ.C(66098))
        {
            m_pauseAfterResume = A.VQ.C(66102) != 0;
            this.R();
        }
    }

    /// <summary>
    /// From one state it moves to another constant state, calls GameplayMusic.E(), passes every
    /// warrior to God.C, and resets the overlay's D flag. A pending m_pauseAfterResume is cleared
    /// and U() is called at once.
    /// </summary>
    public void T()
    {
        if ((int)m_gameState == A.VQ.C(66106))
        {
            m_gameState = (EGameState)A.VQ.C(66110);
            this.GameplayMusic.E();
            LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.get_C().GetEnumerator();
            try
            {
                while (warriorEnum.MoveNext())
                {
                    A.BC warrior = warriorEnum.Current;
                    this.God.C(warrior);
                }
            }
            finally
            {
                warriorEnum.Dispose();
            }

            m_overlay.set_D(A.VQ.C(66114) != 0);
            if (m_pauseAfterResume)
            {
                m_pauseAfterResume = A.VQ.C(66118) != 0;
                this.U();
            }
        }
    }

    /// <summary>
    /// From a matching state it changes state, calls m_helper.C() and GameplayMusic.G(), and
    /// switches Game.MusicPlayer to m_musicPause. The player is restarted only when that clip is
    /// not already playing. Every warrior is then passed to m_god.D.
    /// </summary>
    public void U()
    {
        if ((int)m_gameState == A.VQ.C(66122))
        {
            m_gameState = (EGameState)A.VQ.C(66126);
            m_helper.C();
            this.GameplayMusic.G();
            if (this.Game.MusicPlayer.clip != this.m_musicPause || !this.Game.MusicPlayer.isPlaying)
            {
                this.Game.MusicPlayer.clip = this.m_musicPause;
                this.Game.MusicPlayer.Play();
            }

            LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.get_C().GetEnumerator();
            try
            {
                while (warriorEnum.MoveNext())
                {
                    A.BC warrior = warriorEnum.Current;
                    m_god.D(warrior);
                }
            }
            finally
            {
                warriorEnum.Dispose();
            }
        }
    }

    /// <summary>
    /// This works like T() without the overlay and the pending-pause step. From a matching state it
    /// changes state, calls GameplayMusic.E(), and passes every warrior to God.C.
    /// </summary>
    public void V()
    {
        if ((int)m_gameState == A.VQ.C(66130))
        {
            m_gameState = (EGameState)A.VQ.C(66134);
            this.GameplayMusic.E();
            LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.get_C().GetEnumerator();
            try
            {
                while (warriorEnum.MoveNext())
                {
                    A.BC warrior = warriorEnum.Current;
                    this.God.C(warrior);
                }
            }
            finally
            {
                warriorEnum.Dispose();
            }
        }
    }

    /// <summary>
    /// From a matching state it changes state and starts a fade for the player's side with an
    /// A.SI.RI constant.
    /// </summary>
    public void W()
    {
        if ((int)m_gameState == A.VQ.C(66138))
        {
            m_gameState = (EGameState)A.VQ.C(66142);
            m_fade.C(this.Game.SharedState.Side, (A.SI.RI)A.VQ.C(66146));
        }
    }

    /// <summary>
    /// From a matching state: in multiplayer it sends the side with a string and sets
    /// ActionServer.D. It then sets the state and LastGame, records play time through FB(), calls
    /// GameplayMusic.F(), and starts a fade.
    /// </summary>
    public void Z()
    {
        if ((int)m_gameState == A.VQ.C(66150))
        {
            if (this.Multiplayer)
            {
                this.NetworkManager.C(this.Game.SharedState.Side.ToString() + A.UQ.C(7642));
                this.Game.ActionServer.D = A.VQ.C(66154) != 0;
            }

            m_gameState = (EGameState)A.VQ.C(66158);
            this.Game.SharedState.LastGame = (ELastGame)A.VQ.C(66162);
            this.FB();
            this.GameplayMusic.F();
            m_fade.C(this.Game.SharedState.Side, (A.SI.RI)A.VQ.C(66166));
        }
    }

    /// <summary>
    /// This sends some warriors toward the building after it was marked. They come from the side
    /// returned by A.FJ.C for the building's side, or for the player's side when the building's
    /// side equals a constant. Warriors that fail the M test, or whose spell value passes a
    /// constant, are skipped. When the building's E equals a constant, only one warrior type takes
    /// part. A warrior in a constant State whose current waypoint is an A.PC switches when a
    /// Global.NetRandom draw hits a constant.
    /// </summary>
    protected void RedirectWarriorsTo(A.V building)
    {
        ESide attackerSide = (int)((A.W)building).get_L() != A.VQ.C(66170)
            ? A.FJ.C(((A.W)building).get_L())
            : this.Game.SharedState.Side;
        ESide targetSide = A.FJ.C(attackerSide);
        // targetCount, the number the targeting manager reports for targetSide, sets the upper end
        // of the draw. The chance for one warrior to switch therefore changes with that number.
        int targetCount = m_targetingManager.C(targetSide);
        LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.C(attackerSide).GetEnumerator();
        try
        {
            while (warriorEnum.MoveNext())
            {
                A.BC warrior = warriorEnum.Current;
                if ((int)building.Soul.get_E() == A.VQ.C(66174) && (int)warrior.WarriorType != A.VQ.C(66178))
                {
                    continue;
                }

                if (A.XP.H(((A.W)warrior).M, A.XP.D(A.VQ.C(66182))))
                {
                    A.LL warriorSoul = warrior.Info;
                    if (warriorSoul != null)
                    {
                        if (A.XP.H(warriorSoul.get_E().C((ESpell)A.VQ.C(66186)),
                                A.XP.D(A.VQ.cte(66190))))
                        {
                            continue;
                        }

                        A.PC action = warriorSoul.CurrentWaypoint as A.PC;
                        if ((int)warriorSoul.State == A.VQ.C(66194) && action != null)
                        {
                            bool retarget = Global.NetRandom.Range(A.VQ.C(66198), targetCount,
                                    A.UQ.C(268531)) ==
                                A.VQ.C(66202);
                            if (retarget)
                            {
                                // BlockedBuilding is cleared through set_E((A.V)null) only when it
                                // is this building, and this happens before I(building) and U()
                                // run.
                                if (warriorSoul.BlockedBuilding == building)
                                {
                                    warriorSoul.set_E((A.V)null);
                                }

                                warriorSoul.I(building);
                                warriorSoul.U();
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            warriorEnum.Dispose();
        }
    }

    /// <summary>
    /// This does the same as the building form for a warrior target, but without the type filter
    /// and the BlockedBuilding step.
    /// </summary>
    protected void RedirectWarriorsTo(A.BC target)
    {
        ESide attackerSide = (int)((A.W)target).get_L() != A.VQ.C(66206)
            ? A.FJ.C(((A.W)target).get_L())
            : this.Game.SharedState.Side;
        ESide targetSide = A.FJ.C(attackerSide);
        int targetCount = m_targetingManager.C(targetSide);
        LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.C(attackerSide).GetEnumerator();
        try
        {
            while (warriorEnum.MoveNext())
            {
                A.BC warrior = warriorEnum.Current;
                if (A.XP.H(((A.W)warrior).M, A.XP.D(A.VQ.C(66210))))
                {
                    A.LL warriorSoul = warrior.Info;
                    if (warriorSoul != null)
                    {
                        if (A.XP.H(warriorSoul.get_E().C((ESpell)A.VQ.C(66214)),
                                A.XP.D(A.VQ.cte(66218))))
                        {
                            continue;
                        }

                        A.PC action = warriorSoul.CurrentWaypoint as A.PC;
                        if ((int)warriorSoul.State == A.VQ.C(66222) && action != null)
                        {
                            bool retarget = Global.NetRandom.Range(A.VQ.C(66226), targetCount,
                                    A.UQ.C(268632)) ==
                                A.VQ.C(66230);
                            if (retarget)
                            {
                                warriorSoul.I(target);
                                warriorSoul.U();
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            warriorEnum.Dispose();
        }
    }

    /// <summary>
    /// This dispatches by runtime type. The entity must be an A.V or an A.BC, because the A.BC form
    /// dereferences its argument and entity as A.BC is null for any other type.
    /// </summary>
    protected void ReleaseWarriorsFrom(A.W entity)
    {
        if (entity is A.V)
        {
            this.ReleaseWarriorsFrom(entity as A.V);
        }
        else
        {
            this.ReleaseWarriorsFrom(entity as A.BC);
        }
    }

    /// <summary>
    /// This releases warriors whose current A.PC waypoint points at this building's soul.
    /// set_E(building) runs first, and for warriors in a constant State a new target is then
    /// searched with BlockedBuilding passed as excluded. F, U and P apply the new target only when
    /// comparing it with the building gives a constant.
    /// </summary>
    protected void ReleaseWarriorsFrom(A.V building)
    {
        ESide attackerSide = (int)((A.W)building).get_L() != A.VQ.C(66234)
            ? A.FJ.C(((A.W)building).get_L())
            : this.Game.SharedState.Side;
        A.IL buildingSoul = building.Soul;
        if (buildingSoul == null)
        {
            return;
        }

        LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.C(attackerSide).GetEnumerator();
        try
        {
            while (warriorEnum.MoveNext())
            {
                A.BC warrior = warriorEnum.Current;
                if (A.XP.H(((A.W)warrior).M, A.XP.D(A.VQ.C(66238))))
                {
                    A.LL warriorSoul = warrior.Info;
                    if (warriorSoul != null)
                    {
                        if (A.XP.H(warriorSoul.get_E().C((ESpell)A.VQ.C(66242)),
                                A.XP.D(A.VQ.cte(66246))))
                        {
                            continue;
                        }

                        A.PC action = warriorSoul.CurrentWaypoint as A.PC;
                        if (action != null)
                        {
                            A.IL actionTarget = action.C as A.IL;
                            if (actionTarget == buildingSoul)
                            {
                                warriorSoul.set_E(building);
                                if ((int)warriorSoul.State == A.VQ.C(66250))
                                {
                                    // preferTargeted holds when the warrior's spell value equals a
                                    // constant.
                                    bool preferTargeted = A.XP.IsEqual(warriorSoul.get_E().C((ESpell)A.VQ.C(66254)), A.XP.D(A.VQ.C(66258)));
                                    A.W newTarget = G(((A.L)warrior).get_L(), ((A.W)warrior).get_L(), warriorSoul.BlockedBuilding, preferTargeted);
                                    bool retarget = (newTarget == building ? 1 : 0) == A.VQ.C(66262);
                                    if (retarget)
                                    {
                                        warriorSoul.F(newTarget);
                                        warriorSoul.U();
                                        warriorSoul.P();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            warriorEnum.Dispose();
        }
    }

    /// <summary>
    /// This releases warriors from a warrior target. ChaseTarget is cleared when it is the target,
    /// whether or not the waypoint matches. Warriors whose waypoint's C is the target's Info and
    /// whose State equals a constant get a new target from G(A.AQ, ESide, A.V, bool) and apply it
    /// without comparing it with the old one.
    /// </summary>
    protected void ReleaseWarriorsFrom(A.BC target)
    {
        ESide attackerSide = (int)((A.W)target).get_L() != A.VQ.C(66266)
            ? A.FJ.C(((A.W)target).get_L())
            : this.Game.SharedState.Side;
        A.LL targetSoul = target.Info;
        if (targetSoul == null)
        {
            return;
        }

        LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.C(attackerSide).GetEnumerator();
        try
        {
            while (warriorEnum.MoveNext())
            {
                A.BC warrior = warriorEnum.Current;
                if (A.XP.H(((A.W)warrior).M, A.XP.D(A.VQ.C(66270))))
                {
                    A.LL warriorSoul = warrior.Info;
                    if (warriorSoul != null)
                    {
                        if (A.XP.H(warriorSoul.get_E().C((ESpell)A.VQ.C(66274)),
                                A.XP.D(A.VQ.cte(66278))))
                        {
                            continue;
                        }

                        if (warriorSoul.ChaseTarget == target)
                        {
                            warriorSoul.set_E((A.BC)null);
                        }

                        A.PC action = warriorSoul.CurrentWaypoint as A.PC;
                        if (action != null)
                        {
                            A.LL actionTarget = action.C as A.LL;
                            if (actionTarget == targetSoul && (int)warriorSoul.State == A.VQ.C(66282))
                            {
                                bool preferTargeted = A.XP.IsEqual(warriorSoul.get_E().C((ESpell)A.VQ.C(66286)), A.XP.D(A.VQ.C(66290)));
                                A.W newTarget = G(((A.L)warrior).get_L(), ((A.W)warrior).get_L(), warriorSoul.BlockedBuilding, preferTargeted);
                                warriorSoul.F(newTarget);
                                warriorSoul.U();
                                warriorSoul.P();
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            warriorEnum.Dispose();
        }
    }

    /// <summary>
    /// This marks an entity for redirection: buildings go to K(A.V) and warriors to J(A.BC), and
    /// both check for null and a soul. Note the overload names: K(A.V) redirects, but K(A.BC)
    /// releases.
    /// </summary>
    public void H(A.W entity)
    {
        if (entity is A.V)
        {
            this.K(entity as A.V);
        }
        else
        {
            this.J(entity as A.BC);
        }
    }

    public void K(A.V building)
    {
        if (building != null)
        {
            A.IL buildingSoul = building.Soul;
            if (buildingSoul != null)
            {
                this.RedirectWarriorsTo(building);
            }
        }
    }

    public void J(A.BC warrior)
    {
        if (warrior != null)
        {
            A.LL warriorSoul = warrior.Info;
            if (warriorSoul != null)
            {
                this.RedirectWarriorsTo(warrior);
            }
        }
    }

    /// <summary>
    /// This is the inverse of H(A.W): buildings go to L(A.V) and warriors to K(A.BC), and both
    /// release warriors from the entity.
    /// </summary>
    public void I(A.W entity)
    {
        if (entity is A.V)
        {
            this.L(entity as A.V);
        }
        else
        {
            this.K(entity as A.BC);
        }
    }

    public void L(A.V building)
    {
        if (building != null)
        {
            A.IL buildingSoul = building.Soul;
            if (buildingSoul != null)
            {
                this.ReleaseWarriorsFrom(building);
            }
        }
    }

    public void K(A.BC warrior)
    {
        if (warrior != null)
        {
            A.LL warriorSoul = warrior.Info;
            if (warriorSoul != null)
            {
                this.ReleaseWarriorsFrom(warrior);
            }
        }
    }

    /// <summary>
    /// This toggles targeting on an entity of the other side when the player clicks. Own entities
    /// and those rejected by m_targetingManager.D are ignored. target is derived from whether
    /// entity.ListNode is set, so a click flips the current state. The click sound plays, and a new
    /// target counts in BattleStatistics.YB. In multiplayer the change is sent with
    /// entity.UniqueID; otherwise warriors are redirected or released here.
    /// </summary>
    public void J(A.W entity)
    {
        if (entity.get_L() == this.Game.SharedState.Side)
        {
            return;
        }

        if (!m_targetingManager.D(entity))
        {
            return;
        }

        bool targeted = entity.ListNode != null;
        bool target = (targeted ? 1 : 0) == A.VQ.C(66294);
        this.Game.SoundPlayer.PlayOneShot(m_sndMenuClick);
        if (target)
        {
            m_battleStatistics.YB += A.VQ.C(66298);
        }

        m_targetingManager.C(entity, target);
        if (this.Multiplayer)
        {
            m_networkManager.C(target, entity.UniqueID);
        }
        else
        {
            ESide enemySide = A.FJ.C(this.Game.SharedState.Side);
            m_targetingManager.C(entity, enemySide, target);
            if (target)
            {
                this.H(entity);
            }
            else
            {
                this.I(entity);
            }
        }
    }

    /// <summary>
    /// This runs the end-game sequence each frame. Once m_endGameTexture is set, the show-delay
    /// timer runs. When it finishes, two label sprites for the image and its text are created once,
    /// and GameplayMusic.F() and C(m_endGameFanfare) run. After that, the animation timer drives
    /// the sprites' C and G values, while the fade timer runs in parallel for TotalDuration
    /// adjusted by the default fade-out time and then starts the fade.
    /// </summary>
    protected void UpdateEndGame(A.XP deltaTime)
    {
        if (m_endGameTexture != null && !m_endGameShowDelayTimer.D())
        {
            m_endGameShowDelayTimer.E(deltaTime, Global.Consts.UI.EndGameTexture.ShowDelay);
        }

        if (m_endGameShowDelayTimer.D() && m_endGameSprite == null)
        {
            m_endGameSprite = this.Game.World.LabelPool.C();
            m_endGameSprite.set_L(m_endGameTexture);
            m_endGameSprite.N();
            // The x position uses integer division of Stage.ScreenWidth before the float cast, so
            // any remainder is dropped. The text sprite shares the position and sits at the
            // image's E value plus a constant.
            m_endGameSprite.set_D(A.ZP.D(new Vector2((float)(Stage.ScreenWidth / A.VQ.C(66302)), Stage.ScreenHeight * A.VQ.cte(66306))));
            m_endGameSprite.set_E(A.VQ.C(66310));
            m_endGameSprite.set_C(A.XP.D(A.VQ.cte(66314)));
            m_endGameTextSprite = this.Game.World.LabelPool.C();
            m_endGameTextSprite.set_L(m_endGameText);
            m_endGameTextSprite.N();
            m_endGameTextSprite.set_D(m_endGameSprite.get_D());
            m_endGameTextSprite.set_E(m_endGameSprite.get_E() + A.VQ.C(66318));
            m_endGameTextSprite.set_C(A.XP.D(A.VQ.cte(66322)));
            this.GameplayMusic.F();
            this.GameplayMusic.C(m_endGameFanfare);
        }

        if (m_endGameSprite != null)
        {
            if (!m_endGameAnimTimer.D())
            {
                m_endGameAnimTimer.E(deltaTime, Global.Consts.UI.EndGameTexture.TotalDuration);
                // elapsed is built from the timer's value and TotalDuration. zoomIn is bounded by
                // A.OM.bwq through A.CQ.D. bumpPhase rises until ScaleBumpPhaseAt and then falls.
                // finalZoom starts only after ZoomInTime and is then combined with itself.
                A.XP elapsed = A.XP.C(m_endGameAnimTimer.get_C(), Global.Consts.UI.EndGameTexture.TotalDuration);
                m_endGameSprite.set_C(A.CQ.D(A.XP.D(A.VQ.cte(66326)), A.XP.D(elapsed, Global.Consts.UI.EndGameTexture.FadeInTime)));
                A.OM zoomIn = new A.OM(
                    A.CQ.D(A.OM.bwq, A.XP.D(elapsed, Global.Consts.UI.EndGameTexture.ZoomInTime)));
                A.OM bumpPhase = new A.OM(!A.XP.IsLessOrEqual(zoomIn.get_C(), Global.Consts.UI.EndGameTexture.ScaleBumpPhaseAt)
                    ? A.XP.D(A.XP.F(A.XP.D(A.VQ.cte(66330)), zoomIn.get_C()), A.XP.F(A.XP.D(A.VQ.cte(66334)), Global.Consts.UI.EndGameTexture.ScaleBumpPhaseAt))
                    : A.XP.D(zoomIn.get_C(), Global.Consts.UI.EndGameTexture.ScaleBumpPhaseAt));
                A.XP bump = A.XP.C(Global.Consts.UI.EndGameTexture.ScaleBumpStrength, A.CQ.G(A.XP.C(A.XP.C(bumpPhase.get_C(), A.CQ.cnb), A.XP.D(A.VQ.cte(66338)))));
                A.OM finalZoom = new A.OM(!A.XP.IsLessOrEqual(elapsed, Global.Consts.UI.EndGameTexture.ZoomInTime)
                    ? A.XP.D(A.XP.F(elapsed, Global.Consts.UI.EndGameTexture.ZoomInTime),
                        A.XP.F(Global.Consts.UI.EndGameTexture.TotalDuration, Global.Consts.UI.EndGameTexture.ZoomInTime))
                    : A.XP.D(A.VQ.cte(66342)));
                finalZoom.set_C(A.XP.C(finalZoom.get_C(), finalZoom.get_C()));
                // The image's G value combines ScaleMin with zoomIn.get_D(), ScaleTargetNormal
                // with zoomIn.get_C(), the gap between ScaleTargetFinal and ScaleTargetNormal with
                // finalZoom, and the bump. The text sprite copies C and G from the image, so both
                // animate together.
                m_endGameSprite.set_G(A.XP.E(A.XP.E(A.XP.E(A.XP.C(Global.Consts.UI.EndGameTexture.ScaleMin, zoomIn.get_D()),
                    A.XP.C(Global.Consts.UI.EndGameTexture.ScaleTargetNormal, zoomIn.get_C())),
                    A.XP.C(A.XP.F(Global.Consts.UI.EndGameTexture.ScaleTargetFinal,
                        Global.Consts.UI.EndGameTexture.ScaleTargetNormal), finalZoom.get_C())), bump));
                m_endGameTextSprite.set_C(m_endGameSprite.get_C());
                m_endGameTextSprite.set_G(m_endGameSprite.get_G());
            }

            if (!m_endGameFadeTimer.D())
            {
                A.XP fadeDelay = A.XP.F(Global.Consts.UI.EndGameTexture.TotalDuration,
                    Global.Consts.Fade.FadeOutTime.Default);
                m_endGameFadeTimer.E(deltaTime, fadeDelay);
                if (m_endGameFadeTimer.D())
                {
                    // ESide is compared with the literal 0, which C# allows for any enum. A
                    // NextSide of 0 falls back to the player's side.
                    ESide fadeSide = this.Game.SharedState.NextSide == 0
                        ? this.Game.SharedState.Side
                        : this.Game.SharedState.NextSide;
                    m_fade.C(fadeSide, (A.SI.RI)A.VQ.C(66346));
                }
            }
        }
    }

    /// <summary>
    /// ddy and dea test m_gameState against two constants. In Update, ddy skips the whole
    /// simulation and animation block, while dea skips only the fixed-step loop;
    /// UpdateScrollLoopVolume uses the muted value in both cases.
    /// </summary>
    public bool ddy()
    {
        return (int)m_gameState == A.VQ.C(66350);
    }

    public bool dea()
    {
        return (int)m_gameState == A.VQ.C(66354);
    }

    protected void UpdateAutoSpawn(A.XP deltaTime)
    {
        m_autoSpawn.C(deltaTime);
    }

    /// <summary>
    /// This sets the debug time multiplier. On a real change outside the dea() state, every warrior
    /// is passed to m_god.C, the same call T() and V() make.
    /// </summary>
    public void J(A.XP timeMult)
    {
        if (A.XP.IsNotEqual(m_debugTimeMult, timeMult))
        {
            m_debugTimeMult = timeMult;
            if (!this.dea())
            {
                LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.get_C().GetEnumerator();
                try
                {
                    while (warriorEnum.MoveNext())
                    {
                        A.BC warrior = warriorEnum.Current;
                        m_god.C(warrior);
                    }
                }
                finally
                {
                    warriorEnum.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// For each entry, ValueB becomes A.CQ.D of two values: ValueB combined through A.XP.E with
    /// A.XP.C(I, ValueA), and ValueA itself.
    /// </summary>
    protected void HealWarriors(List<A.AL> warriors)
    {
        List<A.AL>.Enumerator warriorEnum = warriors.GetEnumerator();
        try
        {
            while (warriorEnum.MoveNext())
            {
                A.AL warrior = warriorEnum.Current;
                warrior.ValueB = A.CQ.D(A.XP.E(warrior.ValueB, A.XP.C(warrior.I, warrior.ValueA)),
                    warrior.ValueA);
            }
        }
        finally
        {
            warriorEnum.Dispose();
        }
    }

    protected void HealBuildingWarriors(A.V building)
    {
        this.HealWarriors(building.Soul.Prisoners.get_C());
        this.HealWarriors(building.Soul.FreedPrisoners.get_C());
    }

    /// <summary>
    /// This is called once per fixed step with the step, not the frame delta, so healing follows
    /// simulated time. When the heal timer's dal fires, the entries of two buildings found by type
    /// with ctt are healed, and each building is skipped if absent.
    /// </summary>
    protected void UpdateWarriorHealing(A.DC world, A.XP deltaTime)
    {
        if (m_healTimer.dal(deltaTime, Global.Consts.Battle.Warriors.AllWarriorsHealDelay))
        {
            A.V firstBuilding = world.Timers.ctt((ELevelObj)A.VQ.C(66366));
            if (firstBuilding != null)
            {
                this.HealBuildingWarriors(firstBuilding);
            }

            A.V secondBuilding = world.Timers.ctt((ELevelObj)A.VQ.C(66370));
            if (secondBuilding != null)
            {
                this.HealBuildingWarriors(secondBuilding);
            }
        }
    }

    /// <summary>
    /// This turns a side's spawning off once God.D(side) no longer exceeds a constant. Update
    /// checks both sides after every fixed step.
    /// </summary>
    protected void CheckSpawnExhausted(ESide side)
    {
        bool spawning = this.dee(side);
        if (spawning)
        {
            bool hasWarriors = this.God.D(side) > A.VQ.C(66374);
            if (!hasWarriors)
            {
                this.G(side, A.VQ.C(66378) != 0);
            }
        }
    }

    /// <summary>
    /// This runs the achievement checks. Update calls it outside the simulation block, so its
    /// timers advance with the scaled frame time even while ddy() holds. m_timeSinceSpawnToggle
    /// grows on every call, and the rest waits for the achievement timer. A change of
    /// BattleTime.Day clears the toggle marker, or advances an achievement when the marker was not
    /// set and a constant side is spawning; it also resets BattleStatistics.ays. One side then gets
    /// an Order no-loss check, and the other gets resource, queue-size and spawn-duration checks.
    /// </summary>
    protected void UpdateAchievements(A.XP deltaTime)
    {
        m_timeSinceSpawnToggle = A.XP.E(m_timeSinceSpawnToggle, deltaTime);
        if (!m_achievementCheckTimer.daj(deltaTime))
        {
            return;
        }

        if (A.XP.IsNotEqual(m_lastDayTimeChecked, A.XP.D(this.BattleTime.Day)))
        {
            m_lastDayTimeChecked = A.XP.D(this.BattleTime.Day);
            if (m_spawnToggledThisDayTime)
            {
                m_spawnToggledThisDayTime = A.VQ.C(66382) != 0;
            }
            else if (this.dee((ESide)A.VQ.C(66386)))
            {
                Achievement achievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66390));
                achievement.set_D(achievement.get_D() + A.VQ.C(66394));
            }

            this.BattleStatistics.ays = A.XP.D(A.VQ.C(66398));
        }

        if ((int)this.Game.SharedState.Side == A.VQ.C(66402))
        {
            if (!this.Game.SharedState.Achievements.C((EOrderAchievementType)A.VQ.C(66406)).E())
            {
                // losses adds BattleStatistics V, W and Z. The achievement needs that sum to be
                // zero and the battle's Day to be at or past a constant.
                int losses = this.BattleStatistics.V + this.BattleStatistics.W + this.BattleStatistics.Z;
                if (losses == 0 && m_battleTime.Day >= A.VQ.C(66410))
                {
                    Achievement achievement = this.Game.SharedState.Achievements.C((EOrderAchievementType)A.VQ.C(66414));
                    achievement.set_D(achievement.get_D() + A.VQ.C(66418));
                }
            }
        }
        else
        {
            if (m_gameResourcesCurrent.C((EBattleResource)A.VQ.C(66422)) >= A.VQ.C(66426))
            {
                Achievement achievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66430));
                achievement.set_D(achievement.get_D() + A.VQ.C(66434));
            }

            A.V mainBuilding = this.Game.World.Timers.ctt((ELevelObj)A.VQ.C(66438));
            if (mainBuilding != null)
            {
                int warriorCount = mainBuilding.Soul.FreedPrisoners.get_C().Count + mainBuilding.Soul.Prisoners.get_C().Count;
                if (warriorCount >= A.VQ.C(66442))
                {
                    Achievement achievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66446));
                    achievement.set_D(achievement.get_D() + A.VQ.C(66450));
                }
            }

            // The threshold is a constant times DayTimesPerDay (an int), combined with
            // DayTimeDuration. It is compared with the time since Q() last toggled spawning.
            if (A.XP.IsGreaterOrEqual(m_timeSinceSpawnToggle, A.XP.C(A.XP.D(A.VQ.C(66454) * Global.Consts.Battle.Time.DayTimesPerDay),
                Global.Consts.Battle.Time.DayTimeDuration)))
            {
                Achievement achievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66458));
                achievement.set_D(achievement.get_D() + A.VQ.C(66462));
            }
        }

        // Once ays reaches a constant, ayt is set, and nothing in this class clears it again.
        if (A.XP.IsGreaterOrEqual(this.BattleStatistics.ays, A.XP.D(A.VQ.C(66466))))
        {
            this.BattleStatistics.ayt = A.VQ.C(66470) != 0;
        }
    }

    protected void UpdateExtra(A.XP deltaTime)
    {
    }

    /// <summary>
    /// This drives each frame. After base.Update it handles the multiplayer connection state or, in
    /// single player on two platforms, the debug keys. It then scales deltaTime by m_debugTimeMult
    /// and, unless ddy() holds, runs input, the fixed-step simulation, story and tutorial, and
    /// animation. GUI, quick info, intro, survival countdown, end game and helper follow on every
    /// frame; achievements run when the network condition allows.
    /// </summary>
    public override void Update(A.DC world, A.XP deltaTime)
    {
        base.Update(world, deltaTime);
        if (m_multiplayer)
        {
            m_networkManager.C(deltaTime);
            // While dda() holds and the countdown is in a constant state, the countdown gets D
            // with a constant. The battle then continues through T() unless deb() holds.
            if (m_networkManager.dda())
            {
                if ((int)m_battleGUI.Countdown.State == A.VQ.C(66474))
                {
                    m_battleGUI.Countdown.D(A.VQ.C(66478) != 0);
                    if (!this.deb())
                    {
                        this.T();
                    }
                }
            }
            else if ((int)m_battleGUI.Countdown.State == A.VQ.C(66482))
            {
                // Otherwise, while the countdown is in its waiting state, it receives
                // ActionServer.G(), and ActionServer.C() runs when the countdown's cxo() is false.
                bool connected = this.Game.ActionServer.G();
                m_battleGUI.Countdown.C(connected);
                if (!m_battleGUI.Countdown.cxo())
                {
                    this.Game.ActionServer.C();
                }

                switch (A.CN.get_C())
                {
                    case A.CN.VM.C:
                    case A.CN.VM.D:
                    case A.CN.VM.E:
                        // For three connection states, a restart needs either more than
                        // TimeSinceLastPingToRestartConnection seconds since the last restart or
                        // ActionServer.get_E(), and in both cases more than
                        // ForcedDelayToRestartConnection seconds. m_lastReconnectTime changes only
                        // when Connectivity.IsOnline() lets Restart() run, so the check repeats on
                        // later frames while offline.
                        float secondsSinceReconnect = (float)(DateTime.Now - m_lastReconnectTime).TotalSeconds;
                        if (secondsSinceReconnect > Global.Consts.ActionServer.TimeSinceLastPingToRestartConnection ||
                            this.Game.ActionServer.get_E())
                        {
                            if (secondsSinceReconnect > Global.Consts.ActionServer.ForcedDelayToRestartConnection)
                            {
                                if (Global.Consts.DetailedLogs)
                                {
                                    Global.Log(A.UQ.C(268731));
                                    Global.Log(A.UQ.C(263221));
                                }

                                this.Game.ActionServer.set_E(A.VQ.C(66486) != 0);
                                if (Connectivity.IsOnline())
                                {
                                    this.Game.ActionServer.Restart();
                                    m_lastReconnectTime = DateTime.Now;
                                }
                            }
                        }

                        break;
                }
            }
            else if ((int)m_battleGUI.Countdown.State == A.VQ.C(66490) && (int)m_gameState == A.VQ.C(66494) && Connectivity.IsOnline())
            {
                // With the countdown in one state, the game in another and the device online,
                // H(bool) ends the battle as a defeat.
                this.H(A.VQ.C(66498) != 0);
            }
        }
        else if ((int)Application.platform == A.VQ.C(66502) ||
                 (int)Application.platform == A.VQ.C(66506))
        {
            // Each key below sets a fixed multiplier through J(A.XP). If several keys go down in
            // the same frame, the calls run in this order and the last one decides the result.
            if (Input.GetKeyDown((KeyCode)A.VQ.C(66510)))
            {
                this.J(A.XP.D(A.VQ.cte(66514)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66518)))
            {
                this.J(A.XP.D(A.VQ.cte(66522)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66526)))
            {
                this.J(A.XP.D(A.VQ.cte(66530)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66534)))
            {
                this.J(A.XP.D(A.VQ.cte(66538)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66542)))
            {
                this.J(A.XP.D(A.VQ.cte(66546)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66550)))
            {
                this.J(A.XP.D(A.VQ.cte(66554)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66558)))
            {
                this.J(A.XP.D(A.VQ.cte(66562)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66566)))
            {
                this.J(A.XP.D(A.VQ.cte(66570)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66574)))
            {
                this.J(A.XP.D(A.VQ.cte(66578)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66582)))
            {
                this.J(A.XP.D(A.VQ.cte(66586)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66590)))
            {
                this.J(A.XP.D(A.VQ.cte(66594)));
            }

            if (Input.GetKeyDown((KeyCode)A.VQ.C(66598)))
            {
                this.J(A.XP.D(A.VQ.cte(66602)));
            }
        }

        // deltaTime is reassigned here, so everything below, including the survival countdown, end
        // game and achievements, receives the scaled value.
        deltaTime = A.XP.C(deltaTime, m_debugTimeMult);
        this.GameplayMusic.C(m_battleTime);
        m_cameraSoul.C(deltaTime);
        this.UpdateExtra(deltaTime);
        if (m_battleInput != null)
        {
            this.UpdateScrollLoopVolume();
        }

        if (!this.ddy())
        {
            if ((int)m_gameState != A.VQ.C(66606) && m_battleInput != null)
            {
                // Input runs only when the game state differs from a constant and m_battleInput
                // exists, and additionally either in single player or once the network manager's
                // get_C() reaches a constant. The camera's C then receives a constant delta.
                if (!m_multiplayer || m_networkManager.get_C() >= A.VQ.C(66610))
                {
                    m_battleInput.D(deltaTime);
                    m_cameraSoul.C(A.XP.D(A.VQ.C(66614)));
                }
            }

            if (!this.dea())
            {
                this.Game.SharedState.TotalFramesRendered += A.VQ.C(66618);
                A.XP step = Global.Consts.Battle.Physics.FixedUpdateStep.Default;
                A.XP scaledStep = step;
                // In multiplayer, while dda() is false, a constant is added instead of the frame
                // time, and the loop below does not run.
                m_physicsTimeAccumulator = A.XP.E(m_physicsTimeAccumulator,
                    this.Multiplayer && !m_networkManager.dda() ? A.XP.D(A.VQ.C(66622)) : deltaTime);
                // Each pass advances the simulation by the fixed step but takes scaledStep out of
                // the accumulator. In multiplayer, speedMult therefore changes how many fixed
                // steps one frame's time buys, not the length of each step.
                while (A.XP.H(m_physicsTimeAccumulator, A.XP.D(A.VQ.cte(66666))) && (!this.Multiplayer || m_networkManager.dda()))
                {
                    if (m_multiplayer)
                    {
                        A.XP bufferedTime = m_networkManager.C();
                        scaledStep = step;
                        A.XP speedMult = A.XP.D(A.VQ.cte(66626));
                        // speedMult depends on the buffered network time. At or below
                        // m_reservedMovieTime, a slowdown value built from bufferedTime and the
                        // reserve, combined with itself, feeds A.CQ.F toward
                        // MinPhysicsSpeedTimeMult; a constant is used when the reserve itself is
                        // at or below a constant. At or above MaxPhysicsSpeedAtTime, speedMult is
                        // MaxPhysicsSpeedTimeMult. In between, A.CQ.F moves toward that maximum
                        // using where bufferedTime lies between the reserve and
                        // MaxPhysicsSpeedAtTime.
                        if (A.XP.IsLessOrEqual(bufferedTime, A.XP.D(m_reservedMovieTime)))
                        {
                            A.XP slowdown = !(m_reservedMovieTime <= A.VQ.cte(66630))
                                ? A.XP.F(A.XP.D(A.VQ.C(66638)), A.XP.D(bufferedTime, A.XP.D(m_reservedMovieTime)))
                                : A.XP.D(A.VQ.cte(66634));
                            slowdown = A.XP.C(slowdown, slowdown);
                            speedMult = A.CQ.F(A.XP.D(A.VQ.cte(66642)),
                                Global.Consts.ActionServer.MinPhysicsSpeedTimeMult, slowdown);
                        }
                        else if (A.XP.IsGreaterOrEqual(bufferedTime,
                                     A.XP.D(Global.Consts.ActionServer.MaxPhysicsSpeedAtTime)))
                        {
                            speedMult = Global.Consts.ActionServer.MaxPhysicsSpeedTimeMult;
                        }
                        else
                        {
                            A.XP speedup = A.XP.D(A.XP.F(bufferedTime, A.XP.D(m_reservedMovieTime)),
                                A.XP.D(Global.Consts.ActionServer.MaxPhysicsSpeedAtTime -
                                  m_reservedMovieTime));
                            speedMult = A.CQ.F(A.XP.D(A.VQ.cte(66646)),
                                Global.Consts.ActionServer.MaxPhysicsSpeedTimeMult, speedup);
                        }

                        scaledStep = A.XP.C(scaledStep, speedMult);
                    }

                    if (m_multiplayer)
                    {
                        m_evenPhysicsStep = (m_evenPhysicsStep ? 1 : 0) == A.VQ.C(66650);
                        if (m_evenPhysicsStep)
                        {
                            m_networkManager.ddb();
                        }
                    }

                    // The fixed-step order is: battle time, auto-spawn, souls, each building soul,
                    // each warrior, God, effects, AI (skipped in one state), healing, God.cws,
                    // projectiles, and spawn exhaustion for both sides. Only the accumulator uses
                    // scaledStep; every update call receives step.
                    m_battleTime.C(step);
                    this.UpdateAutoSpawn(step);
                    world.Souls.Update(step);
                    LinkedList<A.V>.Enumerator buildingEnum =
                        this.Game.World.Timers.get_C().GetEnumerator();
                    try
                    {
                        while (buildingEnum.MoveNext())
                        {
                            A.V building = buildingEnum.Current;
                            // Each building and each warrior updates inside its own try block, so
                            // an exception from one entity does not stop the remaining entities or
                            // the rest of the step.
                            try
                            {
                                building.Soul.C(step);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    finally
                    {
                        buildingEnum.Dispose();
                    }

                    LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.get_C().GetEnumerator();
                    try
                    {
                        while (warriorEnum.MoveNext())
                        {
                            A.BC warrior = warriorEnum.Current;
                            try
                            {
                                warrior.Info.C(step);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    finally
                    {
                        warriorEnum.Dispose();
                    }

                    m_god.D(step);
                    world.Effects.Update(step);
                    if ((int)m_gameState != A.VQ.C(66654))
                    {
                        m_ai.C(step);
                    }

                    this.UpdateWarriorHealing(world, step);
                    m_god.cws();
                    m_projectilesManager.C(step);
                    this.CheckSpawnExhausted((ESide)A.VQ.C(66658));
                    this.CheckSpawnExhausted((ESide)A.VQ.C(66662));
                    m_physicsTimeAccumulator = A.XP.F(m_physicsTimeAccumulator, scaledStep);
                }

                if (m_multiplayer)
                {
                    bool synced = m_networkManager.dda();
                    if (!synced)
                    {
                        m_physicsTimeAccumulator = A.XP.D(A.VQ.C(66670));
                    }

                    if (m_networkManager.get_C() >= A.VQ.C(66674))
                    {
                        A.XP bufferedTime = m_networkManager.C();
                        bool lowReserve = A.XP.IsLessOrEqual(bufferedTime, A.XP.C(A.XP.D(m_reservedMovieTime), Global.Consts.ActionServer.LowMovieReserveTimeMult));
                        if (lowReserve)
                        {
                            m_reservedMovieTime += deltaTime.dfh() * Global.Consts.ActionServer.IncreaseReservedMovieTimeMult;
                            m_reservedMovieTime = Mathf.Min(m_reservedMovieTime, Global.Consts.ActionServer.ReservedMovieTimeLimit);
                        }
                        else
                        {
                            m_reservedMovieTime -= deltaTime.dfh() * Global.Consts.ActionServer.DecreaseReservedMovieTimeMult;
                            m_reservedMovieTime = Mathf.Max(m_reservedMovieTime, A.VQ.cte(66678));
                        }
                    }
                }
            }

            if (m_battleIntro != null)
            {
                this.StoryManager.C(deltaTime, this.Game.Stylus);
            }

            if (m_tutorial != null)
            {
                // The story runs only while the tutorial's skip dialog is fully hidden.
                if (m_tutorial.SkipOverlay.FadeTimer.dai())
                {
                    this.StoryManager.C(deltaTime, this.Game.Stylus);
                }

                m_tutorial.H(deltaTime);
            }

            this.Lights.C();
            A.XP animationTime = (int)m_gameState == A.VQ.C(66682) ? A.XP.D(A.VQ.cte(66686)) : A.XP.C(deltaTime, m_debugTimeMult);
            world.Physics.Tick(animationTime);
            LinkedList<A.V>.Enumerator animBuildingEnum = world.Timers.get_C().GetEnumerator();
            try
            {
                while (animBuildingEnum.MoveNext())
                {
                    A.V building = animBuildingEnum.Current;
                    A.IL buildingSoul = building.Soul;
                    buildingSoul.H(A.XP.C(deltaTime, m_debugTimeMult));
                }
            }
            finally
            {
                animBuildingEnum.Dispose();
            }

            LinkedList<A.BC>.Enumerator animWarriorEnum =
                world.Rules.get_C().GetEnumerator();
            try
            {
                while (animWarriorEnum.MoveNext())
                {
                    A.BC warrior = animWarriorEnum.Current;
                    A.LL warriorSoul = warrior.Info;
                    warriorSoul.R(A.XP.C(deltaTime, m_debugTimeMult));
                }
            }
            finally
            {
                animWarriorEnum.Dispose();
            }

            m_targetingManager.C(A.XP.C(deltaTime, m_debugTimeMult));
        }

        m_battleGUI.C(m_gameResourcesCurrent, m_gameResourcesShown, deltaTime, deb());
        m_quickInfo.C(deltaTime);
        if (m_battleIntro != null)
        {
            m_battleIntro.J(deltaTime);
        }

        if ((int)m_battleType == A.VQ.C(66690))
        {
            this.G(deltaTime);
        }

        this.UpdateEndGame(deltaTime);
        m_helper.C(deltaTime);
        if (!m_multiplayer || m_networkManager.get_C() >= A.VQ.C(66694))
        {
            this.UpdateAchievements(deltaTime);
        }

        m_overlay.cym();
    }

    public void L(A.BC warrior)
    {
        A.LL warriorSoul = warrior.Info;
        ESide side = ((A.W)warrior).get_L();
        ESide enemySide = A.FJ.C(side);
        if (warriorSoul != null)
        {
            LinkedList<A.BC>.Enumerator enemyEnum = this.Game.World.Rules.C(enemySide).GetEnumerator();
            try
            {
                while (enemyEnum.MoveNext())
                {
                    A.BC enemy = enemyEnum.Current;
                    A.LL enemySoul = enemy.Info;
                    enemySoul.H(warrior);
                }
            }
            finally
            {
                enemyEnum.Dispose();
            }
        }

        LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.C(enemySide).GetEnumerator();
        try
        {
            while (buildingEnum.MoveNext())
            {
                A.V building = buildingEnum.Current;
                if ((object)building.Soul.CurrentTarget == (object)warrior)
                {
                    building.Soul.set_E((A.W)null);
                }
            }
        }
        finally
        {
            buildingEnum.Dispose();
        }

        this.TargetingManager.C((A.W)warrior, A.VQ.C(66698) != 0);
        this.TargetingManager.C((A.W)warrior, ((A.W)warrior).get_L(), A.VQ.C(66702) != 0);
        m_projectilesManager.C((A.W)warrior);
        m_battleGUI.get_C().cxz();
    }

    public void N(A.V building)
    {
        ESide defeatedSide = (int)building.LevelObj != A.VQ.C(66706) && (int)building.LevelObj != A.VQ.C(66710)
            ? (ESide)A.VQ.C(66714)
            : ((A.W)building).get_L();
        LinkedList<A.BC>.Enumerator warriorEnum = this.Game.World.Rules.get_C().GetEnumerator();
        try
        {
            while (warriorEnum.MoveNext())
            {
                A.BC warrior = warriorEnum.Current;
                A.LL warriorSoul = warrior.Info;
                warriorSoul.H(building);
                if (((A.W)warrior).get_L() == defeatedSide)
                {
                    warriorSoul.set_G(A.VQ.C(66718) != 0);
                    warriorSoul.D(((A.L)warrior).get_L(), ((A.W)warrior).M);
                }
            }
        }
        finally
        {
            warriorEnum.Dispose();
        }

        LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.get_C().GetEnumerator();
        try
        {
            while (buildingEnum.MoveNext())
            {
                A.V other = buildingEnum.Current;
                A.IL otherSoul = other.Soul;
                otherSoul.F(building);
                List<A.AL>.Enumerator firstQueueEnum = other.Soul.Prisoners.get_C().GetEnumerator();
                try
                {
                    while (firstQueueEnum.MoveNext())
                    {
                        A.AL queued = firstQueueEnum.Current;
                        if (queued.Data == building)
                        {
                            queued.set_C((A.V)null);
                            this.God.cwv(queued.WarriorType);
                        }
                    }
                }
                finally
                {
                    firstQueueEnum.Dispose();
                }

                List<A.AL>.Enumerator secondQueueEnum = other.Soul.FreedPrisoners.get_C().GetEnumerator();
                try
                {
                    while (secondQueueEnum.MoveNext())
                    {
                        A.AL queued = secondQueueEnum.Current;
                        if (queued.Data == building)
                        {
                            queued.set_C((A.V)null);
                            this.God.cwv(queued.WarriorType);
                        }
                    }
                }
                finally
                {
                    secondQueueEnum.Dispose();
                }
            }
        }
        finally
        {
            buildingEnum.Dispose();
        }

        if (((A.W)building).get_L() != this.Game.SharedState.Side)
        {
            this.TargetingManager.C((A.W)building, A.VQ.C(66722) != 0);
        }

        this.TargetingManager.C((A.W)building, A.VQ.C(66726) != 0);
        this.TargetingManager.C((A.W)building, ((A.W)building).get_L(), A.VQ.C(66730) != 0);
        this.Game.World.Projectiles.C(building);
        m_projectilesManager.C((A.W)building);
        m_ai.C(building);
    }

    public void M(A.BC warrior)
    {
        L(warrior);
    }

    public void O(A.V building)
    {
        this.UpdateMainBuildingLevelDisplay();
    }

    public void G(int damage)
    {
        damage = A.CQ.E(A.XP.C(A.XP.D(damage), Global.Consts.Battle.Resources.DamageToBloodMult));
        this.GameResourcesCurrent.cwd((EBattleResource)A.VQ.C(66734), damage);
    }

    public void H(int amount)
    {
        int added = this.GameResourcesCurrent.cwd((EBattleResource)A.VQ.C(66738), amount);
        this.M(A.XP.D(added));
    }

    public void I(int amount)
    {
        this.GameResourcesCurrent.cwd((EBattleResource)A.VQ.C(66742), amount);
    }

    protected void CheckWarriorLossAchievements(bool ownWarrior)
    {
        if (ownWarrior)
        {
            Achievement lossAchievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66746));
            lossAchievement.set_D(lossAchievement.get_D() + A.VQ.C(66750));
            bool notEasyMode = (int)this.Game.SharedState.Side != A.VQ.C(66754)
                ? (this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66766)).E() ? 1 : 0) == A.VQ.C(66770)
                : (this.Game.SharedState.Achievements.C((EOrderAchievementType)A.VQ.C(66758)).E() ? 1 : 0) == A.VQ.C(66762);
            if (notEasyMode && this.BattleStatistics.O >= A.VQ.C(66774))
            {
                LinkedList<A.BC>.Enumerator warriorEnum =
                    this.Game.World.Rules.C(this.Game.SharedState.Side).GetEnumerator();
                try
                {
                    while (warriorEnum.MoveNext())
                    {
                        A.BC warrior = warriorEnum.Current;
                        if (warrior.Info.Kills >= A.VQ.C(66778))
                        {
                            Achievement orderAchievement =
                                this.Game.SharedState.Achievements.C((EOrderAchievementType)A.VQ.C(66782));
                            orderAchievement.set_D(orderAchievement.get_D() + A.VQ.C(66786));
                            Achievement chaosAchievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66790));
                            chaosAchievement.set_D(chaosAchievement.get_D() + A.VQ.C(66794));
                            break;
                        }
                    }
                }
                finally
                {
                    warriorEnum.Dispose();
                }
            }

            if (this.BattleStatistics.O >= A.VQ.C(66798))
            {
                Achievement achievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66802));
                achievement.set_D(achievement.get_D() + A.VQ.C(66806));
            }

            if (this.BattleStatistics.O >= A.VQ.C(66810))
            {
                Achievement achievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66814));
                achievement.set_D(achievement.get_D() + A.VQ.C(66818));
            }
        }
        else if (this.BattleStatistics.N >= A.VQ.C(66822))
        {
            Achievement achievement = this.Game.SharedState.Achievements.C((EChaosAchievementType)A.VQ.C(66826));
            achievement.set_D(achievement.get_D() + A.VQ.C(66830));
        }
    }

    public void del(EWarrior warriorType)
    {
        bool ownWarrior = (A.FJ.cxf(warriorType) == this.Game.SharedState.Side ? 1 : 0) == A.VQ.C(66834);
        if (ownWarrior)
        {
            this.BattleStatistics.O += A.VQ.C(66838);
        }
        else
        {
            this.BattleStatistics.N += A.VQ.C(66842);
        }

        this.CheckWarriorLossAchievements(ownWarrior);
    }

    public void N(A.BC warrior)
    {
        bool ownWarrior = (((A.W)warrior).get_L() == this.Game.SharedState.Side ? 1 : 0) == A.VQ.C(66846);
        if (ownWarrior)
        {
            this.BattleStatistics.O += A.VQ.C(66850);
        }
        else
        {
            this.BattleStatistics.N += A.VQ.C(66854);
        }

        this.L(warrior);
        this.CheckWarriorLossAchievements(ownWarrior);
    }

    public void ddz(EMarketplaceItem item)
    {
        ELevelObj buildingType = Marketplace.cxy(item);
        LinkedList<A.V>.Enumerator buildingEnum = this.Game.World.Timers.C(buildingType).GetEnumerator();
        try
        {
            while (buildingEnum.MoveNext())
            {
                A.V building = buildingEnum.Current;
                A.XP healthRatio = A.XP.D(((A.W)building).M, ((A.W)building).N);
                building.Soul.G(building);
                ((A.W)building).M = A.XP.C(((A.W)building).N, healthRatio);
            }
        }
        finally
        {
            buildingEnum.Dispose();
        }
    }

    public bool dee(ESide side)
    {
        if ((int)side == A.VQ.C(66858))
        {
            return m_spawnOrderWarriors;
        }

        if ((int)side == A.VQ.C(66862))
        {
            return m_spawnChaosWarriors;
        }

        return A.VQ.C(66866) != 0;
    }

    public void P(A.V building)
    {
        if (m_battleInput.get_C() == building)
        {
            m_battleInput.set_C((A.W)null);
            if (this.SelectingEnabled)
            {
                this.AB();
            }
        }
    }

    public void AB()
    {
        if (m_battleInput != null && m_battleInput.get_C() != null)
        {
            A.V building = m_battleInput.get_C() as A.V;
            A.IL buildingSoul = building == null ? null : building.Soul;
            if (m_battleInput.get_C() != m_lastSelected)
            {
                m_lastSelected = m_battleInput.get_C();
                this.Game.SoundPlayer.PlayOneShot(m_sndSelected);
            }

            this.BattleStatistics.SB += A.VQ.C(66870);
            if (m_selectedMarker == null)
            {
                m_selectedMarker = this.Game.World.Projectiles.C(this.m_prfbSelectedEntity);
            }

            ((A.L)m_selectedMarker).set_L(new A.AQ(((A.L)m_battleInput.get_C()).get_L().cmu, ((A.L)m_battleInput.get_C()).get_L().cmv,
                Global.Consts.Battle.OtherObjects.BuildingSelectMarker.PosZ));
            m_selectedMarker.G = A.XP.C(m_battleInput.get_C().Radius, Global.Consts.Battle.OtherObjects.BuildingSelectMarker.Scale);
            A.XP range = buildingSoul == null
                ? A.XP.D(A.VQ.cte(66874))
                : m_itemManager.I(buildingSoul.LevelObj.LevelObj);
            if (buildingSoul != null && (int)buildingSoul.get_E() == A.VQ.C(66878))
            {
                range = A.XP.C(range,
                    this.Game.SharedState.ItemManager.C((EEnchantment)A.VQ.C(66882),
                        Global.Consts.Battle.Enchantments.Effect.ExplosivesRadiusMult));
            }

            if (A.XP.IsEqual(range, A.XP.D(A.VQ.cte(66886))) && m_towerRangeMarker != null)
            {
                this.Game.World.Projectiles.C(m_towerRangeMarker);
                m_towerRangeMarker = null;
            }
            else if (A.XP.H(range, A.XP.D(A.VQ.cte(66890))))
            {
                if (m_towerRangeMarker == null)
                {
                    m_towerRangeMarker = this.Game.World.Projectiles.C(this.m_prfbSelectedTowerRange);
                }

                ((A.L)m_towerRangeMarker).set_L(new A.AQ(((A.L)m_battleInput.get_C()).get_L().cmu, ((A.L)m_battleInput.get_C()).get_L().cmv,
                    Global.Consts.Battle.OtherObjects.TowerRangeMarker.PosZ));
                m_towerRangeMarker.G = A.XP.C(range, Global.Consts.Battle.OtherObjects.TowerRangeMarker.Scale);
            }

            if (this.cet != buildingSoul)
            {
                if (this.cet != null)
                {
                    if (this.cet.Widgets != null)
                    {
                        this.cet.Widgets.SellButton.C();
                    }

                    this.cet = null;
                }

                if (buildingSoul != null && (int)buildingSoul.get_E() == A.VQ.C(66894) && buildingSoul.Widgets != null)
                {
                    ESide side = m_battleInput.get_C().get_L();
                    ELevelObj buildingType = building == null ? (ELevelObj)A.VQ.C(66898) : building.LevelObj;
                    bool canSell = this.CanSell();
                    if (side == this.Game.SharedState.Side && (int)buildingType != A.VQ.C(66902) && (int)buildingType != A.VQ.C(66906) &&
                        buildingType != 0 && (int)buildingType != A.VQ.C(66910))
                    {
                        if (canSell && !buildingSoul.Widgets.SellButton.D())
                        {
                            this.cet = buildingSoul;
                            buildingSoul.Widgets.SellButton.C(m_relatedButtons);
                        }
                    }
                }
            }

            A.BC warrior = m_battleInput.get_C() as A.BC;
            EWarrior warriorType = warrior == null ? (EWarrior)A.VQ.C(66914) : warrior.WarriorType;
            if ((int)warriorType != A.VQ.C(66918) && (int)m_battleInput.TouchState != A.VQ.C(66922) && (int)m_battleInput.TouchState != A.VQ.C(66926))
            {
                m_cameraSoul.E((A.L)m_battleInput.get_C());
            }
        }
        else
        {
            m_lastSelected = null;
            if (m_selectedMarker != null)
            {
                this.Game.World.Projectiles.C(m_selectedMarker);
                m_selectedMarker = null;
            }

            if (m_towerRangeMarker != null)
            {
                this.Game.World.Projectiles.C(m_towerRangeMarker);
                m_towerRangeMarker = null;
            }

            if (this.cet != null)
            {
                if (this.cet.Widgets != null)
                {
                    this.cet.Widgets.SellButton.C();
                }

                this.cet = null;
            }
        }
    }

    public void BB()
    {
        A.V building = m_battleInput.get_C() as A.V;
        if (this.den(building))
        {
            this.Q(building);
            Achievement achievement = this.Game.SharedState.Achievements.C((EOrderAchievementType)A.VQ.C(66930));
            achievement.set_D(achievement.get_D() + A.VQ.C(66934));
        }
    }

    public void Q(A.V building)
    {
        if (m_checkIfSold)
        {
            m_soldBuilding = A.VQ.C(66938) != 0;
        }

        A.XP price = A.XP.D(this.Game.SharedState.ItemManager.cxb(building.LevelObj));
        A.XP healthRatio = A.XP.D(((A.W)building).M, ((A.W)building).N);
        int refund = System.Math.Max(A.VQ.C(66942),
            A.CQ.E(A.XP.C(A.XP.C(A.XP.C(price, A.XP.D(building.Soul.Level)), Global.Consts.Battle.LevelObjs.SellMult), healthRatio)));
        EBattleResource resource = (EBattleResource)((int)this.Game.SharedState.Side != A.VQ.C(66946) ? A.VQ.C(66954) : A.VQ.C(66950));
        m_gameResourcesCurrent.cwd(resource, refund);
        if (this.Game.SharedState.Side == ((A.W)building).get_L())
        {
            A.M popups = this.Game.World.Physics.ctj();
            A.AQ popupPosition = A.AQ.U(((A.L)building).get_L(), new A.AQ(A.XP.D(A.VQ.C(66958)), A.XP.D(A.VQ.C(66962)), building.I));
            popups.C(popupPosition, resource, Mathf.FloorToInt((float)refund));
        }

        building.Soul.I();
        building.Soul.K();
        ((A.W)building).M = A.XP.D(A.VQ.cte(66966));
        this.N(building);
    }

    protected A.XP Quantize(A.XP value)
    {
        A.XP sign = A.XP.D(!A.XP.G(value, A.XP.D(A.VQ.cte(66970))) ? A.VQ.C(66978) : A.VQ.C(66974));
        value = A.XP.E(A.XP.C(A.XP.D(A.CQ.E(A.XP.C(A.CQ.I(A.XP.F(value, A.XP.D(A.VQ.cte(66982)))), A.XP.D(A.VQ.C(66986))),
                A.XP.D(A.VQ.cte(66990))), A.XP.D(A.VQ.C(66994))), sign), A.XP.D(A.VQ.cte(66998)));
        return value;
    }

    public A.XP deg(ESide side, bool ignoreDayTime)
    {
        A.XP effectiveness = A.XP.D(A.VQ.cte(67002));
        if (ignoreDayTime)
        {
            return A.XP.D(A.VQ.cte(67006));
        }

        if ((int)side == A.VQ.C(67010))
        {
            switch ((int)this.BattleTime.DayTime - A.VQ.C(67014))
            {
                case 0:
                    effectiveness = A.CQ.F(Global.Consts.Battle.Time.CombatEffectivenessLow,
                        Global.Consts.Battle.Time.CombatEffectivenessHigh, this.BattleTime.Timer.get_C());
                    break;

                case 1:
                    effectiveness = A.CQ.F(Global.Consts.Battle.Time.CombatEffectivenessHigh, A.XP.D(A.VQ.cte(67018)),
                        this.FadeCurve(this.BattleTime.Timer.get_C()));
                    break;

                case 2:
                    effectiveness = A.CQ.F(Global.Consts.Battle.Time.CombatEffectivenessHigh,
                        Global.Consts.Battle.Time.CombatEffectivenessLow,
                        this.BattleTime.Timer.get_C());
                    break;

                case 3:
                    effectiveness = A.CQ.F(Global.Consts.Battle.Time.CombatEffectivenessLow, A.XP.D(A.VQ.cte(67022)),
                        this.FadeCurve(this.BattleTime.Timer.get_C()));
                    break;
            }
        }
        else
        {
            switch ((int)this.BattleTime.DayTime - A.VQ.C(67026))
            {
                case 0:
                    effectiveness = A.CQ.F(Global.Consts.Battle.Time.CombatEffectivenessHigh,
                        Global.Consts.Battle.Time.CombatEffectivenessLow,
                        this.BattleTime.Timer.get_C());
                    break;

                case 1:
                    effectiveness = A.CQ.F(Global.Consts.Battle.Time.CombatEffectivenessLow, A.XP.D(A.VQ.cte(67030)),
                        this.FadeCurve(this.BattleTime.Timer.get_C()));
                    break;

                case 2:
                    effectiveness = A.CQ.F(Global.Consts.Battle.Time.CombatEffectivenessLow,
                        Global.Consts.Battle.Time.CombatEffectivenessHigh,
                        this.BattleTime.Timer.get_C());
                    break;

                case 3:
                    effectiveness = A.CQ.F(Global.Consts.Battle.Time.CombatEffectivenessHigh, A.XP.D(A.VQ.cte(67034)),
                        this.FadeCurve(this.BattleTime.Timer.get_C()));
                    break;
            }
        }

        return effectiveness;
    }

    public A.XP def(ESide side)
    {
        if (this.Multiplayer)
        {
            return A.XP.D(A.VQ.C(67038));
        }

        A.XP difficulty = this.Game.SharedState.Side != side
            ? this.Game.SharedState.Difficulty
            : A.XP.F(A.XP.D(A.VQ.cte(67042)), this.Game.SharedState.Difficulty);
        return difficulty;
    }

    public A.XP dej(ESide side)
    {
        A.XP difficulty = this.def(side);
        A.XP damageMult = A.CQ.F(Global.Consts.Battle.Difficulty.DamageMin, Global.Consts.Battle.Difficulty.DamageMax, difficulty);
        return damageMult;
    }

    public A.XP dek(ESide side)
    {
        bool spawning = (int)side != A.VQ.C(67046) ? m_spawnChaosWarriors : m_spawnOrderWarriors;
        if (spawning)
        {
            return A.XP.D(A.VQ.cte(67050));
        }

        return (int)side != A.VQ.C(67054) ? m_chaosSpawnProgress.get_C() : m_orderSpawnProgress.get_C();
    }

    protected A.XP FadeCurve(A.XP value)
    {
        value = A.XP.F(A.XP.D(A.VQ.C(67058)), A.CQ.E(A.CQ.I(A.XP.C(A.XP.F(value, A.XP.D(A.VQ.cte(67062))), A.XP.D(A.VQ.C(67066)))),
            A.XP.D(A.VQ.cte(67070))));
        return value;
    }

    protected bool CanSell()
    {
        return A.VQ.C(67074) != 0;
    }

    public bool den(A.V building)
    {
        if (building == null)
        {
            return A.VQ.C(67078) != 0;
        }

        if (A.XP.IsEqual(((A.W)building).M, A.XP.D(A.VQ.cte(67082))) || A.XP.IsEqual(((A.W)building).N, A.XP.D(A.VQ.cte(67086))))
        {
            return A.VQ.C(67090) != 0;
        }

        ELevelObj buildingType = building.LevelObj;
        if ((int)buildingType == A.VQ.C(67094) || (int)buildingType == A.VQ.C(67098) || (int)buildingType == A.VQ.C(67102) || buildingType == 0)
        {
            return A.VQ.C(67106) != 0;
        }

        A.IL buildingSoul = building.Soul;
        if (buildingSoul == null)
        {
            return A.VQ.C(67110) != 0;
        }

        if ((int)buildingSoul.get_E() != A.VQ.C(67114))
        {
            return A.VQ.C(67118) != 0;
        }

        bool hasWarriors = buildingSoul.FreedPrisoners.get_C().Count + buildingSoul.Prisoners.get_C().Count > A.VQ.C(67122);
        if (hasWarriors)
        {
            return A.VQ.C(67126) != 0;
        }

        return A.VQ.C(67130) != 0;
    }

    protected void SpawnLevelObjects()
    {
        List<GameObject> levelObjects = new List<GameObject>();
        GameObject[] taggedObjects =
            GameObject.FindGameObjectsWithTag(A.UQ.C(268808));
        for (int i = A.VQ.C(67134); i < taggedObjects.Length; i += A.VQ.C(67138))
        {
            GameObject levelObject = taggedObjects[i];
            levelObjects.Add(levelObject);
        }

        levelObjects.Sort((GameObject first, GameObject second) => Battle.CompareLevelObjPositions(first, second));
        List<GameObject>.Enumerator objectEnum = levelObjects.GetEnumerator();
        try
        {
            while (objectEnum.MoveNext())
            {
                GameObject levelObject = objectEnum.Current;
                LevelObjData data = levelObject.GetComponent<LevelObjData>();
                if (data == null)
                {
                    continue;
                }

                Vector3 position = levelObject.transform.position;
                Vector3 mapPosition = new Vector3(position.x, levelObject.transform.position.z,
                    levelObject.transform.position.y);
                A.XP rotation = A.XP.D(levelObject.transform.rotation.eulerAngles.y);
                A.V building = m_god.C(levelObject.gameObject, data.m_level, A.AQ.C(mapPosition), rotation);
                ((A.W)building).M = A.CQ.C(A.XP.D(A.VQ.cte(67142)), A.XP.D(A.CQ.E(A.XP.C(((A.W)building).M, A.XP.D(data.m_health)))));
                if (building.LevelObj != 0)
                {
                    building.Soul.H();
                }

                if ((int)((A.W)building).get_L() == A.VQ.C(67146))
                {
                    building.J = A.XP.D(UnityEngine.Random.Range(A.VQ.cte(67150),
                        A.VQ.cte(67154)));
                }

                building.Soul.ProductionTimer.set_C(A.XP.D(A.VQ.cte(67158)));
                Destroy(levelObject);
            }
        }
        finally
        {
            objectEnum.Dispose();
        }

        A.V orderMainBuilding = this.Game.World.Timers.ctt((ELevelObj)A.VQ.C(67162));
        m_mainBuildingLevels.Add((ESide)A.VQ.C(67166), orderMainBuilding.Soul.Level);
        A.V chaosMainBuilding = this.Game.World.Timers.ctt((ELevelObj)A.VQ.C(67170));
        m_mainBuildingLevels.Add((ESide)A.VQ.C(67174), chaosMainBuilding.Soul.Level);
        if (!m_multiplayer)
        {
            this.Game.World.Timers.C();
        }
    }

    public void G(string itemData)
    {
        if (this.Multiplayer)
        {
            this.Game.SharedState.NetworkItemManager = new A.FJ(this.Game.SharedState.Texts);
            this.Game.SharedState.NetworkItemManager.C(itemData);
            this.Game.SharedState.ItemManager.set_C(this.Game.SharedState.NetworkItemManager);
            A.W.set_L(A.VQ.C(67178));
            this.SpawnLevelObjects();
            this.FocusCameraOnMainBuilding();
            this.UpdateMainBuildingLevelDisplay();
            this.Game.World.Timers.C((ELevelObj)A.VQ.C(67182));
            this.Game.World.Timers.C((ELevelObj)A.VQ.C(67186));
        }
    }

    protected void CreateWorldManagers(A.DC world)
    {
        world.Timers = new A.JC(this);
        world.Rules = new A.NC(this);
        world.Projectiles = new A.KC(world);
        world.Projectiles.C(this.m_prfbSelectedEntity, A.VQ.C(67190));
        world.Projectiles.C(this.m_prfbSelectedTowerRange, A.VQ.C(67194));
        world.Projectiles.C(this.m_prfbSpellRange, A.VQ.C(67198));
        world.Projectiles.C(this.m_prfbTargetBuilding, Global.Consts.Battle.LevelObjs.MaxCountPerSide);
        world.Projectiles.C();
        world.Physics = new A.N(this, A.VQ.C(67202), A.VQ.C(67206));
        world.Physics.Reset();
        world.Effects = new A.SB(this);
    }

    public void M(A.XP amount)
    {
        int progress = A.CQ.E(amount);
        Achievement achievement = this.Game.SharedState.Achievements.C((EOrderAchievementType)A.VQ.C(67210));
        achievement.set_D(achievement.get_D() + progress);
    }

    protected void CollectCompletedMissions()
    {
        SharedState sharedState = this.Game.SharedState;
        int mapNumber = sharedState.MapNumber;
        // Multiplayer, draft and survival map numbers lie past the lists: no missions (as BattleSetup).
        if (mapNumber >= sharedState.OrderMissionLists.Count)
        {
            return;
        }
        A.PJ missions = (int)sharedState.Side != A.VQ.C(67214) ? sharedState.ChaosMissionLists[mapNumber] : sharedState.OrderMissionLists[mapNumber];
        for (int count = this.MissionStatus.C(), i = A.VQ.C(67218); i < count; i += A.VQ.C(67230))
        {
            A.ZJ.YJ status = this.MissionStatus.cyj(i);
            if ((int)status == A.VQ.C(67222) || (int)status == A.VQ.C(67226))
            {
                if (!missions.get_C()[i].get_C())
                {
                    sharedState.CompletedMissionsList.Add(i);
                }
            }
        }
    }

    protected bool HasMissingStars()
    {
        bool isOrder = (int)this.Game.SharedState.Side == A.VQ.C(67234);
        int stars = A.VQ.C(67238);
        int maxStars = Global.Consts.Campaign.BattleMap.Count * Global.Consts.Campaign.MaxStars;
        for (int map = A.VQ.C(67242);
             map <= Global.Consts.Campaign.BattleMap.LastMapIndex;
             map += A.VQ.C(67258))
        {
            A.PJ missions = !isOrder ? this.Game.SharedState.ChaosMissionLists[map] : this.Game.SharedState.OrderMissionLists[map];
            for (int mission = A.VQ.C(67246); mission < Global.Consts.Campaign.MaxStars; mission += A.VQ.C(67254))
            {
                if (missions.get_C()[mission].get_C() ||
                    map == this.Game.SharedState.MapNumber && this.Game.SharedState.CompletedMissionsList.Contains(mission))
                {
                    stars += A.VQ.C(67250);
                }
            }
        }

        return (stars < maxStars ? 1 : 0) == A.VQ.C(67262);
    }

    protected bool HasUnleveledChaosWarriors()
    {
        LinkedList<A.BC> warriors = this.Game.World.Rules.C((ESide)A.VQ.C(67266));
        LinkedList<A.BC>.Enumerator warriorEnum = warriors.GetEnumerator();
        try
        {
            while (warriorEnum.MoveNext())
            {
                A.BC warrior = warriorEnum.Current;
                if (warrior.Info.Level < Global.Consts.Battle.Warriors.LevelCap)
                {
                    return A.VQ.C(67270) != 0;
                }
            }
        }
        finally
        {
            warriorEnum.Dispose();
        }

        A.V mainBuilding = this.Game.World.Timers.ctt((ELevelObj)A.VQ.C(67274));
        if (mainBuilding != null)
        {
            List<A.AL>.Enumerator firstQueueEnum = mainBuilding.Soul.FreedPrisoners.get_C().GetEnumerator();
            try
            {
                while (firstQueueEnum.MoveNext())
                {
                    A.AL queued = firstQueueEnum.Current;
                    if (queued.CountA < Global.Consts.Battle.Warriors.LevelCap)
                    {
                        return A.VQ.C(67278) != 0;
                    }
                }
            }
            finally
            {
                firstQueueEnum.Dispose();
            }

            List<A.AL>.Enumerator secondQueueEnum = mainBuilding.Soul.Prisoners.get_C().GetEnumerator();
            try
            {
                while (secondQueueEnum.MoveNext())
                {
                    A.AL queued = secondQueueEnum.Current;
                    if (queued.CountA < Global.Consts.Battle.Warriors.LevelCap)
                    {
                        return A.VQ.C(67282) != 0;
                    }
                }
            }
            finally
            {
                secondQueueEnum.Dispose();
            }
        }

        return A.VQ.C(67286) != 0;
    }

    public int CountWarriors(EWarrior warriorType)
    {
        int count = this.Game.World.Rules.C(warriorType).Count;
        ESide side = A.FJ.cxf(warriorType);
        ELevelObj mainBuildingType = (ELevelObj)((int)side != A.VQ.C(67290) ? A.VQ.C(67298) : A.VQ.C(67294));
        A.V mainBuilding = this.Game.World.Timers.ctt(mainBuildingType);
        if (mainBuilding != null)
        {
            count += mainBuilding.Soul.FreedPrisoners.C(warriorType);
            count += mainBuilding.Soul.Prisoners.C(warriorType);
        }

        return count;
    }

    public void G(FastTexture endTexture, FastTexture endText, AudioClip fanfare)
    {
        if (m_endGameTexture == null)
        {
            this.Game.SharedState.CompletedMissionsList.Clear();
            m_endGameFanfare = fanfare;
            m_endGameTexture = endTexture;
            m_endGameText = endText;
            this.FB();
            if (!this.G())
            {
                this.EB();
                if (fanfare == this.m_sndFanfareVictory && (int)this.Game.SharedState.GameType == A.VQ.C(67834))
                {
                    this.CollectCompletedMissions();
                }
            }

            m_timeToSurviveLeft = A.XP.D(A.VQ.C(67838));
            if ((int)m_gameState == A.VQ.C(67842))
            {
                this.T();
            }

            m_gameState = (EGameState)A.VQ.C(67846);
            if (this.Game.Stylus.IsDown)
            {
                this.Game.Stylus.IsDown = A.VQ.C(67850) != 0;
                m_battleInput.D(A.XP.D(A.VQ.cte(67854)));
                this.Game.Stylus.IsDown = A.VQ.C(67858) != 0;
            }

            this.J(A.XP.D(A.VQ.C(67862)));
            if (m_tutorial != null)
            {
                m_tutorial.get_C().set_C(A.VQ.C(67866) != 0);
                m_tutorial.get_C().set_D(A.VQ.C(67870) != 0);
            }

            m_overlay.set_C(m_endGameFadeTimer);
            m_overlay.set_C(A.XP.D(A.VQ.cte(67874)));
            m_overlay.set_D(A.VQ.C(67878) != 0);
        }
    }

    public void FB()
    {
        A.XP secondsPlayed = !m_multiplayer ? m_battleTime.D() : m_networkManager.D();
        this.Game.SharedState.TotalSecondsPlayed = secondsPlayed;
        if (A.XP.IsGreaterOrEqual(secondsPlayed, Global.Consts.Battle.SignificantBattleDuration))
        {
            this.Game.SharedState.PlayedSeriouslySinceLastBonus = A.VQ.C(67882) != 0;
        }
    }

    public override void Draw(A.DC world)
    {
        if (world.Camera != null)
        {
            m_sceneRenderer.C(m_projectilesManager, ((A.L)world.Camera).get_L(), this.Lights.get_C());
        }
    }

    protected void UpdateScrollLoopVolume()
    {
        A.XP scrollSpeed = Global.Consts.UI.Marketplace.AutoScrollSpeed;
        A.XP volume = A.CQ.D(A.XP.D(A.VQ.cte(67886)), A.XP.D(A.CQ.C(A.XP.D(A.VQ.cte(67890)), A.XP.F(A.CQ.I(A.XP.D(m_battleInput.ScrollVelocity)), scrollSpeed)), A.XP.D(A.VQ.cte(67894))));
        volume = A.XP.C(volume, this.Game.SharedState.MasterSoundVolume);
        m_marketplaceScrollSource.volume = !this.ddy() && !this.dea() && (int)m_battleInput.TouchState != A.VQ.C(67898) &&
                          (int)m_gameState != A.VQ.C(67902)
            ? volume.dfh()
            : A.VQ.cte(67906);
    }

    private static int CompareLevelObjPositions(GameObject first, GameObject second)
    {
        Vector3 firstPosition = first.transform.position;
        Vector3 firstMapPosition = new Vector3(firstPosition.x, first.transform.position.z, A.VQ.cte(67910));
        Vector3 secondPosition = second.transform.position;
        Vector3 secondMapPosition = new Vector3(secondPosition.x, second.transform.position.z, A.VQ.cte(67914));
        int firstHash = Global.Math.GetPositionXYHashCode(A.AQ.C(firstMapPosition));
        int secondHash = Global.Math.GetPositionXYHashCode(A.AQ.C(secondMapPosition));
        return firstHash - secondHash;
    }
}
