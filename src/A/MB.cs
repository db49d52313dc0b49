namespace A {
	/// <summary>
	/// Plain coloured quad: a render element with no texture, drawn in its colour and alpha over
	/// its bounds (screen fades, overlays, bar fills, cinematic strips). Pools create it with the
	/// no-argument constructor and set the world afterwards. SMultiLineText derives from it.
	/// </summary>
	public class MB : K {
		public MB() {
		}

		/// <summary>
		/// SplashScreen's and OSLogo's call on a new fader quad: it is made to cover the screen
		/// (FillScreen), as EndCampaignScreen's fade does with AutoScaleFull.
		/// </summary>
		public void CreateNew() {
			FillScreen();
		}
	}
}
