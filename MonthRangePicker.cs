/// <summary>
/// Windows Forms control that lets the user pick a start month and an end month with two
/// MonthYearPicker controls and exposes the choice as a period: ValidateRange checks the order,
/// GetFromDate and GetToDate turn the picks into dates, and GetPeriodOwner wraps them in a
/// DateRange2 of type MonthRange.
/// </summary>
public sealed class MonthRangePicker : global::System.Windows.Forms.UserControl, IPeriodProvider
{
    #region Поля
    private global::System.ComponentModel.IContainer components;
    private MonthYearPicker startPicker;
    private global::System.Windows.Forms.Label startLabel;
    private global::System.Windows.Forms.Label endLabel;
    private MonthYearPicker endPicker;
    #endregion
    #region Методы

    public MonthRangePicker()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Compares years first and looks at months only when the years are equal; for example, start
    /// month 5 and end month 3 in the same year fail, while any start year below the end year
    /// passes whatever the months are. On failure the start picker gets focus and an error is
    /// shown.
    /// </summary>
    public bool ValidateRange()
    {
        if (startPicker.SelectedYear() > endPicker.SelectedYear())
        {
            startPicker.Focus();
            AppContext.ShowError(UiText.MonthRangeStartYearAfterEnd());
            return false;
        }
        else if (startPicker.SelectedYear() < endPicker.SelectedYear())
        {
            return true;
        }
        else if (startPicker.SelectedMonth() > endPicker.SelectedMonth())
        {
            startPicker.Focus();
            AppContext.ShowError(UiText.MonthRangeStartMonthAfterEnd());
            return false;
        }
        return true;
    }

    public int GetStartYear()
    {
        return startPicker.SelectedYear();
    }

    public int GetStartMonth()
    {
        return startPicker.SelectedMonth();
    }

    public int GetEndYear()
    {
        return endPicker.SelectedYear();
    }

    public int GetEndMonth()
    {
        return endPicker.SelectedMonth();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public global::System.DateTime GetFromDate()
    {
        // The start date is always the first day of the start month.
        return new global::System.DateTime((int)(this.GetStartYear()), (int)(this.GetStartMonth()), (int)(1));
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public global::System.DateTime GetToDate()
    {
        return FileHelpers.GetMonthEnd((int)(this.GetEndYear()), (int)(this.GetEndMonth()));
    }

    public bool HasPeriod()
    {
        // Because it runs ValidateRange, a call can focus the start picker and show an error as a
        // side effect.
        return this.ValidateRange();
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public DateRange2 GetPeriodOwner()
    {
        // Builds the range without calling ValidateRange, so an inverted selection is passed
        // through as it is.
        return new DateRange2(this.GetFromDate(), this.GetToDate(), global::TortaRo.Common.PeriodType.MonthRange);
    }
    #endregion
    #region Режиссерские переменные

    /// <summary>
    /// Освободить все используемые ресурсы.
    /// </summary>
    /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
    protected override void Dispose(bool disposing)
    {
        // components is released only on a managed dispose, and only if it was created.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Требуемый метод для поддержки конструктора — не изменяйте 
    /// содержимое этого метода с помощью редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
        this.startPicker = new MonthYearPicker();
        this.startLabel = new global::System.Windows.Forms.Label();
        this.endLabel = new global::System.Windows.Forms.Label();
        this.endPicker = new MonthYearPicker();
        this.SuspendLayout();
        //
        // startPicker
        //
        this.startPicker.Location = new global::System.Drawing.Point(0, 22);
        this.startPicker.MaximumSize = new global::System.Drawing.Size(250, 60);
        this.startPicker.MinimumSize = new global::System.Drawing.Size(250, 60);
        this.startPicker.Name = ResourceStore.ResolveString(-415538514);
        this.startPicker.Size = new global::System.Drawing.Size(250, 60);
        this.startPicker.TabIndex = 0;
        //
        // startLabel
        //
        this.startLabel.AutoSize = true;
        this.startLabel.Location = new global::System.Drawing.Point(3, 6);
        this.startLabel.Name = ResourceStore.ResolveString(-415538653);
        this.startLabel.Size = new global::System.Drawing.Size(99, 13);
        this.startLabel.TabIndex = 1;
        this.startLabel.Text = UiText.MonthRangeStartLabel();
        //
        // endLabel
        //
        this.endLabel.AutoSize = true;
        this.endLabel.Location = new global::System.Drawing.Point(3, 94);
        this.endLabel.Name = ResourceStore.ResolveString(-415538640);
        this.endLabel.Size = new global::System.Drawing.Size(92, 13);
        this.endLabel.TabIndex = 2;
        this.endLabel.Text = UiText.MonthRangeEndLabel();
        //
        // endPicker
        //
        this.endPicker.Location = new global::System.Drawing.Point(0, 110);
        this.endPicker.MaximumSize = new global::System.Drawing.Size(250, 60);
        this.endPicker.MinimumSize = new global::System.Drawing.Size(250, 60);
        this.endPicker.Name = ResourceStore.ResolveString(-415538506);
        this.endPicker.Size = new global::System.Drawing.Size(250, 60);
        this.endPicker.TabIndex = 3;
        //
        // MonthRangePicker
        //
        this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.endPicker);
        this.Controls.Add(this.endLabel);
        this.Controls.Add(this.startLabel);
        this.Controls.Add(this.startPicker);
        this.Name = ResourceStore.ResolveString(-415535780);
        this.Size = new global::System.Drawing.Size(250, 172);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
