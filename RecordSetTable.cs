/*
 * Converts a table result that holds a graph of category nodes to and from a binary stream.
 * Serialize writes the top-level node ids, the result code and the description. It then writes one
 * body per node taken from the registry's pending queue: parent id, child ids, item definitions
 * and the node's own fields. ReadFrom reads the same sequence back, turning each id into a node
 * through the cache and filling bodies in ascending key order. Nodes are referenced by
 * stream-local ids rather than written inline, and the two methods must keep the same field order
 * and presence-byte rules, or every later read is misaligned.
 */
using System.IO;

/// <summary>
/// Result carrying a category node graph. Nodes are written once each by registry id, so shared
/// parents and children survive a round trip.
/// </summary>
internal sealed class RecordSetTable : ItemBase
{
    /// <summary>
    /// Top-level nodes. Content, Children and GetNodes all return this same array instance rather
    /// than a copy, so changes made through any of them are seen by all.
    /// </summary>
    internal CategoryNode3[] Nodes;

    /// <summary>
    /// Leaves Nodes null and the base fields at their defaults. Deserialize relies on this and
    /// fills everything in ReadFrom.
    /// </summary>
    public RecordSetTable()
    {
    }

    /// <summary>
    /// Stores the caller's array reference as given. A null array is allowed and serializes as a
    /// count of -1.
    /// </summary>
    public RecordSetTable(ResultCode code, string description, CategoryNode3[] nodes) : base(code, description)
    {
        this.Nodes = nodes;
    }

