using System;

/// <summary>
/// Result of a database operation that can carry a SequenceNumber payload or, for a duplicate
/// unique key, the offending key text.
/// </summary>
internal sealed class DuplicateKeyFault : ResultBase, IDisplayable
{

    private SequenceNumber payload;

	private string duplicateKey;

	/// <summary>
	/// Error-only result, so GetPayload and GetData return null.
	/// </summary>
	public DuplicateKeyFault(DatabaseErrorCode code, Exception exception)
		: base(code, exception)
	{
		payload = null;
	}
	/// <summary>
	/// Success result: the error code is NoError and there is no exception.
	/// </summary>
	public DuplicateKeyFault(SequenceNumber value)
		: base(DatabaseErrorCode.NoError, null)
	{
		payload = value;
	}
	public DuplicateKeyFault(SequenceNumber value, DatabaseErrorCode code, Exception exception)
		: base(code, exception)
	{
		payload = value;
	}
    /// <summary>
    /// Always records DuplicateUniqueKeyExpectedError, so IsExpectedError is true for results built
    /// here. Only this constructor sets the key that GetDisplayName returns; the payload stays
    /// null.
    /// </summary>
    public DuplicateKeyFault(string duplicateKey, Exception exception)
		: base(DatabaseErrorCode.DuplicateUniqueKeyExpectedError, exception)
	{
		payload = null;
        this.duplicateKey = duplicateKey;
	}

	public SequenceNumber GetPayload()
	{
		return payload;
	}

    #region DDG Interface

    public override object GetData()
    {
        return payload;
    }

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

    /// <summary>
    /// This is decided by the error code alone, so any constructor given
    /// DuplicateUniqueKeyExpectedError reports true, even when no key text was stored.
    /// </summary>
    public override bool IsExpectedError()
    {
        return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;   
    }

    #endregion

    #region New Code

    /// <summary>
    /// Returns null unless the result was built with the duplicate-key constructor.
    /// </summary>
    public string GetDisplayName()
    {
        return duplicateKey;
    }

    #endregion
}
