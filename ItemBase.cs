/// <summary>
/// Abstract base for result items that carry a ResultCode and a description string; subclasses say
/// through Cardinality and Content what they hold, and each serializing subclass here writes Mode2
/// and Description after its own data.
/// </summary>
public abstract class ItemBase
{
    #region Поля
    internal ResultCode Mode2;
    internal string Description;
    #endregion

    public abstract ViewMode2 Cardinality { get; }

    public abstract object Content { get; }

    #region Свойства
    public ItemBase()
    {
    }

    public ItemBase(ResultCode formType, string countUpdatedRecord)
    {
        Mode2 = formType;
        Description = countUpdatedRecord;
    }

    public ResultCode GetMode()
    {
        return Mode2;
    }

    public void SetMode(ResultCode value)
    {
        Mode2 = value;
    }

    public string GetDescription()
    {
        return Description;
    }

    public void SetDescription(string value)
    {
        Description = value;
    }
    #endregion

    /// <summary>
    /// Returns null unless a subclass overrides it, as EntryList does with its entries.
    /// </summary>
    public virtual NodeBase[] Children
    {
        get { return null; }
    }
}
