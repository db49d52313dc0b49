namespace A
{
    /// <summary>
    /// Plain data holder. The constructor sets only ayr, ays and ayu; every other field starts at
    /// zero or false.
    /// </summary>
    public sealed class II
    {
        public II()
        {
            this.ayr = (VQ.C(29856) != 0);
            this.ays = XP.D(VQ.C(29860));
            this.ayu = XP.D(VQ.C(29864));
        }

        public int C;

        public int D;

        public int E;

        public int F;

        public int G;

        public int H;

        public int I;

        public int J;

        public int K;

        public int L;

        public int M;

        public int N;

        public int O;

        public int P;

        public int Q;

        public bool ayr;

        public XP ays;

        public bool ayt;

        public int R;

        public int S;

        public int T;

        public int U;

        public int V;

        public int W;

        public int Z;

        public int AB;

        public int BB;

        public int CB;

        public int DB;

        public int EB;

        public int FB;

        public int GB;

        public int HB;

        public int IB;

        public int JB;

        public int KB;

        public int LB;

        public int MB;

        public int NB;

        public int OB;

        public int PB;

        public XP ayu;

        public int QB;

        public int RB;

        public int SB;

        public int TB;

        public int UB;

        public int VB;

        public int WB;

        public int XB;

        public int YB;

        public int ZB;

        // The tutorial's and the intro's names, by the increments: N = enemy warriors lost
        // (Battle.del), SB = items placed on the field and spawn toggles (VH.OnItemDropped,
        // Battle.Q), DB = warriors bought (VH.OnWarriorBought), RB = targets brought
        // down by projectiles (HK), C = warriors raised to the level cap (LL).
        public int EnemiesKilled
        {
            get { return N; }
            set { N = value; }
        }

        public int OrdersGiven
        {
            get { return SB; }
            set { SB = value; }
        }

        public int UnitsDeployed
        {
            get { return DB; }
            set { DB = value; }
        }

        public int TargetsHit
        {
            get { return RB; }
            set { RB = value; }
        }

        public int Merges
        {
            get { return C; }
            set { C = value; }
        }

        /// <summary>
        /// The battle intro's count of heavier warriors bought: the per-type counts
        /// VH.OnWarriorBought keeps beyond each side's first warrior (W Knight, Z Paladin, BB Orc,
        /// CB Mutant).
        /// </summary>
        public int HeavyUnitsDeployed
        {
            get { return W + Z + BB + CB; }
        }
    }
}
