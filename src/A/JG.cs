/*
 * Builds a fixed-size popup panel that shows a title and a block of text inside a scrollable S
 * area. The constructor lays out the text and sets the panel's hidden and visible positions. C
 * lets BG update first and then moves the text area to follow the panel.
 */
namespace A
{
	public sealed class JG : BG
	{
		private readonly S scrolled_text;

		public JG( Stage stage, CommonElements common_elements, string header_string, string text, int sorting_order_base )
			: base(
				stage,
				common_elements,
				XP.C(XP.D(VQ.C(22352)), Stage.FixNoStretch) /*width*/,
				XP.C(XP.D(VQ.C(22356)), Stage.FixNoStretch) /*height*/,
				header_string /*title*/,
				common_elements.m_texBtnX,
				sorting_order_base
			)
		{
			scrolled_text = new S(
				ahp,
				common_elements.FontSmall,
				XP.D(VQ.cte(22360)),
				common_elements.m_texVerticalScrollBar,
				common_elements.m_texVerticalScrollBarThumb,
				sorting_order_base + VQ.C(22364)
			);
			scrolled_text.I(
				new ZP( XP.D(Stage.ScreenWidth * VQ.C(22368)), XP.D(VQ.C(22372)) ),
				new ZP( XP.C(XP.D(VQ.C(22376)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(22380)), Stage.FixNoStretch) ),
				text
			);

			this.Fragile = VQ.C(22384) != 0;

			HiddenPanelPos = new ZP(
				XP.D(Stage.ScreenWidth / VQ.C(22388)),
				XP.D(Stage.ScreenHeight * VQ.cte(22392))
			);
			VisiblePanelPos = new ZP(
				XP.D(Stage.ScreenWidth / VQ.C(22396)),
				XP.C(XP.D(VQ.C(22400)), Stage.FixY)
			);
		}

		public override void C( XP position )
		{
			base.C( position );
			// This is read after base.C, so the text follows the panel position just worked out in
			// this update.
			scrolled_text.H( base.get_F() );
		}
	}
}
