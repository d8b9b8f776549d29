#pragma warning disable 1591

    internal sealed class SchemaDefinition : NamedProvider {
        
        internal TitledDescribedMessage[] Columns;
        
        internal TreeNode4[] RootNodes;
        
        public SchemaDefinition() {
        }
        
        public SchemaDefinition(ResultCode mode, string description) : 
                base(mode, description) {
        }
        
        public SchemaDefinition(ResultCode mode, string description, TitledDescribedMessage[] columns, TreeNode4[] constraints) : 
                base(mode, description) {
            Columns = columns;
            RootNodes = constraints;
        }
        
        public override ViewMode2 Cardinality {
            get {
                return ViewMode2.Table;
            }
        }
        
        public override object Content {
            get {
                return Columns;
            }
        }
        
        public override NodeBase[] Children {
            get {
                return Columns;
            }
        }
        
        public TitledDescribedMessage[] GetColumns() {
            return Columns;
        }
        
        public override ColumnSetBase[] GetItems() {
            return RootNodes;
        }
        
        public TreeNode4[] GetRootNodes() {
            return RootNodes;
        }
        
        /// <summary>
        /// creates a binary serialized stream
        /// </summary>
        /// <param name="writer">the stream</param>
        public void Serialize(global::System.IO.BinaryWriter writer) {
            ObjectRegistry<TreeNode4> constraintsIndexes = new ObjectRegistry<TreeNode4>();
            if ((Columns == null)) {
                writer.Write(-1);
            }
            else {
                writer.Write(Columns.Length);

				for (int i = 0; (i < Columns.Length); i++) {
                    if ((Columns[i] == null)) {
                        writer.Write(((byte)(0)));
                    }
                    else {
                        writer.Write(((byte)(1)));
						if ((Columns[i].Title2 == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
							writer.Write(Columns[i].Title2);
						}
						if ((Columns[i].Description2 == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
							writer.Write(Columns[i].Description2);
						}
						writer.Write(constraintsIndexes.GetOrAssignId(Columns[i].Owner));
						writer.Write(Columns[i].Id);
						if ((Columns[i].Title == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
							writer.Write(Columns[i].Title);
						}
						if (Columns[i].Threshold.HasValue) {
                            writer.Write(((byte)(1)));
							writer.Write(Columns[i].Threshold.Value);
                        }
                        else {
                            writer.Write(((byte)(0)));
                        }
						if ((Columns[i].Label == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
							writer.Write(Columns[i].Label);
						}
						if ((Columns[i].Description == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
							writer.Write(Columns[i].Description);
						}
					}
				}
			}
			
			if ((RootNodes == null)) {
                writer.Write(-1);
            }
            else {
                writer.Write(RootNodes.Length);

				for (int i = 0; (i < RootNodes.Length); i++) {
                    writer.Write(constraintsIndexes.GetOrAssignId(RootNodes[i]));
				}
			}
			
			writer.Write(((int)(Mode2)));
			
			if ((Description == null)) {
                writer.Write(((byte)(0)));
            }
            else {
                writer.Write(((byte)(1)));
				writer.Write(Description);
			}
			while (!constraintsIndexes.HasNoPending()) {
				TreeNode4 utility = constraintsIndexes.DequeuePending();
				writer.Write(constraintsIndexes.GetOrAssignId(utility.parent));
				if ((utility.children == null)) {
                    writer.Write(-1);
                }
                else {
                    writer.Write(utility.children.Length);
                    for (int i = 0; (i < utility.children.Length); i++) {
                        writer.Write(constraintsIndexes.GetOrAssignId(utility.children[i]));
                    }
                }
                if ((utility.childItems == null)) {
                    writer.Write(-1);
                }
                else {
                    writer.Write(utility.childItems.Length);
                    for (int i = 0; (i < utility.childItems.Length); i++) {
                        if ((utility.childItems[i] == null)) {
                            writer.Write(((byte)(0)));
                        }
                        else {
                            writer.Write(((byte)(1)));
                            writer.Write(constraintsIndexes.GetOrAssignId(utility.childItems[i].Owner));
                            writer.Write(utility.childItems[i].Id);
                            if ((utility.childItems[i].Title == null)) {
                                writer.Write(((byte)(0)));
                            }
                            else {
                                writer.Write(((byte)(1)));
                                writer.Write(utility.childItems[i].Title);
                            }
                            if (utility.childItems[i].Threshold.HasValue) {
                                writer.Write(((byte)(1)));
                                writer.Write(utility.childItems[i].Threshold.Value);
                            }
                            else {
                                writer.Write(((byte)(0)));
                            }
                            if ((utility.childItems[i].Label == null)) {
                                writer.Write(((byte)(0)));
                            }
                            else {
                                writer.Write(((byte)(1)));
                                writer.Write(utility.childItems[i].Label);
                            }
                            if ((utility.childItems[i].Description == null)) {
                                writer.Write(((byte)(0)));
                            }
                            else {
                                writer.Write(((byte)(1)));
                                writer.Write(utility.childItems[i].Description);
                            }
                        }
                    }
                }
                writer.Write(utility.id);
                if (utility.sortOrder.HasValue) {
                    writer.Write(((byte)(1)));
                    writer.Write(utility.sortOrder.Value);
                }
                else {
                    writer.Write(((byte)(0)));
                }
                if ((utility.title == null)) {
                    writer.Write(((byte)(0)));
                }
                else {
                    writer.Write(((byte)(1)));
                    writer.Write(utility.title);
                }
                if ((utility.description == null)) {
                    writer.Write(((byte)(0)));
                }
                else {
                    writer.Write(((byte)(1)));
                    writer.Write(utility.description);
                }
                if ((utility.path == null)) {
                    writer.Write(((byte)(0)));
                }
                else {
                    writer.Write(((byte)(1)));
                    writer.Write(utility.path);
                }
            }
        }
        
        /// <summary>
        /// Reads a binary serialized stream
        /// </summary>
        /// <param name="reader">the stream</param>
        /// <returns>the schema</returns>
        public static SchemaDefinition Deserialize(global::System.IO.BinaryReader reader) {
            SchemaDefinition schema = new SchemaDefinition();
            schema.ReadFrom(reader);
            return schema;
        }
        
        /// <summary>
        /// Reads a binary serialized stream
        /// </summary>
        /// <param name="reader">the stream</param>
        private void ReadFrom(global::System.IO.BinaryReader reader) {
            ItemCache<TreeNode4> constraintsIndexes = new ItemCache<TreeNode4>();
            int columnCount = reader.ReadInt32();
            if ((columnCount < 0)) {
                Columns = null;
            }
            else {
                Columns = new TitledDescribedMessage[columnCount];
                for (int i = 0; (i < columnCount); i++) {
                    if ((reader.ReadByte() == 0)) {
                        Columns[i] = null;
                    }
                    else {
                        Columns[i] = new TitledDescribedMessage();
						if ((reader.ReadByte() == 0)) {
                            Columns[i].Title2 = null;
                        }
                        else {
                            Columns[i].Title2 = reader.ReadString();
                        }
						if ((reader.ReadByte() == 0)) {
                            Columns[i].Description2 = null;
                        }
                        else {
                            Columns[i].Description2 = reader.ReadString();
                        }
						Columns[i].Owner = constraintsIndexes.GetOrCreate(reader.ReadInt32());
						Columns[i].Id = reader.ReadInt32();
						if ((reader.ReadByte() == 0)) {
                            Columns[i].Title = null;
                        }
                        else {
                            Columns[i].Title = reader.ReadString();
                        }
						if ((reader.ReadByte() == 0)) {
                            Columns[i].Threshold = new int?();
                        }
                        else {
                            Columns[i].Threshold = new int?(reader.ReadInt32());
                        }
						if ((reader.ReadByte() == 0)) {
                            Columns[i].Label = null;
                        }
                        else {
                            Columns[i].Label = reader.ReadString();
                        }
						if ((reader.ReadByte() == 0)) {
                            Columns[i].Description = null;
                        }
                        else {
                            Columns[i].Description = reader.ReadString();
                        }
					}
				}
			}
			int constraintsCount = reader.ReadInt32();
			if ((constraintsCount < 0)) {
                RootNodes = null;
            }
            else {
                RootNodes = new TreeNode4[constraintsCount];
                for (int i = 0; (i < constraintsCount); i++) {
                    RootNodes[i] = constraintsIndexes.GetOrCreate(reader.ReadInt32());
                }
            }
            Mode2 = ((ResultCode)(reader.ReadInt32()));
            if ((reader.ReadByte() == 0)) {
                Description = null;
            }
            else {
                Description = reader.ReadString();
            }
            for (int counter = 1; (counter <= constraintsIndexes.GetMaxKey()); counter++) {
                TreeNode4 utility = constraintsIndexes.GetOrCreate(counter);
                utility.parent = constraintsIndexes.GetOrCreate(reader.ReadInt32());
                int columnsReferencedCount = reader.ReadInt32();
                if ((columnsReferencedCount < 0)) {
                    utility.children = null;
                }
                else {
                    utility.children = new TreeNode4[columnsReferencedCount];
                    for (int i = 0; (i < columnsReferencedCount); i++) {
                        utility.children[i] = constraintsIndexes.GetOrCreate(reader.ReadInt32());
                    }
                }
                int columnsOwnedCount = reader.ReadInt32();
                if ((columnsOwnedCount < 0)) {
                    utility.childItems = null;
                }
                else {
                    utility.childItems = new OptionRecord[columnsOwnedCount];
                    for (int i = 0; (i < columnsOwnedCount); i++) {
                        if ((reader.ReadByte() == 0)) {
                            utility.childItems[i] = null;
                        }
                        else {
                            utility.childItems[i] = new OptionRecord();
                            utility.childItems[i].Owner = constraintsIndexes.GetOrCreate(reader.ReadInt32());
                            utility.childItems[i].Id = reader.ReadInt32();
                            if ((reader.ReadByte() == 0)) {
                                utility.childItems[i].Title = null;
                            }
                            else {
                                utility.childItems[i].Title = reader.ReadString();
                            }
                            if ((reader.ReadByte() == 0)) {
                                utility.childItems[i].Threshold = new int?();
                            }
                            else {
                                utility.childItems[i].Threshold = new int?(reader.ReadInt32());
                            }
                            if ((reader.ReadByte() == 0)) {
                                utility.childItems[i].Label = null;
                            }
                            else {
                                utility.childItems[i].Label = reader.ReadString();
                            }
                            if ((reader.ReadByte() == 0)) {
                                utility.childItems[i].Description = null;
                            }
                            else {
                                utility.childItems[i].Description = reader.ReadString();
                            }
                        }
                    }
                }
                utility.id = reader.ReadInt32();
                if ((reader.ReadByte() == 0)) {
                    utility.sortOrder = new int?();
                }
                else {
                    utility.sortOrder = new int?(reader.ReadInt32());
                }
                if ((reader.ReadByte() == 0)) {
                    utility.title = null;
                }
                else {
                    utility.title = reader.ReadString();
                }
                if ((reader.ReadByte() == 0)) {
                    utility.description = null;
                }
                else {
                    utility.description = reader.ReadString();
                }
                if ((reader.ReadByte() == 0)) {
                    utility.path = null;
                }
                else {
                    utility.path = reader.ReadString();
                }
            }
        }
	}

#pragma warning restore 1591
