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
    }
}
