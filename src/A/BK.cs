/*
 * Builds one screen-sized background texture per AK level from source textures, then drives two
 * display elements: a basic overlay given Color.black and a level background. CreateBackgrounds
 * must run before LoadBackgrounds, which gets both elements from world.MarkerPool and
 * world.LabelPool and gives the background one of the prepared textures. SetCurrentLevel and
 * UnsetCurrentLevel swap that texture. cym applies alphas from the shared fields highlight,
 * visible, fader and slideShow. IsCampaign and SetCurrentLevel recompute highlight through
 * UpdateHighlight, and setting Visible to false makes cym skip its updates until Visible is true
 * again.
 */
using UnityEngine;

namespace A
{
    public sealed partial class BK
    {
        /// <summary>
        /// Filled by CreateBackgrounds and indexed by the int value of an AK level; its length
        /// comes from a VQ constant, so every level read must stay below it.
        /// </summary>
        protected FastTexture[] backgrounds;
        /// <summary>
        /// Assigned only in LoadBackgrounds; BaseOverlayAlpha reads it, so that call must come
        /// before any cym that reaches the basic overlay.
        /// </summary>
        protected JJ fader;
        /// <summary>
        /// Written only by UpdateHighlight; cym turns it into the background's alpha, 1 or 0.
        /// </summary>
        protected bool highlight;
        protected bool isCampaign;

        protected AK currentLevel;
		
        protected TB background;
        protected MB basicOverlay;

        /// <summary>
        /// Null until the SlideShow setter or set_C(OM) assigns it; cym uses ComputeOverlayAlpha
        /// instead of BaseOverlayAlpha only while this is non-null.
        /// </summary>
        protected OM slideShow;
		
        protected XP slideShowFadeDuration;
        protected bool inComponent;

        /// <summary>
        /// Starting values come from VQ constants: currentLevel is one cast to AK, and inComponent
        /// is true for any non-zero constant.
        /// </summary>
        public BK()
        {
            backgrounds = new FastTexture[VQ.C(44836)];
            currentLevel = (AK)VQ.C(44840);
            slideShowFadeDuration = XP.D(VQ.cte(44844));
            inComponent = VQ.C(44848) != 0;
        }

        #region Properties
        public bool Highlight { get { return highlight; } }

        /// <summary>
        /// In campaign mode highlight comes from a constant alone. Otherwise the new value is
        /// derived from the current Highlight compared with two constants, so the result depends on
        /// the previous state. cym must run afterwards for the change to reach the background.
        /// </summary>
        protected void UpdateHighlight()
        {
            highlight = isCampaign ?
                VQ.C(44516) != 0 :
                ((Highlight ? 1 : 0) == VQ.C(44508) ? 1 : 0) == VQ.C(44512);
        }

        public bool IsCampaign
        {
            get { return isCampaign; }
            set
            {
                isCampaign = value;
                // UpdateHighlight runs on every assignment, even when the value is unchanged; it
                // doesn't call cym, so the background alpha follows only on the next cym.
                UpdateHighlight();
            }
        }

        public AK CurrentLevel { get { return currentLevel; } }

        public MB BasicOverlay { get { return basicOverlay; } }

        public OM SlideShow
        {
            get { return slideShow; }
            set { slideShow = value; }
        }

        public XP SlideShowFadeDuration
        {
            get { return slideShowFadeDuration; }
            set { slideShowFadeDuration = value; }
        }

        public bool InComponent
        {
            get { return inComponent; }
            set { inComponent = value; }
        }
        #endregion

