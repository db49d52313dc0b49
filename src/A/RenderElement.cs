/*
 * Base class for screen-space drawable elements. It holds position, size, layer, order, scale,
 * rotation and colour, and a visible flag that decides whether the renderer is told about the
 * element. Setters that change what is seen call UpdateVisibility, which tests alpha and then the
 * element's box against the screen halves stored by Initialise. The IsVisible setter calls
 * Renderer.C when the flag turns true and Renderer.D when it turns false. Layer and Order changes
 * on a visible element call D before the change and C after it. SetBounds, FillScreen and
 * FitScreen build geometry on top of the setters, and GetMatrix turns the state into a transform
 * for drawing.
 */
namespace A {
	/**
	 * Renders element
	 */
	public abstract class RenderElement : RendererChild {
		//Variables
		public static readonly XP DefaultScale = XP.D(VQ.cte(992));
		public static readonly XP DefaultRotation = XP.D(VQ.cte(996));
		public static readonly XP DefaultFactor = XP.D(VQ.cte(1000));
		private int layer;
		private ZP position;
		private XP width;
		/// <summary>
		/// Cached half size, taken with scale. The Width and Scale setters recompute it, and the
		/// Height and Scale setters keep scaledHalfHeight the same way. Writing the width or height
		/// fields directly would leave these caches out of date.
		/// </summary>
		private XP scaledHalfWidth;
		private XP height;
		private XP scaledHalfHeight;
		private int order;
		private XP scale = DefaultScale;
		private XP rotation = DefaultRotation;
		protected UnityEngine.Color colour = new UnityEngine.Color(VQ.cte(976), VQ.cte(980), VQ.cte(984), VQ.cte(988));
		/// <summary>
		/// Guards Initialise and Deinitialise, so a repeated call to either does nothing.
		/// </summary>
		private bool initialised;
		/// <summary>
		/// Tracks whether the renderer last received C (true) or D (false) for this element.
		/// </summary>
		protected bool visible;
		protected XP halfScreenWidth;
		protected XP halfScreenHeight;
		private JB screenArea;
		/// <summary>
		/// Held here for outside code. Nothing in this class reads it.
		/// </summary>
		private System.Collections.Generic.LinkedListNode<RenderElement> renderingNode;

		//Functions
		public int Layer {
			get {
				return layer;
			}
			set {
				// An unchanged value returns early, so a visible element is not passed through D
				// and C for nothing.
				if (layer != value) {
					if (IsVisible) {
						base.Renderer.D(this);
					}
					layer = value;
					if (IsVisible) {
						base.Renderer.C(this);
					}
				}
			}
		}

		public virtual ZP Position {
			get {
				return position;
			}
			set {
				// Both components (cmr, cms) are compared, so assigning the same position does no
				// visibility work.
				if (position.cmr != value.cmr || position.cms != value.cms) {
					position = value;
					this.UpdateVisibility();
				}
			}
		}

		public virtual XP Width {
			get {
				return this.width;
			}
			set {
				if (this.width != value) {
					this.width = value;
					// The half width comes from the width and a constant, then is combined with
					// the current scale. The Scale setter recomputes both halves from the stored
					// width and height.
					scaledHalfWidth = XP.C(XP.C(this.width, XP.D(VQ.cte(744))), this.scale);
					this.UpdateVisibility();
				}
			}
		}

		public virtual XP Height {
			get {
				return this.height;
			}
			set {
				if (this.height != value) {
					this.height = value;
					scaledHalfHeight = XP.C(XP.C(this.height, XP.D(VQ.cte(748))), this.scale);
					this.UpdateVisibility();
				}
			}
		}

		public virtual int Order {
			get {
				return order;
			}
			set {
				if (order != value) {
					if (IsVisible) {
						base.Renderer.D(this);
					}
					order = value;
					if (IsVisible) {
						base.Renderer.C(this);
					}
				}
			}
		}

