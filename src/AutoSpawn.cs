/*
 * Turns AutoSpawnWarriors components on objects tagged Wagon into spawners and, on each tick,
 * creates their warriors between two points beside the wagon. C(battle) must run first to fill the
 * spawner list. C(time) then advances each spawner's duration, delay and timer, and spawns a unit
 * when one fires. Spawned units take their level, multipliers, heal value, optional material and
 * skin, and home or homeless mode from the wagon's settings.
 */
using System.Collections.Generic;
using A;
using UnityEngine;

public class AutoSpawn
{
    protected sealed class Spawner
    {
        public ESide Side;
        public EWarrior Warrior = EWarrior.A;
        public XP Delay = XP.D(0.0);
        public XP Frequency = XP.D(0.0);
        public XP Duration = XP.D(0.0);
        public AQ PointA;
        public AQ PointB;
        public int Level;
        public OM Timer = new OM();
        public XP ScaleMult = XP.D(1.0);
        public XP HealthMult = XP.D(1.0);
        public XP DamageMult = XP.D(1.0);
        public XP HealAtHome = XP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);
        public Texture2D CustomSkin;
        public Material CustomMaterial;
        public bool ForceAttack = false;
    }

    protected Battle battle;
    protected List<Spawner> spawners = new List<Spawner>();

    public void C(Battle battle)
    {
        this.battle = battle;
        GameObject[] wagons = GameObject.FindGameObjectsWithTag("Wagon");
        if (wagons.Length == 0)
        {
            return;
        }
        foreach (GameObject wagon in wagons)
        {
            AutoSpawnWarriors[] components = wagon.GetComponents<AutoSpawnWarriors>();
            foreach (AutoSpawnWarriors settings in components)
            {
                // Components set to NoWarrior are ignored. A wagon may carry several components
                // and yields one spawner for each of the rest.
                if (settings.m_Warrior != EWarrior.NoWarrior)
                {
                    // Delay, frequency and duration are multiplied by 60, so a delay of 2 becomes
                    // 120; a duration of 0 maps to XP.cmm instead. Level is clamped to 0..999 and
                    // rounded, so 1200 becomes 999. The two points sit half the spawn width to
                    // either side of the wagon along its local z axis; for example, width 4 gives
                    // +2 and -2.
                    Spawner spawner = new Spawner
                    {
                        Side = FJ.cxf(settings.m_Warrior),
                        Warrior = settings.m_Warrior,
                        Delay = XP.D((double)settings.m_DelayBeforeSpawning * 60.0),
                        Frequency = XP.D((double)settings.m_SpawnFrequency * 60.0),
                        Duration = ((settings.m_SpawnDuration != 0.0) ? XP.D((double)settings.m_SpawnDuration * 60.0) : XP.cmm),
                        PointA = AQ.C(wagon.transform.TransformPoint(0f, 0f, settings.m_SpawnWidth / 2f)),
                        PointB = AQ.C(wagon.transform.TransformPoint(0f, 0f, (0f - settings.m_SpawnWidth) / 2f)),
                        Level = Mathf.RoundToInt(Mathf.Clamp((float)settings.m_Level, 0f, 999f)),
                        ScaleMult = XP.D(settings.m_ScaleMult),
                        HealthMult = XP.D(settings.m_HealthMult),
                        DamageMult = XP.D(settings.m_DamageMult),
                        HealAtHome = XP.D(settings.m_HealAtHome),
                        CustomMaterial = settings.m_customMaterial,
                        CustomSkin = settings.m_CustomSkinTexture,
                        ForceAttack = settings.m_ForceAttack
                    };
                    spawner.PointA.cmv = XP.D(0);
                    spawner.PointB.cmv = XP.D(0);
                    spawners.Add(spawner);
                }
            }
        }
    }

    /// <summary>
    /// True when any spawner produces this warrior type, whatever its remaining duration.
    /// </summary>
    public bool C(EWarrior warrior)
    {
        foreach (Spawner spawner in spawners)
        {
            if (spawner.Warrior == warrior)
            {
                return true;
            }
        }
        return false;
    }

    public void C(XP time)
    {
        // step is derived from time and the day constants, and it is what every spawner's
        // duration, delay and timer consume on this tick.
        XP step = XP.D(XP.C(time, XP.D(60.0)), XP.C(XP.D(Global.Consts.Battle.Time.DayTimesPerDay), Global.Consts.Battle.Time.DayTimeDuration));

        foreach (Spawner spawner in spawners)
        {
            bool spawn = false;
            // A spawner acts only while XP.H holds for its Duration against zero. The Delay phase
            // comes first and fires once, when Delay becomes exactly XP.D(0.0); after that,
            // Frequency timing on the spawner's timer takes over.
            if (XP.H(spawner.Duration, XP.D(0.0)))
            {
                spawner.Duration = XP.F(spawner.Duration, CQ.D(spawner.Duration, step));
                if (XP.H(spawner.Delay, XP.D(0.0)))
                {
                    spawner.Delay = XP.F(spawner.Delay, CQ.D(spawner.Delay, step));
                    if (XP.IsEqual(spawner.Delay, XP.D(0.0)))
                    {
                        spawn = true;
                    }
                }
                else if (spawner.Timer.dal(step, spawner.Frequency))
                {
                    spawn = true;
                }
            }

            if (!spawn)
            {
                continue;
            }

            ESide side = ((spawner.Side != 0) ? spawner.Side : FJ.cxf(spawner.Warrior));
            ELevelObj homeType = ((side != ESide.Order) ? ELevelObj.P : ELevelObj.O);
            V home = battle.Game.World.Timers.ctt(homeType);
            // A missing home, or one whose M is at or below zero, ends the whole loop, so spawners
            // later in the list also skip this tick.
            if (home == null || XP.IsLessOrEqual(home.M, XP.D(0.0)))
            {
                break;
            }

            // The spawn point is built by AQ.C from the two points and Random.value, and then its
            // cmw and cmv values are swapped.
            AQ position = AQ.C(spawner.PointA, spawner.PointB, XP.D(Random.value));
            XP swap = position.cmw;
            position.cmw = position.cmv;
            position.cmv = swap;
            BC unit = battle.God.C(spawner.Warrior, position);
            LL logic = unit.Info;
            logic.Homeless = spawner.ForceAttack;
            // Homeless units get no home building. Others go through God.cwt and then get
            // logic.T(), unless battle.dee reports true for the unit's side.
            if (logic.Homeless)
            {
                logic.HomeBuilding = null;
            }
            else
            {
                battle.God.cwt(spawner.Warrior);
                if (!battle.dee(((W)unit).Side))
                {
                    logic.T();
                }
            }

            logic.Level = spawner.Level;
            logic.ScaleMult = spawner.ScaleMult;
            logic.DamageMult = spawner.DamageMult;
            logic.HealthMult = spawner.HealthMult;
            logic.J = spawner.HealAtHome;
            // logic.L() runs after the level and multipliers are set, and M is then set from N
            // before the unit is passed to God.C.
            logic.L();
            unit.M = unit.N;
            battle.God.C(unit);
            // When both are set, the custom material is applied before the custom skin.
            if (spawner.CustomMaterial != null)
            {
                unit.L(spawner.CustomMaterial);
            }

            if (spawner.CustomSkin != null)
            {
                unit.L(spawner.CustomSkin);
            }
        }
    }
}
