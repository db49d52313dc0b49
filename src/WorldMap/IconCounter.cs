using UnityEngine;
using A;

namespace WorldMap
{
    /// <summary>
    /// A label, an icon and a count shown in a row.
    /// </summary>
    public sealed class IconCounter
    {
        /// <summary>
        /// The label text.
        /// </summary>
        private readonly WB Label;

        /// <summary>
        /// The icon.
        /// </summary>
        private readonly TB Icon;

        /// <summary>
        /// The count text.
        /// </summary>
        private readonly WB CountText;

        /// <summary>
        /// Whether it's visible or not.
        /// </summary>
        private bool visible;

        /// <summary>
        /// The position.
        /// </summary>
        private ZP position;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="world">World.</param>
        /// <param name="icon">Icon texture.</param>
        /// <param name="font">Font.</param>
        /// <param name="color">Text colour.</param>
        /// <param name="count">Count.</param>
        /// <param name="layer">Layer.</param>
        public IconCounter(DC world, FastTexture icon, TO font, Color color, int count, int layer)
        {
            // Visibility is set directly, not through Visible, so the alphas stay at their
            // defaults until the property is first set.
            visible = VQ.C(9788) != 0;

            Label = world.Hud.C();
            Label.set_L(font);
            Label.set_L(UQ.C(3722));
            Label.Q();
            Label.set_E(layer);
            Label.set_G(XP.D(VQ.cte(9792)));
            Label.set_F(color);

            Icon = world.LabelPool.C();
            Icon.set_L(icon);
            Icon.N();
            Icon.set_E(layer);
            Icon.set_G(XP.D(VQ.cte(9796)));

            CountText = world.Hud.C();
            CountText.set_L(font);
            CountText.set_L(count.ToString());
            CountText.Q();
            CountText.set_E(layer);
            CountText.set_G(XP.D(VQ.cte(9800)));
            CountText.set_F(color);

            // The Position setter is used so the three elements are laid out at creation.
            Position = ZP.D(new Vector2((float) (Stage.ScreenWidth / VQ.C(9804)),
                (float) (Stage.ScreenHeight / VQ.C(9808))));
        }

        /// <summary>
        /// Gets or sets the icon scale.
        /// </summary>
        public XP IconScale
        {
            get { return Icon.get_G(); }
            set { Icon.set_G(value); }
        }

        /// <summary>
        /// Gets or sets the visibility.
        /// </summary>
        public bool Visible
        {
            get { return visible; }

            set
            {
                visible = value;
                // Visibility is applied through alpha on all three elements rather than by
                // removing them.
                XP alpha = XP.D(!value ? VQ.C(9756) : VQ.C(9752));
                Label.set_C(alpha);
                Icon.set_C(alpha);
                CountText.set_C(alpha);
            }
        }

        /// <summary>
        /// Gets or sets the position and lays out the elements around it.
        /// </summary>
        public ZP Position
        {
            get { return position; }

            set
            {
                position = value;

                XP spacing = XP.C(XP.D(VQ.cte(9760)), Stage.FixNoStretch);
                XP labelWidth = XP.C(Label.get_H(), Label.get_G());
                XP iconWidth = XP.C(Icon.get_H(), Icon.get_G());
                XP countWidth = XP.C(CountText.get_H(), CountText.get_G());
                // The total row width is label + spacing + icon + spacing + count; the elements
                // are offset from this total so the row is centred on the position.
                XP totalWidth = XP.E(XP.E(XP.E(XP.E(labelWidth, spacing), iconWidth), spacing), countWidth);

                Label.set_D(ZP.L(position,
                    new ZP(XP.D(XP.F(labelWidth, totalWidth), XP.D(VQ.C(9764))), XP.D(VQ.C(9768)))));
                // The icon's horizontal offset depends on the label and count widths, so uneven
                // text lengths shift it off centre.
                Icon.set_D(ZP.L(position,
                    new ZP(XP.D(XP.F(labelWidth, countWidth), XP.D(VQ.C(9772))),
                        XP.C(XP.D(VQ.C(9776)), Stage.FixNoStretch))));
                CountText.set_D(ZP.L(position,
                    new ZP(XP.D(XP.F(totalWidth, countWidth), XP.D(VQ.C(9780))), XP.D(VQ.C(9784)))));
            }
        }

        // The social login panel (WF) sets IconScale, Visible and Position all as C.

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(XP value)
        {
            IconScale = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(bool value)
        {
            Visible = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(ZP value)
        {
            Position = value;
        }
    }
}
