namespace Fenbenix.BattleTowers
{
	/// <summary>
	/// Restart button of the battle GUI, built by GameplayGUI only for the builds after the first
	/// game. Nothing else of it is used in the tree, so it only keeps what it is built with.
	/// </summary>
	public sealed class RestartButton
	{
		private readonly Battle battle;

		private readonly CommonElements commonElements;

		private readonly int depth;

		public RestartButton(Battle battle, CommonElements commonElements, int depth)
		{
			this.battle = battle;
			this.commonElements = commonElements;
			this.depth = depth;
		}
	}
}
