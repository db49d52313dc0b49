using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using A;

/// <summary>
/// Shared player and session state, held on a MonoBehaviour. Fields hold progress, currency,
/// offers, rewards and regional scores for both sides, Order and Chaos.
/// </summary>
public class SharedState : MonoBehaviour
{
    public ESide NextSide;

    public ELastGame LastGame;

    public EGameType GameType;

    public EMultiplayerGameType MultiplayerGameType;

    public int MapNumber;

    public XP Difficulty = XP.D(VQ.C(61090));

    public XP TotalSecondsPlayed = XP.D(VQ.cte(61094));

    public int TotalFramesRendered;

    public XP TotalSecondsMainMenu = XP.D(VQ.cte(61098));

    public XP TotalSecondsStory = XP.D(VQ.cte(61102));

    public int BuildingsLost;

    public float DamageDoneByPlayerWarriors;

    public float DamageDoneByPlayerBuildings;

    public int ResourcesSpent;

    public string NextStageName;

    public string ReturnStageName;

    public int BattlesWithoutLosingUnits;

    public List<int> CompletedMissionsList = new List<int>();

    public BQ RewardGold = new BQ();

    public BQ RewardDiamonds = new BQ();

    public Dictionary<EMarketplaceItem, int> SelectedSpellsWithCostsInGold = new Dictionary<EMarketplaceItem, int>();

    public int OrderUpgradesItemIndex;

    public int ChaosUpgradesItemIndex;

    public DateTime TimeOnPause;

    public bool CheckForRewards = VQ.C(61106) != 0;

    public bool CheckForUpdates = VQ.C(61110) != 0;

    /// <summary>
    /// Both usage arrays are sized once at construction and are indexed by item.
    /// </summary>
    public int[] LastBattleMarketItemUses = new int[VQ.C(61114)];

    public UM Texts;

    public XP SecondsBeforeSplashScreen = XP.D(VQ.C(61118));

    public LinkedList<string> UnsentServerMessagesList = new LinkedList<string>();

    public List<JH> UnsentOpenGraphMessages = new List<JH>();

    public FJ NetworkItemManager;

    public bool UsePrivatePassword;

    public EAchievmentGroup CurrentOrderAchievementsGroup;

    public EAchievmentGroup CurrentChaosAchievementsGroup = (EAchievmentGroup)VQ.C(61122);

    public bool OneTimeOfferPurchaseInProgress;

    public string EvvorixCookie = string.Empty;

    public string TempPlayerName = string.Empty;

    public bool CompletedTutorial;

    public int CohortEventNum;

    public int WonOrderMaps = VQ.C(61126);

    public int WonChaosMaps;

    public bool CompletedLastOrderBattle;

    public bool CompletedLastChaosBattle;

    public EDifficulty LastDifficulty;

    public BQ PlayerGold = new BQ(VQ.C(61130));

    public BQ PlayerStars = new BQ(VQ.C(61134));

    public BQ PlayerDiamonds = new BQ(VQ.C(61138));

    public List<PJ> OrderMissionLists = new List<PJ>();

    public List<PJ> ChaosMissionLists = new List<PJ>();

    /// <summary>
    /// Unity calls it when the object is built. Each side gets one mission list per campaign map
    /// (0 to LastMapIndex) with one mission per star (MaxStars), none completed: the map's level
    /// buttons (DI), the mission bars (XJ), the battle and the results read them by map number and
    /// mission index, and nothing else fills them.
    /// </summary>
    private void Awake()
    {
        foreach (List<PJ> lists in new[] { OrderMissionLists, ChaosMissionLists })
        {
            while (lists.Count <= Global.Consts.Campaign.BattleMap.LastMapIndex)
            {
                PJ missions = new PJ();
                for (int i = 0; i < Global.Consts.Campaign.MaxStars; i++)
                    missions.get_C().Add(new VJ());
                lists.Add(missions);
            }
        }
    }

    public EBattleStartType BattleStartType = (EBattleStartType)VQ.C(61142);

    public int GoldSpentOnPowerups;

    public ESide Side;

    public FJ ItemManager;

    public bool FacebookLoginRewarded;

    public bool TwitterLoginRewarded;

    public bool LastFacebookBoxChecked = VQ.C(61146) != 0;

    public bool LastTwitterBoxChecked = VQ.C(61150) != 0;

    public long LastVersionCheckTime;

