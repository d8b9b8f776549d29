/// <summary>
/// What EntryForm.openDocument opens: the document, whether it is opened for editing and the
/// payment register listing it is opened under (null for none).
/// </summary>
public sealed class OpenRequest
{
    private AppointmentRecord record;
    private bool enabled;
    private SearchCriteria2 criteria;

    public OpenRequest(AppointmentRecord record, bool enabled, SearchCriteria2 criteria)
    {
        this.record = record;
        this.enabled = enabled;
        this.criteria = criteria;
    }

    /// <summary>
    /// Returns the document to open.
    /// </summary>
    public AppointmentRecord GetRecord()
    {
        return this.record;
    }

    /// <summary>
    /// Returns true when the document is opened for editing.
    /// </summary>
    public bool IsEnabled()
    {
        return this.enabled;
    }

    /// <summary>
    /// Returns the listing the document is opened under, or null.
    /// </summary>
    public SearchCriteria2 GetCriteria()
    {
        return this.criteria;
    }
}
