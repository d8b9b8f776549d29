/// <summary>
/// Базовый класс двоичных данных с номером ревизии.
/// </summary>
public abstract class BinaryPayload2
{
    /// <summary>
    /// Номер ревизии.
    /// </summary>
    internal int revision;

    /// <summary>
    /// Двоичные данные.
    /// </summary>
    internal byte[] payload;

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    internal BinaryPayload2()
    {
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="rev">Номер ревизии.</param>
    /// <param name="data">Двоичные данные.</param>
    public BinaryPayload2(int rev, byte[] data)
    {
        // The payload array is stored by reference, not copied.
        revision = rev;
        payload = data;
    }

    /// <summary>
    /// Возвращает номер ревизии.
    /// </summary>
    /// <returns>Номер ревизии.</returns>
    public int GetRevision()
    {
        return revision;
    }

    /// <summary>
    /// Возвращает двоичные данные.
    /// </summary>
    /// <returns>Двоичные данные.</returns>
    public byte[] GetPayload()
    {
        return payload;
    }
}
