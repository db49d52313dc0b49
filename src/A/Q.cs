using UnityEngine;

namespace A
{
	/// <summary>
	/// Context help popup: a background box with a help text that is opened at a screen position
	/// after a long press (currency bars, powerups, tutorial steps), plays a sound when it opens, and
	/// animates in and out on one timer, as the tutorial message box (PE) does.
	/// </summary>
	public sealed class Q
	{
		private readonly Stage stage;
		private readonly AudioClip showSound;
		private readonly OM showTimer;
		private readonly TB background;
		private readonly R message;
		private bool visible;

		public Q(DC world, Stage stage, FastTexture backgroundTexture, AudioClip showSound, TO font, int depth)
		{
			this.stage = stage;
			this.showSound = showSound;
			showTimer = new OM();
			background = world.LabelPool.Acquire();
			background.Texture = backgroundTexture;
			background.Order = depth;
			background.Alpha = XP.D(0f);
			// The text is laid out inside the box, one layer above it.
			message = new R(world, font, Global.Consts.UI.Helper.Scale.OrderDescFinal, depth + 1, EHorizontalAlignment.Center);
			message.Set(ZP.D(Vector2.zero), ZP.D(Vector2.zero), string.Empty);
			message.SetColour(((int)stage.Game.SharedState.Side != 0) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
		}

		#region Accessors

		public bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		public bool IsVisible
		{
			get
			{
				return visible;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool get_C()
		{
			return visible;
		}

		#endregion
		#region Public

		/// <summary>
		/// Opens the popup with the entry's text at the position; the sound plays only when asked.
		/// </summary>
		public void C(P entry, ZP position, bool playSound)
		{
			if (playSound)
			{
				stage.Game.SoundPlayer.PlayOneShot(showSound);
			}
			Open(position, entry.get_C());
		}

		public void Show(P entry, ZP position, bool playSound)
		{
			C(entry, position, playSound);
		}

		/// <summary>
		/// Only clears the flag; the fade-out happens in Update as the timer runs back.
		/// </summary>
		public void C()
		{
			visible = false;
		}

		public void Hide()
		{
			C();
		}

		/// <summary>
		/// The timer runs forward while visible and backward while hidden, so hiding plays the
		/// opening animation in reverse.
		/// </summary>
		public void C(XP deltaTime)
		{
			if (visible)
			{
				showTimer.E(deltaTime, Global.Consts.UI.Helper.AnimationDuration);
			}
			else
			{
				showTimer.dam(deltaTime, Global.Consts.UI.Helper.AnimationDuration);
			}
			XP progress = showTimer.Value;
			XP alpha = XP.C(progress, progress);
			background.Alpha = alpha;
			message.SetAlpha(alpha);
			background.Scale = CQ.F(Global.Consts.UI.Helper.Scale.BoxStart, Global.Consts.UI.Helper.Scale.BoxFinal, progress);
		}

		public void Update(XP deltaTime)
		{
			C(deltaTime);
		}

		#endregion
		#region Protected

		/// <summary>
		/// The box is sized from the measured text, so the text must be set first.
		/// </summary>
		private void Open(ZP position, string text)
		{
			message.Set(position, position, text);
			background.Position = position;
			background.Width = XP.E(message.MaxDrawWidth(), XP.C(Global.Consts.UI.Helper.SideOffset, Stage.FixNoStretch));
			background.Height = XP.C(XP.C(message.TextHeight, message.FontScale), XP.D(message.Lines + 1));
			visible = true;
		}

		#endregion

		/// <summary>
		/// One help entry: the text shown for a helper subject (a currency bar, a score bar) or for
		/// a marketplace item, in the player's language.
		/// </summary>
		public sealed class P
		{
			private readonly string text;

			/// <summary>
			/// The text key is the subject's name.
			/// </summary>
			public P(UM texts, ESide side, EHelper subject)
			{
				text = texts.C(subject.ToString());
			}

			public P(UM texts, ESide side, EMarketplaceItem item)
			{
				text = texts.C(item.ToString());
			}

			[System.Runtime.CompilerServices.SpecialName]
			public string get_C()
			{
				return text;
			}
		}
	}
}
