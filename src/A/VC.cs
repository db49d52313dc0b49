/*
 * Chooses a marketplace enchantment and a target building for it, using two nested random picks
 * over weighted options. Callers register enchantments with D(EEnchantment) and set the battle
 * with D(battle, difficulty), which also passes a delay to the base BD setup. On each Act,
 * Evaluate starts each option's weight at 100, lets FindTargets fold its targets' scores into it
 * through XP.E, and picks one target per option. Act may then decline to choose anything;
 * otherwise it picks an option by weight and stores its item and target in lm and ls. FindTargets
 * turns each enchantment, depending on whether the opposing side passes Rules.ctv, into a building
 * group, a state list, score functions and factors, which CollectTargets applies.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed class VC : BD
    {
        /// <summary>
        /// One registered enchantment, with the target and weight that the latest Evaluate gave it.
        /// </summary>
        protected sealed class EnchantmentOption
        {
            public V Target;

            public EEnchantment Enchantment;

            public XP Weight;
        }

        /// <summary>
        /// A building that passed CollectTargets, with its merged score in la.
        /// </summary>
        public sealed class TC
        {
            public V C;

            public XP la;
        }

        /// <summary>
        /// Building groups that CollectTargets filters on. HiddenFirst and HiddenSecond test the
        /// subtype from FJ.cxc rather than the type itself.
        /// </summary>
        protected enum TargetGroup
        {
            Fortified,
            Productive,
            HiddenFirst,
            SingleType,
            PairType,
            Repairable,
            HiddenSecond
        }

        /// <summary>
        /// Scores one building; CollectTargets pairs each function with the factor at the same
        /// index.
        /// </summary>
        protected delegate XP TargetScore(V building);

        protected Marketplace marketplace;

        protected ESide side;

        /// <summary>
        /// Options in registration order. Act's pick walks them in this order, so the last entry
        /// stays chosen when the roll never reaches zero.
        /// </summary>
        protected List<EnchantmentOption> options = new List<EnchantmentOption>();

        /// <summary>
        /// Result of folding every option weight from the latest Evaluate through XP.E; Act's rolls
        /// range over it.
        /// </summary>
        protected XP totalWeight = XP.D(0.0);

        public void D(Battle battle, XP difficulty)
        {
            this.lr = battle;
            this.marketplace = battle.BattleGUI.Marketplace;
            // Both bounds given to CQ.F are 0, and the only other input is a Random.Range value
            // from 1 to 2 inclusive.
            XP delay = XP.C(CQ.F(XP.D(0.0), XP.D(0.0), difficulty), XP.D(Random.Range(1f, 2f)));
            this.D(battle, difficulty, delay);
        }

        /// <summary>
        /// Each call overwrites side with the side FJ.cxi derives from the enchantment. The last
        /// registered enchantment therefore sets whose buildings every option searches.
        /// </summary>
        public void D(EEnchantment enchantment)
        {
            EnchantmentOption option = new EnchantmentOption();
            option.Enchantment = enchantment;
            // Placeholder weight; Evaluate resets it to 100 before Act reads it.
            option.Weight = XP.D(-1.0);
            this.side = FJ.cxi(enchantment);
            this.options.Add(option);
        }

        /// <summary>
        /// Filters the side's buildings by group and by state, scores each one that passes, and
        /// keeps it only when XP.H holds for the score against zero. Kept scores are folded into
        /// total through XP.E. scores and factors are read by the same index, so factors must be at
        /// least as long as scores or the loop throws.
        /// </summary>
        protected List<TC> CollectTargets(TargetGroup group, List<ELevelObjState> states, TargetScore[] scores, XP[] factors, ref XP total)
        {
            List<TC> list = new List<TC>();
            JC world = this.lr.Game.World.Timers;
            foreach (V building in world.C(this.side))
            {
                // A building outside the requested group is skipped before its state is checked.
                switch (group)
                {
                    case TargetGroup.Fortified:
                        if (building.LevelObj != ELevelObj.B && building.LevelObj != ELevelObj.C && building.LevelObj != ELevelObj.K)
                        {
                            continue;
                        }

                        break;
                    case TargetGroup.Productive:
                        if (building.LevelObj != ELevelObj.D && building.LevelObj != ELevelObj.E)
                        {
                            continue;
                        }

                        break;
                    case TargetGroup.HiddenFirst:
                        if (FJ.cxc(building.LevelObj) != EConcealedSubtype.A)
                        {
                            continue;
                        }

                        break;
                    case TargetGroup.SingleType:
                        if (building.LevelObj != ELevelObj.H)
                        {
                            continue;
                        }

                        break;
                    case TargetGroup.PairType:
                        if (building.LevelObj != ELevelObj.F && building.LevelObj != ELevelObj.G)
                        {
                            continue;
                        }

                        break;
                    case TargetGroup.Repairable:
                        if (building.LevelObj != ELevelObj.A && building.LevelObj != ELevelObj.J)
                        {
                            continue;
                        }

                        break;
                    case TargetGroup.HiddenSecond:
                        if (FJ.cxc(building.LevelObj) != EConcealedSubtype.B)
                        {
                            continue;
                        }

                        break;
                }

                // States are matched by list membership, so a caller can admit several, as
                // DoubleEffort and Overwork do with B and C.
                if (!states.Contains(building.Soul.ObjState))
                {
                    continue;
                }

                XP score = XP.D(0.0);
                // Each score function's result is passed through XP.C with its factor and merged
                // into the running score by CQ.C, in array order.
                for (int i = 0; i < scores.Length; i++)
                {
                    XP part = XP.C(scores[i](building), factors[i]);
                    score = CQ.C(score, part);
                }

                // Buildings whose merged score fails XP.H against zero add nothing to total and
                // are not returned.
                if (XP.H(score, XP.D(0.0)))
                {
                    TC target = new TC();
                    target.C = building;
                    target.la = score;
                    list.Add(target);
                    total = XP.E(total, score);
                }
            }

            return list;
        }

        /// <summary>
        /// Progress from M and N is placed by CQ.J in the 100 to 200 pair. It is then combined
        /// through XP.C with a level factor, which is Batch over 2000 clamped to 0..1. For example,
        /// Batch 1000 gives 0.5, and any Batch of 2000 or more gives 1. The result is passed
        /// through XP.C with itself before it is returned.
        /// </summary>
        protected XP WorkScore(V building)
        {
            XP progress = XP.D(building.M, building.N);
            XP range = CQ.J(XP.D(100.0), XP.D(200.0), progress);
            int level = building.Batch;
            XP levelFactor = XP.D(Mathf.Clamp01(level / 2000f));
            XP score = XP.C(range, levelFactor);
            return XP.C(score, score);
        }

        /// <summary>
        /// Same shape as WorkScore, with the 50 to 100 pair and a level factor that reaches 1 at
        /// Batch 1000, so Batch 500 gives 0.5.
        /// </summary>
        protected XP FearScore(V building)
        {
            XP progress = XP.D(building.M, building.N);
            XP range = CQ.J(XP.D(50.0), XP.D(100.0), progress);
            int level = building.Batch;
            XP levelFactor = XP.D(Mathf.Clamp01(level / 1000f));
            XP score = XP.C(range, levelFactor);
            return XP.C(score, score);
        }

        /// <summary>
        /// Uses only progress against the 100 to 200 pair, with no level factor, so Batch has no
        /// effect here.
        /// </summary>
        protected XP BoostScore(V building)
        {
            XP progress = XP.D(building.M, building.N);
            XP range = CQ.J(XP.D(100.0), XP.D(200.0), progress);
            return XP.C(range, range);
        }

        /// <summary>
        /// Uses FearScore's 50 to 100 pair with WorkScore's level factor over 2000, so Batch 1000
        /// gives 0.5 here.
        /// </summary>
        protected XP ArmourScore(V building)
        {
            XP progress = XP.D(building.M, building.N);
            XP range = CQ.J(XP.D(50.0), XP.D(100.0), progress);
            int level = building.Batch;
            XP levelFactor = XP.D(Mathf.Clamp01(level / 2000f));
            XP score = XP.C(range, levelFactor);
            return XP.C(score, score);
        }

        /// <summary>
        /// Gives XP.D(0.0) unless the building is of type B or C with M above 999. For those,
        /// progress is placed in the 500 to 20000 pair and passed through XP.C with itself twice.
        /// </summary>
        protected XP FortifiedBonus(V building)
        {
            XP score = XP.D(0.0);
            if (building.LevelObj == ELevelObj.B || building.LevelObj == ELevelObj.C)
            {
                if (building.M > 999)
                {
                    XP progress = XP.D(building.M, building.N);
                    XP range = CQ.J(XP.D(500.0), XP.D(20000.0), progress);
                    score = XP.C(XP.C(range, range), range);
                }
            }

            return score;
        }

        /// <summary>
        /// Gives XP.D(0.0) for any type other than D or E. For those, progress is placed in the
        /// 2000 to 10000 pair and passed through XP.C with itself twice.
        /// </summary>
        protected XP ProductionBonus(V building)
        {
            XP score = XP.D(0.0);
            if (building.LevelObj == ELevelObj.D || building.LevelObj == ELevelObj.E)
            {
                XP progress = XP.D(building.M, building.N);
                XP range = CQ.J(XP.D(2000.0), XP.D(10000.0), progress);
                score = XP.C(XP.C(range, range), range);
            }

            return score;
        }

        /// <summary>
        /// Progress is placed in the 25 to 50 pair and passed through XP.C with itself once.
        /// </summary>
        protected XP RepairScore(V building)
        {
            XP progress = XP.D(building.M, building.N);
            XP range = CQ.J(XP.D(25.0), XP.D(50.0), progress);
            XP score = XP.C(range, range);
            return score;
        }

        /// <summary>
        /// Builds the filter and scoring recipe for one enchantment and returns what CollectTargets
        /// gives. An enchantment or branch with no recipe returns an empty list and leaves total
        /// untouched. opponentReady is Rules.ctv for the side FJ.C derives from this side.
        /// </summary>
        protected List<TC> FindTargets(EEnchantment enchantment, ref XP total)
        {
            ESide opponent = FJ.C(this.side);
            bool opponentReady = this.lr.Game.World.Rules.ctv(opponent);
            List<TC> result = new List<TC>();
            switch (enchantment)
            {
                // Armour, Explosives, Fear and Spikes search only when the opponent is ready;
                // otherwise they return no targets.
                case EEnchantment.Armour:
                    if (opponentReady)
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.A };
                        TargetScore[] scores = new TargetScore[2]
                        {
                            this.ArmourScore,
                            this.FortifiedBonus
                        };
                        XP[] factors = new XP[2]
                        {
                            XP.D(-1.0),
                            XP.D(-1.0)
                        };
                        result = this.CollectTargets(TargetGroup.Fortified, states, scores, factors, ref total);
                    }

                    break;
                // Both branches search the Repairable group with the same two score functions.
                // They differ only in state and factor: A-state buildings at -1, or B-state ones
                // at -2.
                case EEnchantment.Repair:
                    // Repair chooses its state set by battle.dee for the Chaos side, not by this
                    // AI's side.
                    if (!this.lr.dee(ESide.Chaos))
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.A };
                        TargetScore[] scores = new TargetScore[2]
                        {
                            this.RepairScore,
                            this.ProductionBonus
                        };
                        XP[] factors = new XP[2]
                        {
                            XP.D(-1.0),
                            XP.D(-1.0)
                        };
                        result = this.CollectTargets(TargetGroup.Repairable, states, scores, factors, ref total);
                    }
                    else
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.B };
                        TargetScore[] scores = new TargetScore[2]
                        {
                            this.RepairScore,
                            this.ProductionBonus
                        };
                        XP[] factors = new XP[2]
                        {
                            XP.D(-2.0),
                            XP.D(-2.0)
                        };
                        result = this.CollectTargets(TargetGroup.Repairable, states, scores, factors, ref total);
                    }

                    break;
                case EEnchantment.Explosives:
                    if (opponentReady)
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.A };
                        TargetScore[] scores = new TargetScore[1] { this.WorkScore };
                        XP[] factors = new XP[1]
                        {
                            XP.D(-1.0)
                        };
                        result = this.CollectTargets(TargetGroup.Productive, states, scores, factors, ref total);
                    }

                    break;
                // DoubleEffort and Overwork use WorkScore on A-state buildings when the opponent
                // is ready, and BoostScore on B or C buildings when it is not. DoubleEffort uses
                // factor -2 in both branches, while Overwork uses -1 in the not-ready one.
                case EEnchantment.DoubleEffort:
                    if (opponentReady)
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.A };
                        TargetScore[] scores = new TargetScore[1] { this.WorkScore };
                        XP[] factors = new XP[1]
                        {
                            XP.D(-2.0)
                        };
                        result = this.CollectTargets(TargetGroup.Productive, states, scores, factors, ref total);
                    }
                    else
                    {
                        List<ELevelObjState> states = new List<ELevelObjState>
                        {
                            ELevelObjState.B,
                            ELevelObjState.C
                        };
                        TargetScore[] scores = new TargetScore[1] { this.BoostScore };
                        XP[] factors = new XP[1]
                        {
                            XP.D(-2.0)
                        };
                        result = this.CollectTargets(TargetGroup.Productive, states, scores, factors, ref total);
                    }

                    break;
                // Fear targets buildings whose FJ.cxc subtype is B, rather than a fixed list of
                // types.
                case EEnchantment.Fear:
                    if (opponentReady)
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.A };
                        TargetScore[] scores = new TargetScore[2]
                        {
                            this.FearScore,
                            this.FortifiedBonus
                        };
                        XP[] factors = new XP[2]
                        {
                            XP.D(-1.0),
                            XP.D(-1.0)
                        };
                        result = this.CollectTargets(TargetGroup.HiddenSecond, states, scores, factors, ref total);
                    }

                    break;
                case EEnchantment.Overwork:
                    if (opponentReady)
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.A };
                        TargetScore[] scores = new TargetScore[1] { this.WorkScore };
                        XP[] factors = new XP[1]
                        {
                            XP.D(-2.0)
                        };
                        result = this.CollectTargets(TargetGroup.Productive, states, scores, factors, ref total);
                    }
                    else
                    {
                        List<ELevelObjState> states = new List<ELevelObjState>
                        {
                            ELevelObjState.B,
                            ELevelObjState.C
                        };
                        TargetScore[] scores = new TargetScore[1] { this.BoostScore };
                        XP[] factors = new XP[1]
                        {
                            XP.D(-1.0)
                        };
                        result = this.CollectTargets(TargetGroup.Productive, states, scores, factors, ref total);
                    }

                    break;
                // PatchUp reverses the usual test. When the opponent is not ready, it scores
                // B-state buildings with both functions at -1; when it is ready, it uses only
                // ProductionBonus at -0.5 on A-state ones.
                case EEnchantment.PatchUp:
                    if (!opponentReady)
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.B };
                        TargetScore[] scores = new TargetScore[2]
                        {
                            this.RepairScore,
                            this.ProductionBonus
                        };
                        XP[] factors = new XP[2]
                        {
                            XP.D(-1.0),
                            XP.D(-1.0)
                        };
                        result = this.CollectTargets(TargetGroup.Repairable, states, scores, factors, ref total);
                    }
                    else
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.A };
                        TargetScore[] scores = new TargetScore[1] { this.ProductionBonus };
                        XP[] factors = new XP[1]
                        {
                            XP.D(-0.5)
                        };
                        result = this.CollectTargets(TargetGroup.Repairable, states, scores, factors, ref total);
                    }

                    break;
                // Spikes uses the Explosives recipe with factor -1.5 instead of -1.
                case EEnchantment.Spikes:
                    if (opponentReady)
                    {
                        List<ELevelObjState> states = new List<ELevelObjState> { ELevelObjState.A };
                        TargetScore[] scores = new TargetScore[1] { this.WorkScore };
                        XP[] factors = new XP[1]
                        {
                            XP.D(-1.5)
                        };
                        result = this.CollectTargets(TargetGroup.Productive, states, scores, factors, ref total);
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Every option's weight restarts at 100 and its target at null, then FindTargets folds
        /// target scores into that weight through the ref argument. An option with no targets keeps
        /// weight 100 and a null target, so it can still win Act's pick without a target.
        /// </summary>
        protected void Evaluate()
        {
            this.totalWeight = XP.D(0.0);
            foreach (EnchantmentOption option in this.options)
            {
                option.Weight = XP.D(100.0);
                option.Target = null;
                List<TC> targets = this.FindTargets(option.Enchantment, ref option.Weight);
                // Rolls within the option's own weight and walks its targets in list order,
                // assigning each one as it passes. The target where the roll is at or below zero
                // is kept, or the last one if that never happens.
                XP pick = XP.C(option.Weight, XP.D(Random.value));
                foreach (TC target in targets)
                {
                    option.Target = target.C;
                    pick = XP.F(pick, target.la);
                    if (XP.IsLessOrEqual(pick, XP.D(0.0)))
                    {
                        break;
                    }
                }

                // totalWeight was reset at the start, so after the loop it reflects only the
                // weights from this Evaluate.
                this.totalWeight = XP.E(this.totalWeight, option.Weight);
            }
        }

        /// <summary>
        /// Clears the choice first, so an early return leaves lm at Z and ls null for this turn.
        /// </summary>
        protected override void Act()
        {
            this.lm = EMarketplaceItem.Z;
            this.ls = null;
            this.Evaluate();
            // Rolls over a range built from totalWeight and the indecisiveness constant. A roll at
            // or below that constant ends the turn with no choice.
            if (XP.IsLessOrEqual(XP.D(Random.Range(0f, XP.E(this.totalWeight, Global.Consts.Battle.AI.Improver.IndecisivenessValue).dfh())), Global.Consts.Battle.AI.Improver.IndecisivenessValue))
            {
                return;
            }

            // Walks the options in order, storing each one's item and target as it passes. The
            // option where the roll is at or below zero stays chosen, or the last one if none
            // does. With no registered options, lm stays Z.
            XP pick = XP.D(Random.Range(0f, this.totalWeight.dfh()));
            foreach (EnchantmentOption option in this.options)
            {
                // Marketplace.C turns the enchantment into the marketplace item that lm holds.
                this.lm = Marketplace.C(option.Enchantment);
                this.ls = option.Target;
                pick = XP.F(pick, option.Weight);
                if (XP.IsLessOrEqual(pick, XP.D(0.0)))
                {
                    break;
                }
            }
        }
    }
}
