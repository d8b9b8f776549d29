using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Base of the record edit dialogs: a two-column table with the labels on the left and the inputs
/// on the right, OK and Cancel buttons below, input validation marked with an error provider, and
/// the save / is-modified / delete-or-unlock-on-close hooks that each dialog fills in.
/// OK saves and closes only when SaveChanges succeeds; closing otherwise with unsaved changes
/// asks first; the dialog always calls DeleteRecord once it is closed.
/// </summary>
internal abstract class DialogBase : Form
{
    /// <summary>
    /// The dialog's title, also the caption of its questions.
    /// </summary>
    protected string TitleText;

    /// <summary>
    /// Set when an input changes after the dialog has loaded; the dialogs clear it once saved.
    /// </summary>
    protected bool DataModified;

    protected TableLayoutPanel layoutTable;
    protected Panel labelPanel;
    protected Panel inputPanel;
    protected Button okButton;
    protected Button cancelButton;

    private FlowLayoutPanel buttonPanel;
    private ErrorProvider errorProvider;
    private List<Control> inputs = new List<Control>();
    private EditMode editMode;
    private bool loaded;

    protected DialogBase()
    {
        this.SuspendLayout();
        layoutTable = new TableLayoutPanel();
        labelPanel = new Panel();
        inputPanel = new Panel();
        buttonPanel = new FlowLayoutPanel();
        okButton = new Button();
        cancelButton = new Button();
        errorProvider = new ErrorProvider();
        errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        errorProvider.ContainerControl = this;

        layoutTable.ColumnCount = 2;
        layoutTable.RowCount = 1;
        layoutTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
        layoutTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        layoutTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        layoutTable.Dock = DockStyle.Fill;
        labelPanel.Dock = DockStyle.Fill;
        inputPanel.Dock = DockStyle.Fill;
        layoutTable.Controls.Add(labelPanel, 0, 0);
        layoutTable.Controls.Add(inputPanel, 1, 0);

        okButton.Text = UiText.OkButton();
        okButton.Click += new EventHandler(OnOkClick);
        cancelButton.Text = UiText.Cancel();
        cancelButton.DialogResult = DialogResult.Cancel;
        buttonPanel.FlowDirection = FlowDirection.RightToLeft;
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.AutoSize = true;
        buttonPanel.Controls.Add(cancelButton);
        buttonPanel.Controls.Add(okButton);

        this.Controls.Add(layoutTable);
        this.Controls.Add(buttonPanel);
        this.CancelButton = cancelButton;
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }

    public EditMode GetEditMode()
    {
        return editMode;
    }

    public void SetEditMode(EditMode value)
    {
        editMode = value;
    }

    /// <summary>
    /// Validates the inputs and stores the record; true when it was stored.
    /// </summary>
    protected abstract bool SaveChanges();

    /// <summary>
    /// True when the inputs differ from the record the dialog was opened on (Edit mode only).
    /// </summary>
    protected abstract bool HasChanges();

    /// <summary>
    /// Runs once the dialog is closed, to delete or unlock what the dialog held on the server.
    /// </summary>
    protected abstract void DeleteRecord();

    /// <summary>
    /// Adds an input to those whose error marks BeginValidation clears.
    /// </summary>
    protected void RegisterInput(Control control)
    {
        if (!inputs.Contains(control))
        {
            inputs.Add(control);
        }
    }

    /// <summary>
    /// Right-aligns, in the label column, the label that lines up with each input.
    /// </summary>
    protected void ArrangeRows()
    {
        ControlBinding[] rows = ControlLayout.PairControls(labelPanel, inputPanel);
        foreach (ControlBinding row in rows)
        {
            Control label = row.GetLabel();
            if (label != null)
            {
                label.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                label.Left = labelPanel.ClientSize.Width - label.Width - 3;
            }
        }
    }

    /// <summary>
    /// Handler for the inputs' change events.
    /// </summary>
    protected void OnInputChanged(object sender, EventArgs e)
    {
        if (loaded)
        {
            DataModified = true;
        }
    }

    /// <summary>
    /// Starts a validation: clears the error marks and runs the inputs' own Validating events.
    /// </summary>
    protected bool BeginValidation()
    {
        foreach (Control input in inputs)
        {
            errorProvider.SetError(input, string.Empty);
        }
        return this.ValidateChildren();
    }

    /// <summary>
    /// Ends a validation: moves the focus to the first input (in tab order) marked with an error.
    /// </summary>
    protected bool EndValidation()
    {
        Control first = null;
        foreach (Control input in inputs)
        {
            if (errorProvider.GetError(input).Length > 0 && (first == null || input.TabIndex < first.TabIndex))
            {
                first = input;
            }
        }
        if (first != null)
        {
            first.Focus();
        }
        return first == null;
    }

    protected bool HasErrors()
    {
        foreach (Control input in inputs)
        {
            if (errorProvider.GetError(input).Length > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Marks an input whose text is empty (for a list, nothing chosen).
    /// </summary>
    protected bool ValidateRequired(Control control, string label)
    {
        RegisterInput(control);
        if (control.Text.Trim().Length == 0)
        {
            errorProvider.SetError(control, string.Format(UiText.RequiredFieldFormat(), label));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Marks an input whose text is not empty and not a number.
    /// </summary>
    protected bool ValidateNumber(Control control, string label)
    {
        RegisterInput(control);
        decimal number;
        string text = control.Text.Trim();
        if (text.Length > 0 && !decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
        {
            errorProvider.SetError(control, UiText.GetInvalidNumberMessage());
            return false;
        }
        return true;
    }

    /// <summary>
    /// Changes made while the dialog was being filled in before it showed do not count.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        DataModified = false;
        loaded = true;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        if (SaveChanges())
        {
            this.DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// In Edit mode the changes are those HasChanges finds; a new record counts as changed once an
    /// input changed.
    /// </summary>
    private bool IsModified()
    {
        if (!DataModified)
        {
            return false;
        }
        if (editMode == EditMode.Edit)
        {
            return HasChanges();
        }
        return true;
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);
        if (e.Cancel || this.DialogResult == DialogResult.OK || !IsModified())
        {
            return;
        }
        if (MessageBox.Show(this, UiText.ConfirmCloseUnsaved(), TitleText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        {
            e.Cancel = true;
        }
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        base.OnFormClosed(e);
        DeleteRecord();
    }
}
