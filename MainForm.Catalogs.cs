/// <summary>
/// The main window's entries of the catalog list windows.
/// </summary>
public partial class MainForm
{
    /// <summary>
    /// Adds one entry to the catalogs menu for each catalog list window that nothing else opens.
    /// </summary>
    partial void AddCatalogsMenuEntries()
    {
        this.AddMenuEntry(this.catalogsMenu, UiText.ContractorsTitle(), ContractorForm.ShowForm);
        this.AddMenuEntry(this.catalogsMenu, "Contractor groups", DrataTra.ItemListForm.Show);
        this.AddMenuEntry(this.catalogsMenu, UiText.GetFmaListTitle(), FmaListForm.OpenOrActivate);
        this.AddMenuEntry(this.catalogsMenu, "FMA groups", ItemSelectorForm2.ShowSingleton);
        this.AddMenuEntry(this.catalogsMenu, "Projects", ProjectBrowserForm.ShowInstance);
        this.AddMenuEntry(this.catalogsMenu, "Project groups", SelectionGridForm.Show);
        this.AddMenuEntry(this.catalogsMenu, UiText.BrowserTitle(), ItemBrowserForm.ShowForm);
        this.AddMenuEntry(this.catalogsMenu, UiText.FoldersTitle(), ItemSelectionForm.ShowOrActivate);
        this.AddMenuEntry(this.catalogsMenu, UiText.GetFoldersTitle(), ItemSelectorForm.ShowOrActivate);
        this.AddMenuEntry(this.catalogsMenu, "Payment register templates", TemplatePickerForm.OpenSingleton);
        this.AddMenuEntry(this.catalogsMenu, "Payment register template groups", LookupService.ShowForm);
        this.AddMenuEntry(this.catalogsMenu, "Pages", PageTreeForm.OpenPageList);
    }
}
