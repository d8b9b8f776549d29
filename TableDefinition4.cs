/*
 * Writes a table result to a binary stream and reads it back: an array of Listing columns, an
 * array of GroupNode nodes, and the result code and description passed to the base class.
 * GroupNode objects link to each other through parent, children and listing Detail references, and
 * no GroupNode is written inline. Write replaces each reference with an Int32 id from an
 * ObjectRegistry and, after the header, writes node bodies while the registry reports pending
 * nodes. Load maps each id to a node through an ItemCache and fills the bodies afterwards. The
 * registry and the cache are local to one call, so ids mean something only within one serialized
 * table.
 */
using System;
using System.IO;

internal sealed class TableDefinition4 : NamedProvider
{
    /// <summary>
    /// Returned by Content, Children and GetColumns. A null array is written as count -1.
    /// </summary>
    internal Listing[] Columns;
    /// <summary>
    /// Only node ids are written for this array. The node fields themselves go into the body
    /// section at the end of the stream.
    /// </summary>
    internal GroupNode[] Nodes;

    /// <summary>
    /// Def c-tor
    /// </summary>
    public TableDefinition4()
    {
    }

    /// <summary>
    /// Param c-tor
    /// </summary>
    /// <param name="mode">Result code</param>
    /// <param name="description">Description</param>
    /// <param name="columns">Columns</param>
    /// <param name="nodes">Nodes</param>
    public TableDefinition4(ResultCode mode, string description, Listing[] columns, GroupNode[] nodes) : base(mode, description)
    {
        this.Columns = columns;
        this.Nodes = nodes;
    }

    /// <summary>
    /// <para>Gets the view mode.</para>
    /// </summary>
    /// <returns>
    /// <para>Table view mode.</para>
    /// </returns>
    public override ViewMode2 Cardinality
    {
        // Always Table. Content and Children both return the Columns array, and GetItems returns
        // the Nodes array.
        get
        {
            return ViewMode2.Table;
        }
    }

    /// <summary>
    /// <para>Method for getting single result.</para>
    /// </summary>
    /// <returns>
    /// <para>Single result.</para>
    /// </returns>
    public override object Content
    {
        get
        {
            return this.Columns;
        }
    }

    /// <summary>
    /// <para>Method for getting table result.</para>
    /// </summary>
    /// <returns>
    /// <para>Table result.</para>
    /// </returns>
    public override NodeBase[] Children
    {
        get
        {
            // The Listing[] is returned as NodeBase[] through array covariance, so storing a
            // different NodeBase subtype into the returned array throws
            // ArrayTypeMismatchException.
            return this.Columns;
        }
    }

    /// <summary>
    /// Returns columns
    /// </summary>
    /// <returns>Columns</returns>
    public Listing[] GetColumns()
    {
        return this.Columns;
    }

    /// <summary>
    /// <para>Method for getting items.</para>
    /// </summary>
    /// <returns>
    /// <para>Items.</para>
    /// </returns>
    public override ColumnSetBase[] GetItems()
    {
        // Same covariance as Children: the GroupNode[] is exposed as ColumnSetBase[].
        return this.Nodes;
    }

    /// <summary>
    /// Returns nodes
    /// </summary>
    /// <returns>Nodes</returns>
    public GroupNode[] GetNodes()
    {
        return this.Nodes;
    }

