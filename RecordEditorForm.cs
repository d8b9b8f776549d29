/*
 * Modal dialog that edits a ReportOptions2 record, with one text box or check box per value.
 * EditRecord and CreateRecord set the original record (or leave it null) and a visibility flag,
 * copy values into the controls with LoadValues, show the dialog, and return whatever SaveValues
 * built. That result is null if no save succeeded. Each edit of a text box or check box runs
 * UpdateChangeState, which compares the controls with the original through HasChanges and then
 * sets the Save button, the title suffix and the hasChanges flag to match.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class RecordEditorForm : Form
{
	/// <summary>
	/// Record the dialog was opened with; stays null in create mode, which makes HasChanges report
	/// a change from the start.
	/// </summary>
	private ReportOptions2 originalOptions;

	/// <summary>
	/// Stays null until SaveValues succeeds; the static entry points return it as is.
	/// </summary>
	private ReportOptions2 resultOptions;

	/// <summary>
	/// Carried unchanged into the saved record, since no control edits it.
	/// </summary>
	private bool isVisible;

	/// <summary>
	/// Read by the FormClosing handler to decide whether to ask about saving; cleared by a
	/// successful save so the prompt does not repeat.
	/// </summary>
	private bool hasChanges;

	/// <summary>
	/// Set while LoadValues fills the controls so their change events do not update the change
	/// state halfway through loading.
	/// </summary>
	private bool isLoading;

	private IContainer components;

	private Label patternLabel;

	private TextBox patternTextBox;

	private CheckBox dirtyCheckBox;

	private CheckBox printableCheckBox;

	private CheckBox exportableCheckBox;

	private CheckBox sortableCheckBox;

	private CheckBox searchableCheckBox;

	private CheckBox requiredCheckBox;

	private CheckBox readOnlyCheckBox;

	private CheckBox collapsedCheckBox;

	private CheckBox expandedCheckBox;

	private CheckBox defaultCheckBox;

	private CheckBox selectedCheckBox;

	private Label aliasLabel;

	private TextBox aliasTextBox;

	private Label unitLabel;

	private TextBox unitTextBox;

	private TextBox tagTextBox;

	private Label tagLabel;

	private TextBox targetTextBox;

	private Label targetLabel;

	private TextBox sourceTextBox;

	private Label sourceLabel;

	private TextBox formatTextBox;

	private Label formatLabel;

	private TextBox groupTextBox;

	private Label groupLabel;

	private TextBox categoryTextBox;

	private Label categoryLabel;

	private TextBox suffixTextBox;

	private Label suffixLabel;

	private TextBox prefixTextBox;

	private Label prefixLabel;

	private TextBox headerTextBox;

	private Label headerLabel;

	private TextBox footerTextBox;

	private Label footerLabel;

	private TextBox subtitleTextBox;

	private Label subtitleLabel;

	private TextBox titleTextBox;

	private Label titleLabel;

	private CheckBox hiddenCheckBox;

	private CheckBox lockedCheckBox;

	private Button closeButton;

	private Button saveButton;

	private Label noteLabel;

	private TextBox noteTextBox;

	private CheckBox enabledCheckBox;

	private TextBox commentTextBox;

	private Label commentLabel;

	private Label colorLabel;

	private TextBox colorTextBox;

	private CheckBox pinnedCheckBox;

	private CheckBox favoriteCheckBox;

	private CheckBox archivedCheckBox;

	public RecordEditorForm()
	{
		InitializeComponent();
	}

	private void LoadValues()
	{
		// In create mode nothing is loaded and the controls keep their designer defaults.
		if (originalOptions != null)
		{
			// Each assignment below can raise TextChanged or CheckedChanged; without this flag
			// UpdateChangeState would compare a partly filled form with the original.
			isLoading = true;
			lockedCheckBox.Checked = originalOptions.GetIsLocked();
			hiddenCheckBox.Checked = originalOptions.GetIsHidden();
			titleTextBox.Text = originalOptions.GetTitle();
			subtitleTextBox.Text = originalOptions.GetSubtitle();
			footerTextBox.Text = originalOptions.GetFooter();
			headerTextBox.Text = originalOptions.GetHeader();
			prefixTextBox.Text = originalOptions.GetPrefix();
			suffixTextBox.Text = originalOptions.GetSuffix();
			categoryTextBox.Text = originalOptions.GetCategory();
			groupTextBox.Text = originalOptions.GetGroup();
			formatTextBox.Text = originalOptions.GetFormat();
			unitTextBox.Text = originalOptions.GetUnit();
			sourceTextBox.Text = originalOptions.GetSource();
			targetTextBox.Text = originalOptions.GetTarget();
			tagTextBox.Text = originalOptions.GetTag();
			aliasTextBox.Text = originalOptions.GetAlias();
			patternTextBox.Text = originalOptions.GetPattern();
			selectedCheckBox.Checked = originalOptions.GetIsSelected();
			defaultCheckBox.Checked = originalOptions.GetIsDefault();
			expandedCheckBox.Checked = originalOptions.GetIsExpanded();
			collapsedCheckBox.Checked = originalOptions.GetIsCollapsed();
			readOnlyCheckBox.Checked = originalOptions.GetIsReadOnly();
			requiredCheckBox.Checked = originalOptions.GetIsRequired();
			searchableCheckBox.Checked = originalOptions.GetIsSearchable();
			sortableCheckBox.Checked = originalOptions.GetIsSortable();
			exportableCheckBox.Checked = originalOptions.GetIsExportable();
			printableCheckBox.Checked = originalOptions.GetIsPrintable();
			dirtyCheckBox.Checked = originalOptions.GetIsDirty();
			noteTextBox.Text = originalOptions.GetNote();
			enabledCheckBox.Checked = originalOptions.GetIsEnabled();
			commentTextBox.Text = originalOptions.GetComment();
			favoriteCheckBox.Checked = originalOptions.GetIsFavorite();
			colorTextBox.Text = originalOptions.GetColor();
			pinnedCheckBox.Checked = originalOptions.GetIsPinned();
			archivedCheckBox.Checked = originalOptions.GetIsArchived();
			// The real change state is computed once by the Load handler when ShowDialog runs.
			isLoading = false;
		}
	}

	private void UpdateChangeState()
	{
		if (!isLoading)
		{
			if (HasChanges())
			{
				MarkModified();
			}
			else
			{
				MarkUnmodified();
			}
		}
	}

	private void MarkModified()
	{
		saveButton.Enabled = true;
		// The title gets a suffix while edits are pending, and Save is enabled only in this state.
		Text = UiText.RecordEditorTitle() + UiText.ModifiedSuffix();
		hasChanges = true;
	}

	private void MarkUnmodified()
	{
		saveButton.Enabled = false;
		Text = UiText.RecordEditorTitle();
		hasChanges = false;
	}

	/// <summary>
	/// Returns at the first value whose control differs from the original, comparing strings by
	/// value. Editing a field and then typing the old text back counts as unchanged. With no
	/// original, this always returns true.
	/// </summary>
	private bool HasChanges()
	{
		if (originalOptions == null)
		{
			return true;
		}
		if (originalOptions.GetIsLocked() != lockedCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsHidden() != hiddenCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetTitle() != titleTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetSubtitle() != subtitleTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetFooter() != footerTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetHeader() != headerTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetPrefix() != prefixTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetSuffix() != suffixTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetCategory() != categoryTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetGroup() != groupTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetFormat() != formatTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetUnit() != unitTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetSource() != sourceTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetTarget() != targetTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetTag() != tagTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetAlias() != aliasTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetPattern() != patternTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetIsSelected() != selectedCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsDefault() != defaultCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsExpanded() != expandedCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsCollapsed() != collapsedCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsReadOnly() != readOnlyCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsRequired() != requiredCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsSearchable() != searchableCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsSortable() != sortableCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsExportable() != exportableCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsPrintable() != printableCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsDirty() != dirtyCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetNote() != noteTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetIsEnabled() != enabledCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetComment() != commentTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetIsFavorite() != favoriteCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetColor() != colorTextBox.Text)
		{
			return true;
		}
		if (originalOptions.GetIsPinned() != pinnedCheckBox.Checked)
		{
			return true;
		}
		if (originalOptions.GetIsArchived() != archivedCheckBox.Checked)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds the result from the current control values and returns false without building
	/// anything if the title is empty.
	/// </summary>
	private bool SaveValues()
	{
		// Only null or empty text is rejected, so a title of two spaces passes.
		if (string.IsNullOrEmpty(titleTextBox.Text))
		{
			AppContext.ShowWarning(UiText.TitleRequiredMessage());
			titleTextBox.Focus();
			return false;
		}
		// The first two arguments are always -1, and the visibility value comes from the isVisible
		// field instead of a control.
		resultOptions = new ReportOptions2(-1, -1, isVisible, lockedCheckBox.Checked, hiddenCheckBox.Checked, titleTextBox.Text, subtitleTextBox.Text, footerTextBox.Text, headerTextBox.Text, prefixTextBox.Text, suffixTextBox.Text, categoryTextBox.Text, groupTextBox.Text, formatTextBox.Text, unitTextBox.Text, sourceTextBox.Text, targetTextBox.Text, tagTextBox.Text, aliasTextBox.Text, patternTextBox.Text, selectedCheckBox.Checked, defaultCheckBox.Checked, expandedCheckBox.Checked, collapsedCheckBox.Checked, readOnlyCheckBox.Checked, requiredCheckBox.Checked, searchableCheckBox.Checked, sortableCheckBox.Checked, exportableCheckBox.Checked, printableCheckBox.Checked, dirtyCheckBox.Checked, noteTextBox.Text, enabledCheckBox.Checked, commentTextBox.Text, favoriteCheckBox.Checked, colorTextBox.Text, pinnedCheckBox.Checked, archivedCheckBox.Checked);
		// Clearing the flag lets the Close below pass through FormClosing without a second save
		// prompt.
		hasChanges = false;
		return true;
	}

	private void SaveButton_Click(object sender, EventArgs e)
	{
		// On a failed save, the warning has already been shown and the dialog stays open.
		if (SaveValues())
		{
			Close();
		}
	}

	/// <summary>
	/// The options argument must be non-null, because GetIsVisible is called on it before the
	/// dialog opens.
	/// </summary>
	public static ReportOptions2 EditRecord(ReportOptions2 options)
	{
		using RecordEditorForm form = new RecordEditorForm();
		form.originalOptions = options;
		form.isVisible = options.GetIsVisible();
		// Must run after originalOptions is set, or nothing is loaded.
		form.LoadValues();
		form.ShowDialog();
		// Read before the using declaration disposes the form. It is null if the user closed
		// without saving or declined the save prompt.
		return form.resultOptions;
	}

	/// <summary>
	/// No original record is set, so the Load handler marks the form modified at once: Save starts
	/// enabled and closing prompts to save.
	/// </summary>
	public static ReportOptions2 CreateRecord(bool visible)
	{
		using RecordEditorForm form = new RecordEditorForm();
		form.isVisible = visible;
		form.LoadValues();
		form.ShowDialog();
		return form.resultOptions;
	}

	/// <summary>
	/// These named handlers, like the inline delegates wired in InitializeComponent, only forward
	/// to UpdateChangeState.
	/// </summary>
	private void HiddenCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		UpdateChangeState();
	}

	private void CategoryTextBox_TextChanged(object sender, EventArgs e)
	{
		UpdateChangeState();
	}

	private void UnitTextBox_TextChanged(object sender, EventArgs e)
	{
		UpdateChangeState();
	}

	private void PatternTextBox_TextChanged(object sender, EventArgs e)
	{
		UpdateChangeState();
	}

	private void SelectedCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		UpdateChangeState();
	}

	private void ReadOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		UpdateChangeState();
	}

	private void RequiredCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		UpdateChangeState();
	}

	private void ArchivedCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		UpdateChangeState();
	}

	/// <summary>
	/// Disposes the designer component container when disposing is true, then lets the base Form
	/// release the controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates and lays out the controls and wires every field editor to UpdateChangeState. It also
	/// attaches the FormClosing prompt, which cancels the close when the user chooses to save and
	/// SaveValues fails, and the Load handler, which sets the initial change state.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RecordEditorForm));
		patternLabel = new Label();
		patternTextBox = new TextBox();
		dirtyCheckBox = new CheckBox();
		printableCheckBox = new CheckBox();
		exportableCheckBox = new CheckBox();
		sortableCheckBox = new CheckBox();
		searchableCheckBox = new CheckBox();
		requiredCheckBox = new CheckBox();
		readOnlyCheckBox = new CheckBox();
		collapsedCheckBox = new CheckBox();
		expandedCheckBox = new CheckBox();
		defaultCheckBox = new CheckBox();
		selectedCheckBox = new CheckBox();
		aliasLabel = new Label();
		aliasTextBox = new TextBox();
		unitLabel = new Label();
		unitTextBox = new TextBox();
		tagTextBox = new TextBox();
		tagLabel = new Label();
		targetTextBox = new TextBox();
		targetLabel = new Label();
		sourceTextBox = new TextBox();
		sourceLabel = new Label();
		formatTextBox = new TextBox();
		formatLabel = new Label();
		groupTextBox = new TextBox();
		groupLabel = new Label();
		categoryTextBox = new TextBox();
		categoryLabel = new Label();
		suffixTextBox = new TextBox();
		suffixLabel = new Label();
		prefixTextBox = new TextBox();
		prefixLabel = new Label();
		headerTextBox = new TextBox();
		headerLabel = new Label();
		footerTextBox = new TextBox();
		footerLabel = new Label();
		subtitleTextBox = new TextBox();
		subtitleLabel = new Label();
		titleTextBox = new TextBox();
		titleLabel = new Label();
		hiddenCheckBox = new CheckBox();
		lockedCheckBox = new CheckBox();
		closeButton = new Button();
		saveButton = new Button();
		noteLabel = new Label();
		noteTextBox = new TextBox();
		enabledCheckBox = new CheckBox();
		commentTextBox = new TextBox();
		commentLabel = new Label();
		colorLabel = new Label();
		colorTextBox = new TextBox();
		pinnedCheckBox = new CheckBox();
		favoriteCheckBox = new CheckBox();
		archivedCheckBox = new CheckBox();
		SuspendLayout();
		patternLabel.AutoSize = true;
		patternLabel.Location = new System.Drawing.Point(0, 370);
		patternLabel.Name = ResourceStore.ResolveString(-415546215);
		patternLabel.Size = new System.Drawing.Size(217, 13);
		patternLabel.TabIndex = 74;
		patternLabel.Text = ResourceStore.ResolveString(-415546193);
		patternTextBox.Location = new System.Drawing.Point(221, 367);
		patternTextBox.MaxLength = 256;
		patternTextBox.Name = ResourceStore.ResolveString(-415545480);
		patternTextBox.Size = new System.Drawing.Size(332, 20);
		patternTextBox.TabIndex = 63;
		patternTextBox.TextChanged += PatternTextBox_TextChanged;
		dirtyCheckBox.AutoSize = true;
		dirtyCheckBox.Location = new System.Drawing.Point(559, 447);
		dirtyCheckBox.Name = ResourceStore.ResolveString(-415545556);
		dirtyCheckBox.Size = new System.Drawing.Size(111, 17);
		dirtyCheckBox.TabIndex = 72;
		dirtyCheckBox.Text = ResourceStore.ResolveString(-415545378);
		dirtyCheckBox.UseVisualStyleBackColor = true;
		dirtyCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		printableCheckBox.AutoSize = true;
		printableCheckBox.Location = new System.Drawing.Point(559, 421);
		printableCheckBox.Name = ResourceStore.ResolveString(-415545349);
		printableCheckBox.Size = new System.Drawing.Size(111, 17);
		printableCheckBox.TabIndex = 69;
		printableCheckBox.Text = ResourceStore.ResolveString(-415545378);
		printableCheckBox.UseVisualStyleBackColor = true;
		printableCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		exportableCheckBox.AutoSize = true;
		exportableCheckBox.Location = new System.Drawing.Point(559, 395);
		exportableCheckBox.Name = ResourceStore.ResolveString(-415545430);
		exportableCheckBox.Size = new System.Drawing.Size(111, 17);
		exportableCheckBox.TabIndex = 66;
		exportableCheckBox.Text = ResourceStore.ResolveString(-415545378);
		exportableCheckBox.UseVisualStyleBackColor = true;
		exportableCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		sortableCheckBox.AutoSize = true;
		sortableCheckBox.Location = new System.Drawing.Point(559, 317);
		sortableCheckBox.Name = ResourceStore.ResolveString(-415545771);
		sortableCheckBox.Size = new System.Drawing.Size(111, 17);
		sortableCheckBox.TabIndex = 60;
		sortableCheckBox.Text = ResourceStore.ResolveString(-415545378);
		sortableCheckBox.UseVisualStyleBackColor = true;
		sortableCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		searchableCheckBox.AutoSize = true;
		searchableCheckBox.Location = new System.Drawing.Point(559, 291);
		searchableCheckBox.Name = ResourceStore.ResolveString(-415545850);
		searchableCheckBox.Size = new System.Drawing.Size(111, 17);
		searchableCheckBox.TabIndex = 57;
		searchableCheckBox.Text = ResourceStore.ResolveString(-415545378);
		searchableCheckBox.UseVisualStyleBackColor = true;
		searchableCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		requiredCheckBox.AutoSize = true;
		requiredCheckBox.Location = new System.Drawing.Point(559, 265);
		requiredCheckBox.Name = ResourceStore.ResolveString(-415545801);
		requiredCheckBox.Size = new System.Drawing.Size(111, 17);
		requiredCheckBox.TabIndex = 55;
		requiredCheckBox.Text = ResourceStore.ResolveString(-415545378);
		requiredCheckBox.UseVisualStyleBackColor = true;
		requiredCheckBox.CheckedChanged += RequiredCheckBox_CheckedChanged;
		readOnlyCheckBox.AutoSize = true;
		readOnlyCheckBox.Location = new System.Drawing.Point(559, 239);
		readOnlyCheckBox.Name = ResourceStore.ResolveString(-415545629);
		readOnlyCheckBox.Size = new System.Drawing.Size(111, 17);
		readOnlyCheckBox.TabIndex = 52;
		readOnlyCheckBox.Text = ResourceStore.ResolveString(-415545378);
		readOnlyCheckBox.UseVisualStyleBackColor = true;
		readOnlyCheckBox.CheckedChanged += ReadOnlyCheckBox_CheckedChanged;
		collapsedCheckBox.AutoSize = true;
		collapsedCheckBox.Location = new System.Drawing.Point(559, 213);
		collapsedCheckBox.Name = ResourceStore.ResolveString(-415545682);
		collapsedCheckBox.Size = new System.Drawing.Size(111, 17);
		collapsedCheckBox.TabIndex = 49;
		collapsedCheckBox.Text = ResourceStore.ResolveString(-415545378);
		collapsedCheckBox.UseVisualStyleBackColor = true;
		collapsedCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		expandedCheckBox.AutoSize = true;
		expandedCheckBox.Location = new System.Drawing.Point(559, 187);
		expandedCheckBox.Name = ResourceStore.ResolveString(-415547052);
		expandedCheckBox.Size = new System.Drawing.Size(111, 17);
		expandedCheckBox.TabIndex = 46;
		expandedCheckBox.Text = ResourceStore.ResolveString(-415545378);
		expandedCheckBox.UseVisualStyleBackColor = true;
		expandedCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		defaultCheckBox.AutoSize = true;
		defaultCheckBox.Location = new System.Drawing.Point(559, 161);
		defaultCheckBox.Name = ResourceStore.ResolveString(-415547125);
		defaultCheckBox.Size = new System.Drawing.Size(111, 17);
		defaultCheckBox.TabIndex = 43;
		defaultCheckBox.Text = ResourceStore.ResolveString(-415545378);
		defaultCheckBox.UseVisualStyleBackColor = true;
		defaultCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		selectedCheckBox.AutoSize = true;
		selectedCheckBox.Location = new System.Drawing.Point(559, 135);
		selectedCheckBox.Name = ResourceStore.ResolveString(-415547077);
		selectedCheckBox.Size = new System.Drawing.Size(111, 17);
		selectedCheckBox.TabIndex = 39;
		selectedCheckBox.Text = ResourceStore.ResolveString(-415545378);
		selectedCheckBox.UseVisualStyleBackColor = true;
		selectedCheckBox.CheckedChanged += SelectedCheckBox_CheckedChanged;
		aliasLabel.AutoSize = true;
		aliasLabel.Location = new System.Drawing.Point(43, 110);
		aliasLabel.Name = ResourceStore.ResolveString(-415546901);
		aliasLabel.Size = new System.Drawing.Size(172, 13);
		aliasLabel.TabIndex = 73;
		aliasLabel.Text = ResourceStore.ResolveString(-415546887);
		aliasTextBox.Location = new System.Drawing.Point(221, 107);
		aliasTextBox.MaxLength = 256;
		aliasTextBox.Name = ResourceStore.ResolveString(-415546950);
		aliasTextBox.Size = new System.Drawing.Size(332, 20);
		aliasTextBox.TabIndex = 37;
		aliasTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		unitLabel.AutoSize = true;
		unitLabel.Location = new System.Drawing.Point(4, 344);
		unitLabel.Name = ResourceStore.ResolveString(-415547306);
		unitLabel.Size = new System.Drawing.Size(213, 13);
		unitLabel.TabIndex = 70;
		unitLabel.Text = ResourceStore.ResolveString(-415547292);
		unitTextBox.Location = new System.Drawing.Point(221, 341);
		unitTextBox.MaxLength = 256;
		unitTextBox.Name = ResourceStore.ResolveString(-415547333);
		unitTextBox.Size = new System.Drawing.Size(332, 20);
		unitTextBox.TabIndex = 62;
		unitTextBox.TextChanged += UnitTextBox_TextChanged;
		tagTextBox.Location = new System.Drawing.Point(221, 445);
		tagTextBox.MaxLength = 256;
		tagTextBox.Name = ResourceStore.ResolveString(-415547178);
		tagTextBox.Size = new System.Drawing.Size(332, 20);
		tagTextBox.TabIndex = 71;
		tagTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		tagLabel.AutoSize = true;
		tagLabel.Location = new System.Drawing.Point(53, 448);
		tagLabel.Name = ResourceStore.ResolveString(-415547252);
		tagLabel.Size = new System.Drawing.Size(162, 13);
		tagLabel.TabIndex = 67;
		tagLabel.Text = ResourceStore.ResolveString(-415547262);
		targetTextBox.Location = new System.Drawing.Point(221, 419);
		targetTextBox.MaxLength = 256;
		targetTextBox.Name = ResourceStore.ResolveString(-415546553);
		targetTextBox.Size = new System.Drawing.Size(332, 20);
		targetTextBox.TabIndex = 68;
		targetTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		targetLabel.AutoSize = true;
		targetLabel.Location = new System.Drawing.Point(66, 422);
		targetLabel.Name = ResourceStore.ResolveString(-415546526);
		targetLabel.Size = new System.Drawing.Size(149, 13);
		targetLabel.TabIndex = 64;
		targetLabel.Text = ResourceStore.ResolveString(-415546512);
		sourceTextBox.Location = new System.Drawing.Point(221, 393);
		sourceTextBox.MaxLength = 256;
		sourceTextBox.Name = ResourceStore.ResolveString(-415546561);
		sourceTextBox.Size = new System.Drawing.Size(332, 20);
		sourceTextBox.TabIndex = 65;
		sourceTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		sourceLabel.AutoSize = true;
		sourceLabel.Location = new System.Drawing.Point(23, 396);
		sourceLabel.Name = ResourceStore.ResolveString(-415546410);
		sourceLabel.Size = new System.Drawing.Size(192, 13);
		sourceLabel.TabIndex = 61;
		sourceLabel.Text = ResourceStore.ResolveString(-415546396);
		formatTextBox.Location = new System.Drawing.Point(221, 315);
		formatTextBox.MaxLength = 256;
		formatTextBox.Name = ResourceStore.ResolveString(-415546461);
		formatTextBox.Size = new System.Drawing.Size(332, 20);
		formatTextBox.TabIndex = 59;
		formatTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		formatLabel.AutoSize = true;
		formatLabel.Location = new System.Drawing.Point(36, 318);
		formatLabel.Name = ResourceStore.ResolveString(-415546792);
		formatLabel.Size = new System.Drawing.Size(181, 13);
		formatLabel.TabIndex = 58;
		formatLabel.Text = ResourceStore.ResolveString(-415546770);
		groupTextBox.Location = new System.Drawing.Point(221, 289);
		groupTextBox.MaxLength = 256;
		groupTextBox.Name = ResourceStore.ResolveString(-415546837);
		groupTextBox.Size = new System.Drawing.Size(332, 20);
		groupTextBox.TabIndex = 56;
		groupTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		groupLabel.AutoSize = true;
		groupLabel.Location = new System.Drawing.Point(67, 292);
		groupLabel.Name = ResourceStore.ResolveString(-415546688);
		groupLabel.Size = new System.Drawing.Size(148, 13);
		groupLabel.TabIndex = 54;
		groupLabel.Text = ResourceStore.ResolveString(-415546666);
		categoryTextBox.Location = new System.Drawing.Point(221, 263);
		categoryTextBox.MaxLength = 256;
		categoryTextBox.Name = ResourceStore.ResolveString(-415546721);
		categoryTextBox.Size = new System.Drawing.Size(332, 20);
		categoryTextBox.TabIndex = 53;
		categoryTextBox.TextChanged += CategoryTextBox_TextChanged;
		categoryLabel.AutoSize = true;
		categoryLabel.Location = new System.Drawing.Point(49, 266);
		categoryLabel.Name = ResourceStore.ResolveString(-415546697);
		categoryLabel.Size = new System.Drawing.Size(166, 13);
		categoryLabel.TabIndex = 51;
		categoryLabel.Text = ResourceStore.ResolveString(-415543995);
		suffixTextBox.Location = new System.Drawing.Point(221, 237);
		suffixTextBox.MaxLength = 256;
		suffixTextBox.Name = ResourceStore.ResolveString(-415544060);
		suffixTextBox.Size = new System.Drawing.Size(332, 20);
		suffixTextBox.TabIndex = 50;
		suffixTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		suffixLabel.AutoSize = true;
		suffixLabel.Location = new System.Drawing.Point(56, 240);
		suffixLabel.Name = ResourceStore.ResolveString(-415544029);
		suffixLabel.Size = new System.Drawing.Size(159, 13);
		suffixLabel.TabIndex = 48;
		suffixLabel.Text = ResourceStore.ResolveString(-415544015);
		prefixTextBox.Location = new System.Drawing.Point(221, 211);
		prefixTextBox.MaxLength = 256;
		prefixTextBox.Name = ResourceStore.ResolveString(-415543818);
		prefixTextBox.Size = new System.Drawing.Size(332, 20);
		prefixTextBox.TabIndex = 47;
		prefixTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		prefixLabel.AutoSize = true;
		prefixLabel.Location = new System.Drawing.Point(35, 214);
		prefixLabel.Name = ResourceStore.ResolveString(-415543896);
		prefixLabel.Size = new System.Drawing.Size(180, 13);
		prefixLabel.TabIndex = 45;
		prefixLabel.Text = ResourceStore.ResolveString(-415543874);
		headerTextBox.Location = new System.Drawing.Point(221, 185);
		headerTextBox.MaxLength = 256;
		headerTextBox.Name = ResourceStore.ResolveString(-415544197);
		headerTextBox.Size = new System.Drawing.Size(332, 20);
		headerTextBox.TabIndex = 44;
		headerTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		headerLabel.AutoSize = true;
		headerLabel.Location = new System.Drawing.Point(30, 188);
		headerLabel.Name = ResourceStore.ResolveString(-415544298);
		headerLabel.Size = new System.Drawing.Size(185, 13);
		headerLabel.TabIndex = 42;
		headerLabel.Text = ResourceStore.ResolveString(-415544284);
		footerTextBox.Location = new System.Drawing.Point(221, 159);
		footerTextBox.MaxLength = 256;
		footerTextBox.Name = ResourceStore.ResolveString(-415544095);
		footerTextBox.Size = new System.Drawing.Size(332, 20);
		footerTextBox.TabIndex = 41;
		footerTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		footerLabel.AutoSize = true;
		footerLabel.Location = new System.Drawing.Point(67, 162);
		footerLabel.Name = ResourceStore.ResolveString(-415544163);
		footerLabel.Size = new System.Drawing.Size(148, 13);
		footerLabel.TabIndex = 40;
		footerLabel.Text = ResourceStore.ResolveString(-415544173);
		subtitleTextBox.Location = new System.Drawing.Point(221, 133);
		subtitleTextBox.MaxLength = 256;
		subtitleTextBox.Name = ResourceStore.ResolveString(-415543468);
		subtitleTextBox.Size = new System.Drawing.Size(332, 20);
		subtitleTextBox.TabIndex = 38;
		subtitleTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		subtitleLabel.AutoSize = true;
		subtitleLabel.Location = new System.Drawing.Point(17, 136);
		subtitleLabel.Name = ResourceStore.ResolveString(-415543440);
		subtitleLabel.Size = new System.Drawing.Size(198, 13);
		subtitleLabel.TabIndex = 36;
		subtitleLabel.Text = ResourceStore.ResolveString(-415543546);
		titleTextBox.Location = new System.Drawing.Point(221, 81);
		titleTextBox.MaxLength = 256;
		titleTextBox.Name = ResourceStore.ResolveString(-415543329);
		titleTextBox.Size = new System.Drawing.Size(332, 20);
		titleTextBox.TabIndex = 36;
		titleTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		titleLabel.AutoSize = true;
		titleLabel.Location = new System.Drawing.Point(36, 84);
		titleLabel.Name = ResourceStore.ResolveString(-415543304);
		titleLabel.Size = new System.Drawing.Size(179, 13);
		titleLabel.TabIndex = 34;
		titleLabel.Text = ResourceStore.ResolveString(-415543410);
		hiddenCheckBox.AutoSize = true;
		hiddenCheckBox.Location = new System.Drawing.Point(13, 35);
		hiddenCheckBox.Name = ResourceStore.ResolveString(-415534926);
		hiddenCheckBox.Size = new System.Drawing.Size(116, 17);
		hiddenCheckBox.TabIndex = 33;
		hiddenCheckBox.Text = ResourceStore.ResolveString(-415543729);
		hiddenCheckBox.UseVisualStyleBackColor = true;
		hiddenCheckBox.CheckedChanged += HiddenCheckBox_CheckedChanged;
		lockedCheckBox.AutoSize = true;
		lockedCheckBox.Location = new System.Drawing.Point(12, 12);
		lockedCheckBox.Name = ResourceStore.ResolveString(-415534255);
		lockedCheckBox.Size = new System.Drawing.Size(119, 17);
		lockedCheckBox.TabIndex = 32;
		lockedCheckBox.Text = ResourceStore.ResolveString(-415543708);
		lockedCheckBox.UseVisualStyleBackColor = true;
		lockedCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		closeButton.Location = new System.Drawing.Point(594, 569);
		closeButton.Name = ResourceStore.ResolveString(-415536299);
		closeButton.Size = new System.Drawing.Size(75, 23);
		closeButton.TabIndex = 102;
		closeButton.Text = ResourceStore.ResolveString(-415543805);
		closeButton.UseVisualStyleBackColor = true;
		closeButton.Click += delegate
		{
			Close();
		};
		saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		saveButton.Enabled = false;
		saveButton.Location = new System.Drawing.Point(513, 569);
		saveButton.Name = ResourceStore.ResolveString(-415536784);
		saveButton.Size = new System.Drawing.Size(75, 23);
		saveButton.TabIndex = 100;
		saveButton.Text = ResourceStore.ResolveString(-415543768);
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += SaveButton_Click;
		noteLabel.AutoSize = true;
		noteLabel.Location = new System.Drawing.Point(44, 474);
		noteLabel.Name = ResourceStore.ResolveString(-415538653);
		noteLabel.Size = new System.Drawing.Size(171, 13);
		noteLabel.TabIndex = 79;
		noteLabel.Text = ResourceStore.ResolveString(-415543759);
		noteTextBox.Location = new System.Drawing.Point(221, 471);
		noteTextBox.MaxLength = 256;
		noteTextBox.Name = ResourceStore.ResolveString(-415543566);
		noteTextBox.Size = new System.Drawing.Size(332, 20);
		noteTextBox.TabIndex = 80;
		noteTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		enabledCheckBox.AutoSize = true;
		enabledCheckBox.Location = new System.Drawing.Point(559, 473);
		enabledCheckBox.Name = ResourceStore.ResolveString(-415543633);
		enabledCheckBox.Size = new System.Drawing.Size(111, 17);
		enabledCheckBox.TabIndex = 81;
		enabledCheckBox.Text = ResourceStore.ResolveString(-415545378);
		enabledCheckBox.UseVisualStyleBackColor = true;
		enabledCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		commentTextBox.Location = new System.Drawing.Point(221, 55);
		commentTextBox.MaxLength = 256;
		commentTextBox.Name = ResourceStore.ResolveString(-415545000);
		commentTextBox.Size = new System.Drawing.Size(332, 20);
		commentTextBox.TabIndex = 34;
		commentTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		commentLabel.AutoSize = true;
		commentLabel.Location = new System.Drawing.Point(62, 58);
		commentLabel.Name = ResourceStore.ResolveString(-415538640);
		commentLabel.Size = new System.Drawing.Size(153, 13);
		commentLabel.TabIndex = 82;
		commentLabel.Text = ResourceStore.ResolveString(-415544971);
		colorLabel.AutoSize = true;
		colorLabel.Location = new System.Drawing.Point(70, 500);
		colorLabel.Name = ResourceStore.ResolveString(-415545028);
		colorLabel.Size = new System.Drawing.Size(145, 13);
		colorLabel.TabIndex = 83;
		colorLabel.Text = ResourceStore.ResolveString(-415545038);
		colorTextBox.Location = new System.Drawing.Point(221, 497);
		colorTextBox.MaxLength = 256;
		colorTextBox.Name = ResourceStore.ResolveString(-415544837);
		colorTextBox.Size = new System.Drawing.Size(332, 20);
		colorTextBox.TabIndex = 84;
		colorTextBox.TextChanged += delegate
		{
			UpdateChangeState();
		};
		pinnedCheckBox.AutoSize = true;
		pinnedCheckBox.Location = new System.Drawing.Point(559, 499);
		pinnedCheckBox.Name = ResourceStore.ResolveString(-415544942);
		pinnedCheckBox.Size = new System.Drawing.Size(111, 17);
		pinnedCheckBox.TabIndex = 85;
		pinnedCheckBox.Text = ResourceStore.ResolveString(-415545378);
		pinnedCheckBox.UseVisualStyleBackColor = true;
		pinnedCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		favoriteCheckBox.AutoSize = true;
		favoriteCheckBox.Location = new System.Drawing.Point(221, 523);
		favoriteCheckBox.Name = ResourceStore.ResolveString(-415545251);
		favoriteCheckBox.Size = new System.Drawing.Size(262, 17);
		favoriteCheckBox.TabIndex = 86;
		favoriteCheckBox.Text = ResourceStore.ResolveString(-415545221);
		favoriteCheckBox.UseVisualStyleBackColor = true;
		favoriteCheckBox.CheckedChanged += delegate
		{
			UpdateChangeState();
		};
		archivedCheckBox.AutoSize = true;
		archivedCheckBox.Location = new System.Drawing.Point(221, 546);
		archivedCheckBox.Name = ResourceStore.ResolveString(-415545122);
		archivedCheckBox.Size = new System.Drawing.Size(238, 17);
		archivedCheckBox.TabIndex = 87;
		archivedCheckBox.Text = ResourceStore.ResolveString(-415545203);
		archivedCheckBox.UseVisualStyleBackColor = true;
		archivedCheckBox.CheckedChanged += ArchivedCheckBox_CheckedChanged;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size(681, 604);
		Controls.Add(archivedCheckBox);
		Controls.Add(favoriteCheckBox);
		Controls.Add(pinnedCheckBox);
		Controls.Add(colorTextBox);
		Controls.Add(colorLabel);
		Controls.Add(commentLabel);
		Controls.Add(commentTextBox);
		Controls.Add(enabledCheckBox);
		Controls.Add(noteTextBox);
		Controls.Add(noteLabel);
		Controls.Add(saveButton);
		Controls.Add(closeButton);
		Controls.Add(patternLabel);
		Controls.Add(patternTextBox);
		Controls.Add(dirtyCheckBox);
		Controls.Add(printableCheckBox);
		Controls.Add(exportableCheckBox);
		Controls.Add(sortableCheckBox);
		Controls.Add(searchableCheckBox);
		Controls.Add(requiredCheckBox);
		Controls.Add(readOnlyCheckBox);
		Controls.Add(collapsedCheckBox);
		Controls.Add(expandedCheckBox);
		Controls.Add(defaultCheckBox);
		Controls.Add(selectedCheckBox);
		Controls.Add(aliasLabel);
		Controls.Add(aliasTextBox);
		Controls.Add(unitLabel);
		Controls.Add(unitTextBox);
		Controls.Add(tagTextBox);
		Controls.Add(tagLabel);
		Controls.Add(targetTextBox);
		Controls.Add(targetLabel);
		Controls.Add(sourceTextBox);
		Controls.Add(sourceLabel);
		Controls.Add(formatTextBox);
		Controls.Add(formatLabel);
		Controls.Add(groupTextBox);
		Controls.Add(groupLabel);
		Controls.Add(categoryTextBox);
		Controls.Add(categoryLabel);
		Controls.Add(suffixTextBox);
		Controls.Add(suffixLabel);
		Controls.Add(prefixTextBox);
		Controls.Add(prefixLabel);
		Controls.Add(headerTextBox);
		Controls.Add(headerLabel);
		Controls.Add(footerTextBox);
		Controls.Add(footerLabel);
		Controls.Add(subtitleTextBox);
		Controls.Add(subtitleLabel);
		Controls.Add(titleTextBox);
		Controls.Add(titleLabel);
		Controls.Add(hiddenCheckBox);
		Controls.Add(lockedCheckBox);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		Icon = (System.Drawing.Icon)componentResourceManager.GetObject(ResourceStore.ResolveString(-415536972));
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStore.ResolveString(-415544482);
		Text = ResourceStore.ResolveString(-415544455);
		FormClosing += delegate(object sender, FormClosingEventArgs e)
		{
			if (hasChanges && AppContext.AskYesNo(UiText.SaveChangesQuestion()) == DialogResult.Yes && !SaveValues())
			{
				e.Cancel = true;
			}
		};
		Load += delegate
		{
			UpdateChangeState();
		};
		ResumeLayout(performLayout: false);
		PerformLayout();
	}
}
