/*
 * Models one tower shot. The constructor derives the projectile type from the firing building,
 * spawns its prefab and builds a DL ballistic path from a point near the tower's rim to the
 * target's aim point. Each step, C(deltaTime) advances DL, refreshes the aim for warrior targets
 * and copies DL's position and orientation onto the spawned GameObject. HK owns these objects: it
 * asks C() whether the flight has finished and reads Side, the damages and the landing point to
 * resolve the hit.
 */
using System;

namespace A
{
    public sealed class FK
    {
        private UnityEngine.GameObject projectileModel;

        private DL balistics;

        private ESide side;

        private XP poisonDamage;

        private XP impactDamage;

        /// <summary>
        /// The public setter lets HK clear this to null when the target leaves play; a null target
        /// keeps the last aim point.
        /// </summary>
        private W targetModel;

        private bool exploded;

        private EProjectile type;

        /// <summary>
        /// tower must be a V, since cyq casts it, and prefabs needs an entry at the index of every
        /// EProjectile that cyq can return.
        /// </summary>
        public FK(UnityEngine.GameObject[] prefabs, W tower, W target, XP speed, XP impactDamage, XP poisonDamage)
        {
            Side = tower.Side;
            Type = cyq(tower);
            ImpactDamage = impactDamage;
            PoisonDamage = poisonDamage;
            // Type is assigned before this line because it picks the prefab index.
            ProjectileModel = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefabs[(int)this.Type]);
            TargetModel = target;
            AQ targetPosition = this.C(target);
            AQ start = ((L)tower).Position;
            AQ direction = AQ.T(targetPosition, start);
            // Launch point: the tower position moved toward the target by tower.Radius ×
            // TowerFireRadiusMult along the normalized direction, then by a vector whose third
            // component is tower.I × TowerFireHeightMult.
            start = AQ.U(start, AQ.U(AQ.J(AQ.J(direction.Normalized, tower.Radius), Global.Consts.Battle.Physics.TowerFireRadiusMult),
                new AQ((XP)VQ.C(45488), (XP)VQ.C(45492), tower.I * Global.Consts.Battle.Physics.TowerFireHeightMult)));
            Balistics = new DL(start, targetPosition, speed);
        }

        public UnityEngine.GameObject ProjectileModel
        {
            get
            {
                return projectileModel;
            }
            private set
            {
                projectileModel = value;
            }
        }

        public DL Balistics
        {
            get
            {
                return balistics;
            }
            private set
            {
                balistics = value;
            }
        }

        public ESide Side
        {
            get
            {
                return side;
            }
            private set
            {
                side = value;
            }
        }

        public XP PoisonDamage
        {
            get
            {
                return poisonDamage;
            }
            private set
            {
                poisonDamage = value;
            }
        }

        public XP ImpactDamage
        {
            get
            {
                return impactDamage;
            }
            private set
            {
                impactDamage = value;
            }
        }

        public W TargetModel
        {
            get
            {
                return targetModel;
            }
            set
            {
                targetModel = value;
            }
        }

        public bool Exploded
        {
            get
            {
                return exploded;
            }
            protected set
            {
                exploded = value;
            }
        }

        public EProjectile Type
        {
            get
            {
                return type;
            }
            private set
            {
                type = value;
            }
        }

        /// <summary>
        /// The aim point is the target's position raised in cmw by target.I divided by a constant.
        /// </summary>
        protected AQ C(W target)
        {
            AQ position = ((L)target).Position;
            position.cmw = position.cmw + (target.I / (XP)VQ.C(45456));
            return position;
        }

        /// <summary>
        /// Maps LevelObj, offset by a constant, to a projectile type: offsets 0 and 3 share one
        /// type, 5 and 8 share another, 4 and 9 each have their own, and every other value falls to
        /// the default.
        /// </summary>
        public static EProjectile cyq(W tower)
        {
            V building = (V)tower;
            ELevelObj objectType = building.LevelObj;
            switch ((int)objectType - VQ.C(45460))
            {
                case 0:
                case 3:
                    {
                        return (EProjectile)VQ.C(45464);
                    }

                case 4:
                    {
                        return (EProjectile)VQ.C(45468);
                    }

                case 5:
                case 8:
                    {
                        return (EProjectile)VQ.C(45472);
                    }

                case 9:
                    {
                        return (EProjectile)VQ.C(45476);
                    }

                default:
                    {
                        return (EProjectile)VQ.C(45480);
                    }
            }
        }

        /// <summary>
        /// Only targets of type BC have their aim point refreshed each step; other targets keep the
        /// landing point set at launch. Model axes are passed as (cmu, cmw, cmv), swapping the
        /// second and third components.
        /// </summary>
        // HK's C(): whether the flight has ended.
        public bool C()
        {
            return this.Balistics.IsFinished();
        }

        /// <summary>
        /// DL advances on every call; the model is moved only while Exploded is false.
        /// </summary>
        public void C(XP deltaTime)
        {
            this.Balistics.czb(deltaTime);
            if (!this.Exploded)
            {
                // A cleared (null) TargetModel fails this test, so the path keeps its last landing
                // point.
                if (TargetModel is BC)
                {
                    this.Balistics.C(this.C(TargetModel));
                }
                ProjectileModel.transform.position =
                    new AQ(Balistics.F.cmu, Balistics.F.cmw, Balistics.F.cmv).C();
                ProjectileModel.transform.rotation = UnityEngine.Quaternion.Euler(Balistics.G.C());
            }
        }
    }
}
