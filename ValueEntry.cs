/// <summary>
/// Result item that holds a PayloadData object and an optional label string besides the ItemBase
/// code and description; WriteTo and ReadFrom move it through a binary stream, and for the payload
/// only a presence byte is stored, not its contents.
/// </summary>
[global::System.Serializable()]
internal sealed class ValueEntry : ItemBase
{
    #region Поля
    internal PayloadData Payload;
    internal string Label;
    #endregion

    #region Свойства
    public ValueEntry()
        : base()
    {

    }

    /// <summary>
    /// Leaves Label null; the four-argument constructor sets it as well.
    /// </summary>
    public ValueEntry(ResultCode formType, string countUpdatedRecord, PayloadData formUniqueObject)
        : base(formType, countUpdatedRecord)
    {
        Payload = formUniqueObject;
    }

    public ValueEntry(ResultCode formType, string countUpdatedRecord, PayloadData formUniqueObject, string formChildUniqueObject)
        : base(formType, countUpdatedRecord)
    {
        Payload = formUniqueObject;
        Label = formChildUniqueObject;
    }
    #endregion

    #region Методы

    /// <summary>
    /// Метод, возвращает уникальный дочерний объект.
    /// </summary>
    /// <returns>Дочерний уникальный объект.</returns>
    public string GetLabel()
    {
        return Label;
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
        return Payload;
    } }

    public PayloadData GetPayload()
    {
        return Payload;
    }

    #region Методы сериализации


    /// <summary>
    /// Запись объекта в поток двоичного файла.
    /// </summary>
    /// <param name="bw">Объект записи в поток двоичных файлов.</param>
    public void WriteTo(global::System.IO.BinaryWriter bw)
    {
        // Запись объекта
        if (Payload == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            // Only the flag byte is written for Payload; none of its fields follow, so the next
            // byte in the stream is the Label flag.
            bw.Write((byte)1);
        }

        // Запись дочернего уникального объекта
        if (Label == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            // Label is written as a length-prefixed string after its flag byte, so null and empty
            // stay distinct.
            bw.Write(Label);
        }

        // Mode2 as int32 and the flagged Description end the record, as in the other ItemBase
        // types here.
        bw.Write((int)Mode2);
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

    public static ValueEntry Load(global::System.IO.BinaryReader br)
    {
        ValueEntry __obj = new ValueEntry();
        __obj.ReadFrom(br);
        return __obj;
    }

    private void ReadFrom(global::System.IO.BinaryReader br)
    {
        // Чтение объекта
        if (br.ReadByte() == 0)
        {
            Payload = null;
        }
        else
        {
            // A flag of 1 produces a new PayloadData from its parameterless constructor, since the
            // stream holds no payload fields to read.
            Payload = new PayloadData();
        }

        // Чтение дочернего уникального объекта
        if (br.ReadByte() == 0)
        {
            Label = null;
        }
        else
        {
            Label = (string)(br.ReadString());
        }

        // Example: an entry with no payload, no label and Description null reads as flag 0, flag
        // 0, four bytes of Mode2 and flag 0, seven bytes in all.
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
