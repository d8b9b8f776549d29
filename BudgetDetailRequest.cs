/// <summary>
/// What a detail document window loads: the template page, the listing and the entry. It keys
/// the open document windows; the correction flag is not compared.
/// </summary>
internal sealed class BudgetDetailRequest
{
    private PageRecord page;
    private Listing listing;
    private bool isAdHoc;
    private LookupEntry entry;
    private bool isCorrection;

    public PageRecord GetPage() { return page; }
    public void SetPage(PageRecord value) { page = value; }

    public Listing GetListing() { return listing; }
    public void SetListing(Listing value) { listing = value; }

    public bool GetIsAdHoc() { return isAdHoc; }
    public void SetIsAdHoc(bool value) { isAdHoc = value; }

    public LookupEntry GetEntry() { return entry; }
    public void SetEntry(LookupEntry value) { entry = value; }

    public bool GetIsCorrection() { return isCorrection; }
    public void SetIsCorrection(bool value) { isCorrection = value; }

    public override bool Equals(object o)
    {
        BudgetDetailRequest d = o as BudgetDetailRequest;
        if (d == null)
            return false;
        return GetPage().GetNumber() == d.GetPage().GetNumber() && GetListing().GetNumber() == d.GetListing().GetNumber()
            && GetIsAdHoc() == d.GetIsAdHoc() && GetEntry().GetId() == d.GetEntry().GetId();
    }

    public override int GetHashCode()
    {
        return GetPage().GetNumber().GetHashCode() + GetListing().GetNumber().GetHashCode() + GetEntry().GetId().GetHashCode();
    }
}
