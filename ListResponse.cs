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
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.Identifier);
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    BinaryFieldIO.WriteString(writer, item8.Caption);
                    writer.Write(item8.AllowEdit);
                    writer.Write(item8.AllowDelete);
                    writer.Write(item8.AllowInsert);
                    writer.Write(item8.AllowExport);
                    writer.Write(item8.AllowPrint);
                    writer.Write(item8.AllowView);
                    writer.Write(item8.AllowSearch);
                    writer.Write(item8.AllowFilter);
                    writer.Write(item8.AllowSort);
                    writer.Write(item8.IsVisible);
                    writer.Write((int)item8.Mode);
                    writer.Write(item8.AllowSelect);
                    writer.Write((int)item8.Scope);
                    writer.Write(item8.IsReadOnly);
                    writer.Write((int)item8.Layout);
                    writer.Write((int)item8.Alignment);
                    writer.Write((int)item8.Format);
                    writer.Write((int)item8.Kind);
                    writer.Write(item8.ShowHeader);
                    writer.Write(item8.ShowGrid);
                    writer.Write(item8.ShowTotals);
                    writer.Write(item8.UseCache);
                    writer.Write(item8.Compact);
                    writer.Write(item8.Highlight);
                    writer.Write(item8.Wrap);
                    writer.Write(item8.Bordered);
                    writer.Write(item8.Shaded);
                    writer.Write(item8.Pinned);
                    writer.Write(item8.Locked);
                    writer.Write(item8.Hidden);
                    writer.Write(item8.Collapsed);
                    writer.Write(item8.Expanded);
                    writer.Write(item8.Required);
                    writer.Write(item8.Sticky);
                    writer.Write(item8.Archived);
                    writer.Write(item8.Compressed);
                    writer.Write(item8.Encrypted);
                    writer.Write(item8.Verified);
                    writer.Write(item8.Signed);
                    writer.Write(item8.Modified);
                }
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
            if (reader.ReadBoolean())
            {
                ExportOptions value = new ExportOptions();
                value.Identifier = reader.ReadInt32();
                value.Title = BinaryFieldIO.ReadString(reader);
                value.Caption = BinaryFieldIO.ReadString(reader);
                value.AllowEdit = reader.ReadBoolean();
                value.AllowDelete = reader.ReadBoolean();
                value.AllowInsert = reader.ReadBoolean();
                value.AllowExport = reader.ReadBoolean();
                value.AllowPrint = reader.ReadBoolean();
                value.AllowView = reader.ReadBoolean();
                value.AllowSearch = reader.ReadBoolean();
                value.AllowFilter = reader.ReadBoolean();
                value.AllowSort = reader.ReadBoolean();
                value.IsVisible = reader.ReadBoolean();
                value.Mode = (ViewMode)reader.ReadInt32();
                value.AllowSelect = reader.ReadBoolean();
                value.Scope = (ViewMode)reader.ReadInt32();
                value.IsReadOnly = reader.ReadBoolean();
                value.Layout = (EditMode2)reader.ReadInt32();
                value.Alignment = (ViewMode)reader.ReadInt32();
                value.Format = (EditMode2)reader.ReadInt32();
                value.Kind = (ViewMode)reader.ReadInt32();
                value.ShowHeader = reader.ReadBoolean();
                value.ShowGrid = reader.ReadBoolean();
                value.ShowTotals = reader.ReadBoolean();
                value.UseCache = reader.ReadBoolean();
                value.Compact = reader.ReadBoolean();
                value.Highlight = reader.ReadBoolean();
                value.Wrap = reader.ReadBoolean();
                value.Bordered = reader.ReadBoolean();
                value.Shaded = reader.ReadBoolean();
                value.Pinned = reader.ReadBoolean();
                value.Locked = reader.ReadBoolean();
                value.Hidden = reader.ReadBoolean();
                value.Collapsed = reader.ReadBoolean();
                value.Expanded = reader.ReadBoolean();
                value.Required = reader.ReadBoolean();
                value.Sticky = reader.ReadBoolean();
                value.Archived = reader.ReadBoolean();
                value.Compressed = reader.ReadBoolean();
                value.Encrypted = reader.ReadBoolean();
                value.Verified = reader.ReadBoolean();
                value.Signed = reader.ReadBoolean();
                value.Modified = reader.ReadBoolean();
                result.items[i35] = value;
            }
            else
            {
                result.items[i35] = null;
            }
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
