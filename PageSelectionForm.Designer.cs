using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public sealed class PageSelectionForm : Form
{
	private ExtendedRecord2[] selectedItems;

	private string documentTitle;

	private int requestCount;

	private DateTime documentDate;

	private TableDocument document;

	private System.ComponentModel.IContainer components;

	private ToolStrip toolStrip;

	private ToolStripButton selectAllButton;

	private ToolStripButton deselectAllButton;

	private ToolStripSeparator toolStripSeparator;

	private ToolStripButton findButton;

	private ToolStripButton copyButton;

	private ToolStripSplitButton printButton;

	private ToolStripMenuItem printOptionsItem;

	private TableLayoutPanel tableLayoutPanel;

	private Panel buttonPanel;

	private Button cancelButton;

	private Button confirmButton;

	private DataGridView grid;

	private DataGridViewCheckBoxColumn selectColumn;

	private DataGridViewTextBoxColumn dateColumn;

	private DataGridViewTextBoxColumn pageNameColumn;

	private DataGridViewTextBoxColumn titleColumn;

	private DataGridViewTextBoxColumn nameColumn;

	private DataGridViewTextBoxColumn kindColumn;

	private DataGridViewTextBoxColumn keyColumn;

	private DataGridViewTextBoxColumn referenceColumn;

	private DataGridViewTextBoxColumn balanceColumn;

	private DataGridViewTextBoxColumn amountColumn;

	private DataGridViewTextBoxColumn totalColumn;

	private DataGridViewTextBoxColumn labelColumn;

	public PageSelectionForm()
	{
		InitializeComponent();
	}

	public static ExtendedRecord2[] SelectPages(int direction, string title, int count, DateTime date)
	{
		CatalogRequest2 request = CreateRequest(PayDirectionConverter.ToPayDirection(direction), count);
		if (request == null)
		{
			return null;
		}
		TableDocument document = DelegateBridge.ConvertCatalogRequest2ToTableDocument(request);
		if (document.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(document.GetDescription());
			return null;
		}
		ResultsDialog.ShowResults(document);
		using (PageSelectionForm form = new PageSelectionForm())
		{
			form.LoadDocument(document, title, count, date);
			if (form.ShowDialog() != DialogResult.OK)
			{
				return null;
			}
			return form.selectedItems;
		}
	}

	/// <summary>
	/// The open items of one pay direction over the budget accounts of every item, for the month,
	/// leaving out the document with the given number.
	/// </summary>
	private static CatalogRequest2 CreateRequest(TortaRo.Common.FMAPayDirection direction, int documentNumber)
	{
		CatalogRequest2 request = new CatalogRequest2();
		request.revision = AppContext.GetSession().GetLimit();
		request.payload = AppContext.GetSession().GetOwnerId();
		request.paymentDirection = direction;
		request.payDirection = direction;
		request.accountKind = PaymentKind.Budget;
		request.itemIdFrom = 0;
		request.itemIdTo = int.MaxValue;
		request.period = (int)TortaRo.Common.PeriodType.Month;
		request.applicationId = documentNumber;
		return request;
	}

	private void LoadDocument(TableDocument document, string title, int count, DateTime date)
	{
		documentTitle = title;
		documentDate = date;
		requestCount = count;
		this.document = document;
		Text = string.Format(UiText.PageSelectionTitleFormat(), documentTitle, documentDate.ToString(UiText.DisplayDateFormat()));
		AppointmentRecord[] pages = document.GetColumns();
		Dictionary<int, AppointmentRecord> pagesById = pages.ToDictionary((AppointmentRecord page) => page.GetId());
		foreach (ExtendedRecord2 item in this.document.GetRows())
		{
			AppointmentRecord page = pagesById[item.GetPosition()];
			PageRowTag newTag = new PageRowTag();
			newTag.SetItem(item);
			newTag.SetPage(page);
			PageRowTag tag = newTag;
			string total = UiText.AmountOverflowError();
			decimal product;
			try
			{
				product = item.GetBalance() * item.GetAmount();
				total = product.ToString(DateComboHelper.GetNumberFormat(false));
			}
			catch (OverflowException)
			{
			}
			int rowIndex = grid.Rows.Add(true, page.GetDate().ToString(UiText.DisplayDateFormat()), page.GetName(), item.GetTitle(), item.GetName(), item.GetKind(), item.GetKey(), item.GetReference(), item.GetBalance().ToString(DateComboHelper.GetNumberFormat(true)), item.GetAmount().ToString(DateComboHelper.GetNumberFormat(true)), total, item.GetLabel());
			DataGridViewRow dataGridViewRow = grid.Rows[rowIndex];
			dataGridViewRow.Tag = tag;
		}
	}

	private void OnConfirmClick(object sender, EventArgs e)
	{
		List<PageRowTag> checkedRows = new List<PageRowTag>(grid.Rows.Count);
		foreach (DataGridViewRow row in grid.Rows)
		{
			if ((bool)row.Cells[selectColumn.Index].Value)
			{
				checkedRows.Add((PageRowTag)row.Tag);
			}
		}
		if (checkedRows.Count == 0)
		{
			AppContext.ShowInfo(UiText.NoPagesChecked());
			return;
		}
		int userId = AppContext.GetSession().GetLimit();
		byte[] token = AppContext.GetSession().GetOwnerId();
		int[] pageIds = document.GetColumns().Select((AppointmentRecord page) => page.GetId()).ToArray();
		KeyedTextValue result = DelegateBridge.ConvertSelectionRequestRecordToKeyedTextValue(new SelectionRequestRecord(userId, token, pageIds, checkedRows.Select((PageRowTag tag) => new IndexPair(tag.GetPage().GetIdentifier(), tag.GetItem().GetBaseNumber())).ToArray(), requestCount));
		if (result.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(result.GetDescription());
			return;
		}
		selectedItems = checkedRows.Select((PageRowTag tag) => tag.GetItem()).ToArray();
		DialogResult = DialogResult.OK;
		Close();
	}

	private void OnFormClosed(object sender, FormClosedEventArgs e)
	{
		if (selectedItems == null)
		{
			int userId = AppContext.GetSession().GetLimit();
			byte[] token = AppContext.GetSession().GetOwnerId();
			AppointmentRecord[] pages = document.GetColumns();
			int[] pageIds = pages.Select((AppointmentRecord page) => page.GetId()).ToArray();
			DelegateBridge.ConvertSelectionRequestToKeyedTextEntry(new SelectionRequest(userId, token, pageIds));
		}
	}

	private void OnDeselectAllClick(object sender, EventArgs e)
	{
		foreach (DataGridViewRow row in grid.Rows)
		{
			row.Cells[selectColumn.Index].Value = false;
		}
	}

	private void PrintGrid()
	{
		AppContext.PrintGrid(grid, Text);
	}

	private void PrintGridWithOptions()
	{
		AppContext.PrintGridPreview(grid, Text);
	}

	private void CopyGrid()
	{
		ClipboardHelper.CopyGrid(grid, Text);
	}

	private void FindInGrid()
	{
		GridFinder.Show(grid);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PageSelectionForm));
		toolStrip = new ToolStrip();
		selectAllButton = new ToolStripButton();
		deselectAllButton = new ToolStripButton();
		toolStripSeparator = new ToolStripSeparator();
		findButton = new ToolStripButton();
		copyButton = new ToolStripButton();
		printButton = new ToolStripSplitButton();
		printOptionsItem = new ToolStripMenuItem();
		tableLayoutPanel = new TableLayoutPanel();
		buttonPanel = new Panel();
		confirmButton = new Button();
		cancelButton = new Button();
		grid = new DataGridView();
		selectColumn = new DataGridViewCheckBoxColumn();
		dateColumn = new DataGridViewTextBoxColumn();
		pageNameColumn = new DataGridViewTextBoxColumn();
		titleColumn = new DataGridViewTextBoxColumn();
		nameColumn = new DataGridViewTextBoxColumn();
		kindColumn = new DataGridViewTextBoxColumn();
		keyColumn = new DataGridViewTextBoxColumn();
		referenceColumn = new DataGridViewTextBoxColumn();
		balanceColumn = new DataGridViewTextBoxColumn();
		amountColumn = new DataGridViewTextBoxColumn();
		totalColumn = new DataGridViewTextBoxColumn();
		labelColumn = new DataGridViewTextBoxColumn();
		toolStrip.SuspendLayout();
		tableLayoutPanel.SuspendLayout();
		buttonPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)grid).BeginInit();
		SuspendLayout();
		toolStrip.Items.AddRange(new ToolStripItem[] { selectAllButton, deselectAllButton, toolStripSeparator, findButton, copyButton, printButton });
		toolStrip.Location = new System.Drawing.Point(0, 0);
		toolStrip.Name = ResourceStore.ResolveString(-415535337);
		toolStrip.Size = new System.Drawing.Size(984, 25);
		toolStrip.TabIndex = 0;
		toolStrip.Text = ResourceStore.ResolveString(-415535337);
		selectAllButton.Image = Images.SelectAllImage();
		selectAllButton.ImageTransparentColor = Color.Transparent;
		selectAllButton.Name = ResourceStore.ResolveString(-415533054);
		selectAllButton.Size = new System.Drawing.Size(95, 22);
		selectAllButton.Text = UiText.PageSelectAllButton();
		selectAllButton.Click += delegate
		{
			foreach (DataGridViewRow row in grid.Rows)
			{
				row.Cells[selectColumn.Index].Value = true;
			}
		};
		deselectAllButton.Image = Images.DeselectAllImage();
		deselectAllButton.ImageTransparentColor = Color.Transparent;
		deselectAllButton.Name = ResourceStore.ResolveString(-415539995);
		deselectAllButton.Size = new System.Drawing.Size(102, 22);
		deselectAllButton.Text = UiText.PageDeselectAllButtonText();
		deselectAllButton.Click += OnDeselectAllClick;
		toolStripSeparator.Name = ResourceStore.ResolveString(-415536204);
		toolStripSeparator.Size = new System.Drawing.Size(6, 25);
		findButton.Image = Images.FindImage();
		findButton.ImageTransparentColor = Color.Transparent;
		findButton.Name = ResourceStore.ResolveString(-415535154);
		findButton.Size = new System.Drawing.Size(62, 22);
		findButton.Text = UiText.FindButtonText();
		findButton.Click += delegate
		{
			FindInGrid();
		};
		copyButton.Image = Images.CopyGridImage();
		copyButton.ImageTransparentColor = Color.Transparent;
		copyButton.Name = ResourceStore.ResolveString(-415536632);
		copyButton.Size = new System.Drawing.Size(110, 22);
		copyButton.Text = UiText.CopyButtonText();
		copyButton.Click += delegate
		{
			CopyGrid();
		};
		printButton.DropDownItems.AddRange(new ToolStripItem[] { printOptionsItem });
		printButton.Image = Images.PrintButtonImage();
		printButton.ImageTransparentColor = Color.Transparent;
		printButton.Name = ResourceStore.ResolveString(-415535125);
		printButton.Size = new System.Drawing.Size(78, 22);
		printButton.Text = UiText.PrintMenuText();
		printButton.ButtonClick += delegate
		{
			PrintGrid();
		};
		printOptionsItem.Name = ResourceStore.ResolveString(-415535115);
		printOptionsItem.Size = new System.Drawing.Size(233, 22);
		printOptionsItem.Text = UiText.PrintPreviewItem();
		printOptionsItem.Click += delegate
		{
			PrintGridWithOptions();
		};
		tableLayoutPanel.ColumnCount = 1;
		tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tableLayoutPanel.Controls.Add(buttonPanel, 0, 1);
		tableLayoutPanel.Controls.Add(grid, 0, 0);
		tableLayoutPanel.Dock = DockStyle.Fill;
		tableLayoutPanel.Location = new System.Drawing.Point(0, 25);
		tableLayoutPanel.Name = ResourceStore.ResolveString(-415535620);
		tableLayoutPanel.RowCount = 2;
		tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
		tableLayoutPanel.Size = new System.Drawing.Size(984, 337);
		tableLayoutPanel.TabIndex = 1;
		buttonPanel.Controls.Add(confirmButton);
		buttonPanel.Controls.Add(cancelButton);
		buttonPanel.Dock = DockStyle.Fill;
		buttonPanel.Location = new System.Drawing.Point(3, 290);
		buttonPanel.Name = ResourceStore.ResolveString(-415535719);
		buttonPanel.Size = new System.Drawing.Size(978, 44);
		buttonPanel.TabIndex = 0;
		confirmButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		confirmButton.Image = Images.ForwardImage();
		confirmButton.ImageAlign = ContentAlignment.MiddleLeft;
		confirmButton.Location = new System.Drawing.Point(659, 12);
		confirmButton.Name = ResourceStore.ResolveString(-415539437);
		confirmButton.Size = new System.Drawing.Size(196, 23);
		confirmButton.TabIndex = 1;
		confirmButton.Text = UiText.PageSelectionConfirmButton();
		confirmButton.UseVisualStyleBackColor = true;
		confirmButton.Click += OnConfirmClick;
		cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Image = Images.CancelButtonImage();
		cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
		cancelButton.Location = new System.Drawing.Point(870, 12);
		cancelButton.Name = ResourceStore.ResolveString(-415536299);
		cancelButton.Size = new System.Drawing.Size(99, 23);
		cancelButton.TabIndex = 0;
		cancelButton.Text = UiText.CancelButtonText();
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += delegate
		{
			DialogResult = DialogResult.Cancel;
			Close();
		};
		grid.AllowUserToAddRows = false;
		grid.AllowUserToDeleteRows = false;
		grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		grid.Columns.AddRange(new DataGridViewColumn[] { selectColumn, dateColumn, pageNameColumn, titleColumn, nameColumn, kindColumn, keyColumn, referenceColumn, balanceColumn, amountColumn, totalColumn, labelColumn });
		grid.Dock = DockStyle.Fill;
		grid.Location = new System.Drawing.Point(3, 3);
		grid.Name = ResourceStore.ResolveString(-415539396);
		grid.RowHeadersVisible = false;
		grid.Size = new System.Drawing.Size(978, 281);
		grid.TabIndex = 1;
		grid.KeyDown += delegate(object s, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.F)
			{
				FindInGrid();
			}
			else if (e.Control && e.KeyCode == Keys.P)
			{
				PrintGrid();
			}
			else if (e.Control && e.KeyCode == Keys.X)
			{
				CopyGrid();
			}
		};
		selectColumn.HeaderText = UiText.PageSelectHeader();
		selectColumn.Name = ResourceStore.ResolveString(-415539255);
		dateColumn.HeaderText = UiText.DocumentDateCaption();
		dateColumn.Name = ResourceStore.ResolveString(-415539238);
		dateColumn.ReadOnly = true;
		pageNameColumn.HeaderText = UiText.PageNameHeader();
		pageNameColumn.Name = ResourceStore.ResolveString(-415625872);
		pageNameColumn.ReadOnly = true;
		titleColumn.HeaderText = UiText.PageSelectionFmaHeader();
		titleColumn.Name = ResourceStore.ResolveString(-415539227);
		titleColumn.ReadOnly = true;
		nameColumn.HeaderText = UiText.ContractorHeader();
		nameColumn.Name = ResourceStore.ResolveString(-415535486);
		nameColumn.ReadOnly = true;
		kindColumn.HeaderText = UiText.AccountHeader();
		kindColumn.Name = ResourceStore.ResolveString(-415544803);
		kindColumn.ReadOnly = true;
		keyColumn.HeaderText = UiText.ObjectHeader();
		keyColumn.Name = ResourceStore.ResolveString(-415544791);
		keyColumn.ReadOnly = true;
		referenceColumn.HeaderText = UiText.ReferenceHeader();
		referenceColumn.Name = ResourceStore.ResolveString(-415535375);
		referenceColumn.ReadOnly = true;
		balanceColumn.HeaderText = UiText.PriceHeader();
		balanceColumn.Name = ResourceStore.ResolveString(-415531031);
		balanceColumn.ReadOnly = true;
		amountColumn.HeaderText = UiText.QuantityHeader();
		amountColumn.Name = ResourceStore.ResolveString(-415531041);
		amountColumn.ReadOnly = true;
		totalColumn.HeaderText = UiText.LineTotalHeader();
		totalColumn.Name = ResourceStore.ResolveString(-415535447);
		totalColumn.ReadOnly = true;
		labelColumn.HeaderText = UiText.CommentHeader();
		labelColumn.Name = ResourceStore.ResolveString(-415593741);
		labelColumn.ReadOnly = true;
		AcceptButton = confirmButton;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = cancelButton;
		ClientSize = new System.Drawing.Size(984, 362);
		Controls.Add(tableLayoutPanel);
		Controls.Add(toolStrip);
		base.Icon = (Icon)componentResourceManager.GetObject(ResourceStore.ResolveString(-415536972));
		base.MinimumSize = new System.Drawing.Size(800, 400);
		base.Name = ResourceStore.ResolveString(-415539211);
		Text = UiText.PageSelectionTitle();
		FormClosed += OnFormClosed;
		toolStrip.ResumeLayout(false);
		toolStrip.PerformLayout();
		tableLayoutPanel.ResumeLayout(false);
		buttonPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)grid).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}

	private sealed class PageRowTag
	{
		private AppointmentRecord page;

		private ExtendedRecord2 item;

		public PageRowTag()
		{
		}

		public AppointmentRecord GetPage()
		{
			return page;
		}

		public void SetPage(AppointmentRecord value)
		{
			page = value;
		}

		public ExtendedRecord2 GetItem()
		{
			return item;
		}

		public void SetItem(ExtendedRecord2 value)
		{
			item = value;
		}
	}
}
