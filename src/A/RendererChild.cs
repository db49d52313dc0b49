/*
 * Base class for objects that belong to one DC renderer, which can be assigned only once.
 */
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
				// Any later assignment throws, even with the same value, while a null first
				// assignment leaves the renderer still assignable.
				if (renderer == null) {
					renderer = value;
				} else throw new System.Exception(StringPool.Get(3530));
			}
		}

		/// <summary>
		/// The pools' name for Renderer.
		/// </summary>
		public DC World {
			get {
				return Renderer;
			}
			set {
				Renderer = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L(DC value) {
			Renderer = value;
		}
	}
}
