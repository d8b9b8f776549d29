/// <summary>
/// Key of a batch (budget template page) summary window: the page, year and month it shows.
/// Equality has two modes like CacheKey: ad hoc keys match on page number and year only, other
/// keys also require the same month.
/// </summary>
public sealed class BatchKey2
{
    private PageRecord page;
    private int year;
    private int month;
    private bool isAdHoc;
    private string title;

    public PageRecord GetPage() { return page; }
    public void SetPage(PageRecord value) { page = value; }

    public int GetYear() { return year; }
    public void SetYear(int value) { year = value; }

    public int GetMonth() { return month; }
    public void SetMonth(int value) { month = value; }

    public bool GetIsAdHoc() { return isAdHoc; }
    public void SetIsAdHoc(bool value) { isAdHoc = value; }

    public string GetTitle() { return title; }
    public void SetTitle(string value) { title = value; }

    public override bool Equals(object o)
    {
        BatchKey2 d = o as BatchKey2;
        if (d == null)
            return false;
        if (GetIsAdHoc() != d.GetIsAdHoc())
            return false;
        if (GetPage().GetNumber() != d.GetPage().GetNumber() || GetYear() != d.GetYear())
            return false;
        return GetIsAdHoc() || GetMonth() == d.GetMonth();
    }

    public override int GetHashCode()
    {
        if (GetIsAdHoc())
            return GetPage().GetNumber().GetHashCode() + GetYear().GetHashCode();
        return GetPage().GetNumber().GetHashCode() + GetYear().GetHashCode() + GetMonth().GetHashCode();
    }
}
