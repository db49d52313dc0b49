namespace A
{
	/// <summary>
	/// The logo and splash stages (OSLogo, SplashScreen) call the screen fader's members (in
	/// ScreenFader.cs) by these names.
	/// </summary>
	public sealed partial class SI
	{
		public event System.EventHandler FadeEnded
		{
			add { this.FadeCompleted += value; }
			remove { this.FadeCompleted -= value; }
		}

		public void Update ( object sender , System.EventArgs ea )
		{
			this.OnUpdate(sender, ea);
		}

		public void FadeTo ( ESide side , ScreenFader.RI dir )
		{
			this.Start(side, dir);
		}

		public void FadeTo ( ESide side , ScreenFader.RI dir , XP time )
		{
			this.Start(side, dir, time);
		}

		/// <summary>
		/// A tap on the splash screens shortens the running fade.
		/// </summary>
		public void FadeTo ( XP time )
		{
			this.SetFadeTime(time);
		}

		public void Stop ()
		{
			this.Reset();
		}
	}

	/// <summary>
	/// The campaign map (CampaignMap) and the one-time offer button (FF) call the fader's members
	/// by these letters.
	/// </summary>
	public sealed partial class SI
	{
		/// <summary>
		/// Whether the running fade has ended: the screen fade and the music fade are both at
		/// their end. OnUpdate raises FadeCompleted once this holds.
		/// </summary>
		public bool C ()
		{
			return this.screenProgress.D() && this.musicProgress.D();
		}

		public void C ( object sender , System.EventArgs ea )
		{
			this.OnUpdate(sender, ea);
		}

		public void C ( ESide side , ScreenFader.RI dir )
		{
			this.Start(side, dir);
		}

		public void C ( DC d , FastTexture ft , bool onFadeOut , bool onFadeIn , int layer )
		{
			this.SetLoadingImage(d, ft, onFadeOut, onFadeIn, layer);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void add_C ( System.EventHandler value )
		{
			this.FadeCompleted += value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public OM get_D ()
		{
			return this.ScreenFade;
		}
	}
}

namespace A
{
	/// <summary>
	/// EndGame and EndCampaignScreen call the fader LoadingTransition and use these names.
	/// </summary>
	public sealed partial class SI
	{
		/// <summary>
		/// The overlay the fader works on.
		/// </summary>
		public MB Root
		{
			get { return this.overlay; }
		}

		/// <summary>
		/// The screen fade's progress; the loading text and logo follow its value.
		/// </summary>
		public OM Fade
		{
			get { return this.ScreenFade; }
		}

		public event System.EventHandler Finished
		{
			add { this.FadeCompleted += value; }
			remove { this.FadeCompleted -= value; }
		}

		public event System.EventHandler OnDone
		{
			add { this.FadeCompleted += value; }
			remove { this.FadeCompleted -= value; }
		}

		public void OnFrameDrawn ( object sender , System.EventArgs ea )
		{
			this.OnUpdate(sender, ea);
		}

		public void OnTransitionRequest ( object sender , System.EventArgs ea )
		{
			this.OnUpdate(sender, ea);
		}

		/// <summary>
		/// Whether the running fade has ended (as C()).
		/// </summary>
		public bool IsIdle ()
		{
			return this.C();
		}

		public void Setup ( DC d , FastTexture ft , bool onFadeOut , bool onFadeIn , int layer )
		{
			this.SetLoadingImage(d, ft, onFadeOut, onFadeIn, layer);
		}

		public void Begin ( DC d , FastTexture ft , bool onFadeOut , bool onFadeIn , int layer )
		{
			this.SetLoadingImage(d, ft, onFadeOut, onFadeIn, layer);
		}

		public void In ( ESide side , ScreenFader.RI dir )
		{
			this.Start(side, dir);
		}
	}
}
