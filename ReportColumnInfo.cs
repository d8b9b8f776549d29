/*
 * Describes a report column: id, title, order, an integer type code, visibility, summing and
 * segmentation. The column type is kept as an integer and turned into a ReportColumnType when
 * asked for. Static helpers check segmentation ranges and which period types fit a column type.
 */
using System.Windows.Forms;
using TortaRo.Common;

public sealed class ReportColumnInfo
{
	internal int ColumnId;

	internal string Title;

	internal int Order;

	internal int ColumnTypeValue;

	internal bool IsHidden;

	internal bool IsSummed;

	internal ReportColumnSegmentationType Segmentation;

	public ReportColumnInfo()
	{
	}

	public ReportColumnInfo(int columnId, string title, int order, int columnTypeValue, bool isHidden, bool isSummed, ReportColumnSegmentationType segmentation)
	{
		this.ColumnId = columnId;
		this.Title = title;
		this.Order = order;
		this.ColumnTypeValue = columnTypeValue;
		this.IsHidden = isHidden;
		this.IsSummed = isSummed;
		this.Segmentation = segmentation;
	}

	/// <summary>
	/// Accepts only 0 through 4 inclusive: 4 passes, while 5 and -1 fail.
	/// </summary>
	public static bool IsValidSegmentationIndex(int index)
	{
		if (index < 0)
		{
			return false;
		}
		if (index > 4)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Applies the same 0 to 4 range to the enum's integer value, so an out-of-range number cast to
	/// the enum, such as 7, is rejected.
	/// </summary>
	public static bool IsValidSegmentationType(ReportColumnSegmentationType type)
	{
		int value = (int)type;
		if (value < 0)
		{
			return false;
		}
		if (value > 4)
		{
			return false;
		}
		return true;
	}

	public int GetColumnId()
	{
		return this.ColumnId;
	}

	public string GetTitle()
	{
		return this.Title;
	}

	public int GetOrder()
	{
		return this.Order;
	}

	public int GetColumnTypeValue()
	{
		return this.ColumnTypeValue;
	}

	/// <summary>
	/// Goes through ToColumnType, so an unknown stored code still gives a column type instead of
	/// failing.
	/// </summary>
	public ReportColumnType GetColumnType()
	{
		return ReportColumnInfo.ToColumnType(this.ColumnTypeValue);
	}

	public bool GetIsHidden()
	{
		return this.IsHidden;
	}

	public bool GetIsSummed()
	{
		return this.IsSummed;
	}

	public static int ToColumnTypeValue(ReportColumnType columnType)
	{
		return (int)columnType;
	}

	public static ReportColumnType ToColumnType(int value)
	{
		int code = value;
		switch (code)
		{
		case 0:
			return ReportColumnType.YearPlan;
		case 1:
			return ReportColumnType.MonthPlan;
		case 2:
			return ReportColumnType.Fact;
		case 4:
			return ReportColumnType.MonthPrediction;
		case 3:
			return ReportColumnType.YearPrediction;
		// Any unlisted value, such as 7 or -1, falls back to MonthPlan.
		default:
			return ReportColumnType.MonthPlan;
		}
	}

	/// <summary>
	/// Only YearPlan is restricted: it is not applicable to Date or DateRange periods, and
	/// every other pairing returns true.
	/// </summary>
	public static bool IsPeriodApplicable(PeriodType periodType, ReportColumnType columnType)
	{
		if (columnType == ReportColumnType.YearPlan && (periodType == PeriodType.Date || periodType == PeriodType.DateRange))
		{
			return false;
		}
		return true;
	}

	public ReportColumnSegmentationType GetSegmentation()
	{
		return this.Segmentation;
	}
}
