/// <summary>
/// Holds a table-shaped schema of column criteria and tree sections, and writes it to or reads it
/// from a binary stream. Serialize writes the columns inline, then the sections as integer ids from
/// a registry, then the base mode and description. It ends by draining the registry's pending queue
/// and writing one body per node. Deserialize makes an empty instance, and ReadFrom reads the same
/// fields in the same order, turning ids back into nodes through a cache keyed by id. Any change to
/// the field order on one side must be made on the other side too.
/// </summary>
internal sealed class SchemaDefinition2 : NamedProvider {
    /// <summary>
    /// Column entries may be null individually; the whole array may be null too, and both cases
    /// survive a round trip through Serialize and ReadFrom.
    /// </summary>
    internal SearchCriteria[] Columns;
    /// <summary>
    /// Sections are written only as registry ids, so their contents travel in the node bodies at
    /// the end of the stream rather than here.
    /// </summary>
    internal TreeNode4[] Sections;
    
    public SchemaDefinition2() {
    }
    
    public SchemaDefinition2(ResultCode mode, string description) : 
            base(mode, description) {
    }
    
    /// <summary>
    /// Stores the given arrays by reference; the base constructor receives the mode and description
    /// that Serialize later writes as Mode2 and Description.
    /// </summary>
    public SchemaDefinition2(ResultCode mode, string description, SearchCriteria[] columns, TreeNode4[] sections) : 
            base(mode, description) {
        this.Columns = columns;
        this.Sections = sections;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 Cardinality { get {
        return ViewMode2.Table;
    } }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object Content { get {
        return this.Columns;
    } }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override NodeBase[] Children { get {
        return this.Columns;
    } }
    
    public SearchCriteria[] GetColumns() {
        return this.Columns;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ColumnSetBase[] GetItems() {
        return this.Sections;
    }
    
    public TreeNode4[] GetSections() {
        return this.Sections;
    }
    
    /// <summary>
    /// Stream layout: column count or -1, each column, section count or -1, section ids, mode as
    /// Int32, description, then the node bodies. Strings and nullable ints carry a leading byte, 0
    /// for absent and 1 for present.
    /// </summary>
    public void Serialize(System.IO.BinaryWriter writer) {
        // One registry serves every node reference in this call, so a node reached from a column
        // owner, a section, a parent or a child is written under one id.
        ObjectRegistry<TreeNode4> registry = new ObjectRegistry<TreeNode4>();
        // A null array is written as -1 and an empty one as 0, which lets ReadFrom tell them
        // apart; for example [null, c] writes 2, byte 0, byte 1 and then c's fields.
        if ((this.Columns == null)) {
            writer.Write(-1);
        }
        else {
            writer.Write(this.Columns.Length);
            for (int i = 0; (i < this.Columns.Length); i = (i + 1)) {
                if ((this.Columns[i] == null)) {
                    writer.Write(((byte)(0)));
                }
                else {
                    writer.Write(((byte)(1)));
                    // The column field order is Code, Label2, Note, MinimumValue, MaximumValue,
                    // PageSize, Owner id, Id, Title, Threshold, Label, Description, and ReadFrom
                    // expects exactly this order.
                    if ((this.Columns[i].Code == null)) {
                        writer.Write(((byte)(0)));
                    }
                    else {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].Code);
                    }
                    if ((this.Columns[i].Label2 == null)) {
                        writer.Write(((byte)(0)));
                    }
                    else {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].Label2);
                    }
                    if ((this.Columns[i].Note == null)) {
                        writer.Write(((byte)(0)));
                    }
                    else {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].Note);
                    }
                    // Nullable ints write the flag first and the Int32 only when a value exists,
                    // so an absent value takes one byte and a present one takes five.
                    if (this.Columns[i].MinimumValue.HasValue) {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].MinimumValue.Value);
                    }
                    else {
                        writer.Write(((byte)(0)));
                    }
                    if (this.Columns[i].MaximumValue.HasValue) {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].MaximumValue.Value);
                    }
                    else {
                        writer.Write(((byte)(0)));
                    }
                    // PageSize has no presence flag because it is a plain int and is always
                    // written.
                    writer.Write(this.Columns[i].PageSize);
                    // The owner node is written as an id only; its body is written in the drain
                    // loop below.
                    writer.Write(registry.GetOrAssignId(this.Columns[i].Owner));
                    writer.Write(this.Columns[i].Id);
                    if ((this.Columns[i].Title == null)) {
                        writer.Write(((byte)(0)));
                    }
                    else {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].Title);
                    }
                    if (this.Columns[i].Threshold.HasValue) {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].Threshold.Value);
                    }
                    else {
                        writer.Write(((byte)(0)));
                    }
                    if ((this.Columns[i].Label == null)) {
                        writer.Write(((byte)(0)));
                    }
                    else {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].Label);
                    }
                    if ((this.Columns[i].Description == null)) {
                        writer.Write(((byte)(0)));
                    }
                    else {
                        writer.Write(((byte)(1)));
                        writer.Write(this.Columns[i].Description);
                    }
                }
            }
        }
        // Sections use the same -1 convention as columns, but each entry is an id with no null
        // flag.
        if ((this.Sections == null)) {
            writer.Write(-1);
        }
        else {
            writer.Write(this.Sections.Length);
            for (int j = 0; (j < this.Sections.Length); j = (j + 1)) {
                writer.Write(registry.GetOrAssignId(this.Sections[j]));
            }
        }
        // Mode2 and Description come from the base class and must be written after the sections,
        // because ReadFrom reads them at this point.
        writer.Write(((int)(this.Mode2)));
        if ((this.Description == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.Description);
        }
        // The loop condition is checked again after each body, so nodes that join the pending
        // queue while a body is written are drained in the same loop. ReadFrom reads these bodies
        // in key order, so the queue must yield nodes in the order their ids were assigned.
        while (!registry.HasNoPending()) {
            TreeNode4 node = registry.DequeuePending();
            // Body field order is parent id, child ids, child items, id, sortOrder, title,
            // description, path.
            writer.Write(registry.GetOrAssignId(node.parent));
            if ((node.children == null)) {
                writer.Write(-1);
            }
            else {
                writer.Write(node.children.Length);
                for (int k = 0; (k < node.children.Length); k = (k + 1)) {
                    writer.Write(registry.GetOrAssignId(node.children[k]));
                }
            }
            // A child item is written with the same tail as a column (Owner id, Id, Title,
            // Threshold, Label, Description), without the column's leading fields.
            if ((node.childItems == null)) {
                writer.Write(-1);
            }
            else {
                writer.Write(node.childItems.Length);
                for (int m = 0; (m < node.childItems.Length); m = (m + 1)) {
                    if ((node.childItems[m] == null)) {
                        writer.Write(((byte)(0)));
                    }
                    else {
                        writer.Write(((byte)(1)));
                        writer.Write(registry.GetOrAssignId(node.childItems[m].Owner));
                        writer.Write(node.childItems[m].Id);
                        if ((node.childItems[m].Title == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
                            writer.Write(node.childItems[m].Title);
                        }
                        if (node.childItems[m].Threshold.HasValue) {
                            writer.Write(((byte)(1)));
                            writer.Write(node.childItems[m].Threshold.Value);
                        }
                        else {
                            writer.Write(((byte)(0)));
                        }
                        if ((node.childItems[m].Label == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
                            writer.Write(node.childItems[m].Label);
                        }
                        if ((node.childItems[m].Description == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
                            writer.Write(node.childItems[m].Description);
                        }
                    }
                }
            }
            // The node's own id field is separate from the registry id that places its body in the
            // stream.
            writer.Write(node.id);
            if (node.sortOrder.HasValue) {
                writer.Write(((byte)(1)));
                writer.Write(node.sortOrder.Value);
            }
            else {
                writer.Write(((byte)(0)));
            }
            if ((node.title == null)) {
                writer.Write(((byte)(0)));
            }
            else {
                writer.Write(((byte)(1)));
                writer.Write(node.title);
            }
            if ((node.description == null)) {
                writer.Write(((byte)(0)));
            }
            else {
                writer.Write(((byte)(1)));
                writer.Write(node.description);
            }
            // The path is the last field of a body; the next body or the end of the stream follows
            // it directly.
            if ((node.path == null)) {
                writer.Write(((byte)(0)));
            }
            else {
                writer.Write(((byte)(1)));
                writer.Write(node.path);
            }
        }
    }
    
    /// <summary>
    /// Builds through the parameterless constructor, so every field comes from the stream and
    /// nothing is set beforehand.
    /// </summary>
    public static SchemaDefinition2 Deserialize(System.IO.BinaryReader reader) {
        SchemaDefinition2 result = new SchemaDefinition2();
        result.ReadFrom(reader);
        return result;
    }
    
    /// <summary>
    /// Mirrors Serialize field for field; a stream written in any other order is misread from the
    /// first mismatch on.
    /// </summary>
    private void ReadFrom(System.IO.BinaryReader reader) {
        // Every id read in this call goes through this one cache, so a node is created when its id
        // first appears and its body is filled in by the key loop below.
        ItemCache<TreeNode4> cache = new ItemCache<TreeNode4>();
        // Any negative count means null, while Serialize itself writes only -1.
        int columnCount = reader.ReadInt32();
        if ((columnCount < 0)) {
            this.Columns = null;
        }
        else {
            this.Columns = new SearchCriteria[columnCount];
            for (int i = 0; (i < columnCount); i = (i + 1)) {
                if ((reader.ReadByte() == 0)) {
                    this.Columns[i] = null;
                }
                else {
                    this.Columns[i] = new SearchCriteria();
                    if ((reader.ReadByte() == 0)) {
                        this.Columns[i].Code = null;
                    }
                    else {
                        this.Columns[i].Code = reader.ReadString();
                    }
                    if ((reader.ReadByte() == 0)) {
                        this.Columns[i].Label2 = null;
                    }
                    else {
                        this.Columns[i].Label2 = reader.ReadString();
                    }
                    if ((reader.ReadByte() == 0)) {
                        this.Columns[i].Note = null;
                    }
                    else {
                        this.Columns[i].Note = reader.ReadString();
                    }
                    // Nullable flags are tested with != 0 and string flags with == 0; for the 0
                    // and 1 that Serialize writes, both tests give the same result.
                    if ((reader.ReadByte() != 0)) {
                        this.Columns[i].MinimumValue = new System.Nullable<int>(reader.ReadInt32());
                    }
                    else {
                        this.Columns[i].MinimumValue = default(System.Nullable<int>);
                    }
                    if ((reader.ReadByte() != 0)) {
                        this.Columns[i].MaximumValue = new System.Nullable<int>(reader.ReadInt32());
                    }
                    else {
                        this.Columns[i].MaximumValue = default(System.Nullable<int>);
                    }
                    this.Columns[i].PageSize = reader.ReadInt32();
                    // Only the owner's id is available here, so the cache gives back a node whose
                    // fields stay unset until its body is read later.
                    this.Columns[i].Owner = cache.GetOrCreate(reader.ReadInt32());
                    this.Columns[i].Id = reader.ReadInt32();
                    if ((reader.ReadByte() == 0)) {
                        this.Columns[i].Title = null;
                    }
                    else {
                        this.Columns[i].Title = reader.ReadString();
                    }
                    if ((reader.ReadByte() != 0)) {
                        this.Columns[i].Threshold = new System.Nullable<int>(reader.ReadInt32());
                    }
                    else {
                        this.Columns[i].Threshold = default(System.Nullable<int>);
                    }
                    if ((reader.ReadByte() == 0)) {
                        this.Columns[i].Label = null;
                    }
                    else {
                        this.Columns[i].Label = reader.ReadString();
                    }
                    if ((reader.ReadByte() == 0)) {
                        this.Columns[i].Description = null;
                    }
                    else {
                        this.Columns[i].Description = reader.ReadString();
                    }
                }
            }
        }
        // Each section id is resolved through the same cache, so a section is filled in by its
        // body once the key loop reaches its id.
        int sectionCount = reader.ReadInt32();
        if ((sectionCount < 0)) {
            this.Sections = null;
        }
        else {
            this.Sections = new TreeNode4[sectionCount];
            for (int j = 0; (j < sectionCount); j = (j + 1)) {
                this.Sections[j] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        // The Int32 is cast straight to ResultCode, so a value with no named member is kept as it
        // is.
        this.Mode2 = ((ResultCode)(reader.ReadInt32()));
        if ((reader.ReadByte() == 0)) {
            this.Description = null;
        }
        else {
            this.Description = reader.ReadString();
        }
        // GetMaxKey is re-read on every pass, so ids first seen inside a body raise the bound and
        // their bodies are read too. Bodies are assumed to arrive for keys 1, 2, 3 and so on in
        // that order.
        for (int key = 1; (key <= cache.GetMaxKey()); key = (key + 1)) {
            TreeNode4 node = cache.GetOrCreate(key);
            // The parent, the child ids and the item owners all resolve through the cache, so they
            // may point to nodes whose bodies come later in this loop.
            node.parent = cache.GetOrCreate(reader.ReadInt32());
            int subNodeCount = reader.ReadInt32();
            if ((subNodeCount < 0)) {
                node.children = null;
            }
            else {
                node.children = new TreeNode4[subNodeCount];
                for (int k = 0; (k < subNodeCount); k = (k + 1)) {
                    node.children[k] = cache.GetOrCreate(reader.ReadInt32());
                }
            }
            // The item count follows the children block directly and uses the same
            // negative-means-null rule.
            int itemCount = reader.ReadInt32();
            if ((itemCount < 0)) {
                node.childItems = null;
            }
            else {
                node.childItems = new OptionRecord[itemCount];
                for (int m = 0; (m < itemCount); m = (m + 1)) {
                    if ((reader.ReadByte() == 0)) {
                        node.childItems[m] = null;
                    }
                    else {
                        node.childItems[m] = new OptionRecord();
                        // Reads the child item's tail in the same order Serialize wrote it: Owner
                        // id, Id, Title, Threshold, Label, Description.
                        node.childItems[m].Owner = cache.GetOrCreate(reader.ReadInt32());
                        node.childItems[m].Id = reader.ReadInt32();
                        if ((reader.ReadByte() == 0)) {
                            node.childItems[m].Title = null;
                        }
                        else {
                            node.childItems[m].Title = reader.ReadString();
                        }
                        if ((reader.ReadByte() != 0)) {
                            node.childItems[m].Threshold = new System.Nullable<int>(reader.ReadInt32());
                        }
                        else {
                            node.childItems[m].Threshold = default(System.Nullable<int>);
                        }
                        if ((reader.ReadByte() == 0)) {
                            node.childItems[m].Label = null;
                        }
                        else {
                            node.childItems[m].Label = reader.ReadString();
                        }
                        if ((reader.ReadByte() == 0)) {
                            node.childItems[m].Description = null;
                        }
                        else {
                            node.childItems[m].Description = reader.ReadString();
                        }
                    }
                }
            }
            // Overwrites the node's own id with the stored value; the cache key used to reach the
            // node is not kept on it.
            node.id = reader.ReadInt32();
            if ((reader.ReadByte() != 0)) {
                node.sortOrder = new System.Nullable<int>(reader.ReadInt32());
            }
            else {
                node.sortOrder = default(System.Nullable<int>);
            }
            if ((reader.ReadByte() == 0)) {
                node.title = null;
            }
            else {
                node.title = reader.ReadString();
            }
            if ((reader.ReadByte() == 0)) {
                node.description = null;
            }
            else {
                node.description = reader.ReadString();
            }
            // Reading the path finishes one body, and the next pass of the key loop starts on the
            // following bytes.
            if ((reader.ReadByte() == 0)) {
                node.path = null;
            }
            else {
                node.path = reader.ReadString();
            }
        }
    }
}
