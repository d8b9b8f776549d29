using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class TableTypeDefinition : ItemBase
{
    internal int records;
    internal StatusRecord[] fields;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TableTypeDefinition()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public TableTypeDefinition(ResultCode mode, string description, int records) : base(mode, description)
    {
        this.records = records;
    }

    /// <summary>
    /// Returns the fields.
    /// </summary>
    public StatusRecord[] GetFields()
    {
        return this.fields;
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
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.records);
        if (this.fields == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.fields.Length);
            foreach (StatusRecord item8 in this.fields)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    item8.WriteTo(writer);
                }
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a TableTypeDefinition written by Serialize.
    /// </summary>
    public static TableTypeDefinition Deserialize(BinaryReader reader)
    {
        TableTypeDefinition result = new TableTypeDefinition();
        result.records = reader.ReadInt32();
        int count44 = reader.ReadInt32();
        result.fields = count44 < 0 ? null : new StatusRecord[count44];
        for (int i44 = 0; i44 < count44; i44++)
        {
            result.fields[i44] = reader.ReadBoolean() ? StatusRecord.ReadFrom(reader) : null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
