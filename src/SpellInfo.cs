public partial class Spell
{
	protected global::A.SB spellView;

	protected global::A.OM durationTimer;

	protected global::A.XP duration;

	protected ESpell spellType;

	// The warrior logic the spell was cast on.
	protected global::A.LL blg;

	/// <summary>
	/// duration comes from the ItemManager for this spell type, and durationTimer counts toward it.
	/// </summary>
	public Spell(global::A.SB view, global::A.LL owner, ESpell type)
	{
		durationTimer = new global::A.OM();
		duration = global::A.XP.D(global::A.VQ.cte(46004));
		spellView = view;
		blg = owner;
		duration = owner.Battle.ItemManager.C(type);
		spellType = type;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public ESpell get_C()
	{
		return spellType;
	}

	/// <summary>
	/// Raises a chaos achievement once enough warriors qualify. It stops if the achievement's E()
	/// is true, if the side has fewer warriors than required, if fewer than required have InPool
	/// off, or if fewer than required pass the spell-level test.
	/// </summary>
	public void C()
	{
		int required = global::A.VQ.C(45864);
		Game game = blg.Battle.Game;
		Achievement achievement = game.SharedState.Achievements.C((EChaosAchievementType)global::A.VQ.C(45868));
		if (achievement.E())
		{
			return;
		}

		global::System.Collections.Generic.LinkedList<global::A.BC> warriors = game.World.Rules.C((ESide)global::A.VQ.C(45872));
		if (warriors.Count < required)
		{
			return;
		}

		int activeCount = global::A.VQ.C(45876);
		global::System.Collections.Generic.LinkedList<global::A.BC>.Enumerator activeEnumerator = warriors.GetEnumerator();
		try
		{
			while (activeEnumerator.MoveNext())
			{
				global::A.BC warrior = activeEnumerator.Current;
				if (!warrior.InPool)
				{
					activeCount += global::A.VQ.C(45880);
				}
			}
		}
		finally
		{
			activeEnumerator.Dispose();
		}
		if (activeCount < required)
		{
			return;
		}

		int affectedCount = global::A.VQ.C(45884);
		global::System.Collections.Generic.LinkedList<global::A.BC>.Enumerator affectedEnumerator = warriors.GetEnumerator();
		try
		{
			while (affectedEnumerator.MoveNext())
			{
				global::A.BC warrior = affectedEnumerator.Current;
				if (global::A.XP.H(warrior.Info.get_E().C((ESpell)global::A.VQ.C(45888)), global::A.XP.D(global::A.VQ.C(45892))))
				{
					affectedCount += global::A.VQ.C(45896);
				}
			}
		}
		finally
		{
			affectedEnumerator.Dispose();
		}
		if (affectedCount >= required)
		{
			achievement.set_D(achievement.get_D() + global::A.VQ.C(45900));
		}
	}

	/// <summary>
	/// Applies the effect for this spell type to the owner, then shows it through spellView for
	/// duration. Types with no case get only the view call.
	/// </summary>
	public void D()
	{
		switch ((int)spellType - global::A.VQ.C(45904))
		{
			case 1:
				blg.get_F().set_R(global::A.VQ.C(45908) != 0);
				blg.czp();
				blg.Battle.God.C(blg.get_F());
				break;
			case 0:
			{
				blg.set_K(global::A.XP.D(global::A.VQ.cte(45912)));
				blg.czp();
				blg.Battle.God.C(blg.get_F());
				Achievement orderAchievement = blg.Battle.Game.SharedState.Achievements.C((EOrderAchievementType)global::A.VQ.C(45916));
				orderAchievement.set_D(orderAchievement.get_D() + global::A.VQ.C(45920));
				break;
			}
			case 2:
				blg.L();
				break;
			case 5:
				blg.L();
				blg.get_F().set_L(spellView.get_C().m_texStoneSkin);
				blg.get_F().set_N(global::A.VQ.C(45924) != 0);
				if ((int)blg.get_F().get_L() == global::A.VQ.C(45928))
				{
					Achievement chaosAchievement = blg.Game.SharedState.Achievements.C((EChaosAchievementType)global::A.VQ.C(45932));
					chaosAchievement.set_D(chaosAchievement.get_D() + global::A.VQ.C(45936));
				}
				break;
			case 4:
				blg.L();
				blg.set_E(global::A.VQ.C(45940) != 0);
				blg.V();
				blg.get_F().set_Q(global::A.VQ.C(45944) != 0);
				break;
			case 6:
				// Changes the unit's InPool flag, which OK's neighbour query checks, then runs the
				// achievement check in C().
				blg.get_F().InPool = global::A.VQ.C(45948) != 0;
				blg.Battle.L(blg.get_F());
				C();
				break;
		}
		spellView.C(blg.get_F(), duration);
	}

	/// <summary>
	/// Undoes the effect. Several cases reset a flag only when the owner's spell-level query for a
	/// type matches the configured value. RK lowers its own count before calling E.
	/// </summary>
	public void E()
	{
		switch ((int)spellType - global::A.VQ.C(45952))
		{
			case 0:
				blg.czp();
				blg.Battle.God.C(blg.get_F());
				if (global::A.XP.IsEqual(blg.get_E().C((ESpell)global::A.VQ.C(45956)), global::A.XP.D(global::A.VQ.cte(45960))))
				{
					blg.get_F().set_R(global::A.VQ.C(45964) != 0);
				}
				break;
			case 1:
				blg.L();
				break;
			case 4:
				blg.L();
				if (global::A.XP.IsEqual(blg.get_E().C((ESpell)global::A.VQ.C(45968)), global::A.XP.D(global::A.VQ.cte(45972))))
				{
					blg.get_F().set_N(global::A.VQ.C(45976) != 0);
				}
				break;
			case 3:
				blg.L();
				if (global::A.XP.IsEqual(blg.get_E().C((ESpell)global::A.VQ.C(45980)), global::A.XP.D(global::A.VQ.cte(45984))))
				{
					blg.set_E(blg.HomeBuilding == null);
					if (!blg.Homeless)
					{
						blg.V();
					}
					blg.get_F().set_Q(global::A.VQ.C(45988) != 0);
				}
				break;
			case 5:
				if (global::A.XP.IsEqual(blg.get_E().C((ESpell)global::A.VQ.C(45992)), global::A.XP.D(global::A.VQ.cte(45996))))
				{
					blg.get_F().InPool = global::A.VQ.C(46000) != 0;
				}
				break;
		}
		spellView.C(blg.get_F());
	}

	/// <summary>
	/// True once durationTimer reports done. RK advances the timer with C(deltaTime) just before
	/// asking.
	/// </summary>
	public bool cyt()
	{
		return durationTimer.D();
	}

	public void C(global::A.XP deltaTime)
	{
		durationTimer.E(deltaTime, duration);
	}
}
