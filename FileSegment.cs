using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class FileSegment : ItemBase
{
    internal TableDefinition3[] definitions;
    internal ExtendedRecord2[] records;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public FileSegment()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public FileSegment(ResultCode mode, string description, ExtendedRecord2[] records, TableDefinition3[] definitions) : base(mode, description)
    {
        this.records = records;
        this.definitions = definitions;
    }

    /// <summary>
    /// Returns the definitions.
    /// </summary>
    public TableDefinition3[] GetDefinitions()
    {
        return this.definitions;
    }

    /// <summary>
    /// Returns the records.
    /// </summary>
    public ExtendedRecord2[] GetRecords()
    {
        return this.records;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.records; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (this.definitions == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.definitions.Length);
            foreach (TableDefinition3 item8 in this.definitions)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.id);
                    BinaryFieldIO.WriteString(writer, item8.name);
                    BinaryFieldIO.WriteNullableInt(writer, item8.parentId);
                    BinaryFieldIO.WriteString(writer, item8.type);
                    writer.Write(item8.width);
                    writer.Write(item8.order);
                    writer.Write(item8.level);
                    BinaryFieldIO.WriteString(writer, item8.caption);
                    BinaryFieldIO.WriteString(writer, item8.format);
                    BinaryFieldIO.WriteString(writer, item8.prefix);
                    BinaryFieldIO.WriteString(writer, item8.suffix);
                    BinaryFieldIO.WriteString(writer, item8.alias);
                    BinaryFieldIO.WriteString(writer, item8.expression);
                    writer.Write(item8.isHidden);
                }
            }
        }
        if (this.records == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.records.Length);
            foreach (ExtendedRecord2 item8 in this.records)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.IsFlagged);
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    writer.Write(item8.IsHidden);
                    writer.Write(item8.Position);
                    writer.Write(item8.number);
                    writer.Write(item8.version);
                    writer.Write(item8.timestamp.ToBinary());
                    BinaryFieldIO.WriteNullableInt(writer, item8.limit);
                    BinaryFieldIO.WriteString(writer, item8.name);
                    writer.Write(item8.amount);
                    writer.Write(item8.balance);
                    BinaryFieldIO.WriteString(writer, item8.label);
                    BinaryFieldIO.WriteString(writer, item8.reference);
                    BinaryFieldIO.WriteString(writer, item8.status);
                    BinaryFieldIO.WriteNullableInt(writer, item8.groupId);
                    BinaryFieldIO.WriteString(writer, item8.key);
                    writer.Write(item8.count);
                    BinaryFieldIO.WriteString(writer, item8.kind);
                }
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a FileSegment written by WriteTo.
    /// </summary>
    public static FileSegment ReadFrom(BinaryReader reader)
    {
        FileSegment result = new FileSegment();
        int count10 = reader.ReadInt32();
        result.definitions = count10 < 0 ? null : new TableDefinition3[count10];
        for (int i10 = 0; i10 < count10; i10++)
        {
            if (reader.ReadBoolean())
            {
                TableDefinition3 value = new TableDefinition3();
                value.id = reader.ReadInt32();
                value.name = BinaryFieldIO.ReadString(reader);
                value.parentId = BinaryFieldIO.ReadNullableInt(reader);
                value.type = BinaryFieldIO.ReadString(reader);
                value.width = reader.ReadInt32();
                value.order = reader.ReadInt32();
                value.level = reader.ReadInt32();
                value.caption = BinaryFieldIO.ReadString(reader);
                value.format = BinaryFieldIO.ReadString(reader);
                value.prefix = BinaryFieldIO.ReadString(reader);
                value.suffix = BinaryFieldIO.ReadString(reader);
                value.alias = BinaryFieldIO.ReadString(reader);
                value.expression = BinaryFieldIO.ReadString(reader);
                value.isHidden = reader.ReadBoolean();
                result.definitions[i10] = value;
            }
        }
        int count11 = reader.ReadInt32();
        result.records = count11 < 0 ? null : new ExtendedRecord2[count11];
        for (int i11 = 0; i11 < count11; i11++)
        {
            if (reader.ReadBoolean())
            {
                ExtendedRecord2 value = new ExtendedRecord2();
                value.IsFlagged = reader.ReadBoolean();
                value.Title = BinaryFieldIO.ReadString(reader);
                value.IsHidden = reader.ReadBoolean();
                value.Position = reader.ReadInt32();
                value.number = reader.ReadInt32();
                value.version = reader.ReadInt32();
                value.timestamp = System.DateTime.FromBinary(reader.ReadInt64());
                value.limit = BinaryFieldIO.ReadNullableInt(reader);
                value.name = BinaryFieldIO.ReadString(reader);
                value.amount = reader.ReadDecimal();
                value.balance = reader.ReadDecimal();
                value.label = BinaryFieldIO.ReadString(reader);
                value.reference = BinaryFieldIO.ReadString(reader);
                value.status = BinaryFieldIO.ReadString(reader);
                value.groupId = BinaryFieldIO.ReadNullableInt(reader);
                value.key = BinaryFieldIO.ReadString(reader);
                value.count = reader.ReadInt32();
                value.kind = BinaryFieldIO.ReadString(reader);
                result.records[i11] = value;
            }
            else
            {
                result.records[i11] = null;
            }
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
