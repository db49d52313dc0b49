/*
 * Keeps the per-battle runtime state of one level object (the Model, read back as LevelObj) and
 * drives it each frame. C(elapsed) first ages any enchantment, then branches on state: one branch
 * advances spawnTimer and grows health, one runs the selling, production, weapon, enchantment and
 * prisoner updates, and one plays the collapse and finally hands the object to God.E. Incoming
 * hits arrive through D(position, damage), which slows the reload and production timers and, on
 * destruction, pays out resources and calls K() to finish the object. Enchantments enter through
 * G(EEnchantment) and leave through G(). H() creates the widgets on demand and I() releases them.
 * G(V) recomputes max health, damage and the spawn animation transform from the object's Soul.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace A
{
    /// <summary>
    /// Represents a virtual instance of a level object
    /// </summary>
    public sealed partial class IL : JL
    {
        /// <summary>
        /// Damage shake remain
        /// </summary>
        XP damageShake = XP.D(VQ.cte(50940));

        /// <summary>
        /// Null until H() builds it and null again after I(); G(), H(XP) and I() test for null
        /// before touching it.
        /// </summary>
        WE widgets;

        /// <summary>
        /// Holds the value Shoot returned; UpdateWeapon clears it after each successful shot, and
        /// F(V) clears it when that exact object is being removed.
        /// </summary>
        W target;

        /// <summary>
        /// Advanced by UpdateWeapon only after the reload is ready. E() swaps in a new OM instead
        /// of resetting Value, so a reference taken earlier through AimingTimer keeps pointing at
        /// the old instance.
        /// </summary>
        OM aimingTimer = new OM();

        /// <summary>
        /// Reload time
        /// </summary>
        XP reloadTime = XP.D(VQ.cte(50944));

        /// <summary>
        /// Advanced in UpdateWeapon through E against GetReloadTime; D() treats it as the ready
        /// signal. Hits push it back through dam, and TorturePrisoner and D(...) reset it to
        /// OM.bwp.
        /// </summary>
        OM reloadTimer = new OM(OM.bwq);

        /// <summary>
        /// Position inside a burst for one object type; it wraps modulo Level plus a constant, and
        /// a nonzero index selects RapidReload instead of the item manager's full reload time.
        /// </summary>
        int rapidShotIndex;

        /// <summary>
        /// Advanced by UpdateProduction through dal against productionTime, pushed back by hits in
        /// D(...), and reset to OM.bwp by E() and by F(true).
        /// </summary>
        OM productionTimer = new OM(OM.bwp);

        /// <summary>
        /// DisableSelling sets it to OM.bwp on every hit and EnableSelling sets it to OM.bwq;
        /// UpdateNoSellTimer moves it forward and re-enables selling once D() reports it done.
        /// </summary>
        OM noSellTimer = new OM(OM.bwq);

        /// <summary>
        /// Time of one production cycle
        /// </summary>
        XP productionTime = XP.D(VQ.C(50948));

        /// <summary>
        /// Set to OM.bwp by the constructor and E(), advanced with C(progress) in the spawn branch
        /// of C(elapsed), and run down with dam in the collapse branch; K() sets it to OM.bwq
        /// before the collapse starts.
        /// </summary>
        OM spawnTimer = new OM();

        /// <summary>
        /// The switch in C(elapsed) works on this value minus a base constant, so only offsets 0, 1
        /// and 2 do per-frame work. E(EEnchantment) and G(EEnchantment) accept only two of its
        /// values.
        /// </summary>
        ELevelObjState state;

        /// <summary>
        /// The constructor replaces this initial value with ItemManager.J for the object's type.
        /// The collapse time is derived from it through CollapseMult in both C(elapsed) and
        /// UpdateShake.
        /// </summary>
        XP spawnDuration = XP.D(VQ.cte(50952));

        UnityEngine.Color tint = UnityEngine.Color.white;

        /// <summary>
        /// Enchantment currently applied
        /// </summary>
        EEnchantment enchantment = (EEnchantment)VQ.C(50956);

        /// <summary>
        /// Restarted at OM.bwq whenever an enchantment is applied or cleared. C(elapsed) runs it
        /// down against the item manager's duration for the current enchantment and clears the
        /// enchantment once dai() reports it.
        /// </summary>
        OM enchantmentTimer = new OM(OM.bwp);

        XP auxTimeA = XP.D(VQ.cte(50960));

        XP auxTimeB = XP.D(VQ.cte(50964));

        /// <summary>
        /// Stores what Souls.Attach returned on the latest F(bool) call. While set, production
        /// cycles use the attached soul warrior's resurrection time, and the end of a cycle
        /// destroys the soul instead of producing resources.
        /// </summary>
        bool isWarriorProducer;

        /// <summary>
        /// Warriors held inside. TorturePrisoner works on one per cycle, LevelUpPrisoners trains
        /// them, and R() moves every one into freedPrisoners.
        /// </summary>
        BL prisoners = new BL();

        /// <summary>
        /// Filled by R() and by LevelUpPrisoners when a prisoner reaches LevelCap. ReleasePrisoners
        /// calls God.G once per entry, and L() drains it through God.cwv.
        /// </summary>
        BL freedPrisoners = new BL();

        /// <summary>
        /// If the thing finished its spawning
        /// </summary>
        bool spawnCompleted;

        int auxCounter;

        OM auxTimer = new OM();

        /// <summary>
        /// Game, Battle, Model and God are assigned first because the steps after them read
        /// this.Game and the model, SpawnDuration needing the shared ItemManager in particular.
        /// </summary>
        public IL(Game game, Battle battle, V levelObj, XI god)
        {
            this.Game = game;
            this.Battle = battle;
            Model = levelObj;
            God = god;

            SpawnTimer.Value = OM.bwp;
            // The spawn state is written through the property, so the switch in C(elapsed) starts
            // in whichever branch this constant maps to.
            ObjState = (ELevelObjState)VQ.C(50968);
            AimingTimer.Value = OM.bwp;
            ReloadTimer.Value = OM.bwq;
            // Overwrites the field initializer with the per-type spawn time; collapse and spawn
            // animation timings all scale from it.
            SpawnDuration = this.Game.SharedState.ItemManager.J(levelObj.LevelObj);
            // Overwrites the field initializer with another constant, so the shake starts from
            // this value.
            DamageShake = XP.D(VQ.cte(50972));
        }

        public XP DamageShake
        {
            get { return damageShake; }
            set { damageShake = value; }
        }

        public WE Widgets
        {
            get { return widgets; }
            set { widgets = value; }
        }

        public W CurrentTarget
        {
            get { return target; }
            set { target = value; }
        }

        public OM AimingTimer
        {
            get { return aimingTimer; }
            set { aimingTimer = value; }
        }

        public OM ReloadTimer
        {
            get { return reloadTimer; }
            set { reloadTimer = value; }
        }

        public OM ProductionTimer
        {
            get { return productionTimer; }
            set { productionTimer = value; }
        }

        public OM SpawnTimer
        {
            get { return spawnTimer; }
            set { spawnTimer = value; }
        }

        public ELevelObjState ObjState
        {
            get { return state; }
            set { state = value; }
        }

        // get_E (E() is the reset below).
        [System.Runtime.CompilerServices.SpecialName]
        public ELevelObjState get_E()
        {
            return ObjState;
        }

        public XP SpawnDuration
        {
            get { return spawnDuration; }
            set { spawnDuration = value; }
        }

        /// <summary>
        /// Model cast with as, so it yields null when Model is not a V; the rest of the class
        /// dereferences it without a check. The setter writes Model, so both names refer to one
        /// store.
        /// </summary>
        public V LevelObj
        {
            get
            {
                return Model as V;
            }
            set
            {
                Model = value;
            }
        }

        /// <summary>
        /// Read-only from outside; it changes only through G(EEnchantment) and G().
        /// </summary>
        public EEnchantment Enchantment
        {
            get { return enchantment; }
        }

        public OM EnchantmentTimer
        {
            get { return enchantmentTimer; }
        }

        public BL Prisoners
        {
            get { return prisoners; }
            set { prisoners = value; }
        }

        public BL FreedPrisoners
        {
            get { return freedPrisoners; }
            set { freedPrisoners = value; }
        }

        public bool SpawnCompleted
        {
            get { return spawnCompleted; }
            set { spawnCompleted = value; }
        }

        /// <summary>
        /// Reset object to its initial state
        /// </summary>
        public void E()
        {
            // Timers are reset in place through Value, except aimingTimer, which the next line
            // replaces with a new instance.
            this.spawnTimer.Value = OM.bwp;
            this.state = (ELevelObjState)VQ.C(49948);

            this.aimingTimer = new OM(OM.bwp);

            this.productionTimer.Value = OM.bwp;

            // Experience and Level are reset before the timings below are recomputed, which keeps
            // those timings consistent with the reset level.
            ExperienceNow = VQ.C(49952);
            Level = VQ.C(49956);

            // GetProductionTime reads the Soul's enchantment, the health ratio and
            // isWarriorProducer, and at this point isWarriorProducer still holds its value from
            // before the reset; UpdateProduction recomputes productionTime on each active tick.
            this.productionTime = this.GetProductionTime();

            // Same item manager lookup that UpdateWeapon falls back to when a burst ends or a shot
            // finds no target.
            this.reloadTime = this.Game.SharedState.ItemManager.F(LevelObj.LevelObj);

            this.target = null;

            this.auxCounter = VQ.C(49960);
            this.isWarriorProducer = VQ.C(49964) != 0;
            this.spawnCompleted = VQ.C(49968) != 0;

            // The tracker is told about the object last, after its fields hold their reset values.
            this.Game.World.Timers.get_Tracker().C(LevelObj);
        }

        /// <summary>
        /// Decides whether an enchantment may be applied. The object must be in one of two states
        /// and must not be of a particular type or None. After that, each enchantment group checks
        /// the object's Side against its own constant, and Explosives checks the type instead.
        /// </summary>
        public bool E(EEnchantment candidate)
        {
            if((int)this.state != VQ.C(49972) && (int)this.state != VQ.C(49976))
            {
                return VQ.C(49980) != 0;
            }

            var type = this.LevelObj.LevelObj;

            if((int)type == VQ.C(49984) || type == ELevelObj.None)
            {
                return VQ.C(49988) != 0;
            }

            switch(candidate)
            {
                case EEnchantment.Armour:
                case EEnchantment.Repair:
                case EEnchantment.DoubleEffort:
                    return (int)((W)this.LevelObj).Side == VQ.C(49992);

                case EEnchantment.Explosives:
                    // For two types the answer is a fixed constant; for any other type it is
                    // whether the type equals a third constant.
                    return ((int)type == VQ.C(49996) || (int)type == VQ.C(50000)) ? VQ.C(50008) != 0 : (int)type == VQ.C(50004);

                case EEnchantment.PatchUp:
                case EEnchantment.Fear:
                case EEnchantment.Spikes:
                case EEnchantment.Overwork:
                    return (int)((W)this.LevelObj).Side == VQ.C(50012);

                // Enchantments not listed above all get the same constant answer.
                default: return VQ.C(50016) != 0;
            }
        }

        /// <summary>
        /// Count the bonus for the main castles that are patched up
        /// </summary>
        private int GetPatchUpMainCastleBonus()
        {
            // Walks every object of one type returned by World.Timers.C and adds a fixed step for
            // each whose Soul.Enchantment matches a constant. The sum is compared with a threshold
            // only in OnEnchantmentStarted.
            var bonus = VQ.C(50020);
            var world = this.Battle.Game.World.Timers;

            foreach(var castle in world.C((ELevelObj)VQ.C(50024)))
            {
                if((int)castle.Soul.Enchantment == VQ.C(50028))
                {
                    bonus += VQ.C(50032);
                }
            }

            return bonus;
        }

        /// <summary>
        /// When the enchantment first time overlaps it.
        /// </summary>
        private void OnEnchantmentStarted(EEnchantment started)
        {
            // One enchantment value checks an achievement for one object type and then calls
            // Battle.AB. The type check after it runs for any enchantment that starts.
            // OnEnchantmentEnded calls AB for the same value when it ends, so AB fires on both
            // edges.
            if((int)started == VQ.C(50036))
            {
                // The bonus is counted after G(EEnchantment) has already stored the new
                // enchantment, so the count reflects the state that includes this start.
                if((int)this.LevelObj.LevelObj == VQ.C(50040) && GetPatchUpMainCastleBonus() >= VQ.C(50044))
                {
                    var achievement = this.Battle.Game.SharedState.Achievements.C((EOrderAchievementType)VQ.C(50048));
                    achievement.Progress = achievement.Progress + VQ.C(50052);
                }

                // Runs for this enchantment value whether or not the achievement condition held.
                this.Battle.AB();
            }

            if((int)this.LevelObj.LevelObj == VQ.C(50056))
            {
                var achievement = this.Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(50060));
                achievement.Progress = achievement.Progress + VQ.C(50064);
            }
        }

        private void OnEnchantmentEnded(EEnchantment ended)
        {
            if((int)ended == VQ.C(50068))
            {
                this.Battle.AB();
            }
        }

        /// <summary>
        /// Shows a flying text only for objects on the player's own side. The text sits above the
        /// object, raised by LevelObj.I, and one of two localized strings is chosen by whether
        /// Soul.Level equals a constant.
        /// </summary>
        public void F()
        {
            if(this.Game.SharedState.Side == ((W)this.LevelObj).Side)
            {
                M flyingTexts = this.Game.World.Physics.ctj();

                AQ position = AQ.U(((L)this.LevelObj).Position, new AQ(XP.D(VQ.C(50072)), this.LevelObj.I, XP.D(VQ.C(50076))));
                string text = string.Empty;

                if(this.LevelObj.Soul.Level == VQ.C(50080))
                {
                    text = this.Battle.Game.SharedState.Texts.C(UQ.C(35494));
                }
                else
                {
                    text = this.Battle.Game.SharedState.Texts.C(UQ.C(35523));
                }

                flyingTexts.C(position, text);
            }
        }

        /// <summary>
        /// Apply the enchantment to this virtual object.
        /// </summary>
        public void G(EEnchantment newEnchantment)
        {
            // Enchantments apply only in the same two states that E(EEnchantment) accepts; in any
            // other state the call has no effect, and the timer and widgets stay as they were.
            if((int)state != VQ.C(50084) && (int)state != VQ.C(50088))
            {
                return;
            }

            // Start and end callbacks run only on a real change, and the previous enchantment gets
            // its end callback only when it is not the "none" constant.
            if(enchantment != newEnchantment)
            {
                if((int)enchantment != VQ.C(50092))
                {
                    OnEnchantmentEnded(enchantment);
                }

                enchantment = newEnchantment;
                OnEnchantmentStarted(enchantment);
            }

            // The timer restarts even when the same enchantment is applied again, so reapplying
            // extends its duration.
            enchantmentTimer.Value = OM.bwq;

            // H() makes sure the widgets exist and shows the enchantment widget for the new value.
            H();
        }

        public void G()
        {
            // Clears the current enchantment. The end callback runs first, while the field still
            // holds the old value, and then the field and timer are reset. C(elapsed) calls this
            // on expiry and K() calls it on destruction.
            if((int)enchantment != VQ.C(50096))
            {
                OnEnchantmentEnded(enchantment);
            }

            if(widgets != null)
            {
                widgets.LevelObjEnchantment.D();
            }

            enchantment = (EEnchantment)VQ.C(50100);
            enchantmentTimer.Value = OM.bwq;
        }

        /// <summary>
        /// Builds the widget set on first use from Battle, World and Model, then shows the health
        /// bar. The enchantment widget is shown only while an enchantment other than the "none"
        /// constant is active.
        /// </summary>
        public void H()
        {
            if(widgets == null)
            {
                widgets = new WE(this.Battle, this.Game.World, Model);
            }

            widgets.HealthBar.cyp();

            if((int)enchantment != VQ.C(50104))
            {
                widgets.LevelObjEnchantment.cxm();
            }
        }

        /// <summary>
        /// Hides each of the six sub-widgets and drops the reference. A second call does nothing
        /// because of the null check, and a later H() builds a new set.
        /// </summary>
        public void I()
        {
            if(widgets != null)
            {
                widgets.HealthBar.F();
                widgets.LevelObjEnchantment.D();
                widgets.SellButton.C();
                widgets.ReloadBar.F();
                widgets.ProductionBar.F();
                widgets.SlaveInCage.D();

                widgets = null;
            }
        }

        /// <summary>
        /// Does anything only when Prisoners has entries. R() moves them all across, and the loop
        /// then calls God.G for each entry now in FreedPrisoners, which includes any prisoners
        /// freed earlier by LevelUpPrisoners.
        /// </summary>
        private void ReleasePrisoners()
        {
            if(this.Prisoners.Warriors.Count > VQ.C(50108))
            {
                this.R();

                for(
                       int index = VQ.C(50112) ;
                       index < this.FreedPrisoners.Warriors.Count ;
                       index += VQ.C(50116) )
                {
                    God.G(this.LevelObj);
                }
            }
        }

        /// <summary>
        /// Finish operation
        /// </summary>
        public void K()
        {
            // The enchantment is cleared before I() because G() uses widgets.LevelObjEnchantment,
            // which I() releases.
            this.G();
            this.I();

            // Both the model state and this object's state move to the collapse values; spawnTimer
            // is set to OM.bwq so the collapse branch of C(elapsed) can run it down from there.
            this.LevelObj.State = (V.EState)VQ.C(50120);
            this.spawnTimer.Value = OM.bwq;

            this.state = (ELevelObjState)VQ.C(50124);

            // Health, damage and transform are recomputed for the new state before Battle.P is
            // told about the object.
            this.G(this.LevelObj);
            this.Battle.P(this.LevelObj);

            // The node is removed from World.Warriors only when present, and LevelObj.Node is
            // cleared afterwards in either case.
            if(((W)this.LevelObj).Node != null)
            {
                this.Game.World.Warriors.Remove(((W)this.LevelObj).Node);
            }

            this.LevelObj.Node = null;

            // Prisoners are released last, after the object has been taken out of the world lists.
            this.ReleasePrisoners();
        }

        /// <summary>
        /// Liquidate all warriors inside
        /// </summary>
        public void L()
        {
            // Calls FreedPrisoners.C() until it yields null, passing each WarriorType to God.cwv,
            // and then does the same for Prisoners; freed prisoners are handled first.
            for(
                   var prisoner = this.FreedPrisoners.C() ;
                   prisoner != null ;
                   prisoner = this.FreedPrisoners.C() )
            {
                God.cwv(prisoner.WarriorType);
            }

            for(
                   var prisoner = this.Prisoners.C() ;
                   prisoner != null ;
                   prisoner = this.Prisoners.C() )
            {
                God.cwv(prisoner.WarriorType);
            }
        }

        /// <summary>
        /// Take damage, distribute it, destroy the object if damage is too high, etc.
        /// </summary>
        public override void D(AQ position, XP damage)
        {
            // taken starts as the raw hit and goes through armour, randomized combination and a
            // health clamp; the raw damage is still used below for the sound volume.
            var taken = damage;

            var health = ((W)this.LevelObj).M;

            // When health already equals this constant the call stops here, so the hit leaves no
            // selling lock, shake, penalty or sound.
            if(XP.IsEqual(health, XP.D(VQ.cte(50128))))
            {
                return;
            }

            // Any hit that passes the check above locks selling; UpdateNoSellTimer unlocks it
            // after NoSellAfterHitTime.
            DisableSelling();

            if(this.enchantment == EEnchantment.Armour)
            {
                // Armour scales the hit by the item manager's value for this enchantment's Armour
                // effect.
                taken = XP.C(taken, this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50132), Global.Consts.Battle.Enchantments.Effect.Armour));
            }

            // Combines CQ.dfs(taken) with one of two constants, chosen by comparing XP.F(taken,
            // CQ.dfs(taken)) with a NetRandom value. TorturePrisoner builds its total with the
            // same expression under its own random key.
            taken = XP.D(CQ.dfs(taken) + (!XP.H(XP.F(taken, XP.D(CQ.dfs(taken))), Global.NetRandom.GetValue(UQ.C(35556))) ? VQ.cte(50140) : VQ.cte(50136)));

            // Clamped against current health through CQ.D before health is reduced, so the
            // statistics and dealt below use the clamped amount.
            taken = CQ.D(taken, health);
            health = CQ.C(XP.D(VQ.cte(50144)), XP.F(health, taken));
            ((W)this.LevelObj).M = health;

            var dealt = CQ.E(taken);

            // Battle.G gets the integer amount only when it is above the threshold.
            if(dealt > VQ.C(50148))
            {
                this.Battle.G(dealt);
            }

            // Damage to the player's own side is added to the battle statistics.
            if(((W)this.LevelObj).Side == this.Game.SharedState.Side)
            {
                var statistics = this.Battle.BattleStatistics;
                statistics.ays = XP.E(statistics.ays, taken);
            }

            // UpdateShake decays this value each frame and turns it into the object's shake.
            damageShake = XP.D(VQ.cte(50152));

            // Builds one penalty from ProductivityPenaltyDamageAdd, the clamped damage, max health
            // N and ProductivityPenaltyMult. It is applied to both the reload and the production
            // timer through dam.
            var penalty = XP.C(XP.D(XP.E(Global.Consts.Battle.LevelObjs.ProductivityPenaltyDamageAdd, taken), ((W)this.LevelObj).N), Global.Consts.Battle.LevelObjs.ProductivityPenaltyMult);

            var reload = GetReloadTime();

            // Objects whose reload or production time does not pass these checks keep their timers
            // untouched.
            if(XP.H(reload, XP.D(VQ.cte(50156))))
            {
                reloadTimer.dam(penalty, reload);
            }

            var production = GetProductionTime();

            if(XP.H(production, XP.D(VQ.cte(50160))))
            {
                productionTimer.dam(penalty, production);
            }

            // Side is read before the destruction branch, which uses it to choose the order or
            // chaos sound.
            var isOrder = (int)((W)this.LevelObj).Side == VQ.C(50164);

            //  Building destruction
            if(XP.IsEqual(health, XP.D(VQ.cte(50168))))
            {
                //  isEnemy
                if(((W)this.LevelObj).Side != this.Game.SharedState.Side)
                {
                    //  Add achievements
                    var firstAchievement = this.Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(50172));
                    firstAchievement.Progress = firstAchievement.Progress + VQ.C(50176);

                    var secondAchievement = this.Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(50180));
                    secondAchievement.Progress = secondAchievement.Progress + VQ.C(50184);
                }

                // Notify everybody else
                God.D(this.LevelObj);

                // Recycle resources and give them to VW
                int recycled = this.Battle.ItemManager.C(this.LevelObj.LevelObj, this.Level);

                // Battle.ItemManager.C gives a recycle amount from type and Level; a zero amount
                // grants nothing and shows no flying text.
                if(recycled != 0)
                {
                    God.C(recycled);

                    // The flying text appears only when FI.C allows it for this resource and the
                    // player's side.
                    if(FI.C((EBattleResource)VQ.C(50188), this.Game.SharedState.Side))
                    {
                        M flyingTexts = this.Game.World.Physics.ctj();
                        AQ textPosition = ((L)this.LevelObj).Position;

                        flyingTexts.C(textPosition, (EBattleResource)VQ.C(50192), recycled);
                    }
                }

                // A second payout comes from the shared item manager and goes into the battle's
                // current resources.
                int salvaged = this.Game.SharedState.ItemManager.D(this.LevelObj.LevelObj, this.Level);

                if(salvaged != 0)
                {
                    this.Battle.GameResourcesCurrent.cwd((EBattleResource)VQ.C(50196), salvaged);

                    if(FI.C((EBattleResource)VQ.C(50200), this.Game.SharedState.Side))
                    {
                        M flyingTexts = this.Game.World.Physics.ctj();
                        AQ textPosition = ((L)this.LevelObj).Position;

                        flyingTexts.C(textPosition, (EBattleResource)VQ.C(50204), salvaged);
                    }
                }

                //  play buildings are destroyed sound
                if(isOrder)
                {
                    this.Game.SoundPlayer.PlayOneShot(this.Battle.m_sndOrderBuildingDestroyed);
                }
                else
                {
                    this.Game.SoundPlayer.PlayOneShot(this.Battle.m_sndChaosBuildingDestroyed);
                }

                // K() runs last. It changes state, releases widgets and removes the node, so the
                // notifications and payouts above see the object before that.
                K();
            }
            else
            {
                UnityEngine.AudioClip clip = null;

                //  Choose buildings damage clip
                if(isOrder)
                {
                    // UnityEngine.Random.Range with int bounds excludes its upper bound, so the
                    // index stays below the list length.
                    clip = this.Battle.m_sndOrderBuildingDamageList[UnityEngine.Random.Range(VQ.C(50208), this.Battle.m_sndOrderBuildingDamageList.Length)];
                }
                else
                {
                    clip = this.Battle.m_sndChaosBuildingDamageList[UnityEngine.Random.Range(VQ.C(50212), this.Battle.m_sndChaosBuildingDamageList.Length)];
                }

                XP volume = XP.D(VQ.cte(50216));

                // The raw damage picks the volume: at or below BuildingDamageForEffectsMin it is
                // the minimum volume, at or above BuildingDamageForEffectsMax it is the maximum,
                // and in between it is computed from both ranges.
                if(XP.IsLessOrEqual(damage, Global.Consts.Audio.Volume.BuildingDamageForEffectsMin))
                {
                    volume = Global.Consts.Audio.Volume.BuildingDamageEffectsMin;
                }
                else if(XP.IsGreaterOrEqual(damage, Global.Consts.Audio.Volume.BuildingDamageForEffectsMax))
                {
                    volume = Global.Consts.Audio.Volume.BuildingDamageEffectsMax;
                }
                else
                {
                    volume = XP.E(Global.Consts.Audio.Volume.BuildingDamageEffectsMin, XP.D(XP.C(XP.F(Global.Consts.Audio.Volume.BuildingDamageEffectsMax, Global.Consts.Audio.Volume.BuildingDamageEffectsMin), XP.F(damage, Global.Consts.Audio.Volume.BuildingDamageForEffectsMin)), XP.F(Global.Consts.Audio.Volume.BuildingDamageForEffectsMax, Global.Consts.Audio.Volume.BuildingDamageForEffectsMin)));
                }

                // The chosen volume is then scaled by the master sound volume before
                // FrequentSoundsManager plays the clip.
                volume = XP.C(volume, this.Battle.Game.SharedState.MasterSoundVolume);

                this.Battle.FrequentSoundsManager.C(clip, volume);

                // For one type a hit restarts a reload that has not yet completed.
                if((int)this.LevelObj.LevelObj == VQ.C(50220) && !reloadTimer.D())
                {
                    reloadTimer.Value = OM.bwp;
                }
            }
        }

        /// <summary>
        /// Resurrection time of a warrior
        /// </summary>
        public static XP E(V levelObj, AL warrior)
        {
            XP levelFactor = XP.D(VQ.cte(50224) / (VQ.cte(50228) + VQ.cte(50232) * levelObj.Soul.Level));
            XP baseTime = FJ.C(warrior.WarriorType);
            int warriorLevel = FJ.D(warrior.CountA);
            XP time = XP.C(XP.C(baseTime, CQ.E(Global.Consts.Battle.Warriors.LevelUp.ResurrectTimeMult, XP.D(warriorLevel - VQ.C(50236)))), levelFactor);

            return time;
        }

        /// <summary>
        /// Time needed for one production cycle
        /// </summary>
        private XP GetProductionTime()
        {
            XP time = XP.D(VQ.cte(50240));

            switch((int)this.LevelObj.LevelObj - VQ.C(50244))
            {
                case 0:
                case 5:
                    // Offsets 0 and 5 use the attached soul warrior's resurrection time while
                    // isWarriorProducer is set, and the item manager's production time otherwise.
                    time = !isWarriorProducer ? this.Game.SharedState.ItemManager.E(this.LevelObj.LevelObj) : E(this.LevelObj, this.Game.World.Souls.GetAttached(this.LevelObj));
                    break;

                case 1:
                case 2:
                case 6:
                case 7:
                    time = this.Game.SharedState.ItemManager.E(this.LevelObj.LevelObj);
                    break;
            }

            // The ratio M/N feeds CQ.F between DamageSlowDownMax and a constant. The check on N
            // keeps that ratio from being formed when N equals the tested constant.
            XP damageSlowDown = !XP.IsEqual(((W)this.LevelObj).N, XP.D(VQ.cte(50248))) ? CQ.F(Global.Consts.Battle.LevelObjs.Production.DamageSlowDownMax, XP.D(VQ.cte(50256)), XP.D(((W)this.LevelObj).M, ((W)this.LevelObj).N)) : XP.D(VQ.cte(50252));
            XP enchantmentMult = XP.D(VQ.cte(50260));

            // Reads the Soul's enchantment instead of this object's field. DoubleEffort and
            // Overwork each contribute their own time multiplier.
            EEnchantment current = this.LevelObj.Soul.Enchantment;

            if((int)current == VQ.C(50264))
            {
                enchantmentMult = this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50272), Global.Consts.Battle.Enchantments.Effect.DoubleEffortTimeMult);
            }
            else if((int)current == VQ.C(50268))
            {
                enchantmentMult = this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50276), Global.Consts.Battle.Enchantments.Effect.OverworkEffortTimeMult);
            }

            var result = XP.C(XP.C(time, damageSlowDown), enchantmentMult);

            return result;
        }

        /// <summary>
        /// Combines the item manager's two per-type values G and H with the side factor from
        /// Battle.dej; Shoot then scales the result by LevelObj.O.
        /// </summary>
        private XP GetDamage(XP factor)
        {
            XP min = this.Battle.ItemManager.G(this.LevelObj.LevelObj);
            XP max = this.Battle.ItemManager.H(this.LevelObj.LevelObj);

            XP damage = XP.E(min, XP.C(XP.F(max, min), factor));

            return damage;
        }

        /// <summary>
        /// Pick a target in range and fire a projectile at it
        /// </summary>
        private W Shoot(W previousTarget)
        {
            ESide side = ((W)this.LevelObj).Side;
            // The enemy side is derived from the object's own side by comparing it with a
            // constant.
            ESide enemySide = (ESide)((int)side != VQ.C(50280) ? VQ.C(50288) : VQ.C(50284));

            LinkedList<W> candidates = (int)enemySide != VQ.C(50292) ? this.Battle.TargetingManager.blx : this.Battle.TargetingManager.blw;

            XP range = this.Battle.ItemManager.I(this.LevelObj.LevelObj);

            // Explosives widens the range through the item manager's ExplosivesRadiusMult.
            if((int)this.Enchantment == VQ.C(50296))
            {
                range = XP.C(range, this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50300), Global.Consts.Battle.Enchantments.Effect.ExplosivesRadiusMult));
            }

            // The previous target is split by its runtime type so that it survives unless a
            // candidate replaces it in the loop.
            var warrior = previousTarget as BC;

            var building = previousTarget as V;

            int seen = VQ.C(50304);

            foreach(var candidate in candidates)
            {
                AQ offset = AQ.T(((L)candidate).Position, ((L)this.LevelObj).Position);

                // Compares offset.H() with XP.C(range, range), while the checks below compare
                // offset.G() with range itself. Candidates on the object's own side are skipped
                // even when in range.
                if(XP.IsLessOrEqual(offset.H(), XP.C(range, range)) && candidate.Side != side)
                {
                    seen += VQ.C(50308);

                    // seen grows with each qualifying candidate, and a NetRandom draw over a range
                    // ending at seen decides whether this candidate replaces the current pick, so
                    // later candidates can still displace earlier ones.
                    var pick = Global.NetRandom.Range(VQ.C(50312), seen, UQ.C(35615)) == VQ.C(50316);

                    if(pick)
                    {
                        if(candidate is V)
                        {
                            building = candidate as V;
                            warrior = null;
                        }
                        else
                        {
                            warrior = candidate as BC;
                            building = null;
                        }
                    }
                }
            }

            if(building == null)
            {
                if(warrior != null)
                {
                    AQ offset = AQ.T(((L)warrior).Position, ((L)this.LevelObj).Position);
                    XP distance = offset.G();
                    // The kept warrior is dropped when it is out of range or its health is at or
                    // below the constant.
                    if(XP.H(distance, range) || XP.IsLessOrEqual(((W)warrior).M, XP.D(VQ.cte(50320))))
                    {
                        warrior = null;
                    }
                }

                if(warrior == null)
                {
                    // Fallback query by the object's cmu/cmv position, the range and the enemy
                    // side.
                    warrior = God.World.Rules.C(new ZP(((L)this.LevelObj).Position.cmu, ((L)this.LevelObj).Position.cmv), range, enemySide);
                }
            }

            if(warrior == null && building == null)
            {
                ZP cell = ZP.D(((L)this.LevelObj).Position);
                building = God.World.Timers.D(cell, enemySide);

                if(building != null)
                {
                    // A building found by cell lookup is dropped when it is outside the range.
                    if(XP.H(AQ.T(((L)building).Position, ((L)this.LevelObj).Position).G(), range))
                    {
                        building = null;
                    }
                }
            }

            if(warrior != null || building != null)
            {
                // The per-level multiplier O is set in G(V); Explosives adds its own damage
                // multiplier.
                XP damageMult = this.LevelObj.O;
                XP factor = this.Battle.dej(((W)this.LevelObj).Side);
                XP damage = XP.C(this.GetDamage(factor), damageMult);

                if((int)enchantment == VQ.C(50328))
                {
                    damage = XP.C(damage, this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50332), Global.Consts.Battle.Enchantments.Effect.ExplosivesDamageMult));
                }

                XP poison = XP.D(VQ.cte(50336));

                if(warrior != null)
                {
                    // Poison is used only against warriors and only for one type, scaled by the
                    // level DamageMult; any other shot keeps the initial constant.
                    if((int)this.LevelObj.LevelObj == VQ.C(50340))
                    {
                        poison = XP.C(Global.Consts.Battle.Warriors.PoisonPerDartDamage, CQ.E(Global.Consts.Battle.LevelObjs.LevelUp.DamageMult, XP.D(Level - VQ.C(50344))));
                    }

                    previousTarget = warrior;
                }
                else
                {
                    previousTarget = building;
                }

                // previousTarget now holds whichever of warrior or building was fired at.
                this.Battle.ProjectilesManager.C(this.LevelObj, previousTarget, damage, poison);

                UnityEngine.AudioClip clip = null;

                // Fire clip chosen by type offset; offsets outside the listed cases leave clip
                // null.
                switch((int)this.LevelObj.LevelObj - VQ.C(50348))
                {
                    case 0:
                    case 3:
                        clip = this.Battle.m_sndGuardTowerFire;
                        break;

                    case 4:
                        clip = this.Battle.m_sndCannonTowerFire;
                        break;

                    case 5:
                    case 8:
                        clip = this.Battle.m_sndScoutTowerFire;
                        break;

                    case 9:
                        clip = this.Battle.m_sndPoisonTowerFire;
                        break;
                }

                XP volume = XP.C(this.Battle.Game.SharedState.MasterSoundVolume, Global.Consts.Audio.Volume.BuildingFireEffects);

                this.Battle.FrequentSoundsManager.C(clip, volume);
            }

            // When nothing was found, the argument is returned unchanged.
            return previousTarget;
        }

        /// <summary>
        /// Count the objects that produce at least the threshold amount
        /// </summary>
        private int CountHighYieldObjects()
        {
            var count = VQ.C(50352);
            int castles = this.Game.World.Souls.Warriors.Count;

            var baseProduction = this.Game.SharedState.ItemManager.D((ELevelObj)VQ.C(50356));

            var production = XP.E(baseProduction, XP.D(castles));

            foreach(var obj in this.Battle.Game.World.Timers.C((ELevelObj)VQ.C(50360)))
            {
                var level = obj.Soul.Level;
                int amount = CQ.E(XP.C(production, XP.E(XP.D(VQ.cte(50364)), XP.C(XP.D(level - VQ.C(50368)), Global.Consts.Battle.LevelObjs.LevelUp.ProductionAdd))));

                if(amount >= VQ.C(50372))
                {
                    count += VQ.C(50376);
                }
            }

            return count;
        }

        /// <summary>
        /// Turns a base amount into a whole number through the level ProductionAdd expression,
        /// credits it through GameResourcesCurrent.cwd, and returns the amount that call reports.
        /// That returned amount, not the produced one, feeds Battle.M, the flying text and callers
        /// such as TorturePrisoner.
        /// </summary>
        private int Produce(EBattleResource resource, XP amount, int level)
        {
            int produced = CQ.E(XP.C(amount, XP.E(XP.D(VQ.cte(50380)), XP.C(XP.D(level - VQ.C(50384)), Global.Consts.Battle.LevelObjs.LevelUp.ProductionAdd))));

            int received = CQ.E(XP.D(this.Battle.GameResourcesCurrent.cwd(resource, produced)));

            if((int)resource == VQ.C(50388))
            {
                this.Battle.M(XP.D(received));
            }

            // The Meat achievement check runs only when the produced amount reaches a threshold
            // and enough high-yield objects exist.
            if(resource == EBattleResource.Meat && produced >= VQ.C(50392))
            {
                int highYield = CountHighYieldObjects();

                if(highYield >= VQ.C(50396))
                {
                    var achievement = this.Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(50400));
                    achievement.Progress = achievement.Progress + VQ.C(50404);
                }
            }

            if(FI.C(resource, this.Battle.Game.SharedState.Side))
            {
                M flyingTexts = this.Battle.Game.World.Physics.ctj();

                // The text starts above the object, at LevelObj.I scaled by
                // InitialLevelObjHeightMult.
                AQ position = AQ.U(((L)this.LevelObj).Position, new AQ(XP.D(VQ.C(50408)), XP.D(VQ.C(50412)), XP.C(this.LevelObj.I, Global.Consts.UI.FlyingResourcesText.InitialLevelObjHeightMult)));

                flyingTexts.C(position, resource, received);
            }

            return received;
        }

        private void SpawnWarrior(EWarrior warrior)
        {
            God.C(this.LevelObj, warrior, VQ.C(50416) != 0);
            God.cwt(warrior);
        }

        /// <summary>
        /// Level up the prisoners in the cage.
        /// </summary>
        private void LevelUpPrisoners(XP time)
        {
            foreach(var prisoner in this.prisoners.Warriors)
            {
                prisoner.CountB = prisoner.CountB + CQ.E(time);

                if(prisoner.CountB > prisoner.CountC)
                {
                    prisoner.CountB = prisoner.CountB - prisoner.CountC;
                    prisoner.CountA = prisoner.CountA + VQ.C(50420);
                    prisoner.CountC = FJ.cxg(prisoner.WarriorType, prisoner.CountA - VQ.C(50424));

                    if(prisoner.CountA == Global.Consts.Battle.Warriors.LevelCap)
                    {
                        this.freedPrisoners.C(prisoner);
                        this.prisoners.Warriors.Remove(prisoner);

                        V cage = this.Battle.Game.World.Timers.ctt((ELevelObj)VQ.C(50428));
                        prisoner.Data = cage;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Count the alive objects of a side
        /// </summary>
        private int CountAliveObjects()
        {
            var count = VQ.C(50432);

            LinkedList<V> objects = this.Game.World.Timers.C((ESide)VQ.C(50436));

            foreach(var obj in objects)
            {
                if(XP.H(((W)obj).M, XP.D(VQ.C(50440))))
                {
                    count += VQ.C(50444);
                }
            }

            return count;
        }

        /// <summary>
        /// Maps the type offset to a resource and calls Produce with the Soul's level. Offset 6
        /// adds the Souls.Warriors count and offset 2 adds the alive count to the base amount.
        /// Offsets not listed produce nothing.
        /// </summary>
        private void ProduceResources()
        {
            var amount = this.Game.SharedState.ItemManager.D(this.LevelObj.LevelObj);

            switch((int)this.LevelObj.LevelObj - VQ.C(50448))
            {
                case 5:
                    this.Produce((EBattleResource)VQ.C(50452), amount, this.LevelObj.Soul.Level);
                    break;

                case 6:
                {
                    var castles = this.Game.World.Souls.Warriors.Count;

                    this.Produce((EBattleResource)VQ.C(50456), XP.E(amount, XP.D(castles)), this.LevelObj.Soul.Level);
                }
                break;

                case 7:
                    this.Produce((EBattleResource)VQ.C(50460), amount, this.LevelObj.Soul.Level);
                    break;

                case 0:
                    this.Produce((EBattleResource)VQ.C(50464), amount, this.LevelObj.Soul.Level);
                    break;

                case 1:
                    this.Produce((EBattleResource)VQ.C(50468), amount, this.LevelObj.Soul.Level);
                    break;

                case 2:
                {
                    int alive = CountAliveObjects();

                    this.Produce((EBattleResource)VQ.C(50472), XP.E(amount, XP.D(alive)), this.LevelObj.Soul.Level);
                }
                break;
            }
        }

        /// <summary>
        /// Health is combined with time, amount and max health N, then passed through CQ.D with N,
        /// the same call D(...) uses to bound damage by health. The heal per call therefore follows
        /// the elapsed time given.
        /// </summary>
        private void Heal(XP amount, XP time)
        {
            ((W)this.LevelObj).M = CQ.D(XP.E(((W)this.LevelObj).M, XP.C(XP.C(time, amount), ((W)this.LevelObj).N)), ((W)this.LevelObj).N);
        }

        /// <summary>
        /// Forwarded to the widgets only while they exist.
        /// </summary>
        public void H(XP value)
        {
            if(this.widgets != null)
            {
                this.widgets.C(value);
            }
        }

        /// <summary>
        /// Remove our reference to this human
        /// </summary>
        public void F(V levelObj)
        {
            // The cast to object makes this a reference comparison, so only that exact instance
            // clears the target.
            if((object)target == levelObj)
            {
                target = null;
            }
        }

        /// <summary>
        /// Torture a prisoner in the cage.
        /// </summary>
        private void TorturePrisoner()
        {
            XP delay = Global.Consts.Battle.LevelObjs.Weapons.SlavesCageTortureDelay;

            // Overwork stretches the delay, and damage and resistance both scale with it.
            if((int)enchantment == VQ.C(50476))
            {
                delay = XP.C(delay, this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50480), Global.Consts.Battle.Enchantments.Effect.OverworkReloadMult));
            }

            var prisoner = prisoners.C();
            XP damage = XP.C(XP.C(CQ.F(Global.Consts.Battle.LevelObjs.Weapons.Damage.SlavesCageMin, Global.Consts.Battle.LevelObjs.Weapons.Damage.SlavesCageMax, Global.NetRandom.GetValue(UQ.C(35682))), prisoner.ValueA), delay);
            damage = XP.C(damage, this.LevelObj.O);

            XP resistance = XP.C(prisoner.ValueC, delay);
            XP total = XP.E(damage, resistance);
            total = XP.D(CQ.dfs(total) + (!XP.H(XP.F(total, XP.D(CQ.dfs(total))), Global.NetRandom.GetValue(UQ.C(35755))) ? VQ.cte(50488) : VQ.cte(50484)));

            // ValueB is reduced before the IsFlagged health loss is added, so that extra counts
            // toward the dealt amount but not toward the prisoner's ValueB.
            total = CQ.D(total, prisoner.ValueB);
            prisoner.ValueB = XP.F(prisoner.ValueB, total);

            if(prisoner.IsFlagged)
            {
                XP healthLoss = XP.C(XP.C(Global.Consts.Battle.Spells.Effect.DuplicateHeathLoss, ((W)this.LevelObj).N), delay);
                total = XP.E(total, healthLoss);
            }

            int dealt = CQ.E(total);

            if(dealt > VQ.C(50492))
            {
                if(((W)this.LevelObj).Side == this.Game.SharedState.Side)
                {
                    // Only damage from the player's own buildings is added to
                    // DamageDoneByPlayerBuildings.
                    this.Game.SharedState.DamageDoneByPlayerBuildings += dealt;
                }

                God.C(prisoner.WarriorType, XP.D(dealt));
            }

            // The prisoner is returned to prisoners only while its ValueB stays above the
            // constant; the widget fill is built from ValueB and ValueA.
            if(XP.H(prisoner.ValueB, XP.D(VQ.cte(50496))))
            {
                prisoners.C(prisoner);

                widgets.SlaveInCage.set_C(XP.D(prisoner.ValueB, prisoner.ValueA));

                XP production = XP.C(this.Battle.ItemManager.D((ELevelObj)VQ.C(50500)), Global.Consts.Battle.LevelObjs.Production.Rage.SlavesCageWithPrisonerMult);

                // The achievement grows by the amount Produce reports as received.
                int produced = this.Produce((EBattleResource)VQ.C(50504), production, this.LevelObj.Soul.Level);
                var achievement = this.Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(50508));
                achievement.Progress = achievement.Progress + produced;
            }
            else
            {
                this.Battle.BattleStatistics.P += VQ.C(50512);

                if((int)prisoner.WarriorType == VQ.C(50516) && prisoner.CountA == Global.Consts.Battle.Warriors.LevelCap)
                {
                    var achievement = this.Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(50520));
                    achievement.Progress = achievement.Progress + VQ.C(50524);
                }

                prisoner.ValueC = XP.D(VQ.C(50528));

                // Flagged prisoners give no souls; for the others the amount comes from the item
                // manager's per-type value and FJ.C of the prisoner's level.
                if(!prisoner.IsFlagged)
                {
                    int souls = CQ.E(XP.C(XP.D(this.Battle.ItemManager.cxe(prisoner.WarriorType)), FJ.C(prisoner.CountA)));
                    if(souls != 0)
                    {
                        this.Battle.GameResourcesCurrent.cwd((EBattleResource)VQ.C(50532), souls);

                        if(FI.C((EBattleResource)VQ.C(50536), this.Game.SharedState.Side))
                        {
                            M flyingTexts = this.Game.World.Physics.ctj();
                            AQ position = ((L)this.LevelObj).Position;
                            flyingTexts.C(position, (EBattleResource)VQ.C(50540), souls);
                        }
                    }
                }

                if(prisoner.Data != null)
                {
                    God.cwv(prisoner.WarriorType);
                }

                widgets.SlaveInCage.D();

                // The reload restarts so the next prisoner is not handled on the same cycle.
                reloadTimer.Value = OM.bwp;

                this.Battle.del(prisoner.WarriorType);

                // The prisoner re-enters the world as a soul at the object's position.
                this.Game.World.Souls.Add(((L)this.LevelObj).Position, prisoner, (LL)null);
            }
        }

        /// <summary>
        /// DisableSelling and EnableSelling each set noSellTimer and the sell button together, so
        /// the two stay in step whenever the widgets exist.
        /// </summary>
        private void DisableSelling()
        {
            noSellTimer.Value = OM.bwp;

            if(widgets != null)
            {
                widgets.SellButton.Active = VQ.C(50544) != 0;
            }
        }

        private void EnableSelling()
        {
            noSellTimer.Value = OM.bwq;

            if(widgets != null)
            {
                widgets.SellButton.Active = VQ.C(50548) != 0;
            }
        }

        /// <summary>
        /// Applies amount of elapsed time for internal timers if neccessary.
        /// </summary>
        public override void C(XP elapsed)
        {
            if((int)this.enchantment != VQ.C(50552))
            {
                XP duration = this.Game.SharedState.ItemManager.C(this.enchantment);
                this.enchantmentTimer.dam(elapsed, duration);

                if(this.enchantmentTimer.dai())
                {
                    this.G();
                }
                else
                {
                    // The fade alpha is pushed only while XP.G(remaining, FadeOutTime) holds, and
                    // only when the widgets exist.
                    XP remaining = XP.C(duration, this.enchantmentTimer.Value);
                    if(XP.G(remaining, Global.Consts.UI.Enchantment.FadeOutTime))
                    {
                        XP alpha = XP.D(remaining, Global.Consts.UI.Enchantment.FadeOutTime);

                        if(this.widgets != null)
                        {
                            this.widgets.LevelObjEnchantment.C(alpha);
                        }
                    }
                }
            }

            switch((int)this.state - VQ.C(50556))
            {
                case 0:
                {
                    // healthBefore and healthAfter come from the same CQ.J curve, read before and
                    // after spawnTimer advances, so only this frame's growth is applied.
                    XP jumpShare = XP.F(XP.D(VQ.cte(50560)), XP.D(Global.Consts.Battle.LevelObjs.Spawning.JumpToTime, this.SpawnDuration));
                    XP healthBefore = CQ.J(XP.D(VQ.C(50564)), jumpShare, this.spawnTimer.Value);

                    // Progress is elapsed divided by spawnDuration; DoubleEffort and Overwork
                    // scale it, and Overwork also costs health here as it does in the active
                    // state.
                    XP progress = XP.D(elapsed, this.spawnDuration);
                    if((int)this.enchantment == VQ.C(50568))
                    {
                        progress = XP.C(progress, this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50572), Global.Consts.Battle.Enchantments.Effect.DoubleEffortConstructionSpeedMult));
                    }

                    if((int)this.enchantment == VQ.C(50576))
                    {
                        progress = XP.C(progress, this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50580), Global.Consts.Battle.Enchantments.Effect.OverworkConstructionSpeedMult));
                        this.ApplyOverworkDamage(elapsed);
                    }

                    this.spawnTimer.C(progress);
                    XP healthAfter = CQ.J(XP.D(VQ.C(50584)), jumpShare, this.spawnTimer.Value);

                    // The transform is recomputed every frame because the spawn animation in G(V)
                    // depends on spawnTimer.
                    this.G(this.LevelObj);

                    var maxHealth = this.Game.SharedState.ItemManager.C(this.LevelObj.LevelObj);
                    healthBefore = XP.C(XP.C(maxHealth, XP.F(XP.D(VQ.cte(50588)), Global.Consts.Battle.LevelObjs.SpawnHealthMult)), healthBefore);
                    healthAfter = XP.C(XP.C(maxHealth, XP.F(XP.D(VQ.cte(50592)), Global.Consts.Battle.LevelObjs.SpawnHealthMult)), healthAfter);

                    // When healthBefore equals the constant, health is seeded from max health and
                    // SpawnHealthMult before growth is applied.
                    if(XP.IsEqual(healthBefore, XP.D(VQ.cte(50596))))
                    {
                        ((W)this.LevelObj).M = XP.C(maxHealth, Global.Consts.Battle.LevelObjs.SpawnHealthMult);
                    }

                    ((W)this.LevelObj).M = XP.E(((W)this.LevelObj).M, XP.F(healthAfter, healthBefore));

                    // On completion the state moves to the active branch and spawnCompleted is
                    // set; Battle.AB runs only when selecting is enabled.
                    if(this.spawnTimer.D())
                    {
                        this.state = (ELevelObjState)VQ.C(50600);
                        this.spawnCompleted = VQ.C(50604) != 0;

                        if(this.Battle.SelectingEnabled)
                        {
                            this.Battle.AB();
                        }
                    }

                    // spawnCompleted is set both here and on completion, and this sound block runs
                    // only while it is unset.
                    if(!this.spawnCompleted)
                    {
                        XP spawned = XP.C(this.SpawnDuration, this.spawnTimer.InvertedValue);
                        if(XP.IsLessOrEqual(spawned, Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime))
                        {
                            ESide side = this.Model.Side;
                            UnityEngine.AudioClip clip = (int)side != VQ.C(50608) ? this.Battle.m_sndChaosBuildingComplete : this.Battle.m_sndOrderBuildingComplete;

                            this.Game.SoundPlayer.PlayOneShot(clip);
                            this.spawnCompleted = VQ.C(50612) != 0;
                        }
                    }
                }
                break;

                case 1:
                {
                    // Selling, production, weapon, enchantment effects and prisoner training run
                    // in this order each active frame.
                    this.UpdateNoSellTimer(elapsed);
                    this.UpdateProduction(elapsed);
                    this.UpdateWeapon(elapsed);
                    this.UpdateEnchantmentEffects(elapsed);
                    this.K(elapsed);
                }
                break;

                case 2:
                {
                    // Collapse lasts spawnDuration times CollapseMult; once it ends the object
                    // goes to God.E and its widgets are released.
                    XP collapseTime = XP.C(this.spawnDuration, Global.Consts.Battle.LevelObjs.CollapseMult);
                    this.spawnTimer.dam(elapsed, collapseTime);
                    if(this.spawnTimer.dai())
                    {
                        God.E(this.LevelObj);
                        if(this.widgets != null)
                        {
                            this.I();
                        }
                    }
                    else
                    {
                        ((L)this.LevelObj).Depth = CQ.F(XP.D(VQ.cte(50616)), Global.Consts.Battle.LevelObjs.CollapsedScaleUp, XP.F(XP.D(VQ.cte(50620)), this.spawnTimer.Value));
                        ((L)this.LevelObj).M = CQ.F(XP.D(VQ.cte(50624)), Global.Consts.Battle.LevelObjs.CollapsedScaleSides, XP.F(XP.D(VQ.cte(50628)), this.spawnTimer.Value));
                    }
                }
                break;
            }

            this.UpdateShake(elapsed);
        }

        private bool HasLiveAttacker()
        {
            LinkedList<BC> warriors = this.Battle.Game.World.Rules.C((ESide)VQ.C(50632));

            foreach(var warrior in warriors)
            {
                if(XP.H(((W)warrior).M, XP.D(VQ.C(50636))) && (object)warrior.Info.HomeBuilding == (object)this.LevelObj)
                {
                    return VQ.C(50640) != 0;
                }
            }
            return VQ.C(50644) != 0;
        }

        /// <summary>
        /// During collapse, LevelObj.M follows the share of collapse time passed. Otherwise
        /// damageShake decays by elapsed over SingleShakeDuration, bounded through CQ.C, and
        /// LevelObj.N follows it. Once the shake has decayed, N is set to a constant.
        /// </summary>
        private void UpdateShake(XP elapsed)
        {
            if((int)this.state == VQ.C(50648))
            {
                XP collapseTime = XP.C(this.spawnDuration, Global.Consts.Battle.LevelObjs.CollapseMult);
                XP passed = XP.C(this.spawnTimer.InvertedValue, collapseTime);

                XP offset = !XP.IsGreaterOrEqual(passed, collapseTime) ? XP.D(passed, collapseTime) : XP.D(VQ.cte(50652));

                this.LevelObj.M = offset;
            }
            else if(XP.H(this.damageShake, XP.D(VQ.cte(50656))))
            {
                this.damageShake = CQ.C(XP.D(VQ.cte(50660)), XP.F(this.damageShake, XP.D(elapsed, Global.Consts.Battle.LevelObjs.Damage.SingleShakeDuration.Default)));
                this.LevelObj.N = CQ.D(this.damageShake, XP.D(VQ.cte(50664)));
            }
            else
            {
                this.LevelObj.N = XP.D(VQ.cte(50668));
            }
        }

        /// <summary>
        /// Repair and PatchUp heal through Heal, using a separate effect for one type, and Overwork
        /// drains health every active frame.
        /// </summary>
        private void UpdateEnchantmentEffects(XP elapsed)
        {
            if((int)this.enchantment == VQ.C(50672))
            {
                XP effect = (int)this.LevelObj.LevelObj != VQ.C(50676) ?
                        Global.Consts.Battle.Enchantments.Effect.RepairNormal :
                            Global.Consts.Battle.Enchantments.Effect.RepairCastle;

                XP amount = this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50680), effect);

                this.Heal(amount, elapsed);
            }

            if((int)this.enchantment == VQ.C(50684))
            {
                XP effect = (int)this.LevelObj.LevelObj != VQ.C(50688) ?
                        Global.Consts.Battle.Enchantments.Effect.PatchUpNormal :
                            Global.Consts.Battle.Enchantments.Effect.PatchUpMainCamp;

                XP amount = this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50692), effect);

                this.Heal(amount, elapsed);
            }

            if((int)this.enchantment == VQ.C(50696))
            {
                this.ApplyOverworkDamage(elapsed);
            }
        }

        /// <summary>
        /// Same slowdown shape as GetProductionTime, using DamageSlowDownReloadMax. Overwork
        /// applies OverworkReloadMult directly, while DoubleEffort goes through the item manager.
        /// </summary>
        private XP GetReloadTime()
        {
            XP damageSlowDown = !XP.IsEqual(((W)this.LevelObj).N, XP.D(VQ.cte(50712))) ? CQ.F(Global.Consts.Battle.LevelObjs.Weapons.DamageSlowDownReloadMax, XP.D(VQ.cte(50720)), XP.D(((W)this.LevelObj).M, ((W)this.LevelObj).N)) : XP.D(VQ.cte(50716));

            XP time = XP.C(this.reloadTime, damageSlowDown);

            if((int)this.enchantment == VQ.C(50724))
            {
                time = XP.C(time, Global.Consts.Battle.Enchantments.Effect.OverworkReloadMult);
            }

            if((int)this.enchantment == VQ.C(50728))
            {
                time = XP.C(time, this.Game.SharedState.ItemManager.C((EEnchantment)VQ.C(50732), Global.Consts.Battle.Enchantments.Effect.DoubleEffortReloadMult));
            }

            return time;
        }

        /// <summary>
        /// Runs only when reloadTime passes the check and the current enchantment is not the
        /// excluded one. Once the reload is ready, the aiming timer must also complete before Shoot
        /// runs. A shot that finds a target restarts reload and aiming; otherwise the full reload
        /// time returns and the burst index resets.
        /// </summary>
        private void UpdateWeapon(XP elapsed)
        {
            if(XP.H(this.reloadTime, XP.D(VQ.cte(50736))) && (int)this.Enchantment != VQ.C(50740))
            {
                XP reload = this.GetReloadTime();

                this.reloadTimer.E(elapsed, reload);

                if(this.reloadTimer.D())
                {
                    if(this.aimingTimer.dal(elapsed, Global.Consts.Battle.LevelObjs.Weapons.AimingTimeMax))
                    {
                        // target is cleared after each shot, so here it is non-null only when set
                        // from outside through CurrentTarget or set_E(W).
                        if(this.target != null)
                        {
                            this.reloadTimer.Value = XP.D(VQ.cte(50744));
                            this.aimingTimer.Value = OM.bwq;
                        }

                        this.target = this.Shoot(this.target);

                        if(this.target != null)
                        {
                            this.reloadTimer.Value = XP.D(VQ.cte(50748));
                            this.aimingTimer.Value = OM.bwq;

                            this.target = null;

                            // One type fires in bursts: the index cycles through Level plus a
                            // constant, with RapidReload between shots and the full reload at the
                            // wrap.
                            if((int)this.LevelObj.LevelObj == VQ.C(50752))
                            {
                                int burst = Level + VQ.C(50756);

                                rapidShotIndex = (rapidShotIndex + VQ.C(50760)) % burst;

                                reloadTime = rapidShotIndex != 0
                                              ? Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.RapidReload
                                              : this.Game.SharedState.ItemManager.F(this.LevelObj.LevelObj);
                            }
                        }
                        else
                        {
                            reloadTime = this.Game.SharedState.ItemManager.F(this.LevelObj.LevelObj);
                            rapidShotIndex = VQ.C(50764);
                        }
                    }

                    widgets.ReloadBar.F();
                }

                // While reloading, the bar fills from reloadTimer.Value and fades once the
                // remaining time drops under FadeOutTime.
                if(!reloadTimer.D())
                {
                    XP remaining = XP.C(XP.F(XP.D(VQ.cte(50768)), reloadTimer.Value), reloadTime);
                    XP alpha = !XP.G(remaining, Global.Consts.UI.ReloadWeaponsBar.FadeOutTime) ?
                           XP.D(VQ.cte(50772)) : XP.D(remaining, Global.Consts.UI.ReloadWeaponsBar.FadeOutTime);

                    widgets.ReloadBar.cyp();
                    widgets.ReloadBar.FrontAlpha = XP.C(Global.Consts.UI.ReloadWeaponsBar.FrontAlpha, alpha);
                    widgets.ReloadBar.BackAlpha = XP.C(Global.Consts.UI.ReloadWeaponsBar.BackAlpha, alpha);
                    widgets.ReloadBar.FillRatio = reloadTimer.Value;
                }
            }
        }

        /// <summary>
        /// Returns one constant for two types and another for every other type.
        /// </summary>
        public bool czj()
        {
            var type = this.LevelObj.LevelObj;

            if((int)type == VQ.C(50776) || (int)type == VQ.C(50780))
            {
                return VQ.C(50784) != 0;
            }

            return VQ.C(50788) != 0;
        }

        /// <summary>
        /// productionTime is recomputed on each pass, so damage or enchantment changes take effect
        /// at once. At the end of a cycle, a warrior producer destroys its soul and re-attaches,
        /// one type with prisoners runs TorturePrisoner, and every other object produces resources
        /// and re-attaches. Only the player's own objects show the production bar.
        /// </summary>
        private void UpdateProduction(XP elapsed)
        {
            if(XP.H(this.productionTime, XP.D(VQ.cte(50812))) || this.isWarriorProducer)
            {
                if((int)this.Enchantment != VQ.C(50816))
                {
                    this.productionTime = this.GetProductionTime();

                    if(this.productionTimer.dal(elapsed, this.productionTime))
                    {
                        if(this.isWarriorProducer)
                        {
                            this.Game.World.Souls.Destroy(this.LevelObj);
                            this.F(VQ.C(50820) != 0);
                        }
                        else if((int)this.LevelObj.LevelObj == VQ.C(50824) && this.prisoners.Warriors.Count > VQ.C(50828))
                        {
                            this.TorturePrisoner();
                        }
                        else
                        {
                            this.ProduceResources();
                            this.F(VQ.C(50832) != 0);
                        }
                    }

                    if(((W)this.LevelObj).Side == this.Game.SharedState.Side && XP.H(this.productionTime, XP.D(VQ.cte(50836))))
                    {
                        this.widgets.ProductionBar.cyp();
                        this.widgets.ProductionBar.FillRatio = this.productionTimer.Value;
                    }
                }
            }
        }

        /// <summary>
        /// The timer advances only while locked, and selling is re-enabled on the frame it
        /// completes.
        /// </summary>
        private void UpdateNoSellTimer(XP elapsed)
        {
            if(!this.noSellTimer.D())
            {
                this.noSellTimer.E(elapsed, Global.Consts.Battle.LevelObjs.NoSellAfterHitTime);
                if(this.noSellTimer.D())
                {
                    this.EnableSelling();
                }
            }
        }

        /// <summary>
        /// Damage scales with max health N and elapsed time. A hit that would reach current health
        /// first adds achievement progress and then goes through D(...), which brings destruction
        /// and payouts. Smaller amounts are subtracted directly, which bypasses the selling lock,
        /// shake and sound.
        /// </summary>
        private void ApplyOverworkDamage(XP elapsed)
        {
            XP health = ((W)this.LevelObj).M;

            if(XP.H(health, XP.D(VQ.cte(50840))))
            {
                XP damage = XP.C(XP.C(Global.Consts.Battle.Enchantments.Effect.OverworkDamageMult, ((W)this.LevelObj).N), elapsed);

                if(XP.IsGreaterOrEqual(damage, health))
                {
                    var achievement = this.Battle.Game.SharedState.Achievements.C((EChaosAchievementType)VQ.C(50844));
                    achievement.Progress = achievement.Progress + VQ.C(50848);

                    this.D(((L)this.LevelObj).Position, damage);
                }
                else
                {
                    ((W)this.LevelObj).M = XP.F(health, damage);
                }
            }
        }

        public void R()
        {
            // Moves every prisoner into freedPrisoners, one at a time, until the count no longer
            // exceeds the constant.
            while(this.prisoners.Warriors.Count > VQ.C(50852))
            {
                var prisoner = this.prisoners.C();
                this.freedPrisoners.C(prisoner);
            }
        }

        /// <summary>
        /// Calculate max health and damage for every level from the game balance.
        /// </summary>
        public void G(V levelObj)
        {
            OM spawn = levelObj.Soul.SpawnTimer;
            ELevelObj type = levelObj.LevelObj;
            ESide side = ((W)levelObj).Side;

            XP minHealth = XP.D(VQ.cte(50856));

            XP maxHealth = this.Game.SharedState.ItemManager.C(type);

            if(side != ESide.None && type != ELevelObj.None)
            {
                // Logs an error when the item manager's max health equals the minimum constant.
                if(XP.IsEqual(maxHealth, minHealth))
                {
                    UnityEngine.Debug.LogError(UQ.C(35828));
                }

                ((W)levelObj).N = XP.C(maxHealth, CQ.E(Global.Consts.Battle.LevelObjs.LevelUp.HealthMaxMult, XP.D(levelObj.Soul.Level - VQ.C(50860))));
                levelObj.O = CQ.E(Global.Consts.Battle.LevelObjs.LevelUp.DamageMult, XP.D(levelObj.Soul.Level - VQ.C(50864)));
            }

            if(type == ELevelObj.None)
            {
                ((L)levelObj).Position = new AQ(((L)levelObj).Position.cmu, ((L)levelObj).Position.cmv, Global.Consts.Battle.OtherObjects.BuildingPlace.PosZ);
                levelObj.G = Global.Consts.Battle.OtherObjects.BuildingPlace.Scale;
            }
            else
            {
                IL soul = levelObj.Soul;
                XP duration = soul.SpawnDuration;
                XP passed = XP.C(duration, spawn.InvertedValue);
                XP height = XP.D(VQ.cte(50868));

                // Three phases by passed time: a raise while past RaiseToTime, a jump arc between
                // JumpToTime and RaiseToTime, and a damped bounce before that.
                if(XP.H(passed, Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime))
                {
                    OM raise = new OM(XP.F(XP.D(VQ.cte(50872)), XP.D(XP.F(passed, Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime), XP.F(duration, Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime))));
                    height = raise.dao(XP.C(XP.C(levelObj.I, Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult), XP.D(VQ.cte(50876))), XP.D(VQ.cte(50880)));
                    ((L)levelObj).Depth = Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult;
                    ((L)levelObj).M = Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleSidesMult;
                }
                else if(XP.H(passed, Global.Consts.Battle.LevelObjs.Spawning.JumpToTime))
                {
                    OM jump = new OM(XP.F(XP.D(VQ.cte(50884)), XP.D(XP.F(passed, Global.Consts.Battle.LevelObjs.Spawning.JumpToTime), XP.F(Global.Consts.Battle.LevelObjs.Spawning.RaiseToTime, Global.Consts.Battle.LevelObjs.Spawning.JumpToTime))));

                    height = XP.C(Global.Consts.Battle.LevelObjs.Spawning.JumpHeight, CQ.G(XP.C(jump.Value, CQ.cnb)));

                    ((L)levelObj).Depth = jump.dao(Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleUpMult, XP.D(VQ.cte(50888)));
                    ((L)levelObj).M = jump.dao(Global.Consts.Battle.LevelObjs.Spawning.RaiseScaleSidesMult, XP.D(VQ.cte(50892)));
                }
                else
                {
                    OM bounce = new OM(XP.F(XP.D(VQ.cte(50896)), XP.D(passed, Global.Consts.Battle.LevelObjs.Spawning.JumpToTime)));
                    OM bounceWave = new OM(XP.F(XP.F(XP.D(VQ.cte(50900)), XP.C(XP.C(bounce.InvertedValue, bounce.InvertedValue), XP.D(VQ.cte(50904)))), XP.C(bounce.InvertedValue, XP.D(VQ.cte(50908)))));
                    OM bounceFade = new OM(XP.E(XP.C(XP.C(bounce.InvertedValue, bounce.InvertedValue), XP.D(VQ.cte(50912))), XP.C(XP.C(XP.C(bounce.InvertedValue, bounce.InvertedValue), bounce.InvertedValue), XP.D(VQ.cte(50916)))));

                    ((L)levelObj).Depth = XP.E(XP.D(VQ.cte(50920)), XP.C(XP.C(Global.Consts.Battle.LevelObjs.Spawning.BounceMax, CQ.G(XP.C(CQ.cnb, XP.E(XP.D(VQ.C(50924)), XP.C(bounceWave.Value, XP.D(VQ.C(50928))))))), bounceFade.Value));
                    ((L)levelObj).M = XP.D(VQ.cte(50932));
                }

                // The level scale multiplies Depth and M after the phase sets them, and height
                // replaces only the Z of the position.
                XP levelScale = CQ.E(Global.Consts.Battle.LevelObjs.LevelUp.ScaleMult, XP.D(soul.Level - VQ.C(50936)));

                ((L)levelObj).Depth = XP.C(((L)levelObj).Depth, levelScale);
                ((L)levelObj).M = XP.C(((L)levelObj).M, levelScale);

                ((L)levelObj).Position = new AQ(((L)levelObj).Position.cmu, ((L)levelObj).Position.cmv, height);
            }
        }

        // HJ's name: the enchantment bar's fill is the enchantment timer's value (get_C).
        [System.Runtime.CompilerServices.SpecialName]
        public OM get_I() { return this.enchantmentTimer; }

        // The tutorial's names when it resets the battlefield: Amount is the level
        // object's amount (V.Amount); Fill sets its health to a share of the maximum, as Heal
        // fills it in steps.
        public XP Amount
        {
            get { return this.LevelObj.Amount; }
            set { this.LevelObj.Amount = value; }
        }

        public void Fill(XP share)
        {
            ((W)this.LevelObj).M = XP.C(share, ((W)this.LevelObj).N);
        }

        // Battle's names: set_E with a state = ObjState (get_E), set_E with a
        // model = CurrentTarget (the building's target, cleared when the target goes).
        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(ELevelObjState value)
        {
            ObjState = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(W value)
        {
            CurrentTarget = value;
        }

        // The battle world's names: K(XP) is the active-state step that trains the
        // warriors held inside (LevelUpPrisoners, which nothing else calls).
        public void K(XP elapsed)
        {
            this.LevelUpPrisoners(elapsed);
        }

        /// <summary>
        /// After a production cycle, and when a soul has
        /// flown home (WarriorParticles.Update), the building takes in an arrived soul; while one
        /// is attached it is a warrior producer, whose cycle time is the soul warrior's
        /// resurrection time and whose cycle end turns the soul into a queued warrior
        /// (WarriorParticles.Destroy). The flag restarts the production cycle.
        /// </summary>
        public void F(bool restartCycle)
        {
            // The result of Attach is stored on every call, so when it reports no soul the object
            // falls back to ProduceResources on later cycles.
            this.isWarriorProducer = this.Game.World.Souls.Attach(this.LevelObj);

            if(restartCycle)
            {
                this.productionTimer.Value = OM.bwp;
            }
        }
    }
}