    /// <summary>
    /// Reports table shape whether Nodes is null, empty or populated.
    /// </summary>
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Table;
    } }

    public override object Content
    { get {
        return this.Nodes;
    } }

    /// <summary>
    /// Returns the CategoryNode3 array through C# array covariance. Storing an element that is not
    /// a CategoryNode3 into the returned NodeBase[] would throw ArrayTypeMismatchException.
    /// </summary>
    public override NodeBase[] Children
    { get {
        return this.Nodes;
    } }

    public CategoryNode3[] GetNodes()
    {
        return this.Nodes;
    }

    /// <summary>
    /// Stream layout: top-level node count (-1 for null) and their ids, then the result code, then
    /// the description flagged by a byte, then each referenced node's body in registry dequeue
    /// order. ReadFrom must mirror this order exactly.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        // The registry is local, so ids are numbered afresh on every call and each stream stands
        // alone. Its ids are not node.Id values.
        ObjectRegistry<CategoryNode3> registry = new ObjectRegistry<CategoryNode3>();
        int index;
        if (this.Nodes == null)
        {
            // -1 marks a null array. An empty array writes 0 and reads back as an empty array, not
            // null.
            writer.Write(-1);
        }
        else
        {
            // For example, Nodes holding A, B and A again writes 3 and then three ids, with the
            // first and third id equal.
            writer.Write(this.Nodes.Length);
            for (index = 0; index < this.Nodes.Length; index++)
            {
                // GetOrAssignId queues nodes it has not seen yet. The while loop below drains that
                // queue, so every reachable node gets a body written exactly once.
                writer.Write(registry.GetOrAssignId(this.Nodes[index]));
            }
        }
        // The result code goes out as a 4-byte int of its enum value.
        writer.Write((int) this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            // BinaryWriter writes a string as a length prefix followed by its encoded bytes, and
            // BinaryReader.ReadString consumes exactly that form.
            writer.Write(this.Description);
        }
        // Writing a body can register new nodes (parent, children, item columns), so the loop runs
        // until nothing is pending rather than over a fixed list.
        while (!registry.HasNoPending())
        {
            // Body order is parent id, child list, item list, Id, Name, SequenceNo, Title, Note
            // and IsEnabled. Bodies have no length or separator, so the reader depends on this
            // exact order.
            CategoryNode3 node = registry.DequeuePending();
            // A node's parent goes through the registry too. ReadFrom resolves it through the
            // cache, so a null parent depends on how both sides map a missing object.
            writer.Write(registry.GetOrAssignId(node.ParentNode));
            if (node.ChildNodes == null)
            {
                // -1 again separates a null child array from an empty one.
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.ChildNodes.Length);
                for (int childIndex = 0; childIndex < node.ChildNodes.Length; childIndex++)
                {
                    writer.Write(registry.GetOrAssignId(node.ChildNodes[childIndex]));
                }
            }
            if (node.ItemArray == null)
            {
                // A null item array also writes -1, so no item data follows for this node.
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.ItemArray.Length);
                for (int itemIndex = 0; itemIndex < node.ItemArray.Length; itemIndex++)
                {
                    // Each optional field is written as a presence byte (0 = null, 1 = present)
                    // followed by the value only when present. Nullable ints follow the same rule.
                    if (node.ItemArray[itemIndex] == null)
                    {
                        writer.Write((byte) 0);
                    }
                    else
                    {
                        writer.Write((byte) 1);
                        // The item's columns node is written as a registry id, not inline. Its own
                        // body is written later by the same loop.
                        writer.Write(registry.GetOrAssignId(node.ItemArray[itemIndex].columns));
                        writer.Write(node.ItemArray[itemIndex].id);
                        if (node.ItemArray[itemIndex].name == null)
                        {
                            writer.Write((byte) 0);
                        }
                        else
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].name);
                        }
                        // Nullable ints write the flag first and the value only when present. The
                        // branches are ordered the opposite way from the string fields, but the
                        // byte meanings are the same.
                        if (node.ItemArray[itemIndex].parentId.HasValue)
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].parentId.Value);
                        }
                        else
                        {
                            writer.Write((byte) 0);
                        }
                        if (node.ItemArray[itemIndex].type == null)
                        {
                            writer.Write((byte) 0);
                        }
                        else
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].type);
                        }
                        // Width, order and level are written unconditionally as three 4-byte ints,
                        // in this order.
                        writer.Write(node.ItemArray[itemIndex].width);
                        writer.Write(node.ItemArray[itemIndex].order);
                        writer.Write(node.ItemArray[itemIndex].level);
                        if (node.ItemArray[itemIndex].caption == null)
                        {
                            writer.Write((byte) 0);
                        }
                        else
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].caption);
                        }
                        if (node.ItemArray[itemIndex].format == null)
                        {
                            writer.Write((byte) 0);
                        }
                        else
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].format);
                        }
                        if (node.ItemArray[itemIndex].prefix == null)
                        {
                            writer.Write((byte) 0);
                        }
                        else
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].prefix);
                        }
                        if (node.ItemArray[itemIndex].suffix == null)
                        {
                            writer.Write((byte) 0);
                        }
                        else
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].suffix);
                        }
                        if (node.ItemArray[itemIndex].alias == null)
                        {
                            writer.Write((byte) 0);
                        }
                        else
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].alias);
                        }
                        if (node.ItemArray[itemIndex].expression == null)
                        {
                            writer.Write((byte) 0);
                        }
                        else
                        {
                            writer.Write((byte) 1);
                            writer.Write(node.ItemArray[itemIndex].expression);
                        }
                        // BinaryWriter writes a bool as a single byte.
                        writer.Write(node.ItemArray[itemIndex].isHidden);
                    }
                }
            }
            // The node's data id comes after its items. It is separate from the registry id used
            // to refer to the node elsewhere in the stream.
            writer.Write(node.Id);
            if (node.Name == null)
            {
                writer.Write((byte) 0);
            }
            else
            {
                writer.Write((byte) 1);
                writer.Write(node.Name);
            }
            if (node.SequenceNo.HasValue)
            {
                writer.Write((byte) 1);
                writer.Write(node.SequenceNo.Value);
            }
            else
            {
                writer.Write((byte) 0);
            }
            if (node.Title == null)
            {
                writer.Write((byte) 0);
            }
            else
            {
                writer.Write((byte) 1);
                writer.Write(node.Title);
            }
            if (node.Note == null)
            {
                writer.Write((byte) 0);
            }
            else
            {
                writer.Write((byte) 1);
                writer.Write(node.Note);
            }
            // IsEnabled ends the body. The next pending node's body starts immediately after this
            // byte.
            writer.Write(node.IsEnabled);
        }
    }

    /// <summary>
    /// Nothing checks stream length or validity beforehand. A truncated stream makes BinaryReader
    /// throw EndOfStreamException partway through ReadFrom.
    /// </summary>
    public static RecordSetTable Deserialize(BinaryReader reader)
    {
        RecordSetTable table = new RecordSetTable();
        table.ReadFrom(reader);
        return table;
    }

    /// <summary>
    /// Reads the layout written by Serialize. Ids are resolved through the cache, so a node
    /// referenced before its body is read becomes a placeholder that is filled in later.
    /// </summary>
    private void ReadFrom(BinaryReader reader)
    {
        // Like the registry on the writing side, the cache exists for one read only, so keys
        // resolve only within this stream.
        ItemCache<CategoryNode3> cache = new ItemCache<CategoryNode3>();
        // A negative count stands for a null array, matching the -1 that Serialize writes.
        int count = reader.ReadInt32();
        if (count < 0)
        {
            // Any negative count, not only -1, produces a null array.
            this.Nodes = null;
        }
        else
        {
            this.Nodes = new CategoryNode3[count];
            for (int index = 0; index < count; index++)
            {
                this.Nodes[index] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        // Casting an int to an enum does no range check, so an unknown value becomes an undefined
        // ResultCode rather than an error.
        this.Mode2 = (ResultCode) reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }
        // Node bodies are read for keys 1 up to the highest key seen so far. The bound is
        // rechecked on each pass, so ids first met inside a body extend the loop. This assumes the
        // registry hands out consecutive ids from 1, in the same order it dequeued them for
        // writing.
        for (int key = 1; key <= cache.GetMaxKey(); key++)
        {
            // Example: top-level ids 1 and 2 make the highest key 2. If body 1 lists a child with
            // id 3, the bound rises to 3 and a third body is read. The fields are set on the
            // instance the cache returns for the key, so earlier references to the same key see
            // them.
            CategoryNode3 node = cache.GetOrCreate(key);
            // The parent is read before the children to match the write order.
            node.ParentNode = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            // Negative means null, mirroring the -1 written for a null child array.
            if (childCount < 0)
            {
                node.ChildNodes = null;
            }
            else
            {
                node.ChildNodes = new CategoryNode3[childCount];
                for (int childIndex = 0; childIndex < childCount; childIndex++)
                {
                    node.ChildNodes[childIndex] = cache.GetOrCreate(reader.ReadInt32());
                }
            }
            // Same convention for items: a negative count gives a null array, and zero gives an
            // empty one.
            int itemCount = reader.ReadInt32();
            if (itemCount < 0)
            {
                node.ItemArray = null;
            }
            else
            {
                node.ItemArray = new TableDefinition3[itemCount];
                for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
                {
                    // Presence byte for each item: 0 means a null entry with no further data.
                    if (reader.ReadByte() == 0)
                    {
                        node.ItemArray[itemIndex] = null;
                    }
                    else
                    {
                        node.ItemArray[itemIndex] = new TableDefinition3();
                        // Columns resolve through the same cache as nodes and share its key space.
                        // A columns id above the current bound extends the body loop as well.
                        node.ItemArray[itemIndex].columns = cache.GetOrCreate(reader.ReadInt32());
                        node.ItemArray[itemIndex].id = reader.ReadInt32();
                        if (reader.ReadByte() == 0)
                        {
                            node.ItemArray[itemIndex].name = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].name = reader.ReadString();
                        }
                        // Nullable ints test for a nonzero flag while strings test for zero. For
                        // the 0 and 1 that Serialize writes, both read the same way.
                        if (reader.ReadByte() != 0)
                        {
                            node.ItemArray[itemIndex].parentId = new int?(reader.ReadInt32());
                        }
                        else
                        {
                            node.ItemArray[itemIndex].parentId = null;
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.ItemArray[itemIndex].type = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].type = reader.ReadString();
                        }
                        // These three reads must stay in the order width, order, level to match
                        // the writes.
                        node.ItemArray[itemIndex].width = reader.ReadInt32();
                        node.ItemArray[itemIndex].order = reader.ReadInt32();
                        node.ItemArray[itemIndex].level = reader.ReadInt32();
                        if (reader.ReadByte() == 0)
                        {
                            node.ItemArray[itemIndex].caption = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].caption = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.ItemArray[itemIndex].format = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].format = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.ItemArray[itemIndex].prefix = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].prefix = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.ItemArray[itemIndex].suffix = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].suffix = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.ItemArray[itemIndex].alias = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].alias = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.ItemArray[itemIndex].expression = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].expression = reader.ReadString();
                        }
                        // Reads the one-byte bool that closes each item entry.
                        node.ItemArray[itemIndex].isHidden = reader.ReadBoolean();
                    }
                }
            }
            // Overwrites the node's data id. The key used to look the node up stays a separate
            // stream-local id.
            node.Id = reader.ReadInt32();
            if (reader.ReadByte() == 0)
            {
                node.Name = null;
            }
            else
            {
                node.Name = reader.ReadString();
            }
            // Present flag means a 4-byte value follows. Otherwise SequenceNo is set to null and
            // nothing extra is read.
            if (reader.ReadByte() != 0)
            {
                node.SequenceNo = new int?(reader.ReadInt32());
            }
            else
            {
                node.SequenceNo = null;
            }
            if (reader.ReadByte() == 0)
            {
                node.Title = null;
            }
            else
            {
                node.Title = reader.ReadString();
            }
            if (reader.ReadByte() == 0)
            {
                node.Note = null;
            }
            else
            {
                node.Note = reader.ReadString();
            }
            // Last field of the body. The next pass of the loop expects the following body to
            // start here.
            node.IsEnabled = reader.ReadBoolean();
        }
    }
}
