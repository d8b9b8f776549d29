/*
 * Serializes a report package to a binary stream and rebuilds it from one, including seven
 * families of tree nodes that point at each other through parent, child and owner links. Save
 * first writes the settings and the top-level arrays, replacing each node reference with an
 * integer id from a per-type ObjectRegistry. It then writes the result code and description, and
 * finally drains each registry's pending queue to write the node bodies. ReadFrom reads the same
 * sections in the same order, turning ids back into objects with ItemCache.GetOrCreate, then fills
 * each node's body in key order starting at 1, so every field must be read in exactly the order it
 * was written.
 */
using System;
using System.IO;

public sealed class ReportPackage : ItemBase
{
    /// <summary>
    /// Settings is serialized first and is the only value exposed through Content.
    /// </summary>
    internal ReportDefinition Settings;
    /// <summary>
    /// The fourteen arrays form seven pairs that share one node id space in Save and Load: Items
    /// with Sections (GroupNode), Rules with Groups (CategoryNode), Metrics with Dimensions
    /// (CategoryNode3), Orderings with Series (NavigationNode), Calculations with Folders
    /// (TreeNode2), Attributes with Levels (ReportNode), and Joins with Hierarchies (Folder). Any
    /// array may be null. A null array is saved as a count of -1 and loads back as null, while an
    /// empty array loads back empty.
    /// </summary>
    internal Listing[] Items;
    internal GroupNode[] Sections;
    internal PageRecord[] Rules;
    internal CategoryNode[] Groups;
    internal TableDefinition3[] Metrics;
    internal CategoryNode3[] Dimensions;
    internal AccountChoice[] Orderings;
    internal NavigationNode[] Series;
    internal ReportRow[] Calculations;
    internal TreeNode2[] Folders;
    internal ItemDetails[] Attributes;
    internal ReportNode[] Levels;
    internal ColumnDefinition[] Joins;
    internal Folder[] Hierarchies;

    /// <summary>
    /// Load uses this constructor and then fills every field through ReadFrom.
    /// </summary>
    public ReportPackage()
    {
    }

    /// <summary>
    /// Only Settings is set here, so all fourteen arrays stay null; Save writes each as a -1 count
    /// and Load restores each as null.
    /// </summary>
    public ReportPackage(ResultCode resultCode, string description, ReportDefinition settings) : base(resultCode, description)
    {
        Settings = settings;
    }

    /// <summary>
    /// The arrays are stored as given, not copied, so the caller and the package share the same
    /// array instances.
    /// </summary>
    public ReportPackage(ResultCode resultCode, string description, ReportDefinition settings, Listing[] items, GroupNode[] sections, PageRecord[] rules, CategoryNode[] groups, TableDefinition3[] metrics, CategoryNode3[] dimensions, AccountChoice[] orderings, NavigationNode[] series, ReportRow[] calculations, TreeNode2[] folders, ItemDetails[] attributes, ReportNode[] levels, ColumnDefinition[] joins, Folder[] hierarchies) : base(resultCode, description)
    {
        Settings = settings;
        Items = items;
        Sections = sections;
        Rules = rules;
        Groups = groups;
        Metrics = metrics;
        Dimensions = dimensions;
        Orderings = orderings;
        Series = series;
        Calculations = calculations;
        Folders = folders;
        Attributes = attributes;
        Levels = levels;
        Joins = joins;
        Hierarchies = hierarchies;
    }

    /// <summary>
    /// Reports a single item, and Content returns only Settings, not any of the arrays.
    /// </summary>
    public override ViewMode2 Cardinality => ViewMode2.Single;

    public override object Content => Settings;

    /// <summary>
    /// Each getter returns the stored reference itself, so changing an element through a returned
    /// array changes this package and what the next Save writes.
    /// </summary>
    public ReportDefinition GetSettings() => Settings;

    public Listing[] GetItems() => Items;

    public GroupNode[] GetSections() => Sections;

    public PageRecord[] GetRules() => Rules;

    public CategoryNode[] GetGroups() => Groups;

    public TableDefinition3[] GetMetrics() => Metrics;

    public CategoryNode3[] GetDimensions() => Dimensions;

    public AccountChoice[] GetOrderings() => Orderings;

    public NavigationNode[] GetSeries() => Series;

    public ReportRow[] GetCalculations() => Calculations;

    public TreeNode2[] GetFolders() => Folders;

    public ItemDetails[] GetAttributes() => Attributes;

    public ReportNode[] GetLevels() => Levels;

    public ColumnDefinition[] GetJoins() => Joins;

    public Folder[] GetHierarchies() => Hierarchies;

    /// <summary>
    /// The sequence of writes here is the file format, and ReadFrom mirrors it step for step.
    /// Top-level arrays write only ids for node references, and node bodies come after the
    /// description. ReadFrom reads exactly one body per id, from 1 up to the highest id in
    /// ascending order, so each registry's pending queue must yield nodes in the order their ids
    /// were given out.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        // Every reference to a node of a given type draws its id from the same registry, which is
        // what lets ReadFrom resolve them all through a single matching ItemCache.
        ObjectRegistry<GroupNode> groupNodes = new ObjectRegistry<GroupNode>();

        ObjectRegistry<CategoryNode> categoryNodes = new ObjectRegistry<CategoryNode>();

        ObjectRegistry<CategoryNode3> categoryNodes3 = new ObjectRegistry<CategoryNode3>();

        ObjectRegistry<NavigationNode> navigationNodes = new ObjectRegistry<NavigationNode>();

        ObjectRegistry<TreeNode2> treeNodes = new ObjectRegistry<TreeNode2>();

        ObjectRegistry<ReportNode> reportNodes = new ObjectRegistry<ReportNode>();

        ObjectRegistry<Folder> folders = new ObjectRegistry<Folder>();

