using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class TableDefinition : ItemBase
{
    internal ProfileEntry[] secondarray;
    internal FolderNode[] firstarray;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TableDefinition()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public TableDefinition(ResultCode mode, string description, ProfileEntry[] secondarray, FolderNode[] firstarray) : base(mode, description)
    {
        this.secondarray = secondarray;
        this.firstarray = firstarray;
    }

    /// <summary>
    /// Returns the folders.
    /// </summary>
    public FolderNode[] GetTables()
    {
        return this.firstarray;
    }

    /// <summary>
    /// Returns the profiles.
    /// </summary>
    public ProfileEntry[] GetColumns()
    {
        return this.secondarray;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.secondarray; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Read reads them back in this order.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        ObjectRegistry<FolderNode> nodes = new ObjectRegistry<FolderNode>();
        if (this.secondarray == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.secondarray.Length);
            foreach (ProfileEntry item8 in this.secondarray)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(nodes.GetOrAssignId(item8.Profile));
                    writer.Write(item8.Identifier);
                    BinaryFieldIO.WriteString(writer, item8.Name);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Level);
                    BinaryFieldIO.WriteString(writer, item8.Email);
                    BinaryFieldIO.WriteString(writer, item8.Phone);
                    writer.Write(item8.IsActive);
                }
            }
        }
        if (this.firstarray == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.firstarray.Length);
            foreach (FolderNode item8 in this.firstarray)
            {
                writer.Write(nodes.GetOrAssignId(item8));
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
        while (!nodes.HasNoPending())
        {
            FolderNode node = nodes.DequeuePending();
            writer.Write(nodes.GetOrAssignId(node.parent));
            writer.Write(node.children == null ? -1 : node.children.Length);
            if (node.children != null)
            {
                foreach (FolderNode child in node.children)
                {
                    writer.Write(nodes.GetOrAssignId(child));
                }
            }
            writer.Write(node.entries == null ? -1 : node.entries.Length);
            if (node.entries != null)
            {
                foreach (ProfileEntry entry in node.entries)
                {
                    writer.Write(entry != null);
                    if (entry != null)
                    {
                        writer.Write(nodes.GetOrAssignId(entry.Profile));
                        writer.Write(entry.Identifier);
                        BinaryFieldIO.WriteString(writer, entry.Name);
                        BinaryFieldIO.WriteNullableInt(writer, entry.Level);
                        BinaryFieldIO.WriteString(writer, entry.Email);
                        BinaryFieldIO.WriteString(writer, entry.Phone);
                        writer.Write(entry.IsActive);
                    }
                }
            }
            writer.Write(node.nodeId);
            BinaryFieldIO.WriteString(writer, node.nodeName);
            BinaryFieldIO.WriteNullableInt(writer, node.sortOrder);
            BinaryFieldIO.WriteString(writer, node.caption);
            writer.Write(node.shared);
        }
    }

    /// <summary>
    /// Reads a TableDefinition written by Write.
    /// </summary>
    public static TableDefinition Read(BinaryReader reader)
    {
        ItemCache<FolderNode> cache = new ItemCache<FolderNode>();
        TableDefinition result = new TableDefinition();
        int count47 = reader.ReadInt32();
        result.secondarray = count47 < 0 ? null : new ProfileEntry[count47];
        for (int i47 = 0; i47 < count47; i47++)
        {
            if (reader.ReadBoolean())
            {
                ProfileEntry item = new ProfileEntry();
                item.Profile = cache.GetOrCreate(reader.ReadInt32());
                item.Identifier = reader.ReadInt32();
                item.Name = BinaryFieldIO.ReadString(reader);
                item.Level = BinaryFieldIO.ReadNullableInt(reader);
                item.Email = BinaryFieldIO.ReadString(reader);
                item.Phone = BinaryFieldIO.ReadString(reader);
                item.IsActive = reader.ReadBoolean();
                result.secondarray[i47] = item;
            }
            else
            {
                result.secondarray[i47] = null;
            }
        }
        int count48 = reader.ReadInt32();
        result.firstarray = count48 < 0 ? null : new FolderNode[count48];
        for (int i48 = 0; i48 < count48; i48++)
        {
            result.firstarray[i48] = cache.GetOrCreate(reader.ReadInt32());
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        for (int id = 1; id <= cache.GetMaxKey(); id++)
        {
            FolderNode node = cache.GetOrCreate(id);
            node.parent = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            node.children = childCount < 0 ? null : new FolderNode[childCount];
            for (int c = 0; c < childCount; c++)
            {
                node.children[c] = cache.GetOrCreate(reader.ReadInt32());
            }
            int entryCount = reader.ReadInt32();
            node.entries = entryCount < 0 ? null : new ProfileEntry[entryCount];
            for (int e = 0; e < entryCount; e++)
            {
                if (reader.ReadBoolean())
                {
                    ProfileEntry item = new ProfileEntry();
                    item.Profile = cache.GetOrCreate(reader.ReadInt32());
                    item.Identifier = reader.ReadInt32();
                    item.Name = BinaryFieldIO.ReadString(reader);
                    item.Level = BinaryFieldIO.ReadNullableInt(reader);
                    item.Email = BinaryFieldIO.ReadString(reader);
                    item.Phone = BinaryFieldIO.ReadString(reader);
                    item.IsActive = reader.ReadBoolean();
                    node.entries[e] = item;
                }
                else
                {
                    node.entries[e] = null;
                }
            }
            node.nodeId = reader.ReadInt32();
            node.nodeName = BinaryFieldIO.ReadString(reader);
            node.sortOrder = BinaryFieldIO.ReadNullableInt(reader);
            node.caption = BinaryFieldIO.ReadString(reader);
            node.shared = reader.ReadBoolean();
        }
        return result;
    }
}
