/*
 * Drives an in-battle purchase panel with two confirm buttons, each carrying a currency icon and a
 * price, plus an item icon, description text, type rows and two resource-amount displays. One of
 * three F overloads fills the panel for a marketplace entry, a battle resource, or an entry with
 * an amount. Each overload sets prices, currencies, AlreadyUnlocked and _layout, then calls
 * UpdateButtons for button textures and colours and LayoutPrices to place each price pair on its
 * button. The per-frame C(XP) sizes the background according to _layout, places buttons, amount
 * displays and confirm labels, and updates the in-game currency boxes. TutorialMode must be set
 * before an F call for the prices to reflect it, because F reads it once while C reads it every
 * frame. The Setup methods forward to the F overloads, and CanAfford compares a balance with a
 * price.
 */
using System;
using System.Linq;
namespace A
{
	/// <summary>
	/// BG supplies the members used here without being defined in this class:
	/// SpritePanelBackground, BtnClose, RelatedButtons, ahq, World, SharedState, get_F and set_F.
	/// </summary>
	public sealed class VF : BG
	{
		/// <summary>
		/// Every sprite and label is created once here and held in a readonly field; the F
		/// overloads and C(XP) only reconfigure them, so a new element has to be created in this
		/// constructor. Sorting values are offsets from m_PanelSorting, and the currency boxes are
		/// the one element that subtracts from it. m_Battle, m_CommonElements and
		/// m_SharedPanelsElements are dereferenced directly and must not be null.
		/// </summary>
		public VF(Battle m_Battle, CommonElements m_CommonElements, SharedPanelsElements m_SharedPanelsElements, ShopElements m_ShopElements, int m_PanelSorting, bool IsShopMenu) : base(m_Battle, m_CommonElements, XP.C(XP.D(VQ.C(15884)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(15888)), Stage.FixNoStretch), UQ.C(3527), m_CommonElements.m_texBtnX, m_PanelSorting)
		{
			this._battle = m_Battle;
			this._texts = m_Battle.Game.SharedState.Texts;
			this._commonElements = m_CommonElements;
			this._sharedPanelsElements = m_SharedPanelsElements;
			this._shopElements = m_ShopElements;
			this._panelSorting = m_PanelSorting;

			// The Order info colour is used only when SharedState.Side equals the compared
			// constant; any other side value gets the Chaos colour. The same colour goes to both
			// amount displays and both confirm labels.
			var _fontColor = (int)this.SharedState.Side != VQ.C(15892) ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : Global.Consts.UI.FontColour.OrderMenuInfoTextColour;

			// PurchaseAmount1 and PurchaseAmount2 have not been assigned yet at this point, so
			// both displays start with 0 until SetResource is called by a resource overload of F.
			_amountDisplay1 = new PurchaseAmountDisplay(this.World, _texts, m_SharedPanelsElements.m_texBattleResourcesPics[VQ.C(15896)], m_CommonElements.FontSmall, _fontColor, PurchaseAmount1, m_PanelSorting + VQ.C(15900));
			_amountDisplay2 = new PurchaseAmountDisplay(this.World, _texts, m_SharedPanelsElements.m_texBattleResourcesPics[VQ.C(15904)], m_CommonElements.FontSmall, _fontColor, PurchaseAmount2, m_PanelSorting + VQ.C(15908));
			InGameCurrencyBoxes = new RE(m_Battle, m_CommonElements, m_SharedPanelsElements, IsShopMenu, m_PanelSorting - VQ.C(15912));

			_descriptionText = new R(this.World, m_CommonElements.FontSmall, XP.D(VQ.cte(15916)), m_PanelSorting + VQ.C(15920), (EHorizontalAlignment)VQ.C(15924));
			_descriptionText.I(ZP.D(new UnityEngine.Vector2((float)(Stage.ScreenWidth / VQ.C(15928)), (float)(Stage.ScreenHeight / VQ.C(15932)))), new ZP(XP.C(this.SpritePanelBackground.get_H(), XP.D(VQ.cte(15936))), XP.D(this.SpritePanelBackground.get_I(), XP.D(VQ.C(15940)))), string.Empty);
			_descriptionText.H(Global.Consts.UI.FontColour.OrderMoney);
			_descriptionText.set_J(XP.D(VQ.cte(15944)));
			_descriptionText.K(XP.D(VQ.cte(15948)));

			// Each pooled sprite gets its texture through set_L before N() is called on it, which
			// is the same order used later whenever a texture changes.
			_confirmButton1Sprite = m_Battle.Game.World.LabelPool.C();
			_confirmButton1Sprite.set_L(m_CommonElements.m_texBtnEmpty[VQ.C(15952)]);
			_confirmButton1Sprite.N();
			_confirmButton1Sprite.set_E(m_PanelSorting + VQ.C(15956));
			_confirmButton1Sprite.set_C(XP.D(VQ.cte(15960)));
			// Wrapping the sprite in a ZD with AE.C and adding it to RelatedButtons ties the
			// button to the base panel; the second button repeats the same steps.
			BtnConfirm1 = AE.C(_confirmButton1Sprite);
			RelatedButtons.C(BtnConfirm1);
			_confirmButton2Sprite = m_Battle.Game.World.LabelPool.C();
			_confirmButton2Sprite.set_L(m_CommonElements.m_texBtnEmpty[VQ.C(15964)]);
			_confirmButton2Sprite.N();
			_confirmButton2Sprite.set_E(m_PanelSorting + VQ.C(15968));
			_confirmButton2Sprite.set_C(XP.D(VQ.cte(15972)));
			BtnConfirm2 = AE.C(_confirmButton2Sprite);
			RelatedButtons.C(BtnConfirm2);

			_itemIcon = m_Battle.Game.World.LabelPool.C();
			_itemIcon.set_L(m_CommonElements.m_texCurrency[VQ.C(15976)]);
			_itemIcon.N();
			_itemIcon.set_E(m_PanelSorting + VQ.C(15980));
			_itemIcon.set_G(XP.D(VQ.cte(15984)));
			_currencyIcon1 = m_Battle.Game.World.LabelPool.C();
			_currencyIcon1.set_L(m_CommonElements.m_texCurrency[VQ.C(15988)]);
			_currencyIcon1.N();
			_currencyIcon1.set_E(m_PanelSorting + VQ.C(15992));
			_currencyIcon1.set_G(XP.D(VQ.cte(15996)));
			_currencyIcon2 = m_Battle.Game.World.LabelPool.C();
			_currencyIcon2.set_L(m_CommonElements.m_texCurrency[VQ.C(16000)]);
			_currencyIcon2.N();
			_currencyIcon2.set_E(m_PanelSorting + VQ.C(16004));
			_currencyIcon2.set_G(XP.D(VQ.cte(16008)));

			// Labels come from the world's Hud rather than LabelPool. Each gets its font, sorting
			// offset and colour here, while its text is only set later by an F overload.
			_confirmLabel1 = m_Battle.Game.World.Hud.C();
			_confirmLabel1.set_L(m_CommonElements.FontSmall);
			_confirmLabel1.set_E(m_PanelSorting + VQ.C(16012));
			_confirmLabel1.set_F(_fontColor);
			_confirmLabel1.set_G(XP.D(VQ.cte(16016)));
			_confirmLabel2 = m_Battle.Game.World.Hud.C();
			_confirmLabel2.set_L(m_CommonElements.FontSmall);
			_confirmLabel2.set_E(m_PanelSorting + VQ.C(16020));
			_confirmLabel2.set_F(_fontColor);
			_confirmLabel2.set_G(XP.D(VQ.cte(16024)));

			_priceText1 = m_Battle.Game.World.Hud.C();
			_priceText1.set_L(m_CommonElements.FontSmall);
			_priceText1.set_E(m_PanelSorting + VQ.C(16028));
			_priceText1.set_G(XP.D(VQ.cte(16032)));
			_priceText2 = m_Battle.Game.World.Hud.C();
			_priceText2.set_L(m_CommonElements.FontSmall);
			_priceText2.set_E(m_PanelSorting + VQ.C(16036));
			_priceText2.set_G(XP.D(VQ.cte(16040)));

			_resourceTypeIcon = m_Battle.Game.World.LabelPool.C();
			_resourceTypeIcon.set_L(m_CommonElements.m_texCurrency[VQ.C(16044)]);
			_resourceTypeIcon.N();
			_resourceTypeIcon.set_E(m_PanelSorting + VQ.C(16048));
			_resourceTypeIcon.set_G(XP.D(VQ.cte(16052)));
			_typeLabel = m_Battle.Game.World.Hud.C();
			_typeLabel.set_L(m_CommonElements.FontSmall);
			_typeLabel.set_E(m_PanelSorting + VQ.C(16056));
			// The three type-row texts use the OrderMoney colour whatever the side is, unlike the
			// confirm labels.
			_typeLabel.set_F(Global.Consts.UI.FontColour.OrderMoney);

			_amountText = m_Battle.Game.World.Hud.C();
			_amountText.set_L(m_CommonElements.FontSmall);
			_amountText.set_E(m_PanelSorting + VQ.C(16060));
			_amountText.set_F(Global.Consts.UI.FontColour.OrderMoney);
			_typeDescriptionText = m_Battle.Game.World.Hud.C();
			_typeDescriptionText.set_L(m_CommonElements.FontSmall);
			_typeDescriptionText.set_E(m_PanelSorting + VQ.C(16064));
			_typeDescriptionText.set_F(Global.Consts.UI.FontColour.OrderMoney);

			// These set_C values are only the starting ones; every F overload assigns set_C on the
			// same elements again for its own layout.
			_currencyIcon1.set_C(XP.D(VQ.cte(16068)));
			_currencyIcon2.set_C(XP.D(VQ.cte(16072)));
			_resourceTypeIcon.set_C(XP.D(VQ.cte(16076)));
			_typeLabel.set_C(XP.D(VQ.cte(16080)));
			_amountText.set_C(XP.D(VQ.cte(16084)));
			_typeDescriptionText.set_C(XP.D(VQ.cte(16088)));

			// Both positions share a first coordinate derived from ScreenWidth and differ only in
			// the constant used for the second coordinate.
			this.VisiblePanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(16092)), XP.C(XP.D(VQ.C(16096)), Stage.FixY));
			this.HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth / VQ.C(16100)), XP.C(XP.D(VQ.C(16104)), Stage.FixY));

			// The panel starts at HiddenPanelPos.
			this.set_F(this.HiddenPanelPos);
			return;
		}

		/// <summary>
		/// Written only by the F overloads. The two resource overloads overwrite it with a
		/// constant, so an entry from an earlier call does not stay in it.
		/// </summary>
		public EMarketplaceItem UnlockedItem
		{
			get
			{
				return this._unlockedItem;
			}
			private set
			{
				this._unlockedItem = value;
				return;
			}
		}
		/// <summary>
		/// F(TJ) sets this to a constant; the other overloads take it from the argument or from
		/// item.ItemResource.
		/// </summary>
		public EBattleResource PurchasedResource
		{
			get
			{
				return this._purchasedResource;
			}
			private set
			{
				this._purchasedResource = value;
				return;
			}
		}
		/// <summary>
		/// For the PK branch of F(TJ), this is _spell.get_G() while the item is not yet Available
		/// and SpellEnablePrice once it is.
		/// </summary>
		public int Price1
		{
			get
			{
				return this._price1;
			}
			private set
			{
				this._price1 = value;
				return;
			}
		}
		/// <summary>
		/// UpdateButtons chooses the currency icon texture by whether this equals
		/// default(ECurrency), and the price colour by comparing it with a constant. Every F
		/// overload assigns both currencies before it calls UpdateButtons.
		/// </summary>
		public ECurrency Currency1
		{
			get
			{
				return this._currency1;
			}
			private set
			{
				this._currency1 = value;
				return;
			}
		}
		public ECurrency Currency2
		{
			get
			{
				return this._currency2;
			}
			private set
			{
				this._currency2 = value;
				return;
			}
		}
		/// <summary>
		/// Outside tutorial mode, F(TJ) derives this from Price1 and TryPriceMultiplier. The
		/// resource overloads read it from the per-resource constants.
		/// </summary>
		public int Price2
		{
			get
			{
				return this._price2;
			}
			private set
			{
				this._price2 = value;
				return;
			}
		}
		/// <summary>
		/// Only the resource overloads assign the two amounts. F(TJ) leaves them as they were and
		/// sets only the displays' Visible flags.
		/// </summary>
		public int PurchaseAmount1
		{
			get
			{
				return this._purchaseAmount1;
			}
			private set
			{
				this._purchaseAmount1 = value;
				return;
			}
		}
		public int PurchaseAmount2
		{
			get
			{
				return this._purchaseAmount2;
			}
			private set
			{
				this._purchaseAmount2 = value;
				return;
			}
		}
		/// <summary>
		/// Placed every frame in C(XP); its Entity is the anchor that LayoutPrices, the first
		/// amount display and the first confirm label are positioned from.
		/// </summary>
		public ZD BtnConfirm1
		{
			get
			{
				return this._btnConfirm1;
			}
			private set
			{
				this._btnConfirm1 = value;
				return;
			}
		}
		public ZD BtnConfirm2
		{
			get
			{
				return this._btnConfirm2;
			}
			private set
			{
				this._btnConfirm2 = value;
				return;
			}
		}
		/// <summary>
		/// This is the only property with a public setter. F(TJ) reads it once for Price2 and the
		/// second price text, UpdateButtons reads it for the first button, and C(XP) reads it every
		/// frame for the close button.
		/// </summary>
		public bool TutorialMode
		{
			get
			{
				return this._tutorialMode;
			}
			set
			{
				this._tutorialMode = value;
				return;
			}
		}
		/// <summary>
		/// C(XP) passes BattleGUI.M() to it through set_E, then calls its F with the frame's
		/// elapsed value after the panel's own layout is done.
		/// </summary>
		public RE InGameCurrencyBoxes
		{
			get
			{
				return this._inGameCurrencyBoxes;
			}
			private set
			{
				this._inGameCurrencyBoxes = value;
				return;
			}
		}
		/// <summary>
		/// Only F(TJ) derives this from data, from the item's Available flag in the PK branch;
		/// everywhere else it is a constant. It chooses the first label's text, the branch for the
		/// second button in UpdateButtons, and BtnConfirm1's first coordinate in C(XP).
		/// </summary>
		public bool AlreadyUnlocked
		{
			get
			{
				return this._alreadyUnlocked;
			}
			private set
			{
				this._alreadyUnlocked = value;
				return;
			}
		}

		/// <summary>
		/// Reads TutorialMode, AlreadyUnlocked, Currency1 and Currency2, so it has to run after all
		/// four are set; every F overload calls it after assigning them. Between tutorial and
		/// normal mode, the first button changes texture, colour and its set_C flag.
		/// </summary>
		private void UpdateButtons()
		{
			if (!this.TutorialMode)
			{
				this._confirmButton1Sprite.set_L(this._commonElements.m_texBtnEmpty[VQ.C(15272)]);
				// One texture index is used when Currency1 is default(ECurrency) and another
				// otherwise; the tutorial branch below uses its own pair of indices.
				this._currencyIcon1.set_L(this._commonElements.m_texCurrency[(this.Currency1 != default(ECurrency)) ? VQ.C(15280) : VQ.C(15276)]);
				// The diamonds colour is used only when the currency equals the compared constant,
				// and the gold colour otherwise.
				this._priceText1.set_F(((int)this.Currency1 != VQ.C(15284)) ? Global.Consts.UI.FontColour.OrderGoldCurrency : Global.Consts.UI.FontColour.OrderDiamondsCurrency);
				this.BtnConfirm1.set_C(VQ.C(15288) != 0);
			}
			else
			{
				this._confirmButton1Sprite.set_L(this._commonElements.m_texBtnEmptyDisabled[VQ.C(15292)]);
				this._currencyIcon1.set_L(this._commonElements.m_texCurrency[(this.Currency1 != default(ECurrency)) ? VQ.C(15300) : VQ.C(15296)]);
				// In tutorial mode the price colour is the disabled gold one for any currency.
				this._priceText1.set_F(Global.Consts.UI.FontColour.OrderGoldCurrencyDisabled);
				this.BtnConfirm1.set_C(VQ.C(15304) != 0);
			}
			this._confirmButton1Sprite.N();
			this._currencyIcon1.N();

			// The unlocked branch changes only the set_C values and E on the second button, so its
			// texture, icon texture and price colour remain as last set.
			if (this.AlreadyUnlocked)
			{
				this._confirmButton2Sprite.set_C(XP.D(VQ.C(15308)));
				this._currencyIcon2.set_C(XP.D(VQ.C(15312)));
				this._priceText2.set_C(XP.D(VQ.C(15316)));
				this.BtnConfirm2.E(XP.D(VQ.C(15320)));
				this.BtnConfirm2.set_C(VQ.C(15324) != 0);
			}
			else
			{
				this._confirmButton2Sprite.set_C(XP.D(VQ.C(15328)));
				this._currencyIcon2.set_C(XP.D(VQ.C(15332)));
				this._priceText2.set_C(XP.D(VQ.C(15336)));
				this.BtnConfirm2.E(XP.D(VQ.C(15340)));
				this._confirmButton2Sprite.set_L(this._commonElements.m_texBtnEmpty[VQ.C(15344)]);
				this._currencyIcon2.set_L(this._commonElements.m_texCurrency[(this.Currency2 != default(ECurrency)) ? VQ.C(15352) : VQ.C(15348)]);
				this._priceText2.set_F(((int)this.Currency2 != VQ.C(15356)) ? Global.Consts.UI.FontColour.OrderGoldCurrency : Global.Consts.UI.FontColour.OrderDiamondsCurrency);
				this.BtnConfirm2.set_C(VQ.C(15360) != 0);
			}
			this._confirmButton2Sprite.N();
			this._currencyIcon2.N();
		}
		/// <summary>
		/// Fills the panel for a marketplace entry. It derives the unlock type with
		/// Marketplace.cxs, chooses prices by branch, sets _layout and runs UpdateButtons, then
		/// sets the texts, icon and title. It ends with LayoutPrices, which reads the measured
		/// price texts.
		/// </summary>
		public void F(TJ item)
		{
			this.UnlockedItem = item.get_C();
			this.PurchasedResource = (EBattleResource)VQ.C(15364);
			var _unlockType = Marketplace.cxs(item.get_C());
			var _temp = new GJ(this._texts, item.get_C());
			// The flag is a fixed constant for the first compared unlock type; for any other type
			// it is true only when the type equals the second compared value.
			var _is_resource = (int)_unlockType == VQ.C(15368) ? VQ.C(15376) != 0 : (int)_unlockType == VQ.C(15372);

			if (_is_resource)
			{
				// The ItemManager result is cast directly to PK, so any entry reaching this branch
				// must map to a PK; any other type throws InvalidCastException.
				var _spell = (PK)this.SharedState.ItemManager.C(item.get_C());

				this.AlreadyUnlocked = _spell.Available;
				// For example, an entry that is not yet Available shows _spell.get_G() on the
				// first button, and its first label uses key UQ.C(10502). Once Available, the
				// button shows SpellEnablePrice and the label uses UQ.C(10473).
				this.Price1 = !this.AlreadyUnlocked ? _spell.get_G() : Global.Consts.Battle.InGamePurchases.SpellEnablePrice;
				this.Price2 = Global.Consts.Battle.InGamePurchases.SpellTryPrice;
			}
			else
			{
				this.Price1 = _temp.bdj;
				// In tutorial mode, Price2 is a constant and the second price text shows a
				// translated string instead of the number.
				this.Price2 = !this.TutorialMode ? CQ.D(XP.C(XP.D(this.Price1), Global.Consts.Battle.InGamePurchases.TryPriceMultiplier)) : VQ.C(15380);
				this.AlreadyUnlocked = VQ.C(15384) != 0;
			}
			// Both currencies are constants for entries, whichever branch ran.
			this.Currency1 = (ECurrency)VQ.C(15388);
			this.Currency2 = (ECurrency)VQ.C(15392);

			this._amountDisplay1.Visible = VQ.C(15396) != 0;
			this._amountDisplay2.Visible = VQ.C(15400) != 0;

			this._layout = (PanelLayout)VQ.C(15404);
			this.UpdateButtons();
			// Q.P is built from the texts, the side and the item, and its get_C() supplies the
			// description text set on the next line.
			var _temp2 = new Q.P(this.SharedState.Texts, this.SharedState.Side, item.get_C());

			this._descriptionText.H(_temp2.get_C());
			this._currencyIcon1.set_C(XP.D(VQ.cte(15408)));
			this._confirmLabel1.set_C(XP.D(VQ.cte(15412)));
			this._confirmLabel2.set_C(XP.D(this.AlreadyUnlocked ? VQ.C(15416) : VQ.C(15420)));
			this._resourceTypeIcon.set_C(XP.D(VQ.cte(15424)));
			this._typeLabel.set_C(XP.D(VQ.cte(15428)));
			this._amountText.set_C(XP.D(VQ.cte(15432)));
			this._typeDescriptionText.set_C(XP.D(VQ.cte(15436)));
			// Entries of the resource kind use the entry's own sprite texture; all other entries
			// take theirs from Shop.F over the shop item pictures.
			this._itemIcon.set_L(_is_resource ? item.Sprite.Texture : Shop.F(this._shopElements.m_texShopItemPics, item.get_C(), VQ.C(15440) != 0));
			this._itemIcon.N();
			this._itemIcon.set_G(XP.D(_is_resource ? VQ.cte(15444) : VQ.cte(15448)));

			// The title is GJ's bcw for non-resource entries, and otherwise the text returned by
			// GetItemDescription.
			this.set_F(!_is_resource ? _temp.bcw : this.GetItemDescription(item.get_C()));

			this._confirmLabel1.set_L(this.AlreadyUnlocked ? this._texts.C(UQ.C(10473)) : this._texts.C(UQ.C(10502)));
			this._confirmLabel1.Q();
			// This one value is shared by both label checks below.
			var _temp3 = XP.D(VQ.cte(15452));
			// When XP.H holds between the label's H combined with _temp3 and a value built from
			// the button entity's H and the label's G, the label's H is reset from those button
			// values and _temp3. The second label gets the same treatment.
			if (XP.H(XP.D(this._confirmLabel1.get_H(), _temp3), XP.D(this.BtnConfirm1.Entity.get_H(), this._confirmLabel1.get_G())))
			{
				this._confirmLabel1.set_H(XP.C(XP.D(this.BtnConfirm1.Entity.get_H(), this._confirmLabel1.get_G()), _temp3));
			}

			this._confirmLabel2.set_L(this._texts.C(UQ.C(10537)));
			this._confirmLabel2.Q();
			if (XP.H(XP.D(this._confirmLabel2.get_H(), _temp3), XP.D(this.BtnConfirm2.Entity.get_H(), this._confirmLabel2.get_G())))
			{
				this._confirmLabel2.set_H(XP.C(XP.D(this.BtnConfirm2.Entity.get_H(), this._confirmLabel2.get_G()), _temp3));
			}

			// The strings are assigned and Q() is called before LayoutPrices runs, because
			// LayoutPrices reads the texts' H and G.
			this._priceText1.set_L(this.Price1.ToString());
			this._priceText1.Q();
			this._priceText2.set_L(!this.TutorialMode ? this.Price2.ToString() : this.SharedState.Texts.C(UQ.C(10552)));
			this._priceText2.Q();

			this.LayoutPrices();

			return;
		}
		/// <summary>
		/// Resolves the key from GetItemDescriptionKey through _texts. For an item without a key,
		/// the empty string is what gets passed to _texts.C.
		/// </summary>
		private string GetItemDescription(EMarketplaceItem item)
		{
			var _temp = this.GetItemDescriptionKey(item);
			return this._texts.C(_temp);
		}
		private string GetItemDescriptionKey(EMarketplaceItem item)
		{
			// The item's value is shifted by a constant offset. Offsets 0 to 7 and 16 to 23 have
			// keys, and any other offset, including 8 to 15 and negative ones, returns
			// string.Empty. For example, an item at offset 17 yields UQ.C(8924).
			switch ((int)item - VQ.C(15456))
			{
				case 0: return UQ.C(8723);
				case 1: return UQ.C(8665);
				case 2: return UQ.C(8746);
				case 3: return UQ.C(8688);
				case 4: return UQ.C(8617);
				case 5: return UQ.C(8573);
				case 6: return UQ.C(8596);
				case 7: return UQ.C(8636);
				case 16: return UQ.C(8899);
				case 17: return UQ.C(8924);
				case 18: return UQ.C(8966);
				case 19: return UQ.C(8943);
				case 20: return UQ.C(8777);
				case 21: return UQ.C(8806);
				case 22: return UQ.C(8870);
				case 23: return UQ.C(8835);
				default: return string.Empty;
			}
		}
		/// <summary>
		/// Fills the panel for buying a battle resource. It reads two prices and two amounts for
		/// that resource from InGamePurchases, updates the amount displays, texts and buttons, and
		/// then runs LayoutPrices.
		/// </summary>
		public void F(EBattleResource resource)
		{
			this.AlreadyUnlocked = VQ.C(15460) != 0;
			this.Currency1 = (ECurrency)VQ.C(15464);
			this.Currency2 = (ECurrency)VQ.C(15468);
			this.PurchasedResource = resource;
			this.UnlockedItem = (EMarketplaceItem)VQ.C(15472);
			var _temp = string.Empty;
			this._layout = (PanelLayout)VQ.C(15476);

			// Only OrderFood, ChaosFood, Faith and Rage have cases. Any other value leaves the
			// title, icon, prices and amounts from the previous call, and _temp stays empty.
			switch (resource)
			{
				// The two food cases share the title key, icon and description key, and differ
				// only in which constant set they read.
				case EBattleResource.OrderFood:
				{
					this.set_F(this._texts.C(UQ.C(10561)));
					this._itemIcon.set_L(this._battle.m_texBigResourceFood);
					this.Price1 = Global.Consts.Battle.InGamePurchases.OrderFood.Price1;
					this.Price2 = Global.Consts.Battle.InGamePurchases.OrderFood.Price2;
					this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.OrderFood.Units1;
					this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.OrderFood.Units2;
					_temp = this._texts.C(UQ.C(5397));
				}
				break;
				case EBattleResource.ChaosFood:
				{
					this.set_F(this._texts.C(UQ.C(10561)));
					this._itemIcon.set_L(this._battle.m_texBigResourceFood);
					this.Price1 = Global.Consts.Battle.InGamePurchases.ChaosFood.Price1;
					this.Price2 = Global.Consts.Battle.InGamePurchases.ChaosFood.Price2;
					this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.ChaosFood.Units1;
					this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.ChaosFood.Units2;
					_temp = this._texts.C(UQ.C(5397));
				}
				break;
				case EBattleResource.Faith:
				{
					this.set_F(this._texts.C(UQ.C(10576)));
					this._itemIcon.set_L(this._battle.m_texBigResourceSpell);
					this.Price1 = Global.Consts.Battle.InGamePurchases.Faith.Price1;
					this.Price2 = Global.Consts.Battle.InGamePurchases.Faith.Price2;
					this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.Faith.Units1;
					this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.Faith.Units2;
					_temp = this._texts.C(UQ.C(5428));
				}
				break;
				case EBattleResource.Rage:
				{
					this.set_F(this._texts.C(UQ.C(10593)));
					this._itemIcon.set_L(this._battle.m_texBigResourceSpell);
					this.Price1 = Global.Consts.Battle.InGamePurchases.Rage.Price1;
					this.Price2 = Global.Consts.Battle.InGamePurchases.Rage.Price2;
					this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.Rage.Units1;
					this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.Rage.Units2;
					_temp = this._texts.C(UQ.C(6188));
				}
				break;
			}

			// The resource pictures array is indexed by the enum's integer value, so resource must
			// lie within the array's bounds.
			this._amountDisplay1.SetResource(this._sharedPanelsElements.m_texBattleResourcesPics[(int)resource], this.PurchaseAmount1);
			this._amountDisplay2.SetResource(this._sharedPanelsElements.m_texBattleResourcesPics[(int)resource], this.PurchaseAmount2);
			this._amountDisplay1.Visible = VQ.C(15480) != 0;
			this._amountDisplay2.Visible = VQ.C(15484) != 0;

			this._currencyIcon1.set_C(XP.D(VQ.cte(15488)));
			this._currencyIcon2.set_C(XP.D(VQ.cte(15492)));
			this._confirmLabel1.set_C(XP.D(VQ.cte(15496)));
			this._confirmLabel2.set_C(XP.D(VQ.cte(15500)));
			this._resourceTypeIcon.set_C(XP.D(VQ.cte(15504)));
			this._typeLabel.set_C(XP.D(VQ.cte(15508)));
			this._amountText.set_C(XP.D(VQ.cte(15512)));
			this._typeDescriptionText.set_C(XP.D(VQ.cte(15516)));

			// _temp, the per-resource description, goes to _descriptionText; it is empty for a
			// resource outside the four cases.
			this._descriptionText.H(_temp);
			this._priceText1.set_L(this.Price1.ToString());
			this._priceText1.Q();
			this._priceText2.set_L(this.Price2.ToString());
			this._priceText2.Q();

			// UpdateButtons runs after the price texts are set and before LayoutPrices, so the
			// currency icon textures are in place when LayoutPrices reads their sizes.
			this.UpdateButtons();

			this._itemIcon.N();
			this._itemIcon.set_G(XP.D(VQ.cte(15520)));

			this.LayoutPrices();

			return;
		}
		/// <summary>
		/// Does the same as the resource overload, but takes the resource from item.ItemResource,
		/// clears the description, and fills the type rows from amount and the entry's unlock type.
		/// </summary>
		public void F(TJ item, int amount)
		{
			this.AlreadyUnlocked = VQ.C(15524) != 0;
			this.Currency1 = (ECurrency)VQ.C(15528);
			this.Currency2 = (ECurrency)VQ.C(15532);
			this.PurchasedResource = item.ItemResource;
			this.UnlockedItem = (EMarketplaceItem)VQ.C(15536);
			this._layout = (PanelLayout)VQ.C(15540);

			// Unlike the resource overload, no case here sets a description text, because
			// _descriptionText is cleared below.
			switch (this.PurchasedResource)
			{
				case EBattleResource.OrderFood:
				{
					this.set_F(this._texts.C(UQ.C(10561)));
					this._itemIcon.set_L(this._battle.m_texBigResourceFood);
					this.Price1 = Global.Consts.Battle.InGamePurchases.OrderFood.Price1;
					this.Price2 = Global.Consts.Battle.InGamePurchases.OrderFood.Price2;
					this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.OrderFood.Units1;
					this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.OrderFood.Units2;
				}
				break;
				case EBattleResource.ChaosFood:
				{
					this.set_F(this._texts.C(UQ.C(10561)));
					this._itemIcon.set_L(this._battle.m_texBigResourceFood);
					this.Price1 = Global.Consts.Battle.InGamePurchases.ChaosFood.Price1;
					this.Price2 = Global.Consts.Battle.InGamePurchases.ChaosFood.Price2;
					this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.ChaosFood.Units1;
					this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.ChaosFood.Units2;
				}
				break;
				case EBattleResource.Faith:
				{
					this.set_F(this._texts.C(UQ.C(10576)));
					this._itemIcon.set_L(this._battle.m_texBigResourceSpell);
					this.Price1 = Global.Consts.Battle.InGamePurchases.Faith.Price1;
					this.Price2 = Global.Consts.Battle.InGamePurchases.Faith.Price2;
					this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.Faith.Units1;
					this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.Faith.Units2;
				}
				break;
				case EBattleResource.Rage:
				{
					this.set_F(this._texts.C(UQ.C(10593)));
					this._itemIcon.set_L(this._battle.m_texBigResourceSpell);
					this.Price1 = Global.Consts.Battle.InGamePurchases.Rage.Price1;
					this.Price2 = Global.Consts.Battle.InGamePurchases.Rage.Price2;
					this.PurchaseAmount1 = Global.Consts.Battle.InGamePurchases.Rage.Units1;
					this.PurchaseAmount2 = Global.Consts.Battle.InGamePurchases.Rage.Units2;
				}
				break;
			}

			this._amountDisplay1.SetResource(this._sharedPanelsElements.m_texBattleResourcesPics[(int)this.PurchasedResource], this.PurchaseAmount1);
			this._amountDisplay2.SetResource(this._sharedPanelsElements.m_texBattleResourcesPics[(int)this.PurchasedResource], this.PurchaseAmount2);
			this._amountDisplay1.Visible = VQ.C(15544) != 0;
			this._amountDisplay2.Visible = VQ.C(15548) != 0;

			this._descriptionText.H(string.Empty);
			this._currencyIcon1.set_C(XP.D(VQ.cte(15552)));
			this._currencyIcon2.set_C(XP.D(VQ.cte(15556)));
			this._confirmLabel1.set_C(XP.D(VQ.cte(15560)));
			this._confirmLabel2.set_C(XP.D(VQ.cte(15564)));
			this._resourceTypeIcon.set_C(XP.D(VQ.cte(15568)));
			this._typeLabel.set_C(XP.D(VQ.cte(15572)));
			this._amountText.set_C(XP.D(VQ.cte(15576)));
			this._typeDescriptionText.set_C(XP.D(VQ.cte(15580)));

			// The label text is the translated key followed by UQ.C(3527), the same suffix passed
			// to the base constructor and used by the amount displays' labels.
			this._typeLabel.set_L(string.Concat(this._texts.C(UQ.C(10608)), UQ.C(3527)));
			this._typeLabel.Q();
			this._resourceTypeIcon.set_L(this._sharedPanelsElements.m_texBattleResourcesPics[(int)this.PurchasedResource]);
			this._resourceTypeIcon.N();
			this._resourceTypeIcon.set_G(XP.D(VQ.cte(15584)));

			// The unlock type is shifted by an offset. Offset 2 gets UQ.C(10623), offset 0 gets
			// UQ.C(10666), and offsets 1 and 3 share UQ.C(10711); any other offset leaves _temp2
			// empty.
			var _temp = Marketplace.cxs(item.get_C());
			var _temp2 = string.Empty;

			switch ((int)_temp - VQ.C(15588))
			{
				case 2: _temp2 = this._texts.C(UQ.C(10623)); break;
				case 0: _temp2 = this._texts.C(UQ.C(10666)); break;
				case 1:
				case 3: _temp2 = this._texts.C(UQ.C(10711)); break;
			}

			this._typeDescriptionText.set_L(_temp2);
			// When the looked-up text starts with the UQ.C(8211) marker, the marker is moved
			// behind the amount and the description keeps the rest, cut at a fixed index and
			// trimmed. For example, an amount of 3 becomes "3" followed by the marker. Otherwise
			// the amount and the text are shown unchanged.
			if (_temp2.StartsWith(UQ.C(8211)))
			{
				this._amountText.set_L(string.Concat(amount.ToString(), UQ.C(8211)));
				this._typeDescriptionText.set_L(_temp2.Substring(VQ.C(15592)).Trim());
			}
			else
			{
				this._amountText.set_L(amount.ToString());
				this._typeDescriptionText.set_L(_temp2);
			}
			// Q() is called after each text change so that the TypeDetails layout in C(XP) reads
			// the current sizes.
			this._amountText.Q();
			this._typeDescriptionText.Q();

			this._priceText1.set_L(this.Price1.ToString());
			this._priceText1.Q();
			this._priceText2.set_L(this.Price2.ToString());
			this._priceText2.Q();

			this.UpdateButtons();

			this._itemIcon.N();
			this._itemIcon.set_G(XP.D(VQ.cte(15596)));

			this.LayoutPrices();

			return;
		}

		/// <summary>
		/// For each button, combines the currency icon's H and G, a constant gap, and the price
		/// text's H and G into one total. It then sets each element's D from the button entity's D
		/// plus an offset built from its own size and that total, and registers both elements with
		/// ahq, alone and together with the button entity.
		/// </summary>
		private void LayoutPrices()
		{
			var _temp = XP.C(this._currencyIcon1.get_H(), this._currencyIcon1.get_G());
			var _temp2 = XP.C(XP.D(VQ.C(15600)), Stage.FixNoStretch);
			var _temp3 = XP.C(this._priceText1.get_H(), this._priceText1.get_G());
			var _temp4 = XP.E(XP.E(_temp, _temp2), _temp3);

			// Both offsets depend on the same total, so a longer price string moves the icon as
			// well as the text.
			this._currencyIcon1.set_D(ZP.L(this.BtnConfirm1.Entity.get_D(), new ZP(XP.D(XP.F(_temp, _temp4), XP.D(VQ.C(15604))), XP.C(XP.D(VQ.C(15608)), Stage.FixNoStretch))));
			this._priceText1.set_D(ZP.L(this.BtnConfirm1.Entity.get_D(), new ZP(XP.D(XP.F(_temp4, _temp3), XP.D(VQ.C(15612))), XP.C(XP.D(VQ.C(15616)), Stage.FixNoStretch))));
			this.ahq.C(this._currencyIcon1);
			this.ahq.C(this._priceText1);
			this.ahq.C(this._currencyIcon1, this.BtnConfirm1.Entity);
			this.ahq.C(this._priceText1, this.BtnConfirm1.Entity);

			var _temp5 = XP.C(this._currencyIcon2.get_H(), this._currencyIcon2.get_G());
			var _temp6 = XP.C(XP.D(VQ.C(15620)), Stage.FixNoStretch);
			var _temp7 = XP.C(this._priceText2.get_H(), this._priceText2.get_G());
			var _temp8 = XP.E(XP.E(_temp5, _temp6), _temp7);

			// For the second pair, ahq.C is called on each element before its position is set,
			// while the first pair calls it afterwards; in both pairs the calls that pass the
			// button entity come last.
			this.ahq.C(this._currencyIcon2);
			this.ahq.C(this._priceText2);
			this._currencyIcon2.set_D(ZP.L(this.BtnConfirm2.Entity.get_D(), new ZP(XP.D(XP.F(_temp5, _temp8), XP.D(VQ.C(15624))), XP.C(XP.D(VQ.C(15628)), Stage.FixNoStretch))));
			this._priceText2.set_D(ZP.L(this.BtnConfirm2.Entity.get_D(), new ZP(XP.D(XP.F(_temp8, _temp7), XP.D(VQ.C(15632))), XP.C(XP.D(VQ.C(15636)), Stage.FixNoStretch))));
			this.ahq.C(this._currencyIcon2, this.BtnConfirm2.Entity);
			this.ahq.C(this._priceText2, this.BtnConfirm2.Entity);

			return;
		}

		/// <summary>
		/// Per-frame update. base.C runs first, and then the layout chosen by the last F call is
		/// applied. Because positions are recomputed here every frame, changes that F makes to
		/// texts or icons take effect on the next call.
		/// </summary>
		public override void C(XP elapsed)
		{
			base.C(elapsed);

			this.InGameCurrencyBoxes.set_E(this._battle.BattleGUI.M());

			// The close button follows TutorialMode every frame, and set_C receives true exactly
			// when the flag as 0 or 1 equals the compared constant.
			this.BtnClose.E(XP.D(this.TutorialMode ? VQ.C(15664) : VQ.C(15668)));
			this.BtnClose.set_C((this.TutorialMode ? 1 : 0) == VQ.C(15672));

			// These starting values hold only where a case below does not replace them:
			// TypeDetails replaces the three width values, and every case replaces
			// _item_description_x.
			var _resource_icon_x = XP.C(XP.D(VQ.cte(15676)), Stage.FixX);
			var _type_description_x = XP.C(XP.D(VQ.cte(15680)), Stage.FixX);
			var _item_description_x = XP.D(VQ.C(15684));
			var _ingame_currency_icon_size = XP.C(this._itemIcon.get_H(), this._itemIcon.get_G());
			var _total_width_1 = XP.D(VQ.C(15688));
			var _total_width_2 = XP.D(VQ.C(15692));
			var _largest_width = XP.D(VQ.C(15696));

			// Each case passes new values to SpritePanelBackground's set_H and set_I and calls
			// cvd, so the base elements follow the new size, and then positions the item icon and
			// the texts from it.
			switch (this._layout)
			{
				case PanelLayout.Description:
				{
					// _temp is built from _descriptionText.L(), its FontScale and its H, and it is
					// one term in the background's new H.
					var _temp = XP.C(XP.C(this._descriptionText.L(), this._descriptionText.FontScale), this._descriptionText.get_H());

					this.SpritePanelBackground.set_H(XP.E(XP.E(XP.E(XP.E(XP.C(_resource_icon_x, XP.D(VQ.C(15700))), _ingame_currency_icon_size), _resource_icon_x), _temp), XP.C(_resource_icon_x, XP.D(VQ.C(15704)))));
					this.SpritePanelBackground.set_I(XP.C(XP.D(VQ.C(15708)), Stage.FixNoStretch));
					this.cvd();

					_item_description_x = XP.D(this.SpritePanelBackground.get_H(), XP.D(VQ.C(15712)));
					this._itemIcon.set_D(ZP.L(this.SpritePanelBackground.get_D(), new ZP(XP.E(XP.E(XP.D(_item_description_x), XP.C(_resource_icon_x, XP.D(VQ.C(15716)))), XP.D(_ingame_currency_icon_size, XP.D(VQ.C(15720)))), XP.C(XP.D(VQ.C(15724)), Stage.FixNoStretch))));
					this._descriptionText.set_I(ZP.L(this._itemIcon.get_D(), new ZP(XP.E(XP.D(_ingame_currency_icon_size, XP.D(VQ.C(15728))), _resource_icon_x), XP.C(XP.D(VQ.C(15732)), Stage.FixNoStretch))));
				}
				break;
				// Takes the same steps as Description, using its own constants.
				case PanelLayout.SecondaryDescription:
				{
					var _temp = XP.C(XP.C(this._descriptionText.L(), this._descriptionText.FontScale), this._descriptionText.get_H());

					this.SpritePanelBackground.set_H(XP.E(XP.E(XP.E(XP.E(XP.C(_resource_icon_x, XP.D(VQ.C(15736))), _ingame_currency_icon_size), _resource_icon_x), _temp), XP.C(_resource_icon_x, XP.D(VQ.C(15740)))));
					this.SpritePanelBackground.set_I(XP.C(XP.D(VQ.C(15744)), Stage.FixNoStretch));
					this.cvd();

					_item_description_x = XP.D(this.SpritePanelBackground.get_H(), XP.D(VQ.C(15748)));
					this._itemIcon.set_D(ZP.L(this.SpritePanelBackground.get_D(), new ZP(XP.E(XP.E(XP.D(_item_description_x), XP.C(_resource_icon_x, XP.D(VQ.C(15752)))), XP.D(_ingame_currency_icon_size, XP.D(VQ.C(15756)))), XP.C(XP.D(VQ.C(15760)), Stage.FixNoStretch))));
					this._descriptionText.set_I(ZP.L(this._itemIcon.get_D(), new ZP(XP.E(XP.D(_ingame_currency_icon_size, XP.D(VQ.C(15764))), _resource_icon_x), XP.C(XP.D(VQ.C(15768)), Stage.FixNoStretch))));
				}
				break;
				// Two rows are measured: the type label, resource icon, gap and amount text make
				// one total, and the type description makes the other. XP.H chooses which total
				// feeds the background's H. The item icon here is anchored on get_F() instead of
				// the background's D, and each text is chained from the element placed before it.
				case PanelLayout.TypeDetails:
				{
					var _max1 = XP.C(this._typeLabel.get_H(), this._typeLabel.get_G());
					var _max2 = XP.C(this._resourceTypeIcon.get_H(), this._resourceTypeIcon.get_G());
					var _max3 = XP.C(this._amountText.get_H(), this._amountText.get_G());
					var _max4 = XP.C(this._typeDescriptionText.get_H(), this._typeDescriptionText.get_G());

					_total_width_1 = XP.E(XP.E(XP.E(_max1, _max2), _type_description_x), _max3);
					_total_width_2 = _max4;
					_largest_width = XP.H(_total_width_1, _total_width_2) ? _total_width_1 : _total_width_2;

					this.SpritePanelBackground.set_H(XP.E(XP.E(XP.E(XP.E(XP.C(_resource_icon_x, XP.D(VQ.C(15772))), _ingame_currency_icon_size), _resource_icon_x), _largest_width), XP.C(_resource_icon_x, XP.D(VQ.C(15776)))));
					this.SpritePanelBackground.set_I(XP.C(XP.D(VQ.C(15780)), Stage.FixNoStretch));
					this.cvd();

					_item_description_x = XP.D(this.SpritePanelBackground.get_H(), XP.D(VQ.C(15784)));
					this._itemIcon.set_D(ZP.L(this.get_F(), new ZP(XP.E(XP.E(XP.D(_item_description_x), XP.C(_resource_icon_x, XP.D(VQ.C(15788)))), XP.D(_ingame_currency_icon_size, XP.D(VQ.C(15792)))), XP.C(XP.D(VQ.C(15796)), Stage.FixNoStretch))));
					this._typeLabel.set_D(ZP.L(this._itemIcon.get_D(), new ZP(XP.E(XP.E(XP.D(_ingame_currency_icon_size, XP.D(VQ.C(15800))), _resource_icon_x), XP.D(_max1, XP.D(VQ.C(15804)))), XP.C(XP.D(VQ.C(15808)), Stage.FixNoStretch))));
					this._resourceTypeIcon.set_D(ZP.L(this._typeLabel.get_D(), new ZP(XP.E(XP.D(_max1, XP.D(VQ.C(15812))), XP.D(_max2, XP.D(VQ.C(15816)))), XP.C(XP.D(VQ.C(15820)), Stage.FixNoStretch))));
					this._amountText.set_D(ZP.L(this._resourceTypeIcon.get_D(), new ZP(XP.E(XP.E(XP.D(_max2, XP.D(VQ.C(15824))), _type_description_x), XP.D(_max3, XP.D(VQ.C(15828)))), XP.C(XP.D(VQ.C(15832)), Stage.FixNoStretch))));
					this._typeDescriptionText.set_D(ZP.L(this._itemIcon.get_D(), new ZP(XP.E(XP.E(XP.D(_ingame_currency_icon_size, XP.D(VQ.C(15836))), _resource_icon_x), XP.D(_max4, XP.D(VQ.C(15840)))), XP.C(XP.D(VQ.C(15844)), Stage.FixNoStretch))));
				}
				break;
			}

			// BtnConfirm1's first coordinate comes from the background's H while the item is not
			// unlocked, and is a constant once AlreadyUnlocked is true. Its second coordinate, and
			// both of BtnConfirm2's, come from the background.
			var _temp2 = !this.AlreadyUnlocked ? XP.D(XP.D(this.SpritePanelBackground.get_H()), XP.D(VQ.C(15852))) : XP.D(VQ.C(15848));

			this.BtnConfirm1.C(ZP.L(this.get_F(), new ZP(_temp2, XP.D(this.SpritePanelBackground.get_I(), XP.D(VQ.C(15856))))));
			this.BtnConfirm1.D();
			this.BtnConfirm2.C(ZP.L(this.get_F(), new ZP(XP.D(this.SpritePanelBackground.get_H(), XP.D(VQ.C(15860))), XP.D(this.SpritePanelBackground.get_I(), XP.D(VQ.C(15864))))));
			this.BtnConfirm2.D();

			// Each confirm label is placed at its amount display's position, which is taken from
			// the button entity placed just above; assigning Position also lays out the display's
			// three parts again.
			this._amountDisplay1.Position = ZP.L(this.BtnConfirm1.Entity.get_D(), new ZP(XP.D(VQ.C(15868)), XP.C(XP.D(VQ.C(15872)), Stage.FixNoStretch)));
			this._confirmLabel1.set_D(this._amountDisplay1.Position);
			this._amountDisplay2.Position = ZP.L(this.BtnConfirm2.Entity.get_D(), new ZP(XP.D(VQ.C(15876)), XP.C(XP.D(VQ.C(15880)), Stage.FixNoStretch)));
			this._confirmLabel2.set_D(this._amountDisplay2.Position);

			// ahq.D() runs after all of this frame's registrations and positions, and the currency
			// boxes are updated last.
			this.ahq.D();
			this.InGameCurrencyBoxes.F(elapsed);

			return;
		}

		/// <summary>
		/// Sprites taken from World.LabelPool, all created in the constructor.
		/// </summary>
		private readonly TB _currencyIcon1;
		private readonly TB _currencyIcon2;
		private readonly TB _resourceTypeIcon;
		private readonly TB _itemIcon;

		private readonly TB _confirmButton1Sprite;
		private readonly TB _confirmButton2Sprite;

		/// <summary>
		/// Labels taken from World.Hud; their texts are set by the F overloads and measured with
		/// Q().
		/// </summary>
		private readonly WB _confirmLabel1;
		private readonly WB _confirmLabel2;

		private readonly WB _priceText1;
		private readonly WB _priceText2;

		private readonly WB _typeLabel;
		private readonly WB _amountText;
		private readonly WB _typeDescriptionText;

		private readonly R _descriptionText;

		private readonly Battle _battle;
		private readonly int _panelSorting;
		private readonly UM _texts;
		private readonly CommonElements _commonElements;
		private readonly SharedPanelsElements _sharedPanelsElements;
		private readonly ShopElements _shopElements;

		/// <summary>
		/// Written by every F overload and read by C(XP) every frame.
		/// </summary>
		protected PanelLayout _layout;

		/// <summary>
		/// One display per confirm button; C(XP) places them from the button entities.
		/// </summary>
		private readonly PurchaseAmountDisplay _amountDisplay1;
		private readonly PurchaseAmountDisplay _amountDisplay2;
		private EMarketplaceItem _unlockedItem;
		private EBattleResource _purchasedResource;
		private int _price1;
		private ECurrency _currency1;
		private ECurrency _currency2;
		private int _price2;
		private int _purchaseAmount1;
		private int _purchaseAmount2;
		private ZD _btnConfirm1;
		private ZD _btnConfirm2;
		private bool _tutorialMode;
		private RE _inGameCurrencyBoxes;
		private bool _alreadyUnlocked;
		/// <summary>
		/// Chooses the branch in C(XP): Description and SecondaryDescription size the panel around
		/// _descriptionText, and TypeDetails sizes it around the type rows.
		/// </summary>
		protected enum PanelLayout
		{
			Description,
			SecondaryDescription,
			TypeDetails
		}

		/// <summary>
		/// Groups a label, an icon and an amount text that are shown, hidden and positioned
		/// together.
		/// </summary>
		private sealed class PurchaseAmountDisplay
		{
			public PurchaseAmountDisplay(DC owner, UM texts, FastTexture icon, TO font, UnityEngine.Color color, int amount, int sorting)
			{
				// The field is set directly rather than through Visible, so set_C is not called on
				// the three parts during construction.
				this._visible = VQ.C(16144) != 0;
				this._label = owner.Hud.C();
				this._label.set_L(font);
				this._label.set_L(string.Concat(texts.C(UQ.C(10750)), UQ.C(3527)));
				this._label.Q();
				this._label.set_E(sorting);
				this._label.set_G(XP.D(VQ.cte(16148)));
				this._label.set_F(color);

				this._icon = owner.LabelPool.C();
				this._icon.set_L(icon);
				this._icon.N();
				this._icon.set_E(sorting);
				this._icon.set_G(XP.D(VQ.cte(16152)));

				this._amountText = owner.Hud.C();
				this._amountText.set_L(font);
				this._amountText.set_L(amount.ToString());
				this._amountText.Q();
				this._amountText.set_E(sorting);
				this._amountText.set_G(XP.D(VQ.cte(16156)));
				this._amountText.set_F(color);

				// This first Position assignment runs the setter, which places the parts from
				// their measured sizes; C(XP) replaces the position every frame.
				this.Position = ZP.D(new UnityEngine.Vector2((float)(Stage.ScreenWidth / VQ.C(16160)), (float)(-Stage.ScreenHeight / VQ.C(16164))));

				return;
			}
			/// <summary>
			/// The setter passes one value derived from the flag to set_C on all three parts, so
			/// they always change together.
			/// </summary>
			public bool Visible
			{
				get
				{
					return this._visible;
				}
				set
				{
					this._visible = value;

					var _temp = XP.D(value ? VQ.C(16108) : VQ.C(16112));

					this._label.set_C(_temp);
					this._icon.set_C(_temp);
					this._amountText.set_C(_temp);

					return;
				}
			}
			/// <summary>
			/// The setter stores the anchor and works out all three part positions again from the
			/// parts' current H and G plus a constant gap. It therefore has to be assigned again
			/// after SetResource changes the icon or the text, which VF's C(XP) does every frame.
			/// </summary>
			public ZP Position
			{
				get
				{
					return this._position;
				}
				set
				{
					this._position = value;

					var _temp = XP.C(XP.D(VQ.cte(16116)), Stage.FixX);
					var _temp2 = XP.C(this._label.get_H(), this._label.get_G());
					var _temp3 = XP.C(this._icon.get_H(), this._icon.get_G());
					var _temp4 = XP.C(this._amountText.get_H(), this._amountText.get_G());
					var _temp5 = XP.E(XP.E(XP.E(_temp2, _temp3), _temp), _temp4);

					this._label.set_D(ZP.L(value, new ZP(XP.D(XP.F(_temp2, _temp5), XP.D(VQ.C(16120))), XP.D(VQ.C(16124)))));
					this._icon.set_D(ZP.L(value, new ZP(XP.F(XP.F(XP.D(XP.F(_temp5, _temp3), XP.D(VQ.C(16128))), _temp4), _temp), XP.C(XP.D(VQ.C(16132)), Stage.FixNoStretch))));
					this._amountText.set_D(ZP.L(value, new ZP(XP.D(XP.F(_temp5, _temp4), XP.D(VQ.C(16136))), XP.D(VQ.C(16140)))));

					return;
				}
			}
			/// <summary>
			/// Changes only the texture and the text; positions are not recomputed until Position
			/// is next assigned.
			/// </summary>
			public void SetResource(FastTexture icon, int amount)
			{
				this._icon.set_L(icon);
				this._icon.N();
				this._amountText.set_L(amount.ToString());
				this._amountText.Q();

				return;
			}

			private readonly WB _label;
			private readonly TB _icon;
			private readonly WB _amountText;
			private bool _visible;
			private ZP _position;
		}

		/// <summary>
		/// Places the title and the close button again for the background's new size: the layout
		/// in C(XP) resizes the background after the base update has placed them.
		/// </summary>
		private void cvd()
		{
			// Passes get_F()'s own value back to set_F, so whatever set_F does for the base
			// elements runs again for the current size.
			this.set_F(this.get_F());
		}

		// GameplayGUI's names: Setup = F (an entry, a battle resource, an entry with an amount).
		public void Setup(TJ item) { F(item); }
		public void Setup(EBattleResource resource) { F(resource); }
		public void Setup(TJ item, int amount) { F(item, amount); }

		/// <summary>
		/// Whether the player's gold (or, for any other currency, diamonds) covers the price.
		/// </summary>
		public bool CanAfford(ECurrency currency, int price)
		{
			BQ balance = currency == ECurrency.Gold ? this.SharedState.PlayerGold : this.SharedState.PlayerDiamonds;
			// The check uses >=, so a balance of 50 against a price of 50 is affordable, while 49
			// is not.
			return balance.dfr() >= price;
		}
	}
}