        // Settings holds no node references, so it is written directly with no registry.
        WriteDefinition(writer, Settings);
        // Each record is followed by the id array of its paired node type; a record's node
        // reference and the node array both go through the same registry here.
        WriteListings(writer, groupNodes, Items);
        WriteIds(writer, Sections, groupNodes.GetOrAssignId);
        WritePageRecords(writer, categoryNodes, Rules);
        WriteIds(writer, Groups, categoryNodes.GetOrAssignId);
        WriteTableDefinitions(writer, categoryNodes3, Metrics);
        WriteIds(writer, Dimensions, categoryNodes3.GetOrAssignId);
        WriteAccountChoices(writer, navigationNodes, Orderings);
        WriteIds(writer, Series, navigationNodes.GetOrAssignId);
        WriteReportRows(writer, treeNodes, Calculations);
        WriteIds(writer, Folders, treeNodes.GetOrAssignId);
        WriteItemDetails(writer, reportNodes, Attributes);
        WriteIds(writer, Levels, reportNodes.GetOrAssignId);
        WriteColumnDefinitions(writer, folders, Joins);
        WriteIds(writer, Hierarchies, folders.GetOrAssignId);

        // The result code and description sit between the top-level sections and the node bodies.
        // ReadFrom reads them at the same point, so moving these writes means moving those reads
        // as well.
        writer.Write((int)Mode2);
        WriteString(writer, Description);

        // Writing a body can reference further group nodes through parent, children and the tags'
        // Detail, and the loop runs until nothing is pending. Group bodies touch only the group
        // registry, so once this loop ends no later loop adds group nodes. The same holds for each
        // type below, which is why the seven drains can simply run one after another.
        while (!groupNodes.HasNoPending())
        {
            GroupNode node = groupNodes.DequeuePending();
            // The parent id comes first, then the child ids, then the nested records. This
            // sequence must match the GroupNode loop in ReadFrom.
            writer.Write(groupNodes.GetOrAssignId(node.parent));
            WriteIds(writer, node.children, groupNodes.GetOrAssignId);
            WriteListings(writer, groupNodes, node.tags);
            writer.Write(node.level);
            WriteString(writer, node.name);
            // position is nullable, so it takes either one flag byte or a flag byte plus four
            // bytes.
            WriteNullableInt(writer, node.position);
            WriteString(writer, node.code);
            WriteString(writer, node.label);
            writer.Write(node.isHidden);
        }

        // Category bodies nest PageRecords whose owners are numbered in this same categoryNodes
        // registry, so writing details can extend this loop.
        while (!categoryNodes.HasNoPending())
        {
            CategoryNode node = categoryNodes.DequeuePending();
            writer.Write(categoryNodes.GetOrAssignId(node.parent));
            WriteIds(writer, node.children, categoryNodes.GetOrAssignId);
            WritePageRecords(writer, categoryNodes, node.details);
            writer.Write(node.orderIndex);
            WriteString(writer, node.label);
            WriteNullableInt(writer, node.parentId);
            WriteString(writer, node.code);
            writer.Write(node.isHidden);
            WriteString(writer, node.note);
        }

        // The nested ItemArray holds TableDefinition3 records whose columns field is numbered in
        // categoryNodes3, the registry being drained here.
        while (!categoryNodes3.HasNoPending())
        {
            CategoryNode3 node = categoryNodes3.DequeuePending();
            writer.Write(categoryNodes3.GetOrAssignId(node.ParentNode));
            WriteIds(writer, node.ChildNodes, categoryNodes3.GetOrAssignId);
            WriteTableDefinitions(writer, categoryNodes3, node.ItemArray);
            writer.Write(node.Id);
            WriteString(writer, node.Name);
            WriteNullableInt(writer, node.SequenceNo);
            WriteString(writer, node.Title);
            WriteString(writer, node.Note);
            writer.Write(node.IsEnabled);
        }

        // Nested AccountChoice records refer back to navigation nodes, so this loop may pick up
        // nodes first reached through those records.
        while (!navigationNodes.HasNoPending())
        {
            NavigationNode node = navigationNodes.DequeuePending();
            writer.Write(navigationNodes.GetOrAssignId(node.Parent));
            WriteIds(writer, node.Children, navigationNodes.GetOrAssignId);
            WriteAccountChoices(writer, navigationNodes, node.Items);
            writer.Write(node.Id);
            WriteString(writer, node.Title);
            WriteNullableInt(writer, node.ParentId);
            WriteString(writer, node.Label);
            WriteString(writer, node.Url);
            writer.Write(node.IsExpanded);
        }

        // Attachments are ReportRow records whose Owner is numbered in treeNodes, the same
        // registry drained by this loop.
        while (!treeNodes.HasNoPending())
        {
            TreeNode2 node = treeNodes.DequeuePending();
            writer.Write(treeNodes.GetOrAssignId(node.Parent));
            WriteIds(writer, node.Children, treeNodes.GetOrAssignId);
            WriteReportRows(writer, treeNodes, node.Attachments);
            writer.Write(node.Id);
            WriteString(writer, node.Name);
            WriteNullableInt(writer, node.OrderIndex);
            WriteString(writer, node.Category);
            WriteString(writer, node.Path);
            writer.Write(node.IsExpanded);
        }

        // Unlike CategoryNode3, IsEnabled is written before Note here, and the ReportNode loop in
        // ReadFrom follows this same sequence.
        while (!reportNodes.HasNoPending())
        {
            ReportNode node = reportNodes.DequeuePending();
            writer.Write(reportNodes.GetOrAssignId(node.ParentNode));
            WriteIds(writer, node.ChildNodes, reportNodes.GetOrAssignId);
            WriteItemDetails(writer, reportNodes, node.ItemArray);
            writer.Write(node.Id);
            WriteString(writer, node.Name);
            WriteNullableInt(writer, node.SequenceNo);
            WriteString(writer, node.Title);
            writer.Write(node.IsEnabled);
            WriteString(writer, node.Note);
        }

