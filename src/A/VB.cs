using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// The story manager of a battle: a narrator portrait and a text window in which queued
	/// messages are typed letter by letter (StoryText). The tutorial and the battle intro drive
	/// it: they queue messages (AddMessage / Say), start them (Play / Show), and wait with Wait
	/// for a pause between steps; each step runs only while no message plays (IsPlaying /
	/// IsTalking) and the wait timer (MessageTimer / Delay) has finished. H() advances: it
	/// finishes the typing message, or shows the next one, or ends the story when none is left.
	/// While Skippable, a touch does the same. With AutoAdvance the next message follows by itself
	/// after Tutorial.Narrator.PlayerSuggestionDelay. Enabled shows or hides the whole window,
	/// Visible the portrait. The hint flags are kept for the tutorial scripts that set them.
	/// </summary>
	public sealed class VB
	{
		private readonly DC world;

		private readonly TutorialElements elements;

		private readonly StoryText text;

		private readonly TB portrait;

		private readonly Queue<string> messages = new Queue<string>();

		/// <summary>
		/// Runs from start to end over the last Wait; it starts at its end (no wait).
		/// </summary>
		private readonly OM messageTimer = new OM(OM.bwq);

		private readonly OM portraitFade = new OM();

		private readonly OM advanceTimer = new OM();

		private XP waitDuration = 0;

		private bool playing;

		private bool paused;

		private bool enabled = true;

		private bool visible = true;

		private bool skippable;

		private bool autoAdvance;

		private bool wasDown;

		private ETutorialNarrator narrator;

		private ESide narratorSide;

		private ZP offset;

		public VB(DC world, TutorialElements elements, TO font, ESide side, int depth)
		{
			this.world = world;
			this.elements = elements;
			narratorSide = side;
			offset = ZP.D(Global.Consts.Tutorial.Position.Left);
			XP rowHeight = (side != ESide.Order ? Global.Consts.Story.TextWindow.NextLineOffsetY.Chaos : Global.Consts.Story.TextWindow.NextLineOffsetY.Order) * Stage.FixY;
			UnityEngine.Color colour = side != ESide.Order ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour;
			text = new StoryText(world, font, rowHeight, colour, Global.Consts.Tutorial.TextBox.Scale.Text, depth + 1);
			portrait = new TB();
			portrait.World = world;
			portrait.Order = depth;
			portrait.Alpha = 0;
			world.AddRenderable(portrait);
			Narrator = (ETutorialNarrator)0;
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public bool Skippable
		{
			get { return skippable; }
			set { skippable = value; }
		}

		public bool AutoAdvance
		{
			get { return autoAdvance; }
			set { autoAdvance = value; }
		}

		public bool TargetHint { get; set; }

		public bool BuildHint { get; set; }

		public bool SpawnHint { get; set; }

		public bool OrderHint { get; set; }

		public bool MergeHint { get; set; }

		/// <summary>
		/// The narrator shown in the portrait.
		/// </summary>
		public ETutorialNarrator Narrator
		{
			get { return narrator; }
			set
			{
				narrator = value;
				portrait.Texture = elements.m_texNarrators[(int)narrator];
				portrait.ResetSize();
			}
		}

		public ETutorialNarrator Pose
		{
			get { return Narrator; }
			set { Narrator = value; }
		}

		/// <summary>
		/// The side whose text window (Story.TextWindow) the messages are typed in.
		/// </summary>
		public ESide NarratorSide
		{
			get { return narratorSide; }
			set { narratorSide = value; }
		}

		/// <summary>
		/// Where the portrait stands.
		/// </summary>
		public ZP Offset
		{
			get { return offset; }
			set { offset = value; }
		}

		public OM MessageTimer
		{
			get { return messageTimer; }
		}

		public OM Delay
		{
			get { return messageTimer; }
		}

		public bool IsPlaying
		{
			get { return playing; }
		}

		public bool IsTalking
		{
			get { return IsPlaying; }
		}

		public void AddMessage(string message)
		{
			messages.Enqueue(message);
		}

		public void Say(string message)
		{
			AddMessage(message);
		}

		/// <summary>
		/// Starts typing the queued messages, unless they already play.
		/// </summary>
		public void Play()
		{
			if (!playing && messages.Count > 0)
			{
				playing = true;
				ShowNext();
			}
		}

		public void Show()
		{
			Play();
		}

		/// <summary>
		/// The next step waits until this time has passed.
		/// </summary>
		public void Wait(XP duration)
		{
			waitDuration = duration;
			messageTimer.Value = OM.bwp;
		}

		public void Pause()
		{
			paused = true;
		}

		public void Resume()
		{
			paused = false;
		}

		/// <summary>
		/// Finishes the message being typed; once it is complete, shows the next one, or ends the
		/// story when none is left.
		/// </summary>
		public void H()
		{
			if (!playing || paused)
			{
				return;
			}
			if (text.HasLettersLeft())
			{
				text.Finish();
			}
			else if (messages.Count > 0)
			{
				ShowNext();
			}
			else
			{
				playing = false;
				text.Show(string.Empty, TextStart, 1);
			}
		}

		/// <summary>
		/// Once a frame: runs the wait timer, types the letters, advances on a touch while
		/// Skippable (or by itself with AutoAdvance) and fades the portrait.
		/// </summary>
		public void C(XP deltaTime, ML stylus)
		{
			if (waitDuration > 0)
			{
				messageTimer.E(deltaTime, waitDuration);
			}
			else
			{
				messageTimer.Value = OM.bwq;
			}
			bool pressed = stylus.IsDown && !wasDown;
			wasDown = stylus.IsDown;
			if (playing && !paused)
			{
				text.Update(deltaTime);
				if (skippable && pressed)
				{
					H();
				}
				else if (autoAdvance && !text.HasLettersLeft())
				{
					advanceTimer.E(deltaTime, Global.Consts.Tutorial.Narrator.PlayerSuggestionDelay);
					if (advanceTimer.D())
					{
						H();
					}
				}
			}
			portraitFade.C(enabled && visible && playing, deltaTime, Global.Consts.Tutorial.Narrator.FadeInDuration, Global.Consts.Tutorial.Narrator.FadeInDuration);
			portrait.Alpha = portraitFade.Value;
			portrait.Position = offset;
		}

		private ZP TextStart
		{
			get
			{
				bool order = narratorSide == ESide.Order;
				XP x = (order ? Global.Consts.Story.TextWindow.StartX.Order : Global.Consts.Story.TextWindow.StartX.Chaos) * Stage.FixX;
				XP y = (order ? Global.Consts.Story.TextWindow.StartY.Order : Global.Consts.Story.TextWindow.StartY.Chaos) * Stage.FixY;
				return new ZP(x, y);
			}
		}

		private void ShowNext()
		{
			advanceTimer.Value = OM.bwp;
			text.Show(messages.Dequeue(), TextStart, 1);
		}

		// Battle's names (accessor style of A/OD.cs): it hides the story when the battle ends.
		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(bool value) { Enabled = value; }
		[System.Runtime.CompilerServices.SpecialName]
		public void set_D(bool value) { Visible = value; }
		// CampaignTutorial's name: taps are recorded only while no message plays.
		[System.Runtime.CompilerServices.SpecialName]
		public bool get_L() { return IsPlaying; }
	}
}