    /// <summary>
    /// One flag per campaign map for each side and each network. Each array is sized from the
    /// campaign map count when the object is created.
    /// </summary>
    public bool[] OrderFacebookRewardedMapsArray = new bool[Global.Consts.Campaign.BattleMap.Count];

    public bool[] ChaosFacebookRewardedMapsArray = new bool[Global.Consts.Campaign.BattleMap.Count];

    public bool[] OrderTwitterRewardedMapsArray = new bool[Global.Consts.Campaign.BattleMap.Count];

    public bool[] ChaosTwitterRewardedMapsArray = new bool[Global.Consts.Campaign.BattleMap.Count];

    /// <summary>
    /// Dates are kept as long values from DateTime.ToBinary, so they stay in plain numeric fields.
    /// The DateTime properties below convert them with FromBinary.
    /// </summary>
    public long BinaryDailyRewardStartLocalTime;

    public long BinaryDailyRewardStartServerTime;

    public bool PlayedSeriouslySinceLastBonus;

    public int DailyRewardDaysCompleted;

    public string OneTimeOfferLastPrice;

    public long RawOneTimeOfferStartLocalTime;

    public ESide OneTimeOfferStartSide;

    public bool OneTimeOfferEnded;

    public long LastAskedToRateTime;

    public bool DontAskToRateAgain;

    public string SpecialOfferAppUrl = string.Empty;

    public int SpecialOfferShowCount;

    public int NextSendMessageID = VQ.C(61154);

    public int ServerReceivedMessagesCount;

    public string UnsentServerMessages = string.Empty;

    public string FacebookID = string.Empty;

    public string FacebookEmail = string.Empty;

    public string PlayerID = string.Empty;

    public string PlayerName = string.Empty;

    public bool NotificationsEnabled = VQ.C(61158) != 0;

    public XP MasterMusicVolume = Global.Consts.Audio.Volume.DefaultMasterMusic;

    public XP MasterSoundVolume = Global.Consts.Audio.Volume.DefaultMasterSound;

    public int[] TotalMarketplaceItemUses = new int[VQ.C(61162)];

    public long LastSpecialOfferTime;

    public string PendingPurchaseNotifications = string.Empty;

    public string ReceivedGifts = string.Empty;

    public string LastPrices = string.Empty;

    public long TrippleOfferValidUntil;

    public bool ShowShareWithFriends = VQ.C(61166) != 0;

    public bool ShowSelectDifficulty = VQ.C(61170) != 0;

    public bool ShowClickOnShopFirstTime = VQ.C(61174) != 0;

    public bool ShowClickOnShopOffer;

    public KK ShopOffers = new KK();

    public string PrivatePassword = string.Empty;

    public int TotalAutomatchVictories;

    public int TotalAutomatchDefeats;

    public int TotalPrivateVictories;

    public int TotalPrivateDefeats;

    public bool PurchasedAnything;

    public string PendingPurchaseItem = string.Empty;

    public OH Achievements = OH.MakeAll();

    public bool RewardForPreviousAchievements = VQ.C(61178) != 0;

    public XP AverageFramesPerSecond = XP.D(VQ.C(61182));

    public XP AverageFPSWeight = XP.D(VQ.C(61186));

    public XP LastKnownDeviceLocationLatitude;

    public XP LastKnownDeviceLocationLongitude;

    public string LastKnownDeviceLocationCountry;

    public string LastKnownDeviceLocationCity;

    public string OrderLastKnownCountriesWithScores;

    public string OrderLastKnownCountryCitiesWithScores;

    public string OrderPlayerContributionCountriesWithScores;

    public string OrderPlayerContributionCountryCitiesWithScores;

    public long OrderLastRefreshTimeForAllCountries;

    public string OrderLastRefreshTimesByCountries;

    public string ChaosLastKnownCountriesWithScores;

    public string ChaosLastKnownCountryCitiesWithScores;

    public string ChaosPlayerContributionCountriesWithScores;

    public string ChaosPlayerContributionCountryCitiesWithScores;

    public long ChaosLastRefreshTimeForAllCountries;

    public string ChaosLastRefreshTimesByCountries;

    /// <summary>
    /// The default raw value of zero converts to DateTime.MinValue, which means the offer has not
    /// started.
    /// </summary>
    public DateTime OneTimeOfferStartLocalTime
    {
        get
        {
            return DateTime.FromBinary(RawOneTimeOfferStartLocalTime);
        }
        set
        {
            RawOneTimeOfferStartLocalTime = value.ToBinary();
        }
    }

