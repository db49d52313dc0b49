using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// The mission bars of a missions panel (XF): one bar sprite for each mission of a battle, laid
	/// out in a column on the panel. The panels set each bar's picture themselves (the pause menu
	/// shows the mission progress, the end panels the stars); the bars keep the completed state of
	/// the current map's missions for the player's side and show missions not yet completed at
	/// the locked alpha.
	/// </summary>
	public sealed class XJ
	{
		/// <summary>
		/// Which panel the bars serve; each panel passes its own value through XF.
		/// </summary>
		public enum WJ
		{
			C,
			D,
			E
		}

		private readonly Game game;

		private readonly List<TB> bars = new List<TB>();

		private readonly List<bool> completed = new List<bool>();

		public XJ(Game game, FastTexture[] pictures, TO font, WJ style, int depth)
		{
			this.game = game;
			DC world = game.World;
			for (int i = 0; i < Global.Consts.Battle.Missions.MissionsPerBattle; i++)
			{
				TB bar = new TB();
				bar.World = world;
				bar.Order = depth;
				world.AddRenderable(bar);
				bars.Add(bar);
				completed.Add(false);
			}
			cyi();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public List<TB> get_C()
		{
			return bars;
		}

		/// <summary>
		/// Reads the completed flags again from the current map's mission list of the player's side
		/// (after MapNumber or the side changes).
		/// </summary>
		public void cyi()
		{
			SharedState state = game.SharedState;
			List<PJ> lists = state.Side != ESide.Order ? state.ChaosMissionLists : state.OrderMissionLists;
			List<VJ> missions = state.MapNumber < lists.Count ? lists[state.MapNumber].get_C() : null;
			for (int i = 0; i < bars.Count; i++)
			{
				completed[i] = missions != null && i < missions.Count && missions[i].Completed;
				UpdateAlpha(i);
			}
		}

		/// <summary>
		/// Shows one mission as completed (the end of a battle hands out its reward).
		/// </summary>
		public void Complete(int index)
		{
			completed[index] = true;
			UpdateAlpha(index);
		}

		private void UpdateAlpha(int index)
		{
			bars[index].Alpha = completed[index] ? Global.Consts.Campaign.MissionsPanel.AlphaVisible : Global.Consts.Campaign.MissionsPanel.LockedMissionAlpha;
		}

		/// <summary>
		/// Places the bars in a column centred on the panel position, one bar height apart.
		/// </summary>
		public void C(XP elapsed, ZP panelPosition)
		{
			for (int i = 0; i < bars.Count; i++)
			{
				TB bar = bars[i];
				XP offset = bar.Height * ((XP)i - (XP)(bars.Count - 1) * 0.5d);
				bar.Position = new ZP(panelPosition.cmr, panelPosition.cms + offset);
			}
		}
	}
}
