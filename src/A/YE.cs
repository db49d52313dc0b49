/*
 * Base class for confirm dialogs: it adds a message text block, a confirm button made from a
 * sprite, and the button's caption on top of the sprite. Subclasses override C but call base.C
 * first, since UpdateLayout resets the message to get_F() and moves the button relative to the
 * background before they apply their own changes.
 */
using UnityEngine;

namespace A
{
	public class YE : BG
	{
		private readonly TB confirmSprite;

		private WB textConfirm;

		private R message;

		private ZD btnConfirm;

		public WB TextConfirm
		{
			get
			{
				return textConfirm;
			}
			private set
			{
				textConfirm = value;
			}
		}

		public R Message
		{
			get
			{
				return message;
			}
			private set
			{
				message = value;
			}
		}

		public ZD BtnConfirm
		{
			get
			{
				return btnConfirm;
			}
			private set
			{
				btnConfirm = value;
			}
		}

		public YE(Stage stage, CommonElements commonelements, XP width, XP dialogheight, FastTexture texdialogbg, FastTexture texbtnx, int depth, string title, string message, string fonttxtbtnconfirm)
			: base(stage, commonelements, width, dialogheight, title, texbtnx, depth)
		{
			// zP is built from the dialog's width and height with fixed constants, and zP2 from
			// get_F() with a fixed offset; both go to Message.I with the text.
			ZP zP = new ZP(XP.F(width, XP.C(XP.D(VQ.C(12840)), Stage.FixNoStretch)), XP.F(dialogheight, XP.C(XP.D(VQ.C(12844)), Stage.FixNoStretch)));
			ZP zP2 = ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(12848)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(12852)), Stage.FixNoStretch)));
			Message = new R(World, commonelements.FontSmall, XP.D(VQ.cte(12856)), depth + VQ.C(12860), (EHorizontalAlignment)VQ.C(12864));
			Message.I(zP2, zP, message);
			Message.H(Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
			Message.set_J(XP.D(VQ.cte(12868)));
			confirmSprite = World.LabelPool.C();
			confirmSprite.set_L(texdialogbg);
			confirmSprite.N();
			confirmSprite.set_E(depth + VQ.C(12872));
			confirmSprite.set_C(XP.D(VQ.cte(12876)));
			// The button is created from the sprite, so the texture set here is what subclasses
			// later swap between enabled and disabled looks.
			BtnConfirm = AE.C(confirmSprite);
			RelatedButtons.C(BtnConfirm);
			TextConfirm = World.Hud.C();
			TextConfirm.set_L(commonelements.FontMain);
			TextConfirm.set_E(depth + VQ.C(12880));
			TextConfirm.set_G(XP.D(VQ.cte(12884)));
			// The caption colour depends on SharedState.Side: one Side value gives the Order title
			// colour and every other value gives the Chaos one.
			TextConfirm.set_F(((int)stage.Game.SharedState.Side != VQ.C(12888)) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
			TextConfirm.set_L(fonttxtbtnconfirm);
			TextConfirm.Q();
			TextConfirm.set_D(ZP.L(BtnConfirm.Entity.get_D(), new ZP(XP.C(XP.D(VQ.C(12892)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(12896)), Stage.FixNoStretch))));
			TextConfirm.set_C(XP.D(VQ.C(12900)));
			ahq.C(TextConfirm, confirmSprite);
		}

		private void UpdateLayout()
		{
			// Message is reset to get_F() on every layout pass, so subclasses can offset it each
			// frame without the offset building up.
			Message.set_I(get_F());
			BtnConfirm.C(ZP.L(get_F(), new ZP(XP.C(XP.D(VQ.C(12832)), Stage.FixNoStretch), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(12836))))));
			BtnConfirm.D();
		}

		public override void C(XP elementsz)
		{
			base.C(elementsz);
			UpdateLayout();
			// ahq.D runs after the button has moved, so it sees this frame's layout.
			ahq.D();
		}
	}
}
