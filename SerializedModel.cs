/*
 * Converts result payloads to and from a binary stream, and defines small result wrappers for a
 * database connection, a folder array and an ordinal key. For SerializedModel and ResourceBundle,
 * WriteTo emits a fixed field order and the static Read factory rebuilds the object through a
 * private ReadFields that consumes exactly the same order. Arrays are length-prefixed with -1
 * standing for null, and optional values carry a 0/1 presence byte. GroupNode and CategoryNode
 * references are written as integer ids. Their full records follow after every top-level field, so
 * nodes that point at each other through parent and children are never nested inside one another.
 */
using System;

/// <summary>
/// Result payload in table form whose wire format mixes inline records (Listing, PageRecord,
/// IndexRange) with id references to GroupNode and CategoryNode objects. Those two graphs are
/// resolved through a registry when writing and a cache when reading.
/// </summary>
internal sealed class SerializedModel : ItemBase {

    /// <summary>
    /// Top-level listings, exposed as both Content and Children. Each one's Detail points into the
    /// GroupNode graph.
    /// </summary>
    internal Listing[] Items;

    /// <summary>
    /// Top-level group nodes. Only their ids are written in the array section; their contents live
    /// in the trailing GroupNode records.
    /// </summary>
    internal GroupNode[] Nodes;

    /// <summary>
    /// Top-level page records. Each one's owner points into the CategoryNode graph.
    /// </summary>
    internal PageRecord[] Bindings;

    internal CategoryNode[] Categories;

    /// <summary>
    /// Plain start/end pairs written inline with no id indirection.
    /// </summary>
    internal IndexRange[] Tags;

    /// <summary>
    /// Leaves every array null. Read relies on this constructor and then fills each field from the
    /// stream.
    /// </summary>
    public SerializedModel() {
    }


    /// <summary>
    /// Stores the caller's arrays by reference as given, and passes code and description on to the
    /// base, where they surface as Mode2 and Description.
    /// </summary>
    public SerializedModel(ResultCode code, string description, PageRecord[] bindings, CategoryNode[] categories, Listing[] items, GroupNode[] nodes, IndexRange[] tags) : base(code, description) {
        Bindings = bindings;
        Categories = categories;
        Items = items;
        Nodes = nodes;
        Tags = tags;
    }
    public Listing[] GetItems() {
        return Items;
    }
    public GroupNode[] GetNodes() {
        return Nodes;
    }
    public PageRecord[] GetBindings() {
        return Bindings;
    }
    /// <summary>
    /// Returns the top-level Categories array despite the member name.
    /// </summary>
    public CategoryNode[] GetChildren() {
        return Categories;
    }
    public IndexRange[] GetTags() {
        return Tags;
    }
    /// <summary>
    /// This payload is always reported as a table.
    /// </summary>
    public override ViewMode2 Cardinality {
        get {
            return ViewMode2.Table;
        }
    }
    public override object Content {
        get {
            return Items;
        }
    }
    /// <summary>
    /// The Listing[] is returned as NodeBase[]. This compiles only because of array covariance, so
    /// Listing must derive from NodeBase, and storing a different NodeBase subtype into the result
    /// would throw ArrayTypeMismatchException.
    /// </summary>
    public override NodeBase[] Children {
        get {
            return Items;
        }
    }
    /// <summary>
    /// Writes all properties of this object to a BinaryWriter
    /// </summary>
    /// <param name="writer">The writer to write object data to</param>
    public void WriteTo(System.IO.BinaryWriter writer) {
        // One registry per graph. Every GroupNode or CategoryNode reference in the stream is an id
        // from these, and the pending loops at the end drain them to write each referenced
        // object's full record.
        var nodeRegistry = new ObjectRegistry<GroupNode>();
        var categoryRegistry = new ObjectRegistry<CategoryNode>();
        int itemIndex;
        // A count of -1 marks a null array, while 0 marks an empty one. ReadFields maps any
        // negative count back to null, so the two cases survive a round trip.
        if (Items == null) {
            writer.Write((int)-1);
        }
        else {
            writer.Write(Items.Length);
            // Each element gets a presence byte. For example, Items = {a, null} writes 2, then 1
            // followed by a's fields, then a single 0 byte.
            for (itemIndex = 0; itemIndex <= Items.Length - 1; itemIndex++) {
                if (Items[itemIndex] == null) {
                    writer.Write((byte)0);
                }
                else {
                    writer.Write((byte)1);
                    // Detail is written as a node id, not inline. Its record is written later by
                    // the GroupNode pending loop, and this is also how that node enters the
                    // registry.
                    writer.Write(nodeRegistry.GetOrAssignId(Items[itemIndex].Detail));
                    writer.Write(Items[itemIndex].Serial);
                    if (Items[itemIndex].Title == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Items[itemIndex].Title);
                    }

                    // Nullable int pattern: presence byte 1 followed by a 4-byte value, or a
                    // single 0 byte when there is no value.
                    if (Items[itemIndex].ParentId.HasValue) {
                        writer.Write((byte)1);
                        writer.Write(Items[itemIndex].ParentId.Value);
                    }
                    else {
                        writer.Write((byte)0);
                    }

                    if (Items[itemIndex].Code == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Items[itemIndex].Code);
                    }

                    if (Items[itemIndex].Label == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Items[itemIndex].Label);
                    }

                    if (Items[itemIndex].Note == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Items[itemIndex].Note);
                    }

