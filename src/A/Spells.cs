/*
 * Draws a pulsing two-part glow around each champion that has one, as particles of a single scene
 * ParticleSystem. SB keeps one Glow per champion in a dictionary with a reference count, so
 * repeated adds for the same champion share one glow and only the remove that brings the count to
 * zero drops it. Each SB.Update first advances every Glow with the frame delta, then rebuilds the
 * whole particle array: a core and a halo particle per glow, coloured by the champion's side.
 * Glow.Start must run before Glow.Update, because Update reads the champion's radius.
 */
using System.Collections.Generic;

using static Global;
using UnityEngine;

namespace A
	{
	/// <summary>
	/// Per-champion animation state: a phase running over m_duration and a separate pulse running
	/// over m_pulseDuration feed the core and halo size, alpha and rotation that SB reads through
	/// the properties each frame.
	/// </summary>
	public sealed class Glow
		{
		protected BC m_champion;
		protected OM m_phase = new OM ();
		protected OM m_pulse = new OM ();
		/// <summary>
		/// These start from fixed values; the size, alpha and rotation fields are overwritten by
		/// every Update, so their start values only show if read before the first Update.
		/// </summary>
		protected XP m_pulseDuration = XP.D (VQ.cte (2704));
		protected XP m_duration = XP.D (VQ.cte (2708));
		protected XP m_rotationSpeed = XP.D (VQ.cte (2712));
		protected XP m_coreSize = XP.D (VQ.cte (2716));
		protected XP m_haloSize = XP.D (VQ.cte (2720));
		protected XP m_coreRotation = XP.D (VQ.cte (2724));
		protected XP m_haloRotation = XP.D (VQ.cte (2728));
		protected XP m_coreAlpha = XP.D (VQ.cte (2732));
		protected XP m_haloAlpha = XP.D (VQ.cte (2736));

		#region Properties

		public BC Champion
			{
			get
				{
				return m_champion;
				}
			}

		public XP CoreSize
			{
			get
				{
				return m_coreSize;
				}
			}

		public XP HaloSize
			{
			get
				{
				return m_haloSize;
				}
			}

		public XP CoreRotation
			{
			get
				{
				return m_coreRotation;
				}
			}

		public XP HaloRotation
			{
			get
				{
				return m_haloRotation;
				}
			}

		public XP CoreAlpha
			{
			get
				{
				return m_coreAlpha;
				}
			}

		public XP HaloAlpha
			{
			get
				{
				return m_haloAlpha;
				}
			}

		#endregion
		#region Public

		/// <summary>
		/// Binds the champion, resets the phase through Restart, then draws a random pulse period
		/// between two fixed bounds, so each glow gets its own pulse period.
		/// </summary>
		public void Start (BC a_champion, XP a_duration)
			{
			m_champion = a_champion;
			Restart (a_duration);
			m_pulseDuration = XP.D (UnityEngine.Random.Range (VQ.cte (2668), VQ.cte (2672)));
			}

		/// <summary>
		/// SB.AddGlow also calls this when a champion already has a glow: the phase goes back to a
		/// fixed start value and the rotation speed is rebuilt from the new duration, while the
		/// pulse keeps running.
		/// </summary>
		public void Restart (XP a_duration)
			{
			m_phase.Value = XP.D (VQ.cte (2676));
			m_duration = a_duration;
			m_rotationSpeed = XP.C (a_duration, Consts.Battle.Spells.Glow.RotationSpeed);
			}

		public void Update (XP a_delta)
			{
			// Phase and pulse advance on separate clocks, m_phase through E with m_duration and
			// m_pulse through dal with m_pulseDuration; every value below is derived from these
			// two.
			m_phase.E (a_delta, m_duration);
			m_pulse.dal (a_delta, m_pulseDuration);

			XP scale = CQ.F (Consts.Battle.Spells.Glow.ScaleStart,
				Consts.Battle.Spells.Glow.ScaleFinish, m_phase.Value);
			XP alpha = CQ.F (Consts.Battle.Spells.Glow.AlphaStart,
				Consts.Battle.Spells.Glow.AlphaFinish, CQ.G (XP.C (m_phase.Value, CQ.cnb)));
			XP sine = CQ.G (XP.C (XP.F (XP.D (VQ.cte (2680)),
				CQ.E (m_phase.InvertedValue, Consts.Battle.Spells.Glow.SineShiftIntensity)), CQ.cnb));
			XP pulse = m_pulse.Value;
			XP corePulse = CQ.G (XP.C (pulse, CQ.cnb));
			// The halo's pulse phase is shifted from the core's: below a threshold the pulse value
			// is moved one way, at or above it the other, and the result drives haloPulse as pulse
			// drives corePulse.
			XP haloPhase = !XP.IsGreaterOrEqual (m_pulse.Value, XP.D (VQ.cte (2684))) ?
				XP.E (m_pulse.Value, XP.D (VQ.cte (2692))) : XP.F (m_pulse.Value, XP.D (VQ.cte (2688)));
			XP haloPulse = CQ.G (XP.C (haloPhase, CQ.cnb));
			XP finalAlpha = XP.C (CQ.dft (XP.E (alpha, XP.C (sine, Consts.Battle.Spells.Glow.CoreAlphaSineIntensity))),
				Consts.Battle.Spells.Glow.FinalAlphaMult);

			// Core size follows the champion's radius, read through the W cast, with the sine term
			// combined into the phase-based scale.
			m_coreSize = XP.C (XP.C (((W)m_champion).Radius, Consts.Battle.Spells.Glow.FinalScaleMult),
				XP.E (scale, XP.C (sine, Consts.Battle.Spells.Glow.SineIntensityScaleMult)));
			m_coreAlpha = XP.C (finalAlpha, CQ.F (XP.D (VQ.cte (2696)), corePulse,
				Consts.Battle.Spells.Glow.AlphaPulseImportance));
			m_coreRotation = XP.C (m_phase.Value, m_rotationSpeed);
			// The halo uses the same size as the core; only its alpha, driven by haloPulse, and
			// its rotation differ.
			m_haloSize = m_coreSize;
			m_haloAlpha = XP.C (finalAlpha, CQ.F (XP.D (VQ.cte (2700)), haloPulse,
				Consts.Battle.Spells.Glow.AlphaPulseImportance));
			// Halo rotation is built from the rotation speed and the core rotation, so it stays
			// tied to the core's angle.
			m_haloRotation = XP.F (m_rotationSpeed, m_coreRotation);
			}

		#endregion
		}

	public sealed class SB
		{
		protected Battle m_battle;
		protected ParticleSystem m_particleSystem;
		protected Dictionary <BC,GlowData> m_glows = new Dictionary <BC,GlowData> ();

		public SB (Battle a_battle)
			{
			m_battle = a_battle;
			// The container is found by name; if it has no ParticleSystem, m_particleSystem stays
			// null and IsMissing turns every later call into a no-op.
			GameObject particleContainer = GameObject.Find (UQ.C (6784));
			m_particleSystem = particleContainer.GetComponent <ParticleSystem> ();
			particleContainer.transform.position = Vector3.zero;
			}

		public Battle Battle
			{
			get
				{
				return m_battle;
				}
			}

		[System.Runtime.CompilerServices.SpecialName]
		public Battle get_C ()
			{
			return Battle;
			}

		public bool IsMissing ()
			{
			// Unity's overloaded == also reports a destroyed ParticleSystem as null, so this
			// covers a missing component and one removed later.
			return m_particleSystem == null;
			}

		#region Main

		public void AddGlow (BC a_champion, XP a_lifeRatio)
			{
			if (IsMissing ())
				{
				return;
				}
			// A repeated add does not create a second glow: it raises the shared count and
			// restarts the existing glow with the new ratio.
			if (m_glows.ContainsKey (a_champion))
				{
				// GlowData is a class, so changing the count through this local updates the stored
				// entry.
				GlowData glow = m_glows [a_champion];
				glow.ReferenceCount = glow.ReferenceCount + VQ.C(2740);
				m_glows [a_champion].Glow.Restart (a_lifeRatio);
				}
			else
				{
				Glow glow = new Glow ();
				glow.Start (a_champion, a_lifeRatio);
				GlowData glow_data = new GlowData (glow);
				m_glows.Add (a_champion, glow_data);
				}
			}

		public void RemoveGlow (BC a_champion)
			{
			if (IsMissing ())
				{
				return;
				}
			// The dictionary indexer throws KeyNotFoundException for a champion with no glow, so
			// each remove needs an earlier add while the particle system exists.
			GlowData glow = m_glows [a_champion];
			// The entry is dropped only when the count lands exactly on zero.
			if ((glow.ReferenceCount -= VQ.C(2744)) == 0)
				{
				m_glows.Remove (a_champion);
				}
			}

		// Letter names: C(champion, ratio) = AddGlow, C(champion) = RemoveGlow.
		public void C (BC a_champion, XP a_lifeRatio)
			{
			AddGlow (a_champion, a_lifeRatio);
			}

		public void C (BC a_champion)
			{
			RemoveGlow (a_champion);
			}

		#endregion
		#region Update

		protected void SetParticle (
			ref ParticleSystem.Particle a_particle,
			bool a_isOrder,
			AQ a_tile,
			XP a_alpha,
			XP a_size,
			XP a_rotation)
			{
			// The tile's cmu and cmv become the first and third components with the fixed PosZ
			// between them.
			a_particle.position = new AQ (a_tile.cmu, Consts.Battle.Spells.Glow.PosZ, a_tile.cmv).C ();
			a_particle.lifetime = VQ.cte(2748);
			Color32 color = a_isOrder ? Consts.Battle.Spells.Glow.OrderColour : Consts.Battle.Spells.Glow.ChaosColour;
			byte alpha = (byte)XP.C (XP.C (XP.D (VQ.C(2752)), a_alpha));
			a_particle.color = new Color32 (color.r, color.g, color.b, alpha);
			a_particle.size = a_size.dfh();
			a_particle.rotation = a_rotation.dfh();
			}

		public void Update (XP a_delta)
			{
			if (IsMissing ())
				{
				return;
				}

			foreach (GlowData glowData in m_glows.Values)
				{
				glowData.Glow.Update (a_delta);
				}

			// The size is the glow count times a fixed per-glow factor; the loop below writes a
			// core and then a halo particle for each glow, advancing index after each.
			int particleCount = m_glows.Count * VQ.C(2756);
			ParticleSystem.Particle [] particles = new ParticleSystem.Particle [particleCount];
			int index = VQ.C(2760);
			foreach (KeyValuePair <BC, GlowData> pair in m_glows)
				{
				Glow glow = pair.Value.Glow;
				BC champion = pair.Key;

				// Side is compared as an int with a fixed value; a match selects OrderColour in
				// SetParticle, anything else ChaosColour.
				bool isOrder = (int)((W)champion).Side == VQ.C(2764);

				SetParticle (
					ref particles [index],
					isOrder,
					((L)champion).Position,
					glow.CoreAlpha,
					glow.CoreSize,
					glow.CoreRotation);
				index += VQ.C(2768);

				SetParticle (
					ref particles [index],
					isOrder,
					((L)champion).Position,
					glow.HaloAlpha,
					glow.HaloSize,
					glow.HaloRotation);
				index += VQ.C(2772);
				}

			// SetParticles replaces the system's particles with this array, so glows removed since
			// the last frame vanish and an empty dictionary leaves no particles.
			m_particleSystem.SetParticles (particles, particleCount);
			}

		#endregion
		#region Internal

		/// <summary>
		/// Pairs a Glow with the number of outstanding AddGlow calls for its champion; the count
		/// starts at a fixed value when the entry is made.
		/// </summary>
		protected sealed class GlowData
			{
			protected Glow m_glow;
			protected int m_references = VQ.C(2776);

			public GlowData (Glow a_glow)
				{
				m_glow = a_glow;
				}

			#region Properties

			public int ReferenceCount
				{
				get
					{
					return m_references;
					}
				set
					{
					m_references = value;
					}
				}

			public Glow Glow
				{
				get
					{
					return m_glow;
					}
				set
					{
					m_glow = value;
					}
				}

			#endregion
			}

		#endregion
		}
	}
