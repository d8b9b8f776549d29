/// <summary>
/// Содержит пару ИД документа и ИД набора параметров документа.
/// </summary>
[global::System.Serializable()]
public sealed class KindValue
{
    #region Поля
    /// <summary>
    /// ИД документа.
    /// </summary>
    internal ImportField Kind;
    /// <summary>
    /// ИД набора параметров документа.
    /// </summary>
    internal int Value;
    #endregion

    #region Свойства
    public KindValue()
    {
    }

    /// <summary>
    /// Holds a Kind and Value pair that DetailRecord4 writes as two int32 values, Kind first.
    /// </summary>
    public KindValue(ImportField voucherTypeID, int expandingFormParameterTypeID)
    {
        Kind = voucherTypeID;
        Value = expandingFormParameterTypeID;
    }

    /// <summary>
    /// ИД документа.
    /// </summary>
    public ImportField GetKind()
    {
        return Kind;
    }

    /// <summary>
    /// ИД набора параметров документа.
    /// </summary>
    public int GetValue()
    {
        return Value;
    }
    #endregion
}
