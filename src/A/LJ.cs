/*
 * Runs a panel overlay over a battle through a state machine held in State. Setup C(Battle, DC,
 * int) prepares the play button; D() takes the background, loading image and logo from the display
 * pools and starts the show transition; the per-frame C(XP) then advances whichever phase State
 * selects. When the show finishes, OnPanelShown picks the next state. Pressing the play button or
 * the offer panel becoming visible starts the hide, and finishing the hide raises closed and, if
 * D(bool) asked for it, returns the pooled objects.
 */
namespace A
{
	public	sealed	class	LJ
	{
		/// <summary>
		/// Member order fixes the integer values that the State casts and the switch in C(XP)
		/// compare against.
		/// </summary>
		public				enum		KJ
		{
			C,
			D,
			E,
			F,
			G,
			H,
			I
		}

		protected	Battle					battle;
		protected	DC						display;
		protected	UG						buttonHandler;

		protected	OM						panelTransition;
		private		FastTexture[]			playTextures;
		private		FastTexture[]			playDisabledTextures;
		protected	UB						playButton;
		protected	ZD						buttonState;
		protected	K						background;
		protected	K						loadingImage;
		protected	WB						loadingText;
		protected	TB						loadingLogo;
		protected	OM						logoPulse;
		protected	int						depth;
		/// <summary>
		/// Set by D(bool) and read only when the hide finishes, to decide whether DestroyPanel runs
		/// and the pooled objects go back.
		/// </summary>
		protected	bool					closeAfterHide;

		private		System.EventHandler	closed;
		private		KJ					state;

		public		      LJ() {logoPulse = new OM(OM.bwq); closeAfterHide = VQ.C(40000) != 0;}

		public				void		add_C		(System.EventHandler a)	{closed += a;}
		public				void		remove_C	(System.EventHandler a)	{closed -= a;}

		public				KJ						State			{ get {return state;} set {state = value;} }

		/// <summary>
		/// Passes the closed handlers and this to CM.C; C(XP) calls it once the hide transition
		/// completes.
		/// </summary>
		public				void					C				() {CM.C(closed, this);}

		// GameplayGUI's names (it calls this class CountdownOverlay): Setup = C(Battle, DC, int),
		// Finished = the closed handlers (add_C), OnStateChanged = C(object, EventArgs).
		public				event	System.EventHandler	Finished		{ add {closed += value;} remove {closed -= value;} }
		public				void					Setup			(Battle a, DC b, int g) {C(a, b, g);}
		public				void					OnStateChanged	(object a, System.EventArgs b) {C(a, b);}

		private				Game					Game			{ get {return	battle.Game;} }
		private				SharedState				SharedState		{ get {return	Game.SharedState;} }
		private				RD						BattleGUI		{ get {return	battle.BattleGUI;} }
		/// <summary>
		/// One game type gets no offset. Otherwise the offset depends on side: both branches
		/// combine x with Stage.FixX, but only one of them applies Stage.FixY to y.
		/// </summary>
		private				ZP						PanelOffset
		{
			get
			{
				if ((int) SharedState.GameType == VQ.C(39728))
					return ZP.get_G();
				return (int) SharedState.Side != VQ.C(39732) ? new ZP(XP.C(XP.D(VQ.C(39744)), Stage.FixX), XP.C(XP.D(VQ.C(39748)), Stage.FixY)) : new ZP(XP.C(XP.D(VQ.C(39736)), Stage.FixX), XP.D(VQ.C(39740)));
			}
		}
		private				XP						ButtonTextOffsetX	{ get {return XP.D((int) SharedState.GameType != VQ.C(39752) ? VQ.cte(39760) : VQ.cte(39756));} }

