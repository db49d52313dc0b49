using System;

namespace A
{
	/// <summary>
	/// The scores of all countries for one side arrived (MainServerCommunications, GlobalScores).
	/// </summary>
	public sealed class FO : EventArgs
	{
		private readonly ESide side;

		private readonly string[] names;

		private readonly int[] scores;

		public FO(ESide side, string[] names, int[] scores)
		{
			this.side = side;
			this.names = names;
			this.scores = scores;
		}

		public ESide Side
		{
			get { return side; }
		}

		/// <summary>The country names, in the order of Scores.</summary>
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
