/*
 * Draws a horizontal status bar for an owner object as two pooled markers: a foreground strip
 * sized by the fill ratio and a background strip covering the rest. cyp takes both markers from
 * the owner's world MarkerPool and F returns them. The created flag, read through E, guards every
 * other call, so layout and color pushes do nothing until cyp has run. Each frame either C lays
 * the bar out at a caller-given position and width, or D lays it out at the owner's screen
 * position and scale and then reports an adjusted position back to the owner. Drawn alphas are the
 * stored alphas multiplied by opacity.
 */
namespace A
{
    public class EK
    {
        /// <summary>
        /// Supplies the marker pool, the visibility test D(), the screen position, the scale and
        /// the E() value that the layout reads.
        /// </summary>
        protected DF owner;

        /// <summary>
        /// Set from constants by cyp and F; E() returns it, and cyp, F, C, D and the Color setter
        /// all check it first.
        /// </summary>
        protected bool created;

        /// <summary>
        /// Pooled marker for the unfilled part of the bar; null before cyp and after F.
        /// </summary>
        protected MB background;

        /// <summary>
        /// Pooled marker for the filled part; it is the only marker that takes Color.
        /// </summary>
        protected MB foreground;

        /// <summary>
        /// Both stored alphas are multiplied by opacity at layout time; the Alpha setter writes
        /// this field and foregroundAlpha together.
        /// </summary>
        protected XP backgroundAlpha = (XP)VQ.cte(45436);

        protected XP foregroundAlpha = (XP)VQ.cte(45440);

        protected XP opacity = (XP)VQ.cte(45444);

        /// <summary>
        /// Share of the bar width given to the foreground strip: C uses width × fillRatio and D
        /// uses scale × fillRatio.
        /// </summary>
        protected XP fillRatio = (XP)VQ.cte(45448);

        protected XP minFillWidth = (XP)VQ.cte(45452);

        /// <summary>
        /// Read only by L() for layout; the markers' own Height is set once in cyp from the global
        /// bar height, not from this field.
        /// </summary>
        protected XP barHeight = Global.Consts.UI.GUIBar.Height;

        /// <summary>
        /// Kept on its own so a color set before cyp is applied to the foreground when cyp creates
        /// it.
        /// </summary>
        private UnityEngine.Color color = UnityEngine.Color.white;

        public EK(DF owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Reads return only the foreground alpha, while writes set both alphas.
        /// </summary>
        public XP Alpha
        {
            get
            {
                return foregroundAlpha;
            }
            set
            {
                backgroundAlpha = value;
                foregroundAlpha = value;
            }
        }

        public XP Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                opacity = value;
            }
        }

        public XP BackAlpha
        {
            get
            {
                return backgroundAlpha;
            }
            set
            {
                backgroundAlpha = value;
            }
        }

        public XP FrontAlpha
        {
            get
            {
                return foregroundAlpha;
            }
            set
            {
                foregroundAlpha = value;
            }
        }

        public XP FillRatio
        {
            get
            {
                return fillRatio;
            }
            set
            {
                fillRatio = value;
            }
        }

        public XP MinFillWidth
        {
            get
            {
                return minFillWidth;
            }
            set
            {
                minFillWidth = value;
            }
        }

        public XP BarHeight
        {
            get
            {
                return this.barHeight;
            }
            set
            {
                this.barHeight = value;
            }
        }

