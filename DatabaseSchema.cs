/*
 * Writes and reads a schema made of column records and table references to tree nodes, in a
 * compact binary layout. Serialize writes the column records inline, then the table node ids, then
 * the mode and description. It then writes the body of every node reachable from those references.
 * A single id registry is shared across all of these steps, so a node referenced several times
 * gets one id. ReadFrom reads the same fields in the same order and resolves ids through a cache,
 * so forward references point to the same node instance whose body is filled in later.
 */
using System;
using System.IO;

internal sealed class DatabaseSchema : NamedProvider
{
	/// <summary>
	/// Returned by Content, Children and GetColumnDefinitions. Each record is written inline with
	/// its owner node stored only as an id.
	/// </summary>
	internal LabeledPageRecord[] ColumnDefs;

	/// <summary>
	/// Serialized only as node ids. The node bodies are emitted afterwards by the pending-node loop
	/// in Serialize.
	/// </summary>
	internal TreeNode4[] TableDefs;

	public DatabaseSchema()
	{
	}

	public DatabaseSchema(ResultCode mode, string description) : base(mode, description)
	{
	}

	public DatabaseSchema(ResultCode mode, string description, LabeledPageRecord[] columnDefs, TreeNode4[] tableDefs) : base(mode, description)
	{
		ColumnDefs = columnDefs;
		TableDefs = tableDefs;
	}

	public override ViewMode2 Cardinality
	{
		get { return ViewMode2.Table; }
	}

	public override object Content
	{
		get { return ColumnDefs; }
	}

	public override NodeBase[] Children
	{
		get { return ColumnDefs; }
	}

	public LabeledPageRecord[] GetColumnDefinitions()
	{
		return ColumnDefs;
	}

	public override ColumnSetBase[] GetItems()
	{
		return TableDefs;
	}

	public TreeNode4[] GetTableDefinitions()
	{
		return TableDefs;
	}

	/// <summary>
	/// Layout: column section, table-id section, mode, description, then node bodies. Null arrays
	/// are written as -1 and null strings or nullable ints as a 0 flag byte, so an empty array
	/// (count 0) stays distinct from null.
	/// </summary>
	public void Serialize(BinaryWriter writer)
	{
		// Shared by every section below. Any node first seen here is queued so that its body is
		// written by the final loop.
		ObjectRegistry<TreeNode4> registry = new ObjectRegistry<TreeNode4>();
		int i;

		if (ColumnDefs == null) {
			writer.Write(-1);
		}
		else {
			writer.Write(ColumnDefs.Length);

			for (i = 0; i < ColumnDefs.Length; i++) {
				if (ColumnDefs[i] == null) {
					writer.Write((byte)0);
				}
				else {
					writer.Write((byte)1);

					if (ColumnDefs[i].label3 == null) {
						writer.Write((byte)0);
					}
					else {
						writer.Write((byte)1);
						writer.Write(ColumnDefs[i].label3);
					}

					// Only the owner's id is written here. Its fields appear later among the node
					// bodies.
					writer.Write(registry.GetOrAssignId(ColumnDefs[i].Owner));
					writer.Write(ColumnDefs[i].Id);

					if (ColumnDefs[i].Title == null) {
						writer.Write((byte)0);
					}
					else {
						writer.Write((byte)1);
						writer.Write(ColumnDefs[i].Title);
					}

					if (ColumnDefs[i].Threshold.HasValue) {
						writer.Write((byte)1);
						writer.Write((int)ColumnDefs[i].Threshold);
					}
					else {
						writer.Write((byte)0);
					}

					if (ColumnDefs[i].Label == null) {
						writer.Write((byte)0);
					}
					else {
						writer.Write((byte)1);
						writer.Write(ColumnDefs[i].Label);
					}

					if (ColumnDefs[i].Description == null) {
						writer.Write((byte)0);
					}
					else {
						writer.Write((byte)1);
						writer.Write(ColumnDefs[i].Description);
					}
				}
			}
		}

		if (TableDefs == null) {
			writer.Write(-1);
		}
		else {
			writer.Write(TableDefs.Length);

			for (int j = 0; j < TableDefs.Length; j++) {
				writer.Write(registry.GetOrAssignId(TableDefs[j]));
			}
		}

		// Mode and description come after the reference lists but before any node body. ReadFrom
		// expects exactly this order.
		writer.Write((int)Mode2);

		if (Description == null) {
			writer.Write((byte)0);
		}
		else {
			writer.Write((byte)1);
			writer.Write(Description);
		}

		// Writing a node's parent, children or item owners can register further nodes, which join
		// the pending queue. The loop therefore runs until every node reachable from the columns
		// and tables has a body in the stream.
		while (!registry.HasNoPending()) {
			TreeNode4 node = registry.DequeuePending();

			writer.Write(registry.GetOrAssignId(node.parent));

			if (node.children == null) {
				writer.Write(-1);
			}
			else {
				writer.Write(node.children.Length);

				for (int k = 0; k < node.children.Length; k++) {
					writer.Write(registry.GetOrAssignId(node.children[k]));
				}
			}

			if (node.childItems == null) {
				writer.Write(-1);
			}
			else {
				writer.Write(node.childItems.Length);

				for (int m = 0; m < node.childItems.Length; m++) {
					if (node.childItems[m] == null) {
						writer.Write((byte)0);
					}
					else {
						writer.Write((byte)1);
						writer.Write(registry.GetOrAssignId(node.childItems[m].Owner));
						writer.Write(node.childItems[m].Id);

						if (node.childItems[m].Title == null) {
							writer.Write((byte)0);
						}
						else {
							writer.Write((byte)1);
							writer.Write(node.childItems[m].Title);
						}

						if (node.childItems[m].Threshold.HasValue) {
							writer.Write((byte)1);
							writer.Write((int)node.childItems[m].Threshold);
						}
						else {
							writer.Write((byte)0);
						}

						if (node.childItems[m].Label == null) {
							writer.Write((byte)0);
						}
						else {
							writer.Write((byte)1);
							writer.Write(node.childItems[m].Label);
						}

						if (node.childItems[m].Description == null) {
							writer.Write((byte)0);
						}
						else {
							writer.Write((byte)1);
							writer.Write(node.childItems[m].Description);
						}
					}
				}
			}

			// The field order here (parent, children, items, id, sortOrder, title, description,
			// path) must stay identical to the node loop in ReadFrom.
			writer.Write(node.id);

			if (node.sortOrder.HasValue) {
				writer.Write((byte)1);
				writer.Write((int)node.sortOrder);
			}
			else {
				writer.Write((byte)0);
			}

			if (node.title == null) {
				writer.Write((byte)0);
			}
			else {
				writer.Write((byte)1);
				writer.Write(node.title);
			}

			if (node.description == null) {
				writer.Write((byte)0);
			}
			else {
				writer.Write((byte)1);
				writer.Write(node.description);
			}

			if (node.path == null) {
				writer.Write((byte)0);
			}
			else {
				writer.Write((byte)1);
				writer.Write(node.path);
			}
		}
	}

