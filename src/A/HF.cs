using System;

namespace A
{
    /// <summary>
    /// Titled section whose subclasses must supply the value C.
    /// </summary>
    public abstract class HF : IF
    {
        public abstract XP C
        {
            get;
        }

        protected HF(DC world, TO font, Int32 depth, ZP offset, String title) : base(world, font, depth, offset, title)
        {
        }
    }
}
