using System;

namespace A
{
	/// <summary>
	/// A discount offer for a marketplace item.
	/// </summary>
	public sealed class ShopOffer
	{
		//-------------------------------------------------------------------
		// Fields.

		private int _percentDiscount;
		private DateTime _timeValidUntil;
		private EMarketplaceItem _marketplaceItem;
		private EShopOfferCurrency _currency;
		private bool _isShown;

		//-------------------------------------------------------------------
		// Methods.

		public ShopOffer(int percentDiscount, DateTime timeValidUntil, EMarketplaceItem marketplaceItem, EShopOfferCurrency currency)
		{
			PercentDiscount = percentDiscount;
			TimeValidUntil = timeValidUntil;
			MarketplaceItem = marketplaceItem;
			Currency = currency;
		}

		public int PercentDiscount
		{
			get { return _percentDiscount; }
			private set { _percentDiscount = value; }
		}

		public DateTime TimeValidUntil
		{
			get { return _timeValidUntil; }
			private set { _timeValidUntil = value; }
		}

		public EMarketplaceItem MarketplaceItem
		{
			get { return _marketplaceItem; }
			private set { _marketplaceItem = value; }
		}

		public EShopOfferCurrency Currency
		{
			get { return _currency; }
			private set { _currency = value; }
		}

		public bool IsShown
		{
			get { return _isShown; }
			set { _isShown = value; }
		}

		/// <summary>
		/// Picture of the offer's currency.
		/// </summary>
		public ECurrencyPic GetCurrencyPic()
		{
			// Only one currency value maps to the other picture; every other currency maps to the
			// same one.
			return (ECurrencyPic)((int)Currency != VQ.C(2456) ? VQ.C(2464) : VQ.C(2460));
		}

		/// <summary>
		/// Price after the discount.
		/// </summary>
		public int GetPrice(int price)
		{
			if ((int)Currency == VQ.C(2468))
			{
				return price;
			}
			// The factor is derived from the percentage, and the result is held at a floor by
			// Math.Max, so large discounts cannot drop below it.
			XP factor = (XP)(VQ.cte(2472) - PercentDiscount / VQ.cte(2476));
			return Math.Max(CQ.E((XP)price * factor), VQ.C(2480));
		}

		/// <summary>
		/// Price after the discount.
		/// </summary>
		public int GetDiscountedPrice(int price)
		{
			// This compares Currency with the enum's zero value directly, while GetPrice compares
			// it with a looked-up value.
			if (Currency == 0)
			{
				return price;
			}
			XP factor = (XP)(VQ.cte(2484) - PercentDiscount / VQ.cte(2488));
			return Math.Max(CQ.E((XP)price * factor), VQ.C(2492));
		}

		//-------------------------------------------------------------------
		// The shop's names: C(gold price) and D(diamond price) give the price after the
		// discount, C() the currency picture.

		public int C(int price)
		{
			return GetPrice(price);
		}

		public int D(int price)
		{
			return GetDiscountedPrice(price);
		}

		public ECurrencyPic C()
		{
			return GetCurrencyPic();
		}
	}
} // namespace A