    /// <summary>
    /// True only when the offer has started and OneTimeOfferEnded is false.
    /// </summary>
    public bool OneTimeOfferInProgress
    {
        get
        {
            return ((OneTimeOfferStarted) && (OneTimeOfferEnded == false ? 1 : 0) != 0);
        }
    }

    public bool OneTimeOfferStarted
    {
        get
        {
            return OneTimeOfferStartLocalTime != DateTime.MinValue;
        }
    }

    /// <summary>
    /// Uses local time. The result becomes negative once the offer duration has passed, and the
    /// property does not clamp it.
    /// </summary>
    public TimeSpan OneTimeOfferRemainingTime
    {
        get
        {
            DateTime dateTime = OneTimeOfferStartLocalTime;
            // The start time plus OfferDuration in seconds. For example, a start at 10:00 with a
            // duration of 3600 gives an end time of 11:00.
            DateTime startTime = dateTime.AddSeconds((Global.Consts.OneTimeOffers.OfferDuration.dfh()));
            TimeSpan remainingTime = startTime - DateTime.Now;
            return remainingTime;
        }
    }

    /// <summary>
    /// The coordinates are packed into a new XL on each read, and a write splits them back into the
    /// two fields.
    /// </summary>
    public XL LastKnownDeviceCoordinates
    {
        get
        {
            return new XL(LastKnownDeviceLocationLatitude, LastKnownDeviceLocationLongitude);
        }
        set
        {
            LastKnownDeviceLocationLatitude = value.C;
            LastKnownDeviceLocationLongitude = value.D;
        }
    }

    public UL LastKnownDeviceLocation
    {
        get
        {
            return UL.Create(LastKnownDeviceLocationCountry, LastKnownDeviceLocationCity);
        }
        set
        {
            LastKnownDeviceLocationCountry = value.C;
            LastKnownDeviceLocationCity = value.D;
        }
    }

    /// <summary>
    /// Order reads and writes the Order fields. Every other side value, not only Chaos, uses the
    /// Chaos fields.
    /// </summary>
    public string CurrentSideLastKnownCountriesWithScores
    {
        get
        {
            return Side == ESide.Order ? OrderLastKnownCountriesWithScores : ChaosLastKnownCountriesWithScores;
        }
        set
        {
            if (Side == ESide.Order)
            {
                OrderLastKnownCountriesWithScores = value;
                return;
            }
            ChaosLastKnownCountriesWithScores = value;
        }
    }

    public string CurrentSideLastKnownCountryCitiesWithScores
    {
        get
        {
            return Side == ESide.Order ? OrderLastKnownCountryCitiesWithScores : ChaosLastKnownCountryCitiesWithScores;
        }
        set
        {
            if (Side == ESide.Order)
            {
                OrderLastKnownCountryCitiesWithScores = value;
                return;
            }
            ChaosLastKnownCountryCitiesWithScores = value;
        }
    }

    public string CurrentSidePlayerContributionCountriesWithScores
    {
        get
        {
            return Side == ESide.Order ? OrderPlayerContributionCountriesWithScores : ChaosPlayerContributionCountriesWithScores;
        }
        set
        {
            if (Side == ESide.Order)
            {
                OrderPlayerContributionCountriesWithScores = value;
                return;
            }
            ChaosPlayerContributionCountriesWithScores = value;
        }
    }

    public string CurrentSidePlayerContributionCountryCitiesWithScores
    {
        get
        {
            return Side == ESide.Order ? OrderPlayerContributionCountryCitiesWithScores : ChaosPlayerContributionCountryCitiesWithScores;
        }
        set
        {
            if (Side == ESide.Order)
            {
                OrderPlayerContributionCountryCitiesWithScores = value;
                return;
            }
            ChaosPlayerContributionCountryCitiesWithScores = value;
        }
    }

    /// <summary>
    /// The same side rule applies to the refresh time.
    /// </summary>
    public long CurrentSideLastRefreshTimeForAllCountries
    {
        get
        {
            return Side == ESide.Order ? OrderLastRefreshTimeForAllCountries : ChaosLastRefreshTimeForAllCountries;
        }
        set
        {
            if (Side == ESide.Order)
            {
                OrderLastRefreshTimeForAllCountries = value;
                return;
            }
            ChaosLastRefreshTimeForAllCountries = value;
        }
    }

