/*
 * A user control for picking either a day or a whole month inside a fixed period. It shows the
 * period bounds in its labels and hands the choice back to the caller. The constructor with
 * arguments sets the limits, the label texts, which picker is visible and a starting value. The
 * caller then calls Validate, which shows a warning and returns false when a month lies outside
 * the period, and reads the result through GetSelectedDate and GetPeriod. The mode flag chosen at
 * construction decides which picker is shown and which one Validate and GetSelectedDate read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Выбор даты (или месяца) в пределах периода
/// </summary>
public sealed class DateRangePicker2 : UserControl
{
    private DateTime startDate;
    private DateTime endDate;
    private int period;
    private string periodName;
    private bool isMonthMode;
    /// <summary>
    /// startText and endText are filled only in month mode, which is also the only mode in which
    /// Validate uses them for its warning.
    /// </summary>
    private string startText;
    private string endText;
    private IContainer components;
    private Label titleLabel;
    private Label fromLabel;
    private Label toLabel;
    private DateTimePicker datePicker;
    private MonthYearPicker monthPicker;

    /// <summary>
    /// Leaves every field at its default, so the control is in date mode with no period: Validate
    /// returns true and GetSelectedDate returns the date picker's value.
    /// </summary>
    public DateRangePicker2()
    {
        InitializeComponent();
    }

    public DateRangePicker2(DateTime startDate, DateTime endDate, int period, string periodName, bool isMonthMode)
    {
        InitializeComponent();
        this.startDate = startDate;
        this.endDate = endDate;
        this.period = period;
        this.periodName = periodName;
        this.isMonthMode = isMonthMode;
        // The date picker is limited to the period, so in date mode the user cannot pick outside
        // it and Validate skips the check.
        datePicker.MinDate = this.startDate;
        // startDate must not be later than endDate, since the DateTimePicker throws when MaxDate
        // is set below MinDate.
        datePicker.MaxDate = this.endDate;
        titleLabel.Text = string.Format(UiText.GetPeriodTitleFormat(), this.periodName);

        if (isMonthMode)
        {
            startText = string.Format(UiText.GetMonthYearFormat(), DateComboHelper.GetMonthName(this.startDate.Month), this.startDate.Year.ToString());
            endText = string.Format(UiText.GetMonthYearFormat(), DateComboHelper.GetMonthName(this.endDate.Month), this.endDate.Year.ToString());
            fromLabel.Text = string.Format(UiText.GetFromFormat(), startText);
            toLabel.Text = string.Format(UiText.GetToFormat(), endText);
        }
        else
        {
            fromLabel.Text = string.Format(UiText.GetFromFormat(), this.startDate.ToString(UiText.GetDateFormat()));
            toLabel.Text = string.Format(UiText.GetToFormat(), this.endDate.ToString(UiText.GetDateFormat()));
        }

        if (isMonthMode)
        {
            monthPicker.Visible = true;
            datePicker.Visible = false;
        }
        else
        {
            monthPicker.Visible = false;
            datePicker.Visible = true;
        }

        // The initial value is today when it falls inside the period, else the nearer end: after
        // the period it is endDate, before it startDate.
        DateTime now = DateTime.Now;
        // The comparison includes the time of day: with endDate at midnight on 31 March and now at
        // 10:00 that day, now is past endDate and the value becomes endDate.
        if (now <= this.endDate && now >= this.startDate)
        {
            datePicker.Value = now;
            return;
        }

        if (now > this.endDate)
        {
            datePicker.Value = this.endDate;
            return;
        }

        datePicker.Value = this.startDate;
    }

    public bool Validate()
    {
        // Only month mode needs a check, since the month picker has no limits of its own.
        if (!isMonthMode)
        {
            return true;
        }

        DateTime date = GetSelectedDate();
        // For a period ending 15 March 2024, choosing March gives 31 March, which is past endDate,
        // so the warning is shown.
        if (date > endDate || date < startDate)
        {
            AppContext.ShowWarning(string.Format(UiText.GetOutOfRangeFormat(), startText, endText));
            return false;
        }

        return true;
    }

    public DateTime GetSelectedDate()
    {
        if (isMonthMode)
        {
            // Month mode returns the last day of the chosen month; choosing March 2024 gives
            // 31 March 2024, and that date is what Validate compares with the period.
            return new DateTime(monthPicker.SelectedYear(), monthPicker.SelectedMonth(), 1).AddMonths(1).AddDays(-1);
        }

        return datePicker.Value.Date;
    }

    public int GetPeriod()
    {
        return period;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Both pickers sit in almost the same spot under the labels, and the constructor hides one of
    /// them. Layout is suspended while the controls are set up and resumed once at the end.
    /// </summary>
    private void InitializeComponent()
    {
        titleLabel = new Label();
        fromLabel = new Label();
        toLabel = new Label();
        datePicker = new DateTimePicker();
        monthPicker = new MonthYearPicker();
        this.SuspendLayout();
        titleLabel.AutoSize = true;
        titleLabel.Location = new Point(13, 9);
        titleLabel.Name = ResourceStore.ResolveString(-415535994);
        titleLabel.Size = new Size(35, 13);
        titleLabel.TabIndex = 0;
        titleLabel.Text = ResourceStore.ResolveString(-415538653);
        fromLabel.AutoSize = true;
        fromLabel.Location = new Point(13, 35);
        fromLabel.Name = ResourceStore.ResolveString(-415535981);
        fromLabel.Size = new Size(35, 13);
        fromLabel.TabIndex = 1;
        fromLabel.Text = ResourceStore.ResolveString(-415538653);
        toLabel.AutoSize = true;
        toLabel.Location = new Point(13, 61);
        toLabel.Name = ResourceStore.ResolveString(-415535937);
        toLabel.Size = new Size(35, 13);
        toLabel.TabIndex = 2;
        toLabel.Text = ResourceStore.ResolveString(-415538653);
        datePicker.Location = new Point(3, 82);
        datePicker.Name = ResourceStore.ResolveString(-415535287);
        datePicker.Size = new Size(247, 20);
        datePicker.TabIndex = 3;
        monthPicker.Location = new Point(0, 77);
        monthPicker.MaximumSize = new Size(250, 60);
        monthPicker.MinimumSize = new Size(250, 60);
        monthPicker.Name = ResourceStore.ResolveString(-415535869);
        monthPicker.Size = new Size(250, 60);
        monthPicker.TabIndex = 4;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(monthPicker);
        this.Controls.Add(datePicker);
        this.Controls.Add(toLabel);
        this.Controls.Add(fromLabel);
        this.Controls.Add(titleLabel);
        this.Name = ResourceStore.ResolveString(-415535280);
        this.Size = new Size(253, 144);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
