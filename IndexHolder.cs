/// <summary>
/// Объект ответа об ошибке при отправке отчета.
/// </summary>
[global::System.Serializable()]
internal sealed class IndexHolder : NodeBase
{
    #region Поля
    internal int Index;
    #endregion
    #region Свойства

    public IndexHolder()
        : base()
    {

    }

    /// <summary>
    /// Holds a single integer index, and nothing else is stored.
    /// </summary>
    public IndexHolder(int consoleMessageTypeID)
        : base()
    {
        this.Index = consoleMessageTypeID;
    }

    public int GetIndex()
    {
        return Index;
    }
    #endregion
}
