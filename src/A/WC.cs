/*
 * Runs a list of FD rules in the order they were added and stops at the first one after whose call
 * lm is no longer Z. A rule's parameterless C() acts as its test; only rules that pass get the ref
 * call with m_improve and m_target.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed class WC : BD
    {
        protected List<FD> rules = new List<FD>();

        public void D(Battle battle, XP difficulty)
        {
            this.lr = battle;
            XP delay = XP.C(CQ.F(XP.D(-8.0), XP.D(-4.0), XP.F(XP.D(-6.0), XP.C(XP.F(XP.D(-4.0), difficulty), XP.F(XP.D(-2.0), difficulty)))), XP.D(Random.Range(2f, 3f)));
            this.D(battle, difficulty, delay);
        }

        public void D(FD rule)
        {
            this.rules.Add(rule);
        }

        protected override void Act()
        {
            foreach (FD rule in this.rules)
            {
                if (rule.C())
                {
                    rule.C(ref this.m_improve, ref this.m_target);
                    if (this.lm != EMarketplaceItem.Z)
                    {
                        break;
                    }
                }
            }
        }
    }
}
