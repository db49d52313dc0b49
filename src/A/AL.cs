namespace A
{
    public sealed class AL
    {
        /// <summary>
        /// C# does not range-check the cast from a VQ integer, so the starting type is whatever
        /// EWarrior value that lookup produces.
        /// </summary>
        protected EWarrior warriorType = (EWarrior)VQ.C(49508);
        protected int countA;
        protected int countB;
        protected V data;
        protected XP valueA = XP.D(VQ.cte(49512));
        protected XP valueB = XP.D(VQ.cte(49516));
        protected bool isFlagged;
        protected int countC = VQ.C(49520);
        protected XP valueC = XP.D(VQ.C(49524));
        protected XP valueD = XP.D(VQ.cte(49528));
        protected XP valueE = XP.D(VQ.cte(49532));
        private XP valueF = XP.D(VQ.cte(49536));
        private XP healHP = XP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);

        public EWarrior WarriorType
        {
            get
            {
                return this.warriorType;
            }

            set
            {
                this.warriorType = value;
            }
        }

        public XP ValueA
        {
            get
            {
                return this.valueA;
            }

            set
            {
                this.valueA = value;
            }
        }

        public XP ValueB
        {
            get
            {
                return this.valueB;
            }

            set
            {
                this.valueB = value;
            }
        }

        public int CountA
        {
            get
            {
                return this.countA;
            }

            set
            {
                this.countA = value;
            }
        }

        public int CountB
        {
            get
            {
                return this.countB;
            }

            set
            {
                this.countB = value;
            }
        }

        public int CountC
        {
            get
            {
                return this.countC;
            }

            set
            {
                this.countC = value;
            }
        }

        public V Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
            }
        }

        public XP ValueC
        {
            get
            {
                return this.valueC;
            }

            set
            {
                this.valueC = value;
            }
        }

        public bool IsFlagged
        {
            get
            {
                return this.isFlagged;
            }

            set
            {
                this.isFlagged = value;
            }
        }

        public XP ValueD
        {
            get
            {
                return this.valueD;
            }

            set
            {
                this.valueD = value;
            }
        }

        public XP ValueE
        {
            get
            {
                return this.valueE;
            }

            set
            {
                this.valueE = value;
            }
        }

        public XP ValueF
        {
            get
            {
                return this.valueF;
            }

            set
            {
                this.valueF = value;
            }
        }

        public XP HealHP
        {
            get
            {
                return this.healHP;
            }

            set
            {
                this.healHP = value;
            }
        }

        // Letter names of one value each. C, D and E stand for values of several
        // types (type, experience, health, owner, flag; level, experience max, health max;
        // level, ValueC) and are written out at the call sites.
        public XP F
        {
            get { return this.ValueF; }
            set { this.ValueF = value; }
        }

        public XP G
        {
            get { return this.ValueD; }
            set { this.ValueD = value; }
        }

        public XP H
        {
            get { return this.ValueE; }
            set { this.ValueE = value; }
        }

        public XP I
        {
            get { return this.HealHP; }
            set { this.HealHP = value; }
        }

        // Battle's name: set_C with a building = Data (the owner, cleared when
        // the building goes).
        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(V value)
        {
            // Assigns through the Data property, so it behaves exactly like setting Data.
            this.Data = value;
        }
    }
}
namespace A
{
    /// <summary>
    /// Counts stay correct only when entries enter through Add or C(entry) and leave through
    /// RemoveAt, TakeRandom or C(); changing the Warriors list directly bypasses countsByType.
    /// </summary>
    public sealed class WarriorPool
    {
        protected System.Collections.Generic.List<WarriorEntry> warriors = new System.Collections.Generic.List<WarriorEntry>();

        /// <summary>
        /// The VQ value is only the initial capacity; it does not cap how many types the dictionary
        /// can hold.
        /// </summary>
        protected System.Collections.Generic.Dictionary<EWarrior, int> countsByType = new System.Collections.Generic.Dictionary<EWarrior, int>(VQ.C(49552));

        public WarriorPool()
        {
            // Seeds a count for each EWarrior value in the VQ-given range and step. For any type
            // outside that set, GetCount, Add and RemoveAt throw KeyNotFoundException, because
            // each reads the dictionary indexer first.
            for (int i = VQ.C(49556); i < VQ.C(49568); i += VQ.C(49564))
            {
                this.countsByType[(EWarrior)i] = VQ.C(49560);
            }
        }

        public System.Collections.Generic.List<WarriorEntry> Warriors
        {
            get
            {
                // Returns the pool's own list, so callers see later additions and removals.
                return this.warriors;
            }
        }

        public int GetCount(EWarrior warriorType)
        {
            return this.countsByType[warriorType];
        }

        public void Add(WarriorEntry warrior)
        {
            // Duplicates are allowed: the same entry added twice is stored twice and counted
            // twice.
            this.warriors.Add(warrior);
            EWarrior key = warrior.WarriorType;
            this.countsByType[key] += VQ.C(49540);
        }

        protected WarriorEntry RemoveAt(int index)
        {
            // Reading warriors[index] first means an out-of-range index throws
            // ArgumentOutOfRangeException before the count is touched, which leaves the list and
            // the counts unchanged.
            WarriorEntry warrior = this.warriors[index];
            EWarrior key = warrior.WarriorType;
            this.countsByType[key] -= VQ.C(49544);

            this.warriors.RemoveAt(index);
            return warrior;
        }

        /// <summary>
        /// Returns null on an empty pool; otherwise removes and returns one entry picked by
        /// Global.NetRandom, so it cannot be taken twice.
        /// </summary>
        // Letter names: C(entry) = Add, C() = TakeRandom; C read as a list is Warriors.
        public void C(WarriorEntry warrior)
        {
            this.Add(warrior);
        }

        public WarriorEntry C()
        {
            return this.TakeRandom();
        }

        public WarriorEntry TakeRandom()
        {
            if (this.warriors.Count == 0)
            {
                return null;
            }

            // The list's Count is passed to Range as a bound, and the drawn index must land inside
            // the list for RemoveAt to succeed.
            int num = Global.NetRandom.Range(VQ.C(49548), this.warriors.Count, UQ.C(35384));
            WarriorEntry result = this.RemoveAt(num);
            return result;
        }

        // Battle's names: get_C = Warriors, C(type) = GetCount.
        [System.Runtime.CompilerServices.SpecialName]
        public System.Collections.Generic.List<WarriorEntry> get_C()
        {
            return this.Warriors;
        }

        public int C(EWarrior warriorType)
        {
            return this.GetCount(warriorType);
        }
    }
}
