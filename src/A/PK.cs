using System;
using UnityEngine;

namespace A
{
	public sealed class PK : EJ
	{
		protected int price;

		protected int basePrice;

		protected int amount;

		/// <summary>
		/// Starts a fixed span before now, so the item is treated as last used in the past until a
		/// saved value is loaded.
		/// </summary>
		protected DateTime lastTime = DateTime.Now - new TimeSpan(VQ.C(46268), VQ.C(46272), VQ.C(46276), VQ.C(46280));

		public PK(EMarketplaceItem item) : base(item)
		{
			InitValues();
		}

		/// <summary>
		/// When the item was last unlocked or used (GuiController: a power-up bought with diamonds
		/// is dated back so it counts as unlocked at once).
		/// </summary>
		public DateTime UnlockedAt
		{
			get { return lastTime; }
			set { lastTime = value; }
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public DateTime get_E()
		{
			return lastTime;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void set_E(DateTime value)
		{
			lastTime = value;
		}

		/// <summary>
		/// C and D round-trip lastTime as a tick count. D throws on text that is not a valid long.
		/// </summary>
		public override string C()
		{
			return lastTime.Ticks.ToString();
		}

		public override void D(string value)
		{
			lastTime = new DateTime(long.Parse(value));
		}

		/// <summary>
		/// EndGame's name for UnlockedAt (it calls this class PMarketplaceItem): the spells taken
		/// into a battle are dated to the end of that battle.
		/// </summary>
		public DateTime TimeBought
		{
			get { return lastTime; }
			set { lastTime = value; }
		}

		/// <summary>
		/// Game's name for UnlockedAt (it calls this class EMarketplaceItemUpgrade: the local
		/// notifications look at the time since the item was bought).
		/// </summary>
		public DateTime DateTimePurchased
		{
			get { return lastTime; }
			set { lastTime = value; }
		}

		/// <summary>
		/// EndGame's name for the price: the stars an item needs before it becomes available.
		/// </summary>
		public int CostInStars
		{
			get { return price; }
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int get_Price()
		{
			return price;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int get_F()
		{
			return basePrice;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public int get_G()
		{
			return amount;
		}

		/// <summary>
		/// Fills amount, base price and the derived price from the item kind. Kinds with no case
		/// keep all three at zero.
		/// </summary>
		private void InitValues()
		{
			EMarketplaceItem marketItem = MarketItem;
			switch ((int)marketItem - VQ.C(46008))
			{
				case 5:
					amount = VQ.C(46012);
					basePrice = VQ.C(46016);
					// The price is the base price times two multipliers, rounded to the nearest
					// int. For example, 100 × 1.5 × 0.9 gives 135.
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46020) * VQ.cte(46024));
					break;
				case 6:
					amount = VQ.C(46028);
					basePrice = VQ.C(46032);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46036) * VQ.cte(46040));
					break;
				case 4:
					amount = VQ.C(46044);
					basePrice = VQ.C(46048);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46052) * VQ.cte(46056));
					break;
				case 7:
					amount = VQ.C(46060);
					basePrice = VQ.C(46064);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46068) * VQ.cte(46072));
					break;
				case 20:
					amount = VQ.C(46076);
					basePrice = VQ.C(46080);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46084) * VQ.cte(46088));
					break;
				case 21:
					amount = VQ.C(46092);
					basePrice = VQ.C(46096);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46100) * VQ.cte(46104));
					break;
				case 23:
					amount = VQ.C(46108);
					basePrice = VQ.C(46112);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46116) * VQ.cte(46120));
					break;
				case 22:
					amount = VQ.C(46124);
					basePrice = VQ.C(46128);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46132) * VQ.cte(46136));
					break;
				case 1:
					amount = VQ.C(46140);
					basePrice = VQ.C(46144);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46148) * VQ.cte(46152));
					break;
				case 3:
					amount = VQ.C(46156);
					basePrice = VQ.C(46160);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46164) * VQ.cte(46168));
					break;
				case 0:
					amount = VQ.C(46172);
					basePrice = VQ.C(46176);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46180) * VQ.cte(46184));
					break;
				case 2:
					amount = VQ.C(46188);
					basePrice = VQ.C(46192);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46196) * VQ.cte(46200));
					break;
				case 16:
					amount = VQ.C(46204);
					basePrice = VQ.C(46208);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46212) * VQ.cte(46216));
					break;
				case 17:
					amount = VQ.C(46220);
					basePrice = VQ.C(46224);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46228) * VQ.cte(46232));
					break;
				case 19:
					amount = VQ.C(46236);
					basePrice = VQ.C(46240);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46244) * VQ.cte(46248));
					break;
				case 18:
					amount = VQ.C(46252);
					basePrice = VQ.C(46256);
					price = Mathf.RoundToInt((float)basePrice * VQ.cte(46260) * VQ.cte(46264));
					break;
			}
		}
	}
}
