using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// Status of the current map's missions during one battle: the missions of the map's list (VJ)
	/// and, for each, a progress value (YJ) that the pause menu shows as a bar picture and that
	/// Battle reads to collect completed missions when the battle ends.
	/// </summary>
	public sealed class ZJ
	{
		private readonly List<VJ> missions;
		private readonly YJ[] statuses;

		/// <summary>
		/// Every mission starts at the first status value.
		/// </summary>
		public ZJ(PJ missionList)
		{
			missions = missionList.get_C();
			statuses = new YJ[missions.Count];
		}

		/// <summary>
		/// Number of missions.
		/// </summary>
		public int C()
		{
			return missions.Count;
		}

		public VJ C(int index)
		{
			return missions[index];
		}

		public YJ cyj(int index)
		{
			return statuses[index];
		}

		/// <summary>
		/// True while every mission is still at the starting status.
		/// </summary>
		public bool cyk()
		{
			foreach (YJ status in statuses)
			{
				if (status != YJ.C)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Mission progress. The pause menu shows C and F with their own pictures and D and E with a
		/// shared one; Battle counts two of the values as completed.
		/// </summary>
		public enum YJ
		{
			C,
			D,
			E,
			F
		}
	}
}
