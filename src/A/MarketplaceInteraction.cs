/*
 * Gives on-field feedback while a marketplace item is dragged over the battle. StartPlacing reads
 * the dragged item from the marketplace, picks the marker radius by item type, dims the lights for
 * most types, shows the drop-target marker and runs one tick. Tick, called each frame, finds the
 * ground under the item, decides whether the drop is valid and tints and places the marker.
 * StopPlacing restores the lights, resets the states and highlights set during the drag, and
 * removes both markers. The drop-target colours are static and set by the constructor from the
 * player's side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed partial class MarketplaceInteraction
	{
		public enum State
		{
			NotReady,
			Normal,
			BuyInfo,
			PlaceEnchant,
			PlaceSpell,
			PlaceRoad,
			PlaceTower
		}

		/// <summary>
		/// Both colours are static and every constructor rewrites them, so get_C and get_D return
		/// whatever the most recently made interaction chose.
		/// </summary>
		protected static Color potentialDropTargetColour;
		protected static Color actualDropTargetColour;
		protected Battle battle;
		protected Marketplace marketplace;
		protected W dropTargetMarker;
		protected W towerMarker;
		protected V targetLevelObj;
		protected XP itemRadius = XP.D(VQ.cte(30552));
		protected XP towerMarkerRadius = XP.D(VQ.cte(30556));
		protected OM markerFade = new OM();

		public static Color PotentialDropTargetColour {
			get {
				return MarketplaceInteraction.potentialDropTargetColour;
			}
		}
		public static Color ActualDropTargetColour {
			get {
				return MarketplaceInteraction.actualDropTargetColour;
			}
		}
		// Letter names (the letter files call this class QI): get_C / get_D = the potential and
		// actual drop target colours (BC), I() = StopPlacing (VH, when a drag ends).
		[System.Runtime.CompilerServices.SpecialName]
		public static Color get_C () {
			return MarketplaceInteraction.PotentialDropTargetColour;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public static Color get_D () {
			return MarketplaceInteraction.ActualDropTargetColour;
		}
		public void I () {
			this.StopPlacing();
		}
		public MarketplaceInteraction ( Battle battle , Marketplace marketplace ) {
			this.battle = battle;
			this.marketplace = marketplace;

			// Only the side matching this constant gets the Order colours; every other side gets
			// the Chaos colours.
			bool isOrder = (int)battle.Game.SharedState.Side == VQ.C(30560);
			MarketplaceInteraction.potentialDropTargetColour = isOrder ? Global.Consts.Battle.Powerups.Colour.PotentialDropTargetOrder : Global.Consts.Battle.Powerups.Colour.PotentialDropTargetChaos;
			MarketplaceInteraction.actualDropTargetColour = isOrder ? Global.Consts.Battle.Powerups.Colour.ActualDropTargetOrder : Global.Consts.Battle.Powerups.Colour.ActualDropTargetChaos;
		}

		protected void ShowTowerMarker ( XP radius ) {
			// The marker is made at most once, so calling this again while it exists leaves it
			// unchanged, even with another radius. If no tower of the chosen type is found,
			// nothing is made and the next call tries again.
			if ( this.towerMarker == null ) {
				ELevelObj towerType = (int)this.battle.Game.SharedState.Side != VQ.C(30248) ? (ELevelObj)VQ.C(30256) : (ELevelObj)VQ.C(30252);
				V tower = this.battle.Game.World.Timers.ctt(towerType);
				if ( tower != null ) {
					this.towerMarker = this.battle.Game.World.Projectiles.C(this.battle.m_prfbSpellRange);
					this.towerMarker.Tint = Global.Consts.Battle.OtherObjects.DropTargetMarker.ValidColour;
					((L)this.towerMarker).Position = new AQ(((L)tower).Position.cmu,((L)tower).Position.cmv,Global.Consts.Battle.OtherObjects.DropTargetMarker.PosZ);
					this.towerMarker.G = radius;
					// The radius is kept so that ShowTowerRange can put it back after hiding the
					// range.
					this.towerMarkerRadius = radius;
				}
			}
		}
		protected void HideTowerMarker () {
			if ( this.towerMarker != null ) {
				// The field is cleared after the marker is handed back, so the next
				// ShowTowerMarker builds a new one.
				this.battle.Game.World.Projectiles.C(this.towerMarker);
				this.towerMarker = null;
			}
		}

		protected void ShowDropTargetMarker () {
			if ( this.dropTargetMarker == null ) {
				this.dropTargetMarker = this.battle.Game.World.Projectiles.C(this.battle.m_prfbSpellRange);
			}
			// The fade is reset on every call, even when the marker already exists, so each drag
			// fades the marker in again.
			this.markerFade.Value = OM.bwp;
		}

		protected void DimLights () {
			this.battle.Lights.set_E(XP.D(VQ.C(30260)));
			this.battle.Lights.set_F(XP.D(VQ.C(30264)));
			this.battle.Game.World.Camera.IsGUIDimmed = VQ.C(30268) != 0;
		}
		protected void RestoreLights () {
			this.battle.Game.World.Camera.IsGUIDimmed = VQ.C(30272) != 0;
			this.battle.Lights.set_E(XP.D(VQ.C(30276)));
			this.battle.Lights.set_F(XP.D(VQ.C(30280)));
		}

		public void StartPlacing () {
			TJ item = this.marketplace.F();
			if ( item == null ) {
				return;
			}
			// The subtraction maps item types onto cases 0 to 3. Any other type keeps the
			// itemRadius left by the previous drag and does not dim the lights. A warrior is the
			// only listed case that does not dim them.
			switch ( (int)item.ItemType - VQ.C(30284) ) {
			case 2:
				EWarrior warrior = Marketplace.cxx(item.ItemName);
				this.itemRadius = FJ.L(warrior);
				break;
			case 0:
				this.itemRadius = XP.E(item.Radius, Global.Consts.Battle.LevelObjs.LevelUp.IconDropDistance);
				this.DimLights();
				// A target left over from an earlier drag is cleared so it cannot count before E
				// searches again.
				this.targetLevelObj = null;
				break;
			case 1:
				EEnchantment enchant = Marketplace.cxw(item.ItemName);
				this.itemRadius = this.battle.ItemManager.D(enchant);
				this.DimLights();
				break;
			case 3:
				ESpell spell = Marketplace.D(item.ItemName);
				this.itemRadius = this.battle.ItemManager.D(spell);
				this.DimLights();
				break;
			}
			this.ShowDropTargetMarker();
			// One tick runs at once, so the marker is placed on the same frame the drag starts.
			this.Tick(XP.D(VQ.cte(30288)));
		}

		protected void HideDropTargetMarker () {
			if ( this.dropTargetMarker != null ) {
				this.battle.Game.World.Projectiles.C(this.dropTargetMarker);
				this.dropTargetMarker = null;
			}
		}
		public void StopPlacing () {
			this.RestoreLights();
			// Every level object of the player's side and every highlighted object is reset,
			// whatever happened to it during the drag.
			LinkedList<V> levelObjs = this.battle.Game.World.Timers.C(this.battle.Game.SharedState.Side);
			foreach ( V levelObj in levelObjs ) {
				levelObj.State = (V.EState)VQ.C(30292);
			}
			LinkedList<BC> others = this.battle.Game.World.Rules.get_C();
			foreach ( BC other in others ) {
				other.Highlight = (BC.ZB)VQ.C(30296);
			}
			this.HideDropTargetMarker();
			this.HideTowerMarker();
		}

		public void Tick ( XP deltaTime ) {
			this.E(deltaTime);
		}
		protected void UpdateDropTargetMarker ( AQ position , TJ item , XP fade , XP radius , bool isValid , bool isBlocked ) {
			if ( this.dropTargetMarker != null ) {
				int hideValue;
				// A blocked drop, or a valid item of the first compared type, takes one fixed
				// value. Items of the second compared type depend on isValid, and all other types
				// take another fixed value.
				if ( !isBlocked && ((int)item.ItemType != VQ.C(30524) || !isValid) ) {
					hideValue = (int)item.ItemType != VQ.C(30528) ? VQ.C(30536) : ((isValid ? 1 : 0) == VQ.C(30532) ? 1 : 0);
				} else {
					hideValue = VQ.C(30540);
				}
				bool hide = hideValue != 0;
				if ( hide ) {
					this.dropTargetMarker.Tint = Color.black;
					this.dropTargetMarker.G = XP.D(VQ.cte(30544));
				} else {
					Color colour = isValid ? Global.Consts.Battle.OtherObjects.DropTargetMarker.ValidColour : Global.Consts.Battle.OtherObjects.DropTargetMarker.InvalidColour;
					// fade is the weight of the blend from black to the valid or invalid colour,
					// so the marker brightens as markerFade advances.
					this.dropTargetMarker.Tint = Global.Math.Lerp(Color.black,colour,fade);
					((L)this.dropTargetMarker).Position = new AQ(position.cmu,position.cmv,Global.Consts.Battle.OtherObjects.DropTargetMarker.PosZ);
					this.dropTargetMarker.G = radius;
				}
			}
		}
		/// <summary>
		/// Per-frame step while an item is dragged: the marker fades
		/// in over the appearing delay and sits on the ground under the dragged item. No ground
		/// under the item blocks the drop. A level-up icon (the case StartPlacing gives the icon
		/// drop distance) is valid only over one of the player's own level objects within that
		/// distance, which is kept in targetLevelObj; other items are valid wherever they touch
		/// the ground.
		/// </summary>
		protected void E ( XP deltaTime ) {
			TJ item = this.marketplace.F();
			if ( item == null ) {
				return;
			}
			// The fade advances before the ground test, so it keeps running while the drop is
			// blocked.
			this.markerFade.E(deltaTime, Global.Consts.Battle.OtherObjects.DropTargetMarker.AppearingDelay);
			Vector3? hit = this.battle.Game.World.Camera.ctn(item.Position);
			bool isBlocked = !hit.HasValue;
			AQ position = isBlocked ? default(AQ) : AQ.C(hit.Value);
			bool isValid = !isBlocked;
			if ( !isBlocked && (int)item.ItemType - VQ.C(30284) == 0 ) {
				this.targetLevelObj = null;
				// The search starts at itemRadius and uses less-or-equal, so an object exactly at
				// that distance counts and a tie goes to the later object. For example, with a
				// radius of 30 and two objects both at 10, the second one becomes the target.
				XP nearest = this.itemRadius;
				foreach ( V levelObj in this.battle.Game.World.Timers.C(this.battle.Game.SharedState.Side) ) {
					XP distance = AQ.T(((L)levelObj).Position, position).G();
					if ( XP.IsLessOrEqual(distance, nearest) ) {
						this.targetLevelObj = levelObj;
						nearest = distance;
					}
				}
				isValid = this.targetLevelObj != null;
			}
			this.UpdateDropTargetMarker(position, item, this.markerFade.get_C(), this.itemRadius, isValid, isBlocked);
		}
		protected void ShowTowerRange ( bool show ) {
			if ( this.towerMarker != null ) {
				// Hiding only shrinks the marker to a fixed radius, so showing it again restores
				// the radius kept in towerMarkerRadius.
				this.towerMarker.G = show ? this.towerMarkerRadius : XP.D(VQ.cte(30548));
			}
		}
	}
}
