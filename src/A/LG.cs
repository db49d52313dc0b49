/*
 * Presents a buy-choice panel with three coloured header labels and three rows of clickable item
 * cards, one row per marketplace category. The constructor asks UJ.C for the items of each
 * category on the current side and builds one ItemCard per item. A card click travels from its ZD
 * interface through ItemCard.OnClick and OnCardSelected to m_ActionOnSelect, and both public
 * events feed that same delegate. C moves the headers and every card by adding their fixed offsets
 * to the panel position after BG has updated.
 */
using System;
using System.Collections.Generic;

namespace A
{
	public sealed class LG : BG
	{
		private readonly WB Order;
		private readonly WB Special;
		private readonly WB Modes;
		/// <summary>
		/// Holds every card built by AddCards, so that C can reposition them on each update.
		/// </summary>
		private readonly List< ItemCard > m_cards;
		/// <summary>
		/// This is the single subscriber list behind both public events, so a handler added through
		/// either event is called for every selection.
		/// </summary>
		private Action< EMarketplaceItemCategory, EMarketplaceItem > m_ActionOnSelect;

		public LG( Stage stage, CommonElements common_elements, SharedPanelsElements shared_panel_elements, FastTexture category_tex, int sorting_order_base )
			: base(
				stage,
				common_elements,
				XP.C(XP.D(VQ.C(22448)), Stage.FixNoStretch)/*width*/,
				XP.C(XP.D(VQ.C(22452)), Stage.FixNoStretch)/*height*/,
				UQ.C(13341)/*title*/,
				category_tex,
				sorting_order_base
			)
		{
			Order = base.World.Hud.C();
			Order.set_L( common_elements.FontSmall );
			Order.set_L( UQ.C(13358)/*text*/ );
			Order.Q();
			Order.set_E( sorting_order_base + VQ.C(22456) );
			Order.set_G( XP.D(VQ.cte(22460)) );
			// Order-side items use the chaos text colour and every other side uses the order
			// colour; the three headers share this rule.
			Order.set_F( base.SharedState.Side == EMarketplaceItemSide.Order ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : 
				Global.Consts.UI.FontColour.OrderMoney );

			Special = base.World.Hud.C();
			Special.set_L( common_elements.FontSmall );
			Special.set_L( UQ.C(13371)/*text*/ );
			Special.Q();
			Special.set_E( sorting_order_base + VQ.C(22468) );
			Special.set_G( XP.D(VQ.cte(22472)) );
			Special.set_F( base.SharedState.Side == EMarketplaceItemSide.Order ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : 
				Global.Consts.UI.FontColour.OrderMoney );

			Modes = base.World.Hud.C();
			Modes.set_L( common_elements.FontSmall );
			Modes.set_L( UQ.C(13388)/*text*/ );
			Modes.Q();
			Modes.set_E( sorting_order_base + VQ.C(22480) );
			Modes.set_G( XP.D(VQ.cte(22484)) );
			Modes.set_F( base.SharedState.Side == EMarketplaceItemSide.Order ? Global.Consts.UI.FontColour.ChaosMenuInfoTextColour : 
				Global.Consts.UI.FontColour.OrderMoney );

			m_cards = new List< ItemCard >();
			// All cards in all three rows share one background texture, taken from the shared
			// currency bar pictures.
			FastTexture card_bg_tex = shared_panel_elements.m_texCurrencyBarPics[ VQ.C(22492) ];
			// Each row gets its own sorting offset and its own fixed y, and the category decides
			// which items UJ.C returns for that row.
			AddCards( card_bg_tex, sorting_order_base + VQ.C(22496), XP.C(XP.D(VQ.C(22500)), Stage.FixNoStretch)/*row y*/, EMarketplaceItemCategory.OrderXConsumables );
			AddCards( card_bg_tex, sorting_order_base + VQ.C(22508), XP.C(XP.D(VQ.C(22512)), Stage.FixNoStretch)/*row y*/, EMarketplaceItemCategory.OrderATrapUpgrade );
			AddCards( card_bg_tex, sorting_order_base + VQ.C(22520), XP.C(XP.D(VQ.C(22524)), Stage.FixNoStretch)/*row y*/, EMarketplaceItemCategory.OrderXEgg );

			HiddenPanelPos = new ZP(
				XP.D(Stage.ScreenWidth / VQ.C(22532)),
				XP.D(VQ.ctf(22536) * Stage.ScreenHeight)
			);
			VisiblePanelPos = new ZP(
				XP.D(Stage.ScreenWidth / VQ.C(22544)),
				XP.C(XP.D(VQ.C(22548)), Stage.FixY)
			);
		}

		public event Action< EMarketplaceItemCategory, EMarketplaceItem > F
		{
			add { m_ActionOnSelect += value; }
			remove { m_ActionOnSelect -= value; }
		}

