using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class BudgetRecord
{
    internal int attribute_id;
    internal int property_id;
    internal System.DateTime attribute_adate;
    internal int? object_id;
    internal string object_number;
    internal decimal amount;
    internal decimal icvalue;
    internal string note;
    internal string cnote;
    internal string param_modification_time;
    internal int? variant_unit_id;
    internal string editor_id;
    internal string unit_name;
    internal int owner_type_id;
    internal int content_type_id;
    internal string owner_number;
    internal string apply_result;
    internal int change_mode;
    internal int int_value;
    internal string param_version_num;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public BudgetRecord()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public BudgetRecord(int attribute_id, int property_id, System.DateTime attribute_adate, int? object_id, string object_number, decimal amount, decimal icvalue, string note, string cnote, string param_modification_time, int? variant_unit_id, string editor_id, string unit_name, int owner_type_id, int content_type_id, string owner_number, string apply_result, int change_mode, int int_value, string param_version_num)
    {
        this.attribute_id = attribute_id;
        this.property_id = property_id;
        this.attribute_adate = attribute_adate;
        this.object_id = object_id;
        this.object_number = object_number;
        this.amount = amount;
        this.icvalue = icvalue;
        this.note = note;
        this.cnote = cnote;
        this.param_modification_time = param_modification_time;
        this.variant_unit_id = variant_unit_id;
        this.editor_id = editor_id;
        this.unit_name = unit_name;
        this.owner_type_id = owner_type_id;
        this.content_type_id = content_type_id;
        this.owner_number = owner_number;
        this.apply_result = apply_result;
        this.change_mode = change_mode;
        this.int_value = int_value;
        this.param_version_num = param_version_num;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.attribute_id);
        writer.Write(this.property_id);
        writer.Write(this.attribute_adate.ToBinary());
        BinaryFieldIO.WriteNullableInt(writer, this.object_id);
        BinaryFieldIO.WriteString(writer, this.object_number);
        writer.Write(this.amount);
        writer.Write(this.icvalue);
        BinaryFieldIO.WriteString(writer, this.note);
        BinaryFieldIO.WriteString(writer, this.cnote);
        BinaryFieldIO.WriteString(writer, this.param_modification_time);
        BinaryFieldIO.WriteNullableInt(writer, this.variant_unit_id);
        BinaryFieldIO.WriteString(writer, this.editor_id);
        BinaryFieldIO.WriteString(writer, this.unit_name);
        writer.Write(this.owner_type_id);
        writer.Write(this.content_type_id);
        BinaryFieldIO.WriteString(writer, this.owner_number);
        BinaryFieldIO.WriteString(writer, this.apply_result);
        writer.Write(this.change_mode);
        writer.Write(this.int_value);
        BinaryFieldIO.WriteString(writer, this.param_version_num);
    }

    /// <summary>
    /// Reads a BudgetRecord written by WriteTo.
    /// </summary>
    public static BudgetRecord ReadFrom(BinaryReader reader)
    {
        BudgetRecord result = new BudgetRecord();
        result.attribute_id = reader.ReadInt32();
        result.property_id = reader.ReadInt32();
        result.attribute_adate = System.DateTime.FromBinary(reader.ReadInt64());
        result.object_id = BinaryFieldIO.ReadNullableInt(reader);
        result.object_number = BinaryFieldIO.ReadString(reader);
        result.amount = reader.ReadDecimal();
        result.icvalue = reader.ReadDecimal();
        result.note = BinaryFieldIO.ReadString(reader);
        result.cnote = BinaryFieldIO.ReadString(reader);
        result.param_modification_time = BinaryFieldIO.ReadString(reader);
        result.variant_unit_id = BinaryFieldIO.ReadNullableInt(reader);
        result.editor_id = BinaryFieldIO.ReadString(reader);
        result.unit_name = BinaryFieldIO.ReadString(reader);
        result.owner_type_id = reader.ReadInt32();
        result.content_type_id = reader.ReadInt32();
        result.owner_number = BinaryFieldIO.ReadString(reader);
        result.apply_result = BinaryFieldIO.ReadString(reader);
        result.change_mode = reader.ReadInt32();
        result.int_value = reader.ReadInt32();
        result.param_version_num = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
