/*
 * Shows an integer count as a text label taken from the battle HUD, with an optional icon to its
 * left. Count writes new text only when the value changes, and a rise can restart a zoom
 * animation. G(elapsed), called each frame, applies the flash when count equals maxValue, applies
 * the zoom scale and then re-places the icon. Show and Hide write the label and icon alpha
 * directly. The alias properties forward to the main ones, so setting Scale goes through BaseScale
 * and refreshes the zoom at once.
 */
namespace A
{
    public sealed class LI
    {
        /// <summary>
        /// The label's colour follows the player's side. No text is written here: the label gets
        /// text only when Count changes from its starting value or when C or D run. The closing G
        /// call applies the starting alpha and scale before the first frame.
        /// </summary>
        public LI(Battle battle, int depth)
        {
            this.count = VQ.C(29984);
            this.flashTimer = new OM(OM.bwp);
            this.zoomTimer = new OM(OM.bwq);
            this.maxZoom = Global.Consts.UI.CountText.MaxZoom.Default;
            this.baseScale = XP.D(VQ.cte(29988));
            this.maxValue = VQ.C(29992);
            this.label = battle.Game.World.Hud.C();
            this.label.set_L(battle.CommonElements.FontResources);
            this.label.set_F(((int)battle.Game.SharedState.Side != VQ.C(29996)) ? Global.Consts.UI.FontColour.DefaultChaos : Global.Consts.UI.FontColour.DefaultOrder);
            this.label.set_E(depth);
            this.G(XP.D(A.VQ.cte(30000)));
        }

        public WB Label
        {
            get
            {
                return this.label;
            }
        }

        public XP MaxZoom
        {
            get
            {
                return this.maxZoom;
            }
            set
            {
                this.maxZoom = value;
            }
        }

        public XP BaseScale
        {
            get
            {
                return this.baseScale;
            }
            set
            {
                this.baseScale = value;
                // Advancing the zoom by a fixed elapsed value re-applies baseScale at once instead
                // of waiting for the next G call.
                this.UpdateZoom(XP.D(A.VQ.cte(29948)));
            }
        }

        public bool ZoomOnIncrease
        {
            get
            {
                return this.zoomOnIncrease;
            }
            set
            {
                this.zoomOnIncrease = value;
            }
        }

        public int MaxValue
        {
            get
            {
                return this.maxValue;
            }
            set
            {
                this.maxValue = value;
            }
        }

        public int Count
        {
            get
            {
                return this.count;
            }
            set
            {
                bool flag = this.count != value;
                if (flag)
                {
                    // Only a rise restarts the zoom, and only with zoomOnIncrease set. A drop
                    // restarts nothing, and an unchanged value writes no text either.
                    bool flag2 = value > this.count && this.zoomOnIncrease;
                    if (flag2)
                    {
                        this.F();
                    }
                    this.count = value;
                    this.label.set_L(value.ToString());
                    this.E();
                }
            }
        }

        public void C()
        {
            // C writes a fixed string when the text is empty or fails a one-character check at a
            // fixed index. D writes Count back when the text is long enough and passes a similar
            // check. Neither touches count itself.
            bool flag = this.label.Text.Length == 0 || this.label.Text[A.VQ.C(29952)] != A.VQ.C(29956);
            if (flag)
            {
                this.label.set_L(A.UQ.C(3719));
                this.E();
            }
        }

        public void D()
        {
            bool flag = this.label.Text.Length > A.VQ.C(29960) && this.label.Text[A.VQ.C(29964)] == A.VQ.C(29968);
            if (flag)
            {
                this.label.set_L(this.Count.ToString());
                this.E();
            }
        }

        public void E()
        {
            this.label.Q();
        }

        public void F()
        {
            // The zoom timer is built from OM.bwq but is reset here to OM.bwp, the value the flash
            // timer starts from.
            this.zoomTimer.set_C(OM.bwp);
        }

        public ZP Position
        {
            set
            {
                // The icon is re-placed right after the label moves, because its x depends on the
                // label's position.
                this.label.set_D(value);
                this.PlaceIcon();
            }
        }

        public WB ResourceText
        {
            get
            {
                return this.Label;
            }
        }