                    if (Items[itemIndex].Reference == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Items[itemIndex].Reference);
                    }

                    if (Items[itemIndex].Comment == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Items[itemIndex].Comment);
                    }

                    // Enabled is written as a bare one-byte bool with no presence flag, closing
                    // the Listing record. The same record layout is repeated for node tags further
                    // down, and both copies must stay in step with ReadFields.
                    writer.Write(Items[itemIndex].Enabled);
                }
            }
        }

        int nodeIndex;
        if (Nodes == null) {
            writer.Write((int)-1);
        }
        else {
            // Only ids are written here. Registering these nodes is what makes the pending loop
            // emit their records even if no Listing refers to them.
            writer.Write(Nodes.Length);
            for (nodeIndex = 0; nodeIndex <= Nodes.Length - 1; nodeIndex++) {
                writer.Write(nodeRegistry.GetOrAssignId(Nodes[nodeIndex]));
            }
        }

        int bindingIndex;
        if (Bindings == null) {
            writer.Write((int)-1);
        }
        else {
            // PageRecord layout is owner id, number, title?, parentNumber?, category?, summary?,
            // isHidden, note?. A '?' marks a field with a presence byte.
            writer.Write(Bindings.Length);
            for (bindingIndex = 0; bindingIndex <= Bindings.Length - 1; bindingIndex++) {
                if (Bindings[bindingIndex] == null) {
                    writer.Write((byte)0);
                }
                else {
                    writer.Write((byte)1);
                    // The owner goes through the category registry, never the node registry. The
                    // two id spaces are independent.
                    writer.Write(categoryRegistry.GetOrAssignId(Bindings[bindingIndex].owner));
                    writer.Write(Bindings[bindingIndex].number);
                    if (Bindings[bindingIndex].title == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Bindings[bindingIndex].title);
                    }

                    if (Bindings[bindingIndex].parentNumber.HasValue) {
                        writer.Write((byte)1);
                        writer.Write(Bindings[bindingIndex].parentNumber.Value);
                    }
                    else {
                        writer.Write((byte)0);
                    }

                    if (Bindings[bindingIndex].category == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Bindings[bindingIndex].category);
                    }

                    if (Bindings[bindingIndex].summary == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Bindings[bindingIndex].summary);
                    }

                    // isHidden sits between summary and note, unlike Listing where the bool comes
                    // last. The reader mirrors this order exactly.
                    writer.Write(Bindings[bindingIndex].isHidden);
                    if (Bindings[bindingIndex].note == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Bindings[bindingIndex].note);
                    }
                }
            }
        }

        int categoryIndex;
        if (Categories == null) {
            writer.Write((int)-1);
        }
        else {
            // As with Nodes, only ids are written. The CategoryNode records follow the GroupNode
            // records at the end.
            writer.Write(Categories.Length);
            for (categoryIndex = 0; categoryIndex <= Categories.Length - 1; categoryIndex++) {
                writer.Write(categoryRegistry.GetOrAssignId(Categories[categoryIndex]));
            }
        }

        int tagIndex;
        if (Tags == null) {
            writer.Write((int)-1);
        }
        else {
            // Each IndexRange is a presence byte followed by StartIndex and EndIndex as two ints.
            writer.Write(Tags.Length);
            for (tagIndex = 0; tagIndex <= Tags.Length - 1; tagIndex++) {
                if (Tags[tagIndex] == null) {
                    writer.Write((byte)0);
                }
                else {
                    writer.Write((byte)1);
                    writer.Write(Tags[tagIndex].StartIndex);
                    writer.Write(Tags[tagIndex].EndIndex);
                }
            }
        }

        // The ResultCode is stored as its int value. The reader casts it back without checking, so
        // renumbering the enum changes how existing streams decode.
        writer.Write((int)Mode2);
        if (Description == null) {
            writer.Write((byte)0);
        }
        else {
            writer.Write((byte)1);
            writer.Write(Description);
        }

        // Needs to be last, because of indexed object id's
        while (nodeRegistry.HasNoPending() == false) {
            // Every GroupNode record is written without its own id. The reader assigns ids by
            // position (1, 2, 3, ...), so records must come out in the order the registry handed
            // out ids.
            GroupNode n = nodeRegistry.DequeuePending();
            // Parent is written as an id even when it is null, and references met here can
            // register further nodes, which keeps the loop running until none are pending.
            writer.Write(nodeRegistry.GetOrAssignId(n.parent));
            if (n.children == null) {
                writer.Write((int)-1);
            }
            else {
                // The children array uses the same -1/count convention, and each child is written
                // only as an id.
                writer.Write(n.children.Length);
                for (int m = 0; m <= n.children.Length - 1; m++) {
                    writer.Write(nodeRegistry.GetOrAssignId(n.children[m]));
                }
            }

            if (n.tags == null) {
                writer.Write((int)-1);
            }
            else {
                // A node's tags are full Listing records written inline. Their Detail values are
                // node ids again and may enqueue more nodes.
                writer.Write(n.tags.Length);
                for (int l = 0; l <= n.tags.Length - 1; l++) {
                    if (n.tags[l] == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        // This reference can point at a node not yet seen, in which case it gets
                        // the next id and its record is written in a later iteration.
                        writer.Write(nodeRegistry.GetOrAssignId(n.tags[l].Detail));
                        writer.Write(n.tags[l].Serial);
                        if (n.tags[l].Title == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(n.tags[l].Title);
                        }

                        if (n.tags[l].ParentId.HasValue) {
                            writer.Write((byte)1);
                            writer.Write(n.tags[l].ParentId.Value);
                        }
                        else {
                            writer.Write((byte)0);
                        }

                        if (n.tags[l].Code == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(n.tags[l].Code);
                        }

                        if (n.tags[l].Label == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(n.tags[l].Label);
                        }

                        if (n.tags[l].Note == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(n.tags[l].Note);
                        }

                        if (n.tags[l].Reference == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(n.tags[l].Reference);
                        }

                        if (n.tags[l].Comment == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(n.tags[l].Comment);
                        }

                        writer.Write(n.tags[l].Enabled);
                    }
                }
            }

            // level is a plain int with no presence byte, followed by name?, position?, code?,
            // label? and the isHidden bool.
            writer.Write(n.level);
            if (n.name == null) {
                writer.Write((byte)0);
            }
            else {
                writer.Write((byte)1);
                writer.Write(n.name);
            }

            // position is a nullable int and uses the 1/value or 0 pattern.
            if (n.position.HasValue) {
                writer.Write((byte)1);
                writer.Write(n.position.Value);
            }
            else {
                writer.Write((byte)0);
            }

            if (n.code == null) {
                writer.Write((byte)0);
            }
            else {
                writer.Write((byte)1);
                writer.Write(n.code);
            }

            if (n.label == null) {
                writer.Write((byte)0);
            }
            else {
                writer.Write((byte)1);
                writer.Write(n.label);
            }

            writer.Write(n.isHidden);
        }

        // The category graph is drained only after the node graph. CategoryNode records contain no
        // GroupNode references, so the node registry is complete by this point.
        while (categoryRegistry.HasNoPending() == false) {
            CategoryNode i = categoryRegistry.DequeuePending();
            writer.Write(categoryRegistry.GetOrAssignId(i.parent));
            if (i.children == null) {
                writer.Write((int)-1);
            }
            else {
                writer.Write(i.children.Length);
                for (int h = 0; h <= i.children.Length - 1; h++) {
                    writer.Write(categoryRegistry.GetOrAssignId(i.children[h]));
                }
            }

            if (i.details == null) {
                writer.Write((int)-1);
            }
            else {
                writer.Write(i.details.Length);
                for (int g = 0; g <= i.details.Length - 1; g++) {
                    if (i.details[g] == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        // A detail's owner is a category id and may enqueue another category for
                        // this same loop.
                        writer.Write(categoryRegistry.GetOrAssignId(i.details[g].owner));
                        writer.Write(i.details[g].number);
                        if (i.details[g].title == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(i.details[g].title);
                        }

                        if (i.details[g].parentNumber.HasValue) {
                            writer.Write((byte)1);
                            writer.Write(i.details[g].parentNumber.Value);
                        }
                        else {
                            writer.Write((byte)0);
                        }

                        if (i.details[g].category == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(i.details[g].category);
                        }

                        if (i.details[g].summary == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(i.details[g].summary);
                        }

                        writer.Write(i.details[g].isHidden);
                        if (i.details[g].note == null) {
                            writer.Write((byte)0);
                        }
                        else {
                            writer.Write((byte)1);
                            writer.Write(i.details[g].note);
                        }
                    }
                }
            }

            // Layout after details is orderIndex int, label?, parentId? (int), code?, isHidden,
            // note?.
            writer.Write(i.orderIndex);
            if (i.label == null) {
                writer.Write((byte)0);
            }
            else {
                writer.Write((byte)1);
                writer.Write(i.label);
            }

            // Nullable int, written as presence byte plus value.
            if (i.parentId.HasValue) {
                writer.Write((byte)1);
                writer.Write(i.parentId.Value);
            }
            else {
                writer.Write((byte)0);
            }

            if (i.code == null) {
                writer.Write((byte)0);
            }
            else {
                writer.Write((byte)1);
                writer.Write(i.code);
            }

            writer.Write(i.isHidden);
            if (i.note == null) {
                writer.Write((byte)0);
            }
            else {
                writer.Write((byte)1);
                writer.Write(i.note);
            }
        }
    }

    /// <summary>
    /// Entry point for deserializing. It relies on the stream starting exactly where a matching
    /// WriteTo began.
    /// </summary>
    public static SerializedModel Read(System.IO.BinaryReader reader) {
        var model = new SerializedModel();
        model.ReadFields(reader);
        return model;
    }
    /// <summary>
    /// Reads this object from a stream
    /// </summary>
    /// <param name="reader">The reader we're reading from.</param>
    private void ReadFields(System.IO.BinaryReader reader) {
        // The caches turn stream ids back into objects. A GetOrCreate for an id not yet filled
        // yields an empty placeholder that the trailing loops complete, and the code relies on the
        // same id giving the same instance.
        var nodeCache = new ItemCache<GroupNode>();
        var categoryCache = new ItemCache<CategoryNode>();
        // Any negative count yields null. A count of zero yields an empty array.
        int itemCount = reader.ReadInt32();
        if (itemCount < 0) {
            Items = null;
        }
        else {
            Items = new Listing[itemCount];
            for (int itemIndex = 0; itemIndex < itemCount; itemIndex++) {
                if (reader.ReadByte() == 0) {
                    Items[itemIndex] = null;
                }
                else {
                    Items[itemIndex] = new Listing();
                    // Only the id is read here. The referenced GroupNode's fields stay empty until
                    // the node loop near the end reaches that id.
                    Items[itemIndex].Detail = nodeCache.GetOrCreate(reader.ReadInt32());
                    Items[itemIndex].Serial = reader.ReadInt32();
                    if (reader.ReadByte() == 0) {
                        Items[itemIndex].Title = null;
                    }
                    else {
                        Items[itemIndex].Title = reader.ReadString();
                    }

                    // Any nonzero presence byte counts as present, while the writer only ever
                    // emits 1.
                    if (reader.ReadByte() != 0) { Items[itemIndex].ParentId = reader.ReadInt32(); } else { Items[itemIndex].ParentId = null; }
                    if (reader.ReadByte() == 0) {
                        Items[itemIndex].Code = null;
                    }
                    else {
                        Items[itemIndex].Code = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0) {
                        Items[itemIndex].Label = null;
                    }
                    else {
                        Items[itemIndex].Label = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0) {
                        Items[itemIndex].Note = null;
                    }
                    else {
                        Items[itemIndex].Note = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0) {
                        Items[itemIndex].Reference = null;
                    }
                    else {
                        Items[itemIndex].Reference = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0) {
                        Items[itemIndex].Comment = null;
                    }
                    else {
                        Items[itemIndex].Comment = reader.ReadString();
                    }

                    // ReadBoolean consumes the single byte written for Enabled, which ends the
                    // Listing record.
                    Items[itemIndex].Enabled = reader.ReadBoolean();
                }
            }
        }

        int nodeCount = reader.ReadInt32();
        if (nodeCount < 0) {
            Nodes = null;
        }
        else {
            Nodes = new GroupNode[nodeCount];
            for (int nodeIndex = 0; nodeIndex < nodeCount; nodeIndex++) {
                // These become the same instances that Listing.Detail values with equal ids point
                // at.
                Nodes[nodeIndex] = nodeCache.GetOrCreate(reader.ReadInt32());
            }
        }

        int bindingCount = reader.ReadInt32();
        if (bindingCount < 0) {
            Bindings = null;
        }
        else {
            Bindings = new PageRecord[bindingCount];
            for (int bindingIndex = 0; bindingIndex < bindingCount; bindingIndex++) {
                if (reader.ReadByte() == 0) {
                    Bindings[bindingIndex] = null;
                }
                else {
                    Bindings[bindingIndex] = new PageRecord();
                    // This owner resolves through the category cache, separate from the node
                    // cache.
                    Bindings[bindingIndex].owner = categoryCache.GetOrCreate(reader.ReadInt32());
                    Bindings[bindingIndex].number = reader.ReadInt32();
                    if (reader.ReadByte() == 0) {
                        Bindings[bindingIndex].title = null;
                    }
                    else {
                        Bindings[bindingIndex].title = reader.ReadString();
                    }

                    if (reader.ReadByte() != 0) { Bindings[bindingIndex].parentNumber = reader.ReadInt32(); } else { Bindings[bindingIndex].parentNumber = null; }
                    if (reader.ReadByte() == 0) {
                        Bindings[bindingIndex].category = null;
                    }
                    else {
                        Bindings[bindingIndex].category = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0) {
                        Bindings[bindingIndex].summary = null;
                    }
                    else {
                        Bindings[bindingIndex].summary = reader.ReadString();
                    }

                    Bindings[bindingIndex].isHidden = reader.ReadBoolean();
                    if (reader.ReadByte() == 0) {
                        Bindings[bindingIndex].note = null;
                    }
                    else {
                        Bindings[bindingIndex].note = reader.ReadString();
                    }
                }
            }
        }

        int categoryCount = reader.ReadInt32();
        if (categoryCount < 0) {
            Categories = null;
        }
        else {
            Categories = new CategoryNode[categoryCount];
            for (int categoryIndex = 0; categoryIndex < categoryCount; categoryIndex++) {
                // Placeholders are resolved by id and filled in by the category loop at the end.
                Categories[categoryIndex] = categoryCache.GetOrCreate(reader.ReadInt32());
            }
        }

        int tagCount = reader.ReadInt32();
        if (tagCount < 0) {
            Tags = null;
        }
        else {
            Tags = new IndexRange[tagCount];
            for (int tagIndex = 0; tagIndex < tagCount; tagIndex++) {
                if (reader.ReadByte() == 0) {
                    Tags[tagIndex] = null;
                }
                else {
                    // IndexRange values are read inline. No cache is involved.
                    Tags[tagIndex] = new IndexRange();
                    Tags[tagIndex].StartIndex = reader.ReadInt32();
                    Tags[tagIndex].EndIndex = reader.ReadInt32();
                }
            }
        }

        // The int is cast straight back to ResultCode. A value with no named member is kept as-is.
        Mode2 = (ResultCode) reader.ReadInt32();
        if (reader.ReadByte() == 0) {
            Description = null;
        }
        else {
            Description = reader.ReadString();
        }

        // The bound GetMaxKey() is evaluated on every iteration. Ids first met while reading a
        // record (parent, children, tag Detail) raise it, so the loop reads one record per id from
        // 1 upward, matching the order the writer's pending loop produced.
        for (int nodeId = 1; nodeId <= nodeCache.GetMaxKey(); nodeId++) {
            var node = nodeCache.GetOrCreate(nodeId);
            // The parent id is resolved even for a root node, in whatever way the cache treats the
            // id the writer stored for a null parent.
            node.parent = nodeCache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            if (childCount < 0) {
                node.children = null;
            }
            else {
                // Children are placeholders from the cache, so a child whose record has not been
                // read yet is filled when its id comes up.
                node.children = new GroupNode[childCount];
                for (int childIndex = 0; childIndex < childCount; childIndex++) {
                    node.children[childIndex] = nodeCache.GetOrCreate(reader.ReadInt32());
                }
            }

            int tagListCount = reader.ReadInt32();
            if (tagListCount < 0) {
                node.tags = null;
            }
            else {
                node.tags = new Listing[tagListCount];
                for (int tagListIndex = 0; tagListIndex < tagListCount; tagListIndex++) {
                    if (reader.ReadByte() == 0) {
                        node.tags[tagListIndex] = null;
                    }
                    else {
                        node.tags[tagListIndex] = new Listing();
                        // Nested Listing records repeat the top-level layout field for field.
                        node.tags[tagListIndex].Detail = nodeCache.GetOrCreate(reader.ReadInt32());
                        node.tags[tagListIndex].Serial = reader.ReadInt32();
                        if (reader.ReadByte() == 0) {
                            node.tags[tagListIndex].Title = null;
                        }
                        else {
                            node.tags[tagListIndex].Title = reader.ReadString();
                        }

                        if (reader.ReadByte() != 0) { node.tags[tagListIndex].ParentId = reader.ReadInt32(); } else { node.tags[tagListIndex].ParentId = null; }
                        if (reader.ReadByte() == 0) {
                            node.tags[tagListIndex].Code = null;
                        }
                        else {
                            node.tags[tagListIndex].Code = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0) {
                            node.tags[tagListIndex].Label = null;
                        }
                        else {
                            node.tags[tagListIndex].Label = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0) {
                            node.tags[tagListIndex].Note = null;
                        }
                        else {
                            node.tags[tagListIndex].Note = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0) {
                            node.tags[tagListIndex].Reference = null;
                        }
                        else {
                            node.tags[tagListIndex].Reference = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0) {
                            node.tags[tagListIndex].Comment = null;
                        }
                        else {
                            node.tags[tagListIndex].Comment = reader.ReadString();
                        }

                        node.tags[tagListIndex].Enabled = reader.ReadBoolean();
                    }
                }
            }

            // level, name?, position?, code?, label?, isHidden must stay in the writer's order.
            node.level = reader.ReadInt32();
            if (reader.ReadByte() == 0) {
                node.name = null;
            }
            else {
                node.name = reader.ReadString();
            }

            if (reader.ReadByte() != 0) { node.position = reader.ReadInt32(); } else { node.position = null; }
            if (reader.ReadByte() == 0) {
                node.code = null;
            }
            else {
                node.code = reader.ReadString();
            }

            if (reader.ReadByte() == 0) {
                node.label = null;
            }
            else {
                node.label = reader.ReadString();
            }

            node.isHidden = reader.ReadBoolean();
        }

        // Runs after every node record has been consumed, because the writer emitted all GroupNode
        // records before any CategoryNode record. Like the node loop, its bound grows as new
        // category ids appear.
        for (int categoryId = 1; categoryId <= categoryCache.GetMaxKey(); categoryId++) {
            var category = categoryCache.GetOrCreate(categoryId);
            category.parent = categoryCache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            if (childCount < 0) {
                category.children = null;
            }
            else {
                category.children = new CategoryNode[childCount];
                for (int childIndex = 0; childIndex < childCount; childIndex++) {
                    category.children[childIndex] = categoryCache.GetOrCreate(reader.ReadInt32());
                }
            }

            int detailCount = reader.ReadInt32();
            if (detailCount < 0) {
                category.details = null;
            }
            else {
                category.details = new PageRecord[detailCount];
                for (int detailIndex = 0; detailIndex < detailCount; detailIndex++) {
                    if (reader.ReadByte() == 0) {
                        category.details[detailIndex] = null;
                    }
                    else {
                        category.details[detailIndex] = new PageRecord();
                        // Nested PageRecords resolve their owner through the category cache as
                        // well.
                        category.details[detailIndex].owner = categoryCache.GetOrCreate(reader.ReadInt32());
                        category.details[detailIndex].number = reader.ReadInt32();
                        if (reader.ReadByte() == 0) {
                            category.details[detailIndex].title = null;
                        }
                        else {
                            category.details[detailIndex].title = reader.ReadString();
                        }

                        if (reader.ReadByte() != 0) { category.details[detailIndex].parentNumber = reader.ReadInt32(); } else { category.details[detailIndex].parentNumber = null; }
                        if (reader.ReadByte() == 0) {
                            category.details[detailIndex].category = null;
                        }
                        else {
                            category.details[detailIndex].category = reader.ReadString();
                        }

                        if (reader.ReadByte() == 0) {
                            category.details[detailIndex].summary = null;
                        }
                        else {
                            category.details[detailIndex].summary = reader.ReadString();
                        }

                        category.details[detailIndex].isHidden = reader.ReadBoolean();
                        if (reader.ReadByte() == 0) {
                            category.details[detailIndex].note = null;
                        }
                        else {
                            category.details[detailIndex].note = reader.ReadString();
                        }
                    }
                }
            }

            // The trailing fields follow the writer's order: orderIndex, label?, parentId?, code?,
            // isHidden, note?.
            category.orderIndex = reader.ReadInt32();
            if (reader.ReadByte() == 0) {
                category.label = null;
            }
            else {
                category.label = reader.ReadString();
            }

            if (reader.ReadByte() != 0) { category.parentId = reader.ReadInt32(); } else { category.parentId = null; }
            if (reader.ReadByte() == 0) {
                category.code = null;
            }
            else {
                category.code = reader.ReadString();
            }

            category.isHidden = reader.ReadBoolean();
            if (reader.ReadByte() == 0) {
                category.note = null;
            }
            else {
                category.note = reader.ReadString();
            }
        }
    }
}
/// <summary>
/// Result payload holding labelled 64-bit positions, an int version and a raw byte block. It is
/// serialized with the same count, presence-byte and trailing code/description conventions as
/// SerializedModel, but without any id references.
/// </summary>
internal sealed class ResourceBundle : ItemBase {