    /// <summary>
    /// Writes object to writer
    /// </summary>
    /// <param name="writer">Writer</param>
    public void Write(BinaryWriter writer)
    {
        // Created per call and shared by every reference written below, whether from columns, the
        // node list or node bodies, so all GroupNode links in this stream draw ids from one
        // mapping.
        ObjectRegistry<GroupNode> registry = new ObjectRegistry<GroupNode>();
        if (this.Columns == null)
            writer.Write(-1);
        else
        {
            // Layout per column: a presence byte, then the Detail node id, Serial, Title,
            // ParentId, Code, Label, Note, Reference and Comment, with each optional field behind
            // its own 0/1 marker, and finally Enabled. Tags inside node bodies use the same
            // layout.
            writer.Write(this.Columns.Length);
            for (int i = 0; i < this.Columns.Length; i++)
            {
                if (this.Columns[i] == null)
                    writer.Write((byte)0);
                else
                {
                    writer.Write((byte)1);
                    // Detail goes out as a registry id rather than its contents. The node's own
                    // fields are written in the body loop at the end.
                    writer.Write(registry.GetOrAssignId(this.Columns[i].Detail));
                    writer.Write(this.Columns[i].Serial);
                    if (this.Columns[i].Title == null)
                        writer.Write((byte)0);
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[i].Title);
                    }
                    if (this.Columns[i].ParentId.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[i].ParentId.Value);
                    }
                    else
                        writer.Write((byte)0);
                    if (this.Columns[i].Code == null)
                        writer.Write((byte)0);
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[i].Code);
                    }
                    if (this.Columns[i].Label == null)
                        writer.Write((byte)0);
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[i].Label);
                    }
                    if (this.Columns[i].Note == null)
                        writer.Write((byte)0);
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[i].Note);
                    }
                    if (this.Columns[i].Reference == null)
                        writer.Write((byte)0);
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[i].Reference);
                    }
                    if (this.Columns[i].Comment == null)
                        writer.Write((byte)0);
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[i].Comment);
                    }
                    writer.Write(this.Columns[i].Enabled);
                }
            }
        }
        // A null node array writes -1. An empty one writes 0 and no ids.
        if (this.Nodes == null)
            writer.Write(-1);
        else
        {
            writer.Write(this.Nodes.Length);
            for (int i = 0; i < this.Nodes.Length; i++)
            {
                // Node list entries are bare ids with no presence byte, unlike columns. Load
                // resolves each one through the cache.
                writer.Write(registry.GetOrAssignId(this.Nodes[i]));
            }
        }
        // Mode2 and the description sit between the node list and the bodies, so Load reads them
        // before its body loop.
        writer.Write((int)this.Mode2);
        if (this.Description == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }
        // GetOrAssignId is also called inside this loop for parents, children and tag details, so
        // the pending state is checked again after every body instead of being fixed up front.
        while (!registry.HasNoPending())
        {
            GroupNode node = registry.DequeuePending();
            // Body layout: parent id, children count and ids (-1 for null), tag count and listings
            // (-1 for null), level, name, position, code, label and isHidden. Load reads bodies
            // for keys 1, 2, 3 and onward in that order, so the registry must hand out pending
            // nodes in ascending id order with no gaps.
            writer.Write(registry.GetOrAssignId(node.parent));
            if (node.children == null)
                writer.Write(-1);
            else
            {
                writer.Write(node.children.Length);
                for (int i = 0; i < node.children.Length; i++)
                {
                    writer.Write(registry.GetOrAssignId(node.children[i]));
                }
            }
            if (node.tags == null)
                writer.Write(-1);
            else
            {
                writer.Write(node.tags.Length);
                for (int i = 0; i < node.tags.Length; i++)
                {
                    if (node.tags[i] == null)
                        writer.Write((byte)0);
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(registry.GetOrAssignId(node.tags[i].Detail));
                        writer.Write(node.tags[i].Serial);
                        if (node.tags[i].Title == null)
                            writer.Write((byte)0);
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[i].Title);
                        }
                        if (node.tags[i].ParentId.HasValue)
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[i].ParentId.Value);
                        }
                        else
                            writer.Write((byte)0);
                        if (node.tags[i].Code == null)
                            writer.Write((byte)0);
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[i].Code);
                        }
                        if (node.tags[i].Label == null)
                            writer.Write((byte)0);
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[i].Label);
                        }
                        if (node.tags[i].Note == null)
                            writer.Write((byte)0);
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[i].Note);
                        }
                        if (node.tags[i].Reference == null)
                            writer.Write((byte)0);
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[i].Reference);
                        }
                        if (node.tags[i].Comment == null)
                            writer.Write((byte)0);
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.tags[i].Comment);
                        }
                        writer.Write(node.tags[i].Enabled);
                    }
                }
            }
            // level and isHidden are written without a marker. name, position, code and label each
            // carry one.
            writer.Write(node.level);
            if (node.name == null)
                writer.Write((byte)0);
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
                writer.Write((byte)0);
            if (node.code == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(node.code);
            }
            if (node.label == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(node.label);
            }
            writer.Write(node.isHidden);
        }
    }

    /// <summary>
    /// Loads object from reader
    /// </summary>
    /// <param name="reader">Reader</param>
    /// <returns>Request</returns>
    public static TableDefinition4 Read(BinaryReader reader)
    {
        TableDefinition4 result = new TableDefinition4();
        result.Load(reader);
        return result;
    }

    private void Load(BinaryReader reader)
    {
        // Maps each Int32 id read from the stream to a GroupNode. Every reference is resolved
        // through the cache at once, even when that node's body comes later. The body loop at the
        // end fills in the node the cache yields for each key.
        ItemCache<GroupNode> cache = new ItemCache<GroupNode>();
        int i, length = reader.ReadInt32();
        if (length < 0)
            this.Columns = null;
        else
        {
            // Checks the count before allocating, at one byte per column because each entry starts
            // with its presence byte. On a seekable stream, a count larger than the remaining
            // bytes is therefore rejected before the array is created.
            CheckLength(reader, length, 1);
            this.Columns = new Listing[length];
            for (i = 0; i < length; i++)
            {
                // Only 0 means a null column. Any other marker reads a full listing.
                if (reader.ReadByte() == (byte)0)
                    this.Columns[i] = null;
                else
                {
                    this.Columns[i] = new Listing();
                    // The Detail node's body may not have been read yet. Its fields are filled
                    // when the body loop reaches its key.
                    this.Columns[i].Detail = cache.GetOrCreate(reader.ReadInt32());
                    this.Columns[i].Serial = reader.ReadInt32();
                    if (reader.ReadByte() == (byte)0)
                        this.Columns[i].Title = null;
                    else
                    {
                        this.Columns[i].Title = reader.ReadString();
                    }
                    if (reader.ReadByte() == (byte)0)
                        this.Columns[i].ParentId = null;
                    else
                        this.Columns[i].ParentId = reader.ReadInt32();
                    if (reader.ReadByte() == (byte)0)
                        this.Columns[i].Code = null;
                    else
                    {
                        this.Columns[i].Code = reader.ReadString();
                    }
                    if (reader.ReadByte() == (byte)0)
                        this.Columns[i].Label = null;
                    else
                    {
                        this.Columns[i].Label = reader.ReadString();
                    }
                    if (reader.ReadByte() == (byte)0)
                        this.Columns[i].Note = null;
                    else
                    {
                        this.Columns[i].Note = reader.ReadString();
                    }
                    if (reader.ReadByte() == (byte)0)
                        this.Columns[i].Reference = null;
                    else
                    {
                        this.Columns[i].Reference = reader.ReadString();
                    }
                    if (reader.ReadByte() == (byte)0)
                        this.Columns[i].Comment = null;
                    else
                    {
                        this.Columns[i].Comment = reader.ReadString();
                    }
                    this.Columns[i].Enabled = reader.ReadBoolean();
                }
            }
        }
        length = reader.ReadInt32();
        if (length < 0)
            this.Nodes = null;
        else
        {
            // Four bytes per element, because each node entry is a bare Int32 id.
            CheckLength(reader, length, 4);
            this.Nodes = new GroupNode[length];
            for (i = 0; i < length; i++)
            {
                this.Nodes[i] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        // The cast accepts any Int32, including values with no named ResultCode member.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == (byte)0)
            this.Description = null;
        else
        {
            this.Description = reader.ReadString();
        }
        // GetMaxKey is evaluated again on every pass, so the loop also covers any larger key that
        // GetOrCreate takes in while bodies are being read. The stream must hold exactly one body
        // per key from 1 upward, in key order. No body is read for key 0, since the loop starts at
        // 1.
        for (int key = 1; key <= cache.GetMaxKey(); key++)
        {
            GroupNode node = cache.GetOrCreate(key);
            // The parent id comes first in each body and is resolved through the cache like any
            // other id.
            node.parent = cache.GetOrCreate(reader.ReadInt32());
            length = reader.ReadInt32();
            if (length < 0)
                node.children = null;
            else
            {
                // Children are bare Int32 ids, hence four bytes per element.
                CheckLength(reader, length, 4);
                node.children = new GroupNode[length];
                for (i = 0; i < length; i++)
                {
                    node.children[i] = cache.GetOrCreate(reader.ReadInt32());
                }
            }
            length = reader.ReadInt32();
            if (length < 0)
                node.tags = null;
            else
            {
                // Tags, like columns, are checked at one byte per element.
                CheckLength(reader, length, 1);
                node.tags = new Listing[length];
                for (i = 0; i < length; i++)
                {
                    if (reader.ReadByte() == (byte)0)
                        node.tags[i] = null;
                    else
                    {
                        node.tags[i] = new Listing();
                        // A tag's Detail is another node id and may point to a node whose body
                        // comes later in the stream.
                        node.tags[i].Detail = cache.GetOrCreate(reader.ReadInt32());
                        node.tags[i].Serial = reader.ReadInt32();
                        if (reader.ReadByte() == (byte)0)
                            node.tags[i].Title = null;
                        else
                        {
                            node.tags[i].Title = reader.ReadString();
                        }
                        if (reader.ReadByte() == (byte)0)
                            node.tags[i].ParentId = null;
                        else
                            node.tags[i].ParentId = reader.ReadInt32();
                        if (reader.ReadByte() == (byte)0)
                            node.tags[i].Code = null;
                        else
                        {
                            node.tags[i].Code = reader.ReadString();
                        }
                        if (reader.ReadByte() == (byte)0)
                            node.tags[i].Label = null;
                        else
                        {
                            node.tags[i].Label = reader.ReadString();
                        }
                        if (reader.ReadByte() == (byte)0)
                            node.tags[i].Note = null;
                        else
                        {
                            node.tags[i].Note = reader.ReadString();
                        }
                        if (reader.ReadByte() == (byte)0)
                            node.tags[i].Reference = null;
                        else
                        {
                            node.tags[i].Reference = reader.ReadString();
                        }
                        if (reader.ReadByte() == (byte)0)
                            node.tags[i].Comment = null;
                        else
                        {
                            node.tags[i].Comment = reader.ReadString();
                        }
                        node.tags[i].Enabled = reader.ReadBoolean();
                    }
                }
            }
            // The remaining scalar fields follow the tag list in the order Write emits them:
            // level, name, position, code, label, isHidden.
            node.level = reader.ReadInt32();
            if (reader.ReadByte() == (byte)0)
                node.name = null;
            else
            {
                node.name = reader.ReadString();
            }
            if (reader.ReadByte() == (byte)0)
                node.position = null;
            else
                node.position = reader.ReadInt32();
            if (reader.ReadByte() == (byte)0)
                node.code = null;
            else
            {
                node.code = reader.ReadString();
            }
            if (reader.ReadByte() == (byte)0)
                node.label = null;
            else
            {
                node.label = reader.ReadString();
            }
            node.isHidden = reader.ReadBoolean();
        }
    }

    private static void CheckLength(BinaryReader reader, int length, int elementSize)
    {
        Stream stream = reader.BaseStream;
        // Compares the count with the bytes left divided by the element size, in long arithmetic:
        // with 10 bytes left and elementSize 4, 10 / 4 is 2, so a count of 3 throws
        // EndOfStreamException. Non-seekable streams skip the check, and reading past the end then
        // fails inside the BinaryReader calls themselves.
        if (stream.CanSeek && length > (stream.Length - stream.Position) / elementSize)
            throw new EndOfStreamException();
    }
}
