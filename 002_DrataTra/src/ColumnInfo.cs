using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnInfo
{
    internal int itemid;
    internal string name;
    internal int order;
    internal int kind;
    internal TortaRo.Common.PeriodType periodType;
    internal int periodTypeValue;
    internal int id;
    internal object uijValue;
    internal object uinValue;
    internal int uiiValue;
    internal int editorKind;
    internal string title;
    internal int Kind;
    internal string SQL;
    internal int CodeFieldIdx;
    internal int Id;
    internal string Name;
    internal int Width;
    internal int FieldId;
    internal string Value;
    internal int Type;
    internal int iPayDirectionID;
    internal string strPayDirectionCode;
    internal int iAllMoney;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnInfo()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnInfo(int itemid, string name, int order)
    {
        this.itemid = itemid;
        this.name = name;
        this.order = order;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the order.
    /// </summary>
    public int GetOrder()
    {
        return this.order;
    }

    /// <summary>
    /// Returns the kind.
    /// </summary>
    public int GetKind()
    {
        return this.kind;
    }

    /// <summary>
    /// Returns the period type.
    /// </summary>
    public TortaRo.Common.PeriodType GetPeriodType()
    {
        return this.periodType;
    }

    /// <summary>
    /// Returns the period type value.
    /// </summary>
    public int GetPeriodTypeValue()
    {
        return this.periodTypeValue;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the uij value.
    /// </summary>
    public object uij()
    {
        return this.uijValue;
    }

    /// <summary>
    /// Returns the uin value.
    /// </summary>
    public object uin()
    {
        return this.uinValue;
    }

    /// <summary>
    /// Returns the uii value.
    /// </summary>
    public int uii()
    {
        return this.uiiValue;
    }

    /// <summary>
    /// Returns the editor kind.
    /// </summary>
    public int GetEditorKind()
    {
        return this.editorKind;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.title;
    }
}
