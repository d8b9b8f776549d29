using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class NextNumberResult : ResultBase
{
    private NameHolder valueValue;

    public NextNumberResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a failed result that still carries the data.
    /// </summary>
    public NextNumberResult(DatabaseErrorCode code, Exception error, NameHolder valueValue) : base(code, error)
    {
        this.valueValue = valueValue;
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public NextNumberResult(NameHolder valueValue) : base(DatabaseErrorCode.NoError, null)
    {
        this.valueValue = valueValue;
    }

    public NameHolder GetValue()
    {
        return this.valueValue;
    }

    public override object GetData()
    {
        return this.valueValue;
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
