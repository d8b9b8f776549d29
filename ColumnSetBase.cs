/// <summary>
/// A tree item whose subclasses must expose their columns as a StatefulRecordBase array, both for
/// reading and for replacing.
/// </summary>
public abstract class ColumnSetBase : TreeItem
{
    public abstract StatefulRecordBase[] GetColumns();
    public abstract void SetColumns(StatefulRecordBase[] value);
}
