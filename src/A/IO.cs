using System;

namespace A
{
	/// <summary>
	/// The city scores of one country for one side could not be fetched.
	/// </summary>
	public sealed class IO : EventArgs
	{
		private readonly ESide side;

		private readonly string country;

		public IO(ESide side, string country)
		{
			this.side = side;
			this.country = country;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ESide get_C()
		{
			return side;
		}

		/// <summary>The country.</summary>
		[System.Runtime.CompilerServices.SpecialName]
		public string get_D()
		{
			return country;
		}
	}
}
