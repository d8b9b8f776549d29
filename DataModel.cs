/*
 * Holds a table-shaped model (column records, ranges, item definitions, category and report node
 * trees, weights, member details and scalar settings) and converts it to and from a flat binary
 * stream. Save writes every field in a fixed order and then the bodies of the CategoryNode3 and
 * ReportNode objects it referred to. ReadFields reads the same sequence back, so any change to one
 * method has to be made to the other byte for byte. Object references are written as integer ids:
 * two registries assign them on write and two matching caches resolve them on read, one pair for
 * CategoryNode3 and one for ReportNode. Load is the reading entry point and builds an empty
 * instance before filling it from the stream.
 */
using System;

/// <summary>
/// Aplikačni razred, ki predstavlja tabelo.
/// </summary>
internal sealed class DataModel : ItemBase {
    /// <summary>
    /// Starts true, so an instance made with the parameterless constructor reports visible until
    /// ReadFields or the full constructor sets it. In the stream it comes after Threshold, not in
    /// declaration order.
    /// </summary>
    private bool IsVisible = true;

    /// <summary>
    /// Column records. Content also returns this array. It is the first block in the stream, and
    /// each record's date is written as three ints.
    /// </summary>
    internal ItemRecord2[] Columns;

    /// <summary>
    /// Pairs of Minimum and Maximum ints, serialized right after Columns.
    /// </summary>
    internal RangeKey[] Ranges;

    /// <summary>
    /// Each item refers to a CategoryNode3 through its columns field. That reference is written as
    /// an id from the same registry that Nodes uses.
    /// </summary>
    internal TableDefinition3[] Items;

    /// <summary>
    /// Stored in the stream only as ids. The node bodies follow at the end of the stream, after
    /// Description.
    /// </summary>
    internal CategoryNode3[] Nodes;

    internal bool IsFiltered;

    /// <summary>
    /// Written and read as a 16-byte decimal between IsFiltered and IsVisible.
    /// </summary>
    internal decimal Threshold;

    internal string Title;

    internal bool HasHeader;

    /// <summary>
    /// Written inline as one optional record, not by id, so each model has its own copy of these
    /// values in the stream.
    /// </summary>
    internal ConfigurationRecord Options;

    internal int Revision;

    internal string Label;

    /// <summary>
    /// Pairs of an int Id and a decimal Amount, serialized after Label.
    /// </summary>
    internal AmountRecord[] Weights;

    /// <summary>
    /// Like Nodes, written only as ids. The ReportNode bodies come last in the stream, after all
    /// CategoryNode3 bodies.
    /// </summary>
    internal ReportNode[] Groups;

    /// <summary>
    /// Each member's Content refers to a ReportNode and shares one id numbering with Groups.
    /// </summary>
    internal ItemDetails[] Members;

    /// <summary>
    /// Leaves the fields declared here at their defaults: IsVisible true and the rest null, zero or
    /// false. Load uses this constructor and relies on ReadFields to fill every field afterwards.
    /// </summary>
    public DataModel() {
    }

    /// <summary>
    /// mode and description go to ItemBase and return in the stream as Mode2 and Description, right
    /// after Members. The arrays and Options are stored as the given references and are not copied,
    /// so later changes the caller makes to them show up in this model and in what Save writes.
    /// </summary>
    public DataModel(ResultCode mode, string description, bool isVisible,
            string title, ItemRecord2[] columns, TableDefinition3[] items,
            CategoryNode3[] nodes, bool isFiltered, RangeKey[] ranges,
            decimal threshold, bool hasHeader, ConfigurationRecord options,
            int revision, string label, AmountRecord[] weights,
            ReportNode[] groups, ItemDetails[] members)
            : base(mode, description) {
        // isVisible replaces the true default. Every other argument is stored one to one in the
        // field of the same meaning.
        this.IsVisible = isVisible;
        this.Title = title;
        this.Columns = columns;
        this.Items = items;
        this.Nodes = nodes;
        this.IsFiltered = isFiltered;
        this.Ranges = ranges;
        this.Threshold = threshold;
        this.HasHeader = hasHeader;
        this.Options = options;
        this.Revision = revision;
        this.Label = label;
        this.Weights = weights;
        this.Groups = groups;
        this.Members = members;
    }

    public bool GetIsVisible() {
        // The getters return the stored values directly, so a null array read from a -1 count
        // comes back as null and is not turned into an empty array.
        return this.IsVisible;
    }

    public string GetTitle() {
        return this.Title;
    }

    public int GetRevision() {
        return this.Revision;
    }

    public string GetLabel() {
        return this.Label;
    }

    public ConfigurationRecord GetOptions() {
        return this.Options;
    }

    /// <summary>
    /// Returns the live array, so changing its elements changes this model and the next Save
    /// output.
    /// </summary>
    public ItemRecord2[] GetColumns() {
        return this.Columns;
    }

    public RangeKey[] GetRanges() {
        return this.Ranges;
    }

    public override object Content {
        get {
            // Only the column records are exposed as the generic content. The other arrays are
            // reachable only through their own getters.
            return this.Columns;
        }
    }

    public decimal GetThreshold() {
        return this.Threshold;
    }

    /// <summary>
    /// Vrsta razreda.
    /// </summary>
    /// <returns>Vrednost iz seznama možnih oštevilčenih vrednosti.</returns>
    public override ViewMode2 Cardinality {
        get {
            // Fixed for this class: every DataModel reports the Table kind, whatever its contents.
            return ViewMode2.Table;
        }
    }

