/*
 * Builds and animates several pieces of game UI. A marketplace display lays out price slots
 * through a list of filters that share one progress value and one button group. UG runs a
 * per-frame state machine over its list of entries, driven by the stylus, and raises Click and
 * ButtonDown. A sell-button manager creates one pooled button while registered and keeps it over a
 * battle object's screen point. The file also has an end-game prompt that fades and blinks, a
 * strip of category dots, and a slider that turns stylus X into a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 0109
 
namespace A
{
	/// <summary>
	/// Owns one button group shared by every price slot and an ordered list of filters. The stage
	/// drives the group; MarketplaceDisplay.Update, called by its owner, moves every filter.
	/// </summary>
	public sealed class MarketplaceDisplay
	{
		/// <summary>
		/// Every PriceSlotFilter adds its icon button to this group. Any Click raised on the group
		/// runs OnButtonClick, which resets the group.
		/// </summary>
		private readonly UIButton m_submitButton;
		private readonly List<BackgroundFilter> m_backgroundFilters;
		/// <summary>
		/// Progress shared by every filter. Update holds it at OM.bwp while not loaded and advances
		/// it with the time delta while loaded.
		/// </summary>
		private readonly OM m_sliding;
		/// <summary>
		/// Static, so it is shared by all instances. Update sets it while visiting index 0, and the
		/// first PriceSlotFilter that logs clears it again.
		/// </summary>
		private static bool s_logPositions;

		public MarketplaceDisplay(Stage p_stage, CommonElements p_commonElements, int p_drawDepth)
		{
			m_submitButton = new UIButton(p_stage.Game.Stylus, p_stage.Game.SoundPlayer);
			m_submitButton.Click += new EventHandler(OnButtonClick);
			// Hands the group's Update to the stage through add_G as an EventHandler.
			// MarketplaceDisplay never calls it itself, so the group only steps when the stage
			// raises that event.
			p_stage.add_G(new EventHandler(m_submitButton.Update));
			m_backgroundFilters = new List<BackgroundFilter>();
			DC layer = p_stage.Game.World;
			// Order matters: each filter's correction in Update comes from its index and the list
			// Count. There are eight entries, six slots and two empties, and the empties hold
			// their index positions between slots.
			Add(layer, p_commonElements, p_drawDepth, VQ.C(22880));
			Add(layer, p_commonElements, p_drawDepth, VQ.C(22884));
			// Adds the shared empty filter. Appending the same instance twice is fine because it
			// holds no state.
			Add();
			Add(layer, p_commonElements, p_drawDepth, VQ.C(22888));
			Add(layer, p_commonElements, p_drawDepth, VQ.C(22892));
			Add(layer, p_commonElements, p_drawDepth, VQ.C(22896));
			Add();
			Add(layer, p_commonElements, p_drawDepth, VQ.C(22900));
			m_sliding = new OM();
		}

		/// <summary>
		/// Static offset for every slot. PriceSlotFilter.Update multiplies it by the current scale.
		/// </summary>
		private static readonly XP s_slotOffset = XP.D(VQ.C(22904));

		private static readonly HM mLogError = MM.C;

		/// <summary>
		/// Runs on any Click raised on the shared group, so every click resets all slot buttons
		/// through Cancel.
		/// </summary>
		private void OnButtonClick(object p_sender, System.EventArgs p_e)
		{
			m_submitButton.Cancel();
		}

		/// <summary>
		/// Every slot gets the same textures and small font from p_commonElements. Its draw depth
		/// is p_drawDepth plus a fixed VQ offset, and p_slotNumber becomes its label.
		/// </summary>
		private void Add(DC p_layer, CommonElements p_commonElements, int p_drawDepth, int p_slotNumber)
		{
			m_backgroundFilters.Add(new PriceSlotFilter(p_layer, m_submitButton, p_commonElements.m_texWhiteLine, p_commonElements.m_texRadialMenuItemIcon, p_commonElements.m_texPriceTag, p_commonElements.FontSmall, p_drawDepth + VQ.C(22832), p_slotNumber));
		}

		/// <summary>
		/// Adds the stateless empty filter, which takes up an index but draws nothing.
		/// </summary>
		private void Add()
		{
			m_backgroundFilters.Add(BackgroundFilter.s_backgroundEmpty);
		}

		/// <summary>
		/// Updates the shared progress first, then passes p_position, a per-index correction and
		/// that progress to each filter in list order.
		/// </summary>
		public void Update(bool p_isLoaded, bool p_areAllAssetsRead, ZP p_position, XP p_timeDelta)
		{
			if (p_isLoaded)
			{
				// When all assets are read, the progress is set to OM.bwp and still advanced once
				// below in the same call, so each such frame starts from that value.
				if (p_areAllAssetsRead)
				{
					m_sliding.set_C(OM.bwp);
				}
				m_sliding.E(p_timeDelta, XP.D(VQ.cte(22836)));
			}
			else
			{
				// Not loaded: the progress is held at OM.bwp and not advanced.
				m_sliding.set_C(OM.bwp);
			}
			for (int i = VQ.C(22840); i < m_backgroundFilters.Count; i += VQ.C(22876))
			{
				// t depends on both the index and Count, so adding or removing a filter moves
				// every other filter's correction.
				XP t = XP.D(i * VQ.cte(22844) / m_backgroundFilters.Count + VQ.cte(22848));
				XP positionCorrection = XP.C(CQ.cnd, t);
				// Only taken when the loop visits index 0. It passes t and the correction to
				// mLogError.C and arms s_logPositions for the slot filters.
				if (i == 0)
				{
					mLogError.C(UQ.C(13407) + t + UQ.C(13460) + positionCorrection);
					s_logPositions = VQ.C(22872) != 0;
				}
				// All filters get the same position and progress; only the correction differs
				// between them.
				m_backgroundFilters[i].Update(p_position, positionCorrection, m_sliding.get_C());
			}
		}


		/// <summary>
		/// Common contract for list entries: one Update per frame with the shared position, the
		/// entry's own correction and the progress.
		/// </summary>
		private abstract class BackgroundFilter
		{
			protected BackgroundFilter()
			{
			}

			/// <summary>
			/// Shared instance, because its Update does nothing and it keeps no fields.
			/// </summary>
			public static readonly BackgroundFilter s_backgroundEmpty = new EmptyBackgroundFilter();

			private sealed class EmptyBackgroundFilter : BackgroundFilter
			{
				public override void Update(ZP p_position, XP p_positionCorrection, XP p_progress)
				{
				}
			}

			public abstract void Update(ZP p_position, XP p_positionCorrection, XP p_progress);
		}

		/// <summary>
		/// One price slot made of three pooled sprites and one text element. They are placed again
		/// relative to p_position every Update.
		/// </summary>
		private sealed class PriceSlotFilter : BackgroundFilter
		{
			private readonly TB m_whiteLineSprite;
			private readonly TB m_iconSprite;
			private readonly TB m_priceTagSprite;
			private readonly WB m_numberText;

			public PriceSlotFilter(DC p_layer, UIButton p_uiButton, FastTexture p_texWhiteLine, FastTexture p_texIcon, FastTexture p_texPriceTag, TO p_font, int p_drawDepth, int p_slotNumber)
			{
				// Each sprite is taken from p_layer.LabelPool through C(). After setting its
				// texture, N() is called on it.
				m_whiteLineSprite = p_layer.LabelPool.C();
				m_whiteLineSprite.set_L(p_texWhiteLine);
				m_whiteLineSprite.N();
				m_whiteLineSprite.set_E(p_drawDepth);
				m_iconSprite = p_layer.LabelPool.C();
				m_iconSprite.set_L(p_texIcon);
				m_iconSprite.N();
				// The line and the tag sit at p_drawDepth. The icon and the text use fixed VQ
				// offsets from it, so their stacking relative to each other stays fixed.
				m_iconSprite.set_E(p_drawDepth + VQ.C(22960));
				m_priceTagSprite = p_layer.LabelPool.C();
				m_priceTagSprite.set_L(p_texPriceTag);
				m_priceTagSprite.N();
				// Sets H once from its initial value. Update later rebuilds H every frame from its
				// previous value.
				m_priceTagSprite.set_H(XP.C(m_priceTagSprite.get_H(), XP.D(VQ.C(22964))));
				m_priceTagSprite.set_E(p_drawDepth);
				m_numberText = p_layer.Hud.C();
				m_numberText.set_L(p_font);
				m_numberText.set_E(p_drawDepth + VQ.C(22968));
				// Shows p_slotNumber as decimal text, using the current culture of int.ToString.
				m_numberText.set_L(p_slotNumber.ToString());
				m_numberText.Q();
				// The icon sprite doubles as the slot's hit area. The object AE.C builds from it
				// gets OnSlotClick and is added to the group shared by all slots.
				ZD slotButton = AE.C(m_iconSprite);
				slotButton.add_C(new EventHandler(OnSlotClick));
				p_uiButton.Add(slotButton);
			}

			private void OnSlotClick(object p_sender, System.EventArgs p_e)
			{
				// Passes one fixed string to mLogError.C and has no other effect.
				mLogError.C(UQ.C(13509));
			}

			/// <summary>
			/// Derives scale from p_progress and offset from scale and s_slotOffset. The slot's
			/// point comes from the two components of p_positionCorrection times offset, and every
			/// part is placed relative to p_position.
			/// </summary>
			public override void Update(ZP p_position, XP p_positionCorrection, XP p_progress)
			{
				XP scale = XP.F(XP.D(VQ.C(22908)), CQ.E(XP.F(XP.D(VQ.C(22912)), p_progress), XP.D(VQ.C(22916))));
				XP offset = XP.C(scale, s_slotOffset);
				ZP position = new ZP(XP.C(XP.C(CQ.H(p_positionCorrection), offset), Stage.FixNoStretch), XP.C(XP.C(CQ.G(p_positionCorrection), offset), Stage.FixNoStretch));
				// Logs the computed position once per arming; whichever slot runs first after
				// index 0 sets the flag does the logging.
				if (s_logPositions)
				{
					mLogError.C(UQ.C(13526) + position);
					s_logPositions = VQ.C(22920) != 0;
				}
				// The line's H follows offset, so its H changes with scale. It also takes
				// p_positionCorrection through set_J.
				m_whiteLineSprite.set_H(XP.C(offset, Stage.FixNoStretch));
				// The line is placed part of the way to the icon: position scaled by a VQ factor,
				// added to p_position.
				m_whiteLineSprite.set_D(ZP.L(p_position, ZP.K(position, XP.D(VQ.C(22924)))));
				m_whiteLineSprite.set_J(p_positionCorrection);
				m_whiteLineSprite.set_C(scale);
				m_iconSprite.set_D(ZP.L(p_position, position));
				m_iconSprite.set_C(scale);
				// Compares the slot's x with a VQ constant. The result selects which constant is
				// used for the tag's H and for the text's x offset.
				bool areLeftAndRightSidesSame = XP.IsLessOrEqual(position.cmr, XP.D(VQ.C(22928)));
				// H is rebuilt from CQ.I of its current value times one of two constants, so this
				// frame's H depends on the last one.
				m_priceTagSprite.set_H(XP.C(CQ.I(m_priceTagSprite.get_H()), XP.D(!areLeftAndRightSidesSame ? VQ.C(22936) : VQ.C(22932))));
				m_priceTagSprite.set_C(scale);
				// The tag sits at the icon's point plus an x offset taken from its own
				// just-updated H and a fixed y.
				ZP priceTagPosition = ZP.L(ZP.L(p_position, position), new ZP(XP.D(m_priceTagSprite.get_H(), XP.D(VQ.C(22940))), XP.D(VQ.C(22944))));
				// The number text follows the tag, with an x offset that depends on the side flag.
				// Both offsets are multiplied by Stage.FixNoStretch.
				ZP textPosition = ZP.L(priceTagPosition, new ZP(!areLeftAndRightSidesSame ? XP.C(XP.D(VQ.C(22952)), Stage.FixNoStretch) : XP.C(XP.D(VQ.C(22948)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(22956)), Stage.FixNoStretch)));
				m_priceTagSprite.set_D(priceTagPosition);
				m_numberText.set_D(textPosition);
				m_numberText.set_C(scale);
			}
		}
	}

	/// <summary>
	/// Tracks one active entry at a time (held, entered or newly hit). That entry runs through
	/// numbered states, and every other entry either copies its state and progress or animates on
	/// its own when no entry is active.
	/// </summary>
	public sealed class UG
	{
		protected XP m_initializationAnimTime;
		protected XP m_goingDownAnimTime;
		protected XP m_finalizationAnimTime;
		protected XP m_normalizationAnimTime;
		protected XP m_holdDownToSelectTime;
		protected System.Collections.Generic.List<ZD> m_buttonList;
		protected ML m_stylus;
		/// <summary>
		/// Entry whose hold finished in Update. Cancel, Remove, leaving it in state case 6, or a
		/// failed release in case 5 clear it.
		/// </summary>
		protected ZD m_buttonDown;
		/// <summary>
		/// Last clicked entry, set by PerformClick and when case 7 finishes. While it is non-null,
		/// Press does nothing.
		/// </summary>
		protected ZD m_buttonEnter;
		/// <summary>
		/// First entry found under the stylus during the current press. A different entry cannot
		/// become active until a release clears this field.
		/// </summary>
		protected ZD m_buttonPrevDown;
		protected bool m_buttonActionEnabled;
		protected bool m_canClickAgainIfButtonIsDown;
		protected UnityEngine.AudioClip m_clickSound;
		private readonly UnityEngine.AudioSource m_soundPlayer;

		public UG(ML p_stylus, UnityEngine.AudioSource p_soundPlayer)
		{
			m_initializationAnimTime = Global.Consts.UI.Button.InitializationAnimTime.Default;
			m_goingDownAnimTime = Global.Consts.UI.Button.GoingDownAnimTime.Default;
			m_finalizationAnimTime = Global.Consts.UI.Button.FinalizationAnimTime.Default;
			m_normalizationAnimTime = Global.Consts.UI.Button.NormalizationAnimTime.Default;
			m_holdDownToSelectTime = Global.Consts.UI.Button.HoldDownToSelectTime.Default;
			m_buttonList = new System.Collections.Generic.List<ZD>();
			// The initial value is read from VQ. Until it is true, Update's checks at the top and
			// on release keep resetting the lock.
			m_canClickAgainIfButtonIsDown = VQ.C(23104) != 0;
			m_stylus = p_stylus;
			m_soundPlayer = p_soundPlayer;
		}

		public event System.EventHandler Click;

		public event System.EventHandler ButtonDown;

		public XP InitializationAnimTime
		{
			get
			{
				return this.m_initializationAnimTime;
			}

			set
			{
				this.m_initializationAnimTime = value;
			}
		}

		public XP GoingDownAnimTime
		{
			get
			{
				return this.m_goingDownAnimTime;
			}

			set
			{
				this.m_goingDownAnimTime = value;
			}
		}

		public XP FinalizationAnimTime
		{
			get
			{
				return this.m_finalizationAnimTime;
			}

			set
			{
				this.m_finalizationAnimTime = value;
			}
		}

		public XP NormalizationAnimTime
		{
			get
			{
				return this.m_normalizationAnimTime;
			}

			set
			{
				this.m_normalizationAnimTime = value;
			}
		}

		public XP HoldDownToSelectTime
		{
			get
			{
				return this.m_holdDownToSelectTime;
			}

			set
			{
				this.m_holdDownToSelectTime = value;
			}
		}

		public System.Collections.Generic.List<ZD> ButtonList
		{
			get
			{
				return this.m_buttonList;
			}

			set
			{
				this.m_buttonList = value;
			}
		}

		public bool Active
		{
			get
			{
				return this.m_buttonActionEnabled;
			}

			set
			{
				this.m_buttonActionEnabled = value;
			}
		}

		public bool CanClickAgainIfButtonIsDown
		{
			get
			{
				return this.m_canClickAgainIfButtonIsDown;
			}

			set
			{
				this.m_canClickAgainIfButtonIsDown = value;
			}
		}

		public UnityEngine.AudioClip ClickSound
		{
			get
			{
				return this.m_clickSound;
			}

			set
			{
				this.m_clickSound = value;
			}
		}

		/// <summary>
		/// No duplicate check. An entry added twice is visited twice per Update, and List.Remove
		/// takes out only the first copy.
		/// </summary>
		public void Add(ZD p_button)
		{
			m_buttonList.Add(p_button);
		}

		/// <summary>
		/// Clears every reference to the removed entry so Update stops driving it. The object casts
		/// compare references and skip any overloaded ==.
		/// </summary>
		public void Remove(ZD p_button)
		{
			m_buttonList.Remove(p_button);
			if ((object)m_buttonDown == (object)p_button)
			{
				m_buttonDown = null;
			}
			if ((object)m_buttonEnter == (object)p_button)
			{
				m_buttonEnter = null;
			}
			if ((object)m_buttonPrevDown == (object)p_button)
			{
				m_buttonPrevDown = null;
			}
		}

		/// <summary>
		/// Each entry except the held one gets OM.bwp progress and one state. The held one gets
		/// OM.bwq and another. Then all three references are cleared and the lock is set from VQ.
		/// </summary>
		public void Cancel()
		{
			foreach (ZD rect in m_buttonList)
			{
				if ((object)rect != (object)m_buttonDown)
				{
					rect.get_C().set_C(OM.bwp);
					rect.set_C((ZD.UControlInfoCompositeStateId)VQ.C(22972));
				}
				else
				{
					rect.get_C().set_C(OM.bwq);
					rect.set_C((ZD.UControlInfoCompositeStateId)VQ.C(22976));
				}
			}
			m_buttonDown = null;
			m_buttonEnter = null;
			m_buttonPrevDown = null;
			m_buttonActionEnabled = VQ.C(22980) != 0;
		}

		public void Press(ZD p_target)
		{
			// Clicks only when nothing has been clicked since the last Cancel or Remove and the
			// target is in the VQ-given state. Otherwise the call is ignored.
			if (m_buttonEnter == null && (int)p_target.CompositeStateId == VQ.C(22984))
			{
				PerformClick(p_target);
			}
		}

		/// <summary>
		/// Does not check that p_target is in the list. It records it as m_buttonEnter, calls its
		/// C(), then raises Click with a ButtonEventArgs through CM.C.
		/// </summary>
		public void PerformClick(ZD p_target)
		{
			m_buttonEnter = p_target;
			p_target.C();
			CM.C(Click, this, new ButtonEventArgs(p_target));
		}

		private void RaiseButtonDown(ZD p_button)
		{
			CM.C(ButtonDown, this, new ButtonDownEventArgs(p_button));
		}

		/// <summary>
		/// List order decides overlaps: the first entry whose D(x, y) is true wins. Returns null
		/// when none is hit.
		/// </summary>
		public ZD CalcButtonByPos(int p_x, int p_y)
		{
			foreach (ZD button in m_buttonList)
			{
				if (button.D(p_x, p_y))
				{
					return button;
				}
			}
			return null;
		}

		/// <summary>
		/// The entry's own sound wins over the group's ClickSound, and nothing plays if both are
		/// null. The UnityEngine.Object casts use Unity's equality, so destroyed clips count as
		/// null.
		/// </summary>
		protected void PlayClickSound(ZD p_button)
		{
			if ((UnityEngine.Object)p_button.ClickSound != (UnityEngine.Object)null)
			{
				m_soundPlayer.PlayOneShot(p_button.ClickSound);
			}
			else
			{
				if ((UnityEngine.Object)ClickSound != (UnityEngine.Object)null)
				{
					m_soundPlayer.PlayOneShot(ClickSound);
				}
			}
		}

		/// <summary>
		/// Returns one VQ-derived bool as soon as any entry's C(vector) is true, and another if
		/// none is.
		/// </summary>
		public bool CalcCheckEventArea(Vector2 p_vector)
		{
			foreach (ZD pButton in m_buttonList)
			{
				if (pButton.C(p_vector))
				{
					return VQ.C(22988) != 0;
				}
			}
			return VQ.C(22992) != 0;
		}

		/// <summary>
		/// Phase one picks and drives the active entry. Phase two sets every other entry from it,
		/// or animates each one alone.
		/// </summary>
		public void Update(object p_sender, System.EventArgs e)
		{
			// The cast throws InvalidCastException unless e is a Stage.SP, so every caller must
			// pass one. SellButtonManager builds one for this reason.
			Stage.SP args = (Stage.SP)e;
			XP deltaTick = args.DeltaTime;
			// Starts from the held entry. A new entry is looked up only when nothing is held.
			ZD mouseEntered = m_buttonDown;
			// When the stylus is up or repeat clicks are off, this is a VQ constant. Otherwise it
			// is true only when the lock flag matches a VQ value.
			bool isClickPerformable = !m_stylus.IsDown || !m_canClickAgainIfButtonIsDown ? VQ.C(23000) != 0 : (m_buttonActionEnabled ? 1 : 0) == VQ.C(22996);
			if (mouseEntered == null)
			{
				if (isClickPerformable)
				{
					ZD button = CalcButtonByPos(m_stylus.PosX, m_stylus.PosY);
					if (button != null)
					{
						// An entry is accepted only if it is the first of this press or the same
						// one, so sliding onto another entry while still down does not switch to
						// it.
						if (m_buttonPrevDown == null || (object)m_buttonPrevDown == (object)button)
						{
							m_buttonPrevDown = button;
							// Entries in state 0 or in the VQ-given state are not entered, though
							// they still count as the press's first entry.
							if ((int)button.CompositeStateId != 0 && (int)button.CompositeStateId != VQ.C(23004))
							{
								mouseEntered = button;
							}
						}
					}
					if (button == null)
					{
						m_buttonActionEnabled = VQ.C(23008) != 0;
					}
				}
			}
			// On release, or while repeat clicking is off, the press bookkeeping resets, so the
			// next press may pick any entry.
			if (!m_stylus.IsDown || !m_canClickAgainIfButtonIsDown)
			{
				m_buttonPrevDown = null;
				m_buttonActionEnabled = VQ.C(23012) != 0;
			}
			// A stylus outside the active entry's area blocks any click this frame and resets the
			// lock.
			if (mouseEntered != null && !mouseEntered.D(m_stylus.PosX, m_stylus.PosY))
			{
				isClickPerformable = VQ.C(23016) != 0;
				m_buttonActionEnabled = VQ.C(23020) != 0;
			}
			if (mouseEntered != null)
			{
				// The cases are offsets from a VQ base, so case numbers are relative state ids.
				switch ((int)mouseEntered.CompositeStateId - VQ.C(23024))
				{
				case 0:
				case 1:
					mouseEntered.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23028));
					mouseEntered.get_C().set_C(OM.bwp);
					break;
				case 5:
					// Clicks only when clicking is blocked this frame, the stylus is still inside,
					// and some entry is held. If a Click handler removed the entry, it is dropped
					// from the rest of this frame.
					if (!isClickPerformable && mouseEntered.D(m_stylus.PosX, m_stylus.PosY) && m_buttonDown != null)
					{
						mouseEntered.get_C().set_C(OM.bwq);
						mouseEntered.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23032));
						PlayClickSound(mouseEntered);
						PerformClick(mouseEntered);
						if (!m_buttonList.Contains(mouseEntered))
						{
							mouseEntered = null;
						}
					}
					else if (!isClickPerformable)
					{
						m_buttonDown = null;
						m_buttonActionEnabled = VQ.C(23036) != 0;
					}
					break;
				case 6:
					// Leaving the area puts the entry back in a VQ state and frees the hold.
					// Staying inside while blocked clicks it.
					if (!mouseEntered.D(m_stylus.PosX, m_stylus.PosY))
					{
						mouseEntered.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23040));
						m_buttonDown = null;
					}
					else if (!isClickPerformable)
					{
						mouseEntered.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23044));
						PlayClickSound(mouseEntered);
						PerformClick(mouseEntered);
					}
					break;
				case 7:
					// Runs the entry's progress backwards with dam over the finalization time.
					// When dai reports true, the entry is recorded as entered and ButtonDown is
					// raised.
					mouseEntered.get_C().dam(deltaTick, m_finalizationAnimTime);
					if (mouseEntered.get_C().dai())
					{
						mouseEntered.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23048));
						m_buttonEnter = mouseEntered;
						RaiseButtonDown(mouseEntered);
					}
					break;
				}
				if (mouseEntered != null)
				{
					// Hold detection: while in the VQ state with its progress not yet done, it
					// advances over the going-down time. Once XP.C of the progress and that time
					// reaches m_holdDownToSelectTime, the entry becomes m_buttonDown.
					if ((int)mouseEntered.CompositeStateId == VQ.C(23052) && !mouseEntered.get_C().D())
					{
						if (isClickPerformable)
						{
							mouseEntered.get_C().E(deltaTick, m_goingDownAnimTime);
							if (XP.IsGreaterOrEqual(XP.C(mouseEntered.get_C().get_C(), m_goingDownAnimTime), m_holdDownToSelectTime))
							{
								m_buttonDown = mouseEntered;
								if (mouseEntered.get_C().D())
								{
									mouseEntered.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23056));
								}
							}
						}
					}
					// D() runs on the active entry once per frame, after any state change above.
					mouseEntered.D();
				}
			}
			foreach (ZD arr in m_buttonList)
			{
				if ((object)arr == (object)mouseEntered)
				{
					continue;
				}
				if (mouseEntered != null)
				{
					// While an entry is active, cases 0, 1 and 5 and case 7 copy its progress into
					// every other entry, each under its own state. Case 8 and all others set
					// OM.bwq.
					switch ((int)mouseEntered.CompositeStateId - VQ.C(23060))
					{
					case 0:
					case 1:
					case 5:
						arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23064));
						arr.get_C().set_C(mouseEntered.get_C().get_C());
						break;
					case 7:
						arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23068));
						arr.get_C().set_C(mouseEntered.get_C().get_C());
						break;
					case 8:
						arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23072));
						arr.get_C().set_C(OM.bwq);
						break;
					default:
						arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23076));
						arr.get_C().set_C(OM.bwq);
						break;
					}
				}
				else
				{
					// No active entry: each entry animates alone. State C waits on its Ratio, D
					// advances with the initialization time, L and F/J run back and then change
					// state, and any other state is reset.
					switch (arr.CompositeStateId)
					{
					case ZD.UControlInfoCompositeStateId.C:
						if (!arr.get_C().D() && XP.H(arr.Ratio, XP.D(VQ.cte(23080))))
						{
							arr.get_C().E(deltaTick, arr.Ratio);
						}
						else
						{
							arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23084));
							arr.get_C().set_C(OM.bwp);
						}
						break;
					case ZD.UControlInfoCompositeStateId.D:
						arr.get_C().E(deltaTick, m_initializationAnimTime);
						if (arr.get_C().D())
						{
							arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23088));
							arr.get_C().set_C(OM.bwp);
						}
						break;
					case ZD.UControlInfoCompositeStateId.L:
						arr.get_C().dam(deltaTick, m_finalizationAnimTime);
						if (arr.get_C().dai())
						{
							arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23092));
						}
						break;
					case ZD.UControlInfoCompositeStateId.F:
					case ZD.UControlInfoCompositeStateId.J:
						arr.get_C().dam(deltaTick, m_normalizationAnimTime);
						if (arr.get_C().dai())
						{
							arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23096));
						}
						break;
					default:
						arr.set_C((ZD.UControlInfoCompositeStateId)VQ.C(23100));
						break;
					}
				}
				// D() runs on every non-active entry each frame, after its state is set.
				arr.D();
			}
		}

		#region Letter names

		// add_C = Click; C(ZD)/D(ZD)/E(ZD) = Add/Remove/Press; C() = Cancel; C(object, e) = Update;
		// C(int, int) = CalcButtonByPos; C(Vector2) = CalcCheckEventArea; get_C() = ButtonList;
		// set_C(AudioClip) = ClickSound; set_C(bool) = Active, get_D/set_D = CanClickAgainIfButtonIsDown.
		// Active (m_buttonActionEnabled) works as a lock
		// until the stylus is lifted (EndGame's twin calls it Locked: Cancel, then lock, so a hold
		// that opened a help does not click); CanClickAgainIfButtonIsDown, while false, keeps
		// Update from ever entering a button, so it is the group's enabling flag the panels switch
		// with their visibility (set_D(Visible), CurrencyBox's ButtonsVisible/ButtonsEnabled). The
		// call site that reads get_C() as a bool uses Active.

		[System.Runtime.CompilerServices.SpecialName]
		public void add_C(System.EventHandler value)
		{
			Click += value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void remove_C(System.EventHandler value)
		{
			Click -= value;
		}

		public void C(ZD p_button)
		{
			Add(p_button);
		}

		public void D(ZD p_button)
		{
			Remove(p_button);
		}

		public void E(ZD p_target)
		{
			Press(p_target);
		}

		public void C()
		{
			Cancel();
		}

		public void C(object p_sender, System.EventArgs e)
		{
			Update(p_sender, e);
		}

		public ZD C(int p_x, int p_y)
		{
			return CalcButtonByPos(p_x, p_y);
		}

		public bool C(Vector2 p_vector)
		{
			return CalcCheckEventArea(p_vector);
		}

		/// <summary>
		/// Returns the live list, not a copy. Adding or removing entries from inside Update's final
		/// foreach would make that loop throw.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public System.Collections.Generic.List<ZD> get_C()
		{
			return ButtonList;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(UnityEngine.AudioClip value)
		{
			ClickSound = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(bool value)
		{
			Active = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool get_D()
		{
			return CanClickAgainIfButtonIsDown;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_D(bool value)
		{
			CanClickAgainIfButtonIsDown = value;
		}

		// Readable callers: Sound / m_snd = ClickSound, AddButton / AddSceneElement = Add,
		// Reset = Cancel, HitTest = CalcButtonByPos, Locked = Active (EndGame locks the powerup
		// buttons after Cancel where CampaignMap calls C() then set_C(true)).

		public UnityEngine.AudioClip Sound
		{
			get { return ClickSound; }
			set { ClickSound = value; }
		}

		public UnityEngine.AudioClip m_snd
		{
			get { return ClickSound; }
			set { ClickSound = value; }
		}

		public void AddButton(ZD p_button)
		{
			Add(p_button);
		}

		public void AddSceneElement(ZD p_button)
		{
			Add(p_button);
		}

		public void Reset()
		{
			Cancel();
		}

		public ZD HitTest(int p_x, int p_y)
		{
			return CalcButtonByPos(p_x, p_y);
		}

		public bool Locked
		{
			get { return Active; }
			set { Active = value; }
		}

		// ChooseSide's and EndCampaignScreen's names (SceneTransition): OnDone = Click (raised
		// after the selected button's OnSelect), OnTransitionRequest = Update, the handler they
		// add to the stage's update event.
		public event System.EventHandler OnDone
		{
			add { Click += value; }
			remove { Click -= value; }
		}

		public void OnTransitionRequest(object p_sender, System.EventArgs e)
		{
			Update(p_sender, e);
		}

		/// <summary>
		/// ChooseSide's call once OnDone has run: the group is reset (Cancel), as every letter panel's
		/// click handler does with its group's C().
		/// </summary>
		public void Transit()
		{
			Cancel();
		}

		#endregion

		/// <summary>
		/// Carries the clicked entry. The private setter means it cannot change after construction.
		/// </summary>
		public sealed class ButtonEventArgs : System.EventArgs
		{
			private ZD m_button;

			public ButtonEventArgs(ZD p_button)
			{
				Button = p_button;
			}

			public ZD Button
			{
				get
				{
					return m_button;
				}
				private set
				{
					m_button = value;
				}
			}
		}

		/// <summary>
		/// Carries the entry whose finalization finished in Update case 7.
		/// </summary>
		public sealed class ButtonDownEventArgs : System.EventArgs
		{
			private ZD m_button;

			public ButtonDownEventArgs(ZD p_button)
			{
				Button = p_button;
			}

			public ZD Button
			{
				get
				{
					return m_button;
				}
				private set
				{
					m_button = value;
				}
			}
		}
	}

	/// <summary>
	/// Builds one pooled sell button inside a given group on Register, keeps it over m_battle's
	/// screen point every frame, and tears it down on UnRegister. m_active chooses its textures and
	/// sound and decides whether a press sells.
	/// </summary>
	public sealed class SellButtonManager
	{
		/// <summary>
		/// Set by Register and cleared by UnRegister, so it tracks whether the button exists. It is
		/// a separate field from Visible.
		/// </summary>
		protected bool m_isVisible;
		protected DF m_battle;
		protected UIButton m_buttonList;
		protected ZD m_buttonSell;
		protected TB m_buttonSprite;
		protected bool m_active;
		protected bool m_visible;

		public SellButtonManager(DF p_battle)
		{
			m_visible = VQ.C(23184) != 0;
			m_battle = p_battle;
		}

		public ZD SellButton
		{
			get
			{
				return this.m_buttonSell;
			}

			set
			{
				this.m_buttonSell = value;
			}
		}

		public bool Visible
		{
			get
			{
				return this.m_visible;
			}

			set
			{
				this.m_visible = value;
			}
		}

		public bool IsVisible()
		{
			return m_isVisible;
		}

		/// <summary>
		/// Does nothing while already registered, even when given a different group.
		/// </summary>
		public void Register(UIButton p_buttonList)
		{
			if (!IsVisible())
			{
				// The sprite comes from the battle world's LabelPool, at a VQ draw depth, showing
				// the enabled sell texture.
				m_buttonSprite = m_battle.GetBattle().Game.World.LabelPool.C();
				m_buttonSprite.set_E(VQ.C(23108));
				m_buttonSprite.set_L(m_battle.GetBattle().m_texBtnSell);
				m_buttonSprite.N();
				m_buttonSell = AE.C(m_buttonSprite);
				m_buttonSell.add_C(new System.EventHandler(OnButtonSell));
				m_buttonList = p_buttonList;
				// The group must be stored before Update() below, which uses both the sprite and
				// m_buttonList.
				m_buttonList.Add(m_buttonSell);
				m_isVisible = VQ.C(23112) != 0;
				Update();
				m_battle.C(XP.D(VQ.cte(23116)));
			}
		}

		/// <summary>
		/// Removes the button from its group before dropping references, so the group no longer
		/// points at it. Then it passes the sprite to LabelPool.C. Does nothing when not
		/// registered.
		/// </summary>
		public void UnRegister()
		{
			if (IsVisible())
			{
				m_buttonList.Remove(m_buttonSell);
				m_buttonSell = null;
				m_buttonList = null;
				m_battle.GetBattle().Game.World.LabelPool.C(m_buttonSprite);
				m_buttonSprite = null;
				m_isVisible = VQ.C(23120) != 0;
			}
		}

		/// <summary>
		/// Whether selling is allowed now; the button's look follows it on the next C(XP).
		/// </summary>
		public bool Active
		{
			get
			{
				return this.m_active;
			}

			set
			{
				this.m_active = value;
			}
		}

		public void C(UIButton p_buttonList)
		{
			Register(p_buttonList);
		}

		public void C()
		{
			UnRegister();
		}

		public bool D()
		{
			return IsVisible();
		}

		/// <summary>
		/// Once a frame while registered: keeps the button over its owner's screen point and
		/// refreshes its look.
		/// </summary>
		public void C(XP p_deltaTime)
		{
			// Only moves while registered and m_battle.D() is true. The y offset is the configured
			// value times Stage.FixNoStretch.
			if (IsVisible() && m_battle.D())
			{
				AQ screen = m_battle.GetScreenPosition();
				m_buttonSell.SetAllPositions(new ZP(screen.cmu, screen.cmv + Global.Consts.UI.SellButton.ScreenOffsetY * Stage.FixNoStretch));
				Update();
			}
		}

		/// <summary>
		/// Applies the look for m_active, then steps the group once with a Stage.SP built from a
		/// constant. Every call therefore also advances the group's state machine.
		/// </summary>
		protected void Update()
		{
			if (m_active)
			{
				m_buttonSprite.set_L(m_battle.GetBattle().m_texBtnSell);
				m_buttonSell.C((ZD.EStableState)VQ.C(23124)).set_E(XP.D(VQ.cte(23128)));
				m_buttonSell.C((ZD.EStableState)VQ.C(23132)).set_E(XP.D(VQ.cte(23136)));
				m_buttonSell.ClickSound = m_battle.GetBattle().m_sndSellBuilding;
			}
			else
			{
				m_buttonSprite.set_L(m_battle.GetBattle().m_texBtnSellDisabled);
				m_buttonSell.C((ZD.EStableState)VQ.C(23140)).set_E(XP.D(VQ.cte(23144)));
				m_buttonSell.C((ZD.EStableState)VQ.C(23148)).set_E(XP.D(VQ.cte(23152)));
				m_buttonSell.ClickSound = m_battle.GetBattle().m_sndMenuClick;
			}
			Stage.SP renderArgs = new Stage.SP(XP.D(VQ.cte(23156)));
			m_buttonList.Update(this, renderArgs);
		}

		protected void OnButtonSell(object p_sender, System.EventArgs p_e)
		{
			// Cancels the group first, so the pressed state ends even when selling is not allowed.
			m_buttonList.Cancel();
			if (m_active)
			{
				Battle battle = m_battle.GetBattle();
				if (battle.Multiplayer)
				{
					// In multiplayer the sale goes through the selected object, taken as V. It
					// only happens when battle.den accepts it, and then the object is also removed
					// from the world's Warriors and its Node is cleared.
					V selectedGuard = battle.BattleInput.get_C() as V;
					if (battle.den(selectedGuard))
					{
						battle.NetworkManager.C(((L)selectedGuard).get_L());
						battle.P(selectedGuard);
						battle.Game.World.Warriors.Remove((W)selectedGuard);
						selectedGuard.Node = null;
					}
				}
				else
				{
					battle.BB();
				}
			}
		}
	}

	/// <summary>
	/// A pooled sprite plus a text element that fade in or out with Visible and blink over a
	/// looping transition. Both are placed from a base position and the top-left passed to Update.
	/// </summary>
	public sealed class EndGamePlayDetails
	{
		private readonly TB m_texBtnSendResult;
		private readonly R m_textBtnSendResult;
		private readonly ZP m_basePosition;
		private readonly OM m_blinkAlphaTransition;
		private readonly OM m_transitionProgress;
		private bool m_Visible;

		public EndGamePlayDetails(EndGame p_endGame, ZP p_basePostion, FastTexture p_texTapHere, TO p_fontTapHere, int p_drawDepth)
		{
			m_blinkAlphaTransition = new OM();
			m_transitionProgress = new OM();
			m_texBtnSendResult = p_endGame.Game.World.LabelPool.C();
			m_texBtnSendResult.set_L(p_texTapHere);
			m_texBtnSendResult.N();
			m_texBtnSendResult.set_E(p_drawDepth);
			m_texBtnSendResult.set_C(XP.D(VQ.cte(23216)));
			ZP sendResultButtonSize = new ZP(m_texBtnSendResult.get_H(), m_texBtnSendResult.get_I());
			m_textBtnSendResult = new R(p_endGame.Game.World, p_fontTapHere, XP.D(VQ.cte(23220)), p_drawDepth + VQ.C(23224), (EHorizontalAlignment)VQ.C(23228));
			// The text is laid out in a box at the origin, the size of the sprite, and takes its
			// string from SharedState.Texts.
			m_textBtnSendResult.I(ZP.D(Vector2.zero), sendResultButtonSize, p_endGame.Game.SharedState.Texts.C(UQ.C(13553)));
			// The colour depends on the side: any side other than the VQ value gets the Chaos
			// colour, that one gets the Order colour.
			m_textBtnSendResult.H((int)p_endGame.Game.SharedState.Side != VQ.C(23232) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
			m_textBtnSendResult.set_J(XP.D(VQ.cte(23236)));
			m_textBtnSendResult.K(XP.D(VQ.cte(23240)));
			m_basePosition = p_basePostion;
		}

		public bool Visible
		{
			get
			{
				return this.m_Visible;
			}

			set
			{
				this.m_Visible = value;
			}
		}

		/// <summary>
		/// The transition moves forward over ShowDuration while Visible and backward over
		/// HideDuration otherwise. The result drives both elements' fade, and the blink value
		/// drives their alpha and the button's offset.
		/// </summary>
		public void Update(ZP p_topLeftPosition, XP p_timeDelta)
		{
			if (Visible)
			{
				m_transitionProgress.E(p_timeDelta, Global.Consts.Campaign.TapHere.ShowDuration);
			}
			else
			{
				m_transitionProgress.dam(p_timeDelta, Global.Consts.Campaign.TapHere.HideDuration);
			}
			XP transparency = m_transitionProgress.get_C();
			m_texBtnSendResult.set_C(transparency);
			m_textBtnSendResult.K(transparency);
			// dal runs the blink transition over FlashDuration each call. Its progress is turned
			// into blinkingAlpha through CQ.G and availableAlphaRange.
			m_blinkAlphaTransition.dal(p_timeDelta, Global.Consts.Campaign.TapHere.FlashDuration);
			XP availableAlphaRange = XP.D(VQ.cte(23188));
			XP blinkingAlpha = XP.E(availableAlphaRange, XP.C(XP.F(XP.D(VQ.C(23192)), availableAlphaRange), CQ.G(XP.C(m_blinkAlphaTransition.get_C(), CQ.cnb))));
			m_texBtnSendResult.set_G(blinkingAlpha);
			m_textBtnSendResult.set_H(blinkingAlpha);
			// The offset from the base point is scaled by a value computed from blinkingAlpha, so
			// the button shifts in step with the blink.
			ZP buttonresultPosition = ZP.L(ZP.L(p_topLeftPosition, m_basePosition), ZP.J(new ZP(XP.C(m_texBtnSendResult.get_H(), XP.D(VQ.cte(23196))), XP.D(VQ.C(23200))), XP.F(XP.D(VQ.C(23204)), blinkingAlpha)));
			m_texBtnSendResult.set_D(buttonresultPosition);
			// The text offset uses Stage.FixX and Stage.FixY, not FixNoStretch.
			m_textBtnSendResult.set_I(ZP.L(buttonresultPosition, new ZP(XP.C(XP.D(VQ.C(23208)), Stage.FixX), XP.C(XP.D(VQ.C(23212)), Stage.FixY))));
		}
	}

	/// <summary>
	/// Shows one dot per item of the current category's pages, places them around Position and
	/// highlights the one at ActiveIndex. HitTest records which dot a point lands on.
	/// </summary>
	public sealed class MarketplaceCategoryButtonManager
	{
		private readonly DC m_world;
		private readonly FastTexture[] m_textureDot;
		private readonly int m_drawDepth;
		private ZP m_position;
		private EMarketplaceItemCategory m_category;
		private readonly System.Collections.Generic.List<DotImage> m_displayList = new System.Collections.Generic.List<DotImage>();
		private int m_activeIndex = VQ.C(23368);
		/// <summary>
		/// Set only by this initializer in the shown code; CategoryCount exposes it read-only.
		/// </summary>
		private int m_categoryCount = VQ.C(23372);

		public MarketplaceCategoryButtonManager(DC p_world, FastTexture[] p_textureDot, int p_drawDepth)
		{
			m_world = p_world;
			m_textureDot = p_textureDot;
			m_drawDepth = p_drawDepth;
			// Field initializers run before this body, so m_displayList exists when the Category
			// setter builds the first dots.
			Category = (EMarketplaceItemCategory)VQ.C(23376);
		}

		public ZP Position
		{
			get
			{
				return this.m_position;
			}

			// Moving the strip repositions every existing dot at once.
			set
			{
				this.m_position = value;
				UpdateDisplayPositions();
			}
		}

		public int ActiveIndex
		{
			get
			{
				return this.m_activeIndex;
			}

			// No range check: an index outside the list leaves every dot inactive. Rebuilt dots do
			// not reapply this; their IsActive comes from DotImage's constructor.
			set
			{
				this.m_activeIndex = value;
				for (int i = VQ.C(23244); i < m_displayList.Count; i += VQ.C(23248))
				{
					m_displayList[i].IsActive = i == m_activeIndex;
				}
			}
		}

		public int CategoryCount
		{
			get
			{
				return this.m_categoryCount;
			}
		}

		public EMarketplaceItemCategory Category
		{
			get
			{
				return this.m_category;
			}

			// Order matters: old sprites are released, new dots are built, then they are placed at
			// the current Position.
			set
			{
				this.m_category = value;
				DestroyAllDotImages();
				CreateDotForButton(value);
				UpdateDisplayPositions();
			}
		}

		public void DestroyAllDotImages()
		{
			// Releases every sprite before Clear, so indices stay valid during the loop.
			for (int i = VQ.C(23284); i < m_displayList.Count; i += VQ.C(23288))
			{
				m_displayList[i].Destroy();
			}
			m_displayList.Clear();
		}

		private void CreateDotForButton(EMarketplaceItemCategory p_category)
		{
			EMarketplaceItemCategory categoryTag = p_category;
			// Categories not listed produce no dots. BuildingsAndWarriors appends three groups in
			// turn, each with its own texture pair and count.
			switch (categoryTag)
			{
			case EMarketplaceItemCategory.Spells:
				CreateImagesByCategory(m_world, UJ.bhl, m_textureDot[VQ.C(23292)], m_textureDot[VQ.C(23296)], m_drawDepth);
				break;
			case EMarketplaceItemCategory.Warriors:
				CreateImagesByCategory(m_world, UJ.bho, m_textureDot[VQ.C(23300)], m_textureDot[VQ.C(23304)], m_drawDepth);
				break;
			case EMarketplaceItemCategory.Buildings:
				CreateImagesByCategory(m_world, UJ.bhp, m_textureDot[VQ.C(23308)], m_textureDot[VQ.C(23312)], m_drawDepth);
				break;
			case EMarketplaceItemCategory.BuildingsAndWarriors:
				CreateImagesByCategory(m_world, UJ.bhp, m_textureDot[VQ.C(23316)], m_textureDot[VQ.C(23320)], m_drawDepth);
				CreateImagesByCategory(m_world, UJ.bhm, m_textureDot[VQ.C(23324)], m_textureDot[VQ.C(23328)], m_drawDepth);
				CreateImagesByCategory(m_world, UJ.bhn, m_textureDot[VQ.C(23332)], m_textureDot[VQ.C(23336)], m_drawDepth);
				break;
			}
		}

		/// <summary>
		/// Adds count dots that share one texture pair. A count at or below the loop's start adds
		/// none.
		/// </summary>
		private void CreateImagesByCategory(DC p_world, int count, FastTexture p_normal, FastTexture p_active, int p_drawDepth)
		{
			for (int i = VQ.C(23340); i < count; i += VQ.C(23344))
			{
				m_displayList.Add(new DotImage(p_world, p_normal, p_active, p_drawDepth));
			}
		}

		private void UpdateDisplayPositions()
		{
			XP interval = Global.Consts.Shop.NavigationDotSpacing;
			for (int i = VQ.C(23348); i < m_displayList.Count; i += VQ.C(23364))
			{
				// The x offset depends on both i and Count, so every dot moves when the count
				// changes. The y offset is fixed, and both are multiplied by Stage.FixNoStretch.
				var position = new ZP(XP.C(XP.C(interval, XP.D(i - (m_displayList.Count - VQ.C(23352)) * VQ.cte(23356))), Stage.FixNoStretch), XP.C(XP.D(VQ.C(23360)), Stage.FixNoStretch));
				m_displayList[i].Position = ZP.L(m_position, position);
			}
		}

		// The shop's names for the strip (Shop.ShopNavigation, JK, GuiController).

		private int m_touchedIndex = -1;

		/// <summary>
		/// The dot last hit by C(ZP); -1 before any hit.
		/// </summary>
		public int TouchedIndex
		{
			get
			{
				return this.m_touchedIndex;
			}
		}

		public EMarketplaceItemCategory CurrentCategory
		{
			get
			{
				return Category;
			}

			set
			{
				Category = value;
			}
		}

		/// <summary>
		/// Whether the point lies on a dot of the strip; the dot hit becomes TouchedIndex.
		/// </summary>
		public bool HitTest(ZP point)
		{
			for (int i = 0; i < m_displayList.Count; i++)
			{
				if (m_displayList[i].Contains(point))
				{
					m_touchedIndex = i;
					return true;
				}
			}
			return false;
		}

		public int D
		{
			get
			{
				return TouchedIndex;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(int index)
		{
			ActiveIndex = index;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(ZP position)
		{
			Position = position;
		}

		public void C()
		{
			DestroyAllDotImages();
		}

		public bool C(ZP point)
		{
			return HitTest(point);
		}

		/// <summary>
		/// One pooled sprite that switches between two textures.
		/// </summary>
		private sealed class DotImage
		{
			private readonly DC m_layer;
			private readonly FastTexture m_normal;
			private readonly FastTexture m_active;
			private readonly TB m_sprPos;
			private bool m_isActive;

			public DotImage(DC p_layer, FastTexture p_normal, FastTexture p_active, int p_drawDepth)
			{
				m_layer = p_layer;
				m_normal = p_normal;
				m_active = p_active;
				m_sprPos = p_layer.LabelPool.C();
				m_sprPos.set_E(p_drawDepth);
				// Runs the IsActive setter, so the sprite has a texture and N() has run before it
				// is first drawn.
				IsActive = VQ.C(23380) != 0;
			}

			public ZP Position
			{
				get
				{
					return this.m_sprPos.get_D();
				}

				set
				{
					this.m_sprPos.set_D(value);
				}
			}

			public bool IsActive
			{
				get
				{
					return this.m_isActive;
				}

				set
				{
					this.m_isActive = value;
					this.m_sprPos.set_L(!this.m_isActive ? this.m_normal : this.m_active);
					this.m_sprPos.N();
				}
			}

			public void Destroy()
			{
				// Passes the sprite to LabelPool.C; DestroyAllDotImages clears the list right
				// after.
				this.m_layer.LabelPool.C(this.m_sprPos);
			}

			/// <summary>
			/// Whether the point lies within the dot's sprite.
			/// </summary>
			public bool Contains(ZP point)
			{
				ZP centre = this.m_sprPos.Position;
				XP halfWidth = this.m_sprPos.Width * 0.5d;
				XP halfHeight = this.m_sprPos.Height * 0.5d;
				return point.cmr >= centre.cmr - halfWidth && point.cmr <= centre.cmr + halfWidth
					&& point.cms >= centre.cms - halfHeight && point.cms <= centre.cms + halfHeight;
			}
		}
	}

	/// <summary>
	/// A KE that, while active, turns a horizontal drag into Value, computed from the two return
	/// speeds and where stylus X sits between edges derived from the press position and Width.
	/// </summary>
	public sealed class ValueSlider : KE
	{
		private readonly XP m_topSpeed;
		private readonly XP m_bottomSpeed;
		private XP m_currentPosition;
		private XP m_value;

		public ValueSlider(Game p_game, ZP p_position, XP p_downInDelta, XP p_upOutDelta, int p_drawDepth, XP p_returnTopSpeed, XP p_returnBottomSpeed, XP p_currentValue) : base(p_game, p_position, p_downInDelta, p_upOutDelta, p_drawDepth)
		{
			m_topSpeed = p_returnTopSpeed;
			m_bottomSpeed = p_returnBottomSpeed;
			// Before any drag, Value reports the value given here.
			Value = p_currentValue;
		}

		public XP Value
		{
			get
			{
				return this.m_value;
			}

			private set
			{
				this.m_value = value;
			}
		}

		/// <summary>
		/// Hides KE.D with new, so calls made through a KE-typed reference run only the base and
		/// never update the drag.
		/// </summary>
		public new void D()
		{
			base.D();
			if (IsActive)
			{
				UpdateDragging();
			}
		}

		private void UpdateDragging()
		{
			switch (ul)
			{
			case KE.JE.C:
				// Leaves state C for a VQ state once ui.IsDown becomes true.
				if (ui.IsDown)
				{
					ul = (KE.JE)VQ.C(23384);
				}
				break;
			case KE.JE.E:
				XP topEdge, bottomEdge, position, unitPosition;
				ZP pressPosition = get_D();
				// Both edges come from get_D().cmr and fixed fractions of Width. CQ.E combines
				// them with ui.PosX to give m_currentPosition.
				topEdge = XP.F(pressPosition.cmr, XP.D(Width, XP.D(VQ.C(23388))));
				bottomEdge = XP.E(get_D().cmr, XP.D(Width, XP.D(VQ.C(23392))));
				m_currentPosition = CQ.E(XP.D(ui.PosX), topEdge, bottomEdge);
				// position is the distance from the top edge divided by Width. Value is then built
				// from m_topSpeed and the gap between the two speeds, scaled by position.
				position = XP.D(XP.F(m_currentPosition, topEdge), Width);
				unitPosition = XP.F(m_bottomSpeed, m_topSpeed);
				Value = XP.E(m_topSpeed, XP.C(unitPosition, position));
				// On release the state moves to a VQ value, and Value keeps the last one computed.
				if (!ui.IsDown)
				{
					ul = (KE.JE)VQ.C(23396);
				}
				break;
			}
		}
	}
}
