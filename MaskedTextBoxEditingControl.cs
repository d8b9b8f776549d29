using System;
using System.Windows.Forms;

/// <summary>
/// The MaskedTextBox that edits a MaskedTextBoxCell; MaskedTextBoxCell.InitializeEditingControl
/// sets its mask from the column.
/// </summary>
internal sealed class MaskedTextBoxEditingControl : MaskedTextBox, IDataGridViewEditingControl
{
    private DataGridView dataGridView;
    private int rowIndex;
    private bool valueChanged;

    public MaskedTextBoxEditingControl()
    {
        this.TabStop = false;
    }

    public DataGridView EditingControlDataGridView
    {
        get { return dataGridView; }
        set { dataGridView = value; }
    }

    public object EditingControlFormattedValue
    {
        get { return this.Text; }
        set { this.Text = value as string; }
    }

    public int EditingControlRowIndex
    {
        get { return rowIndex; }
        set { rowIndex = value; }
    }

    public bool EditingControlValueChanged
    {
        get { return valueChanged; }
        set { valueChanged = value; }
    }

    public Cursor EditingPanelCursor
    {
        get { return Cursors.IBeam; }
    }

    public bool RepositionEditingControlOnValueChange
    {
        get { return false; }
    }

    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
    {
        return this.Text;
    }

    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style)
    {
        this.Font = style.Font;
        this.ForeColor = style.ForeColor;
        this.BackColor = style.BackColor;
        this.TextAlign = ToHorizontalAlignment(style.Alignment);
    }

    /// <summary>
    /// The control keeps the keys it moves the caret with while the caret can still move that way;
    /// the grid gets the others.
    /// </summary>
    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
        switch (keyData & Keys.KeyCode)
        {
            case Keys.Left:
            case Keys.Home:
                return this.SelectionStart > 0 || this.SelectionLength > 0;
            case Keys.Right:
            case Keys.End:
                return this.SelectionStart < this.Text.Length || this.SelectionLength > 0;
            case Keys.Delete:
                return true;
            default:
                return !dataGridViewWantsInputKey;
        }
    }

    public void PrepareEditingControlForEdit(bool selectAll)
    {
        if (selectAll)
        {
            this.SelectAll();
        }
        else
        {
            this.SelectionStart = this.Text.Length;
        }
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        valueChanged = true;
        if (dataGridView != null)
        {
            dataGridView.NotifyCurrentCellDirty(true);
        }
    }

    private static HorizontalAlignment ToHorizontalAlignment(DataGridViewContentAlignment alignment)
    {
        switch (alignment)
        {
            case DataGridViewContentAlignment.TopCenter:
            case DataGridViewContentAlignment.MiddleCenter:
            case DataGridViewContentAlignment.BottomCenter:
                return HorizontalAlignment.Center;
            case DataGridViewContentAlignment.TopRight:
            case DataGridViewContentAlignment.MiddleRight:
            case DataGridViewContentAlignment.BottomRight:
                return HorizontalAlignment.Right;
            default:
                return HorizontalAlignment.Left;
        }
    }
}
