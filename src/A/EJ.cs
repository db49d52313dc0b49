/*
 * Abstract base for a marketplace entry: the item is fixed at construction, Available can be set
 * freely, and subclasses implement C returning a string and D taking one.
 */
namespace A
{
	public abstract class EJ
	{
		private EMarketplaceItem marketItem;

		private bool available;

		public EMarketplaceItem MarketItem
		{
			get
			{
				return this.marketItem;
			}
			private set
			{
				this.marketItem = value;
			}
		}

		public bool Available
		{
			get
			{
				return this.available;
			}
			set
			{
				this.available = value;
			}
		}

		protected EJ(EMarketplaceItem item)
		{
			this.MarketItem = item;
		}

		public abstract string C();

		public abstract void D(string value);
	}
}
