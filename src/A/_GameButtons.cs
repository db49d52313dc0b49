/*
 * Builds and animates heads-up interface pieces: a currency bar along the top of the screen with
 * counters and pulsing buttons, a two-label text row inside a hit area, a unit health bar coloured
 * by the unit's side, and a pop-up help message that fades and scales. Each class creates its
 * sprites and labels in its constructor from the world, its HUD or its label pool. After that the
 * owner drives each one with the elapsed time through Update, or through C and D for the health
 * bar. The currency bar reads the player's gold, diamonds and stars from the shared state on every
 * Update and hands them to its nested counter class, which eases the shown number toward the new
 * value over a timer. The help message's Visible flag decides which way its show timer runs, and
 * its appearance is recomputed from that timer on every Update.
 */
using System;
using static Global;
using UnityEngine;

namespace A
{
	/// <summary>
	/// Holds every sprite, button and counter of the currency bar, plus the timers that animate
	/// them. Update must keep being called for the counters, sparkles and pulses to move.
	/// </summary>
	public sealed class ME
	{
		/// <summary>
		/// Source of the world, the shared state (player currencies and side), the stylus and the
		/// sound player used below.
		/// </summary>
		protected Game game;
		protected OM spareTimer;
		protected OM goldPlusTimer;
		protected OM diamondPlusTimer;
		/// <summary>
		/// Together with RelatedButtons.CanClickAgainIfButtonIsDown, this gates the plus-button
		/// pulse in AnimatePlusButton.
		/// </summary>
		protected bool buttonsActive;
		protected OM confirmTimer;
		protected TB spriteFrame;
		/// <summary>
		/// Drives the upgrades button's scale: Update reads its CurrentScale into the upgrades
		/// button's stable-state scale.
		/// </summary>
		protected IE upgradesScaler;
		protected TB spriteGoldIcon;
		protected TB spriteDiamondIcon;
		protected TB spriteStarIcon;
		private TB spriteStarPlus;
		private TB spriteDiamondPlus;
		private TB spriteGoldPlus;
		protected bool upgradesEnabled;
		protected ZD selectedButton;
		/// <summary>
		/// Set from offerContent. It picks the plus texture in the constructor, selects the
		/// vertical shift in UpdatePlusButtons and decides in UpdateContent whether the sparkles
		/// animate or get fixed alpha values.
		/// </summary>
		protected bool contentPending;
		protected SharedPanelsElements panelsElements;
		/// <summary>
		/// One timer per sparkle sprite, each passed by ref into AnimateContent, so each sparkle
		/// keeps its own cycle and random rotation.
		/// </summary>
		protected OM starContentTimer;
		protected OM goldContentTimer;
		protected OM upgradesContentTimer;
		protected OM diamondContentTimer;
		protected TB starContentSprite;
		protected TB upgradesContentSprite;
		protected TB goldContentSprite;
		protected TB diamondContentSprite;
		/// <summary>
		/// Button group that the gold plus, diamond plus, upgrades and store buttons join; its
		/// click handler and per-tick Update are wired in the constructor.
		/// </summary>
		private UG relatedButtons;
		private LE currencyGold;
		private LE currencyDiamonds;
		private LE currencyStars;
		private TB spriteGoldBar;
		private TB spriteDiamondBar;
		private TB spriteStarBar;
		private ZD btnUpgrades;
		private ZD btnGoldPlus;
		private ZD btnDiamondPlus;
		private ZD btnMorePuppies;

