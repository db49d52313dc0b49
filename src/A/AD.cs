/*
 * Makes a random pick among its side's buildings, with a weight for each building, and hands the
 * winner to battle.Q. C(battle, side, difficulty) must run first to set the battle, the side's
 * excluded and preferred types and the interval. The time overload is then called repeatedly and
 * runs a pick whenever its timer fires. A pick does nothing while battle.G reports a nonzero
 * amount for ELevelObj.M on this side.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed class AD
    {
        protected sealed class Candidate
        {
            public V Target;

            public XP Weight;
        }

        protected Battle battle;

        protected ESide side;

        protected XP interval = XP.D(0.0);

        protected OM timer = new OM();

        protected ELevelObj excludedType;

        protected ELevelObj preferredType;

        public void C(Battle battle, ESide side, XP difficulty)
        {
            this.battle = battle;
            this.side = side;
            this.excludedType = ((side != ESide.Order) ? ELevelObj.J : ELevelObj.I);
            this.preferredType = ((side != ESide.Order) ? ELevelObj.Q : ELevelObj.N);
            XP delay = CQ.F(XP.D(60.0), XP.D(240.0), difficulty);
            this.interval = delay;
        }

        protected void C()
        {
            XP amount = XP.D(0.0);
            this.battle.G(ELevelObj.M, this.side, ref amount);
            // Any nonzero amount skips the whole pick for this tick.
            if (!XP.IsEqual(amount, XP.D(0.0)))
            {
                return;
            }

            XP total = XP.D(0.0);
            List<Candidate> list = new List<Candidate>();
            JC world = this.battle.Game.World.Timers;
            foreach (V building in world.C(this.side))
            {
                // Only a building in state A or B with both warrior queues empty becomes a
                // candidate.
                if (building.LevelObj == default(ELevelObj) || building.LevelObj == this.excludedType || !XP.H(building.M, XP.D(0.0)) || (building.Soul.ObjState != ELevelObjState.A && building.Soul.ObjState != ELevelObjState.B) || building.Soul.FreedPrisoners.Warriors.Count + building.Soul.Prisoners.Warriors.Count != 0)
                {
                    continue;
                }

                XP threshold = XP.D(1000.0);
                XP progress = XP.D(building.M, building.N);
                // A preferred building qualifies at a fixed weight of 100. Other buildings qualify
                // only while their progress from M and N is at or below 1000.
                if (building.LevelObj == this.preferredType || XP.IsLessOrEqual(progress, threshold))
                {
                    Candidate candidate = new Candidate
                    {
                        Target = building,
                        Weight = ((building.LevelObj != this.preferredType) ? XP.F(XP.D(20.0), XP.C(XP.D(progress, threshold), XP.D(2.0))) : XP.D(100.0))
                    };
                    list.Add(candidate);
                    total = XP.E(total, candidate.Weight);
                }
            }

            if (XP.H(total, XP.D(0.0)))
            {
                // The roll is built from total and Random.value, then passed through XP.F with
                // each weight in list order. The first candidate where it is at or below zero goes
                // to battle.Q; if none reaches that, nothing is sent.
                total = XP.C(total, XP.D(Random.value));
                foreach (Candidate candidate in list)
                {
                    total = XP.F(total, candidate.Weight);
                    if (XP.IsLessOrEqual(total, XP.D(0.0)))
                    {
                        this.battle.Q(candidate.Target);
                        break;
                    }
                }
            }
        }

        public void C(XP time)
        {
            if (this.timer.dal(time, this.interval))
            {
                this.C();
            }
        }
    }
}
