using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Picks a budget detail document: the entries of one listing and template page are loaded from
/// the server and listed by name.
/// </summary>
internal sealed class BudgetLookup : Form
{
    private ListBox entryList;
    private Button buttonOk;
    private Button buttonCancel;

    private BudgetLookup(LookupEntry[] entries)
    {
        this.entryList = new ListBox();
        this.buttonOk = new Button();
        this.buttonCancel = new Button();
        this.entryList.Location = new Point(12, 12);
        this.entryList.Size = new Size(300, 220);
        this.entryList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.entryList.DisplayMember = "Text";
        foreach (LookupEntry entry in entries)
        {
            if (!entry.GetIsHidden())
                this.entryList.Items.Add(new EntryItem(entry));
        }
        this.entryList.DoubleClick += (sender, e) => { if (this.entryList.SelectedItem != null) this.DialogResult = DialogResult.OK; };
        this.buttonOk.Text = UiText.OkText();
        this.buttonOk.DialogResult = DialogResult.OK;
        this.buttonOk.Location = new Point(146, 242);
        this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonCancel.Text = UiText.CancelText();
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new Point(236, 242);
        this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.AcceptButton = this.buttonOk;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(324, 276);
        this.StartPosition = FormStartPosition.CenterParent;
        this.Controls.AddRange(new Control[] { this.entryList, this.buttonOk, this.buttonCancel });
    }

    /// <summary>
    /// Picks the template page and the listing, then one of their entries; null when cancelled.
    /// pick asks for the ad hoc (yearly) entries.
    /// </summary>
    public static BudgetDetailRequest SelectDetail(bool pick)
    {
        bool accepted;
        PageRecord page = BudgetTemplateListForm.SelectTemplate(null, null, out accepted);
        if (!accepted || page == null)
            return null;
        Listing listing = TemplatePickerForm.SelectItem(null, null, out accepted);
        if (!accepted || listing == null)
            return null;
        return SelectEntry(listing, page, pick);
    }

    /// <summary>
    /// Lists the entries of this listing and page; null when the load fails (its error is shown)
    /// or nothing is chosen.
    /// </summary>
    public static BudgetDetailRequest SelectEntry(Listing listing, PageRecord page, bool adHoc)
    {
        TableSchema2 result = DelegateBridge.ConvertFlaggedAmountRecordToTableSchema2(new FlaggedAmountRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), listing.GetNumber(), page.GetNumber(), adHoc));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return null;
        }
        using (BudgetLookup form = new BudgetLookup(result.GetColumns() ?? new LookupEntry[0]))
        {
            form.Text = listing.GetTitle();
            if (form.ShowDialog() != DialogResult.OK || form.entryList.SelectedItem == null)
                return null;
            BudgetDetailRequest request = new BudgetDetailRequest();
            request.SetPage(page);
            request.SetListing(listing);
            request.SetIsAdHoc(adHoc);
            request.SetIsCorrection(false);
            request.SetEntry(((EntryItem)form.entryList.SelectedItem).Entry);
            return request;
        }
    }

    /// <summary>
    /// A list row: the entry and the name it is shown by.
    /// </summary>
    private sealed class EntryItem
    {
        public readonly LookupEntry Entry;

        public EntryItem(LookupEntry entry)
        {
            Entry = entry;
        }

        public string Text
        {
            get { return Entry.GetName(); }
        }
    }
}
