/*
 * Lays a string out as lines of text boxes borrowed from the world's text pool, then positions,
 * colours and fades them as a group. Set wraps the contents by measured word width and fetches one
 * box per line through NewPool. It then calls RecalcDrawPos, which places each box at ClipRect
 * plus HorizAlign and Vert. Style values are stored so that boxes from later Sets receive them,
 * and the setters also push them to the current boxes. DrawScale, HorizAlign, Vert, LineAlpha and
 * RecalcClip are virtual hooks that a subclass can change. The setters and RecalcDrawPos walk the
 * boxes, so Set must run before them.
 */
using System;
using A;
using UnityEngine;
using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// An object to render multiple WhiteBoxes into lines of text on the screen.
    /// </summary>
    public class Text
    {
        public Text(DC world, TO tightText, XP fontScale, int layer, EHorizontalAlignment horizontalAlignment = EHorizontalAlignment.Center)
        {
            this.world = world;
            font = tightText;
            FontScale = fontScale;
            alignment = horizontalAlignment;
            this.layer = layer;
            // Field initializers run before the constructor body, so this value replaces the
            // initializer's.
            textHeight = (XP)VQ.cte(1848);
        }

        public int Lines
        {
            // 0 before the first Set.
            get { return boxes == null ? 0 : boxes.Length; }
        }

        public XP FontScale
        {
            get { return fontScale; }
            private set { fontScale = value; }
        }

        public XP TextHeight
        {
            get { return textHeight; }
            set
            {
                // Only a real change repositions the lines, and that needs boxes to exist.
                if (textHeight != value)
                {
                    textHeight = value;
                    RecalcDrawPos();
                }
            }
        }

        protected XP DrawTextHeight
        {
            // Every box's drawn size.
            get { return textHeight * FontScale; }
        }

        public XP LineGap
        {
            get { return lineGap; }
            // This does not reposition anything; the new gap applies at the next RecalcDrawPos.
            set { lineGap = value; }
        }

        public ZP Pos
        {
            get { return area; }
            private set
            {
                area = value;
                // Setting Pos calls this hook every time; ScrollText uses it to size its bar.
                RecalcClip();
            }
        }

        protected virtual ZP DrawScale
        {
            // By default, the wrap width is the area's cmr.
            get { return Pos; }
        }

        public ZP ClipRect
        {
            get { return clip; }
            set
            {
                if (clip.cmr != value.cmr || clip.cms != value.cms)
                {
                    clip = value;
                    RecalcDrawPos();
                }
            }
        }

        protected XP LineStep
        {
            // With lineHeight 20, TextHeight 1, FontScale 0.5, LineGap 1.2 and FixNoStretch 1,
            // this gives 20 × 0.5 × 1.2 = 12. lineHeight is 0 until Set measures it.
            get { return lineHeight * DrawTextHeight * LineGap * Stage.FixNoStretch; }
        }

        /// <summary>
        /// Recalculate the transforms of the child objects
        /// </summary>
        protected virtual void RecalcClip()
        {
        }

        /// <summary>The tutorial's name for Set(contents).</summary>
        public void SetText(string contents)
        {
            Set(contents);
        }

        public void Set(string contents)
        {
            // Keeps the current clip and area.
            Set(ClipRect, Pos, contents);
        }

        public void Set(ZP clipPos, ZP pos, string contents)
        {
            // Pos goes through its setter to reach RecalcClip. clip is written directly so the
            // ClipRect setter does not reposition the old boxes that are about to be returned.
            Pos = pos;
            clip = clipPos;
            // Old boxes go back to the pool before the new ones are fetched.
            Clear();

            // Split into lines
            List<string> splits = Split(contents, font, DrawScale.cmr);

            // Resize the arrays
            boxes = NewPool(splits.Count, layer);

            XP width;
            // Only the height of "1" is kept, as the shared line height behind LineStep.
            font.C(
                out width,
                out lineHeight,
                "1");

            for (int i = 0; i < splits.Count; ++i)
            {
                boxes[i].Txt = splits[i];
                boxes[i].Q();
            }

            // Runs after every Txt is set, because HorizAlign reads each box's Width.
            RecalcDrawPos();
        }

        private WB[] NewPool(int count, int layer)
        {
            var ret = new WB[count];

            for (int i = 0; i < count; ++i) {
                ret[i] = world.TextBoxes.C();

                ret[i].TightText = font;
                ret[i].Layer = layer;
                ret[i].Colour = colour;
                // Set passes this.layer, so both writes give the same layer.
                ret[i].Layer = this.layer;
                ret[i].Lightness = lightness;
                ret[i].Alpha = alpha;
                ret[i].Txt = string.Empty;
                // Matches DrawTextHeight.
                ret[i].Size = textHeight * FontScale;
            }

            return ret;
        }

        public void Clear()
        {
            // Return back components
            if (boxes != null)
            {
                foreach (var box in boxes)
                {
                    world.TextBoxes.C(box);
                }

                // An empty array, so a second Clear returns nothing and the setters loop over
                // nothing.
                boxes = new WB[0];
            }
        }

        public void SetLightness(XP value)
        {
            // Stored so that boxes from later Sets start with it.
            lightness = value;

            foreach (var box in boxes)
            {
                box.Lightness = value;
            }
        }

        protected void RecalcDrawPos()
        {
            for (int i = 0; i < boxes.Length; ++i)
            {
                var box = boxes[i];

                var baseX = HorizAlign(box);
                var baseY = Vert(i);

                var basePos = new ZP(baseX, baseY);

                // ClipRect is the origin, and each box adds its own alignment and line offsets.
                box.Pos = ClipRect + basePos;
                // Rewritten here so a TextHeight change reaches every box.
                box.Size = DrawTextHeight;
            }
        }

        protected virtual XP HorizAlign(WB wb)
        {
            switch (alignment)
            {
                case EHorizontalAlignment.Center:
                    // Center and Justified shift by a fraction of the drawn width; any other
                    // alignment adds nothing.
                    return wb.Width * (wb.Size / (XP)VQ.C(1740));

                case EHorizontalAlignment.Justified:
                    return wb.Width * (wb.Size / (XP)VQ.C(1744));
            }

            return (XP)0f;
        }

        protected virtual XP Vert(int index)
        {
            // The index is offset by a multiple of the line count, so the block moves as lines are
            // added, and the result is scaled by LineStep.
            return (XP)(index - (boxes.Length - VQ.C(1752)) * VQ.cte(1756)) * LineStep;
        }

        public void SetAlpha(XP value)
        {
            // Stored for later boxes and for ScrollText's reapply; each box gets its own value
            // from LineAlpha.
            alpha = value;

            for (int i = 0; i < boxes.Length; ++i)
            {
                boxes[i].Alpha = LineAlpha(i, value);
            }
        }

        protected virtual XP LineAlpha(int index, XP value)
        {
            return value;
        }

        public virtual void SetColour(Color value)
        {
            colour = value;
            foreach (var box in boxes)
            {
                box.Colour = value;
            }
        }

        public XP MaxLineWidth()
        {
            XP lineWidth = (XP)0f;

            foreach (var box in boxes)
            {
                // Folds each box's unscaled Width through CQ.C, starting from 0. MaxDrawWidth does
                // the same with Width multiplied by Size.
                lineWidth = CQ.C(lineWidth, box.Width);
            }

            return lineWidth;
        }

        public XP MaxDrawWidth()
        {
            XP maxWidth = (XP)0f;

            foreach (var box in boxes)
            {
                maxWidth = CQ.C(maxWidth, box.Width * box.Size);
            }

            return maxWidth;
        }

        /// <summary>
        /// Counts the lines a string is split into.
        /// </summary>
        /// <param name="text">The text to split.</param>
        /// <param name="font">The font with which to split.</param>
        /// <param name="maxWidth">The maximum width that the resulting text can be allowed to be.</param>
        /// <returns>The number of lines.</returns>
        public int CountLines(string text, TO font, XP maxWidth)
        {
            // Trimming does not change the count, so the untrimmed split gives the same number of
            // lines that Set makes.
            var split = SplitLines(text, font, maxWidth);
            return split.Count;
        }

        /// <summary>
        /// Splits a string into trimmed lines.
        /// </summary>
        /// <param name="text">The text to split.</param>
        /// <param name="font">The font with which to split.</param>
        /// <param name="maxWidth">The maximum width that the resulting text can be allowed to be.</param>
        /// <returns>The lines of the text.</returns>
        private List<string> Split(string text, TO font, XP maxWidth)
        {
            var split = SplitLines(text, font, maxWidth);
            Global.Helper.TrimAll(split);
            return split;
        }

        private List<string> SplitLines(string text, TO font, XP maxWidth)
        {
            List<string> strings = new List<string>();
            // Starts with one empty line, so empty text still yields one line and one box.
            strings.Add(string.Empty);

            var lineWidth = (XP)0f;

            // The capture group keeps each space as its own entry: "a b" gives "a", " ", "b". A
            // "\n" is only recognised when spaces stand on both sides, as in "a \n b".
            var split = System.Text.RegularExpressions.Regex.Split(text, "( )");

            bool newLinePending = false;

            for (int i = 0; i < split.Length; ++i) {
                XP width;
                XP lineh;

                font.C(out width, out lineh, split[i]);

                // Scaled into draw units so it can be compared with maxWidth.
                width = width * (FontScale * Stage.FixNoStretch);

                bool newline = split[i] == "\n";

                // A break is only marked here. The new line is added when the next word is placed,
                // so trailing breaks add no line, and "a \n \n b" gives two lines, not three. A
                // word wider than maxWidth goes on its own line and overflows it.
                if (lineWidth + width > maxWidth || newline)
                {
                    newLinePending = true;

                    lineWidth = (XP)0f;
                }

                if (!newline) {
                    // Skips a space at the start of a line.
                    if (lineWidth != (XP)0f || split[i] != " ")
                    {
                        if (newLinePending) {
                            strings.Add(string.Empty);

                            newLinePending = false;
                        }

                        strings[strings.Count - 1] += split[i];

                        lineWidth = lineWidth + width;
                    }
                }
            }

            return strings;
        }

        #region Letter names

        // I(ZP, ZP, string) = Set, H(string) = Set(contents), H(string, TO, XP) = CountLines,
        // H(Color) = SetColour, I(XP) = SetLightness, K(XP) = SetAlpha, L() = MaxLineWidth,
        // M() = MaxDrawWidth; get_I/set_I = ClipRect, get_H/set_H = TextHeight, get_J/set_J =
        // LineGap (width = L() * FontScale * get_H()).

        public void I(ZP clipPos, ZP pos, string contents)
        {
            Set(clipPos, pos, contents);
        }

        public void H(string contents)
        {
            Set(contents);
        }

        public int H(string text, TO font, XP maxWidth)
        {
            return CountLines(text, font, maxWidth);
        }

        public void H(Color value)
        {
            SetColour(value);
        }

        /// <summary>
        /// ND's release before it drops the text: the boxes go back to the pool (Clear).
        /// </summary>
        public void H()
        {
            Clear();
        }

        public void I(XP value)
        {
            SetLightness(value);
        }

        public void K(XP value)
        {
            SetAlpha(value);
        }

        public XP L()
        {
            return MaxLineWidth();
        }

        public XP M()
        {
            return MaxDrawWidth();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public ZP get_I()
        {
            return ClipRect;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_I(ZP value)
        {
            ClipRect = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public XP get_H()
        {
            return TextHeight;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_H(XP value)
        {
            TextHeight = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public XP get_J()
        {
            return LineGap;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_J(XP value)
        {
            LineGap = value;
        }

        #endregion

        #region Data

        private readonly DC world;
        private readonly TO font;
        /// <summary>
        /// Measured from "1" in Set.
        /// </summary>
        private XP lineHeight;

        // Components
        private WB[] boxes;

        private readonly EHorizontalAlignment alignment;
        private XP lightness;
        private Color colour;

        /// <summary>
        /// Rendering Layer
        /// </summary>
        private readonly int layer;

        private ZP area;
        private ZP clip;
        private XP fontScale;
        private XP textHeight = (XP)VQ.C(1836);
        /// <summary>
        /// Protected so ScrollText can reapply it after moving the lines.
        /// </summary>
        protected XP alpha = (XP)VQ.C(1840);
        private XP lineGap = (XP)VQ.C(1844);

        #endregion
    }
}
