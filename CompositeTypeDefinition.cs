using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class CompositeTypeDefinition : ItemBase
{
    internal RecordEntry2[] recordentry2;
    internal CacheNode[] cachenode;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CompositeTypeDefinition()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public CompositeTypeDefinition(ResultCode mode, string description, RecordEntry2[] recordentry2, CacheNode[] cachenode) : base(mode, description)
    {
        this.recordentry2 = recordentry2;
        this.cachenode = cachenode;
    }

    /// <summary>
    /// The entries outside any group.
    /// </summary>
    public RecordEntry2[] GetEntries()
    {
        return this.recordentry2;
    }

    /// <summary>
    /// The top-level groups with their subgroups and entries.
    /// </summary>
    public CacheNode[] GetGroups()
    {
        return this.cachenode;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.recordentry2; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (this.recordentry2 == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.recordentry2.Length);
            foreach (RecordEntry2 item8 in this.recordentry2)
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
        if (this.cachenode == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.cachenode.Length);
            foreach (CacheNode item8 in this.cachenode)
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
    /// Reads a CompositeTypeDefinition written by Serialize.
    /// </summary>
    public static CompositeTypeDefinition Deserialize(BinaryReader reader)
    {
        CompositeTypeDefinition result = new CompositeTypeDefinition();
        int count5 = reader.ReadInt32();
        result.recordentry2 = count5 < 0 ? null : new RecordEntry2[count5];
        for (int i5 = 0; i5 < count5; i5++)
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
                result.recordentry2[i5] = value;
            }
        }
        int count6 = reader.ReadInt32();
        result.cachenode = count6 < 0 ? null : new CacheNode[count6];
        for (int i6 = 0; i6 < count6; i6++)
        {
            result.cachenode[i6] = reader.ReadBoolean() ? CacheNode.ReadFrom(reader) : null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
