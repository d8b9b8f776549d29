/*
 * Shows a fixed-size modal form with one date picker and two buttons, and hands the chosen date
 * back through the static PickDate methods. PickDate creates the form, stores the caller's value,
 * runs ShowDialog and reads the picker only when the result is OK. The Load handler sets the
 * picker's range and value before the form appears, and the button handlers set DialogResult and
 * close, which ends ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Modal dialog for choosing a single date.
/// </summary>
public sealed class DatePickerDialog : Form
{
    private System.ComponentModel.IContainer components = null;
    private DateTimePicker _fromDatePicker = null;
    private Button cancelButton;
    private Button okButton;
    private Nullable<DateTime> _fromDate = null;

    public DatePickerDialog()
    {
        InitializeComponent();
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
        // okButton has no DialogResult set in InitializeComponent, so this assignment is what
        // makes ShowDialog return OK; Enter reaches it through AcceptButton.
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// The picker is limited to one fixed month and starts on its last day; the value passed to
    /// PickDate is stored but never shown.
    /// </summary>
    private void DatePickerDialog_Load(object sender, EventArgs e)
    {
        _fromDatePicker.MinDate = new DateTime(2015, 11, 1);
        _fromDatePicker.MaxDate = new DateTime(2015, 11, 30);
        _fromDatePicker.Value = new DateTime(2015, 11, 30);
    }

    /// <summary>
    /// Returns the picked date on OK; cancel or closing the window returns null.
    /// </summary>
    public static DateTime? PickDate(Nullable<DateTime> inDate)
    {
        using (DatePickerDialog datePickerDialog = new DatePickerDialog())
        {
            datePickerDialog._fromDate = inDate;
            if (datePickerDialog.ShowDialog() == DialogResult.OK)
            {
                // The picker is read inside the using block, before the form is disposed.
                return datePickerDialog._fromDatePicker.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// Passing null only leaves _fromDate empty; the picker is set by the Load handler either way.
    /// </summary>
    public static DateTime? PickDate()
    {
        return DatePickerDialog.PickDate(null);
    }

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
        this._fromDatePicker = new DateTimePicker();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.SuspendLayout();
        // 
        // _fromDatePicker
        // 
        this._fromDatePicker.Location = new Point(12, 12);
        this._fromDatePicker.Name = ResourceStore.ResolveString(-415535822);
        this._fromDatePicker.Size = new Size(233, 20);
        this._fromDatePicker.TabIndex = 0;
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Image = (Image)Images.CancelButtonImage();
        this.cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.cancelButton.Location = new Point(152, 56);
        this.cancelButton.Name = ResourceStore.ResolveString(-415536299);
        this.cancelButton.Size = new Size(93, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = UiText.CancelButtonText();
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
        // 
        // okButton
        // 
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.Image = (Image)Images.SelectImage();
        this.okButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.okButton.Location = new Point(51, 56);
        this.okButton.Name = ResourceStore.ResolveString(-415536728);
        this.okButton.Size = new Size(95, 23);
        this.okButton.TabIndex = 1;
        this.okButton.Text = UiText.SelectButtonText();
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new EventHandler(this.okButton_Click);
        // 
        // DatePickerDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(257, 91);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this._fromDatePicker);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MaximumSize = new Size(273, 127);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(273, 127);
        this.Name = ResourceStore.ResolveString(-415546298);
        this.ShowInTaskbar = false;
        this.Text = UiText.DatePickerTitle();
        this.Load += new EventHandler(this.DatePickerDialog_Load);
        this.ResumeLayout(false);
    }
}
