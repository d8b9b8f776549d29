using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks for a month and a year and hands them back as the key of a monthly period record
/// (item id = year, version = month, label = month name).
/// </summary>
internal sealed class RecordLookup : Form
{
    private ComboBox comboMonth;
    private ComboBox comboYear;
    private Button buttonOk;
    private Button buttonCancel;
    private bool includeAll;

    private RecordLookup(bool includeAll)
    {
        this.includeAll = includeAll;
        this.comboMonth = new ComboBox();
        this.comboYear = new ComboBox();
        this.buttonOk = new Button();
        this.buttonCancel = new Button();
        this.comboMonth.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboMonth.Location = new Point(12, 12);
        this.comboMonth.Size = new Size(140, 21);
        this.comboYear.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboYear.Location = new Point(160, 12);
        this.comboYear.Size = new Size(80, 21);
        this.buttonOk.Text = UiText.OkText();
        this.buttonOk.DialogResult = DialogResult.OK;
        this.buttonOk.Location = new Point(64, 48);
        this.buttonCancel.Text = UiText.CancelText();
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new Point(152, 48);
        this.AcceptButton = this.buttonOk;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(252, 84);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = UiText.MonthLabel();
        this.Controls.AddRange(new Control[] { this.comboMonth, this.comboYear, this.buttonOk, this.buttonCancel });
        DateComboHelper.FillMonthCombo(this.comboMonth, includeAll);
        DateComboHelper.FillYearCombo(this.comboYear);
    }

    /// <summary>
    /// Shows the dialog; null on cancel. With includeAll the month list starts with "all months",
    /// which gives month 0.
    /// </summary>
    public static RowKey SelectRecord(bool includeAll)
    {
        using (RecordLookup form = new RecordLookup(includeAll))
        {
            if (form.ShowDialog() != DialogResult.OK)
                return null;
            return form.GetKey();
        }
    }

    private RowKey GetKey()
    {
        int month = DateComboHelper.GetSelectedMonth(this.comboMonth, this.includeAll);
        RowKey key = new RowKey();
        key.SetIsTemporary(false);
        key.SetItemId((int)this.comboYear.SelectedItem);
        key.SetVersion(month);
        key.SetLabel(month > 0 ? DateComboHelper.GetMonthName(month) : string.Empty);
        return key;
    }
}