    /// <summary>
    /// Each entry pairs an optional label with a long position.
    /// </summary>
    internal LabelPosition[] Entries;

    /// <summary>
    /// Stored and restored as a plain int with no interpretation here.
    /// </summary>
    internal int Version;

    /// <summary>
    /// Raw bytes written with a length prefix. A length of -1 means null.
    /// </summary>
    internal byte[] Data;

    public ResourceBundle() {
    }


    public ResourceBundle(ResultCode code, string description, LabelPosition[] entries, int version, byte[] data) : base(code, description) {
        Entries = entries;
        Version = version;
        Data = data;
    }
    public LabelPosition[] GetEntries() {
        return Entries;
    }
    public int GetVersion() {
        return Version;
    }
    /// <summary>
    /// Content exposes the entries, not the byte data.
    /// </summary>
    public override object Content {
        get {
            return Entries;
        }
    }
    public override ViewMode2 Cardinality {
        get {
            return ViewMode2.Table;
        }
    }
    public byte[] GetData() {
        return Data;
    }
    /// <summary>
    /// Writes all properties of this object to a BinaryWriter
    /// </summary>
    /// <param name="writer">The writer to write object data to</param>
    public void WriteTo(System.IO.BinaryWriter writer) {
        // Entry layout is a presence byte, then label? and the Position.
        if (Entries == null) {
            writer.Write((int)-1);
        }
        else {
            writer.Write(Entries.Length);
            for (int entryIndex = 0; entryIndex <= Entries.Length - 1; entryIndex++) {
                if (Entries[entryIndex] == null) {
                    writer.Write((byte)0);
                }
                else {
                    writer.Write((byte)1);
                    if (Entries[entryIndex].Label == null) {
                        writer.Write((byte)0);
                    }
                    else {
                        writer.Write((byte)1);
                        writer.Write(Entries[entryIndex].Label);
                    }

                    // Position is written as 8 bytes, which is why ReadFields uses ReadInt64 for
                    // it.
                    writer.Write(Entries[entryIndex].Position);
                }
            }
        }

        // Version comes before Data, and ReadFields reads them in that same order.
        writer.Write(Version);
        if (Data == null) {
            writer.Write((int)-1);
        }
        else {
            // Length first, then the bytes verbatim. For example, a 3-byte array writes 3 followed
            // by those 3 bytes.
            writer.Write(Data.Length);
            writer.Write(Data, 0, Data.Length);
        }

        writer.Write((int)Mode2);
        if (Description == null) {
            writer.Write((byte)0);
        }
        else {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    /// <summary>
    /// Builds an empty bundle and fills it from the stream in the layout WriteTo produced.
    /// </summary>
    public static ResourceBundle Read(System.IO.BinaryReader reader) {
        var bundle = new ResourceBundle();
        bundle.ReadFields(reader);
        return bundle;
    }
    /// <summary>
    /// Reads this object from a stream
    /// </summary>
    /// <param name="reader">The reader we're reading from.</param>
    private void ReadFields(System.IO.BinaryReader reader) {
        // A negative count restores a null Entries array, and zero gives an empty one.
        int entryCount = reader.ReadInt32();
        if (entryCount < 0) {
            Entries = null;
        }
        else {
            Entries = new LabelPosition[entryCount];
            for (int n = 0; n < entryCount; n++) {
                if (reader.ReadByte() == 0) {
                    Entries[n] = null;
                }
                else {
                    Entries[n] = new LabelPosition();
                    if (reader.ReadByte() == 0) {
                        Entries[n].Label = null;
                    }
                    else {
                        Entries[n].Label = reader.ReadString();
                    }

                    // Reads the 8-byte Position that WriteTo wrote as a long.
                    Entries[n].Position = reader.ReadInt64();
                }
            }
        }

        Version = reader.ReadInt32();
        // Byte count for Data, with the same negative-means-null rule.
        int m = reader.ReadInt32();
        if (m < 0) {
            Data = null;
        }
        else {
            Data = new byte[m];
            // Data ends up as the array ReadBytes returns, which is shorter than m if the stream
            // ends early.
            Data = reader.ReadBytes(m);
        }

        // Mode2 and Description close the bundle, in the same order as SerializedModel.
        Mode2 = (ResultCode) reader.ReadInt32();
        if (reader.ReadByte() == 0) {
            Description = null;
        }
        else {
            Description = reader.ReadString();
        }
    }
}
/// <summary>
/// Result wrapper carrying a DbConnection. Its operation and change scope are reported as internal
/// and its view mode as single.
/// </summary>
internal sealed class ConnectionError : ResultBase {
    private System.Data.Common.DbConnection connection;

    /// <summary>
    /// The failure form leaves connection at its default null, so GetData and GetConnection return
    /// null for it.
    /// </summary>
    public ConnectionError(DatabaseErrorCode code, System.Exception exception) : base(code, exception) {
    }


    /// <summary>
    /// The connection is kept as passed, and GetData returns this same instance.
    /// </summary>
    public ConnectionError(System.Data.Common.DbConnection connection) : base(DatabaseErrorCode.NoError, null) {
        this.connection = connection;
    }
    /// <summary>
    /// DB
    /// </summary>
    public System.Data.Common.DbConnection GetConnection() {
        return connection;
    }
    /// <summary>
    /// Iternal is the enum member's own name.
    /// </summary>
    public override AccessPermission GetOperation() {
        return AccessPermission.Iternal;
    }
    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }
    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.Internal;
    }
    /// <summary>
    /// Returns the stored connection object itself, not a copy.
    /// </summary>
    public override object GetData() {
        return connection;
    }
}
/// <summary>
/// Result wrapper for a Folder array, reported as a table under the company-group-view operation
/// and scope, and usable for success, failure, or both at once.
/// </summary>
internal sealed class GroupViewError : ResultBase {
    private Folder[] groups;

