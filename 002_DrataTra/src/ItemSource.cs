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
        int count29 = reader.ReadInt32();
        result.items = count29 < 0 ? null : new ReportRow[count29];
        for (int i29 = 0; i29 < count29; i29++)
        {
            // result.items[i29] cannot be read: no reader for ReportRow
        }
        int count30 = reader.ReadInt32();
        result.links = count30 < 0 ? null : new TreeNode2[count30];
        for (int i30 = 0; i30 < count30; i30++)
        {
            // result.links[i30] cannot be read: no reader for TreeNode2
        }
        int count31 = reader.ReadInt32();
        result.rows = count31 < 0 ? null : new ReportRow[count31];
        for (int i31 = 0; i31 < count31; i31++)
        {
            // result.rows[i31] cannot be read: no reader for ReportRow
        }
        int count32 = reader.ReadInt32();
        result.treeNodes = count32 < 0 ? null : new TreeNode2[count32];
        for (int i32 = 0; i32 < count32; i32++)
        {
            // result.treeNodes[i32] cannot be read: no reader for TreeNode2
        }
        int count33 = reader.ReadInt32();
        result.nwfValue = count33 < 0 ? null : new TreeNode2[count33];
        for (int i33 = 0; i33 < count33; i33++)
        {
            // result.nwfValue[i33] cannot be read: no reader for TreeNode2
        }
        int count34 = reader.ReadInt32();
        result.nweValue = count34 < 0 ? null : new StatefulRecordBase[count34];
        for (int i34 = 0; i34 < count34; i34++)
        {
            // result.nweValue[i34] cannot be read: no reader for StatefulRecordBase
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
