using System;

namespace A
{
	/// <summary>
	/// The city scores of one country for one side arrived.
	/// </summary>
	public sealed class HO : EventArgs
	{
		private readonly ESide side;

		private readonly string country;

		private readonly string[] names;

		private readonly int[] scores;

		public HO(ESide side, string country, string[] names, int[] scores)
		{
			this.side = side;
			this.country = country;
			this.names = names;
			this.scores = scores;
		}

		public ESide Side
		{
			get { return side; }
		}

		public string Country
		{
			get { return country; }
		}

		/// <summary>The city names, in the order of Scores.</summary>
		public string[] Names
		{
			get { return names; }
		}

		public int[] Scores
		{
			get { return scores; }
		}
	}
}
