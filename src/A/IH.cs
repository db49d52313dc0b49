/*
 * Holds one upgrade's details: item, stat type and level, amount, an alternative flag and a
 * character. KH.H passes them to its upgrade message builder.
 */
namespace A
{
	public sealed class IH
	{
		public readonly EMarketplaceItem C;

		public readonly EStatType asx;

		public readonly int asy;

		public readonly int D;

		public readonly bool asz;

		public readonly ZK ata;

		public IH(EMarketplaceItem item, ZK.Stat stat, int amount, bool alternative, ZK character)
		{
			C = item;
			asx = stat.Type;
			asy = stat.Level;
			D = amount;
			asz = alternative;
			ata = character;
		}
	}
}
