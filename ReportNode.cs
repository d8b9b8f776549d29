/// <summary>
/// A tree node for a report. It mirrors CategoryNode3, but its children are ReportNode and its rows
/// are ItemDetails.
/// </summary>
public sealed class ReportNode : ColumnSetBase, IValidatable
{
    #region Поля
    /// <summary>
    /// Родительский уникальный объект.
    /// </summary>
    internal ReportNode ParentNode;
    /// <summary>
    /// Дочерние уникальные объекты.
    /// </summary>
    internal ReportNode[] ChildNodes;
    /// <summary>
    /// Список строк.
    /// </summary>
    internal ItemDetails[] ItemArray;
    /// <summary>
    /// Идентификатор документа.
    /// </summary>
    internal int Id;
    /// <summary>
    /// Отображаемое значение идентификатор.
    /// </summary>
    internal string Name;
    /// <summary>
    /// Значение идентификатора.
    /// </summary>
    internal global::System.Nullable<int> SequenceNo;
    /// <summary>
    /// Свойства уникального элемента.
    /// </summary>
    internal string Title;
    internal string Note;
    internal bool IsEnabled;
    #endregion
    #region Свойства

    public ReportNode()
        : base()
    {

    }

    /// <summary>
    /// The parent and children keep their null defaults here, and they are assigned later through
    /// the setters.
    /// </summary>
    public ReportNode(int nodeId, string nodeName, global::System.Nullable<int> nodeValue, string nodeDescription, string imageType, bool hasImage)
        : base()
    {
        Id = nodeId;
        Name = nodeName;
        SequenceNo = nodeValue;
        Title = nodeDescription;
        ParentNode = GetParent();
        ChildNodes = GetChildren11();
        Note = imageType;
        IsEnabled = hasImage;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public bool GetIsHidden()
    {
        return IsEnabled;
    }

    public void SetEnabled(bool value)
    {
        IsEnabled = value;
    }

    /// <summary>
    /// Получить родительский элемент.
    /// </summary>
    public ReportNode GetParent()
    {
        return ParentNode;
    }

    /// <summary>
    /// Установить родительский элемент.
    /// </summary>
    public void SetParent(ReportNode parent)
    {
        ParentNode = parent;
    }

    /// <summary>
    /// Получить список дочерних элементов.
    /// </summary>
    public ReportNode[] GetChildren11()
    {
        return ChildNodes;
    }

    /// <summary>
    /// Установить список дочерних элементов.
    /// </summary>
    public void SetChildren(ReportNode[] childs)
    {
        ChildNodes = childs;
    }

    public int GetId()
    {
        return Id;
    }

    public string GetName()
    {
        return Name;
    }

    public global::System.Nullable<int> GetSequence()
    {
        return SequenceNo;
    }

    public string GetTitle()
    {
        return Title;
    }

    public string GetNote()
    {
        return Note;
    }

    public void SetNote(string propertiesGroupImageTypeName)
    {
        Note = propertiesGroupImageTypeName;
    }
    #endregion

    /// <summary>
    /// Получить ИД строки.
    /// </summary>
    /// <returns>ИД строки.</returns>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override int GetIdentifier()
    {
        return Id;
    }

    /// <summary>
    /// Получить значение ИД строки.
    /// </summary>
    /// <returns>Значение ИД строки.</returns>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override global::System.Nullable<int> GetParentId()
    {
        return SequenceNo;
    }

    /// <summary>
    /// Устанавливает значение ИД строки.
    /// </summary>
    /// <param name="value">Значение ИД строки.</param>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetParentId(global::System.Nullable<int> value)
    {
        SequenceNo = value;
    }

    /// <summary>
    /// Получить родительский элемент.
    /// </summary>
    /// <returns> Родительский элемент.</returns>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override TreeItem GetParentNode()
    {
        return ParentNode;
    }

    /// <summary>
    /// Устанавливает родительский элемент.
    /// </summary>
    /// <param name="value">Родительский элемент.</param>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetParentNode(TreeItem value)
    {
        // The cast throws InvalidCastException for a TreeItem that is not a ReportNode, while null
        // is accepted.
        ParentNode = (ReportNode)((object)value);
    }

    /// <summary>
    /// Получить список дочерних элементов.
    /// </summary>
    /// <returns>Список дочерних элементов.</returns>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override TreeItem[] GetChildren()
    {
        return ChildNodes;
    }

    /// <summary>
    /// Устанавливает список дочерних элементов.
    /// </summary>
    /// <param name="value">Список дочерних элементов.</param>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetChildren(TreeItem[] value)
    {
        // The array's runtime type must be ReportNode[], or a subtype of it, or the cast throws.
        ChildNodes = (ReportNode[])((object)value);
    }

    /// <summary>
    /// Получить список строк.
    /// </summary>
    public ItemDetails[] GetItems()
    {
        return ItemArray;
    }

    /// <summary>
    /// Устанавливает список строк.
    /// </summary>
    public void SetItems(ItemDetails[] rows)
    {
        ItemArray = rows;
    }

    /// <summary>
    /// Получить список строк.
    /// </summary>
    /// <returns>Список строк.</returns>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override StatefulRecordBase[] GetColumns()
    {
        return (ItemDetails[])((object)ItemArray);
    }

    /// <summary>
    /// Устанавливает список строк.
    /// </summary>
    /// <param name="value">Список строк.</param>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetColumns(StatefulRecordBase[] value)
    {
        // The array passed in must actually be an ItemDetails[] at runtime, or the cast throws.
        ItemArray = (ItemDetails[])((object)value);
    }
}
