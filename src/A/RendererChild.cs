namespace A {
	//Abstract
	public abstract class RendererChild {
		//Variables
		private DC renderer;

		//Functions
		public DC Renderer {
			get {
				return renderer;
			}
			set {
				// The renderer can be set only once; a second assignment throws.
				if (renderer == null) {
					renderer = value;
				} else throw new System.Exception(StringPool.Get(3530));
			}
		}
	}
}