        // Folder bodies end with a string rather than a bool, and the nested Columns use the same
        // folders registry described on WriteColumnDefinitions.
        while (!folders.HasNoPending())
        {
            Folder node = folders.DequeuePending();
            writer.Write(folders.GetOrAssignId(node.Parent));
            WriteIds(writer, node.SubFolders, folders.GetOrAssignId);
            WriteColumnDefinitions(writer, folders, node.Columns);
            writer.Write(node.id);
            WriteString(writer, node.name);
            WriteNullableInt(writer, node.parentid);
            WriteString(writer, node.path);
            WriteString(writer, node.comment);
        }
    }

    /// <summary>
    /// The stream is read with no validation. A short stream makes BinaryReader throw
    /// EndOfStreamException, and a stream written with a different field sequence yields wrong
    /// values rather than a clear error.
    /// </summary>
    public static ReportPackage Load(BinaryReader reader)
    {
        ReportPackage package = new ReportPackage();
        package.ReadFrom(reader);
        return package;
    }

    /// <summary>
    /// GetOrCreate can hand out a node before its body has been read, so nodes reached from the
    /// top-level arrays are incomplete until the body loops at the end of this method have run.
    /// </summary>
    private void ReadFrom(BinaryReader reader)
    {
        ItemCache<GroupNode> groupNodes = new ItemCache<GroupNode>();

        ItemCache<CategoryNode> categoryNodes = new ItemCache<CategoryNode>();

        ItemCache<CategoryNode3> categoryNodes3 = new ItemCache<CategoryNode3>();

        ItemCache<NavigationNode> navigationNodes = new ItemCache<NavigationNode>();

        ItemCache<TreeNode2> treeNodes = new ItemCache<TreeNode2>();

        ItemCache<ReportNode> reportNodes = new ItemCache<ReportNode>();

        ItemCache<Folder> folders = new ItemCache<Folder>();

        // Each read below consumes exactly what the matching write in Save produced, in the same
        // sequence.
        Settings = ReadDefinition(reader);
        Items = ReadListings(reader, groupNodes);
        // Ids are resolved through GetOrCreate, so a node may exist here as an empty object whose
        // fields are filled by the GroupNode loop further down.
        Sections = ReadIds<GroupNode>(reader, groupNodes.GetOrCreate);
        Rules = ReadPageRecords(reader, categoryNodes);
        Groups = ReadIds<CategoryNode>(reader, categoryNodes.GetOrCreate);
        Metrics = ReadTableDefinitions(reader, categoryNodes3);
        Dimensions = ReadIds<CategoryNode3>(reader, categoryNodes3.GetOrCreate);
        Orderings = ReadAccountChoices(reader, navigationNodes);
        Series = ReadIds<NavigationNode>(reader, navigationNodes.GetOrCreate);
        Calculations = ReadReportRows(reader, treeNodes);
        Folders = ReadIds<TreeNode2>(reader, treeNodes.GetOrCreate);
        Attributes = ReadItemDetails(reader, reportNodes);
        Levels = ReadIds<ReportNode>(reader, reportNodes.GetOrCreate);
        Joins = ReadColumnDefinitions(reader, folders);
        Hierarchies = ReadIds<Folder>(reader, folders.GetOrCreate);

        // Casting an int to an enum does not check the value, so an unknown number becomes an
        // undefined ResultCode value rather than an error.
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = ReadString(reader);

        // The bound GetMaxKey is re-read on every pass, so if GetOrCreate raises the maximum key
        // while a body is read, the loop also covers the new keys. For example, if the top-level
        // arrays named keys 1 and 2 and body 2 names child 3, a third body is read.
        for (int key = 1; key <= groupNodes.GetMaxKey(); key++)
        {
            GroupNode node = groupNodes.GetOrCreate(key);
            // The parent id is read first and resolved through the same cache, matching the write
            // sequence in Save.
            node.parent = groupNodes.GetOrCreate(reader.ReadInt32());
            node.children = ReadIds<GroupNode>(reader, groupNodes.GetOrCreate);
            node.tags = ReadListings(reader, groupNodes);
            node.level = reader.ReadInt32();
            node.name = ReadString(reader);
            node.position = ReadNullableInt(reader);
            node.code = ReadString(reader);
            node.label = ReadString(reader);
            node.isHidden = reader.ReadBoolean();
        }

        // Category bodies are read next, after all group bodies, in the same sequence Save drained
        // them.
        for (int key = 1; key <= categoryNodes.GetMaxKey(); key++)
        {
            CategoryNode node = categoryNodes.GetOrCreate(key);
            node.parent = categoryNodes.GetOrCreate(reader.ReadInt32());
            node.children = ReadIds<CategoryNode>(reader, categoryNodes.GetOrCreate);
            node.details = ReadPageRecords(reader, categoryNodes);
            node.orderIndex = reader.ReadInt32();
            node.label = ReadString(reader);
            node.parentId = ReadNullableInt(reader);
            node.code = ReadString(reader);
            node.isHidden = reader.ReadBoolean();
            node.note = ReadString(reader);
        }

        // Reads CategoryNode3 bodies; the nested TableDefinition3 records resolve their columns
        // field through this same cache.
        for (int key = 1; key <= categoryNodes3.GetMaxKey(); key++)
        {
            CategoryNode3 node = categoryNodes3.GetOrCreate(key);
            node.ParentNode = categoryNodes3.GetOrCreate(reader.ReadInt32());
            node.ChildNodes = ReadIds<CategoryNode3>(reader, categoryNodes3.GetOrCreate);
            node.ItemArray = ReadTableDefinitions(reader, categoryNodes3);
            node.Id = reader.ReadInt32();
            node.Name = ReadString(reader);
            node.SequenceNo = ReadNullableInt(reader);
            node.Title = ReadString(reader);
            node.Note = ReadString(reader);
            node.IsEnabled = reader.ReadBoolean();
        }

        // The field sequence matches the NavigationNode drain in Save, ending with the IsExpanded
        // bool.
        for (int key = 1; key <= navigationNodes.GetMaxKey(); key++)
        {
            NavigationNode node = navigationNodes.GetOrCreate(key);
            node.Parent = navigationNodes.GetOrCreate(reader.ReadInt32());
            node.Children = ReadIds<NavigationNode>(reader, navigationNodes.GetOrCreate);
            node.Items = ReadAccountChoices(reader, navigationNodes);
            node.Id = reader.ReadInt32();
            node.Title = ReadString(reader);
            node.ParentId = ReadNullableInt(reader);
            node.Label = ReadString(reader);
            node.Url = ReadString(reader);
            node.IsExpanded = reader.ReadBoolean();
        }

        // TreeNode2 bodies nest ReportRow records whose Owner resolves through treeNodes.
        for (int key = 1; key <= treeNodes.GetMaxKey(); key++)
        {
            TreeNode2 node = treeNodes.GetOrCreate(key);
            node.Parent = treeNodes.GetOrCreate(reader.ReadInt32());
            node.Children = ReadIds<TreeNode2>(reader, treeNodes.GetOrCreate);
            node.Attachments = ReadReportRows(reader, treeNodes);
            node.Id = reader.ReadInt32();
            node.Name = ReadString(reader);
            node.OrderIndex = ReadNullableInt(reader);
            node.Category = ReadString(reader);
            node.Path = ReadString(reader);
            node.IsExpanded = reader.ReadBoolean();
        }

        // IsEnabled is read before Note, matching the ReportNode write sequence rather than the
        // CategoryNode3 one.
        for (int key = 1; key <= reportNodes.GetMaxKey(); key++)
        {
            ReportNode node = reportNodes.GetOrCreate(key);
            node.ParentNode = reportNodes.GetOrCreate(reader.ReadInt32());
            node.ChildNodes = ReadIds<ReportNode>(reader, reportNodes.GetOrCreate);
            node.ItemArray = ReadItemDetails(reader, reportNodes);
            node.Id = reader.ReadInt32();
            node.Name = ReadString(reader);
            node.SequenceNo = ReadNullableInt(reader);
            node.Title = ReadString(reader);
            node.IsEnabled = reader.ReadBoolean();
            node.Note = ReadString(reader);
        }

        // Folder bodies are read last, matching the final drain loop in Save.
        for (int key = 1; key <= folders.GetMaxKey(); key++)
        {
            Folder node = folders.GetOrCreate(key);
            node.Parent = folders.GetOrCreate(reader.ReadInt32());
            node.SubFolders = ReadIds<Folder>(reader, folders.GetOrCreate);
            node.Columns = ReadColumnDefinitions(reader, folders);
            node.id = reader.ReadInt32();
            node.name = ReadString(reader);
            node.parentid = ReadNullableInt(reader);
            node.path = ReadString(reader);
            node.comment = ReadString(reader);
        }
    }

    /// <summary>
    /// Writes a flag byte, then BinaryWriter.Write(string), which adds a 7-bit-encoded length
    /// prefix before the encoded bytes. A null value takes one 0 byte. An empty string takes 1
    /// followed by a length of 0, so null and empty stay distinct. With a UTF-8 writer, "ab"
    /// becomes 01 02 61 62.
    /// </summary>
    private static void WriteString(BinaryWriter writer, string value)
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

    /// <summary>
    /// Only a 0 flag means null; any other flag byte is treated as a present string.
    /// </summary>
    private static string ReadString(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            return null;
        }

        return reader.ReadString();
    }

    /// <summary>
    /// A value takes five bytes and null takes one. For example, 7 is written as 01 07 00 00 00,
    /// because BinaryWriter writes ints in little-endian order.
    /// </summary>
    private static void WriteNullableInt(BinaryWriter writer, int? value)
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

    /// <summary>
    /// Any nonzero flag byte means four value bytes follow.
    /// </summary>
    private static int? ReadNullableInt(BinaryReader reader)
    {
        if (reader.ReadByte() != 0)
        {
            return new int?(reader.ReadInt32());
        }

        return default(int?);
    }

    /// <summary>
    /// Null is written as a count of -1, and any other array as its length followed by each
    /// element. For example, [3, 4] becomes three 4-byte ints (2, 3, 4), or 12 bytes, and an empty
    /// array is just a 0 count.
    /// </summary>
    private static void WriteIntArray(BinaryWriter writer, int[] values)
    {
        if (values == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(values.Length);
        for (int i = 0; i < values.Length; i++)
        {
            writer.Write(values[i]);
        }
    }

    /// <summary>
    /// Any negative count, not only -1, is read as a null array.
    /// </summary>
    private static int[] ReadIntArray(BinaryReader reader)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        int[] values = new int[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = reader.ReadInt32();
        }

        return values;
    }

    /// <summary>
    /// Uses the same count-then-values layout as WriteIntArray, but each value is the id getId
    /// returns for the element.
    /// </summary>
    private static void WriteIds<T>(BinaryWriter writer, T[] items, Func<T, int> getId)
    {
        if (items == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(items.Length);
        for (int i = 0; i < items.Length; i++)
        {
            writer.Write(getId(items[i]));
        }
    }

    /// <summary>
    /// Mirrors WriteIds; each stored id is handed to resolve in array order, and the results fill
    /// the array.
    /// </summary>
    private static T[] ReadIds<T>(BinaryReader reader, Func<int, T> resolve)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        T[] items = new T[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = resolve(reader.ReadInt32());
        }

        return items;
    }

    /// <summary>
    /// A present ColumnOptions takes seven bytes: the flag byte, a one-byte bool, a four-byte
    /// rootId and a one-byte bool. A null value takes only the 0 flag byte.
    /// </summary>
    private static void WriteColumnOptions(BinaryWriter writer, ColumnOptions options)
    {
        if (options == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(options.isAllSelected);
            writer.Write(options.rootId);
            writer.Write(options.option);
        }
    }

    /// <summary>
    /// Reads the three fields in the same sequence they were written.
    /// </summary>
    private static ColumnOptions ReadColumnOptions(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            return null;
        }

        ColumnOptions options = new ColumnOptions();
        options.isAllSelected = reader.ReadBoolean();
        options.rootId = reader.ReadInt32();
        options.option = reader.ReadBoolean();
        return options;
    }

    /// <summary>
    /// The layout is a flag byte, then Kind, three strings with a nullable int, seven
    /// ColumnOptions, the Blocks and Entries arrays, fourteen int arrays, four enums as ints and a
    /// final bool. A null definition writes only the 0 flag, and ReadDefinition then stops reading
    /// at once, which keeps the stream aligned.
    /// </summary>
    private static void WriteDefinition(BinaryWriter writer, ReportDefinition definition)
    {
        if (definition == null)
        {
            writer.Write((byte)0);
            return;
        }

        writer.Write((byte)1);
        writer.Write(definition.Kind);
        WriteString(writer, definition.Title);
        WriteNullableInt(writer, definition.ParentId);
        WriteString(writer, definition.Caption);
        WriteString(writer, definition.Code);
        WriteColumnOptions(writer, definition.DefaultRule);
        WriteColumnOptions(writer, definition.ActiveRule);
        WriteColumnOptions(writer, definition.FallbackRule);
        WriteColumnOptions(writer, definition.OverrideRule);
        WriteColumnOptions(writer, definition.ExtraRule);
        WriteColumnOptions(writer, definition.OwnerRule);
        WriteColumnOptions(writer, definition.ReferenceRule);

        // Blocks uses a -1 or count prefix, then one flag byte per element. For example, two
        // blocks whose second is null become a count of 2, a 1 flag with Id, Name and
        // PeriodTypeValue, and then a single 0 byte.
        if (definition.Blocks == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(definition.Blocks.Length);
            for (int i = 0; i < definition.Blocks.Length; i++)
            {
                ColumnInfo block = definition.Blocks[i];
                if (block == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(block.Id);
                    WriteString(writer, block.Name);
                    writer.Write(block.PeriodTypeValue);
                }
            }
        }

        // Entries uses the same null and count scheme as Blocks. Each present entry writes
        // Segmentation as an int, which ReadDefinition casts back to the enum.
        if (definition.Entries == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(definition.Entries.Length);
            for (int i = 0; i < definition.Entries.Length; i++)
            {
                ReportColumnInfo entry = definition.Entries[i];
                if (entry == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(entry.ColumnId);
                    WriteString(writer, entry.Title);
                    writer.Write(entry.Order);
                    writer.Write(entry.ColumnTypeValue);
                    writer.Write(entry.IsHidden);
                    writer.Write(entry.IsSummed);
                    writer.Write((int)entry.Segmentation);
                }
            }
        }

        // These fourteen int arrays are written in a fixed sequence, each with the -1 or count
        // prefix, and must be read back in the same sequence.
        WriteIntArray(writer, definition.Indexes);
        WriteIntArray(writer, definition.Offsets);
        WriteIntArray(writer, definition.Lengths);
        WriteIntArray(writer, definition.Widths);
        WriteIntArray(writer, definition.Heights);
        WriteIntArray(writer, definition.Flags);
        WriteIntArray(writer, definition.Marks);
        WriteIntArray(writer, definition.Orders);
        WriteIntArray(writer, definition.Sizes);
        WriteIntArray(writer, definition.Counts);
        WriteIntArray(writer, definition.Keys);
        WriteIntArray(writer, definition.Groups);
        WriteIntArray(writer, definition.Tags);
        WriteIntArray(writer, definition.Weights);

        // The enums are stored as ints and cast back on read without any range check.
        writer.Write((int)definition.PrimaryLevel);
        writer.Write((int)definition.SecondaryLevel);
        writer.Write((int)definition.Status);
        writer.Write((int)definition.Mode);
        writer.Write(definition.IsEnabled);
    }

    /// <summary>
    /// Mirrors WriteDefinition field for field. A 0 flag returns null immediately, because nothing
    /// else was written for a null definition.
    /// </summary>
    private static ReportDefinition ReadDefinition(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            return null;
        }

        ReportDefinition definition = new ReportDefinition();
        definition.Kind = reader.ReadInt32();
        definition.Title = ReadString(reader);
        definition.ParentId = ReadNullableInt(reader);
        definition.Caption = ReadString(reader);
        definition.Code = ReadString(reader);
        definition.DefaultRule = ReadColumnOptions(reader);
        definition.ActiveRule = ReadColumnOptions(reader);
        definition.FallbackRule = ReadColumnOptions(reader);
        definition.OverrideRule = ReadColumnOptions(reader);
        definition.ExtraRule = ReadColumnOptions(reader);
        definition.OwnerRule = ReadColumnOptions(reader);
        definition.ReferenceRule = ReadColumnOptions(reader);

        // A negative count leaves Blocks null. Otherwise each slot stays null or gets a new
        // ColumnInfo, depending on its flag byte.
        int blockCount = reader.ReadInt32();
        if (blockCount < 0)
        {
            definition.Blocks = null;
        }
        else
        {
            definition.Blocks = new ColumnInfo[blockCount];
            for (int i = 0; i < blockCount; i++)
            {
                if (reader.ReadByte() == 0)
                {
                    definition.Blocks[i] = null;
                }
                else
                {
                    ColumnInfo block = new ColumnInfo();
                    block.Id = reader.ReadInt32();
                    block.Name = ReadString(reader);
                    block.PeriodTypeValue = reader.ReadInt32();
                    definition.Blocks[i] = block;
                }
            }
        }

        // Entries follow Blocks and use the same per-slot flag byte.
        int entryCount = reader.ReadInt32();
        if (entryCount < 0)
        {
            definition.Entries = null;
        }
        else
        {
            definition.Entries = new ReportColumnInfo[entryCount];
            for (int i = 0; i < entryCount; i++)
            {
                if (reader.ReadByte() == 0)
                {
                    definition.Entries[i] = null;
                }
                else
                {
                    ReportColumnInfo entry = new ReportColumnInfo();
                    entry.ColumnId = reader.ReadInt32();
                    entry.Title = ReadString(reader);
                    entry.Order = reader.ReadInt32();
                    entry.ColumnTypeValue = reader.ReadInt32();
                    entry.IsHidden = reader.ReadBoolean();
                    entry.IsSummed = reader.ReadBoolean();
                    // The int is cast back to the segmentation enum without checking that the
                    // value is defined.
                    entry.Segmentation = (TortaRo.Common.ReportColumnSegmentationType)reader.ReadInt32();
                    definition.Entries[i] = entry;
                }
            }
        }

        // These are read in exactly the sequence WriteDefinition wrote them; swapping two lines
        // would give each array the other's data.
        definition.Indexes = ReadIntArray(reader);
        definition.Offsets = ReadIntArray(reader);
        definition.Lengths = ReadIntArray(reader);
        definition.Widths = ReadIntArray(reader);
        definition.Heights = ReadIntArray(reader);
        definition.Flags = ReadIntArray(reader);
        definition.Marks = ReadIntArray(reader);
        definition.Orders = ReadIntArray(reader);
        definition.Sizes = ReadIntArray(reader);
        definition.Counts = ReadIntArray(reader);
        definition.Keys = ReadIntArray(reader);
        definition.Groups = ReadIntArray(reader);
        definition.Tags = ReadIntArray(reader);
        definition.Weights = ReadIntArray(reader);

        // Enum values are restored by casting, as in WriteDefinition, with no range check.
        definition.PrimaryLevel = (SelectionMode2)reader.ReadInt32();
        definition.SecondaryLevel = (SelectionMode2)reader.ReadInt32();
        definition.Status = (SelectionMode)reader.ReadInt32();
        definition.Mode = (TotalMode)reader.ReadInt32();
        definition.IsEnabled = reader.ReadBoolean();
        return definition;
    }

    /// <summary>
    /// Each present Listing writes its Detail as a group id first, then Serial, and then its
    /// strings, nullable int and Enabled flag. The layout must mirror ReadListings exactly.
    /// </summary>
    private static void WriteListings(BinaryWriter writer, ObjectRegistry<GroupNode> groupNodes, Listing[] items)
    {
        if (items == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(items.Length);
        for (int i = 0; i < items.Length; i++)
        {
            Listing item = items[i];
            if (item == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                // Detail is numbered in the same group registry used by Sections and the GroupNode
                // bodies.
                writer.Write(groupNodes.GetOrAssignId(item.Detail));
                writer.Write(item.Serial);
                WriteString(writer, item.Title);
                WriteNullableInt(writer, item.ParentId);
                WriteString(writer, item.Code);
                WriteString(writer, item.Label);
                WriteString(writer, item.Note);
                WriteString(writer, item.Reference);
                WriteString(writer, item.Comment);
                writer.Write(item.Enabled);
            }
        }
    }

    /// <summary>
    /// Rebuilds Listings in the same slot sequence; a 0 flag byte leaves that slot null.
    /// </summary>
    private static Listing[] ReadListings(BinaryReader reader, ItemCache<GroupNode> groupNodes)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        Listing[] items = new Listing[count];
        for (int i = 0; i < count; i++)
        {
            if (reader.ReadByte() == 0)
            {
                items[i] = null;
            }
            else
            {
                Listing item = new Listing();
                // Detail may be an empty placeholder here, and its fields are filled once the
                // GroupNode body loop reaches its key.
                item.Detail = groupNodes.GetOrCreate(reader.ReadInt32());
                item.Serial = reader.ReadInt32();
                item.Title = ReadString(reader);
                item.ParentId = ReadNullableInt(reader);
                item.Code = ReadString(reader);
                item.Label = ReadString(reader);
                item.Note = ReadString(reader);
                item.Reference = ReadString(reader);
                item.Comment = ReadString(reader);
                item.Enabled = reader.ReadBoolean();
                items[i] = item;
            }
        }

        return items;
    }

    /// <summary>
    /// Each present PageRecord writes its owner as a category id, then number, title, parentNumber,
    /// category, summary, isHidden and note, in that sequence.
    /// </summary>
    private static void WritePageRecords(BinaryWriter writer, ObjectRegistry<CategoryNode> categoryNodes, PageRecord[] records)
    {
        if (records == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(records.Length);
        for (int i = 0; i < records.Length; i++)
        {
            PageRecord record = records[i];
            if (record == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(categoryNodes.GetOrAssignId(record.owner));
                writer.Write(record.number);
                WriteString(writer, record.title);
                WriteNullableInt(writer, record.parentNumber);
                WriteString(writer, record.category);
                WriteString(writer, record.summary);
                writer.Write(record.isHidden);
                WriteString(writer, record.note);
            }
        }
    }

    /// <summary>
    /// Mirrors WritePageRecords. owner resolves through categoryNodes and is filled later by the
    /// CategoryNode loop.
    /// </summary>
    private static PageRecord[] ReadPageRecords(BinaryReader reader, ItemCache<CategoryNode> categoryNodes)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        PageRecord[] records = new PageRecord[count];
        for (int i = 0; i < count; i++)
        {
            if (reader.ReadByte() == 0)
            {
                records[i] = null;
            }
            else
            {
                PageRecord record = new PageRecord();
                record.owner = categoryNodes.GetOrCreate(reader.ReadInt32());
                record.number = reader.ReadInt32();
                record.title = ReadString(reader);
                record.parentNumber = ReadNullableInt(reader);
                record.category = ReadString(reader);
                record.summary = ReadString(reader);
                record.isHidden = reader.ReadBoolean();
                record.note = ReadString(reader);
                records[i] = record;
            }
        }

        return records;
    }

    /// <summary>
    /// Each present TableDefinition3 writes the columns reference as a CategoryNode3 id, followed
    /// by three ints (order, width and level) between its strings and a trailing isHidden bool.
    /// </summary>
    private static void WriteTableDefinitions(BinaryWriter writer, ObjectRegistry<CategoryNode3> categoryNodes3, TableDefinition3[] tables)
    {
        if (tables == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(tables.Length);
        for (int i = 0; i < tables.Length; i++)
        {
            TableDefinition3 table = tables[i];
            if (table == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(categoryNodes3.GetOrAssignId(table.columns));
                writer.Write(table.id);
                WriteString(writer, table.name);
                WriteNullableInt(writer, table.parentId);
                WriteString(writer, table.type);
                writer.Write(table.order);
                writer.Write(table.width);
                writer.Write(table.level);
                WriteString(writer, table.caption);
                WriteString(writer, table.format);
                WriteString(writer, table.prefix);
                WriteString(writer, table.suffix);
                WriteString(writer, table.alias);
                WriteString(writer, table.expression);
                writer.Write(table.isHidden);
            }
        }
    }

    /// <summary>
    /// Mirrors WriteTableDefinitions; columns resolves through categoryNodes3 and may be incomplete
    /// until that node's body is read.
    /// </summary>
    private static TableDefinition3[] ReadTableDefinitions(BinaryReader reader, ItemCache<CategoryNode3> categoryNodes3)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        TableDefinition3[] tables = new TableDefinition3[count];
        for (int i = 0; i < count; i++)
        {
            if (reader.ReadByte() == 0)
            {
                tables[i] = null;
            }
            else
            {
                TableDefinition3 table = new TableDefinition3();
                table.columns = categoryNodes3.GetOrCreate(reader.ReadInt32());
                table.id = reader.ReadInt32();
                table.name = ReadString(reader);
                table.parentId = ReadNullableInt(reader);
                table.type = ReadString(reader);
                table.order = reader.ReadInt32();
                table.width = reader.ReadInt32();
                table.level = reader.ReadInt32();
                table.caption = ReadString(reader);
                table.format = ReadString(reader);
                table.prefix = ReadString(reader);
                table.suffix = ReadString(reader);
                table.alias = ReadString(reader);
                table.expression = ReadString(reader);
                table.isHidden = reader.ReadBoolean();
                tables[i] = table;
            }
        }

        return tables;
    }

    /// <summary>
    /// Each present AccountChoice writes the node reference as a navigation id, then id, name,
    /// nullable groupId, eleven more strings, and finally inHolding and isHidden.
    /// </summary>
    private static void WriteAccountChoices(BinaryWriter writer, ObjectRegistry<NavigationNode> navigationNodes, AccountChoice[] choices)
    {
        if (choices == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(choices.Length);
        for (int i = 0; i < choices.Length; i++)
        {
            AccountChoice choice = choices[i];
            if (choice == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(navigationNodes.GetOrAssignId(choice.node));
                writer.Write(choice.id);
                WriteString(writer, choice.name);
                WriteNullableInt(writer, choice.groupId);
                WriteString(writer, choice.groupName);
                WriteString(writer, choice.fullName);
                WriteString(writer, choice.inn);
                WriteString(writer, choice.kpp);
                WriteString(writer, choice.address);
                WriteString(writer, choice.bank);
                WriteString(writer, choice.bik);
                WriteString(writer, choice.settlementAccount);
                WriteString(writer, choice.correspondentAccount);
                WriteString(writer, choice.comment);
                WriteString(writer, choice.code);
                writer.Write(choice.inHolding);
                writer.Write(choice.isHidden);
            }
        }
    }

    /// <summary>
    /// Reads the AccountChoice fields in the writer's sequence; node resolves through
    /// navigationNodes.
    /// </summary>
    private static AccountChoice[] ReadAccountChoices(BinaryReader reader, ItemCache<NavigationNode> navigationNodes)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        AccountChoice[] choices = new AccountChoice[count];
        for (int i = 0; i < count; i++)
        {
            if (reader.ReadByte() == 0)
            {
                choices[i] = null;
            }
            else
            {
                AccountChoice choice = new AccountChoice();
                choice.node = navigationNodes.GetOrCreate(reader.ReadInt32());
                choice.id = reader.ReadInt32();
                choice.name = ReadString(reader);
                choice.groupId = ReadNullableInt(reader);
                choice.groupName = ReadString(reader);
                choice.fullName = ReadString(reader);
                choice.inn = ReadString(reader);
                choice.kpp = ReadString(reader);
                choice.address = ReadString(reader);
                choice.bank = ReadString(reader);
                choice.bik = ReadString(reader);
                choice.settlementAccount = ReadString(reader);
                choice.correspondentAccount = ReadString(reader);
                choice.comment = ReadString(reader);
                choice.code = ReadString(reader);
                choice.inHolding = reader.ReadBoolean();
                choice.isHidden = reader.ReadBoolean();
                choices[i] = choice;
            }
        }

        return choices;
    }

    /// <summary>
    /// Each present ReportRow writes its Owner as a tree id, and carries two nullable ints,
    /// ParentId and Sequence, each with its own flag byte.
    /// </summary>
    private static void WriteReportRows(BinaryWriter writer, ObjectRegistry<TreeNode2> treeNodes, ReportRow[] rows)
    {
        if (rows == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(rows.Length);
        for (int i = 0; i < rows.Length; i++)
        {
            ReportRow row = rows[i];
            if (row == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(treeNodes.GetOrAssignId(row.Owner));
                writer.Write(row.Id);
                WriteString(writer, row.Title);
                WriteNullableInt(writer, row.ParentId);
                WriteString(writer, row.Summary);
                WriteNullableInt(writer, row.Sequence);
                WriteString(writer, row.Caption);
                WriteString(writer, row.Path);
                WriteString(writer, row.Notes);
                writer.Write(row.IsHidden);
            }
        }
    }

    /// <summary>
    /// Mirrors WriteReportRows. Owner resolves through treeNodes, and the two nullable ints are
    /// read in their write positions.
    /// </summary>
    private static ReportRow[] ReadReportRows(BinaryReader reader, ItemCache<TreeNode2> treeNodes)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        ReportRow[] rows = new ReportRow[count];
        for (int i = 0; i < count; i++)
        {
            if (reader.ReadByte() == 0)
            {
                rows[i] = null;
            }
            else
            {
                ReportRow row = new ReportRow();
                row.Owner = treeNodes.GetOrCreate(reader.ReadInt32());
                row.Id = reader.ReadInt32();
                row.Title = ReadString(reader);
                row.ParentId = ReadNullableInt(reader);
                row.Summary = ReadString(reader);
                row.Sequence = ReadNullableInt(reader);
                row.Caption = ReadString(reader);
                row.Path = ReadString(reader);
                row.Notes = ReadString(reader);
                row.IsHidden = reader.ReadBoolean();
                rows[i] = row;
            }
        }

        return rows;
    }

    /// <summary>
    /// Each present ItemDetails writes its Content as a report-node id. Its bools sit in two
    /// places, Enabled after Note and Hidden at the very end, and the reader must match both
    /// positions.
    /// </summary>
    private static void WriteItemDetails(BinaryWriter writer, ObjectRegistry<ReportNode> reportNodes, ItemDetails[] details)
    {
        if (details == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(details.Length);
        for (int i = 0; i < details.Length; i++)
        {
            ItemDetails detail = details[i];
            if (detail == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(reportNodes.GetOrAssignId(detail.Content));
                writer.Write(detail.Number);
                WriteString(writer, detail.Label);
                WriteNullableInt(writer, detail.Ordinal);
                WriteString(writer, detail.Source);
                WriteString(writer, detail.Target);
                WriteString(writer, detail.Note);
                writer.Write(detail.Enabled);
                WriteString(writer, detail.Prefix);
                WriteString(writer, detail.Suffix);
                WriteString(writer, detail.Tag);
                WriteString(writer, detail.Comment);
                writer.Write(detail.Hidden);
            }
        }
    }

    /// <summary>
    /// Mirrors WriteItemDetails; Content resolves through reportNodes and is filled when the
    /// ReportNode loop reaches its key.
    /// </summary>
    private static ItemDetails[] ReadItemDetails(BinaryReader reader, ItemCache<ReportNode> reportNodes)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        ItemDetails[] details = new ItemDetails[count];
        for (int i = 0; i < count; i++)
        {
            if (reader.ReadByte() == 0)
            {
                details[i] = null;
            }
            else
            {
                ItemDetails detail = new ItemDetails();
                detail.Content = reportNodes.GetOrCreate(reader.ReadInt32());
                detail.Number = reader.ReadInt32();
                detail.Label = ReadString(reader);
                detail.Ordinal = ReadNullableInt(reader);
                detail.Source = ReadString(reader);
                detail.Target = ReadString(reader);
                detail.Note = ReadString(reader);
                detail.Enabled = reader.ReadBoolean();
                detail.Prefix = ReadString(reader);
                detail.Suffix = ReadString(reader);
                detail.Tag = ReadString(reader);
                detail.Comment = ReadString(reader);
                detail.Hidden = reader.ReadBoolean();
                details[i] = detail;
            }
        }

        return details;
    }

    /// <summary>
    /// The owner folder is stored as an id in the Folder registry. This is the same registry that
    /// Joins, Hierarchies and the nested Columns inside Folder bodies use.
    /// </summary>
    private static void WriteColumnDefinitions(BinaryWriter writer, ObjectRegistry<Folder> folders, ColumnDefinition[] columns)
    {
        // Unlike the other record writers, a present column ends with a string (notes) and has no
        // trailing bool.
        if (columns == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(columns.Length);
        for (int i = 0; i < columns.Length; i++)
        {
            ColumnDefinition column = columns[i];
            if (column == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(folders.GetOrAssignId(column.Owner));
                writer.Write(column.id);
                WriteString(writer, column.name);
                WriteNullableInt(writer, column.folderId);
                WriteString(writer, column.folderName);
                WriteString(writer, column.descriptionValue);
                WriteString(writer, column.notes);
            }
        }
    }

    /// <summary>
    /// Mirrors WriteColumnDefinitions. Owner resolves through the folders cache and is completed by
    /// the Folder body loop in ReadFrom.
    /// </summary>
    private static ColumnDefinition[] ReadColumnDefinitions(BinaryReader reader, ItemCache<Folder> folders)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }

        ColumnDefinition[] columns = new ColumnDefinition[count];
        for (int i = 0; i < count; i++)
        {
            if (reader.ReadByte() == 0)
            {
                columns[i] = null;
            }
            else
            {
                ColumnDefinition column = new ColumnDefinition();
                column.Owner = folders.GetOrCreate(reader.ReadInt32());
                column.id = reader.ReadInt32();
                column.name = ReadString(reader);
                column.folderId = ReadNullableInt(reader);
                column.folderName = ReadString(reader);
                column.descriptionValue = ReadString(reader);
                column.notes = ReadString(reader);
                columns[i] = column;
            }
        }

        return columns;
    }
}