        #region Backgrounds
        /// <summary>
        /// Renders source into a texture of Stage.ScreenWidth and ScreenHeight divided by factor. A
        /// first pass writes fill, then the target rectangle derived from area is sampled from
        /// source by integer index scaling in both directions.
        /// </summary>
        protected Texture2D CreateBackground(Texture2D source, ZP offset, bool stretch,
            Color32 fill)
        {
            int factor = VQ.C(44520);
            ZP size = new ZP(
                XP.D(source.width / factor),
                XP.D(source.height / factor));
            // Width always uses Stage.FixX; stretch chooses between Stage.FixY and
            // Stage.FixNoStretch for height, the same rule CreateBackgrounds applies to offset.
            if (stretch == false)
            { size = new ZP(XP.C(size.cmr, Stage.FixX), XP.C(size.cms, Stage.FixNoStretch)); }
            else
            { size = new ZP(XP.C(size.cmr, Stage.FixX), XP.C(size.cms, Stage.FixY)); }

            // area takes its position from offset combined with factor, and its size from the
            // adjusted source size.
            YP area = new YP
            (
                XP.D(offset.cmr, XP.D(factor)),
                XP.D(offset.cms, XP.D(factor)),
                size.cmr,
                size.cms
            );

            Texture2D result = new Texture2D
            (
                Stage.ScreenWidth / factor,
                Stage.ScreenHeight / factor,
                (TextureFormat)VQ.C(44524), VQ.C(44528) != 0
            );
            // Both arrays follow Unity's Color32 layout, bottom row first; the result is edited in
            // memory and written back once with SetPixels32.
            Color32[] pixels = result.GetPixels32();
            Color32[] sourcePixels = source.GetPixels32();

            int count;
            int index;
            for (count = pixels.Length, index = VQ.C(44532); index < count;
                index += VQ.C(44536)) { pixels[index] = fill; }

            // top, bottom, left and right mark the target rectangle from area's edges and the
            // texture's own size; columns and rows are its spans and serve as divisors in the
            // sampling loops below.
            int top = CQ.D(CQ.C(XP.D(VQ.C(44540)), area.get_E()));
            int bottom = CQ.dfs(CQ.D(XP.D(result.height - VQ.C(44544)), area.get_F()));
            int left = CQ.D(CQ.C(XP.D(VQ.C(44548)), area.get_C()));
            int right = CQ.dfs(CQ.D(XP.D(result.width - VQ.C(44552)), area.get_D()));

            int columns = right - left;
            int rows = bottom - top;

            int stride = result.width;
            // Target rows are taken as lastRow - row, which turns the top-down row counter into
            // Unity's bottom-first row order.
            int lastRow = result.height - VQ.C(44556);

            // The target's top and bottom edges are mapped back into source rows relative to area,
            // then passed twice through CQ.E with values from constants and source.height; left
            // and right get the same treatment with source.width.
            int sourceTop = CQ.E(CQ.E(
                XP.C(
                    XP.D(XP.F(area.F, XP.F(XP.D(top), area.get_E())), area.F),
                    XP.D(source.height)),
                XP.D(VQ.C(44560)),
                XP.D(source.height - VQ.C(44564))));
            int sourceBottom = CQ.E(CQ.E(
                XP.C(
                    XP.D(XP.F(area.F, XP.F(XP.D(bottom), area.get_E())), area.F),
                    XP.D(source.height)),
                XP.D(VQ.C(44568)),
                XP.D(source.height - VQ.C(44572))));
            int sourceRows = sourceBottom - sourceTop;

            int sourceLeft = CQ.E(CQ.E(
                XP.C(
                    XP.D(XP.F(XP.D(left), area.get_C()), area.E),
                    XP.D(source.width)),
                XP.D(VQ.C(44576)),
                XP.D(source.width - VQ.C(44580))));
            int sourceRight = CQ.E(CQ.E(
                XP.C(
                    XP.D(XP.F(XP.D(right), area.get_C()), area.E),
                    XP.D(source.width)),
                XP.D(VQ.C(44584)),
                XP.D(source.width - VQ.C(44588))));

            // Each row maps row - top from rows onto sourceRows: with top 10, rows 100, sourceTop
            // 0 and sourceRows 50, row 60 reads source row 0 + 50 * 50 / 100 = 25.
            for (int row = top; row <= bottom; row += VQ.C(44604))
            {
                int target = (lastRow - row) * stride + left;
                int sourceRow = (sourceTop + sourceRows * (row - top) / rows) * source.width;
                int rowStart = sourceRow + sourceLeft;
                int rowEnd = sourceRow + sourceRight;
                int rowSpan = rowEnd - rowStart;
                for (int column = VQ.C(44592); column <= columns;
                    column += VQ.C(44600))
                {
                    // Columns scale the same way inside rowStart to rowEnd: with rowSpan 40 and
                    // columns 80, column 20 reads rowStart + 40 * 20 / 80 = rowStart + 10.
                    int sourceIndex = rowStart + rowSpan * column / columns;
                    // A source pixel whose alpha is at least the target's current alpha (fill
                    // where the first pass wrote) becomes fill; a more transparent one is copied
                    // over.
                    pixels[target] = sourcePixels[sourceIndex].a >= pixels[target].a ?
                        fill : sourcePixels[sourceIndex];

                    target += VQ.C(44596);
                }
            }

            // Apply uploads the edited pixels; without it the texture would not show the changes
            // made with SetPixels32.
            result.SetPixels32(pixels);
            result.Apply();
            return result;
        }

