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

    public override object __n54fb296868dae30559efabf8()
    {
        return this.entry;
    }

    /// <summary>
    /// A single entry has no array form, so this returns null.
    /// </summary>
    public override object[] GetEntryArray()
    {
        return null;
    }

    public override ViewMode2 __nc5df0957ca48ef602badf0cc()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetViewInternal()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetInternalState()
    {
        return PermissionTarget.Internal;
    }
}
