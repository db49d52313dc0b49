/*
 * Lays out one row of three text cells (left, middle, right) inside a rectangle and hit-tests
 * points against it. The constructor takes three texts from the world's HUD, colours them by side
 * and fixes the column widths from the given shares. C(ZP, string, string, string) fills and moves
 * the row: it sets each text, runs Q(), limits each width to its column and places all three
 * relative to the centre. Alpha and set_C fade the three texts together.
 */
using UnityEngine;

namespace A
{
	public sealed class DH
	{
		private readonly WB leftText;

		private readonly WB middleText;

		private readonly WB rightText;

		private readonly LB bounds;

		private readonly XP halfWidth;

		private readonly XP leftWidth;

		private readonly XP middleWidth;

		private readonly XP rightWidth;

		public XP Alpha
		{
			get
			{
				// Reads only the left text, because the setter always gives all three the same
				// alpha.
				return leftText.get_C();
			}
			set
			{
				leftText.set_C(value);
				middleText.set_C(value);
				rightText.set_C(value);
			}
		}

		public DH(Game game, CommonElements elements, ZP center, XP width, XP height, XP leftShare, XP rightShare, int layer)
		{
			leftText = game.World.Hud.C();
			leftText.set_L(elements.FontSmall);
			leftText.set_E(layer);
			leftText.set_F((int)game.SharedState.Side != VQ.C(23628) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
			middleText = game.World.Hud.C();
			middleText.set_L(elements.FontSmall);
			middleText.set_E(layer);
			middleText.set_F((int)game.SharedState.Side != VQ.C(23632) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
			rightText = game.World.Hud.C();
			rightText.set_L(elements.FontSmall);
			rightText.set_E(layer);
			rightText.set_F((int)game.SharedState.Side != VQ.C(23636) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMoney);
			bounds = new LB(center, width, height);
			// Column widths are fixed once here. leftWidth and rightWidth come from width and
			// their shares, and middleWidth is what XP.F leaves of width after both, so only two
			// shares are passed in.
			halfWidth = XP.D(width, XP.D(VQ.C(23640)));
			leftWidth = XP.C(width, leftShare);
			rightWidth = XP.C(width, rightShare);
			middleWidth = XP.F(XP.F(width, leftWidth), rightWidth);
		}

		public void C(ZP center, string left, string middle, string right)
		{
			// Moving the bounds with the row keeps C(ZP) hit tests on the last drawn place.
			bounds.CenterPos = center;
			leftText.set_L(left);
			// Q() runs after the new string is set and before the width is read, so the column
			// limit applies to the new text.
			leftText.Q();
			leftText.set_H(CQ.D(leftText.get_H(), leftWidth));
			middleText.set_L(middle);
			middleText.Q();
			middleText.set_H(CQ.D(middleText.get_H(), middleWidth));
			rightText.set_L(right);
			rightText.Q();
			rightText.set_H(CQ.D(rightText.get_H(), rightWidth));
			// All three texts share one y, built from the left text's height and the bounds'
			// height, so they line up.
			XP y = XP.F(leftText.get_I(), bounds.Height);
			// Each x is built from halfWidth, the column widths and a part of the text's own
			// width, placing the cells at the left edge, after leftWidth from it, and at the right
			// edge.
			leftText.set_D(ZP.L(center, new ZP(XP.F(XP.F(XP.D(leftText.get_H(), XP.D(VQ.C(23616)))), halfWidth), y)));
			middleText.set_D(ZP.L(center, new ZP(XP.E(XP.E(XP.D(halfWidth), leftWidth), XP.D(middleText.get_H(), XP.D(VQ.C(23620)))), y)));
			rightText.set_D(ZP.L(center, new ZP(XP.E(XP.D(XP.D(rightText.get_H(), XP.D(VQ.C(23624)))), halfWidth), y)));
		}

		public bool C(ZP point)
		{
			return bounds.C(XP.C(point.cmr), XP.C(point.cms));
		}

		/// <summary>
		/// The list's (EF) name for the Alpha setter.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(XP value)
		{
			Alpha = value;
		}
	}
}
