/*
 * A DataGridView text cell that holds DateTime values, edits them in a DateEditingControl and
 * paints a combo-box style drop-down button at its right edge. When editing starts, the owning
 * CalendarColumn supplies an optional minimum, maximum and required flag, and these are pushed
 * into the editor. The mouse overrides record hover and press in one state field and invalidate
 * the cell, so Paint redraws the button in that state. GetPreferredSize reserves room for the
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace TortaRo.Presentation.Controls
{
    public class CalendarCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Paint reads this to draw the button. It starts Normal, becomes Hot on enter or move,
        /// Pressed on mouse down, and Normal again on up or leave.
        /// </summary>
        private VisualStyleElement dropDownButtonState = VisualStyleElement.ComboBox.DropDownButton.Normal;

        public CalendarCell()
        {
            // "d" is the short date pattern, so the time is hidden until a required column
            // switches the format in InitializeEditingControl.
            this.Style.Format = "d";
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid builds its editor from EditType. The casts assume that editor and an owning
            // CalendarColumn.
            var view = DataGridView.EditingControl as DateEditingControl;
            var column = (CalendarColumn)OwningColumn;

            // Each bound is set only when the column supplies one; otherwise the picker keeps its
            // own limits.
            if (column.GetMinimumDate() != null)
            {
                view.MinDate = column.GetMinimumDate().Value;
            }

            if (column.GetMaximumDate() != null)
            {
                view.MaxDate = column.GetMaximumDate().Value;
            }

            // A required column edits date and time with a spin control instead of a calendar
            // drop-down. The cell's own display format is changed as well, so the grid shows the
            // hours and minutes the editor sets.
            if (column.GetIsRequired() != null && column.GetIsRequired().Value == true)
            {
                view.Format = DateTimePickerFormat.Custom;
                view.CustomFormat = "d.MM.yyyy HH:mm";
                view.ShowUpDown = true;
                this.Style.Format = "d.MM.yyyy HH:mm";
            }

            // An empty cell opens its editor at the current moment, taken from DefaultNewRowValue.
            if (this.Value == null)
            {
                view.Value = (DateTime)DefaultNewRowValue;
                return;
            }

            view.Value = (DateTime)this.Value;
        }

        public override Type EditType
        {
            get
            {
                return typeof(DateEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(DateTime);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                return DateTime.Now;
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Each mouse override stores the new state first and then invalidates the cell, so the
            // repaint that follows draws the button in that state.
            dropDownButtonState = VisualStyleElement.ComboBox.DropDownButton.Pressed;
            DataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            dropDownButtonState = VisualStyleElement.ComboBox.DropDownButton.Normal;
            DataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            dropDownButtonState = VisualStyleElement.ComboBox.DropDownButton.Normal;
            DataGridView.InvalidateCell(this.ColumnIndex, rowIndex);
            base.OnMouseLeave(rowIndex);
        }

        protected override void OnMouseEnter(int rowIndex)
        {
            dropDownButtonState = VisualStyleElement.ComboBox.DropDownButton.Hot;
            DataGridView.InvalidateCell(this.ColumnIndex, rowIndex);
            base.OnMouseEnter(rowIndex);
        }

        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            dropDownButtonState = VisualStyleElement.ComboBox.DropDownButton.Hot;
            DataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
            base.OnMouseMove(e);
        }

        // Draws the drop down button in the specified cell.
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // If visual styles are enabled, use them to draw the drop down button.
            if (Application.RenderWithVisualStyles)
            {
                // Draw the regular cell colors (no text).
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                // The renderer is built from the current state, so Normal, Hot and Pressed each
                // get their themed look.
                VisualStyleRenderer vsr = new VisualStyleRenderer(dropDownButtonState);

                // Draw the drop down button. 
                Rectangle dropDownButtonBounds = new Rectangle(cellBounds.X + cellBounds.Width - 1 - 20, cellBounds.Y + 1, 18, cellBounds.Height - 2);
                // The button is 18 pixels wide, ends 3 pixels from the right edge and is inset 1
                // pixel at top and bottom. For a cell at X 0 that is 100 wide and 22 high, it
                // covers X 79 to 96 and is 20 high.
                vsr.DrawBackground(graphics, dropDownButtonBounds, clipBounds);
            }
            else
            {
                // If visual styles are disabled, just draw the cell normally (no drop down button).
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            }
        }

        protected override System.Drawing.Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            var width = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
            // Adds 20 pixels for the drop-down button, so a width of 60 becomes 80 and the text is
            // not hidden beneath the button.
            width.Width = width.Width + 20;
            return width;
        }
    }
}
