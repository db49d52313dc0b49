/*
 * Shows one marketplace offer with its icon, a row per upgrade (name text, level icon and a strip
 * of level markers), a centred text box and a buy-with-diamonds button. Init creates every visual
 * once from the world's pools, and later code only changes their textures, text, positions and
 * set_C values. set_F picks the item through the shared item manager. UpdateCurrentItem rebuilds
 * the upgrade rows when the item type changes, UpdatePanels fills them, and
 * UpdateElementsPositions places everything relative to the panel background. C runs this refresh
 * on every update, so set_F must be called before the first C.
 */
using System.Collections.Generic;
using A;

public class SuperchargedOfferPanel : BG
{
	public CE BtnBuyWithDiamonds
	{
		get { return this.m_btnBuyWithDiamonds; }
		private set { this.m_btnBuyWithDiamonds = value; }
	}

	// Constructor -- to create the panel
	public SuperchargedOfferPanel(
		Stage stage,
		CommonElements common_elements,
		int sorting_order_base,
		ShopElements shop_elements,
		EMarketplaceItem type
	)
		: base(
			stage,
			common_elements,
			XP.C(XP.D(VQ.C(22336)), Stage.FixNoStretch)/*width*/,
			XP.C(XP.D(VQ.C(22340)), Stage.FixNoStretch)/*height*/,
			UQ.C(3527)/*title*/,
			common_elements.m_texBtnX,
			sorting_order_base
		)
	{
		m_stage = stage;
		m_item_manager = stage.Game.SharedState.ItemManager;
		m_currency_textures = common_elements.m_texCurrency;
		m_shop_textures = shop_elements.m_texShopTextures;
		m_texSmallUpgradeIcons = shop_elements.m_texSmallUpgradeIcons;
		m_texShopItemPics = shop_elements.m_texShopItemPics;
		m_font = common_elements.FontMain;
		m_fontSmall = common_elements.FontSmall;
		m_type = type;

		Init( stage, common_elements, sorting_order_base + VQ.C(22344) );
		VisiblePanelPos = GetVisiblePanelPosition();

		// The hidden position shares the visible y and differs only by a constant x offset.
		HiddenPanelPos = new ZP(
			XP.C(VisiblePanelPos.cmr, XP.D(VQ.C(22348))),
			VisiblePanelPos.cms
		);
	}

	private readonly Stage m_stage; // link to stage
	private readonly TO m_font;
	private readonly TO m_fontSmall;

	private readonly FastTexture[] m_currency_textures;
	private readonly FastTexture[] m_shop_textures;
	private readonly FastTexture[] m_texSmallUpgradeIcons;
	private readonly FastTexture[] m_texShopItemPics;

	private TB m_texIcon;
	private TB m_consumablePane;
	private TB[] m_texUpgradeLevelMarkers;
	/// <summary>
	/// This array is indexed by upgrade row first and marker position second.
	/// </summary>
	private TB[,] m_texUpgradeNameMarkers;
	private WB[] m_txtUpgradeName;
	private R m_chaos_box;

	private readonly FJ m_item_manager;
	private GJ m_upgrades;
	private ZK m_item;
	/// <summary>
	/// Holds the item type whose upgrades are cached in m_upgrades; UpdateCurrentItem compares
	/// against it to decide whether to rebuild.
	/// </summary>
	private int m_item_index;
	private bool m_initPanelSizes = false;
	private XP m_maxUpgradeNameWidth;

	private EMarketplaceItem m_type;
	private CE m_btnBuyWithDiamonds;

