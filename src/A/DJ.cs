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

		// Game and EndGame (which call the class PurchaseResult and PendingReward) use these names.

		public DJ.EReason Reason
		{
			get { return C; }
			set { C = value; }
		}

		public int BuckCount
		{
			get { return bcm; }
			set { bcm = value; }
		}

		public ECurrency TypeOfBuck
		{
			get { return bcn; }
			set { bcn = value; }
		}

		public string SpecialOfferExtraMessage
		{
			get { return bco; }
			set { bco = value; }
		}
	}
}
