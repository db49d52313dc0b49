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
}
