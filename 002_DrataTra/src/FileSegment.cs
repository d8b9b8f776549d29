using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class FileSegment : ItemBase
{
    internal int entries;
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
    public FileSegment(ResultCode mode, string description, int entries, TableDefinition3[] definitions) : base(mode, description)
    {
        this.entries = entries;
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
        get { return this.entries; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.entries);
        if (this.definitions == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.definitions.Length);
            foreach (TableDefinition3 item8 in this.definitions)
            {
                // item8 cannot be written: no writer for TableDefinition3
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
                // item8 cannot be written: no writer for ExtendedRecord2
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
        result.entries = reader.ReadInt32();
        int count10 = reader.ReadInt32();
        result.definitions = count10 < 0 ? null : new TableDefinition3[count10];
        for (int i10 = 0; i10 < count10; i10++)
        {
            // result.definitions[i10] cannot be read: no reader for TableDefinition3
        }
        int count11 = reader.ReadInt32();
        result.records = count11 < 0 ? null : new ExtendedRecord2[count11];
        for (int i11 = 0; i11 < count11; i11++)
        {
            // result.records[i11] cannot be read: no reader for ExtendedRecord2
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
