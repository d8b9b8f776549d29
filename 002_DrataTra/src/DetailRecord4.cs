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
    public DetailRecord4()
        : base()
    {
    }

    public DetailRecord4(ResultCode frormType, string countUpdatedRecord, ColumnDefinition2 paymentRegisterReportRow)
        : base(frormType, countUpdatedRecord)
    {
        Detail = paymentRegisterReportRow;
    }
    #endregion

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
        if (Detail == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            bw.Write(Detail.IsRequired);
            if (Detail.Name == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Name);
            }
            // Length, buf, Scale and Order are always written with no flag byte, so they can never
            // be null.
            bw.Write(Detail.Length);
            if (Detail.Caption == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Caption);
            }
            if (Detail.Precision == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                // Precision is a nullable int, and it is written as a flag byte followed by an
                // int32.
                bw.Write((int)(Detail.Precision));
            }
            if (Detail.Comment == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Comment);
            }
            if (Detail.Alias == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Alias);
            }
            bw.Write((int)(Detail.buf));
            // Indexes uses an int32 count where -1 means null, and each element has its own
            // presence byte.
            if (Detail.Indexes == null)
            {
                bw.Write((int)(-1));
            }
            else
            {
                bw.Write((int)(Detail.Indexes.Length));
                for (int i = 0; i < Detail.Indexes.Length; i++)
                {
                    if (Detail.Indexes[i] == null)
                    {
                        bw.Write((byte)0);
                    }
                    else
                    {
                        bw.Write((byte)1);
                        // Each index is written as Kind cast to an int32, followed by Value.
                        bw.Write((int)(Detail.Indexes[i].GetKind()));
                        bw.Write(Detail.Indexes[i].GetValue());
                    }
                }
            }
            bw.Write(Detail.Scale);
            if (Detail.Prefix == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Prefix);
            }
            if (Detail.Suffix == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Suffix);
            }
            if (Detail.Format == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Format);
            }
            if (Detail.Pattern == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Pattern);
            }
            bw.Write((int)(Detail.Order));
            if (Detail.Label == null)
            {
                bw.Write((byte)0);
            }
            else
            {
                bw.Write((byte)1);
                bw.Write(Detail.Label);
            }
        }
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

    public static DetailRecord4 Load(global::System.IO.BinaryReader br)
    {
        DetailRecord4 __obj = new DetailRecord4();
        __obj.ReadFrom(br);
        return __obj;
    }

    /// <summary>
    /// Reads the fields in exactly the order WriteTo writes them. Any change to one method must be
    /// mirrored in the other.
    /// </summary>
    private void ReadFrom(global::System.IO.BinaryReader br)
    {
        if (br.ReadByte() == 0)
        {
            Detail = null;
        }
        else
        {
            Detail = new ColumnDefinition2();
            Detail.IsRequired = (bool)(br.ReadBoolean());
            if (br.ReadByte() == 0)
            {
                Detail.Name = null;
            }
            else
            {
                Detail.Name = (string)(br.ReadString());
            }
            Detail.Length = (int)(br.ReadInt32());
            if (br.ReadByte() == 0)
            {
                Detail.Caption = null;
            }
            else
            {
                Detail.Caption = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.Precision = (global::System.Nullable<int>)(null);
            }
            else
            {
                Detail.Precision = (global::System.Nullable<int>)(br.ReadInt32());
            }
            if (br.ReadByte() == 0)
            {
                Detail.Comment = null;
            }
            else
            {
                Detail.Comment = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.Alias = null;
            }
            else
            {
                Detail.Alias = (string)(br.ReadString());
            }
            // The value is cast back to CatalogKind without any range check.
            Detail.buf = (CatalogKind)(br.ReadInt32());
            int __count = br.ReadInt32();
            // A negative count gives a null Indexes array, while zero gives an empty one.
            if (__count < 0)
            {
                Detail.Indexes = null;
            }
            else
            {
                // The array is allocated directly from the stream count, so a corrupted count can
                // ask for a very large allocation.
                Detail.Indexes = new KindValue[__count];
                for (int i = 0; i < __count; i++)
                {
                    if (br.ReadByte() == 0)
                    {
                        Detail.Indexes[i] = null;
                    }
                    else
                    {
                        Detail.Indexes[i] = new KindValue();
                        Detail.Indexes[i].Kind = (ImportField)(br.ReadInt32());
                        Detail.Indexes[i].Value = (int)(br.ReadInt32());
                    }
                }
            }
            Detail.Scale = (int)(br.ReadInt32());
            if (br.ReadByte() == 0)
            {
                Detail.Prefix = null;
            }
            else
            {
                Detail.Prefix = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.Suffix = null;
            }
            else
            {
                Detail.Suffix = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.Format = null;
            }
            else
            {
                Detail.Format = (string)(br.ReadString());
            }
            if (br.ReadByte() == 0)
            {
                Detail.Pattern = null;
            }
            else
            {
                Detail.Pattern = (string)(br.ReadString());
            }
            // The value is cast back to CodePage without any range check.
            Detail.Order = (CodePage)(br.ReadInt32());
            if (br.ReadByte() == 0)
            {
                Detail.Label = null;
            }
            else
            {
                Detail.Label = (string)(br.ReadString());
            }
        }
        // The base fields are read last, matching the end of WriteTo.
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