		/// <summary>
		/// Must run before D() and E(): it stores the depth that every layer is offset from and
		/// builds the play button and button handler that later calls use.
		/// </summary>
		public	void				C				(Battle a, DC b, int g)
		{
			FJ			.bct						= (EMarketplaceItem) VQ.C(39764);
			depth			= g;
			battle			= a;
			display			= b;
			State		= (KJ) VQ.C(39768);
			panelTransition			= new OM();
			playTextures			= new FastTexture[VQ.C(39772)];
			playTextures[VQ.C(39776)]	= battle.CommonElements.m_texBtnPlay;
			playDisabledTextures			= new FastTexture[VQ.C(39780)];
			playDisabledTextures[VQ.C(39784)]	= battle.CommonElements.m_texBtnPlayDisabled;
			// Every game type but one uses the play texture array, and that one uses the empty
			// button texture; C(bool) keeps the same split when it swaps in the disabled textures.
			playButton			= new UB(display, (int) SharedState.GameType != VQ.C(39788) ? playTextures : a.CommonElements.m_texBtnEmpty, a.CommonElements.FontMain);
			playButton.set_L(PanelOffset);
			playButton.set_F((int) SharedState.Side != VQ.C(39792) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
			buttonHandler			= new UG(Game.Stylus, Game.SoundPlayer);
		}

		public	bool				cxo					()
		{
			return	buttonState.IsActivated;
		}
		public	void				C					(bool a)
		{
			if (cxo() != a)
			{
				buttonState.set_C(a);
				if ((int) SharedState.GameType == VQ.C(39796))
					playButton.L(!a ? battle.CommonElements.m_texBtnEmptyDisabled : battle.CommonElements.m_texBtnEmpty);
				else
					playButton.L(!a ? playDisabledTextures : playTextures);
			}
		}
		/// <summary>
		/// Background and loading image come from the display's pools and go back to them only at
		/// the end of the hide. The closing C(XP) call runs one update step right away with a
		/// constant delta.
		/// </summary>
		public	void				D					()
		{
										background		= display.MarkerPool.C();
										background.S();
										background.set_E(depth + VQ.C(39800));
										background.set_F((int) SharedState.Side != VQ.C(39804) ? Global.Consts.Fade.Colours.Chaos : Global.Consts.Fade.Colours.Order);
										background.set_C(XP.D(VQ.cte(39808)));
										loadingImage		= display.LabelPool.C();
										((TB) (object) loadingImage).set_L(battle.m_texLoading);
										loadingImage.S();
										loadingImage.set_E(depth);
										loadingImage.set_C(XP.D(VQ.cte(39812)));
										loadingLogo		= Global.Helper.CreateLoadingLogo(display, battle.m_texBattleTowersLogo, XP.D(VQ.cte(39816)), depth + VQ.C(39820));
			// Loading text is created for one game type only, and the hide cleanup hands it back
			// to the Hud only when it is not null.
			if ((int) SharedState.GameType == VQ.C(39824))
										loadingText		= Global.Helper.CreateLoadingText(display, SharedState.Texts, battle.CommonElements.FontSmall, SharedState.Side, XP.D(VQ.cte(39828)), depth + VQ.C(39832));
			State		= (KJ) VQ.C(39836);
										panelTransition.set_C(OM.bwq);
										C(XP.D(VQ.cte(39840)));
		}
		/// <summary>
		/// Lays out the play button, wraps it in a ZD state and registers that with the button
		/// handler. The click handler attached depends on game type: C(object, EventArgs) for one
		/// type, E(object, EventArgs) for the rest.
		/// </summary>
		public	void				E					()
		{
			XP	width, appearingOffset;
			if ((int) SharedState.GameType == VQ.C(39844))
			{
				width = XP.C(XP.D(VQ.cte(39848)), Stage.FixX);
				appearingOffset = XP.F(width, XP.C(XP.D(VQ.cte(39852)), Stage.FixX));
				playButton.set_L(SharedState.Texts.C(UQ.C(10288)));
			}
			else
			{
				width = XP.C(XP.D(VQ.cte(39856)), Stage.FixX);
				appearingOffset = XP.E(width, XP.C(XP.D(VQ.cte(39860)), Stage.FixX));
				playButton.set_L(SharedState.Texts.C(UQ.C(9547)));
			}
			playButton.set_L(PanelOffset);
			playButton.set_L(ButtonTextOffsetX);
			playButton.set_D((int) SharedState.Side != VQ.C(39864) ? new ZP(width, XP.C(XP.D(VQ.cte(39872)), Stage.FixY)) : new ZP(width, XP.C(XP.D(VQ.cte(39868)), Stage.FixY)));
			playButton.set_E(depth + VQ.C(39876));
			buttonState			= AE.C(playButton);
			if ((int) SharedState.GameType == VQ.C(39880))
				buttonState.add_C(C);
			else
				buttonState.add_C(E);
			buttonState.C((ZD.EStableState) VQ.C(39884))									.set_C(appearingOffset);
			buttonState.C((ZD.EStableState) VQ.C(39888))					.set_E(XP.D(VQ.C(39892)));
			buttonState.C((ZD.EStableState) VQ.C(39896))								.set_F(XP.D(VQ.C(39900)));
			buttonState.set_C(Global.Consts.UI.Button.DelayBeforeAppearing.LoadingToPlay);
			buttonHandler			.C();
			buttonHandler			.C(buttonState);
			buttonHandler			.C(this, new Stage.SP(XP.D(VQ.cte(39904))));
		}
		/// <summary>
		/// Unregisters and releases the play button and returns the logo to the pool; background,
		/// loading image and loading text are handed back separately in C(XP).
		/// </summary>
		protected	void				DestroyPanel					()
		{
												buttonHandler.D(buttonState);
												buttonState		= null;
												playButton.L();	
												playButton		= null;	
												display.LabelPool.C(loadingLogo);
												loadingLogo		= null;	
		}
		public 	 	void				G					()
		{
			buttonHandler.E(buttonState);
		}
		/// <summary>
		/// Acts only in one state, so clicks in other phases are ignored. D is added to closed
		/// before the hide starts, so battle.P() runs when closed is raised at the end of the hide.
		/// </summary>
		public		void				C					(object a, System.EventArgs b)
		{
			if ((int) State == VQ.C(39908))
			{
				Game.SoundPlayer								.PlayOneShot(battle.m_sndMenuClick);
				if ((int) SharedState.GameType == VQ.C(39912))
					DG.F			(SharedState);
				if ((int) SharedState.MultiplayerGameType == VQ.C(39916))
					SharedState.PlayerDiamonds						.E(VQ.C(39920));
				Game.ActionServer							.set_E(VQ.C(39924) != 0);
				closed												+= D;
				D												(VQ.C(39928) != 0);
			}
		}
		public		void				D					(object a, System.EventArgs b)
		{
			battle													.P();
		}
		/// <summary>
		/// Unlike C(object, EventArgs), this has no state check, and it calls battle.T() straight
		/// away instead of waiting for the hide to end.
		/// </summary>
		public		void				E					(object a, System.EventArgs b)
		{
			Game.SoundPlayer								.PlayOneShot(battle.m_sndMenuClick);

			D												(VQ.C(39932) != 0);
			battle													.T();

			BattleGUI.get_C()										.set_C(OM.bwp);
		}

		/// <summary>
		/// The flag is stored now but used only when the hide transition in C(XP) completes.
		/// </summary>
		public		void				D					(bool a)
		{
			closeAfterHide													= a;
			State												= (KJ) VQ.C(39936);
			panelTransition													.set_C(OM.bwp);
		}

		/// <summary>
		/// When battle.ddx() is true for a game type other than the first one, the offer panel is
		/// shown; every other case builds the play button through E().
		/// </summary>
		protected	void				OnPanelShown					()
		{
			if ((int) SharedState.GameType == VQ.C(39940))
			{
				State											= (KJ) VQ.C(39944);
				E												();
			}
			else if (battle.ddx())
			{
				State											= (KJ) VQ.C(39948);
				ShowQueue												();
			}
			else
			{
				State											= (KJ) VQ.C(39952);
				E												();
			}
		}
		protected	void				ShowQueue					()
		{
			loadingLogo													.set_C(XP.D(VQ.C(39956)));
			BattleGUI												.CreateSuperchargedOfferPanel();
			((BG) BattleGUI.SuperchargedOfferPanel)								.set_F(VQ.C(39960) != 0);
		}

		public		void				C					(XP a)
		{
			// The switch works on State minus a constant, so case numbers are offsets from that
			// base and not enum values.
			switch ((int) State - VQ.C(39964))
			{
			case 0:
				panelTransition		.E(a, Global.Consts.Battle.Pause.PanelShowDuration);
				background		.set_C(XP.D(VQ.C(39968)));
				if (panelTransition.D())
					OnPanelShown();
				break;
			case 5:
				panelTransition		.E(a, Global.Consts.Battle.Pause.PanelHideDuration);
				background		.set_C(panelTransition.get_C());
				loadingLogo		.set_C(!logoPulse.D() ? XP.D(VQ.C(39972)) : loadingImage.get_C());
				if (BattleGUI.SuperchargedOfferPanel != null)
					BattleGUI.SuperchargedOfferPanel.F(panelTransition.get_D());
				buttonHandler		.C(this, new Stage.SP(a));
				if (playButton != null)
					playButton		.set_C(XP.C(playButton.get_C(), panelTransition.get_D()));
				if (panelTransition.D())
				{
					State	= (KJ) VQ.C(39976);
					C();
					if (closeAfterHide)
					{
						DestroyPanel	();
						display	.MarkerPool.C((object) background as MB);
						background	= null;
						display	.LabelPool.C((object) loadingImage as TB);
						loadingImage	= null;
						if (loadingText != null)
						{
							display	.Hud.C(loadingText);
							loadingText	= null;
						}
					}
				}
				break;
			case 1:
				logoPulse		.dam(a, XP.D(VQ.cte(39980)));
				loadingLogo		.set_C(logoPulse.get_C());
				break;
			case 2:
				// Waits frame by frame until Visibility.dai() on the offer panel returns true,
				// then acts as if the button had been pressed by calling E.
				if (((BG) BattleGUI.SuperchargedOfferPanel).Visibility.dai())
					E	(this, null);
				break;
			case 3:
				buttonHandler		.C(this, new Stage.SP(a));
				break;
			case 4:
				buttonHandler		.C(this, new Stage.SP(a));
				string title, text;
				if (CN.F())
				{
					string key		= !SharedState.UsePrivatePassword ? UQ.C(33094) : UQ.C(33057);
					string caption		= SharedState.Texts.C(key);
					title		= caption + UQ.C(33129);
					// Elapsed time comes from Unity's time since level load, rounded to whole
					// seconds and split into minutes and remaining seconds with constant divisors.
					int	seconds	= UnityEngine.Mathf.RoundToInt(UnityEngine.Time.timeSinceLevelLoad);
					int	minutes	= seconds / VQ.C(39984);
							seconds -= minutes * VQ.C(39988);
					text		= string.Format(caption + UQ.C(33146), minutes, seconds);
				}
				else
				{
					text		= SharedState.Texts.C(UQ.C(12499));
					title		= text;
				}
				// The title is laid out first only to read its width; the text is then laid out
				// and placed from both widths while keeping its current y.
				loadingText		.set_L(title);
				loadingText		.Q();
				XP		titleWidth		= loadingText.get_H();
				loadingText		.set_L(text);
				loadingText		.Q();
				loadingText		.set_D(new ZP(XP.F(XP.E(XP.F(XP.D(Stage.ScreenWidth), titleWidth), XP.C(loadingText.get_H(), XP.D(VQ.cte(39992)))), XP.C(XP.D(VQ.C(39996)), Stage.FixX)), loadingText.get_D().cms));
				break;
			}
		}
	}
}
