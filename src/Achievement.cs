public partial class Achievement
{
    /// <summary>
    /// Set by the Progress setter when a call changes the stored value, and read then reset by
    /// ProgressChanged; IsCompleted does not read it.
    /// </summary>
    protected bool _isAchieved;
    /// <summary>
    /// Current progress; SetProgress keeps it at or below _achievementCeil, but a negative value is
    /// stored as given.
    /// </summary>
    protected int _progress;
    /// <summary>
    /// Upper bound for _progress, fixed at construction; GetProgressPercent divides by it.
    /// </summary>
    private readonly int _achievementCeil;
    
    /// <summary>
    /// Receiver told through C(this) when a Progress set leaves the achievement completed; while it
    /// is null, nothing is notified.
    /// </summary>
    private A.OH _achievementsCollection = null;
    
    private ESide _side;
    private EAchievmentGroup _group;
    private string _type;
    private string _name;
    private string _task;
    private string m_GCAchievementsID;

    /// <summary>
    /// Immutable pair of currency and amount, built anew by each GetReward call.
    /// </summary>
    public sealed class Reward
    {
        public readonly ECurrency Currency;

        public readonly int Amount;

        public Reward(ECurrency currency, int amount)
        {
            Currency = currency;
            Amount = amount;
        }
    }

    /// <summary>
    /// The collection starts unset and must be assigned afterwards for completion to be reported.
    /// Side is stored as given, not derived from group through GetSide.
    /// </summary>
    public Achievement(ESide side, string type, EAchievmentGroup group, int ceil, string name, string task, string gameCenterId)
    {
        AchievementsCollection = null;

        Side = side;
        Type = type;
        Group = group;
        _achievementCeil = ceil;
        Name = name;
        Task = task;
        GameCenterID = gameCenterId;
    }

    public A.OH AchievementsCollection
    {
        get { return _achievementsCollection; }
        set { _achievementsCollection = value; }
    }

    public ESide Side
    {
        get
        {
            return _side;
        }

        protected set
        {
            _side = value;
        }
    }

    public EAchievmentGroup Group
    {
        get
        {
            return _group;
        }

        protected set
        {
            _group = value;
        }
    }

    /// <summary>
    /// Groups come in pairs, one from each list in GetSide (Novice/Greenhorn, Duke/Brute,
    /// Emperor/Warlord, Crusade/Carnage, Duelist/Brawler), and both members of a pair share one
    /// tier value; any other group gets the default.
    /// </summary>
    public static int GetTier(EAchievmentGroup group)
    {
        switch (group)
        {
            case EAchievmentGroup.Novice:
            case EAchievmentGroup.Greenhorn:
                return A.VQ.C(24060);
            case EAchievmentGroup.Duke:
            case EAchievmentGroup.Brute:
                return A.VQ.C(24064);
            case EAchievmentGroup.Emperor:
            case EAchievmentGroup.Warlord:
                return A.VQ.C(24068);
            case EAchievmentGroup.Crusade:
            case EAchievmentGroup.Carnage:
                return A.VQ.C(24072);
            case EAchievmentGroup.Duelist:
            case EAchievmentGroup.Brawler:
                return A.VQ.C(24076);
            default:
                return A.VQ.C(24080);
        }
    }

    /// <summary>
    /// Each listed group maps to one lookup value, while Novice and any unlisted group share the
    /// default one. D passes straight through to this.
    /// </summary>
    public static EAchievmentGroup GetCounterpartGroup(EAchievmentGroup group)
    {
        switch (group)
        {
            case EAchievmentGroup.Duke:
                return (EAchievmentGroup)A.VQ.C(24088);
            case EAchievmentGroup.Emperor:
                return (EAchievmentGroup)A.VQ.C(24092);
            case EAchievmentGroup.Crusade:
                return (EAchievmentGroup)A.VQ.C(24096);
            case EAchievmentGroup.Duelist:
                return (EAchievmentGroup)A.VQ.C(24100);
            case EAchievmentGroup.Greenhorn:
                return (EAchievmentGroup)A.VQ.C(24104);
            case EAchievmentGroup.Brute:
                return (EAchievmentGroup)A.VQ.C(24108);
            case EAchievmentGroup.Warlord:
                return (EAchievmentGroup)A.VQ.C(24112);
            case EAchievmentGroup.Carnage:
                return (EAchievmentGroup)A.VQ.C(24116);
            case EAchievmentGroup.Brawler:
                return (EAchievmentGroup)A.VQ.C(24120);
            case EAchievmentGroup.Novice:
            default:
                return (EAchievmentGroup)A.VQ.C(24084);
        }
    }

    /// <summary>
    /// Splits the ten named groups into two sides of five each, with a third value for anything
    /// else.
    /// </summary>
    public static ESide GetSide(EAchievmentGroup group)
    {
        switch (group)
        {
            case EAchievmentGroup.Novice:
            case EAchievmentGroup.Duke:
            case EAchievmentGroup.Emperor:
            case EAchievmentGroup.Crusade:
            case EAchievmentGroup.Duelist:
                return (ESide)A.VQ.C(24124);
            case EAchievmentGroup.Greenhorn:
            case EAchievmentGroup.Brute:
            case EAchievmentGroup.Warlord:
            case EAchievmentGroup.Carnage:
            case EAchievmentGroup.Brawler:
                return (ESide)A.VQ.C(24128);
            default:
                return (ESide)A.VQ.C(24132);
        }
    }

    /// <summary>
    /// Same shape as GetCounterpartGroup, with its own lookups; Novice and unlisted groups share
    /// the default. cvq passes straight through to this.
    /// </summary>
    public static EAchievmentGroup GetFollowingGroup(EAchievmentGroup group)
    {
        switch (group)
        {
            case EAchievmentGroup.Duke:
                return (EAchievmentGroup)A.VQ.C(24140);
            case EAchievmentGroup.Emperor:
                return (EAchievmentGroup)A.VQ.C(24144);
            case EAchievmentGroup.Crusade:
                return (EAchievmentGroup)A.VQ.C(24148);
            case EAchievmentGroup.Duelist:
                return (EAchievmentGroup)A.VQ.C(24152);
            case EAchievmentGroup.Greenhorn:
                return (EAchievmentGroup)A.VQ.C(24156);
            case EAchievmentGroup.Brute:
                return (EAchievmentGroup)A.VQ.C(24160);
            case EAchievmentGroup.Warlord:
                return (EAchievmentGroup)A.VQ.C(24164);
            case EAchievmentGroup.Carnage:
                return (EAchievmentGroup)A.VQ.C(24168);
            case EAchievmentGroup.Brawler:
                return (EAchievmentGroup)A.VQ.C(24172);
            case EAchievmentGroup.Novice:
            default:
                return (EAchievmentGroup)A.VQ.C(24136);
        }
    }

    public int GetTier()
    {
        return GetTier(Group);
    }

    /// <summary>
    /// Reading this is not free of side effects: each get returns the stored flag and overwrites
    /// it, so two reads in a row can differ.
    /// </summary>
    public bool ProgressChanged
    {
        get
        {
            // The old value is kept before the overwrite, so the caller sees the state the last
            // Progress set left.
            var valOfchngPrgrss = _isAchieved;
            _isAchieved = A.VQ.C(24212) != 0;
            return valOfchngPrgrss;
        }
    }

    public int Progress
    {
        get
        {
            return _progress;
        }

        // Order: guard, clamp, change flag, then completion check.
        set
        {
            // While the achievement counts as completed, sets are ignored, so no progress change,
            // flag or notification follows.
            if(!cvs())
            {
                return;
            }
            
            // The comparison uses the clamped value; with a ceiling of 10, setting 12 then 15
            // stores 10 both times, and the second set raises no flag.
            var oldProg = _progress;
            SetProgress(value);
            if (oldProg != _progress)
            {
                _isAchieved = A.VQ.C(24216) != 0;
            }
            
            // The check runs after clamping, so the set that completes the achievement is the one
            // that reports it. While it stays completed, later sets stop at the guard.
            if(IsCompleted() && AchievementsCollection != null)
            {
                AchievementsCollection.C(this);
            }
        }
    }

    /// <summary>
    /// Turns the strict below-ceiling test into 1 or 0 and compares that with a lookup value rather
    /// than testing _progress directly.
    /// </summary>
    public bool IsCompleted()
    {
        return (_progress < _achievementCeil ? 1 : 0) == A.VQ.C(24220);
    }

    /// <summary>
    /// Scales progress by a lookup factor before dividing by the ceiling, so the result rises
    /// linearly up to the factor's value at the ceiling.
    /// </summary>
    public float GetProgressPercent()
    {
        return _progress * A.VQ.cte(24224) / _achievementCeil;
    }

    public string Type
    {
        get { return _type; }
        private set { _type = value; }
    }

    public string Name
    {
        get { return _name; }
        private set { _name = value; }
    }

    public string Task
    {
        get { return _task; }
        private set { _task = value; }
    }
    
    public string GameCenterID
    {
        get { return m_GCAchievementsID; }
        private set { m_GCAchievementsID = value; }
    }

    /// <summary>
    /// Groups not listed below have no reward and get null. GetData turns that null into an amount
    /// of 0.
    /// </summary>
    public Achievement.Reward GetReward()
    {
        switch (Group)
        {
            case EAchievmentGroup.Novice:
                return new Achievement.Reward((ECurrency)A.VQ.C(24228), A.VQ.C(24232));
            case EAchievmentGroup.Duke:
                return new Achievement.Reward((ECurrency)A.VQ.C(24236), A.VQ.C(24240));
            case EAchievmentGroup.Emperor:
                return new Achievement.Reward((ECurrency)A.VQ.C(24244), A.VQ.C(24248));
            case EAchievmentGroup.Crusade:
                return new Achievement.Reward((ECurrency)A.VQ.C(24252), A.VQ.C(24256));
            case EAchievmentGroup.Duelist:
                return new Achievement.Reward((ECurrency)A.VQ.C(24260), A.VQ.C(24264));
            case EAchievmentGroup.Greenhorn:
                return new Achievement.Reward((ECurrency)A.VQ.C(24268), A.VQ.C(24272));
            case EAchievmentGroup.Brute:
                return new Achievement.Reward((ECurrency)A.VQ.C(24276), A.VQ.C(24280));
            case EAchievmentGroup.Warlord:
                return new Achievement.Reward((ECurrency)A.VQ.C(24284), A.VQ.C(24288));
            case EAchievmentGroup.Carnage:
                return new Achievement.Reward((ECurrency)A.VQ.C(24292), A.VQ.C(24296));
            case EAchievmentGroup.Brawler:
                return new Achievement.Reward((ECurrency)A.VQ.C(24300), A.VQ.C(24304));
            default:
                return null;
        }
    }

    public void SetProgress(int progress)
    {
        // Only the upper bound is enforced: with a ceiling of 10, 14 becomes 10 and -3 stays -3.
        // Calling this directly skips the guard, the change flag and the collection notification
        // that the Progress setter adds.
        _progress = System.Math.Min(progress, _achievementCeil);
    }

    // The guard and the letter names ND, the achievements panels and the battle classes use.

    /// <summary>
    /// Guard of the Progress setter: progress is taken only while the achievement is not yet
    /// completed (a completed one already holds its ceiling).
    /// </summary>
    private bool cvs()
    {
        return !IsCompleted();
    }

    /// <summary>
    /// The group shown in the left side panel of the achievements panel.
    /// </summary>
    public static EAchievmentGroup D(EAchievmentGroup group)
    {
        return GetCounterpartGroup(group);
    }

    /// <summary>
    /// The group shown in the right side panel of the achievements panel.
    /// </summary>
    public static EAchievmentGroup cvq(EAchievmentGroup group)
    {
        return GetFollowingGroup(group);
    }

    /// <summary>
    /// Same result as GetTier() on this instance's Group.
    /// </summary>
    public int C()
    {
        return GetTier();
    }

    /// <summary>
    /// Same result as the static GetTier(group).
    /// </summary>
    public static int C(EAchievmentGroup group)
    {
        return GetTier(group);
    }

    /// <summary>
    /// Same result as IsCompleted.
    /// </summary>
    public bool E()
    {
        return IsCompleted();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int get_D()
    {
        return Progress;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_D(int value)
    {
        Progress = value;
    }

    /// <summary>
    /// Same value as GetProgressPercent.
    /// </summary>
    public float cvt()
    {
        return GetProgressPercent();
    }

    /// <summary>
    /// Returns a new Reward or null, as GetReward does.
    /// </summary>
    public Achievement.Reward cvu()
    {
        return GetReward();
    }

    // Game's names (rewards for achievements done before rewards existed).

    public bool IsDone()
    {
        // Same result as IsCompleted and E.
        return IsCompleted();
    }

    /// <summary>
    /// What Game reads of an achievement: its side and the amount of its reward.
    /// </summary>
    public sealed class Data
    {
        /// <summary>
        /// Copied from the achievement's Side property, which comes from the constructor.
        /// </summary>
        public readonly ESide Side;

        /// <summary>
        /// The amount of the achievement's reward; 0 for a group with no reward (GetReward null).
        /// </summary>
        public readonly int RewardInAppCurrency;

        public Data(ESide side, int rewardInAppCurrency)
        {
            Side = side;
            RewardInAppCurrency = rewardInAppCurrency;
        }
    }

    /// <summary>
    /// Builds a fresh snapshot on each call, so later progress does not change a Data already
    /// handed out.
    /// </summary>
    public Achievement.Data GetData()
    {
        Achievement.Reward reward = GetReward();
        return new Achievement.Data(Side, reward != null ? reward.Amount : 0);
    }
}