        // Letter names (FH, IJ, HJ): G = BackAlpha, H = FrontAlpha, I = FillRatio,
        // J = MinFillWidth, K = BarHeight; E = Color, or Alpha when given a number; F = Opacity
        // (the owners pass the world's fade value to every bar).
        [System.Runtime.CompilerServices.SpecialName]
        public void set_G(XP value) { BackAlpha = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_H(XP value) { FrontAlpha = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public XP get_I() { return FillRatio; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_I(XP value) { FillRatio = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_J(XP value) { MinFillWidth = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_K(XP value) { BarHeight = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(UnityEngine.Color value) { Color = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_E(XP value) { Alpha = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_F(XP value) { Opacity = value; }

        public bool E()
        {
            return this.created;
        }

        /// <summary>
        /// The value is always stored, but it reaches the foreground marker at once only while the
        /// markers exist.
        /// </summary>
        public UnityEngine.Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                if (this.E())
                {
                    this.foreground.Colour = this.color;
                }
            }
        }

        /// <summary>
        /// A second call returns at the E() check before any marker is taken, so the pool is not
        /// drawn from twice.
        /// </summary>
        public void cyp()
        {
            if (this.E())
            {
                return;
            }
            // Height for both markers is the global bar height scaled by Stage.FixNoStretch
            // through CQ.E.
            XP height = (XP)CQ.E(Global.Consts.UI.GUIBar.Height * Stage.FixNoStretch);
            this.background = owner.GetWorld().MarkerPool.C();
            // Foreground and background get different Order values from constants, which fixes
            // their draw order here.
            background.Order = VQ.C(45328);
            background.Colour = UnityEngine.Color.black;
            background.Height = height;
            background.Alpha = (XP)VQ.cte(45332);
            foreground = owner.GetWorld().MarkerPool.C();
            foreground.Order = VQ.C(45336);
            foreground.Colour = this.color;
            foreground.Height = height;
            foreground.Alpha = (XP)VQ.cte(45340);
            created = VQ.C(45344) != 0;
        }

        /// <summary>
        /// Returns the foreground, then the background, to the pool and drops both references;
        /// without markers it returns at once, so repeated calls are harmless.
        /// </summary>
        public void F()
        {
            if (!this.E())
            {
                return;
            }
            owner.GetWorld().MarkerPool.C(this.foreground);
            owner.GetWorld().MarkerPool.C(this.background);
            foreground = null;
            background = null;
            created = VQ.C(45348) != 0;
        }

        /// <summary>
        /// Layout height: barHeight scaled by Stage.FixNoStretch through CQ.dfs. C and D use it for
        /// the rectangle height, and D also uses it in the offset it hands to the owner.
        /// </summary>
        public XP L()
        {
            return (XP)CQ.dfs(this.barHeight * Stage.FixNoStretch);
        }

        /// <summary>
        /// Same layout as D, but with an explicit anchor and width instead of the owner's screen
        /// position and scale.
        /// </summary>
        public virtual void C(XP time, AQ position, XP width)
        {
            if (!this.E())
            {
                return;
            }
            // When the owner's D() is false, both markers are hidden by setting their alphas from
            // constants, and they keep their last rectangles.
            if (owner.D())
            {
                // fillWidth is width × fillRatio plus a constant, through CQ.dfs; when fillRatio
                // passes the XP.H test, CQ.C combines it with minFillWidth.
                XP fillWidth = (XP)CQ.dfs(width * fillRatio + (XP)VQ.cte(45352));
                if (XP.H(fillRatio, XP.D(VQ.cte(45356))))
                {
                    fillWidth = CQ.C(minFillWidth, fillWidth);
                }
                XP emptyWidth = width - fillWidth;
                XP height = this.L();
                // The rectangle runs horizontally from left to left + width, and vertically from
                // top to top + height, where top is cmv − height after CQ.dfs.
                XP left = (XP)CQ.dfs(position.cmu - width / (XP)VQ.C(45360));
                XP top = (XP)CQ.dfs(position.cmv - height);
                XP right = left + width;
                XP bottom = top + height;
                // Each strip is placed and shown only when its width passes the XP.H test;
                // otherwise only its alpha changes, to a constant, and its previous rectangle
                // stays.
                if (XP.H(fillWidth, XP.D(VQ.cte(45364))))
                {
                    this.foreground.Q(left, top, left + fillWidth, bottom);
                    this.foreground.Alpha = this.foregroundAlpha * this.opacity;
                }
                else
                {
                    this.foreground.Alpha = (XP)VQ.cte(45368);
                }
                if (XP.H(emptyWidth, XP.D(VQ.cte(45372))))
                {
                    // The background starts a constant gap after the foreground's right edge and
                    // ends at right, so the two strips together span the full width.
                    this.background.Q(left + fillWidth + (XP)VQ.C(45376), top, right, bottom);
                    this.background.Alpha = this.backgroundAlpha * this.opacity;
                }
                else
                {
                    this.background.Alpha = (XP)VQ.cte(45380);
                }
            }
            else
            {
                this.foreground.Alpha = (XP)VQ.cte(45384);
                this.background.Alpha = (XP)VQ.cte(45388);
            }
        }

        /// <summary>
        /// Example: scale 100 and fillRatio 0.3 give 30 before CQ.E, leaving emptyWidth = 100 −
        /// fillWidth for the background; unlike C, no constant is added to the product.
        /// </summary>
        public virtual void D(XP time)
        {
            if (!this.E())
            {
                return;
            }
            if (owner.D())
            {
                XP fillWidth = (XP)CQ.E(owner.GetScale() * this.fillRatio);
                if (XP.H(fillRatio, XP.D(VQ.cte(45392))))
                {
                    fillWidth = CQ.C(minFillWidth, fillWidth);
                }
                XP emptyWidth = owner.GetScale() - fillWidth;
                XP height = this.L();
                XP left;
                XP top;
                XP right;
                XP bottom;
                AQ position = owner.GetScreenPosition();
                left = (XP)CQ.dfs(position.cmu - owner.GetScale() / (XP)VQ.C(45396));
                top = (XP)CQ.dfs(owner.GetScreenPosition().cmv - height);
                right = left + owner.GetScale();
                bottom = top + height;
                if (XP.H(fillWidth, XP.D(VQ.cte(45400))))
                {
                    this.foreground.Q(left, top, left + fillWidth, bottom);
                    this.foreground.Alpha = this.foregroundAlpha * this.opacity;
                }
                else
                {
                    this.foreground.Alpha = (XP)VQ.cte(45404);
                }
                if (XP.H(emptyWidth, XP.D(VQ.cte(45408))))
                {
                    this.background.Q(left + fillWidth + (XP)VQ.C(45412), top, right, bottom);
                    this.background.Alpha = this.backgroundAlpha * this.opacity;
                }
                else
                {
                    this.background.Alpha = (XP)VQ.cte(45416);
                }
                // After drawing, the owner receives through set_D its screen position combined by
                // AQ.T with a vector whose second component is L() plus owner.E(), so what the
                // owner does next depends on this bar's height.
                owner.set_D(AQ.T(owner.GetScreenPosition(), new AQ((XP)VQ.cte(45420), this.L() + owner.E(), XP.D(VQ.cte(45424)))));
            }
            else
            {
                this.foreground.Alpha = (XP)VQ.cte(45428);
                this.background.Alpha = (XP)VQ.cte(45432);
            }
        }
    }
}
