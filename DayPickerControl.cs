/*
 * Shows a fixed grid of clickable labels numbered 1 to 31 and reports a clicked day to subscribers
 * through an IndexCallback delegate. The constructor builds the grid once and stores every label
 * in a dictionary keyed by its day number. UpdateColors and the mouse handlers use that dictionary
 * to paint normal, selected and hover backgrounds. A click only raises the callback; the
 * highlighted day changes when the host calls SetSelectedDay, so a subscriber that wants the click
 * to show must call it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class DayPickerControl : UserControl
{
    /// <summary>
    /// Multicast list of click subscribers, changed only through AddDaySelected and
    /// RemoveDaySelected, and null while no one is subscribed.
    /// </summary>
    private IndexCallback daySelected;
    private IContainer components;
    private Panel panel;
    /// <summary>
    /// Maps each day number from 1 to 31 to its label, so a day can be recolored without searching
    /// the table.
    /// </summary>
    private Dictionary<int, Label> labels = new Dictionary<int, Label>();
    /// <summary>
    /// Day painted with selectedColor; starts at 1 and can be any int, because SetSelectedDay does
    /// not check it.
    /// </summary>
    private int selectedDay = 1;
    private Color normalColor = Color.White;
    private Color selectedColor = Color.LightGray;
    private Color hoverColor = Color.LightBlue;

    public DayPickerControl()
    {
        // InitializeComponent must run first because it creates the panel used below.
        this.InitializeComponent();
        this.BackColor = this.normalColor;
        this.panel.BackColor = this.normalColor;
        TableLayoutPanel table = new TableLayoutPanel();
        table.RowCount = 5;
        table.ColumnCount = 7;
        int cellSize = 30;
        int index = 0;
        // Checked arithmetic throws on overflow; with these small sizes no product comes near the
        // int range.
        checked
        {
            do
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, (float) cellSize));
                index++;
            }
            while (index < table.ColumnCount);
            int lastRowIndex = table.RowCount - 1;
            for (int rowIndex = 0; rowIndex <= lastRowIndex; rowIndex++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, (float) cellSize));
            }
            int lastWeek = 4;
            for (int week = 0; week <= lastWeek; week++)
            {
                int lastWeekday = 6;
                for (int weekday = 0; weekday <= lastWeekday; weekday++)
                {
                    // Days run left to right, then down: week 2, weekday 3 gives 2*7+3+1 = 18. The
                    // last row holds 29 to 31.
                    int tag = ((week * 7) + weekday) + 1;
                    // At week 4, weekday 3 the tag would be 32, so the break ends that final row
                    // and leaves its last four cells empty.
                    if (tag > 31)
                    {
                        break;
                    }
                    Label lbl = new Label();
                    lbl.TextAlign = ContentAlignment.MiddleCenter;
                    lbl.Text = tag.ToString();
                    lbl.AutoSize = false;
                    lbl.Dock = DockStyle.Fill;
                    // The tag stores the day as a boxed int, which the click and leave handlers
                    // read back.
                    lbl.Tag = tag;
                    table.Controls.Add(lbl, weekday, week);
                    lbl.MouseEnter += new EventHandler(this.OnLabelEnter);
                    lbl.MouseLeave += new EventHandler(this.OnLabelLeave);
                    lbl.MouseClick += new MouseEventHandler(this.OnLabelClick);
                    this.labels.Add(tag, lbl);
                }
            }
            // 7 columns by 5 rows of 30 pixels make the table, the panel and the control 210 by
            // 150.
            table.Size = new Size(cellSize * 7, cellSize * 5);
            this.panel.Size = table.Size;
            this.panel.Controls.Add(table);
            base.Size = this.panel.Size;
            // Paints day 1 as selected before the control is first shown.
            this.UpdateColors();
        }
    }

    /// <summary>
    /// Adds a handler with a compare-exchange loop: if another thread replaced the list between the
    /// read and the swap, the loop retries on the newer list, so concurrent additions are not lost.
    /// </summary>
    public void AddDaySelected(IndexCallback handler)
    {
        IndexCallback current = this.daySelected;
        IndexCallback expected;
        do
        {
            expected = current;
            IndexCallback combined = (IndexCallback) Delegate.Combine(expected, handler);
            current = Interlocked.CompareExchange<IndexCallback>(ref this.daySelected, combined, expected);
        }
        while (!ReferenceEquals(current, expected));
    }

    /// <summary>
    /// Mirrors AddDaySelected. Removing a handler that is not in the list leaves the list
    /// unchanged; removing the last handler sets it back to null.
    /// </summary>
    public void RemoveDaySelected(IndexCallback handler)
    {
        IndexCallback current = this.daySelected;
        IndexCallback expected;
        do
        {
            expected = current;
            IndexCallback reduced = (IndexCallback) Delegate.Remove(expected, handler);
            current = Interlocked.CompareExchange<IndexCallback>(ref this.daySelected, reduced, expected);
        }
        while (!ReferenceEquals(current, expected));
    }

    public int GetSelectedDay()
    {
        return this.selectedDay;
    }

    /// <summary>
    /// Stores the day and repaints at once. A day with no label, such as 0 or 40, leaves every
    /// label in normalColor.
    /// </summary>
    public void SetSelectedDay(int day)
    {
        this.selectedDay = day;
        this.UpdateColors();
    }

    /// <summary>
    /// Resets every label first, so the previously selected label loses its color and any hover
    /// color is cleared. It then highlights the label for selectedDay, if one exists.
    /// </summary>
    private void UpdateColors()
    {
        foreach (Label lbl in this.labels.Values)
        {
            lbl.BackColor = this.normalColor;
        }
        Label selectedLabel = null;
        if (this.labels.TryGetValue(this.selectedDay, out selectedLabel))
        {
            selectedLabel.BackColor = this.selectedColor;
        }
    }

    /// <summary>
    /// Passes the clicked label's day to subscribers; it does not change selectedDay or the colors.
    /// </summary>
    private void OnLabelClick(object sender, MouseEventArgs args)
    {
        Label lbl = sender as Label;
        if (lbl != null)
        {
            if (lbl.Tag != null)
            {
                if (lbl.Tag is int)
                {
                    int tag = (int) lbl.Tag;
                    if ((tag >= 0) && (tag <= 31))
                    {
                        if (this.daySelected != null)
                        {
                            this.daySelected(tag);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Undoes OnLabelEnter by giving the label the selected or the normal color, depending on
    /// whether it holds selectedDay.
    /// </summary>
    private void OnLabelLeave(object sender, EventArgs args)
    {
        Label lbl = sender as Label;
        if (lbl != null)
        {
            if (lbl.Tag != null)
            {
                if (lbl.Tag is int)
                {
                    int tag = (int) lbl.Tag;
                    if (tag == this.selectedDay)
                    {
                        lbl.BackColor = this.selectedColor;
                    }
                    else
                    {
                        lbl.BackColor = this.normalColor;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The hover color is applied even to the selected day; OnLabelLeave restores the selected
    /// color.
    /// </summary>
    private void OnLabelEnter(object sender, EventArgs args)
    {
        Label lbl = sender as Label;
        if (lbl != null)
        {
            lbl.BackColor = this.hoverColor;
        }
    }

    /// <summary>
    /// Releases the designer container only on explicit disposal; the base call then disposes the
    /// child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the panel at the origin with a 150 by 150 size, which the constructor replaces with
    /// the table's size.
    /// </summary>
    private void InitializeComponent()
    {
        this.panel = new Panel();
        this.SuspendLayout();
        this.panel.Location = new Point(0, 0);
        this.panel.Name = "Panel1";
        this.panel.Size = new Size(150, 150);
        this.panel.TabIndex = 0;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.panel);
        this.Name = "LocalDatePicker";
        this.ResumeLayout(false);
    }
}
