/*
 * Keeps the levels of four stats for one marketplace item and converts them to and from text. The
 * constructor picks the stat types by item group (buildings, towers or warriors) and creates the
 * GJ upgrades for the owner. Lookups go by position or by type, and GetTotalLevel sums the levels.
 * C writes each stat's type and level in list order, and D reads them back into the existing Stat
 * objects by position.
 */
using System;
using System.Collections.Generic;

namespace A
{
    public sealed class ZK : EJ
    {
        private readonly List<MarketplaceStatsItem.Stat> stats;
        private GJ upgrades;

        public ZK(UM owner, EMarketplaceItem item) : base(item)
        {
            stats = new List<MarketplaceStatsItem.Stat>();

            // An item outside the three groups leaves stats empty. GetStat(int) and D then throw
            // ArgumentOutOfRangeException, GetStat(type) returns null and C returns an empty
            // string.
            switch (item)
            {
                case EMarketplaceItem.Building_Castle:
                case EMarketplaceItem.Building_Cottage:
                case EMarketplaceItem.Building_Temple:
                case EMarketplaceItem.Building_MainCamp:
                case EMarketplaceItem.Building_Butchery:
                case EMarketplaceItem.Building_Trap:
                    // The order of these Add calls fixes the positions used by GetStat(int) and by
                    // D; each Stat starts at the level its constructor assigns.
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49456)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49460)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49464)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49468)));
                    break;
                case EMarketplaceItem.Building_GuardTower:
                case EMarketplaceItem.Building_CannonTower:
                case EMarketplaceItem.Building_ScoutTower:
                case EMarketplaceItem.Building_PoisonTower:
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49472)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49476)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49480)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49484)));
                    break;
                case EMarketplaceItem.Warrior_Mercenary:
                case EMarketplaceItem.Warrior_Knight:
                case EMarketplaceItem.Warrior_Paladin:
                case EMarketplaceItem.Warrior_Goblin:
                case EMarketplaceItem.Warrior_Orc:
                case EMarketplaceItem.Warrior_Mutant:
                case EMarketplaceItem.Warrior_ChiefPaladin:
                case EMarketplaceItem.Warrior_SuperMutant:
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49488)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49492)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49496)));
                    stats.Add(new MarketplaceStatsItem.Stat((EStatType)VQ.C(49500)));
                    break;
            }

            Upgrades = new GJ(owner, item);
        }

        public MarketplaceStatsItem.Stat GetStat(int index)
        {
            return this.stats[index];
        }

        public MarketplaceStatsItem.Stat GetStat(EStatType type)
        {
            // If two stats share a type, the first in list order is returned; null means no stat
            // has that type.
            foreach (MarketplaceStatsItem.Stat stat in this.stats)
            {
                if (stat.Type == type)
                {
                    return stat;
                }
            }

            return null;
        }

        public GJ Upgrades
        {
            get
            {
                return this.upgrades;
            }

            private set
            {
                this.upgrades = value;
            }
        }

        public int GetTotalLevel()
        {
            // Example: with levels 1, 2, 0 and 3, the result is this VQ starting value plus 6.
            int total = VQ.C(49404);
            foreach (MarketplaceStatsItem.Stat stat in this.stats)
            {
                total += stat.Level;
            }

            return total;
        }

        // Letter names: E(index) and E(type) = GetStat, E() = GetTotalLevel.

        public MarketplaceStatsItem.Stat E(int index)
        {
            return GetStat(index);
        }

        public MarketplaceStatsItem.Stat E(EStatType type)
        {
            return GetStat(type);
        }

        public int E()
        {
            return GetTotalLevel();
        }

        public override string C()
        {
            string result = string.Empty;
            foreach (MarketplaceStatsItem.Stat stat in this.stats)
            {
                // Each stat appends a separator, the type's enum name, a second separator, then
                // the level in decimal; D finds the level by the last occurrence of that second
                // separator.
                result = result + UQ.C(9592) + stat.Type;
                result = result + UQ.C(8211) + stat.Level;
            }

            return result;
        }

        public override void D(string data)
        {
            // The loop bounds and step come from VQ, and stats[i] is indexed directly, so the
            // range must stay within the entries the constructor created.
            for (int i = VQ.C(49408); i < VQ.C(49452); i += VQ.C(49448))
            {
                char[] separators = new char[VQ.C(49412)];
                separators[VQ.C(49416)] = (char)VQ.C(49420);
                string[] array = data.Split(separators);
                // num is derived from the last position of the level separator in that piece. It
                // bounds the type name taken by Substring and indexes the single character parsed
                // as the level, so only one-digit levels read back unchanged.
                int num = array[i + VQ.C(49424)].LastIndexOf(UQ.C(8211)) + VQ.C(49428);
                string text = array[i + VQ.C(49432)].Substring(VQ.C(49436), num - VQ.C(49440));
                // Enum.Parse throws ArgumentException for a name that is not an EStatType member,
                // and int.Parse throws FormatException for a non-digit character.
                stats[i].Type = (EStatType)Enum.Parse(typeof(EStatType), text);
                this.stats[i].Level = int.Parse(string.Empty + array[i + VQ.C(49444)][num]);
            }
        }

        public sealed class Stat
        {
            private int level;
            private EStatType type;

            public Stat(EStatType type)
            {
                this.Type = type;
                this.Level = VQ.C(49504);
            }

            public int Level
            {
                get
                {
                    return this.level;
                }

                set
                {
                    this.level = value;
                }
            }

            public EStatType Type
            {
                get
                {
                    return this.type;
                }

                set
                {
                    this.type = value;
                }
            }
        }
    }
}
