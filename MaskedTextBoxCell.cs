/*
 * A grid text cell edited through MaskedTextBoxEditingControl, which EditType names so the grid
 * hosts that control. When editing starts, InitializeEditingControl takes the mask, prompt
 * character and validating type from the owning MaskedTextBoxColumn.
 */
using System.Windows.Forms;
using TortaRo.Controls;

internal sealed class MaskedTextBoxCell : DataGridViewTextBoxCell
{
    private string mask;
    private char promptChar;
    private DataGridViewTriState cutCopyState;
    private DataGridViewTriState textMaskState;
    private System.Type validatingType;

    /// <summary>
    /// Defaults: empty mask, '_' as prompt, both tri-states NotSet and string as the validating
    /// type.
    /// </summary>
    public MaskedTextBoxCell()
    {
        mask = string.Empty;
        promptChar = '_';
        cutCopyState = System.Windows.Forms.DataGridViewTriState.NotSet;
        textMaskState = System.Windows.Forms.DataGridViewTriState.NotSet;
        validatingType = typeof (string);
    }

    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
        DataGridViewCellStyle dataGridViewCellStyle)
    {
        // The base call comes first so the grid's editing control is set up before the mask
        // settings are applied to it.
        base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        var mtbEditingControl = this.DataGridView.EditingControl as MaskedTextBoxEditingControl;
        var col = this.OwningColumn;
        // In any other column type the editing control keeps only the base setup.
        if (!(col is MaskedTextBoxColumn))
        {
            return;
        }
        var unboundCol = (MaskedTextBoxColumn) col;
        mtbEditingControl.Mask = unboundCol.GetMask();
        mtbEditingControl.PromptChar = unboundCol.GetPromptChar();
        // Both formats always include prompts and literals, so text read from or copied out of the
        // control keeps the mask's placeholders and fixed characters.
        mtbEditingControl.CutCopyMaskFormat = MaskFormat.IncludePromptAndLiterals;
        mtbEditingControl.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
        mtbEditingControl.ValidatingType = unboundCol.GetValueType();
        // Value must be null or a string here; any other type makes the cast throw
        // InvalidCastException.
        mtbEditingControl.Text = (string) this.Value;
    }

    public override System.Type EditType
    {
        get { return typeof (MaskedTextBoxEditingControl); }
    }

    public string GetMask()
    {
        return mask;
    }

    public void SetMask(string value)
    {
        mask = value;
    }

    public char GetPromptChar()
    {
        return promptChar;
    }

    public void SetPromptChar(char value)
    {
        promptChar = value;
    }

    public DataGridViewTriState GetCutCopyState()
    {
        return cutCopyState;
    }

    public void SetCutCopyState(DataGridViewTriState value)
    {
        cutCopyState = value;
    }

    public DataGridViewTriState GetTextMaskState()
    {
        return textMaskState;
    }

    public void SetTextMaskState(DataGridViewTriState value)
    {
        textMaskState = value;
    }

    public System.Type GetValidatingType()
    {
        return validatingType;
    }

    public void SetValidatingType(System.Type value)
    {
        validatingType = value;
    }

    /// <summary>
    /// NotSet and False both give false.
    /// </summary>
    protected static bool IsTrue(DataGridViewTriState dgvts)
    {
        return (dgvts == DataGridViewTriState.True);
    }
}
