/*
 * Builds a fixed YE dialog that shows an icon and a line of info text beside each other on the
 * panel background. Their positions are computed once in the constructor from their scaled widths,
 * and the panel starts at HiddenPanelPos.
 */
using static Global;
using UnityEngine;

namespace A
{
	public sealed class XE : YE
	{
		private readonly TB iconSprite;

		private readonly WB infoText;

		public XE(Stage stage, CommonElements commenelements, FastTexture fastlightsabers, string name, string purchasesetlinetranslatedtext, string amount, int depth)
			: base(stage, commenelements, XP.C(XP.D(VQ.C(12768)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(12772)), Stage.FixNoStretch), commenelements.m_texBtnEmpty[VQ.C(12776)], commenelements.m_texBtnX, depth, name, string.Empty, amount)
		{
			iconSprite = stage.Game.World.LabelPool.C();
			iconSprite.set_L(fastlightsabers);
			iconSprite.N();
			iconSprite.set_E(depth + VQ.C(12780));
			iconSprite.set_G(XP.D(VQ.cte(12784)));
			infoText = stage.Game.World.Hud.C();
			infoText.set_L(commenelements.FontSmall);
			infoText.set_E(depth + VQ.C(12788));
			infoText.set_G(XP.D(VQ.cte(12792)));
			infoText.set_F(Consts.UI.FontColour.OrderMenuInfoTextColour);
			infoText.set_L(purchasesetlinetranslatedtext);
			infoText.Q();
			// xP and xP3 are the scaled widths of the icon and the text, and xP4 combines both
			// with a fixed gap. Each element's x offset is derived from xP4, so the icon and the
			// text are placed as one group on the background.
			XP xP = XP.C(iconSprite.get_H(), iconSprite.get_G());
			XP xP2 = XP.C(XP.D(VQ.C(12796)), Stage.FixNoStretch);
			XP xP3 = XP.C(infoText.get_H(), infoText.get_G());
			XP xP4 = XP.E(XP.E(xP, xP2), xP3);
			iconSprite.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.D(XP.F(xP, xP4), XP.D(VQ.C(12800))), XP.C(XP.D(VQ.C(12804)), Stage.FixY))));
			infoText.set_D(ZP.L(SpritePanelBackground.get_D(), new ZP(XP.D(XP.F(xP4, xP3), XP.D(VQ.C(12808))), XP.C(XP.D(VQ.C(12812)), Stage.FixY))));
			ahq.C(infoText, SpritePanelBackground);
			ahq.C(iconSprite, SpritePanelBackground);
			HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(12816)), XP.C(XP.D(VQ.C(12820)), Stage.FixY));
			set_F(HiddenPanelPos);
			// A single C pass right after construction lays the dialog out from HiddenPanelPos.
			C(XP.D(VQ.cte(12824)));
			Fragile = VQ.C(12828) != 0;
		}
	}
}
