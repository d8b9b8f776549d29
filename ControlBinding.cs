using System.Windows.Forms;

/// <summary>
/// One row of a dialog layout: a label (may be null) and the control beside it, as ControlLayout
/// aligns and stacks them.
/// </summary>
internal sealed class ControlBinding
{
    private Control label;
    private Control control;

    public Control GetLabel()
    {
        return label;
    }

    public void SetLabel(Control value)
    {
        label = value;
    }

    public Control GetControl()
    {
        return control;
    }

    public void SetControl(Control value)
    {
        control = value;
    }
}
