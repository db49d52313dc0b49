using System;

namespace A
{
	/// <summary>
	/// Options panel of the campaign map: Facebook and Twitter connect buttons, and buttons for
	/// the privacy policy, the terms of service and the about panel, in one column. A connect
	/// button is dimmed and switched off once its network is connected (ConnectedToFacebook /
	/// ConnectedToTwitter, applied by F()). Closed (add_F) is raised whenever the panel hides.
	/// </summary>
	public sealed class ZF : BG
	{
		private readonly ZD[] column;

		private bool connectedToFacebook;

		private bool connectedToTwitter;

		private EventHandler closed;

		public ZF(Stage stage, CommonElements common, LoginPanelElements loginElements, int depth)
			: base(stage, common, common.m_texPanelBackground.Width, common.m_texPanelBackground.Height, string.Empty, common.m_texBtnX, depth)
		{
			BtnConnectFacebook = CreateButton(loginElements.m_texLoginFacebook, common.FontMain, depth + 1);
			BtnConnectTwitter = CreateButton(loginElements.m_texLoginTwitter, common.FontMain, depth + 1);
			BtnPrivacyPolicy = CreateButton(common.m_texBtnEmpty[0], common.FontMain, depth + 1);
			BtnTermsOfService = CreateButton(common.m_texBtnEmpty[0], common.FontMain, depth + 1);
			BtnAbout = CreateButton(common.m_texBtnEmpty[0], common.FontMain, depth + 1);
			column = new ZD[] { BtnConnectFacebook, BtnConnectTwitter, BtnPrivacyPolicy, BtnTermsOfService, BtnAbout };
			F();
		}

		private ZD CreateButton(FastTexture texture, TO font, int depth)
		{
			UB sprite = new UB(World, new FastTexture[] { texture }, font);
			sprite.Order = depth;
			ZD button = ControlInfoBuilder.Create(sprite);
			RelatedButtons.Add(button);
			return button;
		}

		public ZD BtnConnectFacebook { get; private set; }

		public ZD BtnConnectTwitter { get; private set; }

		public ZD BtnPrivacyPolicy { get; private set; }

		public ZD BtnTermsOfService { get; private set; }

		public ZD BtnAbout { get; private set; }

		/// <summary>
		/// Only stores the flag; F() shows it.
		/// </summary>
		public bool ConnectedToFacebook
		{
			get { return connectedToFacebook; }
			set { connectedToFacebook = value; }
		}

		/// <summary>
		/// Only stores the flag; F() shows it.
		/// </summary>
		public bool ConnectedToTwitter
		{
			get { return connectedToTwitter; }
			set { connectedToTwitter = value; }
		}

		public void add_F(EventHandler handler)
		{
			closed += handler;
		}

		public void remove_F(EventHandler handler)
		{
			closed -= handler;
		}

		/// <summary>
		/// Applies the connected flags to the two connect buttons.
		/// </summary>
		public void F()
		{
			BtnConnectFacebook.SetAllAlphas(connectedToFacebook ? 0.5d : 1d);
			BtnConnectFacebook.IsActivated = !connectedToFacebook;
			BtnConnectTwitter.SetAllAlphas(connectedToTwitter ? 0.5d : 1d);
			BtnConnectTwitter.IsActivated = !connectedToTwitter;
		}

		protected override void E()
		{
			if (!Visible)
			{
				CM.C(closed, this);
			}
		}

		/// <summary>
		/// Places the buttons in a column over the panel, one button height apart.
		/// </summary>
		public override void C(XP elapsed)
		{
			base.C(elapsed);
			ZP centre = get_F();
			for (int i = 0; i < column.Length; i++)
			{
				XP offset = column[i].Entity.Height * ((XP)i - (XP)(column.Length - 1) * 0.5d);
				column[i].SetAllPositions(new ZP(centre.cmr, centre.cms + offset));
				column[i].Apply();
			}
		}
	}
}
