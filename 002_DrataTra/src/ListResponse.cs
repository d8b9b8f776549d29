using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ListResponse : ItemBase
{
    internal ExportOptions[] items;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ListResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ListResponse(ResultCode mode, string description, ExportOptions[] items) : base(mode, description)
    {
        this.items = items;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public ExportOptions[] GetItems()
    {
        return this.items;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.items; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (this.items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.items.Length);
            foreach (ExportOptions item8 in this.items)
            {
                // item8 cannot be written: no writer for ExportOptions
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ListResponse written by WriteTo.
    /// </summary>
    public static ListResponse ReadFrom(BinaryReader reader)
    {
        ListResponse result = new ListResponse();
        int count35 = reader.ReadInt32();
        result.items = count35 < 0 ? null : new ExportOptions[count35];
        for (int i35 = 0; i35 < count35; i35++)
        {
            // result.items[i35] cannot be read: no reader for ExportOptions
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
