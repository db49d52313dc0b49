/*
 * Models one item on a scrolling battle marketplace strip, from setup through purchase and
 * respawn. The constructor takes three labels from the pool's LabelPool and one from Hud, then
 * Setup fills the item's type, textures, paying resource, cost, price text and placement radius
 * from its EMarketplaceItem. Each frame, Update runs a state machine over m_alphaCounter and calls
 * UpdateVisuals, which places the sprites from m_placement through GetScreenX and
 * CalculateScreenY. Move shifts and wraps m_placement; Purchase charges m_resourceSpender and
 * hands a copied label to the marketplace; CanAfford and cye tint the price. Release hands every
 * label back, so no other member may run after it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using A;
using static Global;

namespace A
{
	// ################################
	// Marketplace item.
	// ##############################
	public sealed partial class	TJ
	{
		// Fields.
		protected Marketplace					m_marketplace;
		protected MarketplaceElements			m_marketElements;
		protected Game							m_game;
		protected FJ							m_itemManager;
		protected EMarketplaceItemType			m_itemType;
		protected EMarketplaceItem				m_itemName;
		protected EBattleResource				m_itemResource;
		/// <summary>
		/// Raw cost read by SetItemCost; UpdateTargetCost turns it into the whole-number
		/// m_targetCost that is shown, compared and charged.
		/// </summary>
		protected XP							m_itemCost;
		protected XP							m_itemResourceTotal;
		/// <summary>
		/// Charged by Purchase, added to ResourcesSpent, compared in CanAfford and written to the
		/// price label; it is only current after UpdateTargetCost has run.
		/// </summary>
		protected Int32							m_targetCost;
		public enum EState{ Idle, Purchased, Respawning, Inactive }
		protected EState						m_state;
		protected TB							m_sprite; // We hold onto the item to update it.
		protected TB							m_dragSprite;
		protected TB							m_lockSprite;
		protected FastTexture					m_lockTexture;
		protected FastTexture					m_boardTexture;
		protected FastTexture					m_priceUnderlayTexture;
		protected FastTexture					m_priceOverlayTexture;
		protected WB							m_priceLabel;
		/// <summary>
		/// Zero puts the item at ItemPosFromX and one at ItemPosToX; Move keeps it within zero and
		/// the marketplace's maximum placement.
		/// </summary>
		protected float							m_placement; // Member used to render progression of marketplace -- we own each items position in UI.
		/// <summary>
		/// Drives the fades. Purchase, ResetItem and Reset set it to OM.bwp, and Update advances it
		/// with the frame time t.
		/// </summary>
		protected OM							m_alphaCounter;
		protected Battle	 					m_battle;
		protected Shop				 			m_shop;
		protected DC							m_battleResourcePool;
		protected FI							m_resourceSpender;
		/// <summary>
		/// Taken from the LevelObjData of the level prefab that matches this item. It keeps its
		/// default if no prefab matches.
		/// </summary>
		protected XP							m_radius;
		/// <summary>
		/// While set, UpdateVisuals draws the sprite with GrabbedItemAlpha instead of the state's
		/// alpha.
		/// </summary>
		protected Boolean						m_gotItem;
		/// <summary>
		/// Items in this list start locked. The constructor tests membership once, so later changes
		/// to the list leave m_locked as it was.
		/// </summary>
		protected List<EMarketplaceItem>		m_dragItems;
		/// <summary>
		/// Indexed in pairs per item by SetItemTextures, up to index 67, so the array needs at
		/// least 68 entries.
		/// </summary>
		protected FastTexture[]					m_allBoardTextures;
		protected FastTexture[]					m_allPriceTagTextures;
		/// <summary>
		/// Shared by Locked, IsEnabled and Unlocked (the last two inverted), so setting any one of
		/// them changes all three.
		/// </summary>
		protected Boolean  						m_locked;
		protected Boolean						m_showSwapPrices;
		/// <summary>
		/// Seeded from VQ in the constructor, then rewritten only by CheckSpellAvailability and
		/// CheckCastability.
		/// </summary>
		protected Boolean						m_castAvailable;
		protected Boolean						m_castability;
		/// <summary>
		/// Chooses the state Purchase moves to: Purchased (fade out, then respawn) when set,
		/// Respawning straight away when clear. Reset reads it again.
		/// </summary>
		protected Boolean						m_reasonableResourceProvided;
		/// <summary>
		/// Each field Setup reads (textures, item manager, labels, m_locked) is assigned before the
		/// final Setup call, so Setup must stay last.
		/// </summary>
		public TJ(Battle battle, DC pool, Marketplace marketplace, FI resourceSpender, Single placement, EMarketplaceItem item, List<EMarketplaceItem> dragItems, Int32 drawLayer)
		{
			m_alphaCounter = new OM(OM.bwp);
			m_castAvailable = VQ.C(43540) != 0;
			m_reasonableResourceProvided = VQ.C(43544) != 0;
			m_battle = battle;
			m_marketElements = battle.MarketElements;
			m_game = m_battle.Game;
			m_battleResourcePool = pool;
			m_marketplace = marketplace;
			m_resourceSpender = resourceSpender;
			m_itemManager = m_game.SharedState.ItemManager;
			// Three labels are taken from LabelPool here and one from Hud below; Release returns
			// exactly these four.
			m_sprite = m_battleResourcePool.LabelPool.Acquire();
			m_sprite.Order = drawLayer;
			m_dragSprite = m_battleResourcePool.LabelPool.Acquire();
			// The drag sprite, lock sprite and price label are drawn at offsets above drawLayer,
			// so they stack over the main sprite.
			m_dragSprite.Order = drawLayer + VQ.C(43548);
			m_dragSprite.Alpha = XP.D(VQ.cte(43552));
			m_lockSprite = m_battleResourcePool.LabelPool.Acquire();
			m_lockSprite.Texture = m_marketElements.m_texMarketplaceItemLocked;
			m_lockSprite.Order = drawLayer + VQ.C(43556);
			m_lockSprite.Alpha = XP.D(VQ.cte(43560));
			m_priceLabel = m_battleResourcePool.Hud.C();
			m_priceLabel.Font = m_battle.CommonElements.FontResources;
			m_priceLabel.Order = drawLayer + VQ.C(43564);
			m_priceLabel.Alpha = XP.D(VQ.cte(43568));
			m_placement = placement;
			m_dragItems = dragItems;
			// The item is locked when it appears in dragItems. Setup and UpdateVisuals then show
			// the drag sprite and price label, and the lock sprite no longer follows the sprite.
			m_locked = m_dragItems.Contains(item);
			m_allBoardTextures = m_marketElements.m_texAllMarketplaceItems;
			m_allPriceTagTextures = m_marketElements.m_texAllMarketplacePriceTags;
			Setup(item);
		}
		
		// Accessors & Mutators.
		public EMarketplaceItemType ItemType { get { return m_itemType; } set { m_itemType = value; } }
		public EMarketplaceItem ItemName { get { return m_itemName; } set { m_itemName = value; } }
		public EBattleResource ItemResource { get { return m_itemResource; } }
		public Int32 TargetCost { get { return m_targetCost; } }
		public EState State { get { return m_state; } set { m_state = value; } }
		public TB Sprite { get { return m_sprite; } set { m_sprite = value; } }
		public TB DragSprite { get { return m_dragSprite; } set { m_dragSprite = value; } }
		public TB LockSprite { get { return m_lockSprite; } set { m_lockSprite = value; } }
		public FastTexture LockTexture { get { return m_lockTexture; } set { m_lockTexture = value; } }
		public WB PriceLabel { get { return m_priceLabel; } set { m_priceLabel = value; } }
		public Single Placement { get { return m_placement; } set { m_placement = value; } }
		public XP Radius { get { return m_radius; } set { m_radius = value; } }
		public Boolean GotItem { get { return m_gotItem; } set { m_gotItem = value; } }
		public Boolean Locked { get { return m_locked; } set { m_locked = value; } }
		public Boolean ShowSwapPrices { get { return m_showSwapPrices; } set { m_showSwapPrices = value; } }
		public Boolean CastAvailable { get { return m_castAvailable; } }
		public ZP Position { get { return m_sprite.Position; } set { m_sprite.Position = value; } }
		
		/// <summary>
		/// Compares the main sprite's x with the drag sprite's x and divides by Stage.FixX, the
		/// factor GetScreenX multiplies by, so the result is in unscaled strip units.
		/// </summary>
		public Single GetDragDistance()
		{
			ZP pos = m_sprite.Position;
			XP spos = pos.cmr;
			ZP endPos = m_dragSprite.Position;
			XP diff = XP.F(spos, endPos.cmr);
			return diff.dfh() / Stage.FixX.dfh();
		}
		/// <summary>
		/// Purchase does no affordability check of its own, so a caller that needs one calls
		/// CanAfford (or G) first. The item's own sprite stays put and fades through the Update
		/// states, while a fresh label with the same texture, order and position travels from the
		/// sprite towards pos through the KI handed to the marketplace.
		/// </summary>
		public void Purchase(ZP pos)
		{
			m_alphaCounter.Value = OM.bwp;
			m_state = m_reasonableResourceProvided ? EState.Purchased : EState.Respawning;
			// The spend is recorded before m_resourceSpender.cwe deducts it. Both use
			// m_targetCost, so the price must be current before this call.
			m_game.SharedState.ResourcesSpent = m_game.SharedState.ResourcesSpent + m_targetCost;
			m_resourceSpender.cwe(m_itemResource, m_targetCost);
			TB newMarket = m_battleResourcePool.LabelPool.Acquire();
			newMarket.Texture = m_sprite.Texture;
			newMarket.N();
			newMarket.Order = m_sprite.Order;
			newMarket.Position = m_sprite.Position;
			KI newMarketItemPurchase = new KI(newMarket, m_sprite.Position, pos);
			m_marketplace.C(newMarketItemPurchase);
		}
		/// <summary>
		/// Equality counts as affordable: with 50 available and a target cost of 50 the result is
		/// true, and with 49 it is false.
		/// </summary>
		public Boolean CanAfford() // checks that it is possible to purchase the item
		{
			Boolean result = false;
			XP diff = XP.D(m_resourceSpender.C(m_itemResource));
			result = XP.IsGreaterOrEqual(diff, XP.D(m_targetCost));
			return result;
		}
		public Int32 GetAvailableResource() { return m_resourceSpender.C(m_itemResource); }
		/// <summary>
		/// Returns the item to Idle and resets its fade. The drag sprite and price label get the VQ
		/// alphas for a locked or unlocked item; when locked, the label's alpha comes from
		/// GetPriceAlpha.
		/// </summary>
		protected void ResetItem()
		{
			m_state = EState.Idle;
			m_alphaCounter.Value = OM.bwp;
			m_sprite.Alpha = XP.D(VQ.cte(42292));
			if(m_battle != null)
			{
				m_showSwapPrices = VQ.C(42296) != 0;
				if(m_locked)
				{
					m_dragSprite.Alpha = XP.D(VQ.cte(42300));
					m_priceLabel.Alpha = GetPriceAlpha();
				}
				else
				{
					m_dragSprite.Alpha = XP.D(VQ.cte(42304));
					m_priceLabel.Alpha = XP.D(VQ.cte(42308));					
				}
			}
		}
		/// <summary>
		/// SetItemCost must run before UpdatePrice so that the recomputed cost is the one converted
		/// and shown. Spell costs come from fixed constants, so only building, warrior and
		/// enchantment prices can change here.
		/// </summary>
		public void Refresh()
		{
			this.SetItemCost(m_itemName);
			UpdatePrice();
		}		
		/// <summary>
		/// Converts m_itemCost into m_targetCost, then writes it as plain digits, so a cost of 120
		/// shows as "120".
		/// </summary>
		public void UpdatePrice()
		{
			this.UpdateTargetCost();
			m_priceLabel.Text = m_targetCost.ToString();
			m_priceLabel.Q();
			m_priceLabel.Scale = XP.D(VQ.cte(42312));
		}
		/// <summary>
		/// The steps run in a fixed order. SetItemCost must set m_itemResource and m_itemCost
		/// before cye checks CanAfford, and UpdatePrice must run after it so the label text matches
		/// the cost.
		/// </summary>
		protected void Setup(EMarketplaceItem item)
		{
			ResetItem();
			SetItemTextures(item);
			if(m_battle != null) SetItemCost(item);
			cye();
			// An unlocked item's lock sprite gets the VQ alpha and starts on the sprite's
			// position. UpdateVisuals keeps it there every frame after this.
			if(!m_locked)
			{
				m_lockSprite.Alpha = XP.D(VQ.cte(42316));
				m_lockSprite.Position = Position;
			}
			if(m_battle != null)
			{
				if(m_locked)
				{
					m_dragSprite.Alpha = XP.D(VQ.cte(42320));
					m_priceLabel.Alpha = GetPriceAlpha();
				}
				else
				{
					m_dragSprite.Alpha = XP.D(VQ.cte(42324));
					m_priceLabel.Alpha = XP.D(VQ.cte(42328));
				}
				m_dragSprite.N();
				UpdatePrice();
				// The radius comes from the Order or Chaos prefab list, whichever side is playing.
				// Prefabs without LevelObjData are skipped, and if several match the last one
				// wins.
				if(m_game.SharedState.Side == ESide.Order)
				{				
					GameObject[] levelObjs = m_battle.m_prfbOrderLevelObjs;
					foreach(GameObject lo in levelObjs)
					{
						LevelObjData lod = lo.GetComponent<LevelObjData>();
						if(lod == null) continue;
						ELevelObj objType = lod.m_levelObj;
						if(objType == Marketplace.cxy(item))
						{
							m_radius = XP.D(lod.m_radius);
						}	
					}		
				} else {
					GameObject[] levelObjs = m_battle.m_prfbChaosLevelObjs;
					foreach(GameObject lo in levelObjs)
					{
						LevelObjData lod = lo.GetComponent<LevelObjData>();
						if(lod == null) continue;
						ELevelObj objType = lod.m_levelObj;
						if(objType == Marketplace.cxy(item))
						{
							m_radius = XP.D(lod.m_radius);
						}							
					}
				}
			}
			m_lockSprite.N();
			m_sprite.N();
		}
		/// <summary>
		/// Each of the 34 items takes the pair 2k and 2k+1 of m_allBoardTextures, the even entry as
		/// lock texture and the odd one as board texture; for example, Warrior_Mercenary is pair 5
		/// and reads entries 10 and 11. Buildings get type C, warriors D, enchantments E and spells
		/// F. An item outside these cases leaves every field unchanged.
		/// </summary>
		protected void SetItemTextures(EMarketplaceItem item)
		{
			switch(item) 
			{
			case EMarketplaceItem.Building_Castle:
				m_itemType = EMarketplaceItemType.C;
				m_itemName = EMarketplaceItem.Building_Castle;
				m_lockTexture = m_allBoardTextures[0];
				m_boardTexture = m_allBoardTextures[1];
			break;
			case EMarketplaceItem.Building_Cottage: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_Cottage; 
			m_lockTexture = m_allBoardTextures[2];
			m_boardTexture = m_allBoardTextures[3];
			break; 
			case EMarketplaceItem.Building_Temple: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_Temple; 
			m_lockTexture = m_allBoardTextures[4];
			m_boardTexture = m_allBoardTextures[5];
			break; 
			case EMarketplaceItem.Building_GuardTower: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_GuardTower; 
			m_lockTexture = m_allBoardTextures[6];
			m_boardTexture = m_allBoardTextures[7];
			break; 
			case EMarketplaceItem.Building_CannonTower: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_CannonTower; 
			m_lockTexture = m_allBoardTextures[8];
			m_boardTexture = m_allBoardTextures[9];
			break; 
			case EMarketplaceItem.Warrior_Mercenary: 
				m_itemType = EMarketplaceItemType.D; 
				m_itemName = EMarketplaceItem.Warrior_Mercenary; 
			m_lockTexture = m_allBoardTextures[10];
			m_boardTexture = m_allBoardTextures[11];
			break; 
			case EMarketplaceItem.Warrior_Knight: 
				m_itemType = EMarketplaceItemType.D; 
				m_itemName = EMarketplaceItem.Warrior_Knight; 
			m_lockTexture = m_allBoardTextures[12];
			m_boardTexture = m_allBoardTextures[13];
			break; 
			case EMarketplaceItem.Warrior_Paladin: 
				m_itemType = EMarketplaceItemType.D; 
				m_itemName = EMarketplaceItem.Warrior_Paladin; 
			m_lockTexture = m_allBoardTextures[14];
			m_boardTexture = m_allBoardTextures[15];
			break; 
			case EMarketplaceItem.Warrior_ChiefPaladin: 
				m_itemType = EMarketplaceItemType.D; 
				m_itemName = EMarketplaceItem.Warrior_ChiefPaladin; 
			m_lockTexture = m_allBoardTextures[16];
			m_boardTexture = m_allBoardTextures[17];
			break; 
			case EMarketplaceItem.Enchantment_Armour: 
				m_itemType = EMarketplaceItemType.E; 
				m_itemName = EMarketplaceItem.Enchantment_Armour; 
			m_lockTexture = m_allBoardTextures[18];
			m_boardTexture = m_allBoardTextures[19];
			break; 
			case EMarketplaceItem.Enchantment_Repair: 
				m_itemType = EMarketplaceItemType.E; 
				m_itemName = EMarketplaceItem.Enchantment_Repair; 
			m_lockTexture = m_allBoardTextures[20];
			m_boardTexture = m_allBoardTextures[21];
			break; 
			case EMarketplaceItem.Enchantment_Explosives: 
				m_itemType = EMarketplaceItemType.E; 
				m_itemName = EMarketplaceItem.Enchantment_Explosives; 
			m_lockTexture = m_allBoardTextures[22];
			m_boardTexture = m_allBoardTextures[23];
			break; 
			case EMarketplaceItem.Enchantment_DoubleEffort: 
				m_itemType = EMarketplaceItemType.E; 
				m_itemName = EMarketplaceItem.Enchantment_DoubleEffort; 
			m_lockTexture = m_allBoardTextures[24];
			m_boardTexture = m_allBoardTextures[25];
			break; 
			case EMarketplaceItem.Spell_Heal: 
				m_itemType = EMarketplaceItemType.F; 
				m_itemName = EMarketplaceItem.Spell_Heal; 
			m_lockTexture = m_allBoardTextures[26];
			m_boardTexture = m_allBoardTextures[27];
			break; 
			case EMarketplaceItem.Spell_Sprint: 
				m_itemType = EMarketplaceItemType.F; 
				m_itemName = EMarketplaceItem.Spell_Sprint; 
			m_lockTexture = m_allBoardTextures[28];
			m_boardTexture = m_allBoardTextures[29];
			break; 
			case EMarketplaceItem.Spell_Might: 
				m_itemType = EMarketplaceItemType.F; 
				m_itemName = EMarketplaceItem.Spell_Might; 
			m_lockTexture = m_allBoardTextures[30];
			m_boardTexture = m_allBoardTextures[31];
			break; 
			case EMarketplaceItem.Spell_Duplicate: 
				m_itemType = EMarketplaceItemType.F; 
				m_itemName = EMarketplaceItem.Spell_Duplicate; 
			m_lockTexture = m_allBoardTextures[32];
			m_boardTexture = m_allBoardTextures[33];
			break; 
			case EMarketplaceItem.Building_MainCamp: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_MainCamp;				
			m_lockTexture = m_allBoardTextures[34];
			m_boardTexture = m_allBoardTextures[35];
			break; 
			case EMarketplaceItem.Building_Trap: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_Trap; 
			m_lockTexture = m_allBoardTextures[36];
			m_boardTexture = m_allBoardTextures[37];
			break; 
			case EMarketplaceItem.Building_Butchery: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_Butchery; 
			m_lockTexture = m_allBoardTextures[38];
			m_boardTexture = m_allBoardTextures[39];
			break; 
			case EMarketplaceItem.Building_ScoutTower: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_ScoutTower; 
			m_lockTexture = m_allBoardTextures[40];
			m_boardTexture = m_allBoardTextures[41];
			break; 
			case EMarketplaceItem.Building_PoisonTower: 
				m_itemType = EMarketplaceItemType.C; 
				m_itemName = EMarketplaceItem.Building_PoisonTower; 
			m_lockTexture = m_allBoardTextures[42];
			m_boardTexture = m_allBoardTextures[43];
			break; 
			case EMarketplaceItem.Warrior_Goblin: 
				m_itemType = EMarketplaceItemType.D; 
				m_itemName = EMarketplaceItem.Warrior_Goblin; 
			m_lockTexture = m_allBoardTextures[44];
			m_boardTexture = m_allBoardTextures[45];
			break; 
			case EMarketplaceItem.Warrior_Orc: 
				m_itemType = EMarketplaceItemType.D; 
				m_itemName = EMarketplaceItem.Warrior_Orc; 
			m_lockTexture = m_allBoardTextures[46];
			m_boardTexture = m_allBoardTextures[47];
			break; 
			case EMarketplaceItem.Warrior_Mutant: 
				m_itemType = EMarketplaceItemType.D; 
				m_itemName = EMarketplaceItem.Warrior_Mutant; 
			m_lockTexture = m_allBoardTextures[48];
			m_boardTexture = m_allBoardTextures[49];
			break; 
			case EMarketplaceItem.Warrior_SuperMutant: 
				m_itemType = EMarketplaceItemType.D; 
				m_itemName = EMarketplaceItem.Warrior_SuperMutant; 
			m_lockTexture = m_allBoardTextures[50];
			m_boardTexture = m_allBoardTextures[51];
			break; 
			case EMarketplaceItem.Enchantment_PatchUp: 
				m_itemType = EMarketplaceItemType.E; 
				m_itemName = EMarketplaceItem.Enchantment_PatchUp; 
			m_lockTexture = m_allBoardTextures[52];
			m_boardTexture = m_allBoardTextures[53];
			break; 
			case EMarketplaceItem.Enchantment_Fear: 
				m_itemType = EMarketplaceItemType.E; 
				m_itemName = EMarketplaceItem.Enchantment_Fear; 
			m_lockTexture = m_allBoardTextures[54];
			m_boardTexture = m_allBoardTextures[55];
			break;
			case EMarketplaceItem.Enchantment_Overwork: 
				m_itemType = EMarketplaceItemType.E; 
				m_itemName = EMarketplaceItem.Enchantment_Overwork; 
			m_lockTexture = m_allBoardTextures[56];
			m_boardTexture = m_allBoardTextures[57];
			break;
			case EMarketplaceItem.Enchantment_Spikes: 
				m_itemType = EMarketplaceItemType.E; 
				m_itemName = EMarketplaceItem.Enchantment_Spikes; 
			m_lockTexture = m_allBoardTextures[58];
			m_boardTexture = m_allBoardTextures[59];
			break;
			case EMarketplaceItem.Spell_Berserker: 
				m_itemType = EMarketplaceItemType.F; 
				m_itemName = EMarketplaceItem.Spell_Berserker; 
			m_lockTexture = m_allBoardTextures[60];
			m_boardTexture = m_allBoardTextures[61];
			break; 
			case EMarketplaceItem.Spell_StoneSkin: 
				m_itemType = EMarketplaceItemType.F; 
				m_itemName = EMarketplaceItem.Spell_StoneSkin; 
			m_lockTexture = m_allBoardTextures[62];
			m_boardTexture = m_allBoardTextures[63];
			break; 
			case EMarketplaceItem.Spell_Reanimate: 
				m_itemType = EMarketplaceItemType.F; 
				m_itemName = EMarketplaceItem.Spell_Reanimate; 
			m_lockTexture = m_allBoardTextures[64];
			m_boardTexture = m_allBoardTextures[65];
			break; 
			case EMarketplaceItem.Spell_Invisibility: 
				m_itemType = EMarketplaceItemType.F; 
				m_itemName = EMarketplaceItem.Spell_Invisibility; 
			m_lockTexture = m_allBoardTextures[66];
			m_boardTexture = m_allBoardTextures[67];
			break; 
			}
		}			
		/// <summary>
		/// Uses the same case order and the same index pairs as SetItemTextures, here into
		/// m_allPriceTagTextures as underlay and overlay. Each item pays in its own
		/// EBattleResource. The cost source depends on the category: buildings use cxb of the
		/// item's level object, warriors cwy, enchantments D, and spells a
		/// Consts.Battle.Spells.Cost constant.
		/// </summary>
		protected void SetItemCost(EMarketplaceItem item)
		{
			switch(item)
			{
				case EMarketplaceItem.Building_Castle: 
				{
					m_itemResource = EBattleResource.F; 
					m_priceUnderlayTexture = m_allPriceTagTextures[0];
					m_priceOverlayTexture = m_allPriceTagTextures[1];					
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;
				case EMarketplaceItem.Building_Cottage: 
				{
					m_itemResource = EBattleResource.G; 
					m_priceUnderlayTexture = m_allPriceTagTextures[2];
					m_priceOverlayTexture = m_allPriceTagTextures[3];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;			
				case EMarketplaceItem.Building_Temple:
				{
					m_itemResource = EBattleResource.H;
					m_priceUnderlayTexture = m_allPriceTagTextures[4];
					m_priceOverlayTexture = m_allPriceTagTextures[5];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;                
				case EMarketplaceItem.Building_GuardTower:
				{
					m_itemResource = EBattleResource.I;
					m_priceUnderlayTexture = m_allPriceTagTextures[6];
					m_priceOverlayTexture = m_allPriceTagTextures[7];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;                
				case EMarketplaceItem.Building_CannonTower:
				{
					m_itemResource = EBattleResource.J;
					m_priceUnderlayTexture = m_allPriceTagTextures[8];
					m_priceOverlayTexture = m_allPriceTagTextures[9];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;                
				case EMarketplaceItem.Warrior_Mercenary:
				{
					m_itemResource = EBattleResource.K;
					m_priceUnderlayTexture = m_allPriceTagTextures[10];
					m_priceOverlayTexture = m_allPriceTagTextures[11];
					m_itemCost = XP.D(m_itemManager.cwy(item));
				}
				break;                
				case EMarketplaceItem.Warrior_Knight:
				{
					m_itemResource = EBattleResource.L;
					m_priceUnderlayTexture = m_allPriceTagTextures[12];
					m_priceOverlayTexture = m_allPriceTagTextures[13];
					m_itemCost = XP.D(m_itemManager.cwy(item));
				}
				break;                
				case EMarketplaceItem.Warrior_Paladin:
				{
					m_itemResource = EBattleResource.M;
					m_priceUnderlayTexture = m_allPriceTagTextures[14];
					m_priceOverlayTexture = m_allPriceTagTextures[15];
					m_itemCost = XP.D(m_itemManager.cwy(item));
				}
				break;                
				case EMarketplaceItem.Warrior_ChiefPaladin:
				{
					m_itemResource = EBattleResource.N;
					m_priceUnderlayTexture = m_allPriceTagTextures[16];
					m_priceOverlayTexture = m_allPriceTagTextures[17];
					m_itemCost = XP.D(m_itemManager.cwy(item));
				}
				break;                
				case EMarketplaceItem.Enchantment_Armour:
				{
					m_itemResource = EBattleResource.O;
					m_priceUnderlayTexture = m_allPriceTagTextures[18];
					m_priceOverlayTexture = m_allPriceTagTextures[19];
					m_itemCost = XP.D(m_itemManager.D(item));
				}
				break;                
				case EMarketplaceItem.Enchantment_Repair:
				{
					m_itemResource = EBattleResource.P;
					m_priceUnderlayTexture = m_allPriceTagTextures[20];
					m_priceOverlayTexture = m_allPriceTagTextures[21];
					m_itemCost = XP.D(m_itemManager.D(item));
				}
				break;                
				case EMarketplaceItem.Enchantment_Explosives:
				{
					m_itemResource = EBattleResource.Q;
					m_priceUnderlayTexture = m_allPriceTagTextures[22];
					m_priceOverlayTexture = m_allPriceTagTextures[23];
					m_itemCost = XP.D(m_itemManager.D(item));
				}
				break;                
				case EMarketplaceItem.Enchantment_DoubleEffort:
				{
					m_itemResource = EBattleResource.R;
					m_priceUnderlayTexture = m_allPriceTagTextures[24];
					m_priceOverlayTexture = m_allPriceTagTextures[25];
					m_itemCost = XP.D(m_itemManager.D(item));
				}
				break;                
				case EMarketplaceItem.Spell_Heal:
				{
					m_itemResource = EBattleResource.S;
					m_priceUnderlayTexture = m_allPriceTagTextures[26];
					m_priceOverlayTexture = m_allPriceTagTextures[27];
					m_itemCost = XP.D(Consts.Battle.Spells.Cost.Heal);
				}
				break;                
				case EMarketplaceItem.Spell_Sprint:
				{
					m_itemResource = EBattleResource.T;
					m_priceUnderlayTexture = m_allPriceTagTextures[28];
					m_priceOverlayTexture = m_allPriceTagTextures[29];
					m_itemCost = XP.D(Consts.Battle.Spells.Cost.Sprint);
				}
				break;                
				case EMarketplaceItem.Spell_Might:
				{
					m_itemResource = EBattleResource.U;
					m_priceUnderlayTexture = m_allPriceTagTextures[30];
					m_priceOverlayTexture = m_allPriceTagTextures[31];
					m_itemCost = XP.D(Consts.Battle.Spells.Cost.Might);
				}
				break;                
				case EMarketplaceItem.Spell_Duplicate:
				{
					m_itemResource = EBattleResource.V;
					m_priceUnderlayTexture = m_allPriceTagTextures[32];
					m_priceOverlayTexture = m_allPriceTagTextures[33];
					m_itemCost = XP.D(Consts.Battle.Spells.Cost.Duplicate);
				}
				break;                
				case EMarketplaceItem.Building_MainCamp:
				{
					m_itemResource = EBattleResource.W;
					m_priceUnderlayTexture = m_allPriceTagTextures[34];
					m_priceOverlayTexture = m_allPriceTagTextures[35];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;                
				case EMarketplaceItem.Building_Trap:
				{
					m_itemResource = EBattleResource.X;
					m_priceUnderlayTexture = m_allPriceTagTextures[36];
					m_priceOverlayTexture = m_allPriceTagTextures[37];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;                
				case EMarketplaceItem.Building_Butchery:
				{
					m_itemResource = EBattleResource.Y;
					m_priceUnderlayTexture = m_allPriceTagTextures[38];
					m_priceOverlayTexture = m_allPriceTagTextures[39];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;                
				case EMarketplaceItem.Building_ScoutTower:
				{
					m_itemResource = EBattleResource.Z;
					m_priceUnderlayTexture = m_allPriceTagTextures[40];
					m_priceOverlayTexture = m_allPriceTagTextures[41];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;                
				case EMarketplaceItem.Building_PoisonTower:
				{
					m_itemResource = EBattleResource.ZA;
					m_priceUnderlayTexture = m_allPriceTagTextures[42];
					m_priceOverlayTexture = m_allPriceTagTextures[43];
					m_itemCost = XP.D(m_itemManager.cxb(Marketplace.cxy(item)));
				}
				break;                
				case EMarketplaceItem.Warrior_Goblin:
				{
					m_itemResource = EBattleResource.ZB;
					m_priceUnderlayTexture = m_allPriceTagTextures[44];
					m_priceOverlayTexture = m_allPriceTagTextures[45];
					m_itemCost = XP.D(m_itemManager.cwy(item));
				}
				break;                
				case EMarketplaceItem.Warrior_Orc:
				{
					m_itemResource = EBattleResource.ZC;
					m_priceUnderlayTexture = m_allPriceTagTextures[46];
					m_priceOverlayTexture = m_allPriceTagTextures[47];
					m_itemCost = XP.D(m_itemManager.cwy(item));
				}
				break;                
				case EMarketplaceItem.Warrior_Mutant:
				{
					m_itemResource = EBattleResource.ZD;
					m_priceUnderlayTexture = m_allPriceTagTextures[48];
					m_priceOverlayTexture = m_allPriceTagTextures[49];
					m_itemCost = XP.D(m_itemManager.cwy(item));
				}
				break;                
				case EMarketplaceItem.Warrior_SuperMutant:
				{
					m_itemResource = EBattleResource.ZE;
					m_priceUnderlayTexture = m_allPriceTagTextures[50];
					m_priceOverlayTexture = m_allPriceTagTextures[51];
					m_itemCost = XP.D(m_itemManager.cwy(item));
				}
				break;                
				case EMarketplaceItem.Enchantment_PatchUp:
				{
					m_itemResource = EBattleResource.ZF;
					m_priceUnderlayTexture = m_allPriceTagTextures[52];
					m_priceOverlayTexture = m_allPriceTagTextures[53];
					m_itemCost = XP.D(m_itemManager.D(item));
				}
				break;                
				case EMarketplaceItem.Enchantment_Fear:
				{
					m_itemResource = EBattleResource.ZG;
					m_priceUnderlayTexture = m_allPriceTagTextures[54];
					m_priceOverlayTexture = m_allPriceTagTextures[55];
					m_itemCost = XP.D(m_itemManager.D(item));					
				}
				break;                
				case EMarketplaceItem.Enchantment_Overwork:
				{
					m_itemResource = EBattleResource.ZH;
					m_priceUnderlayTexture = m_allPriceTagTextures[56];
					m_priceOverlayTexture = m_allPriceTagTextures[57];
					m_itemCost = XP.D(m_itemManager.D(item));					
				}
				break;                
				case EMarketplaceItem.Enchantment_Spikes:
				{
					m_itemResource = EBattleResource.ZI;
					m_priceUnderlayTexture = m_allPriceTagTextures[58];
					m_priceOverlayTexture = m_allPriceTagTextures[59];
					m_itemCost = XP.D(m_itemManager.D(item));					
				}
				break;                
				case EMarketplaceItem.Spell_Berserker:
				{
					m_itemResource = EBattleResource.ZJ;
					m_priceUnderlayTexture = m_allPriceTagTextures[60];
					m_priceOverlayTexture = m_allPriceTagTextures[61];
					m_itemCost = XP.D(Consts.Battle.Spells.Cost.Berserker);
				}
				break;                
				case EMarketplaceItem.Spell_StoneSkin:
				{
					m_itemResource = EBattleResource.ZK;
					m_priceUnderlayTexture = m_allPriceTagTextures[62];
					m_priceOverlayTexture = m_allPriceTagTextures[63];
					m_itemCost = XP.D(Consts.Battle.Spells.Cost.StoneSkin);
				}
				break;                
				case EMarketplaceItem.Spell_Reanimate:
				{
					m_itemResource = EBattleResource.ZL;
					m_priceUnderlayTexture = m_allPriceTagTextures[64];
					m_priceOverlayTexture = m_allPriceTagTextures[65];
					m_itemCost = XP.D(Consts.Battle.Spells.Cost.Reanimate);
				}
				break;                
				case EMarketplaceItem.Spell_Invisibility:
				{
					m_itemResource = EBattleResource.ZM;
					m_priceUnderlayTexture = m_allPriceTagTextures[66];
					m_priceOverlayTexture = m_allPriceTagTextures[67];
					m_itemCost = XP.D(Consts.Battle.Spells.Cost.Invisibility);
				}
				break;                
			}
		}
		public void UpdateTargetCost()
		{
			m_targetCost = CQ.E(m_itemCost);
		}
		/// <summary>
		/// diff is given in the same units as ItemPosFromX and ItemPosToX, and is divided by their
		/// span. For example, a span of 800 and a diff of 40 add 0.05 to the placement.
		/// </summary>
		public void Move(Single diff) // increment marketplace item placement
		{
			Single fullDifference = Consts.UI.Marketplace.ItemPosToX - Consts.UI.Marketplace.ItemPosFromX;
			Single movetime = diff / fullDifference;
			m_placement += movetime;
			// Placements run from zero up to the marketplace length plus cxp(). A value that
			// leaves this range wraps round: with a maximum of 5.5, a placement of -0.25 becomes
			// 5.25 and 5.75 becomes 0.25.
			Single marketMaxPlacement = m_marketplace.Length + m_marketplace.cxp();
			if(m_placement < 0.0f || m_placement > marketMaxPlacement)
			{
				m_placement = Mathf.Repeat(m_placement, marketMaxPlacement); // positively infinitely wraps
			}
		}
		/// <summary>
		/// Placement 0 gives ItemPosFromX and placement 1 gives ItemPosToX, scaled by Stage.FixX.
		/// Placements above 1 land past ItemPosToX.
		/// </summary>
		public Single GetScreenX() // calculate screen position from placement position
		{	
			Single fullDifference = Consts.UI.Marketplace.ItemPosToX - Consts.UI.Marketplace.ItemPosFromX;
			Single movetime = Consts.UI.Marketplace.ItemPosFromX + fullDifference * m_placement;
			return movetime * Stage.FixX.dfh();
		}
		/// <summary>
		/// Same mapping as GetScreenX, but left unscaled by Stage.FixX.
		/// </summary>
		public XP GetPlacementX() // calculate unscaled x point from placement position
		{
			XP fullDifference = XP.D(Consts.UI.Marketplace.ItemPosToX - Consts.UI.Marketplace.ItemPosFromX);
			XP movetime = XP.E(XP.D(Consts.UI.Marketplace.ItemPosFromX), XP.C(fullDifference, XP.D(m_placement)));
			return movetime;
		}
		/// <summary>
		/// Turns the screen x back into a placement with the same ItemPosFromX and span, and shifts
		/// it by a phase offset for the Chaos side. It then builds y from Stage.ScreenHeight,
		/// pCorrectionY and a term scaled by FixNoStretch that depends on that placement, so an
		/// item's height changes with its x along the strip. The method is static so the C alias
		/// can lay out a point without an item.
		/// </summary>
		public static XP CalculateScreenY(XP pCorrectionX, XP pCorrectionY, Boolean isChaos)
		{
			XP fullDifference = XP.D(Consts.UI.Marketplace.ItemPosToX - Consts.UI.Marketplace.ItemPosFromX);
			XP placement = XP.D(XP.F(XP.D(pCorrectionX, Stage.FixX), XP.D(Consts.UI.Marketplace.ItemPosFromX)), fullDifference);
			if(isChaos) placement = XP.F(placement, Consts.UI.Marketplace.ChaosMarketplaceHorizontalPhaseOffset);
			XP correction = XP.C(XP.F(XP.D(1.0f), CQ.I(XP.F(placement, XP.D(VQ.cte(43312))))), XP.D(VQ.cte(43316)));
			XP xDiff = XP.D(2.0f);
			XP zDiff = XP.E(XP.F(XP.D(4.0f), xDiff), XP.C(xDiff, correction));
			XP placementAsRadians = XP.C(CQ.G(XP.D(XP.C(zDiff, CQ.cnb), XP.D(VQ.C(43328)))), XP.D(VQ.cte(43332)));
			XP yPos = XP.F(XP.E(XP.D(Stage.ScreenHeight), pCorrectionY), XP.C(placementAsRadians, Stage.FixNoStretch));
			return yPos;
		}	
		/// <summary>
		/// The sprite follows the placement-dependent height from CalculateScreenY, using the Chaos
		/// layout when the shared side is Chaos.
		/// </summary>
		protected ZP GetSpritePosition(XP yPos)
		{
			XP xPosF = XP.D(GetScreenX());
			XP yPosF = CalculateScreenY(xPosF, yPos, m_game.SharedState.Side == ESide.Chaos);
			return new ZP(xPosF, yPosF);
		}
		/// <summary>
		/// Unlike the sprite, the drag sprite sits a fixed 30 units (scaled by FixNoStretch) from
		/// the yPos line, so all drag sprites form a straight row at the same x as their item.
		/// </summary>
		protected ZP GetDragSpritePosition(XP yPos)
		{
			return new ZP(XP.D(GetScreenX()), XP.F(XP.E(XP.D(Stage.ScreenHeight), yPos), XP.C(XP.D(30.0f), Stage.FixNoStretch)));
		}
		/// <summary>
		/// The price label is placed from the drag sprite's position plus a fixed offset of (12.65,
		/// -3.25) scaled by FixNoStretch. The same offset applies on either side.
		/// </summary>
		protected ZP GetPriceLabelPosition(XP yPos)
		{
			ZP priceInUI = ZP.get_G();
			priceInUI = ZP.J((m_battle.Game.SharedState.Side == ESide.Order) ? new ZP(XP.D(12.65f),XP.D(-3.25f)) : new ZP(XP.D(12.65f),XP.D(-3.25f)), Stage.FixNoStretch);
			return ZP.L(GetDragSpritePosition(yPos), priceInUI);
		}
		/// <summary>
		/// While the marketplace is closed, or open with swap prices shown, the label gets the VQ
		/// alpha. Otherwise it takes the alpha of the side's can't-afford colour.
		/// </summary>
		public XP GetPriceAlpha()
		{		
			if((!((Marketplace)m_battle.BattleGUI.BattleMarketplace).IsOpen) || ((Marketplace)m_battle.BattleGUI.BattleMarketplace).IsOpen && m_showSwapPrices) return XP.D(VQ.cte(43372)); 
			return XP.D(((m_battle.Game.SharedState.Side != ESide.Order) ? Consts.UI.FontColour.CantAffordChaos : Consts.UI.FontColour.CantAffordOrder).a);
		}
		/// <summary>
		/// Returns the same VQ.C value whatever name is passed.
		/// </summary>
		public static Int32 GetItemCount(EMarketplaceItem name)
		{
			Int32 count = VQ.C(43380);
			return count;
		}
		/// <summary>
		/// Only spell (type F) items are touched and become castable; every other item keeps its
		/// m_castAvailable.
		/// </summary>
		public void CheckSpellAvailability()
		{
			EMarketplaceItemType type = Marketplace.cxs(m_itemName);
			if(type != EMarketplaceItemType.F) return;
			m_castAvailable = true;
		}			
		/// <summary>
		/// Only enchantment (type E) items are checked. Level objects D and E skip the side check
		/// and must reach the level cap. For the other kinds, casting is blocked when any
		/// ELevelObj.J entry belongs to the item's side; otherwise every entry of the item's level
		/// object kind must be at least inputMinLevel. For example, with a minimum of 3, levels 4
		/// and 2 block casting at the 2. When no entry of that kind exists, the loop finds nothing
		/// and the item stays castable.
		/// </summary>
		public void CheckCastability(Int32 inputMinLevel)
		{
			EMarketplaceItemType type = Marketplace.cxs(m_itemName);
			if(type != EMarketplaceItemType.E) return;
			ELevelObj objType = Marketplace.cxy(m_itemName);
			if((objType != ELevelObj.D) && (objType != ELevelObj.E))
			{
				ESide item = Marketplace.C(m_itemName);
				foreach(V sl in m_game.World.Timers.C(ELevelObj.J))
				{
					if(((W)sl).Side == item)
					{
						m_castAvailable = false;
						return;
					}
				}
			}
			if((objType ==  ELevelObj.E) || (objType == ELevelObj.D))
			{
				inputMinLevel = Global.Consts.Battle.LevelObjs.LevelUp.LevelCap;
			}
			foreach(V sl in m_game.World.Timers.C(objType))
			{
				if(sl.Soul.Level < inputMinLevel) 
				{
					m_castAvailable = false;
					return;
				}	
			}
			m_castAvailable = true;
		}
		/// <summary>
		/// Hands back the four labels taken in the constructor and nulls the fields. After this,
		/// Update, Setup, the positioning methods and the hit test would dereference null.
		/// </summary>
		public void Release()
		{
			m_battleResourcePool.LabelPool.Release(m_sprite);
			m_sprite = null;
			m_battleResourcePool.LabelPool.Release(m_dragSprite);
			m_dragSprite = null;
			m_battleResourcePool.LabelPool.Release(m_lockSprite);
			m_lockSprite = null;
			m_battleResourcePool.Hud.C(m_priceLabel);
			m_priceLabel = null;
		}
		/// <summary>
		/// Idle keeps the item in place and re-tints the price every frame. Purchased fades over
		/// ItemFadeOutTime from the counter's InvertedValue, then switches to Respawning and passes
		/// itself to the marketplace. Respawning fades over ItemRespawnTime from the counter's
		/// Value and ends in Idle. Inactive, set by K, skips all updates.
		/// </summary>
		public void Update(XP  t, XP pXPosPCorrection)
		{			
			switch(m_state)
			{
				case EState.Idle: 
					UpdateVisuals(pXPosPCorrection, XP.D(VQ.C(43504)), XP.D(VQ.C(43508)));
					cye();
					break; 
				case EState.Purchased: 
					m_alphaCounter.E(t, Consts.UI.Marketplace.ItemFadeOutTime);
					XP finalAlpha = XP.C(m_alphaCounter.InvertedValue, m_alphaCounter.InvertedValue);
					UpdateVisuals(pXPosPCorrection, finalAlpha, finalAlpha);
					if(m_alphaCounter.D())
					{
						State = EState.Respawning;
						m_marketplace.C(this);					
					}
					break; 
				case EState.Respawning: 
					m_alphaCounter.E(t, Consts.UI.Marketplace.ItemRespawnTime);
					XP iAlpha = XP.C(m_alphaCounter.Value, m_alphaCounter.Value);
					UpdateVisuals(pXPosPCorrection, iAlpha, XP.D(VQ.C(43516)));
					cye();
					if(m_alphaCounter.D()) m_state = EState.Idle; 
					break; 
				case EState.Inactive: break;
			}
		}
		
		/// <summary>
		/// Called every frame by Update. pAlpha feeds the main sprite, and pShowAlpha feeds the
		/// drag sprite and price label only while the item is locked; an unlocked item uses fixed
		/// VQ alphas.
		/// </summary>
		protected void UpdateVisuals(XP pXPosPCorrection, XP pAlpha, XP pShowAlpha)
		{
			m_sprite.Alpha = !GotItem ? pAlpha : Consts.UI.Marketplace.GrabbedItemAlpha;
			// only update sprites y position if it is not dragging
			if(m_marketplace.DraggedItem != this) m_sprite.Position = GetSpritePosition(pXPosPCorrection);
			// The drag sprite and label are placed again even while this item is being dragged, so
			// they stay on their row.
			m_dragSprite.Position = GetDragSpritePosition(pXPosPCorrection);
			m_priceLabel.Position = GetPriceLabelPosition(pXPosPCorrection);
			if(m_locked)
			{
				m_dragSprite.Alpha = pShowAlpha;
				m_priceLabel.Alpha = pShowAlpha;
			}
			else
			{
				m_dragSprite.Alpha = XP.D(VQ.cte(43524));
				m_priceLabel.Alpha = XP.D(VQ.cte(43528));
			}
			if(!m_locked)
			{
				m_lockSprite.Position = m_sprite.Position;
			}
		}
		/// <summary>
		/// Unlike ResetItem, this leaves the sprite and label alphas alone: it reads the purchase
		/// flag again and returns the counter and state to their start.
		/// </summary>
		public void Reset()
		{
			m_reasonableResourceProvided = VQ.C(43532) != 0;
			m_alphaCounter.Value = OM.bwp;
			m_state = EState.Idle;
		}
	}
	// ################################
	// Marketplace item: letter and readable names (accessor style of A/OD.cs), its state, its
	// hit test and its price colour.
	// ##############################
	public sealed partial class	TJ
	{
		/// <summary>
		/// These aliases forward to the readable members; both set_C overloads go through a
		/// property, to Position or GotItem.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName] public EMarketplaceItem get_C() { return ItemName; }
		[System.Runtime.CompilerServices.SpecialName] public void set_C(ZP v) { Position = v; }
		[System.Runtime.CompilerServices.SpecialName] public void set_C(Boolean v) { GotItem = v; }
		/// <summary>
		/// Item and Type both return ItemName.
		/// </summary>
		public EMarketplaceItem Item { get { return ItemName; } }
		public EMarketplaceItem Type { get { return ItemName; } }
		/// <summary>
		/// Held by the player (the tutorial marks the item it asks for); drawn with the grabbed alpha.
		/// </summary>
		public Boolean Active { get { return GotItem; } set { GotItem = value; } }
		/// <summary>
		/// An item is usable when it is not locked; the intro and the unlock panel switch it.
		/// </summary>
		public Boolean IsEnabled { get { return !m_locked; } set { m_locked = !value; } }
		/// <summary>
		/// Same field as IsEnabled, so the two always agree.
		/// </summary>
		public Boolean Unlocked { get { return !m_locked; } set { m_locked = !value; } }
		/// <summary>
		/// Like the other short methods here, this only forwards to the readable method, with the
		/// same arguments and result.
		/// </summary>
		public void C(Int32 inputMinLevel) { CheckCastability(inputMinLevel); }
		public static XP C(XP pCorrectionX, XP pCorrectionY, Boolean isChaos) { return CalculateScreenY(pCorrectionX, pCorrectionY, isChaos); }
		public void D(Single diff) { Move(diff); }
		public void D(ZP pos) { Purchase(pos); }
		public Boolean G() { return CanAfford(); }
		public void I() { Release(); }
		public void J(XP t, XP pXPosPCorrection) { Update(t, pXPosPCorrection); }
		public void cyb() { Refresh(); }
		public void cyd() { UpdatePrice(); }
		public Single cyf() { return GetScreenX(); }
		/// <summary>
		/// The item was taken out of the marketplace order: it stops updating.
		/// </summary>
		public void K()
		{
			// The Update switch ignores Inactive, so the item freezes where it is until State is
			// set again.
			m_state = EState.Inactive;
		}
		/// <summary>
		/// Hit test: is the screen point (x, y) on the item's picture, laid out for the strip
		/// correction yPos?
		/// </summary>
		public Boolean D(XP yPos, Int32 x, Int32 y)
		{
			// The box is centred on the strip slot from GetSpritePosition, not on
			// m_sprite.Position, so it ignores a drag in progress. Edges count as hits: with a
			// centre of (100, 200) and a 40 by 20 sprite, (120, 210) hits and (121, 210) misses.
			ZP centre = GetSpritePosition(yPos);
			Single halfWidth = m_sprite.Width.dfh() / 2.0f;
			Single halfHeight = m_sprite.Height.dfh() / 2.0f;
			return Mathf.Abs(x - centre.cmr.dfh()) <= halfWidth && Mathf.Abs(y - centre.cms.dfh()) <= halfHeight;
		}
		/// <summary>
		/// Price colour: the side's default colour when the item can be paid for, the side's
		/// can't-afford colour otherwise (GetPriceAlpha reads the alpha of the latter).
		/// </summary>
		protected void cye()
		{
			// Which colour the label gets depends on CanAfford, so the price turns to the
			// can't-afford colour as soon as available resource drops below m_targetCost.
			Boolean isOrder = m_game.SharedState.Side == ESide.Order;
			Color colour;
			if(CanAfford())
			{
				colour = isOrder ? Consts.UI.FontColour.DefaultOrder : Consts.UI.FontColour.DefaultChaos;
			}
			else
			{
				colour = isOrder ? Consts.UI.FontColour.CantAffordOrder : Consts.UI.FontColour.CantAffordChaos;
			}
			// The label's alpha is set by the fade (UpdateVisuals); only the tint changes here.
			colour.a = m_priceLabel.Colour.a;
			m_priceLabel.Colour = colour;
		}
	}
}
