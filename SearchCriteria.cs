/// <summary>
/// Extends OptionRecord with code, Label2 and note strings, which the eight-argument constructor
/// takes after the five base values. The nullable minimum and maximum start as null, meaning unset,
/// and the page size starts at 1. Their setters store any value as given, with no range or ordering
/// checks.
/// </summary>
internal sealed class SearchCriteria : OptionRecord
{
	internal string Code;

	internal string Label2;

	internal string Note;

	internal int? MinimumValue = default(int?);

	internal int? MaximumValue = default(int?);

	internal int PageSize = 1;

	public SearchCriteria()
	{
	}

	public SearchCriteria(int id, string name, int? parentId, string value, string description, string code, string label2, string note) : base(id, name, parentId, value, description)
	{
		Code = code;
		Label2 = label2;
		Note = note;
	}

	public string GetNote()
	{
		return Note;
	}

	public string GetCode()
	{
		return Code;
	}

	public string GetLabel2()
	{
		return Label2;
	}

	public int? GetMinimumValue()
	{
		return MinimumValue;
	}

	public void SetMinimumValue(int? value)
	{
		MinimumValue = value;
	}

	public int? GetMaximumValue()
	{
		return MaximumValue;
	}

	public void SetMaximumValue(int? value)
	{
		MaximumValue = value;
	}

	public int GetPageSize()
	{
		return PageSize;
	}

	public void SetPageSize(int value)
	{
		PageSize = value;
	}
}
