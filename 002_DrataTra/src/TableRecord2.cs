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
        int count51 = reader.ReadInt32();
        result.columns = count51 < 0 ? null : new PageRecord[count51];
        for (int i51 = 0; i51 < count51; i51++)
        {
            // result.columns[i51] cannot be read: no reader for PageRecord
        }
        int count52 = reader.ReadInt32();
        result.rows = count52 < 0 ? null : new CategoryNode[count52];
        for (int i52 = 0; i52 < count52; i52++)
        {
            // result.rows[i52] cannot be read: no reader for CategoryNode
        }
        int count53 = reader.ReadInt32();
        result.indexes = count53 < 0 ? null : new int[count53];
        for (int i53 = 0; i53 < count53; i53++)
        {
            result.indexes[i53] = reader.ReadInt32();
        }
        int count54 = reader.ReadInt32();
        result.pages = count54 < 0 ? null : new PageRecord[count54];
        for (int i54 = 0; i54 < count54; i54++)
        {
            // result.pages[i54] cannot be read: no reader for PageRecord
        }
        int count55 = reader.ReadInt32();
        result.categories = count55 < 0 ? null : new CategoryNode[count55];
        for (int i55 = 0; i55 < count55; i55++)
        {
            // result.categories[i55] cannot be read: no reader for CategoryNode
        }
        int count56 = reader.ReadInt32();
        result.items = count56 < 0 ? null : new ColumnSetBase[count56];
        for (int i56 = 0; i56 < count56; i56++)
        {
            // result.items[i56] cannot be read: no reader for ColumnSetBase
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
