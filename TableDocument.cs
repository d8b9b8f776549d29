/// <summary>
/// Holds a table-shaped result made of three arrays and converts it to and from a flat binary
/// stream. The arrays are appointment-style column records, sections that each wrap an optional
/// such record plus a name, and extended row records. Serialize writes Columns, Sections, Rows,
/// then the inherited Mode2 and Description in that fixed order, and ReadFrom reads the same fields
/// in the same order, so the two methods must always be edited together. Each array is written as
/// an int count, -1 for null, then one presence byte per slot, and each nullable field carries a
/// flag byte before its value. Deserialize creates an empty instance and fills it through ReadFrom,
/// while the getters and Content hand out the stored arrays themselves rather than copies.
/// </summary>
public sealed class TableDocument : ItemBase {
    /// <summary>
    /// Each element is written with the same field layout as a section's Target. A null element is
    /// stored as a single 0 byte, so null slots keep their place through a round trip.
    /// </summary>
    internal AppointmentRecord[] Columns;
    /// <summary>
    /// Each section holds an optional Target record and a Name. Either may be null, and each is
    /// flagged separately in the stream.
    /// </summary>
    internal ResolvedTarget[] Sections;
    /// <summary>
    /// Content returns this same array, so Rows and Content always refer to one object.
    /// </summary>
    internal ExtendedRecord2[] Rows;
    /// <summary>
    /// Leaves all three arrays null. Deserialize uses this constructor and then overwrites every
    /// field from the stream.
    /// </summary>
    public TableDocument() {
    }
    /// <summary>
    /// Leaves the three arrays null, which Serialize encodes as a count of -1 for each.
    /// </summary>
    public TableDocument(ResultCode mode, string tableName) : base(mode, tableName) {
    }
    /// <summary>
    /// Stores the given arrays by reference without copying or checking them. Later changes made
    /// through the caller's arrays show up in this document and in what Serialize writes.
    /// </summary>
    public TableDocument(ResultCode mode, string tableName, ExtendedRecord2[] rows, ResolvedTarget[] sections, AppointmentRecord[] columns) : base(mode, tableName) {
        Rows = rows;
        Sections = sections;
        Columns = columns;
    }

