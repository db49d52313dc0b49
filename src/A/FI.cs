/*
 * Holds the battle resource budgets, one BQ per resource type indexed by the enum's integer value,
 * plus running totals of what was produced. Adding through F or cwd also raises the produced
 * totals. D sets a budget, and E and cwe take from it, without changing those totals. Two static
 * flags, shared by all instances, decide whether each side may use the other side's divine
 * resource.
 */
#region

using System;
using System.Collections.Generic;
using static Global;

#endregion

namespace A
{
    public sealed class FI
    {
        /// <summary>
        /// Each list position stands for the resource type with the same integer value, which is
        /// why every method indexes it with (int)a.
        /// </summary>
        private readonly List<BQ> _resources = new List<BQ>(VQ.C(29628));

        /// <summary>
        /// Static, so it is shared across FI instances. C(EBattleResource, ESide) reads it for Rage
        /// on the Order side.
        /// </summary>
        private static bool _lastOrderFatihFlicker;

        public int OrderFoodProduced;

        public int ChaosFoodProduced;

        public int FaithProduced;

        public int RageProduced;

        /// <summary>
        /// Static as well; it opens Faith for the Chaos side.
        /// </summary>
        private static bool _lastOrderBitvaLapykFlicker;

        public FI()
        {
            for (var i = 0; i < VQ.C(29640); i++)
            {
                _resources.Add(new BQ());
            }
        }

        public static bool get_C()
        {
            return _lastOrderFatihFlicker;
        }

        public static void set_C(bool a)
        {
            _lastOrderFatihFlicker = a;
        }

        public static bool get_D()
        {
            return _lastOrderBitvaLapykFlicker;
        }

        public static void set_D(bool a)
        {
            _lastOrderBitvaLapykFlicker = a;
        }

        /// <summary>
        /// список ресурсов с кэшированным значением общего количества
        /// </summary>
        public List<BQ> get_Resources()
        {
            return _resources;
        }

        /// <summary>
        /// определяем общее количество ресурсов по типу
        /// </summary>
        public int C(EBattleResource a)
        {
            return _resources[(int)a].dfr();
        }

        /// <summary>
        /// записываем выработанное количество ресурсов по типу
        /// </summary>
        public void C(EBattleResource a, int b)
        {
            EBattleResource resource = a;
            switch (resource)
            {
                case EBattleResource.OrderFood:
                    OrderFoodProduced += b;
                    break;

                case EBattleResource.ChaosFood:
                    ChaosFoodProduced += b;
                    break;

                case EBattleResource.Faith:
                    FaithProduced += b;
                    break;

                case EBattleResource.Rage:
                    RageProduced += b;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// получаем выработанное количество еды для фракции
        /// </summary>
        public int C(ESide a)
        {
            return (int)a != (int)ESide.Order ? ChaosFoodProduced : OrderFoodProduced;
        }

        /// <summary>
        /// получаем выработанное количество божественного ресурса для фракции
        /// </summary>
        public int D(ESide a)
        {
            return (int)a == (int)ESide.Order ? FaithProduced : RageProduced;
        }

        /// <summary>
        /// проверяем открыт ли ресурс для фракции
        /// </summary>
        public static bool C(EBattleResource a, ESide b)
        {
            ESide side = b;
            switch (side)
            {
                case ESide.Order:
                    EBattleResource resource = a;
                    switch (resource)
                    {
                        case EBattleResource.Faith:
                            return true;

                        case EBattleResource.Rage:
                            return _lastOrderFatihFlicker;

                        default:
                            return false;
                    }

                case ESide.Chaos:
                    resource = a;
                    switch (resource)
                    {
                        case EBattleResource.Faith:
                            return _lastOrderBitvaLapykFlicker;

                        case EBattleResource.Rage:
                            return true;

                        default:
                            return false;
                    }
            }

            return false;
        }

        /// <summary>
        /// получаем доступ к управлению ресурсом
        /// </summary>
        public void D(EBattleResource a, int b)
        {
            _resources[(int)a].D(b);
        }

        /// <summary>
        /// позволяет отнимать с бюджета ресурса отнимать какую либо сумму
        /// </summary>
        public void E(EBattleResource a, int b)
        {
            _resources[(int)a].D(System.Math.Max(0, _resources[(int)a].dfr() - b));
        }

        /// <summary>
        /// пополняем бюджет ресурсов с одновременным учётом выработанных объёмов ресурса
        /// </summary>
        public void F(EBattleResource a, int b)
        {
            _resources[(int)a].E(b);
            this.C(a, b);
        }

        /// <summary>
        /// получаем статично максимально доступный объём ресурса
        /// </summary>
        public static int D(EBattleResource a)
        {
            EBattleResource resource = a;
            // Subtracts a fixed offset from the enum value. Types that land on 0 or 2 get the
            // Divine limit; all others get the Production limit.
            switch ((int)resource - VQ.C(29616))
            {
                case 0:
                case 2:
                    return Consts.Battle.Resources.MaxLimit.Divine;

                default:
                    return Consts.Battle.Resources.MaxLimit.Production;
            }
        }

        /// <summary>
        /// Adds no more than the room left under the limit and returns the amount actually added,
        /// which is also what counts as produced. With a limit of 100, 90 stored and b of 25, it
        /// adds and returns 10.
        /// </summary>
        public int cwd(EBattleResource a, int b)
        {
            int curChecker = D(a) - _resources[(int)a].dfr();
            int result = System.Math.Min(b, curChecker);
            _resources[(int)a].E(result);
            this.C(a, result);
            return result;
        }

        /// <summary>
        /// Spends b only when the budget holds at least b, an equal amount included; otherwise
        /// nothing changes and the method returns false.
        /// </summary>
        public bool cwe(EBattleResource a, int b)
        {
            if (_resources[(int)a].dfr() >= b)
            {
                _resources[(int)a].F(b);
                return true;
            }

            return false;
        }
    }
}
