/*
 * Carries one DetailedItemRecord and an array of PayDirection entries as a single-valued result,
 * and turns both into a flat binary form and back. Write emits a presence byte and the record's
 * fields, then a count and each entry, then the result code and description. ReadFields consumes
 * exactly that sequence, so any field added or moved must change in both methods at the same
 * position. Optional strings and nullable ints go through small private helpers that put a 0/1
 * flag byte before each value.
 */
using System;
using System.IO;

internal sealed class FieldSetResult : ItemBase {
    internal DetailedItemRecord fieldSet;
    internal PayDirection[] fields;

    /// <summary>
    /// Read uses this parameterless constructor and then fills every field from the stream through
    /// ReadFields.
    /// </summary>
    public FieldSetResult() {
    }

    public FieldSetResult(ResultCode code, string description, DetailedItemRecord fieldSet, PayDirection[] fields) : base(code, description) {
        this.fieldSet = fieldSet;
        this.fields = fields;
    }

    public PayDirection[] GetFields() {
        return fields;
    }

    public override ViewMode2 Cardinality {
        get {
            return ViewMode2.Single;
        }
    }

    public override object Content {
        get {
            return fieldSet;
        }
    }

    public DetailedItemRecord GetFieldSet() {
        return fieldSet;
    }

    /// <summary>
    /// Layout: a flag byte for fieldSet and its fields if present, an int count for fields, one
    /// flag byte per entry plus its Id and Name, then Mode2 as an int and Description.
    /// </summary>
    public void Write(BinaryWriter writer) {
        // A null fieldSet costs a single 0 byte, and the reader then goes straight to the field
        // count.
        if (fieldSet == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            // value0 comes first here, before value1 and id, and the reader follows the same
            // order.
            writer.Write(fieldSet.value0);
            WriteOptionalString(writer, fieldSet.value1);
            writer.Write(fieldSet.id);
            WriteOptionalString(writer, fieldSet.label);
            WriteNullableInt(writer, fieldSet.groupid);
            WriteOptionalString(writer, fieldSet.descriptionValue);
            writer.Write(fieldSet.width);
            writer.Write(fieldSet.height);
            writer.Write(fieldSet.depth);
            WriteOptionalString(writer, fieldSet.groupname);
            WriteOptionalString(writer, fieldSet.code);
            WriteOptionalString(writer, fieldSet.name);
            WriteOptionalString(writer, fieldSet.direction);
            WriteOptionalString(writer, fieldSet.body);
        }

        // -1 marks a null array so the reader can tell it apart from an empty one: null writes -1
        // and reads back as null, while a zero-length array writes 0 and reads back as an empty
        // array.
        if (fields == null) {
            writer.Write(-1);
        } else {
            writer.Write(fields.Length);
            foreach (PayDirection field in fields) {
                // Null entries are kept as a lone 0 byte, so the array keeps its length and every
                // entry keeps its position across the round trip.
                if (field == null) {
                    writer.Write((byte)0);
                    continue;
                }
                writer.Write((byte)1);
                writer.Write(field.Id);
                WriteOptionalString(writer, field.Name);
            }
        }

        // The ResultCode is stored as its underlying int and cast back on read.
        writer.Write((int)Mode2);
        WriteOptionalString(writer, Description);
    }

    /// <summary>
    /// The instance starts empty and is filled in stream order, because the values come off the
    /// reader one at a time rather than all at once for a constructor.
    /// </summary>
    public static FieldSetResult Read(BinaryReader reader) {
        FieldSetResult result = new FieldSetResult();
        result.ReadFields(reader);
        return result;
    }

    private void ReadFields(BinaryReader reader) {
        if (reader.ReadByte() == 0) {
            fieldSet = null;
        } else {
            fieldSet = new DetailedItemRecord();
            fieldSet.value0 = reader.ReadBoolean();
            fieldSet.value1 = ReadOptionalString(reader);
            fieldSet.id = reader.ReadInt32();
            fieldSet.label = ReadOptionalString(reader);
            fieldSet.groupid = ReadNullableInt(reader);
            fieldSet.descriptionValue = ReadOptionalString(reader);
            fieldSet.width = reader.ReadInt32();
            fieldSet.height = reader.ReadInt32();
            fieldSet.depth = reader.ReadInt32();
            fieldSet.groupname = ReadOptionalString(reader);
            fieldSet.code = ReadOptionalString(reader);
            fieldSet.name = ReadOptionalString(reader);
            fieldSet.direction = ReadOptionalString(reader);
            fieldSet.body = ReadOptionalString(reader);
        }

        int fieldCount = reader.ReadInt32();
        // Any negative count is taken as a null array, not only -1.
        if (fieldCount < 0) {
            fields = null;
        } else {
            fields = new PayDirection[fieldCount];
            for (int index = 0; index < fieldCount; index++) {
                if (reader.ReadByte() == 0) {
                    fields[index] = null;
                    continue;
                }
                PayDirection field = new PayDirection();
                fields[index] = field;
                field.Id = reader.ReadInt32();
                field.Name = ReadOptionalString(reader);
            }
        }

        Mode2 = (ResultCode)reader.ReadInt32();
        Description = ReadOptionalString(reader);
    }

    /// <summary>
    /// Writes a 0 byte for null, or a 1 byte followed by BinaryWriter's length-prefixed string
    /// encoding.
    /// </summary>
    private static void WriteOptionalString(BinaryWriter writer, string value) {
        if (value == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(value);
        }
    }

    private static string ReadOptionalString(BinaryReader reader) {
        // Any non-zero flag byte counts as present.
        return reader.ReadByte() == 0 ? null : reader.ReadString();
    }

    /// <summary>
    /// A value takes five bytes and null takes one; for example 7 is written as 01 07 00 00 00,
    /// because BinaryWriter writes ints little-endian.
    /// </summary>
    private static void WriteNullableInt(BinaryWriter writer, int? value) {
        if (value.HasValue) {
            writer.Write((byte)1);
            writer.Write(value.Value);
        } else {
            writer.Write((byte)0);
        }
    }

    private static int? ReadNullableInt(BinaryReader reader) {
        return reader.ReadByte() != 0 ? reader.ReadInt32() : (int?)null;
    }
}
