/// <summary>
/// Carries one boolean result or an error, exposed through the ResultBase overrides as a
/// single-view Iternal operation with an Internal change scope.
/// </summary>
internal sealed class FlagResult : ResultBase
{
    private bool _flag;

    /// <summary>
    /// _flag keeps its default of false here, so callers must check the error code to tell a
    /// failure from a false result.
    /// </summary>
    public FlagResult(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception) { }

    public FlagResult(bool flag) : base(DatabaseErrorCode.NoError, null)
    {
        _flag = flag;
    }

    public bool GetFlag()
    {
        return _flag;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        return _flag;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }
}
