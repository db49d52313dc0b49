/*
 * Keeps every live tower projectile, grouped by EProjectile, and drives each one from launch to
 * impact. C(tower, target, ...) creates an FK and files it under its type. C(deltaTime) steps each
 * projectile and, once its flight is finished, destroys the model and resolves the hit at the
 * landing point. Hit resolution tries the intended target first, then the nearest enemy warrior,
 * then the first enemy building in range, and damages at most one of them. C(W) clears any
 * reference a projectile still holds to a given model.
 */
using System;
using System.Collections.Generic;

namespace A
{
    public sealed class HK
    {
        private readonly Battle battle;

        /// <summary>
        /// Holds a list for every enum value from the constructor on, so indexing by Type never
        /// misses a key.
        /// </summary>
        private readonly Dictionary<EProjectile, List<FK>> projectiles = new Dictionary<EProjectile, List<FK>>();

        public HK(Battle battle)
        {
            this.battle = battle;
            foreach (EProjectile projectileType in Enum.GetValues(typeof(EProjectile)))
            {
                this.projectiles.Add(projectileType, new List<FK>());
            }
        }

        public Dictionary<EProjectile, List<FK>> Projectiles
        {
            get
            {
                return projectiles;
            }
        }

        /// <summary>
        /// Hands out the live dictionary rather than a copy, so changes made through it affect the
        /// next update.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Dictionary<EProjectile, List<FK>> get_C()
        {
            return Projectiles;
        }

        /// <summary>
        /// Predicate for RemoveAll. It advances the projectile and resolves the impact when C()
        /// reports the flight finished, but the value of Balistics.C() alone decides whether the
        /// projectile leaves its list.
        /// </summary>
        protected bool C(FK projectile, XP deltaTime)
        {
            projectile.C(deltaTime);
            if (projectile.C())
            {
                UnityEngine.Object.Destroy(projectile.ProjectileModel);
                this.C(projectile);
            }
            return projectile.Balistics.C();
        }

        public void C(V tower, W target, XP impactDamage, XP poisonDamage)
        {
            // Speed depends only on the tower's LevelObj, looked up through FJ.L.
            XP speed = FJ.L(tower.LevelObj);
            FK projectile = new FK(this.battle.m_prfbTowerProjectiles, tower, target, speed, impactDamage, poisonDamage);
            projectiles[projectile.Type].Add(projectile);
        }

        /// <summary>
        /// Damage goes through the building's Soul with Balistics.D and ImpactDamage. When the
        /// building's M falls to a constant or below, a battle statistic grows, and for one
        /// LevelObj value an achievement's Progress grows as well.
        /// </summary>
        protected void C(V target, FK projectile)
        {
            target.Soul.D(projectile.Balistics.D, projectile.ImpactDamage);
            if (((W)target).M <= (XP)VQ.C(45548))
            {
                battle.BattleStatistics.RB += VQ.C(45552);
                if ((int)target.LevelObj == VQ.C(45556))
                {
                    Achievement achievement = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(45560));
                    achievement.Progress = achievement.Progress + VQ.C(45564);
                }
            }
        }

        /// <summary>
        /// A projectile hits a warrior (C(V, FK) is the building hit):
        /// the warrior hit takes the impact damage, and the projectile's poison is added to the
        /// poison it carries (LL.Poison, which nothing else raises).
        /// </summary>
        protected void C(BC target, FK projectile)
        {
            target.Info.D(projectile.Balistics.D, projectile.ImpactDamage);
            target.Info.Poison = XP.E(target.Info.Poison, projectile.PoisonDamage);
        }

        /// <summary>
        /// sqrDistance, from AQ.H, is compared strictly with CQ.E of (warrior radius + radiusAdd)
        /// and a constant, so equal values miss.
        /// </summary>
        protected bool C(BC warrior, XP sqrDistance, XP radiusAdd)
        {
            XP hitRadius = CQ.E(((W)warrior).Radius + radiusAdd, (XP)VQ.C(45568));
            bool isHit = sqrDistance < hitRadius;
            return isHit;
        }

        protected bool C(V building, XP sqrDistance)
        {
            // Compared with radius × radius: radius 2 gives 4, so a sqrDistance of 3.9 hits and 4
            // misses.
            XP hitRadius = ((W)building).Radius * ((W)building).Radius;
            bool isHit = sqrDistance < hitRadius;
            return isHit;
        }

        /// <summary>
        /// Clears the target on every projectile aimed at it. Those projectiles then land on their
        /// last aim point and fall back to the proximity search in C(FK).
        /// </summary>
        public void C(W target)
        {
            foreach (List<FK> list in projectiles.Values)
            {
                foreach (FK projectile in list)
                {
                    if (projectile.TargetModel == target)
                    {
                        projectile.TargetModel = null;
                    }
                }
            }
        }

        /// <summary>
        /// The impact point keeps the landing point's cmu and cmv and replaces the third component
        /// with a constant.
        /// </summary>
        protected void C(FK projectile)
        {
            AQ impactPoint;
            AQ landing = projectile.Balistics.E;
            impactPoint = new AQ(landing.cmu, projectile.Balistics.E.cmv, (XP)VQ.C(45572));
            if (projectile.TargetModel != null)
            {
                AQ offset = AQ.T(((L)projectile.TargetModel).Position, impactPoint);
                XP sqrDistance = (XP)offset.H();
                BC targetWarrior = projectile.TargetModel as BC;
                // A warrior target is hit only within the targeted radius; on a miss the code
                // falls through to the nearest-warrior search instead of returning.
                if (targetWarrior != null)
                {
                    if (C(targetWarrior, sqrDistance, Global.Consts.Battle.Physics.WarriorHitRadiusAdd.Targeted))
                    {
                        this.C(targetWarrior, projectile);
                        return;
                    }
                }
                else
                {
                    // A target that is not a warrior is passed on as a building and always takes
                    // the hit, with no distance check.
                    V targetBuilding = projectile.TargetModel as V;
                    this.C(targetBuilding, projectile);
                    return;
                }
            }
            ESide enemySide = FJ.C(projectile.Side);
            BC nearest = null;
            XP nearestDistance = XP.cmm;
            // Scans every enemy warrior from Rules for the smallest AQ.H distance; because the
            // test is strict, ties keep the earlier warrior.
            foreach (BC warrior in battle.Game.World.Rules.C(enemySide))
            {
                AQ warriorOffset = AQ.T(((L)warrior).Position, impactPoint);
                XP warriorDistance = (XP)warriorOffset.H();
                if (warriorDistance < nearestDistance)
                {
                    nearestDistance = warriorDistance;
                    nearest = warrior;
                }
            }
            if (nearest != null && C(nearest, nearestDistance, Global.Consts.Battle.Physics.WarriorHitRadiusAdd.Normal))
            {
                this.C(nearest, projectile);
                return;
            }
            // Buildings are tried in the order Timers returns them, and the first one in range
            // takes the hit; if none is in range, the shot does no damage.
            foreach (V building in battle.Game.World.Timers.C(enemySide))
            {
                XP buildingDistance = AQ.T(((L)building).Position, impactPoint).H();
                if (this.C(building, buildingDistance))
                {
                    this.C(building, projectile);
                    return;
                }
            }
        }

        /// <summary>
        /// Each list is compacted once by RemoveAll, after the predicate has stepped and resolved
        /// every projectile in it.
        /// </summary>
        public void C(XP deltaTime)
        {
            foreach (List<FK> list in this.projectiles.Values)
            {
                list.RemoveAll(
                    delegate (FK projectile)
                    {
                        return this.C(projectile, deltaTime);
                    });
            }
        }
    }
}