        /// <summary>
        /// sources is indexed by the same level as backgrounds, so it must have an entry for every
        /// level the loop visits.
        /// </summary>
        public void CreateBackgrounds(Texture2D[] sources)
        {
            // offset, stretch and fill persist across passes; each case sets offset and stretch
            // for its own level, and a level with no case reuses what the previous pass left.
            ZP offset = ZP.D(Vector2.zero);
            Color32 fill = new Color32((byte)VQ.C(44608), (byte)VQ.C(44612),
                (byte)VQ.C(44616), (byte)VQ.C(44620));
            bool stretch = VQ.C(44624) != 0;
            // Level values run between two constants; each is cast to AK for the switch and also
            // used as the index into sources and backgrounds.
            for (int level = VQ.C(44628); level < VQ.C(44768); level += VQ.C(44764))
            {
                switch ((AK)level)
                {
                    case AK.E:
                        offset = new ZP(XP.D(VQ.C(44632)), XP.D(VQ.C(44636)));
                        stretch = VQ.C(44640) != 0;
                        break;
                    case AK.F:
                        offset = new ZP(XP.D(VQ.C(44644)), XP.D(VQ.C(44648)));
                        stretch = VQ.C(44652) != 0;
                        break;
                    case AK.G:
                        offset = new ZP(XP.D(VQ.C(44656)), XP.D(VQ.C(44660)));
                        stretch = VQ.C(44664) != 0;
                        break;
                    case AK.H:
                        offset = new ZP(XP.D(VQ.C(44668)), XP.D(VQ.C(44672)));
                        stretch = VQ.C(44676) != 0;
                        break;
                    case AK.I:
                        offset = new ZP(XP.D(VQ.C(44680)), XP.D(VQ.C(44684)));
                        stretch = VQ.C(44688) != 0;
                        break;
                    case AK.J:
                        offset = new ZP(XP.D(VQ.C(44692)), XP.D(VQ.C(44696)));
                        stretch = VQ.C(44700) != 0;
                        break;
                    case AK.K:
                        offset = new ZP(XP.D(VQ.C(44704)), XP.D(VQ.C(44708)));
                        stretch = VQ.C(44712) != 0;
                        break;
                    case AK.L:
                        offset = new ZP(XP.D(VQ.C(44716)), XP.D(VQ.C(44720)));
                        stretch = VQ.C(44724) != 0;
                        break;
                    case AK.M:
                        {
                            // AK.M's vertical offset is not a plain constant: it is built from
                            // height and from Stage.FixY and Stage.FixX, so it depends on the
                            // screen's fix values.
                            XP height = XP.D(VQ.C(44728));
                            offset = new ZP(XP.D(VQ.C(44732)),
                                XP.E(XP.D(VQ.C(44736)),
                                    XP.C(XP.F(XP.D(Stage.FixY, Stage.FixX), XP.D(VQ.C(44740))), height)));
                            stretch = VQ.C(44744) != 0;
                            break;
                        }
                    case AK.N:
                        offset = new ZP(XP.D(VQ.C(44748)), XP.D(VQ.C(44752)));
                        stretch = VQ.C(44756) != 0;
                        break;
                }

                // Scaling offset with the stretch rule of CreateBackground keeps it in the same
                // units as the size computed there.
                offset = (stretch == false) ?
                    new ZP(XP.C(offset.cmr, Stage.FixX), XP.C(offset.cms, Stage.FixNoStretch)) :
                    new ZP(XP.C(offset.cmr, Stage.FixX), XP.C(offset.cms, Stage.FixY));

                backgrounds[level] = new FastTexture(CreateBackground(sources[level], offset, stretch, fill),
				    VQ.cte(44760));
            }
        }

        /// <summary>
        /// alphaSource becomes fader for BaseOverlayAlpha. basicOverlay is always created.
        /// background is created only when withBackground is true and otherwise stays null, which
        /// IsShown, Visible and cym check for. Both elements get the same depth.
        /// </summary>
        public void LoadBackgrounds(DC world, JJ alphaSource, bool withBackground, int depth)
        {
            fader = alphaSource;

            basicOverlay = world.MarkerPool.C();
            basicOverlay.set_F(Color.black);
            basicOverlay.R();
            basicOverlay.set_E(depth);
            basicOverlay.set_C(XP.D(VQ.cte(44772)));

            if (withBackground)
            {
                background = world.LabelPool.C();
                // CreateBackgrounds must already have filled this slot; until then backgrounds
                // holds only nulls.
                background.set_L(backgrounds[VQ.C(44776)]);
                background.R();
                background.set_D(new ZP(
                    XP.D(Stage.ScreenWidth / VQ.C(44780)),
                    XP.D(Stage.ScreenHeight / VQ.C(44784))
                ));
                background.set_E(depth);
                background.set_C(XP.D(VQ.cte(44788)));
            }
        }

        /// <summary>
        /// Order matters: the texture is swapped, highlight is recomputed, and then cym applies
        /// alphas using the new highlight.
        /// </summary>
        public void SetCurrentLevel(AK level)
        {
            currentLevel = level;

            int clevel = (int)level;
            // Levels under the threshold read no slot and get a null texture; AK's members C (-2)
            // and D (-1) could not index backgrounds.
            FastTexture texture = (clevel < VQ.C(44792)) ?
               null :
               backgrounds[clevel];

            background.set_L(texture);
            UpdateHighlight();
            cym();
        }

