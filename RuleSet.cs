/*
 * Holds trigger records and rule nodes and writes them to and reads them from a binary stream
 * while keeping shared node references intact. Node references from trigger owners, rules,
 * parents, children and item owners are written as integer ids from one ObjectRegistry. The node
 * bodies follow Mode2 and Description, taken from the registry's pending queue. Read rebuilds the
 * graph through an ItemCache, binding every id to a node object first and filling node fields in a
 * final pass over keys 1 up to the cache's largest key.
 */
using System.IO;

internal sealed class RuleSet : NamedProvider
{
    /// <summary>
    /// Trigger records exposed as Content and Children. Each one refers to a TreeNode4 through
    /// Owner, which is written as an id rather than inline.
    /// </summary>
    internal CaptionedRecord[] Triggers;

    /// <summary>
    /// Top-level rule nodes. Only their ids are written in the rule list; each node's fields appear
    /// once, later, among the node bodies.
    /// </summary>
    internal TreeNode4[] Rules;

    public RuleSet()
    {
    }

    public RuleSet(ResultCode mode, string description) : base(mode, description)
    {
    }

    /// <summary>
    /// Keeps the caller's arrays themselves rather than copies.
    /// </summary>
    public RuleSet(ResultCode mode, string description, CaptionedRecord[] triggers, TreeNode4[] rules) : base(mode, description)
    {
        this.Triggers = triggers;
        this.Rules = rules;
    }

    public override ViewMode2 Cardinality
    {
        get
        {
            return ViewMode2.Table;
        }
    }

    public override object Content
    {
        get
        {
            return this.Triggers;
        }
    }

    /// <summary>
    /// CaptionedRecord[] is returned as NodeBase[] by array covariance; storing an element of
    /// another NodeBase type into it throws ArrayTypeMismatchException.
    /// </summary>
    public override NodeBase[] Children
    {
        get
        {
            return this.Triggers;
        }
    }

    public CaptionedRecord[] GetTriggers()
    {
        return this.Triggers;
    }

    /// <summary>
    /// Hands out the same Rules array as GetRules, viewed as ColumnSetBase[] through array
    /// covariance, so both calls share elements.
    /// </summary>
    public override ColumnSetBase[] GetItems()
    {
        return this.Rules;
    }

    public TreeNode4[] GetRules()
    {
        return this.Rules;
    }

