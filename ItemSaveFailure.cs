using System;

/// <summary>
/// Result of saving one DisplayOptions entry, or an error. It is exposed as a single-item view.
/// </summary>
internal sealed class ItemSaveFailure : ResultBase
{
    private DisplayOptions entry;

    public ItemSaveFailure(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.entry = null;
    }

    /// <summary>
    /// Success case with code NoError.
    /// </summary>
    public ItemSaveFailure(DisplayOptions entry) : base(DatabaseErrorCode.NoError, null)
    {
        this.entry = entry;
    }

    public ItemSaveFailure(DisplayOptions entry, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.entry = entry;
    }

    public DisplayOptions GetEntry()
    {
        return this.entry;
    }

    public override object GetData()
    {
        return this.entry;
    }

    /// <summary>
    /// A single entry has no array form, so this returns null.
    /// </summary>
    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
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
