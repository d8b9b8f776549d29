/*
 * Renders a DataGridView as a series of page images, one per RenderPage call, each with a text
 * header above a slice of the grid's cells. The constructor takes a snapshot of the visible rows
 * (plus the column header row) and the visible columns into two axes. UpdateLayout then uses
 * ComputeStrips to choose which columns and rows fit below the header, moving across all column
 * slices before moving down to the next row slice. DrawColumns, DrawColumn and DrawCell paint the
 * chosen cells with styles looked up through CellView. The layouts field carries each page's
 * strips into the next call, so pages must be rendered in order, and RenderPage returns false once
 * the final row and column have been shown completely.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

public sealed class GridImageRenderer
{
    /// <summary>
    /// Source grid, read on every call by the axis items and CellView, so sizes, styles and values
    /// come from the grid at draw time, while the set of rows and columns is fixed when the axes
    /// are built.
    /// </summary>
    private DataGridView grid;

    /// <summary>
    /// When false, the column axis never repeats frozen columns on later pages; the row axis
    /// ignores this flag.
    /// </summary>
    private bool repeatFrozenColumns = true;
    /// <summary>
    /// Null until the first RenderPage; afterwards holds the column and row strips of the page laid
    /// out most recently, which the next UpdateLayout continues from.
    /// </summary>
    private SizeLayouts layouts;
    private RowAxis rows;
    private ColumnAxis columns;
    /// <summary>
    /// Incremented at the start of each RenderPage, so the first page is numbered 1.
    /// </summary>
    private int pageNumber;
    private string title;
    private string subtitle;
    private string description;
    /// <summary>
    /// When false, ordinary cells are painted on white; header cells use their own back color
    /// either way.
    /// </summary>
    private bool useCellColors;

    /// <summary>
    /// grid must be assigned before the axes are created, because both axis constructors enumerate
    /// owner.grid at once; rows or columns added or hidden later are not picked up.
    /// </summary>
    public GridImageRenderer(DataGridView dataGrid, string descriptionText, bool repeatFrozen, bool cellColors)
    {
        grid = dataGrid;
        rows = new RowAxis(this);
        columns = new ColumnAxis(this);
        repeatFrozenColumns = repeatFrozen;
        useCellColors = cellColors;
        description = descriptionText;
        title = string.Format(UiText.GridImageTitleFormat(), UiText.gbc());
        subtitle = string.Format(UiText.GridImageSubtitleFormat(), string.Empty);
    }

    /// <summary>
    /// Returns the segments of one axis for the next page, continuing after previous.Last(). A
    /// segment with Size 0 shows its item from Offset to its end; a nonzero Size marks an item cut
    /// at the page edge, showing Size pixels from Offset, and the next call resumes inside that
    /// item at Offset + Size + 1. With expand set, on the first page only, it first sets the axis's
    /// partial flag, which decides whether frozen items are repeated at the start of each page.
    /// </summary>
    private List<StripSegment> ComputeStrips(IGridAxis axis, int available, StripList previous, bool expand, bool isRowAxis)
    {
        List<StripSegment> result = new List<StripSegment>();

        if (expand == true)
        {
            // Columns with repeating turned off, frozen items that alone fill the page, or no
            // frozen items at all leave nothing to repeat, so the flag is cleared.
            if (isRowAxis == false && repeatFrozenColumns == false)
            {
                axis.SetPartial(false);
            }
            else if (axis.FrozenSize() >= available || axis.FrozenCount() == 0)
            {
                axis.SetPartial(false);
            }
            else
            {
                axis.SetPartial(true);
            }
        }

        int used = 0;
        int index = 0;

        // Without repetition the page simply picks up where the previous one stopped, or at index
        // 0 on the first page.
        if (axis.IsPartial() == false)
        {
            index = 0;
            if (previous.Last() == null)
            {
                index = 0;
            }
            else
            {
                index = previous.Last().Item().DisplayOrder();
                if (previous.Last().Size() != 0)
                {
                    // Example: the previous page showed 300 pixels of a 700-pixel item from offset
                    // 0, so this page resumes at offset 301 and 399 pixels remain.
                    int offset = previous.Last().Offset() + previous.Last().Size() + 1;
                    int remaining = previous.Last().Item().Size() - offset;

                    // If even the remainder is larger than the page, only a piece of available
                    // pixels is shown and nothing else fits.
                    if (remaining > available)
                    {
                        remaining = available;
                        result.Add(new StripSegment(previous.Last().Item(), offset, remaining));
                        return result;
                    }

                    index++;
                    // Otherwise the tail is shown with Size 0, meaning to the item's end, and its
                    // width counts toward the space used.
                    result.Add(new StripSegment(previous.Last().Item(), offset, 0));
                    used = remaining;
                }
                else
                {
                    index++;
                }
            }
            if (index < axis.Count())
            {
                int itemSize = axis.ItemAt(index).Size();
                // An item that does not fit is cut to the page size only when nothing precedes it
                // on this page; otherwise it is left for the next page.
                if (itemSize + used > available)
                {
                    if (used == 0)
                    {
                        result.Add(new StripSegment(axis.ItemAt(index), 0, available));
                    }
                    return result;
                }
                // Whole items are added while they fit. Example: with 500 pixels and items of 200
                // each, two items are added (400 used) and the loop stops before the third.
                while (used + itemSize <= available)
                {
                    result.Add(new StripSegment(axis.ItemAt(index), 0, 0));
                    used += itemSize;
                    index++;

                    if (index >= axis.Count())
                        return result;

                    itemSize = axis.ItemAt(index).Size();
                }
            }
            return result;
        }

        // With repetition on, the frozen items are repeated only when the page starts at the
        // boundary of a whole item and the frozen block plus the next item still fits; otherwise
        // this page carries no repeated items.
        bool repeatFrozen = axis.IsPartial();
        if (repeatFrozen == true)
        {
            ILayoutItem next = null;
            if (previous.Last() != null)
            {
                if (previous.Last().Size() != 0)
                {
                    // Resuming inside a cut item, so the frozen block is not repeated on this
                    // page.
                    repeatFrozen = false;
                }
                else if (previous.Last().Item().DisplayOrder() + 1 >= axis.Count())
                {
                    repeatFrozen = false;
                }
                else
                {
                    next = axis.ItemAt(previous.Last().Item().DisplayOrder() + 1);
                }
            }
            else if (axis.FrozenCount() >= axis.Count())
            {
                axis.SetPartial(false);
                repeatFrozen = false;
            }
            else
            {
                // Treats position FrozenCount as the first non-frozen item, which holds when the
                // frozen items occupy the leading positions.
                next = axis.ItemAt(axis.FrozenCount());
            }
            // Example: frozen size 150, next item 400 and available 500 give 550 > 500, so this
            // page shows no repeated frozen items.
            if (repeatFrozen == true && axis.FrozenSize() + next.Size() > available)
                repeatFrozen = false;
        }

        index = 0;
        used = 0;
        if (repeatFrozen == true)
        {
            // Add all frozen rows. There is enough room.
            foreach (ILayoutItem item in axis.Items())
            {
                if (item.IsFrozen() == true)
                {
                    result.Add(new StripSegment(item, 0, 0));
                    used += item.Size();
                    // index counts the frozen items so that on the first page the scan continues
                    // at position FrozenCount.
                    index++;
                }
            }
        }

        if (previous.Last() != null)
        {
            index = previous.Last().Item().DisplayOrder();
            // Start with a column offset.
            if (previous.Last().Size() != 0)
            {
                int offset = previous.Last().Offset() + previous.Last().Size() + 1;
                int remaining = previous.Last().Item().Size() - offset;

                if (remaining > available)
                {
                    remaining = available - used;
                    result.Add(new StripSegment(previous.Last().Item(), offset, remaining));
                    return result;
                }
                index++;
                result.Add(new StripSegment(previous.Last().Item(), offset, 0));
                // After a resumed tail this branch returns at once, so no further items follow it
                // on this page.
                return result;
            }
            index++;
        }

        if (index < axis.Count())
        {
            int itemSize = axis.ItemAt(index).Size();
            if (itemSize + used > available)
            {
                result.Add(new StripSegment(axis.ItemAt(index), 0, available));
                return result;
            }
            // Fills with whole items after any repeated frozen block, returning early when the
            // axis runs out of items.
            while (used + itemSize <= available)
            {
                result.Add(new StripSegment(axis.ItemAt(index), 0, 0));
                index++;
                used += itemSize;

                if (index >= axis.Count())
                    return result;

                itemSize = axis.ItemAt(index).Size();
            }
        }
        return result;
    }

    /// <summary>
    /// True once the page just laid out ends with the axis's last column shown to its end (Size 0);
    /// false before any layout exists. Items are compared by reference, which works because each
    /// axis keeps the same item objects in its array.
    /// </summary>
    private bool IsAtLastColumn()
    {
        if (layouts == null)
            return false;
        if ((object)layouts.ColumnStrips().Last().Item() == (object)columns.ColumnAt(columns.Count() - 1)
            && layouts.ColumnStrips().Last().Size() == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Requires both the last column and the last row item to be fully shown; RenderPage uses this
    /// to report that no page follows.
    /// </summary>
    public bool IsAtLastCell()
    {
        if (IsAtLastColumn() == false)
            return false;
        if ((object)layouts.RowStrips().Last().Item() == (object)rows.GetItem(rows.Count() - 1)
            && layouts.RowStrips().Last().Size() == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Advances the layout by one page in row-major order: column strips move right while the row
    /// strips stay, and once the last column has been shown the columns start over from the first
    /// and the row strips move down. The first call instead lays out the top-left page and sets
    /// each axis's partial flag.
    /// </summary>
    private void UpdateLayout(Size pageSize)
    {
        if (layouts == null)
        {
            layouts = new SizeLayouts();
            List<StripSegment> columnStrips = ComputeStrips(columns, pageSize.Width, layouts.ColumnStrips(), true, false);
            List<StripSegment> rowStrips = ComputeStrips(rows, pageSize.Height, layouts.RowStrips(), true, true);
            // Each strip list is cleared only after ComputeStrips has finished reading its
            // previous last segment.
            layouts.ColumnStrips().Items().Clear();
            layouts.ColumnStrips().Items().AddRange(columnStrips);
            layouts.RowStrips().Items().Clear();
            layouts.RowStrips().Items().AddRange(rowStrips);
            return;
        }
        List<StripSegment> item = null;
        List<StripSegment> rowItems = null;
        if (IsAtLastColumn() == false)
        {
            item = ComputeStrips(columns, pageSize.Width, layouts.ColumnStrips(), false, false);
            rowItems = new List<StripSegment>();
            // The row strips are copied into a new list before the shared list is cleared below;
            // otherwise AddRange would put back an empty list.
            rowItems.AddRange(layouts.RowStrips().Items());
        }
        else
        {
            // An empty StripList has no last segment, so the columns restart at the first one.
            item = ComputeStrips(columns, pageSize.Width, new StripList(), false, false);
            rowItems = ComputeStrips(rows, pageSize.Height, layouts.RowStrips(), false, true);
        }

        layouts.ColumnStrips().Items().Clear();
        layouts.ColumnStrips().Items().AddRange(item);
        layouts.RowStrips().Items().Clear();
        layouts.RowStrips().Items().AddRange(rowItems);
    }

    /// <summary>
    /// Lays out column segments left to right from origin. A segment with an offset is shifted left
    /// by that offset, and the next x is the shifted position plus either the item's full width
    /// (Size 0) or Size. Example: a 700-wide column resumed at offset 301 is drawn from x-301, and
    /// the next column starts at x+399.
    /// </summary>
    private void DrawColumns(Graphics canvas, Point origin)
    {
        int columnIndex = 0;
        foreach (StripSegment column in layouts.ColumnStrips().Items())
        {
            Point position = origin;
            if (column.Offset() != 0)
                position.X = position.X - column.Offset();

            // Only the leftmost segment, and only when it starts at the item's edge, draws the
            // outer left border; a cut segment (nonzero Size) leaves out its right line.
            bool isFirst = columnIndex == 0 && column.Offset() == 0;
            bool isLast = column.Size() == 0 ? false : true;
            DrawColumn(canvas, column, position, isFirst, isLast);

            origin.X = position.X + (column.Size() == 0 ? column.Item().Size() : column.Size());
            columnIndex++;
        }
    }

    /// <summary>
    /// Paints one column's cells down the row segments, mirroring DrawColumns vertically: an offset
    /// shifts a row up, the first uncut row draws the top border, and a cut row leaves out its
    /// bottom line.
    /// </summary>
    private void DrawColumn(Graphics canvas, StripSegment columnSegment, Point origin, bool isFirstColumn, bool isLastColumn)
    {
        ColumnAxisItem column = columnSegment.Item() as ColumnAxisItem;
        int rowIndex = 0;
        foreach (StripSegment rowSegment in layouts.RowStrips().Items())
        {
            GridAxisItem row = rowSegment.Item() as GridAxisItem;
            Point position = origin;
            if (rowSegment.Offset() != 0)
                position.Y = position.Y - rowSegment.Offset();

            DrawCell(canvas, row.CreateCell(column), position, rowIndex == 0 && rowSegment.Offset() == 0, isFirstColumn,
                rowSegment.Size() == 0 ? false : true, isLastColumn);

            rowIndex += 1;
            origin.Y = position.Y + (rowSegment.Size() == 0 ? rowSegment.Item().Size() : rowSegment.Size());
        }
    }

    /// <summary>
    /// Draws the full cell rectangle (column width by row height) at position, even for cut
    /// segments, then the grid lines, then the text.
    /// </summary>
    private void DrawCell(Graphics canvas, CellView cell, Point position, bool isFirstRow, bool isFirstCell, bool isLastRow, bool isLastCell)
    {
        int numRows = cell.Extent();
        int numCells = cell.Width();

        Color background = Color.White;
        if (useCellColors == true || cell.IsHeader() == true)
            background = cell.GetBackColor();

        using (SolidBrush brush = new SolidBrush(background))
        {
            canvas.FillRectangle(brush, position.X, position.Y, numCells, numRows);
        }

        using (System.Drawing.Pen pen = new System.Drawing.Pen(grid.GridColor, 1))
        {
            // Each cell draws its own bottom and right lines one pixel inside its rectangle, so
            // neighbours share a single line; the top and left lines are drawn only on the outer
            // edge of the table.
            if (isLastRow == false)
                canvas.DrawLine(pen,
                    position.X, position.Y + numRows - 1,
                    position.X + numCells - 1, position.Y + numRows - 1);
            if (isLastCell == false)
                canvas.DrawLine(pen,
                    position.X + numCells - 1, position.Y,
                    position.X + numCells - 1, position.Y + numRows - 1);
            if (isFirstRow)
                canvas.DrawLine(pen,
                    position.X, position.Y,
                    position.X + numCells - 1, position.Y);
            if (isFirstCell)
                canvas.DrawLine(pen,
                    position.X, position.Y,
                    position.X, position.Y + numRows - 1);
        }

        if (cell.GetFormattedValue() != null)
        {
            using (var textBrush = new SolidBrush(cell.GetForeColor()))
            {
                var textBounds = new Rectangle();
                textBounds.X = position.X + cell.GetPadding().Left;
                textBounds.Y = position.Y + cell.GetPadding().Top;
                // Padding is taken off both sides, so a 100-pixel cell with 2 pixels of left and
                // right padding gives the text 96 pixels.
                textBounds.Width = numCells - cell.GetPadding().Horizontal;
                textBounds.Height = numRows - cell.GetPadding().Vertical;

                TextFormatFlags flags = TextFormatFlags.Default;

                // Only an explicit True wrap mode breaks words; NotSet and False render a single
                // line ending in an ellipsis.
                if (cell.GetWrapMode() != DataGridViewTriState.True)
                {
                    flags |= TextFormatFlags.SingleLine;
                    flags |= TextFormatFlags.EndEllipsis;
                }
                else
                {
                    flags |= TextFormatFlags.WordBreak;
                }

                // NoPrefix keeps an ampersand in cell text from being treated as a mnemonic marker
                // and hidden.
                flags |= TextFormatFlags.NoPrefix;
                flags |= TextFormatFlags.PreserveGraphicsClipping;

                // Maps the grid's nine alignments onto TextRenderer flags; TopLeft and any value
                // not listed keep the default top-left placement.
                switch (cell.GetAlignment())
                {
                    case DataGridViewContentAlignment.BottomCenter:
                        flags |= TextFormatFlags.Bottom;
                        flags |= TextFormatFlags.HorizontalCenter;
                        break;
                    case DataGridViewContentAlignment.MiddleCenter:
                        flags |= TextFormatFlags.VerticalCenter;
                        flags |= TextFormatFlags.HorizontalCenter;
                        break;
                    case DataGridViewContentAlignment.TopCenter:
                        flags |= TextFormatFlags.HorizontalCenter;
                        break;
                    case DataGridViewContentAlignment.BottomLeft:
                        flags |= TextFormatFlags.Bottom;
                        break;
                    case DataGridViewContentAlignment.MiddleLeft:
                        flags |= TextFormatFlags.VerticalCenter;
                        break;
                    case DataGridViewContentAlignment.TopLeft:
                        break;
                    case DataGridViewContentAlignment.BottomRight:
                        flags |= TextFormatFlags.Bottom;
                        flags |= TextFormatFlags.Right;
                        break;
                    case DataGridViewContentAlignment.MiddleRight:
                        flags |= TextFormatFlags.VerticalCenter;
                        flags |= TextFormatFlags.Right;
                        break;
                    case DataGridViewContentAlignment.TopRight:
                        flags |= TextFormatFlags.Right;
                        break;
                }

                object val = cell.GetFormattedValue();
                string text = string.Empty;
                // Bool values are turned into text by AppContext.BoolToText instead of ToString.
                if (val is bool)
                    text = AppContext.BoolToText((bool)val);
                else
                    text = val.ToString();
                // The fill color is passed as the text background so the text sits on the same
                // color the cell was filled with.
                TextRenderer.DrawText(canvas, text, cell.GetFont(),
                    textBounds, cell.GetForeColor(),
                    background, flags);
            }
        }
    }

    /// <summary>
    /// Draws the next page into bounds and returns whether another page follows; each call advances
    /// both the page number and the layout, so a caller repeats it until it returns false. The
    /// header text is measured first so that the grid gets only the height left below it.
    /// </summary>
    public bool RenderPage(Graphics canvas, Rectangle bounds, Font font)
    {
        SizeF titleSize = canvas.MeasureString(title, font);
        SizeF subtitleSize = new SizeF(0f, 0f);
        // Permissions.ShowServerPassword() is checked again when drawing. Both calls must agree, or the table
        // will overlap the text or leave a gap below it.
        if (Permissions.ShowServerPassword())
        {
            subtitleSize = canvas.MeasureString(subtitle, font);
        }

        pageNumber++;
        string pageStr = string.Format(UiText.PageNumberFormat(), pageNumber.ToString());
        SizeF pageSize = canvas.MeasureString(pageStr, font);

        SizeF descriptionSize = canvas.MeasureString(description, font);

        int headerHeight = (int)(2f + titleSize.Height + 2f + subtitleSize.Height +
            2f + pageSize.Height + 2f + descriptionSize.Height + 4f);

        Size tableModelSize = new Size(bounds.Width, bounds.Height - headerHeight);
        // The layout must be updated before drawing, because DrawColumns reads the strips it
        // stores.
        UpdateLayout(tableModelSize);

        // Everything is drawn into an off-screen bitmap the size of bounds and copied to the
        // canvas in one DrawImage call; anything painted outside the bitmap is cut off.
        using (Bitmap bmpView = new Bitmap(bounds.Width, bounds.Height))
        {
            using (var bmpCanvas = Graphics.FromImage(bmpView))
            {
                bmpCanvas.FillRectangle(Brushes.White, new Rectangle(0, 0, bounds.Width, bounds.Height));
                int top = 2;
                bmpCanvas.DrawString(title, font, Brushes.Black, new PointF(0, top));
                top += (int)titleSize.Height;
                top += 2;

                if (Permissions.ShowServerPassword())
                {
                    bmpCanvas.DrawString(subtitle, font, Brushes.Black, new PointF(0, top));
                    top += (int)subtitleSize.Height;
                    top += 2;
                }

                bmpCanvas.DrawString(description, font, Brushes.Black, new PointF(0, top));
                top += (int)descriptionSize.Height;
                top += 2;
                bmpCanvas.DrawString(pageStr, font, Brushes.Black, new PointF(0, top));

                DrawColumns(bmpCanvas, new System.Drawing.Point(0, headerHeight));
                canvas.DrawImage(bmpView, new Point(bounds.Left, bounds.Top));
            }
        }

        // false marks the last page: the final row and the final column have both been drawn to
        // their ends.
        if (IsAtLastCell() == true) return false;
        return true;
    }

    /// <summary>
    /// Pairs one row item with one column item and looks up the grid cell and its style on each
    /// call. For the header row, each property comes from the grid's column-header default style
    /// and the column's HeaderText; for data cells, each property falls back from the cell's own
    /// style to the row's default style to the grid's default style.
    /// </summary>
    private sealed class CellView
    {
        private GridImageRenderer owner;
        private GridAxisItem row;
        private ColumnAxisItem column;

        public CellView(GridImageRenderer renderer, GridAxisItem rowItem, ColumnAxisItem columnItem)
        {
            owner = renderer;
            row = rowItem;
            column = columnItem;
        }

        public int Extent()
        {
            return row.Extent();
        }

        public int Width()
        {
            return column.Size();
        }

        private DataGridViewCell GetCell()
        {
            if (row.IsHeader())
                return owner.grid.Columns[column.GetColumnIndex()].HeaderCell;
            return owner.grid.Rows[row.RowIndex()].Cells[column.GetColumnIndex()];
        }

        /// <summary>
        /// Unlike the property getters below, this picks one whole style object, so padding and
        /// wrap mode come from the first style that exists rather than the first that sets them.
        /// </summary>
        private DataGridViewCellStyle GetStyle()
        {
            if (row.IsHeader())
                return owner.grid.ColumnHeadersDefaultCellStyle;
            var cell = GetCell();
            if (cell.HasStyle)
                return cell.Style;
            if (cell.OwningRow.HasDefaultCellStyle)
                return cell.OwningRow.DefaultCellStyle;
            return owner.grid.DefaultCellStyle;
        }

        public Font GetFont()
        {
            if (row.IsHeader())
                return owner.grid.ColumnHeadersDefaultCellStyle.Font;
            DataGridViewCell cell = GetCell();
            if (cell.HasStyle && cell.Style.Font != null)
                return cell.Style.Font;
            if (cell.OwningRow.HasDefaultCellStyle && cell.OwningRow.DefaultCellStyle.Font != null)
                return cell.OwningRow.DefaultCellStyle.Font;
            return owner.grid.DefaultCellStyle.Font;
        }

        public Color GetBackColor()
        {
            if (row.IsHeader())
                return owner.grid.ColumnHeadersDefaultCellStyle.BackColor;
            DataGridViewCell cell = GetCell();
            // An empty color means the color is unset at that level, so the lookup continues
            // outward.
            if (cell.HasStyle)
            {
                Color backColor = cell.Style.BackColor;
                if (backColor.IsEmpty == false)
                    return cell.Style.BackColor;
            }

            if (cell.OwningRow.HasDefaultCellStyle)
            {
                if (cell.OwningRow.DefaultCellStyle.BackColor.IsEmpty == false)
                    return cell.OwningRow.DefaultCellStyle.BackColor;
            }
            return owner.grid.DefaultCellStyle.BackColor;
        }

        public bool IsHeader()
        {
            return row.IsHeader();
        }

        public Color GetForeColor()
        {
            if (row.IsHeader())
                return owner.grid.ColumnHeadersDefaultCellStyle.ForeColor;
            var cell = GetCell();
            if (cell.HasStyle)
            {
                Color foreColor = cell.Style.ForeColor;
                if (foreColor.IsEmpty == false)
                    return cell.Style.ForeColor;
            }

            if (cell.OwningRow.HasDefaultCellStyle)
            {
                if (cell.OwningRow.DefaultCellStyle.ForeColor.IsEmpty == false)
                    return cell.OwningRow.DefaultCellStyle.ForeColor;
            }
            return owner.grid.DefaultCellStyle.ForeColor;
        }

        public DataGridViewContentAlignment GetAlignment()
        {
            if (row.IsHeader())
                return owner.grid.ColumnHeadersDefaultCellStyle.Alignment;
            var cell = GetCell();
            if (cell.HasStyle)
            {
                if (cell.Style.Alignment != DataGridViewContentAlignment.NotSet)
                    return cell.Style.Alignment;
            }

            if (cell.OwningRow.HasDefaultCellStyle)
            {
                if (cell.OwningRow.DefaultCellStyle.Alignment != DataGridViewContentAlignment.NotSet)
                    return cell.OwningRow.DefaultCellStyle.Alignment;
            }
            return owner.grid.DefaultCellStyle.Alignment;
        }

        public Padding GetPadding()
        {
            return GetStyle().Padding;
        }

        public DataGridViewTriState GetWrapMode()
        {
            return GetStyle().WrapMode;
        }

        public object GetValue()
        {
            // Returns the raw value, while GetFormattedValue returns the display form that
            // DrawCell uses.
            if (row.IsHeader())
                return owner.grid.Columns[column.GetColumnIndex()].HeaderText;
            return GetCell().Value;
        }

        public object GetFormattedValue()
        {
            if (row.IsHeader())
                return owner.grid.Columns[column.GetColumnIndex()].HeaderText;
            return GetCell().FormattedValue;
        }
    }

    /// <summary>
    /// Represents the column header as the first row of the row axis: its height is the grid's
    /// ColumnHeadersHeight, its order is 0 and it is pinned, so it is counted in the frozen block
    /// and repeated whenever frozen rows are repeated. RowIndex -1 never reaches grid.Rows, because
    /// CellView checks IsHeader first.
    /// </summary>
    private sealed class HeaderAxisItem : GridAxisItem
    {
        private GridImageRenderer owner;

        public HeaderAxisItem(GridImageRenderer renderer)
        {
            owner = renderer;
        }

        public override int Extent() { return owner.grid.ColumnHeadersHeight; }
        public override CellView CreateCell(ColumnAxisItem column) { return new CellView(owner, this, column); }
        public override CellView CellAt(int index) { return new CellView(owner, this, owner.columns.ColumnAt(index)); }
        public override int RowIndex() { return -1; }
        public override bool IsHeader() { return true; }
        public override int OrderIndex() { return 0; }
        public override bool IsPinned() { return true; }
    }

    /// <summary>
    /// Links a visible grid column (columnIndex, its index in grid.Columns) to its position among
    /// visible columns (displayOrder), which is also its index in ColumnAxis. Width and frozen
    /// state are read from the grid on each call.
    /// </summary>
    private sealed class ColumnAxisItem : ILayoutItem
    {
        private GridImageRenderer owner;
        private int columnIndex = -1;
        private int displayOrder = -1;

        public ColumnAxisItem(GridImageRenderer renderer, int index, int order)
        {
            owner = renderer;
            columnIndex = index;
            displayOrder = order;
        }

        private DataGridViewColumn GetColumn()
        {
            return owner.grid.Columns[columnIndex];
        }

        public int Size()
        {
            return GetColumn().Width;
        }

        public bool IsFrozen2()
        {
            return GetColumn().Frozen;
        }

        public int DisplayOrder()
        {
            return displayOrder;
        }

        public bool IsFrozen()
        {
            return IsFrozen2();
        }

        public int GetColumnIndex()
        {
            return columnIndex;
        }
    }

    /// <summary>
    /// rowIndex is the grid row index; orderIndex is the item's position in RowAxis, shifted by one
    /// when the header row is present. Example: with the header visible and grid row 0 hidden, grid
    /// row 1 gets orderIndex 1.
    /// </summary>
    private sealed class RowAxisItem : GridAxisItem
    {
        private GridImageRenderer owner;
        private int rowIndex = -1;
        private int orderIndex = -1;

        public RowAxisItem(GridImageRenderer renderer, int index, int order)
        {
            owner = renderer;
            rowIndex = index;
            orderIndex = order;
        }

        private DataGridViewRow GetRow()
        {
            return owner.grid.Rows[rowIndex];
        }

        public override int Extent()
        {
            return GetRow().Height;
        }

        public override CellView CreateCell(ColumnAxisItem column)
        {
            return new CellView(owner, this, column);
        }

        public override CellView CellAt(int index)
        {
            return new CellView(owner, this, owner.columns.ColumnAt(index));
        }

        public override bool IsHeader() { return false; }
        public override int OrderIndex() { return orderIndex; }
        public override bool IsPinned() { return owner.grid.Rows[rowIndex].Frozen; }
        public override int RowIndex() { return rowIndex; }
    }

    /// <summary>
    /// One item placed on a page. Size 0 means the item is shown from offset to its end; any other
    /// value is the number of pixels shown from offset, used when the item is cut at the page edge.
    /// The constructor takes offset before length.
    /// </summary>
    private sealed class StripSegment
    {
        private ILayoutItem item;
        private int size;
        private int offset;

        public StripSegment(ILayoutItem layoutItem, int startOffset, int length)
        {
            item = layoutItem;
            size = length;
            offset = startOffset;
        }

        public ILayoutItem Item()
        {
            return item;
        }

        public int Size()
        {
            return size;
        }

        public int Offset()
        {
            return offset;
        }
    }

    /// <summary>
    /// Last returns null when the list is empty, which ComputeStrips takes as the start of the
    /// axis.
    /// </summary>
    private sealed class StripList
    {
        private List<StripSegment> items = new List<StripSegment>();

        public StripList()
        {
        }

        public List<StripSegment> Items()
        {
            return items;
        }

        public StripSegment Last()
        {
            if (items.Count == 0)
                return null;
            return items[items.Count - 1];
        }
    }

    /// <summary>
    /// Holds the current page's column strips and row strips.
    /// </summary>
    private sealed class SizeLayouts
    {
        private StripList rowStrips = new StripList();
        private StripList columnStrips = new StripList();

        public SizeLayouts()
        {
        }

        public StripList RowStrips()
        {
            return rowStrips;
        }

        public StripList ColumnStrips()
        {
            return columnStrips;
        }
    }

    /// <summary>
    /// Rows in this order: the header (if column headers are visible), then each visible row that
    /// is not the new-row placeholder, in collection order. Frozen totals are summed once here;
    /// partial starts false until ComputeStrips sets it.
    /// </summary>
    private sealed class RowAxis : IGridAxis
    {
        private GridImageRenderer owner;
        private GridAxisItem[] items;
        private int frozenSize;
        private int frozenCount;
        private bool partial;

        public RowAxis(GridImageRenderer renderer)
        {
            owner = renderer;
            int order = 0;
            List<GridAxisItem> list = new List<GridAxisItem>();

            if (owner.grid.ColumnHeadersVisible)
            {
                list.Add(new HeaderAxisItem(owner));
                order++;
            }

            foreach (DataGridViewRow row in owner.grid.Rows)
            {
                if (row.Visible && row.IsNewRow == false)
                {
                    list.Add(new RowAxisItem(owner, row.Index, order));
                    order++;
                }
            }

            items = list.ToArray();

            foreach (GridAxisItem item in items)
            {
                if (item.IsPinned() == true)
                {
                    frozenSize += item.Extent();
                    frozenCount++;
                }
            }
        }

        public GridAxisItem GetItem(int index)
        {
            return items[index];
        }

        public int Count()
        {
            return items.Length;
        }

        public IEnumerable<ILayoutItem> Items()
        {
            foreach (GridAxisItem item in items)
                yield return item;
        }

        public int FrozenSize()
        {
            return frozenSize;
        }

        public bool IsPartial()
        {
            return partial;
        }

        public void SetPartial(bool value)
        {
            partial = value;
        }

        public int FrozenCount()
        {
            return frozenCount;
        }

        public ILayoutItem ItemAt(int index)
        {
            return GetItem(index);
        }
    }

    /// <summary>
    /// Visible columns in grid.Columns order; frozen width and count are summed once here, so later
    /// width changes do not alter them, while Size still reads the current width.
    /// </summary>
    private sealed class ColumnAxis : IGridAxis
    {
        private GridImageRenderer owner;
        private ColumnAxisItem[] items;
        private int frozenSize;
        private int frozenCount;
        private bool partial;

        public ColumnAxis(GridImageRenderer renderer)
        {
            owner = renderer;
            List<ColumnAxisItem> list = new List<ColumnAxisItem>();

            int order = 0;
            foreach (DataGridViewColumn column in owner.grid.Columns)
            {
                if (column.Visible == true)
                {
                    list.Add(new ColumnAxisItem(owner, column.Index, order));
                    order++;
                }
            }

            items = list.ToArray();

            foreach (ColumnAxisItem item in items)
            {
                if (item.IsFrozen2() == true)
                {
                    frozenSize += item.Size();
                    frozenCount++;
                }
            }
        }

        public ColumnAxisItem ColumnAt(int index)
        {
            return items[index];
        }

        public int Count()
        {
            return items.Length;
        }

        public IEnumerable<ILayoutItem> Items()
        {
            foreach (ColumnAxisItem item in items)
                yield return item;
        }

        public int FrozenSize()
        {
            return frozenSize;
        }

        public bool IsPartial()
        {
            return partial;
        }

        public void SetPartial(bool value)
        {
            partial = value;
        }

        public int FrozenCount()
        {
            return frozenCount;
        }

        public ILayoutItem ItemAt(int index)
        {
            return ColumnAt(index);
        }
    }

    /// <summary>
    /// Base for row-axis entries, mapping Extent, OrderIndex and IsPinned onto the ILayoutItem
    /// members that ComputeStrips uses.
    /// </summary>
    private abstract class GridAxisItem : ILayoutItem
    {
        public abstract int Extent();
        public abstract CellView CellAt(int index);
        public abstract CellView CreateCell(ColumnAxisItem column);
        public abstract bool IsHeader();
        public abstract int OrderIndex();
        public abstract int RowIndex();
        public abstract bool IsPinned();

        protected GridAxisItem()
        {
        }

        public int DisplayOrder()
        {
            return OrderIndex();
        }

        public int Size()
        {
            return Extent();
        }

        public bool IsFrozen()
        {
            return IsPinned();
        }
    }

    /// <summary>
    /// What ComputeStrips needs from an item: its position on the axis, its length in pixels and
    /// whether it is frozen.
    /// </summary>
    public interface ILayoutItem
    {
        int DisplayOrder();
        int Size();
        bool IsFrozen();
    }

    /// <summary>
    /// Lets ComputeStrips treat rows and columns alike; the partial flag is the per-axis state that
    /// decides whether frozen items repeat on each page.
    /// </summary>
    public interface IGridAxis
    {
        IEnumerable<ILayoutItem> Items();
        int Count();
        int FrozenSize();
        bool IsPartial();
        void SetPartial(bool value);
        int FrozenCount();
        ILayoutItem ItemAt(int index);
    }
}