		/// <summary>
		/// Builds the campaign currency bar (GuiController): the gradient frame across the top of
		/// the screen, the gold, diamond and star bars side by side from the left with their icons
		/// and counters, the plus buttons of gold and diamonds, the upgrades (shop) button and the
		/// button to the store page. While the triple offer is open (offerContent) the plus buttons
		/// show the offer picture and the sparkles run until ConsumeContent. The elements are placed
		/// from their own sizes.
		/// </summary>
		public ME(Stage stage, CommonElements common, SharedPanelsElements elements, bool offerContent, int depth)
		{
			game = stage.Game;
			panelsElements = elements;
			// Must be stored before the plus texture is chosen below and before UpdatePlusButtons
			// reads it.
			contentPending = offerContent;
			DC world = game.World;
			FastTexture[] pics = elements.m_texCurrencyBarPics;

			// The group exists first because each button is added to it as soon as it is built.
			// Hooking its Update to the stage lets the stage drive the group's input handling.
			RelatedButtons = new UG(game.Stylus, game.SoundPlayer);
			RelatedButtons.Click += OnRelatedButtonsClick;
			stage.add_G(new EventHandler(RelatedButtons.Update));

			spareTimer = new OM();
			goldPlusTimer = new OM();
			diamondPlusTimer = new OM();
			confirmTimer = new OM();
			starContentTimer = new OM();
			goldContentTimer = new OM();
			upgradesContentTimer = new OM();
			diamondContentTimer = new OM();

			// Centring the frame at half its own height puts its top edge at y = 0, and it
			// stretches across the whole screen width.
			spriteFrame = CreateSprite(world, pics[(int)ECurrencyBarPic.Gradient], depth);
			spriteFrame.Width = Stage.ScreenWidth;
			spriteFrame.Position = new ZP(Stage.ScreenWidth / 2, spriteFrame.Height * 0.5d);

			XP barY = spriteFrame.Height * 0.5d;
			SpriteGoldBar = CreateSprite(world, pics[(int)ECurrencyBarPic.EmptyBar], depth + 1);
			// All three bars use the EmptyBar texture, so the gold bar's width stands for all of
			// them. With a width of 200 the bars are centred at 100, 300 and 500 and sit edge to
			// edge from 0 to 600.
			XP barWidth = SpriteGoldBar.Width;
			SpriteGoldBar.Position = new ZP(barWidth * 0.5d, barY);
			SpriteDiamondBar = CreateSprite(world, pics[(int)ECurrencyBarPic.EmptyBar], depth + 1);
			SpriteDiamondBar.Position = new ZP(barWidth * 1.5d, barY);
			SpriteStarBar = CreateSprite(world, pics[(int)ECurrencyBarPic.EmptyBar], depth + 1);
			SpriteStarBar.Position = new ZP(barWidth * 2.5d, barY);

			// Icons are created after the bars are positioned, because CreateIcon reads each bar's
			// position and width.
			spriteGoldIcon = CreateIcon(world, common.m_texCurrency[(int)ECurrencyPic.Gold], SpriteGoldBar, depth + 2);
			spriteDiamondIcon = CreateIcon(world, common.m_texCurrency[(int)ECurrencyPic.Premium], SpriteDiamondBar, depth + 2);
			spriteStarIcon = CreateIcon(world, pics[(int)ECurrencyBarPic.Star], SpriteStarBar, depth + 2);

			SharedState state = game.SharedState;
			// Each counter starts at the current shared-state value, so it shows that number at
			// once with no count. It is anchored at its bar's right end and has no suffix.
			CurrencyGold = new LE(world, common.FontMain, depth + 2, BarEnd(SpriteGoldBar), state.PlayerGold.dfr(), Global.Consts.UI.FontColour.OrderGoldCurrency, string.Empty);
			CurrencyDiamonds = new LE(world, common.FontMain, depth + 2, BarEnd(SpriteDiamondBar), state.PlayerDiamonds.dfr(), Global.Consts.UI.FontColour.OrderDiamondsCurrency, string.Empty);
			CurrencyStars = new LE(world, common.FontMain, depth + 2, BarEnd(SpriteStarBar), state.PlayerStars.dfr(), Global.Consts.UI.FontColour.OrderStarsCurrency, string.Empty);

			// The plus picture is fixed here; after this, only ConsumeContent replaces it.
			FastTexture plusTexture = pics[(int)(contentPending ? ECurrencyBarPic.Btn3x : ECurrencyBarPic.BtnPlus)];
			spriteGoldPlus = CreateSprite(world, plusTexture, depth + 3);
			BtnGoldPlus = ControlInfoBuilder.Create(spriteGoldPlus);
			RelatedButtons.Add(BtnGoldPlus);
			spriteDiamondPlus = CreateSprite(world, plusTexture, depth + 3);
			BtnDiamondPlus = ControlInfoBuilder.Create(spriteDiamondPlus);
			RelatedButtons.Add(BtnDiamondPlus);

			TB upgradesSprite = CreateSprite(world, pics[(int)ECurrencyBarPic.BtnShop1], depth + 1);
			// Following the bar example, the upgrades button's left edge sits at 3 × barWidth =
			// 600, flush with the star bar's right end.
			upgradesSprite.Position = new ZP(barWidth * 3 + upgradesSprite.Width * 0.5d, barY);
			BtnUpgrades = ControlInfoBuilder.Create(upgradesSprite);
			RelatedButtons.Add(BtnUpgrades);
			upgradesScaler = new IE(world, pics[(int)ECurrencyBarPic.BtnGradient], depth + 2);

			TB morePuppiesSprite = CreateSprite(world, pics[(int)ECurrencyBarPic.BtnGI], depth + 1);
			// Centring at ScreenWidth minus half its width puts the store button's right edge on
			// the screen's right edge.
			morePuppiesSprite.Position = new ZP(Stage.ScreenWidth - morePuppiesSprite.Width * 0.5d, barY);
			BtnMorePuppies = ControlInfoBuilder.Create(morePuppiesSprite);
			RelatedButtons.Add(BtnMorePuppies);

			// The four sparkles share one texture and the highest depth used here. The star and
			// upgrades sparkles copy their positions now; the gold and diamond ones must wait
			// until UpdatePlusButtons has placed the plus sprites.
			FastTexture sparkle = pics[(int)ECurrencyBarPic.Btn3xSparkle];
			goldContentSprite = CreateSprite(world, sparkle, depth + 4);
			diamondContentSprite = CreateSprite(world, sparkle, depth + 4);
			starContentSprite = CreateSprite(world, sparkle, depth + 4);
			starContentSprite.Position = spriteStarIcon.Position;
			upgradesContentSprite = CreateSprite(world, sparkle, depth + 4);
			upgradesContentSprite.Position = upgradesSprite.Position;

			buttonsActive = true;
			upgradesEnabled = true;
			// Places the plus sprites and their touch areas from the bar positions set above. It
			// must run before the next two lines copy the plus positions.
			UpdatePlusButtons();
			goldContentSprite.Position = spriteGoldPlus.Position;
			diamondContentSprite.Position = spriteDiamondPlus.Position;
		}

