namespace A
{
	/// <summary>
	/// One mission of a map's mission list (PJ): whether the player has completed it. Battle and
	/// the results panels read the flag; the end of a battle sets it.
	/// </summary>
	public sealed class VJ
	{
		private bool completed;

		public bool Completed
		{
			get { return completed; }
			set { completed = value; }
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool get_C()
		{
			return completed;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(bool value)
		{
			completed = value;
		}
	}
}
