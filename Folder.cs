using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class Folder : ColumnSetBase
{
    internal int id;
    internal string name;
    internal int? parentid;
    internal string path;
    internal string comment;
    internal int ukfValue;
    internal Folder Parent;
    internal Folder[] SubFolders;
    internal ColumnDefinition[] Columns;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public Folder()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public Folder(int id, string name, int? parentid, string path, string comment)
    {
        this.id = id;
        this.name = name;
        this.parentid = parentid;
        this.path = path;
        this.comment = comment;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the sub folders.
    /// </summary>
    public Folder[] GetSubFolders()
    {
        return this.SubFolders;
    }

    /// <summary>
    /// Returns the columns.
    /// </summary>
    public override StatefulRecordBase[] GetColumns()
    {
        return this.Columns;
    }

    /// <summary>
    /// Returns the ukf value.
    /// </summary>
    public int ukf()
    {
        return this.ukfValue;
    }

    public override int GetIdentifier()
    {
        return this.id;
    }

    public override int? GetParentId()
    {
        return this.parentid;
    }

    public override void SetParentId(int? value)
    {
        this.parentid = value;
    }

    public override TreeItem GetParentNode()
    {
        return this.Parent;
    }

    public override void SetParentNode(TreeItem value)
    {
        this.Parent = (Folder)value;
    }

    public override TreeItem[] GetChildren()
    {
        return this.SubFolders;
    }

    public override void SetChildren(TreeItem[] value)
    {
        this.SubFolders = (Folder[])value;
    }

    public override void SetColumns(StatefulRecordBase[] value)
    {
        this.Columns = (ColumnDefinition[])value;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.parentid);
        BinaryFieldIO.WriteString(writer, this.path);
        BinaryFieldIO.WriteString(writer, this.comment);
        writer.Write(this.ukfValue);
        writer.Write(this.Parent != null);
        if (this.Parent != null)
        {
            this.Parent.WriteTo(writer);
        }
        if (this.SubFolders == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.SubFolders.Length);
            foreach (Folder item8 in this.SubFolders)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    item8.WriteTo(writer);
                }
            }
        }
        if (this.Columns == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Columns.Length);
            foreach (ColumnDefinition item8 in this.Columns)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    item8.WriteTo(writer);
                }
            }
        }
    }

    /// <summary>
    /// Reads a Folder written by WriteTo.
    /// </summary>
    public static Folder ReadFrom(BinaryReader reader)
    {
        Folder result = new Folder();
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.parentid = BinaryFieldIO.ReadNullableInt(reader);
        result.path = BinaryFieldIO.ReadString(reader);
        result.comment = BinaryFieldIO.ReadString(reader);
        result.ukfValue = reader.ReadInt32();
        result.Parent = reader.ReadBoolean() ? Folder.ReadFrom(reader) : null;
        int count16 = reader.ReadInt32();
        result.SubFolders = count16 < 0 ? null : new Folder[count16];
        for (int i16 = 0; i16 < count16; i16++)
        {
            result.SubFolders[i16] = reader.ReadBoolean() ? Folder.ReadFrom(reader) : null;
        }
        int count17 = reader.ReadInt32();
        result.Columns = count17 < 0 ? null : new ColumnDefinition[count17];
        for (int i17 = 0; i17 < count17; i17++)
        {
            result.Columns[i17] = reader.ReadBoolean() ? ColumnDefinition.ReadFrom(reader) : null;
        }
        return result;
    }
}
