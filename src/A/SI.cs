namespace A
{
	/// <summary>
	/// The logo and splash stages (OSLogo, SplashScreen) call the screen fader's members (in
	/// Chrono5.Battle.cs) by these names.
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
