/*
 * Holds a table of GroupNode rows and serializes it to a binary stream while keeping shared and
 * circular references between nodes. WriteTo gives each node an integer id from an ObjectRegistry.
 * It writes the row ids, the mode and the description, then drains the registry's pending queue,
 * writing a record for each queued node in which the parent, child and tag-detail links are again
 * ids. ReadFrom uses an ItemCache that yields one node object per id, then reads the node records
 * by ascending id and fills the cached nodes in. Every field must be read in exactly the order it
 * was written.
 */
using System.IO;

internal sealed class TableRecord : ItemBase
{
    /// <summary>
    /// These are the table's rows, exposed as both Content and Children.
    /// </summary>
    internal GroupNode[] items;

    public TableRecord()
    {
    }

    public TableRecord(ResultCode mode, string description, GroupNode[] items) : base(mode, description)
    {
        this.items = items;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Table; }
    }

    public override object Content
    {
        get { return items; }
    }

    public override NodeBase[] Children
    {
        get { return items; }
    }

    public GroupNode[] GetItems()
    {
        return items;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // A new registry is made for each call, so ids only have meaning within one written
        // stream.
        ObjectRegistry<GroupNode> registry = new ObjectRegistry<GroupNode>();
        int index;
        if (items == null)
        {
            // A count of -1 marks a null array, so the reader can tell it apart from an empty one
            // (count 0).
            writer.Write(-1);
        }
        else
        {
            writer.Write(items.Length);
            for (index = 0; index < items.Length; index++)
            {
                // Only ids are written here; the node bodies follow after the description, in the
                // queue loop.
                writer.Write(registry.GetOrAssignId(items[index]));
            }
        }

        writer.Write((int)Mode2);
        if (Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Description);
        }

        // GetOrAssignId calls inside this loop can add more nodes to the queue, so it keeps
        // running until every node reached through a row, parent, child or tag detail has been
        // taken off the queue.
        while (!registry.HasNoPending())
        {
            GroupNode node = registry.DequeuePending();
            // The parent is written as an id, which lets a child and its parent refer to each
            // other without recursion.
            writer.Write(registry.GetOrAssignId(node.parent));

            if (node.children == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.children.Length);
                for (int child = 0; child < node.children.Length; child++)
                {
                    writer.Write(registry.GetOrAssignId(node.children[child]));
                }
            }

            if (node.tags == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.tags.Length);
                for (int tag = 0; tag < node.tags.Length; tag++)
                {
                    // Each tag slot starts with a presence byte; a null tag writes only this byte.
                    if (node.tags[tag] == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        // The tag's Detail is also a GroupNode, so it is written as an id and can
                        // bring further nodes into the queue.
                        writer.Write(registry.GetOrAssignId(node.tags[tag].Detail));
                        writer.Write(node.tags[tag].Serial);

                        if (node.tags[tag].Title == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[tag].Title);
                        }

                        // Nullable ints use a flag byte followed by the value when present, the
                        // same pattern as the null-checked strings.
                        if (node.tags[tag].ParentId.HasValue)
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[tag].ParentId.Value);
                        }
                        else
                        {
                            writer.Write((byte)0);
                        }

                        if (node.tags[tag].Code == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[tag].Code);
                        }

                        if (node.tags[tag].Label == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[tag].Label);
                        }

                        if (node.tags[tag].Note == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[tag].Note);
                        }

                        if (node.tags[tag].Reference == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[tag].Reference);
                        }

                        if (node.tags[tag].Comment == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[tag].Comment);
                        }

                        // Enabled is written as a one-byte bool with no presence flag, and ends
                        // the tag record.
                        writer.Write(node.tags[tag].Enabled);
                    }

                }
            }

            // level is always written as a plain int between the tags and the name.
            writer.Write(node.level);

            if (node.name == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(node.name);
            }

            if (node.position.HasValue)
            {
                writer.Write((byte)1);
                writer.Write(node.position.Value);
            }
            else
            {
                writer.Write((byte)0);
            }

            if (node.code == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(node.code);
            }

            if (node.label == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(node.label);
            }

            // isHidden closes each node record; the reader expects the next record to begin right
            // after it.
            writer.Write(node.isHidden);
        }
    }

    public static TableRecord Read(BinaryReader reader)
    {
        TableRecord record = new TableRecord();
        record.ReadFrom(reader);
        return record;
    }

    private void ReadFrom(BinaryReader reader)
    {
        // The cache returns the same GroupNode for a repeated id, which rebuilds shared and
        // circular links as object references.
        ItemCache<GroupNode> cache = new ItemCache<GroupNode>();
        int count = reader.ReadInt32();
        // Any negative count is read back as a null array, matching the -1 written for null.
        if (count < 0)
        {
            items = null;
        }
        else
        {
            items = new GroupNode[count];
            for (int index = 0; index < count; index++)
            {
                // A node obtained here may still be empty; its fields are filled later when its
                // own record is read.
                items[index] = cache.GetOrCreate(reader.ReadInt32());
            }
        }

        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = reader.ReadString();
        }

        // The loop bound cache.GetMaxKey() is re-evaluated on every pass, so ids first met inside
        // earlier records can extend the loop. Records must arrive ordered by id from 1 upward,
        // and the writer's queue order has to follow that.
        for (int key = 1; key <= cache.GetMaxKey(); key++)
        {
            GroupNode node = cache.GetOrCreate(key);
            // The parent is resolved through the cache, so it may be a node whose record comes
            // later in the stream.
            node.parent = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            int child;
            if (childCount < 0)
            {
                node.children = null;
            }
            else
            {
                node.children = new GroupNode[childCount];
                for (child = 0; child < childCount; child++)
                {
                    node.children[child] = cache.GetOrCreate(reader.ReadInt32());
                }
            }

            int tagCount = reader.ReadInt32();
            if (tagCount < 0)
            {
                node.tags = null;
            }
            else
            {
                // The tags array is sized from the written count, and each slot is then read after
                // its presence byte.
                node.tags = new Listing[tagCount];
                for (int tag = 0; tag < tagCount; tag++)
                {
                    if (reader.ReadByte() == 0)
                    {
                        node.tags[tag] = null;
                    }
                    else
                    {
                        node.tags[tag] = new Listing();
                        // Detail is resolved through the same cache, so it becomes the same node
                        // instance as any other use of that id.
                        node.tags[tag].Detail = cache.GetOrCreate(reader.ReadInt32());
                        node.tags[tag].Serial = reader.ReadInt32();

                        if (reader.ReadByte() == 0)
                        {
                            node.tags[tag].Title = null;
                        }
                        else
                        {
                            node.tags[tag].Title = reader.ReadString();
                        }

                        // A nonzero flag means a value follows; this is the same encoding as the
                        // writer's HasValue branch.
                        if (reader.ReadByte() != 0)
                        {
                            node.tags[tag].ParentId = reader.ReadInt32();
                        }
                        else
                        {
                            node.tags[tag].ParentId = null;
                        }

                        if (reader.ReadByte() == 0)
                        {
                            node.tags[tag].Code = null;
                        }
                        else
                        {
                            node.tags[tag].Code = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0)
                        {
                            node.tags[tag].Label = null;
                        }
                        else
                        {
                            node.tags[tag].Label = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0)
                        {
                            node.tags[tag].Note = null;
                        }
                        else
                        {
                            node.tags[tag].Note = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0)
                        {
                            node.tags[tag].Reference = null;
                        }
                        else
                        {
                            node.tags[tag].Reference = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0)
                        {
                            node.tags[tag].Comment = null;
                        }
                        else
                        {
                            node.tags[tag].Comment = reader.ReadString();
                        }

                        node.tags[tag].Enabled = reader.ReadBoolean();
                    }


                }
            }


            // level is read straight after the tags, mirroring the write order.
            node.level = reader.ReadInt32();

            if (reader.ReadByte() == 0)
            {
                node.name = null;
            }
            else
            {
                node.name = reader.ReadString();
            }

            if (reader.ReadByte() != 0)
            {
                node.position = reader.ReadInt32();
            }
            else
            {
                node.position = null;
            }

            if (reader.ReadByte() == 0)
            {
                node.code = null;
            }
            else
            {
                node.code = reader.ReadString();
            }

            if (reader.ReadByte() == 0)
            {
                node.label = null;
            }
            else
            {
                node.label = reader.ReadString();
            }

            // Reading isHidden finishes this node, and the loop moves on to the next id.
            node.isHidden = reader.ReadBoolean();
        }
    }
}
