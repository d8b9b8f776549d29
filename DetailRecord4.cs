/// <summary>
/// Форма PaymentRegisterReport
/// </summary>
[global::System.Serializable()]
internal sealed class DetailRecord4 : ItemBase
{
    #region Поля

    /// <summary>
    /// Содержит свойства печати регистра платежей.
    /// </summary>
    internal ColumnDefinition2 Detail;
    #endregion

    #region Свойства
    /// <summary>
    /// Used by Load; Detail stays null until ReadFrom sets it.
    /// </summary>
    public DetailRecord4()
        : base()
    {
    }

    /// <summary>
    /// Passes the result code and description to ItemBase and keeps the report row as the single
    /// item this object carries.
    /// </summary>
    public DetailRecord4(ResultCode frormType, string countUpdatedRecord, ColumnDefinition2 paymentRegisterReportRow)
        : base(frormType, countUpdatedRecord)
    {
        Detail = paymentRegisterReportRow;
    }
    #endregion

    /// <summary>
    /// Always reports a single item, matching Content, which returns the one Detail object.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object Content
    { get {
        return Detail;
    } }

    #region Методы

    /// <summary>
    /// Получить объект со свойствами для печати регистра платежей.
    /// </summary>
    /// <returns>Содержит свойства печати регистра платежей.</returns>
    public ColumnDefinition2 GetDetail()
    {
        return Detail;
    }
    #endregion

    #region Методы сериализации


    /// <summary>
    /// Запись объекта в поток двоичного файла.
    /// </summary>
    /// <param name="bw">Объект записи в поток двоичных файлов.</param>
    public void WriteTo(global::System.IO.BinaryWriter bw)
    {
        // Layout: a presence byte for Detail and, if it is 1, the Detail fields in a fixed order,
        // then Mode2 as int32 and the flagged Description; ReadFrom must read exactly this order
        // or every later field is misread.
        if (Detail == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            // BinaryWriter writes value0 as one byte, and ReadFrom reads it back with ReadBoolean.
            bw.Write(Detail.value0);
            // Each nullable string is a flag byte (0 for null, 1 for present) followed by the
            // length-prefixed string, so null and an empty string stay distinct.
            if (Detail.pattern == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.pattern);
            }
            bw.Write(Detail.scale);
            if (Detail.format == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.format);
            }
            // The nullable precision uses the same flag byte and then a four-byte int when a value
            // is present.
            if (Detail.precision == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write((int)(Detail.precision));
            }
            if (Detail.prefix == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.prefix);
            }
            if (Detail.caption == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.caption);
            }
            // Enums such as descriptor and order are stored as their int32 value and cast back on
            // read.
            bw.Write((int)(Detail.descriptor));
            // A count of -1 stands for a null indexes array, while 0 writes an empty one.
            if (Detail.indexes == null)
            {
                bw.Write((int)(-1));
            }
            else
            {
                bw.Write((int)(Detail.indexes.Length));
                for (int i = 0; i < Detail.indexes.Length; i++)
                {
                    // Every slot gets its own flag byte, so null entries inside the array survive
                    // the round trip.
                    if (Detail.indexes[i] == null)
                    {
                        bw.Write((byte)0);
                    }
                    else
                    {
                        bw.Write((byte)1);
                        // A present KindValue takes eight bytes: its kind as int32 and then its
                        // int value.
                        bw.Write((int)(Detail.indexes[i].GetKind()));
                        bw.Write(Detail.indexes[i].GetValue());
                    }
                }
            }
            bw.Write(Detail.length);
            if (Detail.suffix == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.suffix);
            }
            if (Detail.label == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.label);
            }
            if (Detail.alias == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.alias);
            }
            if (Detail.comment == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.comment);
            }
            bw.Write((int)(Detail.order));
            if (Detail.name == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.name);
            }
        }
        // Example: with Detail null and Description "ab", the stream is byte 0, four bytes of
        // Mode2, byte 1, then a one-byte length 2 and the two characters, nine bytes in all.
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
    /// Factory for deserialization: the parameterless constructor leaves all fields at their
    /// defaults, and ReadFrom overwrites them from the stream.
    /// </summary>
    public static DetailRecord4 Load(global::System.IO.BinaryReader br)
    {
        DetailRecord4 __obj = new DetailRecord4();
        __obj.ReadFrom(br);
        return __obj;
    }

    private void ReadFrom(global::System.IO.BinaryReader br)
    {
        // A zero flag leaves Detail null and skips straight to Mode2; any other value is taken as
        // present.
        if (br.ReadByte() == 0)
        {
            Detail = null;
        }
        else
        {
            // A new ColumnDefinition2 is filled field by field in the order WriteTo used.
            Detail = new ColumnDefinition2();
            Detail.value0 = (bool)(br.ReadBoolean());
            if (br.ReadByte() == 0)
            {
                Detail.pattern = null;
            }
            else
            {
                Detail.pattern = (string)(br.ReadString());
            }
            Detail.scale = (int)(br.ReadInt32());
            if (br.ReadByte() == 0)
            {
                Detail.format = null;
            }
            else
            {
                Detail.format = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                // A zero flag yields a precision with no value rather than zero.
                Detail.precision = (global::System.Nullable<int>)(null);
            }
            else
            {
                Detail.precision = (global::System.Nullable<int>)(br.ReadInt32());
            }
            if (br.ReadByte() == 0)
            {
                Detail.prefix = null;
            }
            else
            {
                Detail.prefix = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.caption = null;
            }
            else
            {
                Detail.caption = (string)(br.ReadString());
            }
            Detail.descriptor = (CatalogKind)(br.ReadInt32());
            // A negative count restores null; otherwise an array of exactly that many slots is
            // created, and each slot reads its own flag.
            int __count = br.ReadInt32();
            if (__count < 0)
            {
                Detail.indexes = null;
            }
            else
            {
                Detail.indexes = new KindValue[__count];
                for (int i = 0; i < __count; i++)
                {
                    if (br.ReadByte() == 0)
                    {
                        Detail.indexes[i] = null;
                    }
                    else
                    {
                        // Both parts of the pair are read as int32, kind first, matching WriteTo.
                        Detail.indexes[i] = new KindValue();
                        Detail.indexes[i].Kind = (ImportField)(br.ReadInt32());
                        Detail.indexes[i].Value = (int)(br.ReadInt32());
                    }
                }
            }
            // length is read after the whole indexes array, so its position in the stream depends
            // on how many entries came before it.
            Detail.length = (int)(br.ReadInt32());
            if (br.ReadByte() == 0)
            {
                Detail.suffix = null;
            }
            else
            {
                Detail.suffix = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.label = null;
            }
            else
            {
                Detail.label = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.alias = null;
            }
            else
            {
                Detail.alias = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.comment = null;
            }
            else
            {
                Detail.comment = (string)(br.ReadString());
            }
            // order is an int32 cast back to CodePage with no range check.
            Detail.order = (CodePage)(br.ReadInt32());
            if (br.ReadByte() == 0)
            {
                Detail.name = null;
            }
            else
            {
                Detail.name = (string)(br.ReadString());
            }
        }
        // Mode2 and Description come last, after the optional Detail block, as WriteTo wrote them.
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
