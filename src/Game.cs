/*
 * Drives one scene of the game as a Unity component. Start builds the shared state, the platform
 * bridge, the audio sources, the server and tracker objects and finally the StageManager. Update
 * then loads the stage named by SharedState.NextStageName and advances stages every frame. Objects
 * that must outlive scene loads (the shared state, music, sound and Twitter objects) are found by
 * name and reused, or created once and kept with DontDestroyOnLoad, while the platform bridge
 * lives in a static field. Pause and resume callbacks save state and set flags, and Update runs
 * the matching stage work on a later frame. Purchase, pending-reward and gift results are polled
 * into one buffered PurchaseResult by GetPurchaseResult and consumed by ApplyPurchaseResult, so
 * the two are called in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game
/// </summary>
public class Game : MonoBehaviour
{
	//////////////
	// INTERNAL //
	//////////////
	
    protected bool isPrimaryFocus = false;
    /// <summary>
    /// Stays null until InitWorldContainer (or its alias Initialize) runs; DrawLayers and DrawGUI
    /// pass it on as it is.
    /// </summary>
    protected WorldContainer container;
    protected MouseDoubleTouchHelper stylus = new MouseDoubleTouchHelper();
    protected SharedStateManager sharedStates;
    /// <summary>
    /// Static, so every Game instance reads and writes the same name, and the name survives scene
    /// loads.
    /// </summary>
    protected static string lastGameplaySceneName = string.Empty;
    protected GUIRenderer guiRenderer = new GUIRenderer();
    /// <summary>
    /// True until the first Update, which loads the stage named by SharedState.NextStageName
    /// exactly once.
    /// </summary>
    protected bool isLoading = true;
	protected UnityEngine.AudioSource musicPlayer;
    protected UnityEngine.AudioSource soundPlayer;
    /// <summary>
    /// Holds the result returned by GetPurchaseResult until ApplyPurchaseResult clears it; while it
    /// is non-null no source is polled again.
    /// </summary>
    protected PurchaseResult bufferedPurchaseResult;
    /// <summary>
    /// Limits how often GetPurchaseResult asks the platform bridge for a new purchase string while
    /// nothing is buffered.
    /// </summary>
    protected PollingTimer bufferedPurchaseResultSpeedHack = new PollingTimer();
    /// <summary>
    /// Last status passed to SetPurchaseResult; PurchaseAborted reports against it.
    /// </summary>
    protected int purchaseResult;
    /// <summary>
    /// Set by onICRequestToStallCPU and cleared by onICAllowToResumeCPU. While it is set, Update
    /// skips double-touch and key handling and never calls OnGUITakeCareOfGameObjects.
    /// </summary>
    protected bool failSafeModeActivated;
    /// <summary>
    /// Set by an F12 or F9 press in Update (through CheckUsingExternalController) and cleared once
    /// OnGUITakeCareOfGameObjects has run.
    /// </summary>
    protected bool usingConnecTV;
	/// <summary>
	/// Starts true only on iPhone builds. Elsewhere the first loss of focus schedules no local
	/// notifications unless focus was gained before it.
	/// </summary>
	private static bool wasGotFocus = Platform.IsUnityIPhone;
    /// <summary>
    /// Static guard shared by OnApplicationQuit and OnExitGame: whichever runs first does its exit
    /// work, and after that neither does anything.
    /// </summary>
    protected static bool applicationIsRunning = true;
    protected bool isPaused;
	/// <summary>
	/// onPauseCalled and onResumeCalled carry the events from OnApplicationPause to Update, which
	/// clears each flag and runs OnPauseMustBeCalled or OnResumeMustBeCalled.
	/// </summary>
	protected bool onPauseCalled;
    protected bool onResumeCalled;
    protected bool justDisconnect = false;

    /// <summary>
    /// Static, so the bridge made by InitPlatformClient is created once and shared by every scene
    /// and instance.
    /// </summary>
    private static PlatformClientBridge platformClientBridge;
    private InAppPurchases inAppPurchases;
    private OpenGraph openGraph;
    private TwitterWrapper twitterWrapper;
    private SharedState sharedState;
    private StageManager stageManager;
    private MainServerCommunications mainServerCommunications;
    private ActionServer actionServer;
    private DeviceLocationRefresher deviceLocationRefresher;
    private GlobalScoreTracker globalScoreTracker;
    private PlayersScoreTracker playersScoreTracker;	

	//////////////
	// SINGLETONS //
	//////////////

    static public PlatformClientBridge Wrappers
    {
        // Null until InitPlatformClient (or N) has run. OnApplicationFocus checks for that; the
        // other callers in this class do not.
        get { return platformClientBridge; }
        private set { platformClientBridge = value; }
    }

    public InAppPurchases InAppPurchases
    {
        get { return inAppPurchases; }
        private set { inAppPurchases = value; }
    }

    public OpenGraph OpenGraph
    {
        get { return openGraph; }
        private set { openGraph = value; }
    }

    public TwitterWrapper TwitterWrapper
    {
        get { return twitterWrapper; }
        private set { twitterWrapper = value; }
    }

    public SharedState SharedState
    {
        get { return sharedState; }
        // Unlike the other service properties, this setter is public; InitShared fills it from the
        // component on the shared object.
        set { sharedState = value; }
    }

    public StageManager StageManager
    {
        get { return stageManager; }
        protected set { stageManager = value; }
    }

    public WorldContainer World
    {
        get { return container; }
    }

    /// <summary>
    /// Nothing in Start calls this, so a caller (directly or through Initialize) must run it before
    /// DrawLayers or DrawGUI pass the container on.
    /// </summary>
    public void InitWorldContainer()
    {
        container = new WorldContainer();
        container.Control = new BackgroundStarsControl(container, Constants.Layer.BG_STARS);
        container.Control.Initialize();
        container.Control = new StandardTextControl(container, Constants.Layer.CORE_TEXT);
        container.Control.Activate();
        container.Control = new StarsControl(container, Constants.Layer.CORE_STARS);
        container.Control.Show();
    }

    public MouseDoubleTouchHelper Stylus
    {
        get { return stylus; }
    }

    public MainServerCommunications MainServerCommunications
    {
        get { return mainServerCommunications; }
        protected set { mainServerCommunications = value; }
    }

    public ActionServer ActionServer
    {
        get { return actionServer; }
        protected set { actionServer = value; }
    }

    public DeviceLocationRefresher DeviceLocationRefresher
    {
        get { return deviceLocationRefresher; }
        protected set { deviceLocationRefresher = value; }
    }
	
    public GlobalScoreTracker GlobalScoreTracker
    {
        get { return globalScoreTracker; }
        private set { globalScoreTracker = value; }
    }

    public PlayersScoreTracker PlayersScoreTracker
    {
        get { return playersScoreTracker; }
        private set { playersScoreTracker = value; }
    }
	
	public SharedStateManager SharedStateManager
	{
		get { return sharedStates; }
	}
	
	public string LastGameplaySceneName
    {
        get { return lastGameplaySceneName; }
        set { lastGameplaySceneName = value; }
    }

    public GUIRenderer GUIRenderer
    {
        get { return guiRenderer; }
    }
	
	public UnityEngine.AudioSource MusicPlayer
	{
		get { return musicPlayer; }
	}

    public UnityEngine.AudioSource SoundPlayer
    {
        get { return soundPlayer; }
    }
	
	/// <summary>
	/// Unloads the current stage's objects before Unity loads the new scene, so the StageManager
	/// made in Start must already exist. Every scene-change alias below funnels here.
	/// </summary>
	public void LoadScene(string name)
    {
        StageManager.UnloadAllObjects();
        Application.LoadLevel(name);
    }

    public void OpenURLWelcome()
    {
        Application.OpenURL("http://www.game.example/");
    }

    public void OpenURLTwitter()
    {
        Application.OpenURL("http://twitter.com/example_studio/");
    }

    public EABTestingGroup GetTestingGroup()
    {
        // Only Android devices can fall into the test group; see IsIAmATestingAccount.
        return IsIAmATestingAccount() ? EABTestingGroup.TestGroup : EABTestingGroup.ControlGroup;
    }

    public bool IsIAmATestingAccount()
    {
        bool result = false;
        if (Platform.IsUnityAndroid)
        {
            string uuid = GetUUID();
            // Uses the sixth character of the device identifier, and its two lowest bits decide.
            // For '6' (code 0x36) the bits are 2, so the device counts as a testing account; for
            // 'a' (0x61) they are 1, so it does not. Identifiers of five characters or fewer never
            // count.
            if (uuid.Length > 5)
                result = (uuid[5] & 3) == 2;
        }
        return result;
    }

    public string GetUUID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    protected void InitSharedState()
    {
        // The text table (GetText) is kept with the shared state, so it is loaded once with it. The
        // rule set (ItemManager) is built from it before the saved state is loaded into it.
        SharedState.Texts = GetText();
        SharedState.ItemManager = new A.FJ(SharedState.Texts);
        sharedStates.Update();
    }

    public void UpdatePurchaseResult(string a)
    {
    }

    public void SetPurchaseResult(int a, string receipt)
    {
		// Status goes in as a number and the receipt is inserted unquoted, so the receipt must
		// already be a JSON value. With a of 1 and receipt {"id":"x"} the string is { "Status":1,
		// "Receipt":{"id":"x"} }.
		string receiptJson = string.Format("{{ \"Status\":{0}, \"Receipt\":{1} }}", a, receipt);
		MainServerCommunications.SetPurchaseResult(receiptJson);
        Wrappers.DebugText("PlayerSignificantTransaction(" + receiptJson);
        int purchased = (int)Marketplace.PurchaseResultType.Purchased;
        // Success is reported only when the status equals
        // Marketplace.PurchaseResultType.Purchased. The status is then kept for PurchaseAborted.
        bool success = a == purchased;
        Wrappers.TrackAnalyticsEvent(a, purchased, success, false);
        purchaseResult = a;
    }

    public void PurchaseAborted()
    {
		Wrappers.DebugText("PlayerSignificantTransaction()");
        int aborted = (int)Marketplace.PurchaseResultType.Aborted;
        // Compares the status stored by the last SetPurchaseResult; before any such call the field
        // is 0.
        bool success = purchaseResult == aborted;
        Wrappers.TrackAnalyticsEvent(purchaseResult, aborted, success, false);
    }

    public void SaveSharedState()
    {
        sharedStates.Save();
    }

    static public UIText GetText()
    {
        // Returns null when the text asset is missing, and InitSharedState stores that null as
        // SharedState.Texts.
        TextAsset asset = Global.Helper.GetTextAsset("Data/texts");
        return asset != null ? new UIText(asset) : null;
    }

    protected void InitShared()
    {
        // The shared object is found by name. The first scene renames its platform events object
        // to this name and keeps it, and later scenes find it.
        const string kSharedGameObject = "__Shared";
        const string kPlatformEvents = "__PlatformEvents";
		
		//Init sharedstate 
		sharedStates = new SharedStateManager(this);
        
		GameObject sharedObj = GameObject.Find(kSharedGameObject);
        GameObject platformObj = GameObject.Find(kPlatformEvents);
        // First scene in the session: the platform events object becomes the persistent shared
        // object, so its SharedState component is initialized here and survives scene loads.
        if (sharedObj == null)
        {
            platformObj.name = "__Shared";
            this.SharedState = platformObj.GetComponent<SharedState>();

            DontDestroyOnLoad(platformObj);

            InitSharedState();
        }
        else
        {
            this.SharedState = sharedObj.GetComponent<SharedState>();

            // A later scene already has the shared object, so this scene's own platform events
            // object is destroyed and only one SharedState remains.
            Destroy(platformObj);
        }
    }

    private void InitFacebookBinding()
    {
        MainServerCommunications.FacebookBinding = PlatformFactory.Instance.GetFacebookBinding();
    }

    private void InitTwitter()
    {
        const string kTwitter = "Twitter";
        GameObject objTwitter = GameObject.Find(kTwitter);
        // The Twitter object is created and the auth handler set only the first time. Later scenes
        // find the object and skip both steps; TwitterWrapper is assigned in Start before this
        // runs.
        if (objTwitter == null)
        {
            objTwitter = new GameObject(kTwitter);
            TwitterWrapper.SetAuthHandler("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
            DontDestroyOnLoad(objTwitter);
        }
    }

    protected void InitSoundPlayer()
    {
        const string kMusic = "__Music";
        const string kSound = "__Sound";

        GameObject objMusic = GameObject.Find(kMusic);
        // The music source is created once and kept across scenes, and later calls reuse it. Loop
        // and volume are reapplied on every call, so SharedState must be set by InitShared first.
        if (objMusic == null)
        {
            objMusic = new GameObject(kMusic);
			musicPlayer = objMusic.AddComponent<UnityEngine.AudioSource>();
            DontDestroyOnLoad(objMusic);
        }
        else
        {
			musicPlayer = objMusic.GetComponent<UnityEngine.AudioSource>();
        }
		musicPlayer.loop = true;
		musicPlayer.volume = SharedState.MasterMusicVolume.GetValue();

        GameObject objSound = GameObject.Find(kSound);
        if (objSound == null)
        {
            objSound = new GameObject(kSound);
            soundPlayer = objSound.AddComponent<UnityEngine.AudioSource>();
            DontDestroyOnLoad(objSound);
        }
        else
        {
            soundPlayer = objSound.GetComponent<UnityEngine.AudioSource>();
        }
		// The sound source gets only its volume; its looping is left at the AudioSource default.
		soundPlayer.volume = SharedState.MasterSoundVolume.GetValue();
    }

    public void AddPendingPurchaseNotification(char previousEvent, int currencyAmount)
    {
        // Entries are event letter, Colon, amount, joined by Semicolon with no trailing separator.
        // Adding ('a', 50) then ('b', 20) to an empty list gives a, Colon, 50, Semicolon, b,
        // Colon, 20. GetPurchaseResult reads the first entry and ApplyPurchaseResult drops it.
        string text = previousEvent + Constants.SimpleChars.Colon + currencyAmount;

        if (SharedState.PendingPurchaseNotifications.Length > 0)
            SharedState.PendingPurchaseNotifications += Constants.SimpleChars.Semicolon;
        SharedState.PendingPurchaseNotifications += text;
    }

    private void InitInAppPurchasesData()
    {
        InAppPurchases = PlatformFactory.Instance.GetInAppPurchases(this);
    }

    static public void InitPlatformClient()
    {
        // The static bridge is made and initialized once; later calls, from any scene, leave it as
        // it is.
        if (Wrappers == null)
        {
            Wrappers = PlatformFactory.Instance.GetJnGWrapperClientBridge();
            Wrappers.Initialize();
        }
    }

    private void InitLocalNotifications()
    {
        // Notifications are scheduled only while the player has them enabled; otherwise this
        // method does nothing.
        if (SharedState.NotificationsEnabled)
            InitLocalNotificationsData();
    }

    private void InitLocalNotificationsData()
    {
        UIText text = SharedState.Texts;
        string titleJuliet = text.GetText("j3_kenn0u9z");
        string messageJuliet = text.GetText("6x6a_0kmq");
        string titleSpace = text.GetText("2ldwah0r5sc");
        string messageSpace = text.GetText("iq4xlrbxk");
        string titleGolden = text.GetText("a0zvizgdro");
        string messageGolden = text.GetText("fnfeb3zn3ph");
        string titleVampires = text.GetText("9j7tenhipxj");
        string messageVampires = text.GetText("7sxgbsmp4tn");
        string titleAlakajam = text.GetText("2jpqjr92t7j");
        // The nine texts are joined with this separator in a fixed order: four title and message
        // pairs, then the last title. The bridge receives them as one string together with the
        // first interval.
        string SEPARATOR = "||";
        string allTexts = titleJuliet + SEPARATOR
                        + messageJuliet + SEPARATOR
                        + titleSpace + SEPARATOR
                        + messageSpace + SEPARATOR
                        + titleGolden + SEPARATOR
                        + messageGolden + SEPARATOR
                        + titleVampires + SEPARATOR
                        + messageVampires + SEPARATOR
                        + titleAlakajam;
        int interval = FindLocalNotificationsInterval();
        Wrappers.SetLocalNotificationsTexts(interval, allTexts);
        // Clearing and cancelling come before the dispatches below, so they cannot remove the four
        // notifications about to be scheduled.
        Wrappers.ClearLocalNotifications();
        Wrappers.CancelAllLocalNotifications();
        // The four notifications are spaced by the same step. With an interval of 100 and a step
        // of 50 they are dispatched at 100, 150, 200 and 250.
        Wrappers.DispatchLocalNotification(interval, titleSpace);
        Wrappers.DispatchLocalNotification(interval + Global.Consts.LocalNotificationsIntervalBetween2AndAll, titleGolden);
        Wrappers.DispatchLocalNotification(interval + Global.Consts.LocalNotificationsIntervalBetween2AndAll * 2, titleVampires);
        Wrappers.DispatchLocalNotification(interval + Global.Consts.LocalNotificationsIntervalBetween2AndAll * 3, titleAlakajam);
    }

    protected int FindLocalNotificationsInterval()
    {
        // Outside iPhone and Android builds, and always in the editor, the default interval is
        // used without looking at any items.
        if ((!Platform.IsUnityIPhone && !Platform.IsUnityAndroid) || Platform.IsUnityEditor)
            return Global.Consts.LocalNotificationsInterval;

        int result = 0;
        int orderItemsRemaining = 0;
        int chaosItemsRemaining = 0;
        foreach (EMarketplaceItem item in Enum.GetValues(typeof(EMarketplaceItem)))
        {
            EMarketplaceItemType type = Marketplace.GetBestMarketplaceItemType(item);
            // Only upgrade and character items that are available and carry upgrade data count.
            // Each such item adds its side's weight to that side's count.
            if (type == EMarketplaceItemType.Upgrade || type == EMarketplaceItemType.Character)
            {
                EMarketplaceItemData itemData = SharedState.ItemManager.GetItemData(item);
                EMarketplaceItemUpgrade itemUpg = itemData as EMarketplaceItemUpgrade;
                if (itemData.Available && itemUpg != null)
                {
                    ESide previousSide = Marketplace.GetAssociatedSide(item);
                    if (previousSide == ESide.Order)
                        orderItemsRemaining += Global.Consts.LocalNotificationsOrderItemRemaining;
                    if (previousSide == ESide.Chaos)
                        chaosItemsRemaining += Global.Consts.LocalNotificationsChaosItemRemaining;

                    TimeSpan dateTimeOffset = DateTime.Now - itemUpg.DateTimePurchased;
                    // The power-ups panel (DG) caps the time since the purchase at XP's Max: the
                    // interval is what is left of it.
                    int itemInterval = FixedMath.ToInt(Fixed.FromDouble(Fixed.Max.ToDouble() - dateTimeOffset.TotalSeconds));
                    // The result is the largest remaining time over all counted items. If
                    // Fixed.Max converts to 3600 and the purchase was 600 seconds ago,
                    // itemInterval is 3000. A purchase older than that gives a negative value,
                    // which the running maximum, starting at 0, ignores.
                    result = Mathf.Max(result, itemInterval);
                }
            }
        }
        // The default interval is returned when neither side reaches the minimum count or no item
        // has time left. Otherwise the result is raised to at least the minimum interval.
        bool minimumNumberOfItemsNeeded = orderItemsRemaining < Global.Consts.LocalNotificationsMinimumItemsRemaining
                                        && chaosItemsRemaining < Global.Consts.LocalNotificationsMinimumItemsRemaining;
        if (minimumNumberOfItemsNeeded || result == 0)
            return Global.Consts.LocalNotificationsInterval;
        result = Mathf.Max(result, Global.Consts.LocalnotificationsMinimumIntervalTime);
        return result;
    }

    protected void OnApplicationFocus(bool bGotFocus)
    {
        if (Wrappers != null)
        {
            // Notifications are scheduled only when focus changes from gained to lost, so repeated
            // losses with no gain in between schedule once. The whole handler is skipped until the
            // platform bridge exists.
            if (!bGotFocus && wasGotFocus)
            {
                InitLocalNotifications();
                Wrappers.CancelNotificationCheckingFlag();
            }
            wasGotFocus = bGotFocus;
        }
    }

    protected void PingForTimeThroughCSharp()
    {
        // The type is looked up by name at run time. If it or its public static method is absent
        // nothing happens; otherwise the method's return value is logged.
        Type callerType = Type.GetType("JnGDotNetBridge");
        if (callerType != null)
        {
            MethodInfo method = callerType.GetMethod("PingForTimeThroughCSharp", BindingFlags.Public | BindingFlags.Static);
            if (method != null)
            {
                Debug.Log(method.Invoke(null, null));
            }
        }
    }

    protected void UpdateRewardsForAchievement(Achievement achievement, ref int totalChaos, ref int totalOrder)
    {
        if (achievement.IsDone())
        {
            Achievement.Data data = achievement.GetData();
            // Any achievement not on the Chaos side counts as Order. Only completed achievements
            // add anything.
            if (data.Side == ESide.Chaos)
                totalChaos += data.RewardInAppCurrency;
            else
                totalOrder += data.RewardInAppCurrency;
        }
    }

    protected void ComputeRewardsForPreviouslyDoneAchievements()
    {
        // One-shot: the flag is cleared at the end, so these rewards are granted once.
        if (SharedState.RewardForPreviousAchievements == false)
            return;
        int totalChaos = 0;
        int totalOrder = 0;
        // Compute order achievements
        foreach (EOrderAchievementType idAchievement in Enum.GetValues(typeof(EOrderAchievementType)))
        {
            // Type_Count marks the end of the enum and is not looked up as an achievement.
            if (idAchievement == EOrderAchievementType.Type_Count)
                continue;
            Achievement achievement = SharedState.Achievements.GetAchievement(idAchievement);
            if (achievement != null)
                UpdateRewardsForAchievement(achievement, ref totalOrder, ref totalChaos);
        }
        // Compute chaos achievements
        foreach (EChaosAchievementType idAchievement in Enum.GetValues(typeof(EChaosAchievementType)))
        {
            if (idAchievement == EChaosAchievementType.Type_Count)
                continue;
            Achievement achievement = SharedState.Achievements.GetAchievement(idAchievement);
            if (achievement != null)
                UpdateRewardsForAchievement(achievement, ref totalOrder, ref totalChaos);
        }
		
        if (totalChaos > 0)
        {
            AddPendingPurchaseNotification(SharedState.PREVIOUS_EVENT_ACHIEVEMENT, totalChaos);
            // totalChaos is queued with the Order currency code, and totalOrder below with the
            // Kaizen code. Each total is also added as a pending notification marked as an
            // achievement event.
            MainServerCommunications.QueueModifyCurrency(EventProperties.EventID_ModifyCurrency, EventProperties.Arg01_Award_Achievement, EventProperties.ReferenceID_Client_App, string.Empty, totalChaos, EventProperties.CurrencyCode_Order);
        }
        if (totalOrder > 0)
        {
            AddPendingPurchaseNotification(SharedState.PREVIOUS_EVENT_ACHIEVEMENT, totalOrder);
            MainServerCommunications.QueueModifyCurrency(EventProperties.EventID_ModifyCurrency, EventProperties.Arg01_Award_Achievement, EventProperties.ReferenceID_Client_App, string.Empty, totalOrder, EventProperties.CurrencyCode_Kaizen);
        }
		
        SharedState.RewardForPreviousAchievements = false;
    }

    private IEnumerator Start()
    {
        // Seeding from the Unix timestamp gives each launch its own random sequence.
        int seed = (int)Global.Math.GetUnixTimestamp();

        UnityEngine.Random.seed = seed;

        Stage.ResetStaticData();
        // InitShared must come first, because the sound player, trackers and the rest of Start
        // read SharedState. InitPlatformClient must come before anything that calls Wrappers.
        InitShared();
        InitPlatformClient();
        InitSoundPlayer();
        InitPlatformSpecifics();

        OpenGraph = PlatformFactory.Instance.GetOpenGraph();
        TwitterWrapper = PlatformFactory.Instance.GetTwitterWrapper();
        // These services are made in every scene, loading scenes included. The trackers take the
        // SharedState and the server object made just above.
        MainServerCommunications = new MainServerCommunications(this);
        ActionServer = new ActionServer(this);
        DeviceLocationRefresher = new DeviceLocationRefresher(this);
        GlobalScoreTracker = new GlobalScoreTracker(SharedState, MainServerCommunications);
        PlayersScoreTracker = new PlayersScoreTracker(SharedState);

        // Scenes whose names start with Loading skip purchases, the Facebook binding, Twitter,
        // Game Center and achievement rewards.
        if (!Application.loadedLevelName.StartsWith("Loading", StringComparison.Ordinal))
        {
            InitInAppPurchasesData();
            InitFacebookBinding();
            InitTwitter();

            Wrappers.CheckIfInJuegosAlmacen();
            GameCenter.Login();
            GameCenter.UpdateLeaderboards(SharedState.PlayerStars.GetValue());
            SharedState.Achievements.ResetGetAchievement(ESide.Chaos, false);
            SharedState.Achievements.ResetGetAchievement(ESide.Order, false);

            ComputeRewardsForPreviouslyDoneAchievements();
        }

        // When the next stage is the campaign map, the current scene is recorded as the last
        // gameplay scene.
        if (SharedState.NextStageName.StartsWith(SharedState.STAGE_CAMPAIGNMAP))
            LastGameplaySceneName = Application.loadedLevelName;

        guiRenderer.LoadStyles();
        // The stage manager is made last. Everything in Start up to the yield runs before the
        // first Update, so Update can load the next stage with it.
        StageManager = new StageManager(this);

        yield return null;
    }

    protected void InitPlatformSpecifics()
    {
    }

    public void LoadScript(string stageInstance)
    {
        // If no object has that name, no stage is loaded, but the focus flag is still set.
        GameObject go = GameObject.Find(stageInstance);
        if (go != null)
        {
            Stage stage = go.GetComponent<Stage>();
            StageManager.LoadStage(stage);
        }
        // Makes Update skip its stage work for the rest of this frame; that work resumes on the
        // next frame.
        isPrimaryFocus = true;
    }

    protected IEnumerator ForceExitDelayed()
    {
        // The client is stopped and state is saved before shutdown and exit. The coroutine then
        // waits Global.Consts.CheckForRewardsAndUpdates seconds before quitting.
        MainServerCommunications.KillClient();
        SaveSharedState();
        MainServerCommunications.Shutdown();
        InitLocalNotifications();
        Wrappers.CancelNotificationCheckingFlag();
        Wrappers.OnApplicationExit();
        
        yield return new WaitForSeconds(Global.Consts.CheckForRewardsAndUpdates);

        // In the editor only an error is logged, and web player builds never quit here.
        if (Platform.IsUnityEditor)
        {
            Debug.LogError("Normally, I would quit now.");
        }
        else
        {
            if (Platform.IsUnityWebPlayer == false)
            {
                Application.Quit();
            }
        }
    }

    public void OnApplicationQuit()
    {
        if (applicationIsRunning)
        {
            // Quitting is treated as losing focus, which may schedule local notifications before
            // the bridge is told the application is exiting.
            OnApplicationFocus(false);
            Wrappers.OnApplicationExit();

            applicationIsRunning = false;
        }
    }

    public void OnExitGame()
    {
        if (applicationIsRunning)
        {
            // The coroutine runs the delayed exit. The guard is set to false at once, so a second
            // call during the wait does nothing.
            StartCoroutine(ForceExitDelayed());
            applicationIsRunning = false;
        }
    }

    public void OnApplicationPause(bool bPause)
    {
        if (bPause)
        {
            // The pause time is saved with the shared state so OnResumeMustBeCalled can measure
            // how long the player was away.
            SharedState.TimeOnPause = DateTime.Now;
            
            isPaused = true;
            onPauseCalled = true;
            MainServerCommunications.KillClient();
            SaveSharedState();
        }
        else
        {
            // Set on every resume, even one with no recorded pause.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // A resume without a preceding pause does not trigger any resume work.
            if (isPaused == false)
                return;
            
            isPaused = false;
            onResumeCalled = true;
        }
    }

    /// <summary>
    /// Runs from Update after a pause. A battle that has not exited is paused and an end-game
    /// screen closes its panels; any other stage is left alone.
    /// </summary>
    protected void OnPauseMustBeCalled()
    {
        if (StageManager.StageCurrent is Battle)
        {
            Battle battle = (Battle)StageManager.StageCurrent;
            if (battle.IsAlreadyExitedGame() == false)
            {
                battle.PauseGame();
            }
        }
        else if (StageManager.StageCurrent is EndGame)
        {
            EndGame endGame = (EndGame)StageManager.StageCurrent;
            endGame.ClosePanelsAndWindows();
        }
    }

    protected void OnResumeMustBeCalled()
    {
        TimeSpan dateTimeOffset = DateTime.Now - SharedState.TimeOnPause;
        Fixed timeUsingTheApp = Fixed.FromDouble(dateTimeOffset.TotalSeconds);
        // At or past the cooldown, the shared state is flagged to check for rewards and updates.
        // With a cooldown of 300 seconds, a five-minute absence is enough and a four-minute one is
        // not. The pause time is then reset to now.
        if (Fixed.GreaterOrEqual(timeUsingTheApp, Fixed.FromDouble(Global.Consts.CheckForRewardsAndUpdatesCooldown)))
        {
            SharedState.CheckForRewards = true;
            SharedState.CheckForUpdates = true;
        }
		SharedState.TimeOnPause = DateTime.Now;
		
        if (StageManager.StageCurrent is CampaignMap)
        {
            CampaignMap campaignMap = (CampaignMap)StageManager.StageCurrent;
            campaignMap.SharedPanels.PowerupsPanelForCampaign.ShowFromBackground();
            campaignMap.SharedPanels.PowerupsPanelForMultiplayer.ShowFromBackground();
        }
        else if (StageManager.StageCurrent is EndGame)
        {
            EndGame endGame = (EndGame)StageManager.StageCurrent;
            endGame.SharedPanels.PowerupsPanelForCampaign.ShowFromBackground();
            endGame.SharedPanels.PowerupsPanelForMultiplayer.ShowFromBackground();
        }
        else if (StageManager.StageCurrent is Battle)
        {
            Battle battle = (Battle)StageManager.StageCurrent;
            battle.GameplayMusic.PlayGameplayMusic();
        }
        Wrappers.RegisterToRemoteServer();
    }

    public void HideBattleCPUStallDivAndResumeBattle()
    {
        // The cast assumes the current stage is a Battle, which OnGUITakeCareOfGameObjects checks
        // before calling. A hidden pause menu pauses the battle, a shown one resumes it, and any
        // other menu state is left alone.
        Battle battle = (Battle)StageManager.StageCurrent;
        if (battle.BattleGUI.PauseMenu.State != EPauseMenuState.Hidden)
        {
            if (battle.BattleGUI.PauseMenu.State == EPauseMenuState.Shown)
            {
                battle.BattleGUI.PauseMenu.ResumeBattle();
            }
        }
        else
        {
            battle.BattleGUI.PauseBattle();
        }
    }

    private void makeTwitterPopupAndHandleResult(string aMessage)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Message", aMessage);
        parameters.Add("Invite", "true");
        // The first two arguments are fixed; the message and the invite flag go in the parameter
        // dictionary.
        TwitterWrapper.StatusUpdate("fake", "fake", parameters);
    }

    public void OpenTwitterStatusUpdate()
    {
        string locale = Wrappers.GetCurrentLocale();
        // Locale prefixes are compared in this order, ignoring case. Japanese is decided from the
        // game's own locale rather than the device locale, and the English fallback posts two
        // status updates.
        if (locale.StartsWith(Constants.Locale.LocaleTurkish, StringComparison.OrdinalIgnoreCase))
        {
            makeTwitterPopupAndHandleResult(Constants.Locale.LocaleTurkishTweet);
        }
        else if (locale.StartsWith(Constants.Locale.LocaleRussian, StringComparison.OrdinalIgnoreCase))
        {
            makeTwitterPopupAndHandleResult(Constants.Locale.LocaleRussianTweet);
        }
        else if (locale.StartsWith(Constants.Locale.LocalePortuguese, StringComparison.OrdinalIgnoreCase))
        {
            makeTwitterPopupAndHandleResult(Constants.Locale.LocalePortugueseTweet);
        }
        else if (Global.Helper.GetCurrentGameLocale() == Language.JAPANESE)
        {
            makeTwitterPopupAndHandleResult(Constants.Locale.StatusUpdateTextJP);
        }
        else
        { 
            makeTwitterPopupAndHandleResult(Constants.Locale.StatusUpdateTextENGlobal1);
            makeTwitterPopupAndHandleResult(Constants.Locale.StatusUpdateTextENGlobal2);
        }
    }

    public void CheckUsingExternalController()
    {
        // Only sets the flag. Update acts on it later in the same frame unless the focus flag
        // makes it skip.
        usingConnecTV = true;
    }

	protected void OnGUITakeCareOfGameObjects()
	{
	    // Reached only after an F12 or F9 press set usingConnecTV. Clearing the flag at the end
	    // makes this run once per press.
	    if (StageManager.StageCurrent is Battle)
	    {
            HideBattleCPUStallDivAndResumeBattle();
	    }
	    else if (StageManager.StageCurrent is EndGame)
	    {
	        EndGame endGame = (EndGame)StageManager.StageCurrent;
	        endGame.LazyDestroySharedPanels();
	    }
	    else if (StageManager.StageCurrent is CampaignMap)
	    {
            CampaignMap campaignMap = (CampaignMap)StageManager.StageCurrent;
            campaignMap.RetrieveAndProcessNotifications();
	    }

        usingConnecTV = false;
	}

    /// <summary>
    /// The string argument is ignored; only the stall flag changes.
    /// </summary>
    public void onICRequestToStallCPU(string strUnused)
    {
        failSafeModeActivated = true;
    }

    public void onICAllowToResumeCPU(string strUnused)
    {
        failSafeModeActivated = false;
    }
	
    public void Update()
    {
        if (isLoading)
        {
            // First frame only. It loads the stage object named by NextStageName, which also sets
            // isPrimaryFocus, so the stage work below waits for the next frame.
            LoadScript(SharedState.NextStageName);
            isLoading = false;
        }
        
        if (failSafeModeActivated == false)
        {
            stylus.UpdateDoubleTouches();
            
            if (Input.GetKeyDown(KeyCode.F12) || Input.GetKeyDown(KeyCode.F9))
            {
                CheckUsingExternalController();
            }
        }
        
        // A frame right after LoadScript skips pause, resume, stage updates and Open Graph
        // sending. Clearing the flag lets the next frame run them.
        if (isPrimaryFocus)
		{
            isPrimaryFocus = false;
		}
		else
		{
		    // Pause work is checked before resume work, so when both flags are set in one frame
		    // the stage is paused first and then resumed.
		    if (onPauseCalled)
		    {
		        onPauseCalled = false;
                OnPauseMustBeCalled();	
		    }
		    
		    if (onResumeCalled)
		    {
		        onResumeCalled = false;
                OnResumeMustBeCalled();	
		    }
		    
		    StageManager.UpdateStages();
		    SendOpenGraphMessages();
		    
		    if (usingConnecTV && failSafeModeActivated == false)
	        {
	            OnGUITakeCareOfGameObjects();
	        }
		}
    }
	
	public void DrawLayers() 
	{
	    Stage stage = StageManager.StageCurrent;
        // Draws only during a repaint event or when called outside any GUI event; other GUI event
        // types draw nothing.
        if (stage != null && (Event.current == null || Event.current.type == EventType.repaint))
        {
            stage.Draw(container);
        }
	}
	  
	private void ShowDebugAssets(string subtype, object asset)
	{
	    // Logs the asset only when no subtype is given.
	    if (subtype == null)
	    {
	        Prime31.Utils.logObject(asset);
	    }
	}

    // Internal GUI
    public void DrawGUI()
    {
        // Nothing is rendered until a stage is current.
        if (StageManager.StageCurrent != null)
        {
            guiRenderer.RenderMain(container);
        }
    }
	
    public PurchaseResult GetPurchaseResult()
    {
        // A buffered result is returned as is until ApplyPurchaseResult clears it. With nothing
        // buffered, the timer decides whether to poll; if too little time has passed, null is
        // returned.
        if (bufferedPurchaseResult != null || !bufferedPurchaseResultSpeedHack.
            EnoughTimeHasPassed(Fixed.FromDouble(Time.deltaTime)))
            return bufferedPurchaseResult;

        // Three sources are tried in order: the bridge's purchase string, then the first pending
        // notification, then the next unclaimed gift. The first one that yields a result wins.
        string purchaseResultJavaScript = Wrappers.GetPurchaseResult();
        if (purchaseResultJavaScript.Length > 0)
        {
            bufferedPurchaseResult = new PurchaseResult();
            bufferedPurchaseResult.Reason = PurchaseResult.EReason.Purchase;
            // The first character is skipped, the second picks the currency, and the rest is the
            // amount. The lowercase i or uppercase K constant means chaos coins; anything else
            // means Kaze coins.
            bufferedPurchaseResult.BuckCount = Int32.Parse(purchaseResultJavaScript.Substring(2));
            bool isChaosCoins = purchaseResultJavaScript[1] == Constants.SimpleChars.I_Lowercase || purchaseResultJavaScript[1] == Constants.SimpleChars.K_Uppercase;
            bufferedPurchaseResult.TypeOfBuck = isChaosCoins ? ECurrency.ChaosCoins : ECurrency.KazeCoins;
            bufferedPurchaseResult.SpecialOfferExtraMessage = string.Empty;
        }
        
        if (bufferedPurchaseResult == null && SharedState.PendingPurchaseNotifications.Length > 0)
        {
            // Only the first entry is read. If its event letter equals the Earned constant it pays
            // chaos coins, any other letter pays Kaze coins, and the part after Colon is the
            // amount.
            string[] parts = SharedState.PendingPurchaseNotifications.Split(new string[] { Constants.SimpleChars.Semicolon }, StringSplitOptions.RemoveEmptyEntries);
            string[] invitee = parts[0].Split(new string[] { Constants.SimpleChars.Colon }, StringSplitOptions.RemoveEmptyEntries);
            bufferedPurchaseResult = new PurchaseResult();
            bufferedPurchaseResult.Reason = PurchaseResult.EReason.Purchase;
            bufferedPurchaseResult.BuckCount = Int32.Parse(invitee[1]);
            bufferedPurchaseResult.TypeOfBuck = (invitee[0] == Constants.SimpleChars.Earned) ? ECurrency.ChaosCoins : ECurrency.KazeCoins;
            bufferedPurchaseResult.SpecialOfferExtraMessage = string.Empty;
        }
        
        // Gift lists are compared by string length. When the server's unclaimed list is longer,
        // the entry whose index equals the count already received is the next gift. Its first
        // character '1' means chaos coins and the rest is the amount, so 1100 gives 100 chaos
        // coins and 250 gives 50 Kaze coins.
        if (bufferedPurchaseResult == null && MainServerCommunications.GetUnclaimedGifts().Length > SharedState.ReceivedGifts.Length)
        {
            string[] invitees = SharedState.ReceivedGifts.Split(new string[] { Constants.SimpleChars.Comma }, StringSplitOptions.RemoveEmptyEntries);
            string[] team = MainServerCommunications.GetUnclaimedGifts().Split(new string[] { Constants.SimpleChars.Comma }, StringSplitOptions.RemoveEmptyEntries);
            int Atom = invitees.Length;
            string invitee = team[Atom];
			ECurrency gccType = (invitee[0] == '1') ? ECurrency.ChaosCoins : ECurrency.KazeCoins;
            int currencyAmount = Int32.Parse(invitee.Substring(1));
            bufferedPurchaseResult = new PurchaseResult();
            bufferedPurchaseResult.Reason = PurchaseResult.EReason.Gift;
            bufferedPurchaseResult.BuckCount = currencyAmount;
            bufferedPurchaseResult.TypeOfBuck = gccType;
            bufferedPurchaseResult.SpecialOfferExtraMessage = SharedState.Texts.GetText("k3_nsiv24fs");
        }
            
        return bufferedPurchaseResult;
    }

    public void ApplyPurchaseResult()
    {
        // Does nothing without a buffered result, so GetPurchaseResult must have produced one
        // first.
        if (bufferedPurchaseResult == null)
            return;
        switch (bufferedPurchaseResult.Reason)
        {
            case PurchaseResult.EReason.SpecialOffer:
                Wrappers.CloseSpecialOfferWindow();
                break;
            case PurchaseResult.EReason.Purchase:
                // A Purchase result removes the first pending entry and rejoins the rest with
                // Semicolon; a list of two entries becomes the second entry alone.
                string [] parts = SharedState.PendingPurchaseNotifications.Split(new string[] { Constants.SimpleChars.Semicolon }, StringSplitOptions.RemoveEmptyEntries);
                string auxPending = string.Empty;
                for (int i = 1; i < parts.Length; ++i)
                {
                    if (auxPending.Length > 0)
                        auxPending += Constants.SimpleChars.Semicolon;
                    auxPending += parts[i];
                }
                SharedState.PendingPurchaseNotifications = auxPending;
                break;
            case PurchaseResult.EReason.Gift:
                {
                    // Picks the same entry GetPurchaseResult chose, by the same index, and appends
                    // it with a trailing Comma to the received list, so the next poll moves on to
                    // the following gift.
                    string[] invitees = SharedState.ReceivedGifts.Split(new string[] { Constants.SimpleChars.Comma }, StringSplitOptions.RemoveEmptyEntries);
                    string[] team = MainServerCommunications.GetUnclaimedGifts().Split(new string[] { Constants.SimpleChars.Comma }, StringSplitOptions.RemoveEmptyEntries);
                    int Atom = invitees.Length;
                    string invitee = team[Atom];
                    SharedState.ReceivedGifts += invitee + Constants.SimpleChars.Comma;
                    break;
                }
        }
        // Cleared whatever the reason, which lets GetPurchaseResult poll again.
        bufferedPurchaseResult = null;
    }

    public void PlayAudiSound(AudioClip sound)
    {
        // Plays the clip on the music source, replacing the clip that was set.
        MusicPlayer.clip = sound;
        MusicPlayer.Play();
        // Adds the time since this scene loaded to the stored main-menu total before the scene
        // changes.
        SharedState.TotalSecondsMainMenu = Fixed.Add(SharedState.TotalSecondsMainMenu, Fixed.FromDouble(Time.timeSinceLevelLoad));
		
        SharedState.GameType = EGameType.Campaign;
        SharedState.NextStageName = SharedState.STAGE_CAMPAIGNMAP + SharedState.Side;
		
        // Saved before the scene change so the new stage reads this game type and next stage name.
        SaveSharedState();
		
        // The scene loaded is the name built by GetPreviousTransactionMessage, not NextStageName.
        LoadScene(GetPreviousTransactionMessage());
    }

    private string GetPreviousTransactionMessage()
    {
        // Party mode uses the Party suffix, and every other multiplayer type uses
        // EventProperties.EventTypePlaySingle. The name joins event name, side, version and suffix
        // with no separators.
        string subType = (SharedState.MultiplayerGameType == EMultiplayerGameType.PartyMode)
                            ? "Party"
                            : EventProperties.EventTypePlaySingle;
		string previousTransaction = EventProperties.EventName_EnterReadWrite + SharedState.Side + EventProperties.EventVersionSingle + subType;
        return previousTransaction;
    }

    ////////////////////
    // OTHER NAMES    //
    ////////////////////
    // Stages, panels and the cameras call the members above by other names.

    public void H() { SaveSharedState(); }

    public void SaveState() { SaveSharedState(); }

    public void Save() { SaveSharedState(); }

    public void BackupSharedState() { SaveSharedState(); }

    public void PrepareSceneChange() { SaveSharedState(); }

    /// <summary>
    /// C has three overloads: a scene name, an audio clip, and an event letter with an amount for a
    /// pending purchase notification.
    /// </summary>
    public void C(string name) { LoadScene(name); }

    public void ChangeLevel(string name) { LoadScene(name); }

    public void LoadLevel(string name) { LoadScene(name); }

    public void ChangeStage(string name) { LoadScene(name); }

    public void LoadSceneImmediately(string name) { LoadScene(name); }

    /// <summary>
    /// The map's survival (CampaignMap.PlaySurvival, map number already set): the side's battle
    /// stage as a campaign battle, loaded the way CampaignMap.PlayCampaign loads it.
    /// </summary>
    public void C(AudioClip sound)
    {
        MusicPlayer.clip = sound;
        MusicPlayer.Play();
        SharedState.TotalSecondsMainMenu = Fixed.Add(SharedState.TotalSecondsMainMenu, Fixed.FromDouble(Time.timeSinceLevelLoad));
        SharedState.GameType = EGameType.Campaign;
        SharedState.NextStageName = "Crusade" + SharedState.Side;
        SaveSharedState();
        // The scene name is built from side and map number; for side Order and map 3 it is GoTo
        // Order Crusade 3.
        LoadScene("GoTo " + SharedState.Side + " Crusade " + SharedState.MapNumber);
    }

    /// <summary>The stores (GooglePlayIAP, NQ) grant a purchase: event letter and amount.</summary>
    public void C(char previousEvent, int currencyAmount) { AddPendingPurchaseNotification(previousEvent, currencyAmount); }

    public void ReturnToMultiplayer(AudioClip sound) { PlayAudiSound(sound); }

    /// <summary>
    /// dag and PopPendingReward only peek at the buffered result; ApplyPurchaseResult is what
    /// consumes it.
    /// </summary>
    public PurchaseResult dag() { return GetPurchaseResult(); }

    public PurchaseResult PopPendingReward() { return GetPurchaseResult(); }

    /// <summary>GuiController, once the shown reward message is credited: the result is consumed.</summary>
    public void PlayerLoginResponseReceived() { ApplyPurchaseResult(); }

    /// <summary>
    /// Static like InitPlatformClient, so it can be called without a Game instance.
    /// </summary>
    static public void N() { InitPlatformClient(); }

    /// <summary>After the gameplay camera renders (GameplayCam): the stage's layers.</summary>
    public void CB() { DrawLayers(); }

    /// <summary>After the GUI camera renders (GUICam): the GUI.</summary>
    public void DB() { DrawGUI(); }

    /// <summary>
    /// Besides a direct call, this alias is the only path here to InitWorldContainer.
    /// </summary>
    public void Initialize() { InitWorldContainer(); }

    /// <summary>The campaign map's quit confirmation: the delayed exit.</summary>
    public void T() { OnExitGame(); }

    /// <summary>After a Twitter login succeeded (CampaignMap): the status update.</summary>
    public void Z() { OpenTwitterStatusUpdate(); }

    /// <summary>EndGame's name for Z (called at the same point after a Twitter login).</summary>
    public void RegisterSocialLogin() { Z(); }

    /// <summary>GameplayGUI's name for Z (called at the same point after a Twitter login).</summary>
    public void OnTwitterLoggedIn() { Z(); }

    /// <summary>
    /// The tutorial calls it at its steps with a number and a text, both read from the hidden
    /// tables. The text names the sound resource, which is played once on the
    /// sound player. The number is not used.
    /// </summary>
    public void PlaySound(int number, string name)
    {
        AudioClip clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
        // If the resource is missing, nothing is played.
        if (clip != null)
            SoundPlayer.PlayOneShot(clip);
    }

    /// <summary>
    /// Sends the Open Graph stories that KH queued in SharedState.UnsentOpenGraphMessages (end of
    /// a battle, shop purchases), oldest first and one request at a time, while a Facebook
    /// session is active; otherwise they wait in the queue. MainServerCommunications.cag is
    /// the request-in-flight flag: it is set here and KH's completion handler writes it
    /// back.
    /// </summary>
    private void SendOpenGraphMessages()
    {
        if (global::MainServerCommunications.cag || OpenGraph == null || SharedState.UnsentOpenGraphMessages.Count == 0 || !MainServerCommunications.IsFacebookConnected())
            return;
        A.JH message = SharedState.UnsentOpenGraphMessages[0];
        // The message leaves the queue before the request is sent.
        SharedState.UnsentOpenGraphMessages.RemoveAt(0);
        global::MainServerCommunications.cag = true;
        OpenGraph.C(message);
    }
}

/// <summary>
/// A control of one layer of the world container, made by Game.InitWorldContainer each time a
/// stage starts (the container's Control slot holds the last one made): the background stars
/// (Constants.Layer.BG_STARS, initialized), the standard texts (CORE_TEXT, activated) and the
/// stars (CORE_STARS, shown). A control keeps its world, its layer and its state and draws
/// nothing.
/// </summary>
public abstract class WorldControl
{
    private readonly WorldContainer world;
    private readonly int layer;
    private bool initialized;
    private bool active;
    private bool visible;

    protected WorldControl(WorldContainer world, int layer)
    {
        this.world = world;
        this.layer = layer;
    }

    public WorldContainer World
    {
        get { return world; }
    }

    public int Layer
    {
        get { return layer; }
    }

    public bool Initialized
    {
        get { return initialized; }
    }

    public bool Active
    {
        get { return active; }
    }

    public bool Visible
    {
        get { return visible; }
    }

    /// <summary>
    /// Each flag is only ever set to true; nothing in this class clears it, so a control stays
    /// initialized, active or visible once made so.
    /// </summary>
    public void Initialize()
    {
        initialized = true;
    }

    public void Activate()
    {
        active = true;
    }

    public void Show()
    {
        visible = true;
    }
}

/// <summary>
/// Adds no members; its constructor only passes world and layer to WorldControl.
/// </summary>
public sealed class BackgroundStarsControl : WorldControl
{
    public BackgroundStarsControl(WorldContainer world, int layer) : base(world, layer)
    {
    }
}

public sealed class StandardTextControl : WorldControl
{
    public StandardTextControl(WorldContainer world, int layer) : base(world, layer)
    {
    }
}

public sealed class StarsControl : WorldControl
{
    public StarsControl(WorldContainer world, int layer) : base(world, layer)
    {
    }
}
