/*
 * Holds the values of a report edit request as a result object: the full constructor stores them
 * and the getters hand them back unchanged. The overrides expose the title as the data, report no
 * parameter list, and return a fixed view mode, operation and change scope. An error result built
 * with the other constructor answers every getter with its field default, so GetData and GetTitle
 * give null there.
 */
using System;

/// <summary>
/// Edit request result. The error constructor leaves every field at its default; the full
/// constructor always reports DatabaseErrorCode.NoError.
/// </summary>
internal sealed class ReportEditRequest : ResultBase
{
    private string title;
    /// <summary>
    /// Nullable, so a request with no sort order gives null instead of 0.
    /// </summary>
    private System.Nullable<int> sortOrder;
    private string subtitle;
    private string footer;
    /// <summary>
    /// The seven ColumnOptions fields are stored as given; nothing here compares minimum with
    /// maximum or relates the two operands.
    /// </summary>
    private ColumnOptions leftOperand;
    private ColumnOptions rightOperand;
    private ColumnOptions minimum;
    private ColumnOptions maximum;
    private ColumnOptions defaultValue;
    private ColumnOptions alternateValue;
    private ColumnOptions extraValue;
    private bool isEditable;
    private bool isRequired;
    private SelectionMode2 startTime;
    private SelectionMode2 endTime;
    private SelectionMode view;
    private TotalMode source;

    /// <summary>
    /// Param c-tor
    /// </summary>
    /// <param name="error">Error</param>
    /// <param name="exception">Exception</param>
    public ReportEditRequest(DatabaseErrorCode error, System.Exception exception) : base(error, exception)
    {
    }

    /// <summary>
    /// Param c-tor
    /// </summary>
    public ReportEditRequest(string title, System.Nullable<int> sortOrder, string subtitle, string footer, ColumnOptions leftOperand, ColumnOptions rightOperand, ColumnOptions minimum, ColumnOptions maximum, ColumnOptions defaultValue, ColumnOptions alternateValue, SelectionMode2 startTime, SelectionMode2 endTime, SelectionMode view, bool isEditable, TotalMode source, ColumnOptions extraValue, bool isRequired) : base(DatabaseErrorCode.NoError, null)
    {
        // The parameter order differs from the field order: startTime, endTime and view come
        // before isEditable, and source, extraValue and isRequired come last, so a positional call
        // must follow the signature, not the field list.
        this.title = title;
        this.sortOrder = sortOrder;
        this.subtitle = subtitle;
        this.footer = footer;
        this.leftOperand = leftOperand;
        this.rightOperand = rightOperand;
        this.minimum = minimum;
        this.maximum = maximum;
        this.defaultValue = defaultValue;
        this.alternateValue = alternateValue;
        this.isEditable = isEditable;
        this.startTime = startTime;
        this.endTime = endTime;
        this.view = view;
        this.source = source;
        this.extraValue = extraValue;
        this.isRequired = isRequired;
    }

    public TotalMode GetSource()
    {
        return this.source;
    }

    public ColumnOptions GetExtraValue()
    {
        return this.extraValue;
    }

    public bool GetIsEditable()
    {
        return this.isEditable;
    }

    public ColumnOptions GetLeftOperand()
    {
        return this.leftOperand;
    }

    public ColumnOptions GetRightOperand()
    {
        return this.rightOperand;
    }

    public ColumnOptions GetMinimum()
    {
        return this.minimum;
    }

    public ColumnOptions GetMaximum()
    {
        return this.maximum;
    }

    public ColumnOptions GetDefaultValue()
    {
        return this.defaultValue;
    }

    public ColumnOptions GetAlternateValue()
    {
        return this.alternateValue;
    }

    public string GetTitle()
    {
        return this.title;
    }

    public System.Nullable<int> GetSortOrder()
    {
        return this.sortOrder;
    }

    public string GetSubtitle()
    {
        return this.subtitle;
    }

    public string GetFooter()
    {
        return this.footer;
    }

    #region Public abstract methods
    /// <summary>
    /// The title serves as the single value for this request.
    /// </summary>
    public override object GetData()
    {
        // For an error result the title was never set, so this returns null.
        return this.title;
    }

    public override object[] GetParameters()
    {
        // This request has no argument list; callers get null, not an empty array.
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        // Operation and scope are fixed for the type, so every instance reports the same pair,
        // including one built with the error constructor.
        return AccessPermission.ReportRequestEdit;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ReportEdit;
    }
    #endregion

    public SelectionMode2 GetStartTime()
    {
        return this.startTime;
    }

    public SelectionMode2 GetEndTime()
    {
        return this.endTime;
    }

    public SelectionMode GetView()
    {
        return this.view;
    }

    /// <summary>
    /// isRequired is the last constructor argument; an error result gives false here.
    /// </summary>
    public bool GetIsRequired()
    {
        return this.isRequired;
    }
}
