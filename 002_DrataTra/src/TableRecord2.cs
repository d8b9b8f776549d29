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
        int count35 = reader.ReadInt32();
        result.columns = count35 < 0 ? null : new PageRecord[count35];
        for (int i35 = 0; i35 < count35; i35++)
        {
            // result.columns[i35] cannot be read: no reader for PageRecord
        }
        int count36 = reader.ReadInt32();
        result.rows = count36 < 0 ? null : new CategoryNode[count36];
        for (int i36 = 0; i36 < count36; i36++)
        {
            // result.rows[i36] cannot be read: no reader for CategoryNode
        }
        int count37 = reader.ReadInt32();
        result.indexes = count37 < 0 ? null : new int[count37];
        for (int i37 = 0; i37 < count37; i37++)
        {
            result.indexes[i37] = reader.ReadInt32();
        }
        int count38 = reader.ReadInt32();
        result.pages = count38 < 0 ? null : new PageRecord[count38];
        for (int i38 = 0; i38 < count38; i38++)
        {
            // result.pages[i38] cannot be read: no reader for PageRecord
        }
        int count39 = reader.ReadInt32();
        result.categories = count39 < 0 ? null : new CategoryNode[count39];
        for (int i39 = 0; i39 < count39; i39++)
        {
            // result.categories[i39] cannot be read: no reader for CategoryNode
        }
        int count40 = reader.ReadInt32();
        result.items = count40 < 0 ? null : new ColumnSetBase[count40];
        for (int i40 = 0; i40 < count40; i40++)
        {
            // result.items[i40] cannot be read: no reader for ColumnSetBase
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
