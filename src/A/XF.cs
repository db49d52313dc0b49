/*
 * Abstract base for a mission panel. It keeps the picture array, the empty button textures and the
 * main font, and builds the mission bars through the overridable factory D. Subclasses build
 * picture buttons with F(EMissionsPanelPic, string) and can set BtnLeft and BtnRight through
 * protected setters. C places those two buttons relative to the background every frame without a
 * null check, so both must be set before the first C call. The panel title is chosen from the side
 * and the map number, and cvc applies it together with a bars refresh.
 */
using System;
using UnityEngine;
using System.Threading;
using System.Diagnostics;
using System.Xml.Serialization;
using Dbg = UnityEngine.Debug;
using Object = UnityEngine.Object;
using ThreadPriority = System.Threading.ThreadPriority;

namespace A
{
    public abstract class XF : BG
    {
        /// <summary>
        /// F indexes this array by (int)EMissionsPanelPic, so it needs an entry for every picture
        /// value passed there.
        /// </summary>
        protected readonly FastTexture[] afy;
        private readonly FastTexture[] buttonTextures;
        private readonly TO buttonFont;
        private ZD btnLeft = null;
        private ZD btnRight = null;
        private XJ missionBars = null;

        /// <summary>
        /// UQ.C(3527) is passed to the base as it is, not looked up through Texts as WF and YF do.
        /// cvc later replaces it with the map title.
        /// </summary>
        protected XF(Stage stage, CommonElements common, FastTexture[] pictures, FastTexture closeTexture, XJ.WJ barsStyle, int depth) : base(stage, common, XP.C(XP.D(VQ.C(16712)), Stage.FixNoStretch), XP.C(XP.D(VQ.C(16716)), Stage.FixNoStretch), UQ.C(3527), closeTexture, depth)
        {
            this.afy = pictures;
            this.buttonTextures = common.m_texBtnEmpty;
            this.buttonFont = common.FontMain;
            // D is virtual and called from this constructor, so an override runs before the
            // derived constructor body does. An override must not depend on fields that body
            // assigns.
            this.MissionBars = this.D(this.ahp, pictures, common.FontSmall, barsStyle, depth + VQ.C(16720));
            // Only HiddenPanelPos is assigned here; VisiblePanelPos is not set in this class.
            this.HiddenPanelPos = new ZP(XP.D(Stage.ScreenWidth * VQ.cte(16724)), XP.C(XP.D(VQ.C(16728)), Stage.FixY));
        }

        public ZD BtnLeft
        {
            get
            {
                return this.btnLeft;
            }
            protected set
            {
                this.btnLeft = value;
            }
        }

        public ZD BtnRight
        {
            get
            {
                return this.btnRight;
            }
            protected set
            {
                this.btnRight = value;
            }
        }

        public XJ MissionBars
        {
            get
            {
                return this.missionBars;
            }
            private set
            {
                this.missionBars = value;
            }
        }

        /// <summary>
        /// Default factory that forwards its arguments unchanged. Override it to supply a different
        /// XJ.
        /// </summary>
        protected virtual XJ D(Game a, FastTexture[] b, TO g, XJ.WJ r, int t)
        {
            return new XJ(a, b, g, r, t);
        }

        /// <summary>
        /// The button's picture comes from afy by enum index. Its depth is the background depth
        /// plus a constant, and its text is looked up through Texts by key b. It is registered in
        /// RelatedButtons before being returned, so the caller gets a button that is already
        /// tracked.
        /// </summary>
        protected ZD F(EMissionsPanelPic a, string b)
        {
            FastTexture picture = this.afy[(int)a];
            I button = new I(base.World, picture, this.buttonTextures, this.buttonFont, base.SharedState.Side);
            button.set_E(this.SpritePanelBackground.get_E() + VQ.C(16668));
            button.set_L(base.SharedState.Texts.C(b));
            button.set_L(XP.D(VQ.cte(16672)));
            ZD result = AE.C(button);
            this.RelatedButtons.C(result);
            return result;
        }

        /// <summary>
        /// The side equal to VQ.C(16676) gets the other-side titles, and every other side gets the
        /// default titles.
        /// </summary>
        public string F()
        {
            UM texts = base.SharedState.Texts;
            return ((int)base.SharedState.Side != VQ.C(16676)) ? this.GetDefaultSideTitle(texts) : this.GetOtherSideTitle(texts);
        }