    /// <summary>
    /// Returns the same constant for every instance, whichever arrays are set.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality { get {
        return ViewMode2.Table;
    } }

    /// <summary>
    /// Returns the Rows array typed as object. It is null when no rows were supplied or when the
    /// stream held a negative row count.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override object Content { get {
        return Rows;
    } }
    /// <summary>
    /// These three getters return the stored arrays directly, so a caller that edits a slot or an
    /// element changes this document.
    /// </summary>
    public ResolvedTarget[] GetSections() {
        return Sections;
    }
    public AppointmentRecord[] GetColumns() {
        return Columns;
    }
    public ExtendedRecord2[] GetRows() {
        return Rows;
    }
    /// <summary>
    /// Writes Columns, Sections, Rows, the mode as an int, then Description. For example, Columns
    /// holding one record followed by a null slot starts with the int 2, a 1 byte and that record's
    /// fields, then a single 0 byte. Strings use BinaryWriter's length-prefixed format, so the
    /// reader must use the same text encoding as the writer.
    /// </summary>
    public void Serialize(System.IO.BinaryWriter binaryWriter) {
        // -1 marks a null array and 0 marks an empty one. ReadFrom treats any negative count as
        // null.
        if (Columns == null) {
            binaryWriter.Write(-1);
        } else {
            binaryWriter.Write(Columns.Length);
            for (int i = 0; i < Columns.Length; i++) {
                // Each slot gets a presence byte, so null entries keep their index in the array.
                if (Columns[i] == null) {
                    binaryWriter.Write((byte)0);
                } else {
                    binaryWriter.Write((byte)1);
                    // Column fields follow a fixed order that ReadFrom repeats field by field.
                    // Inserting, removing or reordering one here without the same change there
                    // shifts every later value in the stream.
                    binaryWriter.Write(Columns[i].Id);
                    // A nullable string is written as a 0 byte, or as a 1 byte followed by the
                    // string, because BinaryWriter.Write(string) rejects null.
                    if (Columns[i].Name == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Columns[i].Name);
                    }
                    // Only year, month and day are stored, each as a four-byte int. Any
                    // time-of-day part of Date is lost, and the value comes back at midnight.
                    binaryWriter.Write(Columns[i].Date.Year);
                    binaryWriter.Write(Columns[i].Date.Month);
                    binaryWriter.Write(Columns[i].Date.Day);
                    binaryWriter.Write(Columns[i].IsPaid);
                    binaryWriter.Write(Columns[i].Type);
                    if (Columns[i].Notes == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Columns[i].Notes);
                    }
                    if (Columns[i].Reference == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Columns[i].Reference);
                    }
                    // A nullable int uses the same flag-then-value scheme and leaves out the value
                    // when absent. An absent Count therefore takes one byte, and a present one
                    // takes five.
                    if (Columns[i].Count.HasValue) {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Columns[i].Count.Value);
                    } else {
                        binaryWriter.Write((byte)0);
                    }
                    if (Columns[i].Code == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Columns[i].Code);
                    }
                    // The three date parts of DueDate are written only when it has a value.
                    if (Columns[i].DueDate.HasValue) {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Columns[i].DueDate.Value.Year);
                        binaryWriter.Write(Columns[i].DueDate.Value.Month);
                        binaryWriter.Write(Columns[i].DueDate.Value.Day);
                    } else {
                        binaryWriter.Write((byte)0);
                    }
                    if (Columns[i].Number.HasValue) {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Columns[i].Number.Value);
                    } else {
                        binaryWriter.Write((byte)0);
                    }
                    if (Columns[i].Comment == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Columns[i].Comment);
                    }
                }
            }
        }
        // Sections use the same count and per-slot presence scheme as Columns.
        if (Sections == null) {
            binaryWriter.Write(-1);
        } else {
            binaryWriter.Write(Sections.Length);
            for (int j = 0; j < Sections.Length; j++) {
                if (Sections[j] == null) {
                    binaryWriter.Write((byte)0);
                } else {
                    binaryWriter.Write((byte)1);
                    // Target gets its own presence byte nested inside the section's. A non-null
                    // section with a null Target is written as 1, then 0, then its Name.
                    if (Sections[j].Target == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        // From here the Target is written field for field like a column record.
                        // Any change to the column layout must be mirrored here and in both read
                        // blocks.
                        binaryWriter.Write(Sections[j].Target.Id);
                        if (Sections[j].Target.Name == null) {
                            binaryWriter.Write((byte)0);
                        } else {
                            binaryWriter.Write((byte)1);
                            binaryWriter.Write(Sections[j].Target.Name);
                        }
                        binaryWriter.Write(Sections[j].Target.Date.Year);
                        binaryWriter.Write(Sections[j].Target.Date.Month);
                        binaryWriter.Write(Sections[j].Target.Date.Day);
                        binaryWriter.Write(Sections[j].Target.IsPaid);
                        binaryWriter.Write(Sections[j].Target.Type);
                        if (Sections[j].Target.Notes == null) {
                            binaryWriter.Write((byte)0);
                        } else {
                            binaryWriter.Write((byte)1);
                            binaryWriter.Write(Sections[j].Target.Notes);
                        }
                        if (Sections[j].Target.Reference == null) {
                            binaryWriter.Write((byte)0);
                        } else {
                            binaryWriter.Write((byte)1);
                            binaryWriter.Write(Sections[j].Target.Reference);
                        }
                        if (Sections[j].Target.Count.HasValue) {
                            binaryWriter.Write((byte)1);
                            binaryWriter.Write(Sections[j].Target.Count.Value);
                        } else {
                            binaryWriter.Write((byte)0);
                        }
                        if (Sections[j].Target.Code == null) {
                            binaryWriter.Write((byte)0);
                        } else {
                            binaryWriter.Write((byte)1);
                            binaryWriter.Write(Sections[j].Target.Code);
                        }
                        if (Sections[j].Target.DueDate.HasValue) {
                            binaryWriter.Write((byte)1);
                            binaryWriter.Write(Sections[j].Target.DueDate.Value.Year);
                            binaryWriter.Write(Sections[j].Target.DueDate.Value.Month);
                            binaryWriter.Write(Sections[j].Target.DueDate.Value.Day);
                        } else {
                            binaryWriter.Write((byte)0);
                        }
                        if (Sections[j].Target.Number.HasValue) {
                            binaryWriter.Write((byte)1);
                            binaryWriter.Write(Sections[j].Target.Number.Value);
                        } else {
                            binaryWriter.Write((byte)0);
                        }
                        if (Sections[j].Target.Comment == null) {
                            binaryWriter.Write((byte)0);
                        } else {
                            binaryWriter.Write((byte)1);
                            binaryWriter.Write(Sections[j].Target.Comment);
                        }
                    }
                    // Name comes after the whole Target block, so the reader must finish the
                    // Target before it reaches the Name.
                    if (Sections[j].Name == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Sections[j].Name);
                    }
                }
            }
        }
        // Rows use the same array and slot scheme with their own field set.
        if (Rows == null) {
            binaryWriter.Write(-1);
        } else {
            binaryWriter.Write(Rows.Length);
            for (int k = 0; k < Rows.Length; k++) {
                if (Rows[k] == null) {
                    binaryWriter.Write((byte)0);
                } else {
                    binaryWriter.Write((byte)1);
                    binaryWriter.Write(Rows[k].Position);
                    // Each boolean is written as a single byte.
                    binaryWriter.Write(Rows[k].IsFlagged);
                    if (Rows[k].Title == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].Title);
                    }
                    binaryWriter.Write(Rows[k].IsHidden);
                    binaryWriter.Write(Rows[k].number);
                    // This int lines up with the second Position read in ReadFrom. The write and
                    // the read must stay paired, or every later row field shifts.
                    binaryWriter.Write(Rows[k].Position);
                    // Like the record dates, timestamp keeps only its date part.
                    binaryWriter.Write(Rows[k].timestamp.Year);
                    binaryWriter.Write(Rows[k].timestamp.Month);
                    binaryWriter.Write(Rows[k].timestamp.Day);
                    if (Rows[k].limit.HasValue) {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].limit.Value);
                    } else {
                        binaryWriter.Write((byte)0);
                    }
                    if (Rows[k].name == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].name);
                    }
                    // amount and balance are decimals, written as 16 bytes each.
                    binaryWriter.Write(Rows[k].amount);
                    binaryWriter.Write(Rows[k].balance);
                    if (Rows[k].label == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].label);
                    }
                    if (Rows[k].reference == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].reference);
                    }
                    if (Rows[k].status == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].status);
                    }
                    if (Rows[k].groupId.HasValue) {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].groupId.Value);
                    } else {
                        binaryWriter.Write((byte)0);
                    }
                    if (Rows[k].key == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].key);
                    }
                    // count has no flag byte and is always written.
                    binaryWriter.Write(Rows[k].count);
                    if (Rows[k].kind == null) {
                        binaryWriter.Write((byte)0);
                    } else {
                        binaryWriter.Write((byte)1);
                        binaryWriter.Write(Rows[k].kind);
                    }
                }
            }
        }
        // Mode2 is written as its underlying int. Stored data keeps its meaning only while the
        // enum's numeric values stay the same.
        binaryWriter.Write((int)Mode2);
        // Description is the final field. The early return skips only the string, after its 0 flag
        // byte has been written.
        if (Description == null) {
            binaryWriter.Write((byte)0);
            return;
        }
        binaryWriter.Write((byte)1);
        binaryWriter.Write(Description);
    }

    /// <summary>
    /// Creates an empty document and fills it from the reader. If ReadFrom throws, for example
    /// EndOfStreamException on a short stream or IOException on an impossible date, the partly
    /// filled instance is dropped and the exception reaches the caller.
    /// </summary>
    public static TableDocument Deserialize(System.IO.BinaryReader binaryReader) {
        TableDocument result = new TableDocument();
        result.ReadFrom(binaryReader);
        return result;
    }

    /// <summary>
    /// Mirrors Serialize step by step, reading every count, flag and value in the order it was
    /// written. Any flag byte other than 0 counts as present, so only an exact 0 yields null or an
    /// empty nullable.
    /// </summary>
    private void ReadFrom(System.IO.BinaryReader binaryReader) {
        int num = binaryReader.ReadInt32();
        // Any negative count restores a null array, not only -1, and 0 gives an empty array.
        if (num < 0) {
            Columns = null;
        } else {
            // The array is sized from the stream before any element is read. Slots whose presence
            // byte is 0 stay null.
            Columns = new AppointmentRecord[num];
            for (int i = 0; i < num; i++) {
                if (binaryReader.ReadByte() == 0) {
                    Columns[i] = null;
                } else {
                    Columns[i] = new AppointmentRecord();
                    Columns[i].Id = binaryReader.ReadInt32();
                    if (binaryReader.ReadByte() == 0) {
                        Columns[i].Name = null;
                    } else {
                        Columns[i].Name = binaryReader.ReadString();
                    }
                    // The three parts are read into locals first so the DateTime can be built in
                    // one step.
                    int year = binaryReader.ReadInt32();
                    int month = binaryReader.ReadInt32();
                    int day = binaryReader.ReadInt32();
                    // An impossible combination such as month 13 or day 0 makes the DateTime
                    // constructor throw ArgumentOutOfRangeException. That is rethrown as an
                    // IOException, so callers see one failure type for bad stream data, and the
                    // original exception is not attached.
                    try {
                        Columns[i].Date = new System.DateTime(year, month, day);
                    } catch (System.ArgumentOutOfRangeException) {
                        throw new System.IO.IOException();
                    }
                    Columns[i].IsPaid = binaryReader.ReadBoolean();
                    Columns[i].Type = binaryReader.ReadInt32();
                    if (binaryReader.ReadByte() == 0) {
                        Columns[i].Notes = null;
                    } else {
                        Columns[i].Notes = binaryReader.ReadString();
                    }
                    if (binaryReader.ReadByte() == 0) {
                        Columns[i].Reference = null;
                    } else {
                        Columns[i].Reference = binaryReader.ReadString();
                    }
                    // This test is != 0 rather than == 0 but means the same thing: a nonzero flag
                    // means a value follows.
                    if (binaryReader.ReadByte() != 0) {
                        Columns[i].Count = new System.Nullable<int>(binaryReader.ReadInt32());
                    } else {
                        Columns[i].Count = default(System.Nullable<int>);
                    }
                    if (binaryReader.ReadByte() == 0) {
                        Columns[i].Code = null;
                    } else {
                        Columns[i].Code = binaryReader.ReadString();
                    }
                    // When the flag is set, exactly three ints follow. When it is 0, nothing more
                    // is read for DueDate.
                    if (binaryReader.ReadByte() != 0) {
                        int year2 = binaryReader.ReadInt32();
                        int month2 = binaryReader.ReadInt32();
                        int day2 = binaryReader.ReadInt32();
                        try {
                            Columns[i].DueDate = new System.Nullable<System.DateTime>(new System.DateTime(year2, month2, day2));
                        } catch (System.ArgumentOutOfRangeException) {
                            throw new System.IO.IOException();
                        }
                    } else {
                        Columns[i].DueDate = default(System.Nullable<System.DateTime>);
                    }
                    if (binaryReader.ReadByte() != 0) {
                        Columns[i].Number = new System.Nullable<int>(binaryReader.ReadInt32());
                    } else {
                        Columns[i].Number = default(System.Nullable<int>);
                    }
                    if (binaryReader.ReadByte() == 0) {
                        Columns[i].Comment = null;
                    } else {
                        Columns[i].Comment = binaryReader.ReadString();
                    }
                }
            }
        }
        // Sections start right after the last column byte, with no marker between blocks. Any
        // mismatch in the column layout corrupts everything from here on.
        int num2 = binaryReader.ReadInt32();
        if (num2 < 0) {
            Sections = null;
        } else {
            Sections = new ResolvedTarget[num2];
            for (int j = 0; j < num2; j++) {
                if (binaryReader.ReadByte() == 0) {
                    Sections[j] = null;
                } else {
                    Sections[j] = new ResolvedTarget();
                    // This is the inner presence byte for Target. When it is 0, the reader goes
                    // straight to the section Name.
                    if (binaryReader.ReadByte() == 0) {
                        Sections[j].Target = null;
                    } else {
                        // Target fields are read in the same order as a column record above.
                        Sections[j].Target = new AppointmentRecord();
                        Sections[j].Target.Id = binaryReader.ReadInt32();
                        if (binaryReader.ReadByte() == 0) {
                            Sections[j].Target.Name = null;
                        } else {
                            Sections[j].Target.Name = binaryReader.ReadString();
                        }
                        int year3 = binaryReader.ReadInt32();
                        int month3 = binaryReader.ReadInt32();
                        int day3 = binaryReader.ReadInt32();
                        // An impossible target date fails the same way as a column date.
                        try {
                            Sections[j].Target.Date = new System.DateTime(year3, month3, day3);
                        } catch (System.ArgumentOutOfRangeException) {
                            throw new System.IO.IOException();
                        }
                        Sections[j].Target.IsPaid = binaryReader.ReadBoolean();
                        Sections[j].Target.Type = binaryReader.ReadInt32();
                        if (binaryReader.ReadByte() == 0) {
                            Sections[j].Target.Notes = null;
                        } else {
                            Sections[j].Target.Notes = binaryReader.ReadString();
                        }
                        if (binaryReader.ReadByte() == 0) {
                            Sections[j].Target.Reference = null;
                        } else {
                            Sections[j].Target.Reference = binaryReader.ReadString();
                        }
                        if (binaryReader.ReadByte() != 0) {
                            Sections[j].Target.Count = new System.Nullable<int>(binaryReader.ReadInt32());
                        } else {
                            Sections[j].Target.Count = default(System.Nullable<int>);
                        }
                        if (binaryReader.ReadByte() == 0) {
                            Sections[j].Target.Code = null;
                        } else {
                            Sections[j].Target.Code = binaryReader.ReadString();
                        }
                        if (binaryReader.ReadByte() != 0) {
                            int year4 = binaryReader.ReadInt32();
                            int month4 = binaryReader.ReadInt32();
                            int day4 = binaryReader.ReadInt32();
                            try {
                                Sections[j].Target.DueDate = new System.Nullable<System.DateTime>(new System.DateTime(year4, month4, day4));
                            } catch (System.ArgumentOutOfRangeException) {
                                throw new System.IO.IOException();
                            }
                        } else {
                            Sections[j].Target.DueDate = default(System.Nullable<System.DateTime>);
                        }
                        if (binaryReader.ReadByte() != 0) {
                            Sections[j].Target.Number = new System.Nullable<int>(binaryReader.ReadInt32());
                        } else {
                            Sections[j].Target.Number = default(System.Nullable<int>);
                        }
                        if (binaryReader.ReadByte() == 0) {
                            Sections[j].Target.Comment = null;
                        } else {
                            Sections[j].Target.Comment = binaryReader.ReadString();
                        }
                    }
                    // The section Name is read only after the full Target block, matching
                    // Serialize.
                    if (binaryReader.ReadByte() == 0) {
                        Sections[j].Name = null;
                    } else {
                        Sections[j].Name = binaryReader.ReadString();
                    }
                }
            }
        }
        // Rows begin immediately after the sections block.
        int num3 = binaryReader.ReadInt32();
        if (num3 < 0) {
            Rows = null;
        } else {
            Rows = new ExtendedRecord2[num3];
            for (int k = 0; k < num3; k++) {
                if (binaryReader.ReadByte() == 0) {
                    Rows[k] = null;
                } else {
                    Rows[k] = new ExtendedRecord2();
                    // A few fields later, the second Position read overwrites this value. Both
                    // reads are needed to stay aligned with the two writes in Serialize.
                    Rows[k].Position = binaryReader.ReadInt32();
                    Rows[k].IsFlagged = binaryReader.ReadBoolean();
                    if (binaryReader.ReadByte() == 0) {
                        Rows[k].Title = null;
                    } else {
                        Rows[k].Title = binaryReader.ReadString();
                    }
                    Rows[k].IsHidden = binaryReader.ReadBoolean();
                    Rows[k].number = binaryReader.ReadInt32();
                    Rows[k].Position = binaryReader.ReadInt32();
                    int year5 = binaryReader.ReadInt32();
                    int month5 = binaryReader.ReadInt32();
                    int day5 = binaryReader.ReadInt32();
                    try {
                        Rows[k].timestamp = new System.DateTime(year5, month5, day5);
                    } catch (System.ArgumentOutOfRangeException) {
                        throw new System.IO.IOException();
                    }
                    if (binaryReader.ReadByte() != 0) {
                        Rows[k].limit = new System.Nullable<int>(binaryReader.ReadInt32());
                    } else {
                        Rows[k].limit = default(System.Nullable<int>);
                    }
                    if (binaryReader.ReadByte() == 0) {
                        Rows[k].name = null;
                    } else {
                        Rows[k].name = binaryReader.ReadString();
                    }
                    // Each decimal is read as 16 bytes, matching BinaryWriter.Write(decimal).
                    Rows[k].amount = binaryReader.ReadDecimal();
                    Rows[k].balance = binaryReader.ReadDecimal();
                    if (binaryReader.ReadByte() == 0) {
                        Rows[k].label = null;
                    } else {
                        Rows[k].label = binaryReader.ReadString();
                    }
                    if (binaryReader.ReadByte() == 0) {
                        Rows[k].reference = null;
                    } else {
                        Rows[k].reference = binaryReader.ReadString();
                    }
                    if (binaryReader.ReadByte() == 0) {
                        Rows[k].status = null;
                    } else {
                        Rows[k].status = binaryReader.ReadString();
                    }
                    if (binaryReader.ReadByte() != 0) {
                        Rows[k].groupId = new System.Nullable<int>(binaryReader.ReadInt32());
                    } else {
                        Rows[k].groupId = default(System.Nullable<int>);
                    }
                    if (binaryReader.ReadByte() == 0) {
                        Rows[k].key = null;
                    } else {
                        Rows[k].key = binaryReader.ReadString();
                    }
                    // count has no flag byte, so it is read unconditionally.
                    Rows[k].count = binaryReader.ReadInt32();
                    if (binaryReader.ReadByte() == 0) {
                        Rows[k].kind = null;
                    } else {
                        Rows[k].kind = binaryReader.ReadString();
                    }
                }
            }
        }
        // The mode follows the rows block. The cast turns any int read into a ResultCode, so
        // stored values depend on the enum's numbers staying the same.
        Mode2 = (ResultCode)binaryReader.ReadInt32();
        // Description is the last field read, and nothing follows it in the stream.
        if (binaryReader.ReadByte() == 0) {
            Description = null;
        } else {
            Description = binaryReader.ReadString();
        }
    }
}