    /// <summary>
    /// Writes triggers, rule ids, Mode2, Description and then node bodies, in that order. One
    /// registry spans the whole call, so node references in every section share one id space, which
    /// Read resolves through one cache. The registry is local to the call, so its ids have meaning
    /// only inside this stream.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        ObjectRegistry<TreeNode4> registry = new ObjectRegistry<TreeNode4>();
        if (this.Triggers == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Triggers.Length);
            int triggerIndex = 0;
            while (triggerIndex < this.Triggers.Length)
            {
                // Trigger slots use the same 0/1 presence byte as elsewhere; a null slot writes
                // only that byte.
                if (this.Triggers[triggerIndex] == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    // Each string field gets its own 0/1 marker because BinaryWriter.Write(string)
                    // throws on null.
                    if (this.Triggers[triggerIndex].Caption == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Caption);
                    }
                    if (this.Triggers[triggerIndex].Formula == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Formula);
                    }
                    if (this.Triggers[triggerIndex].Format == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Format);
                    }
                    if (this.Triggers[triggerIndex].Unit == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Unit);
                    }
                    if (this.Triggers[triggerIndex].Source == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Source);
                    }
                    // Owner is written as a registry id, not as the node itself; the node's body
                    // comes later, in the pending-node section. From Owner onward, the trigger's
                    // fields (Owner, Id, Title, Threshold, Label, Description) follow the same
                    // sequence used for each node's child items.
                    writer.Write(registry.GetOrAssignId(this.Triggers[triggerIndex].Owner));
                    writer.Write(this.Triggers[triggerIndex].Id);
                    if (this.Triggers[triggerIndex].Title == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Title);
                    }
                    if (this.Triggers[triggerIndex].Threshold.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Threshold.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    if (this.Triggers[triggerIndex].Label == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Label);
                    }
                    if (this.Triggers[triggerIndex].Description == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Triggers[triggerIndex].Description);
                    }
                }
                triggerIndex++;
            }
        }
        // Rules are written purely as ids: -1 for a null array and 0 for an empty one. Entries
        // carry no null marker, so a null element is passed to GetOrAssignId like any other node.
        if (this.Rules == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Rules.Length);
            int ruleIndex = 0;
            while (ruleIndex < this.Rules.Length)
            {
                writer.Write(registry.GetOrAssignId(this.Rules[ruleIndex]));
                ruleIndex++;
            }
        }
        // Mode2 and Description sit between the rule ids and the node bodies, so Read must consume
        // them before starting its key loop.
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
        // Writes one body per node taken from the registry's pending queue. The emptiness test
        // repeats after each body, because each body calls GetOrAssignId again for its parent,
        // children and item owners. Read takes bodies for keys 1, 2, 3 and so on, so the dequeue
        // order must match that ascending key order; otherwise each body lands on the wrong node.
        while (!registry.HasNoPending())
        {
            TreeNode4 node = registry.DequeuePending();
            // The parent goes first as an id, then the child id list, with -1 for a null array.
            writer.Write(registry.GetOrAssignId(node.parent));
            if (node.children == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.children.Length);
                int childIndex = 0;
                while (childIndex < node.children.Length)
                {
                    writer.Write(registry.GetOrAssignId(node.children[childIndex]));
                    childIndex++;
                }
            }
            if (node.childItems == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(node.childItems.Length);
                int itemIndex = 0;
                while (itemIndex < node.childItems.Length)
                {
                    // Child items are inline OptionRecord data, not registry nodes; only their
                    // Owner is written as an id.
                    if (node.childItems[itemIndex] == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(registry.GetOrAssignId(node.childItems[itemIndex].Owner));
                        writer.Write(node.childItems[itemIndex].Id);
                        if (node.childItems[itemIndex].Title == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.childItems[itemIndex].Title);
                        }
                        if (node.childItems[itemIndex].Threshold.HasValue)
                        {
                            writer.Write((byte)1);
                            writer.Write(node.childItems[itemIndex].Threshold.Value);
                        }
                        else
                        {
                            writer.Write((byte)0);
                        }
                        if (node.childItems[itemIndex].Label == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.childItems[itemIndex].Label);
                        }
                        if (node.childItems[itemIndex].Description == null)
                        {
                            writer.Write((byte)0);
                        }
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(node.childItems[itemIndex].Description);
                        }
                    }
                    itemIndex++;
                }
            }
            // node.id is written as plain stored data, separate from the registry id that
            // identifies this node within the stream.
            writer.Write(node.id);
            // sortOrder uses 1 followed by the value, or a lone 0. After it, title, description
            // and path each take a 0/1 marker, and path is the last value written for a node.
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

    /// <summary>
    /// Reads a whole rule set, including every node body, and leaves the reader after the last
    /// body.
    /// </summary>
    public static RuleSet Deserialize(BinaryReader reader)
    {
        RuleSet ruleSet = new RuleSet();
        ruleSet.Read(reader);
        return ruleSet;
    }

    private void Read(BinaryReader reader)
    {
        // One cache is used for every section, mirroring the single registry in Serialize, so ids
        // from trigger owners, rules, parents, children and item owners all resolve against one
        // set of nodes.
        ItemCache<TreeNode4> cache = new ItemCache<TreeNode4>();
        int triggerCount = reader.ReadInt32();
        if (triggerCount < 0)
        {
            this.Triggers = null;
        }
        else
        {
            // A negative count gives a null array; zero gives an empty one.
            this.Triggers = new CaptionedRecord[triggerCount];
            int triggerIndex = 0;
            while (triggerIndex < triggerCount)
            {
                if (reader.ReadByte() == 0)
                {
                    this.Triggers[triggerIndex] = null;
                }
                else
                {
                    this.Triggers[triggerIndex] = new CaptionedRecord();
                    if (reader.ReadByte() == 0)
                    {
                        this.Triggers[triggerIndex].Caption = null;
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Caption = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Triggers[triggerIndex].Formula = null;
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Formula = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Triggers[triggerIndex].Format = null;
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Format = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Triggers[triggerIndex].Unit = null;
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Unit = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Triggers[triggerIndex].Source = null;
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Source = reader.ReadString();
                    }
                    // Owner is bound to a cached node whose fields still hold defaults. Those
                    // fields are filled only in the key loop at the end, so no code should read a
                    // node's contents before Read returns.
                    this.Triggers[triggerIndex].Owner = cache.GetOrCreate(reader.ReadInt32());
                    this.Triggers[triggerIndex].Id = reader.ReadInt32();
                    if (reader.ReadByte() == 0)
                    {
                        this.Triggers[triggerIndex].Title = null;
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Title = reader.ReadString();
                    }
                    if (reader.ReadByte() != 0)
                    {
                        this.Triggers[triggerIndex].Threshold = new int?(reader.ReadInt32());
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Threshold = default(int?);
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Triggers[triggerIndex].Label = null;
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Label = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Triggers[triggerIndex].Description = null;
                    }
                    else
                    {
                        this.Triggers[triggerIndex].Description = reader.ReadString();
                    }
                }
                triggerIndex++;
            }
        }
        int ruleCount = reader.ReadInt32();
        if (ruleCount < 0)
        {
            this.Rules = null;
        }
        else
        {
            this.Rules = new TreeNode4[ruleCount];
            int ruleIndex = 0;
            while (ruleIndex < ruleCount)
            {
                // Rule entries are resolved the same way, to nodes that are still unfilled at this
                // point.
                this.Rules[ruleIndex] = cache.GetOrCreate(reader.ReadInt32());
                ruleIndex++;
            }
        }
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }
        // Keys start at 1, so no body is read for key 0. Example: with owners and rules using keys
        // 1 and 2, the loop reads body 1, then body 2. If body 2 lists a child with key 3, the
        // bound is evaluated again on every pass, so once GetMaxKey reports 3 the loop reads a
        // third body.
        int key = 1;
        while (key <= cache.GetMaxKey())
        {
            TreeNode4 node = cache.GetOrCreate(key);
            // Parent and child ids may name keys whose bodies come later in the stream; the node
            // each id resolves to is filled when the loop reaches that key.
            node.parent = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            if (childCount < 0)
            {
                node.children = null;
            }
            else
            {
                node.children = new TreeNode4[childCount];
                int childIndex = 0;
                while (childIndex < childCount)
                {
                    node.children[childIndex] = cache.GetOrCreate(reader.ReadInt32());
                    childIndex++;
                }
            }
            int itemCount = reader.ReadInt32();
            if (itemCount < 0)
            {
                node.childItems = null;
            }
            else
            {
                // Child items are rebuilt as new OptionRecord objects for each body; only their
                // Owner goes through the cache.
                node.childItems = new OptionRecord[itemCount];
                int itemIndex = 0;
                while (itemIndex < itemCount)
                {
                    if (reader.ReadByte() == 0)
                    {
                        node.childItems[itemIndex] = null;
                    }
                    else
                    {
                        node.childItems[itemIndex] = new OptionRecord();
                        node.childItems[itemIndex].Owner = cache.GetOrCreate(reader.ReadInt32());
                        node.childItems[itemIndex].Id = reader.ReadInt32();
                        if (reader.ReadByte() == 0)
                        {
                            node.childItems[itemIndex].Title = null;
                        }
                        else
                        {
                            node.childItems[itemIndex].Title = reader.ReadString();
                        }
                        if (reader.ReadByte() != 0)
                        {
                            node.childItems[itemIndex].Threshold = new int?(reader.ReadInt32());
                        }
                        else
                        {
                            node.childItems[itemIndex].Threshold = default(int?);
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.childItems[itemIndex].Label = null;
                        }
                        else
                        {
                            node.childItems[itemIndex].Label = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0)
                        {
                            node.childItems[itemIndex].Description = null;
                        }
                        else
                        {
                            node.childItems[itemIndex].Description = reader.ReadString();
                        }
                    }
                    itemIndex++;
                }
            }
            // node.id is the stored field value, not the loop key, and the two need not be equal.
            node.id = reader.ReadInt32();
            if (reader.ReadByte() != 0)
            {
                node.sortOrder = new int?(reader.ReadInt32());
            }
            else
            {
                node.sortOrder = default(int?);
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
            // path is the last value of a body, so after it the reader sits at the next key's
            // parent id, or past the rule set once the loop ends.
            if (reader.ReadByte() == 0)
            {
                node.path = null;
            }
            else
            {
                node.path = reader.ReadString();
            }
            key++;
        }
    }
}
