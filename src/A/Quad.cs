/*
 * Lays a string out as word-wrapped lines, using one text box per line taken from the world's
 * shared pool. Set first sizes the box array with CountLines, then walks the words, moving the
 * cursor to the next box when a word would cross the right edge. For each wrap it records the
 * line's vertical offset in lineOffsets so SetSize can rescale the layout later. The other setters
 * apply a layer, lightness, size or alpha to every box and need Set to have run first, since boxes
 * stays null until then; Clear hands the boxes back.
 */
using System;
using System.Collections.Generic;
using A;
using UnityEngine;

namespace A
{
    public sealed class Quad
    {
        protected WB[] boxes;
        protected int line;
        protected int lineCount;
        protected DC world;
        protected ZP cursor;
        protected ZP end;
        protected TO font;
        protected List<XP> lineOffsets;
        protected XP lineHeight;
        /// <summary>
        /// The shift applied to both cursor and end, and backed out by SetSize when the size
        /// changes.
        /// </summary>
        protected ZP offset = ZP.get_G();

        public Quad(DC world, TO font)
        {
            this.world = world;
            this.font = font;
        }

        public int Line
        {
            get { return line; }
            set { line = value; }
        }

        public void Set(Vector2 pos, Vector2 size, string text, ESide side)
        {
            // The box count is fixed here, before any word is placed.
            lineCount = CountLines(text, font, (XP)size.x);
            line = VQ.C(2008);
            boxes = new WB[lineCount];

            for (int i = 0; i < lineCount; ++i)
            {
                // Set does not hand back boxes from an earlier call; only Clear returns them to
                // the pool.
                boxes[i] = world.TextBoxes.C();
                boxes[i].TightText = font;
                boxes[i].Txt = string.Empty;
            }

            lineOffsets = new List<XP>();
            // Each wrap appends the previous entry plus that line's height. With heights of 12,
            // the entries are base, base+12 and base+24.
            lineOffsets.Add((XP)VQ.C(2020));

            // The top edge depends on the side and on lineCount, so the block's vertical placement
            // changes with its line count.
            XP top = (int)side != VQ.C(2024)
                ? (XP)(VQ.C(2032) - VQ.C(2036) * lineCount) * Stage.FixNoStretch
                : (XP)(VQ.C(2028) - lineCount) * Stage.FixNoStretch;

            offset = new ZP(
                (XP)VQ.C(2040) * Stage.FixNoStretch - (XP)(size.x / VQ.cte(2044)),
                top - (XP)(size.y / VQ.cte(2048)));

            // The text is split on single spaces, each space kept as a word of its own, so its
            // width is measured; a space that would open a line is dropped.
            string[] words = System.Text.RegularExpressions.Regex.Split(text, "( )");

            // cursor and end share the same offset, so their cmr values compare in one space.
            cursor = (ZP)pos + offset;
            end = (ZP)(pos + size) + offset;

            for (int i = 0; i < words.Length; ++i)
            {
                // Reset each pass, then overwritten by the font measure of this word.
                lineHeight = (XP)VQ.C(2056);

                XP width;
                font.C(out width, out lineHeight, words[i]);

                width = width * ((XP)VQ.cte(2060) * Stage.FixNoStretch);
                lineHeight = lineHeight * ((XP)VQ.cte(2064) * Stage.FixNoStretch);

                // A wrap happens only while a later box remains. On the last line nothing wraps,
                // and a word that does not fit is dropped by the next test.
                if (cursor.cmr + width > end.cmr && line < lineCount - VQ.C(2068))
                {
                    cursor.cmr = (XP)pos.x + offset.cmr;
                    line += VQ.C(2072);
                    cursor.cms = cursor.cms + lineHeight;
                    lineOffsets.Add(lineHeight + lineOffsets[lineOffsets.Count - VQ.C(2076)]);
                }

                // A word wider than the space left is skipped, and so is a space at the start of
                // an empty box. A word wider than the whole width is never placed.
                if (cursor.cmr + width <= end.cmr && (boxes[line].Txt.Length > 0 || words[i] != " "))
                {
                    // The x is the same for every word in a line; only the y follows the current
                    // line.
                    boxes[line].Pos = new ZP((XP)pos.x + offset.cmr, cursor.cms);
                    boxes[line].Txt += words[i];
                    boxes[line].Q();
                    boxes[line].T();
                    boxes[line].Colour = Color.black;
                    cursor.cmr = cursor.cmr + width;
                }
            }
        }

        /// <summary>
        /// Returns the boxes to the shared text pool and empties the array, so a second Clear
        /// returns none twice.
        /// </summary>
        public void Clear()
        {
            // Null until Set has run.
            if (boxes != null)
            {
                foreach (var box in boxes)
                {
                    world.TextBoxes.C(box);
                }

                boxes = new WB[0];
            }
        }

        public void SetLayer(int layer)
        {
            foreach (var box in boxes)
            {
                box.Layer = layer;
            }
        }

        public void SetLightness(XP lightness)
        {
            foreach (var box in boxes)
            {
                box.Lightness = lightness;
            }
        }

        public void SetSize(XP size)
        {
            for (int i = 0; i < boxes.Length; ++i)
            {
                // Removes the offset scaled by the old size and adds it at the new size. With
                // offset.cmr 5, old size 1 and new size 2, the x moves by +5.
                boxes[i].Pos = boxes[i].Pos - offset * boxes[i].Size + offset * size;
                // Moves the line by the same rule, using its cumulative offset from Set.
                boxes[i].Pos = new ZP(boxes[i].Pos.cmr, boxes[i].Pos.cms - lineOffsets[i] * boxes[i].Size + lineOffsets[i] * size);
                lineHeight = lineHeight * size;
                boxes[i].Size = size;
            }
        }

        public void SetAlpha(XP alpha)
        {
            foreach (var box in boxes)
            {
                box.Alpha = alpha;
            }
        }

        /// <summary>
        /// A static mirror of Set's wrapping, used to size the box array before layout.
        /// </summary>
        public static int CountLines(string text, TO font, XP maxWidth)
        {
            string[] words = System.Text.RegularExpressions.Regex.Split(text, "( )");
            XP lineWidth = (XP)VQ.C(2124);
            int lines = VQ.C(2128);

            for (int i = 0; i < words.Length; ++i)
            {
                XP width;
                XP height;
                font.C(out width, out height, words[i]);

                width = width * ((XP)VQ.cte(2136) * Stage.FixNoStretch);

                // This wrap has no last-line guard, unlike Set, so every overflow counts as a
                // line.
                if (lineWidth + width > maxWidth)
                {
                    lineWidth = (XP)VQ.C(2140);
                    lines += VQ.C(2144);
                }

                // As in Set, a space that would open a line is dropped.
                if (lineWidth == (XP)0f && words[i] == " ")
                {
                    continue;
                }

                lineWidth = lineWidth + width;
            }

            // The count is adjusted by a constant while it is at or below a limit; above the
            // limit, a fixed value is returned instead.
            return lines <= VQ.C(2152) ? lines + VQ.C(2160) : VQ.C(2156);
        }
    }
}