		public virtual XP Scale {
			get {
				return this.scale;
			}
			set {
				if (this.scale != value) {
					this.scale = value;
					scaledHalfWidth = XP.C(XP.C(this.width, XP.D(VQ.cte(752))), this.scale);
					scaledHalfHeight = XP.C(XP.C(this.height, XP.D(VQ.cte(756))), this.scale);
					this.UpdateVisibility();
				}
			}
		}

		public virtual XP Rotation {
			get {
				return rotation;
			}
			set {
				// Unlike the other setters, this one does not call UpdateVisibility. A new
				// rotation affects the bounds test only when another setter next runs that test.
				rotation = value;
			}
		}

		public virtual UnityEngine.Color Colour {
			get {
				return colour;
			}
			set {
				if (Global.Helper.ColoursAreDifferent(colour, value)) {
					colour = value;
					this.UpdateVisibility();
				}
			}
		}

		public virtual XP Alpha {
			get {
				return XP.D(colour.a);
			}
			set {
				if (XP.D(colour.a) != value) {
					// Alpha and Colour share the colour field, so assigning Colour also replaces
					// alpha.
					colour.a = value.dfh();
					this.UpdateVisibility();
				}
			}
		}

		public bool IsInitialised {
			get {
				return initialised;
			}
		}

		public bool IsVisible {
			get {
				return visible;
			}
			protected set {
				// The renderer is called only when the flag actually flips, so setting the same
				// value twice does not register the element twice.
				if (visible != value) {
					visible = value;
					if (visible) {
						base.Renderer.C(this);
					} else {
						base.Renderer.D(this);
					}
				}
			}
		}

		public void Initialise(XP screenWidth, XP screenHeight) {
			// A second call returns here and keeps the screen size from the first call.
			if (initialised) {
				return;
			}
			// These halves are read by UpdateVisibility and by CenterOnScreen.
			halfScreenWidth = XP.C(screenWidth, XP.D(VQ.cte(760)));
			halfScreenHeight = XP.C(screenHeight, XP.D(VQ.cte(764)));
			rotation = XP.D(VQ.C(768));
			colour = new UnityEngine.Color(VQ.cte(772), VQ.cte(776), VQ.cte(780), VQ.cte(784));
			// rotation, colour and scale are written to the fields directly, bypassing the
			// setters. The cached half sizes keep the values from the last Width, Height or Scale
			// setter.
			this.scale = XP.D(VQ.C(788));
			initialised = VQ.C(792) != 0;
			// Runs after initialised is set, so the first visibility decision uses the new screen
			// halves.
			this.UpdateVisibility();
		}

		public void Deinitialise() {
			if (!initialised) {
				return;
			}
			initialised = VQ.C(796) != 0;
			IsVisible = VQ.C(800) != 0;
		}

		protected void UpdateVisibility() {
			// Alpha is tested first, so an element under the threshold skips the bounds tests.
			if (Alpha < XP.D(VQ.cte(804))) {
				IsVisible = VQ.C(808) != 0;
				return;
			}
			// When rotation differs from a constant, both axes are tested against one reach, built
			// from CQ.C of the two half sizes and a constant. Otherwise each axis uses its own
			// scaled half.
			if (Rotation != XP.D(VQ.cte(812))) {
				XP halfSize = CQ.C(scaledHalfWidth, scaledHalfHeight);
				XP reach = XP.C(halfSize, XP.D(VQ.cte(824)));
				// Each axis is tested on its own. The first test that fails assigns IsVisible and
				// returns, and only an element that passes every test reaches the final
				// assignment.
				if (CQ.I(XP.F(halfScreenWidth, position.cmr)) > XP.E(halfScreenWidth, reach)) {
					IsVisible = VQ.C(828) != 0;
					return;
				}
				if (CQ.I(XP.F(halfScreenHeight, position.cms)) > XP.E(halfScreenHeight, reach)) {
					IsVisible = VQ.C(832) != 0;
					return;
				}
			} else {
				if (CQ.I(XP.F(halfScreenWidth, position.cmr)) > XP.E(halfScreenWidth, scaledHalfWidth)) {
					IsVisible = VQ.C(816) != 0;
					return;
				}
				if (CQ.I(XP.F(halfScreenHeight, position.cms)) > XP.E(halfScreenHeight, scaledHalfHeight)) {
					IsVisible = VQ.C(820) != 0;
					return;
				}
			}
			IsVisible = VQ.C(836) != 0;
		}

