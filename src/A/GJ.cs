using System;

namespace A
{
    /// <summary>
    /// Upgrade table of one shop item (ZK.Upgrades; the shop, the supercharged offer, the unlock
    /// panel, BattleRules and the Open Graph stories read it). It holds the item's title and
    /// description, its unlock price in gold and diamonds with the stars it needs, and one row per
    /// stat, in the order of the item's stats: the stat type, its name, the name with the level,
    /// the description (current and next value in placeholders) and the one shown at the cap, the
    /// value terms (value = base * growth^level + step * level) and the gold, diamond and star
    /// price of each level.
    ///
    /// The rows are the item's stats as ZK lists them (Shop pairs row i with ZK.E(i), BattleRules
    /// finds a ZK stat's row by its type), so the stat types are the constant-table entries ZK
    /// reads for the item's group. The texts and numbers of the rows are the item's entries in the
    /// hidden tables (text keys from the string table through the text table, numbers from the
    /// constant table, as PK and ZK read theirs); those fields keep their defaults and nothing is
    /// put in their place.
    /// </summary>
    public sealed class GJ
    {
        private readonly EMarketplaceItem item;
        private readonly string name;
        private readonly string description;
        private readonly int unlockGold;
        private readonly int unlockDiamonds;
        private readonly int unlockStars;
        private readonly EStatType[] statTypes;
        private readonly string[] statNames;
        private readonly string[] statLevelNames;
        private readonly string[] statDescriptions;
        private readonly string[] statMaxedDescriptions;
        private readonly XP[] baseValues;
        private readonly XP[] growths;
        private readonly XP[] steps;
        private readonly int[][] goldPrices;
        private readonly int[][] diamondPrices;
        private readonly int[][] starPrices;

        public GJ(UM texts, EMarketplaceItem item)
        {
            this.item = item;
            statTypes = GetStatTypes(item);

            int rows = statTypes.Length;
            statNames = new string[rows];
            statLevelNames = new string[rows];
            statDescriptions = new string[rows];
            statMaxedDescriptions = new string[rows];
            baseValues = new XP[rows];
            growths = new XP[rows];
            steps = new XP[rows];
            goldPrices = new int[rows][];
            diamondPrices = new int[rows][];
            starPrices = new int[rows][];
        }

        /// <summary>
        /// The item's stat types in ZK's order: the same constant-table entries ZK's constructor
        /// reads for buildings, towers and warriors; other items have no stats.
        /// </summary>
        private static EStatType[] GetStatTypes(EMarketplaceItem item)
        {
            switch (item)
            {
                case EMarketplaceItem.Building_Castle:
                case EMarketplaceItem.Building_Cottage:
                case EMarketplaceItem.Building_Temple:
                case EMarketplaceItem.Building_MainCamp:
                case EMarketplaceItem.Building_Butchery:
                case EMarketplaceItem.Building_Trap:
                    return new EStatType[] { (EStatType)VQ.C(49456), (EStatType)VQ.C(49460), (EStatType)VQ.C(49464), (EStatType)VQ.C(49468) };
                case EMarketplaceItem.Building_GuardTower:
                case EMarketplaceItem.Building_CannonTower:
                case EMarketplaceItem.Building_ScoutTower:
                case EMarketplaceItem.Building_PoisonTower:
                    return new EStatType[] { (EStatType)VQ.C(49472), (EStatType)VQ.C(49476), (EStatType)VQ.C(49480), (EStatType)VQ.C(49484) };
                case EMarketplaceItem.Warrior_Mercenary:
                case EMarketplaceItem.Warrior_Knight:
                case EMarketplaceItem.Warrior_Paladin:
                case EMarketplaceItem.Warrior_Goblin:
                case EMarketplaceItem.Warrior_Orc:
                case EMarketplaceItem.Warrior_Mutant:
                case EMarketplaceItem.Warrior_ChiefPaladin:
                case EMarketplaceItem.Warrior_SuperMutant:
                    return new EStatType[] { (EStatType)VQ.C(49488), (EStatType)VQ.C(49492), (EStatType)VQ.C(49496), (EStatType)VQ.C(49500) };
                default:
                    return new EStatType[0];
            }
        }

        public EMarketplaceItem Item
        {
            get { return item; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Description
        {
            get { return description; }
        }

        public int UnlockGold
        {
            get { return unlockGold; }
        }

        public int UnlockDiamonds
        {
            get { return unlockDiamonds; }
        }

        public int UnlockStars
        {
            get { return unlockStars; }
        }

        public EStatType[] StatTypes
        {
            get { return statTypes; }
        }

        public string[] StatNames
        {
            get { return statNames; }
        }

        /// <summary>
        /// Stat names with a {0} placeholder for the level.
        /// </summary>
        public string[] StatLevelNames
        {
            get { return statLevelNames; }
        }

        public string[] StatDescriptions
        {
            get { return statDescriptions; }
        }

        public string[] StatMaxedDescriptions
        {
            get { return statMaxedDescriptions; }
        }

        public XP[] BaseValues
        {
            get { return baseValues; }
        }

        public XP[] Growths
        {
            get { return growths; }
        }

        public XP[] Steps
        {
            get { return steps; }
        }

        /// <summary>
        /// The row of the stat; -1 when the item has no such stat.
        /// </summary>
        public int GetStatIndex(EStatType stat)
        {
            return Array.IndexOf(statTypes, stat);
        }

        /// <summary>
        /// Gold price of raising the stat from the level to the next one.
        /// </summary>
        public int GetGoldPrice(EStatType stat, int level)
        {
            return goldPrices[GetStatIndex(stat)][level];
        }

        public int GetDiamondPrice(EStatType stat, int level)
        {
            return diamondPrices[GetStatIndex(stat)][level];
        }

        /// <summary>
        /// Stars the player needs to raise the stat from the level with gold.
        /// </summary>
        public int GetStarsRequired(EStatType stat, int level)
        {
            return starPrices[GetStatIndex(stat)][level];
        }

        // Letter names.

        public string bcw
        {
            get { return Name; }
        }

        public string bcx
        {
            get { return Description; }
        }

        public string[] bcy
        {
            get { return StatNames; }
        }

        public string[] bcz
        {
            get { return StatLevelNames; }
        }

        public string[] bda
        {
            get { return StatDescriptions; }
        }

        public string[] F
        {
            get { return StatMaxedDescriptions; }
        }

        public EStatType[] bdb
        {
            get { return StatTypes; }
        }

        public XP[] bdf
        {
            get { return BaseValues; }
        }

        public XP[] bdg
        {
            get { return Growths; }
        }

        public XP[] bdh
        {
            get { return Steps; }
        }

        public int bdi
        {
            get { return UnlockGold; }
        }

        public int bdj
        {
            get { return UnlockDiamonds; }
        }

        public int bdk
        {
            get { return UnlockStars; }
        }

        public int C(EStatType stat)
        {
            return GetStatIndex(stat);
        }

        public int C(EStatType stat, int level)
        {
            return GetGoldPrice(stat, level);
        }

        public int D(EStatType stat, int level)
        {
            return GetDiamondPrice(stat, level);
        }

        public int E(EStatType stat, int level)
        {
            return GetStarsRequired(stat, level);
        }
    }
}
