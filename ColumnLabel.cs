/*
 * Pairs a CatalogKind value with its display text, and ToString returns that text, so anything
 * that shows the object through ToString shows the label. CreateLabels builds one label per input
 * value, in input order, and takes each text from KindLabels.GetKindLabel.
 */
using System.Collections.Generic;

internal sealed class ColumnLabel
{
    private CatalogKind kind;
    private string labelText;

    public ColumnLabel(CatalogKind value, string description)
    {
        this.kind = value;
        this.labelText = description;
    }

    #region Public Property
    public CatalogKind GetColumn()
    {
        return kind;
    }

    public string GetLabelText()
    {
        return labelText;
    }
    #endregion

    #region Overriden method
    public override string ToString()
    {
        return labelText;
    }
    #endregion

    public static ColumnLabel[] CreateLabels(CatalogKind[] values)
    {
        List<ColumnLabel> list = new List<ColumnLabel>();

        foreach (CatalogKind status in values)
        {
            list.Add(new ColumnLabel(status, KindLabels.GetKindLabel(status)));
        }

        return list.ToArray();
    }
}
