using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
public sealed class NestedGraphRecord : NamedProvider
{
    internal TableDefinition3[] children;
    internal CategoryNode3[] links;
    internal TableDefinition3[] tables;
    internal CategoryNode3[] categoryNodes;
    internal ColumnSetBase[] items;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public NestedGraphRecord()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public NestedGraphRecord(ResultCode mode, string description, TableDefinition3[] children, CategoryNode3[] links) : base(mode, description)
    {
        this.children = children;
        this.links = links;
    }

    /// <summary>
    /// Returns the children.
    /// </summary>
    public TableDefinition3[] GetChildren()
    {
        return this.children;
    }

    /// <summary>
    /// Returns the links.
    /// </summary>
    public CategoryNode3[] GetLinks()
    {
        return this.links;
    }

    /// <summary>
    /// Returns the tables.
    /// </summary>
    public TableDefinition3[] GetTables()
    {
        return this.tables;
    }

    /// <summary>
    /// Returns the category nodes.
    /// </summary>
    public CategoryNode3[] GetCategoryNodes()
    {
        return this.categoryNodes;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public override ColumnSetBase[] GetItems()
    {
        return this.items;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.children; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (this.children == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.children.Length);
            foreach (TableDefinition3 item8 in this.children)
            {
                // item8 cannot be written: no writer for TableDefinition3
            }
        }
        if (this.links == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.links.Length);
            foreach (CategoryNode3 item8 in this.links)
            {
                // item8 cannot be written: no writer for CategoryNode3
            }
        }
        if (this.tables == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.tables.Length);
            foreach (TableDefinition3 item8 in this.tables)
            {
                // item8 cannot be written: no writer for TableDefinition3
            }
        }
        if (this.categoryNodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.categoryNodes.Length);
            foreach (CategoryNode3 item8 in this.categoryNodes)
            {
                // item8 cannot be written: no writer for CategoryNode3
            }
        }
        if (this.items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.items.Length);
            foreach (ColumnSetBase item8 in this.items)
            {
                // item8 cannot be written: no writer for ColumnSetBase
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a NestedGraphRecord written by WriteTo.
    /// </summary>
    public static NestedGraphRecord ReadFrom(BinaryReader reader)
    {
        NestedGraphRecord result = new NestedGraphRecord();
        int count38 = reader.ReadInt32();
        result.children = count38 < 0 ? null : new TableDefinition3[count38];
        for (int i38 = 0; i38 < count38; i38++)
        {
            // result.children[i38] cannot be read: no reader for TableDefinition3
        }
        int count39 = reader.ReadInt32();
        result.links = count39 < 0 ? null : new CategoryNode3[count39];
        for (int i39 = 0; i39 < count39; i39++)
        {
            // result.links[i39] cannot be read: no reader for CategoryNode3
        }
        int count40 = reader.ReadInt32();
        result.tables = count40 < 0 ? null : new TableDefinition3[count40];
        for (int i40 = 0; i40 < count40; i40++)
        {
            // result.tables[i40] cannot be read: no reader for TableDefinition3
        }
        int count41 = reader.ReadInt32();
        result.categoryNodes = count41 < 0 ? null : new CategoryNode3[count41];
        for (int i41 = 0; i41 < count41; i41++)
        {
            // result.categoryNodes[i41] cannot be read: no reader for CategoryNode3
        }
        int count42 = reader.ReadInt32();
        result.items = count42 < 0 ? null : new ColumnSetBase[count42];
        for (int i42 = 0; i42 < count42; i42++)
        {
            // result.items[i42] cannot be read: no reader for ColumnSetBase
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
