/*
 * Wraps one filter record and an optional expression as a single-valued item, so callers that read
 * Content through the base type get the filter itself.
 */
using System;
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class FilterItem : ItemBase
{
	internal DefaultRecord Filter;

	internal string Expression;

	public FilterItem()
	{
	}

	/// <summary>
	/// Leaves Expression null; use the four-argument overload to set it.
	/// </summary>
	public FilterItem(ResultCode mode, string description, DefaultRecord filter) : base(mode, description)
	{
		this.Filter = filter;
	}

	public FilterItem(ResultCode mode, string description, DefaultRecord filter, string expression) : base(mode, description)
	{
		this.Filter = filter;
		this.Expression = expression;
	}

	public string GetExpression()
	{
		return this.Expression;
	}

	public override ViewMode2 Cardinality
	{
		get
		{
			return ViewMode2.Single;
		}
	}

	public override object Content
	{
		get
		{
			return this.Filter;
		}
	}

	public DefaultRecord GetFilter()
	{
		return this.Filter;
	}
}
