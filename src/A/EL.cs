namespace A {
	/// <summary>
	/// The behaviour JC attaches to level objects of kind zero instead of GL. Only its
	/// construction is called in this source.
	/// </summary>
	public sealed class EL : GL {
		public EL(V levelObj) : base(levelObj) {
		}
	}
}
