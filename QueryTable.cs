/*
 * Holds a table of CategoryNode rows and writes the whole node graph they reach, made of parents,
 * children and PageRecord details whose owner points back at a node, in a binary form without
 * nesting. Write lists the rows as ObjectRegistry ids with the result code and description, then
 * writes one record per node taken from the registry's pending queue. ReadFields turns ids back
 * into objects through an ItemCache and reads those records for keys 1 upward. A field added to a
 * node or a detail must go in at the same position in both methods.
 */
using System.IO;

internal sealed class QueryTable : ItemBase {
    internal CategoryNode[] rows;

    public QueryTable() {
    }

    public QueryTable(ResultCode code, string description, CategoryNode[] rows) : base(code, description) {
        this.rows = rows;
    }

    public override ViewMode2 Cardinality {
        get {
            return ViewMode2.Table;
        }
    }

    public override object Content {
        get {
            return rows;
        }
    }

    public override NodeBase[] Children {
        get {
            return rows;
        }
    }

    public CategoryNode[] GetRows() {
        return rows;
    }

    public void Write(BinaryWriter writer) {
        // Ids are assigned fresh for each Write call, so they only mean something within this one
        // stream.
        ObjectRegistry<CategoryNode> registry = new ObjectRegistry<CategoryNode>();
        if (rows == null) {
            writer.Write(-1);
        } else {
            // For two rows the stream starts with the count 2 and the two row ids, followed by the
            // ResultCode as an int and the description.
            writer.Write(rows.Length);
            foreach (CategoryNode row in rows) {
                writer.Write(registry.GetOrAssignId(row));
            }
        }
        writer.Write((int)Mode2);
        WriteOptionalString(writer, Description);

        // References met while writing a node, such as its parent, its children and each detail's
        // owner, are emitted as registry ids. Nodes that refer to each other therefore sit side by
        // side in this section rather than one inside another.
        while (!registry.HasNoPending()) {
            CategoryNode node = registry.DequeuePending();
            writer.Write(registry.GetOrAssignId(node.parent));
            if (node.children == null) {
                writer.Write(-1);
            } else {
                writer.Write(node.children.Length);
                foreach (CategoryNode child in node.children) {
                    writer.Write(registry.GetOrAssignId(child));
                }
            }
            if (node.details == null) {
                writer.Write(-1);
            } else {
                writer.Write(node.details.Length);
                foreach (PageRecord detail in node.details) {
                    // A null detail keeps its slot as a lone 0 byte.
                    if (detail == null) {
                        writer.Write((byte)0);
                        continue;
                    }
                    writer.Write((byte)1);
                    // A detail names its owning node by id, and the reader resolves that id
                    // through the same cache as the rows.
                    writer.Write(registry.GetOrAssignId(detail.owner));
                    writer.Write(detail.number);
                    WriteOptionalString(writer, detail.title);
                    WriteNullableInt(writer, detail.parentNumber);
                    WriteOptionalString(writer, detail.category);
                    WriteOptionalString(writer, detail.summary);
                    // BinaryWriter writes a bool as one byte, and ReadBoolean reads it back.
                    writer.Write(detail.isHidden);
                    WriteOptionalString(writer, detail.note);
                }
            }
            // The node's own fields come after its references and details, the order ReadFields
            // expects.
            writer.Write(node.orderIndex);
            WriteOptionalString(writer, node.label);
            WriteNullableInt(writer, node.parentId);
            WriteOptionalString(writer, node.code);
            writer.Write(node.isHidden);
            WriteOptionalString(writer, node.note);
        }
    }

    public static QueryTable Read(BinaryReader reader) {
        QueryTable table = new QueryTable();
        table.ReadFields(reader);
        return table;
    }

    private void ReadFields(BinaryReader reader) {
        // Every id read below goes through this cache, so a node referenced as a row, a parent, a
        // child and a detail owner is meant to come back as one object.
        ItemCache<CategoryNode> cache = new ItemCache<CategoryNode>();
        int rowCount = reader.ReadInt32();
        if (rowCount < 0) {
            rows = null;
        } else {
            rows = new CategoryNode[rowCount];
            for (int index = 0; index < rowCount; index++) {
                // Row nodes start out as empty objects; the loop below fills them.
                rows[index] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = ReadOptionalString(reader);

        // One record is read for each key from 1 up. The upper bound is checked again on each
        // pass, so ids first met while reading a node still get a pass if they raise the cache's
        // maximum key. This relies on the writer numbering from 1 and emitting nodes in id order.
        for (int key = 1; key <= cache.GetMaxKey(); key++) {
            CategoryNode node = cache.GetOrCreate(key);
            node.parent = cache.GetOrCreate(reader.ReadInt32());

            int childCount = reader.ReadInt32();
            if (childCount < 0) {
                node.children = null;
            } else {
                node.children = new CategoryNode[childCount];
                for (int index = 0; index < childCount; index++) {
                    node.children[index] = cache.GetOrCreate(reader.ReadInt32());
                }
            }

            // Any negative count restores a null details array, and 0 gives an empty one.
            int detailCount = reader.ReadInt32();
            if (detailCount < 0) {
                node.details = null;
            } else {
                node.details = new PageRecord[detailCount];
                for (int index = 0; index < detailCount; index++) {
                    if (reader.ReadByte() == 0) {
                        node.details[index] = null;
                        continue;
                    }
                    PageRecord detail = new PageRecord();
                    node.details[index] = detail;
                    detail.owner = cache.GetOrCreate(reader.ReadInt32());
                    detail.number = reader.ReadInt32();
                    detail.title = ReadOptionalString(reader);
                    detail.parentNumber = ReadNullableInt(reader);
                    detail.category = ReadOptionalString(reader);
                    detail.summary = ReadOptionalString(reader);
                    detail.isHidden = reader.ReadBoolean();
                    detail.note = ReadOptionalString(reader);
                }
            }

            node.orderIndex = reader.ReadInt32();
            node.label = ReadOptionalString(reader);
            node.parentId = ReadNullableInt(reader);
            node.code = ReadOptionalString(reader);
            node.isHidden = reader.ReadBoolean();
            node.note = ReadOptionalString(reader);
        }
    }

    /// <summary>
    /// A 0 byte stands for null; a 1 byte is followed by the length-prefixed string.
    /// </summary>
    private static void WriteOptionalString(BinaryWriter writer, string value) {
        if (value == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(value);
        }
    }

    private static string ReadOptionalString(BinaryReader reader) {
        return reader.ReadByte() == 0 ? null : reader.ReadString();
    }

    private static void WriteNullableInt(BinaryWriter writer, int? value) {
        if (value.HasValue) {
            writer.Write((byte)1);
            writer.Write(value.Value);
        } else {
            writer.Write((byte)0);
        }
    }

    /// <summary>
    /// A non-zero flag means four bytes of int follow; a 0 flag means null and nothing follows.
    /// </summary>
    private static int? ReadNullableInt(BinaryReader reader) {
        return reader.ReadByte() != 0 ? reader.ReadInt32() : (int?)null;
    }
}
