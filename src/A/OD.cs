/*
 * Shows four dots whose textures depend on the side and on which dot is selected, lays them out in
 * a row around one position, and maps a tap point back to a dot index. The constructor takes the
 * four labels from LabelPool. set_C(ZP) moves them, set_C(int) changes their textures, and C(ZP)
 * hit-tests them.
 */
using A;

namespace A {
    public sealed class OD
    {
		private readonly ESide		side;
		private readonly FastTexture[]	dotTextures;

		private readonly System.Collections.Generic.List<TB>	dots;

		private ZP				position;
		private int				selectedIndex					=3;
		private int				count					=4;

		public							OD(DC world, ESide side, FastTexture[] textures, int layer)
		{
			this.dots = new System.Collections.Generic.List<TB>();

			this.side = side;

			// textures must hold at least 12 elements, since indexes 6 to 11 are copied here.
			this.dotTextures = new FastTexture[6];

			this.dotTextures[0] = textures[6];
			this.dotTextures[1] = textures[7];
			this.dotTextures[2] = textures[8];
			this.dotTextures[3] = textures[9];
			this.dotTextures[4] = textures[10];
			this.dotTextures[5] = textures[11];

			int i = 0;

			while (i < 4)
			{
				TB dot = world.LabelPool.C();
				// Every dot starts with the unselected texture whatever selectedIndex holds. The
				// selected texture appears only once set_C(int) runs.
				dot.set_L(this.dotTextures[C(false)]);
				dot.N();
				dot.set_E(layer);

				this.dots.Add(dot);

				i += 1;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public ZP				get_C()
		{
			return this.position;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void				set_C(ZP value)
		{
			this.position = value;

			XP spacing = Global.Consts.Shop.NavigationDotSpacing;
			int i = 0;

			while (i < 4)
			{
				// For i = 0 to 3, the factor i - 1.5 runs -1.5, -0.5, 0.5 and 1.5, which is
				// symmetric about zero, so the row is spread evenly on both sides of position.
				ZP dotOffset = new ZP(XP.C(XP.C(spacing, XP.D(i - 1.5d)), Stage.FixNoStretch), XP.C(XP.D(70), Stage.FixNoStretch));
				this.dots[i].set_D(ZP.L(this.position, dotOffset));

				i += 1;
			}
		}
		/// <summary>
		/// Chaos uses slots 2 and 3; Order, and any other side, uses 0 and 1.
		/// </summary>
		protected int					C(bool selected)
		{
			switch (this.side)
			{
				case ESide.Chaos:
					return selected ? 3 : 2;

				case ESide.Order:
				default:
					return selected ? 1 : 0;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int					get_SelectedIndex()
		{
			return this.selectedIndex;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void				set_C(int value)
		{
			this.selectedIndex = value;

			int i = 0;

			while (i < 4)
			{
				bool selected = i == this.selectedIndex;
				int textureIndex = C(selected);

				this.dots[i].set_L(this.dotTextures[textureIndex]);
				this.dots[i].N();

				i += 1;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public int					get_D()
		{
			return this.count;
		}
		/// <summary>
		/// QH's tap on the navigator: the index of the dot under the point is stored in the field
		/// get_D returns, and the result tells whether a dot was hit. A miss keeps the stored index.
		/// </summary>
		public bool					C(ZP point)
		{
			int i = 0;

			// Dots are tested in index order, and the first one whose area contains the point is
			// taken.
			while (i < 4)
			{
				TB dot = this.dots[i];
				LB area = new LB(dot.get_D(), XP.C(dot.get_H(), dot.get_G()), XP.C(dot.get_I(), dot.get_G()));

				if (area.Contains(XP.C(point.cmr), XP.C(point.cms)))
				{
					this.count = i;
					return true;
				}

				i += 1;
			}

			return false;
		}
    }
}
