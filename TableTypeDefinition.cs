using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class TableTypeDefinition : ItemBase
{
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
    public TableTypeDefinition(ResultCode mode, string description, StatusRecord[] fields) : base(mode, description)
    {
        this.fields = fields;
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
        get { return this.fields; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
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
        int count60 = reader.ReadInt32();
        result.fields = count60 < 0 ? null : new StatusRecord[count60];
        for (int i60 = 0; i60 < count60; i60++)
        {
            result.fields[i60] = reader.ReadBoolean() ? StatusRecord.ReadFrom(reader) : null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
