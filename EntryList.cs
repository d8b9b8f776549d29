/// <summary>
/// Форма Service
/// </summary>
[global::System.Serializable()]
internal sealed class EntryList : ItemBase
{
    #region Поля
    /// <summary>
    /// Entries may be null and may hold null slots; the serializer keeps both cases apart.
    /// </summary>
    internal EntryData2[] Entries;
    #endregion

    #region Свойства
    public EntryList()
        : base()
    {
    }

    /// <summary>
    /// Stores the array reference as given; the result code and description go to ItemBase.
    /// </summary>
    public EntryList(ResultCode formType, string countUpdatedRecord, EntryData2[] serviceItems)
        : base(formType, countUpdatedRecord)
    {
        Entries = serviceItems;
    }
    #endregion
    #region Методы

    /// <summary>
    /// Получить массив типов свойств на которых действует ксервисная операция
    /// </summary>
    public EntryData2[] GetEntries()
    {
        return Entries;
    }
    #endregion

    /// <summary>
    /// Reports a single item even though Content is an array of entries.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    /// <summary>
    /// Returns the array itself, so changes made through Entries are visible here.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override object Content
    { get {
        return Entries;
    } }

    /// <summary>
    /// Overrides the null default of ItemBase so the entries are also exposed as NodeBase children;
    /// the same array is returned, not a copy.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override NodeBase[] Children
    { get {
        return Entries;
    } }

    #region Методы сериализации

    /// <summary>
    /// Запись объекта в поток двоичного файла.
    /// </summary>
    /// <param name="bw">Объект записи в поток двоичных файлов.</param>
    public void WriteTo(global::System.IO.BinaryWriter bw)
    {
        // A count of -1 marks a null array and 0 an empty one, so a reader sees the difference.
        if (Entries == null)
        {
            bw.Write((int)(-1));
        }
        else
        {
            // Example: two entries, the first null, write count 2, then flag 0 for the first slot
            // and flag 1 plus its fields for the second.
            bw.Write((int)(Entries.Length));
            for (int i = 0; i < Entries.Length; i++)
            {
                // Each slot starts with a flag byte; a null slot writes nothing more.
                if (Entries[i] == null)
                {
                    bw.Write((byte)0);
                }
                else
                {
                    bw.Write((byte)1);

                    // Strings use a flag byte and then the length-prefixed string, which keeps
                    // null apart from empty.
                    if (Entries[i].name == null)
                    {
                        bw.Write((byte)0);
                    }
                    else
                    {
                        bw.Write((byte)1);
                        bw.Write(Entries[i].name);
                    }
                    // The fields are written in the order name, kind, enabled, description,
                    // category and remarks, and ReadFrom must follow the same order.
                    bw.Write((int)(Entries[i].kind));
                    // enabled takes one byte.
                    bw.Write(Entries[i].enabled);
                    if (Entries[i].description == null)
                    {
                        bw.Write((byte)0);
                    }
                    else
                    {
                        bw.Write((byte)1);
                        bw.Write(Entries[i].description);
                    }
                    if (Entries[i].category == null)
                    {
                        bw.Write((byte)0);
                    }
                    else
                    {
                        bw.Write((byte)1);
                        bw.Write(Entries[i].category);
                    }
                    if (Entries[i].remarks == null)
                    {
                        bw.Write((byte)0);
                    }
                    else
                    {
                        bw.Write((byte)1);
                        bw.Write(Entries[i].remarks);
                    }
                }
            }
        }
        // Mode2 and Description follow the whole array, so they can only be read after every entry
        // has been consumed.
        bw.Write((int)(Mode2));
        if (Description == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            bw.Write(Description);
        }
    }

    /// <summary>
    /// Builds an empty EntryList and lets ReadFrom fill it from the stream.
    /// </summary>
    public static EntryList Load(global::System.IO.BinaryReader br)
    {
        EntryList __obj = new EntryList();
        __obj.ReadFrom(br);
        return __obj;
    }

    private void ReadFrom(global::System.IO.BinaryReader br)
    {
        // Any negative count yields a null array; otherwise exactly that many slots are allocated.
        int __count = br.ReadInt32();
        if (__count < 0)
        {
            Entries = null;
        }
        else
        {
            Entries = new EntryData2[__count];
            for (int i = 0; i < __count; i++)
            {
                // A zero flag leaves the slot null and moves on to the next one.
                if (br.ReadByte() == 0)
                {
                    Entries[i] = null;
                }
                else
                {
                    // A fresh EntryData2 is populated field by field in the same order WriteTo
                    // wrote them.
                    Entries[i] = new EntryData2();
                    if (br.ReadByte() == 0)
                    {
                        Entries[i].name = null;
                    }
                    else
                    {
                        Entries[i].name = (string)(br.ReadString());
                    }
                    // kind is stored as an int32 and cast back to FieldKind without any range
                    // check.
                    Entries[i].kind = (FieldKind)(br.ReadInt32());
                    // enabled is read as a single-byte boolean after kind.
                    Entries[i].enabled = (bool)(br.ReadBoolean());
                    if (br.ReadByte() == 0)
                    {
                        Entries[i].description = null;
                    }
                    else
                    {
                        Entries[i].description = (string)(br.ReadString());
                    }
                    if (br.ReadByte() == 0)
                    {
                        Entries[i].category = null;
                    }
                    else
                    {
                        Entries[i].category = (string)(br.ReadString());
                    }
                    if (br.ReadByte() == 0)
                    {
                        Entries[i].remarks = null;
                    }
                    else
                    {
                        Entries[i].remarks = (string)(br.ReadString());
                    }
                }
            }
        }
        // Example: an array holding one null slot, with Description null, reads as count 1, flag
        // 0, four bytes of Mode2 and flag 0.
        Mode2 = (ResultCode)(br.ReadInt32());
        if (br.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = (string)(br.ReadString());
        }
    }
    #endregion
}