    public string CurrentSideLastRefreshTimesByCountries
    {
        get
        {
            return Side == ESide.Order ? OrderLastRefreshTimesByCountries : ChaosLastRefreshTimesByCountries;
        }
        set
        {
            if (Side == ESide.Order)
            {
                OrderLastRefreshTimesByCountries = value;
                return;
            }
            ChaosLastRefreshTimesByCountries = value;
        }
    }

    public DateTime DailyRewardStartLocalTime
    {
        get
        {
            return DateTime.FromBinary(BinaryDailyRewardStartLocalTime);
        }
        set
        {
            BinaryDailyRewardStartLocalTime = value.ToBinary();
        }
    }

    /// <summary>
    /// The server time is stored separately from the local time, so the two can be compared to tell
    /// whether the device clock has been changed.
    /// </summary>
    public DateTime DailyRewardStartServerTime
    {
        get
        {
            return DateTime.FromBinary(BinaryDailyRewardStartServerTime);
        }
        set
        {
            BinaryDailyRewardStartServerTime = value.ToBinary();
        }
    }

    // Members Game, CampaignMap, EndGame, GuiController, SplashScreen and Shop call. CampaignMap, the
    // shop and the panels make the same calls at the same points through the platform bridge
    // (Game.Wrappers: DG calls Wrappers.TrackIncome after a refund, GameplayGUI TrackIncome,
    // TrackSpending, TrackFacebookLogin and TrackTwitterLogin where CampaignMap calls OB, HB and
    // IB), so these forward to the bridge's readable members of that meaning. This class's
    // letters are not the bridge's: DQ's OB, PB, HB, IB are ad calls, T opens the store, VB
    // switches logging, QB tracks a page.

    /// <summary>
    /// Prefix of the name of the campaign map's stage object: CampaignMap.ChangeSide loads the
    /// map with NextStageName = "CrusadeSwitch" + Side (a campaign battle's stage is "Crusade" +
    /// Side). Game.PlayAudiSound returns to the map with NextStageName = STAGE_CAMPAIGNMAP + Side,
    /// and Game.Start keeps the scene of the map's stage as the last gameplay scene, the one
    /// EndGame goes back to.
    /// </summary>
    public static readonly string STAGE_CAMPAIGNMAP = "CrusadeSwitch";

    /// <summary>
    /// Event letter of a pending purchase notification for an achievement reward
    /// (Game.AddPendingPurchaseNotification). GetPurchaseResult pays ChaosCoins for the letter
    /// Constants.SimpleChars.Earned and KazeCoins for any other; the stores take their letters
    /// from product ids read through the hidden tables. It is left at its default.
    /// </summary>
    public static readonly char PREVIOUS_EVENT_ACHIEVEMENT;

    /// <summary>
    /// Called after currency was added to the player (social login bonuses, rewards); the flag
    /// is true for some diamond amounts (EndGame). Reported through the bridge (TrackIncome).
    /// </summary>
    public void RecordCurrencyEarned(int amount, bool flag)
    {
        Game.Wrappers.TrackIncome(amount, flag);
    }

    /// <summary>
    /// CampaignMap's name for RecordCurrencyEarned (same call after the social login bonuses).
    /// </summary>
    public void OB(int amount, bool flag)
    {
        RecordCurrencyEarned(amount, flag);
    }

    /// <summary>
    /// Called after a reward was given to the player (GuiController): income, as OB.
    /// </summary>
    public void AddRewardToQueue(int amount, bool flag)
    {
        RecordCurrencyEarned(amount, flag);
    }

    /// <summary>
    /// Called after gold or diamonds were taken from the player (GuiController): spending,
    /// reported through the bridge (TrackSpending, as the shop's SpendGold and GameplayGUI's).
    /// </summary>
    public void AddSpendingToQueue(int amount, bool flag)
    {
        Game.Wrappers.TrackSpending(amount, flag);
    }

    /// <summary>
    /// GuiController hides the start-bonus offer with false when a battle start is requested.
    /// The offer belongs to the panels; nothing is kept here.
    /// </summary>
    public void SetStartBonusOfferVisible(bool visible)
    {
    }

    /// <summary>
    /// CampaignMap calls it with false on entering the map and before a battle starts (EndGame:
    /// SetGameplayActive(false) on its entry). Passed to the bridge (SetGameplayActive).
    /// </summary>
    public void VB(bool flag)
    {
        Game.Wrappers.SetGameplayActive(flag);
    }

