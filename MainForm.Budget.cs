public partial class MainForm
{
    /// <summary>
    /// Menu entries for the budget screens that nothing else opens: the budget template and
    /// template group catalogs, and the budget, period, batch, ledger and document windows with
    /// the pickers they start from.
    /// </summary>
    partial void AddBudgetMenuEntries()
    {
        this.AddMenuEntry(this.catalogsMenu, UiText.GetTemplatesTitle(), BudgetTemplateListForm.ShowOrFocus);
        this.AddMenuEntry(this.catalogsMenu, UiText.GetFmaGroupTitle(), FmaSearchForm.ShowForm);
        this.AddMenuEntry(this.documentsMenu, "Budget (month)", () => BudgetForm.OpenEntry(true));
        this.AddMenuEntry(this.documentsMenu, "Budget (year)", () => BudgetForm.OpenEntry(false));
        this.AddMenuEntry(this.documentsMenu, "Budget document", () => BudgetForm.OpenDocument(false));
        this.AddMenuEntry(this.documentsMenu, "Budget document (year)", () => BudgetForm.OpenDocument(true));
        this.AddMenuEntry(this.documentsMenu, "Period", () => BudgetForm.OpenPeriod(false, false));
        this.AddMenuEntry(this.documentsMenu, "Period (current)", () => BudgetForm.OpenPeriod(true, false));
        this.AddMenuEntry(this.documentsMenu, "Period correction", () => BudgetForm.OpenPeriod(false, true));
        this.AddMenuEntry(this.reportsMenu, "Period summary (month)", () => BudgetForm.OpenCurrentRecord(false));
        this.AddMenuEntry(this.reportsMenu, "Period summary (year)", () => BudgetForm.OpenCurrentRecord(true));
        this.AddMenuEntry(this.reportsMenu, "Period balance (month)", () => BudgetForm.OpenCurrentRecordAlt(false));
        this.AddMenuEntry(this.reportsMenu, "Period balance (year)", () => BudgetForm.OpenCurrentRecordAlt(true));
        this.AddMenuEntry(this.reportsMenu, "Template summary", () => BudgetForm.OpenBatch(false));
        this.AddMenuEntry(this.reportsMenu, "Template summary (notes)", () => BudgetForm.OpenBatch(true));
        this.AddMenuEntry(this.reportsMenu, "Template actuals", () => BudgetForm.OpenBatchAlt(false));
        this.AddMenuEntry(this.reportsMenu, "Template actuals (notes)", () => BudgetForm.OpenBatchAlt(true));
        this.AddMenuEntry(this.reportsMenu, "Listing summary", () => BudgetForm.OpenLedger(false));
        this.AddMenuEntry(this.reportsMenu, "Listing summary (year)", () => BudgetForm.OpenLedger(true));
        this.AddMenuEntry(this.reportsMenu, "Listing actuals", () => BudgetForm.OpenLedgerAlt(false));
        this.AddMenuEntry(this.reportsMenu, "Listing actuals (year)", () => BudgetForm.OpenLedgerAlt(true));
    }
}
