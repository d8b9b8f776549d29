/*
 * Reads and writes a reply that carries a result code, an optional description and a graph of
 * report nodes. Write gives each node an integer id through an ObjectRegistry, emits the top-level
 * id list and the header, then writes one record per queued node. ReadFrom rebuilds the graph
 * through an ItemCache, which makes an empty node the first time an id appears and fills it when
 * that id's record is read. Both sides must keep the same field order and the same optional
 * encoding: a flag byte, then the value only when the flag is 1.
 */
using System.IO;

internal sealed class ControlReply : ItemBase
{
    /// <summary>
    /// Top-level nodes of the reply. A null array is written as count -1 and read back as null,
    /// which keeps it distinct from an empty array.
    /// </summary>
    internal ReportNode[] nodes;

    public ControlReply()
    {
    }

    public ControlReply(ResultCode code, string description, ReportNode[] nodes)
        : base(code, description)
    {
        this.nodes = nodes;
    }

    /// <summary>
    /// Cardinality, Content and Children all present the reply as a table and return the same nodes
    /// array instance.
    /// </summary>
    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Table; }
    }

    public override object Content
    {
        get { return nodes; }
    }

    public override NodeBase[] Children
    {
        get { return nodes; }
    }

    public ReportNode[] GetNodes()
    {
        return nodes;
    }

    public void Write(BinaryWriter writer)
    {
        // Ids are assigned only within this call, so the same node written in two replies may get
        // different ids.
        ObjectRegistry<ReportNode> registry = new ObjectRegistry<ReportNode>();
        if (nodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(nodes.Length);
            for (int i = 0; i < nodes.Length; i++)
            {
                // Only ids are written here. The contents of each node follow in the pending loop,
                // so a node reached through several references is written once.
                writer.Write(registry.GetOrAssignId(nodes[i]));
            }
        }
        writer.Write((int)Mode2);
        WriteOptional(writer, Description);

        // Drains the registry's queue of nodes that have an id but no record yet. Ids handed out
        // inside the loop for parents, children or item contents can queue more nodes, and the
        // loop stops only when nothing is pending.
        while (!registry.HasNoPending())
        {
            ReportNode node = registry.DequeuePending();
            writer.Write(registry.GetOrAssignId(node.ParentNode));
            if (node.ChildNodes == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.ChildNodes.Length);
                for (int i = 0; i < node.ChildNodes.Length; i++)
                {
                    writer.Write(registry.GetOrAssignId(node.ChildNodes[i]));
                }
            }
            if (node.ItemArray == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.ItemArray.Length);
                for (int i = 0; i < node.ItemArray.Length; i++)
                {
                    ItemDetails item = node.ItemArray[i];
                    if (item == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        // An item's Content is registered in the same node registry, so it is
                        // written as a node id and read back as a ReportNode.
                        writer.Write(registry.GetOrAssignId(item.Content));
                        writer.Write(item.Number);
                        WriteOptional(writer, item.Label);
                        WriteOptional(writer, item.Ordinal);
                        WriteOptional(writer, item.Source);
                        WriteOptional(writer, item.Target);
                        WriteOptional(writer, item.Note);
                        writer.Write(item.Enabled);
                        WriteOptional(writer, item.Prefix);
                        WriteOptional(writer, item.Suffix);
                        WriteOptional(writer, item.Tag);
                        WriteOptional(writer, item.Comment);
                        writer.Write(item.Hidden);
                    }
                }
            }
            writer.Write(node.Id);
            WriteOptional(writer, node.Name);
            WriteOptional(writer, node.SequenceNo);
            WriteOptional(writer, node.Title);
            writer.Write(node.IsEnabled);
            WriteOptional(writer, node.Note);
        }
    }

    public static ControlReply Read(BinaryReader reader)
    {
        ControlReply reply = new ControlReply();
        reply.ReadFrom(reader);
        return reply;
    }

    private void ReadFrom(BinaryReader reader)
    {
        ItemCache<ReportNode> cache = new ItemCache<ReportNode>();
        // Any negative count, not only -1, yields a null array.
        int count = reader.ReadInt32();
        if (count < 0)
        {
            nodes = null;
        }
        else
        {
            nodes = new ReportNode[count];
            for (int i = 0; i < count; i++)
            {
                nodes[i] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = ReadOptionalString(reader);

        // GetMaxKey is checked again on each pass, so ids first seen while reading a record extend
        // the loop. Records are consumed strictly as ids 1, 2, 3 and so on, so the writer's
        // dequeue order must match the order in which it assigned ids, starting at 1.
        for (int id = 1; id <= cache.GetMaxKey(); id++)
        {
            ReportNode node = cache.GetOrCreate(id);
            // GetOrCreate returns the existing node for an id already seen. A parent referenced
            // before its own record is therefore the same object that is filled in later.
            node.ParentNode = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            if (childCount < 0)
            {
                node.ChildNodes = null;
            }
            else
            {
                node.ChildNodes = new ReportNode[childCount];
                for (int i = 0; i < childCount; i++)
                {
                    node.ChildNodes[i] = cache.GetOrCreate(reader.ReadInt32());
                }
            }
            int itemCount = reader.ReadInt32();
            if (itemCount < 0)
            {
                node.ItemArray = null;
            }
            else
            {
                node.ItemArray = new ItemDetails[itemCount];
                for (int i = 0; i < itemCount; i++)
                {
                    // A zero byte marks a null slot in the item array; any other value means an
                    // item follows.
                    if (reader.ReadByte() == 0)
                    {
                        node.ItemArray[i] = null;
                    }
                    else
                    {
                        ItemDetails item = new ItemDetails();
                        node.ItemArray[i] = item;
                        item.Content = cache.GetOrCreate(reader.ReadInt32());
                        item.Number = reader.ReadInt32();
                        item.Label = ReadOptionalString(reader);
                        item.Ordinal = ReadOptionalInt(reader);
                        item.Source = ReadOptionalString(reader);
                        item.Target = ReadOptionalString(reader);
                        item.Note = ReadOptionalString(reader);
                        item.Enabled = reader.ReadBoolean();
                        item.Prefix = ReadOptionalString(reader);
                        item.Suffix = ReadOptionalString(reader);
                        item.Tag = ReadOptionalString(reader);
                        item.Comment = ReadOptionalString(reader);
                        item.Hidden = reader.ReadBoolean();
                    }
                }
            }
            node.Id = reader.ReadInt32();
            node.Name = ReadOptionalString(reader);
            node.SequenceNo = ReadOptionalInt(reader);
            node.Title = ReadOptionalString(reader);
            node.IsEnabled = reader.ReadBoolean();
            node.Note = ReadOptionalString(reader);
        }
    }

    /// <summary>
    /// Example: null writes the single byte 0, while "ab" writes byte 1 followed by BinaryWriter's
    /// length-prefixed string.
    /// </summary>
    private static void WriteOptional(BinaryWriter writer, string value)
    {
        if (value == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(value);
        }
    }

    private static void WriteOptional(BinaryWriter writer, int? value)
    {
        if (value.HasValue)
        {
            writer.Write((byte)1);
            writer.Write(value.Value);
        }
        else
        {
            writer.Write((byte)0);
        }
    }

    private static string ReadOptionalString(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            return null;
        }
        return reader.ReadString();
    }

    /// <summary>
    /// Mirrors the int? writer: a nonzero flag byte is followed by a four-byte int, and zero means
    /// null.
    /// </summary>
    private static int? ReadOptionalInt(BinaryReader reader)
    {
        if (reader.ReadByte() != 0)
        {
            return reader.ReadInt32();
        }
        return null;
    }
}
