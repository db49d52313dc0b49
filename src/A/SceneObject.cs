/*
 * Wraps a Unity GameObject made in the constructor and exposes its transform as position, uniform
 * scale, z scale (Depth), x/y scale (FlatScale) and yaw. Position and Rotation keep their own
 * copies as well as writing to the transform. The scale members read and write
 * transform.localScale directly. Assigning K destroys the previous GameObject and caches the new
 * one's transform. After a null assignment, transform is null, and the members that use it throw.
 */
namespace A {
	//Class
	public abstract class L : RendererChild {
		//Variables
		protected UnityEngine.GameObject gameObject;
		protected UnityEngine.Transform transform;
		protected AQ position = AQ.get_K();
		protected XP rotation;

		//Functions
		public L() {
			gameObject = new UnityEngine.GameObject();
			gameObject.name = StringPool.Get(3664);
			transform = gameObject.transform;
		}

		public virtual UnityEngine.GameObject K {
			get {
				return gameObject;
			}
			set {
				// Unity's bool conversion is false for an object that is already destroyed as well
				// as for null, so such an object is not destroyed again.
				if (gameObject) {
					UnityEngine.Object.Destroy(gameObject);
				}
				gameObject = value;
				transform = (gameObject == null ? null : gameObject.transform);
			}
		}

		// Letter names: K = GameObject, M = FlatScale, G = Scale.
		// L = Position cannot be declared here (a member may not carry its class's name): the
		// ((L)x).L at the call sites is pointed at Position (and at Depth where an XP is given).
		public XP M {
			get {
				return FlatScale;
			}
			set {
				FlatScale = value;
			}
		}

		public XP G {
			get {
				return Scale;
			}
			set {
				Scale = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public AQ get_L() {
			return Position;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L(AQ value) {
			Position = value;
		}

		// J: the yaw (Rotation).
		public XP J {
			get {
				return Rotation;
			}
			set {
				Rotation = value;
			}
		}

		public AQ Position {
			get {
				return position;
			}
			set {
				position = value;
				// The AQ components go to x = cmu, y = cmw, z = cmv, so the second and third swap
				// places.
				transform.localPosition = new UnityEngine.Vector3(value.cmu.dfh(), value.cmw.dfh(), value.cmv.dfh());
			}
		}

		public XP Scale {
			get {
				UnityEngine.Vector3 scale = transform.localScale;
				// Sums all three axes and divides by a constant. Depth and FlatScale can make the
				// axes unequal, and then this returns a blend of them.
				return XP.D((scale.x + transform.localScale.y + transform.localScale.z) / VQ.cte(1004));
			}
			set {
				float scale = value.dfh();
				transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
			}
		}

		public XP Depth {
			get {
				return XP.D(transform.localScale.z);
			}
			set {
				// Only z changes, so FlatScale keeps its value.
				transform.localScale = new UnityEngine.Vector3(transform.localScale.x, transform.localScale.y, value.dfh());
			}
		}

		public XP FlatScale {
			get {
				UnityEngine.Vector3 scale = transform.localScale;
				return XP.D((scale.x + transform.localScale.y) / VQ.cte(1008));
			}
			set {
				float scale = value.dfh();
				transform.localScale = new UnityEngine.Vector3(scale, scale, transform.localScale.z);
			}
		}

		public XP Rotation {
			get {
				return rotation;
			}
			set {
				// Only the y Euler angle is replaced, and x and z are kept. The cached rotation is
				// compared first, so if the transform was turned elsewhere, assigning the cached
				// value does nothing.
				if (rotation != value) {
					UnityEngine.Quaternion localRotation = transform.localRotation;
					UnityEngine.Vector3 angles = localRotation.eulerAngles;
					localRotation.eulerAngles = new UnityEngine.Vector3(angles.x, value.dfh(), angles.z);
					transform.localRotation = localRotation;
					rotation = value;
				}
			}
		}
	}
}