		public void ResetScale() {
			Scale = DefaultScale;
		}

		public void ResetRotation() {
			Rotation = DefaultRotation;
		}

		public void SetBounds(XP left, XP top, XP right, XP bottom) {
			// Width and Height are set before Position, because the position is computed from
			// this.width and this.height, which must already hold the new size.
			Width = XP.E(XP.F(right, left), XP.D(VQ.C(852)));
			Height = XP.E(XP.F(bottom, top), XP.D(VQ.C(856)));
			Position = new ZP(XP.E(left, XP.D(this.width, XP.D(VQ.cte(860)))), XP.E(top, XP.D(this.height, XP.D(VQ.cte(864)))));
			// Scale and rotation are reset last, so the new bounds are used at DefaultScale and
			// DefaultRotation. The Scale setter also refreshes the cached half sizes.
			ResetScale();
			ResetRotation();
		}

		public void FillScreen() {
			this.SetBounds(XP.D(VQ.C(868)), XP.D(VQ.C(872)), XP.D(Stage.ScreenWidth - VQ.C(876)), XP.D(Stage.ScreenHeight - VQ.C(880)));
		}

		public void FitScreen() {
			XP targetAspect = XP.D(VQ.cte(884));
			XP screenAspect = XP.D(XP.D(Stage.ScreenWidth), XP.D(Stage.ScreenHeight));
			XP left = XP.D(VQ.C(888));
			XP top = XP.D(VQ.C(892));
			XP right = XP.D(Stage.ScreenWidth - VQ.C(896));
			XP bottom = XP.D(Stage.ScreenHeight - VQ.C(900));
			// When screenAspect is below targetAspect, only the right edge changes, using both
			// aspects. Otherwise a margin built from both aspects and a constant is applied to top
			// through XP.F and to bottom through XP.E.
			if (screenAspect < targetAspect) {
				right = XP.C(right, XP.D(targetAspect, screenAspect));
			} else {
				XP margin = XP.D(XP.C(XP.F(screenAspect, targetAspect), XP.D(VQ.cte(904))), targetAspect);
				top = XP.F(top, margin);
				bottom = XP.E(bottom, margin);
			}
			this.SetBounds(left, top, right, bottom);
		}

		public UnityEngine.Matrix4x4 GetMatrix() {
			UnityEngine.Quaternion orientation;
			orientation = default(UnityEngine.Quaternion);
			orientation.eulerAngles = new UnityEngine.Vector3(VQ.cte(956), VQ.cte(960), -rotation.dfh() * VQ.cte(964));
			// y is mirrored against Stage.ScreenHeight, so a position measured from the top edge
			// becomes one measured from the bottom.
			UnityEngine.Vector3 translation = new UnityEngine.Vector3(position.cmr.dfh(), Stage.ScreenHeight - position.cms.dfh(), VQ.cte(968));
			UnityEngine.Vector3 scaling = new UnityEngine.Vector3(this.scale.dfh(), this.scale.dfh(), VQ.cte(972));
			// Matrix4x4.TRS builds one matrix that scales, then rotates, then translates.
			UnityEngine.Matrix4x4 matrix = UnityEngine.Matrix4x4.TRS(translation, orientation, scaling);
			return matrix;
		}

		public JB ScreenArea {
			get {
				return screenArea;
			}
			set {
				screenArea = value;
			}
		}

		public System.Collections.Generic.LinkedListNode<RenderElement> RenderingNode {
			get {
				return renderingNode;
			}
			set {
				renderingNode = value;
			}
		}

		protected RenderElement() {
			ScreenArea = null;
		}

