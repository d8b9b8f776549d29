/*
 * Holds an array of column records and an array of report nodes, and turns them into a compact
 * binary stream and back. Serialize writes a header with column records inline, table references
 * as ids, then the mode and description. It then drains an ObjectRegistry queue so that each
 * reachable ReportNode body is written once. Read walks the same layout with an ItemCache: ids met
 * in the header become empty placeholder nodes, which the body loop then fills in key order. The
 * registry and cache live only inside one call, so ids mean nothing outside a single stream, and
 * Serialize and Read must change together, field for field and in the same order.
 */
using System;

/// <summary>
/// Table layout holding column details and report nodes, with a binary format whose field order
/// Read must mirror exactly.
/// </summary>
internal sealed class SchemaTable : NamedProvider
{
    
    /// <summary>
    /// Column records, stored inline in the header; a null array and null entries inside it both
    /// survive a round trip.
    /// </summary>
    internal ItemDetails[] columns;

    /// <summary>
    /// Top-level report nodes, stored in the header only as registry ids; their bodies are written
    /// among the shared nodes.
    /// </summary>
    internal ReportNode[] tables;
    
    /// <summary>
    /// Leaves both arrays null; Deserialize uses it and then lets Read set every field.
    /// </summary>
    public SchemaTable()
    {
    }
    
    /// <summary>
    /// Keeps the caller's arrays by reference, so later changes to their elements show through this
    /// instance.
    /// </summary>
    public SchemaTable(ResultCode code, string description, ItemDetails[] columns, ReportNode[] tables) : 
            base(code, description)
    {
        this.columns = columns;
        this.tables = tables;
    }
    
