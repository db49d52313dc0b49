/*
 * Asks for a private password through Unity's IMGUI password field, with a caption label and a
 * confirm button whose texture and state follow cuv. The text is kept in
 * SharedState.PrivatePassword, which the Password property, cuv, H and ClearPassword all share.
 * The layout runs the same way as in the player-name dialog: a fixed field size from the font,
 * then x and y recomputed from get_F() and the label width on every C call.
 */
using static Global;
using UnityEngine;

namespace A
{
	public sealed class ZE : YE
	{
		private readonly CommonElements elements;

		private readonly WB passwordLabel;

		private Rect rectPassword;

		public Rect RectPassword
		{
			get
			{
				return rectPassword;
			}
			private set
			{
				rectPassword = value;
			}
		}

		public ZE(Stage stage, CommonElements commonelements, int depth)
			: base(stage, commonelements, XP.C(XP.D(VQ.C(12972)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(12976)), Stage.FixNoStretch), commonelements.m_texBtnEmpty[VQ.C(12980)], commonelements.m_texBtnX, depth, UQ.C(3527), stage.Game.SharedState.Texts.C(UQ.C(8230)), stage.Game.SharedState.Texts.C(UQ.C(8275)))
		{
			elements = commonelements;
			HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(12984)), XP.D(Stage.ScreenHeight * VQ.cte(12988)));
			VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(12992)), XP.D(Stage.ScreenHeight * VQ.cte(12996)));
			passwordLabel = stage.Game.World.Hud.C();
			passwordLabel.set_L(commonelements.FontSmall);
			passwordLabel.set_L(stage.Game.SharedState.Texts.C(UQ.C(8280)) + UQ.C(8297));
			passwordLabel.Q();
			passwordLabel.Order = depth + VQ.C(13000);
			passwordLabel.Colour = Consts.UI.FontColour.OrderMenuInfoTextColour;
			XP xP4;
			XP xP5;
			// Method C on FontSmall fills xP4 and xP5 from a fixed string; those become the
			// password field's width and height.
			commonelements.FontSmall.C(out xP4, out xP5, UQ.C(8302));
			xP4 = XP.C(xP4, Stage.FixNoStretch);
			xP5 = XP.C(xP5, Stage.FixNoStretch);
			RectPassword = new Rect(VQ.cte(13004), VQ.cte(13008), xP4.dfh(), xP5.dfh());
			// Called only after the label's text and the rect size are set, because the
			// positioning reads passwordLabel.Width and RectPassword's width and height.
			PositionPasswordField();
			passwordLabel.Position = ZP.L(get_F(), new ZP(XP.C(XP.D(xP4), XP.D(VQ.cte(13012))), XP.C(XP.D(VQ.C(13016)), Stage.FixNoStretch)));
			ahq.C(passwordLabel, SpritePanelBackground);
		}

		private void PositionPasswordField()
		{
			ZP f = get_F();
			XP cmr = f.cmr;
			Rect rect = RectPassword;
			// x combines the cmr component of get_F(), the rect width scaled by a constant and the
			// label width; y uses the cms component and the rect height.
			XP z = XP.E(XP.F(cmr, XP.D(rect.width * VQ.cte(12904))), XP.C(passwordLabel.Width, XP.D(VQ.cte(12908))));
			float x = z.dfh();
			float x2 = XP.F(XP.F(get_F().cms, XP.D(RectPassword.height * VQ.cte(12912))), XP.C(XP.D(VQ.C(12916)), Stage.FixNoStretch)).dfh();
			RectPassword = new Rect(x, x2, RectPassword.width, RectPassword.height);
		}

		public bool cuv()
		{
			int length = SharedState.PrivatePassword.Length;
			if (length < VQ.C(12920))
			{
				return VQ.C(12932) != 0;
			}
			// Lengths at or above the first bound are judged by whether they exceed the second
			// bound, compared with a constant.
			return (length > VQ.C(12924) ? 1 : 0) == VQ.C(12928);
		}

		// GuiController's names: the password typed into the field (SharedState.PrivatePassword),
		// PasswordIsValid = cuv.

		public string Password
		{
			// Reads and writes SharedState directly, so any change made through this property is
			// also seen by cuv and by the next H call.
			get { return SharedState.PrivatePassword; }
			set { SharedState.PrivatePassword = value; }
		}

		public bool PasswordIsValid()
		{
			return cuv();
		}

		public void ClearPassword()
		{
			Password = string.Empty;
		}

		private void RefreshConfirmButton()
		{
			bool flag = cuv();
			((TB)BtnConfirm.Entity).set_L((!flag) ? elements.m_texBtnEmptyDisabled[VQ.C(12940)] : elements.m_texBtnEmpty[VQ.C(12936)]);
			BtnConfirm.set_C(flag);
		}

		public override void C(XP elementsz)
		{
			base.C(elementsz);
			// The field is moved after base.C so that it uses get_F() as this frame's layout
			// leaves it.
			PositionPasswordField();
			RefreshConfirmButton();
			R message = Message;
			message.set_I(ZP.L(message.get_I(), new ZP(XP.D(VQ.C(12944)), XP.C(XP.D(VQ.C(12948)), Stage.FixNoStretch))));
		}

		public void H()
		{
			GUIStyle textField = GUI.skin.textField;
			textField.alignment = (TextAnchor)VQ.C(12952);
			textField.fontSize = VQ.C(12956);
			textField.fontStyle = (FontStyle)VQ.C(12960);
			// GUI.PasswordField shows each typed character as the mask character from a constant,
			// caps the length, and returns the edited text, which is written back so it persists
			// between frames.
			SharedState.PrivatePassword = GUI.PasswordField(RectPassword, SharedState.PrivatePassword, (char)VQ.C(12964), VQ.C(12968), textField);
		}
	}
}
