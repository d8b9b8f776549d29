/*
 * Result object wrapping an array of CategoryNode3 entries together with the error code and
 * exception kept by ResultBase. The success constructor passes NoError and no exception; the
 * error-only constructor stores a null array. GetFields, GetData and GetParameters all hand back
 * that same array, and the overrides report a table view under the FMAGroupView permission and
 * change scope.
 */
using System;

internal sealed class FmaGroupResponse : ResultBase
{
	#region Public Fields

	public CategoryNode3[] GetFields()
	{
		return m_FMAGroups;
	}
	#endregion Public Fields

	#region Private Fields
	CategoryNode3[] m_FMAGroups;
	#endregion Private Fields

	#region Constructor
	public FmaGroupResponse (DatabaseErrorCode ErrId, Exception exSource) : 
		base (ErrId, exSource)
	{
		m_FMAGroups = null;
	}

	public FmaGroupResponse (CategoryNode3[] fmaGroups) : 
		base(DatabaseErrorCode.NoError, null)
	{
		m_FMAGroups = fmaGroups;
	}
	
	public FmaGroupResponse (CategoryNode3[] fmaGroups, DatabaseErrorCode ErrId, Exception exSource) : 
		base (ErrId, exSource)
	{
		m_FMAGroups = fmaGroups;
	}
	#endregion Constructor

	#region Override Methods
	/// <summary>
	/// Returns the same array as GetParameters; it may be null.
	/// </summary>
	public override object GetData()
	{
		return m_FMAGroups;
	}

	public override object[] GetParameters()
	{
		return m_FMAGroups;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Table;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.FMAGroupView;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.FMAGroupView;
	}
	#endregion Override Methods
}
