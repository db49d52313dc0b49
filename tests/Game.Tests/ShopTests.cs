using System;
using A;
using Xunit;

// The shop's time-limited offers (KK of ShopOffer, called OB) and their countdown text (YB.XB),
// the parts that read no table.
public class ShopTests
{
    // One offer per item (the first kept), expired ones dropped on the next add, and the shop
    // shown the first offer of its side not yet seen.
    [Fact]
    public void OffersKeepOnePerItemDropExpiredOnesAndServeTheUnseenOfASide()
    {
        DateTime later = DateTime.Now.AddHours(1);
        KK offers = new KK();
        ShopOffer knight = new ShopOffer(20, later, EMarketplaceItem.Warrior_Knight, default(EShopOfferCurrency));
        ShopOffer heal = new ShopOffer(15, later, EMarketplaceItem.Spell_Heal, default(EShopOfferCurrency));
        ShopOffer orc = new ShopOffer(10, later, EMarketplaceItem.Warrior_Orc, default(EShopOfferCurrency));
        offers.C(knight);
        offers.C(new ShopOffer(50, later, EMarketplaceItem.Warrior_Knight, default(EShopOfferCurrency)));
        offers.C(new ShopOffer(30, DateTime.Now.AddSeconds(-1), EMarketplaceItem.Enchantment_Spikes, default(EShopOfferCurrency)));
        Assert.NotNull(offers.cyr(EMarketplaceItem.Enchantment_Spikes));
        offers.C(heal);
        offers.C(orc);
        Assert.Equal(new[] { knight, heal, orc }, offers.Offers);
        Assert.Same(knight, offers.cyr(EMarketplaceItem.Warrior_Knight));

        Assert.Same(knight, offers.Retrieve(ESide.Order));
        knight.IsShown = true;
        Assert.Same(heal, offers.Retrieve(ESide.Order));
        heal.IsShown = true;
        Assert.Null(offers.Retrieve(ESide.Order));
        Assert.Same(orc, offers.Retrieve(ESide.Chaos));
    }

    // The offer countdowns print hours, minutes and seconds, two digits each, days counted as hours.
    [Fact]
    public void CountdownFoldsDaysIntoHours()
    {
        Assert.Equal("26:03:04", YB.XB.ie.Format(new TimeSpan(1, 2, 3, 4)));
        Assert.Equal("00:00:09", YB.XB.D.Format(TimeSpan.FromSeconds(9)));
    }
}
