/*
 * Holds a table's parameter records and its method nodes, exposes them through the overridden
 * provider members, and writes or reads the whole object graph with a BinaryWriter and
 * BinaryReader. Serialize writes the parameters, then the method node numbers, then the mode and
 * description, and finally one record for each TreeNode4 that its ObjectRegistry numbered along
 * the way. Nodes are never written inline: every reference to one is a registry number, and the
 * node contents follow in the closing section. ReadFrom reads the fields in exactly the same
 * order, using an ItemCache to turn each number back into a TreeNode4 instance, so any change to
 * the field order on one side must be made on the other.
 */
using System;
using System.IO;

/// <summary>
/// A NamedProvider whose content is a flat array of OptionRecord values and whose items are
/// TreeNode4 methods. Either array may be null, and the stream format keeps a null array apart from
/// an empty one.
/// </summary>
internal sealed class ParameterTable : NamedProvider
{
    internal OptionRecord[] Parameters; // parameter structure
    internal TreeNode4[] Methods; // methods

    /// <summary>
    /// Leaves both arrays null. Deserialize uses this constructor and then sets every field from
    /// the stream.
    /// </summary>
    public ParameterTable()
        : base()
    {
    }

    public ParameterTable(ResultCode mode, String description)
        : base(mode, description)
    {
    }

    /// <summary>
    /// Stores the caller's array references as given, so later changes to those arrays show through
    /// the table.
    /// </summary>
    public ParameterTable(ResultCode mode, String description, OptionRecord[] parameters, TreeNode4[] methods)
        : base(mode, description)
    {
        this.Parameters = parameters;
        this.Methods = methods;
    }

    #region Database interface

