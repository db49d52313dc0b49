namespace A
{
	/// <summary>
	/// The share check boxes (BH) of the campaign results panel (PF), one for each social network.
	/// PF's constructor, which would build the group, is missing from the tree; nothing of the
	/// group is used yet.
	/// </summary>
	public sealed class WG
	{
	}
}
