namespace A
{
	/// <summary>
	/// The share check boxes (BH) of the campaign results panel (PF), one for each social network.
	/// PF declares a field of it but builds its check boxes itself; nothing makes the group.
	/// </summary>
	public sealed class WG
	{
	}
}