    /// <summary>
    /// Reports table cardinality whatever the arrays hold, even when Parameters is null.
    /// </summary>
    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Table; }
    }

    /// <summary>
    /// Content, Children and GetParameters all hand out the same Parameters array instance.
    /// </summary>
    public override object Content
    {
        get { return Parameters; }
    }

    public override NodeBase[] Children
    {
        get { return Parameters; }
    }

    public OptionRecord[] GetParameters()
    {
        return Parameters;
    }

    /// <summary>
    /// Returns the Methods array itself, so GetItems and GetMethods callers share one array with
    /// the table.
    /// </summary>
    public override ColumnSetBase[] GetItems()
    {
        return Methods;
    }

    public TreeNode4[] GetMethods()
    {
        return Methods;
    }
    #endregion

    #region Serialisation

    public void Serialize(BinaryWriter writer)
    {
        // Numbers every TreeNode4 met while writing. One registry serves the whole call, so owner,
        // method, parent and child references all use one numbering.
        ObjectRegistry<TreeNode4> unique = new ObjectRegistry<TreeNode4>();

        // parameters
        if (Parameters == null)
        {
            // A length of -1 marks a null array, which ReadFrom maps back to null, while 0 means
            // an empty array.
            writer.Write((int)-1);
        }
        else
        {
            writer.Write((int)Parameters.Length);
            for (int i = 0; i < Parameters.Length; i++)
            {
                if (Parameters[i] == null)
                {
                    // Each entry starts with a presence byte: 0 for a null slot with nothing after
                    // it, 1 for a record. For example, two parameters where the second is null
                    // write the int 2, then byte 1 and the first record, then a single byte 0.
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    // The owning node is written as its registry number. Its contents are written
                    // in the node loop at the end.
                    writer.Write(unique.GetOrAssignId(Parameters[i].Owner));
                    writer.Write((int)Parameters[i].Id);
                    // Optional fields each get a 0/1 flag byte, followed by the value only when
                    // present, in the order Title, Threshold, Label, Description. ReadFrom repeats
                    // that order.
                    if (Parameters[i].Title == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(Parameters[i].Title);
                    }
                    if(Parameters[i].Threshold.HasValue){
                        writer.Write((byte)1);
                        // ReadFrom reads this value back with ReadInt32.
                        writer.Write(Parameters[i].Threshold.Value);
                    }else{
                        writer.Write((byte)0);
                    }
                    if(Parameters[i].Label == null){
                        writer.Write((byte)0);
                    }else{
                        writer.Write((byte)1);
                        writer.Write(Parameters[i].Label);
                    }
                    if(Parameters[i].Description == null){
                        writer.Write((byte)0);
                    }else{
                        writer.Write((byte)1);
                        writer.Write(Parameters[i].Description);
                    }
                }
            }
        }

        // methods
        if (Methods == null)
        {
            writer.Write((int)-1);
        }
        else
        {
            writer.Write((int)Methods.Length);
            for (int i = 0; i < Methods.Length; i++)
            {
                // Only numbers are written here. Each method's own record follows later in the
                // node section, so the reader must obtain the nodes by number before their data
                // arrives.
                writer.Write(unique.GetOrAssignId(Methods[i]));
            }
        }

        // The mode is stored as its int value and cast back to ResultCode on reading.
        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }

        // every node reached so far, including those found while writing
        while (!unique.HasNoPending())
        {
            // Writing this node's parent, children and item owners can number further nodes, which
            // then become pending. The loop therefore ends only once no node waits for its record.
            TreeNode4 node = unique.DequeuePending();
            // Node records hold, in order: parent number, children, child items, id, sortOrder,
            // title, description, path.
            writer.Write(unique.GetOrAssignId(node.parent));
            if (node.children == null)
            {
                writer.Write((int)-1);
            }
            else
            {
                // Children use the same -1 for null convention as the top-level arrays, but each
                // child is only a number with no presence byte.
                writer.Write((int)node.children.Length);
                for (int i = 0; i < node.children.Length; i++)
                {
                    writer.Write(unique.GetOrAssignId(node.children[i]));
                }
            }
            if (node.childItems == null)
            {
                writer.Write((int)-1);
            }
            else
            {
                // Child items repeat, field by field, the OptionRecord layout used for Parameters.
                writer.Write((int)node.childItems.Length);
                for (int i = 0; i < node.childItems.Length; i++)
                {
                    if (node.childItems[i] == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(unique.GetOrAssignId(node.childItems[i].Owner));
                        writer.Write((int)node.childItems[i].Id);
                        if (node.childItems[i].Title == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.childItems[i].Title);
                        }
                        if(node.childItems[i].Threshold.HasValue){
                            writer.Write((byte)1);
                            writer.Write(node.childItems[i].Threshold.Value);
                        }else{
                            writer.Write((byte)0);
                        }
                        if(node.childItems[i].Label == null){
                            writer.Write((byte)0);
                        }else{
                            writer.Write((byte)1);
                            writer.Write(node.childItems[i].Label);
                        }
                        if(node.childItems[i].Description == null){
                            writer.Write((byte)0);
                        }else{
                            writer.Write((byte)1);
                            writer.Write(node.childItems[i].Description);
                        }
                    }
                }
            }
            // node.id is stored as plain data. It is a separate field from the registry number
            // that other records use to refer to this node.
            writer.Write((int)node.id);
            if (node.sortOrder.HasValue)
            {
                writer.Write((byte)1);
                writer.Write(node.sortOrder.Value);
            }
            else
            {
                writer.Write((byte)0);
            }
            if (node.title == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(node.title);
            }
            if (node.description == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(node.description);
            }
            if (node.path == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(node.path);
            }
        }
    }

    public static ParameterTable Deserialize(BinaryReader reader){
        // Builds an empty table and fills every field from the reader, which must be positioned at
        // data written by Serialize.
        ParameterTable table = new ParameterTable();
        table.ReadFrom(reader);
        return table;
    }
    /// <summary>
    /// Reads the layout Serialize writes, step for step. A field read out of order would shift
    /// every later read.
    /// </summary>
    private void ReadFrom(BinaryReader reader)
    {
        // nodes by their number
        ItemCache<TreeNode4> cache = new ItemCache<TreeNode4>();

        // parameter structure
        int n = reader.ReadInt32();
        // Any negative count means a null array, matching the -1 the writer emits.
        if (n < 0)
        {
            this.Parameters = null;
        }
        else
        {
            this.Parameters = new OptionRecord[n];
            for (int i = 0; i < n; i++)
            {
                if (reader.ReadByte() == 0)
                {
                    this.Parameters[i] = null;
                }
                else
                {
                    this.Parameters[i] = new OptionRecord();
                    // The node for this number is fetched from the cache before its data has been
                    // read. The node loop below fills in that same instance.
                    this.Parameters[i].Owner = cache.GetOrCreate(reader.ReadInt32());
                    this.Parameters[i].Id = reader.ReadInt32();
                    if (reader.ReadByte() == 0)
                    {
                        this.Parameters[i].Title = null;
                    }
                    else
                    {
                        this.Parameters[i].Title = reader.ReadString();
                    }
                    // Flag bytes are tested against zero, so any nonzero value counts as present.
                    if (reader.ReadByte() != 0)
                    {
                        this.Parameters[i].Threshold = reader.ReadInt32();
                    }else{
                        this.Parameters[i].Threshold = null;
                    }
                    if(reader.ReadByte() != 0){
                        this.Parameters[i].Label = reader.ReadString();
                    }else{
                        this.Parameters[i].Label = null;
                    }
                    if(reader.ReadByte() != 0){
                        this.Parameters[i].Description = reader.ReadString();
                    }else{
                        this.Parameters[i].Description = null;
                    }
                }
            }
        }

        n = reader.ReadInt32();
        if (n < 0)
        {
            this.Methods = null;
        }
        else
        {
            this.Methods = new TreeNode4[n];
            for (int i = 0; i < n; i++)
            {
                // Methods are resolved through the same cache, so a method that is also a
                // parameter's owner becomes one shared instance.
                this.Methods[i] = cache.GetOrCreate(reader.ReadInt32());
            }
        }

        // Read before the node section, matching the writer, which emits mode and description
        // ahead of the node records.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }

        // One node record is read for each key from 1 up to GetMaxKey, so the writer's records
        // must come in that key order. The bound is evaluated on every pass, so keys first met
        // inside this loop are covered as long as they raise GetMaxKey.
        for (int key = 1; key <= cache.GetMaxKey(); key++)
        {
            TreeNode4 node = cache.GetOrCreate(key);
            // The parent and children are resolved by number through the cache, so links to nodes
            // whose records come later still point at the final instances.
            node.parent = cache.GetOrCreate(reader.ReadInt32());
            int linkCount = reader.ReadInt32();
            if (linkCount < 0)
            {
                node.children = null;
            }
            else
            {
                node.children = new TreeNode4[linkCount];
                for (int i = 0; i < linkCount; i++)
                {
                    node.children[i] = cache.GetOrCreate(reader.ReadInt32());
                }
            }
            // Same OptionRecord layout as the top-level parameters, with owners again resolved
            // through the cache.
            int itemCount = reader.ReadInt32();
            if (itemCount < 0)
            {
                node.childItems = null;
            }
            else
            {
                node.childItems = new OptionRecord[itemCount];
                for (int i = 0; i < itemCount; i++)
                {
                    if (reader.ReadByte() == 0)
                    {
                        node.childItems[i] = null;
                    }
                    else
                    {
                        node.childItems[i] = new OptionRecord();
                        node.childItems[i].Owner = cache.GetOrCreate(reader.ReadInt32());
                        node.childItems[i].Id = reader.ReadInt32();
                        if (reader.ReadByte() == 0)
                        {
                            node.childItems[i].Title = null;
                        }
                        else
                        {
                            node.childItems[i].Title = reader.ReadString();
                        }
                        if (reader.ReadByte() != 0)
                        {
                            node.childItems[i].Threshold = reader.ReadInt32();
                        }else{
                            node.childItems[i].Threshold = null;
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.childItems[i].Label = null;
                        }
                        else
                        {
                            node.childItems[i].Label = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.childItems[i].Description = null;
                        }
                        else
                        {
                            node.childItems[i].Description = reader.ReadString();
                        }
                    }
                }
            }
            // The stored id is set as data here. It does not change which cache key this node sits
            // under.
            node.id = reader.ReadInt32();
            if (reader.ReadByte() != 0)
            {
                node.sortOrder = reader.ReadInt32();
            }
            else
            {
                node.sortOrder = null;
            }
            if (reader.ReadByte() == 0)
            {
                node.title = null;
            }
            else
            {
                node.title = reader.ReadString();
            }
            if (reader.ReadByte() == 0)
            {
                node.description = null;
            }
            else
            {
                node.description = reader.ReadString();
            }
            // Path is the last field of a node record, so the next read is the parent number of
            // the following key.
            if (reader.ReadByte() == 0)
            {
                node.path = null;
            }
            else
            {
                node.path = reader.ReadString();
            }
        }
    }

    #endregion
}