		// Letter names: C = Alpha, D = Position, E = Order, F = Colour,
		// G = Scale, H/I = Width/Height, J = Rotation, L = Layer, Q = SetBounds, R = FillScreen,
		// S = FitScreen, M() = Deinitialise, L() = GetMatrix, bi = DefaultScale.
		public static XP bi {
			get {
				return DefaultScale;
			}
		}

		/// <summary>
		/// BasicState's default alpha, DefaultFactor. A field, since a property E would clash with
		/// get_E().
		/// </summary>
		public static readonly XP E = DefaultFactor;

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_C() {
			return Alpha;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(XP value) {
			Alpha = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ZP get_D() {
			return Position;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_D(ZP value) {
			Position = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int get_E() {
			return Order;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_E(int value) {
			Order = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public UnityEngine.Color get_F() {
			return Colour;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_F(UnityEngine.Color value) {
			Colour = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_G() {
			return Scale;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_G(XP value) {
			Scale = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_H() {
			return Width;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_H(XP value) {
			Width = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_I() {
			return Height;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_I(XP value) {
			Height = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public XP get_J() {
			return Rotation;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_J(XP value) {
			Rotation = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int get_L() {
			return Layer;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L(int value) {
			Layer = value;
		}

		public void Q(XP left, XP top, XP right, XP bottom) {
			SetBounds(left, top, right, bottom);
		}

		public void R() {
			FillScreen();
		}

		public void S() {
			FitScreen();
		}

		public void M() {
			Deinitialise();
		}

		public UnityEngine.Matrix4x4 L() {
			return GetMatrix();
		}

		// GameplayGUI's names: ScreenPos = Position, Color = Colour, Depth = Order
		// (the render order the world sorts by; LI passes its depth to Order as well). Depth is
		// given as a fixed-point value there and is taken to whole steps.
		public ZP ScreenPos {
			get {
				return Position;
			}
			set {
				Position = value;
			}
		}

		public UnityEngine.Color Color {
			get {
				return Colour;
			}
			set {
				Colour = value;
			}
		}

		public XP Depth {
			get {
				return XP.D(Order);
			}
			set {
				Order = value.ToInt();
			}
		}

		// BattlegroundsPanel's name for Position.
		public ZP WorldPosition {
			get {
				return Position;
			}
			set {
				Position = value;
			}
		}

		// ChooseSide's and EndCampaignScreen's names: ZIndex = Order, Pos = Position (SMultiLineText
		// declares its own Pos with the same meaning).
		public int ZIndex {
			get {
				return Order;
			}
			set {
				Order = value;
			}
		}

		public ZP Pos {
			get {
				return Position;
			}
			set {
				Position = value;
			}
		}

		// Their names for FillScreen and FitScreen.
		public void AutoScaleFull() {
			FillScreen();
		}

		// SplashScreen's and OSLogo's names: alpha = Alpha, color = Colour, depth = Order.
		public XP alpha {
			get {
				return Alpha;
			}
			set {
				Alpha = value;
			}
		}

		public UnityEngine.Color color {
			get {
				return Colour;
			}
			set {
				Colour = value;
			}
		}

		public int depth {
			get {
				return Order;
			}
			set {
				Order = value;
			}
		}

		public void AutoScaleFit() {
			FitScreen();
		}

		// EndGame's names: Opacity = Alpha; Visible and Hide() work through the alpha, as
		// SMultiLineText.Visible does (an element below the alpha threshold is not drawn);
		// CenterOnScreen puts the element at the screen's centre (the halves Initialise keeps).
		public XP Opacity {
			get {
				return Alpha;
			}
			set {
				Alpha = value;
			}
		}

		public bool Visible {
			get {
				return IsVisible;
			}
			set {
				// Reading Visible returns the renderer flag, not the alpha. A fully opaque element
				// that lies off screen still reads false after being set to true.
				Alpha = XP.D(value ? 1 : 0);
			}
		}

		public void Hide() {
			Visible = false;
		}

		public void CenterOnScreen() {
			// Uses the halves stored by Initialise. Before Initialise they still hold their
			// default values.
			Position = new ZP(halfScreenWidth, halfScreenHeight);
		}
	}
}
