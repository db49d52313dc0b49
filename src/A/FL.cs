namespace A {
	/// <summary>
	/// Owner of a Model's copy (Model.Owner, next to Model.Copy and Model.Batch). Nothing in this
	/// source reads the owner or calls any member on it, so the class carries no members.
	/// </summary>
	public sealed class FL {
	}
}
