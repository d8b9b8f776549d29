/*
 * Serializes a table descriptor, meaning its columns, its relation nodes, a mode and a
 * description, to a binary stream, and rebuilds it from one. Tree nodes can be shared and point at
 * each other, so the writer puts a registry id wherever a node is referenced and writes the full
 * node records only at the end. The reader mirrors this: it turns ids into node objects through a
 * cache and fills those objects in as their records arrive. Every Write helper has a Read twin,
 * and the two must read and write fields in the same order.
 */
using System.IO;

/// <summary>
/// A provider whose cardinality is fixed at Table; it exposes its columns as content and children,
/// and its relation nodes as items.
/// </summary>
internal sealed class TableDescriptor2 : NamedProvider {
    /// <summary>
    /// Null and empty are different states here and survive a round trip: a count of -1 is written
    /// for null, and 0 for an empty array.
    /// </summary>
    internal ColumnDefinition3[] Columns2;
    internal TreeNode4[] Relations;
    public TableDescriptor2() {
    }
    public TableDescriptor2(ResultCode code, string description) : base(code, description) {
    }
    public TableDescriptor2(ResultCode code, string description, ColumnDefinition3[] columns, TreeNode4[] relations) : base(code, description) {
        Columns2 = columns;
        Relations = relations;
    }
    public override ViewMode2 Cardinality {
        get { return ViewMode2.Table; }
    }
    public override object Content {
        get { return Columns2; }
    }
    /// <summary>
    /// The column array itself is returned as the children, with no copy made.
    /// </summary>
    public override NodeBase[] Children {
        get { return Columns2; }
    }
    public ColumnDefinition3[] TypedColumns() {
        return Columns2;
    }
    public override ColumnSetBase[] GetItems() {
        return Relations;
    }
    public TreeNode4[] TypedRelations() {
        return Relations;
    }
    /// <summary>
    /// Stream layout: column count and column records, relation count and relation ids, mode,
    /// description, then node records. Each call uses a fresh registry, so ids only have meaning
    /// inside one written descriptor.
    /// </summary>
    public void WriteTo(BinaryWriter writer) {
        ObjectRegistry<TreeNode4> registry = new ObjectRegistry<TreeNode4>();
        if (Columns2 == null) {
            writer.Write(-1);
        } else {
            writer.Write(Columns2.Length);
            foreach (ColumnDefinition3 column in Columns2) {
                WriteColumn(writer, registry, column);
            }
        }
        if (Relations == null) {
            writer.Write(-1);
        } else {
            writer.Write(Relations.Length);
            foreach (TreeNode4 relation in Relations) {
                writer.Write(registry.GetOrAssignId(relation));
            }
        }
        // The mode is written as its underlying int, and ReadFrom casts it back.
        writer.Write((int)Mode2);
        WriteText(writer, Description);
        // Writing a node can register further nodes through its parent, children and option
        // owners. The loop therefore drains the pending queue until no node is waiting, so every
        // node that was referenced also gets a record.
        while (!registry.HasNoPending()) {
            WriteNode(writer, registry, registry.DequeuePending());
        }
    }
    /// <summary>
    /// Column layout: a presence byte, nine texts, a bool, an owner id, an int id, then title,
    /// threshold, label and description. ReadColumn depends on exactly this order.
    /// </summary>
    private static void WriteColumn(BinaryWriter writer, ObjectRegistry<TreeNode4> registry, ColumnDefinition3 column) {
        if (column == null) {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        WriteText(writer, column.Text1);
        WriteText(writer, column.Text2);
        WriteText(writer, column.Text3);
        WriteText(writer, column.Text4);
        WriteText(writer, column.Text5);
        WriteText(writer, column.Text6);
        WriteText(writer, column.Text7);
        WriteText(writer, column.Text8);
        WriteText(writer, column.Text9);
        writer.Write(column.Flag);
        // Only the owner's id is written here; its record comes later from the pending queue in
        // WriteTo.
        writer.Write(registry.GetOrAssignId(column.Owner));
        writer.Write(column.Id);
        WriteText(writer, column.Title);
        WriteNumber(writer, column.Threshold);
        WriteText(writer, column.Label);
        WriteText(writer, column.Description);
    }
    private static void WriteOption(BinaryWriter writer, ObjectRegistry<TreeNode4> registry, OptionRecord option) {
        if (option == null) {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(registry.GetOrAssignId(option.Owner));
        writer.Write(option.Id);
        WriteText(writer, option.Title);
        WriteNumber(writer, option.Threshold);
        WriteText(writer, option.Label);
        WriteText(writer, option.Description);
    }
    /// <summary>
    /// No presence byte is written for the node itself. It always comes from the registry queue,
    /// and its position in the stream determines which id it belongs to when read back.
    /// </summary>
    private static void WriteNode(BinaryWriter writer, ObjectRegistry<TreeNode4> registry, TreeNode4 node) {
        writer.Write(registry.GetOrAssignId(node.parent));
        if (node.children == null) {
            writer.Write(-1);
        } else {
            writer.Write(node.children.Length);
            foreach (TreeNode4 child in node.children) {
                writer.Write(registry.GetOrAssignId(child));
            }
        }
        if (node.childItems == null) {
            writer.Write(-1);
        } else {
            writer.Write(node.childItems.Length);
            foreach (OptionRecord option in node.childItems) {
                WriteOption(writer, registry, option);
            }
        }
        writer.Write(node.id);
        WriteNumber(writer, node.sortOrder);
        WriteText(writer, node.title);
        WriteText(writer, node.description);
        WriteText(writer, node.path);
    }
    /// <summary>
    /// A null string becomes a single 0 byte. Otherwise a 1 byte is followed by BinaryWriter's
    /// length-prefixed string, so "ab" takes the 1 byte plus a length byte and two characters.
    /// </summary>
    private static void WriteText(BinaryWriter writer, string value) {
        if (value == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(value);
        }
    }
    /// <summary>
    /// Same presence-byte scheme as text: null is one 0 byte, and 5 is a 1 byte followed by four
    /// bytes for the int.
    /// </summary>
    private static void WriteNumber(BinaryWriter writer, int? value) {
        if (value.HasValue) {
            writer.Write((byte)1);
            writer.Write(value.Value);
        } else {
            writer.Write((byte)0);
        }
    }
    /// <summary>
    /// Builds an empty descriptor and fills it from the stream, so a stream that ends early fails
    /// partway through rather than returning a partial object.
    /// </summary>
    public static TableDescriptor2 Read(BinaryReader reader) {
        TableDescriptor2 descriptor = new TableDescriptor2();
        descriptor.ReadFrom(reader);
        return descriptor;
    }
    private void ReadFrom(BinaryReader reader) {
        // Node ids read anywhere in the stream are resolved through this cache, so a node can be
        // referenced before its record has been read.
        ItemCache<TreeNode4> cache = new ItemCache<TreeNode4>();
        int columnCount = reader.ReadInt32();
        if (columnCount < 0) {
            Columns2 = null;
        } else {
            Columns2 = new ColumnDefinition3[columnCount];
            for (int i = 0; i < columnCount; i++) {
                Columns2[i] = ReadColumn(reader, cache);
            }
        }
        int relationCount = reader.ReadInt32();
        if (relationCount < 0) {
            Relations = null;
        } else {
            Relations = new TreeNode4[relationCount];
            for (int i = 0; i < relationCount; i++) {
                // Relations receive node objects straight away, even though their fields are only
                // filled in by the node loop below.
                Relations[i] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = ReadText(reader);
        // GetMaxKey is checked again on every pass, so ids first seen while reading a node extend
        // the loop. Records are consumed for keys 1, 2, … in order, which means the writer must
        // have emitted nodes in the same order as their ids.
        for (int key = 1; key <= cache.GetMaxKey(); key++) {
            ReadNode(reader, cache, cache.GetOrCreate(key));
        }
    }
    /// <summary>
    /// A 0 presence byte yields a null column and consumes nothing further, matching WriteColumn's
    /// null branch.
    /// </summary>
    private static ColumnDefinition3 ReadColumn(BinaryReader reader, ItemCache<TreeNode4> cache) {
        if (reader.ReadByte() == 0) {
            return null;
        }
        ColumnDefinition3 column = new ColumnDefinition3();
        column.Text1 = ReadText(reader);
        column.Text2 = ReadText(reader);
        column.Text3 = ReadText(reader);
        column.Text4 = ReadText(reader);
        column.Text5 = ReadText(reader);
        column.Text6 = ReadText(reader);
        column.Text7 = ReadText(reader);
        column.Text8 = ReadText(reader);
        column.Text9 = ReadText(reader);
        column.Flag = reader.ReadBoolean();
        column.Owner = cache.GetOrCreate(reader.ReadInt32());
        column.Id = reader.ReadInt32();
        column.Title = ReadText(reader);
        column.Threshold = ReadNumber(reader);
        column.Label = ReadText(reader);
        column.Description = ReadText(reader);
        return column;
    }
    private static OptionRecord ReadOption(BinaryReader reader, ItemCache<TreeNode4> cache) {
        if (reader.ReadByte() == 0) {
            return null;
        }
        OptionRecord option = new OptionRecord();
        option.Owner = cache.GetOrCreate(reader.ReadInt32());
        option.Id = reader.ReadInt32();
        option.Title = ReadText(reader);
        option.Threshold = ReadNumber(reader);
        option.Label = ReadText(reader);
        option.Description = ReadText(reader);
        return option;
    }
    /// <summary>
    /// The node object already exists in the cache, so this method fills it in place, and every
    /// earlier reference to it sees the completed fields.
    /// </summary>
    private static void ReadNode(BinaryReader reader, ItemCache<TreeNode4> cache, TreeNode4 node) {
        node.parent = cache.GetOrCreate(reader.ReadInt32());
        int childCount = reader.ReadInt32();
        // A negative count restores a null array. For example, -1 gives null children, while 0
        // gives an empty array.
        if (childCount < 0) {
            node.children = null;
        } else {
            node.children = new TreeNode4[childCount];
            for (int i = 0; i < childCount; i++) {
                node.children[i] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        int optionCount = reader.ReadInt32();
        if (optionCount < 0) {
            node.childItems = null;
        } else {
            node.childItems = new OptionRecord[optionCount];
            for (int i = 0; i < optionCount; i++) {
                node.childItems[i] = ReadOption(reader, cache);
            }
        }
        node.id = reader.ReadInt32();
        node.sortOrder = ReadNumber(reader);
        node.title = ReadText(reader);
        node.description = ReadText(reader);
        node.path = ReadText(reader);
    }
    /// <summary>
    /// The presence byte decides whether a length-prefixed string follows, the reverse of
    /// WriteText.
    /// </summary>
    private static string ReadText(BinaryReader reader) {
        if (reader.ReadByte() == 0) {
            return null;
        }
        return reader.ReadString();
    }
    private static int? ReadNumber(BinaryReader reader) {
        // Any nonzero presence byte counts as present, though WriteNumber only ever writes 1.
        if (reader.ReadByte() != 0) {
            return new int?(reader.ReadInt32());
        }
        return default(int?);
    }
}
