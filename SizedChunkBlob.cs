/// <summary>
/// Объект для настройки формы типов документа
/// </summary>
[global::System.Serializable()]
internal sealed class SizedChunkBlob : BinaryPayload2
{
    #region Поля
    /// <summary>
    /// Written before the revision, as the first int32 of the record.
    /// </summary>
    internal int Size;
    #endregion

    #region Свойства
    public SizedChunkBlob()
        : base()
    {

    }

    /// <summary>
    /// The first two arguments go to BinaryPayload2; the third is kept in Size.
    /// </summary>
    public SizedChunkBlob(int objectAction, byte[] xmlObject, int voucherTypeID)
        : base(objectAction, xmlObject)
    {
        Size = voucherTypeID;
    }

    /// <summary>
    /// Получает ИД типа документа
    /// </summary>
    public int GetSize()
    {
        return Size;
    }
    #endregion

    #region Методы


    /// <summary>
    /// Запись объекта в поток двоичного файла.
    /// </summary>
    /// <param name="bw">Объект записи в поток двоичных файлов.</param>
    public void WriteTo(global::System.IO.BinaryWriter bw)
    {
        // Layout: Size, revision, payload length (-1 for null) and then the bytes, the same shape
        // as IndexedChunkBlob.
        bw.Write(Size);
        bw.Write(revision);
        if (payload == null)
        {
            bw.Write((int)(-1));
        }
        else
        {
            bw.Write((int)(payload.Length));
            bw.Write(payload, 0, (int)(payload.Length));
        }
    }

    /// <summary>
    /// Factory that creates an empty instance and fills it through ReadFrom.
    /// </summary>
    public static SizedChunkBlob Load(global::System.IO.BinaryReader br)
    {
        SizedChunkBlob __obj = new SizedChunkBlob();
        __obj.ReadFrom(br);
        return __obj;
    }

    private void ReadFrom(global::System.IO.BinaryReader br)
    {
        // Reads in write order; swapping Size and revision would still parse but would silently
        // exchange their values.
        Size = br.ReadInt32();
        revision = br.ReadInt32();
        int __count = br.ReadInt32();
        // Any negative length gives a null payload.
        if (__count < 0)
        {
            payload = null;
        }
        else
        {
            payload = new byte[__count];
            payload = (byte[])(br.ReadBytes(__count));
        }
    }
    #endregion
}
