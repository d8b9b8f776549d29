/*
 * Request objects derived from NodeBase. EmptyRequest4 carries no data. QueryRequest2 holds
 * catalog query parameters: an archive flag, search text, page index, sort field, optional parent
 * id, filter value and catalog kind, set by its constructor and read back through matching
 * getters.
 */
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword

internal sealed class EmptyRequest4 : NodeBase
{
    public EmptyRequest4()
    {
    }
}

internal sealed class QueryRequest2 : NodeBase
{
    internal bool includeArchived;

    internal string searchText;

    internal int pageIndex;

    internal string sortField;

    internal int? parentId;

    internal string filterValue;

    internal CatalogKind criteria;

    /// <summary>
    /// Leaves every field at its default: false, null, 0, no parent id and CatalogKind's zero
    /// value.
    /// </summary>
    public QueryRequest2()
    {
    }

    public QueryRequest2(bool Включая_архивные_, string Искомый_текст_, int Номер_страницы_, string Поле_сортировки_, int? Родительский_идентификатор_, string Значение_фильтра_, CatalogKind Вид_каталога_)
    {
        this.includeArchived = Включая_архивные_;
        this.searchText = Искомый_текст_;
        this.pageIndex = Номер_страницы_;
        this.sortField = Поле_сортировки_;
        this.parentId = Родительский_идентификатор_;
        this.filterValue = Значение_фильтра_;
        this.criteria = Вид_каталога_;
    }

    public bool GetIncludeArchived()
    {
        return this.includeArchived;
    }

    public string GetSearchText()
    {
        return this.searchText;
    }

    public int GetPageIndex()
    {
        return this.pageIndex;
    }

    public string GetSortField()
    {
        return this.sortField;
    }

    public int? GetParentId()
    {
        return this.parentId;
    }

    public string GetFilterValue()
    {
        return this.filterValue;
    }

    public CatalogKind GetCriteria()
    {
        return this.criteria;
    }
}