		/// <summary>
		/// GuiController's name for F (it calls this panel FirstBuyDialog).
		/// </summary>
		public event Action< EMarketplaceItemCategory, EMarketplaceItem > FirstBuyItemSelect
		{
			add { m_ActionOnSelect += value; }
			remove { m_ActionOnSelect -= value; }
		}

		/// <summary>
		/// Builds one card per item of the category for the current side, placed along a row at
		/// position_y. Each card's slot is an offset from the panel, not a screen position;
		/// UpdatePosition adds the panel position later.
		/// </summary>
		private void AddCards( FastTexture tex_bg, int sorting_order_base, XP position_y, EMarketplaceItemCategory category )
		{
			// get spec data
			EMarketplaceItem[] spec_data = UJ.C( category, base.SharedState.Side );
			int num_entries = spec_data.Length;
			XP x_dist = XP.C(XP.D(VQ.C(22404)), Stage.FixNoStretch);
			// The row width depends on the item count, and start_x is derived from it, so the
			// row's first x shifts with the number of cards. Each card's x is then derived from
			// start_x, its index and x_dist.
			XP row_width = XP.C(x_dist, XP.D(num_entries - VQ.C(22408)));
			XP start_x = XP.D(XP.D(row_width), XP.D(VQ.C(22412)));
			for ( int i = VQ.C(22416); i < num_entries; i += VQ.C(22420) )
			{
				XP x_pos = XP.E(start_x, XP.C(XP.D(i), x_dist));
				var entry = new ItemCard(base.World, RelatedButtons, new ZP(x_pos, position_y), tex_bg, sorting_order_base, category, spec_data[ i ]);
				// The card only forwards its own category and item, and OnCardSelected passes them
				// on unchanged to this panel's subscribers.
				entry.Selected += this.OnCardSelected;
				m_cards.Add( entry );
			}
		}

		private void OnCardSelected( EMarketplaceItemCategory category, EMarketplaceItem item )
		{
			CM.C(m_ActionOnSelect, category, item);
		}

		public override void C( XP position )
		{
			base.C( position );
			Order.set_D( ZP.L( base.get_F(), new ZP(
				XP.D(VQ.C(22424)), XP.C(XP.D(VQ.C(22428)), Stage.FixNoStretch)
			) ) );
			Special.set_D( ZP.L( base.get_F(), new ZP(
				XP.D(VQ.C(22432)), XP.C(XP.D(VQ.C(22436)), Stage.FixNoStretch)
			) ) );
			Modes.set_D( ZP.L( base.get_F(), new ZP(
				XP.D(VQ.C(22440)), XP.C(XP.D(VQ.C(22444)), Stage.FixNoStretch)
			) ) );
			// Cards keep their slot offsets, so each update places them from the current panel
			// position without building on earlier positions.
			foreach ( ItemCard card in m_cards )
				card.UpdatePosition( base.get_F() );
		}

		/// <summary>
		/// A single clickable card: a pooled background label whose interaction object raises
		/// Selected with the category and item fixed at construction.
		/// </summary>
		private sealed class ItemCard
		{
			private readonly ZP m_slot;
			private readonly TB bg_tex_b;
			private readonly EMarketplaceItemCategory category;
			private readonly EMarketplaceItem type;

			private Action< EMarketplaceItemCategory, EMarketplaceItem > m_ActionOnSelect;

			public ItemCard( DC world, UG group, ZP posslot, FastTexture bg_tex, int sorting_order_base, EMarketplaceItemCategory item_category, EMarketplaceItem item_type )
			{
				// This offset from the panel is stored once and reused by every UpdatePosition
				// call.
				this.m_slot = posslot;

				bg_tex_b = world.LabelPool.C();
				bg_tex_b.set_L( bg_tex );
				bg_tex_b.N();
				bg_tex_b.set_E( sorting_order_base + VQ.C(22552) );

				// AE.C wraps the label in an interaction object, and adding it to group (the
				// panel's RelatedButtons) puts it among the panel's buttons.
				ZD intk = AE.C( bg_tex_b );
				intk.Notified += this.OnClick;
				group.C( intk );
				//interface is attached to bg_tex_b object

				category = item_category;
				type = item_type;
			}

			public event Action< EMarketplaceItemCategory, EMarketplaceItem > Selected
			{
				add { m_ActionOnSelect += value; }
				remove { m_ActionOnSelect -= value; }
			}

			private void OnClick( object sender, EventArgs e )
			{
				// Sends the values stored at construction, so the sender and the event arguments
				// are not used.
				CM.C(m_ActionOnSelect, category, type);
			}

			public void UpdatePosition( ZP position )
			{
				bg_tex_b.set_D( ZP.L( position, m_slot ) );
			}
		}
	}
}
