using System;

internal sealed class FilterCriteria:NodeBase
{

	/// <summary>
	/// Plain data record; the fields are internal and the constructor copies each argument in the
	/// order it is declared.
	/// </summary>
	internal bool IsActive;

	public bool GetIsActive()
	{
		return IsActive;
	}
	public bool GetIsHidden()
	{
		return IsHidden;
	}

	internal System.String Title;

	public System.String GetTitle()
	{
		return Title;
	}

	internal int Priority;

	public int GetPriority()
	{
		return Priority;
	}

	internal System.String Category;

	public System.String GetCategory()
	{
		return Category;
	}

	internal System.Nullable<int> ParentId;
	internal System.String Code;

	public System.Nullable<int> GetParentId()
	{
		return ParentId;
	}
	internal System.String Label;

	public System.String GetCode()
	{
		return Code;
	}

	internal System.String Description;

	public System.String GetLabel()
	{
		return Label;
	}

	internal System.String Summary;

	public System.String GetDescription()
	{
		return Description;
	}

	internal System.String Notes;

	public System.String GetSummary()
	{
		return Summary;
	}

	internal System.String Reference;

	public System.String GetNotes()
	{
		return Notes;
	}

	internal System.String Source;

	public System.String GetReference()
	{
		return Reference;
	}
	internal System.String Target;

	public System.String GetSource()
	{
		return Source;
	}

	internal System.String Alias;

	public System.String GetTarget()
	{
		return Target;
	}
	internal System.String Remark;

	public System.String GetAlias()
	{
		return Alias;
	}

	internal bool IsHidden;
	public FilterCriteria()
	{
	}

	/// <summary>
	/// Sets all sixteen fields; the parameter order matches the field meaning, not the order the
	/// getters appear in.
	/// </summary>
	public FilterCriteria(bool isActive, System.String title, int priority, System.String category, System.Nullable<int> parentId, System.String code, System.String label, System.String description, System.String summary, System.String notes, System.String reference, System.String source, System.String target, System.String alias, System.String remark, bool isHidden)
	{
		IsActive = isActive;
		Title = title;
		Priority = priority;
		Category = category;
		ParentId = parentId;
		Code = code;
		Label = label;
		Description = description;
		Summary = summary;
		Notes = notes;
		Reference = reference;
		Source = source;
		Target = target;
		Alias = alias;
		Remark = remark;
		IsHidden = isHidden;
	}

	public System.String GetRemark()
	{
		return Remark;
	}
}
