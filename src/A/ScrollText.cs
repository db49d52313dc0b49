/*
 * Text whose lines scroll inside a clip area, with a scroll bar (EH) placed beside it. It
 * overrides Text's layout hooks. DrawScale narrows the wrap width to leave room for the bar, and
 * HorizAlign shifts lines left by the bar's width. Vert adds an offset driven by the bar's Value,
 * and LineAlpha dims lines that pass the top or bottom edge.
 */
using A;
using UnityEngine;

namespace A
{
    /// <summary>
    /// Text inside a scrollable area.
    /// </summary>
    public sealed class ScrollText : Text
    {
        private readonly EH scrollBar;

        public ScrollText(Game game, TO tightText, XP fontScale, FastTexture barTexture, FastTexture handleTexture, int layer)
            : base(game.World, tightText, fontScale, layer, (EHorizontalAlignment)VQ.C(1900))
        {
            // ClipRect still holds its default here; SetClip moves the bar into place later.
            scrollBar = new EH(game, barTexture, handleTexture, ClipRect, layer + VQ.C(1904), (XP)VQ.C(1908), (XP)VQ.C(1912), (XP)VQ.C(1916));
        }

        protected override ZP DrawScale
        {
            get
            {
                ZP area = base.DrawScale;
                // Only the width shrinks, by a multiple of the bar width; the height passes
                // through unchanged.
                return new ZP(area.cmr - (XP)VQ.cte(1852) * scrollBar.Width, base.DrawScale.cms);
            }
        }

        protected override void RecalcClip()
        {
            // Text's Pos setter calls this, so the bar height follows the area height on every
            // Set.
            scrollBar.Height = Pos.cms;
        }

        protected override XP LineAlpha(int index, XP value)
        {
            // Each edge factor comes from how far the line passes that edge, divided by this fade
            // distance. Both factors multiply the requested alpha.
            XP fade = LineStep / (XP)VQ.C(1856);

            XP lineY = ClipRect.cms + Vert(index);
            XP halfHeight = Pos.cms / (XP)VQ.C(1860);

            XP top = ClipRect.cms - halfHeight + LineStep / (XP)VQ.C(1864);
            XP lineTop = lineY - LineStep / (XP)VQ.C(1868);
            XP overTop = top - lineTop;
            XP topFactor = (XP)VQ.C(1872) - CQ.dft(overTop / fade);

            XP bottom = ClipRect.cms + halfHeight;
            XP lineBottom = lineTop + LineStep;
            XP overBottom = lineBottom - bottom;
            XP bottomFactor = (XP)VQ.C(1876) - CQ.dft(overBottom / fade);

            XP result = value;
            result = result * topFactor;
            result = result * bottomFactor;
            return result;
        }

        protected override XP HorizAlign(WB wb)
        {
            return base.HorizAlign(wb) - scrollBar.Width;
        }

        protected override XP Vert(int index)
        {
            XP top = -Pos.cms / (XP)VQ.C(1880) + LineStep;
            // The bar's Value scales the scrollable extent: the height of all lines less the
            // visible height.
            XP scroll = (XP)scrollBar.Value * ((XP)(Lines + VQ.C(1884)) * LineStep - Pos.cms - LineStep / (XP)VQ.C(1888));

            return top + (XP)index * LineStep + scroll;
        }

        /// <summary>
        /// The bar is placed beside the new clip rectangle, and then the lines are repositioned
        /// and their alpha recomputed so the edge fade follows.
        /// </summary>
        public void SetClip(ZP clipRect)
        {
            scrollBar.D(clipRect + new ZP((Pos.cmr - scrollBar.Width) / (XP)VQ.C(1892), (XP)VQ.C(1896)));
            ClipRect = clipRect;
            RecalcDrawPos();
            RefreshAlpha();
        }

        /// <summary>Same as SetClip.</summary>
        public void H(ZP clipRect)
        {
            SetClip(clipRect);
        }

        private void RefreshAlpha()
        {
            // Reapplies the stored alpha so LineAlpha recomputes each line's fade at its new
            // position.
            SetAlpha(alpha);
        }
    }
}
