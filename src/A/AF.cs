/*
 * Lets the player type a name into a Unity IMGUI text field, with a caption label beside it and a
 * confirm button that follows the name's validity. The typed name lives in
 * SharedState.TempPlayerName, which cuw, H and ClearPassword all share. Each C call runs the base
 * YE layout first, then moves the field, restyles the confirm button and offsets the message. H
 * must run in Unity's OnGUI pass and draws the field wherever C last placed it.
 */
using static Global;
using UnityEngine;

namespace A
{
	public sealed class AF : YE
	{
		private readonly CommonElements elements;

		private readonly WB playerNameLabel;

		/// <summary>
		/// Screen rectangle handed to GUI.TextField; its width and height are set once in the
		/// constructor, and only x and y are recomputed later.
		/// </summary>
		private Rect rectPlayerName;

		public Rect RectPlayerName
		{
			get
			{
				return rectPlayerName;
			}
			private set
			{
				rectPlayerName = value;
			}
		}

		public AF(Stage stage, CommonElements commonelements, int depth)
			: base(stage, commonelements, XP.C(XP.D(VQ.C(13084)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(13088)), Stage.FixNoStretch), commonelements.m_texBtnEmpty[VQ.C(13092)], commonelements.m_texBtnX, depth, stage.Game.SharedState.Texts.C(UQ.C(8323)), string.Empty, stage.Game.SharedState.Texts.C(UQ.C(8275)))
		{
			elements = commonelements;
			HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(13096)), XP.D(Stage.ScreenHeight * VQ.cte(13100)));
			VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(13104)), XP.D(Stage.ScreenHeight * VQ.cte(13108)));
			playerNameLabel = stage.Game.World.Hud.C();
			playerNameLabel.set_L(commonelements.FontSmall);
			playerNameLabel.set_L(stage.Game.SharedState.Texts.C(UQ.C(8356)) + UQ.C(8297));
			playerNameLabel.Q();
			playerNameLabel.set_E(depth + VQ.C(13112));
			playerNameLabel.set_F(Consts.UI.FontColour.OrderMenuInfoTextColour);
			XP xP4;
			XP xP5;
			// Method C on FontSmall fills xP4 and xP5 from a string of one character repeated a
			// constant number of times; those become the field's width and height below.
			commonelements.FontSmall.C(out xP4, out xP5, new string((char)VQ.C(13116), VQ.C(13120)));
			xP4 = XP.C(xP4, Stage.FixNoStretch);
			xP5 = XP.C(xP5, Stage.FixNoStretch);
			RectPlayerName = new Rect(VQ.cte(13124), VQ.cte(13128), xP4.dfh(), xP5.dfh());
			// Must come after RectPlayerName and the caption label are set up, because the
			// positioning reads the rect's size and the label's width.
			PositionPlayerNameField();
			playerNameLabel.set_D(ZP.L(get_F(), new ZP(XP.C(XP.D(xP4), XP.D(VQ.cte(13132))), XP.C(XP.D(VQ.C(13136)), Stage.FixNoStretch))));
			ahq.C(playerNameLabel, SpritePanelBackground);
		}

		private void PositionPlayerNameField()
		{
			ZP f = get_F();
			XP cmr = f.cmr;
			Rect rect = RectPlayerName;
			// x combines the cmr component of get_F(), the rect width scaled by a constant and the
			// caption label's width, so the field moves with the label.
			XP z = XP.E(XP.F(cmr, XP.D(rect.width * VQ.cte(13020))), XP.C(playerNameLabel.get_H(), XP.D(VQ.cte(13024))));
			float x = z.dfh();
			float x2 = XP.F(XP.F(get_F().cms, XP.D(RectPlayerName.height * VQ.cte(13028))), XP.C(XP.D(VQ.C(13032)), Stage.FixNoStretch)).dfh();
			RectPlayerName = new Rect(x, x2, RectPlayerName.width, RectPlayerName.height);
		}

		public bool cuw()
		{
			int length = SharedState.TempPlayerName.Length;
			// A name shorter than the first bound gets a fixed constant result; any other length
			// is judged only by whether it exceeds the second bound.
			if (length < VQ.C(13036))
			{
				return VQ.C(13048) != 0;
			}
			return (length > VQ.C(13040) ? 1 : 0) == VQ.C(13044);
		}

		// GuiController's names: PlayerNameIsValid = cuw; ClearPassword empties the typed name.

		public bool PlayerNameIsValid()
		{
			return cuw();
		}

		public void ClearPassword()
		{
			SharedState.TempPlayerName = string.Empty;
		}

		private void RefreshConfirmButton()
		{
			bool flag = cuw();
			((TB)BtnConfirm.Entity).set_L((!flag) ? elements.m_texBtnEmptyDisabled[VQ.C(13056)] : elements.m_texBtnEmpty[VQ.C(13052)]);
			BtnConfirm.set_C(flag);
		}

		public override void C(XP elementsz)
		{
			base.C(elementsz);
			PositionPlayerNameField();
			RefreshConfirmButton();
			R message = Message;
			message.set_I(ZP.L(message.get_I(), new ZP(XP.D(VQ.C(13060)), XP.C(XP.D(VQ.C(13064)), Stage.FixNoStretch))));
		}

		public void H()
		{
			// GUI.skin.textField is the active skin's own style object, so these settings carry
			// over to other text fields drawn with that skin.
			GUIStyle textField = GUI.skin.textField;
			textField.alignment = (TextAnchor)VQ.C(13068);
			textField.fontSize = VQ.C(13072);
			textField.fontStyle = (FontStyle)VQ.C(13076);
			// GUI.TextField returns the edited text and caps its length with the third argument;
			// storing the result back in SharedState is what keeps typing between frames.
			SharedState.TempPlayerName = GUI.TextField(RectPlayerName, SharedState.TempPlayerName, VQ.C(13080), textField);
		}
	}
}
