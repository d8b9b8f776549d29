using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class GetResult : ResultBase
{
    private ConfigurationRecord configuration;

    public GetResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public GetResult(ConfigurationRecord configuration) : base(DatabaseErrorCode.NoError, null)
    {
        this.configuration = configuration;
    }

    public ConfigurationRecord GetConfiguration()
    {
        return this.configuration;
    }

    public override object GetData()
    {
        return this.configuration;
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
