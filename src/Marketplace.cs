/*
 * Keeps a sideways-scrolling row of shop item widgets, lets one item be dragged, and closes the
 * gap left when an item is removed. It also holds static tables that translate shop item kinds to
 * and from side, category, building, spell, enchantment, warrior and powerup enums. RemoveItem
 * records a Contraction at the removed item's placement and queues the item for removal. Each
 * Update then advances every contraction, whose width and velocity drive ApplyContraction and
 * Scroll to shift the items on either side, and only after that drops queued items and finished
 * contractions. Pending actions run in the same Update, first in, first out, and the short-named
 * members near the end forward to the named ones.
 */
using System.Collections.Generic;
using UnityEngine;
public class Marketplace
{
	/// <summary>
	/// One shrinking gap in the row, measured in slot units at Position, whose Width falls over its
	/// animation and whose Velocity is the per-frame change of that width.
	/// </summary>
	protected sealed class Contraction
	{
		protected float position;
		protected float width;
		protected float velocity;
		/// <summary>
		/// Each contraction owns its own animation instance; Marketplace.Scroll resets it with
		/// set_C when the contraction wraps around the row.
		/// </summary>
		protected A.OM animation = new A.OM(A.OM.bwp);
		public A.OM Animation
		{
			get { return this.animation; }
			set { this.animation = value; }
		}
		public float Position
		{
			get { return this.position; }
			set { this.position = value; }
		}
		public float Width
		{
			get { return this.width; }
			set { this.width = value; }
		}
		public float Velocity
		{
			get { return this.velocity; }
			set { this.velocity = value; }
		}
		/// <summary>
		/// Parameters come end-before-start: value runs from inputStart to inputEnd and maps onto
		/// outputStart to outputEnd. The normalised t is reshaped by a quadratic built from three
		/// looked-up constants before the output blend. As with the other curves, equal input
		/// bounds divide by zero and give an infinite or NaN float rather than an exception.
		/// </summary>
		protected float EaseInOut(float value, float inputEnd, float inputStart, float outputEnd, float outputStart)
		{
			float t = (value - inputStart) / (inputEnd - inputStart);
			t = A.VQ.cte(42136) - (A.VQ.cte(42140) - t) * (A.VQ.cte(42144) - t);
			float result = outputStart + (outputEnd - outputStart) * t;
			return result;
		}
		/// <summary>
		/// Same argument order as EaseInOut but squares t. For example, value 5 on inputs 0 to 10
		/// gives t = 0.5, squared to 0.25, so outputs 100 to 200 give 125; at t = 1 the result is
		/// exactly outputEnd.
		/// </summary>
		protected float EaseIn(float value, float inputEnd, float inputStart, float outputEnd, float outputStart)
		{
			float t = (value - inputStart) / (inputEnd - inputStart);
			t *= t;
			float result = outputStart + (outputEnd - outputStart) * t;
			return result;
		}
		/// <summary>
		/// Straight linear map with the same end-before-start argument order; value 5 on inputs 0
		/// to 10 with outputs 100 to 200 gives t = 0.5 and returns 150. Values outside the input
		/// range extrapolate past the outputs rather than being clamped.
		/// </summary>
		protected float Lerp(float value, float inputEnd, float inputStart, float outputEnd, float outputStart)
		{
			float t = (value - inputStart) / (inputEnd - inputStart);
			float result = outputStart + (outputEnd - outputStart) * t;
			return result;
		}
		/// <summary>
		/// Piecewise curve over the animation's current value, used only on the non-Order side. The
		/// thresholds are tested in order and the first one the value reaches picks the band; each
		/// band blends between two adjacent outputs with its own curve shape. A value below every
		/// threshold falls through to a fixed looked-up result.
		/// </summary>
		protected float ComputeFactor()
		{
			float output0 = A.VQ.cte(42148);
			float output1 = A.VQ.cte(42152);
			float output2 = A.VQ.cte(42156);
			float output3 = A.VQ.cte(42160);
			float output4 = A.VQ.cte(42164);
			float output5 = A.VQ.cte(42168);
			float output6 = A.VQ.cte(42172);
			float inputMax = A.VQ.cte(42176);
			float threshold1 = A.VQ.cte(42180);
			float threshold2 = A.VQ.cte(42184);
			float threshold3 = A.VQ.cte(42188);
			float threshold4 = A.VQ.cte(42192);
			float threshold5 = A.VQ.cte(42196);
			float threshold6 = A.VQ.cte(42200);
			// The value read here selects the band below; nothing in this method changes the
			// animation.
			float value = this.animation.get_C().dfh();
			if (value >= threshold1)
			{
				return this.Lerp(value, inputMax, threshold1, output0, output1);
			}
			if (value >= threshold2)
			{
				return this.EaseInOut(value, threshold1, threshold2, output1, output2);
			}
			if (value >= threshold3)
			{
				return this.EaseIn(value, threshold2, threshold3, output2, output3);
			}
			if (value >= threshold4)
			{
				return this.EaseInOut(value, threshold3, threshold4, output3, output4);
			}
			if (value >= threshold5)
			{
				return this.EaseIn(value, threshold4, threshold5, output4, output5);
			}
			if (value >= threshold6)
			{
				return this.EaseInOut(value, threshold5, threshold6, output5, output6);
			}
			return A.VQ.cte(42204);
		}
		/// <summary>
		/// Advances the animation, recomputes Width from it, and derives Velocity from how much
		/// Width changed this frame. Marketplace.Update calls this once per frame per contraction,
		/// before ApplyContraction reads Velocity.
		/// </summary>
		public void Update(Marketplace marketplace, A.XP deltaTime)
		{
			// Captured before any write so the velocity at the end measures this frame's change.
			float previousWidth = this.width;
			bool isOrder = marketplace.Game.SharedState.Side == ESide.Order;
			// The two sides use different animation durations, so the same gap closes at different
			// speeds.
			A.XP animationTime = (!isOrder) ? Global.Consts.UI.Marketplace.Contraction.AnimationTime.Chaos : Global.Consts.UI.Marketplace.Contraction.AnimationTime.Order;
			this.animation.E(deltaTime, animationTime);
			float itemSpacing = Global.Consts.UI.Marketplace.ItemSpacing;
			this.width = A.VQ.cte(42212);
			if (isOrder)
			{
				// Order side: the animation value is scaled and offset, then a quadratic is
				// applied to its magnitude with the sign restored afterwards. This keeps the curve
				// mirrored around zero. Unity's Mathf.Sign returns 1 for zero, so a zero value
				// stays zero after the multiply.
				this.width = this.animation.get_D().dfh() * A.VQ.cte(42216) - A.VQ.cte(42220);
				float sign = Mathf.Sign(this.width);
				this.width = Mathf.Abs(this.width);
				this.width = A.VQ.cte(42224) - (A.VQ.cte(42228) - this.width) * (A.VQ.cte(42232) - this.width);
				this.width *= sign;
				// The shaped value is offset and rescaled back into a fraction of one slot, then
				// turned into pixels by itemSpacing.
				this.width = (this.width + A.VQ.cte(42236)) / A.VQ.cte(42240);
				this.width = itemSpacing * this.width;
			}
			else
			{
				// Chaos side: the width is itemSpacing scaled by a constant minus the piecewise
				// factor, so the factor's bands set how fast the gap shrinks.
				this.width = itemSpacing * (A.VQ.cte(42244) - this.ComputeFactor());
			}
			// The width difference is divided by a constant, so Velocity follows this frame's
			// change in width. A frame where Width does not change gives zero velocity and moves
			// nothing.
			this.velocity = (this.width - previousWidth) / A.VQ.cte(42248);
		}
	}
	protected Game game;
	protected A.FI layout;
	protected MarketplaceElements elements;
	protected FastTexture texture;
	protected A.OM offset = new A.OM();
	/// <summary>
	/// Live widgets in the row; entries queued by RemoveItem stay here until Update's removal step.
	/// </summary>
	protected List<A.TJ> items = new List<A.TJ>();
	/// <summary>
	/// Items awaiting removal. They are kept apart so ApplyContraction and Scroll still see them
	/// while their gap starts to close.
	/// </summary>
	protected List<A.TJ> removedItems = new List<A.TJ>();
	protected A.XP origin = A.XP.D(A.VQ.cte(42116));
	protected bool isActive = A.VQ.C(42120) != 0;
	protected int selection;
	protected A.TB tab;
	protected bool isOpen;
	protected A.TJ draggedItem;
	protected A.ZP dragOrigin = A.ZP.get_G();
	protected int step;
	protected float length;
	/// <summary>
	/// Capacities come from the table and only preallocate; each list starts empty.
	/// </summary>
	protected List<EMarketplaceItem> orderedItems = new List<EMarketplaceItem>(A.VQ.C(42124));
	protected List<EMarketplaceItem> extraItems = new List<EMarketplaceItem>(A.VQ.C(42128));
	protected List<A.XP> positions = new List<A.XP>(A.VQ.C(42132));
	/// <summary>
	/// FIFO of actions: Update ticks each one every frame and retires them strictly from the front.
	/// </summary>
	protected LinkedList<A.KI> pendingActions = new LinkedList<A.KI>();
	/// <summary>
	/// Active gaps in creation order. Update removes them only from the front, so a finished
	/// contraction behind an unfinished one lingers.
	/// </summary>
	protected LinkedList<Marketplace.Contraction> contractions = new LinkedList<Marketplace.Contraction>();
	public Game Game
	{
		get { return this.game; }
	}
	public A.OM Offset
	{
		get { return this.offset; }
		set { this.offset = value; }
	}
	public List<A.TJ> Items
	{
		get { return this.items; }
	}
	/// <summary>
	/// Removing an item takes three effects: a new gap opens at its placement, Length drops by one
	/// item spacing, and the widget is queued. The widget itself leaves Items only in the next
	/// Update, after I() is called on it.
	/// </summary>
	public void RemoveItem(A.TJ K)
	{
		this.AddContraction(K.Placement);
		this.Length = this.Length - Global.Consts.UI.Marketplace.ItemSpacing;
		this.removedItems.Add(K);
	}
	public A.XP Origin
	{
		get { return this.origin; }
	}
	public A.TB Tab
	{
		get { return this.tab; }
		set { this.tab = value; }
	}
	public bool IsOpen
	{
		get { return this.isOpen; }
		set { this.isOpen = value; }
	}
	public A.TJ DraggedItem
	{
		get { return this.draggedItem; }
		set { this.draggedItem = value; }
	}
	public float Length
	{
		get { return this.length; }
		set { this.length = value; }
	}
	public List<EMarketplaceItem> OrderedItems
	{
		get { return this.orderedItems; }
		set { this.orderedItems = value; }
	}
	public List<EMarketplaceItem> ExtraItems
	{
		get { return this.extraItems; }
		set { this.extraItems = value; }
	}
	public void EnqueueAction(A.KI K)
	{
		this.pendingActions.AddLast(K);
	}
	/// <summary>
	/// Scans every item and keeps the one whose placement passes A.XP.H against the best so far,
	/// seeded with A.XP.cmn. Returns null when Items is empty or no placement passes.
	/// </summary>
	public A.TJ GetLeftMostItem()
	{
		A.TJ result = null;
		A.XP leftMostPlacement = A.XP.cmn;
		foreach (A.TJ current in this.items)
		{
			if (A.XP.H(A.XP.D(current.Placement), leftMostPlacement))
			{
				leftMostPlacement = A.XP.D(current.Placement);
				result = current;
			}
		}
		return result;
	}
	/// <summary>
	/// Mirror of GetLeftMostItem using A.XP.G and the seed A.XP.cmm; returns null on an empty list.
	/// </summary>
	public A.TJ GetRightMostItem()
	{
		A.TJ result = null;
		A.XP rightMostPlacement = A.XP.cmm;
		foreach (A.TJ current in this.items)
		{
			if (A.XP.G(A.XP.D(current.Placement), rightMostPlacement))
			{
				rightMostPlacement = A.XP.D(current.Placement);
				result = current;
			}
		}
		return result;
	}
	/// <summary>
	/// Wraps any index, negative or large, into the ordered list. C# remainder keeps the dividend's
	/// sign, so -7 % 5 gives -2. When that falls below the looked-up bound, Count is added to give
	/// 3, and the final modulo keeps the result inside the list. An empty list throws
	/// DivideByZeroException on the first line.
	/// </summary>
	public EMarketplaceItem GetOrderedItem(int K)
	{
		K %= this.orderedItems.Count;
		if (K < A.VQ.C(41616))
		{
			K += this.orderedItems.Count;
		}
		return this.orderedItems[K % this.orderedItems.Count];
	}
	/// <summary>
	/// A new gap starts one full item spacing wide at slot position K and is appended, so it is
	/// updated after every existing gap.
	/// </summary>
	public void AddContraction(float K)
	{
		Marketplace.Contraction item = new Marketplace.Contraction
		{
			Width = Global.Consts.UI.Marketplace.ItemSpacing,
			Position = K
		};
		this.contractions.AddLast(item);
	}
	/// <summary>
	/// Total width of all open gaps, added to a looked-up starting value. Scroll adds it to Length
	/// to get the wrap span.
	/// </summary>
	public float GetCurrentDisplayPositionDelta()
	{
		float total = A.VQ.cte(41620);
		foreach (Marketplace.Contraction current in this.contractions)
		{
			total += current.Width;
		}
		return total;
	}
	/// <summary>
	/// Moves the row by L slots on each side of position K. L is turned into pixels by the slot
	/// width, so L = 0.1 with a slot of 80 pixels moves items by 8 pixels. Items whose placement
	/// passes A.XP.G against K get the negative shift and the rest the positive one. Other
	/// contractions get the same shift in slot units. M is skipped so the gap being applied keeps
	/// its own position.
	/// </summary>
	protected void ApplyContraction(A.XP K, float L, Marketplace.Contraction M)
	{
		float slotWidth = Global.Consts.UI.Marketplace.ItemPosToX - Global.Consts.UI.Marketplace.ItemPosFromX;
		float pixelShift = L * slotWidth;
		foreach (A.TJ current in this.items)
		{
			float shift = (!A.XP.G(A.XP.D(current.Placement), K)) ? pixelShift : (-pixelShift);
			current.D(shift);
		}
		foreach (Marketplace.Contraction current2 in this.contractions)
		{
			if (current2 == M)
			{
				continue;
			}
			current2.Position = current2.Position + ((!A.XP.G(A.XP.D(current2.Position), K)) ? L : (-L));
		}
	}
	/// <summary>
	/// Every item kind listed here belongs to Order or Chaos; any other value, including future
	/// enum members, is Neutral.
	/// </summary>
	public static ESide GetItemSide(EMarketplaceItem K)
	{
		switch (K)
		{
		case EMarketplaceItem.Building_Castle:
		case EMarketplaceItem.Building_Cottage:
		case EMarketplaceItem.Building_Temple:
		case EMarketplaceItem.Building_GuardTower:
		case EMarketplaceItem.Building_CannonTower:
		case EMarketplaceItem.Warrior_Mercenary:
		case EMarketplaceItem.Warrior_Knight:
		case EMarketplaceItem.Warrior_Paladin:
		case EMarketplaceItem.Enchantment_Armour:
		case EMarketplaceItem.Enchantment_Repair:
		case EMarketplaceItem.Enchantment_Explosives:
		case EMarketplaceItem.Enchantment_DoubleEffort:
		case EMarketplaceItem.Spell_Heal:
		case EMarketplaceItem.Spell_Sprint:
		case EMarketplaceItem.Spell_Might:
		case EMarketplaceItem.Spell_Duplicate:
		case EMarketplaceItem.Warrior_ChiefPaladin:
			return ESide.Order;
		case EMarketplaceItem.Building_MainCamp:
		case EMarketplaceItem.Building_Butchery:
		case EMarketplaceItem.Building_Trap:
		case EMarketplaceItem.Building_ScoutTower:
		case EMarketplaceItem.Building_PoisonTower:
		case EMarketplaceItem.Warrior_Goblin:
		case EMarketplaceItem.Warrior_Orc:
		case EMarketplaceItem.Warrior_Mutant:
		case EMarketplaceItem.Enchantment_PatchUp:
		case EMarketplaceItem.Enchantment_Fear:
		case EMarketplaceItem.Enchantment_Overwork:
		case EMarketplaceItem.Enchantment_Spikes:
		case EMarketplaceItem.Spell_Berserker:
		case EMarketplaceItem.Spell_StoneSkin:
		case EMarketplaceItem.Spell_Reanimate:
		case EMarketplaceItem.Spell_Invisibility:
		case EMarketplaceItem.Warrior_SuperMutant:
			return ESide.Chaos;
		}
		return ESide.Neutral;
	}
	/// <summary>
	/// Unlisted kinds fall back to Building, so a new kind missing from the switch is treated as a
	/// building.
	/// </summary>
	public static EMarketplaceItemType GetItemType(EMarketplaceItem K)
	{
		switch (K)
		{
		case EMarketplaceItem.Warrior_Mercenary:
		case EMarketplaceItem.Warrior_Knight:
		case EMarketplaceItem.Warrior_Paladin:
		case EMarketplaceItem.Warrior_Goblin:
		case EMarketplaceItem.Warrior_Orc:
		case EMarketplaceItem.Warrior_Mutant:
		case EMarketplaceItem.Warrior_ChiefPaladin:
		case EMarketplaceItem.Warrior_SuperMutant:
			return EMarketplaceItemType.Warrior;
		case EMarketplaceItem.Building_Castle:
		case EMarketplaceItem.Building_Cottage:
		case EMarketplaceItem.Building_Temple:
		case EMarketplaceItem.Building_GuardTower:
		case EMarketplaceItem.Building_CannonTower:
		case EMarketplaceItem.Building_MainCamp:
		case EMarketplaceItem.Building_Butchery:
		case EMarketplaceItem.Building_Trap:
		case EMarketplaceItem.Building_ScoutTower:
		case EMarketplaceItem.Building_PoisonTower:
			return EMarketplaceItemType.Building;
		case EMarketplaceItem.Enchantment_Armour:
		case EMarketplaceItem.Enchantment_Repair:
		case EMarketplaceItem.Enchantment_Explosives:
		case EMarketplaceItem.Enchantment_DoubleEffort:
		case EMarketplaceItem.Enchantment_PatchUp:
		case EMarketplaceItem.Enchantment_Fear:
		case EMarketplaceItem.Enchantment_Overwork:
		case EMarketplaceItem.Enchantment_Spikes:
			return EMarketplaceItemType.Enchantment;
		case EMarketplaceItem.Spell_Heal:
		case EMarketplaceItem.Spell_Sprint:
		case EMarketplaceItem.Spell_Might:
		case EMarketplaceItem.Spell_Duplicate:
		case EMarketplaceItem.Spell_Berserker:
		case EMarketplaceItem.Spell_StoneSkin:
		case EMarketplaceItem.Spell_Reanimate:
		case EMarketplaceItem.Spell_Invisibility:
			return EMarketplaceItemType.Spell;
		}
		return EMarketplaceItemType.Building;
	}
	/// <summary>
	/// Unmapped level objects fall back to the castle item; the same pattern of a first-case
	/// default holds for every converter below.
	/// </summary>
	public static EMarketplaceItem ItemFromLevelObj(ELevelObj K)
	{
		switch (K)
		{
		case ELevelObj.Castle:
			return EMarketplaceItem.Building_Castle;
		case ELevelObj.Temple:
			return EMarketplaceItem.Building_Temple;
		case ELevelObj.Cottage:
			return EMarketplaceItem.Building_Cottage;
		case ELevelObj.GuardTower:
			return EMarketplaceItem.Building_GuardTower;
		case ELevelObj.CannonTower:
			return EMarketplaceItem.Building_CannonTower;
		case ELevelObj.MainCamp:
			return EMarketplaceItem.Building_MainCamp;
		case ELevelObj.Butchery:
			return EMarketplaceItem.Building_Butchery;
		case ELevelObj.Trap:
			return EMarketplaceItem.Building_Trap;
		case ELevelObj.ScoutTower:
			return EMarketplaceItem.Building_ScoutTower;
		case ELevelObj.PoisonTower:
			return EMarketplaceItem.Building_PoisonTower;
		}
		return EMarketplaceItem.Building_Castle;
	}
	public static EMarketplaceItem ItemFromEnchantment(EEnchantment K)
	{
		switch (K)
		{
		case EEnchantment.Armour:
			return EMarketplaceItem.Enchantment_Armour;
		case EEnchantment.Repair:
			return EMarketplaceItem.Enchantment_Repair;
		case EEnchantment.Explosives:
			return EMarketplaceItem.Enchantment_Explosives;
		case EEnchantment.DoubleEffort:
			return EMarketplaceItem.Enchantment_DoubleEffort;
		case EEnchantment.Fear:
			return EMarketplaceItem.Enchantment_Fear;
		case EEnchantment.Overwork:
			return EMarketplaceItem.Enchantment_Overwork;
		case EEnchantment.PatchUp:
			return EMarketplaceItem.Enchantment_PatchUp;
		case EEnchantment.Spikes:
			return EMarketplaceItem.Enchantment_Spikes;
		}
		return EMarketplaceItem.Enchantment_Armour;
	}
	public static EMarketplaceItem ItemFromSpell(ESpell K)
	{
		switch (K)
		{
		case ESpell.Heal:
			return EMarketplaceItem.Spell_Heal;
		case ESpell.Sprint:
			return EMarketplaceItem.Spell_Sprint;
		case ESpell.Might:
			return EMarketplaceItem.Spell_Might;
		case ESpell.Duplicate:
			return EMarketplaceItem.Spell_Duplicate;
		case ESpell.Berserker:
			return EMarketplaceItem.Spell_Berserker;
		case ESpell.StoneSkin:
			return EMarketplaceItem.Spell_StoneSkin;
		case ESpell.Invisibility:
			return EMarketplaceItem.Spell_Invisibility;
		case ESpell.Reanimate:
			return EMarketplaceItem.Spell_Reanimate;
		}
		return EMarketplaceItem.Spell_Heal;
	}
	public static EMarketplaceItem ItemFromWarrior(EWarrior K)
	{
		switch (K)
		{
		case EWarrior.Mercenary:
			return EMarketplaceItem.Warrior_Mercenary;
		case EWarrior.Knight:
			return EMarketplaceItem.Warrior_Knight;
		case EWarrior.Paladin:
			return EMarketplaceItem.Warrior_Paladin;
		case EWarrior.ChiefPaladin:
			return EMarketplaceItem.Warrior_ChiefPaladin;
		case EWarrior.Goblin:
			return EMarketplaceItem.Warrior_Goblin;
		case EWarrior.Orc:
			return EMarketplaceItem.Warrior_Orc;
		case EWarrior.Mutant:
			return EMarketplaceItem.Warrior_Mutant;
		case EWarrior.SuperMutant:
			return EMarketplaceItem.Warrior_SuperMutant;
		}
		return EMarketplaceItem.Warrior_Mercenary;
	}
	public static ESpell ItemToSpell(EMarketplaceItem K)
	{
		switch (K)
		{
		case EMarketplaceItem.Spell_Heal:
			return ESpell.Heal;
		case EMarketplaceItem.Spell_Sprint:
			return ESpell.Sprint;
		case EMarketplaceItem.Spell_Might:
			return ESpell.Might;
		case EMarketplaceItem.Spell_Duplicate:
			return ESpell.Duplicate;
		case EMarketplaceItem.Spell_Berserker:
			return ESpell.Berserker;
		case EMarketplaceItem.Spell_StoneSkin:
			return ESpell.StoneSkin;
		case EMarketplaceItem.Spell_Invisibility:
			return ESpell.Invisibility;
		case EMarketplaceItem.Spell_Reanimate:
			return ESpell.Reanimate;
		}
		return ESpell.Heal;
	}
	public static EEnchantment ItemToEnchantment(EMarketplaceItem K)
	{
		switch (K)
		{
		case EMarketplaceItem.Enchantment_Armour:
			return EEnchantment.Armour;
		case EMarketplaceItem.Enchantment_Repair:
			return EEnchantment.Repair;
		case EMarketplaceItem.Enchantment_Explosives:
			return EEnchantment.Explosives;
		case EMarketplaceItem.Enchantment_DoubleEffort:
			return EEnchantment.DoubleEffort;
		case EMarketplaceItem.Enchantment_Fear:
			return EEnchantment.Fear;
		case EMarketplaceItem.Enchantment_Overwork:
			return EEnchantment.Overwork;
		case EMarketplaceItem.Enchantment_PatchUp:
			return EEnchantment.PatchUp;
		case EMarketplaceItem.Enchantment_Spikes:
			return EEnchantment.Spikes;
		}
		return EEnchantment.Armour;
	}
	public static EWarrior ItemToWarrior(EMarketplaceItem K)
	{
		switch (K)
		{
		case EMarketplaceItem.Warrior_Mercenary:
			return EWarrior.Mercenary;
		case EMarketplaceItem.Warrior_Knight:
			return EWarrior.Knight;
		case EMarketplaceItem.Warrior_Paladin:
			return EWarrior.Paladin;
		case EMarketplaceItem.Warrior_ChiefPaladin:
			return EWarrior.ChiefPaladin;
		case EMarketplaceItem.Warrior_Goblin:
			return EWarrior.Goblin;
		case EMarketplaceItem.Warrior_Orc:
			return EWarrior.Orc;
		case EMarketplaceItem.Warrior_Mutant:
			return EWarrior.Mutant;
		case EMarketplaceItem.Warrior_SuperMutant:
			return EWarrior.SuperMutant;
		}
		return EWarrior.Mercenary;
	}
	public static ELevelObj ItemToLevelObj(EMarketplaceItem K)
	{
		switch (K)
		{
		case EMarketplaceItem.Building_Castle:
			return ELevelObj.Castle;
		case EMarketplaceItem.Building_Temple:
			return ELevelObj.Temple;
		case EMarketplaceItem.Building_Cottage:
			return ELevelObj.Cottage;
		case EMarketplaceItem.Building_GuardTower:
			return ELevelObj.GuardTower;
		case EMarketplaceItem.Building_CannonTower:
			return ELevelObj.CannonTower;
		case EMarketplaceItem.Building_MainCamp:
			return ELevelObj.MainCamp;
		case EMarketplaceItem.Building_Butchery:
			return ELevelObj.Butchery;
		case EMarketplaceItem.Building_Trap:
			return ELevelObj.Trap;
		case EMarketplaceItem.Building_ScoutTower:
			return ELevelObj.ScoutTower;
		case EMarketplaceItem.Building_PoisonTower:
			return ELevelObj.PoisonTower;
		}
		return ELevelObj.Castle;
	}
	/// <summary>
	/// Spells of both sides map onto this enum; non-spell kinds get Heal.
	/// </summary>
	public static EOrderPowerup ItemToOrderPowerup(EMarketplaceItem K)
	{
		switch (K)
		{
		case EMarketplaceItem.Spell_Heal:
			return EOrderPowerup.Heal;
		case EMarketplaceItem.Spell_Sprint:
			return EOrderPowerup.Sprint;
		case EMarketplaceItem.Spell_Might:
			return EOrderPowerup.Might;
		case EMarketplaceItem.Spell_Duplicate:
			return EOrderPowerup.Duplicate;
		case EMarketplaceItem.Spell_Berserker:
			return EOrderPowerup.Berserker;
		case EMarketplaceItem.Spell_StoneSkin:
			return EOrderPowerup.StoneSkin;
		case EMarketplaceItem.Spell_Invisibility:
			return EOrderPowerup.Invisibility;
		case EMarketplaceItem.Spell_Reanimate:
			return EOrderPowerup.Reanimate;
		}
		return EOrderPowerup.Heal;
	}
	/// <summary>
	/// Only four enchantments have a mapping here; every other kind, including Chaos spells,
	/// returns Repair.
	/// </summary>
	public static EChaosPowerup ItemToChaosPowerup(EMarketplaceItem K)
	{
		switch (K)
		{
		case EMarketplaceItem.Enchantment_Repair:
			return EChaosPowerup.Repair;
		case EMarketplaceItem.Enchantment_Fear:
			return EChaosPowerup.Fear;
		case EMarketplaceItem.Enchantment_Overwork:
			return EChaosPowerup.Overwork;
		case EMarketplaceItem.Enchantment_Spikes:
			return EChaosPowerup.Spikes;
		}
		return EChaosPowerup.Repair;
	}
	/// <summary>
	/// A.XP version of the instance-level EaseInOut with the same end-before-start argument order:
	/// K is the value, L and M the input end and start, N and O the output end and start.
	/// </summary>
	protected A.XP EaseInOut(A.XP K, A.XP L, A.XP M, A.XP N, A.XP O)
	{
		A.XP t = A.XP.D(A.XP.F(K, M), A.XP.F(L, M));
		t = A.XP.F(A.XP.D(A.VQ.cte(42068)), A.XP.C(A.XP.F(A.XP.D(A.VQ.cte(42072)), t), A.XP.F(A.XP.D(A.VQ.cte(42076)), t)));
		A.XP result = A.XP.E(O, A.XP.C(A.XP.F(N, O), t));
		return result;
	}
	/// <summary>
	/// A.XP linear map in the same argument order; a value halfway between M and L returns the
	/// midpoint of O and N.
	/// </summary>
	protected A.XP Lerp(A.XP K, A.XP L, A.XP M, A.XP N, A.XP O)
	{
		A.XP t = A.XP.D(A.XP.F(K, M), A.XP.F(L, M));
		A.XP result = A.XP.E(O, A.XP.C(A.XP.F(N, O), t));
		return result;
	}
	public void SetActive(bool c)
	{
		this.isActive = c;
	}
	/// <summary>
	/// Scrolls all items by K pixels and carries every gap along by the same amount in slot units;
	/// K = 40 with an 80-pixel slot moves gaps by 0.5. A gap pushed outside the span from the
	/// looked-up lower bound to Length plus open gap widths is wrapped with Mathf.Repeat, which
	/// lands it in [0, span). Its animation is then reset and its width set to a fixed value.
	/// </summary>
	public void Scroll(float K)
	{
		foreach (A.TJ current in this.items)
		{
			current.D(K);
		}
		float slotWidth = Global.Consts.UI.Marketplace.ItemPosToX - Global.Consts.UI.Marketplace.ItemPosFromX;
		float indexShift = K / slotWidth;
		float wrapLength = this.Length + this.GetCurrentDisplayPositionDelta();
		foreach (Marketplace.Contraction current2 in this.contractions)
		{
			current2.Position = current2.Position + indexShift;
			if (current2.Position < A.VQ.cte(42080) || current2.Position > wrapLength)
			{
				current2.Position = Mathf.Repeat(current2.Position, wrapLength);
				current2.Animation.set_C(A.OM.bwq);
				current2.Width = A.VQ.cte(42084);
			}
		}
	}
	/// <summary>
	/// Moves the dragged item by the pointer's change since dragOrigin, then clamps its cms
	/// component against a limit from A.TJ.C, which depends on the player's side. The clamp amount
	/// is applied to the item as a correction.
	/// </summary>
	public void DragTo(int K, int L)
	{
		// Without a dragged item both the move and the origin update are skipped, so the next drag
		// starts from the last stored origin.
		if (this.draggedItem == null)
		{
			return;
		}
		A.ZP point = A.ZP.D(new Vector2(K, L));
		A.TJ item = this.draggedItem;
		item.set_C(A.ZP.L(item.Position, A.ZP.K(point, this.dragOrigin)));
		A.ZP position = this.draggedItem.Position;
		A.XP limit = A.TJ.C(position.cmr, A.XP.D(A.VQ.cte(42088)), (int)this.game.SharedState.Side == A.VQ.C(42092));
		A.ZP current = this.draggedItem.Position;
		A.XP clamped = A.XP.D(A.CQ.E(A.CQ.D(current.cms, limit)));
		A.XP correction = A.XP.F(clamped, this.draggedItem.Position.cms);
		A.TJ corrected = this.draggedItem;
		corrected.set_C(A.ZP.L(corrected.Position, new A.ZP(A.XP.D(A.VQ.cte(42096)), correction)));
		// The origin is set to the pointer plus the clamp correction, so the next call measures
		// its delta from where the item really sits. A clamped move is therefore not replayed.
		this.dragOrigin.cmr = point.cmr;
		this.dragOrigin.cms = A.XP.E(point.cms, correction);
	}
	/// <summary>
	/// Places the dragged item at an absolute point and resets dragOrigin there, so a following
	/// DragTo moves relative to that point.
	/// </summary>
	public void SetDragPosition(int K, int L)
	{
		if (this.draggedItem == null)
		{
			return;
		}
		A.ZP vector = new A.ZP(A.XP.D(K), A.XP.D(L));
		this.draggedItem.set_C(vector);
		this.dragOrigin.cmr = vector.cmr;
		this.dragOrigin.cms = vector.cms;
	}
	public void ReleaseDraggedItem()
	{
		this.draggedItem = null;
	}
	public A.TJ GetDraggedItem()
	{
		return this.draggedItem;
	}
	/// <summary>
	/// Passes K to every item's C; the call is made for each item, including ones queued for
	/// removal.
	/// </summary>
	public void NotifyItems(int K)
	{
		foreach (A.TJ current in this.items)
		{
			current.C(K);
		}
	}
	public void RefreshItems()
	{
		foreach (A.TJ current in this.items)
		{
			current.cyd();
		}
	}
	/// <summary>
	/// A kind not in the order list is a no-op. List.Remove deletes only the first occurrence,
	/// while every widget of that kind still gets K().
	/// </summary>
	public void RemoveOrderedItem(EMarketplaceItem K)
	{
		if (!this.OrderedItems.Contains(K))
		{
			return;
		}
		this.OrderedItems.Remove(K);
		foreach (A.TJ current in this.Items)
		{
			if (current.get_C() == K)
			{
				current.K();
			}
		}
	}
	/// <summary>
	/// Per-frame step whose order matters: gaps move the row first, then finished gaps and queued
	/// items are dropped, then pending actions tick and retire.
	/// </summary>
	protected void Update(A.XP K)
	{
		float slotWidth;
		foreach (Marketplace.Contraction current in this.contractions)
		{
			// Update must come first so Velocity reflects this frame before it is applied. The
			// following Scroll also shifts every contraction's Position, including ones later in
			// this loop.
			current.Update(this, K);
			this.ApplyContraction(A.XP.D(current.Position), current.Velocity, current);
			slotWidth = Global.Consts.UI.Marketplace.ItemPosToX - Global.Consts.UI.Marketplace.ItemPosFromX;
			this.Scroll(current.Velocity * slotWidth * A.VQ.cte(42100));
		}
		// Retires finished gaps only from the front and stops at the first unfinished one, keeping
		// the list in creation order.
		while (this.contractions.Count > A.VQ.C(42104))
		{
			if (!this.contractions.First.Value.Animation.D())
			{
				break;
			}
			this.contractions.RemoveFirst();
		}
		// Queued widgets leave Items here, after this frame's contractions have already moved
		// them; the queue is then cleared so each is removed once.
		if (this.removedItems.Count > A.VQ.C(42108))
		{
			foreach (A.TJ current2 in this.removedItems)
			{
				current2.I();
				this.Items.Remove(current2);
			}
			this.removedItems.Clear();
		}
		// Every pending action is ticked before any is retired, so actions behind an unfinished
		// one still advance.
		foreach (A.KI current3 in this.pendingActions)
		{
			current3.C(K);
		}
		// An action is applied to the world and removed only when it and all actions ahead of it
		// report done; this keeps completion in enqueue order.
		while (this.pendingActions.Count > A.VQ.C(42112))
		{
			A.KI value = this.pendingActions.First.Value;
			if (!value.C())
			{
				break;
			}
			value.C(this.game.World);
			this.pendingActions.RemoveFirst();
		}
	}
	// Caller names (accessor style of A/OD.cs): the letters the shop, the input and the items use.
	public static ESide C(EMarketplaceItem K) { return GetItemSide(K); }
	public static EMarketplaceItemType cxs(EMarketplaceItem K) { return GetItemType(K); }
	public static EMarketplaceItem C(ELevelObj K) { return ItemFromLevelObj(K); }
	public static EMarketplaceItem C(EEnchantment K) { return ItemFromEnchantment(K); }
	public static EMarketplaceItem C(ESpell K) { return ItemFromSpell(K); }
	public static EMarketplaceItem C(EWarrior K) { return ItemFromWarrior(K); }
	public static ESpell D(EMarketplaceItem K) { return ItemToSpell(K); }
	public static EEnchantment cxw(EMarketplaceItem K) { return ItemToEnchantment(K); }
	public static EWarrior cxx(EMarketplaceItem K) { return ItemToWarrior(K); }
	public static ELevelObj cxy(EMarketplaceItem K) { return ItemToLevelObj(K); }
	public static EOrderPowerup cxt(EMarketplaceItem K) { return ItemToOrderPowerup(K); }
	public static EChaosPowerup cxu(EMarketplaceItem K) { return ItemToChaosPowerup(K); }
	/// <summary>
	/// Returns the live list itself, so edits by callers change the shop order directly.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName] public List<EMarketplaceItem> get_C() { return this.OrderedItems; }
	public float cxp() { return this.GetCurrentDisplayPositionDelta(); }
	public void C(A.KI K) { this.EnqueueAction(K); }
	public void C(A.TJ K) { this.RemoveItem(K); }
	public void C(int K, int L) { this.DragTo(K, L); }
	public void D(int K, int L) { this.SetDragPosition(K, L); }
	public void E(float K) { this.Scroll(K); }
	public A.TJ F() { return this.GetDraggedItem(); }
	public void cxq() { this.ReleaseDraggedItem(); }
	// Battle's names: cxr = NotifyItems (main building level), cxv = RemoveOrderedItem, cxz = RefreshItems.
	public void cxr(int K) { this.NotifyItems(K); }
	public void cxv(EMarketplaceItem K) { this.RemoveOrderedItem(K); }
	public void cxz() { this.RefreshItems(); }
	// Game's names for the static maps.
	public static EMarketplaceItemType GetBestMarketplaceItemType(EMarketplaceItem K) { return GetItemType(K); }
	public static ESide GetAssociatedSide(EMarketplaceItem K) { return GetItemSide(K); }
	/// <summary>
	/// Store outcomes Game reports to analytics.
	/// </summary>
	public enum PurchaseResultType
	{
		Purchased,
		Aborted
	}
	protected void C(A.XP K) { this.Update(K); }
	protected A.XP C(A.XP K, A.XP L, A.XP M, A.XP N, A.XP O) { return this.EaseInOut(K, L, M, N, O); }
	protected A.XP D(A.XP K, A.XP L, A.XP M, A.XP N, A.XP O) { return this.Lerp(K, L, M, N, O); }
	// The panel (A/EI.cs) calls the fields above by its own names.
	protected Game _game { get { return this.game; } set { this.game = value; } }
	protected MarketplaceElements _marketEntities { get { return this.elements; } set { this.elements = value; } }
	protected FastTexture _texPanel { get { return this.texture; } set { this.texture = value; } }
	protected A.FI _resources { get { return this.layout; } set { this.layout = value; } }
	protected List<A.TJ> _marketplaceItems { get { return this.items; } set { this.items = value; } }
	protected List<EMarketplaceItem> _itemsOrder { get { return this.orderedItems; } set { this.orderedItems = value; } }
	protected List<EMarketplaceItem> _blockedItems { get { return this.extraItems; } set { this.extraItems = value; } }
	protected A.TB marketBackground { get { return this.tab; } set { this.tab = value; } }
	protected A.OM _reductionScroll { get { return this.offset; } set { this.offset = value; } }
	protected float _vertPosSkilll { get { return this.length; } set { this.length = value; } }
	protected bool _showSkillsToggle { get { return this.isOpen; } set { this.isOpen = value; } }
	protected A.XP _animDelayMS { get { return this.origin; } set { this.origin = value; } }
	protected A.TJ _marketplaceDrag { get { return this.draggedItem; } set { this.draggedItem = value; } }
	protected A.ZP _dragStartPos { get { return this.dragOrigin; } set { this.dragOrigin = value; } }
	// The tutorial's name for IsOpen.
	public bool Expanded { get { return this.isOpen; } set { this.isOpen = value; } }
}
