/// <summary>
/// Объект возврашения документа к ее родителю.
/// </summary>
[global::System.Serializable()]
internal sealed class IndexedChunkBlob : BinaryPayload2
{
    #region Поля
    /// <summary>
    /// Written ahead of the revision, so its int32 is the first four bytes of the record.
    /// </summary>
    internal int Index;
    #endregion

    #region Свойства
    public IndexedChunkBlob()
        : base()
    {
    }

    /// <summary>
    /// The first two arguments go to BinaryPayload2, and the third is kept alongside them as Index.
    /// </summary>
    public IndexedChunkBlob(int objectAction, byte[] xmlObject, int documentID)
        : base(objectAction, xmlObject)
    {
        Index = documentID;
    }
    #endregion

    #region Методы


    /// <summary>
    /// Получает ИД документа.
    /// </summary>
    /// <returns>ИД документа.</returns>
    public int GetIndex()
    {
        return Index;
    }
    #endregion

    #region Методы сериализации

    /// <summary>
    /// Запись объекта в поток двоичного файла.
    /// </summary>
    /// <param name="bw">Объект записи в поток двоичных файлов.</param>
    public void WriteTo(global::System.IO.BinaryWriter bw)
    {
        // The layout matches ChunkBlob with one int32 put in front: index, revision, payload
        // length (-1 for null) and the bytes.
        bw.Write(Index);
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
    public static IndexedChunkBlob Load(global::System.IO.BinaryReader br)
    {
        IndexedChunkBlob __obj = new IndexedChunkBlob();
        __obj.ReadFrom(br);
        return __obj;
    }

    private void ReadFrom(global::System.IO.BinaryReader br)
    {
        // Fields are read in the order they were written; reading the revision first would shift
        // every value by four bytes.
        Index = br.ReadInt32();
        revision = br.ReadInt32();
        int __count = br.ReadInt32();
        // A negative length restores a null payload.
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
