using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class EntryResult2 : ResultBase
{
    private NamedItem[] entries;
    private int nextOffset;

    public EntryResult2(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public EntryResult2(NamedItem[] entries, int nextOffset) : base(DatabaseErrorCode.NoError, null)
    {
        this.entries = entries;
        this.nextOffset = nextOffset;
    }

    public NamedItem[] GetEntries()
    {
        return this.entries;
    }

    public int GetNextOffset()
    {
        return this.nextOffset;
    }

    public override object GetData()
    {
        return this.entries;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }
}