    /// <summary>
    /// CampaignMap calls it with the map's name ("CrusadeSwitch", also the event name of its
    /// reports) on entering the map (EndGame: SetDimensionString). Passed to the bridge (SetDimensionString).
    /// </summary>
    public void T(string name)
    {
        Game.Wrappers.SetDimensionString(name);
    }

    /// <summary>
    /// CampaignMap calls it after the Facebook login bonus (GameplayGUI: TrackFacebookLogin).
    /// </summary>
    public void HB()
    {
        Game.Wrappers.TrackFacebookLogin();
    }

    /// <summary>
    /// CampaignMap calls it after a Twitter login succeeded (GameplayGUI: TrackTwitterLogin).
    /// </summary>
    public void IB()
    {
        Game.Wrappers.TrackTwitterLogin();
    }

    /// <summary>
    /// CampaignMap calls it with the message of a failed Twitter login (EndGame:
    /// LogTwitterLoginFailure): a log line through the bridge.
    /// </summary>
    public void QB(string message)
    {
        Game.Wrappers.DebugText(message);
    }

    /// <summary>
    /// SplashScreen calls it with the lifetime map wins (Order plus Chaos) on each start. The
    /// achievements (Achievements, OH) have no lifetime-maps one, so there is nothing to update
    /// here.
    /// </summary>
    public void CheckLifetimeMapsAchievement(int totalWins)
    {
    }

    /// <summary>
    /// SplashScreen calls it with the lifetime map wins (Order plus Chaos). Nothing is changed.
    /// </summary>
    public void CheckLifetimeMapsUnlock(int totalWins)
    {
    }

    /// <summary>
    /// The shop's name for AddSpendingToQueue (after an unlock or upgrade was paid).
    /// </summary>
    public void PB(int amount, bool flag)
    {
        AddSpendingToQueue(amount, flag);
    }

    // EndGame's names. The first five take the place of CampaignMap's letter calls at the same
    // points (stage entry: T then VB(false); after the Facebook login: HB; after a Twitter login:
    // IB; on a failed Twitter login: QB(message)).

    public void SetDimensionString(string name)
    {
        T(name);
    }

    public void SetGameplayActive(bool active)
    {
        VB(active);
    }

    public void SaveFlags1ToDB()
    {
        HB();
    }

    public void IncrementTwitterLogins()
    {
        IB();
    }

    public void LogTwitterLoginFailure(string error)
    {
        QB(error);
    }

    /// <summary>
    /// EndGame logs an event line (end screen reached, progress shared): a line of the game's
    /// log (Global.Log).
    /// </summary>
    public void LogEvent(string message)
    {
        Global.Log(message);
    }

    /// <summary>
    /// EndGame calls it after marking a map as shared on Facebook. Its sibling SaveFlags1ToDB
    /// goes to the bridge's HB (CampaignMap's call at the same point); this one does nothing.
    /// The marks are saved with the state before the scene changes (Game.PrepareSceneChange).
    /// </summary>
    public void SaveFlags2ToDB()
    {
    }

    /// <summary>
    /// EndGame calls it after marking a map as shared on Twitter; as SaveFlags2ToDB.
    /// </summary>
    public void SaveTwitterFlagsToDB()
    {
    }

    /// <summary>
    /// EndGame calls it on the campaign win that brings the maps won (Order plus Chaos) to 24.
    /// GameCenter gets nothing.
    /// </summary>
    public void UnlockAllMapsAchievement()
    {
    }

    /// <summary>
    /// EndGame calls it after every campaign win with the maps won (Order plus Chaos). Nothing is
    /// changed.
    /// </summary>
    public void UpdateGameCenterRewardIfNeeded(int totalCompletedMaps)
    {
    }

    /// <summary>
    /// EndGame calls it when a campaign win counted as a new map, with the maps won. Nothing is
    /// shown.
    /// </summary>
    public void ShowGameCenterAchievementCompleteBanner(int totalCompletedMaps)
    {
    }

    /// <summary>
    /// EndGame calls it when a campaign win counted as a new map (its RefreshStars), with the
    /// maps won. The leaderboard Game.Start fills takes the player's stars, which such a win
    /// changes, so they are sent again.
    /// </summary>
    public void UpdateGameCenterLeaderBoardIfNeeded(int totalCompletedMaps)
    {
        GameCenter.UpdateLeaderboards(PlayerStars.GetValue());
    }
}
