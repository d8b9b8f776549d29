using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class TableRecord2 : NamedProvider
{
    internal PageRecord[] columns;
    internal CategoryNode[] rows;
    internal int[] indexes;
    internal PageRecord[] pages;
    internal CategoryNode[] categories;
    internal ColumnSetBase[] items;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TableRecord2()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public TableRecord2(ResultCode mode, string description, PageRecord[] columns, CategoryNode[] rows, int[] indexes) : base(mode, description)
    {
        this.columns = columns;
        this.rows = rows;
        this.indexes = indexes;
    }

    /// <summary>
    /// Returns the columns.
    /// </summary>
    public PageRecord[] GetColumns()
    {
        return this.columns;
    }

    /// <summary>
    /// Returns the rows.
    /// </summary>
    public CategoryNode[] GetRows()
    {
        return this.rows;
    }

    /// <summary>
    /// Returns the indexes.
    /// </summary>
    public int[] GetIndexes()
    {
        return this.indexes;
    }

    /// <summary>
    /// Returns the pages.
    /// </summary>
    public PageRecord[] GetPages()
    {
        return this.pages;
    }

    /// <summary>
    /// Returns the categories.
    /// </summary>
    public CategoryNode[] GetCategories()
    {
        return this.categories;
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
        get { return this.columns; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (this.columns == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.columns.Length);
            foreach (PageRecord item8 in this.columns)
            {
                // item8 cannot be written: no writer for PageRecord
            }
        }
        if (this.rows == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.rows.Length);
            foreach (CategoryNode item8 in this.rows)
            {
                // item8 cannot be written: no writer for CategoryNode
            }
        }
        if (this.indexes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.indexes.Length);
            foreach (int item8 in this.indexes)
            {
                writer.Write(item8);
            }
        }
        if (this.pages == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.pages.Length);
            foreach (PageRecord item8 in this.pages)
            {
                // item8 cannot be written: no writer for PageRecord
            }
        }
        if (this.categories == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.categories.Length);
            foreach (CategoryNode item8 in this.categories)
            {
                // item8 cannot be written: no writer for CategoryNode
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
    /// Reads a TableRecord2 written by Serialize.
    /// </summary>
    public static TableRecord2 Deserialize(BinaryReader reader)
    {
        TableRecord2 result = new TableRecord2();
        int count39 = reader.ReadInt32();
        result.columns = count39 < 0 ? null : new PageRecord[count39];
        for (int i39 = 0; i39 < count39; i39++)
        {
            // result.columns[i39] cannot be read: no reader for PageRecord
        }
        int count40 = reader.ReadInt32();
        result.rows = count40 < 0 ? null : new CategoryNode[count40];
        for (int i40 = 0; i40 < count40; i40++)
        {
            // result.rows[i40] cannot be read: no reader for CategoryNode
        }
        int count41 = reader.ReadInt32();
        result.indexes = count41 < 0 ? null : new int[count41];
        for (int i41 = 0; i41 < count41; i41++)
        {
            result.indexes[i41] = reader.ReadInt32();
        }
        int count42 = reader.ReadInt32();
        result.pages = count42 < 0 ? null : new PageRecord[count42];
        for (int i42 = 0; i42 < count42; i42++)
        {
            // result.pages[i42] cannot be read: no reader for PageRecord
        }
        int count43 = reader.ReadInt32();
        result.categories = count43 < 0 ? null : new CategoryNode[count43];
        for (int i43 = 0; i43 < count43; i43++)
        {
            // result.categories[i43] cannot be read: no reader for CategoryNode
        }
        int count44 = reader.ReadInt32();
        result.items = count44 < 0 ? null : new ColumnSetBase[count44];
        for (int i44 = 0; i44 < count44; i44++)
        {
            // result.items[i44] cannot be read: no reader for ColumnSetBase
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
