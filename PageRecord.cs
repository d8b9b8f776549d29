/// <summary>
/// Запись страницы.
/// </summary>
public sealed class PageRecord : StatefulRecordBase, IValidatable
{
    #region Поля

    /// <summary>
    /// Владелец.
    /// </summary>
    internal CategoryNode owner;

    /// <summary>
    /// Номер.
    /// </summary>
    internal int number;

    /// <summary>
    /// Заголовок.
    /// </summary>
    internal string title;

    /// <summary>
    /// Номер родителя.
    /// </summary>
    internal int? parentNumber;

    /// <summary>
    /// Категория.
    /// </summary>
    internal string category;

    /// <summary>
    /// Сводка.
    /// </summary>
    internal string summary;

    /// <summary>
    /// Признак скрытия.
    /// </summary>
    internal bool isHidden;

    /// <summary>
    /// Примечание.
    /// </summary>
    internal string note;

    #endregion


    #region Конструкторы

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public PageRecord()
    {
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    public PageRecord(int num, string ttl, int? parentNum, string cat,
        string sum, string nt, bool hidden)
    {
        // The owner is not set here and stays null until SetOwner or SetSource is called.
        number = num;
        title = ttl;
        parentNumber = parentNum;
        category = cat;
        summary = sum;
        note = nt;
        isHidden = hidden;
    }

    #endregion


    #region Методы

    /// <summary>
    /// Признак скрытия.
    /// </summary>
    public bool GetIsHidden()
    {
        return isHidden;
    }

    public int GetNumber()
    {
        return number;
    }

    public string GetTitle()
    {
        return title;
    }

    public int? GetParentNumber()
    {
        return parentNumber;
    }

    public string GetCategory()
    {
        return category;
    }

    public string GetNote()
    {
        return note;
    }

    public void SetNote(string value)
    {
        note = value;
    }

    /// <summary>
    /// The record number also serves as the base identifier, so two records with the same number
    /// share an identifier.
    /// </summary>
    public override int GetIdentifier()
    {
        return number;
    }

    /// <summary>
    /// The base max-rows value is backed by parentNumber, so GetMaxRows and GetParentNumber return
    /// the same value, and SetMaxRows overwrites the parent number.
    /// </summary>
    public override int? GetMaxRows()
    {
        return GetParentNumber();
    }

    public override void SetMaxRows(int? value)
    {
        parentNumber = value;
    }

    public CategoryNode GetOwner()
    {
        return owner;
    }

    public void SetOwner(CategoryNode value)
    {
        owner = value;
    }

    /// <summary>
    /// GetSource and GetOwner read the same field.
    /// </summary>
    public override TreeItem GetSource()
    {
        return owner;
    }

    /// <summary>
    /// A TreeItem that is not a CategoryNode causes an InvalidCastException; null passes through
    /// and clears the owner.
    /// </summary>
    public override void SetSource(TreeItem value)
    {
        owner = (CategoryNode)value;
    }

    public string GetSummary()
    {
        return summary;
    }

    #endregion
}
