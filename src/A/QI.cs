using System.Collections.Generic;
using UnityEngine;

namespace A
{
	/// <summary>
	/// Drop-target highlighting for the in-battle shop: while an item is dragged, level objects it
	/// can land on show the powerup states (LevelObjModel.EState.PowerupA/PowerupB), which warriors
	/// and level objects tint with C (a potential target) and D (the actual target). The two
	/// colours follow the player's side and are shared by every model, so they are static; each
	/// new QI sets them for its battle's side.
	/// </summary>
	public sealed class QI
	{
		private static Color potentialTargetColour = Global.Consts.Battle.Powerups.Colour.PotentialDropTargetOrder;
		private static Color actualTargetColour = Global.Consts.Battle.Powerups.Colour.ActualDropTargetOrder;

		private readonly Battle battle;
		private readonly EI marketView;

		public QI(Battle battle, EI marketView)
		{
			this.battle = battle;
			this.marketView = marketView;
			bool order = battle.Game.SharedState.Side == ESide.Order;
			potentialTargetColour = order ? Global.Consts.Battle.Powerups.Colour.PotentialDropTargetOrder : Global.Consts.Battle.Powerups.Colour.PotentialDropTargetChaos;
			actualTargetColour = order ? Global.Consts.Battle.Powerups.Colour.ActualDropTargetOrder : Global.Consts.Battle.Powerups.Colour.ActualDropTargetChaos;
		}

		public static Color PotentialTargetColour
		{
			get { return potentialTargetColour; }
		}

		public static Color ActualTargetColour
		{
			get { return actualTargetColour; }
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static Color get_C()
		{
			return potentialTargetColour;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static Color get_D()
		{
			return actualTargetColour;
		}

		/// <summary>
		/// Ends the highlighting when a drag ends: every level object still marked as a target
		/// goes back to its normal look.
		/// </summary>
		public void I()
		{
			LinkedList<V> objects = battle.Game.World.Timers.get_C();
			foreach (V levelObj in objects)
			{
				if (levelObj.State == LevelObjModel.EState.PowerupA || levelObj.State == LevelObjModel.EState.PowerupB)
				{
					levelObj.State = LevelObjModel.EState.Normal;
				}
			}
		}
	}
}
