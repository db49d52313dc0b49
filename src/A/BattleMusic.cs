/*
 * Plays battle music that follows the time of day. Two sources added to the game object swap
 * roles: the active one plays the clip for the current day time, and the fading one keeps the
 * previous clip with falling volume during an overlap window. A third, given source plays the
 * intro clip as pause music. Play, Prepare, Pause, Resume and Update return early while Paused or
 * after Stop, and Update needs the current day time and timer each frame for the crossfade to
 * happen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class VI
	{
		/// <summary>
		/// Update swaps fadingSource and activeSource, so neither field stays bound to one of the
		/// two components.
		/// </summary>
		protected AudioSource fadingSource;
		protected AudioSource activeSource;
		protected AudioSource pauseSource;
		protected AudioClip nightClip;
		protected AudioClip sunriseClip;
		protected AudioClip dayClip;
		protected AudioClip sunsetClip;
		protected AudioClip introClip;
		protected Battle battle;
		protected bool activePaused;
		protected bool fadingPaused;
		protected bool stopped;
		protected bool paused;
		/// <summary>
		/// Update checks this before swapping sources, so a clip switch happens at most once per
		/// overlap window; Play and both branches of Update reassign it.
		/// </summary>
		protected bool nextClipPending = VQ.C(30836) != 0;

		public VI ( Battle battle , GameObject go , AudioSource as_T , AudioClip ac_Night , AudioClip ac_Sunrise , AudioClip ac_Day , AudioClip ac_Sunset , AudioClip ac_Intro )
		{
			this.battle = battle;
			this.nightClip = ac_Night;
			this.sunriseClip = ac_Sunrise;
			this.dayClip = ac_Day;
			this.sunsetClip = ac_Sunset;
			this.introClip = ac_Intro;
			this.fadingSource = go.AddComponent<AudioSource>();
			this.activeSource = go.AddComponent<AudioSource>();
			this.pauseSource = as_T;
		}

		public bool Paused {
			get {
				return this.paused;
			}
			set {
				// Paused only starts or stops the pause music; the gameplay sources are suspended
				// and restarted by Pause and Resume.
				if ( this.paused != value ) {
					this.paused = value;
					if ( this.paused == true ) {
						this.PlayPauseMusic();
					}
					else {
						this.StopPauseMusic();
					}
				}
			}
		}

		/// <summary>
		/// Game's name for Resume: when the application comes back to a battle, the gameplay music
		/// goes on.
		/// </summary>
		public void PlayGameplayMusic ()
		{
			this.Resume();
		}

		protected void PlayPauseMusic ()
		{
			// The isPlaying check keeps repeated Pause calls from restarting the intro clip from
			// its beginning.
			if ( this.pauseSource.isPlaying == false ) {
				this.pauseSource.clip = this.introClip;
				// The tutorial and ordinary battles use different default volumes, each scaled by
				// the master music volume.
				XP vol = this.battle.G() ? Global.Consts.Audio.Volume.DefaultTutorialMusic : Global.Consts.Audio.Volume.DefaultPauseMusic;
				this.pauseSource.volume = XP.C(this.battle.Game.SharedState.MasterMusicVolume,vol).dfh();
				this.pauseSource.Play();
			}
		}

		protected void StopPauseMusic ()
		{
			this.pauseSource.Stop();
			this.pauseSource.clip = null;
		}

		protected AudioClip GetClip ( EDayTime a )
		{
			EDayTime aa = a;
			// The day time is offset by a table value; any value outside the four cases gives a
			// null clip.
			switch ( (int)aa - VQ.C(30780) ) {
				case 0:
					return this.nightClip;

				case 1:
					return this.sunriseClip;

				case 2:
					return this.dayClip;

				case 3:
					return this.sunsetClip;
			}
			return null;
		}

		public void Prepare ( EDayTime time , XP delta )
		{
			if ( this.Paused == true || this.stopped == true ) {
				return;
			}
			JI d = new JI();
			d.DayTime = time;
			d.Timer.Value = delta;
			this.activeSource.clip = GetClip(d.DayTime);
			// The start offset is built from the overlap duration and the timer scaled by
			// DayTimeDuration, as in Play.
			this.activeSource.time = XP.E(Global.Consts.Audio.GameplayMusicOverlapDuration,XP.C(d.Timer.Value,Global.Consts.Battle.Time.DayTimeDuration)).dfh();
			this.activeSource.volume = VQ.cte(30784);
			this.activeSource.Play();
			this.activePaused = VQ.C(30788) != 0;
			// The clip is cued and then suspended at once by Pause, which also starts the pause
			// music.
			this.Pause();
		}

		public void Resume ()
		{
			if ( this.Paused == false && this.stopped == false ) {
				// Only the sources that Pause suspended, as recorded by activePaused and
				// fadingPaused, are played again.
				if ( this.activePaused == true ) {
					this.activeSource.volume = this.battle.Game.SharedState.MasterMusicVolume.dfh();
					this.activeSource.Play();
					this.activePaused = VQ.C(30792) != 0;
				}
				if ( this.fadingPaused == true ) {
					this.fadingSource.Play();
					this.fadingPaused = VQ.C(30796) != 0;
				}
				this.StopPauseMusic();
			}
		}

		public void Stop ()
		{
			if ( this.stopped == false ) {
				// No shown code resets stopped, so after Stop every playback method in this class
				// returns early.
				this.stopped = VQ.C(30800) != 0;
				this.pauseSource.Stop();
				this.activeSource.Stop();
				this.fadingSource.Stop();
				this.activePaused = VQ.C(30804) != 0;
				this.fadingPaused = VQ.C(30808) != 0;
			}
		}
		public void Pause () {
			if ( this.Paused == false && this.stopped == false ) {
				if ( this.activePaused == false ) {
					this.activeSource.Pause();
					this.activePaused = VQ.C(30812) != 0;
				}
				if ( this.fadingPaused == false ) {
					this.fadingSource.Pause();
					this.fadingPaused = VQ.C(30816) != 0;
				}
				this.PlayPauseMusic();
			}
		}

		public void Play ( EDayTime time , XP delta )
		{
			if ( this.Paused == true || this.stopped == true ) {
				return;
			}
			JI d = new JI();
			d.DayTime = time;
			d.Timer.Value = delta;
			// Play cuts any fading clip off instead of crossfading into the new one.
			this.fadingSource.Stop();
			this.activeSource.clip = GetClip(d.DayTime);
			this.activeSource.time = XP.E(Global.Consts.Audio.GameplayMusicOverlapDuration,XP.C(d.Timer.Value,Global.Consts.Battle.Time.DayTimeDuration)).dfh();
			this.activeSource.Play();
			this.activeSource.volume = this.battle.Game.SharedState.MasterMusicVolume.dfh();
			this.nextClipPending = VQ.C(30820) != 0;
		}
		public void Update ( JI t )
		{
			// While the gameplay music is suspended the crossfade is frozen, and Resume picks it
			// up again.
			if ( this.Paused == true || this.stopped == true || this.activePaused == true ) {
				return;
			}
			JI d = new JI();
			d.DayTime = t.DayTime;
			d.Timer.Value = t.Timer.Value;
			// d2 is derived from the timer and DayTimeDuration; the crossfade runs only while it
			// is within the overlap duration.
			XP d2 = XP.C(XP.F(XP.D(VQ.cte(30824)),d.Timer.Value),Global.Consts.Battle.Time.DayTimeDuration);
			if ( XP.IsLessOrEqual(d2, Global.Consts.Audio.GameplayMusicOverlapDuration) ) {
				if ( this.nextClipPending == true ) {
					// Swapping keeps the old clip playing on the fading source while the new clip
					// starts on the active one.
					AudioSource temp = this.fadingSource;
					this.fadingSource = this.activeSource;
					this.activeSource = temp;

					EDayTime cur = d.cwk();

					this.activeSource.clip = GetClip(cur);
					this.activeSource.time = XP.F(Global.Consts.Audio.GameplayMusicOverlapDuration, d2).dfh();
					this.activeSource.Play();
					this.activeSource.volume = this.battle.Game.SharedState.MasterMusicVolume.dfh();
					this.nextClipPending = VQ.C(30828) != 0;
				}
				if ( this.fadingSource.isPlaying == true ) {
					// The fading source's volume is set from d2 and the overlap duration, scaled
					// by the master volume, and is recomputed on every Update call.
					XP vol = XP.D(d2, Global.Consts.Audio.GameplayMusicOverlapDuration);
					this.fadingSource.volume = XP.C(this.battle.Game.SharedState.MasterMusicVolume,vol).dfh();
				}
			}
			else {
				// Outside the overlap window a fading clip that is still playing is stopped.
				if ( this.fadingSource.isPlaying == true ) {
					this.fadingSource.Stop();
				}
				this.nextClipPending = VQ.C(30832) != 0;
			}
		}

		public void PlayOneShot ( AudioClip clip )
		{
			this.activeSource.PlayOneShot(clip);
		}

		// Battle's names for the members above (accessor style of A/OD.cs).
		public void C ( JI t ) { this.Update(t); }
		public void C ( AudioClip clip ) { this.PlayOneShot(clip); }
		public void D ( EDayTime time , XP delta ) { this.Play(time, delta); }
		public void E () { this.Resume(); }
		public void F () { this.Stop(); }
		public void G () { this.Pause(); }

		// The battle intro's name: Playing turns the battle music back on (Resume) or pauses it.
		public bool Playing {
			// Playing ignores activePaused, so it can still read true after Pause has suspended
			// the gameplay sources.
			get { return !this.paused && !this.stopped; }
			set { if ( value ) this.Resume(); else this.Pause(); }
		}
	}
}