	/// <summary>
	/// Builds an empty schema and fills it from the stream, so the stream must start where a
	/// matching Serialize call began writing.
	/// </summary>
	public static DatabaseSchema Deserialize(BinaryReader reader)
	{
		DatabaseSchema schema = new DatabaseSchema();
		schema.ReadFrom(reader);
		return schema;
	}

	private void ReadFrom(BinaryReader reader)
	{
		// Maps each written id to one node instance. GetOrCreate hands back the same object for
		// repeated ids, even before that node's body has been read.
		ItemCache<TreeNode4> cache = new ItemCache<TreeNode4>();
		int columnCount = reader.ReadInt32();
		int j;

		// Any negative count, not just -1, yields a null array.
		if (columnCount < 0) {
			ColumnDefs = null;
		}
		else {
			// Each column entry takes at least its presence byte, hence 1 byte per entry.
			CheckCount(reader, columnCount, 1);
			ColumnDefs = new LabeledPageRecord[columnCount];

			for (j = 0; j < columnCount; j++) {
				if (reader.ReadByte() == 0) {
					ColumnDefs[j] = null;
				}
				else {
					ColumnDefs[j] = new LabeledPageRecord();

					if (reader.ReadByte() == 0) {
						ColumnDefs[j].label3 = null;
					}
					else {
						ColumnDefs[j].label3 = reader.ReadString();
					}

					ColumnDefs[j].Owner = ReadNode(reader, cache, 0);
					ColumnDefs[j].Id = reader.ReadInt32();

					if (reader.ReadByte() == 0) {
						ColumnDefs[j].Title = null;
					}
					else {
						ColumnDefs[j].Title = reader.ReadString();
					}

					if (reader.ReadByte() != 0) {
						ColumnDefs[j].Threshold = new System.Nullable<int>(reader.ReadInt32());
					}
					else {
						ColumnDefs[j].Threshold = null;
					}

					if (reader.ReadByte() == 0) {
						ColumnDefs[j].Label = null;
					}
					else {
						ColumnDefs[j].Label = reader.ReadString();
					}

					if (reader.ReadByte() == 0) {
						ColumnDefs[j].Description = null;
					}
					else {
						ColumnDefs[j].Description = reader.ReadString();
					}
				}
			}
		}

		int tableCount = reader.ReadInt32();

		if (tableCount < 0) {
			TableDefs = null;
		}
		else {
			// Each table entry is a 4-byte node id.
			CheckCount(reader, tableCount, 4);
			TableDefs = new TreeNode4[tableCount];

			for (int k = 0; k < tableCount; k++) {
				TableDefs[k] = ReadNode(reader, cache, 0);
			}
		}

		// The mode is cast straight from the stored int, with no check that it names a defined
		// ResultCode.
		Mode2 = (ResultCode)reader.ReadInt32();

		if (reader.ReadByte() == 0) {
			Description = null;
		}
		else {
			Description = reader.ReadString();
		}

		// GetMaxKey is evaluated on every pass, so keys first seen while reading node bodies
		// extend the loop. The reader assumes bodies arrive in ascending key order starting at 1,
		// so the k-th body belongs to key k.
		for (int key = 1; key <= cache.GetMaxKey(); key++) {
			TreeNode4 node = cache.GetOrCreate(key);

			// The current key is passed as the number of bodies already read, which tightens the
			// size bound in ReadNode.
			node.parent = ReadNode(reader, cache, key);
			int subNodeCount = reader.ReadInt32();

			if (subNodeCount < 0) {
				node.children = null;
			}
			else {
				// Each child entry is a 4-byte id.
				CheckCount(reader, subNodeCount, 4);
				node.children = new TreeNode4[subNodeCount];

				for (j = 0; j < subNodeCount; j++) {
					node.children[j] = ReadNode(reader, cache, key);
				}
			}

			int itemCount = reader.ReadInt32();

			if (itemCount < 0) {
				node.childItems = null;
			}
			else {
				// Each item takes at least its presence byte.
				CheckCount(reader, itemCount, 1);
				node.childItems = new OptionRecord[itemCount];

				for (int m = 0; m < itemCount; m++) {
					if (reader.ReadByte() == 0) {
						node.childItems[m] = null;
					}
					else {
						node.childItems[m] = new OptionRecord();
						node.childItems[m].Owner = ReadNode(reader, cache, key);
						node.childItems[m].Id = reader.ReadInt32();

						if (reader.ReadByte() == 0) {
							node.childItems[m].Title = null;
						}
						else {
							node.childItems[m].Title = reader.ReadString();
						}

						if (reader.ReadByte() != 0) {
							node.childItems[m].Threshold = new System.Nullable<int>(reader.ReadInt32());
						}
						else {
							node.childItems[m].Threshold = null;
						}

						if (reader.ReadByte() == 0) {
							node.childItems[m].Label = null;
						}
						else {
							node.childItems[m].Label = reader.ReadString();
						}

						if (reader.ReadByte() == 0) {
							node.childItems[m].Description = null;
						}
						else {
							node.childItems[m].Description = reader.ReadString();
						}
					}
				}
			}

			node.id = reader.ReadInt32();

			if (reader.ReadByte() != 0) {
				node.sortOrder = new System.Nullable<int>(reader.ReadInt32());
			}
			else {
				node.sortOrder = null;
			}

			if (reader.ReadByte() == 0) {
				node.title = null;
			}
			else {
				node.title = reader.ReadString();
			}

			if (reader.ReadByte() == 0) {
				node.description = null;
			}
			else {
				node.description = reader.ReadString();
			}

			if (reader.ReadByte() == 0) {
				node.path = null;
			}
			else {
				node.path = reader.ReadString();
			}
		}
	}

	/// <summary>
	/// Rejects counts the remaining bytes cannot hold, before any array is allocated. Example:
	/// count 10, 30 bytes left, 4 bytes per entry gives 30/4 = 7; since 10 &gt; 7 it throws.
	/// Streams that cannot seek are not checked.
	/// </summary>
	private static void CheckCount(BinaryReader reader, int count, int bytesPerEntry)
	{
		Stream stream = reader.BaseStream;

		if (stream.CanSeek && count > (stream.Length - stream.Position) / bytesPerEntry) {
			throw new EndOfStreamException();
		}
	}

	/// <summary>
	/// Reads a node id and returns the cached instance for it. `processed` is how many node bodies
	/// have already been consumed.
	/// </summary>
	private static TreeNode4 ReadNode(BinaryReader reader, ItemCache<TreeNode4> cache, int processed)
	{
		int key = reader.ReadInt32();
		Stream stream = reader.BaseStream;

		// every node record still to come takes at least 20 bytes
		if (stream.CanSeek && (long)key - processed > (stream.Length - stream.Position) / 20) {
			throw new EndOfStreamException();
		}

		return cache.GetOrCreate(key);
	}
}