    /// <summary>
    /// Always Table, whatever the arrays hold and even when they are null.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Table;
    } }
    
    /// <summary>
    /// Returns the same columns array as GetColumns, not a copy.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    public override object Content
    { get {
        return this.columns;
    } }
    
    /// <summary>
    /// Hands out the columns array itself through array covariance; storing an element that is not
    /// an ItemDetails through this NodeBase[] view throws ArrayTypeMismatchException.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    public override NodeBase[] Children
    { get {
        return this.columns;
    } }
    
    /// <summary>
    /// Same reference as Content and Children, so edits through any of them are shared.
    /// </summary>
    public ItemDetails[] GetColumns()
    {
        return this.columns;
    }
    
    /// <summary>
    /// Returns the tables array under its base element type; it is the same reference as GetTables.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    public override ColumnSetBase[] GetItems()
    {
        return this.tables;
    }
    
    /// <summary>
    /// After Read, these nodes may also be the Content of columns or the children of other nodes,
    /// since a repeated id resolves to one object.
    /// </summary>
    public ReportNode[] GetTables()
    {
        return this.tables;
    }
    
    /// <summary>
    /// Layout written: columns, table ids, mode, description, then each registered node's body in
    /// queue order. Nodes are written by registry id so shared or cyclic references appear once.
    /// </summary>
    public void Serialize(System.IO.BinaryWriter writer)
    {
        // Ids are handed out on first sight and each new node is queued, so later body writes can
        // register more nodes; those are picked up by the loop below.
        ObjectRegistry<ReportNode> registry = new ObjectRegistry<ReportNode>();
        // Declared outside the loop and used only for the columns pass.
        int columnIndex;
        // For null columns, only the count -1 is written and no records follow.
        if ((this.columns == null))
        {
            // -1 marks a null array, apart from 0 for an empty one; Read treats any negative count
            // as null.
            writer.Write(-1);
        }
        else
        {
            // The count is the full length, holes included; Read allocates exactly this many
            // slots.
            writer.Write(this.columns.Length);
            // Entries are written in index order, which lets Read put each record back at its own
            // index.
            for (columnIndex = 0; (columnIndex < this.columns.Length); columnIndex = (columnIndex + 1))
            {
                // Each item starts with a presence byte, 0 for a null entry, so the array length
                // survives with its holes.
                if ((this.columns[columnIndex] == null))
                {
                    // A null entry is a single zero byte with nothing after it.
                    writer.Write(((byte)(0)));
                }
                else
                {
                    writer.Write(((byte)(1)));
                    // Content is stored as a registry id rather than inline; its body follows in
                    // the node section.
                    writer.Write(registry.GetOrAssignId(this.columns[columnIndex].Content));
                    // Number is a plain int with no presence byte, so it is present in every
                    // record.
                    writer.Write(this.columns[columnIndex].Number);
                    // This string and the others below are written as a presence byte, followed by
                    // the string only when the byte is 1.
                    if ((this.columns[columnIndex].Label == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        writer.Write(this.columns[columnIndex].Label);
                    }
                    // Nullable ints write the presence byte and then the value; strings use
                    // BinaryWriter's length-prefixed encoding.
                    if ((this.columns[columnIndex].Ordinal != null))
                    {
                        writer.Write(((byte)(1)));
                        // Only the Value goes out after the 1 byte; a null Ordinal writes just the
                        // 0 byte.
                        writer.Write(this.columns[columnIndex].Ordinal.Value);
                    }
                    else
                    {
                        writer.Write(((byte)(0)));
                    }
                    if ((this.columns[columnIndex].Source == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        writer.Write(this.columns[columnIndex].Source);
                    }
                    if ((this.columns[columnIndex].Target == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        writer.Write(this.columns[columnIndex].Target);
                    }
                    if ((this.columns[columnIndex].Note == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        writer.Write(this.columns[columnIndex].Note);
                    }
                    // Bools are written bare as one byte, with no presence marker.
                    writer.Write(this.columns[columnIndex].Enabled);
                    if ((this.columns[columnIndex].Prefix == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        writer.Write(this.columns[columnIndex].Prefix);
                    }
                    if ((this.columns[columnIndex].Suffix == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        writer.Write(this.columns[columnIndex].Suffix);
                    }
                    if ((this.columns[columnIndex].Tag == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        writer.Write(this.columns[columnIndex].Tag);
                    }
                    if ((this.columns[columnIndex].Comment == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        writer.Write(this.columns[columnIndex].Comment);
                    }
                    // Hidden closes the column record, so the next byte is either the next entry's
                    // presence byte or the start of the table count.
                    writer.Write(this.columns[columnIndex].Hidden);
                }
            }
        }
        int tableIndex;
        if ((this.tables == null))
        {
            // As with columns, -1 stands for a null tables array; an empty one writes 0 and no
            // ids.
            writer.Write(-1);
        }
        else
        {
            // Example: for tables [A, B] with nothing registered before and ids counted from 1, as
            // Read expects, the section is 2, then 1, then 2.
            writer.Write(this.tables.Length);
            for (tableIndex = 0; (tableIndex < this.tables.Length); tableIndex = (tableIndex + 1))
            {
                // Tables are id-only here; their full bodies come in the pending loop after the
                // header.
                writer.Write(registry.GetOrAssignId(this.tables[tableIndex]));
            }
        }
        // Mode and description close the header, before any node body, and Read expects them at
        // this point.
        writer.Write(((int)(this.Mode2)));
        // Description uses the same presence-byte string form as the column fields.
        if ((this.Description == null))
        {
            writer.Write(((byte)(0)));
        }
        else
        {
            writer.Write(((byte)(1)));
            writer.Write(this.Description);
        }
        // Drains the queue until empty; writing a node can enqueue its parent, children and item
        // contents, so the loop covers the whole reachable graph.
        for (
        ; !registry.HasNoPending(); 
        ) {
            // Each dequeued node is written once, however many columns, tables, children or items
            // refer to it.
            ReportNode node = registry.DequeuePending();
            // The parent is registered even when null; what id a null gets depends on
            // ObjectRegistry and must match ItemCache on read.
            writer.Write(registry.GetOrAssignId(node.ParentNode));
            // A null ChildNodes array writes -1 and an empty one writes 0, and Read keeps that
            // difference.
            if ((node.ChildNodes == null))
            {
                writer.Write(-1);
            }
            else
            {
                // Children go out as ids only; a child not seen before joins the queue and gets
                // its own body later in this loop.
                writer.Write(node.ChildNodes.Length);
                // Child order is kept so rebuilt ChildNodes arrays index the same way.
                for (int childIndex = 0; (childIndex < node.ChildNodes.Length); childIndex = (childIndex + 1))
                {
                    writer.Write(registry.GetOrAssignId(node.ChildNodes[childIndex]));
                }
            }
            // The same -1 convention applies to a null ItemArray.
            if ((node.ItemArray == null))
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.ItemArray.Length);
                // Item records repeat the column record layout field for field; a change to one
                // must go into both places and into Read.
                for (int itemIndex = 0; (itemIndex < node.ItemArray.Length); itemIndex = (itemIndex + 1))
                {
                    if ((node.ItemArray[itemIndex] == null))
                    {
                        writer.Write(((byte)(0)));
                    }
                    else
                    {
                        writer.Write(((byte)(1)));
                        // An item's Content id can register a new node here, and the outer loop
                        // then picks that node up.
                        writer.Write(registry.GetOrAssignId(node.ItemArray[itemIndex].Content));
                        writer.Write(node.ItemArray[itemIndex].Number);
                        if ((node.ItemArray[itemIndex].Label == null))
                        {
                            writer.Write(((byte)(0)));
                        }
                        else
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Label);
                        }
                        if ((node.ItemArray[itemIndex].Ordinal != null))
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Ordinal.Value);
                        }
                        else
                        {
                            writer.Write(((byte)(0)));
                        }
                        if ((node.ItemArray[itemIndex].Source == null))
                        {
                            writer.Write(((byte)(0)));
                        }
                        else
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Source);
                        }
                        if ((node.ItemArray[itemIndex].Target == null))
                        {
                            writer.Write(((byte)(0)));
                        }
                        else
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Target);
                        }
                        if ((node.ItemArray[itemIndex].Note == null))
                        {
                            writer.Write(((byte)(0)));
                        }
                        else
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Note);
                        }
                        writer.Write(node.ItemArray[itemIndex].Enabled);
                        if ((node.ItemArray[itemIndex].Prefix == null))
                        {
                            writer.Write(((byte)(0)));
                        }
                        else
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Prefix);
                        }
                        if ((node.ItemArray[itemIndex].Suffix == null))
                        {
                            writer.Write(((byte)(0)));
                        }
                        else
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Suffix);
                        }
                        if ((node.ItemArray[itemIndex].Tag == null))
                        {
                            writer.Write(((byte)(0)));
                        }
                        else
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Tag);
                        }
                        if ((node.ItemArray[itemIndex].Comment == null))
                        {
                            writer.Write(((byte)(0)));
                        }
                        else
                        {
                            writer.Write(((byte)(1)));
                            writer.Write(node.ItemArray[itemIndex].Comment);
                        }
                        writer.Write(node.ItemArray[itemIndex].Hidden);
                    }
                }
            }
            // Scalar node fields follow the references, in the order Id, Name, SequenceNo, Title,
            // IsEnabled, Note.
            writer.Write(node.Id);
            // Name comes right after Id and uses the presence-byte string form.
            if ((node.Name == null))
            {
                writer.Write(((byte)(0)));
            }
            else
            {
                writer.Write(((byte)(1)));
                writer.Write(node.Name);
            }
            // SequenceNo writes 1 and then the value, or only 0 when it is null.
            if ((node.SequenceNo != null))
            {
                writer.Write(((byte)(1)));
                writer.Write(node.SequenceNo.Value);
            }
            else
            {
                writer.Write(((byte)(0)));
            }
            if ((node.Title == null))
            {
                writer.Write(((byte)(0)));
            }
            else
            {
                writer.Write(((byte)(1)));
                writer.Write(node.Title);
            }
            // IsEnabled is a bare byte, like Enabled and Hidden in the item records.
            writer.Write(node.IsEnabled);
            // Note is the last field of a node body, so the next bytes belong to the next queued
            // node or end the stream.
            if ((node.Note == null))
            {
                writer.Write(((byte)(0)));
            }
            else
            {
                writer.Write(((byte)(1)));
                writer.Write(node.Note);
            }
        }
    }
    
    /// <summary>
    /// Static entry point; an empty instance is filled by Read, which consumes exactly what
    /// Serialize wrote.
    /// </summary>
    public static SchemaTable Deserialize(System.IO.BinaryReader reader)
    {
        // Starts from the empty constructor so that Read alone decides every field.
        SchemaTable table = new SchemaTable();
        table.Read(reader);
        return table;
    }
    
    /// <summary>
    /// Reads fields in exactly the order Serialize wrote them; any difference shifts every later
    /// read, giving wrong values or an EndOfStreamException from BinaryReader.
    /// </summary>
    private void Read(System.IO.BinaryReader reader)
    {
        // The cache yields the same ReportNode for repeated ids, so shared references and cycles
        // come back as shared objects.
        ItemCache<ReportNode> cache = new ItemCache<ReportNode>();
        // Same count rule as the writer: any value below zero means a null array.
        int columnCount = reader.ReadInt32();
        int columnIndex;
        if ((columnCount < 0))
        {
            this.columns = null;
        }
        else
        {
            // Slots start out null and are filled only where the presence byte is nonzero.
            this.columns = new ItemDetails[columnCount];
            for (columnIndex = 0; (columnIndex < columnCount); columnIndex = (columnIndex + 1))
            {
                // Presence byte 0 restores a null entry at this index.
                if ((reader.ReadByte() == 0))
                {
                    this.columns[columnIndex] = null;
                }
                else
                {
                    // A fresh ItemDetails for each record, so column records are never shared
                    // objects, unlike the nodes they point to.
                    this.columns[columnIndex] = new ItemDetails();
                    // Content may be an id whose body is read later; GetOrCreate returns a
                    // placeholder that the node loop fills.
                    this.columns[columnIndex].Content = cache.GetOrCreate(reader.ReadInt32());
                    // Number is read without a presence byte, matching the writer.
                    this.columns[columnIndex].Number = reader.ReadInt32();
                    if ((reader.ReadByte() == 0))
                    {
                        this.columns[columnIndex].Label = null;
                    }
                    else
                    {
                        this.columns[columnIndex].Label = reader.ReadString();
                    }
                    // A nonzero byte means an int follows; zero leaves Ordinal null and reads
                    // nothing more.
                    if ((reader.ReadByte() != 0))
                    {
                        this.columns[columnIndex].Ordinal = new System.Nullable<int>(reader.ReadInt32());
                    }
                    else
                    {
                        this.columns[columnIndex].Ordinal = default(System.Nullable<int>);
                    }
                    if ((reader.ReadByte() == 0))
                    {
                        this.columns[columnIndex].Source = null;
                    }
                    else
                    {
                        this.columns[columnIndex].Source = reader.ReadString();
                    }
                    if ((reader.ReadByte() == 0))
                    {
                        this.columns[columnIndex].Target = null;
                    }
                    else
                    {
                        this.columns[columnIndex].Target = reader.ReadString();
                    }
                    if ((reader.ReadByte() == 0))
                    {
                        this.columns[columnIndex].Note = null;
                    }
                    else
                    {
                        this.columns[columnIndex].Note = reader.ReadString();
                    }
                    // Enabled is read as a bare bool in the same slot, between Note and Prefix,
                    // where it was written.
                    this.columns[columnIndex].Enabled = reader.ReadBoolean();
                    if ((reader.ReadByte() == 0))
                    {
                        this.columns[columnIndex].Prefix = null;
                    }
                    else
                    {
                        this.columns[columnIndex].Prefix = reader.ReadString();
                    }
                    if ((reader.ReadByte() == 0))
                    {
                        this.columns[columnIndex].Suffix = null;
                    }
                    else
                    {
                        this.columns[columnIndex].Suffix = reader.ReadString();
                    }
                    if ((reader.ReadByte() == 0))
                    {
                        this.columns[columnIndex].Tag = null;
                    }
                    else
                    {
                        this.columns[columnIndex].Tag = reader.ReadString();
                    }
                    if ((reader.ReadByte() == 0))
                    {
                        this.columns[columnIndex].Comment = null;
                    }
                    else
                    {
                        this.columns[columnIndex].Comment = reader.ReadString();
                    }
                    // Hidden ends the column record; the next int is the table count.
                    this.columns[columnIndex].Hidden = reader.ReadBoolean();
                }
            }
        }
        // Table count, with any negative value giving a null array.
        int tableCount = reader.ReadInt32();
        if ((tableCount < 0))
        {
            this.tables = null;
        }
        else
        {
            // Each slot receives the cached node for its id, so a table that is also some column's
            // Content is the same object.
            this.tables = new ReportNode[tableCount];
            for (int tableIndex = 0; (tableIndex < tableCount); tableIndex = (tableIndex + 1))
            {
                // Tables are resolved to cache entries only; their fields are filled in the node
                // section.
                this.tables[tableIndex] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        // The stored int is cast to ResultCode with no range check.
        this.Mode2 = ((ResultCode)(reader.ReadInt32()));
        // Description is read in presence-byte form, after the mode and before the first node
        // body.
        if ((reader.ReadByte() == 0))
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }
        // Node bodies are read in key order from 1, on the premise that the writer's dequeue order
        // matches ids from 1 upward. GetMaxKey is re-evaluated each pass, so ids first seen inside
        // a body extend the loop.
        for (int key = 1; (key <= cache.GetMaxKey()); key = (key + 1))
        {
            // Returns the placeholder made when this id was first read, or a new one if the id
            // first appears here.
            ReportNode node = cache.GetOrCreate(key);
            // Reads the parent id in the same slot Serialize wrote it.
            node.ParentNode = cache.GetOrCreate(reader.ReadInt32());
            // A negative child count restores a null ChildNodes array, and zero gives an empty
            // one.
            int childCount = reader.ReadInt32();
            int childIndex;
            if ((childCount < 0))
            {
                node.ChildNodes = null;
            }
            else
            {
                node.ChildNodes = new ReportNode[childCount];
                for (childIndex = 0; (childIndex < childCount); childIndex = (childIndex + 1))
                {
                    // Example: if the header used ids 1 and 2 and body 1 names child 3, GetMaxKey
                    // becomes 3 and the loop goes on to read body 3 after body 2.
                    node.ChildNodes[childIndex] = cache.GetOrCreate(reader.ReadInt32());
                }
            }
            // Item records here follow the same field order as the column records above.
            int itemCount = reader.ReadInt32();
            // A negative count restores a null ItemArray, as the writer's -1 intends.
            if ((itemCount < 0))
            {
                node.ItemArray = null;
            }
            else
            {
                node.ItemArray = new ItemDetails[itemCount];
                for (int itemIndex = 0; (itemIndex < itemCount); itemIndex = (itemIndex + 1))
                {
                    if ((reader.ReadByte() == 0))
                    {
                        node.ItemArray[itemIndex] = null;
                    }
                    else
                    {
                        node.ItemArray[itemIndex] = new ItemDetails();
                        // Content ids read here can also raise GetMaxKey, so the bodies of those
                        // nodes are read on later passes.
                        node.ItemArray[itemIndex].Content = cache.GetOrCreate(reader.ReadInt32());
                        node.ItemArray[itemIndex].Number = reader.ReadInt32();
                        if ((reader.ReadByte() == 0))
                        {
                            node.ItemArray[itemIndex].Label = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Label = reader.ReadString();
                        }
                        if ((reader.ReadByte() != 0))
                        {
                            node.ItemArray[itemIndex].Ordinal = new System.Nullable<int>(reader.ReadInt32());
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Ordinal = default(System.Nullable<int>);
                        }
                        if ((reader.ReadByte() == 0))
                        {
                            node.ItemArray[itemIndex].Source = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Source = reader.ReadString();
                        }
                        if ((reader.ReadByte() == 0))
                        {
                            node.ItemArray[itemIndex].Target = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Target = reader.ReadString();
                        }
                        if ((reader.ReadByte() == 0))
                        {
                            node.ItemArray[itemIndex].Note = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Note = reader.ReadString();
                        }
                        node.ItemArray[itemIndex].Enabled = reader.ReadBoolean();
                        if ((reader.ReadByte() == 0))
                        {
                            node.ItemArray[itemIndex].Prefix = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Prefix = reader.ReadString();
                        }
                        if ((reader.ReadByte() == 0))
                        {
                            node.ItemArray[itemIndex].Suffix = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Suffix = reader.ReadString();
                        }
                        if ((reader.ReadByte() == 0))
                        {
                            node.ItemArray[itemIndex].Tag = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Tag = reader.ReadString();
                        }
                        if ((reader.ReadByte() == 0))
                        {
                            node.ItemArray[itemIndex].Comment = null;
                        }
                        else
                        {
                            node.ItemArray[itemIndex].Comment = reader.ReadString();
                        }
                        // Hidden closes each item record, just as in the columns section.
                        node.ItemArray[itemIndex].Hidden = reader.ReadBoolean();
                    }
                }
            }
            // Scalar fields are read in the writer's order: Id, Name, SequenceNo, Title,
            // IsEnabled, Note.
            node.Id = reader.ReadInt32();
            // Name follows Id, with a presence byte before the string.
            if ((reader.ReadByte() == 0))
            {
                node.Name = null;
            }
            else
            {
                node.Name = reader.ReadString();
            }
            // A nonzero byte means an int follows for SequenceNo; zero leaves it null.
            if ((reader.ReadByte() != 0))
            {
                node.SequenceNo = new System.Nullable<int>(reader.ReadInt32());
            }
            else
            {
                node.SequenceNo = default(System.Nullable<int>);
            }
            if ((reader.ReadByte() == 0))
            {
                node.Title = null;
            }
            else
            {
                node.Title = reader.ReadString();
            }
            // IsEnabled is a bare bool with no presence marker.
            node.IsEnabled = reader.ReadBoolean();
            // Note is the last field of the body; after it the next key's body begins, or the data
            // ends once the keys run out.
            if ((reader.ReadByte() == 0))
            {
                node.Note = null;
            }
            else
            {
                node.Note = reader.ReadString();
            }
        }
    }
}
