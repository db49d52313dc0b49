using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// The item lists of the upgrade shop (Shop, its swipe input JK, the first-buy dialog and the
    /// page strip; readable callers name it MarketplaceItems). The shop items are the ones that
    /// carry upgrade tables (ZK), in the order Shop.GetItemPicture lists them, grouped as ZK groups
    /// their stats: buildings, towers and warriors; spells come from Marketplace's item types.
    /// </summary>
    public static class UJ
    {
        private static readonly EMarketplaceItem[] Buildings = new EMarketplaceItem[]
        {
            EMarketplaceItem.Building_Castle,
            EMarketplaceItem.Building_Cottage,
            EMarketplaceItem.Building_Temple,
            EMarketplaceItem.Building_MainCamp,
            EMarketplaceItem.Building_Butchery,
            EMarketplaceItem.Building_Trap
        };

        private static readonly EMarketplaceItem[] Towers = new EMarketplaceItem[]
        {
            EMarketplaceItem.Building_GuardTower,
            EMarketplaceItem.Building_CannonTower,
            EMarketplaceItem.Building_ScoutTower,
            EMarketplaceItem.Building_PoisonTower
        };

        private static readonly EMarketplaceItem[] Warriors = new EMarketplaceItem[]
        {
            EMarketplaceItem.Warrior_Mercenary,
            EMarketplaceItem.Warrior_Knight,
            EMarketplaceItem.Warrior_Paladin,
            EMarketplaceItem.Warrior_ChiefPaladin,
            EMarketplaceItem.Warrior_Goblin,
            EMarketplaceItem.Warrior_Orc,
            EMarketplaceItem.Warrior_Mutant,
            EMarketplaceItem.Warrior_SuperMutant
        };

        private static readonly EMarketplaceItem[] Spells = new EMarketplaceItem[]
        {
            EMarketplaceItem.Spell_Heal,
            EMarketplaceItem.Spell_Sprint,
            EMarketplaceItem.Spell_Might,
            EMarketplaceItem.Spell_Duplicate,
            EMarketplaceItem.Spell_Berserker,
            EMarketplaceItem.Spell_StoneSkin,
            EMarketplaceItem.Spell_Reanimate,
            EMarketplaceItem.Spell_Invisibility
        };

        /// <summary>
        /// The items of the lists that belong to the side, in list order.
        /// </summary>
        private static EMarketplaceItem[] OfSide(ESide side, params EMarketplaceItem[][] lists)
        {
            List<EMarketplaceItem> items = new List<EMarketplaceItem>();
            foreach (EMarketplaceItem[] list in lists)
            {
                foreach (EMarketplaceItem item in list)
                {
                    if (Marketplace.GetItemSide(item) == side)
                    {
                        items.Add(item);
                    }
                }
            }
            return items.ToArray();
        }

        /// <summary>
        /// Every upgrade-shop item of the side: buildings, towers, then warriors.
        /// </summary>
        public static EMarketplaceItem[] GetShopItems(ESide side)
        {
            return OfSide(side, Buildings, Towers, Warriors);
        }

        /// <summary>
        /// The items of a shop category for the side; a category with no shop items gives none.
        /// </summary>
        public static EMarketplaceItem[] GetAllItemTypesFor(EMarketplaceItemCategory category, ESide side)
        {
            switch (category)
            {
                case EMarketplaceItemCategory.Buildings:
                    return OfSide(side, Buildings, Towers);
                case EMarketplaceItemCategory.Warriors:
                    return OfSide(side, Warriors);
                case EMarketplaceItemCategory.Spells:
                    return OfSide(side, Spells);
                case EMarketplaceItemCategory.BuildingsAndWarriors:
                    return GetShopItems(side);
                default:
                    return new EMarketplaceItem[0];
            }
        }

        /// <summary>
        /// Items per side in each group (both sides have the same counts); the page strip draws
        /// one dot per item.
        /// </summary>
        public static int BuildingCount
        {
            get { return OfSide(ESide.Order, Buildings).Length; }
        }

        public static int TowerCount
        {
            get { return OfSide(ESide.Order, Towers).Length; }
        }

        public static int WarriorCount
        {
            get { return OfSide(ESide.Order, Warriors).Length; }
        }

        public static int SpellCount
        {
            get { return OfSide(ESide.Order, Spells).Length; }
        }

        // Letter names.

        public static EMarketplaceItem[] F(ESide side)
        {
            return GetShopItems(side);
        }

        public static EMarketplaceItem[] C(EMarketplaceItemCategory category, ESide side)
        {
            return GetAllItemTypesFor(category, side);
        }

        public static int bhl
        {
            get { return SpellCount; }
        }

        public static int bho
        {
            get { return WarriorCount; }
        }

        public static int bhp
        {
            get { return BuildingCount; }
        }

        public static int bhm
        {
            get { return TowerCount; }
        }

        public static int bhn
        {
            get { return WarriorCount; }
        }
    }
}
