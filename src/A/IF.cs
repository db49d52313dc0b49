using System;
using UnityEngine;

namespace A
{
    /// <summary>
    /// Base for a titled row: the title is placed from the position passed to D plus the fixed
    /// offset given at construction.
    /// </summary>
    public abstract class IF
    {
        private readonly WB titleText;

        protected readonly ZP aap;

        protected IF(DC world, TO font, Int32 depth, ZP offset, String title)
        {
            titleText = world.Hud.C();
            titleText.set_L(font);
            titleText.set_L(title);
            // The title text is set before this call, since D reads its width to place it.
            titleText.Q();
            titleText.set_E(depth + VQ.C(13808));
            titleText.set_G(XP.D(VQ.cte(13812)));
            titleText.set_F(Global.Consts.UI.FontColour.OrderMoney);
            aap = offset;
        }

        public virtual void D(ZP position)
        {
            // The x offset includes a share of the scaled title width, so longer titles shift to
            // keep their edge in place.
            titleText.set_D(ZP.L(ZP.L(position, aap), new ZP(XP.E(XP.C(XP.D(VQ.C(13796)), Stage.FixNoStretch), XP.C(XP.D(titleText.get_H(), XP.D(VQ.C(13800))), titleText.get_G())), XP.C(XP.D(VQ.C(13804)), Stage.FixNoStretch))));
        }
    }
}
