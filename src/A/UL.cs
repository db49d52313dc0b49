namespace A
{
	/// <summary>
	/// A device location by name: country (C) and city (D). DeviceLocationRefresher reports it and
	/// SharedState keeps the last one known.
	/// </summary>
	public sealed class UL
	{
		private readonly string country;

		private readonly string city;

		private UL(string country, string city)
		{
			this.country = country;
			this.city = city;
		}

		/// <summary>
		/// SharedState builds it under the name C, which C# cannot give a method beside the
		/// property C; that caller uses Create.
		/// </summary>
		public static UL Create(string country, string city)
		{
			return new UL(country, city);
		}

		/// <summary>The country.</summary>
		public string C
		{
			get { return country; }
		}

		/// <summary>The city.</summary>
		public string D
		{
			get { return city; }
		}
	}
}
