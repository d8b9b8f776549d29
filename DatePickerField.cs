/*
 * Wraps a DateTimePicker so a date can also be empty. When empty, the picker shows a custom format
 * from ResourceStore and the last real format is saved; setting a date restores it. User edits
 * reach SetSelectedDate through the picker's ValueChanged, the Delete key and the reset button,
 * and SetSelectedDate raises the handlers added with AddDateChangedHandler when the stored date
 * changes.
 */
using System;
using System.Windows.Forms;

public sealed class DatePickerField : UserControl
{
    private EventHandler dateChanged;
    /// <summary>
    /// Null means no date; the picker still has a Value but displays the empty-state format.
    /// </summary>
    private DateTime? selectedDate = null;
    private DateTimePickerFormat savedFormat = DateTimePickerFormat.Short;
    private string savedCustomFormat = string.Empty;
    private global::System.ComponentModel.IContainer components;
    private Button resetButton;
    private DateTimePicker datePicker;
    private ToolTip toolTip;

    public DatePickerField()
    {
        this.InitializeComponent();

        // Short is saved before switching to the empty format, so the first date set brings back
        // Short.
        this.datePicker.Format = DateTimePickerFormat.Short;
        this.SaveFormat();
        this.ShowEmptyFormat();

        // Only the date part is passed on, so the time of day is dropped.
        this.datePicker.ValueChanged += (sender, e) => this.SetSelectedDate(this.datePicker.Value.Date);
        this.datePicker.KeyDown += (sender, e) =>
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.SetSelectedDate(null);
            }
        };

        this.toolTip.SetToolTip(resetButton, UiText.GetResetToolTip());
    }

    public void AddDateChangedHandler(EventHandler value)
    {
        dateChanged = (EventHandler) System.Delegate.Combine(dateChanged, value);
    }

    public void RemoveDateChangedHandler(EventHandler value)
    {
        dateChanged = (EventHandler) System.Delegate.Remove(dateChanged, value);
    }

    private void SaveFormat()
    {
        savedFormat = datePicker.Format;
        savedCustomFormat = datePicker.CustomFormat;
    }

    private void ShowEmptyFormat()
    {
        datePicker.Format = DateTimePickerFormat.Custom;
        this.datePicker.CustomFormat = ResourceStore.ResolveString(-415565613);
    }


    private void RestoreFormat()
    {
        datePicker.Format = savedFormat;
        this.datePicker.CustomFormat = savedCustomFormat;
    }

    private void OnDateChanged()
    {
        if (dateChanged != null)
        {
            this.dateChanged.Invoke(this, EventArgs.Empty);
        }
    }

    public DateTime? GetSelectedDate()
    {
        return selectedDate;
    }

    public void SetSelectedDate(DateTime? value)
    {
        if (value == null)
        {
            if (selectedDate == null)
            {
                return;
            }

            // The current format is saved before the empty format replaces it, so RestoreFormat
            // can bring it back later.
            SaveFormat();
            selectedDate = null;
            ShowEmptyFormat();
            this.OnDateChanged();
            return;
        }

        if (this.selectedDate != null)
        {
            var raiseValueChangedEvent = (this.selectedDate != value);

            // Set first, so that re-entry finds selectedDate already equal and fires no second
            // event.
            this.selectedDate = value;
            this.datePicker.Value = value.Value;

            if (raiseValueChangedEvent)
            {
                this.OnDateChanged();
            }
            return;
        }

        // Stored before the picker's Value is set so that, if that raises ValueChanged, the
        // re-entrant call takes the non-null branch instead of this one.
        this.selectedDate = value;

        this.datePicker.Value = value.Value;
        this.OnDateChanged();
        this.RestoreFormat();
    }

    protected override void Dispose(bool disposing)
    {
        if ((disposing && components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.resetButton = new System.Windows.Forms.Button();
        this.datePicker = new System.Windows.Forms.DateTimePicker();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.SuspendLayout();
        this.resetButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.resetButton.Location = new System.Drawing.Point(170, 0);
        this.resetButton.Name = "b_reset";
        this.resetButton.Size = new System.Drawing.Size(27, 20);
        this.resetButton.TabIndex = 1;
        this.resetButton.UseVisualStyleBackColor = true;
        this.resetButton.Click += (sender, e) => this.SetSelectedDate(null);
        this.datePicker.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))));
        this.datePicker.Location = new System.Drawing.Point(3, 0);
        this.datePicker.Name = "dtp_date";
        this.datePicker.Size = new System.Drawing.Size(161, 20);
        this.datePicker.TabIndex = 0;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.datePicker);
        this.Controls.Add(this.resetButton);
        this.Name = "UC_DT";
        this.Size = new System.Drawing.Size(200, 20);
        this.ResumeLayout(false);
    }

}
