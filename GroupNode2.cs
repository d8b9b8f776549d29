using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class GroupNode2 : ItemBase
{
    internal DocumentHeader document;
    internal PayDirection[] items;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public GroupNode2()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public GroupNode2(ResultCode mode, string description, DocumentHeader document, PayDirection[] items) : base(mode, description)
    {
        this.document = document;
        this.items = items;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public PayDirection[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the payment document header.
    /// </summary>
    public DocumentHeader GetHeader()
    {
        return this.document;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.document; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Load reads them back in this order.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        writer.Write(this.document != null);
        if (this.document != null)
        {
            this.document.WriteTo(writer);
        }
        if (this.items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.items.Length);
            foreach (PayDirection item8 in this.items)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.Id);
                    BinaryFieldIO.WriteString(writer, item8.Name);
                }
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a GroupNode2 written by Save.
    /// </summary>
    public static GroupNode2 Load(BinaryReader reader)
    {
        GroupNode2 result = new GroupNode2();
        result.document = reader.ReadBoolean() ? DocumentHeader.ReadFrom(reader) : null;
        int count21 = reader.ReadInt32();
        result.items = count21 < 0 ? null : new PayDirection[count21];
        for (int i21 = 0; i21 < count21; i21++)
        {
            if (reader.ReadBoolean())
            {
                PayDirection value = new PayDirection();
                value.Id = reader.ReadInt32();
                value.Name = BinaryFieldIO.ReadString(reader);
                result.items[i21] = value;
            }
            else
            {
                result.items[i21] = null;
            }
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
