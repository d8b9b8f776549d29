/*
 * Holds a table of Folder rows and serializes the folder graph behind them, in which folders point
 * to a parent, to sub-folders and to columns that point back to an owning folder. Rather than
 * nesting folders, Write refers to them by ids from an ObjectRegistry: first the row ids, the
 * result code and the description, then a tail section with one full record per folder taken from
 * the registry's pending queue. ReadFields rebuilds the graph with an ItemCache, making a Folder
 * per id and filling folders for keys 1 upward from that tail, so both sides must agree on id
 * numbering and record order.
 */
using System.IO;

internal sealed class HierarchyTable : ItemBase {
    internal Folder[] rows;

    public HierarchyTable() {
    }

    public HierarchyTable(ResultCode code, string description, Folder[] rows) : base(code, description) {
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

    /// <summary>
    /// Children hands out the same rows array as Content, typed as NodeBase[].
    /// </summary>
    public override NodeBase[] Children {
        get {
            return rows;
        }
    }

    public Folder[] GetRows() {
        return rows;
    }

    public void Write(BinaryWriter writer) {
        // The registry is created for each Write call, so folder ids are numbered per stream and
        // mean nothing outside it.
        ObjectRegistry<Folder> registry = new ObjectRegistry<Folder>();
        if (rows == null) {
            writer.Write(-1);
        } else {
            // Rows are written here only as ids; their contents follow in the tail section.
            writer.Write(rows.Length);
            foreach (Folder row in rows) {
                writer.Write(registry.GetOrAssignId(row));
            }
        }
        writer.Write((int)Mode2);
        WriteOptionalString(writer, Description);

        // Each dequeued folder is written in full. The parent, sub-folder and column-owner
        // references met while writing it are again written only as ids, so folders that point at
        // each other never end up nested inside one another.
        while (!registry.HasNoPending()) {
            Folder folder = registry.DequeuePending();
            // Order within a record must match ReadFields: parent id, sub-folder ids, columns,
            // then the folder's own scalar fields.
            writer.Write(registry.GetOrAssignId(folder.Parent));
            if (folder.SubFolders == null) {
                writer.Write(-1);
            } else {
                writer.Write(folder.SubFolders.Length);
                foreach (Folder child in folder.SubFolders) {
                    writer.Write(registry.GetOrAssignId(child));
                }
            }
            if (folder.Columns == null) {
                writer.Write(-1);
            } else {
                writer.Write(folder.Columns.Length);
                foreach (ColumnDefinition column in folder.Columns) {
                    // A null column keeps its slot as a lone 0 byte.
                    if (column == null) {
                        writer.Write((byte)0);
                        continue;
                    }
                    writer.Write((byte)1);
                    // A column's Owner is stored as a folder id and resolved through the same
                    // cache as the rows when read back.
                    writer.Write(registry.GetOrAssignId(column.Owner));
                    writer.Write(column.id);
                    WriteOptionalString(writer, column.name);
                    WriteNullableInt(writer, column.folderId);
                    WriteOptionalString(writer, column.folderName);
                    WriteOptionalString(writer, column.descriptionValue);
                    WriteOptionalString(writer, column.notes);
                }
            }
            writer.Write(folder.id);
            WriteOptionalString(writer, folder.name);
            WriteNullableInt(writer, folder.parentid);
            WriteOptionalString(writer, folder.path);
            WriteOptionalString(writer, folder.comment);
        }
    }

    public static HierarchyTable Read(BinaryReader reader) {
        HierarchyTable table = new HierarchyTable();
        table.ReadFields(reader);
        return table;
    }

    private void ReadFields(BinaryReader reader) {
        // Every id read below goes through this cache, so a folder that shows up as a row, a
        // parent, a child and a column owner is meant to come back as one shared object.
        ItemCache<Folder> cache = new ItemCache<Folder>();
        int rowCount = reader.ReadInt32();
        if (rowCount < 0) {
            rows = null;
        } else {
            rows = new Folder[rowCount];
            for (int index = 0; index < rowCount; index++) {
                // Row folders are only created empty here; the loop below fills in their contents.
                rows[index] = cache.GetOrCreate(reader.ReadInt32());
            }
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = ReadOptionalString(reader);

        // Tail records are read for keys 1, 2, 3 and so on, which expects the writer's ids to
        // start at 1 and its pending folders to come out in id order. The bound is re-read on
        // every pass, so ids first met inside this loop still get their record read if they raise
        // the cache's maximum key.
        for (int key = 1; key <= cache.GetMaxKey(); key++) {
            Folder folder = cache.GetOrCreate(key);
            folder.Parent = cache.GetOrCreate(reader.ReadInt32());

            int childCount = reader.ReadInt32();
            // A negative count restores a null array, and 0 gives an empty one.
            if (childCount < 0) {
                folder.SubFolders = null;
            } else {
                folder.SubFolders = new Folder[childCount];
                for (int index = 0; index < childCount; index++) {
                    folder.SubFolders[index] = cache.GetOrCreate(reader.ReadInt32());
                }
            }

            int columnCount = reader.ReadInt32();
            if (columnCount < 0) {
                folder.Columns = null;
            } else {
                folder.Columns = new ColumnDefinition[columnCount];
                for (int index = 0; index < columnCount; index++) {
                    if (reader.ReadByte() == 0) {
                        folder.Columns[index] = null;
                        continue;
                    }
                    ColumnDefinition column = new ColumnDefinition();
                    folder.Columns[index] = column;
                    column.Owner = cache.GetOrCreate(reader.ReadInt32());
                    column.id = reader.ReadInt32();
                    column.name = ReadOptionalString(reader);
                    column.folderId = ReadNullableInt(reader);
                    column.folderName = ReadOptionalString(reader);
                    column.descriptionValue = ReadOptionalString(reader);
                    column.notes = ReadOptionalString(reader);
                }
            }

            // The scalar fields come after the references and columns, in the same order Write
            // uses.
            folder.id = reader.ReadInt32();
            folder.name = ReadOptionalString(reader);
            folder.parentid = ReadNullableInt(reader);
            folder.path = ReadOptionalString(reader);
            folder.comment = ReadOptionalString(reader);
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

    /// <summary>
    /// A flag byte followed by four bytes when there is a value, or the flag byte alone for null.
    /// </summary>
    private static void WriteNullableInt(BinaryWriter writer, int? value) {
        if (value.HasValue) {
            writer.Write((byte)1);
            writer.Write(value.Value);
        } else {
            writer.Write((byte)0);
        }
    }

    private static int? ReadNullableInt(BinaryReader reader) {
        return reader.ReadByte() != 0 ? reader.ReadInt32() : (int?)null;
    }
}
