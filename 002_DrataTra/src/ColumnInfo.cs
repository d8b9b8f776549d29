using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class ColumnInfo
{
    internal int kind;
    internal string name;
    internal int order;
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
    public ColumnInfo(int kind, string name, int order)
    {
        this.kind = kind;
        this.name = name;
        this.order = order;
    }

    /// <summary>
    /// Returns the kind.
    /// </summary>
    public int GetKind()
    {
        return this.kind;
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

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.kind);
        BinaryFieldIO.WriteString(writer, this.name);
        writer.Write(this.order);
        writer.Write((int)this.periodType);
        writer.Write(this.periodTypeValue);
        writer.Write(this.id);
        // this.uijValue cannot be written: no writer for object
        // this.uinValue cannot be written: no writer for object
        writer.Write(this.uiiValue);
        writer.Write(this.editorKind);
        BinaryFieldIO.WriteString(writer, this.title);
        writer.Write(this.Kind);
        BinaryFieldIO.WriteString(writer, this.SQL);
        writer.Write(this.CodeFieldIdx);
        writer.Write(this.Id);
        BinaryFieldIO.WriteString(writer, this.Name);
        writer.Write(this.Width);
        writer.Write(this.FieldId);
        BinaryFieldIO.WriteString(writer, this.Value);
        writer.Write(this.Type);
        writer.Write(this.iPayDirectionID);
        BinaryFieldIO.WriteString(writer, this.strPayDirectionCode);
        writer.Write(this.iAllMoney);
    }

    /// <summary>
    /// Reads a ColumnInfo written by WriteTo.
    /// </summary>
    public static ColumnInfo ReadFrom(BinaryReader reader)
    {
        ColumnInfo result = new ColumnInfo();
        result.kind = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.order = reader.ReadInt32();
        result.periodType = (TortaRo.Common.PeriodType)reader.ReadInt32();
        result.periodTypeValue = reader.ReadInt32();
        result.id = reader.ReadInt32();
        // result.uijValue cannot be read: no reader for object
        // result.uinValue cannot be read: no reader for object
        result.uiiValue = reader.ReadInt32();
        result.editorKind = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.Kind = reader.ReadInt32();
        result.SQL = BinaryFieldIO.ReadString(reader);
        result.CodeFieldIdx = reader.ReadInt32();
        result.Id = reader.ReadInt32();
        result.Name = BinaryFieldIO.ReadString(reader);
        result.Width = reader.ReadInt32();
        result.FieldId = reader.ReadInt32();
        result.Value = BinaryFieldIO.ReadString(reader);
        result.Type = reader.ReadInt32();
        result.iPayDirectionID = reader.ReadInt32();
        result.strPayDirectionCode = BinaryFieldIO.ReadString(reader);
        result.iAllMoney = reader.ReadInt32();
        return result;
    }

    /// <summary>
    /// Returns the stored value of a period type.
    /// </summary>
    public static int ToPeriodValue(TortaRo.Common.PeriodType periodType)
    {
        return (int)periodType;
    }

    /// <summary>
    /// True when the value names a period type.
    /// </summary>
    public static bool IsValidPeriodType(int value)
    {
        return Enum.IsDefined(typeof(TortaRo.Common.PeriodType), value);
    }

    /// <summary>
    /// True when the value names a report tier.
    /// </summary>
    public static bool IsValidKind(int kind)
    {
        return Enum.IsDefined(typeof(DataTier), kind);
    }
}
