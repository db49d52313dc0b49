/*
 * Fades a full-screen overlay and the music together, and raises FadeCompleted once both fades
 * have ended. Start sets the direction, the durations and the overlay colour, and rewinds both
 * progress timers. OnUpdate is hooked to the stage's per-frame event and receives Stage.SP
 * arguments. Each frame it advances the timers, sets the music volume and calls UpdateAlpha, which
 * drives the overlay or an optional loading image. The two fades can be offset: overlapTimer lets
 * one of them run alone before both run together. Reset stops a fade without raising the event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed partial class SI
	{
		protected MB overlay;

		private MusicSource musicSource;

		private ScreenFader.RI direction;

		private ESide side;

		private XP fadeTime = XP.D(VQ.cte(30708));
		private XP musicFadeTime = XP.D(VQ.cte(30712));
		/// <summary>
		/// Time in which only one of the two fades runs. Start derives it from the two durations
		/// and OnUpdate counts it down.
		/// </summary>
		private XP overlapTimer = XP.D(VQ.cte(30716));
		/// <summary>
		/// Chooses which fade runs alone during the overlap: the music fade when set, otherwise the
		/// screen fade.
		/// </summary>
		private bool musicLonger;
		protected TB loadingImage;
		protected bool imageOnFadeOut;
		protected bool imageOnFadeIn;
		/// <summary>
		/// OnUpdate checks this together with C() and clears it when it raises FadeCompleted, so a
		/// started fade raises the event once.
		/// </summary>
		protected bool completionPending;

		private System.EventHandler fadeCompleted;

		private OM musicProgress = new OM();
		private OM screenProgress = new OM();

		public event System.EventHandler FadeCompleted
		{
			add
			{
				this.fadeCompleted = (System.EventHandler)System.Delegate.Combine(this.fadeCompleted, value);
			}
			remove
			{
				this.fadeCompleted = (System.EventHandler)System.Delegate.Remove(this.fadeCompleted, value);
			}
		}

		public SI ()
		{
		}

		public SI ( MB o )
		{
			this.fadeTime = XP.D(VQ.cte(30720));
			this.musicFadeTime = XP.D(VQ.cte(30724));
			this.overlapTimer = XP.D(VQ.cte(30728));
			this.musicProgress = new OM();
			this.screenProgress = new OM();
			this.overlay = o;
		}

		public SI ( MB o , MusicSource ms )
		{
			this.fadeTime = XP.D(VQ.cte(30732));
			this.musicFadeTime = XP.D(VQ.cte(30736));
			this.overlapTimer = XP.D(VQ.cte(30740));
			this.musicProgress = new OM();
			this.screenProgress = new OM();
			this.overlay = o;
			this.musicSource = ms;
		}

		public MB Overlay
		{
			get
			{
				return this.overlay;
			}
		}
		/// <summary>
		/// The setters copy only Value into the existing timer. References already handed out
		/// (Fade, get_D) therefore stay the timers the fader advances.
		/// </summary>
		public OM MusicFade
		{
			get
			{
				return this.musicProgress;
			}
			set
			{
				this.musicProgress.Value = value.Value;
			}
		}
		public OM ScreenFade
		{
			get
			{
				return this.screenProgress;
			}
			set
			{
				this.screenProgress.Value = value.Value;
			}
		}

		/// <summary>
		/// Handlers receive null event args.
		/// </summary>
		private void RaiseFadeCompleted ()
		{
			if ( this.fadeCompleted != null ) {
				this.fadeCompleted(this, null);
			}
		}

		private bool IsActive ()
		{
			return (this.side == 0 ? VQ.C(30576) : (((int)this.direction == VQ.C(30568) ? 1 : 0) == VQ.C(30572) ? 1 : 0)) != 0;
		}

		public void SetOverlay ( MB ic )
		{
			this.overlay = ic;
		}

		public void SetMusicSource ( MusicSource ms )
		{
			this.musicSource = ms;
		}
		/// <summary>
		/// The image is taken from the pool only once and then reused. A null texture keeps the
		/// current one, while the two flags are always replaced.
		/// </summary>
		public void SetLoadingImage ( DC d , FastTexture ft , bool onFadeOut , bool onFadeIn , int layer )
		{
			if ( this.loadingImage == null ) {
				this.loadingImage = d.LabelPool.C();
			}
			if ( ft != null ) {
				this.loadingImage.set_L(ft);
				this.loadingImage.S();
				this.loadingImage.Order = layer;
				this.loadingImage.Alpha = XP.D(VQ.cte(30596));
			}
			this.imageOnFadeOut = onFadeOut;
			this.imageOnFadeIn = onFadeIn;
		}

		/// <summary>
		/// Picks the default fade-in or fade-out durations by direction, both for the screen and
		/// for the music.
		/// </summary>
		public void Start ( ESide side , ScreenFader.RI dir )
		{
			XP fadeOutTime = (int)dir != VQ.C(30600) ? Global.Consts.Fade.FadeOutTime.Default : Global.Consts.Fade.FadeInTime.Default;
			XP musicFadeOutTime = (int)dir != VQ.C(30604) ? Global.Consts.Fade.MusicFadeOutTime.Default : Global.Consts.Fade.MusicFadeInTime.Default;
			Start(side,dir,fadeOutTime,musicFadeOutTime);
		}

		public void Start ( ESide side , ScreenFader.RI dir , XP time )
		{
			Start(side, dir, time, time);
		}

		/// <summary>
		/// Rewinds both timers to their start, so a fade started while another runs begins again
		/// from the beginning.
		/// </summary>
		public void Start ( ESide side , ScreenFader.RI dir , XP time, XP musicFadeOutTime )
		{
			this.side = side != 0 ? side : (ESide)VQ.C(30608);
			this.direction = dir;
			this.fadeTime = time;
			this.musicFadeTime = musicFadeOutTime;
			this.screenProgress.Value = OM.bwp;
			this.musicProgress.Value = OM.bwp;
			// overlapTimer comes from the gap between the music and screen durations.
			this.overlapTimer = CQ.I(XP.F(this.musicFadeTime, this.fadeTime));
			this.musicLonger = XP.H(musicFadeOutTime, time);

			if ( (int)side == VQ.C(30612) ) {
				this.overlay.Colour = Global.Consts.Fade.Colours.Order;
			}
			else if ( (int)side == VQ.C(30616) ) {
				this.overlay.Colour = Global.Consts.Fade.Colours.Chaos;
			}
			else {
				this.overlay.Colour = Global.Consts.Fade.Colours.Neutral;
			}

			this.overlay.Alpha = XP.D((int)this.direction != VQ.C(30620) ? VQ.cte(30628) : VQ.cte(30624));

			this.completionPending = VQ.C(30632) != 0;
		}

		/// <summary>
		/// Only the screen duration changes. OnUpdate passes fadeTime to the timer each frame, so
		/// the running fade goes on from where it is at the new speed.
		/// </summary>
		public void SetFadeTime ( XP fadeOutTime )
		{
			this.fadeTime = fadeOutTime;
		}

		/// <summary>
		/// Stops at once: overlay alpha, timers and durations return to fixed values, and no
		/// FadeCompleted is raised.
		/// </summary>
		public void Reset ()
		{
			this.overlay.Alpha = XP.D(VQ.cte(30636));

			this.screenProgress.Value = OM.bwp;
			this.musicProgress.Value = OM.bwp;

			this.fadeTime = XP.D(VQ.cte(30640));
			this.musicFadeTime = XP.D(VQ.cte(30644));
			this.overlapTimer = XP.D(VQ.cte(30648));

			this.completionPending = VQ.C(30652) != 0;
		}

		protected void UpdateAlpha ()
		{
			// Depending on direction, the value is the screen progress or its inverse, so the two
			// directions run the alpha opposite ways.
			XP time = (int)this.direction != VQ.C(30656) ? this.screenProgress.Value : this.screenProgress.InvertedValue;
			bool showImage = (this.imageOnFadeOut && (int)this.direction == VQ.C(30660) ? VQ.C(30672) : !this.imageOnFadeIn ? VQ.C(30668) : (int)this.direction == VQ.C(30664) ? 1 : 0) != 0;
			if ( showImage ) {
				XP imageFade = Global.Consts.Fade.LoadingScreen.ImageFadePercentage;
				// Past the threshold, the image alpha grows with how far progress is beyond it,
				// scaled by ImageFadePercentage. Below it, the image keeps a fixed alpha. While
				// the image shows, the overlay is held at a fixed alpha.
				XP threshold = XP.F(XP.D(VQ.cte(30676)), imageFade);
				if ( XP.H(time, threshold) ) {
					this.loadingImage.Alpha = XP.D(XP.F(time, threshold), imageFade);
				}
				else {
					this.loadingImage.Alpha = XP.D(VQ.cte(30680));
				}
				this.overlay.Alpha = XP.D(VQ.cte(30684));
			}
			else {
				this.overlay.Alpha = time;
			}
		}

		public void OnUpdate ( object sender , System.EventArgs ea )
		{
			if ( this.IsActive() == false ) {
				return;
			}
			// The event args must be Stage.SP; any other args fail the cast.
			Stage.SP d = (Stage.SP)ea;
			XP time = d.DeltaTime;
			// This is checked before the timers advance, so the event fires on the frame after
			// both timers reach their end.
			if ( this.completionPending == true && this.C() == true ) {
				this.completionPending = VQ.C(30688) != 0;
				this.RaiseFadeCompleted();
			}
			if ( this.C() == false ) {
				this.overlapTimer = XP.F(this.overlapTimer, time);
				// Once the overlap has counted down, both fades advance together, and the timer is
				// pinned so it stays counted down.
				if ( XP.IsLessOrEqual(this.overlapTimer, XP.D(VQ.C(30692))) ) {
					this.overlapTimer = XP.D(VQ.C(30696));
					if ( this.musicSource != null ) {
						this.musicProgress.E(time, this.musicFadeTime);
						// The volume is DefaultMusic times the progress in one direction and
						// DefaultMusic minus that in the other. At progress 0.25 this gives a
						// quarter or three quarters of DefaultMusic.
						this.musicSource.C = XP.D((int)this.direction != VQ.C(30700) ? XP.F(Global.Consts.Audio.Volume.DefaultMusic, XP.C(Global.Consts.Audio.Volume.DefaultMusic, this.musicProgress.Value)).dfh() : XP.C(Global.Consts.Audio.Volume.DefaultMusic, this.musicProgress.Value).dfh());
					}
					else {
						// Without a music source the music fade jumps straight to its end, so C()
						// waits on the screen fade alone.
						this.musicProgress.Value = OM.bwq;
					}
					this.screenProgress.E(time, this.fadeTime);
				}
				else if ( this.musicLonger ) {
					this.musicProgress.E(time, this.musicFadeTime);
					if ( this.musicSource != null ) {
						this.musicSource.C = XP.D((int)this.direction != VQ.C(30704) ? XP.F(Global.Consts.Audio.Volume.DefaultMusic, XP.C(Global.Consts.Audio.Volume.DefaultMusic, this.musicProgress.Value)).dfh() : XP.C(Global.Consts.Audio.Volume.DefaultMusic, this.musicProgress.Value).dfh());
					}
				}
				else {
					this.screenProgress.E(time, this.fadeTime);
				}
				this.UpdateAlpha();
			}
		}

		/// <summary>
		/// C and D are letter aliases of FadeIn and FadeOut; FadeToLevel has none.
		/// </summary>
		public enum RI
		{
			FadeIn,
			FadeOut,
			FadeToLevel,
			// Letter names.
			C = FadeIn,
			D = FadeOut
		}
	}
}
