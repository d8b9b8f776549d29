using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class DeleteResult2 : ResultBase
{
    private DeleteSuccess2 payloadValue;

    public DeleteResult2(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public DeleteResult2(DeleteSuccess2 payloadValue) : base(DatabaseErrorCode.NoError, null)
    {
        this.payloadValue = payloadValue;
    }

    /// <summary>
    /// Returns the name of the record that still references the deleted one. This delete reports
    /// no name, so it is null.
    /// </summary>
    public string GetReferencedName()
    {
        return null;
    }

    public DeleteSuccess2 GetPayload()
    {
        return this.payloadValue;
    }

    public override object GetData()
    {
        return this.payloadValue;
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
