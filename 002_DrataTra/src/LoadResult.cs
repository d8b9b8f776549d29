using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class LoadResult : ItemBase
{
    internal FolderNode[] folders;
    internal TreeItem[] nodes;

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

    /// <summary>
    /// Returns the nodes.
    /// </summary>
    public TreeItem[] GetNodes()
    {
        return this.nodes;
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
                // item8 cannot be written: no writer for FolderNode
            }
        }
        if (this.nodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nodes.Length);
            foreach (TreeItem item8 in this.nodes)
            {
                // item8 cannot be written: no writer for TreeItem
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
            // result.folders[i36] cannot be read: no reader for FolderNode
        }
        int count37 = reader.ReadInt32();
        result.nodes = count37 < 0 ? null : new TreeItem[count37];
        for (int i37 = 0; i37 < count37; i37++)
        {
            // result.nodes[i37] cannot be read: no reader for TreeItem
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