	private void Init( Stage stage, CommonElements common_elements, int sorting_order_base )
	{
		// Create texture objects
		DC world = stage.Game.World;

		m_texUpgradeNameMarkers = new TB[ VQ.C(21964), VQ.C(21968) ];
		m_texUpgradeLevelMarkers = new TB[ VQ.C(21972) ];
		m_txtUpgradeName = new WB[ VQ.C(21976) ];

		for ( int i = VQ.C(21980); i < VQ.C(22024); i += VQ.C(22020) )
		{
			m_texUpgradeLevelMarkers[ i ] = world.LabelPool.C();
			m_texUpgradeLevelMarkers[ i ].set_L( this.m_texSmallUpgradeIcons[ VQ.C(21984) ] );
			m_texUpgradeLevelMarkers[ i ].N();
			m_texUpgradeLevelMarkers[ i ].set_E( sorting_order_base + VQ.C(21988) );

			m_txtUpgradeName[ i ] = world.Hud.C();
			m_txtUpgradeName[ i ].set_L( m_fontSmall );
			m_txtUpgradeName[ i ].set_E( sorting_order_base + VQ.C(21992) );
			m_txtUpgradeName[ i ].set_G( XP.D(VQ.cte(21996)) );
			m_txtUpgradeName[ i ].set_F( Global.Consts.UI.FontColour.OrderMenuInfoTextColour );
			// The text starts empty; UpdatePanels later sets the upgrade name and measures it.
			m_txtUpgradeName[ i ].set_L( string.Empty) /*text*/;
			m_txtUpgradeName[ i ].Q();

			for ( int j = VQ.C(22000); j < VQ.C(22016); j += VQ.C(22012) )
			{
				m_texUpgradeNameMarkers[ i, j ] = world.LabelPool.C();
				m_texUpgradeNameMarkers[ i, j ].set_L( this.m_shop_textures[ VQ.C(22004) ] );
				m_texUpgradeNameMarkers[ i, j ].N();
				m_texUpgradeNameMarkers[ i, j ].set_E( sorting_order_base + VQ.C(22008) );
			}
		}
		// Taken from one marker's get_H combined with its get_G. Every marker holds the same
		// texture at this point, so this one sample sets the spacing for the whole grid.
		m_maxUpgradeNameWidth = XP.C(m_texUpgradeNameMarkers[ VQ.C(22028), VQ.C(22032) ].get_H(),
			m_texUpgradeNameMarkers[ VQ.C(22036), VQ.C(22040) ].get_G());

		m_texIcon = world.LabelPool.C();
		m_texIcon.set_L( this.m_texShopItemPics[ VQ.C(22044) ] );
		m_texIcon.N();
		m_texIcon.set_E( sorting_order_base );
		m_texIcon.set_G( XP.D(VQ.cte(22048)) );
		m_consumablePane = world.LabelPool.C();
		m_consumablePane.set_L( this.m_shop_textures[ VQ.C(22052) ] );
		m_consumablePane.N();
		m_consumablePane.set_E( sorting_order_base + VQ.C(22056) );

		m_chaos_box = new R( world, m_fontSmall, XP.D(VQ.cte(22060)), sorting_order_base + VQ.C(22064), EHorizontalAlignment.CENTRE );
		// The box is placed at the background's position and sized from the background's width and
		// height.
		m_chaos_box.I(
			SpritePanelBackground.get_D(),
			new ZP(
				XP.F(SpritePanelBackground.get_H(), XP.C(XP.D(VQ.C(22072)), Stage.FixNoStretch)),
				XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(22076)))
			),
			stage.Game.SharedState.Texts.C( UQ.C(13288) )
		);
		m_chaos_box.H( Global.Consts.UI.FontColour.OrderMenuInfoTextColour );
		m_chaos_box.set_J( XP.D(VQ.cte(22080)) );
		m_chaos_box.K( XP.D(VQ.cte(22084)) );

		m_btnBuyWithDiamonds = new CE( world, RelatedButtons, common_elements.m_texBtnEmpty[ VQ.C(22088) ], this.m_currency_textures[ VQ.C(22092) ], m_font, Global.Consts.UI.FontColour.OrderDiamondsCurrency, XP.D(VQ.cte(22096)) /*text_indent*/, sorting_order_base );
	}

	/// <summary>
	/// Marketplace item shown by the panel
	/// </summary>
	/// <returns></returns>
	public new EMarketplaceItem get_F()
	{
		// The method hides BG.get_F with new, so code that holds the panel as a BG still gets the
		// base class's value.
		return m_type;
	}

	/// <summary>
	/// Sets the marketplace item shown by the panel and refreshes it
	/// </summary>
	public void set_F( EMarketplaceItem value )
	{
		m_type = value;
		// m_item is only assigned here, and UpdateCurrentItem and UpdatePanels both read it. The
		// cast assumes the manager returns a ZK for this item.
		this.m_item = (ZK)m_stage.Game.SharedState.ItemManager.C( m_type );
		UpdateCurrentItem();
	}

	/// <summary>
	/// Panel visible position
	/// </summary>
	/// <returns></returns>
	private ZP GetVisiblePanelPosition()
	{
		return new ZP(
			XP.C(XP.D(VQ.C(22100)), Stage.FixX),
			XP.C(XP.D(VQ.C(22104)), Stage.FixY)
		);
	}

	protected override void E()
	{
		UpdatePanels();
	}

	private ZP GetUpgradeRowPosition( int i )
	{
		// The row's y is built from the background height and the row index, so each index moves
		// the row by the same step.
		XP through_border = XP.D(SpritePanelBackground.get_I(), XP.D(VQ.cte(22108)));
		XP calc_h = XP.F(XP.C(through_border, XP.D(i + VQ.cte(22112))), XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(22116))));
		return ZP.L( 
			SpritePanelBackground.get_D(), 
			new ZP(
				XP.C(XP.D(VQ.C(22120)), Stage.FixNoStretch), 
				XP.F(calc_h, XP.C(XP.D(VQ.C(22124)), Stage.FixNoStretch))
			)
		);
	}

	private void UpdateElementsPositions()
	{
		// Offer button
		this.m_btnBuyWithDiamonds.set_C( ZP.L( SpritePanelBackground.get_D(), new ZP(
			XP.D(VQ.C(22128)), XP.E(XP.D(SpritePanelBackground.get_I(), XP.D(VQ.C(22132))), XP.C(XP.D(VQ.C(22136)), Stage.FixNoStretch))
		) ) );

		this.m_texIcon.set_D( ZP.L( SpritePanelBackground.get_D(), new ZP(
			XP.C(XP.D(VQ.C(22140)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(22144)), Stage.FixNoStretch)
		) ) );
		this.m_consumablePane.set_D( ZP.L( SpritePanelBackground.get_D(), new ZP(
			XP.F(XP.E(XP.C(XP.D(SpritePanelBackground.get_H()), XP.D(VQ.cte(22148))), XP.C(this.m_consumablePane.get_H(), XP.D(VQ.cte(22152)))), XP.C(XP.D(VQ.C(22156)), Stage.FixNoStretch)),
			XP.C(XP.D(VQ.C(22160)), Stage.FixNoStretch)
		) ) );
		this.m_chaos_box.set_I( ZP.L( SpritePanelBackground.get_D(), new ZP(
			XP.D(VQ.C(22164)), XP.C(XP.D(VQ.C(22168)), Stage.FixNoStretch)
		) ) );
		for ( int i = VQ.C(22172); i < VQ.C(22236); i += VQ.C(22232) )
		{
			XP small_upgrade_h = XP.C(this.m_texUpgradeLevelMarkers[ i ].get_H(), this.m_texUpgradeLevelMarkers[ i ].get_G());
			XP gap = XP.C(XP.D(VQ.cte(22176)), Stage.FixNoStretch);
			XP margin = XP.C(XP.D(VQ.C(22180)), Stage.FixNoStretch);

			XP text_h = XP.C(this.m_txtUpgradeName[ i ].get_H(), this.m_txtUpgradeName[ i ].get_G());

			// This value is derived from the marker width and the gap, and feeds the marker x
			// offset below.
			XP max_uprage_w = XP.E(XP.C(m_maxUpgradeNameWidth, XP.D(VQ.C(22184))), XP.C(gap, XP.D(VQ.C(22188))));

			var calc_pos = GetUpgradeRowPosition( i );
			this.m_txtUpgradeName[ i ].set_D( ZP.L( calc_pos, new ZP(
				XP.E(XP.E(XP.D(text_h, XP.D(VQ.C(22192))), XP.D(small_upgrade_h, XP.D(VQ.C(22196)))), margin), XP.C(XP.D(VQ.C(22200)), Stage.FixNoStretch)
			) ) );
			this.m_texUpgradeLevelMarkers[ i ].set_D( ZP.L( calc_pos, new ZP(
				XP.C(XP.D(VQ.C(22204)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(22208)), Stage.FixNoStretch)
			) ) );
			for ( int j = VQ.C(22212); j < VQ.C(22228); j += VQ.C(22224) )
			{
				// A marker's x grows with j in steps built from m_maxUpgradeNameWidth plus the
				// gap, so the markers of one row sit at even spacing.
				this.m_texUpgradeNameMarkers[ i, j ].set_D( ZP.L( calc_pos, new ZP(
					XP.E(XP.E(XP.E(XP.D(XP.F(m_maxUpgradeNameWidth, max_uprage_w), XP.D(VQ.C(22216))), small_upgrade_h), margin), XP.C(XP.D(j), XP.E(m_maxUpgradeNameWidth, gap))),
					XP.C(XP.D(VQ.C(22220)), Stage.FixNoStretch)
				) ) );
			}
		}
	}

	void AnimateOfferPanel()
	{
		// The background's T and a first UpdatePanels run only while m_initPanelSizes is false.
		// The flag is set from a constant, and positions are refreshed on every call regardless.
		if ( ! m_initPanelSizes )
		{
			SpritePanelBackground.T();

			m_initPanelSizes = VQ.C(22240) != 0;
			UpdatePanels();
		}

		UpdateElementsPositions();
	}

	private void UpdatePanels()
	{
		XP calc_w = XP.D(VQ.C(22248));
		int i = 0;

		// Upgrades a Special offer can have
		for ( i = VQ.C(22252); i < VQ.C(22304); i += VQ.C(22300) )
		{
			// E(i) gives the current level of upgrade i. Markers with an index below this level
			// get the first texture and the rest get the second; for example, with level 2,
			// markers 0 and 1 use the first texture and any later marker the second.
			int level = this.m_item.E( i ).Level;
			this.m_txtUpgradeName[ i ].set_L( this.m_upgrades.bcy[ i ] );
			// bdb[i] is cast to int to index the small upgrade icons, so it must fall inside that
			// array.
			this.m_texUpgradeLevelMarkers[ i ].set_L( this.m_texSmallUpgradeIcons[ (int)this.m_upgrades.bdb[ i ] ] );
			this.m_texUpgradeLevelMarkers[ i ].N();

			for ( int j = VQ.C(22256); j < VQ.C(22272); j += VQ.C(22268) )
			{
				if ( j < level )
				{
					this.m_texUpgradeNameMarkers[ i, j ].set_L( this.m_shop_textures[ VQ.C(22260) ] );
					this.m_texUpgradeNameMarkers[ i, j ].N();
				}
				else
				{
					this.m_texUpgradeNameMarkers[ i, j ].set_L( this.m_shop_textures[ VQ.C(22264) ] );
					this.m_texUpgradeNameMarkers[ i, j ].N();
				}
			}

			this.m_txtUpgradeName[ i ].set_C( XP.D(VQ.cte(22276)) );
			this.m_texUpgradeLevelMarkers[ i ].set_C( XP.D(VQ.cte(22280)) );
			for ( int j = VQ.C(22284); j < VQ.C(22296); j += VQ.C(22292) )
			{
				this.m_texUpgradeNameMarkers[ i, j ].set_C( XP.D(VQ.cte(22288)) );
			}

			// After Q() the width read next belongs to this row's new text, not the previous name.
			this.m_txtUpgradeName[ i ].Q();

			// CQ.C folds each row's width into calc_w, which starts from a constant.
			calc_w = CQ.C(calc_w, this.m_txtUpgradeName[ i ].get_H());
		}

		XP min_w = XP.C(XP.D(VQ.C(22308)), Stage.FixNoStretch);
		// Only when XP.H holds between calc_w and the minimum width are the rows' text widths
		// adjusted, all by the same factor derived from both values.
		if ( XP.H(calc_w, min_w) )
		{
			XP delta = XP.D(min_w, calc_w);
			for ( i = VQ.C(22312); i < VQ.C(22320); i += VQ.C(22316) )
			{
				this.m_txtUpgradeName[ i ].set_H( XP.C(this.m_txtUpgradeName[ i ].get_H(), delta) );
			}
		}

		// The price is set first, then UpdateChaosButton sets the button's other state, and
		// positions come last so that they use this refresh's measured widths.
		BtnBuyWithDiamonds.set_C( Global.Consts.SuperOfferPanel.PriceDiamonds );
		UpdateChaosButton();
		UpdateElementsPositions();
	}

	private void UpdateChaosButton()
	{
		BtnBuyWithDiamonds.set_C( VQ.C(22244) != 0 );
	}

	private void UpdateCurrentItem()
	{
		// The item type as an int, compared with m_item_index below.
		int itemType = (int)this.m_item.MarketItem;

		this.m_texIcon.set_L( Shop.F( m_texShopItemPics, this.m_item.MarketItem, VQ.C(22324) != 0 ) );
		this.m_texIcon.N();
		if ( !m_item.Available )
		{
			UpdateChaosButton();
		}

		// m_item_index starts at 0, so the first rebuild is also run while m_upgrades is still
		// unset, which covers an item whose type value is 0.
		if ( this.m_upgrades == null || itemType != this.m_item_index )
		{
			// The upgrades are fetched and cached before UpdatePanels runs, because UpdatePanels
			// reads m_upgrades.
			ZK upgrades = (ZK)this.m_item_manager.C( this.m_item.MarketItem );
			this.m_upgrades = upgrades.Upgrades;
			this.m_item_index = itemType;
			UpdatePanels();
			// set_F re-enters this method. The second pass finds m_upgrades set and m_item_index
			// updated, so it rebuilds again only if the new item's type differs.
			set_F( m_upgrades.Item );
		}

		UpdateChaosButton();
	}

	public void F( XP position )
	{
		// Hands one value to the same setter on every visual of the panel, including the
		// background and the buttons' controls.
		this.m_texIcon.set_C( position );
		m_consumablePane.set_C( position );
		SpritePanelBackground.set_C( position );
		ahi.set_C( position );
		ApplyToElements( this.m_texUpgradeNameMarkers, position );
		ApplyToElements( this.m_texUpgradeLevelMarkers, position );
		m_chaos_box.K( position );
		ahj.set_C( position );
		ApplyToElements( m_txtUpgradeName, position );
		BtnBuyWithDiamonds.ControlInfo.E( position );
		BtnClose.E( position );
	}

	/// <summary>
	/// Takes IEnumerable so that both the one- and two-dimensional arrays work, since foreach walks
	/// every element of a multidimensional array. Each element is cast to K and must not be null.
	/// </summary>
	private void ApplyToElements( System.Collections.IEnumerable arr, XP position )
	{
		foreach ( K element in arr )
		{
			element.set_C( position );
		}
	}

	public override void C( XP position )
	{
		// The base runs first, then the item check and the layout, so a changed item is rebuilt
		// before positions are applied.
		base.C( position );
		UpdateCurrentItem();
		AnimateOfferPanel();
		ahq.D();
	}

	// GameplayGUI's name for the offered item (get_F / set_F).
	public EMarketplaceItem Item
	{
		get { return get_F(); }
		set { set_F( value ); }
	}
}