		/// <summary>
		/// ResetSize takes the size from the texture, which callers rely on when they read Width or
		/// Height right after creation.
		/// </summary>
		private static TB CreateSprite(DC world, FastTexture texture, int depth)
		{
			TB sprite = new TB();
			sprite.World = world;
			sprite.Texture = texture;
			sprite.ResetSize();
			sprite.Order = depth;
			world.AddRenderable(sprite);
			return sprite;
		}

		/// <summary>
		/// An icon at the left end of its bar.
		/// </summary>
		private static TB CreateIcon(DC world, FastTexture texture, TB bar, int depth)
		{
			// Example: a bar centred at x = 100 with width 200 and an icon of width 40 gives 100 −
			// 100 + 20 = 20, so the icon's left edge meets the bar's left edge at 0.
			TB icon = CreateSprite(world, texture, depth);
			icon.Position = new ZP(bar.Position.cmr - bar.Width * 0.5d + icon.Width * 0.5d, bar.Position.cms);
			return icon;
		}

		/// <summary>
		/// Anchor of a bar's counter: its right end (the counter grows leftward from it).
		/// </summary>
		private static ZP BarEnd(TB bar)
		{
			// With the bar example this returns x = 100 + 100 = 200 at the bar's vertical centre.
			return new ZP(bar.Position.cmr + bar.Width * 0.5d, bar.Position.cms);
		}

		/// <summary>
		/// Opens the store page (wired by GuiController on Android and iPhone only).
		/// </summary>
		public ZD BtnMorePuppies
		{
			get
			{
				return btnMorePuppies;
			}
			private set
			{
				btnMorePuppies = value;
			}
		}

		/// <summary>
		/// GuiController's name for UpgradesEnabled (the shop button opens the shop).
		/// </summary>
		public bool BtnUpgradesEnabled
		{
			get
			{
				return UpgradesEnabled;
			}
			set
			{
				UpgradesEnabled = value;
			}
		}

		/// <summary>
		/// EndGame's name for ButtonsVisible.
		/// </summary>
		public bool Visible
		{
			get
			{
				return ButtonsVisible;
			}
			set
			{
				ButtonsVisible = value;
			}
		}

		/// <summary>
		/// GuiController calls it once the triple offer has lapsed: the offer content ends.
		/// </summary>
		public void UpdateCurrencyBoxes()
		{
			ConsumeContent();
		}

		/// <summary>
		/// The purchase panel's name for ButtonsActive (the plus buttons pulse only while no
		/// purchase panel is shown).
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public void set_D(bool value)
		{
			ButtonsActive = value;
		}

