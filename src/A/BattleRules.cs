/*
 * Holds one player's battle rules: a list of marketplace entries built per instance, plus lookups
 * that turn buildings, warriors, enchantments and spells into stats, costs, sides and timings read
 * from Global.Consts.Battle. Most building and warrior stat getters pass their base value through
 * ApplyUpgrades. ApplyUpgrades reads the matching ZK entry's upgrade tables or, for an item of a
 * side other than the static PredictionSide, hands the call to ParentRules. PredictionSide,
 * PredictionCamp and MaxEnergyItem are static, so every instance shares them. Serialize and
 * Deserialize save and restore the entries in list order under a checksum, and the letter-named
 * methods at the end forward to the descriptive ones.
 */
using UnityEngine;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// An instance can only be built through the constructor that takes the communicator, and it
	/// has no Parent until ParentRules or set_C assigns one.
	/// </summary>
	public sealed class FJ
	{
		/// <summary>
		/// Side whose own entries ApplyUpgrades reads directly; an item owned by any other side is
		/// forwarded to Parent when one is set. During that forwarded call ApplyUpgrades swaps this
		/// value to the owner's side and restores it afterwards, so code reached from the parent's
		/// call sees the owner's side.
		/// </summary>
		public static ESide PredictionSide;
		/// <summary>
		/// Level fed to the upgrade tables for an item of another side when there is no Parent to
		/// forward to and the item isn't MaxEnergyItem.
		/// </summary>
		public static int PredictionCamp;
		/// <summary>
		/// Rules that answer ApplyUpgrades for items owned by a side other than PredictionSide;
		/// while it is null, this instance handles those items itself and uses PredictionCamp as
		/// their level.
		/// </summary>
		protected BattleRules Parent;
		/// <summary>
		/// Entries in the order the constructor adds them, which is the numeric order of the item
		/// enum. Serialize, Deserialize and the two Available lists all walk this order, and
		/// GetMarketplace returns the first entry with a matching item.
		/// </summary>
		protected List<EJ> Marketplaces = new List<EJ>();

		/// <summary>
		/// Builds one entry per item whose enum value lies from Building_ScoutTower up to but not
		/// including Warrior_Goblin, so the list follows the enum's numeric order. Buildings and
		/// warriors get a ZK, which also receives the communicator; enchantments and spells get a
		/// PK. Items of any other type get no entry at all, and GetMarketplace later returns null
		/// for them.
		/// </summary>
		public FJ(UM communicator)
		{
			for(int i = (int)EMarketplaceItem.Building_ScoutTower; i < (int)EMarketplaceItem.Warrior_Goblin; i++)
			{
				EMarketplaceItem item = (EMarketplaceItem)i;
				EMarketplaceItemType type = Marketplace.cxs(item);
				switch(type)
				{
				case EMarketplaceItemType.Building:
				case EMarketplaceItemType.Warrior:
					Marketplaces.Add(new ZK(communicator, item));
					break;
				case EMarketplaceItemType.Enchantment:
				case EMarketplaceItemType.Spell:
					Marketplaces.Add(new PK(item));
					break;
				default:
					break;
				}
			}



			// Each default item must already have an entry from the loop above: GetMarketplace
			// returns null for one that doesn't, and setting Available on that null throws
			// NullReferenceException. These loops only switch flags on, and an item listed in both
			// arrays is simply set twice.
			EMarketplaceItem[] OrderDefaultItems = Global.Consts.Battle.Marketplace.OrderDefaultItems;
			for(int i = 0; i < OrderDefaultItems.Length; i++)
			{
				EMarketplaceItem item = OrderDefaultItems[i];
				GetMarketplace(item).Available = true;
			}

			EMarketplaceItem[] ChaosDefaultItems = Global.Consts.Battle.Marketplace.ChaosDefaultItems;
			for(int i = 0; i < ChaosDefaultItems.Length; i++)
			{
				EMarketplaceItem item = ChaosDefaultItems[i];
				GetMarketplace(item).Available = true;
			}
		}
		
		

		/// <summary>
		/// When ApplyUpgrades handles this item itself, it uses level 6 instead of the entry's
		/// energy level or PredictionCamp. The field starts as Building_Castle, and the bct and
		/// LastPurchasedItem properties read and write this same static field.
		/// </summary>
		public static EMarketplaceItem MaxEnergyItem = EMarketplaceItem.Building_Castle;

		// The battle's start panel (LJ) resets it under the name bct.
		public static EMarketplaceItem bct { get { return MaxEnergyItem; } set { MaxEnergyItem = value; } }
		// GameplayGUI's name (it calls this class PurchaseState): the supercharged item bought
		// with diamonds.
		public static EMarketplaceItem LastPurchasedItem { get { return MaxEnergyItem; } set { MaxEnergyItem = value; } }

		/// <summary>
		/// Reads and writes the same Parent field that ApplyUpgrades forwards to; assigning null
		/// makes this instance handle other-side items itself with PredictionCamp.
		/// </summary>
		public BattleRules ParentRules
		{
			get { return Parent; }
			set { Parent = value; }
		}
		// Battle.G(string) installs the other player's rules as the parent under this name.
		[System.Runtime.CompilerServices.SpecialName]
		public void set_C(FJ parent) { ParentRules = parent; }
		/// <summary>
		/// Replacing the list changes what GetMarketplace, the Available lists, Serialize and
		/// Deserialize see. Deserialize matches records to this list by position, so a replacement
		/// list must keep the order in which the saved string was written.
		/// </summary>
		public List<EJ> MarketplaceList
		{
			get { return Marketplaces; }
			set { Marketplaces = value; }
		}


		/// <summary>
		/// Linear search that returns the first entry whose MarketItem matches, or null when none
		/// does, as for items the constructor skipped. ApplyUpgrades copes with null through its
		/// "as ZK" check; the constructor does not check.
		/// </summary>
		public EJ GetMarketplace(EMarketplaceItem marketItem)
		{
			foreach(EJ t in Marketplaces)
			{
				if (t.MarketItem == marketItem)
				{
					return t;
				}
			}
			
			return null;
		}

		
		/// <summary>
		/// Returns value changed by one stat's upgrade pair: the result is XP.E(XP.C(value, upg),
		/// upg2), where upg and upg2 come from the entry's bdg and bdh tables at the stat's index,
		/// each combined with a level. When there is no ZK entry, or its E(stat) gives null, upg
		/// and upg2 stay XP.D(0) and those zero values are what get combined with value.
		/// </summary>
		public XP ApplyUpgrades(XP value, EMarketplaceItem marketItem, EStatType stat)
		{
			XP upg = XP.D(0);
			XP upg2 = XP.D(0);
			
			ESide sideItemOwner = Marketplace.C(marketItem);
			
			// Forwarding needs both a differing owner and a parent; without a parent the code
			// below handles the item here and uses PredictionCamp as its level.
			if (sideItemOwner != PredictionSide)
			{
				if (Parent != null)
				{
					// PredictionSide holds the owner's side for the length of the parent's call,
					// so the parent treats the item as one of its own side's items. The old value
					// is restored before returning. Example: with PredictionSide Order and a Chaos
					// item, the parent runs with Chaos, and Order is back in place afterwards.
					ESide tmp = PredictionSide;
					
					PredictionSide = sideItemOwner;
					
					XP result = Parent.ApplyUpgrades(value, marketItem, stat);
					
					PredictionSide = tmp;
					
					return result;
				}
			}

			// Spells and enchantments are held as PK, so this cast gives null for them and they
			// receive no upgrade here.
			ZK StrategicMarketplace = GetMarketplace(marketItem) as ZK;

			if (StrategicMarketplace != null)
			{
				ZK.Stat Energy = StrategicMarketplace.E(stat);

				// upgradeIndex is looked up even when Energy is null, but it is used only inside
				// the branch below.
				int upgradeIndex = StrategicMarketplace.Upgrades.C(stat);

				if (Energy != null)
				{
					// Level choice: the MaxEnergyItem uses 6. Otherwise an item of another side,
					// which reaches here only when Parent is null, uses PredictionCamp, and an
					// own-side item uses its entry's Energy.Level. Example: PredictionSide Order,
					// no parent, PredictionCamp 2, and a Chaos item that isn't MaxEnergyItem gives
					// level 2; an Order item gives Energy.Level.
					int nextEnergyLevel = (marketItem == MaxEnergyItem) ? 6 : ((sideItemOwner != PredictionSide) ? PredictionCamp : Energy.Level);

					// bdg and bdh are indexed in parallel by the same upgradeIndex; the first is
					// combined with the level through CQ.E and the second through XP.C.
					upg = CQ.E(StrategicMarketplace.Upgrades.bdg[upgradeIndex], XP.D(nextEnergyLevel));
					upg2 = XP.C(StrategicMarketplace.Upgrades.bdh[upgradeIndex], XP.D(nextEnergyLevel));
				}
			}

			// Order matters here: upg is combined with value first through XP.C, then upg2 is
			// combined with that result through XP.E.
			return XP.E(XP.C(value, upg), upg2);			
		}

		/// <summary>
		/// Collects available entries whose item Marketplace.C maps to Order, in list order.
		/// Entries of any other side, Neutral included, appear in neither this array nor
		/// GetAvailableChaosItems, and an empty array comes back when none qualify.
		/// </summary>
		public EMarketplaceItem[] GetAvailableOrderItems()
		{
			List<EMarketplaceItem> ret = new List<EMarketplaceItem>();

			foreach(EJ item in Marketplaces)
			{
				if (item.Available && (Marketplace.C(item.MarketItem) == ESide.Order))
				{
					ret.Add(item.MarketItem);
				}
			}
			
			return ret.ToArray();
		}

		/// <summary>
		/// Same filter as GetAvailableOrderItems, using the Chaos side.
		/// </summary>
		public EMarketplaceItem[] GetAvailableChaosItems()
		{
			List<EMarketplaceItem> ret = new List<EMarketplaceItem>();
			
			foreach(EJ item in Marketplaces)
			{
				if (item.Available && (Marketplace.C(item.MarketItem) == ESide.Chaos))
				{
					ret.Add(item.MarketItem);
				}
			}
			
			return ret.ToArray();
		}


		/// <summary>
		/// Writes one record per entry, in list order: "\r\n", the item's enum name, ":", 1 or 0
		/// for Available, the entry's own C() text and a closing "}". Example: an available
		/// Building_Castle entry whose C() returns "abc" adds "\r\nBuilding_Castle:1abc}". An empty
		/// list still yields the checksum line, computed over the empty string.
		/// </summary>
		public string Serialize()
		{
			string ret = string.Empty;
			
			foreach(EJ item in Marketplaces)
			{
				ret += "\r\n";
				ret += item.MarketItem;
				ret += ":";
				// The int 1 or 0 becomes one digit character, which Deserialize reads as the
				// single character just after the last ':'.
				ret += item.Available ? 1 : 0;
				ret += item.C();
				ret += "}";
			}
			
			// The checksum is computed from the records built above only, before the "Checksum:"
			// label is appended.
			ret = ret + "\r\nChecksum:" + Global.Helper.GetMd5Sum(ret);
			
			return ret;			
		}

		/// <summary>
		/// Does nothing when Global.Helper.FailedChecksumCheck reports failure; otherwise it parses
		/// the text handed back through oldstring. Record i is matched against Marketplaces[i] by
		/// position, and a record whose name differs from that entry's item is skipped. A string
		/// saved from a list in another order therefore restores nothing at the mismatched
		/// positions.
		/// </summary>
		public void Deserialize(string md5strategy)
		{
			string oldstring;
			if (Global.Helper.FailedChecksumCheck(md5strategy, out oldstring))
			{
				return;
			}
			
			string md5result = oldstring;
			
			// Splitting on '\r' leaves an empty first piece, the text before the first "\r\n", and
			// starts every later piece with '\n'. That is why record i is read from result[i+1]
			// and its name starts at index 1. The loop reads one piece per entry, so fewer pieces
			// make result[i+1] throw IndexOutOfRangeException.
			string[] result = md5result.Split(new char[] {'\r'});
			
			for(int i = 0; i < Marketplaces.Count; i++)
			{
				// Trace for "\nBuilding_Castle:1abc}": the last ':' is at 16, so endtypeIndex is
				// 17. The name is Substring(1, 15), which is "Building_Castle", and the flag is
				// the '1' at index 17. The data is Substring(18, 22 - 19 = 3), which is "abc",
				// dropping the trailing "}".
				int endtypeIndex = result[i+1].LastIndexOf(":")+1;
				string gitem = result[i+1].Substring(1, endtypeIndex-2);
				if (Marketplaces[i].MarketItem.ToString()==gitem)
				{
					Marketplaces[i].Available = result[i+1][endtypeIndex]=='1';
					string type = result[i+1].Substring(endtypeIndex+1, result[i+1].Length-(endtypeIndex+2));
					// Only matched entries receive their data through D(type); for skipped records
					// the entry's Available flag and data stay as they were.
					Marketplaces[i].D(type);
				}
			}
		}



		
		/// <summary>
		/// Base HP comes from Global.Consts.Battle.LevelObjs.HP, with HP.Default for any object not
		/// listed. When Marketplace.C maps the object to an item, the value then goes through
		/// ApplyUpgrades with EStatType.HP; objects that map to None keep the base value.
		/// </summary>
		public XP GetHP(ELevelObj levelObj)
		{
			XP result = XP.D(13);
			
			switch(levelObj)
			{
			case ELevelObj.MainCamp:
				result = Global.Consts.Battle.LevelObjs.HP.MainCamp;
				break;
				
			case ELevelObj.SlavesCage:
				result = Global.Consts.Battle.LevelObjs.HP.SlavesCage;
				break;
				
			case ELevelObj.Slaughterhouse:
				result = Global.Consts.Battle.LevelObjs.HP.Slaughterhouse;
				break;
				
			case ELevelObj.ScoutTower:
				result = Global.Consts.Battle.LevelObjs.HP.ScoutTower;
				break;
				
			case ELevelObj.PoisonTower:
				result = Global.Consts.Battle.LevelObjs.HP.PoisonTower;
				break;
				
			case ELevelObj.Castle:
				result = Global.Consts.Battle.LevelObjs.HP.Castle;
				break;
				
			case ELevelObj.Cottage:
				result = Global.Consts.Battle.LevelObjs.HP.Cottage;
				break;
				
			case ELevelObj.Temple:
				result = Global.Consts.Battle.LevelObjs.HP.Temple;
				break;
				
			case ELevelObj.GuardTower:
				result = Global.Consts.Battle.LevelObjs.HP.GuardTower;
				break;
				
			case ELevelObj.CannonTower:
				result = Global.Consts.Battle.LevelObjs.HP.CannonTower;
				break;
				
			case ELevelObj.Prop:
				result = Global.Consts.Battle.LevelObjs.HP.Prop;
				break;
				
			default:
				result = Global.Consts.Battle.LevelObjs.HP.Default;
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(levelObj);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.HP);
			}
			
			return result;
		}
		/// <summary>
		/// Only six producing objects get a base value. Every other object starts at XP.D(0), which
		/// still goes through ApplyUpgrades with ResourceProd when the object maps to an item.
		/// SlavesCage reads the Rage constant SlavesCageNoPrisoner rather than a food or faith one.
		/// </summary>
		public XP GetResourceProduction(ELevelObj levelObj)
		{
			XP result = XP.D(0);
			
			switch(levelObj)
			{
			case ELevelObj.MainCamp:
				result = XP.D(Global.Consts.Battle.LevelObjs.Production.ChaosFood.MainCamp);
				break;
				
			case ELevelObj.SlavesCage:
				result = XP.D(Global.Consts.Battle.LevelObjs.Production.Rage.SlavesCageNoPrisoner);
				break;
				
			case ELevelObj.Slaughterhouse:
				result = XP.D(Global.Consts.Battle.LevelObjs.Production.ChaosFood.Slaughterhouse);
				break;
				
			case ELevelObj.Castle:
				result = XP.D(Global.Consts.Battle.LevelObjs.Production.OrderFood.Castle);
				break;
				
			case ELevelObj.Cottage:
				result = XP.D(Global.Consts.Battle.LevelObjs.Production.OrderFood.Cottage);
				break;
				
			case ELevelObj.Temple:
				result = XP.D(Global.Consts.Battle.LevelObjs.Production.Faith.Temple);
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(levelObj);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.ResourceProd);
			}
			
			return result;
		}
		/// <summary>
		/// Same pattern as GetResourceProduction, using the ResourceProductionTime table and
		/// EStatType.ProductionTime; towers and other unlisted objects start from XP.D(0).
		/// </summary>
		public XP GetProductionTime(ELevelObj levelObj)
		{
			XP result = XP.D(0);
			
			switch(levelObj)
			{
			case ELevelObj.MainCamp:
				result = Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.MainCamp;
				break;
				
			case ELevelObj.Castle:
				result = Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Castle;
				break;
				
			case ELevelObj.SlavesCage:
				result = Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.SlavesCage;
				break;
				
			case ELevelObj.Slaughterhouse:
				result = Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Slaughterhouse;
				break;
				
			case ELevelObj.Cottage:
				result = Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Cottage;
				break;
				
			case ELevelObj.Temple:
				result = Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Temple;
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(levelObj);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.ProductionTime);
			}
			
			return result;
		}
		

		/// <summary>
		/// Unlisted objects, for example BuildingPlace or Prop, keep the starting cost of 1. When
		/// the object maps to an item, the int cost is wrapped with XP.D, passed through
		/// ApplyUpgrades with StrategicProd and turned back into an int by CQ.E. The price
		/// therefore follows the upgrades of the current PredictionSide or of the parent.
		/// </summary>
		public int GetCost(ELevelObj build)
		{
			int result = 1;
			
			switch(build)
			{
			case ELevelObj.MainCamp:
				result = Global.Consts.Battle.LevelObjs.Cost.MainCamp;
				break;
				
			case ELevelObj.SlavesCage:
				result = Global.Consts.Battle.LevelObjs.Cost.SlavesCage;
				break;
				
			case ELevelObj.Slaughterhouse:
				result = Global.Consts.Battle.LevelObjs.Cost.Slaughterhouse;
				break;
				
			case ELevelObj.ScoutTower:
				result = Global.Consts.Battle.LevelObjs.Cost.ScoutTower;
				break;
				
			case ELevelObj.PoisonTower:
				result = Global.Consts.Battle.LevelObjs.Cost.PoisonTower;
				break;
				
			case ELevelObj.Castle:
				result = Global.Consts.Battle.LevelObjs.Cost.Castle;
				break;
				
			case ELevelObj.Cottage:
				result = Global.Consts.Battle.LevelObjs.Cost.Cottage;
				break;
				
			case ELevelObj.Temple:
				result = Global.Consts.Battle.LevelObjs.Cost.Temple;
				break;
				
			case ELevelObj.GuardTower:
				result = Global.Consts.Battle.LevelObjs.Cost.GuardTower;
				break;
				
			case ELevelObj.CannonTower:
				result = Global.Consts.Battle.LevelObjs.Cost.CannonTower;
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(build);
			
			if (lItem != EMarketplaceItem.None)
			{
				return CQ.E(ApplyUpgrades(XP.D(result), lItem, EStatType.StrategicProd));
			}
			
			return result;
		}
		
		/// <summary>
		/// Reload time is the one weapon stat here that gets no upgrade; unlisted objects return
		/// XP.D(0).
		/// </summary>
		public XP GetReloadTime(ELevelObj actor)
		{
			XP result = XP.D(0);
			
			switch(actor)
			{
			case ELevelObj.Castle:
				result = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.Castle;
				break;
				
			case ELevelObj.GuardTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.GuardTower;
				break;
				
			case ELevelObj.CannonTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.CannonTower;
				break;
				
			case ELevelObj.MainCamp:
				result = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.MainCamp;
				break;
				
			case ELevelObj.ScoutTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.ScoutTower;
				break;
				
			case ELevelObj.PoisonTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.PoisonTower;
				break;
				
			default:
				break;
			}
			
			return result;
		}
		/// <summary>
		/// Base minimum damage for the six armed objects, or XP.D(0) for others, then ApplyUpgrades
		/// with DamageMin when the object maps to an item. GetDamageMax mirrors this with the Max
		/// constants and DamageMax.
		/// </summary>
		public XP GetDamageMin(ELevelObj actor)
		{
			XP result = XP.D(0);
			
			switch(actor)
			{
			case ELevelObj.Castle:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.CastleMin;
				break;
				
			case ELevelObj.GuardTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.GuardTowerMin;
				break;
				
			case ELevelObj.CannonTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.CannonTowerMin;
				break;
				
			case ELevelObj.MainCamp:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.MainCampMin;
				break;
				
			case ELevelObj.ScoutTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.ScoutTowerMin;
				break;
				
			case ELevelObj.PoisonTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.PoisonTowerMin;
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(actor);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.DamageMin);
			}
			return result;
		}
		public XP GetDamageMax(ELevelObj actor)
		{
			XP result = XP.D(0);
			
			switch(actor)
			{
			case ELevelObj.Castle:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.CastleMax;
				break;
				
			case ELevelObj.GuardTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.GuardTowerMax;
				break;
				
			case ELevelObj.CannonTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.CannonTowerMax;
				break;
				
			case ELevelObj.MainCamp:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.MainCampMax;
				break;
				
			case ELevelObj.ScoutTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.ScoutTowerMax;
				break;
				
			case ELevelObj.PoisonTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Damage.PoisonTowerMax;
				break;
				
			default:
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(actor);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.DamageMax);
			}
			return result;
		}
		/// <summary>
		/// Unlisted objects start from XP.D(5) rather than XP.D(0) before ApplyUpgrades with
		/// EStatType.Range.
		/// </summary>
		public XP GetRange(ELevelObj levelObj)
		{
			XP result = XP.D(0);
			
			switch(levelObj)
			{
			case ELevelObj.Castle:
				result = Global.Consts.Battle.LevelObjs.Weapons.Range.Castle;
				break;
				
			case ELevelObj.GuardTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Range.GuardTower;
				break;
				
			case ELevelObj.CannonTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Range.CannonTower;
				break;
				
			case ELevelObj.MainCamp:
				result = Global.Consts.Battle.LevelObjs.Weapons.Range.MainCamp;
				break;
				
			case ELevelObj.ScoutTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Range.ScoutTower;
				break;
				
			case ELevelObj.PoisonTower:
				result = Global.Consts.Battle.LevelObjs.Weapons.Range.PoisonTower;
				break;
				
			default:
				result = XP.D(5);
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(levelObj);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.Range);
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Static because no upgrade applies. ChiefPaladin, SuperMutant and unknown types return
		/// XP.D(0).
		/// </summary>
		public static XP GetResurrectTime(EWarrior type)
		{
			switch(type)
			{
			case EWarrior.Mercenary:
				return Global.Consts.Battle.Warriors.ResurrectTime.Mercenary;
				
			case EWarrior.Knight:
				return Global.Consts.Battle.Warriors.ResurrectTime.Knight;
				
			case EWarrior.Paladin:
				return Global.Consts.Battle.Warriors.ResurrectTime.Paladin;
				
			case EWarrior.Goblin:
				return Global.Consts.Battle.Warriors.ResurrectTime.Goblin;
				
			case EWarrior.Orc:
				return Global.Consts.Battle.Warriors.ResurrectTime.Orc;
				
			case EWarrior.Mutant:
				return Global.Consts.Battle.Warriors.ResurrectTime.Mutant;
				
			default:
				return XP.D(0);
			}
		}
		/// <summary>
		/// The base HP is upgraded first, then combined through XP.C with CQ.E of
		/// LevelUp.HealthMaxMult and levelCap. The CreateWarriorData overloads pass level minus
		/// one, so a level 1 warrior uses levelCap 0 here. Unknown types start from XP.D(0) and
		/// still receive the level term.
		/// </summary>
		public XP GetWarriorHP(EWarrior type, int levelCap)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.HP.Mercenary;
				break;
				
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.HP.Knight;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.HP.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.HP.ChiefPaladin;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.HP.Goblin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.HP.Orc;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.HP.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.HP.SuperMutant;
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(type);
			
			if (lItem != EMarketplaceItem.None)
			{
				result = ApplyUpgrades(result, lItem, EStatType.HP);
			}
			
			return XP.C(result, CQ.E(Global.Consts.Battle.Warriors.LevelUp.HealthMaxMult, XP.D(levelCap)));
		}
		/// <summary>
		/// Unknown types return XP.D(0) at once, skipping both the item lookup and ApplyUpgrades;
		/// GetDamageMax handles its default the same way.
		/// </summary>
		public XP GetDamageMin(EWarrior type)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.MercenaryMin;
				break;
				
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.KnightMin;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.PaladinMin;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.ChiefPaladinMin;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.GoblinMin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.OrcMin;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.MutantMin;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.SuperMutantMin;
				break;
				
			default:
				return XP.D(0);
			}
			
			EMarketplaceItem lItem = Marketplace.C(type);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.DamageMin);
			}
			
			return result;
		}
		public XP GetDamageMax(EWarrior type)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.MercenaryMax;
				break;
				
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.KnightMax;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.PaladinMax;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.ChiefPaladinMax;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.GoblinMax;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.OrcMax;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.MutantMax;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.Weapons.Damage.SuperMutantMax;
				break;
				
			default:
				return XP.D(0);
			}
			
			EMarketplaceItem lItem = Marketplace.C(type);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.DamageMax);
			}
			
			return result;
		}
		/// <summary>
		/// Unlike the damage getters, unknown types fall through with XP.D(0) and still reach the
		/// item lookup.
		/// </summary>
		public XP GetSpeed(EWarrior type)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.Speed.Knight;
				break;
				
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.Speed.Mercenary;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.Speed.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.Speed.ChiefPaladin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.Speed.Orc;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.Speed.Goblin;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.Speed.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.Speed.SuperMutant;
				break;
			}
			
			EMarketplaceItem lItem = Marketplace.C(type);
			
			if (lItem != EMarketplaceItem.None)
			{
				return ApplyUpgrades(result, lItem, EStatType.Speed);
			}
			
			return result;
		}
		/// <summary>
		/// Takes a marketplace item rather than an EWarrior. Items not listed keep the starting
		/// 911. Any item other than None, listed or not, is then passed through ApplyUpgrades with
		/// StrategicProd and turned back into an int by CQ.E.
		/// </summary>
		public int GetWarriorCost(EMarketplaceItem warrior)
		{
			int result = 911;
			
			switch(warrior)
			{
			case EMarketplaceItem.Warrior_Goblin:
				result = Global.Consts.Battle.Warriors.Cost.Goblin;
				break;
				
			case EMarketplaceItem.Warrior_Orc:
				result = Global.Consts.Battle.Warriors.Cost.Orc;
				break;
				
			case EMarketplaceItem.Warrior_Mutant:
				result = Global.Consts.Battle.Warriors.Cost.Mutant;
				break;
				
			case EMarketplaceItem.Warrior_SuperMutant:
				result = Global.Consts.Battle.Warriors.Cost.SuperMutant;
				break;
				
			case EMarketplaceItem.Warrior_Mercenary:
				result = Global.Consts.Battle.Warriors.Cost.Mercenary;
				break;
				
			case EMarketplaceItem.Warrior_Knight:
				result = Global.Consts.Battle.Warriors.Cost.Knight;
				break;
				
			case EMarketplaceItem.Warrior_Paladin:
				result = Global.Consts.Battle.Warriors.Cost.Paladin;
				break;
				
			case EMarketplaceItem.Warrior_ChiefPaladin:
				result = Global.Consts.Battle.Warriors.Cost.ChiefPaladin;
				break;
			}
			
			if (warrior != EMarketplaceItem.None)
			{
				return CQ.E(ApplyUpgrades(XP.D(result), warrior, EStatType.StrategicProd));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Plain table read with no upgrade; unlisted enchantments give XP.D(0).
		/// GetEnchantmentRange works the same way on the Range table.
		/// </summary>
		public XP GetEnchantmentDuration(EEnchantment enchantment)
		{
			XP result = XP.D(0);
			
			switch(enchantment)
			{
			case EEnchantment.Armour:
				result = Global.Consts.Battle.Enchantments.Duration.Armour;
				break;
				
			case EEnchantment.Repair:
				result = Global.Consts.Battle.Enchantments.Duration.Repair;
				break;
				
			case EEnchantment.Explosives:
				result = Global.Consts.Battle.Enchantments.Duration.Explosives;
				break;
				
			case EEnchantment.DoubleEffort:
				result = Global.Consts.Battle.Enchantments.Duration.DoubleEffort;
				break;
				
			case EEnchantment.PatchUp:
				result = Global.Consts.Battle.Enchantments.Duration.PatchUp;
				break;
				
			case EEnchantment.Fear:
				result = Global.Consts.Battle.Enchantments.Duration.Fear;
				break;
				
			case EEnchantment.Overwork:
				result = Global.Consts.Battle.Enchantments.Duration.Overwork;
				break;
				
			case EEnchantment.Spikes:
				result = Global.Consts.Battle.Enchantments.Duration.Spikes;
				break;
				
			}	
			
			return result;
		}
		public XP GetEnchantmentRange(EEnchantment enchantment)
		{
			XP result = XP.D(0);
			
			switch(enchantment)
			{
			case EEnchantment.Armour:
				result = Global.Consts.Battle.Enchantments.Range.Armour;
				break;
				
			case EEnchantment.Repair:
				result = Global.Consts.Battle.Enchantments.Range.Repair;
				break;
				
			case EEnchantment.Explosives:
				result = Global.Consts.Battle.Enchantments.Range.Explosives;
				break;
				
			case EEnchantment.DoubleEffort:
				result = Global.Consts.Battle.Enchantments.Range.DoubleEffort;
				break;
				
			case EEnchantment.PatchUp:
				result = Global.Consts.Battle.Enchantments.Range.PatchUp;
				break;
				
			case EEnchantment.Fear:
				result = Global.Consts.Battle.Enchantments.Range.Fear;
				break;
				
			case EEnchantment.Overwork:
				result = Global.Consts.Battle.Enchantments.Range.Overwork;
				break;
				
			case EEnchantment.Spikes:
				result = Global.Consts.Battle.Enchantments.Range.Spikes;
				break;
				
			}	
			
			return result;
		}
		/// <summary>
		/// Returns xp as given; the enchantment argument is not read.
		/// </summary>
		public XP ModifyEnchantmentValue(EEnchantment en, XP xp)
		{
			return xp;
		}
		

		/// <summary>
		/// Enchantment prices get no upgrade, unlike GetCost and GetWarriorCost, and unlisted items
		/// cost 1.
		/// </summary>
		public int GetEnchantmentCost(EMarketplaceItem marketplaceItem)
		{
			int result = 1;
			
			switch(marketplaceItem)
			{
			case EMarketplaceItem.Enchantment_Armour:
				result = Global.Consts.Battle.Enchantments.Cost.Armour;
				break;
				
			case EMarketplaceItem.Enchantment_Repair:
				result = Global.Consts.Battle.Enchantments.Cost.Repair;
				break;
				
			case EMarketplaceItem.Enchantment_Explosives:
				result = Global.Consts.Battle.Enchantments.Cost.Explosives;
				break;
				
			case EMarketplaceItem.Enchantment_DoubleEffort:
				result = Global.Consts.Battle.Enchantments.Cost.DoubleEffort;
				break;
				
			case EMarketplaceItem.Enchantment_PatchUp:
				result = Global.Consts.Battle.Enchantments.Cost.PatchUp;
				break;
				
			case EMarketplaceItem.Enchantment_Fear:
				result = Global.Consts.Battle.Enchantments.Cost.Fear;
				break;
				
			case EMarketplaceItem.Enchantment_Overwork:
				result = Global.Consts.Battle.Enchantments.Cost.Overwork;
				break;
				
			case EMarketplaceItem.Enchantment_Spikes:
				result = Global.Consts.Battle.Enchantments.Cost.Spikes;
				break;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Spell lookups read plain constants with no upgrade; unknown spells give XP.D(0).
		/// GetSpellRange follows the same shape.
		/// </summary>
		public XP GetSpellDuration(ESpell spell)
		{
			XP result = XP.D(0);
			
			switch(spell)
			{
			case ESpell.Heal:
				result = Global.Consts.Battle.Spells.Duration.Heal;
				break;
				
			case ESpell.Sprint:
				result = Global.Consts.Battle.Spells.Duration.Sprint;
				break;
				
			case ESpell.Might:
				result = Global.Consts.Battle.Spells.Duration.Might;
				break;
				
			case ESpell.Duplicate:
				result = Global.Consts.Battle.Spells.Duration.Duplicate;
				break;
				
			case ESpell.Berserker:
				result = Global.Consts.Battle.Spells.Duration.Berserker;
				break;
				
			case ESpell.StoneSkin:
				result = Global.Consts.Battle.Spells.Duration.StoneSkin;
				break;
				
			case ESpell.Reanimate:
				result = Global.Consts.Battle.Spells.Duration.Reanimate;
				break;
				
			case ESpell.Invisibility:
				result = Global.Consts.Battle.Spells.Duration.Invisibility;
				break;
				
			}
			
			return result;
		}
		public XP GetSpellRange(ESpell spell)
		{
			XP result = XP.D(0);
			
			switch(spell)
			{
			case ESpell.Heal:
				result = Global.Consts.Battle.Spells.Range.Heal;
				break;
				
			case ESpell.Sprint:
				result = Global.Consts.Battle.Spells.Range.Sprint;
				break;
				
			case ESpell.Might:
				result = Global.Consts.Battle.Spells.Range.Might;
				break;
				
			case ESpell.Duplicate:
				result = Global.Consts.Battle.Spells.Range.Duplicate;
				break;
				
			case ESpell.Berserker:
				result = Global.Consts.Battle.Spells.Range.Berserker;
				break;
				
			case ESpell.StoneSkin:
				result = Global.Consts.Battle.Spells.Range.StoneSkin;
				break;
				
			case ESpell.Reanimate:
				result = Global.Consts.Battle.Spells.Range.Reanimate;
				break;
				
			case ESpell.Invisibility:
				result = Global.Consts.Battle.Spells.Range.Invisibility;
				break;
				
			}
			
			return result;
		}
		/// <summary>
		/// Only Heal and Sprint have an effect value, and for Sprint it is SprintRunSpeedMult. All
		/// other spells return XP.D(0).
		/// </summary>
		public XP GetSpellEffect(ESpell spell)
		{
			XP result = XP.D(0);
			
			switch(spell)
			{
			case ESpell.Heal:
				result = Global.Consts.Battle.Spells.Effect.Heal;
				break;
				
			case ESpell.Sprint:
				result = Global.Consts.Battle.Spells.Effect.SprintRunSpeedMult;
				break;
			}
			
			return result;
		}
		
		/// <summary>
		/// Returns an XP, unlike the other cost getters, which return int. GetItemCost has no spell
		/// cases, so spell prices come only from here.
		/// </summary>
		public XP GetSpellCost(EMarketplaceItem marketItem)
		{
			XP result = XP.D(0);
			
			switch(marketItem)
			{
			case EMarketplaceItem.Spell_Heal:
				result = XP.D(Global.Consts.Battle.Spells.Cost.Heal);
				break;
				
			case EMarketplaceItem.Spell_Sprint:
				result = XP.D(Global.Consts.Battle.Spells.Cost.Sprint);
				break;
				
			case EMarketplaceItem.Spell_Might:
				result = XP.D(Global.Consts.Battle.Spells.Cost.Might);
				break;
				
			case EMarketplaceItem.Spell_Duplicate:
				result = XP.D(Global.Consts.Battle.Spells.Cost.Duplicate);
				break;
				
			case EMarketplaceItem.Spell_Berserker:
				result = XP.D(Global.Consts.Battle.Spells.Cost.Berserker);
				break;
				
			case EMarketplaceItem.Spell_StoneSkin:
				result = XP.D(Global.Consts.Battle.Spells.Cost.StoneSkin);
				break;
				
			case EMarketplaceItem.Spell_Reanimate:
				result = XP.D(Global.Consts.Battle.Spells.Cost.Reanimate);
				break;
				
			case EMarketplaceItem.Spell_Invisibility:
				result = XP.D(Global.Consts.Battle.Spells.Cost.Invisibility);
				break;
			}
			
			return result;
		}


		/// <summary>
		/// There is no upgrade and no zero fallback here: objects not listed, including MainCamp
		/// and Castle, read BuildTime.Default. CannonTower reads the constant named CanonTower.
		/// </summary>
		public XP GetBuildTime(ELevelObj actor)
		{
			switch(actor)
			{
			case ELevelObj.SlavesCage:
				return Global.Consts.Battle.LevelObjs.BuildTime.SlavesCage;
				
			case ELevelObj.Slaughterhouse:
				return Global.Consts.Battle.LevelObjs.BuildTime.Slaughterhouse;
				
			case ELevelObj.ScoutTower:
				return Global.Consts.Battle.LevelObjs.BuildTime.ScoutTower;
				
			case ELevelObj.PoisonTower:
				return Global.Consts.Battle.LevelObjs.BuildTime.PoisonTower;
				
			case ELevelObj.Cottage:
				return Global.Consts.Battle.LevelObjs.BuildTime.Cottage;
				
			case ELevelObj.Temple:
				return Global.Consts.Battle.LevelObjs.BuildTime.Temple;
				
			case ELevelObj.GuardTower:
				return Global.Consts.Battle.LevelObjs.BuildTime.GuardTower;
				
			case ELevelObj.CannonTower:
				return Global.Consts.Battle.LevelObjs.BuildTime.CanonTower;
				
			default:
				return Global.Consts.Battle.LevelObjs.BuildTime.Default;
			}
		}

		/// <summary>
		/// Objects not listed, such as Prop, read Height.Default.
		/// </summary>
		public XP GetHeight(ELevelObj levelObj)
		{
			switch(levelObj)
			{
			case ELevelObj.BuildingPlace:
				return Global.Consts.Battle.LevelObjs.Height.BuildingPlace;
				
			case ELevelObj.MainCamp:
				return Global.Consts.Battle.LevelObjs.Height.MainCamp;
				
			case ELevelObj.SlavesCage:
				return Global.Consts.Battle.LevelObjs.Height.SlavesCage;
				
			case ELevelObj.Slaughterhouse:
				return Global.Consts.Battle.LevelObjs.Height.Slaughterhouse;
				
			case ELevelObj.ScoutTower:
				return Global.Consts.Battle.LevelObjs.Height.ScoutTower;
				
			case ELevelObj.PoisonTower:
				return Global.Consts.Battle.LevelObjs.Height.PoisonTower;
				
			case ELevelObj.Castle:
				return Global.Consts.Battle.LevelObjs.Height.Castle;
				
			case ELevelObj.Cottage:
				return Global.Consts.Battle.LevelObjs.Height.Cottage;
				
			case ELevelObj.Temple:
				return Global.Consts.Battle.LevelObjs.Height.Temple;
				
			case ELevelObj.GuardTower:
				return Global.Consts.Battle.LevelObjs.Height.GuardTower;
				
			case ELevelObj.CannonTower:
				return Global.Consts.Battle.LevelObjs.Height.CannonTower;
				
			default:
				return Global.Consts.Battle.LevelObjs.Height.Default;
			}
		}

		/// <summary>
		/// BuildingPlace returns 5 whatever the multiplier. Order objects give their upgraded
		/// GetCost times multiplier, combined through XP.C with OrderFaithOnDestructionCostMult and
		/// turned into an int by CQ.E; Chaos and neutral objects give 0. Because GetCost applies
		/// upgrades, the reward depends on PredictionSide at the time of the call.
		/// </summary>
		public int GetFaithOnDestruction(ELevelObj levelObj, int multiplier)
		{
			if (levelObj == ELevelObj.BuildingPlace)
			{
				return 5;
			}

			int replaceResult = 0;
			
			ESide side = GetLevelObjSide(levelObj);
			
			if (side == ESide.Order)
			{
				XP result = XP.D(GetCost(levelObj)*multiplier);

				replaceResult = CQ.E(XP.C(result, Global.Consts.Battle.LevelObjs.OrderFaithOnDestructionCostMult));
			}
			
			return replaceResult;
		}
		/// <summary>
		/// Mirrors GetFaithOnDestruction: BuildingPlace gives 5, Chaos objects give their cost
		/// times multiplier combined with FoodOnDestructionCostMult, and objects of other sides
		/// give 0.
		/// </summary>
		public int GetFoodOnDestruction(ELevelObj levelObj, int multiplier)
		{
			if (levelObj == ELevelObj.BuildingPlace)
			{
				return 5;
			}
			
			int replaceResult = 0;
			
			ESide side = GetLevelObjSide(levelObj);
			
			if (side == ESide.Chaos)
			{
				XP result = XP.D(GetCost(levelObj) * multiplier);
				
				replaceResult = CQ.E(XP.C(result, Global.Consts.Battle.LevelObjs.FoodOnDestructionCostMult));
			}
			return replaceResult;
		}

		/// <summary>
		/// Warrior heights read straight from the constants; unknown types give XP.D(0).
		/// </summary>
		public XP GetHeight(EWarrior type)
		{
			switch(type)
			{
			case EWarrior.Mercenary:
				return Global.Consts.Battle.Warriors.Height.Mercenary;
				
			case EWarrior.Knight:
				return Global.Consts.Battle.Warriors.Height.Knight;
				
			case EWarrior.Paladin:
				return Global.Consts.Battle.Warriors.Height.Paladin;
				
			case EWarrior.ChiefPaladin:
				return Global.Consts.Battle.Warriors.Height.ChiefPaladin;
				
			case EWarrior.Goblin:
				return Global.Consts.Battle.Warriors.Height.Goblin;
				
			case EWarrior.Orc:
				return Global.Consts.Battle.Warriors.Height.Orc;
				
			case EWarrior.Mutant:
				return Global.Consts.Battle.Warriors.Height.Mutant;
				
			case EWarrior.SuperMutant:
				return Global.Consts.Battle.Warriors.Height.SuperMutant;
				
			default:
				return XP.D(0);
			}
		}
		
		/// <summary>
		/// Static with no upgrade; unarmed objects give XP.D(0).
		/// </summary>
		public static XP GetProjectileSpeed(ELevelObj actor)
		{
			switch(actor)
			{
			case ELevelObj.Castle:
				return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.Castle;
				
			case ELevelObj.GuardTower:
				return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.GuardTower;
				
			case ELevelObj.CannonTower:
				return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.CannonTower;
				
			case ELevelObj.MainCamp:
				return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.MainCamp;
				
			case ELevelObj.ScoutTower:
				return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.ScoutTower;
				
			case ELevelObj.PoisonTower:
				return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.PoisonTower;
				
			default:
				return XP.D(0);
			}
		}

		/// <summary>
		/// Static lookup; unknown types keep XP.D(0).
		/// </summary>
		public static XP GetMass(EWarrior type)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.Mass.Knight;
				break;
				
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.Mass.Mercenary;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.Mass.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.Mass.ChiefPaladin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.Mass.Orc;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.Mass.Goblin;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.Mass.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.Mass.SuperMutant;
				break;
			}
			
			return result;
		}

		/// <summary>
		/// Any attack other than Normal1, Rare included, reads the NormalAttackDuration2 table.
		/// Unknown warriors give XP.D(0).
		/// </summary>
		public XP GetNormalAttackDuration(EWarrior warrior, EAttackType attack)
		{
			XP crap = XP.D(0);
			
			switch (warrior)
			{
			case EWarrior.Knight:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Knight : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Knight;
				break;
				
			case EWarrior.Mercenary:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Mercenary : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Mercenary;
				break;
				
			case EWarrior.Paladin:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Paladin : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.ChiefPaladin : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.ChiefPaladin;
				break;
				
			case EWarrior.Orc:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Orc : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Orc;
				break;
				
			case EWarrior.Goblin:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Goblin : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Goblin;
				break;
				
			case EWarrior.Mutant:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Mutant : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.SuperMutant : Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.SuperMutant;
				break;
			}
			
			return crap;
		}

		/// <summary>
		/// Rare attack durations per warrior; unknown types give XP.D(0).
		/// </summary>
		public XP GetRareAttackDuration(EWarrior type)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Knight;
				break;
				
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Mercenary;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.ChiefPaladin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Orc;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Goblin;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.SuperMutant;
				break;
			}
			
			return result;
		}
		/// <summary>
		/// As in GetNormalAttackDuration, Normal1 reads NormalHitAtPhase1 and every other attack
		/// type reads NormalHitAtPhase2.
		/// </summary>
		public XP GetNormalHitPhase(EWarrior warrior, EAttackType attack)
		{
			XP crap = XP.D(0);
			
			switch (warrior)
			{
			case EWarrior.Knight:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Knight : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Knight;
				break;
				
			case EWarrior.Mercenary:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mercenary : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Mercenary;
				break;
				
			case EWarrior.Paladin:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Paladin : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.ChiefPaladin : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.ChiefPaladin;
				break;
				
			case EWarrior.Orc:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Orc : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Orc;
				break;
				
			case EWarrior.Goblin:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Goblin : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Goblin;
				break;
				
			case EWarrior.Mutant:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mutant : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				crap = attack == EAttackType.Normal1 ? Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.SuperMutant : Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.SuperMutant;
				break;
			}
			
			return crap;
		}
		/// <summary>
		/// Only five pairs have a second hit: Orc, Mutant and SuperMutant on Normal1, Knight on
		/// Normal2 and Goblin on Rare. Every other pair, unknown attack types included, returns the
		/// starting XP.cmm rather than XP.D(0).
		/// </summary>
		public XP GetSecondHitPhase(EWarrior warrior, EAttackType attack)
		{
			XP crap = XP.cmm;
			
			switch (attack)
			{
			case EAttackType.Normal1:
				switch(warrior)
				{
				case EWarrior.Orc:
					crap = Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Orc2;
					break;
					
				case EWarrior.Mutant:
					crap = Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mutant2;
					break;
					
				case EWarrior.SuperMutant:
					crap = Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.SuperMutant2;
					break;
				}
				break;
				
			case EAttackType.Normal2:
				switch(warrior)
				{
				case EWarrior.Knight:
					crap = Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Knight2;
					break;
				}
				break;
				
			case EAttackType.Rare:
				switch(warrior)
				{
				case EWarrior.Goblin:
					crap = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Goblin2;
					break;
				}
				break;
			}
			
			return crap;
		}
		/// <summary>
		/// The number is picked per warrior group. Mercenary, Paladin and ChiefPaladin give 2
		/// whatever the attack. For the other groups Normal1 gives the lower number of the pair and
		/// any other attack type the higher: Knight 3/4, Orc, Mutant and SuperMutant 5/6, Goblin
		/// 7/8. Unknown warriors return 911.
		/// </summary>
		public int GetAttackAnimation(EWarrior warrior, EAttackType type)
		{
			int result = 911;
			
			switch(warrior)
			{
			case EWarrior.Mercenary:
			case EWarrior.Paladin:
			case EWarrior.ChiefPaladin:
				result = 2;
				break;
				
			case EWarrior.Knight:
				result = type == EAttackType.Normal1 ? 3 : 4;
				break;
				
			case EWarrior.Orc:
			case EWarrior.Mutant:
			case EWarrior.SuperMutant:
				result = type == EAttackType.Normal1 ? 5 : 6;
				break;
				
			case EWarrior.Goblin:
				result = type == EAttackType.Normal1 ? 7 : 8;
				break;
			}
			
			return result;
		}

		/// <summary>
		/// Rare hit phases per warrior; unknown types give XP.D(0).
		/// </summary>
		public XP GetRareHitPhase(EWarrior type)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Knight;
				break;
				
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Mercenary;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.ChiefPaladin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Orc;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Goblin;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.SuperMutant;
				break;
			}
			
			return result;
		}

		/// <summary>
		/// Per-warrior chance from NormalChangeTargetChance, or XP.D(0) for unknown types.
		/// </summary>
		public XP GetChangeTargetChance(EWarrior type)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.NormalChangeTargetChance.Knight;
				break;
				
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.NormalChangeTargetChance.Mercenary;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.NormalChangeTargetChance.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.NormalChangeTargetChance.ChiefPaladin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.NormalChangeTargetChance.Orc;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.NormalChangeTargetChance.Goblin;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.NormalChangeTargetChance.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.NormalChangeTargetChance.SuperMutant;
				break;
			}
			
			return result;
		}
		
		/// <summary>
		/// Static. ChiefPaladin, SuperMutant and unknown types use LevelUpExperience.Default. The
		/// base is combined through XP.C with CQ.E of ExperienceMaxMult and levelCap, and CQ.E
		/// turns that result into an int.
		/// </summary>
		public static int GetLevelUpExperience(EWarrior type, int levelCap)
		{
			int result = 911;
			
			switch(type)
			{
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.LevelUpExperience.Knight;
				break;
				
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.LevelUpExperience.Mercenary;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.LevelUpExperience.Paladin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.LevelUpExperience.Orc;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.LevelUpExperience.Goblin;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.LevelUpExperience.Mutant;
				break;
				
			default:
				result = Global.Consts.Battle.Warriors.LevelUpExperience.Default;
				break;
			}
			
			return CQ.E(XP.C(XP.D(result), CQ.E(Global.Consts.Battle.Warriors.LevelUp.ExperienceMaxMult, XP.D(levelCap))));
		}
		/// <summary>
		/// Mercenary, Knight and Paladin have their own values; every other type, ChiefPaladin
		/// included, uses ChaosFoodOnKill.Default.
		/// </summary>
		public int GetChaosFoodOnKill(EWarrior type)
		{
			int result = 911;
			
			switch(type)
			{
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.ChaosFoodOnKill.Mercenary;
				break;
				
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.ChaosFoodOnKill.Knight;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.ChaosFoodOnKill.Paladin;
				break;
				
			default:
				result = Global.Consts.Battle.Warriors.ChaosFoodOnKill.Default;
				break;
			}
			
			return result;
		}
		/// <summary>
		/// Goblin, Orc and Mutant have their own values; every other type, SuperMutant included,
		/// uses FaithOnKill.Default.
		/// </summary>
		public int GetFaithOnKill(EWarrior type)
		{
			int result = 911;
			
			switch(type)
			{
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.FaithOnKill.Goblin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.FaithOnKill.Orc;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.FaithOnKill.Mutant;
				break;
				
			default:
				result = Global.Consts.Battle.Warriors.FaithOnKill.Default;
				break;
			}
			
			return result;
		}
		/// <summary>
		/// Same split as GetFaithOnKill, over the OrderFoodOnKill table.
		/// </summary>
		public int GetOrderFoodOnKill(EWarrior type, int levelCap)
		{
			int result = 911;
			
			switch(type)
			{
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.OrderFoodOnKill.Goblin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.OrderFoodOnKill.Orc;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.OrderFoodOnKill.Mutant;
				break;
				
			default:
				result = Global.Consts.Battle.Warriors.OrderFoodOnKill.Default;
				break;
			}
			
			return result;
		}
		

		public AL CreateWarriorData(EWarrior warrior, V owner)
		{
			AL bc = new AL();
			
			bc.WarriorType = warrior;
			bc.CountA = 1;
			bc.CountB = 0;
			bc.CountC = GetLevelUpExperience(warrior, bc.CountA);
			bc.ValueA = GetWarriorHP(warrior, bc.CountA - 1);
			bc.ValueB = bc.ValueA;
			
			bc.Data = owner;
			
			bc.ValueC = XP.D(60);
			
			bc.IsFlagged = true;
			bc.G = XP.D(0);
			bc.H = XP.D(0);
			bc.F = XP.D(0);
			bc.I = XP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);
			
			return bc;
		}
		/// <summary>
		/// The third argument becomes CountA, and CountA - 1 is passed to both GetLevelUpExperience
		/// and GetWarriorHP. Example: food 3 gives CountA 3 and both lookups at levelCap 2; a food
		/// of 0 passes -1 to both.
		/// </summary>
		public AL CreateWarriorData(EWarrior warrior, V owner, int food)
		{
			AL bc = new AL();
			
			bc.WarriorType = warrior;
			bc.CountA = food;
			bc.CountB = 0;
			bc.CountC = GetLevelUpExperience(warrior, bc.CountA - 1);
			bc.ValueA = GetWarriorHP(warrior, bc.CountA - 1);
			bc.ValueB = bc.ValueA;
			
			bc.Data = owner;
			
			bc.ValueC = XP.D(60);
			
			bc.IsFlagged = true;
			bc.G = XP.D(0);
			bc.H = XP.D(0);
			bc.F = XP.D(0);
			bc.I = XP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);
			
			return bc;
		}
		/// <summary>
		/// Like the overload above, but with add true CountB starts one short of CountC. Example:
		/// if GetLevelUpExperience returns 100 for that level, CountB is 99 and CountC is 100. With
		/// add false CountB is 0.
		/// </summary>
		public AL CreateWarriorData(EWarrior warrior, V owner, int food, bool add)
		{
			AL bc = new AL();
			
			bc.WarriorType = warrior;
			bc.CountA = food;
			bc.CountB = !add ? 0 : GetLevelUpExperience(warrior, bc.CountA - 1) - 1;
			bc.CountC = GetLevelUpExperience(warrior, bc.CountA - 1);
			bc.ValueA = GetWarriorHP(warrior, bc.CountA - 1);
			bc.ValueB = bc.ValueA;
			
			bc.Data = owner;
			
			bc.ValueC = XP.D(60);
			
			bc.IsFlagged = true;
			bc.G = XP.D(0);
			bc.H = XP.D(0);
			bc.F = XP.D(0);
			bc.I = XP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);
			
			return bc;
		}
		/// <summary>
		/// The source must be a W, or the casts throw. When source.L is null, the level, experience,
		/// home and life are zero and the last four fields take the same start values as a new warrior.
		/// </summary>
		public AL CreateWarriorData(BC source)
		{
			AL bc = new AL();
			
			bc.WarriorType = source.WarriorType;
			bc.CountA = source.Info?.Level ?? 0;
			bc.CountB = source.Info?.ExperienceNow ?? 0;
			bc.CountC = source.Info?.ExperienceMax ?? 0;
			bc.ValueA = ((W)source).N;
			bc.ValueB = ((W)source).M;
			
			bc.Data = source.Info?.HomeBuilding;
			bc.ValueC = source.Info?.LifeValue ?? XP.D(0);
			
			// IsFlagged is copied from the source itself even when Info is null; only the fields
			// read through Info fall back to defaults.
			bc.IsFlagged = source.IsFlagged;
			
			bc.G = source.Info == null ? XP.D(0) : source.Info.DamageMult;
			bc.H = source.Info == null ? XP.D(0) : source.Info.HealthMult;
			bc.F = source.Info == null ? XP.D(0) : source.Info.ScaleMult;
			bc.I = source.Info == null ? XP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP) : source.Info.J;
			
			return bc;
		}



		/// <summary>
		/// Sets the ref argument to the resource the item is paid with and returns its price.
		/// Buildings use GetCost of the object given by Marketplace.cxy: Castle, Cottage, Temple,
		/// GuardTower and CannonTower are paid in OrderFaith, and the other five buildings listed
		/// here in ChaosFood. Spells, ChiefPaladin, SuperMutant and other unlisted items return 1
		/// and leave the resource as the caller passed it.
		/// </summary>
		public int GetItemCost(EMarketplaceItem child, ref EBattleResource parent)
		{
			int result = 1;
			
			switch(child)
			{
			case EMarketplaceItem.Building_Castle:
			case EMarketplaceItem.Building_Cottage:
			case EMarketplaceItem.Building_Temple:
			case EMarketplaceItem.Building_GuardTower:
			case EMarketplaceItem.Building_CannonTower:
				result = GetCost(Marketplace.cxy(child));
				parent = EBattleResource.OrderFaith;
				break;
				
			case EMarketplaceItem.Building_MainCamp:
			case EMarketplaceItem.Building_Butchery:
			case EMarketplaceItem.Building_Trap:
			case EMarketplaceItem.Building_ScoutTower:
			case EMarketplaceItem.Building_PoisonTower:
				result = GetCost(Marketplace.cxy(child));
				parent = EBattleResource.ChaosFood;
				break;
				
			// The resource for warriors is set here and not taken from GetWarriorSide: Goblin, Orc
			// and Mutant are charged in OrderFaith, and Mercenary, Knight and Paladin in
			// ChaosFood.
			case EMarketplaceItem.Warrior_Goblin:
			case EMarketplaceItem.Warrior_Orc:
			case EMarketplaceItem.Warrior_Mutant:	
				result = GetWarriorCost(child);
				parent = EBattleResource.OrderFaith;
				break;
				
			case EMarketplaceItem.Warrior_Mercenary:
			case EMarketplaceItem.Warrior_Knight:
			case EMarketplaceItem.Warrior_Paladin:
				result = GetWarriorCost(child);
				parent = EBattleResource.ChaosFood;
				break;
				
			// Armour, Repair, Explosives and DoubleEffort, which GetEnchantmentSide assigns to
			// Order, are charged in OrderFaith; the four Chaos enchantments are charged in
			// ChaosFood.
			case EMarketplaceItem.Enchantment_Armour:
			case EMarketplaceItem.Enchantment_Repair:	
			case EMarketplaceItem.Enchantment_Explosives:
			case EMarketplaceItem.Enchantment_DoubleEffort:
				result = GetEnchantmentCost(child);
				parent = EBattleResource.OrderFaith;
				break;
				
			case EMarketplaceItem.Enchantment_PatchUp:	
			case EMarketplaceItem.Enchantment_Fear:
			case EMarketplaceItem.Enchantment_Overwork:
			case EMarketplaceItem.Enchantment_Spikes:
				result = GetEnchantmentCost(child);
				parent = EBattleResource.ChaosFood;
				break;
			}
			
			return result;
		}
		
		/// <summary>
		/// Types outside the eight listed give Neutral, whereas GetSpellSide uses None for its
		/// unknown case.
		/// </summary>
		public static ESide GetWarriorSide(EWarrior type)
		{
			switch(type)
			{
			case EWarrior.Mercenary:
			case EWarrior.Knight:
			case EWarrior.Paladin:
			case EWarrior.ChiefPaladin:
				return ESide.Order;
				
			case EWarrior.Goblin:
			case EWarrior.Orc:
			case EWarrior.Mutant:
			case EWarrior.SuperMutant:
				return ESide.Chaos;
				
			default:
				return ESide.Neutral;
			}
		}
		
		public static ESide GetEnchantmentSide(EEnchantment en)
		{
			ESide result = ESide.Neutral;
			
			switch(en)
			{
			case EEnchantment.Armour:
			case EEnchantment.Repair:
			case EEnchantment.Explosives:
			case EEnchantment.DoubleEffort:
				result = ESide.Order;
				break;
				
			case EEnchantment.PatchUp:
			case EEnchantment.Fear:
			case EEnchantment.Spikes:
			case EEnchantment.Overwork:
				result = ESide.Chaos;
				break;
			}
			
			return result;
		}
		
		/// <summary>
		/// BuildingPlace gives None and unlisted objects such as Prop give Neutral. The destruction
		/// rewards check BuildingPlace before calling this, and for Neutral objects they pay 0.
		/// </summary>
		public static ESide GetLevelObjSide(ELevelObj lvlobj)
		{
			ESide result = ESide.Neutral;
			
			switch(lvlobj)
			{
			case ELevelObj.BuildingPlace:
				result = ESide.None;
				break;
				
			case ELevelObj.Castle:
			case ELevelObj.Cottage:
			case ELevelObj.Temple:
			case ELevelObj.GuardTower:
			case ELevelObj.CannonTower:
				result = ESide.Order;
				break;
				
			case ELevelObj.MainCamp:
			case ELevelObj.Slaughterhouse:
			case ELevelObj.SlavesCage:
			case ELevelObj.ScoutTower:
			case ELevelObj.PoisonTower:
				result = ESide.Chaos;
				break;
			}
			
			return result;
		}
		
		/// <summary>
		/// Any side other than Order or Chaos maps to GodExclusive. Order gives Chaos and Chaos
		/// gives Order: every caller reads it as the enemy side.
		/// </summary>
		public static ESide GetExclusiveSide(ESide side)
		{
			switch(side)
			{
			case ESide.Order:
				return ESide.Chaos;
				
			case ESide.Chaos:
				return ESide.Order;
				
			default:
				return ESide.GodExclusive;
			}
		}

		/// <summary>
		/// Unknown spells give None, not Neutral.
		/// </summary>
		public static ESide GetSpellSide(ESpell spell)
		{
			switch(spell)
			{
			case ESpell.Heal:
			case ESpell.Sprint:
			case ESpell.Might:
			case ESpell.Duplicate:
				return ESide.Order;
				
			case ESpell.Berserker:
			case ESpell.StoneSkin:
			case ESpell.Reanimate:
			case ESpell.Invisibility:
				return ESide.Chaos;
			
			default:
				return ESide.None;
			}
		}

		/// <summary>
		/// The default label and Prop share one return, so Prop and any unlisted object give
		/// ELevelObjType.None.
		/// </summary>
		public static ELevelObjType GetLevelObjType(ELevelObj actor)
		{
			switch(actor)
			{
			case ELevelObj.BuildingPlace:
				return ELevelObjType.BuildingPlace;
			
			case ELevelObj.MainCamp:
			case ELevelObj.Slaughterhouse:
				return ELevelObjType.ChaosStrategic;
				
			case ELevelObj.SlavesCage:
			case ELevelObj.ScoutTower:
			case ELevelObj.PoisonTower:
				return ELevelObjType.ChaosTactical;
				
			case ELevelObj.Castle:
			case ELevelObj.Cottage:
			case ELevelObj.Temple:
				return ELevelObjType.OrderStrategic;
				
			case ELevelObj.GuardTower:
			case ELevelObj.CannonTower:
				return ELevelObjType.OrderTactical;
				
			default:
			case ELevelObj.Prop:
				return ELevelObjType.None;
			}
		}

		/// <summary>
		/// Building part: BuildingPlace, MainCamp and Castle use the caller's movingRadius, while
		/// other objects use MaxOrderBuildingRadius for Order and MaxChaosBuildingRadius for any
		/// other side, Neutral included. Warrior part: the largest warrior radius is passed through
		/// a term built from LevelUp.ScaleMult, 60 and 100, then through XP.D with 3, and combined
		/// with the building part through XP.E.
		/// </summary>
		public static XP GetMaxInteractionRadius(ELevelObj actor, ESide side, XP movingRadius)
		{
			XP MaxBuildingRadius = XP.D(0);
			
			if ((actor == ELevelObj.BuildingPlace) || (actor == ELevelObj.MainCamp) || (actor == ELevelObj.Castle))
			{
				MaxBuildingRadius = movingRadius;
			}
			else
			{
				MaxBuildingRadius = (side == ESide.Order) ? Global.Consts.Battle.LevelObjs.MaxOrderBuildingRadius : Global.Consts.Battle.LevelObjs.MaxChaosBuildingRadius;
			}
			
			XP MaxWarriorRadius = XP.D(0);
			
			// Walks every int from Mercenary's value up to 8, cast to EWarrior; values
			// GetWarriorRadius doesn't list give XP.D(0). The running value is replaced whenever
			// it IsLessOrEqual the candidate, so it ends on the largest radius found.
			for (int i = (int)EWarrior.Mercenary; i < 9; i++)
			{
				if (XP.IsLessOrEqual(MaxWarriorRadius, GetWarriorRadius((EWarrior)i)))
				{
					MaxWarriorRadius = GetWarriorRadius((EWarrior)i);
				}
			}

			MaxWarriorRadius = XP.C(MaxWarriorRadius, XP.E(XP.D(1), XP.C(XP.F(Global.Consts.Battle.Warriors.LevelUp.ScaleMult, XP.D(60)), XP.D(100))));

			return XP.E(MaxBuildingRadius, XP.D(MaxWarriorRadius, XP.D(3)));
		}
		
		/// <summary>
		/// Unknown types return XP.D(0) from after the switch.
		/// </summary>
		public static XP GetWarriorRadius(EWarrior type)
		{
			switch(type)
			{
			case EWarrior.Mercenary:
				return Global.Consts.Battle.Warriors.Radius.Mercenary;
				
			case EWarrior.Knight:
				return Global.Consts.Battle.Warriors.Radius.Knight;
				
			case EWarrior.Paladin:
				return Global.Consts.Battle.Warriors.Radius.Paladin;
				
			case EWarrior.ChiefPaladin:
				return Global.Consts.Battle.Warriors.Radius.ChiefPaladin;
				
			case EWarrior.Goblin:
				return Global.Consts.Battle.Warriors.Radius.Goblin;
				
			case EWarrior.Orc:
				return Global.Consts.Battle.Warriors.Radius.Orc;
				
			case EWarrior.Mutant:
				return Global.Consts.Battle.Warriors.Radius.Mutant;
				
			case EWarrior.SuperMutant:
				return Global.Consts.Battle.Warriors.Radius.SuperMutant;
			}
			
			return XP.D(0);
		}
		/// <summary>
		/// Scale per warrior; unknown types keep XP.D(0).
		/// </summary>
		public static XP GetWarriorScale(EWarrior type)
		{
			XP result = XP.D(0);
			
			switch(type)
			{
			case EWarrior.Knight:
				result = Global.Consts.Battle.Warriors.Scale.Knight;
				break;
				
			case EWarrior.Mercenary:
				result = Global.Consts.Battle.Warriors.Scale.Mercenary;
				break;
				
			case EWarrior.Paladin:
				result = Global.Consts.Battle.Warriors.Scale.Paladin;
				break;
				
			case EWarrior.ChiefPaladin:
				result = Global.Consts.Battle.Warriors.Scale.ChiefPaladin;
				break;
				
			case EWarrior.Orc:
				result = Global.Consts.Battle.Warriors.Scale.Orc;
				break;
				
			case EWarrior.Goblin:
				result = Global.Consts.Battle.Warriors.Scale.Goblin;
				break;
				
			case EWarrior.Mutant:
				result = Global.Consts.Battle.Warriors.Scale.Mutant;
				break;
				
			case EWarrior.SuperMutant:
				result = Global.Consts.Battle.Warriors.Scale.SuperMutant;
				break;
			}
			
			return result;
		}

		/// <summary>
		/// Only a level equal to Warriors.LevelCap is raised, by 14; every other level comes back
		/// unchanged. Example: if LevelCap were 10, level 10 would give 24 and level 9 would give
		/// 9.
		/// </summary>
		public static int GetEffectiveLevel(int result)
		{
			int crap = (result != Global.Consts.Battle.Warriors.LevelCap) ? result : result + 14;
			
			return crap;
		}

		/// <summary>
		/// The effective level minus 6 is turned into an XP and combined with
		/// LevelUp.DeathRewardMult through CQ.E. Example: with LevelCap 10, level 9 passes 3 and
		/// level 10 passes 18, and levels below 6 pass a negative number.
		/// </summary>
		public static XP GetDeathReward(int level)
		{
			int ctcrap = GetEffectiveLevel(level);

			XP Shit = CQ.E(Global.Consts.Battle.Warriors.LevelUp.DeathRewardMult, XP.D(ctcrap-6));
			
			return Shit;
		}

		// Shop-only names (GuiController): RetrieveItem = GetMarketplace.

		public EJ RetrieveItem(EMarketplaceItem marketItem)
		{
			return GetMarketplace(marketItem);
		}

		// EndGame's name: Get = GetMarketplace.
		public EJ Get(EMarketplaceItem marketItem)
		{
			return GetMarketplace(marketItem);
		}

		// Letter names (accessor style of A/OD.cs).
		public static ESide cxf(EWarrior type) { return GetWarriorSide(type); }
		public static ESide cxi(EEnchantment en) { return GetEnchantmentSide(en); }
		public static ESide cxj(ESpell spell) { return GetSpellSide(spell); }
		public static ESide cxc(ELevelObj lvlobj) { return GetLevelObjSide(lvlobj); }
		/// <summary>
		/// C(ESide), C(EWarrior) and C(int) are static, while C with the other parameter lists
		/// forwards to instance methods, so the argument types alone decide which getter is
		/// reached. Example: C(EWarrior) gives the resurrect time, but C(EWarrior, int) gives HP.
		/// </summary>
		public static ESide C(ESide side) { return GetExclusiveSide(side); }
		public static ELevelObjType cxd(ELevelObj actor) { return GetLevelObjType(actor); }
		public static int cxg(EWarrior type, int levelCap) { return GetLevelUpExperience(type, levelCap); }
		public static XP C(EWarrior type) { return GetResurrectTime(type); }
		/// <summary>
		/// D(int) is GetEffectiveLevel, and C(int) is GetDeathReward, which calls GetEffectiveLevel
		/// itself, so C(n) already includes the LevelCap raise.
		/// </summary>
		public static int D(int level) { return GetEffectiveLevel(level); }
		public static XP C(int level) { return GetDeathReward(level); }
		public static XP D(ELevelObj actor, ESide side, XP movingRadius) { return GetMaxInteractionRadius(actor, side, movingRadius); }
		public static XP L(EWarrior type) { return GetWarriorRadius(type); }
		/// <summary>
		/// L(ELevelObj) gives projectile speed and L(EWarrior) radius, while H(EWarrior) gives mass
		/// and the instance H(ELevelObj) gives a building's maximum damage.
		/// </summary>
		public static XP L(ELevelObj actor) { return GetProjectileSpeed(actor); }
		public static XP M(EWarrior type) { return GetWarriorScale(type); }
		public static XP H(EWarrior type) { return GetMass(type); }
		public int cxb(ELevelObj build) { return GetCost(build); }
		public int cwy(EMarketplaceItem warrior) { return GetWarriorCost(warrior); }
		public int D(EMarketplaceItem marketplaceItem) { return GetEnchantmentCost(marketplaceItem); }
		/// <summary>
		/// C(string) loads saved marketplace state; Serialize has no letter alias.
		/// </summary>
		public void C(string md5strategy) { Deserialize(md5strategy); }
		public EJ C(EMarketplaceItem marketItem) { return GetMarketplace(marketItem); }
		public EMarketplaceItem[] C() { return GetAvailableOrderItems(); }
		public EMarketplaceItem[] D() { return GetAvailableChaosItems(); }
		/// <summary>
		/// C(EMarketplaceItem) returns the entry and C(EMarketplaceItem, ref EBattleResource)
		/// returns a price, while D(EMarketplaceItem) returns an enchantment cost only and doesn't
		/// cover warriors or buildings.
		/// </summary>
		public int C(EMarketplaceItem child, ref EBattleResource parent) { return GetItemCost(child, ref parent); }
		public XP C(ELevelObj levelObj) { return GetHP(levelObj); }
		public XP D(ELevelObj levelObj) { return GetResourceProduction(levelObj); }
		public XP E(ELevelObj levelObj) { return GetProductionTime(levelObj); }
		public XP F(ELevelObj actor) { return GetReloadTime(actor); }
		public XP G(ELevelObj actor) { return GetDamageMin(actor); }
		public XP H(ELevelObj actor) { return GetDamageMax(actor); }
		public XP I(ELevelObj levelObj) { return GetRange(levelObj); }
		public XP J(ELevelObj actor) { return GetBuildTime(actor); }
		public XP K(ELevelObj levelObj) { return GetHeight(levelObj); }
		/// <summary>
		/// C and D with (ELevelObj, int) give faith and food on destruction, while C and D with a
		/// single ELevelObj give HP and resource production.
		/// </summary>
		public int C(ELevelObj levelObj, int multiplier) { return GetFaithOnDestruction(levelObj, multiplier); }
		public int D(ELevelObj levelObj, int multiplier) { return GetFoodOnDestruction(levelObj, multiplier); }
		public XP C(EEnchantment enchantment) { return GetEnchantmentDuration(enchantment); }
		public XP D(EEnchantment enchantment) { return GetEnchantmentRange(enchantment); }
		public XP C(EEnchantment en, XP xp) { return ModifyEnchantmentValue(en, xp); }
		public XP C(ESpell spell) { return GetSpellDuration(spell); }
		public XP D(ESpell spell) { return GetSpellRange(spell); }
		public XP E(ESpell spell) { return GetSpellEffect(spell); }
		/// <summary>
		/// C(EWarrior, int) is warrior HP including the level term; D, E, F and G on a single
		/// EWarrior are minimum damage, maximum damage, speed and height.
		/// </summary>
		public XP C(EWarrior type, int levelCap) { return GetWarriorHP(type, levelCap); }
		public XP D(EWarrior type) { return GetDamageMin(type); }
		public XP E(EWarrior type) { return GetDamageMax(type); }
		public XP F(EWarrior type) { return GetSpeed(type); }
		public XP G(EWarrior type) { return GetHeight(type); }
		public XP I(EWarrior type) { return GetRareAttackDuration(type); }
		public XP J(EWarrior type) { return GetRareHitPhase(type); }
		public XP K(EWarrior type) { return GetChangeTargetChance(type); }
		/// <summary>
		/// The EWarrior/EAttackType overloads C, D and E give attack duration, normal hit phase and
		/// second hit phase, and cxk gives the animation number.
		/// </summary>
		public XP C(EWarrior warrior, EAttackType attack) { return GetNormalAttackDuration(warrior, attack); }
		public XP D(EWarrior warrior, EAttackType attack) { return GetNormalHitPhase(warrior, attack); }
		public XP E(EWarrior warrior, EAttackType attack) { return GetSecondHitPhase(warrior, attack); }
		public int cxk(EWarrior warrior, EAttackType type) { return GetAttackAnimation(warrior, type); }
		public int cxe(EWarrior type) { return GetChaosFoodOnKill(type); }
		/// <summary>
		/// The four C overloads returning AL follow the CreateWarriorData overloads one for one,
		/// including the one that copies from an existing BC.
		/// </summary>
		public AL C(EWarrior warrior, V owner) { return CreateWarriorData(warrior, owner); }
		public AL C(EWarrior warrior, V owner, int food) { return CreateWarriorData(warrior, owner, food); }
		public AL C(EWarrior warrior, V owner, int food, bool add) { return CreateWarriorData(warrior, owner, food, add); }
		public AL C(BC source) { return CreateWarriorData(source); }

		// GameplayGUI's name: GetItem = GetMarketplace.
		public EJ GetItem(EMarketplaceItem marketItem) { return GetMarketplace(marketItem); }
		// Game's name: GetItemData = GetMarketplace.
		public EJ GetItemData(EMarketplaceItem marketItem) { return GetMarketplace(marketItem); }
	}
}
