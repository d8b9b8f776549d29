/// <summary>
/// Объект для запроса последних данных из БД
/// </summary>
[global::System.Serializable()]
internal sealed class CodeHolder : NodeBase
{
    #region Поля
    internal int Code;
    #endregion

    #region Свойства
    public CodeHolder()
    {

    }

    /// <summary>
    /// Holds a single integer code, and nothing else is stored.
    /// </summary>
    public CodeHolder(int userID)
    {
        Code = userID;
    }

    /// <summary>
    /// Получает ИД пользователя
    /// </summary>
    public int GetCode()
    {
        return Code;
    }
    #endregion
}
