using System;

/// <summary>
/// The main window's entries for the entry documents, payments and payment registers.
/// </summary>
public partial class MainForm
{
    partial void AddEntriesMenuEntries()
    {
        this.AddMenuEntry(this.documentsMenu, "Current payment document", EntryForm.openCurrentDocument);
        this.AddMenuEntry(this.documentsMenu, "Latest payment document", EntryForm.openLatestDocument);
        this.AddMenuEntry(this.documentsMenu, "New payment document", this.OpenNewPayment);
        this.AddMenuEntry(this.documentsMenu, "New payment document in a register", this.OpenNewRegisterPayment);
        this.AddMenuEntry(this.documentsMenu, "Payment for the latest document", this.OpenPaymentForLatest);
        this.AddMenuEntry(this.documentsMenu, "Edit the latest payment document", this.EditLatestPayment);
        this.AddMenuEntry(this.documentsMenu, "Agreement entries", this.OpenAgreement);
        this.AddMenuEntry(this.catalogsMenu, "Register categories", this.OpenRegisterCategories);
    }

    /// <summary>
    /// Creates a payment document and opens it in an entry window.
    /// </summary>
    private void OpenNewPayment()
    {
        int paymentId;
        DateTime? date = PaymentEntryDialog.PickNewDate(out paymentId);
        if (date.HasValue)
        {
            OpenPayment(paymentId, date.Value, null);
        }
    }

    /// <summary>
    /// Creates a payment document under a register listing the user picks and opens it there.
    /// </summary>
    private void OpenNewRegisterPayment()
    {
        SearchCriteria2 criteria = TreeSelectionDialog.ShowAndPick();
        if (criteria == null)
        {
            return;
        }
        int paymentId;
        DateTime? date = PaymentEntryDialog.PickNewDateLinked(out paymentId, criteria.Context);
        if (date.HasValue)
        {
            OpenPayment(paymentId, date.Value, criteria);
        }
    }

    /// <summary>
    /// Creates the payment for the latest document waiting for confirmation and opens it.
    /// </summary>
    private void OpenPaymentForLatest()
    {
        OpenRequest request = DocumentQueue.GetLatest();
        if (request == null)
        {
            return;
        }
        int paymentId;
        DateTime? date = PaymentEntryDialog.PickDateFor(request.GetRecord(), out paymentId, null);
        if (date.HasValue)
        {
            OpenPayment(paymentId, date.Value, null);
        }
    }

    /// <summary>
    /// Edits the header of the latest document waiting for confirmation.
    /// </summary>
    private void EditLatestPayment()
    {
        OpenRequest request = DocumentQueue.GetLatest();
        if (request != null)
        {
            PaymentEntryDialog.EditById(request.GetRecord().GetId());
        }
    }

    private static void OpenPayment(int paymentId, DateTime date, SearchCriteria2 criteria)
    {
        AppointmentRecord record = new AppointmentRecord(paymentId, null, date, false, 0, null, null, null, null, null, null, null);
        EntryForm.openDocument(new OpenRequest(record, true, criteria));
    }

    /// <summary>
    /// Opens the entries of an agreement the user picks.
    /// </summary>
    private void OpenAgreement()
    {
        bool confirmed;
        ErrorDetail agreement = RecordPicker.Pick(null, null, out confirmed, null, null);
        if (!confirmed || agreement == null)
        {
            return;
        }
        ContextHolder holder = new ContextHolder();
        holder.SetFilter(agreement);
        holder.SetEnabled(true);
        EntryForm.openSelection(holder);
    }

    /// <summary>
    /// Shows the categories of one page of a register listing the user picks.
    /// </summary>
    private void OpenRegisterCategories()
    {
        SearchCriteria2 criteria = TreeSelectionDialog.ShowAndPick();
        if (criteria == null)
        {
            return;
        }
        bool confirmed;
        PageRecord page = BudgetTemplateListForm.SelectTemplate(null, criteria.Context.GetNumber(), out confirmed);
        if (confirmed && page != null)
        {
            ItemPickerForm.ShowSingleton(criteria.Context, page, false);
        }
    }
}
