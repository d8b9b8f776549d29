using System;

/// <summary>
///	予算表示画面の結果
/// </summary>
internal sealed class BudgetViewFault : ResultBase {

	private PageRecord[] m_items;

	public BudgetViewFault(DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
		// Error-only results have no items; GetItems and GetParameters return null.
		m_items = null;
	}

	/// <summary>
	/// Success result holding the page records shown in the table.
	/// </summary>
	public BudgetViewFault(PageRecord[] items) : base(DatabaseErrorCode.NoError, null) {
		m_items = items;
	}

	public BudgetViewFault(PageRecord[] items, DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
		m_items = items;
	}

	public PageRecord[] GetItems() {
		return m_items;
	}

	public override object GetData() {
		return m_items;
	}

	/// <summary>
	/// Returns the same array as GetData, since the table view uses the rows directly.
	/// </summary>
	public override object[] GetParameters() {
		return m_items;
	}

	public override ViewMode2 GetViewMode() {
		return ViewMode2.Table;
	}

	public override AccessPermission GetOperation() {
		return AccessPermission.BudgetView;
	}

	public override PermissionTarget GetChangeScope() {
		return PermissionTarget.BudgetView;
	}

}
