/// <summary>
/// Holds a table definition made of column definitions and index folders. Columns serve as its
/// content and children, and Indexes serve as its items. Save writes the columns, the index
/// references, the mode and the description, followed by the body of every folder they reach. Each
/// folder is referenced by an integer id from an ObjectRegistry, and its body is written once,
/// after the main fields. ReadContent mirrors that layout exactly. An ItemCache hands out one
/// Folder instance per id, first as an empty placeholder that is filled when its body is read. Save
/// and ReadContent must therefore change together, field for field and in the same order.
/// </summary>
internal sealed class TableDefinition2 : NamedProvider
{
	internal ColumnDefinition[] Columns;
	internal Folder[] Indexes;
	public TableDefinition2() {}
	
	public TableDefinition2(ResultCode mode, string description, ColumnDefinition[] columns, Folder[] indexes) : base(mode, description)
	{
		Columns = columns;
		Indexes = indexes;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	ViewMode2 Cardinality
	{ get {
		return ViewMode2.Table;
	} }
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	object Content
	{ get {
		return Columns;
	} }
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	NodeBase[] Children
	{ get {
		return Columns;
	} }
	
	public ColumnDefinition[] GetColumnDefinitions()
	{
		return Columns;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	ColumnSetBase[] GetItems()
	{
		return Indexes;
	}
	
	public Folder[] GetIndexDefinitions()
	{
		return Indexes;
	}
	
	public void Save(System.IO.BinaryWriter writer)
	{
		// One registry serves the whole call, so every reference to the same folder gets the same
		// id. Each newly seen folder is queued so its body is written later.
		ObjectRegistry<Folder> registry = new ObjectRegistry<Folder>();
		
		// A count of -1 marks a null array, as opposed to 0 for an empty one. ReadContent maps any
		// negative count back to null.
		if (Columns == null)
			writer.Write(-1);
		else {
			writer.Write(Columns.Length);
			for (int i = 0; i < Columns.Length; i++) {
				// Each element starts with a presence byte: 0 for null, 1 followed by the fields.
				// Each nullable field below likewise has a flag byte in front of its value.
				if (Columns[i] == null)
					writer.Write((byte)0);
				else {
					writer.Write((byte)1);
					// The owning folder is written only as its id. Its body is written in the
					// drain loop at the end.
					writer.Write(registry.GetOrAssignId(Columns[i].Owner));
					writer.Write(Columns[i].id);
					if (Columns[i].name == null)
						writer.Write((byte)0);
					else {
						writer.Write((byte)1);
						writer.Write(Columns[i].name);
					}
					if (Columns[i].folderId.HasValue) {
						writer.Write((byte)1);
						writer.Write(Columns[i].folderId.Value);
					}
					else
						writer.Write((byte)0);
					if (Columns[i].folderName == null)
						writer.Write((byte)0);
					else {
						writer.Write((byte)1);
						writer.Write(Columns[i].folderName);
					}
					if (Columns[i].descriptionValue == null)
						writer.Write((byte)0);
					else {
						writer.Write((byte)1);
						writer.Write(Columns[i].descriptionValue);
					}
					if (Columns[i].notes == null)
						writer.Write((byte)0);
					else {
						writer.Write((byte)1);
						writer.Write(Columns[i].notes);
					}
				}
			}
		}
		if (Indexes == null)
			writer.Write(-1);
		else {
			writer.Write(Indexes.Length);
			// Indexes are written as folder ids only.
			for (int i = 0; i < Indexes.Length; i++)
				writer.Write(registry.GetOrAssignId(Indexes[i]));
		}
		
		writer.Write((int)Mode2);
		if (Description == null)
			writer.Write((byte)0);
		else {
			writer.Write((byte)1);
			writer.Write(Description);
		}
		// Writing a folder's Parent, SubFolders and column owners can register folders not seen
		// before. Those join the queue, so the loop runs until every folder reachable from the
		// table has been written.
		while (!registry.HasNoPending()) {
			Folder folder = registry.DequeuePending();
			writer.Write(registry.GetOrAssignId(folder.Parent));
			if (folder.SubFolders == null)
				writer.Write(-1);
			else {
				writer.Write(folder.SubFolders.Length);
				for (int i = 0; i < folder.SubFolders.Length; i++)
					writer.Write(registry.GetOrAssignId(folder.SubFolders[i]));
			}
			if (folder.Columns == null)
				writer.Write(-1);
			else {
				writer.Write(folder.Columns.Length);
				// This uses the same column layout as the top-level column loop, and ReadContent
				// decodes both with the same steps.
				for (int i = 0; i < folder.Columns.Length; i++) {
					if (folder.Columns[i] == null)
						writer.Write((byte)0);
					else {
						writer.Write((byte)1);
						writer.Write(registry.GetOrAssignId(folder.Columns[i].Owner));
						writer.Write(folder.Columns[i].id);
						if (folder.Columns[i].name == null)
							writer.Write((byte)0);
						else {
							writer.Write((byte)1);
							writer.Write(folder.Columns[i].name);
						}
						if (folder.Columns[i].folderId.HasValue) {
							writer.Write((byte)1);
							writer.Write(folder.Columns[i].folderId.Value);
						}
						else
							writer.Write((byte)0);
						if (folder.Columns[i].folderName == null)
							writer.Write((byte)0);
						else {
							writer.Write((byte)1);
							writer.Write(folder.Columns[i].folderName);
						}
						if (folder.Columns[i].descriptionValue == null)
							writer.Write((byte)0);
						else {
							writer.Write((byte)1);
							writer.Write(folder.Columns[i].descriptionValue);
						}
						if (folder.Columns[i].notes == null)
							writer.Write((byte)0);
						else {
							writer.Write((byte)1);
							writer.Write(folder.Columns[i].notes);
						}
					}
				}
			}
			// The folder's own scalar fields follow its references and columns, in the order that
			// ReadContent reads them.
			writer.Write(folder.id);
			if (folder.name == null)
				writer.Write((byte)0);
			else {
				writer.Write((byte)1);
				writer.Write(folder.name);
			}
			if (folder.parentid.HasValue) {
				writer.Write((byte)1);
				writer.Write(folder.parentid.Value);
			}
			else
				writer.Write((byte)0);
			if (folder.path == null)
				writer.Write((byte)0);
			else {
				writer.Write((byte)1);
				writer.Write(folder.path);
			}
			if (folder.comment == null)
				writer.Write((byte)0);
			else {
				writer.Write((byte)1);
				writer.Write(folder.comment);
			}
		}
	}
	
	public static TableDefinition2 Load(System.IO.BinaryReader reader)
	{
		TableDefinition2 table = new TableDefinition2();
		
		table.ReadContent(reader);
		return table;
	}
	
	/// <summary>
	/// The count is multiplied by the minimum bytes per item as a long so it cannot overflow int.
	/// Example: a count of 1,000,000,000 with 4 bytes each needs 4e9 bytes, which exceeds any small
	/// stream, so the method throws before the array is allocated. Non-seekable streams skip the
	/// check.
	/// </summary>
	private static void EnsureAvailable(System.IO.BinaryReader reader, int count, int minItemSize)
	{
		System.IO.Stream stream = reader.BaseStream;
		if (stream.CanSeek && (long)count * minItemSize > stream.Length - stream.Position)
			throw new System.IO.EndOfStreamException();
	}
	
	private void ReadContent(System.IO.BinaryReader reader)
	{
		// The cache returns the same Folder for repeated ids, which rebuilds the shared references
		// that Save wrote as ids.
		ItemCache<Folder> cache = new ItemCache<Folder>();
		
		int columnCount = reader.ReadInt32();
		if (columnCount < 0)
			Columns = null;
		else {
			// The minimum size is 1 because each column entry is at least its presence byte.
			EnsureAvailable(reader, columnCount, 1);
			Columns = new ColumnDefinition[columnCount];
			for (int i = 0; i < columnCount; i++) {
				if (reader.ReadByte() == 0)
					Columns[i] = null;
				else {
					Columns[i] = new ColumnDefinition();
					// The owner may be an empty placeholder at this point. Its fields are filled
					// in when its body is read in the final loop.
					Columns[i].Owner = cache.GetOrCreate(reader.ReadInt32());
					Columns[i].id = reader.ReadInt32();
					if (reader.ReadByte() == 0)
						Columns[i].name = null;
					else
						Columns[i].name = reader.ReadString();
					if (reader.ReadByte() != 0)
						Columns[i].folderId = reader.ReadInt32();
					else
						Columns[i].folderId = null;
					if (reader.ReadByte() == 0)
						Columns[i].folderName = null;
					else
						Columns[i].folderName = reader.ReadString();
					if (reader.ReadByte() == 0)
						Columns[i].descriptionValue = null;
					else
						Columns[i].descriptionValue = reader.ReadString();
					if (reader.ReadByte() == 0)
						Columns[i].notes = null;
					else
						Columns[i].notes = reader.ReadString();
				}
			}
		}
		
		int indexCount = reader.ReadInt32();
		if (indexCount < 0)
			Indexes = null;
		else {
			// Each index entry is a 4-byte folder id.
			EnsureAvailable(reader, indexCount, 4);
			Indexes = new Folder[indexCount];
			for (int i = 0; i < indexCount; i++)
				Indexes[i] = cache.GetOrCreate(reader.ReadInt32());
		}
		Mode2 = (ResultCode)reader.ReadInt32();
		if (reader.ReadByte() == 0)
			Description = null;
		else
			Description = reader.ReadString();
		// GetMaxKey is read again on every pass, so ids first met inside a body raise the bound
		// and their bodies get read too. The body for key k must be the k-th body in the stream.
		for (int key = 1; key <= cache.GetMaxKey(); key++) {
			Folder folder = cache.GetOrCreate(key);
			// Parent and subfolder ids are resolved through the cache. Related folders therefore
			// point at the shared instances rather than at copies.
			folder.Parent = cache.GetOrCreate(reader.ReadInt32());
			int subFolderCount = reader.ReadInt32();
			if (subFolderCount < 0)
				folder.SubFolders = null;
			else {
				EnsureAvailable(reader, subFolderCount, 4);
				folder.SubFolders = new Folder[subFolderCount];
				for (int i = 0; i < subFolderCount; i++)
					folder.SubFolders[i] = cache.GetOrCreate(reader.ReadInt32());
			}
			
			int folderColumnCount = reader.ReadInt32();
			if (folderColumnCount < 0)
				folder.Columns = null;
			else {
				EnsureAvailable(reader, folderColumnCount, 1);
				folder.Columns = new ColumnDefinition[folderColumnCount];
				for (int i = 0; i < folderColumnCount; i++) {
					if (reader.ReadByte() == 0)
						folder.Columns[i] = null;
					else {
						folder.Columns[i] = new ColumnDefinition();
						folder.Columns[i].Owner = cache.GetOrCreate(reader.ReadInt32());
						folder.Columns[i].id = reader.ReadInt32();
						if (reader.ReadByte() == 0)
							folder.Columns[i].name = null;
						else
							folder.Columns[i].name = reader.ReadString();
						if (reader.ReadByte() != 0)
							folder.Columns[i].folderId = reader.ReadInt32();
						else
							folder.Columns[i].folderId = null;
						if (reader.ReadByte() == 0)
							folder.Columns[i].folderName = null;
						else
							folder.Columns[i].folderName = reader.ReadString();
						if (reader.ReadByte() == 0)
							folder.Columns[i].descriptionValue = null;
						else
							folder.Columns[i].descriptionValue = reader.ReadString();
						if (reader.ReadByte() == 0)
							folder.Columns[i].notes = null;
						else
							folder.Columns[i].notes = reader.ReadString();
					}
				}
			}
			// The scalar fields come last, matching the order Save writes them.
			folder.id = reader.ReadInt32();
			if (reader.ReadByte() == 0)
				folder.name = null;
			else
				folder.name = reader.ReadString();
			if (reader.ReadByte() != 0)
				folder.parentid = reader.ReadInt32();
			else
				folder.parentid = null;
			if (reader.ReadByte() == 0)
				folder.path = null;
			else
				folder.path = reader.ReadString();
			if (reader.ReadByte() == 0)
				folder.comment = null;
			else
				folder.comment = reader.ReadString();
		}
	}
}
