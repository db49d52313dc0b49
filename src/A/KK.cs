/*
 * Holds the player's time-limited shop offers, with at most one offer per marketplace item.
 * Initialize (C(player, side, chance)) rolls whether a new offer appears and picks its currency
 * and price tier, its expiry and a random upgradable item of the given side, then stores it
 * through C(OB). Expired offers are purged by C() before every add and every roll. Retrieve
 * returns the first unshown offer for a side, and ResetVisited sets IsShown on every offer for an
 * item.
 */
using System;
using System.Collections.Generic;

namespace A
{
    public sealed class KK
    {
        protected List<OB> offers = new List<OB>();

        public List<OB> Offers
        {
            get
            {
                return offers;
            }
        }

        /// <summary>
        /// Changes every matching offer, not just the first; the IsShown value comes from a
        /// constant.
        /// </summary>
        public void C(EMarketplaceItem item)
        {
            foreach (OB offer in offers)
            {
                if (offer.MarketplaceItem == item)
                {
                    offer.IsShown = VQ.C(45720) != 0;
                }
            }
        }

        /// <summary>
        /// Returns the first offer for the item, or null; C(OB) uses it to keep items unique.
        /// </summary>
        public OB cyr(EMarketplaceItem item)
        {
            foreach (OB offer in offers)
            {
                if (offer.MarketplaceItem == item)
                {
                    return offer;
                }
            }
            return null;
        }

        // GuiController's names: ResetVisited = C(item), Retrieve = C(side).

        public void ResetVisited(EMarketplaceItem item)
        {
            C(item);
        }

        public OB Retrieve(ESide side)
        {
            return C(side);
        }

        // EndGame's name: Initialize = C(player, side, chance), the roll for a new offer.

        public void Initialize(FJ player, ESide side, XP chance)
        {
            C(player, side, chance);
        }

        /// <summary>
        /// Marketplace.C gives each item's side; only offers not yet shown qualify, taken in
        /// insertion order.
        /// </summary>
        public OB C(ESide side)
        {
            foreach (OB offer in offers)
            {
                ESide offerSide = Marketplace.C(offer.MarketplaceItem);
                if (offerSide == side && !offer.IsShown)
                {
                    return offer;
                }
            }
            return null;
        }

        /// <summary>
        /// Expired offers are removed first, so an expired offer for the same item never blocks a
        /// new one.
        /// </summary>
        public void C(OB offer)
        {
            C();
            if (cyr(offer.MarketplaceItem) != null)
            {
                return;
            }
            offers.Add(offer);
        }

        /// <summary>
        /// Candidates are the player's upgradable ZK entries of the side whose E() level is below a
        /// constant; one is picked by rounding (count − constant) × Random.value. With no
        /// candidate, a constant default is returned.
        /// </summary>
        protected EMarketplaceItem C(FJ player, ESide side)
        {
            EMarketplaceItem result = (EMarketplaceItem)VQ.C(45724);
            List<EMarketplaceItem> candidates = new List<EMarketplaceItem>();
            int maxLevel = VQ.C(45728);
            foreach (EJ entry in player.MarketplaceList)
            {
                ESide entrySide = Marketplace.C(entry.MarketItem);
                if (entrySide == side && entry is ZK)
                {
                    ZK upgradable = entry as ZK;
                    int level = upgradable.E();
                    if (level < maxLevel)
                    {
                        candidates.Add(entry.MarketItem);
                    }
                }
            }
            if (candidates.Count > VQ.C(45732))
            {
                int index = UnityEngine.Mathf.RoundToInt((candidates.Count - VQ.C(45736)) * UnityEngine.Random.value);
                result = candidates[index];
            }
            return result;
        }

        public void C(FJ player, ESide side, XP chance)
        {
            C();
            // Random.value lies in [0, 1], so a chance of 1 or more always continues and a
            // negative chance never does.
            if ((XP)UnityEngine.Random.value > chance)
            {
                return;
            }
            XP roll = (XP)UnityEngine.Random.value;
            EShopOfferCurrency currency = (EShopOfferCurrency)VQ.C(45740);
            int minPrice = VQ.C(45744);
            int maxPrice = VQ.C(45748);
            int priceStep = VQ.C(45752);
            // The second roll picks a tier: the two thresholds are checked in order, and a roll
            // above both keeps the defaults set above.
            if (roll <= (XP)VQ.cte(45756))
            {
                currency = (EShopOfferCurrency)VQ.C(45760);
                minPrice = VQ.C(45764);
                maxPrice = VQ.C(45768);
                priceStep = VQ.C(45772);
            }else if (roll <= (XP)VQ.cte(45776))
            {
                currency = (EShopOfferCurrency)VQ.C(45780);
                minPrice = VQ.C(45784);
                maxPrice = VQ.C(45788);
                priceStep = VQ.C(45792);
            }
            // The price is min plus a whole number of steps. For example, if the square root came
            // to 47 with a step of 10, floor(4.7) = 4 gives min + 40.
            int price = minPrice + UnityEngine.Mathf.FloorToInt(
                UnityEngine.Mathf.Sqrt(
                    UnityEngine.Random.value * UnityEngine.Mathf.Pow(maxPrice - minPrice, VQ.cte(45796))) / priceStep) * priceStep;
            // Expiry is now plus a constant number of minutes plus a random share of another
            // constant.
            DateTime validUntil = DateTime.Now + TimeSpan.FromMinutes(
                VQ.cte(45800) + UnityEngine.Random.value * VQ.cte(45804));
            // The random draws above are made before the item is chosen, so they are spent even
            // when no item is found and nothing is added.
            EMarketplaceItem item = this.C(player, side);
            if ((int)item == VQ.C(45808))
            {
                return;
            }
            OB offer = new OB(price, validUntil, item, currency);
            C(offer);
        }

        /// <summary>
        /// Compares against local DateTime.Now, the same clock C(player, side, chance) uses to set
        /// TimeValidUntil.
        /// </summary>
        public void C()
        {
            offers.RemoveAll(
                delegate (OB offer)
                {
                    return offer.TimeValidUntil < DateTime.Now;
                });
        }
    }
}
