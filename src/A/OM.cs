namespace A
{
    /// <summary>
    /// The value is never stored as is: state always holds it combined with bwr, and every read
    /// undoes that combination.
    /// </summary>
    public sealed class OM
    {
        /// <summary>
        /// The field initializer and the parameterless constructor set the same starting state.
        /// </summary>
        private XP state = XP.C(bwp, bwr);

        public OM()
        {
            state = XP.C(bwp, bwr);
        }

        public OM(XP value)
        {
            state = XP.C(value, bwr);
        }

        public static readonly XP bwp = XP.D(VQ.cte(60926));
        
        public static readonly XP bwq = XP.D(VQ.cte(60930));

        public static readonly XP bwr = XP.D(VQ.cte(60934));

        public XP Value
        {
            get
            {
                return XP.D(state, bwr);
            }
            set
            {
                state = XP.C(value, bwr);
            }
        }

        public XP InvertedValue
        {
            get
            {
                return XP.F(XP.D(VQ.cte(60870)), Value);
            }
            set
            {
                Value = XP.F(XP.D(VQ.cte(60874)), value);
            }
        }

        public OM C()
        {
            return new OM(InvertedValue);
        }

        /// <summary>
        /// Compares the stored states directly, which works because both sides carry the same bwr
        /// combination.
        /// </summary>
        public bool dai()
        {
            return XP.IsEqual(state, XP.C(bwp, bwr));
        }

        public bool D()
        {
            return XP.IsEqual(state, XP.C(bwq, bwr));
        }

        public XP C(XP amount)
        {
            XP updated = XP.E(state, XP.C(amount, bwr));
            // The stored state is capped at bwq. The amount that did not fit is turned into the
            // return value.
            state = CQ.D(XP.C(bwq, bwr), updated);
            XP result = XP.D(CQ.C(XP.D(VQ.cte(60878)), XP.F(updated, XP.C(bwq, bwr))), bwr);
            return result;
        }

        public XP E(XP amount, XP offset)
        {
            // When offset meets this test, the state is set straight to bwq and a constant is
            // returned, without computing any overflow.
            if (XP.IsLessOrEqual(offset, XP.cml))
            {
                state = XP.C(bwq, bwr);
                return XP.cmm;
            }
            XP updated = XP.E(state, XP.D(XP.C(amount, bwr), offset));
            state = CQ.D(XP.C(bwq, bwr), updated);
            XP result = XP.D(CQ.C(XP.D(VQ.cte(60882)), XP.F(updated, XP.C(bwq, bwr))), bwr);
            return XP.C(result, offset);
        }

        public bool daj(XP amount)
        {
            return (dak(amount) == VQ.C(60886) ? 1 : 0) == VQ.C(60890);
        }

        public bool dal(XP amount, XP offset)
        {
            return (C(amount, offset) == VQ.C(60894) ? 1 : 0) == VQ.C(60898);
        }

        /// <summary>
        /// Adds the amount, then takes the whole part out of the state, leaving the remainder for
        /// later calls.
        /// </summary>
        public int dak(XP amount)
        {
            state = XP.E(state, XP.C(amount, bwr));
            int result = CQ.dfs(XP.D(state, bwr));
            state = XP.F(state, XP.C(XP.D(result), bwr));
            return result;
        }

        public int C(XP amount, XP offset)
        {
            state = XP.E(state, XP.D(XP.C(amount, bwr), offset));
            int result = CQ.dfs(XP.D(state, bwr));
            state = XP.F(state, XP.C(XP.D(result), bwr));
            return result;
        }

        public void E(XP amount)
        {
            state = CQ.C(XP.C(bwp, bwr), XP.F(state, XP.C(amount, bwr)));
        }

        public void dam(XP amount, XP offset)
        {
            state = CQ.C(XP.C(bwp, bwr), XP.F(state, XP.D(XP.C(amount, bwr), offset)));
        }

        public bool D(XP amount)
        {
            return (dan(amount) == VQ.C(60902) ? 1 : 0) == VQ.C(60906);
        }

        public bool F(XP amount, XP offset)
        {
            return (D(amount, offset) == VQ.C(60910) ? 1 : 0) == VQ.C(60914);
        }

        /// <summary>
        /// Takes the amount away, then takes a whole step plus an adjustment back into the state.
        /// </summary>
        public int dan(XP amount)
        {
            state = XP.F(state, XP.C(amount, bwr));
            int result = CQ.dfs(XP.D(state, bwr)) + VQ.C(60918);
            state = XP.E(state, XP.C(XP.D(result), bwr));
            return result;
        }

        public int D(XP amount, XP offset)
        {
            state = XP.F(state, XP.D(XP.C(amount, bwr), offset));
            int result = CQ.dfs(XP.D(state, bwr)) + VQ.C(60922);
            state = XP.E(state, XP.C(XP.D(result), bwr));
            return result;
        }

        /// <summary>
        /// When increase is true, the amount goes through E with the increase offset; otherwise it
        /// goes through dam with the decrease offset.
        /// </summary>
        public void C(bool increase, XP amount, XP increaseOffset, XP decreaseOffset)
        {
            if (increase)
            {
                E(amount, increaseOffset);
                return;
            }
            dam(amount, decreaseOffset);
        }

        /// <summary>
        /// Moves from the start toward the end by the current value. The stored state is used here,
        /// not Value.
        /// </summary>
        public XP dao(XP from, XP to)
        {
            return XP.E(from, XP.C(XP.D(XP.F(to, from), bwr), state));
        }

        public ZP C(ZP from, ZP to)
        {
            return new ZP(dao(from.cmr, to.cmr), dao(from.cms, to.cms));
        }

        // Readable callers name this class Timer, ShowHide, Tween and Animator.
        // bwp is the start value and bwq the end value; the members below forward to the letter
        // members above. EndGame's Mode is held apart from the value (Default and Repeating are
        // its modes); setting it starts the value over, so each reward step waits its full time.
        public static XP Min { get { return bwp; } }
        public static XP Max { get { return bwq; } }
        public static XP Start { get { return bwp; } }
        public static XP MinProgress { get { return bwp; } }
        public static XP Default { get { return bwp; } }
        public static XP Repeating { get { return bwq; } }

        public XP State { get { return Value; } set { Value = value; } }
        public XP Progress { get { return Value; } set { Value = value; } }
        public XP Mode { get { return mode; } set { mode = value; Value = bwp; } }
        private XP mode = bwp;
        public XP Remaining { get { return InvertedValue; } }
        /// <summary>EndCampaignScreen: the loading text and logo take the fade's value as alpha.</summary>
        public XP Alpha { get { return Value; } }

        public bool IsAtStart { get { return dai(); } }
        public bool IsAtEnd { get { return D(); } }
        public bool IsShown() { return D(); }
        public bool IsHidden() { return dai(); }
        public bool IsFinished() { return D(); }

        /// <summary>
        /// Moves toward the end by amount / duration, stopping at the end.
        /// </summary>
        public void Forward(XP amount, XP duration) { E(amount, duration); }
        public void Advance(XP amount, XP duration) { E(amount, duration); }
        public void Show(XP amount, XP duration) { E(amount, duration); }

        /// <summary>
        /// Moves toward the start by amount / duration, stopping at the start.
        /// </summary>
        public void Backward(XP amount, XP duration) { dam(amount, duration); }
        public void Hide(XP amount, XP duration) { dam(amount, duration); }

        /// <summary>
        /// Moves forward by amount / duration and wraps past the end.
        /// </summary>
        public void Loop(XP amount, XP duration) { C(amount, duration); }

        /// <summary>
        /// Forward with the show duration while show is true, backward with the hide duration
        /// otherwise.
        /// </summary>
        public void Update(bool show, XP amount, XP showDuration, XP hideDuration) { C(show, amount, showDuration, hideDuration); }

        // The menu panels (CampaignButtons, FF, CH, QH, DI, YB, ResourceMap ...) read and set the
        // value as C and read the inverted value as D.
        [System.Runtime.CompilerServices.SpecialName]
        public XP get_C() { return Value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(XP value) { Value = value; }

        /// <summary>
        /// GameplayGUI's eased value: the quadratic ease-out of Value (0 stays 0, 1 stays 1), the
        /// same curve HL eases its moves with.
        /// </summary>
        public XP EasedProgress { get { return 1f - (1f - Value) * (1f - Value); } }

        /// <summary>The tutorial's name for Backward.</summary>
        public void Rewind(XP amount, XP duration) { dam(amount, duration); }
        [System.Runtime.CompilerServices.SpecialName]
        public XP get_D() { return InvertedValue; }

        /// <summary>Game's name for daj (it calls this class PollingTimer).</summary>
        public bool EnoughTimeHasPassed(XP amount) { return daj(amount); }
    }

}
