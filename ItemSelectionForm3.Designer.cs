using System.Collections.Generic;

internal sealed class ItemSelectionForm3 : CatalogPickerForm
{
    private bool isLinkMode;
    private CatalogKind catalogKind;

    private OptionRecord[] categoryItems;
    private TreeNode4[] categoryNodes;
    private StatefulRecordBase[] listItems;
    private ColumnSetBase[] listNodes;

    private MaskedTextBoxColumn overheadNumberColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn overheadTitleColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn overheadNotesColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn equipmentNotesColumn;
    private MaskedTextBoxColumn materialNumberColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn materialOverheadTextColumn;
    private AutoSizeTextColumn materialOverheadColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn materialEquipmentTextColumn;
    private AutoSizeTextColumn materialEquipmentColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn materialPageSizeTextColumn;
    private System.Windows.Forms.DataGridViewComboBoxColumn materialPageSizeColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn materialNotesColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborNameColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborNumberColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborIdColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborDescriptionColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborDetailsColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborReferenceColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborCodeColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborShortNameColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborNotesColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn laborFlagTextColumn;
    private System.Windows.Forms.DataGridViewCheckBoxColumn laborFlagColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn productivityRankTextColumn;
    private AutoSizeTextColumn productivityRankColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn productivityNotesColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn consumableCodeColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn consumableShortNameColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn consumableDetailsColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn consumableReferenceColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn consumableNotesColumn;

    private TableDefinition4 overheadTable;
    private TableRecord2 equipmentTable;
    private Dictionary<string, Listing> overheadItemsByComment;
    private Dictionary<string, PageRecord> equipmentItemsByNote;

    private System.ComponentModel.IContainer components;
    private NameColumn nameColumn;
    private AutoSizeTextColumn linkColumn;
    private System.Windows.Forms.DataGridViewCheckBoxColumn selectColumn;
    private System.Windows.Forms.Button selectButton;

    private bool allowNodeSelection = true;
    private Dictionary<string, OptionRecord> categoryItemsByCode = new Dictionary<string, OptionRecord>();
    private Dictionary<string, TreeNode4> categoryNodesByCode = new Dictionary<string, TreeNode4>();
    private Dictionary<string, StatefulRecordBase> listItemsByCode = new Dictionary<string, StatefulRecordBase>();
    private Dictionary<string, ColumnSetBase> listNodesByCode = new Dictionary<string, ColumnSetBase>();
    private Dictionary<int, StatefulRecordBase> listItemsById = new Dictionary<int, StatefulRecordBase>();
    private Dictionary<int, ColumnSetBase> listNodesById = new Dictionary<int, ColumnSetBase>();
    private Dictionary<int, string> listItemCodesById = new Dictionary<int, string>();
    private Dictionary<int, string> listNodeCodesById = new Dictionary<int, string>();
    private Dictionary<string, int> listItemIdsByCode = new Dictionary<string, int>();
    private Dictionary<string, int> listNodeIdsByCode = new Dictionary<string, int>();

    private long nextOverheadNumber = -2L;
    private long nextMaterialNumber = -2L;