    public TableDefinition3[] GetItems() {
        return this.Items;
    }

    public CategoryNode3[] GetNodes() {
        return this.Nodes;
    }

    public bool GetIsFiltered() {
        return this.IsFiltered;
    }

    public bool GetHasHeader() {
        return this.HasHeader;
    }

    public AmountRecord[] GetWeights() {
        return this.Weights;
    }

    public ReportNode[] GetGroups() {
        return this.Groups;
    }

    public ItemDetails[] GetMembers() {
        return this.Members;
    }

    /// <summary>
    /// Zapiše instanco v pretok.
    /// </summary>
    /// <param name="writer">Vhodno-izhodni pretok.</param>
    public void Save(System.IO.BinaryWriter writer) {
        // Registries turn object references into integer ids: this one covers CategoryNode3
        // objects reached through Items, Nodes and node links, and the next covers ReportNode
        // objects reached through Groups, Members and group links. Both are created per call, so
        // ids are numbered per stream and each stream needs its own caches when read.
        ObjectRegistry<CategoryNode3> nodeRegistry = new ObjectRegistry<CategoryNode3>();
        ObjectRegistry<ReportNode> groupRegistry = new ObjectRegistry<ReportNode>();

        // Arrays start with an int length, and -1 stands for a null array. An empty array writes 0
        // and no elements. Each element then starts with a presence byte, 0 for null and 1 for a
        // value. Example: a Columns array of [null, c] writes int 2, byte 0, byte 1 and then c's
        // fields.
        if (this.Columns == null) {
            writer.Write(-1);
        } else {
            writer.Write(this.Columns.Length);
            for (int i = 0; i < this.Columns.Length; i++) {
                if (this.Columns[i] == null) {
                    writer.Write(System.Convert.ToByte(0));
                } else {
                    writer.Write(System.Convert.ToByte(1));
                    // number and version are two plain ints in this order, with no marker bytes.
                    writer.Write(this.Columns[i].number);
                    writer.Write(this.Columns[i].version);
                    // Only the calendar date is kept, as three ints for year, month and day. Any
                    // time of day in timestamp is dropped, and the reader rebuilds the value at
                    // midnight.
                    writer.Write(this.Columns[i].timestamp.Year);
                    writer.Write(this.Columns[i].timestamp.Month);
                    writer.Write(this.Columns[i].timestamp.Day);
                    // Nullable ints use a marker byte first: 1 followed by the int when a value is
                    // present, or just 0 otherwise. Example: a limit of 5 writes byte 01 and then
                    // the four bytes of 5, while a missing limit writes the single byte 00.
                    if (this.Columns[i].limit.HasValue) {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Columns[i].limit.Value);
                    } else {
                        writer.Write(System.Convert.ToByte(0));
                    }
                    // Strings need a presence byte because BinaryWriter.Write(string) rejects
                    // null. A non-null string, even an empty one, writes 1 and then BinaryWriter's
                    // length-prefixed text.
                    if (this.Columns[i].name == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Columns[i].name);
                    }
                    // amount and balance use BinaryWriter's fixed 16-byte decimal form.
                    writer.Write(this.Columns[i].amount);
                    writer.Write(this.Columns[i].balance);
                    if (this.Columns[i].label == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Columns[i].label);
                    }
                    if (this.Columns[i].reference == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Columns[i].reference);
                    }
                    if (this.Columns[i].status == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Columns[i].status);
                    }
                    // groupId follows the nullable-int pattern: marker byte, then the int only
                    // when present.
                    if (this.Columns[i].groupId.HasValue) {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Columns[i].groupId.Value);
                    } else {
                        writer.Write(System.Convert.ToByte(0));
                    }
                    if (this.Columns[i].key == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Columns[i].key);
                    }
                    // count sits between key and kind, and the reader expects it at exactly this
                    // position.
                    writer.Write(this.Columns[i].count);
                    if (this.Columns[i].kind == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Columns[i].kind);
                    }
                }
            }
        }

        // Ranges carry no strings or nullables, so each present element takes nine bytes: the
        // presence byte plus two ints.
        if (this.Ranges == null) {
            writer.Write(-1);
        } else {
            writer.Write(this.Ranges.Length);
            for (int i = 0; i < this.Ranges.Length; i++) {
                if (this.Ranges[i] == null) {
                    writer.Write(System.Convert.ToByte(0));
                } else {
                    writer.Write(System.Convert.ToByte(1));
                    writer.Write(this.Ranges[i].Minimum);
                    writer.Write(this.Ranges[i].Maximum);
                }
            }
        }

        if (this.Items == null) {
            writer.Write(-1);
        } else {
            writer.Write(this.Items.Length);
            for (int i = 0; i < this.Items.Length; i++) {
                if (this.Items[i] == null) {
                    writer.Write(System.Convert.ToByte(0));
                } else {
                    writer.Write(System.Convert.ToByte(1));
                    // An item's columns field holds a CategoryNode3, which is replaced here by its
                    // registry id with no presence byte. The node's own fields are written later
                    // in the trailing node section. Items and Nodes share this registry, so their
                    // ids form one numbering, and the reader mirrors that with one cache.
                    writer.Write(nodeRegistry.GetOrAssignId(this.Items[i].columns));
                    // id is a plain int that belongs to the item itself. It is separate from the
                    // registry id written just before it.
                    writer.Write(this.Items[i].id);
                    if (this.Items[i].name == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].name);
                    }
                    // parentId is stored as data and is not resolved through the registry, unlike
                    // the columns reference above.
                    if (this.Items[i].parentId.HasValue) {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].parentId.Value);
                    } else {
                        writer.Write(System.Convert.ToByte(0));
                    }
                    if (this.Items[i].type == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].type);
                    }
                    // width, level and order are three consecutive ints with no markers.
                    writer.Write(this.Items[i].width);
                    writer.Write(this.Items[i].level);
                    writer.Write(this.Items[i].order);
                    if (this.Items[i].caption == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].caption);
                    }
                    if (this.Items[i].format == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].format);
                    }
                    if (this.Items[i].prefix == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].prefix);
                    }
                    if (this.Items[i].suffix == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].suffix);
                    }
                    if (this.Items[i].alias == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].alias);
                    }
                    if (this.Items[i].expression == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Items[i].expression);
                    }
                    // isHidden ends the item record. The same field layout is repeated for items
                    // nested in a node's ItemArray further down, and both copies must match
                    // ReadFields.
                    writer.Write(this.Items[i].isHidden);
                }
            }
        }

        // Nodes writes only ids, with no per-element presence byte, so every element goes through
        // the registry. The bodies are emitted after Description.
        if (this.Nodes == null) {
            writer.Write(-1);
        } else {
            writer.Write(this.Nodes.Length);
            for (int i = 0; i < this.Nodes.Length; i++) {
                writer.Write(nodeRegistry.GetOrAssignId(this.Nodes[i]));
            }
        }

        // Scalar fields follow in a fixed order that ReadFields reproduces: IsFiltered, Threshold,
        // IsVisible, Title, HasHeader, Options, Revision, Label.
        writer.Write(this.IsFiltered);

        writer.Write(this.Threshold);

        writer.Write(this.IsVisible);

        if (this.Title == null) {
            writer.Write(System.Convert.ToByte(0));
        } else {
            writer.Write(System.Convert.ToByte(1));
            writer.Write(this.Title);
        }

        writer.Write(this.HasHeader);

        // Options is one optional inline record: a presence byte, then Enabled, Caption, Rank,
        // Note, Limit, Tag and Description, using the same null markers as the rest of the stream.
        if (this.Options == null) {
            writer.Write(System.Convert.ToByte(0));
        } else {
            writer.Write(System.Convert.ToByte(1));

            writer.Write(this.Options.Enabled);
            if (this.Options.Caption == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(this.Options.Caption);
            }
            // Rank is a plain int between the Caption and Note markers.
            writer.Write(this.Options.Rank);
            if (this.Options.Note == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(this.Options.Note);
            }
            if (this.Options.Limit.HasValue) {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(this.Options.Limit.Value);
            } else {
                writer.Write(System.Convert.ToByte(0));
            }
            if (this.Options.Tag == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(this.Options.Tag);
            }
            if (this.Options.Description == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(this.Options.Description);
            }
        }

        // Revision is a plain int, and Label follows with its presence byte.
        writer.Write(Revision);

        if (this.Label == null) {
            writer.Write(System.Convert.ToByte(0));
        } else {
            writer.Write(System.Convert.ToByte(1));
            writer.Write(this.Label);
        }

        // Each present Weights element takes 21 bytes: a presence byte, a 4-byte Id and a 16-byte
        // Amount.
        if (Weights == null) {
            writer.Write(-1);
        } else {
            writer.Write(Weights.Length);
            for (int i = 0; i < Weights.Length; i++) {
                if (Weights[i] == null) {
                    writer.Write(System.Convert.ToByte(0));
                } else {
                    writer.Write(System.Convert.ToByte(1));
                    writer.Write(Weights[i].Id);
                    writer.Write(Weights[i].Amount);
                }
            }
        }

        // Groups are written as ids from the ReportNode registry, which is separate from the node
        // registry. A ReportNode id and a CategoryNode3 id can therefore have the same number
        // without referring to the same object.
        if (Groups == null) {
            writer.Write(-1);
        } else {
            writer.Write(Groups.Length);
            for (int i = 0; i < Groups.Length; i++) {
                writer.Write(groupRegistry.GetOrAssignId(Groups[i]));
            }
        }

        if (Members == null) {
            writer.Write(-1);
        } else {
            writer.Write(Members.Length);
            for (int i = 0; i < Members.Length; i++) {
                if (this.Members[i] == null) {
                    writer.Write(System.Convert.ToByte(0));
                } else {
                    writer.Write(System.Convert.ToByte(1));
                    // A member's Content is a ReportNode. It shares the group registry with
                    // Groups, so its id and the Groups ids come from one numbering.
                    writer.Write(groupRegistry.GetOrAssignId(this.Members[i].Content));
                    // Number is a plain int of the member. The id written before it is the only
                    // link to another object.
                    writer.Write(this.Members[i].Number);
                    if (this.Members[i].Label == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Label);
                    }
                    if (this.Members[i].Ordinal.HasValue) {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Ordinal.Value);
                    } else {
                        writer.Write(System.Convert.ToByte(0));
                    }
                    if (this.Members[i].Source == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Source);
                    }
                    if (this.Members[i].Target == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Target);
                    }
                    if (this.Members[i].Note == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Note);
                    }
                    // Enabled sits between Note and Prefix in the member layout. The group
                    // ItemArray entries below repeat this layout exactly.
                    writer.Write(this.Members[i].Enabled);
                    if (this.Members[i].Prefix == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Prefix);
                    }
                    if (this.Members[i].Suffix == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Suffix);
                    }
                    if (this.Members[i].Tag == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Tag);
                    }
                    if (this.Members[i].Comment == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(this.Members[i].Comment);
                    }
                    // Hidden ends the member record. Nothing follows for this element.
                    writer.Write(this.Members[i].Hidden);
                }
            }
        }

        // The ItemBase part (mode as an int, then the optional description) comes after all table
        // fields and before the node bodies.
        writer.Write((int)this.Mode2);
        if (this.Description == null) {
            writer.Write(System.Convert.ToByte(0));
        } else {
            writer.Write(System.Convert.ToByte(1));
            writer.Write(this.Description);
        }
        // Drains the node registry. Each dequeued node writes its parent id, its child ids and its
        // items, then Id, Name, SequenceNo, Title, Note and IsEnabled. The condition is tested
        // again after each node, so anything queued while a node's links are written is drained in
        // the same loop. ReadFields reads exactly one record per key from 1 up to its highest key,
        // so these records must come out in that id order.
        while (!nodeRegistry.HasNoPending()) {
            CategoryNode3 node;
            node = nodeRegistry.DequeuePending();
            // The parent is written as an id rather than a nested record. Links that point upward
            // or across the tree then need no recursion.
            writer.Write(nodeRegistry.GetOrAssignId(node.ParentNode));
            // Child lists use the same -1-for-null length prefix as top-level arrays, followed by
            // one id per child and no presence bytes.
            if (node.ChildNodes == null) {
                writer.Write(-1);
            } else {
                writer.Write(node.ChildNodes.Length);
                for (int i = 0; i < node.ChildNodes.Length;
                        i++) {
                    writer.Write(nodeRegistry.GetOrAssignId(
                        node.ChildNodes[i]));
                }
            }
            // Items owned by a node use the item layout from Items. That includes the id of each
            // item's columns node, taken from this same registry.
            if (node.ItemArray == null) {
                writer.Write(-1);
            } else {
                writer.Write(node.ItemArray.Length);
                for (int i = 0; i < node.ItemArray.Length;
                        i++) {
                    if (node.ItemArray[i] == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        writer.Write(nodeRegistry.GetOrAssignId(
                            node.ItemArray[i].columns));
                        writer.Write(node.ItemArray[i].id);
                        if (node.ItemArray[i].name == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].name);
                        }
                        if (node.ItemArray[i].parentId.HasValue) {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].parentId.Value);
                        } else {
                            writer.Write(System.Convert.ToByte(0));
                        }
                        if (node.ItemArray[i].type == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].type);
                        }
                        writer.Write(node.ItemArray[i].width);
                        writer.Write(node.ItemArray[i].level);
                        writer.Write(node.ItemArray[i].order);
                        if (node.ItemArray[i].caption == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].caption);
                        }
                        if (node.ItemArray[i].format == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].format);
                        }
                        if (node.ItemArray[i].prefix == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].prefix);
                        }
                        if (node.ItemArray[i].suffix == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].suffix);
                        }
                        if (node.ItemArray[i].alias == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].alias);
                        }
                        if (node.ItemArray[i].expression == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(node.ItemArray[i].expression);
                        }
                        writer.Write(node.ItemArray[i].isHidden);
                    }
                }
            }
            // Node trailer order is Id, Name, SequenceNo, Title, Note and then IsEnabled. The
            // group trailer below puts IsEnabled before Note, and the reader follows each order.
            writer.Write(node.Id);
            if (node.Name == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(node.Name);
            }
            // SequenceNo uses the nullable-int marker pattern.
            if (node.SequenceNo.HasValue) {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(node.SequenceNo.Value);
            } else {
                writer.Write(System.Convert.ToByte(0));
            }
            if (node.Title == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(node.Title);
            }
            if (node.Note == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(node.Note);
            }
            writer.Write(node.IsEnabled);
        }

        // The same draining scheme for ReportNode objects runs only after every CategoryNode3
        // record is written, which is the order in which ReadFields reads the two sections.
        while (!groupRegistry.HasNoPending()) {
            ReportNode group;
            group = groupRegistry.DequeuePending();
            // The group parent is an id from the group registry, never from the node registry.
            writer.Write(groupRegistry.GetOrAssignId(group.ParentNode));
            if (group.ChildNodes == null) {
                writer.Write(-1);
            } else {
                writer.Write(group.ChildNodes.Length);
                for (int i = 0; i < group.ChildNodes.Length;
                        i++) {
                    writer.Write(groupRegistry.GetOrAssignId(
                        group.ChildNodes[i]));
                }
            }
            // Entries owned by a group use the member layout from Members, starting with their
            // Content id.
            if (group.ItemArray == null) {
                writer.Write(-1);
            } else {
                writer.Write(group.ItemArray.Length);
                for (int i = 0; i < group.ItemArray.Length;
                        i++) {
                    if (group.ItemArray[i] == null) {
                        writer.Write(System.Convert.ToByte(0));
                    } else {
                        writer.Write(System.Convert.ToByte(1));
                        // An entry's Content is another ReportNode, written as an id from the
                        // group registry.
                        writer.Write(groupRegistry.GetOrAssignId(
                            group.ItemArray[i].Content));
                        writer.Write(group.ItemArray[i].Number);
                        if (group.ItemArray[i].Label == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Label);
                        }
                        if (group.ItemArray[i].Ordinal.HasValue) {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Ordinal.Value);
                        } else {
                            writer.Write(System.Convert.ToByte(0));
                        }
                        if (group.ItemArray[i].Source == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Source);
                        }
                        if (group.ItemArray[i].Target == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Target);
                        }
                        if (group.ItemArray[i].Note == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Note);
                        }
                        writer.Write(group.ItemArray[i].Enabled);
                        if (group.ItemArray[i].Prefix == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Prefix);
                        }
                        if (group.ItemArray[i].Suffix == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Suffix);
                        }
                        if (group.ItemArray[i].Tag == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Tag);
                        }
                        if (group.ItemArray[i].Comment == null) {
                            writer.Write(System.Convert.ToByte(0));
                        } else {
                            writer.Write(System.Convert.ToByte(1));
                            writer.Write(group.ItemArray[i].Comment);
                        }
                        writer.Write(group.ItemArray[i].Hidden);
                    }
                }
            }
            // Group trailer order: Id, Name, SequenceNo, Title, IsEnabled, Note.
            writer.Write(group.Id);
            if (group.Name == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(group.Name);
            }
            if (group.SequenceNo.HasValue) {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(group.SequenceNo.Value);
            } else {
                writer.Write(System.Convert.ToByte(0));
            }
            if (group.Title == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(group.Title);
            }
            // IsEnabled comes before Note in group records, the reverse of node records. This
            // order must stay in step with ReadFields.
            writer.Write(group.IsEnabled);
            if (group.Note == null) {
                writer.Write(System.Convert.ToByte(0));
            } else {
                writer.Write(System.Convert.ToByte(1));
                writer.Write(group.Note);
            }
        }
    }

    /// <summary>
    /// Prebere instanco iz pretoka.
    /// </summary>
    /// <param name="reader">Vhodno-izhodni pretok.</param>
    /// <returns>Instanca.</returns>
    public static DataModel Load(System.IO.BinaryReader reader) {
        // Starts from an instance built with the parameterless constructor. Only the date
        // conversion is caught inside ReadFields, so any read failure propagates and no partly
        // read model is returned.
        DataModel model = new DataModel();
        model.ReadFields(reader);
        return model;
    }

    /// <summary>
    /// Prebere instanco iz pretoka.
    /// </summary>
    /// <param name="reader">Vhodno-izhodni pretok.</param>
    private void ReadFields(System.IO.BinaryReader reader) {
        // The caches mirror Save's registries. Each id read is turned into an object by
        // GetOrCreate, and that object's fields are filled later when the trailing sections reach
        // its id. Two caches keep CategoryNode3 and ReportNode ids apart, as the writer does.
        ItemCache<CategoryNode3> nodeCache = new ItemCache<CategoryNode3>();
        ItemCache<ReportNode> groupCache = new ItemCache<ReportNode>();

        {
            // Any negative count gives a null array, not only the -1 that Save writes. A count of
            // 0 gives an empty array.
            int count = reader.ReadInt32();
            if (count < 0) {
                this.Columns = null;
            } else {
                this.Columns = new ItemRecord2[count];
                for (int i = 0; i < count; i++) {
                    // A presence byte of 0 gives a null element, and any other value counts as
                    // present, although Save only writes 1.
                    if (reader.ReadByte() == 0) {
                        this.Columns[i] = null;
                    } else {
                        this.Columns[i] = new ItemRecord2();
                        // Reads number and then version, the order Save uses.
                        this.Columns[i].number = reader.ReadInt32();
                        this.Columns[i].version = reader.ReadInt32();
                        {
                            int year;
                            int month;
                            int day;
                            year = reader.ReadInt32();
                            month = reader.ReadInt32();
                            day = reader.ReadInt32();
                            // Rebuilds the date at midnight from the three ints. A combination
                            // DateTime rejects, such as month 13 or day 31 in a 30-day month,
                            // raises ArgumentOutOfRangeException, which is rethrown as IOException
                            // so a bad date surfaces like other stream errors.
                            try {
                                this.Columns[i].timestamp = new System.DateTime(
                                    year, month, day);
                            } catch (System.ArgumentOutOfRangeException) {
                                throw new System.IO.IOException();
                            }
                        }
                        // Nullable ints test for a nonzero marker and strings test for a zero
                        // marker. Both treat any nonzero byte as present.
                        if (reader.ReadByte() != 0) {
                            this.Columns[i].limit
                                = new System.Nullable<int>(reader.ReadInt32());
                        } else {
                            this.Columns[i].limit
                                = new System.Nullable<int>();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Columns[i].name = null;
                        } else {
                            this.Columns[i].name = reader.ReadString();
                        }
                        // Reads the two 16-byte decimals in the order Save wrote them.
                        this.Columns[i].amount = reader.ReadDecimal();
                        this.Columns[i].balance = reader.ReadDecimal();
                        if (reader.ReadByte() == 0) {
                            this.Columns[i].label = null;
                        } else {
                            this.Columns[i].label = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Columns[i].reference = null;
                        } else {
                            this.Columns[i].reference = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Columns[i].status = null;
                        } else {
                            this.Columns[i].status = reader.ReadString();
                        }
                        if (reader.ReadByte() != 0) {
                            this.Columns[i].groupId
                                = new System.Nullable<int>(reader.ReadInt32());
                        } else {
                            this.Columns[i].groupId
                                = new System.Nullable<int>();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Columns[i].key = null;
                        } else {
                            this.Columns[i].key = reader.ReadString();
                        }
                        // count is read between key and kind, the same position Save uses.
                        this.Columns[i].count = reader.ReadInt32();
                        if (reader.ReadByte() == 0) {
                            this.Columns[i].kind = null;
                        } else {
                            this.Columns[i].kind = reader.ReadString();
                        }
                    }
                }
            }
        }

        {
            int count = reader.ReadInt32();
            if (count < 0) {
                this.Ranges = null;
            } else {
                this.Ranges = new RangeKey[count];
                // Each present range is built with the parameterless constructor and given Minimum
                // and then Maximum.
                for (int i = 0; i < count; i++) {
                    if (reader.ReadByte() == 0) {
                        this.Ranges[i] = null;
                    } else {
                        this.Ranges[i] = new RangeKey();
                        this.Ranges[i].Minimum = reader.ReadInt32();
                        this.Ranges[i].Maximum = reader.ReadInt32();
                    }
                }
            }
        }

        {
            int count = reader.ReadInt32();
            if (count < 0) {
                this.Items = null;
            } else {
                this.Items = new TableDefinition3[count];
                for (int i = 0; i < count; i++) {
                    if (reader.ReadByte() == 0) {
                        this.Items[i] = null;
                    } else {
                        this.Items[i] = new TableDefinition3();
                        // Only the reference is settled here. GetOrCreate returns the object for
                        // this id, and its fields stay unread until the node section after
                        // Description reaches that id.
                        this.Items[i].columns
                            = nodeCache.GetOrCreate(reader.ReadInt32());
                        // id is the item's own int, separate from the cache id just consumed.
                        this.Items[i].id = reader.ReadInt32();
                        if (reader.ReadByte() == 0) {
                            this.Items[i].name = null;
                        } else {
                            this.Items[i].name = reader.ReadString();
                        }
                        if (reader.ReadByte() != 0) {
                            this.Items[i].parentId
                                = new System.Nullable<int>(reader.ReadInt32());
                        } else {
                            this.Items[i].parentId
                                = new System.Nullable<int>();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Items[i].type = null;
                        } else {
                            this.Items[i].type = reader.ReadString();
                        }
                        // width, level and order are read as three consecutive ints, matching the
                        // writer.
                        this.Items[i].width = reader.ReadInt32();
                        this.Items[i].level = reader.ReadInt32();
                        this.Items[i].order = reader.ReadInt32();
                        if (reader.ReadByte() == 0) {
                            this.Items[i].caption = null;
                        } else {
                            this.Items[i].caption = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Items[i].format = null;
                        } else {
                            this.Items[i].format = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Items[i].prefix = null;
                        } else {
                            this.Items[i].prefix = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Items[i].suffix = null;
                        } else {
                            this.Items[i].suffix = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Items[i].alias = null;
                        } else {
                            this.Items[i].alias = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Items[i].expression = null;
                        } else {
                            this.Items[i].expression = reader.ReadString();
                        }
                        // isHidden ends the item record, and the next element's presence byte
                        // follows.
                        this.Items[i].isHidden = reader.ReadBoolean();
                    }
                }
            }
        }

        {
            // Nodes is a plain id list, so each element is read directly as an int with no
            // presence byte, matching Save.
            int count = reader.ReadInt32();
            if (count < 0) {
                this.Nodes = null;
            } else {
                this.Nodes = new CategoryNode3[count];
                for (int i = 0; i < count; i++) {
                    this.Nodes[i]
                        = nodeCache.GetOrCreate(reader.ReadInt32());
                }
            }
        }

        // Scalars are read in the writer's order: IsFiltered, Threshold, IsVisible, Title,
        // HasHeader, Options, Revision, Label.
        this.IsFiltered = reader.ReadBoolean();

        this.Threshold = reader.ReadDecimal();

        this.IsVisible = reader.ReadBoolean();

        if (reader.ReadByte() == 0) {
            this.Title = null;
        } else {
            this.Title = reader.ReadString();
        }

        this.HasHeader = reader.ReadBoolean();

        // A zero byte leaves Options null. Otherwise a new record is filled in the writer's field
        // order.
        if (reader.ReadByte() == 0) {
            this.Options = null;
        } else {
            this.Options = new ConfigurationRecord();

            this.Options.Enabled = reader.ReadBoolean();
            if (reader.ReadByte() == 0) {
                this.Options.Caption = null;
            } else {
                this.Options.Caption = reader.ReadString();
            }
            this.Options.Rank = reader.ReadInt32();
            if (reader.ReadByte() == 0) {
                this.Options.Note = null;
            } else {
                this.Options.Note = reader.ReadString();
            }
            // Limit uses the nullable-int marker pattern.
            if (reader.ReadByte() != 0) {
                this.Options.Limit = new System.Nullable<int>(reader.ReadInt32());
            } else {
                this.Options.Limit = new System.Nullable<int>();
            }
            if (reader.ReadByte() == 0) {
                this.Options.Tag = null;
            } else {
                this.Options.Tag = reader.ReadString();
            }
            if (reader.ReadByte() == 0) {
                this.Options.Description = null;
            } else {
                this.Options.Description = reader.ReadString();
            }
        }

        this.Revision = reader.ReadInt32();

        if (reader.ReadByte() == 0) {
            this.Label = null;
        } else {
            this.Label = reader.ReadString();
        }

        {
            // Each Weights element is a presence byte, then Id and Amount.
            int count = reader.ReadInt32();
            if (count < 0) {
                this.Weights = null;
            } else {
                this.Weights = new AmountRecord[count];
                for (int i = 0; i < count; i++) {
                    if (reader.ReadByte() == 0) {
                        this.Weights[i] = null;
                    } else {
                        this.Weights[i] = new AmountRecord();
                        this.Weights[i].Id = reader.ReadInt32();
                        this.Weights[i].Amount = reader.ReadDecimal();
                    }
                }
            }
        }

        {
            // Groups resolve through the ReportNode cache, so these ids never mix with
            // CategoryNode3 ids.
            int count = reader.ReadInt32();
            if (count < 0) {
                this.Groups = null;
            } else {
                this.Groups = new ReportNode[count];
                for (int i = 0; i < count; i++) {
                    this.Groups[i]
                        = groupCache.GetOrCreate(reader.ReadInt32());
                }
            }
        }

        {
            int count = reader.ReadInt32();
            if (count < 0) {
                this.Members = null;
            } else {
                this.Members = new ItemDetails[count];
                for (int i = 0; i < count; i++) {
                    if (reader.ReadByte() == 0) {
                        this.Members[i] = null;
                    } else {
                        this.Members[i] = new ItemDetails();
                        // Content is linked by id now, and its body is read in the group section
                        // at the end.
                        this.Members[i].Content
                            = groupCache.GetOrCreate(reader.ReadInt32());
                        this.Members[i].Number = reader.ReadInt32();
                        if (reader.ReadByte() == 0) {
                            this.Members[i].Label = null;
                        } else {
                            this.Members[i].Label = reader.ReadString();
                        }
                        if (reader.ReadByte() != 0) {
                            this.Members[i].Ordinal
                                = new System.Nullable<int>(reader.ReadInt32());
                        } else {
                            this.Members[i].Ordinal
                                = new System.Nullable<int>();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Members[i].Source = null;
                        } else {
                            this.Members[i].Source = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Members[i].Target = null;
                        } else {
                            this.Members[i].Target = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Members[i].Note = null;
                        } else {
                            this.Members[i].Note = reader.ReadString();
                        }
                        // Enabled is read between Note and Prefix, the same position as in the
                        // group entries below.
                        this.Members[i].Enabled = reader.ReadBoolean();
                        if (reader.ReadByte() == 0) {
                            this.Members[i].Prefix = null;
                        } else {
                            this.Members[i].Prefix = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Members[i].Suffix = null;
                        } else {
                            this.Members[i].Suffix = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Members[i].Tag = null;
                        } else {
                            this.Members[i].Tag = reader.ReadString();
                        }
                        if (reader.ReadByte() == 0) {
                            this.Members[i].Comment = null;
                        } else {
                            this.Members[i].Comment = reader.ReadString();
                        }
                        this.Members[i].Hidden = reader.ReadBoolean();
                    }
                }
            }
        }

        // The ItemBase fields come right after Members, where Save writes them. The int is cast
        // back to ResultCode as read.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0) {
            this.Description = null;
        } else {
            this.Description = reader.ReadString();
        }
        // Fills in each cached node in ascending key order from 1, matching the writer's output
        // order. GetMaxKey is evaluated again on every pass, so the bound can rise while the loop
        // reads parents, children and items that mention further ids.
        for (int i = 1; i <= nodeCache.GetMaxKey();
                i++) {
            CategoryNode3 node;
            // The object for key i may already be referenced from Items, Nodes or earlier nodes.
            // Filling it here completes those references in place.
            node = nodeCache.GetOrCreate(i);
            // Parent, children and the items' columns nodes all resolve through this cache.
            // References to nodes already read and to nodes not yet read are therefore both linked
            // by id.
            node.ParentNode = nodeCache.GetOrCreate(reader.ReadInt32());
            {
                // Child ids follow a length prefix where a negative value means null and carry no
                // presence bytes.
                int count = reader.ReadInt32();
                if (count < 0) {
                    node.ChildNodes = null;
                } else {
                    node.ChildNodes = new CategoryNode3[count];
                    for (int k = 0; k < count; k++) {
                        node.ChildNodes[k]
                            = nodeCache.GetOrCreate(reader.ReadInt32());
                    }
                }
            }
            {
                // Items owned by the node use the same layout as the top-level Items block.
                int count = reader.ReadInt32();
                if (count < 0) {
                    node.ItemArray = null;
                } else {
                    node.ItemArray = new TableDefinition3[count];
                    for (int j = 0; j < count; j++) {
                        if (reader.ReadByte() == 0) {
                            node.ItemArray[j] = null;
                        } else {
                            node.ItemArray[j] = new TableDefinition3();
                            node.ItemArray[j].columns
                                = nodeCache.GetOrCreate(reader.ReadInt32());
                            node.ItemArray[j].id = reader.ReadInt32();
                            if (reader.ReadByte() == 0) {
                                node.ItemArray[j].name = null;
                            } else {
                                node.ItemArray[j].name = reader.ReadString();
                            }
                            if (reader.ReadByte() != 0) {
                                node.ItemArray[j].parentId
                                    = new System.Nullable<int>(
                                    reader.ReadInt32());
                            } else {
                                node.ItemArray[j].parentId
                                    = new System.Nullable<int>();
                            }
                            if (reader.ReadByte() == 0) {
                                node.ItemArray[j].type = null;
                            } else {
                                node.ItemArray[j].type = reader.ReadString();
                            }
                            node.ItemArray[j].width = reader.ReadInt32();
                            node.ItemArray[j].level = reader.ReadInt32();
                            node.ItemArray[j].order = reader.ReadInt32();
                            if (reader.ReadByte() == 0) {
                                node.ItemArray[j].caption = null;
                            } else {
                                node.ItemArray[j].caption = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                node.ItemArray[j].format = null;
                            } else {
                                node.ItemArray[j].format = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                node.ItemArray[j].prefix = null;
                            } else {
                                node.ItemArray[j].prefix = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                node.ItemArray[j].suffix = null;
                            } else {
                                node.ItemArray[j].suffix = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                node.ItemArray[j].alias = null;
                            } else {
                                node.ItemArray[j].alias = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                node.ItemArray[j].expression = null;
                            } else {
                                node.ItemArray[j].expression = reader.ReadString();
                            }
                            node.ItemArray[j].isHidden = reader.ReadBoolean();
                        }
                    }
                }
            }
            // Node trailer: Id, Name, SequenceNo, Title, Note, then IsEnabled.
            node.Id = reader.ReadInt32();
            if (reader.ReadByte() == 0) {
                node.Name = null;
            } else {
                node.Name = reader.ReadString();
            }
            if (reader.ReadByte() != 0) {
                node.SequenceNo
                    = new System.Nullable<int>(reader.ReadInt32());
            } else {
                node.SequenceNo
                    = new System.Nullable<int>();
            }
            if (reader.ReadByte() == 0) {
                node.Title = null;
            } else {
                node.Title = reader.ReadString();
            }
            if (reader.ReadByte() == 0) {
                node.Note = null;
            } else {
                node.Note = reader.ReadString();
            }
            // IsEnabled is the last node field, after Note. The group loop below reads IsEnabled
            // before Note.
            node.IsEnabled = reader.ReadBoolean();
        }

        // Group bodies are read only after all node bodies, in ascending key order from 1. The
        // bound is taken from the group cache and evaluated again on every pass.
        for (int i = 1; i <= groupCache.GetMaxKey();
                i++) {
            ReportNode group;
            group = groupCache.GetOrCreate(i);
            // The parent resolves through the group cache, never the node cache.
            group.ParentNode = groupCache.GetOrCreate(reader.ReadInt32());
            {
                int count = reader.ReadInt32();
                if (count < 0) {
                    group.ChildNodes = null;
                } else {
                    group.ChildNodes = new ReportNode[count];
                    for (int k = 0; k < count; k++) {
                        group.ChildNodes[k]
                            = groupCache.GetOrCreate(reader.ReadInt32());
                    }
                }
            }
            {
                int count = reader.ReadInt32();
                if (count < 0) {
                    group.ItemArray = null;
                } else {
                    // Entries use the member layout from Members, starting with the id of their
                    // Content group.
                    group.ItemArray = new ItemDetails[count];
                    for (int j = 0; j < count; j++) {
                        if (reader.ReadByte() == 0) {
                            group.ItemArray[j] = null;
                        } else {
                            group.ItemArray[j] = new ItemDetails();
                            // Content links to another ReportNode by id. It may point to a group
                            // whose body comes later in this loop.
                            group.ItemArray[j].Content
                                = groupCache.GetOrCreate(
                                reader.ReadInt32());
                            group.ItemArray[j].Number
                                = reader.ReadInt32();
                            if (reader.ReadByte() == 0) {
                                group.ItemArray[j].Label = null;
                            } else {
                                group.ItemArray[j].Label
                                    = reader.ReadString();
                            }
                            if (reader.ReadByte() != 0) {
                                group.ItemArray[j].Ordinal
                                    = new System.Nullable<int>(
                                    reader.ReadInt32());
                            } else {
                                group.ItemArray[j].Ordinal
                                    = new System.Nullable<int>();
                            }
                            if (reader.ReadByte() == 0) {
                                group.ItemArray[j].Source = null;
                            } else {
                                group.ItemArray[j].Source
                                    = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                group.ItemArray[j].Target = null;
                            } else {
                                group.ItemArray[j].Target
                                    = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                group.ItemArray[j].Note = null;
                            } else {
                                group.ItemArray[j].Note
                                    = reader.ReadString();
                            }
                            // Enabled is read between Note and Prefix, as for top-level members.
                            group.ItemArray[j].Enabled
                                = reader.ReadBoolean();
                            if (reader.ReadByte() == 0) {
                                group.ItemArray[j].Prefix = null;
                            } else {
                                group.ItemArray[j].Prefix
                                    = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                group.ItemArray[j].Suffix = null;
                            } else {
                                group.ItemArray[j].Suffix
                                    = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                group.ItemArray[j].Tag = null;
                            } else {
                                group.ItemArray[j].Tag
                                    = reader.ReadString();
                            }
                            if (reader.ReadByte() == 0) {
                                group.ItemArray[j].Comment = null;
                            } else {
                                group.ItemArray[j].Comment
                                    = reader.ReadString();
                            }
                            group.ItemArray[j].Hidden
                                = reader.ReadBoolean();
                        }
                    }
                }
            }
            // Group trailer: Id, Name, SequenceNo, Title, IsEnabled, then Note.
            group.Id = reader.ReadInt32();
            if (reader.ReadByte() == 0) {
                group.Name = null;
            } else {
                group.Name = reader.ReadString();
            }
            if (reader.ReadByte() != 0) {
                group.SequenceNo
                    = new System.Nullable<int>(reader.ReadInt32());
            } else {
                group.SequenceNo
                    = new System.Nullable<int>();
            }
            if (reader.ReadByte() == 0) {
                group.Title = null;
            } else {
                group.Title = reader.ReadString();
            }
            // IsEnabled comes before Note here, the reverse of the node trailer, matching Save.
            group.IsEnabled = reader.ReadBoolean();
            if (reader.ReadByte() == 0) {
                group.Note = null;
            } else {
                group.Note = reader.ReadString();
            }
        }
    }
}
