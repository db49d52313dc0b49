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
    /// The table comes from the game's text table (UM) under keys made of the item's name, as
    /// Q.P takes its texts; the original key and constant layout is not part of this source, so
    /// an absent key gives the key itself and reading a number from it throws.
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
            string key = item.ToString();
            name = texts.C(key);
            description = texts.C(key + ".Description");
            unlockGold = int.Parse(texts.C(key + ".Gold"));
            unlockDiamonds = int.Parse(texts.C(key + ".Diamonds"));
            unlockStars = int.Parse(texts.C(key + ".Stars"));

            int rows = int.Parse(texts.C(key + ".Stats"));
            statTypes = new EStatType[rows];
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
            for (int i = 0; i < rows; i++)
            {
                string rowKey = key + "." + i;
                statTypes[i] = (EStatType)Enum.Parse(typeof(EStatType), texts.C(rowKey + ".Stat"));
                statNames[i] = texts.C(rowKey + ".Name");
                statLevelNames[i] = texts.C(rowKey + ".LevelName");
                statDescriptions[i] = texts.C(rowKey + ".Description");
                statMaxedDescriptions[i] = texts.C(rowKey + ".MaxedDescription");
                baseValues[i] = XP.FromString(texts.C(rowKey + ".Base"));
                growths[i] = XP.FromString(texts.C(rowKey + ".Growth"));
                steps[i] = XP.FromString(texts.C(rowKey + ".Step"));
                goldPrices[i] = ReadLevels(texts.C(rowKey + ".Gold"));
                diamondPrices[i] = ReadLevels(texts.C(rowKey + ".Diamonds"));
                starPrices[i] = ReadLevels(texts.C(rowKey + ".Stars"));
            }
        }

        /// <summary>
        /// One price per level, separated by spaces.
        /// </summary>
        private static int[] ReadLevels(string text)
        {
            string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int[] levels = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                levels[i] = int.Parse(parts[i]);
            }
            return levels;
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

        // The callers' names.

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
