namespace A
{
	public sealed class DJ
	{
		public enum EReason
		{
			Gift,
			Purchase,
			SpecialOffer
		}

		public DJ.EReason C;

		/// <summary>
		/// Currency amount granted; ECurrency in bcn gives its kind.
		/// </summary>
		public int bcm;

		public ECurrency bcn;

		public string bco;
	}
}
