/*
 * Holds a two-axis scroll position with momentum, kept inside bounds supplied by subclasses
 * through four abstract getters. Drag input through G(XP, ZP) moves the position and folds the
 * drag into velocity. G(XP, RH) then advances the position by velocity in steps of the default
 * physics step and damps velocity after each step, with a factor chosen by the mode. cvw clears
 * elapsed, velocity and position.
 */
namespace A
{
    public abstract class SH
    {
        private XP elapsed;
        private ZP velocity;
        private ZP scrollPos;

        protected SH()
        {
        }

        /// <summary>
        /// ClampToBounds uses get_C and get_D to bound the cmr axis, and E and F to bound the cms
        /// axis.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected abstract XP get_C();
        [System.Runtime.CompilerServices.SpecialName]
        protected abstract XP get_D();
        protected abstract XP E { get; }
        protected abstract XP F { get; }

        public ZP ScrollPos
        {
            get
            {
                return this.scrollPos;
            }
            set
            {
                this.scrollPos = value;
            }
        }

        protected void G(ZP a, ZP b)
        {
            // Both the drag path and the momentum steps set the position here, because the
            // ScrollPos setter does not clamp.
            this.ScrollPos = this.ClampToBounds(a, b);
        }

        private ZP ClampToBounds(ZP a, ZP b)
        {
            ZP zp = ZP.L(a, b);
            XP cmr = CQ.E(zp.cmr, this.get_C(), this.get_D());
            XP cms = CQ.E(zp.cms, this.E, this.F);
            return new ZP(cmr, cms);
        }

        public void G(XP a, RH b)
        {
            // A mode of value 0 returns before elapsed grows, so no time spent in that mode is
            // integrated later.
            if (b == 0)
            {
                return;
            }
            XP defaultStep = Global.Consts.Battle.Physics.FixedUpdateStep.Default;
            this.elapsed = XP.E(this.elapsed, a);
            // Any remainder smaller than one step stays in elapsed for the next call, so the
            // distance covered does not depend on how often G is called.
            while (XP.IsGreaterOrEqual(this.elapsed, defaultStep))
            {
                this.G(this.ScrollPos, ZP.J(this.velocity, defaultStep));
                // The mode picks one of two VQ factors, which is combined with velocity.G() to
                // scale velocity after each step.
                XP damping = XP.D(((int)b == VQ.C(26056)) ? VQ.cte(26060) : VQ.cte(26064));
                this.velocity = ZP.J(this.velocity, XP.D(XP.D(VQ.cte(26068)), XP.E(XP.D(VQ.cte(26072)), XP.D(this.velocity.G(), damping))));
                this.elapsed = XP.F(this.elapsed, defaultStep);
            }
        }

        public void G(XP a, ZP b)
        {
            this.G(this.ScrollPos, b);
            // Velocity changes only when a passes the XP.H test against a VQ constant, so the
            // ZP.K(b, a) term is formed only for such values of a.
            if (XP.H(a, XP.D(VQ.cte(26076))))
            {
                this.velocity = ZP.L(ZP.J(this.velocity, XP.D(VQ.cte(26080))), ZP.J(ZP.K(b, a), XP.D(VQ.cte(26084))));
            }
        }

        public ZP H()
        {
            ZP zp = this.ScrollPos;
            // Each axis is converted separately, cmr through Stage.FixX and cms through
            // Stage.FixY.
            return new ZP(XP.C(zp.cmr, Stage.FixX), XP.C(this.ScrollPos.cms, Stage.FixY));
        }

        public void cvw()
        {
            this.elapsed = XP.D(VQ.C(26088));
            this.velocity = ZP.get_G();
            this.ScrollPos = ZP.get_G();
        }

        public enum RH
        {
            C,
            D,
            E,
            /// <summary>
            /// EF's names: DA while the stylus is up (the list glides on), DB while it is held
            /// (the drag moves the list, so no inertia is added).
            /// </summary>
            DA = D,
            DB = C
        }
    }
}
