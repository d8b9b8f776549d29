/// <summary>
/// What a budget (period) window loads: the template page, the listing, year and month. It keys
/// the open windows, so two requests for the same page, listing, year, month and ad hoc flag are
/// equal; title and the correction flag are not compared.
/// </summary>
public sealed class BudgetLoadRequest
{
    private PageRecord page;
    private Listing listing;
    private string title;
    private int year;
    private int month;
    private bool isCorrection;
    private bool isAdHoc;

    public PageRecord GetPage() { return page; }
    public void SetPage(PageRecord value) { page = value; }

    public Listing GetListing() { return listing; }
    public void SetListing(Listing value) { listing = value; }

    public string GetTitle() { return title; }
    public void SetTitle(string value) { title = value; }

    public int GetYear() { return year; }
    public void SetYear(int value) { year = value; }

    public int GetMonth() { return month; }
    public void SetMonth(int value) { month = value; }

    public bool GetIsCorrection() { return isCorrection; }
    public void SetIsCorrection(bool value) { isCorrection = value; }

    public bool GetIsAdHoc() { return isAdHoc; }
    public void SetIsAdHoc(bool value) { isAdHoc = value; }

    public override bool Equals(object o)
    {
        BudgetLoadRequest d = o as BudgetLoadRequest;
        if (d == null)
            return false;
        return GetPage().GetNumber() == d.GetPage().GetNumber() && GetListing().GetNumber() == d.GetListing().GetNumber()
            && GetYear() == d.GetYear() && GetMonth() == d.GetMonth() && GetIsAdHoc() == d.GetIsAdHoc();
    }

    public override int GetHashCode()
    {
        return GetPage().GetNumber().GetHashCode() + GetListing().GetNumber().GetHashCode() + GetYear().GetHashCode() + GetMonth().GetHashCode();
    }
}
