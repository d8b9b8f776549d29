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
}
