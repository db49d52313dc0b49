namespace A {
	/// <summary>
	/// A pair of device coordinates: C is the latitude and D the longitude. SharedState packs its
	/// two stored fields into a new XL on each read and splits one back on each write.
	/// </summary>
	public sealed class XL {
		private readonly XP latitude;
		private readonly XP longitude;

		public XL(XP latitude, XP longitude) {
			this.latitude = latitude;
			this.longitude = longitude;
		}

		public XP C {
			get { return latitude; }
		}

		public XP D {
			get { return longitude; }
		}
	}
}
