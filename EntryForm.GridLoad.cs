/*
 * Rebuilds the entry form from the current document and context. It resets the state flags, then
 * chooses one of three layouts: a main view (no parent and no agreement) with a tree of groups and
 * bindings, a child view, or an agreement view. It shows or hides the buttons and columns
 * according to rights, closure and pending changes. Lines belonging to the form's context are
 * copied into changeTable, while other flagged lines and summaries are added into per-code
 * SessionScope totals, netTotal, balanceAmount and the binding balances through ApplyAmount. The
 * event handlers at the end filter application notifications by mode and by the date picker's year
 * and month, and call Reload when one applies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TortaRo.Common;

public sealed partial class EntryForm : Form
{
  /// <summary>
  /// The entries whose categories the detail tree shows: those that are not hidden.
  /// </summary>
  private bool includeEntry(ExtendedRecord2 entry)
  {
    // Used as the Where predicate when building the set of counts, so hidden lines add nothing to
    // the set passed to ReleaseMatchedEntries.
    return !entry.GetHidden();
  }

  /// <summary>
  /// Sends one signed amount to the CachedCode registered under the given id, then along its chain
  /// of detail content with the same three flags. LoadGrid calls it with all flags false for
  /// initial amounts and posted lines, and with only the first flag true for future summaries.
  /// </summary>
  private void ApplyAmount(int VEFMAId, decimal VEEngagement, bool VEComptable, bool VECohesion, bool VERestaged)
  {
    CachedCode VEEv = null;
    // Only bindings that were not hidden are registered, so an id with no entry leaves VEEv null
    // and the amount is dropped without error.
    this.extraItemsById.TryGetValue(VEFMAId, out VEEv);
    if (VEEv == null)
      return;
    this.applyBalance(VEEv, VEEngagement, VEComptable, VECohesion, VERestaged);
    // The chain step is skipped when the details carry no content; the item itself has already
    // been updated.
    if (VEEv.GetDetails().GetContent() != null)
      this.applyBalanceChain(VEEv.GetDetails().GetContent(), VEEngagement, VEComptable, VECohesion, VERestaged);
  }

  /// <summary>
  /// VEEdite true reloads in place: it keeps the tree columns, icons, picker and subscriptions, and
  /// restores the user's tree selection. VENouvelle true clears and refills changeTable, rebuilds
  /// the four entry columns and rewrites the header fields from the context or agreement. The two
  /// flags are independent.
  /// </summary>
  private void LoadGrid(bool VEEdite, bool VENouvelle)
  {
    // Detached so that the column changes and data binding below do not raise HandleCellChange; it
    // is reattached near the end, just before isLoaded is set back to true.
    this.entryGrid.CellValueChanged -= new DataGridViewCellEventHandler(this.HandleCellChange);
    this.isLoaded = false;
    // In the main view both totals restart from the document total, and the lines and summaries
    // below add to it. In the other views the previous values are not reset here.
    if (this.currentParent == null && this.agreement == null)
    {
      this.netTotal = this.document.GetTotal();
      this.balanceAmount = this.document.GetTotal();
    }
    this.isLocked = false;
    this.canForceSave = false;
    this.busy = false;
    this.pending = false;
    // Without VENouvelle the existing rows, including unsaved edits, stay in the table.
    if (VENouvelle)
      this.changeTable.Rows.Clear();
    this.copyButton.Visible = false;
    this.pasteButton.Visible = false;
    this.nextPageButton.Visible = false;
    this.filtered = false;
    this.canLoadQuery = false;
    if (this.currentParent == null && this.agreement == null)
    {
      this.balanceLabel.Visible = true;
      this.dateLabel.Visible = true;
      this.okButton.Visible = true;
      this.selectedColumn.Visible = true;
      // filtered and canLoadQuery decide whether copyButton and pasteButton are shown. For
      // expenditures they need the edit and view rights; otherwise they need the receipt and
      // refund edit rights. For example, an expenditure session with edit rights but no view right
      // shows copy and hides paste.
      if (this.isConnected && AppContext.GetLicense() != null && AppContext.GetLicense().IsValid())
      {
        if (PayDirectionConverter.ToPayDirection(this.context.GetDirection()) == FMAPayDirection.Expenditure)
        {
          if (AppContext.GetLicense().IsValid())
          {
            if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditExpenditures())
              this.filtered = true;
          }
          if (AppContext.GetLicense().IsValid())
          {
            if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanViewExpenditure())
              this.canLoadQuery = true;
          }
        }
        else
        {
          if (AppContext.GetLicense().IsValid())
          {
            if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditReceipts())
              this.filtered = true;
          }
          if (AppContext.GetLicense().IsValid())
          {
            if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditRefunds())
              this.canLoadQuery = true;
          }
        }
      }
      if (!this.hasChanges && !this.context.IsClosed())
        this.nextPageButton.Visible = true;
      // Built on the first load only. The order of the images matters: index 0 is the folder used
      // for group rows, and index 2 is the item image used for binding rows.
      if (!VEEdite)
      {
        this.detailSplit.Panel2Collapsed = false;
        this.iconList.Images.Clear();
        this.iconList.Images.Add(ImageResources.GetFolderImage());
        this.iconList.Images.Add(ImageResources.GetOpenFolderImage());
        this.iconList.Images.Add(ImageResources.GetItemImage());
        this.nodeRows = new Dictionary<int, TreeGridRow>();
        this.categoryRows = new Dictionary<int, TreeGridRow>();
      }
      // Both maps must be refilled before the initial amounts are applied, because ApplyAmount
      // looks ids up in extraItemsById.
      this.balancesById.Clear();
      this.extraItemsById.Clear();
      LoadState ModulesModule = default(LoadState);
      // The selection is captured before the rows are cleared and restored only after ExpandAll,
      // so the restored rows are visible.
      if (VEEdite)
        ModulesModule = this.captureSelectionState();
      this.nodeRows.Clear();
      this.categoryRows.Clear();
      this.detailTree.GetRootRows().Clear();
      // The five tree columns are created once. On later edit reloads the same column objects are
      // kept, so they are not added twice.
      if (!VEEdite)
      {
        this.detailTree.ColumnHeadersHeight = 45;
        this.detailTree.ReadOnly = true;
        this.groupColumn = new NameColumn();
        this.groupColumn.SetImage(null);
        this.groupColumn.HeaderText = UiText.GroupHeader();
        this.groupColumn.Name = ResourceStore.ResolveString(-415504707);
        this.groupColumn.ReadOnly = true;
        this.groupColumn.Width = 120;
        this.inflowColumn = new DataGridViewTextBoxColumn();
        this.inflowColumn.HeaderText = UiText.InflowHeader();
        this.inflowColumn.Name = ResourceStore.ResolveString(-415506111);
        this.inflowColumn.ReadOnly = true;
        this.inflowColumn.Resizable = DataGridViewTriState.True;
        this.inflowColumn.Width = 100;
        this.inflowColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        this.dateColumn = new DataGridViewTextBoxColumn();
        this.dateColumn.HeaderText = UiText.DateHeader();
        this.dateColumn.Name = ResourceStore.ResolveString(-415506079);
        this.dateColumn.ReadOnly = true;
        this.dateColumn.Resizable = DataGridViewTriState.True;
        this.dateColumn.Width = 100;
        this.dateColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        this.amountColumn = new DataGridViewTextBoxColumn();
        this.amountColumn.HeaderText = UiText.AmountHeader();
        this.amountColumn.Name = ResourceStore.ResolveString(-415506174);
        this.amountColumn.ReadOnly = true;
        this.amountColumn.Resizable = DataGridViewTriState.True;
        this.amountColumn.Width = 100;
        this.amountColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        this.balanceColumn = new DataGridViewTextBoxColumn();
        this.balanceColumn.HeaderText = UiText.BalanceHeader();
        this.balanceColumn.Name = ResourceStore.ResolveString(-415506114);
        this.balanceColumn.ReadOnly = true;
        this.balanceColumn.Resizable = DataGridViewTriState.True;
        this.balanceColumn.Width = 100;
        this.balanceColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        this.detailTree.Columns.AddRange(new DataGridViewColumn[5]
        {
          this.groupColumn,
          this.inflowColumn,
          this.dateColumn,
          this.amountColumn,
          this.balanceColumn
        });
        this.groupColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.inflowColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.dateColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.amountColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.balanceColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
      }
      // Collects the counts of non-hidden lines, which are handed to ReleaseMatchedEntries with
      // the groups and bindings before the loops below read their hidden flags.
      HashSet<int> VERubriquesId = new HashSet<int>();
      if (this.document.GetLines() != null)
        foreach (ExtendedRecord2 VEObjetMarche in this.document.GetLines().Where<ExtendedRecord2>(new Func<ExtendedRecord2, bool>(this.includeEntry)))
          VERubriquesId.Add(VEObjetMarche.GetCount());
      BudgetForm.ReleaseMatchedEntries(VERubriquesId, this.document.GetGroups(), this.document.GetBindings());
      // Each visible group becomes a root row. nodeRows is keyed by GetIdentifier, while
      // balancesById is keyed by GetId. addChildRows fills in the rows under it.
      foreach (ReportNode VEMission in this.document.GetGroups())
      {
        if (!VEMission.GetIsHidden())
        {
          TreeGridRow VELigneProgramme = this.detailTree.GetRootRows().AddTextRow(VEMission.GetName());
          VELigneProgramme.SetImageIndex(0);
          VELigneProgramme.Tag = VEMission;
          VELigneProgramme.SetMarked(false);
          VELigneProgramme.ReadOnly = true;
          this.nodeRows[VEMission.GetIdentifier()] = VELigneProgramme;
          this.balancesById[VEMission.GetId()] = new DataWrapper(VEMission);
          this.addChildRows(VEMission, VELigneProgramme);
        }
      }
      // Each visible binding becomes a root row with the item image. Its CachedCode is keyed by
      // GetNumber, which is the id that ApplyAmount receives.
      foreach (ItemDetails VEAction in this.document.GetBindings())
      {
        if (!VEAction.GetIsHidden())
        {
          TreeGridRow datagridviewrow = this.detailTree.GetRootRows().AddTextRow(VEAction.GetLabel());
          datagridviewrow.Tag = VEAction;
          datagridviewrow.SetImageIndex(2);
          datagridviewrow.ReadOnly = true;
          this.categoryRows[VEAction.GetIdentifier()] = datagridviewrow;
          this.extraItemsById[VEAction.GetNumber()] = new CachedCode(VEAction);
        }
      }
      this.detailTree.ExpandAll();
      if (VEEdite)
        this.restoreSelection(ModulesModule);
      // The marker scan decides the flags. busy means some marker is active. pending means some
      // marker is locked. canForceSave means a locked marker carries the session's limit code.
      // isLocked is true only when locked markers exist and none of them is active. Example: a
      // locked inactive marker plus an unlocked active one gives busy, pending and isLocked all
      // true.
      this.checkAllButton.Visible = true;
      this.isLocked = false;
      this.canForceSave = false;
      this.busy = false;
      this.pending = false;
      bool VEVerrouille = false;
      bool VEActifVerrouille = false;
      foreach (CodedLabel VECode in this.document.GetMarkers())
      {
        if (VECode.IsActive())
          this.busy = true;
        if (VECode.GetCode() == AppContext.GetSession().GetLimit() && VECode.IsLocked())
          this.canForceSave = true;
        if (VECode.IsLocked())
        {
          this.pending = true;
          VEVerrouille = true;
          if (VECode.IsActive())
            VEActifVerrouille = true;
        }
      }
      if (VEVerrouille && !VEActifVerrouille)
        this.isLocked = true;
    }
    else
    {
      // The child and agreement views drop the balance, date, OK, selection and detail-panel
      // controls. filtered and canLoadQuery stay false here, so copy and paste are also hidden.
      this.balanceLabel.Visible = false;
      this.dateLabel.Visible = false;
      this.okButton.Visible = false;
      this.selectedColumn.Visible = false;
      this.detailSplit.Panel2Collapsed = true;
      this.checkAllButton.Visible = false;
    }
    this.copyButton.Visible = this.filtered;
    this.pasteButton.Visible = this.canLoadQuery;
    if (this.agreement == null && !VEEdite)
    {
      // The selected-column header follows the context's pay direction; the agreement view leaves
      // it unchanged.
      if (PayDirectionConverter.ToPayDirection(this.context.GetDirection()) == FMAPayDirection.Expenditure)
        this.selectedColumn.HeaderText = UiText.ExpenseSelectedHeader();
      else
        this.selectedColumn.HeaderText = UiText.IncomeSelectedHeader();
    }
    if (!VEEdite)
    {
      if (this.agreement != null)
      {
        // On the first agreement load, a ValuePicker takes the place of the hidden date picker at
        // the same location, size and tab index.
        this.datePicker.Visible = false;
        this.account = new ValuePicker();
        this.account.Location = this.datePicker.Location;
        this.account.Size = this.datePicker.Size;
        this.account.TabIndex = this.datePicker.TabIndex;
        this.account.AddBrowseRequested(new EventHandler((obj0, obj1) =>
        {
          bool VEEstValide = false;
          // The browse opens in the parent's context when there is one. If the browse does not
          // report a valid result, the current selection is kept. A valid null result clears the
          // picker, and any other result sets the id and name.
          TreeNode3 affectation = RecordPicker.Browse(this.account.GetSelectedId(), null, out VEEstValide, this.currentParent == null ? null : this.currentParent.Context);
          if (!VEEstValide)
            return;
          if (affectation == null)
          {
            this.account.SetSelectedId(null);
            this.account.SetText(string.Empty);
          }
          else
          {
            this.account.SetSelectedId(affectation.GetId());
            this.account.SetText(affectation.GetName());
          }
        }));
        this.topPanel.Controls.Add(this.account);
      }
      // The quantity column is the only one here formatted with the true variant of the number
      // format.
      this.quantityColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(true);
      this.countColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
      this.detailDateColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
    }
    // initializing is raised around the header field assignments below and again around the
    // data-source binding.
    this.initializing = true;
    if (VENouvelle)
    {
      // The main and child views take the name, date, note and direction from the context. The
      // agreement view takes them from the agreement's filter and puts the account into the picker
      // instead of a date.
      if (this.agreement == null)
      {
        this.nameBox.Text = this.context.GetName();
        this.datePicker.Value = this.context.GetDate();
        FMAPayDirection VESens = PayDirectionConverter.ToPayDirection(this.context.GetDirection());
        this.focusSink.Text = this.context.GetNote();
        if (VESens == FMAPayDirection.Expenditure)
          this.codeBox.Text = UiText.ExpenseCode();
        else
          this.codeBox.Text = UiText.IncomeCode();
      }
      else
      {
        this.nameBox.Text = this.agreement.GetFilter().GetCode();
        this.account.SetSelectedId(this.agreement.GetFilter().GetRowLimit());
        this.account.SetText(this.agreement.GetFilter().GetMessage());
        FMAPayDirection VESens = PayDirectionConverter.ToPayDirection(this.agreement.GetFilter().GetOrdinal());
        this.focusSink.Text = this.agreement.GetFilter().GetDetails();
        if (VESens == FMAPayDirection.Expenditure)
          this.codeBox.Text = UiText.ExpenseCode();
        else
          this.codeBox.Text = UiText.IncomeCode();
      }
    }
    this.initializing = false;
    // Records whether the print button is shown, so the OK button can be placed next to it or at
    // the right edge.
    bool VEImprimable = false;
    // With pending changes the form is view-only: no save, print, delete, copy or new rows.
    // Previous and filter are offered only when connected.
    if (this.hasChanges)
    {
      this.entryGrid.Columns[ResourceStore.ResolveString(-415556898)].ReadOnly = true;
      this.saveButton.Visible = false;
      this.printButton.Visible = false;
      VEImprimable = false;
      this.deleteToolButton.Visible = false;
      this.copyToolButton.Visible = false;
      this.entryGrid.AllowUserToAddRows = false;
      this.entryGrid.ReadOnly = true;
      this.isLoading = true;
      this.nextButton.Visible = true;
      this.sortButton.Visible = false;
      if (this.isConnected)
      {
        this.previousButton.Visible = true;
        this.filterButton.Visible = true;
      }
      else
      {
        this.previousButton.Visible = false;
        this.filterButton.Visible = false;
      }
      this.okButton.Visible = false;
    }
    else
    {
      this.filterButton.Visible = true;
      // When saving is allowed, or in the agreement view, the column is read-only and print is
      // hidden. Otherwise print toggles closing, and its text shows Reopen on a closed context.
      if (this.allowsSave || this.agreement != null)
      {
        this.entryGrid.Columns[ResourceStore.ResolveString(-415556898)].ReadOnly = true;
        this.printButton.Visible = false;
        VEImprimable = false;
      }
      else
      {
        this.entryGrid.Columns[ResourceStore.ResolveString(-415556898)].ReadOnly = false;
        this.printButton.Visible = true;
        VEImprimable = true;
        if (this.context.IsClosed())
          this.printButton.Text = UiText.ReopenText();
        else
          this.printButton.Text = UiText.CloseText();
      }
      // A closed context outside the agreement view makes the grid read-only and sets isLoading,
      // which also locks the header fields further on.
      if (this.agreement == null && this.context.IsClosed())
      {
        this.sortButton.Visible = false;
        this.saveButton.Visible = false;
        this.deleteToolButton.Visible = false;
        this.copyToolButton.Visible = false;
        this.entryGrid.AllowUserToAddRows = false;
        this.entryGrid.ReadOnly = true;
        this.isLoading = true;
        this.okButton.Enabled = false;
      }
      else
      {
        this.sortButton.Visible = true;
        this.saveButton.Visible = true;
        this.deleteToolButton.Visible = true;
        this.copyToolButton.Visible = true;
        this.entryGrid.AllowUserToAddRows = true;
        this.entryGrid.ReadOnly = false;
        this.isLoading = false;
        if (this.agreement == null)
          this.okButton.Enabled = true;
      }
      // Keeps the OK button at the same right margin as print. Example: parent width 800, print at
      // left 680 with width 100 gives a margin of 20. A 90-wide OK button then goes to 690 without
      // print, or to 570 just left of print.
      int VEMarge = this.printButton.Parent.Width - (this.printButton.Left + this.printButton.Width);
      if (!VEImprimable)
        this.okButton.Left = this.okButton.Parent.Width - (this.okButton.Width + VEMarge);
      else
        this.okButton.Left = this.printButton.Left - (this.okButton.Width + VEMarge);
      this.nextButton.Visible = false;
      this.previousButton.Visible = false;
    }
    this.reportButton.Visible = false;
    this.uncheckAllButton.Visible = false;
    this.previousPageButton.Visible = false;
    // Report belongs to the main view only, and uncheck-all also needs an editable form.
    if (this.currentParent == null && this.agreement == null)
    {
      this.reportButton.Visible = true;
      if (!this.isLoading)
        this.uncheckAllButton.Visible = true;
    }
    if (this.agreement == null && !this.isLoading)
    {
      // Shown for administrators, for a nonzero session condition, or for a child whose parent
      // context number has nonzero direction rights.
      if (AppContext.GetSession().IsAdministrator() || (int) AppContext.GetSession().GetCondition() != 0 || (this.currentParent != null && (int) AppContext.GetSession().GetDirectionRights(this.currentParent.Context.GetNumber()) != 0))
        this.previousPageButton.Visible = true;
    }
    // isLoading here means read-only: the name, date, note and account picker stop accepting
    // input, and the first-page button is hidden.
    if (this.isLoading)
    {
      this.nameBox.ReadOnly = true;
      this.datePicker.Enabled = false;
      this.focusSink.ReadOnly = true;
      if (this.agreement != null)
        this.account.SetSuppressClick(true);
      this.firstPageButton.Visible = false;
    }
    else
    {
      this.nameBox.ReadOnly = false;
      this.datePicker.Enabled = true;
      this.focusSink.ReadOnly = false;
      if (this.agreement != null)
        this.account.SetSuppressClick(false);
      this.firstPageButton.Visible = true;
    }
    // The agreement view collapses the second pane of mainSplit and uses the apply button instead.
    if (this.agreement != null)
    {
      this.mainSplit.Panel2Collapsed = true;
      this.applyButton.Visible = true;
    }
    else
    {
      this.mainSplit.Panel2Collapsed = false;
      this.applyButton.Visible = false;
    }
    // Title and captions depend on the view: the main view shows the name and date, a child adds
    // the parent's title, and the agreement view shows the filter code.
    if (this.agreement == null)
    {
      if (this.currentParent == null)
      {
        this.Text = string.Format(UiText.TitleFormat(), this.context.GetName(), this.datePicker.Value.Date.ToString(UiText.DateFormat()));
        this.nameCaption.Text = UiText.NameCaption();
        this.dateCaption.Text = UiText.DateCaption();
        this.codeCaption.Text = UiText.CodeCaption();
      }
      else
      {
        this.Text = string.Format(UiText.ChildTitleFormat(), this.context.GetName(), this.datePicker.Value.Date.ToString(UiText.DateFormat()), this.currentParent.Context.GetTitle());
        this.nameCaption.Text = UiText.ChildNameCaption();
        this.dateCaption.Text = UiText.ChildDateCaption();
        this.codeCaption.Text = UiText.ChildCodeCaption();
      }
    }
    else
    {
      if (this.currentParent == null)
        this.Text = string.Format(UiText.AgreementTitleFormat(), this.agreement.GetFilter().GetCode());
      else
        this.Text = string.Format(UiText.AgreementChildTitleFormat(), this.agreement.GetFilter().GetCode(), this.agreement.GetGroup().GetTitle());
      this.nameCaption.Text = UiText.AgreementNameCaption();
      this.dateCaption.Text = UiText.AgreementDateCaption();
      this.codeCaption.Text = UiText.AgreementCodeCaption();
    }
    // The positions are read before the four columns are removed, so the new columns can be
    // inserted where the old ones were.
    int VEIndexVolume = this.entryGrid.Columns[ResourceStore.ResolveString(-415535486)].Index;
    int VEIndexExport = this.entryGrid.Columns[ResourceStore.ResolveString(-415539227)].Index;
    int VEIndexLot = this.entryGrid.Columns[ResourceStore.ResolveString(-415544791)].Index;
    int VEIndexPoids = this.entryGrid.Columns[ResourceStore.ResolveString(-415544803)].Index;
    if (VENouvelle)
    {
      this.entryGrid.Columns.Remove(this.entryGrid.Columns[ResourceStore.ResolveString(-415535486)]);
      this.entryGrid.Columns.Remove(this.entryGrid.Columns[ResourceStore.ResolveString(-415539227)]);
      this.entryGrid.Columns.Remove(this.entryGrid.Columns[ResourceStore.ResolveString(-415544791)]);
      this.entryGrid.Columns.Remove(this.entryGrid.Columns[ResourceStore.ResolveString(-415544803)]);
      // An editable form gets AutoSizeTextColumn columns with a 20-pixel button width; a closed or
      // read-only form gets plain text columns. All four are read-only either way.
      if ((this.agreement != null || !this.context.IsClosed()) && !this.isLoading)
      {
        this.exportColumns = new AutoSizeTextColumn();
        this.exportColumns.Name = ResourceStore.ResolveString(-415539227);
        this.exportColumns.HeaderText = UiText.ExportHeader();
        this.exportColumns.SetButtonWidth(20);
        this.entryGrid.Columns.Insert(VEIndexExport, this.exportColumns);
        this.exportColumns.SortMode = DataGridViewColumnSortMode.Automatic;
        this.exportColumns.ReadOnly = true;
        this.volumeColumn = new AutoSizeTextColumn();
        this.volumeColumn.Name = ResourceStore.ResolveString(-415535486);
        this.volumeColumn.HeaderText = UiText.VolumeHeader();
        this.volumeColumn.SetButtonWidth(20);
        this.entryGrid.Columns.Insert(VEIndexVolume, this.volumeColumn);
        this.volumeColumn.SortMode = DataGridViewColumnSortMode.Automatic;
        this.volumeColumn.ReadOnly = true;
        this.weightColumn = new AutoSizeTextColumn();
        this.weightColumn.Name = ResourceStore.ResolveString(-415544803);
        this.weightColumn.HeaderText = UiText.WeightHeader();
        this.weightColumn.SetButtonWidth(20);
        this.entryGrid.Columns.Insert(VEIndexPoids, this.weightColumn);
        this.weightColumn.SortMode = DataGridViewColumnSortMode.Automatic;
        this.weightColumn.ReadOnly = true;
        this.lotColumn = new AutoSizeTextColumn();
        this.lotColumn.Name = ResourceStore.ResolveString(-415544791);
        this.lotColumn.HeaderText = UiText.LotHeader();
        this.lotColumn.SetButtonWidth(20);
        this.entryGrid.Columns.Insert(VEIndexLot, this.lotColumn);
        this.lotColumn.SortMode = DataGridViewColumnSortMode.Automatic;
        this.lotColumn.ReadOnly = true;
      }
      else
      {
        DataGridViewColumn VEColonneExport = new DataGridViewTextBoxColumn();
        VEColonneExport.Name = ResourceStore.ResolveString(-415539227);
        VEColonneExport.HeaderText = UiText.ExportHeader();
        this.entryGrid.Columns.Insert(VEIndexExport, VEColonneExport);
        VEColonneExport.SortMode = DataGridViewColumnSortMode.Automatic;
        VEColonneExport.ReadOnly = true;
        DataGridViewColumn VEColonneVolume = new DataGridViewTextBoxColumn();
        VEColonneVolume.Name = ResourceStore.ResolveString(-415535486);
        VEColonneVolume.HeaderText = UiText.VolumeHeader();
        this.entryGrid.Columns.Insert(VEIndexVolume, VEColonneVolume);
        VEColonneVolume.SortMode = DataGridViewColumnSortMode.Automatic;
        VEColonneVolume.ReadOnly = true;
        DataGridViewColumn VEColonnePoids = new DataGridViewTextBoxColumn();
        VEColonnePoids.Name = ResourceStore.ResolveString(-415544803);
        VEColonnePoids.HeaderText = UiText.WeightHeader();
        this.entryGrid.Columns.Insert(VEIndexPoids, VEColonnePoids);
        VEColonnePoids.SortMode = DataGridViewColumnSortMode.Automatic;
        VEColonnePoids.ReadOnly = true;
        DataGridViewColumn VEColonneLot = new DataGridViewTextBoxColumn();
        VEColonneLot.Name = ResourceStore.ResolveString(-415544791);
        VEColonneLot.HeaderText = UiText.LotHeader();
        this.entryGrid.Columns.Insert(VEIndexLot, VEColonneLot);
        VEColonneLot.SortMode = DataGridViewColumnSortMode.Automatic;
        VEColonneLot.ReadOnly = true;
      }
      // Binds the four columns to changeTable by the same keys that the line values are written
      // under when rows are created.
      this.entryGrid.Columns[ResourceStore.ResolveString(-415539227)].DataPropertyName = ResourceStore.ResolveString(-415504440);
      this.entryGrid.Columns[ResourceStore.ResolveString(-415535486)].DataPropertyName = ResourceStore.ResolveString(-415504397);
      this.entryGrid.Columns[ResourceStore.ResolveString(-415544803)].DataPropertyName = ResourceStore.ResolveString(-415504868);
      this.entryGrid.Columns[ResourceStore.ResolveString(-415544791)].DataPropertyName = ResourceStore.ResolveString(-415504462);
    }
    // Holds the (maximum, minimum) pairs of the document, which are checked against each detail's
    // width and order to pick its icon.
    this.ruleSet.Clear();
    if (this.agreement == null)
    {
      foreach (RangeKey VEPlage in this.document.GetPairs())
        this.ruleSet.Add(VEPlage.GetMaximum(), VEPlage.GetMinimum());
    }
    // The detail grid and both maps are emptied before being rebuilt. GC.Collect then forces a
    // collection after the old rows are dropped.
    this.detailGrid.GetRootRows().Clear();
    this.itemsByCode.Clear();
    this.detailItemsById.Clear();
    GC.Collect();
    if (this.agreement == null)
    {
      foreach (CategoryNode3 VENature in this.document.GetLinks())
        this.buildGroupRows(VENature);
      foreach (TableDefinition3 VETiers in this.document.GetDetails())
      {
        // Each top-level detail becomes a root row showing its name and type, with the detail kept
        // in Tag.
        TreeGridRow VELigne = this.detailGrid.GetRootRows().AddValuesRow(new object[2]
        {
          VETiers.GetName(),
          VETiers.GetType()
        });
        VELigne.Tag = VETiers;
        if (this.ruleSet.Contains(VETiers.GetWidth(), VETiers.GetOrder()))
          VELigne.SetImageIndex(0);
        else
          VELigne.SetImageIndex(1);
        // The tooltip holds two lines: the format label, separator and format, then the prefix
        // label, separator and prefix.
        VELigne.GetCells()[0].ToolTipText = string.Concat(new string[7]
        {
          UiText.FormatLabel(),
          ResourceStore.ResolveString(-415544822),
          VETiers.GetFormat(),
          Environment.NewLine,
          UiText.PrefixLabel(),
          ResourceStore.ResolveString(-415544822),
          VETiers.GetPrefix()
        });
        // Details whose direction is the enum's default value are green; all others are yellow.
        FMAPayDirection VESens = PayDirectionConverter.ToPayDirection(VETiers);
        if (VESens == default(FMAPayDirection))
          VELigne.DefaultCellStyle.BackColor = BudgetForm.ColorGreen;
        else
          VELigne.DefaultCellStyle.BackColor = BudgetForm.ColorYellow;
        // Starts hidden and is keyed by the detail's GetId. Lines and summaries look it up by
        // GetVersion, so every version they carry must be one of these keys, or the dictionary
        // indexer throws.
        SessionScope VESession = new SessionScope(VETiers, VELigne);
        VESession.SetVisible(false);
        this.itemsByCode[VETiers.GetId()] = VESession;
      }
    }
    // Initial amounts feed the binding balances only in the main view, and this happens before any
    // line amounts are added.
    if (this.agreement == null && this.currentParent == null)
    {
      foreach (AmountRecord VEMontantInitial in this.document.GetAmounts())
        this.ApplyAmount(VEMontantInitial.GetId(), VEMontantInitial.GetAmount(), false, false, false);
    }
    // The date picker's date, possibly just set from the context, is the cutoff for every line and
    // summary below.
    DateTime VEDate = this.datePicker.Value.Date;
    foreach (ExtendedRecord2 VEEcriture in this.document.GetLines())
    {
      // Outside the agreement view, lines from another context only add to totals, and only when
      // flagged. The form's own lines, and every line in the agreement view, are copied into
      // changeTable when VENouvelle is set.
      if (this.agreement == null && VEEcriture.GetPosition() != this.context.GetId())
      {
        if (VEEcriture.GetFlagged())
        {
          SessionScope VESession = this.itemsByCode[VEEcriture.GetVersion()];
          FMAPayDirection VESens = PayDirectionConverter.ToPayDirection(VESession.GetSession().GetLevel());
          try
          {
            // Signed amount = balance × amount, negated for expenditure; e.g. 2 × 15.50 = 31.00,
            // or −31.00 for an expenditure. Lines up to the cutoff add to the grand total,
            // netTotal and balanceAmount, and to shipping only on the exact date. Tax receives
            // every line, including later ones.
            decimal VEMontant = VEEcriture.GetBalance() * VEEcriture.GetAmount();
            if (VESens == FMAPayDirection.Expenditure)
              VEMontant = -VEMontant;
            if (VEEcriture.GetTimestamp() <= VEDate)
            {
              VESession.SetGrandTotal(VESession.GetGrandTotal() + VEMontant);
              this.netTotal += VEMontant;
              this.balanceAmount += VEMontant;
              if (VEEcriture.GetTimestamp() == VEDate)
                VESession.SetShipping(VESession.GetShipping() + VEMontant);
              if (this.currentParent == null)
                this.ApplyAmount(VEEcriture.GetCount(), VEMontant, false, false, false);
            }
            VESession.SetTax(VESession.GetTax() + VEMontant);
          }
          catch (OverflowException)
          {
            // A decimal overflow marks five cells of the code's row with the overflow text. Any
            // totals not yet added when the exception is thrown keep their earlier values.
            VESession.GetRow().GetCells()[this.codeColumn2.Index].ErrorText = UiText.OverflowError();
            VESession.GetRow().GetCells()[this.detailDateColumn.Index].ErrorText = UiText.OverflowError();
            VESession.GetRow().GetCells()[this.detailAmountColumn.Index].ErrorText = UiText.OverflowError();
            VESession.GetRow().GetCells()[this.detailCodeColumn.Index].ErrorText = UiText.OverflowError();
            VESession.GetRow().GetCells()[this.detailNoteColumn.Index].ErrorText = UiText.OverflowError();
          }
        }
      }
      else if (VENouvelle)
      {
        DataRow VELigneDonnees = this.changeTable.NewRow();
        VELigneDonnees[ResourceStore.ResolveString(-415504538)] = VEEcriture.GetBaseNumber();
        VELigneDonnees[ResourceStore.ResolveString(-415504628)] = VEEcriture.GetFlagged();
        VELigneDonnees[ResourceStore.ResolveString(-415504601)] = VEEcriture.GetVersion();
        VELigneDonnees[ResourceStore.ResolveString(-415504440)] = VEEcriture.GetTitle();
        // Missing limits and group ids are stored as -1, so the column never receives a null from
        // these two values.
        VELigneDonnees[ResourceStore.ResolveString(-415504429)] = VEEcriture.GetLimit().HasValue ? VEEcriture.GetLimit().Value : -1;
        VELigneDonnees[ResourceStore.ResolveString(-415504397)] = VEEcriture.GetName();
        VELigneDonnees[ResourceStore.ResolveString(-415504467)] = VEEcriture.GetGroupId().HasValue ? VEEcriture.GetGroupId().Value : -1;
        VELigneDonnees[ResourceStore.ResolveString(-415504462)] = VEEcriture.GetKey();
        VELigneDonnees[ResourceStore.ResolveString(-415504769)] = VEEcriture.GetCount();
        VELigneDonnees[ResourceStore.ResolveString(-415504868)] = VEEcriture.GetKind();
        VELigneDonnees[ResourceStore.ResolveString(-415504861)] = VEEcriture.GetReference();
        VELigneDonnees[ResourceStore.ResolveString(-415504693)] = VEEcriture.GetStatus();
        VELigneDonnees[ResourceStore.ResolveString(-415504657)] = VEEcriture.GetBalance();
        VELigneDonnees[ResourceStore.ResolveString(-415504656)] = VEEcriture.GetAmount();
        // Every loaded row starts at zero in this column; recalcAllRows runs after the table is
        // bound.
        VELigneDonnees[ResourceStore.ResolveString(-415504747)] = 0m;
        VELigneDonnees[ResourceStore.ResolveString(-415593741)] = VEEcriture.GetLabel();
        this.changeTable.Rows.Add(VELigneDonnees);
      }
    }
    if (this.agreement == null)
    {
      // Summaries up to the cutoff add to the discount, and to the quantity on the exact date.
      // Later ones add to balanceAmount and to the binding balances with the first flag set.
      // Subtotal receives all of them, and netTotal none. Example: a receipt of 100 dated after
      // the picker adds 100 to balanceAmount and subtotal, but not to the discount.
      foreach (ItemRecord2 VEPrevision in this.document.GetSummaries())
      {
        SessionScope VESession = this.itemsByCode[VEPrevision.GetVersion()];
        FMAPayDirection VESens = PayDirectionConverter.ToPayDirection(VESession.GetSession().GetLevel());
        try
        {
          decimal VEMontant = VEPrevision.GetBalance() * VEPrevision.GetAmount();
          if (VESens == FMAPayDirection.Expenditure)
            VEMontant = -VEMontant;
          if (VEPrevision.GetTimestamp() <= VEDate)
          {
            VESession.SetDiscount(VESession.GetDiscount() + VEMontant);
            if (VEPrevision.GetTimestamp() == VEDate)
              VESession.SetQuantity(VESession.GetQuantity() + VEMontant);
          }
          else
          {
            this.balanceAmount += VEMontant;
            if (this.currentParent == null)
              this.ApplyAmount(VEPrevision.GetCount(), VEMontant, true, false, false);
          }
          VESession.SetSubtotal(VESession.GetSubtotal() + VEMontant);
        }
        catch (OverflowException)
        {
          VESession.GetRow().GetCells()[this.codeColumn2.Index].ErrorText = UiText.OverflowError();
          VESession.GetRow().GetCells()[this.detailDateColumn.Index].ErrorText = UiText.OverflowError();
          VESession.GetRow().GetCells()[this.detailAmountColumn.Index].ErrorText = UiText.OverflowError();
          VESession.GetRow().GetCells()[this.detailCodeColumn.Index].ErrorText = UiText.OverflowError();
          VESession.GetRow().GetCells()[this.detailNoteColumn.Index].ErrorText = UiText.OverflowError();
        }
      }
    }
    // Indexes top-level details and, through IndexSplits, every detail nested under the links. A
    // later entry with the same identifier replaces an earlier one.
    if (this.document.GetDetails() != null)
    {
      foreach (TableDefinition3 VETiers in this.document.GetDetails())
      {
        if (VETiers != null)
          this.detailItemsById[VETiers.GetIdentifier()] = VETiers;
      }
    }
    if (this.document.GetLinks() != null)
    {
      foreach (CategoryNode3 VENature in this.document.GetLinks())
      {
        if (VENature != null)
          this.IndexSplits(VENature);
      }
    }
    if (VENouvelle)
    {
      this.initializing = true;
      // Binding happens only after the table is filled. AcceptChanges then makes the loaded rows
      // count as unchanged instead of added.
      this.entryGrid.DataSource = this.changeTable;
      this.recalcAllRows();
      this.changeTable.AcceptChanges();
      this.entryGrid.Columns[ResourceStore.ResolveString(-415504556)].Visible = false;
      this.entryGrid.Columns[ResourceStore.ResolveString(-415539227)].ReadOnly = true;
      this.entryGrid.Columns[ResourceStore.ResolveString(-415535486)].ReadOnly = true;
      this.entryGrid.Columns[ResourceStore.ResolveString(-415504619)].Visible = false;
      this.entryGrid.Columns[ResourceStore.ResolveString(-415542928)].Visible = false;
      this.initializing = false;
    }
    // Reattached only after all loading writes are done. Totals and used-item marks are then
    // computed from the finished grid and the rebuilt maps.
    this.entryGrid.CellValueChanged += new DataGridViewCellEventHandler(this.HandleCellChange);
    if (this.agreement == null)
      this.detailGrid.ExpandAll();
    this.isLoaded = true;
    this.RecalculateTotals();
    if (this.agreement == null)
      this.MarkUsedLineItems();
    // Subscriptions happen only when VEEdite is false, so a load with VEEdite true adds no
    // handlers. The first group applies only outside the agreement view.
    if (this.agreement == null && !VEEdite)
    {
      AppContext.SubscribeColumnLayout(new ColumnLayoutHandler(this.ReloadIfMonthMatches));
      AppContext.SubscribeSchedule(new ScheduleHandler(this.ReloadIfInPeriod));
      AppContext.SubscribeViewState(new ViewStateHandler(this.OnYearMonthChanged));
      AppContext.AddTotalsHandler(new Callback(this.RefreshTotals));
    }
    if (!VEEdite)
    {
      AppContext.SubscribeItem(new ItemHandler(this.OnBalanceChanged));
      AppContext.SubscribeMessage(new MessageHandler(this.OnDeferralChanged));
      AppContext.SubscribeNode(new NodeAction(this.OnPeriodChanged));
      AppContext.AddRefreshHandler(new RecordAction(this.OnRefreshRequested));
      AppContext.SubscribeResult(new ResultHandler(this.OnMonthChanged));
      AppContext.AddItemHandler(new ItemAction(this.OnItemChanged));
      this.relayoutLabels();
    }
  }

  /// <summary>
  /// Recurses through the category tree depth-first, indexing each category's items by identifier
  /// and skipping null child categories.
  /// </summary>
  private void IndexSplits(CategoryNode3 VENature)
  {
    if (VENature.GetItems() != null)
      foreach (TableDefinition3 VETiers in VENature.GetItems())
        this.detailItemsById[VETiers.GetIdentifier()] = VETiers;
    if (VENature.GetChildren10() != null)
      foreach (CategoryNode3 VENatureF in VENature.GetChildren10())
      {
        if (VENatureF != null)
          this.IndexSplits(VENatureF);
      }
  }

  /// <summary>
  /// Reloads with true only for a read-only main view that has row capacity, and only when the
  /// stamp's amount equals the context id.
  /// </summary>
  private void OnItemChanged(ValueStamp VEMatrice)
  {
    if (this.agreement != null)
      return;
    if (this.currentParent != null)
      return;
    if (!this.isLoading)
      return;
    if (!this.hasRowCapacity())
      return;
    if (VEMatrice.GetAmount() == this.context.GetId())
      this.Reload(true);
  }

  /// <summary>
  /// Required or read-only rules are ignored. Otherwise the main view reloads when the rule's min
  /// length equals the picker's year and its max length equals the picker's month.
  /// </summary>
  private void OnMonthChanged(ValidationRule VERegroupement)
  {
    if (this.agreement != null)
      return;
    if (this.currentParent != null)
      return;
    if (VERegroupement.GetIsRequired())
      return;
    if (VERegroupement.GetIsReadOnly())
      return;
    if (!this.hasRowCapacity())
      return;
    DateTime dateTime = this.datePicker.Value;
    DateTime startingDate = dateTime.Date;
    if (VERegroupement.GetMinLength() != startingDate.Year)
      return;
    if (VERegroupement.GetMaxLength() != startingDate.Month)
      return;
    this.Reload(false);
  }

  /// <summary>
  /// Any refresh request reloads the main view, provided there is row capacity.
  /// </summary>
  private void OnRefreshRequested(EnabledOption VEFichier)
  {
    if (this.agreement != null)
      return;
    if (this.currentParent != null)
      return;
    if (!this.hasRowCapacity())
      return;
    this.Reload(false);
  }

  /// <summary>
  /// A read-only form reloads with true when the entry belongs to its own context. Otherwise only
  /// posted, undeleted entries of other contexts count, and they reload when their start date or
  /// end date falls in the picker's month. An editable form ignores its own context's entries.
  /// </summary>
  private void OnPeriodChanged(AuditEntry VEFichier)
  {
    if (this.agreement != null)
      return;
    if (!this.hasRowCapacity())
      return;
    if (this.isLoading && VEFichier.GetAccountId() == this.context.GetId())
    {
      this.Reload(true);
    }
    else
    {
      if (VEFichier.GetIsDeleted())
        return;
      if (!VEFichier.GetIsPosted())
        return;
      if (VEFichier.GetAccountId() == this.context.GetId())
        return;
      DateTime dateTime = this.datePicker.Value;
      DateTime startingDate = dateTime.Date;
      if (startingDate.Year == VEFichier.GetStartDate().Year && startingDate.Month == VEFichier.GetStartDate().Month || (startingDate.Year == VEFichier.GetEndDate().Year && startingDate.Month == VEFichier.GetEndDate().Month))
        this.Reload(false);
    }
  }

  /// <summary>
  /// Applies only to agreement events while the form shows a read-only agreement. It reloads with
  /// true when the event id matches the agreement filter's id.
  /// </summary>
  private void OnDeferralChanged(FlagItem VEFichier)
  {
    if (VEFichier.GetKind() != EventKind.Agreement)
      return;
    if (this.agreement == null)
      return;
    if (VEFichier.GetIsDeleted())
      return;
    if (!this.isLoading)
      return;
    if (!this.hasRowCapacity())
      return;
    if (VEFichier.GetId() == this.agreement.GetFilter().GetId())
      this.Reload(true);
  }

  /// <summary>
  /// Needs the cascade flag without the ascending flag, outside the agreement view. It reloads when
  /// the offset equals the picker's year and the limit equals its month.
  /// </summary>
  private void OnBalanceChanged(SortOptions VEFichier)
  {
    if (!VEFichier.GetCascade())
      return;
    if (this.agreement != null)
      return;
    if (VEFichier.GetAscending())
      return;
    if (!this.hasRowCapacity())
      return;
    DateTime dateTime = this.datePicker.Value;
    DateTime startingDate = dateTime.Date;
    if (startingDate.Year == VEFichier.GetOffset() && startingDate.Month == VEFichier.GetLimit())
      this.Reload(false);
  }

  /// <summary>
  /// The totals callback reloads only the main view; child and agreement views ignore it.
  /// </summary>
  private void RefreshTotals()
  {
    if (this.agreement != null)
      return;
    if (this.currentParent != null)
      return;
    this.Reload(false);
  }

  /// <summary>
  /// Only imputable, non-numeric notifications for the picker's year and month reload the main
  /// view.
  /// </summary>
  private void OnYearMonthChanged(int VEAnnee1, int VEMois1, bool VENumerique1, bool VEImputable1)
  {
    if (this.agreement != null)
      return;
    if (this.currentParent != null)
      return;
    if (!VEImputable1)
      return;
    if (VENumerique1)
      return;
    DateTime dateTime = this.datePicker.Value;
    DateTime startingDate = dateTime.Date;
    if (VEAnnee1 != startingDate.Year)
      return;
    if (VEMois1 != startingDate.Month)
      return;
    this.Reload(false);
  }
}
