/*
 * Plays one-shot clips through a fixed set of AudioSources added to one GameObject, so up to that
 * many sounds can overlap. Each play scales the clip's volume by the pool volume and a random
 * factor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class TI
	{
		protected UnityEngine.AudioSource[] sources;
		protected XP volume = XP.D(VQ.cte(30768));
		/// <summary>
		/// The count sets how many sounds can play at once; with zero, Play always drops the sound.
		/// </summary>
		public TI ( GameObject go , int count )
		{
			this.sources = new UnityEngine.AudioSource[count];
			for ( int i = VQ.C(30772); i < count; i += VQ.C(30776) ) {
				AudioSource source = go.AddComponent<AudioSource>();
				this.sources[i] = source;
			}
		}
		/// <summary>
		/// A pool-wide multiplier applied to every later Play.
		/// </summary>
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
					// The clip volume, the pool volume and a random factor are multiplied, then
					// bounded by CQ.E, so repeated sounds vary a little in loudness.
					XP vol_final = CQ.E(XP.C(XP.C(vol,this.volume),XP.D(UnityEngine.Random.Range(VQ.cte(30748),VQ.cte(30752)))),XP.D(VQ.cte(30756)),XP.D(VQ.cte(30760)));
					audioSource.clip = clip;
					audioSource.volume = vol_final.dfh();
					audioSource.Play();
					break;
				}
			}
		}
	}
}
