using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class CacheNode : ColumnSetBase
{
    internal int id;
    internal string code;
    internal int? parentid;
    internal string descriptionValue;
    internal bool active;
    internal CacheNode ConGroup;
    internal CacheNode[] SubGroups;
    internal RecordEntry2[] Contractors;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public CacheNode()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public CacheNode(int id, string code, int? parentid, string descriptionValue, bool active)
    {
        this.id = id;
        this.code = code;
        this.parentid = parentid;
        this.descriptionValue = descriptionValue;
        this.active = active;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the code.
    /// </summary>
    public string GetCode()
    {
        return this.code;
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
        return this.ConGroup;
    }

    public override void SetParentNode(TreeItem value)
    {
        this.ConGroup = (CacheNode)value;
    }

    public override TreeItem[] GetChildren()
    {
        return this.SubGroups;
    }

    public override void SetChildren(TreeItem[] value)
    {
        this.SubGroups = (CacheNode[])value;
    }

    public override StatefulRecordBase[] GetColumns()
    {
        return this.Contractors;
    }

    public override void SetColumns(StatefulRecordBase[] value)
    {
        this.Contractors = (RecordEntry2[])value;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.code);
        BinaryFieldIO.WriteNullableInt(writer, this.parentid);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.active);
        writer.Write(this.ConGroup != null);
        if (this.ConGroup != null)
        {
            this.ConGroup.WriteTo(writer);
        }
        if (this.SubGroups == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.SubGroups.Length);
            foreach (CacheNode item8 in this.SubGroups)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    item8.WriteTo(writer);
                }
            }
        }
        if (this.Contractors == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Contractors.Length);
            foreach (RecordEntry2 item8 in this.Contractors)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.EntryId);
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    BinaryFieldIO.WriteNullableInt(writer, item8.ParentId);
                    BinaryFieldIO.WriteString(writer, item8.Description);
                    BinaryFieldIO.WriteString(writer, item8.Notes);
                    writer.Write(item8.ReadOnlyFlag);
                }
            }
        }
    }

    /// <summary>
    /// Reads a CacheNode written by WriteTo.
    /// </summary>
    public static CacheNode ReadFrom(BinaryReader reader)
    {
        CacheNode result = new CacheNode();
        result.id = reader.ReadInt32();
        result.code = BinaryFieldIO.ReadString(reader);
        result.parentid = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.active = reader.ReadBoolean();
        result.ConGroup = reader.ReadBoolean() ? CacheNode.ReadFrom(reader) : null;
        int count1 = reader.ReadInt32();
        result.SubGroups = count1 < 0 ? null : new CacheNode[count1];
        for (int i1 = 0; i1 < count1; i1++)
        {
            result.SubGroups[i1] = reader.ReadBoolean() ? CacheNode.ReadFrom(reader) : null;
        }
        int count2 = reader.ReadInt32();
        result.Contractors = count2 < 0 ? null : new RecordEntry2[count2];
        for (int i2 = 0; i2 < count2; i2++)
        {
            if (reader.ReadBoolean())
            {
                RecordEntry2 value = new RecordEntry2();
                value.EntryId = reader.ReadInt32();
                value.Title = BinaryFieldIO.ReadString(reader);
                value.ParentId = BinaryFieldIO.ReadNullableInt(reader);
                value.Description = BinaryFieldIO.ReadString(reader);
                value.Notes = BinaryFieldIO.ReadString(reader);
                value.ReadOnlyFlag = reader.ReadBoolean();
                value.Owner = result;
                result.Contractors[i2] = value;
            }
        }
        return result;
    }
}