		public UG RelatedButtons
		{
			get
			{
				return relatedButtons;
			}
			protected set
			{
				relatedButtons = value;
			}
		}
		/// <summary>
		/// Reads and writes the button group's CanClickAgainIfButtonIsDown flag, which
		/// AnimatePlusButton also checks before pulsing.
		/// </summary>
		public bool ButtonsVisible
		{
			get
			{
				return RelatedButtons.CanClickAgainIfButtonIsDown;
			}
			set
			{
				RelatedButtons.CanClickAgainIfButtonIsDown = value;
			}
		}
		public bool ButtonsActive
		{
			get
			{
				return buttonsActive;
			}
			set
			{
				buttonsActive = value;
			}
		}
		public LE CurrencyGold
		{
			get
			{
				return currencyGold;
			}
			protected set
			{
				currencyGold = value;
			}
		}
		public LE CurrencyDiamonds
		{
			get
			{
				return currencyDiamonds;
			}
			protected set
			{
				currencyDiamonds = value;
			}
		}
		public LE CurrencyStars
		{
			get
			{
				return currencyStars;
			}
			protected set
			{
				currencyStars = value;
			}
		}
		public TB SpriteGoldBar
		{
			get
			{
				return spriteGoldBar;
			}
			protected set
			{
				spriteGoldBar = value;
			}
		}
		public TB SpriteDiamondBar
		{
			get
			{
				return spriteDiamondBar;
			}
			protected set
			{
				spriteDiamondBar = value;
			}
		}
		public TB SpriteStarBar
		{
			get
			{
				return spriteStarBar;
			}
			protected set
			{
				spriteStarBar = value;
			}
		}
		public bool UpgradesEnabled
		{
			get
			{
				return upgradesEnabled;
			}
			set
			{
				upgradesEnabled = value;
			}
		}
		public ZD BtnUpgrades
		{
			get
			{
				return btnUpgrades;
			}
			protected set
			{
				btnUpgrades = value;
			}
		}
		public ZD SelectedButton
		{
			get
			{
				return selectedButton;
			}
			set
			{
				selectedButton = value;
			}
		}
		public ZD BtnGoldPlus
		{
			get
			{
				return btnGoldPlus;
			}
			protected set
			{
				btnGoldPlus = value;
			}
		}
		public ZD BtnDiamondPlus
		{
			get
			{
				return btnDiamondPlus;
			}
			protected set
			{
				btnDiamondPlus = value;
			}
		}
		protected void OnRelatedButtonsClick(object sender, EventArgs e)
		{
			RelatedButtons.C();
		}
		protected void UpdatePlusButtons()
		{
			// The vertical shift uses one constant when the side matches the compared value or no
			// content is pending, and the other only for pending content on the other side.
			// ConsumeContent calls this again because the shift depends on contentPending.
			bool isOrderSide = (int)game.SharedState.Side == VQ.C(11484);
			XP shiftY = XP.C(XP.D(isOrderSide || !contentPending ? VQ.C(11492) : VQ.C(11488)), Stage.FixNoStretch);
			// Each plus sprite is placed from its bar's position and an offset scaled by
			// Stage.FixX, then handed to its button.
			spriteGoldPlus.Position = ZP.L(SpriteGoldBar.Position, new ZP(XP.C(XP.D(VQ.C(11496)), Stage.FixX), shiftY));
			BtnGoldPlus.C(spriteGoldPlus.Position);
			BtnGoldPlus.D();
			// The touch area is built around the bar's position from the bar's width, height and
			// the sensitivity constants, so it follows the bar rather than the small plus sprite.
			BtnGoldPlus.Entity.ScreenArea = new LB(SpriteGoldBar.Position, XP.C(SpriteGoldBar.Width, Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult), XP.C(SpriteGoldBar.Height, Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult));
			spriteDiamondPlus.Position = ZP.L(SpriteDiamondBar.Position, new ZP(XP.C(XP.D(VQ.C(11500)), Stage.FixX), shiftY));
			BtnDiamondPlus.C(spriteDiamondPlus.Position);
			BtnDiamondPlus.D();
			BtnDiamondPlus.Entity.ScreenArea = new LB(SpriteDiamondBar.Position, XP.C(SpriteDiamondBar.Width, Consts.Campaign.CurrencyBox.SensitivityAreaWidthMult), XP.C(SpriteDiamondBar.Height, Consts.Campaign.CurrencyBox.SensitivityAreaHeightMult));
		}
		/// <summary>
		/// Reading the shared state on every call lets the counters follow currency changes made
		/// anywhere; an LE only starts a new count when the value differs from its target.
		/// </summary>
		protected void UpdateCurrencies(XP deltaTime)
		{
			CurrencyGold.Update(deltaTime, game.SharedState.PlayerGold.dfr());
			CurrencyDiamonds.Update(deltaTime, game.SharedState.PlayerDiamonds.dfr());
			CurrencyStars.Update(deltaTime, game.SharedState.PlayerStars.dfr());
		}
		/// <summary>
		/// The timer advances on every call, but the scale is written only while the gate is open.
		/// When the gate closes, the last written scale stays on the button.
		/// </summary>
		protected void AnimatePlusButton(ZD button, XP deltaTime, OM timer, XP duration, XP maxScale)
		{
			timer.dal(deltaTime, duration);
			if (RelatedButtons.CanClickAgainIfButtonIsDown && ButtonsActive)
			{
				XP wave = CQ.E(CQ.G(XP.C(timer.Value, CQ.cnb)), XP.D(VQ.C(11504)));
				button.C((ZD.EStableState)VQ.C(11508)).Scale = CQ.F(XP.D(VQ.C(11512)), maxScale, wave);
			}
		}
		protected void UpdateConfirmTimer(XP deltaTime)
		{
			confirmTimer.dal(deltaTime, XP.D(VQ.cte(11516)));
		}
		/// <summary>
		/// The guard makes repeated calls do nothing once contentPending is clear. The sparkles are
		/// not touched here; the next UpdateContent handles them according to contentPending.
		/// </summary>
		public void ConsumeContent()
		{
			if (!contentPending)
			{
				return;
			}
			contentPending = VQ.C(11520) != 0;
			spriteGoldPlus.set_L(panelsElements.m_texCurrencyBarPics[VQ.C(11524)]);
			spriteGoldPlus.M();
			spriteDiamondPlus.set_L(panelsElements.m_texCurrencyBarPics[VQ.C(11528)]);
			spriteDiamondPlus.M();
			// Re-lays out the plus buttons because their vertical shift depends on contentPending.
			UpdatePlusButtons();
		}
		/// <summary>
		/// The ref parameter writes the advanced timer back to the caller's field even if OM is a
		/// value type. When daj reports true, the sparkle gets a new random rotation from
		/// Random.Range over two constants.
		/// </summary>
		protected void AnimateContent(ref OM timer, TB sprite, XP deltaTime)
		{
			if (timer.daj(deltaTime))
			{
				sprite.Rotation = XP.D(UnityEngine.Random.Range(VQ.cte(11532), VQ.cte(11536)));
			}
			// Alpha follows the timer's InvertedValue, and scale is derived from its Value.
			sprite.Alpha = timer.InvertedValue;
			sprite.Scale = XP.E(XP.D(VQ.C(11540)), timer.Value);
		}
		public void UpdateContent(XP deltaTime)
		{
			if (contentPending)
			{
				AnimateContent(ref goldContentTimer, goldContentSprite, deltaTime);
				AnimateContent(ref diamondContentTimer, diamondContentSprite, deltaTime);
				AnimateContent(ref starContentTimer, starContentSprite, deltaTime);
				AnimateContent(ref upgradesContentTimer, upgradesContentSprite, deltaTime);
			}
			else
			{
				// While no content is pending, these fixed alphas are written on every call,
				// overriding whatever AnimateContent left.
				starContentSprite.Alpha = XP.D(VQ.cte(11544));
				upgradesContentSprite.Alpha = XP.D(VQ.cte(11548));
				goldContentSprite.Alpha = XP.D(VQ.cte(11552));
				diamondContentSprite.Alpha = XP.D(VQ.cte(11556));
			}
		}
		/// <summary>
		/// Order: counters, sparkles, then the two plus pulses with separate timers and the same
		/// max scale, then the upgrades button.
		/// </summary>
		public void Update(XP deltaTime)
		{
			UpdateCurrencies(deltaTime);
			UpdateContent(deltaTime);
			AnimatePlusButton(BtnGoldPlus, deltaTime, goldPlusTimer, XP.D(VQ.cte(11560)), Consts.Campaign.CurrencyBox.Buttons.MaxScale.Default);
			AnimatePlusButton(BtnDiamondPlus, deltaTime, diamondPlusTimer, XP.D(VQ.cte(11564)), Consts.Campaign.CurrencyBox.Buttons.MaxScale.Default);
			// The scaler is called before and after the upgrades scale is read. The second call
			// passes the button's current position and a width from its entity width and scale, so
			// it sees the scale just written.
			upgradesScaler.C(deltaTime, ZP.D(Vector2.zero), XP.D(VQ.cte(11568)));
			BtnUpgrades.C((ZD.EStableState)VQ.C(11572)).Scale = CQ.F(XP.D(VQ.cte(11576)), Consts.Campaign.CurrencyBox.Buttons.MaxScale.Upgrades, upgradesScaler.CurrentScale);
			upgradesScaler.C(XP.D(VQ.cte(11580)), BtnUpgrades.Entity.Position, XP.D(XP.C(BtnUpgrades.Entity.Width, BtnUpgrades.Entity.Scale), XP.D(VQ.C(11584))));
		}
		/// <summary>
		/// Animated number label. fromValue and toValue bound the current count, and changeTimer
		/// tracks how far along it is.
		/// </summary>
		public sealed class LE
		{
			protected string suffix;
			protected int fromValue;
			protected int toValue;
			protected OM changeTimer;
			protected ZP anchor;
			protected WB label;
			/// <summary>
			/// Equal from and to values make the first Update show the value with no count. Calling
			/// Update here sets the text and position before any frame.
			/// </summary>
			public LE(DC world, TO font, int depth, ZP anchor, int value, Color colour, string suffix)
			{
				label = world.Hud.C();
				label.set_L(font);
				label.Order = depth + VQ.C(11944);
				label.Colour = colour;
				label.Scale = XP.D(VQ.cte(11948));
				fromValue = value;
				toValue = value;
				changeTimer = new OM(OM.bwq);
				this.suffix = suffix;
				this.anchor = anchor;
				Update(XP.D(VQ.cte(11952)), value);
			}
			public WB Label
			{
				get
				{
					return label;
				}
				set
				{
					label = value;
				}
			}
			public int GetDisplayedValue()
			{
				// The exponent applied to InvertedValue depends on the direction of the count.
				// Mathf.Lerp clamps progress to 0–1, so the shown number stays between fromValue
				// and toValue; for example, 100 to 200 at progress 0.5 shows 150.
				float progress = VQ.cte(11920) - Mathf.Pow(changeTimer.InvertedValue.dfh(), toValue <= fromValue ? VQ.cte(11928) : VQ.cte(11924));
				int displayed = Mathf.RoundToInt(Mathf.Lerp((float)fromValue, (float)toValue, progress));
				return displayed;
			}
			public bool IsSettled()
			{
				return (changeTimer.D() ? 1 : 0) == VQ.C(11932);
			}
			protected void SetTarget(XP deltaTime, int value)
			{
				// A new value restarts the count from the previous target, not from the number
				// currently shown; an unchanged value keeps the running count going.
				if (value != toValue)
				{
					fromValue = toValue;
					toValue = value;
					changeTimer.Value = OM.bwp;
				}
				// The duration is picked again on every call. A count where toValue equals
				// fromValue uses the down duration.
				XP duration = toValue <= fromValue ? Consts.Campaign.CurrencyBox.ValueChangeDownAnimationDuration : Consts.Campaign.CurrencyBox.ValueChangeUpAnimationDuration;
				changeTimer.E(deltaTime, duration);
			}
			/// <summary>
			/// EndGame's call after it paid currency: starts the count towards value at once. The
			/// duration it passes is the rise duration SetTarget picks itself for a rise.
			/// </summary>
			public void AnimateTo(XP duration, int value)
			{
				// Zero elapsed time only sets the new target; the count moves through later Update
				// calls with real elapsed time.
				SetTarget((XP)0.0f, value);
			}
			public void Update(XP deltaTime, int value)
			{
				SetTarget(deltaTime, value);
				// The text is rebuilt and measured before positioning, because the x position
				// below uses the label's new width and scale.
				label.set_L(Helper.GetSeparatedNumbers(string.Concat(GetDisplayedValue().ToString(), suffix)));
				label.Q();
				label.Position = new ZP(XP.F(anchor.cmr, XP.C(XP.D(label.Width, XP.D(VQ.C(11936))), label.Scale)), XP.E(anchor.cms, XP.D(VQ.C(11940))));
			}
		}
	}
	/// <summary>
	/// Two labels side by side, sharing an area that Contains tests.
	/// </summary>
	public sealed class NE
	{
		private readonly WB leftLabel;
		private readonly WB rightLabel;
		private readonly LB area;
		private readonly XP margin;
		private readonly XP leftMaxWidth;
		private readonly XP rightMaxWidth;
		public NE(Game game, CommonElements elements, ZP center, XP width, XP height, XP leftRatio, int depth)
		{
			leftLabel = game.World.Hud.C();
			leftLabel.set_L(elements.FontSmall);
			leftLabel.Order = depth;
			// Each label's colour depends on the side, compared with a constant.
			leftLabel.Colour = (((int)game.SharedState.Side != VQ.C(11964)) ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMoney);
			rightLabel = game.World.Hud.C();
			rightLabel.set_L(elements.FontSmall);
			rightLabel.Order = depth;
			rightLabel.Colour = (((int)game.SharedState.Side != VQ.C(11968)) ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMoney);
			// The area and the two width caps are fixed here. rightMaxWidth is derived from width
			// and leftMaxWidth, so leftRatio sets how the width is split.
			area = new LB(center, width, height);
			margin = XP.D(width, XP.D(VQ.C(11972)));
			leftMaxWidth = XP.C(width, leftRatio);
			rightMaxWidth = XP.F(width, leftMaxWidth);
		}
		public XP Alpha
		{
			get
			{
				return leftLabel.Alpha;
			}
			set
			{
				// The getter reads only leftLabel, so both alphas stay equal only while they are
				// set through this setter.
				leftLabel.Alpha = value;
				rightLabel.Alpha = value;
			}
		}
		public void SetTexts(ZP center, string leftText, string rightText)
		{
			// Moving the area keeps Contains in line with where the labels are drawn.
			area.CenterPos = center;
			leftLabel.set_L(leftText);
			leftLabel.Q();
			// Each label is measured after its text is set, and its width is then recomputed with
			// its cap. The positions below use these widths, so this order must hold.
			leftLabel.Width = CQ.D(leftLabel.Width, leftMaxWidth);
			rightLabel.set_L(rightText);
			rightLabel.Q();
			rightLabel.Width = CQ.D(rightLabel.Width, rightMaxWidth);
			XP offsetY = XP.F(leftLabel.Height, area.Height);
			leftLabel.Position = ZP.L(center, new ZP(XP.F(XP.F(XP.D(leftLabel.Width, XP.D(VQ.C(11956)))), margin), offsetY));
			rightLabel.Position = ZP.L(center, new ZP(XP.E(XP.D(XP.D(rightLabel.Width, XP.D(VQ.C(11960)))), margin), offsetY));
		}
		public bool Contains(ZP point)
		{
			return area.C(XP.C(point.cmr), XP.C(point.cms));
		}
		[System.Runtime.CompilerServices.SpecialName]
		public XP get_C()
		{
			return Alpha;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(XP value)
		{
			Alpha = value;
		}
		/// <summary>
		/// QF's name for SetTexts.
		/// </summary>
		public void C(ZP center, string leftText, string rightText)
		{
			SetTexts(center, leftText, rightText);
		}
	}
	/// <summary>
	/// Health bar whose colour follows the owner unit's side.
	/// </summary>
	public sealed class OE : EK
	{
		public OE(DF owner)
			: base(owner)
		{
			FrontAlpha = Consts.UI.HealthBar.FrontAlpha;
			BackAlpha = Consts.UI.HealthBar.BackAlpha;
		}
		public override void C(XP deltaTime, AQ camera, XP alpha)
		{
			// Nothing is drawn or coloured while base.E() is false. The colour is refreshed before
			// the base draws.
			if (!base.E())
			{
				return;
			}
			UpdateColour();
			base.C(deltaTime, camera, alpha);
		}
		public override void D(XP deltaTime)
		{
			if (!base.E())
			{
				return;
			}
			XP health = XP.D(CQ.E(owner.GetUnit().M));
			XP maxHealth = XP.D(CQ.E(owner.GetUnit().N));
			// The ratio is computed from health and maxHealth only when maxHealth passes the XP.H
			// check against a constant; otherwise a constant ratio is used.
			FillRatio = ((!XP.H(maxHealth, XP.D(VQ.cte(11976)))) ? XP.D(VQ.cte(11980)) : CQ.dft(XP.D(health, maxHealth)));
			UpdateColour();
			base.D(deltaTime);
			// Runs after base.D, so these alphas override whatever the base set whenever FillRatio
			// reaches the constant.
			if (XP.IsGreaterOrEqual(FillRatio, XP.D(VQ.cte(11984))))
			{
				foreground.Alpha = XP.D(VQ.cte(11988));
				background.Alpha = XP.D(VQ.cte(11992));
			}
		}
		private void UpdateColour()
		{
			Color = (((int)owner.GetUnit().get_L() != VQ.C(11996)) ? Consts.UI.HealthBar.ChaosHealthColour : Consts.UI.HealthBar.OrderHealthColour);
		}
	}
	/// <summary>
	/// Help pop-up: a background sprite and a message whose alpha and scale follow showTimer;
	/// Visible decides which way the timer runs.
	/// </summary>
	public sealed class PE
	{
		private readonly Stage stage;
		private readonly AudioClip showSound;
		private readonly OM showTimer;
		private TB spriteBackground;
		private R message;
		private bool visible;
		public TB SpriteBackground
		{
			get
			{
				return spriteBackground;
			}
			private set
			{
				spriteBackground = value;
			}
		}
		public R Message
		{
			get
			{
				return message;
			}
			private set
			{
				message = value;
			}
		}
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
		public PE(Stage stage, FastTexture backgroundTexture, AudioClip showSound, TO font, int depth)
		{
			showTimer = new OM();
			Visible = VQ.C(12048) != 0;
			this.stage = stage;
			this.showSound = showSound;
			SpriteBackground = stage.Game.World.LabelPool.C();
			SpriteBackground.set_L(backgroundTexture);
			SpriteBackground.Order = depth + VQ.C(12052);
			SpriteBackground.Alpha = XP.D(VQ.cte(12056));
			// The padding is scaled separately by Stage.FixX and Stage.FixY.
			ZP padding = new ZP(XP.C(XP.D(VQ.C(12060)), Stage.FixX), XP.C(XP.D(VQ.C(12064)), Stage.FixY));
			Message = new R(stage.Game.World, font, XP.D(VQ.cte(12068)), depth + VQ.C(12072), (EHorizontalAlignment)VQ.C(12076));
			Message.I(ZP.D(Vector2.zero), padding, string.Empty);
			Message.H(((int)stage.Game.SharedState.Side != VQ.C(12080)) ? Consts.UI.FontColour.ChaosMenuInfoTextColour : Consts.UI.FontColour.OrderMenuInfoTextColour);
			Message.LineGap = XP.D(VQ.cte(12084));
			Message.K(XP.D(VQ.cte(12088)));
		}
		// The tutorial's name for Show(position, text).
		public void CntxtHelpMsg(ZP position, string text)
		{
			Show(position, text);
		}

