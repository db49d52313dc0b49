namespace A
{
	/// <summary>
	/// PJ only holds a list of VJ items. Callers read and change that list directly.
	/// </summary>
	public	sealed class	PJ
	{
		protected	System.Collections.Generic.List<VJ>		items	= new System.Collections.Generic.List<VJ>();

		public		    PJ() {}

		public		System.Collections.Generic.List<VJ>		get_C			() {return items;}

		// EndGame's name for the list (it calls this class MissionList).
		public		System.Collections.Generic.List<VJ>		Items			{get {return items;}}
	}
}
