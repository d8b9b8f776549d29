/*
 * Carries the outcome of a save as a ResultBase: the base holds the error code and exception, and
 * this class adds either an ObjectRef payload or a display name. Its overrides fix the context to
 * a single view, the FRCSave operation and the FRCEdit scope, and GetData hands back the payload.
 * The display-name constructor is the only one that sets DuplicateUniqueKeyExpectedError by
 * itself, and that is the one code IsExpectedError accepts.
 */
using System;
using System.Data.SqlServerCe;

internal sealed class DuplicateKeyException2 : ResultBase, IDisplayable
{
    
    private ObjectRef payload;
    
    private string displayName;
    
    public DuplicateKeyException2(DatabaseErrorCode errorCode, System.Exception exception) : 
            base(errorCode, exception)
    {
        this.payload = null;
    }
    
    /// <summary>
    /// A payload alone means success: NoError with no exception.
    /// </summary>
    public DuplicateKeyException2(ObjectRef payload) : 
            base(DatabaseErrorCode.NoError, null)
    {
        this.payload = payload;
    }
    
    public DuplicateKeyException2(ObjectRef payload, DatabaseErrorCode errorCode, System.Exception exception) : 
            base(errorCode, exception)
    {
        this.payload = payload;
    }
    
    /// <summary>
    /// Used for a duplicate unique key; the payload stays null, so GetData returns null and only
    /// the display name describes the failing item.
    /// </summary>
    public DuplicateKeyException2(string displayName, System.Exception exception) : 
            base(DatabaseErrorCode.DuplicateUniqueKeyExpectedError, exception)
    {
        this.payload = null;
        this.displayName = displayName;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public string GetDisplayName()
    {
        return this.displayName;
    }
    
    public ObjectRef GetPayload()
    {
        return this.payload;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object GetData()
    {
        return this.payload;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object[] GetParameters()
    {
        return null;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.FRCSave;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FRCEdit;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override bool IsExpectedError()
    {
        // True only for DuplicateUniqueKeyExpectedError, whether it came from the display-name
        // constructor or was passed to another one.
        return (this.GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError);
    }
}
