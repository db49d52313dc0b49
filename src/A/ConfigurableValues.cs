/*
 * Supplies four XP values to its SH base: two fixed ones from VQ lookups, and two that callers
 * store together through SetValues or G.
 */
namespace A
{
    public sealed class ConfigurableValues : SH
    {
        private XP firstValue;
        private XP secondValue;

        [System.Runtime.CompilerServices.SpecialName]
        protected override XP get_C()
        {
                // A new XP is built on every call, so nothing is cached between reads.
                return XP.D(VQ.C(49572));
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override XP get_D()
        {
                return XP.D(VQ.C(49576));
        }

        protected override XP E
        {
            get
            {
                // Until SetValues runs, E and F return the fields' defaults.
                return this.firstValue;
            }
        }

        protected override XP F
        {
            get
            {
                return this.secondValue;
            }
        }

        public void SetValues(XP first, XP second)
        {
            this.firstValue = first;
            this.secondValue = second;
        }

        /// <summary>
        /// Same as SetValues.
        /// </summary>
        public void G(XP first, XP second)
        {
            SetValues(first, second);
        }
    }
}
