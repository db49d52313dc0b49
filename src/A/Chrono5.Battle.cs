using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed partial class MarketplaceInteraction
	{
		public enum State
		{
			NotReady,
			Normal,
			BuyInfo,
			PlaceEnchant,
			PlaceSpell,
			PlaceRoad,
			PlaceTower
		}

		/// <summary>
		/// These are static, so every instance shares them. The latest constructor sets them
		/// according to the local player's side.
		/// </summary>
		protected static Color potentialDropTargetColour;
		protected static Color actualDropTargetColour;
		protected Battle battle;
		protected Marketplace marketplace;
		protected W dropTargetMarker;
		protected W towerMarker;
		protected V targetLevelObj;
		protected XP itemRadius = XP.D(VQ.cte(30552));
		protected XP towerMarkerRadius = XP.D(VQ.cte(30556));
		protected OM markerFade = new OM();

		public static Color PotentialDropTargetColour {
			get {
				return MarketplaceInteraction.potentialDropTargetColour;
			}
		}
		public static Color ActualDropTargetColour {
			get {
				return MarketplaceInteraction.actualDropTargetColour;
			}
		}
		// Letter names (the letter files call this class QI): get_C / get_D = the potential and
		// actual drop target colours (BC), I() = StopPlacing (VH, when a drag ends).
		[System.Runtime.CompilerServices.SpecialName]
		public static Color get_C () {
			return MarketplaceInteraction.PotentialDropTargetColour;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public static Color get_D () {
			return MarketplaceInteraction.ActualDropTargetColour;
		}
		public void I () {
			this.StopPlacing();
		}
		public MarketplaceInteraction ( Battle battle , Marketplace marketplace ) {
			this.battle = battle;
			this.marketplace = marketplace;

			bool isOrder = (int)battle.Game.SharedState.Side == VQ.C(30560);
			MarketplaceInteraction.potentialDropTargetColour = isOrder ? Global.Consts.Battle.Powerups.Colour.PotentialDropTargetOrder : Global.Consts.Battle.Powerups.Colour.PotentialDropTargetChaos;
			MarketplaceInteraction.actualDropTargetColour = isOrder ? Global.Consts.Battle.Powerups.Colour.ActualDropTargetOrder : Global.Consts.Battle.Powerups.Colour.ActualDropTargetChaos;
		}

		/// <summary>
		/// The marker is created only once, and only if a tower of the side's type exists. The
		/// radius is kept so that ShowTowerRange can restore it after hiding the range.
		/// </summary>
		protected void ShowTowerMarker ( XP radius ) {
			if ( this.towerMarker == null ) {
				ELevelObj towerType = (int)this.battle.Game.SharedState.Side != VQ.C(30248) ? (ELevelObj)VQ.C(30256) : (ELevelObj)VQ.C(30252);
				V tower = this.battle.Game.World.Timers.ctt(towerType);
				if ( tower != null ) {
					this.towerMarker = this.battle.Game.World.Projectiles.C(this.battle.m_prfbSpellRange);
					this.towerMarker.Tint = Global.Consts.Battle.OtherObjects.DropTargetMarker.ValidColour;
					((L)this.towerMarker).Position = new AQ(((L)tower).Position.cmu,((L)tower).Position.cmv,Global.Consts.Battle.OtherObjects.DropTargetMarker.PosZ);
					this.towerMarker.G = radius;
					this.towerMarkerRadius = radius;
				}
			}
		}
		protected void HideTowerMarker () {
			if ( this.towerMarker != null ) {
				this.battle.Game.World.Projectiles.C(this.towerMarker);
				this.towerMarker = null;
			}
		}

		protected void ShowDropTargetMarker () {
			if ( this.dropTargetMarker == null ) {
				this.dropTargetMarker = this.battle.Game.World.Projectiles.C(this.battle.m_prfbSpellRange);
			}
			// Restarts the marker fade-in every time placing begins, even when the marker already
			// exists.
			this.markerFade.Value = OM.bwp;
		}

		protected void DimLights () {
			this.battle.Lights.set_E(XP.D(VQ.C(30260)));
			this.battle.Lights.set_F(XP.D(VQ.C(30264)));
			this.battle.Game.World.Camera.IsGUIDimmed = VQ.C(30268) != 0;
		}
		protected void RestoreLights () {
			this.battle.Game.World.Camera.IsGUIDimmed = VQ.C(30272) != 0;
			this.battle.Lights.set_E(XP.D(VQ.C(30276)));
			this.battle.Lights.set_F(XP.D(VQ.C(30280)));
		}

		public void StartPlacing () {
			TJ item = this.marketplace.F();
			if ( item == null ) {
				return;
			}
			// Each case sets the drop radius for one kind of item. Every kind except one also dims
			// the lights, which StopPlacing later restores.
			switch ( (int)item.ItemType - VQ.C(30284) ) {
			case 2:
				EWarrior warrior = Marketplace.cxx(item.ItemName);
				this.itemRadius = FJ.L(warrior);
				break;
			case 0:
				this.itemRadius = XP.E(item.Radius, Global.Consts.Battle.LevelObjs.LevelUp.IconDropDistance);
				this.DimLights();
				this.targetLevelObj = null;
				break;
			case 1:
				EEnchantment enchant = Marketplace.cxw(item.ItemName);
				this.itemRadius = this.battle.ItemManager.D(enchant);
				this.DimLights();
				break;
			case 3:
				ESpell spell = Marketplace.D(item.ItemName);
				this.itemRadius = this.battle.ItemManager.D(spell);
				this.DimLights();
				break;
			}
			this.ShowDropTargetMarker();
			// Runs one update at once so the marker has its position and colour before the next
			// frame.
			this.Tick(XP.D(VQ.cte(30288)));
		}

		protected void HideDropTargetMarker () {
			if ( this.dropTargetMarker != null ) {
				this.battle.Game.World.Projectiles.C(this.dropTargetMarker);
				this.dropTargetMarker = null;
			}
		}
		/// <summary>
		/// Restores the lights first, then resets the highlight state of the player's own level
		/// objects and of all other objects. Only after that are both markers removed.
		/// </summary>
		public void StopPlacing () {
			this.RestoreLights();
			LinkedList<V> levelObjs = this.battle.Game.World.Timers.C(this.battle.Game.SharedState.Side);
			foreach ( V levelObj in levelObjs ) {
				levelObj.State = (V.EState)VQ.C(30292);
			}
			LinkedList<BC> others = this.battle.Game.World.Rules.get_C();
			foreach ( BC other in others ) {
				other.Highlight = (BC.ZB)VQ.C(30296);
			}
			this.HideDropTargetMarker();
			this.HideTowerMarker();
		}

		public void Tick ( XP deltaTime ) {
			this.E(deltaTime);
		}
		protected void UpdateDropTargetMarker ( AQ position , TJ item , XP fade , XP radius , bool isValid , bool isBlocked ) {
			if ( this.dropTargetMarker != null ) {
				int hideValue;
				if ( !isBlocked && ((int)item.ItemType != VQ.C(30524) || !isValid) ) {
					hideValue = (int)item.ItemType != VQ.C(30528) ? VQ.C(30536) : ((isValid ? 1 : 0) == VQ.C(30532) ? 1 : 0);
				} else {
					hideValue = VQ.C(30540);
				}
				bool hide = hideValue != 0;
				if ( hide ) {
					// A hidden marker is not removed. It is made black and given the constant
					// radius, so it can reappear without being created again.
					this.dropTargetMarker.Tint = Color.black;
					this.dropTargetMarker.G = XP.D(VQ.cte(30544));
				} else {
					Color colour = isValid ? Global.Consts.Battle.OtherObjects.DropTargetMarker.ValidColour : Global.Consts.Battle.OtherObjects.DropTargetMarker.InvalidColour;
					// The marker colour fades in from black, following the fade value.
					this.dropTargetMarker.Tint = Global.Math.Lerp(Color.black,colour,fade);
					((L)this.dropTargetMarker).Position = new AQ(position.cmu,position.cmv,Global.Consts.Battle.OtherObjects.DropTargetMarker.PosZ);
					this.dropTargetMarker.G = radius;
				}
			}
		}
		/// <summary>
		/// Per-frame step while an item is dragged: the marker fades
		/// in over the appearing delay and sits on the ground under the dragged item. No ground
		/// under the item blocks the drop. A level-up icon (the case StartPlacing gives the icon
		/// drop distance) is valid only over one of the player's own level objects within that
		/// distance, which is kept in targetLevelObj; other items are valid wherever they touch
		/// the ground.
		/// </summary>
		protected void E ( XP deltaTime ) {
			TJ item = this.marketplace.F();
			if ( item == null ) {
				return;
			}
			this.markerFade.E(deltaTime, Global.Consts.Battle.OtherObjects.DropTargetMarker.AppearingDelay);
			Vector3? hit = this.battle.Game.World.Camera.ctn(item.Position);
			bool isBlocked = !hit.HasValue;
			AQ position = isBlocked ? default(AQ) : AQ.C(hit.Value);
			bool isValid = !isBlocked;
			if ( !isBlocked && (int)item.ItemType - VQ.C(30284) == 0 ) {
				this.targetLevelObj = null;
				XP nearest = this.itemRadius;
				foreach ( V levelObj in this.battle.Game.World.Timers.C(this.battle.Game.SharedState.Side) ) {
					XP distance = AQ.T(((L)levelObj).Position, position).G();
					if ( XP.IsLessOrEqual(distance, nearest) ) {
						this.targetLevelObj = levelObj;
						nearest = distance;
					}
				}
				isValid = this.targetLevelObj != null;
			}
			this.UpdateDropTargetMarker(position, item, this.markerFade.get_C(), this.itemRadius, isValid, isBlocked);
		}
		protected void ShowTowerRange ( bool show ) {
			if ( this.towerMarker != null ) {
				this.towerMarker.G = show ? this.towerMarkerRadius : XP.D(VQ.cte(30548));
			}
		}
	}

	public sealed partial class SI
	{
		protected MB overlay;

		private MusicSource musicSource;

		private ScreenFader.RI direction;

		private ESide side;

		private XP fadeTime = XP.D(VQ.cte(30708));
		private XP musicFadeTime = XP.D(VQ.cte(30712));
		private XP overlapTimer = XP.D(VQ.cte(30716));
		private bool musicLonger;
		protected TB loadingImage;
		protected bool imageOnFadeOut;
		protected bool imageOnFadeIn;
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
		public OM MusicFade
		{
			get
			{
				return this.musicProgress;
			}
			set
			{
				// Copies only the progress value into the existing object. References already
				// handed out through the getter stay valid.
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
		public void SetLoadingImage ( DC d , FastTexture ft , bool onFadeOut , bool onFadeIn , int layer )
		{
			// The image object is created once and reused. With a null texture only the on-fade
			// flags change.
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

		public void Start ( ESide side , ScreenFader.RI dir , XP time, XP musicFadeOutTime )
		{
			// A zero side is replaced by a fixed side, so the overlay colour and IsActive always
			// see a set value.
			this.side = side != 0 ? side : (ESide)VQ.C(30608);
			this.direction = dir;
			this.fadeTime = time;
			this.musicFadeTime = musicFadeOutTime;
			this.screenProgress.Value = OM.bwp;
			this.musicProgress.Value = OM.bwp;
			// Start resets both progress values, so calling it again in the middle of a fade
			// restarts the fade from the beginning.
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

		public void SetFadeTime ( XP fadeOutTime )
		{
			this.fadeTime = fadeOutTime;
		}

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
			XP time = (int)this.direction != VQ.C(30656) ? this.screenProgress.Value : this.screenProgress.InvertedValue;
			// The loading image takes the place of the overlay alpha only in the direction it was
			// requested for. The overlay stays at a fixed value while the image fades.
			bool showImage = (this.imageOnFadeOut && (int)this.direction == VQ.C(30660) ? VQ.C(30672) : !this.imageOnFadeIn ? VQ.C(30668) : (int)this.direction == VQ.C(30664) ? 1 : 0) != 0;
			if ( showImage ) {
				XP imageFade = Global.Consts.Fade.LoadingScreen.ImageFadePercentage;
				XP threshold = XP.F(XP.D(VQ.cte(30676)), imageFade);
				if ( XP.H(time, threshold) ) {
					// The image alpha rises from 0 once time passes the threshold. Its value is
					// (time − threshold) / ImageFadePercentage.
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
			Stage.SP d = (Stage.SP)ea;
			XP time = d.DeltaTime;
			// FadeCompleted fires once, on the first update after the fade has ended.
			// completionPending is cleared before the event is raised, so a handler that calls
			// Start again arms a new completion.
			if ( this.completionPending == true && this.C() == true ) {
				this.completionPending = VQ.C(30688) != 0;
				this.RaiseFadeCompleted();
			}
			if ( this.C() == false ) {
				// overlapTimer comes from the difference between the music and screen fade times.
				// Until it runs out, only the longer of the two fades advances, so both end
				// together.
				this.overlapTimer = XP.F(this.overlapTimer, time);
				if ( XP.IsLessOrEqual(this.overlapTimer, XP.D(VQ.C(30692))) ) {
					this.overlapTimer = XP.D(VQ.C(30696));
					if ( this.musicSource != null ) {
						this.musicProgress.E(time, this.musicFadeTime);
						// On a fade-out the volume is DefaultMusic × (1 − progress). On a fade-in
						// it is DefaultMusic × progress.
						this.musicSource.C = XP.D((int)this.direction != VQ.C(30700) ? XP.F(Global.Consts.Audio.Volume.DefaultMusic, XP.C(Global.Consts.Audio.Volume.DefaultMusic, this.musicProgress.Value)).dfh() : XP.C(Global.Consts.Audio.Volume.DefaultMusic, this.musicProgress.Value).dfh());
					}
					else {
						// Without a music source the music fade counts as finished straight away,
						// so it never holds up completion.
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

	public sealed class TI
	{
		protected UnityEngine.AudioSource[] sources;
		protected XP volume = XP.D(VQ.cte(30768));
		public TI ( GameObject go , int count )
		{
			this.sources = new UnityEngine.AudioSource[count];
			for ( int i = VQ.C(30772); i < count; i += VQ.C(30776) ) {
				AudioSource source = go.AddComponent<AudioSource>();
				this.sources[i] = source;
			}
		}
		public XP Volume {
			get {
				return this.volume;
			}
			set {
				this.volume = value;
			}
		}

		/// <summary>
		/// Uses the first source that is not playing. If every source is busy, the sound is
		/// dropped.
		/// </summary>
		// Same as Play.
		public void C ( AudioClip clip , XP vol )
		{
			Play(clip, vol);
		}

		public void Play ( AudioClip clip , XP vol )
		{
			AudioSource[] array = this.sources;
			for ( int num = VQ.C(30744); num < array.Length; num += VQ.C(30764) ) {
				AudioSource audioSource = array[num];
				if ( audioSource.isPlaying == false ) {
					// The final volume is vol × pool volume × a random factor, clamped to a fixed
					// range, so repeated sounds vary a little.
					XP vol_final = CQ.E(XP.C(XP.C(vol,this.volume),XP.D(UnityEngine.Random.Range(VQ.cte(30748),VQ.cte(30752)))),XP.D(VQ.cte(30756)),XP.D(VQ.cte(30760)));
					audioSource.clip = clip;
					audioSource.volume = vol_final.dfh();
					audioSource.Play();
					break;
				}
			}
		}
	}

	public sealed class VI
	{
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

		/// <summary>
		/// Acts only when the value changes, so setting the same value twice does not restart the
		/// pause music.
		/// </summary>
		public bool Paused {
			get {
				return this.paused;
			}
			set {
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
			// Does nothing if the pause track is already playing, so repeated calls do not restart
			// it from the start.
			if ( this.pauseSource.isPlaying == false ) {
				this.pauseSource.clip = this.introClip;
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
			// Any time of day outside the four handled values gives a null clip.
			return null;
		}

		/// <summary>
		/// Queues the clip for this time of day at its offset and starts it at the constant volume,
		/// then pauses it at once. Resume later restores the master volume and continues from that
		/// position. Nothing happens while paused or stopped.
		/// </summary>
		public void Prepare ( EDayTime time , XP delta )
		{
			if ( this.Paused == true || this.stopped == true ) {
				return;
			}
			JI d = new JI();
			d.DayTime = time;
			d.Timer.Value = delta;
			this.activeSource.clip = GetClip(d.DayTime);
			// Offset into the clip is the overlap duration times the phase progress, delta, scaled
			// by DayTimeDuration.
			this.activeSource.time = XP.E(Global.Consts.Audio.GameplayMusicOverlapDuration,XP.C(d.Timer.Value,Global.Consts.Battle.Time.DayTimeDuration)).dfh();
			this.activeSource.volume = VQ.cte(30784);
			this.activeSource.Play();
			this.activePaused = VQ.C(30788) != 0;
			this.Pause();
		}

		/// <summary>
		/// Only sources that Pause actually paused are restarted. The active source gets the master
		/// volume back because Prepare may have left it at another level.
		/// </summary>
		public void Resume ()
		{
			if ( this.Paused == false && this.stopped == false ) {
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

		/// <summary>
		/// Stopping is final. After it, Prepare, Play, Pause, Resume and Update all do nothing.
		/// </summary>
		public void Stop ()
		{
			if ( this.stopped == false ) {
				this.stopped = VQ.C(30800) != 0;
				this.pauseSource.Stop();
				this.activeSource.Stop();
				this.fadingSource.Stop();
				this.activePaused = VQ.C(30804) != 0;
				this.fadingPaused = VQ.C(30808) != 0;
			}
		}
		/// <summary>
		/// Pauses both sources without stopping them, so Resume continues from the same playback
		/// position. Each source is paused only once, and its flag records that. The pause track
		/// then starts on top.
		/// </summary>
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

		/// <summary>
		/// Switches directly to the clip for this time of day, with no crossfade. Any fading source
		/// is stopped first, and playback starts at the offset given by how far the phase has run.
		/// </summary>
		public void Play ( EDayTime time , XP delta )
		{
			if ( this.Paused == true || this.stopped == true ) {
				return;
			}
			JI d = new JI();
			d.DayTime = time;
			d.Timer.Value = delta;
			this.fadingSource.Stop();
			this.activeSource.clip = GetClip(d.DayTime);
			this.activeSource.time = XP.E(Global.Consts.Audio.GameplayMusicOverlapDuration,XP.C(d.Timer.Value,Global.Consts.Battle.Time.DayTimeDuration)).dfh();
			this.activeSource.Play();
			// The volume is set after Play, so the source may sound for one frame at its previous
			// volume.
			this.activeSource.volume = this.battle.Game.SharedState.MasterMusicVolume.dfh();
			this.nextClipPending = VQ.C(30820) != 0;
		}
		/// <summary>
		/// Runs the crossfade between day-time clips. d2 is the time left in the current phase,
		/// scaled by DayTimeDuration. Once it falls inside GameplayMusicOverlapDuration, the next
		/// clip starts and the old one fades out.
		/// </summary>
		public void Update ( JI t )
		{
			if ( this.Paused == true || this.stopped == true || this.activePaused == true ) {
				return;
			}
			JI d = new JI();
			d.DayTime = t.DayTime;
			d.Timer.Value = t.Timer.Value;
			XP d2 = XP.C(XP.F(XP.D(VQ.cte(30824)),d.Timer.Value),Global.Consts.Battle.Time.DayTimeDuration);
			if ( XP.IsLessOrEqual(d2, Global.Consts.Audio.GameplayMusicOverlapDuration) ) {
				// The next clip starts only once per overlap window. nextClipPending is set again
				// only after the window has passed, in the else branch below.
				if ( this.nextClipPending == true ) {
					// The two sources swap roles. The clip that was playing keeps going as the
					// fading source, and the freed source takes the next clip.
					AudioSource temp = this.fadingSource;
					this.fadingSource = this.activeSource;
					this.activeSource = temp;

					EDayTime cur = d.cwk();

					this.activeSource.clip = GetClip(cur);
					// Starts the new clip at the point already covered by the overlap. This way
					// its timing matches a clip that was started at the beginning of the window.
					this.activeSource.time = XP.F(Global.Consts.Audio.GameplayMusicOverlapDuration, d2).dfh();
					this.activeSource.Play();
					this.activeSource.volume = this.battle.Game.SharedState.MasterMusicVolume.dfh();
					this.nextClipPending = VQ.C(30828) != 0;
				}
				if ( this.fadingSource.isPlaying == true ) {
					// The fade-out volume is the remaining fraction of the overlap, d2 divided by
					// the overlap duration. It is therefore 1 when the window opens and falls
					// toward 0 as the phase ends.
					XP vol = XP.D(d2, Global.Consts.Audio.GameplayMusicOverlapDuration);
					this.fadingSource.volume = XP.C(this.battle.Game.SharedState.MasterMusicVolume,vol).dfh();
				}
			}
			else {
				// Outside the overlap window only one clip should sound, so any leftover fading
				// source is cut here.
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
			get { return !this.paused && !this.stopped; }
			set { if ( value ) this.Resume(); else this.Pause(); }
		}
	}
}
