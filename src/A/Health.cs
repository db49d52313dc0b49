/*
 * Joins an icon element, taken from the renderer's LabelPool, with a UB text label, and shows them
 * to callers as one RenderElement. Alpha, Order and Scale are pushed to both parts. Position,
 * Width and Height are kept on the icon, and the label is placed from the icon's position and
 * labelOffset scaled by Scale. Setters that change the layout (Scale, LabelOffset, LabelShift,
 * Height) end by assigning Position to itself, which places both parts again. SetTexture reads
 * both heights, so it runs only once the label and the icon exist.
 */
namespace A {
	/**
     * Represents health object
     */
	public sealed class Health : RenderElement {
		//Variables
		protected TB icon;
		/// <summary>
		/// The text part. It takes the icon's Alpha and Scale, and its Order is the icon's Order
		/// plus a constant.
		/// </summary>
		protected UB label;
		protected ESide side;
		/// <summary>
		/// Offset from the icon to the label, multiplied by Scale each time the label is placed. It
		/// starts from ZP.get_G() and is replaced by every SetTexture call.
		/// </summary>
		protected ZP labelOffset;

		/**
         * Constructs a new Health
         */
		public Health(DC a, FastTexture b, FastTexture[] g, TO r, ESide t) {
			//References
			labelOffset = ZP.get_G();
			//Variables
			side = t;
			label = new UB(a, g, r);
			label.set_L(StringPool.Get(3527));
			//Attachment
			icon = a.LabelPool.C();
			icon.set_G(XP.D(VQ.C(740)));
			// Comes last in the constructor because it reads the icon and label heights and
			// assigns LabelOffset, whose setter places both parts again.
			this.SetTexture(b);
		}

		public override XP Alpha {
			get {
				return icon.get_C();
			}
			set {
				icon.set_C(value);
				label.set_C(value);
			}
		}

		public override ZP Position {
			get {
				// Nothing of the position is stored on Health itself: the value read back comes
				// from the icon's position combined with a pair built from constants and
				// LabelSpace.
				return ZP.L(icon.get_D(), new ZP(XP.D(VQ.C(680)), XP.D(this.LabelSpace() * VQ.cte(684))));
			}
			set {
				icon.set_D(ZP.K(value, new ZP(XP.D(VQ.C(688)), XP.D(this.LabelSpace() * VQ.cte(692)))));
				// The label is placed again on every move, from the icon's new position and
				// labelOffset scaled by the current Scale.
				label.set_D(ZP.L(icon.get_D(), ZP.J(labelOffset, Scale)));
			}
		}

		public override int Order {
			get {
				return icon.get_E();
			}
			set {
				icon.set_E(value);
				// The label's order is kept at a constant step from the icon's, so the two keep
				// the same relative drawing order.
				label.set_E(value + VQ.C(696));
			}
		}

		public override UnityEngine.Color Colour {
			get {
				return label.get_F();
			}
			set {
				label.set_F(value);
			}
		}

		public override XP Scale {
			get {
				return icon.get_G();
			}
			set {
				icon.set_G(value);
				label.set_G(value);
				// Assigning Position to itself runs the Position setter again, which places the
				// label from the new Scale.
				this.Position = this.Position;
			}
		}

		public XP LabelSize {
			get {
				return label.SpriteToDualTextualRatio;
			}
			set {
				label.set_L(value);
			}
		}

		public ZP LabelOffset {
			get {
				return labelOffset;
			}
			set {
				labelOffset = value;
				this.Position = this.Position;
			}
		}

		public ZP LabelShift {
			get {
				return label.DeltaFontPosition;
			}
			set {
				label.set_L(value);
				this.Position = this.Position;
			}
		}

		public string Text {
			get {
				return label.Text;
			}
			set {
				label.set_L(value);
			}
		}

		public override XP Width {
			get {
				return icon.get_H();
			}
			set {
				icon.set_H(value);
			}
		}

		protected int LabelSpace() {
			// Combines labelOffset's vertical component (cms) with the icon and label heights,
			// each taken with a constant, and passes the result through CQ.E. System.Math.Max
			// keeps the result at or above a constant floor.
			return System.Math.Max(VQ.C(700), CQ.E(XP.E(XP.F(labelOffset.cms, XP.C(icon.get_I(), XP.D(VQ.cte(704)))), XP.C(label.get_I(), XP.D(VQ.cte(708))))));
		}

		public override XP Height {
			get {
				// The reported height is the icon's height combined with LabelSpace. The setter
				// applies XP.F with LabelSpace before storing the value on the icon, then places
				// both parts again.
				return XP.E(icon.get_I(), XP.D(this.LabelSpace()));
			}
			set {
				icon.set_I(XP.F(value, XP.D(this.LabelSpace())));
				this.Position = this.Position;
			}
		}

		// Letter names (I): set_L(string) = Text, set_L(XP) = LabelSize, L(FastTexture) =
		// SetTexture.
		[System.Runtime.CompilerServices.SpecialName]
		public void set_L(string value) {
			Text = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L(XP value) {
			LabelSize = value;
		}

		public void L(FastTexture a) {
			SetTexture(a);
		}

		// EndCampaignScreen's name (ImageButton): TextScale = LabelSize.
		public XP TextScale {
			get {
				return LabelSize;
			}
			set {
				LabelSize = value;
			}
		}

		public void SetTexture(FastTexture a) {
			//Update
			icon.set_L(a);
			icon.N();
			//Offset
			if ((int) side == VQ.C(712)) {
				LabelOffset = new ZP(XP.D(VQ.C(716)), XP.E(XP.C(icon.get_I(), XP.D(VQ.cte(720))), XP.C(label.get_I(), XP.D(VQ.cte(724)))));
			} else {
				LabelOffset = new ZP(XP.D(VQ.C(728)), XP.E(XP.C(icon.get_I(), XP.D(VQ.cte(732))), XP.C(label.get_I(), XP.D(VQ.cte(736)))));
			}
		}
	}
}
