/// <summary>
/// Узел с порядковым номером.
/// </summary>
internal sealed class SequenceNumber : NodeBase
{
    /// <summary>
    /// Значение номера.
    /// </summary>
    internal int value;

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public SequenceNumber()
    {
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="num">Значение номера.</param>
    public SequenceNumber(int num)
    {
        // The number is stored as given; no range is checked.
        value = num;
    }

    /// <summary>
    /// Возвращает значение номера.
    /// </summary>
    public int GetValue()
    {
        return value;
    }
}
