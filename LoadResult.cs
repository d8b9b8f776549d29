using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class LoadResult : ItemBase
{
    internal FolderNode[] folders;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public LoadResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public LoadResult(ResultCode mode, string description, FolderNode[] folders) : base(mode, description)
    {
        this.folders = folders;
    }

    /// <summary>
    /// Returns the folders.
    /// </summary>
    public FolderNode[] GetFolders()
    {
        return this.folders;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.folders; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (this.folders == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.folders.Length);
            foreach (FolderNode item8 in this.folders)
            {
                WriteFolder(writer, item8);
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a LoadResult written by Serialize.
    /// </summary>
    public static LoadResult Deserialize(BinaryReader reader)
    {
        LoadResult result = new LoadResult();
        int count36 = reader.ReadInt32();
        result.folders = count36 < 0 ? null : new FolderNode[count36];
        for (int i36 = 0; i36 < count36; i36++)
        {
            result.folders[i36] = ReadFolder(reader, null);
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }

    /// <summary>
    /// Writes a presence byte and the folder's fields, its entries and its children (each the same
    /// way); ReadFolder reads them back in this order.
    /// </summary>
    private static void WriteFolder(BinaryWriter writer, FolderNode folder)
    {
        writer.Write(folder != null);
        if (folder == null)
        {
            return;
        }
        writer.Write(folder.nodeId);
        BinaryFieldIO.WriteString(writer, folder.nodeName);
        BinaryFieldIO.WriteNullableInt(writer, folder.sortOrder);
        BinaryFieldIO.WriteString(writer, folder.caption);
        writer.Write(folder.shared);
        if (folder.entries == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(folder.entries.Length);
            foreach (ProfileEntry entry in folder.entries)
            {
                writer.Write(entry != null);
                if (entry != null)
                {
                    writer.Write(entry.Identifier);
                    BinaryFieldIO.WriteString(writer, entry.Name);
                    BinaryFieldIO.WriteNullableInt(writer, entry.Level);
                    BinaryFieldIO.WriteString(writer, entry.Email);
                    BinaryFieldIO.WriteString(writer, entry.Phone);
                    writer.Write(entry.IsActive);
                }
            }
        }
        if (folder.children == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(folder.children.Length);
            foreach (FolderNode child in folder.children)
            {
                WriteFolder(writer, child);
            }
        }
    }

    /// <summary>
    /// Reads a folder written by WriteFolder; its entries come back with it as their profile and its
    /// children with it as their parent.
    /// </summary>
    private static FolderNode ReadFolder(BinaryReader reader, FolderNode parent)
    {
        if (!reader.ReadBoolean())
        {
            return null;
        }
        FolderNode folder = new FolderNode();
        folder.parent = parent;
        folder.nodeId = reader.ReadInt32();
        folder.nodeName = BinaryFieldIO.ReadString(reader);
        folder.sortOrder = BinaryFieldIO.ReadNullableInt(reader);
        folder.caption = BinaryFieldIO.ReadString(reader);
        folder.shared = reader.ReadBoolean();
        int entryCount = reader.ReadInt32();
        folder.entries = entryCount < 0 ? null : new ProfileEntry[entryCount];
        for (int i = 0; i < entryCount; i++)
        {
            if (reader.ReadBoolean())
            {
                ProfileEntry entry = new ProfileEntry();
                entry.Profile = folder;
                entry.Identifier = reader.ReadInt32();
                entry.Name = BinaryFieldIO.ReadString(reader);
                entry.Level = BinaryFieldIO.ReadNullableInt(reader);
                entry.Email = BinaryFieldIO.ReadString(reader);
                entry.Phone = BinaryFieldIO.ReadString(reader);
                entry.IsActive = reader.ReadBoolean();
                folder.entries[i] = entry;
            }
        }
        int childCount = reader.ReadInt32();
        folder.children = childCount < 0 ? null : new FolderNode[childCount];
        for (int i = 0; i < childCount; i++)
        {
            folder.children[i] = ReadFolder(reader, folder);
        }
        return folder;
    }
}