        /// <summary>
        /// currentLevel gets a constant and the texture is cleared, so IsShown turns false;
        /// highlight and alphas stay as they were.
        /// </summary>
        public void UnsetCurrentLevel()
        {
            currentLevel = (AK)VQ.C(44796);
            background.set_L(null);
        }

        // Names BattleIntro and Tutorial use.
        public void Show(AK level)
        {
            SetCurrentLevel(level);
        }

        public void Hide()
        {
            UnsetCurrentLevel();
        }

        /// <summary>
        /// Set by the battle intro while the overlay must swallow touches.
        /// </summary>
        public bool BlocksInput { get; set; }

        // Battle's names (accessor style of A/OD.cs): the end of a battle hands its fade timer and
        // duration to the overlay.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(OM value) { SlideShow = value; }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_C(XP value) { SlideShowFadeDuration = value; }
        #endregion

        /// <summary>
        /// Reads slideShow without a null check, so it relies on cym's non-null branch. The result
        /// combines BaseOverlayAlpha, a term from slideShow.get_D() passed through CQ.E with a
        /// constant, and SlideShowFadeDuration.
        /// </summary>
        protected XP ComputeOverlayAlpha()
        {
            XP slideShowPart = XP.F(XP.D(VQ.C(44800)),
                CQ.E(slideShow.get_D(), XP.D(VQ.cte(44804))));
            XP alpha = XP.C(XP.C(BaseOverlayAlpha(), slideShowPart), SlideShowFadeDuration);
            return alpha;
        }

        /// <summary>
        /// Reads fader, so LoadBackgrounds must have run; the value combines
        /// Global.Consts.Tutorial.BasicOverlayAlpha with fader.get_C() and a constant.
        /// </summary>
        protected XP BaseOverlayAlpha()
        {
            XP brightness = fader.get_C();
            return XP.D(
                XP.E(Global.Consts.Tutorial.BasicOverlayAlpha, brightness),
                XP.D(VQ.cte(44808)));
        }

        /// <summary>
        /// Each member's int value is what CreateBackgrounds and SetCurrentLevel use as an array
        /// index; C and D are negative and the rest run from 0 to 10.
        /// </summary>
        public enum AK : int
        {
            C = -2,
            D = -1,
            E = 0,
            F = 1,
            G = 2,
            H = 3,
            I = 4,
            J = 5,
            K = 6,
            L = 7,
            M = 8,
            N = 9,
            O = 10,
        }

        // Names BattleIntro, Tutorial and GameplayGUI use: the level shown and
        // whether one is shown; GameplayGUI hides the whole overlay while the unlock panel is up.
        public AK Level { get { return CurrentLevel; } }
        public AK CurrentArea { get { return CurrentLevel; } }
        /// <summary>
        /// True while background exists and holds a texture: LoadBackgrounds with withBackground
        /// gives it one, SetCurrentLevel may replace it with null, and UnsetCurrentLevel always
        /// clears it.
        /// </summary>
        public bool IsShown { get { return background != null && background.Texture != null; } }

        /// <summary>
        /// Starts true, so cym updates alphas before anything sets Visible.
        /// </summary>
        protected bool visible = true;

        /// <summary>
        /// Hiding clears the background and basic overlay alphas; showing leaves them to the
        /// per-frame alpha update (cym, ComputeOverlayAlpha).
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (!visible)
                {
                    if (background != null)
                    {
                        background.Alpha = 0;
                    }
                    if (basicOverlay != null)
                    {
                        basicOverlay.Alpha = 0;
                    }
                }
            }
        }

        // Battle's names. Its bool flags in declaration order are Highlight (C),
        // IsCampaign (D), InComponent (E), as the OM and XP set_C above follow theirs; Battle sets
        // D when it pauses, resumes and ends.
        [System.Runtime.CompilerServices.SpecialName]
        public void set_D(bool value) { IsCampaign = value; }

        /// <summary>
        /// The per-frame alpha update: while visible, the basic overlay takes the faded darkness of
        /// ComputeOverlayAlpha (BaseOverlayAlpha until the end of the battle hands over its fade
        /// timer), and the highlight background shows at full alpha while Highlight holds.
        /// </summary>
        public void cym()
        {
            // The early return keeps the zero alphas set by Visible until Visible is true and cym
            // runs again.
            if (!visible)
            {
                return;
            }

            if (basicOverlay != null)
            {
                // The choice is made on each call, so the overlay switches formula on the first
                // cym after slideShow is assigned.
                basicOverlay.Alpha = slideShow != null ? ComputeOverlayAlpha() : BaseOverlayAlpha();
            }

            if (background != null)
            {
                // The background has no fade: it is fully shown while highlight holds and fully
                // hidden otherwise.
                background.Alpha = XP.D(highlight ? 1f : 0f);
            }
        }
    }
}
