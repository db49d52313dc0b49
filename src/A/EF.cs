using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed partial class EF : KE
    {
        private readonly XP rowHeight;

        private readonly XP firstRowOffset;

        private readonly XP margin;

        private readonly XP heightRemainder;

        private readonly CL scroller;

        private readonly DH[] rows;

        private readonly XP normalAlpha;

        private readonly XP selectedAlpha;

        private readonly Boolean showRanks;

        private Action<String> rowSelected;

        public void add_D(Action<String> handler)
        {
            rowSelected += handler;
        }

        public void remove_D(Action<String> handler)
        {
            rowSelected -= handler;
        }

        /// <summary>
        /// Scrolling ranked list drawn with a fixed set of row views that are reused. Scrolling
        /// moves them by less than one row and shifts which entry each one shows.
        /// </summary>
        public EF(Game game, CommonElements elements, ZP position, XP width, XP height, Int32 depth, XP rowHeight, XP normalAlpha, XP selectedAlpha, Boolean showRanks) : base(game, position, width, height, depth)
        {
            this.rowHeight = rowHeight;
            firstRowOffset = XP.D(this.rowHeight, XP.D(VQ.C(13656)));
            margin = XP.D(height, XP.D(VQ.C(13660)));
            this.normalAlpha = normalAlpha;
            this.selectedAlpha = selectedAlpha;
            Int32 rowCount = XP.C(XP.D(XP.D(height.dfh()), this.rowHeight)) + VQ.C(13664);
            // The height left over after whole rows. It is subtracted from the scroll limit so the
            // last entry lines up with the bottom.
            heightRemainder = XP.D(height.dfh() % this.rowHeight.dfh());
            scroller = new CL();
            rows = CreateRows(rowCount, game, elements, position, width, this.rowHeight, XP.D(!showRanks ? VQ.cte(13672) : VQ.cte(13668)), XP.D(VQ.cte(13676)), depth);
            // CreateRows takes its column offset from the showRanks parameter, so this field may
            // be set after it.
            this.showRanks = showRanks;
        }
		private static readonly XP EmptyRowAlpha = XP.D(VQ.cte(13680));

        private DH[] CreateRows(Int32 count, Game game, CommonElements elements, ZP origin, XP width, XP height, XP columnOffset, XP padding, Int32 depth)
        {
            DH[] result = new DH[count];
            for (Int32 index = VQ.C(13548); index < result.Length; index += VQ.C(13552))
            {
                ZP rowPosition = GetRowPosition(origin, index);
                result[index] = new DH(game, elements, rowPosition, width, height, columnOffset, padding, depth);
            }
            return result;
        }

        private ZP GetRowPosition(ZP origin, Int32 row)
        {
            XP scrollOffset, y;
            ZP scrollPos = scroller.ScrollPos;
            // Only the part of the scroll below one row moves the views. With rowHeight 40 and
            // scroll 130, rows shift by 10 and GetItemIndex takes the remaining 3 rows. A negative
            // scroll gives a negative remainder.
            scrollOffset = XP.D(scrollPos.cms.dfh() % rowHeight.dfh());
            y = XP.E(XP.E(XP.E(XP.D(margin), firstRowOffset), scrollOffset), XP.C(rowHeight, XP.D(row)));
            return ZP.L(origin, new ZP(XP.D(VQ.C(13556)), y));
        }

        public void D(XP deltaTime, ZP position, List<YO> entries)
        {
            D(deltaTime, position, entries, null);
        }

        public void D(XP deltaTime, ZP position, List<YO> entries, String selectedName)
        {
            set_D(position);
            // The limit grows with the entries beyond the number of row views. Short lists get the
            // fixed value instead.
            XP maxScroll = entries.Count <= VQ.C(13560) ? XP.D(VQ.C(13568)) : XP.D(XP.F(XP.C(rowHeight, XP.D(entries.Count - rows.Length + VQ.C(13564))), heightRemainder));
            XP friction = XP.D(VQ.C(13572));
            // Limits are set every frame before rows are placed, so a shrinking list is clamped at
            // once.
            scroller.G(maxScroll, friction);
            UpdateRows(position, entries, selectedName);
            base.D();
            if (IsActive)
            {
                D(deltaTime, entries);
            }
            SH.RH state = !ui.IsDown ? SH.RH.DA : SH.RH.DB;
            scroller.G(deltaTime, state);
        }

        private void UpdateRows(ZP position, List<YO> entries, String selectedName)
        {
            XP fadeDistance = XP.C(Global.Consts.UI.GlobalGamePanel.TopBottomFadeDistance, Stage.FixNoStretch);
            for (Int32 row = VQ.C(13608); row < rows.Length; row += VQ.C(13632))
            {
                ZP rowPosition = GetRowPosition(position, row);
                Int32 index = GetItemIndex(row);
                // Both bounds are needed: the index goes negative when scrolled past the top and
                // past Count at the bottom.
                Boolean hasItem = (index >= VQ.C(13612)) && (index < entries.Count);
                String rank = !hasItem || !showRanks ? String.Empty : String.Format(UQ.C(8993), index + VQ.C(13620));
                String name = !hasItem ? String.Empty : entries[index].Name;
                String score = !hasItem ? String.Empty : UM.C(UQ.C(9002), Global.Helper.GetSeparatedNumbers(entries[index].Score.ToString()));
                DH rowView = rows[row];
                rowView.C(rowPosition, rank, name, score);
                XP alpha;
                if (hasItem)
                {
                    // Selection matches by name, so every entry with that name is highlighted. A
                    // null selectedName matches only a null name.
                    Boolean isSelected = entries[index].Name == selectedName;
                    alpha = isSelected ? selectedAlpha : normalAlpha;
                }
                else
                {
                    alpha = EmptyRowAlpha;
                }
                // The row alpha is multiplied by two fades. They grow with how far the row's edge
                // passes the list top or bottom, inset by margin, measured in units of
                // fadeDistance.
                XP listTop = XP.F(position.cms, margin);
                XP rowTop = XP.F(rowPosition.cms, firstRowOffset);
                XP topDistance = XP.F(listTop, rowTop);
                XP topFade = XP.F(XP.D(VQ.C(13624)), CQ.dft(XP.D(topDistance, fadeDistance)));
                XP listBottom = XP.E(position.cms, margin);
                XP rowBottom = XP.E(rowPosition.cms, firstRowOffset);
                XP bottomDistance = XP.F(rowBottom, listBottom);
                XP bottomFade = XP.F(XP.D(VQ.C(13628)), CQ.dft(XP.D(bottomDistance, fadeDistance)));
                alpha = XP.C(alpha, topFade);
                alpha = XP.C(alpha, bottomFade);
                rowView.set_C(alpha);
            }
        }

        private Int32 GetItemIndex(Int32 row)
        {
            Int32 result = row;
            ZP scrollPos = scroller.ScrollPos;
            // The cast truncates toward zero. With scroll 130 and rowHeight 40, row 5 shows entry
            // 2.
            return result - (Int32)(scrollPos.cms.dfh() / rowHeight.dfh());
        }

        private void HandleClick(ZP pointer, List<YO> entries)
        {
            Int32 row = FindRowAt(pointer);
            // A miss from FindRowAt comes back as the fallback at its end. This test has to reject
            // that value.
            if (row >= VQ.C(13636))
            {
                Int32 index = GetItemIndex(row);
                if (index >= VQ.C(13640) && index < entries.Count)
                {
                    String name = entries[index].Name;
                    // The selected entry's name is passed to every subscriber added through add_D.
                    CM.C<String>(rowSelected, name);
                }
            }
        }

        private Int32 FindRowAt(ZP pointer)
        {
            for (Int32 row = VQ.C(13644); row < rows.Length; row += VQ.C(13648))
            {
                DH rowView = rows[row];
                if (rowView.C(pointer))
                {
                    return row;
                }
            }
            return VQ.C(13652);
        }

        public void D()
        {
            scroller.cvw();
        }

        /// <summary>
        /// Scroll position when the current press started; a release that left it unchanged is a
        /// tap and selects the row under the stylus.
        /// </summary>
        private ZP pressScrollPos;

        private ZP lastPointer;

        /// <summary>
        /// Runs while the list is active: a press starts a drag (ul = E), each held frame moves
        /// the scroller by the stylus's vertical travel, and the release ends the drag. A release
        /// without any scrolling counts as a click on the row under the stylus.
        /// </summary>
        private void D(XP deltaTime, List<YO> entries)
        {
            ZP pointer = ui.get_C();
            switch (ul)
            {
                case JE.C:
                    if (ui.IsDown)
                    {
                        ul = JE.E;
                        pressScrollPos = scroller.ScrollPos;
                        lastPointer = pointer;
                    }
                    break;
                case JE.E:
                    if (ui.IsDown)
                    {
                        scroller.G(deltaTime, new ZP(XP.D(0), XP.F(pointer.cms, lastPointer.cms)));
                        lastPointer = pointer;
                    }
                    else
                    {
                        ul = JE.C;
                        if (scroller.ScrollPos.cms == pressScrollPos.cms)
                        {
                            HandleClick(pointer, entries);
                        }
                    }
                    break;
            }
        }
    }
}
