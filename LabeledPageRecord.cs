/// <summary>
/// Запись параметра с дополнительной меткой.
/// </summary>
internal sealed class LabeledPageRecord : OptionRecord
{
    /// <summary>
    /// Дополнительная метка.
    /// </summary>
    internal string label3;

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public LabeledPageRecord()
    {
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    public LabeledPageRecord(int num, string ttl, int? parentNum, string first,
        string second, string label) : base(num, ttl, parentNum, first, second)
    {
        // The fields set by the base constructor come first, then the extra label.
        label3 = label;
    }

    /// <summary>
    /// Возвращает дополнительную метку.
    /// </summary>
    public string GetLabel3()
    {
        return label3;
    }
}