    /// <summary>
    /// Failure-only form. The group list is explicitly null.
    /// </summary>
    public GroupViewError(DatabaseErrorCode code, System.Exception exception) : base(code, exception) {
        groups = null;
    }


    /// <summary>
    /// Success form with NoError and no exception.
    /// </summary>
    public GroupViewError(Folder[] groups) : base(DatabaseErrorCode.NoError, null) {
        this.groups = groups;
    }


    /// <summary>
    /// Carries groups together with an error code and exception, so partial data can travel with a
    /// failure.
    /// </summary>
    public GroupViewError(Folder[] groups, DatabaseErrorCode code, System.Exception exception) : base(code, exception) {
        this.groups = groups;
    }
    public Folder[] GetGroups() {
        return groups;
    }
    public override object GetData() {
        return groups;
    }
    /// <summary>
    /// The Folder[] is returned as object[] through array covariance. Storing a non-Folder into the
    /// returned array throws ArrayTypeMismatchException.
    /// </summary>
    public override object[] GetParameters() {
        return groups;
    }
    public override ViewMode2 GetViewMode() {
        return ViewMode2.Table;
    }
    public override AccessPermission GetOperation() {
        return AccessPermission.CompanyGroupView;
    }
    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.CompanyGroupView;
    }
}
/// <summary>
/// Immutable holder for one int ordinal, set only by the constructor.
/// </summary>
internal sealed class SlotKey {
    /// <summary>
    /// The -1 initializer is replaced by the constructor argument before any caller can observe it.
    /// </summary>
    private int ordinal = -1;

    public SlotKey(int ordinal) {
        this.ordinal = ordinal;
    }
    public int GetOrdinal() {
        return ordinal;
    }
}
