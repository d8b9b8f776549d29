using System.Xml.Serialization;
using System.IO;

internal sealed class TableSchema2 : NamedProvider {

    internal LookupEntry[] Columns;
    internal CategoryNode2[] Tables;

    public TableSchema2() {
    }

    public TableSchema2(ResultCode mode, string name, LookupEntry[] columns, CategoryNode2[] tables) : base(mode, name) {
        this.Columns = columns;
        this.Tables = tables;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Table; }
    }

    public override object Content {
        get { return this.Columns; }
    }

    public override NodeBase[] Children {
        get { return this.Columns; }
    }

    public LookupEntry[] GetColumns() {
        return this.Columns;
    }

    public override ColumnSetBase[] GetItems() {
        return this.Tables;
    }

    public CategoryNode2[] GetTables() {
        return this.Tables;
    }

    public void Serialize(System.IO.BinaryWriter writer) {
        ObjectRegistry<CategoryNode2> context = new ObjectRegistry<CategoryNode2>();
        if (this.Columns == null) {
            writer.Write(-1);
        } else {
            writer.Write(this.Columns.Length);
            for (int itemIdx = 0; itemIdx < this.Columns.Length; itemIdx++) {
                if (this.Columns[itemIdx] == null) {
                    writer.Write((byte)0);
                } else {
                    writer.Write((byte)1);
                    writer.Write(context.GetOrAssignId(this.Columns[itemIdx].Node));
                    writer.Write(this.Columns[itemIdx].Id);
                    if (this.Columns[itemIdx].Name == null) {
                        writer.Write((byte)0);
                    } else {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[itemIdx].Name);
                    }
                    if (this.Columns[itemIdx].Limit.HasValue) {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[itemIdx].Limit.Value);
                    } else {
                        writer.Write((byte)0);
                    }
                    if (this.Columns[itemIdx].Path == null) {
                        writer.Write((byte)0);
                    } else {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[itemIdx].Path);
                    }
                    if (this.Columns[itemIdx].Tag == null) {
                        writer.Write((byte)0);
                    } else {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[itemIdx].Tag);
                    }
                    writer.Write(this.Columns[itemIdx].Enabled);
                }
            }
        }
        if (this.Tables == null) {
            writer.Write(-1);
        } else {
            writer.Write(this.Tables.Length);
            for (int itemIdx = 0; itemIdx < this.Tables.Length; itemIdx++) {
                writer.Write(context.GetOrAssignId(this.Tables[itemIdx]));
            }
        }
        writer.Write((int)this.Mode2);
        if (this.Description == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }
        while (!context.HasNoPending()) {
            CategoryNode2 nextItem = context.DequeuePending();
            writer.Write(context.GetOrAssignId(nextItem.Parent));
            if (nextItem.Children == null) {
                writer.Write(-1);
            } else {
                writer.Write(nextItem.Children.Length);
                for (int i = 0; i < nextItem.Children.Length; i++) {
                    writer.Write(context.GetOrAssignId(nextItem.Children[i]));
                }
            }
            if (nextItem.Attributes == null) {
                writer.Write(-1);
            } else {
                writer.Write(nextItem.Attributes.Length);
                for (int itemIdx = 0; itemIdx < nextItem.Attributes.Length; itemIdx++) {
                    if (nextItem.Attributes[itemIdx] == null) {
                        writer.Write((byte)0);
                    } else {
                        writer.Write((byte)1);
                        writer.Write(context.GetOrAssignId(nextItem.Attributes[itemIdx].Node));
                        writer.Write(nextItem.Attributes[itemIdx].Id);
                        if (nextItem.Attributes[itemIdx].Name == null) {
                            writer.Write((byte)0);
                        } else {
                            writer.Write((byte)1);
                            writer.Write(nextItem.Attributes[itemIdx].Name);
                        }
                        if (nextItem.Attributes[itemIdx].Limit.HasValue) {
                            writer.Write((byte)1);
                            writer.Write(nextItem.Attributes[itemIdx].Limit.Value);
                        } else {
                            writer.Write((byte)0);
                        }
                        if (nextItem.Attributes[itemIdx].Path == null) {
                            writer.Write((byte)0);
                        } else {
                            writer.Write((byte)1);
                            writer.Write(nextItem.Attributes[itemIdx].Path);
                        }
                        if (nextItem.Attributes[itemIdx].Tag == null) {
                            writer.Write((byte)0);
                        } else {
                            writer.Write((byte)1);
                            writer.Write(nextItem.Attributes[itemIdx].Tag);
                        }
                        writer.Write(nextItem.Attributes[itemIdx].Enabled);
                    }
                }
            }
            writer.Write(nextItem.Id);
            if (nextItem.Name == null) {
                writer.Write((byte)0);
            } else {
                writer.Write((byte)1);
                writer.Write(nextItem.Name);
            }
            if (nextItem.Order.HasValue) {
                writer.Write((byte)1);
                writer.Write(nextItem.Order.Value);
            } else {
                writer.Write((byte)0);
            }
            if (nextItem.Description == null) {
                writer.Write((byte)0);
            } else {
                writer.Write((byte)1);
                writer.Write(nextItem.Description);
            }
            writer.Write(nextItem.IsEnabled);
        }
    }

    public static TableSchema2 Deserialize(System.IO.BinaryReader reader) {
        TableSchema2 result = new TableSchema2();
        result.DeserializeInternal(reader);
        return result;
    }

    private void DeserializeInternal(System.IO.BinaryReader reader) {
        ItemCache<CategoryNode2> context = new ItemCache<CategoryNode2>();
        int itemCount = reader.ReadInt32();
        if (itemCount < 0) {
            this.Columns = null;
        } else {
            this.Columns = new LookupEntry[itemCount];
            for (int itemIdx = 0; itemIdx < itemCount; itemIdx++) {
                if (reader.ReadByte() == (byte)0) {
                    this.Columns[itemIdx] = null;
                } else {
                    this.Columns[itemIdx] = new LookupEntry();
                    this.Columns[itemIdx].Node = context.GetOrCreate(reader.ReadInt32());
                    this.Columns[itemIdx].Id = reader.ReadInt32();
                    if (reader.ReadByte() == (byte)0) {
                        this.Columns[itemIdx].Name = null;
                    } else {
                        this.Columns[itemIdx].Name = reader.ReadString();
                    }
                    if (reader.ReadByte() == (byte)0) {
                        this.Columns[itemIdx].Limit = null;
                    } else {
                        this.Columns[itemIdx].Limit = reader.ReadInt32();
                    }
                    if (reader.ReadByte() == (byte)0) {
                        this.Columns[itemIdx].Path = null;
                    } else {
                        this.Columns[itemIdx].Path = reader.ReadString();
                    }
                    if (reader.ReadByte() == (byte)0) {
                        this.Columns[itemIdx].Tag = null;
                    } else {
                        this.Columns[itemIdx].Tag = reader.ReadString();
                    }
                    this.Columns[itemIdx].Enabled = reader.ReadBoolean();
                }
            }
        }
        int tableCount = reader.ReadInt32();
        if (tableCount < 0) {
            this.Tables = null;
        } else {
            this.Tables = new CategoryNode2[tableCount];
            for (int tableIdx = 0; tableIdx < tableCount; tableIdx++) {
                this.Tables[tableIdx] = context.GetOrCreate(reader.ReadInt32());
            }
        }
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == (byte)0) {
            this.Description = null;
        } else {
            this.Description = reader.ReadString();
        }
        for (int itemCID = 1; itemCID <= context.GetMaxKey(); itemCID++) {
            CategoryNode2 nextItem = context.GetOrCreate(itemCID);
            nextItem.Parent = context.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            if (childCount < 0) {
                nextItem.Children = null;
            } else {
                nextItem.Children = new CategoryNode2[childCount];
                for (int idx = 0; idx < childCount; idx++) {
                    nextItem.Children[idx] = context.GetOrCreate(reader.ReadInt32());
                }
            }
            int attributeCount = reader.ReadInt32();
            if (attributeCount < 0) {
                nextItem.Attributes = null;
            } else {
                nextItem.Attributes = new LookupEntry[attributeCount];
                for (int idx2 = 0; idx2 < attributeCount; idx2++) {
                    if (reader.ReadByte() == (byte)0) {
                        nextItem.Attributes[idx2] = null;
                    } else {
                        nextItem.Attributes[idx2] = new LookupEntry();
                        nextItem.Attributes[idx2].Node = context.GetOrCreate(reader.ReadInt32());
                        nextItem.Attributes[idx2].Id = reader.ReadInt32();
                        if (reader.ReadByte() == (byte)0) {
                            nextItem.Attributes[idx2].Name = null;
                        } else {
                            nextItem.Attributes[idx2].Name = reader.ReadString();
                        }
                        if (reader.ReadByte() == (byte)0) {
                            nextItem.Attributes[idx2].Limit = null;
                        } else {
                            nextItem.Attributes[idx2].Limit = reader.ReadInt32();
                        }
                        if (reader.ReadByte() == (byte)0) {
                            nextItem.Attributes[idx2].Path = null;
                        } else {
                            nextItem.Attributes[idx2].Path = reader.ReadString();
                        }
                        if (reader.ReadByte() == (byte)0) {
                            nextItem.Attributes[idx2].Tag = null;
                        } else {
                            nextItem.Attributes[idx2].Tag = reader.ReadString();
                        }
                        nextItem.Attributes[idx2].Enabled = reader.ReadBoolean();
                    }
                }
            }
            nextItem.Id = reader.ReadInt32();
            if (reader.ReadByte() == (byte)0) {
                nextItem.Name = null;
            } else {
                nextItem.Name = reader.ReadString();
            }
            if (reader.ReadByte() != (byte)0) {
                nextItem.Order = new int?(reader.ReadInt32());
            } else {
                nextItem.Order = null;
            }
            if (reader.ReadByte() == (byte)0) {
                nextItem.Description = null;
            } else {
                nextItem.Description = reader.ReadString();
            }
            nextItem.IsEnabled = reader.ReadBoolean();
        }
    }
}

internal sealed class EmptyColumnBase : NodeBase {

    public EmptyColumnBase() {
    }
}