		public void SetPosition(ZP position)
		{
			SpriteBackground.Position = position;
			Message.set_I(position);
		}
		public void Show(ZP position, string text)
		{
			// The sound plays on every call, even if the message is already showing.
			stage.Game.SoundPlayer.PlayOneShot(showSound);
			Message.H(text);
			SetPosition(position);
			// Sizing comes after the text is set, because the width and line count are measured
			// from the new message.
			UpdateBackgroundSize();
			Visible = VQ.C(12000) != 0;
		}
		protected XP MeasureMessageWidth()
		{
			// UpdateAnimation writes the animated scale through set_H. Here a constant is written
			// first, so each measurement is taken at the same setting, not mid-animation.
			Message.set_H(XP.D(VQ.C(12004)));
			Message.set_H(Message.get_H());
			XP width = Message.M();
			width = XP.E(width, XP.C(XP.D(VQ.C(12008)), Stage.FixNoStretch));
			return width;
		}
		protected void UpdateBackgroundSize()
		{
			SpriteBackground.Width = MeasureMessageWidth();
			// Each side has its own base and per-line constants, so the background grows in height
			// with Message.Lines.
			SpriteBackground.Height = (((int)stage.Game.SharedState.Side != VQ.C(12012)) ? XP.C(XP.D(VQ.C(12024) + VQ.C(12028) * Message.Lines), Stage.FixNoStretch) : XP.C(XP.D(VQ.C(12016) + VQ.C(12020) * Message.Lines), Stage.FixNoStretch));
		}
		public void Hide()
		{
			Visible = VQ.C(12032) != 0;
		}
		protected void UpdateAnimation()
		{
			XP progress = showTimer.Value;
			// Below the XP.H threshold, the else branch writes fixed alphas and leaves both scales
			// at their last values.
			if (XP.H(progress, XP.D(VQ.cte(12036))))
			{
				XP alpha = AlphaCurve(progress);
				SpriteBackground.Alpha = alpha;
				Message.K(alpha);
				XP scale = XP.C(ScaleCurve(progress), Consts.UI.Helper.Scale.BoxFinal);
				SpriteBackground.Scale = scale;
				Message.set_H(scale);
			}
			else
			{
				SpriteBackground.Alpha = XP.D(VQ.cte(12040));
				Message.K(XP.D(VQ.cte(12044)));
			}
		}
		protected XP ScaleCurve(XP progress)
		{
			// Interpolates between LinearMin and LinearMax by progress, then adds a wave term from
			// progress and CQ.cnb weighted by SinMult.
			XP linear = CQ.F(Consts.UI.Helper.Scale.LinearMin, Consts.UI.Helper.Scale.LinearMax, progress);
			XP wave = XP.C(CQ.G(XP.C(XP.C(progress, progress), CQ.cnb)), Consts.UI.Helper.Scale.SinMult);
			return XP.E(linear, wave);
		}
		protected XP AlphaCurve(XP progress)
		{
			XP linear = CQ.F(Consts.UI.Helper.Alpha.LinearMin, Consts.UI.Helper.Alpha.LinearMax, progress);
			return XP.C(linear, linear);
		}
		public void Update(XP deltaTime)
		{
			// UpdateAnimation runs in both branches, so the hide animation plays after Hide as
			// well as the show animation after Show.
			if (Visible)
			{
				showTimer.E(deltaTime, Consts.UI.Helper.AnimationDuration);
			}
			else
			{
				showTimer.dam(deltaTime, Consts.UI.Helper.AnimationDuration);
			}
			UpdateAnimation();
		}
	}
}