        public XP Zoom
        {
            get
            {
                return this.MaxZoom;
            }
            set
            {
                this.MaxZoom = value;
            }
        }

        public XP Scale
        {
            get
            {
                return this.BaseScale;
            }
            set
            {
                this.BaseScale = value;
            }
        }

        public ZP ScreenPos
        {
            set
            {
                this.Position = value;
            }
        }

        private void UpdateFlash(XP elapsed)
        {
            // A hidden counter keeps the zero alpha Hide gave it.
            if (!this.shown)
            {
                return;
            }
            // Flashing happens only while count equals maxValue exactly. Any other count gets the
            // same fixed alpha that Show writes.
            bool flag = this.maxValue == this.count;
            if (flag)
            {
                this.flashTimer.dal(elapsed, Global.Consts.Battle.Resources.MaxLimit.FlashDuration);
                XP x = CQ.G(XP.C(this.flashTimer.get_C(), CQ.cnb));
                this.label.set_C(CQ.F(Global.Consts.Battle.Resources.MaxLimit.FlashMinAlpha, XP.D((float)A.VQ.cte(29972)), x));
            }
            else
            {
                this.label.set_C(XP.D((float)A.VQ.cte(29976)));
            }
        }

        private void UpdateZoom(XP elapsed)
        {
            // The label's scale is baseScale combined through XP.C with what CQ.F makes of a fixed
            // value, maxZoom and the zoom timer's reading. A change to maxZoom takes effect on the
            // next call.
            this.zoomTimer.E(elapsed, Global.Consts.UI.CountText.ZoomAnimationDuration);
            this.label.set_G(XP.C(this.baseScale, CQ.F(XP.D((float)A.VQ.cte(29980)), this.maxZoom, CQ.G(XP.C(this.zoomTimer.get_C(), CQ.cnb)))));
        }

        public void G(XP elapsed)
        {
            // Zoom must run before PlaceIcon, which reads the label's scale to work out the icon's
            // offset.
            this.UpdateFlash(elapsed);
            this.UpdateZoom(elapsed);
            this.PlaceIcon();
        }

        private int count;

        private WB label;

        private OM flashTimer;

        private OM zoomTimer;

        private XP maxZoom;

        private XP baseScale;

        private bool zoomOnIncrease;

        private int maxValue;

        // GameplayGUI's names: the counter is shown or hidden by its label's alpha;
        // UpdateFlash leaves a hidden counter alone.
        private bool shown = true;

        public void Show()
        {
            this.shown = true;
            this.label.set_C(XP.D(VQ.cte(29976)));
            if (this.icon != null)
            {
                this.icon.Alpha = XP.D(VQ.cte(29976));
            }
        }

        public void Hide()
        {
            this.shown = false;
            this.label.set_C(XP.D(0));
            if (this.icon != null)
            {
                this.icon.Alpha = XP.D(0);
            }
        }

        public bool TextShown
        {
            get { return this.shown; }
            set { if (value) this.Show(); else this.Hide(); }
        }

        // GameplayGUI's Icon: the resource's picture, drawn at the label's depth
        // just left of the count. The sprite comes from the label's world on first use and is
        // placed again whenever the label moves or is zoomed.
        private TB icon;

        public FastTexture Icon
        {
            get
            {
                return this.icon == null ? null : this.icon.Texture;
            }
            set
            {
                if (this.icon == null)
                {
                    // The icon is taken from the label's own world pool once and then reused.
                    // Later sets only swap the texture, reset its size and move it.
                    this.icon = this.label.World.LabelPool.Acquire();
                    this.icon.Order = this.label.Order;
                }
                this.icon.Texture = value;
                this.icon.ResetSizeUniform();
                this.PlaceIcon();
            }
        }

        private void PlaceIcon()
        {
            if (this.icon == null)
            {
                return;
            }
            // With XP.C(label.Width, label.Scale) at 60 and icon.Width at 20, halfWidths is (60 +
            // 20) / 2 = 40. The icon's x then sits 40 left of the label's x, at the same y.
            XP halfWidths = (XP.C(this.label.Width, this.label.Scale) + this.icon.Width) / (XP)2;
            this.icon.Position = new ZP(this.label.Position.cmr - halfWidths, this.label.Position.cms);
        }
    }
}
