namespace A {
	/// <summary>
	/// The behaviour object the registries attach to each model they create (NC for warriors,
	/// JC for level objects other than kind zero). Only its construction is called in this
	/// source; it keeps the model it was made for.
	/// </summary>
	public class GL {
		protected W model;

		public GL(W model) {
			this.model = model;
		}

		public W Model {
			get { return model; }
		}
	}
}
