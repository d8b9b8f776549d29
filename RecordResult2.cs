using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class RecordResult2 : ResultBase
{
    private ConnectionInfo connectionInfo;

    public RecordResult2(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public RecordResult2(ConnectionInfo connectionInfo) : base(DatabaseErrorCode.NoError, null)
    {
        this.connectionInfo = connectionInfo;
    }

    public ConnectionInfo GetConnectionInfo()
    {
        return this.connectionInfo;
    }

    public override object GetData()
    {
        return this.connectionInfo;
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
