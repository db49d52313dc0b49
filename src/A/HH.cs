/*
 * Implements GH with the same methods as KH, but every body is empty, so each call returns without
 * queuing or sending anything.
 */
namespace A
{
	public sealed class HH : GH
	{
		public void C(JH message)
		{
		}

		public void D(EMarketplaceItem item, int count, SharedState state)
		{
		}

		public void E(EMarketplaceItem item, int count, SharedState state)
		{
		}

		public void F(EMarketplaceItem item, int count, SharedState state)
		{
		}

		public void G(EMarketplaceItem item, SharedState state)
		{
		}

		public void H(IH upgrade, SharedState state)
		{
		}

		public void I(int amount, SharedState state)
		{
		}
	}
}
