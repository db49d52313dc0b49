/*
 * Keeps battle time as a day count, an EDayTime phase, a phase index within the day, and the
 * timer. C(elapsed) advances the timer unless Paused. On each completed phase it steps the phase
 * and index, rolls the day over and raises DayTimeChanged. The other methods read this state to
 * give the fractional day, elapsed time, neighbouring phases and per-phase timers.
 */
namespace A
{
    public sealed class JI
    {
        public JI()
        {
        }

        public event PQ DayTimeChanged;

        public int Day
        {
            get
            {
                return this.day;
            }
            set
            {
                this.day = value;
            }
        }

        public bool Paused
        {
            get
            {
                return this.paused;
            }
            set
            {
                this.paused = value;
            }
        }

        /// <summary>The tutorial's name for Timer (the day cycle).</summary>
        public OM Cycle
        {
            get { return this.timer; }
        }

        public OM Timer
        {
            get
            {
                return this.timer;
            }
            set
            {
                this.timer = value;
            }
        }

        public XP C()
        {
            // With DayTimesPerDay at 4, day 2, dayTimeIndex 1 and the timer's get_C at 0.5, the
            // result is 2 + (1 + 0.5) / 4 = 2.375.
            return XP.E(XP.D((float)this.day), XP.D(XP.E(XP.D((float)this.dayTimeIndex), this.timer.get_C()), XP.D((float)Global.Consts.Battle.Time.DayTimesPerDay)));
        }

        public XP D()
        {
            // Continuing that example, 2.375 × 4 × DayTimeDuration gives 9.5 phase durations.
            return XP.C(XP.C(this.C(), XP.D((float)Global.Consts.Battle.Time.DayTimesPerDay)), Global.Consts.Battle.Time.DayTimeDuration);
        }

        public EDayTime DayTime
        {
            get
            {
                return this.dayTime;
            }
            set
            {
                this.dayTime = value;
            }
        }

        /// <summary>Battle's name for setting DayTime.</summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(EDayTime value)
        {
            this.DayTime = value;
        }

        public int DayTimeIndex
        {
            get
            {
                return this.dayTimeIndex;
            }
        }

        public EDayTime C(EDayTime current)
        {
            // EDayTime.A and one other value are mapped explicitly when stepping back; any other
            // value is lowered by a constant.
            if (current == EDayTime.A)
            {
                return (EDayTime)VQ.C(29868);
            }
            if (current == (EDayTime)VQ.C(29872))
            {
                return (EDayTime)VQ.C(29876);
            }
            return current - VQ.C(29880);
        }

        public EDayTime cwk()
        {
            EDayTime next = this.dayTime + VQ.C(29884);
            if ((int)next == VQ.C(29888))
            {
                next = (EDayTime)VQ.C(29892);
            }
            return next;
        }

        public OM cwm(EDayTime target)
        {
            EDayTime previous = this.C(target);
            // At the target phase, the result comes from timer.C(). One phase before it, the live
            // timer itself is returned, so callers share its state. At any other phase, a new
            // OM(OM.bwp) is made.
            if (this.dayTime == target)
            {
                return this.timer.C();
            }
            if (this.dayTime == previous)
            {
                return this.timer;
            }
            return new OM(OM.bwp);
        }

        public XP cwn(EDayTime target)
        {
            XP offset = XP.D(((int)target - VQ.cte(29896)) / Global.Consts.Battle.Time.DayTimesPerDay);
            XP x = XP.F(XP.D(VQ.cte(29900)), XP.C(CQ.I(XP.F(CQ.F(XP.E(XP.F(this.cwl().get_C(), offset), XP.D(VQ.cte(29904))), XP.D(VQ.cte(29908))), XP.D(VQ.cte(29912)))), XP.D(VQ.C(29916))));
            return x;
        }

        public OM cwl()
        {
            // Unlike C(), this uses dayTime rather than dayTimeIndex, so the two can disagree
            // after DayTime is set directly.
            return new OM(XP.D(XP.E(XP.D((float)((int)this.dayTime - VQ.C(29920))), this.timer.get_C()), XP.D((float)Global.Consts.Battle.Time.DayTimesPerDay)));
        }

        public void C(XP elapsed)
        {
            if (this.Paused)
            {
                return;
            }
            bool flag = this.timer.dal(elapsed, Global.Consts.Battle.Time.DayTimeDuration);
            if (flag)
            {
                this.dayTime = this.cwk();
                this.dayTimeIndex += VQ.C(29924);
                // With DayTimesPerDay at 4, an index of 3 becomes 4, is reset, and day goes up.
                // The event fires only after dayTime, index and day are all updated.
                if (this.dayTimeIndex == Global.Consts.Battle.Time.DayTimesPerDay)
                {
                    this.dayTimeIndex = VQ.C(29928);
                    this.day += VQ.C(29932);
                }
                if (this.DayTimeChanged != null)
                {
                    this.DayTimeChanged(this.dayTime);
                }
            }
        }

        protected int day;

        protected bool paused;

        protected OM timer = new OM();

        protected EDayTime dayTime = Global.Consts.Battle.Time.DefaultDayTime;

        protected int dayTimeIndex;
    }
}
