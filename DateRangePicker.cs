/*
 * A fixed-size WinForms control that wraps one DateTimePicker and offers a single day as an
 * IPeriodProvider period. The constructor limits the picker to a one-month range and selects that
 * range's last day. Callers can move the limits later through SetMinDate and SetMaxDate, and
 * SetSelectedDate clamps its argument into whatever range is current.
 */
using System;
using System.Windows.Forms;
using TortaRo.Common;

public sealed class DateRangePicker : UserControl, IPeriodProvider
{
    private System.ComponentModel.IContainer components;
    private DateTimePicker pickerDate;

    public DateRangePicker()
    {
        InitializeComponent();
        pickerDate.MinDate = new DateTime(2015, 11, 1);
        pickerDate.MaxDate = new DateTime(2015, 11, 30);
        pickerDate.Value = new DateTime(2015, 11, 30);
    }

    public DateTime GetSelectedDate()
    {
        return pickerDate.Value;
    }

    /// <summary>
    /// Clamps before assigning, because DateTimePicker throws when Value falls outside
    /// MinDate..MaxDate; for example, a date past MaxDate is set as MaxDate.
    /// </summary>
    public void SetSelectedDate(DateTime dt)
    {
        DateTime dateTime = dt;
        if (dateTime > pickerDate.MaxDate)
        {
            dateTime = pickerDate.MaxDate;
        }

        if (dateTime < pickerDate.MinDate)
        {
            dateTime = pickerDate.MinDate;
        }

        pickerDate.Value = dateTime;
    }
    /// <summary>
    /// From and to are both the selected day with its time dropped, so every period built here
    /// spans exactly one day.
    /// </summary>
    public DateTime GetFromDate() { return pickerDate.Value.Date; }
    public DateTime GetToDate() { return pickerDate.Value.Date; }
    public bool HasPeriod() { return true; }
    public DateRange2 GetPeriodOwner() { return new DateRange2(GetFromDate(), GetToDate(), PeriodType.Date); }
    public DateTime GetMinDate() { return this.pickerDate.MinDate; }
    public void SetMinDate(DateTime value) { this.pickerDate.MinDate = value; }
    public DateTime GetMaxDate() { return this.pickerDate.MaxDate; }
    public void SetMaxDate(DateTime value) { this.pickerDate.MaxDate = value; }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        pickerDate = new DateTimePicker();
        this.SuspendLayout();
        // 
        // pickerDate
        // 
        pickerDate.Location = new System.Drawing.Point(3, 3);
        pickerDate.Name = "pickerDate";
        pickerDate.Size = new System.Drawing.Size(244, 20);
        pickerDate.TabIndex = 0;
        // 
        // CHRVDatePeriodUCAdd
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.pickerDate);
        this.MaximumSize = new System.Drawing.Size(250, 30);
        this.MinimumSize = new System.Drawing.Size(250, 30);
        this.Name = "CHRVDatePeriodUCAdd";
        this.Size = new System.Drawing.Size(250, 30);
        this.ResumeLayout(false);
    }
}
