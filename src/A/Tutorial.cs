/*
 * Holds the tutorial's on-screen pieces: a sprite element sized from its texture, a text element
 * sized from its font and string, a sprite-plus-text label, and the narrator popup that shows a
 * line of tutorial text. SDualText takes its text and sprite from the DC's Hud and LabelPool and
 * hands them back in Release; each Text change refits the text and picks a background texture wide
 * enough for it. STutorialState lays the popup out in Show, grows it in and hides it on a click in
 * Update, and sets its alphas in Hide, ForceHide, Suspend and Resume. Many members are extra names
 * that only forward to another member.
 */
using static Global;
using UnityEngine;

namespace A
	{
	#region STexture

	/// <summary>
	/// A sprite element whose Layer follows its texture, with size helpers that take Width and
	/// Height from the texture at its pixel size, with a per-axis screen fix, or with one uniform
	/// fix.
	/// </summary>
	public sealed class TB : K
		{
		private FastTexture m_texture;

		#region Accessors

		/// <summary>
		/// ChooseSide's and EndCampaignScreen's name for Texture.
		/// </summary>
		public FastTexture Background
			{
			get
				{
				return Texture;
				}
			set
				{
				Texture = value;
				}
			}

		/// <summary>
		/// SplashScreen's and OSLogo's names: material = Texture, DoCache and SetCache =
		/// ResetSize (the size is taken from the texture), Size sets Width and Height.
		/// </summary>
		public FastTexture material
			{
			get
				{
				return Texture;
				}
			set
				{
				Texture = value;
				}
			}

		public void DoCache ()
			{
			ResetSize ();
			}

		public void SetCache ()
			{
			ResetSize ();
			}

		public ZP Size
			{
			get
				{
				return new ZP (Width, Height);
				}
			set
				{
				Width = value.cmr;
				Height = value.cms;
				}
			}

		public FastTexture Texture
			{
			get
				{
				return m_texture;
				}
			set
				{
				// Casting to object forces a plain reference compare, so assigning the same
				// texture again skips the Layer update; a null texture gets a fixed Layer instead
				// of a MainTextureUniqueID.
				if ((object)m_texture != (object)value)
					{
					m_texture = value;
					Layer = m_texture == null ? VQ.C(2780) : m_texture.MainTextureUniqueID;
					}
				}
			}

		#endregion
		#region Public

		/// <summary>
		/// Reads m_texture, so a texture must be set first; the three ResetSize variants differ
		/// only in the factor applied to the texture's pixel size.
		/// </summary>
		public void ResetSize ()
			{
			Width = XP.D (m_texture.Width);
			Height = XP.D (m_texture.Height);
			}

		public void ResetSizeStretched ()
			{
			// FixX goes to the width and FixY to the height, so the two axes can be scaled
			// differently.
			Width = XP.C (XP.D (m_texture.Width), Stage.FixX);
			Height = XP.C (XP.D (m_texture.Height), Stage.FixY);
			}

		public void ResetSizeUniform ()
			{
			// One value made by CQ.D from FixX and FixY goes into both XP.C calls, unlike
			// ResetSizeStretched, which uses a separate factor per axis.
			XP fix = CQ.D (Stage.FixX, Stage.FixY);
			Width = XP.C (XP.D (m_texture.Width), fix);
			Height = XP.C (XP.D (m_texture.Height), fix);
			}
	
		#endregion
		#region Letter names

		// set_L/get_L = Texture; M() = ResetSize, N() = ResetSizeStretched, T() = ResetSizeUniform.
		// M() hides RenderElement.M() (Deinitialise); the pools call that one through a K cast.

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L (FastTexture value)
			{
			Texture = value;
			}

		[System.Runtime.CompilerServices.SpecialName]
		public new FastTexture get_L ()
			{
			return Texture;
			}

		public new void M ()
			{
			ResetSize ();
			}

		public void N ()
			{
			ResetSizeStretched ();
			}

		public void T ()
			{
			ResetSizeUniform ();
			}

		// GameplayGUI's, BattleIntro's and Tutorial's names: SetNativeSize, Reset
		// and Init = ResetSize; SetScaledSize = ResetSizeUniform (the FixNoStretch factor);
		// Column/Row = Width/Height. SetClipArea keeps the screen rectangle the sprite is to be
		// cut to (left, top, right, bottom); nothing reads it back (the quad renderer, EM,
		// draws the whole sprite).
		private XP m_clipLeft;
		private XP m_clipTop;
		private XP m_clipRight;
		private XP m_clipBottom;
		private bool m_hasClipArea;

		public void SetNativeSize ()
			{
			ResetSize ();
			}

		public void Reset ()
			{
			ResetSize ();
			}

		public void Init ()
			{
			ResetSize ();
			}

		public void SetScaledSize ()
			{
			ResetSizeUniform ();
			}

		public XP Column
			{
			get
				{
				return Width;
				}
			}

		/// <summary>GuiController's name for Width (the shop previews' offset).</summary>
		public XP m_fW
			{
			get
				{
				return Width;
				}
			}

		public XP Row
			{
			get
				{
				return Height;
				}
			}

		public void SetClipArea (XP left, XP top, XP right, XP bottom)
			{
			m_clipLeft = left;
			m_clipTop = top;
			m_clipRight = right;
			m_clipBottom = bottom;
			m_hasClipArea = true;
			}

		#endregion
		}

	#endregion
	#region SDualText

	/// <summary>
	/// Pairs a background sprite with a text drawn over it and keeps their alpha, position, order
	/// and scale in step; the text's scale is the sprite scale combined with
	/// m_spriteToDualTextualRatio, and its position is offset by DeltaFontPosition.
	/// </summary>
	public sealed class SDualText : K
		{
		#region Variables

		private readonly DC m_tutorialState;
		private STexture m_sprite;
		private SMultiLineText m_text;
		private FastTexture[] m_textures;
		private ZP m_position;
		private XP m_spriteToDualTextualRatio;
		private ZP m_deltaFontPosition;
		private XP m_textWidth;
		private XP m_textHeight;

		#endregion
		#region Creation/destruction

		/// <summary>
		/// Both parts are taken from the DC's pools and must go back through Release; one entry of
		/// a_textTextures becomes the starting background until Text picks another.
		/// </summary>
		public SDualText (
			DC a_tutorialState,
			FastTexture[] a_textTextures,
			TO a_textFont)
			{
			m_spriteToDualTextualRatio = XP.D (VQ.C(2836));
			m_deltaFontPosition = ZP.get_G();
			m_tutorialState = a_tutorialState;
			m_textures = a_textTextures;
			m_text = a_tutorialState.Hud.C ();
			m_text.Font = a_textFont;
			m_text.Scale = m_spriteToDualTextualRatio;
			m_sprite = a_tutorialState.LabelPool.C ();
			m_sprite.Texture = a_textTextures [VQ.C(2840)];
			m_sprite.Scale = XP.D (VQ.C(2844));
			}
		
		/// <summary>
		/// Callers that have a single background texture.
		/// </summary>
		public SDualText (
			DC a_tutorialState,
			FastTexture a_textTexture,
			TO a_textFont)
			: this (a_tutorialState, new FastTexture[] { a_textTexture }, a_textFont)
			{
			}

		#endregion
		#region Accessors

		public override XP Alpha
			{
			get
				{
				return m_sprite.Alpha;
				}
			set
				{
				m_sprite.Alpha = value;
				m_text.Alpha = value;
				}
			}

		public override ZP Position
			{
			get
				{
				return m_sprite.Position;
				}
			set
				{
				m_sprite.Position = value;
				// The font offset is scaled by Scale before it is added, which is why the Scale
				// and DeltaFontPosition setters both re-set Position.
				m_text.Position = ZP.L (value, ZP.J (m_deltaFontPosition, Scale));
				}
			}

		public override int Order
			{
			get
				{
				return m_sprite.Order;
				}
			set
				{
				m_sprite.Order = value;
				// The text's order is a fixed amount above the sprite's, so the two keep their
				// layering relative to each other.
				m_text.Order = value + VQ.C(2784);
				}
			}

		public override Color Colour
			{
			get
				{
				return m_text.Colour;
				}
			// Only the text is tinted; the background sprite's colour is left as it is.
			set
				{
				m_text.Colour = value;
				}
			}
		public override XP Scale
			{
			get
				{
				return m_sprite.Scale;
				}
			set
				{
				m_sprite.Scale = value;
				m_text.Scale = XP.C (value, m_spriteToDualTextualRatio);
				// Re-setting Position recomputes the text offset for the new scale.
				Position = m_sprite.Position;
				}
			}

		public XP SpriteToDualTextualRatio
			{
			get
				{
				return m_spriteToDualTextualRatio;
				}
			set
				{
				// On a real change, Scale and Text are assigned their own values again, so the
				// text scale and the background choice are recomputed with the new ratio.
				if (XP.IsNotEqual (m_spriteToDualTextualRatio, value))
					{
					m_spriteToDualTextualRatio = value;
					Scale = m_sprite.Scale;
					Text = m_text.Text;
					}
				}
			}

		public ZP DeltaFontPosition
			{
			get
				{
				return m_deltaFontPosition;
				}
			set
				{
				m_deltaFontPosition = value;
				Position = m_sprite.Position;
				}
			}

		public override XP Width
			{
			get
				{
				return m_sprite.Width;
				}
			set
				{
				m_sprite.Width = value;
				// Relies on Text having set m_textWidth and on the sprite having a texture, since
				// both feed the text width.
				m_text.Width = XP.C (XP.D (m_textWidth, XP.D (m_sprite.Texture.Width)), value);
				}
			}
		public override XP Height
			{
			get
				{
				return m_sprite.Height;
				}
			set
				{
				m_sprite.Height = value;
				// Same rule as Width, using m_textHeight and the texture's pixel height.
				m_text.Height = XP.C (XP.D (m_textHeight, XP.D (m_sprite.Texture.Height)), value);
				}
			}

		public string Text
			{
			get
				{
				return m_text.Text;
				}
			// Keeps any size the caller set after the last fit: the current size set against the
			// stored fitted size gives a factor, the text is refitted, and that factor is applied
			// again to both the text and the chosen background.
			set
				{
				m_text.Text = value;

				// Before the first fit m_textWidth fails the XP.H test and a fixed value is used;
				// after that, the current m_text.Width set against the last fitted width gives the
				// factor.
				XP oldWidth = !XP.H (m_textWidth, XP.D (VQ.C(2788))) ?
					XP.D (VQ.C(2792)) : XP.D (m_text.Width, m_textWidth);
				XP oldHeight = !XP.H (m_textHeight, XP.D (VQ.C(2796))) ?
					XP.D (VQ.C(2800)) : XP.D (m_text.Height, m_textHeight);
				m_text.FitToTextNoStretch ();
				// The fitted size is stored before the factor is applied, so m_textWidth and
				// m_textHeight hold the FitToTextNoStretch result, not the rescaled one.
				m_textWidth = m_text.Width;
				m_textHeight = m_text.Height;
				m_text.Width = XP.C (m_text.Width, oldWidth);
				m_text.Height = XP.C (m_text.Height, oldHeight);

				// The width a background needs is derived from the fitted text width, the ratio, a
				// fixed constant and FixNoStretch.
				XP spriteToDualTextualRatio = XP.D (XP.C (XP.C (m_textWidth, m_spriteToDualTextualRatio), XP.D (VQ.cte(2804))),
					Stage.FixNoStretch);
				// The index i is lowered by a fixed step each pass; the first texture whose width
				// passes XP.H against the needed width is used, and index 0 is taken whatever its
				// width.
				for (int i = m_textures.Length - VQ.C(2808); i >= VQ.C(2816); i -= VQ.C(2812))
					{
					FastTexture fastTexture = m_textures [i];
					if (i == 0 || XP.H (XP.D (fastTexture.Width), spriteToDualTextualRatio))
						{
						m_sprite.Texture = fastTexture;
						// The chosen background is sized uniformly from its texture, then given
						// the same width and height factors as the text.
						m_sprite.ResetSizeUniform ();
						m_sprite.Width = XP.C (m_sprite.Width, oldWidth);
						m_sprite.Height = XP.C (m_sprite.Height, oldHeight);
						break;
						}
					}
				}
			}

		public FastTexture Texture
			{
			get
				{
				return m_textures [VQ.C(2820)];
				}
			set
				{
				// Overwrites one array entry and shows it at once; the search in Text is not rerun
				// here, so a later Text set may switch to another entry.
				m_textures [VQ.C(2824)] = value;
				m_sprite.Texture = value;
				}
			}

		// Letter names: set_L(string) = Text, set_L(ZP) = DeltaFontPosition, set_L(XP) =
		// SpriteToDualTextualRatio, set_L(FastTexture) = Texture.
		[System.Runtime.CompilerServices.SpecialName]
		public void set_L (string value)
			{
			Text = value;
			}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L (ZP value)
			{
			DeltaFontPosition = value;
			}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L (XP value)
			{
			SpriteToDualTextualRatio = value;
			}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L (FastTexture value)
			{
			Texture = value;
			}

		public void SetTextures (FastTexture[] a_textures)
			{
			m_textures = a_textures;
			// Text is assigned its own value again so the new array is searched for a background
			// right away.
			Text = m_text.Text;
			}

		/// <summary>Same as SetTextures (LJ's play button).</summary>
		public void L (FastTexture[] a_textures)
			{
			SetTextures (a_textures);
			}

		/// <summary>
		/// Hands both parts back to the pools they came from and nulls the fields, so the object
		/// must not be used afterwards.
		/// </summary>
		public void Release ()
			{
			m_tutorialState.Hud.C (m_text);
			m_tutorialState.LabelPool.C (m_sprite);
			m_text = null;
			m_sprite = null;
			}

		#endregion
		}
	#endregion
	#region STutorialState

	/// <summary>
	/// Runs one narrator popup: Show lays it out once per showing, Update advances its timers each
	/// frame and handles the click that hides it, and the alpha-only methods control visibility
	/// without releasing anything.
	/// </summary>
	public sealed class STutorialState
		{
		#region Variables

		protected bool m_fingerVisible;
		protected bool m_lastClickAttempt;
		protected bool m_continueWasVisible;
		protected bool m_active;
		protected bool m_clickToContinue;
		protected bool m_enabled;
		protected bool m_narratorReady;
		protected bool m_narratorShown;
		protected bool m_processed;
		protected bool m_handled;
		protected bool m_finished;
		protected Battle m_battle;
		protected TutorialElements m_elements;
		protected DC m_tutorialState;
		protected UG m_field;
		protected string m_text;
		protected int m_lineCount;
		protected TO m_textFont;
		protected STexture m_narratorSprite;
		protected STexture m_textBox;
		protected R m_textRenderer;
		protected SMultiLineText m_continueText;
		protected ZP m_textBoxPosition;
		protected ZP m_narratorPosition;
		protected ZP m_position;
		protected ESide m_side;
		protected YP m_disabledClickArea;
		protected XP m_textBoxTint;
		protected bool m_isShowing;
		protected bool m_animateNarrator;
		protected OM m_narratorTime;
		protected OM m_textBoxTime;
		protected OM m_flashTime;
		protected OM m_tutorialTime;
		protected OM m_waitTime;
		protected OM m_ignoreClicksTime;
		protected XP m_textDelay;
		protected XP m_flashSpeed;
		protected bool m_restartIgnoreClicks;
		protected ETutorialNarrator m_narrator;
		protected AudioClip m_audioClip;
		protected int m_zOrder;

		#endregion
		#region Creation/destruction

		public STutorialState (
			DC a_tutorialState,
			Battle a_battle,
			UG a_field,
			AudioClip a_audioClip,
			ESide a_side,
			int a_zOrder)
			{
			m_clickToContinue = VQ.C(3108) != 0;
			m_position = ZP.get_G();
			m_disabledClickArea = default(YP);
			m_animateNarrator = VQ.C(3112) != 0;
			m_narratorTime = new OM ();
			m_textBoxTime = new OM ();
			m_flashTime = new OM ();
			// These two timers start from OM.bwq instead of the default, the value Hide and
			// ForceHide put m_tutorialTime back to.
			m_tutorialTime = new OM (OM.bwq);
			m_waitTime = new OM (OM.bwq);
			m_ignoreClicksTime = new OM ();
			m_textDelay = XP.D (VQ.cte(3116));
			m_flashSpeed = XP.D (VQ.cte(3120));
			m_narrator = (ETutorialNarrator)VQ.C(3124);
			m_tutorialState = a_tutorialState;
			m_battle = a_battle;
			m_elements = m_battle.TutorialElements;
			m_field = a_field;
			m_side = a_side;
			m_textFont = m_battle.CommonElements.FontSmall;
			m_zOrder = a_zOrder;
			m_audioClip = a_audioClip;

			// The continue prompt is built once here, ordered above the narrator, with its text
			// from the shared texts and its placement from the screen size and the cinematic strip
			// ratio; Show never moves it.
			m_continueText = a_tutorialState.Hud.C ();
			m_continueText.Font = m_textFont;
			m_continueText.Text = m_battle.Game.SharedState.Texts.C (UQ.C(6821));
			m_continueText.Order = m_zOrder + VQ.C(3128);
			XP height = XP.D (XP.C (XP.D (Stage.ScreenHeight), Consts.Tutorial.CinematicStrips.StripToScreenHeightRatio),
				XP.D (VQ.C(3132)));
			m_continueText.Position =
				new ZP (
					XP.D (Stage.ScreenWidth / VQ.cte(3136)),
					XP.F (XP.D (Stage.ScreenHeight), height));
			m_continueText.FitToTextNoStretch ();
			m_continueText.Alpha = XP.D (VQ.cte(3140));
			}

		#endregion
		#region Accessors

		public bool Active
			{
			get
				{
				return m_active;
				}
			set
				{
				m_active = value;
				}
			}

		public bool ClickToContinue
			{
			get
				{
				return m_clickToContinue;
				}
			set
				{
				m_clickToContinue = value;
				}
			}

		public bool Enabled
			{
			get
				{
				return m_enabled;
				}
			set
				{
				m_enabled = value;
				}
			}

		public bool NarratorReady
			{
			get
				{
				return m_narratorReady;
				}
			set
				{
				m_narratorReady = value;
				}
			}

		public bool NarratorShown
			{
			get
				{
				return m_narratorShown;
				}
			set
				{
				m_narratorShown = value;
				}
			}

		public bool Processed
			{
			get
				{
				return m_processed;
				}
			set
				{
				m_processed = value;
				}
			}

		public bool Handled
			{
			get
				{
				return m_handled;
				}
			set
				{
				m_handled = value;
				}
			}

		public bool Finished
			{
			get
				{
				return m_finished;
				}
			set
				{
				m_finished = value;
				}
			}

		public bool FingerVisible
			{
			get
				{
				return m_fingerVisible;
				}
			set
				{
				m_fingerVisible = value;
				}
			}

		public string Text
			{
			get
				{
				return m_text;
				}
			set
				{
				m_text = value;
				}
			}

		public TO TextFont
			{
			get
				{
				return m_textFont;
				}
			set
				{
				m_textFont = value;
				}
			}

		public ZP Position
			{
			get
				{
				return m_position;
				}
			set
				{
				m_position = value;
				}
			}

		public ESide Side
			{
			get
				{
				return m_side;
				}
			set
				{
				m_side = value;
				}
			}

		public bool IsShowing
			{
			get
				{
				return m_isShowing;
				}
			set
				{
				m_isShowing = value;
				}
			}

		public bool AnimateNarrator
			{
			get
				{
				return m_animateNarrator;
				}
			set
				{
				m_animateNarrator = value;
				}
			}

		public OM TutorialTime
			{
			get
				{
				return m_tutorialTime;
				}
			set
				{
				m_tutorialTime = value;
				}
			}

		public OM WaitTime
			{
			get
				{
				return m_waitTime;
				}
			}

		public ETutorialNarrator Narrator
			{
			get
				{
				return m_narrator;
				}
			set
				{
				m_narrator = value;
				}
			}

		public void SetNarratorLayout (ETutorialNarrator a_narrator)
			{
			// Each narrator has a fixed screen anchor and text box tint, and the two girl
			// narrators share one layout; an enum value not listed leaves both from the previous
			// call.
			switch (a_narrator)
				{
				case ETutorialNarrator.OrderRecklessCommander:
					m_narratorPosition = ZP.D (Consts.Tutorial.Position.Left);
					m_textBoxTint = XP.D (VQ.cte(2848));
					break;
				case ETutorialNarrator.OrderExperiencedCommander:
					m_narratorPosition = ZP.D (Consts.Tutorial.Position.Center);
					m_textBoxTint = XP.D (VQ.cte(2852));
					break;
				case ETutorialNarrator.OrderSoldier:
					m_narratorPosition = ZP.D (Consts.Tutorial.Position.Right);
					m_textBoxTint = XP.D (VQ.cte(2856));
					break;
				case ETutorialNarrator.ChaosGoblin:
					m_narratorPosition = ZP.D (Consts.Tutorial.Position.RightCenter);
					m_textBoxTint = XP.D (VQ.cte(2860));
					break;
				case ETutorialNarrator.ChaosCommander:
					m_narratorPosition = ZP.D (Consts.Tutorial.Position.Right);
					m_textBoxTint = XP.D (VQ.cte(2864));
					break;
				case ETutorialNarrator.OrderGirlScared:
				case ETutorialNarrator.OrderGirlNormal:
					m_narratorPosition = ZP.D (Consts.Tutorial.Position.LeftCenter);
					m_textBoxTint = XP.D (VQ.cte(2868));
					break;
				}
			}

		#endregion
		#region Public

		/// <summary>
		/// The steps before the !m_isShowing test run on every call: timers restart, help elements
		/// and arrows are set and the text delay is recomputed. The layout inside runs only when
		/// the popup is not already up, so a second Show while showing changes no text.
		/// </summary>
		public void Show (string a_text)
			{
			m_tutorialTime.Value = OM.bwp;
			m_battle.J (XP.D (VQ.C(2872)));

			if (m_battle.Tutorial != null)
				{
				m_battle.Tutorial.HelpElements.Follow = VQ.C(2876) != 0;
				m_battle.Tutorial.ArrowsVisible = VQ.C(2880) != 0;
				}

			if (m_animateNarrator)
				{
				m_narratorTime.Value = OM.bwp;
				}
			m_textBoxTime.Value = OM.bwp;
			// Update sets m_restartIgnoreClicks when the pointer is down while the popup is
			// inactive or over a field item; the ignore-clicks timer then restarts here and the
			// flag is reassigned.
			if (m_restartIgnoreClicks)
				{
				m_ignoreClicksTime.Value = OM.bwp;
				m_restartIgnoreClicks = VQ.C(2884) != 0;
				}
			// The delay is computed from TextDelayBase and the text length with TextDelayMult, and
			// Update uses it as the period of m_tutorialTime, so longer text gives a different
			// wait.
			m_textDelay = XP.E (Consts.Tutorial.TextDelayBase,
				XP.C (XP.D (a_text.Length), Consts.Tutorial.TextDelayMult));

			if (!m_isShowing)
				{
				m_battle.Game.SoundPlayer.PlayOneShot (m_audioClip);
				m_isShowing = VQ.C(2888) != 0;
				m_text = a_text;
				SetNarratorLayout (m_narrator);

				// A caller-set Position that passes ZP.C against ZP.get_G replaces the narrator's
				// default anchor; either way the anchor then goes through ZP.J with FixNoStretch.
				if (ZP.C (m_position, ZP.get_G()))
					{
					m_narratorPosition = m_position;
					}
				m_narratorPosition = ZP.J (m_narratorPosition, Stage.FixNoStretch);
				m_textBoxPosition = ZP.L (m_narratorPosition,
					new ZP (
						XP.C (XP.D (VQ.C(2892)), Stage.FixNoStretch),
						XP.C (XP.D (VQ.C(2896)), Stage.FixNoStretch)));
				// The renderer, narrator sprite and text box are created once and reused by later
				// showings.
				if (m_textRenderer == null)
					{
					m_textRenderer = new R (m_tutorialState, m_textFont,
						XP.C (Consts.Tutorial.TextBox.Scale.Min, Consts.Tutorial.TextBox.Scale.Ratio),
						m_zOrder + VQ.C(2900), (EHorizontalAlignment)VQ.C(2904));
					}
				// The line count from the renderer decides both the box texture and how far the
				// box is moved from the narrator.
				m_lineCount = m_textRenderer.H (m_text, m_textFont,
					XP.C (XP.D (m_elements.m_texTextBoxes [VQ.C(2908)].Width), Stage.FixNoStretch));

				if (m_narratorSprite == null)
					{
					m_narratorSprite = m_tutorialState.LabelPool.C ();
					}
				m_narratorSprite.Texture = m_elements.m_texNarrators [(int)m_narrator];
				m_narratorSprite.ResetSizeUniform ();
				m_narratorSprite.Order = m_zOrder;
				m_narratorSprite.Scale = Consts.Tutorial.Narrator.Scale.LinearMin;
				m_narratorSprite.Position = m_narratorPosition;
				// The box offset grows with the line count and is scaled by FixNoStretch.
				ZP deltaVector = new ZP (XP.D (VQ.C(2912)), XP.C (XP.D (m_lineCount * VQ.C(2916)), Stage.FixNoStretch));
				m_textBoxPosition = ZP.L (m_textBoxPosition, deltaVector);

				// The text box is taken before the text is checked, so the code after this block
				// can scale it even when the first text is empty; only a non-empty text lays it out.
				if (m_textBox == null)
					{
					m_textBox = m_tutorialState.LabelPool.C ();
					}
				if (m_text != string.Empty)
					{
					// The line count minus a fixed base selects a box texture; counts beyond the
					// listed cases take the default texture.
					switch (m_lineCount - VQ.C(2920))
						{
						case 0:
							m_textBox.Texture = m_elements.m_texTextBoxes [VQ.C(2924)];
							break;
						case 1:
							m_textBox.Texture = m_elements.m_texTextBoxes [VQ.C(2928)];
							break;
						case 2:
							m_textBox.Texture = m_elements.m_texTextBoxes [VQ.C(2932)];
							break;
						default:
							m_textBox.Texture = m_elements.m_texTextBoxes [VQ.C(2936)];
							break;
						}
					m_textBox.ResetSizeUniform ();
					if (m_lineCount > VQ.C(2940))
						{
						// Past a fixed line count, each further line adds a fixed height, scaled
						// by FixNoStretch, to the uniformly sized box.
						m_textBox.Height = XP.E (m_textBox.Height,
							XP.C (XP.D (VQ.C(2944) * (m_lineCount - VQ.C(2948))), Stage.FixNoStretch));
						}

					m_textBox.Order = m_zOrder + VQ.C(2952);
					m_textBox.Scale = Consts.Tutorial.TextBox.Scale.Min;
					m_textBox.Position = m_textBoxPosition;
					m_textBox.Rotation = m_textBoxTint;
					ZP textBoxSize = new ZP (m_textBox.Width, m_textBox.Height);
					ZP textOffset = new ZP (
						XP.D (VQ.C(2956)),
						XP.C (XP.D (VQ.C(2960)), Stage.FixNoStretch));
					ZP textPosition = ZP.L (m_textBoxPosition, textOffset);
					m_textRenderer.I (textPosition, textBoxSize, m_text);
					m_textRenderer.I (m_textBoxTint);
					m_narratorSprite.Alpha = XP.D (VQ.cte(2964));
					m_textBox.Alpha = XP.D (VQ.cte(2968));
					m_textRenderer.K (XP.D (VQ.cte(2972)));
					// The click-blocking rectangle uses the screen size and is handed to the input
					// manager in Update while the popup is active.
					m_disabledClickArea = new YP (
						YP.C (XP.D (VQ.C(2976)), XP.D (VQ.C(2980)), XP.D (Stage.ScreenWidth), XP.D (Stage.ScreenHeight)));
					}

				// Starting scales are set at once from the current timer values, so the popup
				// shows at its start size before the first Update.
				m_narratorSprite.Scale = XP.C (NarratorScale (m_narratorTime.Value), Consts.Tutorial.Narrator.Scale.Final);
				m_textBox.Scale = XP.C (NarratorScale (m_textBoxTime.Value), Consts.Tutorial.TextBox.Scale.Final);
				m_textRenderer.TextHeight = XP.C (m_textBox.Scale, Consts.Tutorial.TextBox.Scale.Ratio);
				}
			}

		/// <summary>
		/// m_flashSpeed is the period m_waitTime runs over in Update; at or below a fixed threshold
		/// Update sets m_waitTime to OM.bwq instead of advancing it.
		/// </summary>
		public void StartFlash (XP a_flashSpeed)
			{
			m_flashSpeed = a_flashSpeed;
			m_waitTime.Value = XP.D (VQ.cte(2984));
			}

		public void ResetWait ()
			{
			m_flashSpeed = Consts.Tutorial.DefaultWait;
			m_waitTime.Value = XP.D (VQ.cte(2988));
			}
		
		#endregion
		#region Update

		/// <summary>
		/// The result is the CQ.F ramp between LinearMin and LinearMax at a_progress, combined
		/// through XP.E with a term that puts a_progress through XP.C three times, then CQ.G with
		/// CQ.cnb, then SinMult.
		/// </summary>
		protected XP NarratorScale (XP a_progress)
			{
			XP linearPhase = CQ.F (Consts.Tutorial.Narrator.Scale.LinearMin,
				Consts.Tutorial.Narrator.Scale.LinearMax, a_progress);
			XP pulsePhase = XP.C (CQ.G (XP.C (XP.C (XP.C (a_progress, a_progress), a_progress), CQ.cnb)),
				Consts.Tutorial.Narrator.Scale.SinMult);
			return XP.E (linearPhase, pulsePhase);
			}

		/// <summary>
		/// Until m_ignoreClicksTime reports D, only that timer advances and clicks are ignored;
		/// after that, a new click while active and not over a field item calls StoryManager.H,
		/// resets the help alpha when needed and calls Hide.
		/// </summary>
		public void Update (XP a_delta, ML a_inputManager)
			{
			if (m_ignoreClicksTime.D ())
				{
				if (m_active && m_field.C (a_inputManager.PosX, a_inputManager.PosY) == null)
					{
					a_inputManager.DisabledClickArea = m_disabledClickArea;

					// Comparing with m_lastClickAttempt reacts only on the frame ClickAttempt
					// switches on, so a held press does not repeat it.
					if (a_inputManager.ClickAttempt && m_lastClickAttempt != a_inputManager.ClickAttempt)
						{
						m_battle.StoryManager.H ();
						if (m_battle.Tutorial != null && XP.IsNotEqual (m_battle.Tutorial.HelpElements.Alpha, OM.bwp))
							{
							m_battle.Tutorial.HelpElements.Alpha = OM.bwq;
							}
						Hide ();
						}
					m_lastClickAttempt = a_inputManager.ClickAttempt;
					}
				else if (a_inputManager.IsDown)
					{
					m_restartIgnoreClicks = VQ.C(2992) != 0;
					}
				#region Update_Text_Animation

				// The continue prompt flashes only once both the text box and text delay timers
				// report D and the popup is showing and waits for a click.
				if (m_textBoxTime.D () && m_tutorialTime.D () && m_isShowing && m_clickToContinue)
					{
					UpdateContinueFlash (a_delta);
					}
				#endregion
				}
			else
				{
				m_ignoreClicksTime.E (a_delta, Consts.Tutorial.IgnoreClicksDuration);
				}

			#region Infinite_Animations

			// Once m_tutorialTime is done only the wait timer runs; before that the narrator grows
			// in, the text box follows after TextBox.StartPhase and ArrowsVisible is set after
			// Arrow.StartPhase. This branch uses the narrator sprite, text box and renderer that
			// only Show creates.
			if (m_tutorialTime.D ())
				{
				if (XP.IsLessOrEqual (m_flashSpeed, XP.D (VQ.C(2996))))
					{
					m_waitTime.Value = OM.bwq;
					}
				else
					{
					m_waitTime.E (a_delta, m_flashSpeed);
					}
				}
			else
				{
				m_tutorialTime.E (a_delta, m_textDelay);
				m_narratorSprite.Scale = XP.C (NarratorScale (m_narratorTime.Value), Consts.Tutorial.Narrator.Scale.Final);

				m_narratorTime.E (a_delta, Consts.Tutorial.Narrator.FadeInDuration);
				if (XP.IsGreaterOrEqual (m_narratorTime.Value, Consts.Tutorial.TextBox.StartPhase))
					{
					m_textBox.Scale = XP.C (NarratorScale (m_textBoxTime.Value), Consts.Tutorial.TextBox.Scale.Final);
					m_textRenderer.TextHeight = XP.C (m_textBox.Scale, Consts.Tutorial.TextBox.Scale.Ratio);

					m_textBoxTime.E (a_delta, Consts.Tutorial.TextBox.FadeInDuration);
					}
				if (XP.IsGreaterOrEqual (m_narratorTime.Value, Consts.Tutorial.Arrow.StartPhase)
					&& m_battle.Tutorial != null)
					{
					m_battle.Tutorial.ArrowsVisible = VQ.C(3000) != 0;
					}
				}
			#endregion
			}

		/// <summary>
		/// Does nothing unless the popup is showing and click-to-continue is on; the narrator is
		/// faded only when m_animateNarrator is set, while ForceHide sets every alpha without these
		/// checks.
		/// </summary>
		public void Hide ()
			{
			if (m_isShowing && m_clickToContinue)
				{
				m_isShowing = VQ.C(3004) != 0;

				if (m_animateNarrator)
					{
					m_narratorSprite.Alpha = XP.D (VQ.cte(3008));
					}
				m_textBox.Alpha = XP.D (VQ.cte(3012));
				m_textRenderer.K (XP.D (VQ.cte(3016)));
				m_continueText.Alpha = XP.D (VQ.cte(3020));
				m_tutorialTime.Value = OM.bwq;
				}
			}

		public void ForceHide ()
			{
			m_isShowing = VQ.C(3024) != 0;
			m_narratorSprite.Alpha = XP.D (VQ.cte(3028));
			m_textBox.Alpha = XP.D (VQ.cte(3032));
			m_textRenderer.K (XP.D (VQ.cte(3036)));
			m_continueText.Alpha = XP.D (VQ.cte(3040));
			m_tutorialTime.Value = OM.bwq;
			}

		public void Suspend ()
			{
			if (m_isShowing)
				{
				m_narratorSprite.Alpha = XP.D (VQ.cte(3044));
				m_textBox.Alpha = XP.D (VQ.cte(3048));
				m_textRenderer.K (XP.D (VQ.cte(3052)));

				// Records whether the prompt's alpha differed from a fixed value so Resume can
				// restore it; the prompt's alpha is then set whether or not the popup is showing.
				m_continueWasVisible = (!XP.IsEqual (m_continueText.Alpha, XP.D (VQ.cte(3056))) ? VQ.C(3064) : VQ.C(3060)) != 0;
				}
			m_continueText.Alpha = XP.D (VQ.cte(3068));
			}

		public void Resume ()
			{
			if (m_isShowing)
				{
				m_narratorSprite.Alpha = XP.D (VQ.cte(3072));
				m_textBox.Alpha = XP.D (VQ.cte(3076));
				m_textRenderer.K (XP.D (VQ.cte(3080)));
				// Chooses one of two fixed alphas for the prompt from what Suspend recorded.
				m_continueText.Alpha = XP.D (!m_continueWasVisible ? VQ.cte(3088) : VQ.cte(3084));
				}
			}

		public void SkipTimers ()
			{
			// Both timers jump to fixed values only when click-to-continue is on.
			if (m_clickToContinue)
				{
				m_tutorialTime.Value = XP.D (VQ.cte(3092));
				m_waitTime.Value = XP.D (VQ.cte(3096));
				}
			}
		#endregion
		#region Internal

		protected void UpdateContinueFlash (XP a_delta)
			{
			if (m_clickToContinue)
				{
				// The flash timer runs through dal over ContinueFlashDuration; its phase, through
				// CQ.G with CQ.cnb, feeds CQ.F with ContinueFlashMinAlpha and a fixed value to
				// give the prompt alpha.
				m_flashTime.dal (a_delta, Consts.Tutorial.ContinueFlashDuration);
				XP cosinePhase = CQ.G (XP.C (m_flashTime.Value, CQ.cnb));
				m_continueText.Alpha = CQ.F (Consts.Tutorial.ContinueFlashMinAlpha,
					XP.D (VQ.cte(3100)), cosinePhase);
				}
			else
				{
				m_continueText.Alpha = XP.D (VQ.C(3104));
				}
			}
		#endregion
		}
	#endregion
	#region SMultiLineText

	/// <summary>
	/// Text element whose Layer follows its font's texture; its size helpers take Width and Height
	/// from the font, for the font alone or for the current Text, then may apply the screen fix
	/// values.
	/// </summary>
	public sealed class WB : MB
		{
		private static string s_text;
		private TO m_font;
		private string m_text = string.Empty;

		#region Accessors

		public string Text
			{
			get
				{
				return m_text;
				}
			set
				{
				m_text = value;
				}
			}

		public TO Font
			{
			get
				{
				return m_font;
				}
			set
				{
				m_font = value;
				// A null font, or a font with no texture, gets a fixed Layer; otherwise the layer
				// is the font texture's MainTextureUniqueID.
				Layer = m_font == null || m_font.Texture == null ? VQ.C(3144) : m_font.Texture.MainTextureUniqueID;
				}
			}

		#endregion
		#region Public

		public void ResetSize ()
			{
			XP horizontalScale;
			XP verticalScale;
			// The font reports the size through out parameters without the text, so Font must be
			// set first.
			m_font.C (out horizontalScale, out verticalScale);
			Width = horizontalScale;
			Height = verticalScale;
			}

		public void ResetSizeStretched ()
			{
			// Each call starts again from ResetSize before applying the fix, so repeated calls do
			// not compound the scaling.
			this.ResetSize ();
			Width = XP.C (Width, Stage.FixX);
			Height = XP.C (Height, Stage.FixY);
			}

		public void ResetSizeNoStretch ()
			{
			this.ResetSize ();
			Width = XP.C (Width, Stage.FixNoStretch);
			Height = XP.C (Height, Stage.FixNoStretch);
			}

		public void FitToText ()
			{
			XP width;
			XP height;
			// Passing Text sizes the box for the current string; an empty Text is still measured
			// by the font.
			m_font.C (out width, out height, Text);
			Width = width;
			Height = height;
			}

		public void FitToTextStretched ()
			{
			FitToText ();
			Width = XP.C (Width, Stage.FixX);
			Height = XP.C (Height, Stage.FixY);
			}

		public void FitToTextNoStretch ()
			{
			// FitToText runs first, so the fix is applied to a fresh measurement each time.
			FitToText ();
			Width = XP.C (Width, Stage.FixNoStretch);
			Height = XP.C (Height, Stage.FixNoStretch);
			}
		
		#endregion
		#region Letter names

		// set_L(TO)/get_L() = Font, set_L(string) = Text; Q() = FitToText; N/O =
		// ResetSize/ResetSizeStretched; T/U = FitToTextStretched/FitToTextNoStretch; P() =
		// FitToTextNoStretch (Shop sets a label's text, calls P() and sizes its offer banner
		// from the label widths).
		// Text and Quad call the box Txt, TightText, Pos and Size (the scale the box is drawn at).

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L (TO value)
			{
			Font = value;
			}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_L (string value)
			{
			Text = value;
			}

		[System.Runtime.CompilerServices.SpecialName]
		public new TO get_L ()
			{
			return Font;
			}

		public void N ()
			{
			ResetSize ();
			}

		public void O ()
			{
			ResetSizeStretched ();
			}

		public void P ()
			{
			FitToTextNoStretch ();
			}

		public void Q ()
			{
			FitToText ();
			}

		public void T ()
			{
			FitToTextStretched ();
			}

		public void U ()
			{
			FitToTextNoStretch ();
			}

		/// <summary>
		/// EndGame refits the confirm text after changing it (FitToText).
		/// </summary>
		public void RefreshModel ()
			{
			FitToText ();
			}

		public string Txt
			{
			get
				{
				return Text;
				}
			set
				{
				Text = value;
				}
			}

		public TO TightText
			{
			get
				{
				return Font;
				}
			set
				{
				Font = value;
				}
			}

		public ZP Pos
			{
			get
				{
				return Position;
				}
			set
				{
				Position = value;
				}
			}

		public XP Size
			{
			get
				{
				return Scale;
				}
			set
				{
				Scale = value;
				}
			}

		/// <summary>
		/// Set by Text and Quad on every box; nothing in the tree reads it back for drawing.
		/// </summary>
		public XP Lightness
			{
			get
				{
				return m_lightness;
				}
			set
				{
				m_lightness = value;
				}
			}

		private XP m_lightness;

		// BattlegroundsPanel's names: Update = FitToText; Visible shows the label at full alpha or
		// hides it at zero (RenderElement takes an element out of drawing by its alpha); Alignment
		// is kept for the label's anchor, and nothing in the tree reads it back for drawing.

		public void Update ()
			{
			FitToText ();
			}

		public bool Visible
			{
			get
				{
				return IsVisible;
				}
			set
				{
				Alpha = XP.D (value ? 1 : 0);
				}
			}

		public TextAlignment Alignment
			{
			get
				{
				return m_alignment;
				}
			set
				{
				m_alignment = value;
				}
			}

		private TextAlignment m_alignment;

		// GameplayGUI's names: UpdateLayout = FitToText, TextColor = Colour.
		// Rebuild has nothing left to do: the quad renderer (EM) builds the glyph quads from the
		// text every frame, so no mesh is kept to rebuild.
		public void UpdateLayout ()
			{
			FitToText ();
			}

		public void Rebuild ()
			{
			}

		public Color TextColor
			{
			get
				{
				return Colour;
				}
			set
				{
				Colour = value;
				}
			}

		#endregion
		}

	#endregion
	}
