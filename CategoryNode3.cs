/// <summary>
/// A tree node for a category. It holds the parent, the child nodes, and the rows of its columns,
/// and it exposes them through both typed and TreeItem accessors.
/// </summary>
public sealed class CategoryNode3 : ColumnSetBase, IValidatable
{
    #region Поля
    /// <summary>
    /// Родительский уникальный объект.
    /// </summary>
    internal CategoryNode3 ParentNode;
    /// <summary>
    /// Дочерние уникальные объекты.
    /// </summary>
    internal CategoryNode3[] ChildNodes;
    /// <summary>
    /// Список строк.
    /// </summary>
    internal TableDefinition3[] ItemArray;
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

    public CategoryNode3()
        : base()
    {

    }

    /// <summary>
    /// The parent and children start as whatever the fields already hold, which is null after base
    /// construction. They are set later through SetParent and SetChildren.
    /// </summary>
    public CategoryNode3(int nodeId, string nodeName, global::System.Nullable<int> nodeValue, string nodeDescription, string imageType, bool hasImage)
        : base()
    {
        Id = nodeId;
        Name = nodeName;
        SequenceNo = nodeValue;
        Title = nodeDescription;
        ParentNode = GetParent();
        ChildNodes = GetChildren10();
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
    public CategoryNode3 GetParent()
    {
        return ParentNode;
    }

    /// <summary>
    /// Установить родительский элемент.
    /// </summary>
    public void SetParent(CategoryNode3 parent)
    {
        ParentNode = parent;
    }

    /// <summary>
    /// Получить список дочерних элементов.
    /// </summary>
    public CategoryNode3[] GetChildren10()
    {
        return ChildNodes;
    }

    /// <summary>
    /// Установить список дочерних элементов.
    /// </summary>
    public void SetChildren(CategoryNode3[] childs)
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
        // The cast throws InvalidCastException for a TreeItem that is not a CategoryNode3, while a
        // null value is accepted.
        ParentNode = (CategoryNode3)((object)value);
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
        ChildNodes = (CategoryNode3[])((object)value);
    }

    /// <summary>
    /// Получить список строк.
    /// </summary>
    public TableDefinition3[] GetItems()
    {
        return ItemArray;
    }

    /// <summary>
    /// Устанавливает список строк.
    /// </summary>
    public void SetItems(TableDefinition3[] rows)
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
        return (TableDefinition3[])((object)ItemArray);
    }

    /// <summary>
    /// Устанавливает список строк.
    /// </summary>
    /// <param name="value">Список строк.</param>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override void SetColumns(StatefulRecordBase[] value)
    {
        ItemArray = (TableDefinition3[])((object)value);
    }
}
