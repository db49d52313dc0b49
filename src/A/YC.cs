/*
 * Picks a marketplace item by weight and targets the home building of the side its warrior belongs
 * to. Items and weights are registered with D(item, weight), which keeps totalWeight in step. Act
 * rolls over that total, walks the items in order and stores the first item where the roll is at
 * or below zero, or the last item.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed class YC : BD
    {
        protected sealed class WeightedItem
        {
            public EMarketplaceItem Item;

            public XP Weight;
        }

        protected Marketplace marketplace;

        protected List<WeightedItem> items = new List<WeightedItem>();

        /// <summary>
        /// The sum of the weights added, which the roll ranges over.
        /// </summary>
        protected XP totalWeight = XP.D(0.0);

        public void D(Battle battle, XP difficulty)
        {
            this.lr = battle;
            this.marketplace = battle.BattleGUI.Marketplace;
            XP delay = XP.C(CQ.F(XP.D(0.0), XP.D(1.0), difficulty), XP.D(Random.Range(0f, 1f)));
            this.D(battle, difficulty, delay);
        }

        public void D(EMarketplaceItem item, XP weight)
        {
            this.items.Add(new WeightedItem
            {
                Item = item,
                Weight = weight
            });
            this.totalWeight = XP.E(this.totalWeight, weight);
        }

        protected override void Act()
        {
            // With no registered items the loop sets nothing, and lm keeps its earlier value for
            // the home lookup.
            XP pick = XP.D(Random.Range(0f, this.totalWeight.dfh()));
            foreach (WeightedItem item in this.items)
            {
                this.lm = item.Item;
                pick = XP.F(pick, item.Weight);
                if (XP.IsLessOrEqual(pick, XP.D(0.0)))
                {
                    break;
                }
            }

            // Order warriors target the type O building and warriors of any other side target type
            // P, as found by Timers.ctt.
            EWarrior warrior = Marketplace.cxx(this.lm);
            ESide side = FJ.cxf(warrior);
            ELevelObj homeType = ((side != ESide.Order) ? ELevelObj.P : ELevelObj.O);
            this.ls = this.lr.Game.World.Timers.ctt(homeType);
        }
    }
}
