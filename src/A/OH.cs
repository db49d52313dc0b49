using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// The player's achievements of both sides. An achievement reports here each time progress is
	/// set while it is completed (Achievement.Progress); the collection raises AchievementUnlocked
	/// only the first time, until ResetGetAchievement clears the reported flags of a side.
	/// </summary>
	public sealed class OH
	{
		/// <summary>
		/// Event data of AchievementUnlocked.
		/// </summary>
		public sealed class NH : EventArgs
		{
			private readonly Achievement achievement;

			public NH(Achievement achievement)
			{
				this.achievement = achievement;
			}

			public Achievement Achievement
			{
				get { return achievement; }
			}
		}

		private readonly List<Achievement> achievements = new List<Achievement>();

		private readonly Dictionary<Achievement, bool> reported = new Dictionary<Achievement, bool>();

		public event EventHandler AchievementUnlocked;

		/// <summary>
		/// Adds an achievement and makes this collection the one it reports to.
		/// </summary>
		public void Add(Achievement achievement)
		{
			achievement.AchievementsCollection = this;
			achievements.Add(achievement);
			reported[achievement] = false;
		}

		/// <summary>
		/// SharedState's collection: one achievement of each Order and Chaos type (Type_Count and
		/// Unknown are none), on the side of its type and named as GetAchievement finds it. No code
		/// in this source gives an achievement's group, ceiling, name, task or Game Center id: the
		/// group is the default (Novice), the texts are empty, and the ceiling is int.MaxValue,
		/// which progress does not reach.
		/// </summary>
		public static OH MakeAll()
		{
			OH collection = new OH();
			foreach (EOrderAchievementType type in Enum.GetValues(typeof(EOrderAchievementType)))
			{
				if (type != EOrderAchievementType.Type_Count)
				{
					collection.Add(new Achievement(ESide.Order, type.ToString(), default(EAchievmentGroup), int.MaxValue, string.Empty, string.Empty, string.Empty));
				}
			}
			foreach (EChaosAchievementType type in Enum.GetValues(typeof(EChaosAchievementType)))
			{
				if (type != EChaosAchievementType.Type_Count && type != EChaosAchievementType.Unknown)
				{
					collection.Add(new Achievement(ESide.Chaos, type.ToString(), default(EAchievmentGroup), int.MaxValue, string.Empty, string.Empty, string.Empty));
				}
			}
			return collection;
		}

		public Achievement GetAchievement(EOrderAchievementType type)
		{
			return Find(ESide.Order, type.ToString());
		}

		public Achievement GetAchievement(EChaosAchievementType type)
		{
			return Find(ESide.Chaos, type.ToString());
		}

		public Achievement Get(EOrderAchievementType type)
		{
			return GetAchievement(type);
		}

		public Achievement Get(EChaosAchievementType type)
		{
			return GetAchievement(type);
		}

		/// <summary>
		/// EndGame calls it on entering the results, with the game, the player's side, whether the
		/// game was private, and no handler. It does nothing.
		/// </summary>
		public void Refresh(Game game, ESide side, bool isPrivateGame, EventHandler finished)
		{
		}

		/// <summary>
		/// EndGame calls it before the results stage is torn down, so progress changed there is
		/// stored. It does nothing.
		/// </summary>
		public void SaveAllAchievementsProgressToDB()
		{
		}

		public Achievement C(EOrderAchievementType type)
		{
			return GetAchievement(type);
		}

		public Achievement C(EChaosAchievementType type)
		{
			return GetAchievement(type);
		}

		/// <summary>
		/// The achievements of one group, in the order they were added.
		/// </summary>
		public List<Achievement> C(EAchievmentGroup group)
		{
			return achievements.FindAll(a => a.Group == group);
		}

		/// <summary>
		/// Called by a completed achievement.
		/// </summary>
		public void C(Achievement achievement)
		{
			bool done;
			if (reported.TryGetValue(achievement, out done) && done)
			{
				return;
			}
			reported[achievement] = true;
			EventHandler handler = AchievementUnlocked;
			if (handler != null)
			{
				handler(this, new NH(achievement));
			}
		}

		/// <summary>
		/// Sets the reported flag of every achievement of one side.
		/// </summary>
		public void ResetGetAchievement(ESide side, bool value)
		{
			foreach (Achievement achievement in achievements)
			{
				if (achievement.Side == side)
				{
					reported[achievement] = value;
				}
			}
		}

		private Achievement Find(ESide side, string type)
		{
			return achievements.Find(a => a.Side == side && a.Type == type);
		}

		/// <summary>
		/// Battle.Init calls it before the battle starts:
		/// every achievement's changed flag is read, which clears it, so the flags show
		/// only the progress made in this battle.
		/// </summary>
		public void C()
		{
			foreach (Achievement achievement in achievements)
			{
				bool changed = achievement.ProgressChanged;
			}
		}
	}
}
