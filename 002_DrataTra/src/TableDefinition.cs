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
        if (this.secondarray == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.secondarray.Length);
            foreach (ProfileEntry item8 in this.secondarray)
            {
                // item8 cannot be written: no writer for ProfileEntry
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
                // item8 cannot be written: no writer for FolderNode
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a TableDefinition written by Write.
    /// </summary>
    public static TableDefinition Read(BinaryReader reader)
    {
        TableDefinition result = new TableDefinition();
        int count47 = reader.ReadInt32();
        result.secondarray = count47 < 0 ? null : new ProfileEntry[count47];
        for (int i47 = 0; i47 < count47; i47++)
        {
            // result.secondarray[i47] cannot be read: no reader for ProfileEntry
        }
        int count48 = reader.ReadInt32();
        result.firstarray = count48 < 0 ? null : new FolderNode[count48];
        for (int i48 = 0; i48 < count48; i48++)
        {
            // result.firstarray[i48] cannot be read: no reader for FolderNode
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
