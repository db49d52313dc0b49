/*
 * Static C reports whether a VQ.C constant is nonzero; instances hold nothing.
 */
namespace A
{
	public sealed class OQ
	{
		public OQ()
		{
		}

		public static bool C()
		{
			return ( VQ.C(72038) ) != 0;
		}
	}
}