    protected ItemSelectionForm3(CatalogPickerForm.FormMode mode)
        : base(mode)
    {
        InitializeComponent();

        int groupBoxToButtonsRightMargin = this.ButtonPanel.Width - this.CancelButton.Left - this.CancelButton.Width + 5;

        this.selectButton.Left = this.ButtonPanel.Width - this.CancelButton.Width - this.selectButton.Width - groupBoxToButtonsRightMargin;

        this.Text = ResourceStore.ResolveString(-415589147);

        UpdateDropState();

        InitializeFixedControls();

        this.Grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnGridCellClick);
        this.Grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnGridKeyUp);

        System.Windows.Forms.ToolStripButton selectAll = new System.Windows.Forms.ToolStripButton();
        selectAll.Name = ResourceStore.ResolveString(-415589208);
        selectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
        selectAll.Image = ImageResources.SelectAllImage();
        selectAll.ImageTransparentColor = System.Drawing.Color.Transparent;
        selectAll.Text = UiText.SelectAllButtonText();
        selectAll.Visible = true;
        selectAll.Click += new System.EventHandler(this.OnSelectAllClick);
        this.SecondaryToolStrip.Items.Add(selectAll);

        System.Windows.Forms.ToolStripButton unselectAll = new System.Windows.Forms.ToolStripButton();
        unselectAll.Name = ResourceStore.ResolveString(-415589195);
        unselectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
        unselectAll.Image = ImageResources.UnselectAllImage();
        unselectAll.ImageTransparentColor = System.Drawing.Color.Transparent;
        unselectAll.Text = UiText.DeselectAllButtonText();
        unselectAll.Visible = true;
        unselectAll.Click += new System.EventHandler((sender, args) =>
        {
            UncheckAll();
        });
        this.SecondaryToolStrip.Items.Add(unselectAll);

        this.Load += new System.EventHandler(this.OnFormLoad);

        ((System.Windows.Forms.Form)this).CancelButton = null;

        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler((sender, args) =>
        {
            ReleaseCatalogLock(this.catalogKind, this.isLinkMode);
        });
    }

    private string GetNodeName(ColumnSetBase node)
    {
        CatalogPickerForm.EmptyCatalogGroup tag = node as CatalogPickerForm.EmptyCatalogGroup;
        if (tag != null)
        {
            return CatalogPickerForm.EmptyCatalogGroup.GetEmptyCaption();
        }

        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates: return ((CategoryNode)node).GetLabel();
            case CatalogKind.Contractors: return ((NavigationNode)node).GetTitle();
            case CatalogKind.Fma: return ((CategoryNode3)node).GetName();
            case CatalogKind.PaymentRegisterTemplate: return ((GroupNode)node).GetName();
            case CatalogKind.Projects: return ((TreeNode2)node).GetName();
            case CatalogKind.Pages: return ((ReportNode)node).GetName();
            default: return string.Empty;
        }
    }

    private string GetItemName(StatefulRecordBase item)
    {
        CatalogPickerForm.EmptyCatalogItem tag = item as CatalogPickerForm.EmptyCatalogItem;
        if (tag != null)
        {
            return CatalogPickerForm.EmptyCatalogItem.GetEmptyCaption();
        }

        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates: return ((PageRecord)item).GetTitle();
            case CatalogKind.Contractors: return ((AccountChoice)item).GetName();
            case CatalogKind.Fma: return ((TableDefinition3)item).GetName();
            case CatalogKind.PaymentRegisterTemplate: return ((Listing)item).GetTitle();
            case CatalogKind.Projects: return ((ReportRow)item).GetTitle();
            case CatalogKind.Pages: return ((ItemDetails)item).GetLabel();
            default: return string.Empty;
        }
    }

    private string GetDisplayName(ColumnSetBase node)
    {
        if (this.isLinkMode)
        {
            return GetNodeName(node);
        }
        return ((TreeNode4)node).GetTitle();
    }

    private string GetDisplayName(StatefulRecordBase item)
    {
        if (this.isLinkMode)
        {
            return GetItemName(item);
        }
        return ((OptionRecord)item).GetTitle();
    }

    private string GetName(KeyedItem entry)
    {
        TreeNode4 categoryNode = entry as TreeNode4;
        if (categoryNode != null)
        {
            return categoryNode.GetTitle();
        }

        OptionRecord categoryItem = entry as OptionRecord;
        if (categoryItem != null)
        {
            return categoryItem.GetTitle();
        }

        ColumnSetBase listNode = entry as ColumnSetBase;
        if (listNode != null)
        {
            return this.GetNodeName(listNode);
        }

        return this.GetItemName((StatefulRecordBase)entry);
    }

    private string GetNodeCode(ColumnSetBase node)
    {
        CatalogPickerForm.EmptyCatalogGroup tag = node as CatalogPickerForm.EmptyCatalogGroup;
        if (tag != null)
        {
            return string.Empty;
        }

        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates: return ((CategoryNode)node).GetNote();
            case CatalogKind.Contractors: return ((NavigationNode)node).GetUrl();
            case CatalogKind.Fma: return ((CategoryNode3)node).GetNote();
            case CatalogKind.PaymentRegisterTemplate: return ((GroupNode)node).GetLabel();
            case CatalogKind.Projects: return ((TreeNode2)node).GetPath();
            case CatalogKind.Pages: return ((ReportNode)node).GetNote();
            default: return null;
        }
    }

    private string GetItemCode(StatefulRecordBase item)
    {
        CatalogPickerForm.EmptyCatalogItem tag = item as CatalogPickerForm.EmptyCatalogItem;
        if (tag != null)
        {
            return string.Empty;
        }

        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates: return ((PageRecord)item).GetNote();
            case CatalogKind.Contractors: return ((AccountChoice)item).GetCode();
            case CatalogKind.Fma: return ((TableDefinition3)item).GetExpression();
            case CatalogKind.PaymentRegisterTemplate: return ((Listing)item).GetComment();
            case CatalogKind.Projects: return ((ReportRow)item).GetNotes();
            case CatalogKind.Pages: return ((ItemDetails)item).GetNote();
            default: return string.Empty;
        }
    }

    private string GetCode(KeyedItem entry)
    {
        TreeNode4 categoryNode = entry as TreeNode4;
        if (categoryNode != null)
        {
            return categoryNode.GetDescription();
        }

        OptionRecord categoryItem = entry as OptionRecord;
        if (categoryItem != null)
        {
            return categoryItem.GetLabel();
        }

        ColumnSetBase listNode = entry as ColumnSetBase;
        if (listNode != null)
        {
            return GetNodeCode(listNode);
        }

        return this.GetItemCode((StatefulRecordBase)entry);
    }

    private void SetNodeCode(ColumnSetBase node, string code)
    {
        CatalogPickerForm.EmptyCatalogGroup tag = node as CatalogPickerForm.EmptyCatalogGroup;
        if (tag != null)
        {
            return;
        }

        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates: ((CategoryNode)node).SetNote(code); break;
            case CatalogKind.Contractors: ((NavigationNode)node).SetUrl(code); break;
            case CatalogKind.Fma: ((CategoryNode3)node).SetNote(code); break;
            case CatalogKind.PaymentRegisterTemplate: ((GroupNode)node).SetLabel(code); break;
            case CatalogKind.Projects: ((TreeNode2)node).SetPath(code); break;
            case CatalogKind.Pages: ((ReportNode)node).SetNote(code); break;
            default: break;
        }
    }

    private void SetItemCode(StatefulRecordBase item, string code)
    {
        CatalogPickerForm.EmptyCatalogItem tag = item as CatalogPickerForm.EmptyCatalogItem;
        if (tag != null)
        {
            return;
        }

        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates: ((PageRecord)item).SetNote(code); break;
            case CatalogKind.Contractors: ((AccountChoice)item).SetCode(code); break;
            case CatalogKind.Fma: ((TableDefinition3)item).SetExpression(code); break;
            case CatalogKind.PaymentRegisterTemplate: ((Listing)item).SetComment(code); break;
            case CatalogKind.Projects: ((ReportRow)item).SetNotes(code); break;
            case CatalogKind.Pages: ((ItemDetails)item).SetNote(code); break;
            default: break;
        }
    }

    private void SetCode(KeyedItem entry, string code)
    {
        TreeNode4 categoryNode = entry as TreeNode4;
        if (categoryNode != null)
        {
            categoryNode.SetDescription(code);
            return;
        }

        OptionRecord categoryItem = entry as OptionRecord;
        if (categoryItem != null)
        {
            categoryItem.SetLabel(code);
            return;
        }

        ColumnSetBase listNode = entry as ColumnSetBase;
        if (listNode != null)
        {
            SetNodeCode(listNode, code);
            return;
        }

        SetItemCode((StatefulRecordBase)entry, code);
    }

    private TreeNode4 GetParentCategoryNode(ColumnSetBase node)
    {
        string code = GetNodeCode(node);
        if (string.IsNullOrEmpty(code))
        {
            return null;
        }
        TreeNode4 result = null;
        this.categoryNodesByCode.TryGetValue(code, out result);
        return result;
    }

    private OptionRecord GetParentCategoryItem(StatefulRecordBase item)
    {
        string code = GetItemCode(item);
        if (string.IsNullOrEmpty(code))
        {
            return null;
        }
        OptionRecord result = null;
        this.categoryItemsByCode.TryGetValue(code, out result);
        return result;
    }

    private ColumnSetBase GetLinkedNode(TreeNode4 node)
    {
        if (string.IsNullOrEmpty(node.GetDescription()))
        {
            return null;
        }
        ColumnSetBase result = null;
        this.listNodesByCode.TryGetValue(node.GetDescription(), out result);
        return result;
    }

    private StatefulRecordBase GetLinkedItem(OptionRecord item)
    {
        if (string.IsNullOrEmpty(item.GetLabel()))
        {
            return null;
        }
        StatefulRecordBase result = null;
        this.listItemsByCode.TryGetValue(item.GetLabel(), out result);
        return result;
    }

    private KeyedItem GetLinkedEntry(KeyedItem entry)
    {
        TreeNode4 categoryNode = entry as TreeNode4;
        if (categoryNode != null)
        {
            return GetLinkedNode(categoryNode);
        }

        OptionRecord categoryItem = entry as OptionRecord;
        if (categoryItem != null)
        {
            return GetLinkedItem(categoryItem);
        }

        ColumnSetBase listNode = entry as ColumnSetBase;
        if (listNode != null)
        {
            return GetParentCategoryNode(listNode);
        }

        return GetParentCategoryItem((StatefulRecordBase)entry);
    }

    private string GetLinkCaption(KeyedItem entry)
    {
        KeyedItem linked = this.GetLinkedEntry(entry);

        if (linked == null)
        {
            if (entry is ColumnSetBase)
            {
                return UiText.EmptyGroupCaption();
            }
            return UiText.EmptyItemCaption();
        }

        return GetName(linked);
    }

    private void SetRowChecked(TreeGridRow row, bool isChecked)
    {
        row.GetCells()[this.selectColumn.Index].Value = isChecked;
        foreach (TreeGridRow childRow in row.GetChildRows())
        {
            SetRowChecked(childRow, isChecked);
        }
    }

    private void CheckAll()
    {
        this.Grid.EndEdit();

        foreach (TreeGridRow row in this.Grid.GetRootRows())
        {
            SetRowChecked(row, true);
        }
    }

    private void UncheckAll()
    {
        this.Grid.EndEdit();

        foreach (TreeGridRow row in this.Grid.GetRootRows())
        {
            SetRowChecked(row, false);
        }
    }

    private void OnSelectAllClick(object sender, System.EventArgs e)
    {
        CheckAll();
    }

    private void OnFormLoad(object sender, System.EventArgs e)
    {
        if (this.isLinkMode)
        {
            this.Text = UiText.LinkSelectionTitle();
            this.selectButton.Text = UiText.LinkSelectedButtonText();
            this.selectColumn.HeaderText = UiText.LinkSelectedButtonText();
        }
        else
        {
            this.Text = UiText.ItemSelectionTitle();
            this.selectButton.Text = UiText.AddSelectedButtonText();
            this.selectColumn.HeaderText = UiText.AddSelectedButtonText();
        }

        this.ExpandAllRows();
    }

    private void OnGridKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        if (this.Grid.SelectedCells.Count <= 0)
        {
            return;
        }

        int index = this.Grid.SelectedCells[0].RowIndex;

        if (index < 0)
        {
            return;
        }

        if (e.KeyCode != System.Windows.Forms.Keys.Space)
        {
            return;
        }

        System.Windows.Forms.DataGridViewCheckBoxCell cell = (System.Windows.Forms.DataGridViewCheckBoxCell)this.Grid.GetRows()[index].Cells[this.selectColumn.Index];

        bool isChecked = (bool)cell.Value;

        cell.Value = !isChecked;

        e.Handled = true;
    }

    private void OnGridCellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex < 0 || e.RowIndex < 0)
        {
            return;
        }

        if (e.ColumnIndex == this.selectColumn.Index)
        {
            System.Windows.Forms.DataGridViewCheckBoxCell cell = (System.Windows.Forms.DataGridViewCheckBoxCell)this.Grid.GetRows()[e.RowIndex].Cells[this.selectColumn.Index];

            if (this.isLinkMode)
            {
                object tagObj = this.Grid.GetRows()[e.RowIndex].Tag;
                if (tagObj != null && tagObj is ColumnSetBase && !this.allowNodeSelection)
                {
                    AppContext.ShowInfo(UiText.GroupCheckNotAllowed());
                    cell.Value = false;
                    return;
                }
            }

            bool isChecked = (bool)cell.Value;

            cell.Value = !isChecked;
            return;
        }

        if (e.ColumnIndex == this.linkColumn.Index)
        {
            bool accepted = false;
            object rowObj = this.Grid.GetRows()[e.RowIndex].Tag;
            if (rowObj != null)
            {
                if (this.isLinkMode)
                {
                    ColumnSetBase node = rowObj as ColumnSetBase;
                    if (node != null)
                    {
                        string code = this.GetNodeCode(node);

                        KeyedItem newCategory = UiCategoryFundPlanBudgetAwarenessEditOptionsForm.ShowPicker(code, true, this.catalogKind, true, out accepted);
                        if (accepted)
                        {
                            if (!string.IsNullOrEmpty(code))
                            {
                                this.listNodesByCode.Remove(code);
                            }
                            TreeNode4 category = newCategory as TreeNode4;
                            if (category == null)
                            {
                                this.SetNodeCode(node, null);
                                this.Grid.GetRows()[e.RowIndex].Cells[this.linkColumn.Index].Value = string.Empty;
                            }
                            else
                            {
                                this.listNodesByCode[category.GetDescription()] = node;
                                this.SetNodeCode(node, category.GetDescription());
                                this.Grid.GetRows()[e.RowIndex].Cells[this.linkColumn.Index].Value = category.GetTitle();
                            }
                        }
                    }
                    else
                    {
                        StatefulRecordBase item = rowObj as StatefulRecordBase;
                        if (item != null)
                        {
                            string code = this.GetItemCode(item);

                            KeyedItem newCategory = UiCategoryFundPlanBudgetAwarenessEditOptionsForm.ShowPicker(code, false, this.catalogKind, true, out accepted);

                            if (accepted)
                            {
                                if (!string.IsNullOrEmpty(code))
                                {
                                    this.listItemsByCode.Remove(code);
                                }
                                OptionRecord category = newCategory as OptionRecord;
                                if (category == null)
                                {
                                    this.SetItemCode(item, null);
                                    this.Grid.GetRows()[e.RowIndex].Cells[this.linkColumn.Index].Value = string.Empty;
                                }
                                else
                                {
                                    this.listItemsByCode[category.GetLabel()] = item;
                                    this.SetItemCode(item, category.GetLabel());
                                    this.Grid.GetRows()[e.RowIndex].Cells[this.linkColumn.Index].Value = category.GetTitle();
                                }
                            }
                        }
                    }
                }
                else
                {
                    TreeNode4 categoryNode = rowObj as TreeNode4;
                    if (categoryNode != null)
                    {
                        ColumnSetBase newNode = null;
                        ColumnSetBase oldNode = null;
                        accepted = false;
                        int? oldNodeId = null;
                        if (!string.IsNullOrEmpty(categoryNode.GetDescription()) && this.listNodesByCode.TryGetValue(categoryNode.GetDescription(), out oldNode) && oldNode != null)
                        {
                            oldNodeId = oldNode.GetIdentifier();
                        }

                        switch (this.catalogKind)
                        {
                            case CatalogKind.BudgetTemplates: newNode = FmaSearchForm.OpenForm(oldNodeId, out accepted); break;
                            case CatalogKind.Contractors: newNode = ItemListForm.CreateSelector(oldNodeId, out accepted); break;
                            case CatalogKind.Fma: newNode = ItemSelectorForm2.OpenCachedItem(oldNodeId, out accepted); break;
                            case CatalogKind.PaymentRegisterTemplate: newNode = LookupService.OpenForm(oldNodeId, out accepted); break;
                            case CatalogKind.Projects: newNode = SelectionGridForm.Open(oldNodeId, out accepted); break;
                            case CatalogKind.Pages: newNode = PageTreeForm.ResolvePage(oldNodeId, out accepted); break;
                        }

                        if (accepted)
                        {
                            if (!string.IsNullOrEmpty(categoryNode.GetDescription()))
                            {
                                this.listNodesByCode.Remove(categoryNode.GetDescription());
                                if (oldNode != null)
                                {
                                    this.SetNodeCode(oldNode, null);
                                }
                            }
                            if (newNode == null)
                            {
                                this.Grid.GetRows()[e.RowIndex].Cells[this.linkColumn.Index].Value = string.Empty;
                            }
                            else
                            {
                                this.listNodesByCode[categoryNode.GetDescription()] = newNode;
                                this.SetNodeCode(newNode, categoryNode.GetDescription());
                                this.Grid.GetRows()[e.RowIndex].Cells[this.linkColumn.Index].Value = GetNodeName(newNode);
                            }
                        }
                    }
                    else
                    {
                        OptionRecord categoryItem = rowObj as OptionRecord;
                        if (categoryItem != null)
                        {
                            StatefulRecordBase newItem = null;
                            StatefulRecordBase oldItem = null;
                            accepted = false;
                            int? oldItemId = null;
                            if (!string.IsNullOrEmpty(categoryItem.GetLabel()) && this.listItemsByCode.TryGetValue(categoryItem.GetLabel(), out oldItem) && oldItem != null)
                            {
                                oldItemId = oldItem.GetIdentifier();
                            }

                            switch (this.catalogKind)
                            {
                                case CatalogKind.BudgetTemplates: newItem = BudgetTemplateListForm.SelectRecord(oldItemId, out accepted); break;
                                case CatalogKind.Contractors: newItem = ContractorForm.OpenLookup(oldItemId, out accepted); break;
                                case CatalogKind.Fma: newItem = FmaListForm.OpenFormShared(oldItemId, out accepted); break;
                                case CatalogKind.PaymentRegisterTemplate: newItem = TemplatePickerForm.PickItem(oldItemId, out accepted); break;
                                case CatalogKind.Projects: newItem = ProjectBrowserForm.PickRecord(oldItemId, out accepted); break;
                                case CatalogKind.Pages: newItem = CategoryLookup.SelectItem(oldItemId, null, out accepted); break;
                            }

                            if (accepted)
                            {
                                if (!string.IsNullOrEmpty(categoryItem.GetLabel()))
                                {
                                    this.listItemsByCode.Remove(categoryItem.GetLabel());
                                    if (oldItem != null)
                                    {
                                        this.SetItemCode(oldItem, null);
                                    }
                                }
                                if (newItem == null)
                                {
                                    this.Grid.GetRows()[e.RowIndex].Cells[this.linkColumn.Index].Value = string.Empty;
                                }
                                else
                                {
                                    this.listItemsByCode[categoryItem.GetLabel()] = newItem;
                                    this.SetItemCode(newItem, categoryItem.GetLabel());
                                    this.Grid.GetRows()[e.RowIndex].Cells[this.linkColumn.Index].Value = GetItemName(newItem);
                                    if (newItem != null)
                                    {
                                        OptionRecord parentCategory = GetParentCategoryItem(newItem);
                                        if (parentCategory != null)
                                        {
                                            FillItemCells(parentCategory, (TreeGridRow)this.Grid.GetRows()[e.RowIndex]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (!this.isLinkMode)
        {
            if (this.catalogKind == CatalogKind.Projects && e.ColumnIndex == this.productivityRankColumn.Index)
            {
                int? selectedId = null;
                TreeGridRow row = this.Grid.GetRows()[e.RowIndex] as TreeGridRow;
                if (row == null) return;
                object rowObj = row.Tag;
                if (rowObj == null) return;
                RangeRecord record = rowObj as RangeRecord;
                if (record == null) return;
                selectedId = record.GetRank();
                bool selected;

                AccountChoice selectedItem = ContractorForm.ShowItemPicker(selectedId, null, out selected, null);

                if (!selected) return;

                if (selectedItem == null)
                {
                    record.SetRank(null);
                    row.GetCells()[this.productivityRankColumn.Index].Value = string.Empty;
                }
                else
                {
                    record.SetRank(selectedItem.GetId());
                    row.GetCells()[this.productivityRankColumn.Index].Value = selectedItem.GetName();
                }
            }
            if (this.catalogKind == CatalogKind.Fma)
            {
                if (e.ColumnIndex == this.materialOverheadColumn.Index)
                {
                    int? selectedId = null;
                    TreeGridRow row = this.Grid.GetRows()[e.RowIndex] as TreeGridRow;
                    if (row == null) return;
                    object rowObj = row.Tag;
                    if (rowObj == null) return;
                    SearchCriteria criteria = rowObj as SearchCriteria;
                    if (criteria == null) return;
                    selectedId = criteria.GetMinimumValue();
                    bool selected;

                    Listing selectedItem = TemplatePickerForm.SelectItemWithFilter(selectedId, null, out selected, null);

                    if (!selected) return;

                    if (selectedItem == null)
                    {
                        criteria.SetMinimumValue(null);
                        row.GetCells()[this.materialOverheadColumn.Index].Value = string.Empty;
                        return;
                    }

                    criteria.SetMinimumValue(selectedItem.GetNumber());
                    row.GetCells()[this.materialOverheadColumn.Index].Value = selectedItem.GetTitle();
                    if (!string.IsNullOrEmpty(selectedItem.GetComment()))
                    {
                        this.overheadItemsByComment[selectedItem.GetComment()] = selectedItem;
                    }
                    return;
                }
                if (e.ColumnIndex == this.materialEquipmentColumn.Index)
                {
                    int? selectedId = null;
                    TreeGridRow row = this.Grid.GetRows()[e.RowIndex] as TreeGridRow;
                    if (row == null) return;
                    object rowObj = row.Tag;
                    if (rowObj == null) return;
                    SearchCriteria criteria = rowObj as SearchCriteria;
                    if (criteria == null) return;
                    selectedId = criteria.GetMaximumValue();
                    bool selected;

                    PageRecord selectedItem = BudgetTemplateListForm.SelectTemplateWithFilter(selectedId, null, out selected, null);

                    if (!selected) return;

                    if (selectedItem == null)
                    {
                        criteria.SetMaximumValue(null);
                        row.GetCells()[this.materialEquipmentColumn.Index].Value = string.Empty;
                        return;
                    }

                    criteria.SetMaximumValue(selectedItem.GetNumber());
                    row.GetCells()[this.materialEquipmentColumn.Index].Value = selectedItem.GetTitle();
                    if (!string.IsNullOrEmpty(selectedItem.GetNote()))
                    {
                        this.equipmentItemsByNote[selectedItem.GetNote()] = selectedItem;
                    }
                }
            }
        }
    }

    private bool CollectCheckedCodes(TreeGridRow row, List<ItemChange> checkedNodeCodes, List<ItemChange> checkedItemCodes, Dictionary<string, ValueMapping> changedNodeCodes, Dictionary<string, ValueMapping> changedItemCodes, Dictionary<int, string> checkedItemIds, Dictionary<int, string> checkedNodeIds)
    {
        if (row == null)
        {
            return true;
        }

        if (row.GetChildRows() == null)
        {
            return true;
        }

        foreach (TreeGridRow childRow in row.GetChildRows())
        {
            object checkValue = childRow.GetCells()[this.selectColumn.Index].Value;

            if (checkValue != null && (bool)checkValue)
            {
                ColumnSetBase node = childRow.Tag as ColumnSetBase;
                if (node != null)
                {
                    string code = this.GetNodeCode(node);

                    if (code != null)
                    {
                        TreeNode4 category = null;
                        this.categoryNodesByCode.TryGetValue(code, out category);
                        if (category != null)
                        {
                            ValueMapping mapping = new ValueMapping();
                            mapping.SetSourceValue(GetNodeName(node));
                            mapping.SetTargetValue(category.GetTitle());
                            changedNodeCodes[code] = mapping;
                            checkedNodeIds[node.GetIdentifier()] = code;
                        }
                        checkedNodeCodes.Add(new ItemChange(node.GetIdentifier(), code));
                    }
                    else
                    {
                        checkedNodeCodes.Add(new ItemChange(node.GetIdentifier(), (string)null));
                    }
                }
                else
                {
                    StatefulRecordBase item = childRow.Tag as StatefulRecordBase;
                    if (item != null)
                    {
                        string code = this.GetItemCode(item);

                        if (code != null)
                        {
                            OptionRecord category = null;
                            this.categoryItemsByCode.TryGetValue(code, out category);
                            if (category != null)
                            {
                                ValueMapping mapping = new ValueMapping();
                                mapping.SetSourceValue(GetItemName(item));
                                mapping.SetTargetValue(category.GetTitle());
                                changedItemCodes[code] = mapping;
                                checkedItemIds[item.GetIdentifier()] = code;
                            }
                            checkedItemCodes.Add(new ItemChange(item.GetIdentifier(), code));
                        }
                        else
                        {
                            checkedItemCodes.Add(new ItemChange(item.GetIdentifier(), (string)null));
                        }
                    }
                }
            }

            if (!CollectCheckedCodes(childRow, checkedNodeCodes, checkedItemCodes, changedNodeCodes, changedItemCodes, checkedItemIds, checkedNodeIds))
            {
                return false;
            }
        }

        return true;
    }

    private void CollectChildItems(ColumnSetBase node, Dictionary<int, StatefulRecordBase> itemsById)
    {
        foreach (StatefulRecordBase child in node.GetColumns())
        {
            itemsById[child.GetIdentifier()] = child;
        }

        foreach (ColumnSetBase child in node.GetChildren())
        {
            CollectChildItems(child, itemsById);
        }
    }

    private void OnSelectButtonClick(object sender, System.EventArgs e)
    {
        if (this.isLinkMode)
        {
            List<ItemChange> checkedNodeCodes = new List<ItemChange>();
            List<ItemChange> checkedItemCodes = new List<ItemChange>();
            Dictionary<string, ValueMapping> changedNodeCodes = new Dictionary<string, ValueMapping>();
            Dictionary<string, ValueMapping> changedItemCodes = new Dictionary<string, ValueMapping>();
            Dictionary<int, string> checkedItemIds = new Dictionary<int, string>(this.listItemCodesById);
            Dictionary<int, string> checkedNodeIds = new Dictionary<int, string>(this.listNodeCodesById);

            foreach (TreeGridRow row in this.Grid.GetRootRows())
            {
                object checkValue = row.GetCells()[this.selectColumn.Index].Value;
                if (checkValue != null && (bool)checkValue)
                {
                    ColumnSetBase node = row.Tag as ColumnSetBase;
                    if (node != null)
                    {
                        string code = this.GetNodeCode(node);

                        if (code != null)
                        {
                            TreeNode4 category = null;
                            this.categoryNodesByCode.TryGetValue(code, out category);
                            if (category != null)
                            {
                                ValueMapping mapping = new ValueMapping();
                                mapping.SetSourceValue(GetNodeName(node));
                                mapping.SetTargetValue(category.GetTitle());
                                changedNodeCodes[code] = mapping;
                                checkedNodeIds[node.GetIdentifier()] = code;
                            }
                            checkedNodeCodes.Add(new ItemChange(node.GetIdentifier(), code));
                        }
                        else
                        {
                            checkedNodeCodes.Add(new ItemChange(node.GetIdentifier(), (string)null));
                        }
                    }
                    else
                    {
                        StatefulRecordBase item = row.Tag as StatefulRecordBase;
                        if (item != null)
                        {
                            string code = this.GetItemCode(item);

                            if (code != null)
                            {
                                OptionRecord category = null;
                                this.categoryItemsByCode.TryGetValue(code, out category);
                                if (category != null)
                                {
                                    ValueMapping mapping = new ValueMapping();
                                    mapping.SetSourceValue(GetItemName(item));
                                    mapping.SetTargetValue(category.GetTitle());
                                    changedItemCodes[code] = mapping;
                                    checkedItemIds[item.GetIdentifier()] = code;
                                }
                                checkedItemCodes.Add(new ItemChange(item.GetIdentifier(), code));
                            }
                            else
                            {
                                checkedItemCodes.Add(new ItemChange(item.GetIdentifier(), (string)null));
                            }
                        }
                    }
                }

                if (!this.CollectCheckedCodes(row, checkedNodeCodes, checkedItemCodes, changedNodeCodes, changedItemCodes, checkedItemIds, checkedNodeIds))
                {
                    return;
                }
            }

            Dictionary<string, int> nodeIdsByCode = new Dictionary<string, int>();
            foreach (KeyValuePair<int, string> pair in checkedNodeIds)
            {
                if (nodeIdsByCode.ContainsKey(pair.Value))
                {
                    int firstId = nodeIdsByCode[pair.Value];
                    string firstName = this.GetNodeName(this.listNodesById[firstId]);
                    string secondName = this.GetNodeName(this.listNodesById[pair.Key]);
                    string categoryName = this.categoryNodesByCode[pair.Value].GetTitle();
                    AppContext.ShowError(string.Format(UiText.DuplicateLinkCodeFormat(), firstName, secondName, categoryName));
                    return;
                }
                nodeIdsByCode[pair.Value] = pair.Key;
            }
            Dictionary<string, int> itemIdsByCode = new Dictionary<string, int>();
            foreach (KeyValuePair<int, string> pair in checkedItemIds)
            {
                if (itemIdsByCode.ContainsKey(pair.Value))
                {
                    int firstId = itemIdsByCode[pair.Value];
                    string firstName = this.GetItemName(this.listItemsById[firstId]);
                    string secondName = this.GetItemName(this.listItemsById[pair.Key]);
                    string categoryName = this.categoryItemsByCode[pair.Value].GetTitle();
                    AppContext.ShowError(string.Format(UiText.DuplicateLinkCodeFormat(), firstName, secondName, categoryName));
                    return;
                }
                itemIdsByCode[pair.Value] = pair.Key;
            }
            if (checkedItemCodes.Count == 0 && checkedNodeCodes.Count == 0)
            {
                AppContext.ShowInfo(UiText.NoItemsChecked());
                return;
            }

            if (this.catalogKind == CatalogKind.Fma)
            {
                if ((AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid()) || (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid()))
                {
                    Dictionary<int, string> overheadIdsChanged = new Dictionary<int, string>();
                    Dictionary<int, string> equipmentIdsChanged = new Dictionary<int, string>();

                    TableDefinition4 overheadData = null;
                    TableRecord2 equipmentData = null;

                    Dictionary<int, StatefulRecordBase> overheadItemsById = new Dictionary<int, StatefulRecordBase>();
                    Dictionary<int, StatefulRecordBase> equipmentItemsById = new Dictionary<int, StatefulRecordBase>();

                    if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
                    {
                        overheadData = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (overheadData.GetMode() != ResultCode.Success)
                        {
                            AppContext.ShowError(overheadData.GetDescription());
                            overheadData = null;
                        }
                        else
                        {
                            foreach (StatefulRecordBase child in overheadData.GetColumns())
                            {
                                overheadItemsById[child.GetIdentifier()] = child;
                            }

                            foreach (ColumnSetBase child in overheadData.GetItems())
                            {
                                CollectChildItems(child, overheadItemsById);
                            }
                        }
                    }

                    if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
                    {
                        equipmentData = DelegateBridge.ConvertBlobRecord5ToTableRecord2(new BlobRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (equipmentData.GetMode() != ResultCode.Success)
                        {
                            AppContext.ShowError(equipmentData.GetDescription());
                            equipmentData = null;
                        }
                        else
                        {
                            foreach (StatefulRecordBase child in equipmentData.GetColumns())
                            {
                                equipmentItemsById[child.GetIdentifier()] = child;
                            }

                            foreach (ColumnSetBase child in equipmentData.GetItems())
                            {
                                CollectChildItems(child, equipmentItemsById);
                            }
                        }
                    }

                    if (overheadData != null || equipmentData != null)
                    {
                        foreach (ItemChange change in checkedItemCodes)
                        {
                            StatefulRecordBase item = null;
                            if (this.listItemsById.TryGetValue(change.GetId(), out item))
                            {
                                TableDefinition3 material = item as TableDefinition3;
                                if (material != null)
                                {
                                    if (overheadData != null)
                                    {
                                        StatefulRecordBase linked = null;
                                        if (overheadItemsById.TryGetValue(material.GetWidth(), out linked))
                                        {
                                            Listing overheadItem = linked as Listing;
                                            if (overheadItem != null && string.IsNullOrEmpty(overheadItem.GetComment()))
                                            {
                                                overheadIdsChanged[overheadItem.GetIdentifier()] = null;
                                            }
                                        }
                                    }
                                    if (equipmentData != null)
                                    {
                                        StatefulRecordBase linked = null;
                                        if (equipmentItemsById.TryGetValue(material.GetOrder(), out linked))
                                        {
                                            PageRecord equipmentItem = linked as PageRecord;
                                            if (equipmentItem != null && string.IsNullOrEmpty(equipmentItem.GetNote()))
                                            {
                                                equipmentIdsChanged[equipmentItem.GetNumber()] = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (overheadIdsChanged.Count > 0 && AppContext.AskYesNo(UiText.UnlinkedFmaFrcQuestion()) == System.Windows.Forms.DialogResult.Yes)
                    {
                        ShowSelectionWithMarks(CatalogKind.PaymentRegisterTemplate, true, overheadIdsChanged);
                    }
                    if (equipmentIdsChanged.Count > 0 && AppContext.AskYesNo(UiText.UnlinkedFmaBudgetsQuestion()) == System.Windows.Forms.DialogResult.Yes)
                    {
                        ShowSelectionWithMarks(CatalogKind.BudgetTemplates, true, equipmentIdsChanged);
                    }
                }
            }

            TaggedValue save = DelegateBridge.ConvertLayoutPacketToTaggedValue(new LayoutPacket(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.catalogKind, checkedNodeCodes.ToArray(), checkedItemCodes.ToArray()));
            if (save.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(save.GetDescription());
                return;
            }
            AppContext.ShowInfo(UiText.LinksSaved());
            this.Close();
        }
        else
        {
            List<RowBinding> checkedNodeBindings = new List<RowBinding>();
            List<ItemBinding> checkedItemBindings = new List<ItemBinding>();

            Dictionary<string, int> checkedNodeIdsByCode = new Dictionary<string, int>(this.listNodeIdsByCode);
            Dictionary<string, int> checkedItemIdsByCode = new Dictionary<string, int>(this.listItemIdsByCode);

            foreach (TreeGridRow row in this.Grid.GetRootRows())
            {
                if (!this.CollectCheckedBindings(row, checkedNodeBindings, checkedItemBindings, checkedNodeIdsByCode, checkedItemIdsByCode))
                {
                    return;
                }
            }

            Dictionary<int, string> nodeCodesById = new Dictionary<int, string>();
            foreach (KeyValuePair<string, int> pair in checkedNodeIdsByCode)
            {
                if (nodeCodesById.ContainsKey(pair.Value))
                {
                    string firstCode = nodeCodesById[pair.Value];
                    string firstCategory = this.categoryNodesByCode[firstCode].GetTitle();
                    string secondCategory = this.categoryNodesByCode[pair.Key].GetTitle();
                    string nodeName = this.GetNodeName(this.listNodesById[pair.Value]);
                    AppContext.ShowError(string.Format(UiText.ItemBoundTwiceFormat(), firstCategory, secondCategory, nodeName));
                    return;
                }
                nodeCodesById[pair.Value] = pair.Key;
            }
            Dictionary<int, string> itemCodesById = new Dictionary<int, string>();
            foreach (KeyValuePair<string, int> pair in checkedItemIdsByCode)
            {
                if (itemCodesById.ContainsKey(pair.Value))
                {
                    string firstCode = itemCodesById[pair.Value];
                    string firstCategory = this.categoryItemsByCode[firstCode].GetTitle();
                    string secondCategory = this.categoryItemsByCode[pair.Key].GetTitle();
                    string itemName = this.GetItemName(this.listItemsById[pair.Value]);
                    AppContext.ShowError(string.Format(UiText.ItemBoundTwiceFormat(), firstCategory, secondCategory, itemName));
                    return;
                }
                itemCodesById[pair.Value] = pair.Key;
            }

            if (checkedNodeBindings.Count == 0 && checkedItemBindings.Count == 0)
            {
                AppContext.ShowInfo(UiText.NothingCheckedInfo());
                return;
            }

            List<string> errors = new List<string>();

            ApplyRequest request = new ApplyRequest();
            request.Errors = errors;
            request.ItemBindings = checkedItemBindings;
            request.Bindings = checkedNodeBindings;
            BusyForm.CallWithWaitDialog<ApplyRequest, object>(new Projection<ApplyRequest, object>(this.CreateItems), request);

            if (errors.Count > 0)
            {
                ItemListDialog2.ShowItems(errors);
            }
            else
            {
                AppContext.ShowInfo(UiText.ImportCompleted());
            }

            this.Close();
        }
    }

    private object CreateItems(ApplyRequest request)
    {
        foreach (RowBinding binding in request.Bindings)
        {
            string error = null;
            int? parentNodeId = null;

            if (binding.GetItem().GetParent() != null)
            {
                string parentCode = binding.GetItem().GetParent().GetDescription();
                if (!string.IsNullOrEmpty(parentCode))
                {
                    ColumnSetBase parentNode = null;
                    this.listNodesByCode.TryGetValue(parentCode, out parentNode);
                    if (parentNode != null && parentNode != CatalogPickerForm.EmptyCatalogGroup.GetInstance())
                    {
                        parentNodeId = parentNode.GetIdentifier();
                    }
                }
            }

            if (binding.GetParentEntry() == null)
            {
                switch (this.catalogKind)
                {
                    case CatalogKind.PaymentRegisterTemplate: error = this.CreateOverheadNode(binding, parentNodeId); break;
                    case CatalogKind.BudgetTemplates: error = this.CreateEquipmentNode(binding, parentNodeId); break;
                    case CatalogKind.Fma: error = this.CreateMaterialNode(binding, parentNodeId); break;
                    case CatalogKind.Contractors: error = this.CreateLaborNode(binding, parentNodeId); break;
                    case CatalogKind.Projects: error = this.CreateProductivityNode(binding, parentNodeId); break;
                    case CatalogKind.Pages: error = this.CreateConsumableNode(binding, parentNodeId); break;
                }
            }
            else
            {
                switch (this.catalogKind)
                {
                    case CatalogKind.PaymentRegisterTemplate: error = this.UpdateOverheadNode(binding, parentNodeId); break;
                    case CatalogKind.BudgetTemplates: error = this.UpdateEquipmentNode(binding, parentNodeId); break;
                    case CatalogKind.Fma: error = this.UpdateMaterialNode(binding, parentNodeId); break;
                    case CatalogKind.Contractors: error = this.UpdateLaborNode(binding, parentNodeId); break;
                    case CatalogKind.Projects: error = this.UpdateProductivityNode(binding, parentNodeId); break;
                    case CatalogKind.Pages: error = this.UpdateConsumableNode(binding, parentNodeId); break;
                }
            }

            if (error != null)
            {
                request.Errors.Add(error);
            }
        }

        foreach (ItemBinding binding in request.ItemBindings)
        {
            string error = null;
            int? parentNodeId = null;

            if (binding.GetItem().GetOwner() != null)
            {
                string parentCode = binding.GetItem().GetOwner().GetDescription();
                if (!string.IsNullOrEmpty(parentCode))
                {
                    ColumnSetBase parentNode = null;
                    this.listNodesByCode.TryGetValue(parentCode, out parentNode);
                    if (parentNode != null && parentNode != CatalogPickerForm.EmptyCatalogGroup.GetInstance())
                    {
                        parentNodeId = parentNode.GetIdentifier();
                    }
                }
            }

            if (binding.GetParentItem() == null)
            {
                switch (this.catalogKind)
                {
                    case CatalogKind.PaymentRegisterTemplate: error = this.CreateOverheadItem(binding, parentNodeId); break;
                    case CatalogKind.BudgetTemplates: error = this.CreateEquipmentItem(binding, parentNodeId); break;
                    case CatalogKind.Fma: error = this.CreateMaterialItem(binding, parentNodeId); break;
                    case CatalogKind.Contractors: error = this.CreateLaborItem(binding, parentNodeId); break;
                    case CatalogKind.Projects: error = this.CreateProductivityItem(binding, parentNodeId); break;
                    case CatalogKind.Pages: error = this.CreateConsumableItem(binding, parentNodeId); break;
                }
            }
            else
            {
                switch (this.catalogKind)
                {
                    case CatalogKind.PaymentRegisterTemplate: error = this.UpdateOverheadItem(binding, parentNodeId); break;
                    case CatalogKind.BudgetTemplates: error = this.UpdateEquipmentItem(binding, parentNodeId); break;
                    case CatalogKind.Fma: error = this.UpdateMaterialItem(binding, parentNodeId); break;
                    case CatalogKind.Contractors: error = this.UpdateLaborItem(binding, parentNodeId); break;
                    case CatalogKind.Projects: error = this.UpdateProductivityItem(binding, parentNodeId); break;
                    case CatalogKind.Pages: error = this.UpdateConsumableItem(binding, parentNodeId); break;
                }
            }

            if (error != null)
            {
                request.Errors.Add(error);
            }
        }

        return null;
    }

    // null => no error, otherwise the error description
    private string CreateOverheadNode(RowBinding binding, int? parentNodeId)
    {
        ConfigReply reply = DelegateBridge.GetConverter().ExchangeCode115(new FileRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, binding.GetItem().GetDescription()));
        if (reply.GetMode() != ResultCode.Success)
        {
            return reply.GetDescription();
        }
        this.listNodesByCode[binding.GetItem().GetDescription()] = new GroupNode(reply.GetPositionMessage().GetPosition(), binding.GetItem().GetTitle(), parentNodeId, null, binding.GetItem().GetDescription(), true);
        return null;
    }

    private string UpdateOverheadNode(RowBinding binding, int? parentNodeId)
    {
        StructRecord lockResult = DelegateBridge.GetConverter().ExchangeCode112(new AmountRecord3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            ModifyResult result = DelegateBridge.GetConverter().ExchangeCode114(new RecordEntry3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, true, binding.GetItem().GetDescription()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeCode113(new AmountRecord3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        }

        return null;
    }

    private string CreateOverheadItem(ItemBinding binding, int? parentNodeId)
    {
        ReferenceResponse result = DelegateBridge.GetConverter().ExchangePing121(new ExtendedBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.overheadNumberColumn.Index].Value), Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.overheadTitleColumn.Index].Value), Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.overheadNotesColumn.Index].Value), binding.GetItem().GetLabel()));
        if (result.GetMode() != ResultCode.Success)
        {
            return result.GetDescription();
        }
        return null;
    }

    private string UpdateOverheadItem(ItemBinding binding, int? parentNodeId)
    {
        FetchResult lockResult = DelegateBridge.GetConverter().ExchangeCode118(new BlobRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            ObjectResponse result = DelegateBridge.GetConverter().ExchangeCode120(new ExtendedRecordPacket(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.overheadNumberColumn.Index].Value), Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.overheadTitleColumn.Index].Value), Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.overheadNotesColumn.Index].Value), true, binding.GetItem().GetLabel()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeCode119(new BlobRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        }

        return null;
    }

    private string CreateEquipmentNode(RowBinding binding, int? parentNodeId)
    {
        ReferenceRecord2 reply = DelegateBridge.GetConverter().ExchangeList127(new InsertEntryRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, binding.GetItem().GetDescription()));
        if (reply.GetMode() != ResultCode.Success)
        {
            return reply.GetDescription();
        }
        this.listNodesByCode[binding.GetItem().GetDescription()] = new CategoryNode(reply.Reference().GetId(), binding.GetItem().GetTitle(), parentNodeId, null, binding.GetItem().GetDescription(), true);
        return null;
    }

    private string UpdateEquipmentNode(RowBinding binding, int? parentNodeId)
    {
        DetailedRecord lockResult = DelegateBridge.GetConverter().ExchangeQuery124(new EntryQuery(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            GroupItem result = DelegateBridge.GetConverter().ExchangeUpdate126(new DetailedBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, true, binding.GetItem().GetDescription()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeFetch125(new EntryQuery(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        }

        return null;
    }

    private string CreateEquipmentItem(ItemBinding binding, int? parentNodeId)
    {
        SerializedValue result = DelegateBridge.GetConverter().ExchangeCatalog(new CatalogRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.equipmentNotesColumn.Index].Value), binding.GetItem().GetLabel()));
        if (result.GetMode() != ResultCode.Success)
        {
            return result.GetDescription();
        }
        return null;
    }

    private string UpdateEquipmentItem(ItemBinding binding, int? parentNodeId)
    {
        TemplateRecord lockResult = DelegateBridge.GetConverter().ExchangeCount130(new IndexedBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            StatusResponse result = DelegateBridge.GetConverter().ExchangeConfigure(new SerializedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.equipmentNotesColumn.Index].Value), true, binding.GetItem().GetLabel()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeFetchAlt131(new IndexedBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        }

        return null;
    }

    private string CreateLaborNode(RowBinding binding, int? parentNodeId)
    {
        WriteResponse reply = DelegateBridge.GetConverter().ExchangeWrite151(new IdentityInsertRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, binding.GetItem().GetDescription()));
        if (reply.GetMode() != ResultCode.Success)
        {
            return reply.GetDescription();
        }
        this.listNodesByCode[binding.GetItem().GetDescription()] = new NavigationNode(reply.GetGroup().GetOrdinal(), binding.GetItem().GetTitle(), parentNodeId, null, binding.GetItem().GetDescription(), true);
        return null;
    }

    private string UpdateLaborNode(RowBinding binding, int? parentNodeId)
    {
        ReferenceRecord4 lockResult = DelegateBridge.GetConverter().ExchangeScan148(new BinaryBlobItem(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            SingleItemEntry result = DelegateBridge.GetConverter().ExchangeRead150(new ReadRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, true, binding.GetItem().GetDescription()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeScan149(new BinaryBlobItem(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        }

        return null;
    }

    private string CreateLaborItem(ItemBinding binding, int? parentNodeId)
    {
        AmountRecord2 result = DelegateBridge.GetConverter().ExchangeFirmware(new ExtendedRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId,
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborNameColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborNumberColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborIdColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborDescriptionColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborDetailsColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborReferenceColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborCodeColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborShortNameColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborNotesColumn.Index].Value),
            binding.GetItem().GetLabel(),
            (bool)binding.GetRow().GetCells()[this.laborFlagColumn.Index].Value));
        if (result.GetMode() != ResultCode.Success)
        {
            return result.GetDescription();
        }
        return null;
    }

    private string UpdateLaborItem(ItemBinding binding, int? parentNodeId)
    {
        ExtendedRecord4 lockResult = DelegateBridge.GetConverter().ExchangeConfig(new IndexedChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            PayloadRecord result = DelegateBridge.GetConverter().ExchangeLog(new LogRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId,
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborNameColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborNumberColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborIdColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborDescriptionColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborDetailsColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborReferenceColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborCodeColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborShortNameColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.laborNotesColumn.Index].Value),
                true,
                binding.GetItem().GetLabel(),
                (bool)binding.GetRow().GetCells()[this.laborFlagColumn.Index].Value));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeStatus(new IndexedChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        }

        return null;
    }

    private string CreateProductivityNode(RowBinding binding, int? parentNodeId)
    {
        ObjectRecord2 reply = DelegateBridge.GetConverter().ExchangeTransfer(new InsertRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, binding.GetItem().GetDescription()));
        if (reply.GetMode() != ResultCode.Success)
        {
            return reply.GetDescription();
        }
        this.listNodesByCode[binding.GetItem().GetDescription()] = new TreeNode2(reply.GetTarget().GetIndex(), binding.GetItem().GetTitle(), parentNodeId, null, binding.GetItem().GetDescription(), true);
        return null;
    }

    private string UpdateProductivityNode(RowBinding binding, int? parentNodeId)
    {
        AltValueRecord lockResult = DelegateBridge.GetConverter().ExchangeControl(new ControlRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            TemplateResponse result = DelegateBridge.GetConverter().ExchangeScan(new TimedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, true, binding.GetItem().GetDescription()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeControlStatus(new ControlRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        }

        return null;
    }

    private string CreateProductivityItem(ItemBinding binding, int? parentNodeId)
    {
        ReferenceEntry2 result = DelegateBridge.GetConverter().Exchange169(new AddRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, ((RangeRecord)binding.GetItem()).GetRank(), Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.productivityNotesColumn.Index].Value), binding.GetItem().GetLabel()));
        if (result.GetMode() != ResultCode.Success)
        {
            return result.GetDescription();
        }
        return null;
    }

    private string UpdateProductivityItem(ItemBinding binding, int? parentNodeId)
    {
        SingleResult lockResult = DelegateBridge.GetConverter().Exchange166(new RecordIdRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            ModifyResult result = DelegateBridge.GetConverter().Exchange168(new ModifyRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, ((RangeRecord)binding.GetItem()).GetRank(), Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.productivityNotesColumn.Index].Value), true, binding.GetItem().GetLabel()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().Exchange167(new RecordIdRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        }

        return null;
    }

    private string CreateConsumableNode(RowBinding binding, int? parentNodeId)
    {
        InfoResult reply = DelegateBridge.GetConverter().SendRequest211(new InsertKeyRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, binding.GetItem().GetDescription()));
        if (reply.GetMode() != ResultCode.Success)
        {
            return reply.GetDescription();
        }
        this.listNodesByCode[binding.GetItem().GetDescription()] = new ReportNode(reply.GetRowIndex().GetRowIndex(), binding.GetItem().GetTitle(), parentNodeId, null, binding.GetItem().GetDescription(), true);
        return null;
    }

    private string UpdateConsumableNode(RowBinding binding, int? parentNodeId)
    {
        DetailedEntry lockResult = DelegateBridge.GetConverter().SendStateRequest(new ConfigRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            ContractorResult result = DelegateBridge.GetConverter().SendRequest210(new ConditionalUpdateRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, true, binding.GetItem().GetDescription()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().SendRequest209(new ConfigRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        }
        return null;
    }

    private string CreateConsumableItem(ItemBinding binding, int? parentNodeId)
    {
        EventResult result = DelegateBridge.GetConverter().SendRequest217(new LabelledRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId,
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableNotesColumn.Index].Value),
            binding.GetItem().GetLabel(),
            false,
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableCodeColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableShortNameColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableReferenceColumn.Index].Value),
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableDetailsColumn.Index].Value)));
        if (result.GetMode() != ResultCode.Success)
        {
            return result.GetDescription();
        }
        return null;
    }

    private string UpdateConsumableItem(ItemBinding binding, int? parentNodeId)
    {
        ConfigNode lockResult = DelegateBridge.GetConverter().SendRequest214(new SequencedMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            ProfileResult result = DelegateBridge.GetConverter().SendRequest216(new StoredRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId,
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableNotesColumn.Index].Value),
                true,
                binding.GetItem().GetLabel(),
                false,
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableCodeColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableShortNameColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableReferenceColumn.Index].Value),
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.consumableDetailsColumn.Index].Value)));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().SendRequest215(new SequencedMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        }
        return null;
    }

    private string CreateMaterialNode(RowBinding binding, int? parentNodeId)
    {
        ObjectReferenceItem reply = DelegateBridge.GetConverter().ExchangeTelemetry(new AddRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId, binding.GetItem().GetDescription()));
        if (reply.GetMode() != ResultCode.Success)
        {
            return reply.GetDescription();
        }
        this.listNodesByCode[binding.GetItem().GetDescription()] = new CategoryNode3(reply.GetLink().GetCode(), binding.GetItem().GetTitle(), parentNodeId, null, binding.GetItem().GetDescription(), true);
        return null;
    }

    private string UpdateMaterialNode(RowBinding binding, int? parentNodeId)
    {
        DetailResponse lockResult = DelegateBridge.GetConverter().ExchangeConfig(new Chunk(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            KeyEntry result = DelegateBridge.GetConverter().ExchangeProfile(new ProfileRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId, true, binding.GetItem().GetDescription()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeStatus(new Chunk(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentEntry().GetIdentifier()));
        }

        return null;
    }

    private string CreateMaterialItem(ItemBinding binding, int? parentNodeId)
    {
        StatusQueryResponse result = DelegateBridge.GetConverter().ExchangeStatus145(new FileRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetItem().GetTitle(), parentNodeId,
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.materialNumberColumn.Index].Value),
            ((SearchCriteria)binding.GetItem()).GetMinimumValue().Value,
            ((SearchCriteria)binding.GetItem()).GetMaximumValue().Value,
            (int)binding.GetRow().GetCells()[this.materialPageSizeColumn.Index].Value,
            Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.materialNotesColumn.Index].Value),
            binding.GetItem().GetLabel()));
        if (result.GetMode() != ResultCode.Success)
        {
            return result.GetDescription();
        }
        return null;
    }

    private string UpdateMaterialItem(ItemBinding binding, int? parentNodeId)
    {
        FieldSetResult lockResult = DelegateBridge.GetConverter().ExchangeFrame142(new NumberedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        if (lockResult.GetMode() != ResultCode.Success)
        {
            return lockResult.GetDescription();
        }
        try
        {
            NamedRecord result = DelegateBridge.GetConverter().ExchangeExport144(new ExportRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier(), binding.GetItem().GetTitle(), parentNodeId,
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.materialNumberColumn.Index].Value),
                ((SearchCriteria)binding.GetItem()).GetMinimumValue().Value,
                ((SearchCriteria)binding.GetItem()).GetMaximumValue().Value,
                (int)binding.GetRow().GetCells()[this.materialPageSizeColumn.Index].Value,
                Utilities.ToStringOrEmpty(binding.GetRow().GetCells()[this.materialNotesColumn.Index].Value),
                true,
                binding.GetItem().GetLabel()));
            if (result.GetMode() != ResultCode.Success)
            {
                return result.GetDescription();
            }
        }
        finally
        {
            DelegateBridge.GetConverter().ExchangeFrame143(new NumberedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), binding.GetParentItem().GetIdentifier()));
        }
        return null;
    }

    private bool CollectCheckedBindings(TreeGridRow row, List<RowBinding> checkedNodeBindings, List<ItemBinding> checkedItemBindings, Dictionary<string, int> checkedNodeIdsByCode, Dictionary<string, int> checkedItemIdsByCode)
    {
        object checkValue = row.GetCells()[this.selectColumn.Index].Value;

        if (checkValue != null)
        {
            bool isSelected = (bool)checkValue;

            if (isSelected)
            {
                object rowObj = row.Tag;
                if (rowObj != null)
                {
                    TreeNode4 categoryNode = rowObj as TreeNode4;
                    if (categoryNode != null)
                    {
                        ColumnSetBase linkedNode = null;
                        this.listNodesByCode.TryGetValue(categoryNode.GetDescription(), out linkedNode);
                        if (linkedNode != null)
                        {
                            ColumnSetBase parentEntry = null;
                            if (linkedNode != CatalogPickerForm.EmptyCatalogGroup.GetInstance())
                            {
                                parentEntry = linkedNode;
                                checkedNodeIdsByCode[categoryNode.GetDescription()] = linkedNode.GetIdentifier();
                            }
                            checkedNodeBindings.Add(new RowBinding(categoryNode, parentEntry, row));
                        }
                        else
                        {
                            this.Grid.ExpandToRow(row);
                            this.Grid.SetCurrentCell(row.GetCells()[this.linkColumn.Index]);
                            AppContext.ShowError(UiText.LinkedGroupNotFound());
                            return false;
                        }
                    }
                    else
                    {
                        OptionRecord categoryItem = rowObj as OptionRecord;
                        if (categoryItem != null)
                        {
                            StatefulRecordBase linkedItem = null;
                            this.listItemsByCode.TryGetValue(categoryItem.GetLabel(), out linkedItem);
                            if (linkedItem != null)
                            {
                                StatefulRecordBase parentItem = null;
                                if (linkedItem != CatalogPickerForm.EmptyCatalogItem.GetInstance())
                                {
                                    parentItem = linkedItem;
                                    checkedItemIdsByCode[categoryItem.GetLabel()] = linkedItem.GetIdentifier();
                                }
                                ValidationFault fault = ValidateRow(row);
                                if (fault != null)
                                {
                                    this.Grid.ExpandToRow(fault.GetFaultRow());
                                    this.Grid.SetCurrentCell(fault.GetFaultRow().GetCells()[fault.GetFaultColumn()]);
                                    AppContext.ShowError(fault.GetFaultMessage());
                                    return false;
                                }
                                checkedItemBindings.Add(new ItemBinding(categoryItem, parentItem, row));
                            }
                            else
                            {
                                this.Grid.ExpandToRow(row);
                                this.Grid.SetCurrentCell(row.GetCells()[this.linkColumn.Index]);
                                AppContext.ShowError(UiText.LinkedGroupNotFound());
                                return false;
                            }
                        }
                    }
                }
            }
        }

        foreach (TreeGridRow childRow in row.GetChildRows())
        {
            if (!CollectCheckedBindings(childRow, checkedNodeBindings, checkedItemBindings, checkedNodeIdsByCode, checkedItemIdsByCode))
            {
                return false;
            }
        }

        return true;
    }

    private ValidationFault ValidateRow(TreeGridRow row)
    {
        switch (this.catalogKind)
        {
            case CatalogKind.Contractors:
                {
                    string error = null;
                    error = LicenseKeyValidator.ValidateOptionalNumber(Utilities.ToStringOrEmpty(row.GetCells()[this.laborNumberColumn.Index].Value));
                    if (error != null)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.laborNumberColumn.Index);
                        fault.SetFaultMessage(error);
                        fault.SetFaultRow(row);
                        return fault;
                    }

                    error = LicenseKeyValidator.ValidateOptionalNineCharacterId(Utilities.ToStringOrEmpty(row.GetCells()[this.laborIdColumn.Index].Value));
                    if (error != null)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.laborIdColumn.Index);
                        fault.SetFaultMessage(error);
                        fault.SetFaultRow(row);
                        return fault;
                    }

                    error = LicenseKeyValidator.ValidateOptionalNineCharacterRef(Utilities.ToStringOrEmpty(row.GetCells()[this.laborReferenceColumn.Index].Value));
                    if (error != null)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.laborReferenceColumn.Index);
                        fault.SetFaultMessage(error);
                        fault.SetFaultRow(row);
                        return fault;
                    }

                    error = LicenseKeyValidator.ValidateOptionalTwentyCharacterName(Utilities.ToStringOrEmpty(row.GetCells()[this.laborShortNameColumn.Index].Value));
                    if (error != null)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.laborShortNameColumn.Index);
                        fault.SetFaultMessage(error);
                        fault.SetFaultRow(row);
                        return fault;
                    }

                    error = LicenseKeyValidator.ValidateOptionalTwentyCharacterCode(Utilities.ToStringOrEmpty(row.GetCells()[this.laborCodeColumn.Index].Value));
                    if (error != null)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.laborCodeColumn.Index);
                        fault.SetFaultMessage(error);
                        fault.SetFaultRow(row);
                        return fault;
                    }
                    break;
                }
            case CatalogKind.Pages:
                {
                    string error = null;
                    error = LicenseKeyValidator.ValidateOptionalNineCharacterRef(Utilities.ToStringOrEmpty(row.GetCells()[this.consumableReferenceColumn.Index].Value));
                    if (error != null)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.consumableReferenceColumn.Index);
                        fault.SetFaultMessage(error);
                        fault.SetFaultRow(row);
                        return fault;
                    }

                    error = LicenseKeyValidator.ValidateOptionalTwentyCharacterName(Utilities.ToStringOrEmpty(row.GetCells()[this.consumableShortNameColumn.Index].Value));
                    if (error != null)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.consumableShortNameColumn.Index);
                        fault.SetFaultMessage(error);
                        fault.SetFaultRow(row);
                        return fault;
                    }

                    error = LicenseKeyValidator.ValidateOptionalTwentyCharacterCode(Utilities.ToStringOrEmpty(row.GetCells()[this.consumableCodeColumn.Index].Value));
                    if (error != null)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.consumableCodeColumn.Index);
                        fault.SetFaultMessage(error);
                        fault.SetFaultRow(row);
                        return fault;
                    }
                    break;
                }
            case CatalogKind.Fma:
                {
                    object rowObj = row.Tag;
                    if (rowObj == null) return null;

                    SearchCriteria criteria = rowObj as SearchCriteria;
                    if (criteria == null) return null;

                    int? overheadId = criteria.GetMinimumValue();
                    if (!overheadId.HasValue)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.materialOverheadColumn.Index);
                        fault.SetFaultMessage(UiText.OverheadRequired());
                        fault.SetFaultRow(row);
                        return fault;
                    }

                    if (!criteria.GetMaximumValue().HasValue)
                    {
                        ValidationFault fault = new ValidationFault();
                        fault.SetFaultColumn(this.materialEquipmentColumn.Index);
                        fault.SetFaultMessage(UiText.EquipmentRequired());
                        fault.SetFaultRow(row);
                        return fault;
                    }
                    break;
                }
        }
        return null;
    }

    protected override bool CanOpen()
    {
        return false;
    }

    private void AddChildRows(TreeGridRow row, ColumnSetBase node)
    {
        if (node.GetChildren() == null)
        {
            return;
        }

        foreach (ColumnSetBase childNode in node.GetChildren())
        {
            if (!Utilities.IsTreeRow(childNode))
            {
                if (GetCode(childNode) == null)
                {
                    SetCode(childNode, string.Empty);
                }

                string linkCaption = this.GetLinkCaption(childNode);

                DataRowCollection childRows = row.GetChildRows();
                object[] values = new object[3];
                values[0] = Utilities.Truncate(GetDisplayName(childNode), 100);
                values[1] = linkCaption;
                values[2] = this.allowNodeSelection && GetLinkedEntry(childNode) == null;
                TreeGridRow childRow = childRows.AddValuesRow(values);
                childRow.SetImageIndex(0);
                childRow.Tag = childNode;
                childRow.SetMarked(false);
                if (!this.isLinkMode && GetLinkedEntry(childNode) == null)
                {
                    this.listNodesByCode[((TreeNode4)childNode).GetDescription()] = CatalogPickerForm.EmptyCatalogGroup.GetInstance();
                }
                childRow.ReadOnly = true;
                AddChildRows(childRow, childNode);
            }
        }

        foreach (StatefulRecordBase childItem in node.GetColumns())
        {
            if (!Utilities.IsTreeRow(childItem))
            {
                if (GetCode(childItem) == null)
                {
                    SetCode(childItem, string.Empty);
                }

                string linkCaption = this.GetLinkCaption(childItem);

                DataRowCollection childRows = row.GetChildRows();
                object[] values = new object[3];
                values[0] = Utilities.Truncate(GetDisplayName(childItem), 100);
                values[1] = linkCaption;
                values[2] = GetLinkedEntry(childItem) == null;
                TreeGridRow childRow = childRows.AddValuesRow(values);
                childRow.Tag = childItem;
                childRow.SetImageIndex(GetItemImageIndex());
                if (!this.isLinkMode && GetLinkedEntry(childItem) == null)
                {
                    this.listItemsByCode[((OptionRecord)childItem).GetLabel()] = CatalogPickerForm.EmptyCatalogItem.GetInstance();
                }
                FillItemCells(childItem, childRow);
            }
        }
    }

    private void IndexCategoryNode(TreeNode4 node)
    {
        foreach (OptionRecord item in node.GetChildItems())
        {
            this.categoryItemsByCode[item.GetLabel()] = item;
        }
        foreach (TreeNode4 child in node.GetChildren6())
        {
            this.categoryNodesByCode[child.GetDescription()] = child;
            IndexCategoryNode(child);
        }
    }

    private void IndexListNode(ColumnSetBase node)
    {
        foreach (StatefulRecordBase item in node.GetColumns())
        {
            string code = GetItemCode(item);
            if (!string.IsNullOrEmpty(code))
            {
                this.listItemsByCode[code] = item;
                this.listItemCodesById[item.GetIdentifier()] = code;
                this.listItemIdsByCode[code] = item.GetIdentifier();
            }
            this.listItemsById[item.GetIdentifier()] = item;
        }
        foreach (ColumnSetBase child in node.GetChildren())
        {
            string code = GetNodeCode(child);
            if (!string.IsNullOrEmpty(code))
            {
                this.listNodesByCode[code] = child;
                this.listNodeCodesById[child.GetIdentifier()] = code;
                this.listNodeIdsByCode[code] = child.GetIdentifier();
            }
            this.listNodesById[child.GetIdentifier()] = child;
            IndexListNode(child);
        }
    }

    private string GetNextNumber(ref long lastNumber, ResultProvider provider)
    {
        CallResult result;
        if (lastNumber == -2L)
        {
            result = provider(new LockRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
            if (result.GetMode() != ResultCode.Success)
            {
                lastNumber = -1L;
            }
            else if (!long.TryParse(result.GetReservation().GetText(), out lastNumber))
            {
                lastNumber = -1L;
            }
        }
        if (lastNumber == -1L)
        {
            return new string('0', SystemDefaults.GetMaxEntries());
        }
        lastNumber = lastNumber + 1L;
        if (lastNumber < 0L)
        {
            lastNumber = -1L;
            return new string('0', SystemDefaults.GetMaxEntries());
        }
        string text = lastNumber.ToString();
        if (text.Length > SystemDefaults.GetMaxEntries())
        {
            lastNumber = -1L;
            return new string('0', SystemDefaults.GetMaxEntries());
        }
        return text.PadLeft(SystemDefaults.GetMaxEntries(), '0');
    }

    private string GetNextOverheadNumber()
    {
        return GetNextNumber(ref this.nextOverheadNumber, new ResultProvider(DelegateBridge.ConvertLockRequestToCallResult));
    }

    private string GetNextMaterialNumber()
    {
        return GetNextNumber(ref this.nextMaterialNumber, new ResultProvider(DelegateBridge.ConvertLockRequestToCallResultAlt));
    }

    private void FillItemCells(StatefulRecordBase item, TreeGridRow row)
    {
        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates:
                {
                    PageRecord page = item as PageRecord;
                    if (page != null)
                    {
                        row.GetCells()[this.equipmentNotesColumn.Index].Value = DateComboHelper.ToSingleLine(page.GetSummary());
                        return;
                    }
                    LabeledPageRecord labeledPage = item as LabeledPageRecord;
                    if (labeledPage != null)
                    {
                        StatefulRecordBase parentBaseItem = GetLinkedItem(labeledPage);
                        PageRecord parentItem = null;
                        if (parentBaseItem != null)
                        {
                            parentItem = parentBaseItem as PageRecord;
                        }
                        if (parentItem != null)
                        {
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.equipmentNotesColumn.Index].Value = Utilities.Truncate(labeledPage.GetLabel3(), 1024);
                                return;
                            }
                            row.GetCells()[this.equipmentNotesColumn.Index].Value = parentItem.GetSummary();
                            return;
                        }
                        row.GetCells()[this.equipmentNotesColumn.Index].Value = Utilities.Truncate(labeledPage.GetLabel3(), 1024);
                        return;
                    }
                    break;
                }

            case CatalogKind.Contractors:
                {
                    AccountChoice account = item as AccountChoice;
                    if (account != null)
                    {
                        row.GetCells()[this.laborNameColumn.Index].Value = account.GetFullName();
                        row.GetCells()[this.laborNumberColumn.Index].Value = account.GetInn();
                        row.GetCells()[this.laborIdColumn.Index].Value = account.GetKpp();
                        row.GetCells()[this.laborDescriptionColumn.Index].Value = account.GetAddress();
                        row.GetCells()[this.laborDetailsColumn.Index].Value = account.GetBank();
                        row.GetCells()[this.laborReferenceColumn.Index].Value = account.GetBik();
                        row.GetCells()[this.laborCodeColumn.Index].Value = account.GetSettlementAccount();
                        row.GetCells()[this.laborShortNameColumn.Index].Value = account.GetCorrespondentAccount();
                        row.GetCells()[this.laborNotesColumn.Index].Value = DateComboHelper.ToSingleLine(account.GetComment());
                        row.GetCells()[this.laborFlagTextColumn.Index].Value = AppContext.BoolToText(account.GetInHolding());
                        return;
                    }
                    ColumnDefinition3 column = item as ColumnDefinition3;
                    if (column != null)
                    {
                        StatefulRecordBase parentBaseItem = GetLinkedItem(column);
                        AccountChoice parentItem = null;
                        if (parentBaseItem != null)
                        {
                            parentItem = parentBaseItem as AccountChoice;
                        }
                        if (parentItem != null)
                        {
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborNameColumn.Index].Value = Utilities.Truncate(column.GetFullName(), 512);
                            }
                            else
                            {
                                row.GetCells()[this.laborNameColumn.Index].Value = parentItem.GetFullName();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborNumberColumn.Index].Value = Utilities.TrimOrNull(column.GetInn());
                            }
                            else
                            {
                                row.GetCells()[this.laborNumberColumn.Index].Value = parentItem.GetInn();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborIdColumn.Index].Value = Utilities.TrimOrNull(column.GetKpp());
                            }
                            else
                            {
                                row.GetCells()[this.laborIdColumn.Index].Value = parentItem.GetKpp();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborDescriptionColumn.Index].Value = Utilities.Truncate(column.GetAddress(), 1024);
                            }
                            else
                            {
                                row.GetCells()[this.laborDescriptionColumn.Index].Value = parentItem.GetAddress();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborDetailsColumn.Index].Value = Utilities.Truncate(column.GetBank(), 1024);
                            }
                            else
                            {
                                row.GetCells()[this.laborDetailsColumn.Index].Value = parentItem.GetBank();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborReferenceColumn.Index].Value = Utilities.TrimOrNull(column.GetBik());
                            }
                            else
                            {
                                row.GetCells()[this.laborReferenceColumn.Index].Value = parentItem.GetBik();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborCodeColumn.Index].Value = Utilities.TrimOrNull(column.GetSettlementAccount());
                            }
                            else
                            {
                                row.GetCells()[this.laborCodeColumn.Index].Value = parentItem.GetSettlementAccount();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborShortNameColumn.Index].Value = Utilities.TrimOrNull(column.GetCorrespondentAccount());
                            }
                            else
                            {
                                row.GetCells()[this.laborShortNameColumn.Index].Value = parentItem.GetCorrespondentAccount();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborNotesColumn.Index].Value = column.GetComment();
                            }
                            else
                            {
                                row.GetCells()[this.laborNotesColumn.Index].Value = Utilities.Truncate(parentItem.GetComment(), 1024);
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.laborFlagColumn.Index].Value = column.GetInHolding();
                                return;
                            }
                            row.GetCells()[this.laborFlagColumn.Index].Value = parentItem.GetInHolding();
                            return;
                        }
                        row.GetCells()[this.laborNameColumn.Index].Value = Utilities.Truncate(column.GetFullName(), 512);
                        row.GetCells()[this.laborNumberColumn.Index].Value = Utilities.TrimOrNull(column.GetInn());
                        row.GetCells()[this.laborIdColumn.Index].Value = Utilities.TrimOrNull(column.GetKpp());
                        row.GetCells()[this.laborDescriptionColumn.Index].Value = Utilities.Truncate(column.GetAddress(), 1024);
                        row.GetCells()[this.laborDetailsColumn.Index].Value = Utilities.Truncate(column.GetBank(), 1024);
                        row.GetCells()[this.laborReferenceColumn.Index].Value = Utilities.TrimOrNull(column.GetBik());
                        row.GetCells()[this.laborCodeColumn.Index].Value = Utilities.TrimOrNull(column.GetSettlementAccount());
                        row.GetCells()[this.laborShortNameColumn.Index].Value = Utilities.TrimOrNull(column.GetCorrespondentAccount());
                        row.GetCells()[this.laborNotesColumn.Index].Value = Utilities.Truncate(column.GetComment(), 1024);
                        row.GetCells()[this.laborFlagColumn.Index].Value = column.GetInHolding();
                        return;
                    }
                    break;
                }

            case CatalogKind.Fma:
                {
                    TableDefinition3 material = item as TableDefinition3;
                    if (material != null)
                    {
                        row.GetCells()[this.materialNumberColumn.Index].Value = material.GetType();
                        row.GetCells()[this.materialOverheadTextColumn.Index].Value = material.GetFormat();
                        row.GetCells()[this.materialEquipmentTextColumn.Index].Value = material.GetPrefix();
                        row.GetCells()[this.materialPageSizeTextColumn.Index].Value = material.GetSuffix();
                        row.GetCells()[this.materialNotesColumn.Index].Value = DateComboHelper.ToSingleLine(material.GetAlias());
                        return;
                    }
                    SearchCriteria criteria = item as SearchCriteria;
                    if (criteria != null)
                    {
                        StatefulRecordBase parentBaseItem = GetLinkedItem(criteria);
                        TableDefinition3 parentItem = null;
                        if (parentBaseItem != null)
                        {
                            parentItem = parentBaseItem as TableDefinition3;
                        }
                        if (parentItem != null)
                        {
                            row.GetCells()[this.materialNumberColumn.Index].Value = parentItem.GetType();
                            if (AppContext.GetLicense().IsValid())
                            {
                                Listing overheadItem = null;
                                if (!string.IsNullOrEmpty(criteria.GetCode()))
                                {
                                    this.overheadItemsByComment.TryGetValue(criteria.GetCode(), out overheadItem);
                                }
                                if (overheadItem != null)
                                {
                                    row.GetCells()[this.materialOverheadColumn.Index].Value = overheadItem.GetTitle();
                                    criteria.SetMinimumValue(overheadItem.GetNumber());
                                }
                                else
                                {
                                    row.GetCells()[this.materialOverheadColumn.Index].Value = string.Empty;
                                    criteria.SetMinimumValue(null);
                                }
                            }
                            else
                            {
                                row.GetCells()[this.materialOverheadColumn.Index].Value = parentItem.GetFormat();
                                criteria.SetMinimumValue(parentItem.GetWidth());
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                PageRecord equipmentItem = null;
                                if (!string.IsNullOrEmpty(criteria.GetLabel2()))
                                {
                                    this.equipmentItemsByNote.TryGetValue(criteria.GetLabel2(), out equipmentItem);
                                }
                                if (equipmentItem != null)
                                {
                                    row.GetCells()[this.materialEquipmentColumn.Index].Value = equipmentItem.GetTitle();
                                    criteria.SetMaximumValue(equipmentItem.GetNumber());
                                }
                                else
                                {
                                    row.GetCells()[this.materialEquipmentColumn.Index].Value = string.Empty;
                                    criteria.SetMaximumValue(null);
                                }
                            }
                            else
                            {
                                row.GetCells()[this.materialEquipmentColumn.Index].Value = parentItem.GetPrefix();
                                criteria.SetMaximumValue(parentItem.GetOrder());
                            }
                            criteria.SetPageSize(parentItem.GetLevel());
                            row.GetCells()[this.materialPageSizeColumn.Index].Value = criteria.GetPageSize();
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.materialNotesColumn.Index].Value = criteria.GetNote();
                                return;
                            }
                            row.GetCells()[this.materialNotesColumn.Index].Value = parentItem.GetAlias();
                            return;
                        }
                        row.GetCells()[this.materialNumberColumn.Index].Value = GetNextMaterialNumber();
                        Listing defaultOverheadItem = null;
                        if (!string.IsNullOrEmpty(criteria.GetCode()))
                        {
                            this.overheadItemsByComment.TryGetValue(criteria.GetCode(), out defaultOverheadItem);
                        }
                        if (defaultOverheadItem != null)
                        {
                            row.GetCells()[this.materialOverheadColumn.Index].Value = defaultOverheadItem.GetTitle();
                            criteria.SetMinimumValue(defaultOverheadItem.GetNumber());
                        }
                        else
                        {
                            row.GetCells()[this.materialOverheadColumn.Index].Value = string.Empty;
                            criteria.SetMinimumValue(null);
                        }
                        PageRecord defaultEquipmentItem = null;
                        if (!string.IsNullOrEmpty(criteria.GetLabel2()))
                        {
                            this.equipmentItemsByNote.TryGetValue(criteria.GetLabel2(), out defaultEquipmentItem);
                        }
                        if (defaultEquipmentItem != null)
                        {
                            row.GetCells()[this.materialEquipmentColumn.Index].Value = defaultEquipmentItem.GetTitle();
                            criteria.SetMaximumValue(defaultEquipmentItem.GetNumber());
                        }
                        else
                        {
                            row.GetCells()[this.materialEquipmentColumn.Index].Value = string.Empty;
                            criteria.SetMaximumValue(null);
                        }
                        criteria.SetPageSize(1);
                        row.GetCells()[this.materialPageSizeColumn.Index].Value = criteria.GetPageSize();
                        row.GetCells()[this.materialNotesColumn.Index].Value = Utilities.Truncate(criteria.GetNote(), 1024);
                        return;
                    }
                    break;
                }

            case CatalogKind.PaymentRegisterTemplate:
                {
                    Listing listing = item as Listing;
                    if (listing != null)
                    {
                        row.GetCells()[this.overheadNumberColumn.Index].Value = listing.GetCode();
                        row.GetCells()[this.overheadTitleColumn.Index].Value = listing.GetLabel();
                        row.GetCells()[this.overheadNotesColumn.Index].Value = DateComboHelper.ToSingleLine(listing.GetReference());
                        return;
                    }
                    TitledDescribedMessage message = item as TitledDescribedMessage;
                    if (message != null)
                    {
                        StatefulRecordBase parentBaseItem = GetLinkedItem(message);
                        Listing parentItem = null;
                        if (parentBaseItem != null)
                        {
                            parentItem = parentBaseItem as Listing;
                        }
                        if (parentItem != null)
                        {
                            row.GetCells()[this.overheadNumberColumn.Index].Value = parentItem.GetCode();
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.overheadTitleColumn.Index].Value = Utilities.Truncate(message.GetTitle2(), 100);
                            }
                            else
                            {
                                row.GetCells()[this.overheadTitleColumn.Index].Value = parentItem.GetLabel();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.overheadNotesColumn.Index].Value = Utilities.Truncate(message.GetDescription2(), 1024);
                                return;
                            }
                            row.GetCells()[this.overheadNotesColumn.Index].Value = parentItem.GetReference();
                            return;
                        }
                        row.GetCells()[this.overheadNumberColumn.Index].Value = GetNextOverheadNumber();
                        row.GetCells()[this.overheadTitleColumn.Index].Value = Utilities.Truncate(message.GetTitle2(), 100);
                        row.GetCells()[this.overheadNotesColumn.Index].Value = Utilities.Truncate(message.GetDescription2(), 1024);
                        return;
                    }
                    break;
                }

            case CatalogKind.Projects:
                {
                    ReportRow reportRow = item as ReportRow;
                    if (reportRow != null)
                    {
                        row.GetCells()[this.productivityRankTextColumn.Index].Value = reportRow.GetCaption();
                        row.GetCells()[this.productivityNotesColumn.Index].Value = reportRow.GetPath();
                        return;
                    }
                    RangeRecord range = item as RangeRecord;
                    if (range != null)
                    {
                        StatefulRecordBase parentBaseItem = GetLinkedItem(range);
                        ReportRow parentItem = null;
                        if (parentBaseItem != null)
                        {
                            parentItem = parentBaseItem as ReportRow;
                        }
                        if (parentItem != null)
                        {
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.productivityNotesColumn.Index].Value = Utilities.Truncate(range.GetNote(), 1024);
                            }
                            else
                            {
                                row.GetCells()[this.productivityNotesColumn.Index].Value = parentItem.GetPath();
                            }
                            row.GetCells()[this.productivityRankColumn.Index].Value = parentItem.GetCaption();
                            range.SetRank(parentItem.GetSequence());
                            return;
                        }
                        row.GetCells()[this.productivityNotesColumn.Index].Value = Utilities.Truncate(range.GetNote(), 1024);
                        range.SetRank(null);
                        return;
                    }
                    break;
                }

            case CatalogKind.Pages:
                {
                    ItemDetails details = item as ItemDetails;
                    if (details != null)
                    {
                        row.GetCells()[this.consumableDetailsColumn.Index].Value = details.GetComment();
                        row.GetCells()[this.consumableReferenceColumn.Index].Value = details.GetTag();
                        row.GetCells()[this.consumableCodeColumn.Index].Value = details.GetPrefix();
                        row.GetCells()[this.consumableShortNameColumn.Index].Value = details.GetSuffix();
                        row.GetCells()[this.consumableNotesColumn.Index].Value = DateComboHelper.ToSingleLine(details.GetTarget());
                        return;
                    }
                    CaptionedRecord captioned = item as CaptionedRecord;
                    if (captioned != null)
                    {
                        StatefulRecordBase parentBaseItem = GetLinkedItem(captioned);
                        ItemDetails parentItem = null;
                        if (parentBaseItem != null)
                        {
                            parentItem = parentBaseItem as ItemDetails;
                        }
                        if (parentItem != null)
                        {
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.consumableDetailsColumn.Index].Value = Utilities.Truncate(captioned.GetSource2(), 1024);
                            }
                            else
                            {
                                row.GetCells()[this.consumableDetailsColumn.Index].Value = parentItem.GetComment();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.consumableReferenceColumn.Index].Value = Utilities.TrimOrNull(captioned.GetUnit());
                            }
                            else
                            {
                                row.GetCells()[this.consumableReferenceColumn.Index].Value = parentItem.GetTag();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.consumableCodeColumn.Index].Value = Utilities.TrimOrNull(captioned.GetFormula());
                            }
                            else
                            {
                                row.GetCells()[this.consumableCodeColumn.Index].Value = parentItem.GetPrefix();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.consumableShortNameColumn.Index].Value = Utilities.TrimOrNull(captioned.GetFormat());
                            }
                            else
                            {
                                row.GetCells()[this.consumableShortNameColumn.Index].Value = parentItem.GetSuffix();
                            }
                            if (AppContext.GetLicense().IsValid())
                            {
                                row.GetCells()[this.consumableNotesColumn.Index].Value = captioned.GetCaption();
                                return;
                            }
                            row.GetCells()[this.consumableNotesColumn.Index].Value = Utilities.Truncate(parentItem.GetTarget(), 1024);
                            return;
                        }
                        row.GetCells()[this.consumableDetailsColumn.Index].Value = Utilities.Truncate(captioned.GetSource2(), 1024);
                        row.GetCells()[this.consumableReferenceColumn.Index].Value = Utilities.TrimOrNull(captioned.GetUnit());
                        row.GetCells()[this.consumableCodeColumn.Index].Value = Utilities.TrimOrNull(captioned.GetFormula());
                        row.GetCells()[this.consumableShortNameColumn.Index].Value = Utilities.TrimOrNull(captioned.GetFormat());
                        row.GetCells()[this.consumableNotesColumn.Index].Value = Utilities.Truncate(captioned.GetCaption(), 1024);
                    }
                    break;
                }
        }
    }

    private void IndexOverheadItems(GroupNode[] nodes, Listing[] items)
    {
        if (items != null)
        {
            foreach (Listing item in items)
            {
                if (!string.IsNullOrEmpty(item.GetComment()))
                {
                    this.overheadItemsByComment[item.GetComment()] = item;
                }
            }
        }
        if (nodes != null)
        {
            foreach (GroupNode node in nodes)
            {
                IndexOverheadItems(node.GetChildren7(), node.GetTags());
            }
        }
    }

    private void IndexEquipmentItems(CategoryNode[] nodes, PageRecord[] items)
    {
        if (items != null)
        {
            foreach (PageRecord item in items)
            {
                if (!string.IsNullOrEmpty(item.GetNote()))
                {
                    this.equipmentItemsByNote[item.GetNote()] = item;
                }
            }
        }
        if (nodes != null)
        {
            foreach (CategoryNode node in nodes)
            {
                IndexEquipmentItems(node.GetChildren2(), node.GetDetails());
            }
        }
    }

    protected override bool LoadItems()
    {
        this.categoryItemsByCode.Clear();
        this.categoryNodesByCode.Clear();
        this.listItemsByCode.Clear();
        this.listNodesByCode.Clear();
        this.listItemsById.Clear();
        this.listNodesById.Clear();
        this.listItemCodesById.Clear();
        this.listNodeCodesById.Clear();
        this.listItemIdsByCode.Clear();
        this.listNodeIdsByCode.Clear();

        ParameterTable data = null;

        if (this.isLinkMode)
        {
            data = DelegateBridge.ConvertPayloadEnvelopeToParameterTable(new PayloadEnvelope(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.catalogKind));
        }
        else
        {
            this.Grid.ReadOnly = false;
            this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.nameColumn.ReadOnly = true;
            this.linkColumn.ReadOnly = true;
            this.selectColumn.ReadOnly = true;

            switch (this.catalogKind)
            {
                case CatalogKind.PaymentRegisterTemplate:
                    {
                        SchemaDefinition treeData = DelegateBridge.ConvertPayloadRecord4ToSchemaDefinition(new PayloadRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (treeData.GetMode() != ResultCode.Success)
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])null, (TreeNode4[])null);
                        }
                        else
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])treeData.GetColumns(), treeData.GetRootNodes());
                        }
                        break;
                    }

                case CatalogKind.BudgetTemplates:
                    {
                        DatabaseSchema treeData = DelegateBridge.ConvertPayloadRecord4ToDatabaseSchema(new PayloadRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (treeData.GetMode() != ResultCode.Success)
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])null, (TreeNode4[])null);
                        }
                        else
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])treeData.GetColumnDefinitions(), treeData.GetTableDefinitions());
                        }
                        break;
                    }

                case CatalogKind.Fma:
                    {
                        SchemaDefinition2 treeData = DelegateBridge.ConvertPayloadRecord4ToSchemaDefinition2(new PayloadRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (treeData.GetMode() != ResultCode.Success)
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])null, (TreeNode4[])null);
                        }
                        else
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])treeData.GetColumns(), treeData.GetSections());
                        }

                        this.overheadTable = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (this.overheadTable.GetMode() != ResultCode.Success)
                        {
                            AppContext.ShowError(this.overheadTable.GetDescription());
                            return false;
                        }
                        this.equipmentTable = DelegateBridge.ConvertBlobRecord5ToTableRecord2(new BlobRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (this.equipmentTable.GetMode() != ResultCode.Success)
                        {
                            AppContext.ShowError(this.equipmentTable.GetDescription());
                            return false;
                        }
                        this.overheadItemsByComment = new Dictionary<string, Listing>();
                        this.equipmentItemsByNote = new Dictionary<string, PageRecord>();
                        IndexOverheadItems(this.overheadTable.GetNodes(), this.overheadTable.GetColumns());
                        IndexEquipmentItems(this.equipmentTable.GetRows(), this.equipmentTable.GetColumns());
                        break;
                    }

                case CatalogKind.Contractors:
                    {
                        TableDescriptor2 treeData = DelegateBridge.ConvertPayloadRecord4ToTableDescriptor2(new PayloadRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (treeData.GetMode() != ResultCode.Success)
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])null, (TreeNode4[])null);
                        }
                        else
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])treeData.TypedColumns(), treeData.TypedRelations());
                        }
                        break;
                    }

                case CatalogKind.Projects:
                    {
                        ItemResult3 treeData = DelegateBridge.ConvertPayloadRecord4ToItemResult3(new PayloadRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (treeData.GetMode() != ResultCode.Success)
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])null, (TreeNode4[])null);
                        }
                        else
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])treeData.GetItems(), treeData.GetTotals());
                        }
                        break;
                    }

                case CatalogKind.Pages:
                    {
                        RuleSet treeData = DelegateBridge.ConvertPayloadRecord4ToRuleSet(new PayloadRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                        if (treeData.GetMode() != ResultCode.Success)
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])null, (TreeNode4[])null);
                        }
                        else
                        {
                            data = new ParameterTable(treeData.GetMode(), treeData.GetDescription(), (OptionRecord[])treeData.GetTriggers(), treeData.GetRules());
                        }
                        break;
                    }
            }
        }

        if (data.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(data.GetDescription());

            this.categoryItems = null;
            this.categoryNodes = null;
            this.listNodes = null;
            this.listItems = null;
            this.Grid.GetRootRows().Clear();

            return false;
        }

        string loadError = null;

        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates:
                {
                    TableRecord2 response = DelegateBridge.ConvertBlobRecord5ToTableRecord2(new BlobRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

                    if (response.GetMode() != ResultCode.Success)
                    {
                        loadError = response.GetDescription();
                    }
                    else
                    {
                        this.listNodes = response.GetItems();
                        this.listItems = response.GetColumns();
                    }

                    if (this.equipmentNotesColumn == null)
                    {
                        this.equipmentNotesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.equipmentNotesColumn.HeaderText = UiText.CommentHeader();
                        this.equipmentNotesColumn.Name = ResourceStore.ResolveString(-415588542);
                        this.equipmentNotesColumn.ReadOnly = true;
                        this.equipmentNotesColumn.MaxInputLength = 1024;
                        this.Grid.Columns.Add(this.equipmentNotesColumn);
                        this.equipmentNotesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        if (!this.isLinkMode)
                        {
                            this.equipmentNotesColumn.ReadOnly = false;
                        }
                    }
                    if (this.isLinkMode && AppContext.GetLicense().IsValid())
                    {
                        this.allowNodeSelection = false;
                    }
                    break;
                }

            case CatalogKind.Contractors:
                {
                    ViewSchema response = DelegateBridge.ConvertByteBlobRecordToViewSchema(new ByteBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

                    if (response.GetMode() != ResultCode.Success)
                    {
                        loadError = response.GetDescription();
                    }
                    else
                    {
                        this.listNodes = response.GetItems();
                        this.listItems = response.GetViewColumns();
                    }

                    if (this.laborNameColumn == null)
                    {
                        this.laborNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborNameColumn.HeaderText = UiText.FullNameHeader();
                        this.laborNameColumn.Name = ResourceStore.ResolveString(-415588508);
                        this.laborNameColumn.ReadOnly = true;
                        this.laborNameColumn.MaxInputLength = 512;

                        this.laborNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborNumberColumn.HeaderText = UiText.gkk();
                        this.laborNumberColumn.Name = ResourceStore.ResolveString(-415588597);
                        this.laborNumberColumn.ReadOnly = true;
                        this.laborNumberColumn.MaxInputLength = 12;

                        this.laborIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborIdColumn.HeaderText = UiText.KppHeader();
                        this.laborIdColumn.Name = ResourceStore.ResolveString(-415588563);
                        this.laborIdColumn.ReadOnly = true;
                        this.laborIdColumn.MaxInputLength = 9;

                        this.laborDescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborDescriptionColumn.HeaderText = UiText.AddressHeader();
                        this.laborDescriptionColumn.Name = ResourceStore.ResolveString(-415592069);
                        this.laborDescriptionColumn.ReadOnly = true;
                        this.laborDescriptionColumn.MaxInputLength = 1024;

                        this.laborDetailsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborDetailsColumn.HeaderText = UiText.BankHeader();
                        this.laborDetailsColumn.Name = ResourceStore.ResolveString(-415588553);
                        this.laborDetailsColumn.ReadOnly = true;
                        this.laborDetailsColumn.MaxInputLength = 1024;

                        this.laborReferenceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborReferenceColumn.HeaderText = UiText.BikHeader();
                        this.laborReferenceColumn.Name = ResourceStore.ResolveString(-415588390);
                        this.laborReferenceColumn.ReadOnly = true;
                        this.laborReferenceColumn.MaxInputLength = 9;

                        this.laborCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborCodeColumn.HeaderText = UiText.CatalogItemCodeHeader();
                        this.laborCodeColumn.Name = ResourceStore.ResolveString(-415588356);
                        this.laborCodeColumn.ReadOnly = true;
                        this.laborCodeColumn.MaxInputLength = 20;

                        this.laborShortNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborShortNameColumn.HeaderText = UiText.CorrespondentAccountHeader();
                        this.laborShortNameColumn.Name = ResourceStore.ResolveString(-415588460);
                        this.laborShortNameColumn.ReadOnly = true;
                        this.laborShortNameColumn.MaxInputLength = 20;

                        this.laborNotesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.laborNotesColumn.HeaderText = UiText.CommentHeader();
                        this.laborNotesColumn.Name = ResourceStore.ResolveString(-415588431);
                        this.laborNotesColumn.MaxInputLength = 1024;
                        this.laborNotesColumn.ReadOnly = true;

                        this.Grid.Columns.Add(this.laborNameColumn);
                        this.Grid.Columns.Add(this.laborNumberColumn);
                        this.Grid.Columns.Add(this.laborIdColumn);
                        this.Grid.Columns.Add(this.laborDescriptionColumn);
                        this.Grid.Columns.Add(this.laborDetailsColumn);
                        this.Grid.Columns.Add(this.laborReferenceColumn);
                        this.Grid.Columns.Add(this.laborCodeColumn);
                        this.Grid.Columns.Add(this.laborShortNameColumn);
                        this.Grid.Columns.Add(this.laborNotesColumn);

                        this.laborNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.laborNumberColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.laborIdColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.laborDescriptionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.laborDetailsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.laborReferenceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.laborCodeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.laborShortNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.laborNotesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;

                        if (!this.isLinkMode)
                        {
                            this.laborNameColumn.ReadOnly = false;
                            this.laborNumberColumn.ReadOnly = false;
                            this.laborIdColumn.ReadOnly = false;
                            this.laborDescriptionColumn.ReadOnly = false;
                            this.laborDetailsColumn.ReadOnly = false;
                            this.laborReferenceColumn.ReadOnly = false;
                            this.laborCodeColumn.ReadOnly = false;
                            this.laborShortNameColumn.ReadOnly = false;
                            this.laborNotesColumn.ReadOnly = false;
                        }

                        if (this.isLinkMode)
                        {
                            this.laborFlagTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                            this.laborFlagTextColumn.HeaderText = UiText.InHoldingHeader();
                            this.laborFlagTextColumn.Name = ResourceStore.ResolveString(-415588777);
                            this.laborFlagTextColumn.MaxInputLength = 1024;
                            this.laborFlagTextColumn.ReadOnly = true;
                            this.Grid.Columns.Add(this.laborFlagTextColumn);
                            this.laborFlagTextColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        }
                        else
                        {
                            this.laborFlagColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                            this.laborFlagColumn.HeaderText = UiText.InHoldingHeader();
                            this.laborFlagColumn.Name = ResourceStore.ResolveString(-415588745);
                            this.laborFlagColumn.ReadOnly = false;
                            this.Grid.Columns.Add(this.laborFlagColumn);
                            this.laborFlagColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        }
                    }

                    if (this.isLinkMode && AppContext.GetLicense().IsValid())
                    {
                        this.allowNodeSelection = false;
                    }
                    break;
                }

            case CatalogKind.Fma:
                {
                    NestedGraphRecord response = DelegateBridge.ConvertChunkBlobToNestedGraphRecord(new ChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

                    if (response.GetMode() != ResultCode.Success)
                    {
                        loadError = response.GetDescription();
                    }
                    else
                    {
                        this.listNodes = response.GetItems();
                        this.listItems = response.GetChildren();
                    }

                    if (this.materialNumberColumn == null)
                    {
                        this.materialNumberColumn = new MaskedTextBoxColumn();
                        this.materialNumberColumn.HeaderText = UiText.CodeColumnHeader();
                        this.materialNumberColumn.Name = ResourceStore.ResolveString(-415591791);
                        this.materialNumberColumn.ReadOnly = true;
                        this.materialNumberColumn.SetMask(new string('0', SystemDefaults.GetMaxEntries()));
                        this.materialNumberColumn.SetPromptChar('0');
                        this.materialNumberColumn.SetResetOnSpace(true);
                        this.materialNumberColumn.SetResetOnPrompt(true);

                        if (this.isLinkMode)
                        {
                            this.materialOverheadTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                            this.materialOverheadTextColumn.HeaderText = UiText.FrcCaption();
                            this.materialOverheadTextColumn.Name = ResourceStore.ResolveString(-415588818);
                            this.materialOverheadTextColumn.ReadOnly = true;
                        }
                        else
                        {
                            this.materialOverheadColumn = new AutoSizeTextColumn();
                            this.materialOverheadColumn.HeaderText = UiText.FrcCaption();
                            this.materialOverheadColumn.Name = ResourceStore.ResolveString(-415588818);
                            this.materialOverheadColumn.ReadOnly = true;
                            this.materialOverheadColumn.SetButtonWidth(20);
                        }

                        if (this.isLinkMode)
                        {
                            this.materialEquipmentTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                            this.materialEquipmentTextColumn.HeaderText = UiText.FmaBudgetHeader();
                            this.materialEquipmentTextColumn.Name = ResourceStore.ResolveString(-415588801);
                            this.materialEquipmentTextColumn.ReadOnly = true;
                        }
                        else
                        {
                            this.materialEquipmentColumn = new AutoSizeTextColumn();
                            this.materialEquipmentColumn.HeaderText = UiText.FmaBudgetHeader();
                            this.materialEquipmentColumn.Name = ResourceStore.ResolveString(-415588801);
                            this.materialEquipmentColumn.ReadOnly = true;
                            this.materialEquipmentColumn.SetButtonWidth(20);
                        }

                        if (this.isLinkMode)
                        {
                            this.materialPageSizeTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                            this.materialPageSizeTextColumn.HeaderText = UiText.FmaDirectionHeader();
                            this.materialPageSizeTextColumn.Name = ResourceStore.ResolveString(-415591833);
                            this.materialPageSizeTextColumn.ReadOnly = true;
                        }
                        else
                        {
                            this.materialPageSizeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
                            this.materialPageSizeColumn.HeaderText = UiText.FmaDirectionHeader();
                            this.materialPageSizeColumn.Name = ResourceStore.ResolveString(-415591833);
                            this.materialPageSizeColumn.ReadOnly = false;
                            this.materialPageSizeColumn.DataSource = ComboOption.GetOptions();
                            this.materialPageSizeColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
                            this.materialPageSizeColumn.ValueMember = ResourceStore.ResolveString(-415588661);
                        }

                        this.materialNotesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.materialNotesColumn.HeaderText = UiText.CommentHeader();
                        this.materialNotesColumn.Name = ResourceStore.ResolveString(-415593741);
                        this.materialNotesColumn.ReadOnly = true;
                        this.materialNotesColumn.MaxInputLength = 1024;

                        this.Grid.Columns.Add(this.materialNumberColumn);
                        if (this.isLinkMode)
                        {
                            this.Grid.Columns.Add(this.materialOverheadTextColumn);
                            this.Grid.Columns.Add(this.materialEquipmentTextColumn);
                            this.Grid.Columns.Add(this.materialPageSizeTextColumn);
                        }
                        else
                        {
                            this.Grid.Columns.Add(this.materialOverheadColumn);
                            this.Grid.Columns.Add(this.materialEquipmentColumn);
                            this.Grid.Columns.Add(this.materialPageSizeColumn);
                        }
                        this.Grid.Columns.Add(this.materialNotesColumn);

                        this.materialNumberColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        if (this.isLinkMode)
                        {
                            this.materialOverheadTextColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                            this.materialEquipmentTextColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                            this.materialPageSizeTextColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        }
                        else
                        {
                            this.materialOverheadColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                            this.materialEquipmentColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                            this.materialPageSizeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        }
                        this.materialNotesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        if (!this.isLinkMode)
                        {
                            this.materialNumberColumn.ReadOnly = false;
                            this.materialNotesColumn.ReadOnly = false;
                        }
                    }

                    if (this.isLinkMode && AppContext.GetLicense().IsValid())
                    {
                        this.allowNodeSelection = false;
                    }
                    break;
                }

            case CatalogKind.PaymentRegisterTemplate:
                {
                    TableDefinition4 response = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

                    if (response.GetMode() != ResultCode.Success)
                    {
                        loadError = response.GetDescription();
                    }
                    else
                    {
                        this.listNodes = response.GetItems();
                        this.listItems = response.GetColumns();
                    }

                    if (this.overheadNumberColumn == null)
                    {
                        this.overheadNumberColumn = new MaskedTextBoxColumn();
                        this.overheadNumberColumn.HeaderText = UiText.CodeColumnHeader();
                        this.overheadNumberColumn.Name = ResourceStore.ResolveString(-415589337);
                        this.overheadNumberColumn.ReadOnly = true;
                        this.overheadNumberColumn.SetMask(new string('0', SystemDefaults.GetMaxEntries()));
                        this.overheadNumberColumn.SetPromptChar('0');
                        this.overheadNumberColumn.SetResetOnSpace(true);
                        this.overheadNumberColumn.SetResetOnPrompt(true);

                        this.overheadTitleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.overheadTitleColumn.HeaderText = UiText.gyr();
                        this.overheadTitleColumn.Name = ResourceStore.ResolveString(-415589323);
                        this.overheadTitleColumn.ReadOnly = true;
                        this.overheadTitleColumn.MaxInputLength = 100;

                        this.overheadNotesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.overheadNotesColumn.HeaderText = UiText.CommentHeader();
                        this.overheadNotesColumn.Name = ResourceStore.ResolveString(-415588644);
                        this.overheadNotesColumn.ReadOnly = true;
                        this.overheadNotesColumn.MaxInputLength = 1024;

                        this.Grid.Columns.Add(this.overheadNumberColumn);
                        this.Grid.Columns.Add(this.overheadTitleColumn);
                        this.Grid.Columns.Add(this.overheadNotesColumn);

                        this.overheadNumberColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.overheadTitleColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.overheadNotesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;

                        if (!this.isLinkMode)
                        {
                            this.overheadNumberColumn.ReadOnly = false;
                            this.overheadTitleColumn.ReadOnly = false;
                            this.overheadNotesColumn.ReadOnly = false;
                        }
                    }

                    if (this.isLinkMode && AppContext.GetLicense().IsValid())
                    {
                        this.allowNodeSelection = false;
                    }
                    break;
                }

            case CatalogKind.Projects:
                {
                    ItemSource response = DelegateBridge.ConvertRecordListRequestToItemSource(new RecordListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

                    if (response.GetMode() != ResultCode.Success)
                    {
                        loadError = response.GetDescription();
                    }
                    else
                    {
                        this.listNodes = response.GetItems();
                        this.listItems = response.GetRows();
                    }

                    if (this.productivityNotesColumn == null)
                    {
                        if (!this.isLinkMode)
                        {
                            this.productivityRankColumn = new AutoSizeTextColumn();
                            this.productivityRankColumn.SetButtonWidth(20);
                            this.productivityRankColumn.HeaderText = UiText.ContractorHeader();
                            this.productivityRankColumn.Name = ResourceStore.ResolveString(-415588629);
                            this.productivityRankColumn.ReadOnly = true;
                        }
                        else
                        {
                            this.productivityRankTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                            this.productivityRankTextColumn.HeaderText = UiText.ContractorHeader();
                            this.productivityRankTextColumn.Name = ResourceStore.ResolveString(-415588629);
                            this.productivityRankTextColumn.ReadOnly = true;
                        }

                        this.productivityNotesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.productivityNotesColumn.HeaderText = UiText.CommentHeader();
                        this.productivityNotesColumn.Name = ResourceStore.ResolveString(-415588621);
                        this.productivityNotesColumn.ReadOnly = true;
                        this.productivityNotesColumn.MaxInputLength = 1024;

                        if (!this.isLinkMode)
                        {
                            this.Grid.Columns.Add(this.productivityRankColumn);
                        }
                        else
                        {
                            this.Grid.Columns.Add(this.productivityRankTextColumn);
                        }

                        this.Grid.Columns.Add(this.productivityNotesColumn);

                        if (!this.isLinkMode)
                        {
                            this.productivityRankColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        }
                        else
                        {
                            this.productivityRankTextColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        }
                        this.productivityNotesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;

                        if (!this.isLinkMode)
                        {
                            this.productivityNotesColumn.ReadOnly = false;
                        }
                    }

                    if (this.isLinkMode && AppContext.GetLicense().IsValid())
                    {
                        this.allowNodeSelection = false;
                    }
                    break;
                }

            case CatalogKind.Pages:
                {
                    SchemaTable response = DelegateBridge.ConvertBytePayloadToSchemaTable(new BytePayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

                    if (response.GetMode() != ResultCode.Success)
                    {
                        loadError = response.GetDescription();
                    }
                    else
                    {
                        this.listNodes = response.GetItems();
                        this.listItems = response.GetColumns();
                    }

                    if (this.consumableDetailsColumn == null)
                    {
                        this.consumableDetailsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.consumableDetailsColumn.HeaderText = UiText.BankHeader();
                        this.consumableDetailsColumn.Name = ResourceStore.ResolveString(-415588714);
                        this.consumableDetailsColumn.ReadOnly = true;
                        this.consumableDetailsColumn.MaxInputLength = 1024;

                        this.consumableReferenceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.consumableReferenceColumn.HeaderText = UiText.BikHeader();
                        this.consumableReferenceColumn.Name = ResourceStore.ResolveString(-415588674);
                        this.consumableReferenceColumn.ReadOnly = true;
                        this.consumableReferenceColumn.MaxInputLength = 9;

                        this.consumableCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.consumableCodeColumn.HeaderText = UiText.CatalogItemCodeHeader();
                        this.consumableCodeColumn.Name = ResourceStore.ResolveString(-415590075);
                        this.consumableCodeColumn.ReadOnly = true;
                        this.consumableCodeColumn.MaxInputLength = 20;

                        this.consumableShortNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.consumableShortNameColumn.HeaderText = UiText.CorrespondentAccountHeader();
                        this.consumableShortNameColumn.Name = ResourceStore.ResolveString(-415590046);
                        this.consumableShortNameColumn.ReadOnly = true;
                        this.consumableShortNameColumn.MaxInputLength = 20;

                        this.consumableNotesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        this.consumableNotesColumn.HeaderText = UiText.CommentHeader();
                        this.consumableNotesColumn.Name = ResourceStore.ResolveString(-415594151);
                        this.consumableNotesColumn.MaxInputLength = 1024;
                        this.consumableNotesColumn.ReadOnly = true;

                        this.Grid.Columns.Add(this.consumableDetailsColumn);
                        this.Grid.Columns.Add(this.consumableReferenceColumn);
                        this.Grid.Columns.Add(this.consumableCodeColumn);
                        this.Grid.Columns.Add(this.consumableShortNameColumn);
                        this.Grid.Columns.Add(this.consumableNotesColumn);

                        this.consumableDetailsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.consumableReferenceColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.consumableCodeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.consumableShortNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                        this.consumableNotesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;

                        if (!this.isLinkMode)
                        {
                            this.consumableDetailsColumn.ReadOnly = false;
                            this.consumableReferenceColumn.ReadOnly = false;
                            this.consumableCodeColumn.ReadOnly = false;
                            this.consumableShortNameColumn.ReadOnly = false;
                            this.consumableNotesColumn.ReadOnly = false;
                        }
                    }

                    if (this.isLinkMode && AppContext.GetLicense().IsValid())
                    {
                        this.allowNodeSelection = false;
                    }
                    break;
                }
        }

        if (loadError != null)
        {
            AppContext.ShowError(loadError);

            this.categoryItems = null;
            this.categoryNodes = null;
            this.listNodes = null;
            this.listItems = null;
            this.Grid.GetRootRows().Clear();

            return false;
        }

        this.categoryItems = data.GetParameters();
        this.categoryNodes = data.GetMethods();
        foreach (OptionRecord categoryItem in this.categoryItems)
        {
            this.categoryItemsByCode[categoryItem.GetLabel()] = categoryItem;
        }
        foreach (TreeNode4 categoryNode in this.categoryNodes)
        {
            this.categoryNodesByCode[categoryNode.GetDescription()] = categoryNode;
            IndexCategoryNode(categoryNode);
        }
        foreach (StatefulRecordBase item in this.listItems)
        {
            string code = this.GetItemCode(item);
            if (!string.IsNullOrEmpty(code))
            {
                this.listItemsByCode[code] = item;
                this.listItemCodesById[item.GetIdentifier()] = code;
                this.listItemIdsByCode[code] = item.GetIdentifier();
            }
            this.listItemsById[item.GetIdentifier()] = item;
        }
        foreach (ColumnSetBase node in this.listNodes)
        {
            string code = this.GetNodeCode(node);
            if (!string.IsNullOrEmpty(code))
            {
                this.listNodesByCode[code] = node;
                this.listNodeCodesById[node.GetIdentifier()] = code;
                this.listNodeIdsByCode[code] = node.GetIdentifier();
            }
            this.listNodesById[node.GetIdentifier()] = node;
            IndexListNode(node);
        }

        this.Grid.GetRootRows().Clear();

        ColumnSetBase[] rootNodes = null;
        StatefulRecordBase[] rootItems = null;
        if (this.isLinkMode)
        {
            rootNodes = this.listNodes;
            rootItems = this.listItems;
        }
        else
        {
            rootNodes = this.categoryNodes;
            rootItems = this.categoryItems;
        }
        foreach (ColumnSetBase node in rootNodes)
        {
            if (!Utilities.IsTreeRow(node))
            {
                if (GetCode(node) == null)
                {
                    SetCode(node, string.Empty);
                }

                string linkCaption = this.GetLinkCaption(node);

                DataRowCollection rows = this.Grid.GetRootRows();
                object[] values = new object[3];
                values[0] = Utilities.Truncate(GetDisplayName(node), 100);
                values[1] = linkCaption;
                values[2] = this.allowNodeSelection && GetLinkedEntry(node) == null;
                TreeGridRow row = rows.AddValuesRow(values);
                row.Tag = node;
                row.SetImageIndex(0);
                row.SetMarked(false);
                if (!this.isLinkMode && GetLinkedEntry(node) == null)
                {
                    this.listNodesByCode[((TreeNode4)node).GetDescription()] = CatalogPickerForm.EmptyCatalogGroup.GetInstance();
                }
                row.ReadOnly = true;
                AddChildRows(row, node);
            }
        }
        foreach (StatefulRecordBase item in rootItems)
        {
            if (!Utilities.IsTreeRow(item))
            {
                if (GetCode(item) == null)
                {
                    SetCode(item, string.Empty);
                }

                string linkCaption = this.GetLinkCaption(item);

                DataRowCollection rows = this.Grid.GetRootRows();
                object[] values = new object[3];
                values[0] = Utilities.Truncate(GetDisplayName(item), 100);
                values[1] = linkCaption;
                values[2] = GetLinkedEntry(item) == null;
                TreeGridRow row = rows.AddValuesRow(values);
                row.Tag = item;
                row.SetImageIndex(GetItemImageIndex());
                if (!this.isLinkMode && GetLinkedEntry(item) == null)
                {
                    this.listItemsByCode[((OptionRecord)item).GetLabel()] = CatalogPickerForm.EmptyCatalogItem.GetInstance();
                }
                FillItemCells(item, row);
            }
        }
        return true;
    }

    protected override bool CanSelect(NodeBase node)
    {
        return false;
    }

    protected override bool IsValidCode(NodeBase node)
    {
        return false;
    }

    protected override bool TryRemove(NodeBase node)
    {
        return false;
    }

    protected override bool CanDeleteNode(NodeBase node)
    {
        return false;
    }

    public override bool HasSelectedRow()
    {
        return false;
    }

    protected override bool TryGetSelectedId(out int id)
    {
        id = -1;
        return false;
    }

    protected override bool TryGetNextId(out int id)
    {
        id = -1;
        return false;
    }

    protected override bool TryGetId(NodeBase node, out int id)
    {
        id = -1;
        return false;
    }

    protected override bool TryGetRowId(ColumnSetBase node, out int id)
    {
        id = -1;
        return false;
    }

    protected override bool CanSelectGroups()
    {
        return false;
    }

    private void CheckMatchingRows(TreeGridRow row, Dictionary<int, string> marks)
    {
        StatefulRecordBase item = row.Tag as StatefulRecordBase;
        if (item != null && marks.ContainsKey(item.GetIdentifier()))
        {
            row.GetCells()[this.selectColumn.Index].Value = true;
        }
        foreach (TreeGridRow childRow in row.GetChildRows())
        {
            CheckMatchingRows(childRow, marks);
        }
    }

    private void CheckRows(Dictionary<int, string> marks)
    {
        if (marks == null)
        {
            return;
        }
        UncheckAll();
        foreach (TreeGridRow row in this.Grid.GetRootRows())
        {
            CheckMatchingRows(row, marks);
        }
    }

    /// <summary>
    /// Releases the catalog lock that ShowSelectionWithMarks takes, when the form closes or its
    /// first load fails; a refusal is shown.
    /// </summary>
    private static void ReleaseCatalogLock(CatalogKind kind, bool isLinkMode)
    {
        KeyedTextEntry result = DelegateBridge.ConvertListRequest4ToKeyedTextEntry(new ListRequest4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), kind, !isLinkMode));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
        }
    }

    public static void ShowSelection(CatalogKind kind, bool isLinkMode)
    {
        ShowSelectionWithMarks(kind, isLinkMode, null);
    }

    public static void ShowSelectionWithMarks(CatalogKind kind, bool isLinkMode, Dictionary<int, string> marks)
    {
        TypedValue2 state = DelegateBridge.ConvertListRequest4ToTypedValue2(new ListRequest4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), kind, !isLinkMode));

        if (state.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(state.GetDescription());
            return;
        }

        ItemSelectionForm3 form = new ItemSelectionForm3(CatalogPickerForm.FormMode.TaskList);
        form.isLinkMode = isLinkMode;
        form.catalogKind = kind;
        if (!form.LoadCatalog(false))
        {
            ReleaseCatalogLock(kind, isLinkMode);
            form.Dispose();
            return;
        }
        form.Grid.AutoResizeColumns(System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells);
        if (marks != null)
        {
            form.CheckRows(marks);
        }
        form.ShowDialog();
    }

    protected override bool CanDeleteRow(TreeGridRow row)
    {
        if (row == null)
        {
            return false;
        }
        if (row.Tag == null)
        {
            return false;
        }
        if (row.Tag is ColumnSetBase)
        {
            return true;
        }
        return false;
    }

    protected override bool TryActivateItem(TreeGridRow row)
    {
        return false;
    }

    protected override void RemoveItem(TreeGridRow row)
    {
    }

    protected override void MoveRow(TreeGridRow row, TreeGridRow nextVisible)
    {
    }

    protected override void OnRowDoubleClick(TreeGridRow row)
    {
    }

    protected override bool AllowsFilter()
    {
        return true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.nameColumn = new NameColumn();
        this.linkColumn = new AutoSizeTextColumn();
        this.selectColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.selectButton = new System.Windows.Forms.Button();
        this.SuspendLayout();

        this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.nameColumn,
        this.linkColumn,
        this.selectColumn});

        this.Grid.SetShowLines(true);

        this.nameColumn.SetImage(null);
        this.nameColumn.HeaderText = ResourceStore.ResolveString(-415590118);
        this.nameColumn.Name = ResourceStore.ResolveString(-415590095);
        this.nameColumn.ReadOnly = true;
        this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.nameColumn.Width = this.nameColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        this.linkColumn.HeaderText = ResourceStore.ResolveString(-415589928);
        this.linkColumn.Name = ResourceStore.ResolveString(-415589897);
        this.linkColumn.ReadOnly = true;
        this.linkColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.linkColumn.SetButtonWidth(22);
        this.linkColumn.Width = this.linkColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        this.selectColumn.HeaderText = ResourceStore.ResolveString(-415589989);
        this.selectColumn.Name = ResourceStore.ResolveString(-415590310);
        this.selectColumn.ReadOnly = false;
        this.selectColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.selectColumn.Width = this.selectColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        this.selectButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.selectButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.selectButton.Location = new System.Drawing.Point(400, 8);
        this.selectButton.Name = ResourceStore.ResolveString(-415590275);
        this.selectButton.Size = new System.Drawing.Size(150, 23);
        this.selectButton.TabIndex = 6;
        this.selectButton.Text = ResourceStore.ResolveString(-415590394);
        this.selectButton.UseVisualStyleBackColor = true;
        this.selectButton.Click += new System.EventHandler(this.OnSelectButtonClick);

        this.ButtonPanel.Controls.Add(this.selectButton);

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(274, 233);
        this.Name = ResourceStore.ResolveString(-415590367);
        this.Text = ResourceStore.ResolveString(-415590367);
        this.ResumeLayout(false);
    }

    private int GetItemImageIndex()
    {
        if (!this.isLinkMode)
        {
            return 2;
        }
        switch (this.catalogKind)
        {
            case CatalogKind.BudgetTemplates: return 3;
            case CatalogKind.Contractors: return 4;
            case CatalogKind.Fma: return 5;
            case CatalogKind.PaymentRegisterTemplate: return 6;
            case CatalogKind.Projects: return 7;
            case CatalogKind.Pages: return 8;
            default: return 2;
        }
    }

    private void InitializeFixedControls()
    {
        this.IconList.Images.Add(ImageResources.CatalogItemImage());
        this.IconList.Images.Add(ImageResources.BudgetTemplateImage());
        this.IconList.Images.Add(ImageResources.ContractorItemImage());
        this.IconList.Images.Add(ImageResources.FmaItemImage());
        this.IconList.Images.Add(ImageResources.PaymentTemplateImage());
        this.IconList.Images.Add(ImageResources.ProjectImage());
        this.IconList.Images.Add(ImageResources.PageItemImage());

        this.InsertButton.Visible = false;
        this.InsertSiblingButton.Visible = false;
        this.OpenButton.Visible = false;
        this.PropertiesButton.Visible = false;
        this.DeleteButton.Visible = false;
        this.RefreshButton.Visible = false;
        this.InsertMenuItem.Visible = false;
        this.InsertChildMenuItem.Visible = false;
        this.InsertAfterMenuItem.Visible = false;
        this.InsertSiblingMenuItem.Visible = false;
        this.DeleteMenuItem.Visible = false;
        this.EditMenuItem.Visible = false;
        this.PropertiesMenuItem.Visible = false;
        this.RefreshMenuItem.Visible = false;
        this.MainToolStrip.Visible = false;
        this.Grid.ReadOnly = false;
    }

    #endregion

    protected override bool AllowsClose()
    {
        return false;
    }

    private sealed class RowBinding
    {
        private TreeNode4 ItemRef;
        private ColumnSetBase NodeRef;
        private TreeGridRow RowRef;

        public RowBinding(TreeNode4 categoryNode, ColumnSetBase parentEntry, TreeGridRow row)
        {
            this.ItemRef = categoryNode;
            this.NodeRef = parentEntry;
            this.RowRef = row;
        }

        public TreeNode4 GetItem()
        {
            return this.ItemRef;
        }

        public ColumnSetBase GetParentEntry()
        {
            return this.NodeRef;
        }

        public TreeGridRow GetRow()
        {
            return this.RowRef;
        }
    }

    private sealed class ValidationFault
    {
        private TreeGridRow faultRow;
        private int faultColumn;
        private string faultMessage;

        public ValidationFault() { }

        public TreeGridRow GetFaultRow()
        {
            return this.faultRow;
        }

        public void SetFaultRow(TreeGridRow row)
        {
            this.faultRow = row;
        }

        public int GetFaultColumn()
        {
            return this.faultColumn;
        }

        public void SetFaultColumn(int column)
        {
            this.faultColumn = column;
        }

        public string GetFaultMessage()
        {
            return this.faultMessage;
        }

        public void SetFaultMessage(string message)
        {
            this.faultMessage = message;
        }
    }

    private sealed class ItemBinding
    {
        private OptionRecord item;
        private StatefulRecordBase parentItem;
        private TreeGridRow row;

        public ItemBinding(OptionRecord categoryItem, StatefulRecordBase parentItem, TreeGridRow row)
        {
            this.item = categoryItem;
            this.parentItem = parentItem;
            this.row = row;
        }

        public OptionRecord GetItem()
        {
            return this.item;
        }

        public StatefulRecordBase GetParentItem()
        {
            return this.parentItem;
        }

        public TreeGridRow GetRow()
        {
            return this.row;
        }
    }

    private sealed class ValueMapping
    {
        private string sourceValue;
        private string targetValue;

        public ValueMapping() { }

        public string GetSourceValue()
        {
            return this.sourceValue;
        }

        public void SetSourceValue(string value)
        {
            this.sourceValue = value;
        }

        public string GetTargetValue()
        {
            return this.targetValue;
        }

        public void SetTargetValue(string value)
        {
            this.targetValue = value;
        }
    }

    public sealed class ComboOption
    {
        private readonly int id;
        private readonly string name;

        public ComboOption(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public static IEnumerable<ComboOption> GetOptions()
        {
            List<ComboOption> options = new List<ComboOption>();

            options.Add(new ComboOption(0, UiText.ReceiptsOption()));
            options.Add(new ComboOption(1, UiText.ExpenditureOption()));

            return options;
        }
    }

    private struct ApplyRequest
    {
        public List<RowBinding> Bindings;
        public List<ItemBinding> ItemBindings;
        public List<string> Errors;
    }

    private delegate CallResult ResultProvider(LockRequest request);
}
