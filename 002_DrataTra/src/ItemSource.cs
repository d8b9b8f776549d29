using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ItemSource : ItemBase
{
    internal ReportRow[] items;
    internal TreeNode2[] links;
    internal ReportRow[] rows;
    internal TreeNode2[] treeNodes;
    internal TreeNode2[] nwfValue;
    internal StatefulRecordBase[] nweValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ItemSource()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ItemSource(ResultCode mode, string description, ReportRow[] items, TreeNode2[] links) : base(mode, description)
    {
        this.items = items;
        this.links = links;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public ReportRow[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the links.
    /// </summary>
    public TreeNode2[] GetLinks()
    {
        return this.links;
    }

    /// <summary>
    /// Returns the rows.
    /// </summary>
    public ReportRow[] GetRows()
    {
        return this.rows;
    }

    /// <summary>
    /// Returns the tree nodes.
    /// </summary>
    public TreeNode2[] GetTreeNodes()
    {
        return this.treeNodes;
    }

    /// <summary>
    /// Returns the nwf value.
    /// </summary>
    public TreeNode2[] nwf()
    {
        return this.nwfValue;
    }

    /// <summary>
    /// Returns the nwe value.
    /// </summary>
    public StatefulRecordBase[] nwe()
    {
        return this.nweValue;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.items; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (this.items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.items.Length);
            foreach (ReportRow item8 in this.items)
            {
                // item8 cannot be written: no writer for ReportRow
            }
        }
        if (this.links == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.links.Length);
            foreach (TreeNode2 item8 in this.links)
            {
                // item8 cannot be written: no writer for TreeNode2
            }
        }
        if (this.rows == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.rows.Length);
            foreach (ReportRow item8 in this.rows)
            {
                // item8 cannot be written: no writer for ReportRow
            }
        }
        if (this.treeNodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.treeNodes.Length);
            foreach (TreeNode2 item8 in this.treeNodes)
            {
                // item8 cannot be written: no writer for TreeNode2
            }
        }
        if (this.nwfValue == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nwfValue.Length);
            foreach (TreeNode2 item8 in this.nwfValue)
            {
                // item8 cannot be written: no writer for TreeNode2
            }
        }
        if (this.nweValue == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nweValue.Length);
            foreach (StatefulRecordBase item8 in this.nweValue)
            {
                // item8 cannot be written: no writer for StatefulRecordBase
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ItemSource written by Serialize.
    /// </summary>
    public static ItemSource Deserialize(BinaryReader reader)
    {
        ItemSource result = new ItemSource();
        int count17 = reader.ReadInt32();
        result.items = count17 < 0 ? null : new ReportRow[count17];
        for (int i17 = 0; i17 < count17; i17++)
        {
            // result.items[i17] cannot be read: no reader for ReportRow
        }
        int count18 = reader.ReadInt32();
        result.links = count18 < 0 ? null : new TreeNode2[count18];
        for (int i18 = 0; i18 < count18; i18++)
        {
            // result.links[i18] cannot be read: no reader for TreeNode2
        }
        int count19 = reader.ReadInt32();
        result.rows = count19 < 0 ? null : new ReportRow[count19];
        for (int i19 = 0; i19 < count19; i19++)
        {
            // result.rows[i19] cannot be read: no reader for ReportRow
        }
        int count20 = reader.ReadInt32();
        result.treeNodes = count20 < 0 ? null : new TreeNode2[count20];
        for (int i20 = 0; i20 < count20; i20++)
        {
            // result.treeNodes[i20] cannot be read: no reader for TreeNode2
        }
        int count21 = reader.ReadInt32();
        result.nwfValue = count21 < 0 ? null : new TreeNode2[count21];
        for (int i21 = 0; i21 < count21; i21++)
        {
            // result.nwfValue[i21] cannot be read: no reader for TreeNode2
        }
        int count22 = reader.ReadInt32();
        result.nweValue = count22 < 0 ? null : new StatefulRecordBase[count22];
        for (int i22 = 0; i22 < count22; i22++)
        {
            // result.nweValue[i22] cannot be read: no reader for StatefulRecordBase
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
