/*
 * Tracks the spells running on one warrior. C(Spell) stores a spell, raises the count for its type
 * and applies it. Each frame C(deltaTime) advances every spell, undoes and drops the finished
 * ones, and applies a Health change tied to one spell type. The per-type counts feed C(ESpell).
 * Every removal path lowers the count before the spell's E() runs.
 */
using System.Collections.Generic;

namespace A
{
	public sealed partial class RK
	{
		protected List<Spell> activeSpells;

		protected XP effectTimer;

		protected Dictionary<ESpell, int> spellCounts;

		// The warrior logic that owns these spells.
		protected LL blo;

		public RK(LL owner)
		{
			activeSpells = new List<Spell>();
			effectTimer = XP.D(VQ.cte(46336));
			spellCounts = new Dictionary<ESpell, int>();
			blo = owner;
			InitSpellCounts();
		}

		private void InitSpellCounts()
		{
			for (int i = VQ.C(46284); i < VQ.C(46296); i += VQ.C(46292))
			{
				spellCounts.Add((ESpell)i, VQ.C(46288));
			}
		}

		public void C(Spell spell)
		{
			activeSpells.Add(spell);
			spellCounts[spell.get_C()] = spellCounts[spell.get_C()] + VQ.C(46300);
			spell.D();
		}

		/// <summary>
		/// A type whose count is at or below the configured floor gets a fixed value. Otherwise the
		/// ItemManager value is used, and when that value equals the configured one, the count is
		/// used instead.
		/// </summary>
		public XP C(ESpell spellType)
		{
			int count = spellCounts[spellType];
			if (count <= VQ.C(46304))
			{
				return XP.D(VQ.C(46308));
			}

			XP value = blo.Battle.ItemManager.E(spellType);
			if (XP.IsEqual(value, XP.D(VQ.C(46312))))
			{
				value = XP.D(count);
			}
			return value;
		}

		public void C(XP deltaTime)
		{
			if (activeSpells.Count == 0)
			{
				return;
			}

			// RemoveAll both advances and prunes: each spell's timer moves on, and a finished
			// spell is uncounted and undone before it leaves the list.
			activeSpells.RemoveAll((Spell spell) =>
							{
								spell.C(deltaTime);
								bool finished = spell.cyt();
								if (finished)
								{
									spellCounts[spell.get_C()] = spellCounts[spell.get_C()] - VQ.C(73626);
									spell.E();
								}
								return finished;
							});
			XP rate = XP.C(XP.C(C((ESpell)VQ.C(46316)), Global.Consts.Battle.Spells.ApplyEffectDelay), ((W)blo.get_F()).MaxHealth);
			if (XP.H(rate, XP.D(VQ.cte(46320))) && XP.H(((W)blo.get_F()).Health, XP.D(VQ.cte(46324))))
			{
				effectTimer = XP.E(effectTimer, deltaTime);
				// ticks is derived from effectTimer and ApplyEffectDelay, and the timer is then
				// reduced by ticks worth of delay. Health is recomputed from rate and ticks and
				// bounded with MaxHealth.
				int ticks = CQ.dfs(XP.D(effectTimer, Global.Consts.Battle.Spells.ApplyEffectDelay));
				effectTimer = XP.F(effectTimer, XP.C(XP.D(ticks), Global.Consts.Battle.Spells.ApplyEffectDelay));
				((W)blo.get_F()).Health = CQ.D(((W)blo.get_F()).MaxHealth, XP.E(((W)blo.get_F()).Health, XP.C(rate, XP.D(ticks))));
			}
		}

		public void D()
		{
			// The list is swapped out before the loop. Each spell's count is lowered before its
			// E() runs.
			List<Spell> previous = activeSpells;
			activeSpells = new List<Spell>();
			foreach (Spell spell in previous)
			{
				spellCounts[spell.get_C()] = spellCounts[spell.get_C()] - VQ.C(46328);
				spell.E();
			}
		}

		/// <summary>
		/// Undoes only the spells of one type and keeps the others in their order.
		/// </summary>
		public void cyu(ESpell spellType)
		{
			List<Spell> previous = activeSpells;
			activeSpells = new List<Spell>();
			foreach (Spell spell in previous)
			{
				if (spell.get_C() == spellType)
				{
					spellCounts[spell.get_C()] = spellCounts[spell.get_C()] - VQ.C(46332);
					spell.E();
				}
				else
				{
					activeSpells.Add(spell);
				}
			}
		}
	}
}