        /// <summary>
        /// Both tables cover map numbers 0 to 19. For example, MapNumber 3 returns the text for
        /// UQ.C(11015), while 20 or -1 falls to default and yields string.Empty.
        /// </summary>
        private string GetDefaultSideTitle(UM texts)
        {
            switch (base.SharedState.MapNumber)
            {
                case 0:
                    return texts.C(UQ.C(10940));
                case 1:
                    return texts.C(UQ.C(10971));
                case 2:
                    return texts.C(UQ.C(10990));
                case 3:
                    return texts.C(UQ.C(11015));
                case 4:
                    return texts.C(UQ.C(11040));
                case 5:
                    return texts.C(UQ.C(11067));
                case 6:
                    return texts.C(UQ.C(11086));
                case 7:
                    return texts.C(UQ.C(11105));
                case 8:
                    return texts.C(UQ.C(11132));
                case 9:
                    return texts.C(UQ.C(11161));
                case 10:
                    return texts.C(UQ.C(11190));
                case 11:
                    return texts.C(UQ.C(11219));
                case 12:
                    return texts.C(UQ.C(11248));
                case 13:
                    return texts.C(UQ.C(11285));
                case 14:
                    return texts.C(UQ.C(11316));
                case 15:
                    return texts.C(UQ.C(11345));
                case 16:
                    return texts.C(UQ.C(11380));
                case 17:
                    return texts.C(UQ.C(11403));
                case 18:
                    return texts.C(UQ.C(11432));
                case 19:
                    return texts.C(UQ.C(11465));
                default:
                    return string.Empty;
            }
        }

        private string GetOtherSideTitle(UM texts)
        {
            switch (base.SharedState.MapNumber)
            {
                case 0:
                    return texts.C(UQ.C(11504));
                case 1:
                    return texts.C(UQ.C(11525));
                case 2:
                    return texts.C(UQ.C(11552));
                case 3:
                    return texts.C(UQ.C(11583));
                case 4:
                    return texts.C(UQ.C(11608));
                case 5:
                    return texts.C(UQ.C(11631));
                case 6:
                    return texts.C(UQ.C(11658));
                case 7:
                    return texts.C(UQ.C(11693));
                case 8:
                    return texts.C(UQ.C(11722));
                case 9:
                    return texts.C(UQ.C(11757));
                case 10:
                    return texts.C(UQ.C(11784));
                case 11:
                    return texts.C(UQ.C(11807));
                case 12:
                    return texts.C(UQ.C(11838));
                case 13:
                    return texts.C(UQ.C(11873));
                case 14:
                    return texts.C(UQ.C(11898));
                case 15:
                    return texts.C(UQ.C(11925));
                case 16:
                    return texts.C(UQ.C(11950));
                case 17:
                    return texts.C(UQ.C(11979));
                case 18:
                    return texts.C(UQ.C(12000));
                case 19:
                    return texts.C(UQ.C(12023));
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Recomputes the title from the current side and map number, then calls cyi on the bars.
        /// Here MissionBars is used without the null check that C makes.
        /// </summary>
        public void cvc()
        {
            this.set_F(this.F());
            this.MissionBars.cyi();
        }

        /// <summary>
        /// base.C runs first so base.get_F() holds this frame's value. The bars are updated only
        /// when present.
        /// </summary>
        public override void C(XP elapsed)
        {
            base.C(elapsed);
            if (this.MissionBars != null)
            {
                this.MissionBars.C(elapsed, base.get_F());
            }
            // Each side button's Y is built from the background's get_I, the button's own get_I
            // and a constant, so the buttons follow the background's size. X is a constant per
            // button. D is called on each button only after it has been placed.
            this.BtnLeft.C(ZP.L(base.get_F(), new ZP(XP.C(XP.D(VQ.cte(16680)), Stage.FixNoStretch), XP.E(XP.F(XP.C(this.SpritePanelBackground.get_I(), XP.D(VQ.cte(16684))), XP.C(this.BtnLeft.Entity.get_I(), XP.D(VQ.cte(16688)))), XP.C(XP.D(VQ.C(16692)), Stage.FixNoStretch)))));
            this.BtnLeft.D();
            this.BtnRight.C(ZP.L(base.get_F(), new ZP(XP.C(XP.D(VQ.cte(16696)), Stage.FixNoStretch), XP.E(XP.F(XP.C(this.SpritePanelBackground.get_I(), XP.D(VQ.cte(16700))), XP.C(this.BtnRight.Entity.get_I(), XP.D(VQ.cte(16704)))), XP.C(XP.D(VQ.C(16708)), Stage.FixNoStretch)))));
            this.BtnRight.D();
        }
    }
}
