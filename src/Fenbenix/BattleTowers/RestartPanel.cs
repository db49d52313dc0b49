namespace Fenbenix.BattleTowers
{
	/// <summary>
	/// Panel of the battle GUI that goes with RestartButton. GameplayGUI only declares a field of
	/// it; nothing builds or uses it in the tree.
	/// </summary>
	public sealed class RestartPanel
	{
	}
}
