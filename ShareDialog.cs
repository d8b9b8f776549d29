/*
 * Builds a modal editor for one entry's settings, per-listing access levels, profile flags and
 * report, row and account selections, and sends them to the service to create or update that
 * entry. A static Show method fetches the listing and profile trees, and for editing also checks
 * the entry out, before it constructs the dialog. The constructor fills the grids and controls
 * under the isLoading guard, and the Load handler then fills the three selectors and trims the
 * layout to the user's permissions. Control change handlers call UpdateState, which in edit mode
 * compares the controls, grid cells and baseline maps with the loaded entry to set the title
 * marker and enable saving. SaveChanges gathers one record per mapped listing and profile row plus
 * the selector results, and the closing handlers prompt about unsaved edits and release the
 * checkout.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

/// <summary>
/// Modal dialog that creates or edits one entry. Instances are built only through the static Show
/// methods, which load the listing and profile trees first and pass them in.
/// </summary>
public sealed class ShareDialog : Form
{
	#region Variables

	/// <summary>
	/// The loaded entry in edit mode, or null for a new entry. Its getters are the baseline that
	/// HasUnsavedChanges compares against, and its GetLimit value identifies the entry in the
	/// update, the password change and the checkout release.
	/// </summary>
	private QueryOptions entry;
	/// <summary>
	/// Set once by a constructor. Create skips change tracking and the closing prompt and sends a
	/// PageDocument. Edit sends a CatalogItemData and releases the checkout on close.
	/// </summary>
	private EditMode mode;
	/// <summary>
	/// Stays -1 until a save succeeds. The Show methods copy it to their out parameter only when
	/// the dialog returns OK.
	/// </summary>
	private int resultId = -1;
	/// <summary>
	/// While true, UpdateState does nothing. This lets controls be filled programmatically without
	/// their change events marking the entry as modified or changing the title.
	/// </summary>
	private bool isLoading;
	/// <summary>
	/// Set by the report, row and account selectors. Those selections are not compared item by
	/// item, so any user change there counts as unsaved until the next save.
	/// </summary>
	private bool selectionChanged;
	/// <summary>
	/// Set after a successful save, by Save or by the closing question, so that closing does not
	/// ask again about unsaved changes.
	/// </summary>
	private bool isSaved;
	/// <summary>
	/// The listings grid hands out its combo editing control repeatedly. This flag keeps
	/// OnAccessCellChanged from being subscribed more than once.
	/// </summary>
	private bool comboHandlerAttached;
	/// <summary>
	/// Keyed by listing number. Only listing rows are stored here; group rows are not. Both save
	/// and change detection enumerate this map.
	/// </summary>
	private Dictionary<int, TreeGridRow> listingRows = new Dictionary<int, TreeGridRow>();
	/// <summary>
	/// Access values as loaded, keyed by listing number. They are the baseline for change
	/// detection. Numbers from the entry that have no visible row are still recorded here.
	/// </summary>
	private Dictionary<int, EditMode2> originalFirstAccess = new Dictionary<int, EditMode2>();
	/// <summary>
	/// Same role as originalFirstAccess, for the second access column, cell 2 of each listing row.
	/// </summary>
	private Dictionary<int, EditMode2> originalSecondAccess = new Dictionary<int, EditMode2>();
	/// <summary>
	/// Keyed by profile identifier. Only profile rows are stored; folder rows are not.
	/// </summary>
	private Dictionary<int, TreeGridRow> profileRows = new Dictionary<int, TreeGridRow>();
	/// <summary>
	/// Enabled state of each profile as loaded, used as the baseline for change detection.
	/// </summary>
	private Dictionary<int, bool> originalProfileStates = new Dictionary<int, bool>();

	#endregion

	#region Constructor and Destructor

	/// <summary>
	/// Constructor for creating a new entry (options is null) or editing an existing one. Every
	/// control assignment happens inside the isLoading window, so nothing counts as a user edit.
	/// </summary>
	private ShareDialog(
		QueryOptions options,
		EditMode editMode,
		TableDefinition4 listings,
		TableDefinition profiles
	)
	{
		// Raised before InitializeComponent. Assigning control values below fires their change
		// handlers, and before the combos have a data source the casts in HasUnsavedChanges would
		// meet a null SelectedValue.
		isLoading = true;

		// Must be assigned before LoadListings and LoadProfiles, because both read the entry's
		// stored access values and profile flags.
		entry = options;
		mode = editMode;

		/* Initialize Component */

		InitializeComponent();

		/* Populate Data For Edit And Permission */

		LoadListings(listings);
		LoadProfiles(profiles);

		/* Optimize Dialog */

		if (mode == EditMode.Create)
		{
			Text = UiText.NewEntryTitle();
			saveButton.Text = UiText.CreateButton();
			// Both password areas are docked to fill the same panel, so exactly one of them is
			// shown: the entry form for a new entry, the change button for an existing one.
			passwordGroupBox.Visible = true;
			changePasswordPanel.Visible = false;
		}
		else
		{
			Text = GetEditTitle();
			saveButton.Text = UiText.SaveButton();
			passwordGroupBox.Visible = false;
			changePasswordPanel.Visible = true;
			// In edit mode, saving stays disabled until UpdateState finds a difference from the
			// loaded entry.
			saveButton.Enabled = false;
		}

		// The selectors and image lists are filled on Load rather than here, after the form has
		// been constructed.
		Load += OnFormLoad;

		/* Initialize Reusable Control Data */

		accessComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		accessComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		// Each combo binds its own new list from GetAccessLevels. Combos bound to one shared list
		// would share a binding position, so choosing a level in one would move the others.
		accessComboBox.DataSource = AccessLevelItem.GetAccessLevels();
		// Starting value for a new entry. In edit mode it is overwritten below with the stored
		// value.
		accessComboBox.SelectedValue = EditMode2.None;

		// Same setup for the second access combo, again with its own list.
		secondAccessComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		secondAccessComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		secondAccessComboBox.DataSource = AccessLevelItem.GetAccessLevels();
		secondAccessComboBox.SelectedValue = EditMode2.None;

		nodeModeComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		nodeModeComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		// The three mode combos bind NodeAccessItem lists, so their SelectedValue is a ViewMode
		// and the casts in HasUnsavedChanges and SaveChanges use ViewMode.
		nodeModeComboBox.DataSource = NodeAccessItem.GetNodeAccessLevels();
		nodeModeComboBox.SelectedValue = ViewMode.Node;

		firstModeComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		firstModeComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		firstModeComboBox.DataSource = NodeAccessItem.GetNodeAccessLevels();
		firstModeComboBox.SelectedValue = ViewMode.Node;

		secondModeComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		secondModeComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		secondModeComboBox.DataSource = NodeAccessItem.GetNodeAccessLevels();
		secondModeComboBox.SelectedValue = ViewMode.Node;

		// Each stored value is copied into one control here. HasUnsavedChanges compares the same
		// control and getter pairs and SaveChanges reads the same controls, so a new field needs a
		// matching line in all three places.
		if (mode == EditMode.Edit)
		{
			/* Populate For Details */

			nameTextBox.Text = entry.GetFilter();
			descriptionTextBox.Text = entry.GetOrderBy();

			generalCheckBox.Checked = entry.GetIsDistinct();
			rightCheckBox1.Checked = entry.GetIsGrouped();
			rightCheckBox5.Checked = entry.GetHasSkip();
			rightCheckBox2.Checked = entry.GetHasPaging();
			rightCheckBox3.Checked = entry.GetIsTracked();
			rightCheckBox4.Checked = entry.GetIsNoLock();

			firstModeComboBox.SelectedValue = entry.GetSource();
			dataCheckBox1.Checked = entry.GetIsFirst();

			secondModeComboBox.SelectedValue = entry.GetTarget();
			dataCheckBox4.Checked = entry.GetIsAllowed();

			accessComboBox.SelectedValue = entry.GetLeft();

			nodeModeComboBox.SelectedValue = entry.GetCondition();

			secondAccessComboBox.SelectedValue = entry.GetRight();
			extraCheckBox1.Checked = entry.GetIsDescending();
			dataCheckBox2.Checked = entry.GetIsCached();

			dataCheckBox3.Checked = entry.GetIsSafe();

			rightCheckBox7.Checked = entry.GetIsExplicit();
			extraCheckBox3.Checked = entry.GetIsImplicit();

			// The check box stands for ViewMode.Edit. Any other stored value shows as unchecked,
			// and saving writes back ViewMode.Node.
			if (entry.GetRoot() == ViewMode.Edit)
			{
				editModeCheckBox.Checked = true;
			}
			else
			{
				editModeCheckBox.Checked = false;
			}

			restrictionCheckBox1.Checked = entry.GetIsRequired();
			restrictionCheckBox2.Checked = entry.GetIsOptional();

			restrictionCheckBox3.Checked = entry.GetIsVisible();
			restrictionCheckBox4.Checked = entry.GetIsHidden();

			restrictionCheckBox5.Checked = entry.GetIsLocked();
			restrictionCheckBox6.Checked = entry.GetIsReadOnly();

			restrictionCheckBox7.Checked = entry.GetIsWritable();
			restrictionCheckBox8.Checked = entry.GetIsNullable();

			restrictionCheckBox9.Checked = entry.GetIsSigned();
			restrictionCheckBox10.Checked = entry.GetIsBuffered();

			restrictionCheckBox11.Checked = entry.GetIsCompressed();
			restrictionCheckBox12.Checked = entry.GetIsEncrypted();

			restrictionCheckBox13.Checked = entry.GetIsSorted();
			restrictionCheckBox14.Checked = entry.GetIsUnique();

			restrictionCheckBox15.Checked = entry.GetIsIndexed();
			rightCheckBox6.Checked = entry.GetIsPartial();

			restrictionCheckBox16.Checked = entry.GetIsDeferred();
			restrictionCheckBox17.Checked = entry.GetIsExpanded();

			extraCheckBox2.Checked = entry.GetIsCollapsed();
		}

		// In single-user mode the per-listing access and restriction tabs are taken off the
		// dialog. Their controls keep their loaded values, and those values are still saved.
		if (!AppContext.IsServerMode())
		{
			tabControl.TabPages.Remove(listingsTab);
			tabControl.TabPages.Remove(restrictionsTab);
		}

		// Loading ends here. OnFormLoad runs later and raises isLoading again while the selectors
		// are filled.
		isLoading = false;
	}

	/// <summary>
	/// Constructor that pre-fills a new entry from an ExportOptions source. The entry stays null,
	/// so mode is always new: there is no stored baseline, closing never prompts, and no checkout
	/// is released.
	/// </summary>
	private ShareDialog(
		ExportOptions source,
		TableDefinition4 listings,
		TableDefinition profiles
	)
	{
		isLoading = true;

		// A null entry means LoadListings and LoadProfiles start every row at no access or
		// disabled.
		entry = null;
		// Create mode makes UpdateState and OnFormClosing do nothing for this dialog, and
		// SaveChanges sends a PageDocument.
		mode = EditMode.Create;

		/* Initialize Component */

		InitializeComponent();

		/* Populate Data For Edit And Permission */

		LoadListings(listings);
		LoadProfiles(profiles);

		/* Optimize Dialog */

		Text = UiText.NewEntryTitle();
		saveButton.Text = UiText.CreateButton();

		// The password area keeps the designer state, with the password group visible and the
		// change panel hidden, so a password is entered as for any new entry.
		Load += OnFormLoad;

		/* Initialize Reusable Control Data */

		firstModeComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		firstModeComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		firstModeComboBox.DataSource = NodeAccessItem.GetNodeAccessLevels();
		firstModeComboBox.SelectedValue = ViewMode.Node;

		secondModeComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		secondModeComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		secondModeComboBox.DataSource = NodeAccessItem.GetNodeAccessLevels();
		secondModeComboBox.SelectedValue = ViewMode.Node;

		// Unlike the edit constructor, these combos get no default before the values from source
		// are applied below.
		accessComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		accessComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		accessComboBox.DataSource = AccessLevelItem.GetAccessLevels();

		secondAccessComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		secondAccessComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		secondAccessComboBox.DataSource = AccessLevelItem.GetAccessLevels();

		nodeModeComboBox.ValueMember = ResourceStore.ResolveString(-415536587);
		nodeModeComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
		nodeModeComboBox.DataSource = NodeAccessItem.GetNodeAccessLevels();

		// Values are copied control by control into the same controls the edit constructor fills.
		// The getter names on the two sources differ, so the mapping is by control, not by name.
		nameTextBox.Text = source.GetTitle();
		descriptionTextBox.Text = source.GetCaption();

		generalCheckBox.Checked = source.GetAllowEdit();
		rightCheckBox1.Checked = source.GetAllowDelete();
		rightCheckBox5.Checked = source.GetAllowInsert();
		rightCheckBox2.Checked = source.GetAllowView();
		rightCheckBox3.Checked = source.GetAllowSearch();
		rightCheckBox4.Checked = source.GetAllowFilter();
		firstModeComboBox.SelectedValue = source.GetMode();
		dataCheckBox1.Checked = source.GetAllowSelect();
		secondModeComboBox.SelectedValue = source.GetScope();
		dataCheckBox4.Checked = source.GetShowHeader();
		accessComboBox.SelectedValue = source.GetLayout();
		nodeModeComboBox.SelectedValue = source.GetAlignment();
		secondAccessComboBox.SelectedValue = source.GetFormat();
		extraCheckBox1.Checked = source.GetAllowExport();
		dataCheckBox2.Checked = source.GetAllowPrint();
		dataCheckBox3.Checked = source.GetAllowSort();
		rightCheckBox7.Checked = source.GetVerified();
		extraCheckBox3.Checked = source.GetSigned();

		// Same rule as the edit constructor: the box is checked only for ViewMode.Edit.
		if (source.GetKind() == ViewMode.Edit)
		{
			editModeCheckBox.Checked = true;
		}
		else
		{
			editModeCheckBox.Checked = false;
		}

		restrictionCheckBox1.Checked = source.GetIsVisible();
		restrictionCheckBox2.Checked = source.GetShowGrid();
		restrictionCheckBox3.Checked = source.GetShowTotals();
		restrictionCheckBox4.Checked = source.GetUseCache();
		restrictionCheckBox5.Checked = source.GetCompact();
		restrictionCheckBox6.Checked = source.GetHighlight();
		restrictionCheckBox7.Checked = source.GetWrap();
		restrictionCheckBox8.Checked = source.GetBordered();
		restrictionCheckBox9.Checked = source.GetShaded();
		restrictionCheckBox10.Checked = source.GetPinned();
		restrictionCheckBox11.Checked = source.GetLocked();
		restrictionCheckBox12.Checked = source.GetHidden();
		restrictionCheckBox13.Checked = source.GetCollapsed();
		restrictionCheckBox14.Checked = source.GetExpanded();
		restrictionCheckBox15.Checked = source.GetRequired();
		rightCheckBox6.Checked = source.GetSticky();
		restrictionCheckBox16.Checked = source.GetArchived();
		restrictionCheckBox17.Checked = source.GetCompressed();
		extraCheckBox2.Checked = source.GetEncrypted();

		// Unlike the edit constructor, this one removes no tabs in single-user mode. Only
		// ArrangeLayout may still remove the restrictions tab on Load.
		isLoading = false;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Adds the visible child groups of a group recursively, then the group's own visible listings,
	/// under parentRow. Hidden groups are skipped together with their whole subtree.
	/// </summary>
	private void AddGroupNodes
	(
		TreeGridRow parentRow,
		GroupNode group
	)
	{
		// A group without a child collection adds nothing, not even its own listings, because the
		// method returns before the listing loop.
		if (group.GetChildren7() == null) { return; }

		// Child groups are added before this group's listings, so within a group the subgroup rows
		// come first in the grid.
		foreach (var child in group.GetChildren7())
		{
			if (child.GetIsHidden()) { continue; }

			var childRow = parentRow.GetChildRows().AddTextRow(child.GetName());
			// Image indexes come from the order in LoadListings: 0 is a closed folder, 1 an open
			// folder, 2 a listing.
			childRow.SetImageIndex(0);
			childRow.Tag = child;
			childRow.SetMarked(true);

			// The recursion goes one level deeper for each nested group, and each call adds rows
			// under the row just created for that group.
			AddGroupNodes(childRow, child);
		}

		foreach (var listing in group.GetTags())
		{
			if (listing.GetIsHidden()) { continue; }

			// If a listing number appears twice, the later row replaces the earlier one in the
			// map. The earlier row stays in the grid but is never read or saved.
			listingRows[listing.GetNumber()] = parentRow.GetChildRows().AddTextRow(listing.GetTitle());
			// The Tag holds the listing object. OnListingCellClick and LoadListings test the Tag
			// type to tell listing rows from group rows.
			listingRows[listing.GetNumber()].Tag = listing;
			listingRows[listing.GetNumber()].SetImageIndex(2);
		}
	}
	/// <summary>
	/// Profile counterpart of AddGroupNodes. Visible subfolders are added first, then the folder's
	/// visible profiles. A folder without a child collection adds none of its profiles.
	/// </summary>
	private void AddFolderNodes
	(
		TreeGridRow parentRow,
		FolderNode folder
	)
	{
		if (folder.GetChildren12() == null) { return; }

		foreach (var child in folder.GetChildren12())
		{
			if (child.GetIsHidden()) { continue; }

			var childRow = parentRow.GetChildRows().AddTextRow(child.GetNodeName());
			childRow.SetImageIndex(0);
			// The Tag holds the FolderNode, which IsFolderRow checks to choose the folder icons on
			// expand and collapse.
			childRow.Tag = child;
			childRow.SetMarked(true);

			AddFolderNodes(childRow, child);
		}

		foreach (var profile in folder.GetEntries())
		{
			if (profile.GetIsHidden()) { continue; }

			// The Tag holds the ProfileEntry. The profiles grid click handler toggles only rows
			// whose Tag is a ProfileEntry.
			profileRows[profile.GetIdentifier2()] = parentRow.GetChildRows().AddTextRow(profile.GetName());
			profileRows[profile.GetIdentifier2()].Tag = profile;
			profileRows[profile.GetIdentifier2()].SetImageIndex(2);
		}
	}
	/// <summary>
	/// Builds the listing tree, sets every listing to no access, then applies the entry's stored
	/// values. The fixed column widths are applied last, once all rows exist.
	/// </summary>
	private void LoadListings(TableDefinition4 listings)
	{
		// The order of these adds sets the image indexes used elsewhere: 0 folder, 1 open folder,
		// 2 listing.
		listingImages.Images.Add(ImageResources.GetFolderImage());
		listingImages.Images.Add(ImageResources.GetOpenFolderImage());
		listingImages.Images.Add(ImageResources.GetListingImage());

		// The access columns offer the same four levels as the access combos. Their cell values
		// are EditMode2, which the casts in HasUnsavedChanges and SaveChanges expect.
		firstAccessColumn.DataSource = AccessLevelItem.GetAccessLevels();
		firstAccessColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
		firstAccessColumn.ValueMember = ResourceStore.ResolveString(-415536587);

		secondAccessColumn.DataSource = AccessLevelItem.GetAccessLevels();
		secondAccessColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
		secondAccessColumn.ValueMember = ResourceStore.ResolveString(-415536587);

		listingsGrid.GetRootRows().Clear();

		// Top-level groups and their subtrees come first, then the top-level listings that belong
		// to no group. Hidden items are skipped at both levels.
		foreach (var group in listings.GetNodes())
		{
			if (group.GetIsHidden()) { continue; }

			var groupRow = listingsGrid.GetRootRows().AddTextRow(group.GetName());
			groupRow.Tag = group;
			groupRow.SetImageIndex(0);
			groupRow.SetMarked(true);

			AddGroupNodes(groupRow, group);
		}

		foreach (var listing in listings.GetColumns())
		{
			if (listing.GetIsHidden()) { continue; }

			// Top-level listings share the number-keyed map with nested ones. Because this loop
			// runs last, a number found both in a group and at the top level keeps only the
			// top-level row in the map.
			listingRows[listing.GetNumber()] = listingsGrid.GetRootRows().AddTextRow(listing.GetTitle());
			listingRows[listing.GetNumber()].Tag = listing;
			listingRows[listing.GetNumber()].SetImageIndex(2);
		}

		// Expanding before the column resize makes the widths account for every nested row.
		listingsGrid.ExpandAll();

		foreach (var row in listingRows.Values)
		{
			// Every listing cell gets a non-null value here. SaveChanges casts these cells
			// directly, so each row needs one.
			row.GetCells()[1].Value = EditMode2.None;
			row.GetCells()[2].Value = EditMode2.None;

			if (row.Tag != null)
			{
				var listing = row.Tag as Listing;
				if (listing != null)
				{
					// Each mapped listing starts with a None baseline. Example: a listing with no
					// stored range counts as changed as soon as the user picks View for it.
					originalFirstAccess[listing.GetNumber()] = EditMode2.None;
					originalSecondAccess[listing.GetNumber()] = EditMode2.None;
				}
			}
		}

		// A null entry, a new one, keeps every listing at None.
		if (entry != null)
		{
			if (entry.GetItems() != null)
			{
				// Stored ranges are keyed by listing number. A number that has no visible row
				// still sets a baseline but leaves the grid unchanged.
				foreach (var range in entry.GetItems())
				{
					TreeGridRow row;
					if (listingRows.TryGetValue(range.GetIndex(), out row))
					{
						row.GetCells()[1].Value = range.GetStart();
						row.GetCells()[2].Value = range.GetEnd();
					}

					// Example: a stored range for listing 7 with start View and end Edit sets
					// cells 1 and 2 of row 7 and both baselines. If listing 7 is hidden, only the
					// baselines are set.
					originalFirstAccess[range.GetIndex()] = range.GetStart();
					originalSecondAccess[range.GetIndex()] = range.GetEnd();
				}
			}
		}

		// Column 0 takes its preferred width plus 5 and the access columns take their auto-sized
		// width plus 5. The access columns also keep their designer minimums of 190 and 210.
		listingsGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		// The 5 extra pixels give each column a little room beyond its content. Example: a
		// preferred width of 180 becomes 185.
		listingsGrid.Columns[0].Width = listingsGrid.Columns[0].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		listingsGrid.Columns[1].Width = listingsGrid.Columns[1].Width + 5;
		listingsGrid.Columns[2].Width = listingsGrid.Columns[2].Width + 5;

		// On expand and collapse, the group icon switches between index 1 and index 0, and the
		// columns are re-fitted to the rows now visible.
		listingsGrid.AddCollapsedHandler(OnListingRowCollapsed);
		listingsGrid.AddExpandedHandler
		(
			(o, i) =>
			{
				// Only group rows switch to the open-folder icon. Listing rows keep icon 2.
				if (IsGroupRow(i.GetItem()))
				{
					i.GetItem().SetImageIndex(1);
				}

				listingsGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
				listingsGrid.Columns[0].Width = listingsGrid.Columns[0].Width + 5;
				listingsGrid.Columns[1].Width = listingsGrid.Columns[1].Width + 5;
				listingsGrid.Columns[2].Width = listingsGrid.Columns[2].Width + 5;
			}
		);
	}
	/// <summary>
	/// Same pattern as LoadListings for profiles. Every profile starts disabled and is then set
	/// from the entry's flags.
	/// </summary>
	private void LoadProfiles(TableDefinition profiles)
	{
		// Same icon order as the listings grid: 0 folder, 1 open folder, 2 profile.
		profileImages.Images.Add(ImageResources.GetFolderImage());
		profileImages.Images.Add(ImageResources.GetOpenFolderImage());
		profileImages.Images.Add(ImageResources.GetProfileImage());

		profilesGrid.GetRootRows().Clear();

		// Top-level folders and their subtrees come first, then the top-level profiles, as in
		// LoadListings.
		foreach (var folder in profiles.GetTables())
		{
			if (folder.GetIsHidden()) { continue; }

			var folderRow = profilesGrid.GetRootRows().AddTextRow(folder.GetNodeName());
			folderRow.Tag = folder;
			folderRow.SetImageIndex(0);
			folderRow.SetMarked(true);

			AddFolderNodes(folderRow, folder);
		}

		foreach (var profile in profiles.GetColumns())
		{
			if (profile.GetIsHidden()) { continue; }

			profileRows[profile.GetIdentifier2()] = profilesGrid.GetRootRows().AddTextRow(profile.GetName());
			profileRows[profile.GetIdentifier2()].Tag = profile;
			profileRows[profile.GetIdentifier2()].SetImageIndex(2);
		}

		profilesGrid.ExpandAll();

		foreach (var row in profileRows.Values)
		{
			// Each profile cell starts as false, never null, because both the cell click toggle
			// and SaveChanges cast it straight to bool.
			row.GetCells()[1].Value = false;

			if (row.Tag != null)
			{
				var profile = row.Tag as ProfileEntry;
				if (profile != null)
				{
					// Each mapped profile starts with a false baseline, and a stored flag below
					// overwrites it.
					originalProfileStates[profile.GetIdentifier2()] = false;
				}
			}
		}

		if (entry != null)
		{
			if (entry.GetParts() != null)
			{
				foreach (var flag in entry.GetParts())
				{
					TreeGridRow row;
					if (profileRows.TryGetValue(flag.GetId(), out row))
					{
						row.GetCells()[1].Value = flag.GetValue();
					}

					// Example: a stored flag for profile 12 with value true checks row 12 and
					// records true as its baseline, so unchecking that row makes HasUnsavedChanges
					// return true.
					originalProfileStates[flag.GetId()] = flag.GetValue();
				}
			}
		}

		profilesGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		profilesGrid.Columns[0].Width = profilesGrid.Columns[0].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		profilesGrid.Columns[1].Width = profilesGrid.Columns[1].Width + 5;

		// On collapse, folder rows go back to the closed icon and both columns are re-fitted to
		// the rows still visible.
		profilesGrid.AddCollapsedHandler
		(
			(o, i) =>
			{
				if (IsFolderRow(i.GetItem()))
				{
					i.GetItem().SetImageIndex(0);
				}

				profilesGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
				profilesGrid.Columns[0].Width = profilesGrid.Columns[0].Width + 5;
				profilesGrid.Columns[1].Width = profilesGrid.Columns[1].Width + 5;
			}
		);
		profilesGrid.AddExpandedHandler(OnProfileRowExpanded);
	}
	/// <summary>
	/// True only for rows whose Tag is a FolderNode. Profile rows and untagged rows return false.
	/// </summary>
	private bool IsFolderRow(TreeGridRow row)
	{
		if (row == null) { return false; }
		if (row.Tag == null) { return false; }
		if (row.Tag is FolderNode) { return true; }
		return false;
	}
	/// <summary>
	/// Expand handler for the profiles grid, registered in LoadProfiles. It re-fits two columns
	/// where the listings grid re-fits three.
	/// </summary>
	private void OnProfileRowExpanded
	(
		object sender,
		ForwardingWrapper args
	)
	{
		// Only folder rows switch to the open-folder icon. Profile rows keep icon 2.
		if (IsFolderRow(args.GetItem()))
		{
			args.GetItem().SetImageIndex(1);
		}

		profilesGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		profilesGrid.Columns[0].Width = profilesGrid.Columns[0].Width + 5;
		profilesGrid.Columns[1].Width = profilesGrid.Columns[1].Width + 5;
	}
	/// <summary>
	/// Listings-grid counterpart of IsFolderRow. It returns true only when the Tag is a GroupNode
	/// and false for null rows, untagged rows and listing rows.
	/// </summary>
	private bool IsGroupRow(TreeGridRow row)
	{
		if (row == null) { return false; }
		if (row.Tag == null) { return false; }
		if (row.Tag is GroupNode) { return true; }
		return false;
	}
	/// <summary>
	/// Shows the closed-folder icon for group rows and re-fits the columns to the rows still
	/// visible.
	/// </summary>
	private void OnListingRowCollapsed
	(
		object sender,
		GridEventArgs args
	)
	{
		if (IsGroupRow(args.GetItem()))
		{
			args.GetItem().SetImageIndex(0);
		}

		listingsGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		listingsGrid.Columns[0].Width = listingsGrid.Columns[0].Width + 5;
		listingsGrid.Columns[1].Width = listingsGrid.Columns[1].Width + 5;
		listingsGrid.Columns[2].Width = listingsGrid.Columns[2].Width + 5;
	}

	/// <summary>
	/// Uses the name as loaded, not the text being edited, so the title stays fixed while the name
	/// is typed.
	/// </summary>
	private string GetEditTitle()
	{
		return string.Format(UiText.EditEntryTitleFormat(), entry.GetFilter());
	}
	/// <summary>
	/// Loads the report tree into its selector and checks the folders and items stored on the
	/// entry. A new entry starts with nothing checked. If the service call fails, the error is
	/// shown and the selector is left empty.
	/// </summary>
	private void LoadReportSelector()
	{
		// The request carries the session's limit and owner id, as every service request in this
		// file does.
		var result = DelegateBridge.ConvertBytePayloadToSchemaTable(new BytePayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		// A nonzero mode from the service means failure. The same convention is used for every
		// service result in this file.
		if (result.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(result.GetDescription());
			return;
		}

		// CheckedFolderIds and CheckedItemIds fall back to empty arrays when there is no entry or
		// the entry's list is null, so the selector always receives an array.
		var options = new ItemSelectorControl.SelectorOptions
		{
			ReportTitle = UiText.ReportsSelectorTitle(),
			SelectionChanged = () =>
			{
				// The selector may raise this while options are being loaded. The isLoading guard
				// keeps that from counting as a change.
				if (!isLoading) { selectionChanged = true; UpdateState(); }
			},
			FolderTextSelector = (e) => ((ReportNode)e).GetName(),
			Folders = result.GetItems(),
			Title = UiText.ReportsSelectorTitle(),
			ItemTextSelector = (e) => ((ItemDetails)e).GetLabel(),
			CheckedFolderIds = entry == null ? (new int[0]) : (entry.GetWeights() ?? (new int[0])),
			CheckedItemIds = entry == null ? (new int[0]) : (entry.GetIndexes() ?? (new int[0])),
			Subtitle = UiText.SelectorSubtitle(),
			Images = reportImages,
			Items = result.GetColumns()
		};
		// Called once, from OnFormLoad through LoadSelectors.
		reportSelector.LoadOptions(options);
	}
	/// <summary>
	/// Rows counterpart of LoadReportSelector, using the rank and offset lists of the entry.
	/// </summary>
	private void LoadRowSelector()
	{
		var result = DelegateBridge.ConvertRecordListRequestToItemSource(new RecordListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if (result.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(result.GetDescription());
			return;
		}

		var options = new ItemSelectorControl.SelectorOptions
		{
			ReportTitle = UiText.RowsSelectorTitle(),
			SelectionChanged = () => { if (!isLoading) { selectionChanged = true; UpdateState(); } },
			FolderTextSelector = (e) => ((TreeNode2)e).GetName(),
			Folders = result.GetItems(),
			Title = UiText.RowsSelectorTitle(),
			ItemTextSelector = (e) => ((ReportRow)e).GetTitle(),
			CheckedFolderIds = entry == null ? (new int[0]) : (entry.GetRanks() ?? (new int[0])),
			CheckedItemIds = entry == null ? (new int[0]) : (entry.GetOffsets() ?? (new int[0])),
			Subtitle = UiText.SelectorSubtitle(),
			Images = rowImages,
			Items = result.GetRows()
		};
		rowSelector.LoadOptions(options);
	}
	/// <summary>
	/// Accounts counterpart of LoadReportSelector, using the key and length lists of the entry.
	/// </summary>
	private void LoadAccountSelector()
	{
		var result = DelegateBridge.ConvertByteBlobRecordToViewSchema(new ByteBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if (result.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(result.GetDescription());
			return;
		}

		// Folders come from GetItems and items from GetViewColumns. The entry's keys mark folders
		// and its lengths mark items.
		var options = new ItemSelectorControl.SelectorOptions
		{
			ReportTitle = UiText.AccountsSelectorTitle(),
			SelectionChanged = () =>
			{
				if (!isLoading) { selectionChanged = true; UpdateState(); }
			},
			FolderTextSelector = (e) => ((NavigationNode)e).GetTitle(),
			Folders = result.GetItems(),
			Title = UiText.AccountsSelectorTitle(),
			ItemTextSelector = (e) => ((AccountChoice)e).GetName(),
			CheckedFolderIds = entry == null ? (new int[0]) : (entry.GetKeys() ?? (new int[0])),
			CheckedItemIds = entry == null ? (new int[0]) : (entry.GetLengths() ?? (new int[0])),
			Subtitle = UiText.SelectorSubtitle(),
			Images = accountImages,
			Items = result.GetViewColumns()
		};
		accountSelector.LoadOptions(options);
	}
	/// <summary>
	/// The previous isLoading value is restored rather than cleared, so a call made during loading
	/// does not end that loading early.
	/// </summary>
	private void LoadSelectors()
	{
		var wasLoading = isLoading;
		isLoading = true;
		// Each loader shows its own error and returns, so a failure in one still lets the other
		// two load.
		LoadReportSelector();
		LoadRowSelector();
		LoadAccountSelector();
		isLoading = wasLoading;
	}
	/// <summary>
	/// Applied on Load. A user without restriction rights loses that tab. Its check boxes still
	/// hold the loaded values, and those values are saved unchanged.
	/// </summary>
	private void ArrangeLayout()
	{
		// Layout is suspended so that the tab removal and the label alignment are applied in one
		// pass.
		SuspendLayout();

		if (!Permissions.CanEditRestrictions())
		{
			restrictionsTab.Hide();
			tabControl.Controls.Remove(restrictionsTab);
		}

		// Without the right, this box is hidden rather than removed. Its loaded value is still
		// compared and saved.
		extraCheckBox3.Visible = Permissions.CanUseExtraOption();

		ControlLayout.AlignRightEdges
		(
			new Control[] { nameLabel, descriptionLabel }
		);

		// Each ControlBinding pairs a label with its combo. AlignLabels aligns the two mode combos
		// as one group and the three access combos as another.
		var firstModeBinding = new ControlBinding();
		firstModeBinding.SetLabel(firstModeLabel);
		firstModeBinding.SetControl(firstModeComboBox);
		var secondModeBinding = new ControlBinding();
		secondModeBinding.SetLabel(secondModeLabel);
		secondModeBinding.SetControl(secondModeComboBox);
		ControlLayout.AlignLabels
		(
			new[] { firstModeBinding, secondModeBinding }
		);

		var accessBinding = new ControlBinding();
		accessBinding.SetLabel(accessLabel);
		accessBinding.SetControl(accessComboBox);
		var secondAccessBinding = new ControlBinding();
		secondAccessBinding.SetLabel(secondAccessLabel);
		secondAccessBinding.SetControl(secondAccessComboBox);
		var nodeModeBinding = new ControlBinding();
		nodeModeBinding.SetLabel(nodeModeLabel);
		nodeModeBinding.SetControl(nodeModeComboBox);
		ControlLayout.AlignLabels
		(
			new[] { accessBinding, secondAccessBinding, nodeModeBinding }
		);

		ResumeLayout();
	}
	/// <summary>
	/// Returns true when any control differs from the loaded entry. The entry must not be null, so
	/// this is only valid in edit mode.
	/// </summary>
	protected bool HasUnsavedChanges()
	{
		if (selectionChanged) { return true; }

		// The first difference found returns true, so the order of the checks changes only which
		// one ends the scan.
		if (nameTextBox.Text != entry.GetFilter()) { return true; }
		if (descriptionTextBox.Text != entry.GetOrderBy()) { return true; }

		if (generalCheckBox.Checked != entry.GetIsDistinct()) { return true; }
		if (rightCheckBox1.Checked != entry.GetIsGrouped()) { return true; }
		if (rightCheckBox5.Checked != entry.GetHasSkip()) { return true; }
		if (rightCheckBox2.Checked != entry.GetHasPaging()) { return true; }
		if (rightCheckBox3.Checked != entry.GetIsTracked()) { return true; }
		if (rightCheckBox4.Checked != entry.GetIsNoLock()) { return true; }

		// These casts assume each combo has a selection. They are filled from the same item lists
		// they are compared against.
		if ((ViewMode)firstModeComboBox.SelectedValue != entry.GetSource()) { return true; }
		if (dataCheckBox1.Checked != entry.GetIsFirst()) { return true; }
		if (dataCheckBox3.Checked != entry.GetIsSafe()) { return true; }

		if ((ViewMode)secondModeComboBox.SelectedValue != entry.GetTarget()) { return true; }
		if (dataCheckBox4.Checked != entry.GetIsAllowed()) { return true; }

		if ((EditMode2)accessComboBox.SelectedValue != entry.GetLeft()) { return true; }

		if ((ViewMode)nodeModeComboBox.SelectedValue != entry.GetCondition()) { return true; }

		if ((EditMode2)secondAccessComboBox.SelectedValue != entry.GetRight()) { return true; }
		if (extraCheckBox1.Checked != entry.GetIsDescending()) { return true; }
		if (dataCheckBox2.Checked != entry.GetIsCached()) { return true; }

		if (restrictionCheckBox1.Checked != entry.GetIsRequired()) { return true; }
		if (restrictionCheckBox2.Checked != entry.GetIsOptional()) { return true; }

		if (restrictionCheckBox3.Checked != entry.GetIsVisible()) { return true; }
		if (restrictionCheckBox4.Checked != entry.GetIsHidden()) { return true; }

		if (restrictionCheckBox5.Checked != entry.GetIsLocked()) { return true; }
		if (restrictionCheckBox6.Checked != entry.GetIsReadOnly()) { return true; }

		if (restrictionCheckBox7.Checked != entry.GetIsWritable()) { return true; }
		if (restrictionCheckBox8.Checked != entry.GetIsNullable()) { return true; }

		if (restrictionCheckBox9.Checked != entry.GetIsSigned()) { return true; }
		if (restrictionCheckBox10.Checked != entry.GetIsBuffered()) { return true; }

		if (restrictionCheckBox11.Checked != entry.GetIsCompressed()) { return true; }
		if (restrictionCheckBox12.Checked != entry.GetIsEncrypted()) { return true; }

		if (restrictionCheckBox13.Checked != entry.GetIsSorted()) { return true; }
		if (restrictionCheckBox14.Checked != entry.GetIsUnique()) { return true; }

		if (restrictionCheckBox15.Checked != entry.GetIsIndexed()) { return true; }
		if (rightCheckBox6.Checked != entry.GetIsPartial()) { return true; }

		if (restrictionCheckBox16.Checked != entry.GetIsDeferred()) { return true; }
		if (restrictionCheckBox17.Checked != entry.GetIsExpanded()) { return true; }

		if (rightCheckBox7.Checked != entry.GetIsExplicit()) { return true; }
		if (extraCheckBox3.Checked != entry.GetIsImplicit()) { return true; }

		if (extraCheckBox2.Checked != entry.GetIsCollapsed()) { return true; }

		// The box is compared by whether the stored root is ViewMode.Edit, as the constructor set
		// it. Example: a stored ViewMode.View loads unchecked and counts as unchanged while the
		// box stays unchecked.
		if (editModeCheckBox.Checked)
		{
			if (entry.GetRoot() != ViewMode.Edit) { return true; }
		}
		else if (!editModeCheckBox.Checked)
		{
			if (entry.GetRoot() == ViewMode.Edit) { return true; }
		}

		// Cells that are null or DBNull are skipped, and so are listings without a baseline.
		// Neither can register as a change.
		foreach (var listingId in listingRows.Keys)
		{
			var row = listingRows[listingId];

			if (row.GetCells()[1].Value != null && row.GetCells()[1].Value != DBNull.Value)
			{
				// Example: a baseline of View with the cell now at Edit returns true. Setting the
				// cell back to View removes the difference again.
				var currentFirst = (EditMode2)row.GetCells()[1].Value;
				var originalFirst = EditMode2.None;
				if (originalFirstAccess.TryGetValue(listingId, out originalFirst)) { if (originalFirst != currentFirst) { return true; } }
			}

			if (row.GetCells()[2].Value != null && row.GetCells()[2].Value != DBNull.Value)
			{
				var currentSecond = (EditMode2)row.GetCells()[2].Value;
				var originalSecond = EditMode2.None;
				if (originalSecondAccess.TryGetValue(listingId, out originalSecond)) { if (originalSecond != currentSecond) { return true; } }
			}
		}

		// Same comparison for profiles: a row counts as changed only when its cell holds a bool
		// that differs from its baseline.
		foreach (var profileId in profileRows.Keys)
		{
			var row = profileRows[profileId];
			bool currentState;

			if (row.GetCells()[1].Value != null && row.GetCells()[1].Value != DBNull.Value)
			{
				currentState = (bool)row.GetCells()[1].Value;
				bool originalState = false;
				if (originalProfileStates.TryGetValue(profileId, out originalState)) { if (originalState != currentState) { return true; } }
			}
		}

		// No control, selection, listing cell or profile cell differs from the loaded state.
		return false;
	}
	/// <summary>
	/// Only edit mode tracks changes. In new mode the title and save button are left as the
	/// constructor set them.
	/// </summary>
	private void UpdateState()
	{
		if (isLoading) { return; }

		if (mode == EditMode.Edit)
		{
			// Example: ticking a box marks the title and enables Save, and unticking it restores
			// both, because the comparison is against the loaded values. Selector changes are the
			// exception and stay counted until a save.
			if (HasUnsavedChanges())
			{
				Text = GetEditTitle() + UiText.UnsavedMarker();

				saveButton.Enabled = true;
			}
			else
			{
				Text = GetEditTitle();

				saveButton.Enabled = false;
			}
		}
	}
	/// <summary>
	/// Runs once when the form loads. It fills the selector image lists in folder, open folder and
	/// item order, loads the three selectors, focuses the name box and applies the permission-based
	/// layout.
	/// </summary>
	private void OnFormLoad(object sender, EventArgs args)
	{
		// The image lists must be filled before LoadSelectors, because each selector takes its
		// image list in its options.
		reportImages.Images.Add(ImageResources.GetFolderImage());
		reportImages.Images.Add(ImageResources.GetOpenFolderImage());
		reportImages.Images.Add(ImageResources.GetReportImage());

		accountImages.Images.Add(ImageResources.GetFolderImage());
		accountImages.Images.Add(ImageResources.GetOpenFolderImage());
		accountImages.Images.Add(ImageResources.GetAccountImage());

		rowImages.Images.Add(ImageResources.GetFolderImage());
		rowImages.Images.Add(ImageResources.GetOpenFolderImage());
		rowImages.Images.Add(ImageResources.GetRowImage());

		LoadSelectors();

		ActiveControl = nameTextBox;

		ArrangeLayout();
	}
	/// <summary>
	/// Clears any earlier error first, so a corrected name removes the error marker.
	/// </summary>
	private bool ValidateName()
	{
		errorProvider.SetError(nameTextBox, null);

		// Only a null or empty name is rejected. A name made of spaces passes.
		if (string.IsNullOrEmpty(nameTextBox.Text))
		{
			errorProvider.SetError(nameTextBox, UiText.NameRequired());

			AppContext.ShowErrorAt(nameTextBox, UiText.NameRequired());

			return false;
		}

		return true;
	}
	/// <summary>
	/// The &amp;= operator runs every check even after one fails, so all errors are shown together.
	/// The password box is told whether the earlier checks passed.
	/// </summary>
	private bool ValidateInput()
	{
		var isValid = true;

		// Example: with an empty name, isValid becomes false and ValidatePasswords is still
		// called, with false.
		isValid &= ValidateName();
		// Edit mode has no password field. Passwords are changed there through
		// OnChangePasswordClick.
		if (mode == EditMode.Create) { isValid &= passwordBox.ValidatePasswords(isValid); }

		return isValid;
	}

	/// <summary>
	/// Validates, gathers the grid values and selections, and creates or updates the entry. Returns
	/// false and leaves the dialog open on any failure.
	/// </summary>
	protected bool SaveChanges()
	{
		// Nothing is sent when validation fails. ValidateInput has already shown the messages.
		if (!ValidateInput()) { return false; }

		// One SlotRange for each visible listing. The cell casts depend on LoadListings having
		// filled every cell.
		var sections = new SlotRange[listingRows.Count];
		{
			// Entries follow the key order of listingRows. Each listing number appears once,
			// because the number is the key.
			var index = 0;
			foreach (var listingId in listingRows.Keys)
			{
				// Example: listing 7 with cells View and None becomes a SlotRange of 7, View and
				// None.
				sections[index] = new SlotRange(listingId, (EditMode2)listingRows[listingId].GetCells()[1].Value, (EditMode2)listingRows[listingId].GetCells()[2].Value);
				index++;
			}
		}

		// One FlagRecord for each mapped profile, built from its bool cell in the same way.
		var blocks = new FlagRecord[profileRows.Count];
		{
			var blockIndex = 0;
			foreach (var profileId in profileRows.Keys)
			{
				blocks[blockIndex] = new FlagRecord(profileId, (bool)profileRows[profileId].GetCells()[1].Value);
				blockIndex++;
			}
		}

		var reportSelection = reportSelector.GetSelection();
		var rowSelection = rowSelector.GetSelection();
		var accountSelection = accountSelector.GetSelection();

		if (mode == EditMode.Create)
		{
			// The arguments are positional and must follow the PageDocument constructor. The
			// literal false sits where the edit path passes entry.GetIsLast(), and the three item
			// id lists come before the three folder id lists.
			var document = new PageDocument
			(
				AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(),
				nameTextBox.Text,
				descriptionTextBox.Text,
				passwordBox.GetPasswordHash(),
				generalCheckBox.Checked,
				rightCheckBox1.Checked,
				rightCheckBox5.Checked,
				rightCheckBox2.Checked,
				rightCheckBox3.Checked,
				rightCheckBox4.Checked,
				(ViewMode)firstModeComboBox.SelectedValue,
				dataCheckBox1.Checked,
				(ViewMode)secondModeComboBox.SelectedValue,
				false,
				(EditMode2)accessComboBox.SelectedValue,
				(ViewMode)nodeModeComboBox.SelectedValue,
				(EditMode2)secondAccessComboBox.SelectedValue,
				extraCheckBox1.Checked,
				dataCheckBox2.Checked,
				dataCheckBox3.Checked,
				editModeCheckBox.Checked ? ViewMode.Edit : ViewMode.Node,
				dataCheckBox4.Checked,
				restrictionCheckBox1.Checked,
				restrictionCheckBox2.Checked,
				restrictionCheckBox3.Checked,
				restrictionCheckBox4.Checked,
				restrictionCheckBox5.Checked,
				restrictionCheckBox6.Checked,
				restrictionCheckBox7.Checked,
				restrictionCheckBox8.Checked,
				restrictionCheckBox9.Checked,
				restrictionCheckBox10.Checked,
				restrictionCheckBox11.Checked,
				restrictionCheckBox12.Checked,
				restrictionCheckBox13.Checked,
				restrictionCheckBox14.Checked,
				restrictionCheckBox15.Checked,
				rightCheckBox6.Checked,
				restrictionCheckBox16.Checked,
				restrictionCheckBox17.Checked,
				extraCheckBox2.Checked,
				rightCheckBox7.Checked,
				extraCheckBox3.Checked,
				reportSelection.SelectedItemIds,
				rowSelection.SelectedItemIds,
				accountSelection.SelectedItemIds,
				reportSelection.SelectedFolderIds,
				rowSelection.SelectedFolderIds,
				accountSelection.SelectedFolderIds
			);
			document.SetSections(sections);
			document.SetBlocks(blocks);

			// On failure resultId stays at -1 and the dialog stays open with the error shown.
			var created = DelegateBridge.ConvertPageDocumentToLinkRecord(document);
			if (created.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(created.GetDescription());
				return false;
			}

			// The id of the created entry, returned to ShowCreateDialog or ShowCreateFromSource.
			resultId = created.GetLink().GetLevel();

			// The selections just sent are now the saved state, so the selector flag is reset.
			selectionChanged = false;

			return true;
		}
		else if (mode == EditMode.Edit)
		{
			// Same argument order as the PageDocument call, except that the entry id follows the
			// session values, no password hash is sent, and the stored GetIsLast value takes the
			// place of the literal false.
			var data = new CatalogItemData
			(
				AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(),
				entry.GetLimit(),
				nameTextBox.Text,
				descriptionTextBox.Text,
				generalCheckBox.Checked,
				rightCheckBox1.Checked,
				rightCheckBox5.Checked,
				rightCheckBox2.Checked,
				rightCheckBox3.Checked,
				rightCheckBox4.Checked,
				(ViewMode)firstModeComboBox.SelectedValue,
				dataCheckBox1.Checked,
				(ViewMode)secondModeComboBox.SelectedValue,
				entry.GetIsLast(),
				(EditMode2)accessComboBox.SelectedValue,
				(ViewMode)nodeModeComboBox.SelectedValue,
				(EditMode2)secondAccessComboBox.SelectedValue,
				extraCheckBox1.Checked,
				dataCheckBox2.Checked,
				dataCheckBox3.Checked,
				editModeCheckBox.Checked ? ViewMode.Edit : ViewMode.Node,
				dataCheckBox4.Checked,
				restrictionCheckBox1.Checked,
				restrictionCheckBox2.Checked,
				restrictionCheckBox3.Checked,
				restrictionCheckBox4.Checked,
				restrictionCheckBox5.Checked,
				restrictionCheckBox6.Checked,
				restrictionCheckBox7.Checked,
				restrictionCheckBox8.Checked,
				restrictionCheckBox9.Checked,
				restrictionCheckBox10.Checked,
				restrictionCheckBox11.Checked,
				restrictionCheckBox12.Checked,
				restrictionCheckBox13.Checked,
				restrictionCheckBox14.Checked,
				restrictionCheckBox15.Checked,
				rightCheckBox6.Checked,
				restrictionCheckBox16.Checked,
				restrictionCheckBox17.Checked,
				extraCheckBox2.Checked,
				rightCheckBox7.Checked,
				extraCheckBox3.Checked,
				reportSelection.SelectedItemIds,
				rowSelection.SelectedItemIds,
				accountSelection.SelectedItemIds,
				reportSelection.SelectedFolderIds,
				rowSelection.SelectedFolderIds,
				accountSelection.SelectedFolderIds
			);
			data.SetItems(sections);
			data.SetRules(blocks);

			var updated = DelegateBridge.ConvertCatalogItemDataToTaggedPayload(data);
			if (updated.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(updated.GetDescription());
				return false;
			}

			// Edit mode returns the id the dialog was opened with.
			resultId = entry.GetLimit();

			selectionChanged = false;

			// When the signed-in user has edited their own entry, the new rights take effect only
			// after logging in again, so a relogin is offered. Declining still counts as a
			// successful save.
			if (entry.GetLimit() == AppContext.GetSession().GetLimit())
			{
				if (AppContext.AskYesNo(UiText.ReloginQuestion()) != DialogResult.Yes) { return true; }
				AppContext.GetMainWindow().Reconnect();
			}

			return true;
		}

		// Reached only for a mode other than Create and Edit.
		return false;
	}

	/// <summary>
	/// Loads listings and profiles, then shows an empty new-entry dialog. Returns true and the new
	/// id only when it closes with OK. On a load failure it shows the error, returns false and
	/// leaves createdId at -1.
	/// </summary>
	public static bool ShowCreateDialog
	(
		out int createdId
	)
	{
		// Assigned first because an out parameter must be set on every return path. The value -1
		// matches resultId before any save.
		createdId = -1;

		// Listings and profiles are fetched before the dialog exists, so a load failure never
		// shows a half-filled dialog.
		var listings = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if (listings.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(listings.GetDescription());
			return false;
		}

		var profiles = DelegateBridge.ConvertFlaggedRecord2ToTableDefinition(new FlaggedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if (profiles.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(profiles.GetDescription());
			return false;
		}

		// The using block disposes the dialog after ShowDialog returns, and resultId is read
		// inside it before that.
		using (var dialog = new ShareDialog(null, EditMode.Create, listings, profiles))
		{
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				createdId = dialog.resultId;

				return true;
			}
		}

		return false;

	}
	/// <summary>
	/// Same as ShowCreateDialog, but the fields are pre-filled from source.
	/// </summary>
	public static bool ShowCreateFromSource
	(
		ExportOptions source,
		out int createdId
	)
	{
		createdId = -1;

		var listings = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if (listings.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(listings.GetDescription());
			return false;
		}

		var profiles = DelegateBridge.ConvertFlaggedRecord2ToTableDefinition(new FlaggedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if (profiles.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(profiles.GetDescription());
			return false;
		}

		using (var dialog = new ShareDialog(source, listings, profiles))
		{
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				createdId = dialog.resultId;

				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Checks the entry out, loads the trees and shows the dialog in edit mode. The checkout is
	/// released in OnFormClosed once the dialog has been shown.
	/// </summary>
	public static bool ShowEditDialogById
	(
		int entryId
	)
	{
		// The checkout comes first, and its result also carries the entry that the dialog edits.
		var checkOut = DelegateBridge.ConvertCounterRecordToCheckOutResult(new CounterRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), entryId));
		if (checkOut.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(checkOut.GetDescription());
			return false;
		}

		var listings = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if (listings.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(listings.GetDescription());
			return false;
		}

		var profiles = DelegateBridge.ConvertFlaggedRecord2ToTableDefinition(new FlaggedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if (profiles.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(profiles.GetDescription());
			return false;
		}

		using (var dialog = new ShareDialog(checkOut.GetEntry(), EditMode.Edit, listings, profiles))
		{
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// OK is returned only after a save, made either from the Save button or from Yes
				// in the closing prompt.
				return true;
			}
		}

		return false;
	}

	#endregion
	#region Event Handler

	/// <summary>
	/// Save button handler. On failure the dialog stays open with the errors already shown.
	/// </summary>
	private void OnSaveClick
	(
		object sender,
		EventArgs args
	)
	{
		if (SaveChanges())
		{
			// Set before Close so that OnFormClosing does not prompt about changes that were just
			// saved.
			isSaved = true;

			// OK is the result that ShowCreateDialog, ShowCreateFromSource and ShowEditDialogById
			// test for.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
	/// <summary>
	/// Wired to rightCheckBox1.CheckedChanged. It only refreshes the change state.
	/// </summary>
	private void OnRightCheckBox1Changed
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	/// <summary>
	/// Wired to rightCheckBox3.CheckedChanged.
	/// </summary>
	private void OnRightCheckBox3Changed
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	private void OnOptionChanged
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	/// <summary>
	/// In edit mode with unsaved changes, asks whether to save. Cancel keeps the dialog open. Yes
	/// saves, and the dialog stays open if the save fails or closes with OK, as Save does. No closes
	/// and discards the changes.
	/// </summary>
	private void OnFormClosing
	(
		object sender,
		FormClosingEventArgs args
	)
	{
		// Create mode never prompts, so a new entry closes without asking, whatever was entered.
		if (mode == EditMode.Create) { return; }

		if (isSaved) { return; }
		if (!HasUnsavedChanges()) { return; }

		var answer = AppContext.AskYesNoCancel(UiText.SaveChangesQuestion());
		if (answer == DialogResult.Cancel)
		{
			// Cancelling the close keeps the dialog and its edits.
			args.Cancel = true;
			return;
		}

		if (answer == DialogResult.Yes)
		{
			if (!SaveChanges())
			{
				args.Cancel = true;
				return;
			}
			isSaved = true;
			// OK makes the Show method return true even when the close began from the Cancel
			// button or the window's close box.
			DialogResult = DialogResult.OK;
		}
	}
	/// <summary>
	/// Wired to accessComboBox.SelectedIndexChanged.
	/// </summary>
	private void OnAccessChanged
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	/// <summary>
	/// Changes the password at once through the service, apart from the main Save. If the entry
	/// belongs to the signed-in user, the session's stored password data is also updated, so later
	/// calls keep working.
	/// </summary>
	private void OnChangePasswordClick
	(
		object sender,
		EventArgs args
	)
	{
		// The password dialog receives the stored name, not the text being edited.
		var passwordData = ContentEditDialog.Edit(entry.GetFilter());
		// A null result means the user cancelled the password dialog.
		if (passwordData == null) { return; }

		// The new password data is sent at once with the entry id. Cancelling the main dialog
		// afterwards does not undo this change.
		var result = DelegateBridge.ConvertBlobRecord4ToBinaryPayloadEntry(new BlobRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), entry.GetLimit(), passwordData));
		if (result.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(result.GetDescription());
			return;
		}

		if (entry.GetLimit() == AppContext.GetSession().GetLimit())
		{
			AppContext.GetSession().SetPasswordData(passwordData);
		}

		AppContext.ShowInfo(UiText.PasswordChanged());
	}
	/// <summary>
	/// The grid reuses its combo editor across cells, so one subscription covers every access cell.
	/// </summary>
	private void OnEditingControlShowing
	(
		object sender,
		DataGridViewEditingControlShowingEventArgs args
	)
	{
		if (comboHandlerAttached) { return; }

		((ComboBox)args.Control).SelectedIndexChanged += OnAccessCellChanged;
		// Set after subscribing, so later editor showings leave the handler attached once.
		comboHandlerAttached = true;
	}
	private void OnAccessCellChanged
	(
		object sender,
		EventArgs args
	)
	{
		// Commits the choice as soon as it is picked. Without this, the cell keeps its old value
		// until the editor closes, and UpdateState would read it.
		listingsGrid.NotifyCurrentCellDirty(true);
		listingsGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);

		// UpdateState now reads the committed cell value.
		UpdateState();
	}
	/// <summary>
	/// The grid edits only programmatically. A click on an access column of a listing row starts
	/// the edit and opens the drop-down, so one click is enough. Group rows cannot be edited.
	/// </summary>
	private void OnListingCellClick
	(
		object sender,
		DataGridViewCellEventArgs args
	)
	{
		if (args.ColumnIndex == 1 || args.ColumnIndex == 2)
		{
			// Header clicks have a RowIndex of -1 and are ignored.
			if (args.RowIndex >= 0)
			{
				var tag = listingsGrid.GetRows()[args.RowIndex].Tag;

				if (tag != null)
				{
					// Group rows carry a GroupNode tag and are not editable.
					if (tag is Listing)
					{
						listingsGrid.BeginEdit(true);

						// EditingControl is null if the edit did not start, so the drop-down opens
						// only when it did.
						if (listingsGrid.EditingControl != null)
						{
							((ComboBox)listingsGrid.EditingControl).DroppedDown = true;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Releases the checkout taken in ShowEditDialogById. This runs however the dialog was closed,
	/// whether by save, cancel or discarding changes.
	/// </summary>
	private void OnFormClosed
	(
		object sender,
		FormClosedEventArgs args
	)
	{
		// Only the edit path took a checkout, so only it sends a release.
		if (mode == EditMode.Edit)
		{
			if (entry != null)
			{
				// The release request carries the session values and the id from the entry's
				// GetLimit.
				DelegateBridge.ConvertCounterRecordToKeyedTextEntry(new CounterRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), entry.GetLimit()));
			}
		}
	}

	/// <summary>
	/// Wired to dataCheckBox3.CheckedChanged.
	/// </summary>
	private void OnDataCheckBox3Changed
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	private void OnSettingChanged
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	/// <summary>
	/// Listings toolbar Expand all button. Ctrl with one of the two key values in OnListingsKeyDown
	/// does the same.
	/// </summary>
	private void OnExpandAllClick
	(
		object sender,
		EventArgs args
	)
	{
		listingsGrid.ExpandAll();
	}
	/// <summary>
	/// Opens the find tool on the listings grid, as Ctrl+F does.
	/// </summary>
	private void OnFindClick
	(
		object sender,
		EventArgs args
	)
	{
		GridFinder.Show(listingsGrid);
	}
	/// <summary>
	/// A new entry uses the name as typed. An existing entry uses its stored name.
	/// </summary>
	private string GetListingsTitle()
	{
		if (entry == null)
		{
			return string.Format(UiText.ListingsPrintTitleFormat(), nameTextBox.Text);
		}
		else
		{
			return string.Format(UiText.ListingsPrintTitleFormat(), entry.GetFilter());
		}
	}
	/// <summary>
	/// Profiles counterpart of GetListingsTitle: the typed name for a new entry and the stored name
	/// when editing.
	/// </summary>
	private string GetProfilesTitle()
	{
		if (entry == null)
		{
			return string.Format(UiText.ProfilesPrintTitleFormat(), nameTextBox.Text);
		}
		else
		{
			return string.Format(UiText.ProfilesPrintTitleFormat(), entry.GetFilter());
		}
	}
	/// <summary>
	/// Copies the listings grid under the GetListingsTitle heading, as Ctrl+X does.
	/// </summary>
	private void OnCopyClick
	(
		object sender,
		EventArgs args
	)
	{
		ClipboardHelper.CopyGrid(listingsGrid, GetListingsTitle());
	}
	/// <summary>
	/// Button part of the print split button. Its drop-down item opens a preview instead.
	/// </summary>
	private void OnPrintClick
	(
		object sender,
		EventArgs args
	)
	{
		AppContext.PrintGrid(listingsGrid, GetListingsTitle());
	}
	/// <summary>
	/// Profiles toolbar Expand all button.
	/// </summary>
	private void OnProfilesExpandAllClick
	(
		object sender,
		EventArgs args
	)
	{
		profilesGrid.ExpandAll();
	}
	/// <summary>
	/// Opens the find tool on the profiles grid.
	/// </summary>
	private void OnProfilesFindClick
	(
		object sender,
		EventArgs args
	)
	{
		GridFinder.Show(profilesGrid);
	}
	/// <summary>
	/// Prints the profiles grid under the GetProfilesTitle heading.
	/// </summary>
	private void OnProfilesPrintClick
	(
		object sender,
		EventArgs args
	)
	{
		AppContext.PrintGrid(profilesGrid, GetProfilesTitle());
	}
	/// <summary>
	/// Ctrl shortcuts on the listings grid: F find, P print, X copy, and two key values that expand
	/// or collapse all rows.
	/// </summary>
	private void OnListingsKeyDown
	(
		object sender,
		KeyEventArgs args
	)
	{
		// Only key presses with Ctrl held do anything. Each shortcut is tested on its own.
		if (args.Control)
		{
			if (args.KeyCode == Keys.F) { GridFinder.Show(listingsGrid); }
		}

		if (args.Control)
		{
			if (args.KeyCode == Keys.P) { AppContext.PrintGrid(listingsGrid, GetListingsTitle()); }
		}

		if (args.Control)
		{
			if (args.KeyCode == Keys.X) { ClipboardHelper.CopyGrid(listingsGrid, GetListingsTitle()); }
		}

		if (args.Control)
		{
			if (args.KeyValue == 187) { listingsGrid.ExpandAll(); }
		}

		if (args.Control)
		{
			if (args.KeyValue == 189) { listingsGrid.CollapseAll(); }
		}
	}
	private void OnRestrictionChanged
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	/// <summary>
	/// Wired to restrictionCheckBox8. Boxes 10 and 13 have their own handlers below, and the other
	/// restriction boxes use inline lambdas. All of them call UpdateState.
	/// </summary>
	private void OnRestrictionCheckBox8Changed
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	private void OnRestrictionCheckBox10Changed
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}
	private void OnRestrictionCheckBox13Changed
	(
		object sender,
		EventArgs args
	)
	{
		UpdateState();
	}

	#endregion

	#region Dispose

	/// <summary>
	/// Disposes the designer container, which owns the image lists and the error provider.
	/// </summary>
	protected override void Dispose
	(
		bool disposing
	)
	{
		// base.Dispose then disposes the form's child controls.
		if (disposing) { if (components != null) { components.Dispose(); } }
		base.Dispose(disposing);
	}

	#endregion

	#region InitializeComponent

	/// <summary>
	/// Passed to the ImageList and ErrorProvider constructors, so Dispose can release them
	/// together.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private TableLayoutPanel mainLayout;
	private Panel buttonPanel;
	private Button saveButton;
	private Button cancelButton;
	private TableLayoutPanel generalLayout;
	private Panel nameLabelPanel;
	private Label nameLabel;
	private Panel descriptionLabelPanel;
	private Label descriptionLabel;
	private Panel nameTextPanel;
	private TextBox nameTextBox;
	private Panel descriptionTextPanel;
	private TextBox descriptionTextBox;
	private Panel passwordPanel;
	private Panel changePasswordPanel;
	private Button changePasswordButton;
	private GroupBox passwordGroupBox;
	/// <summary>
	/// Used only for a new entry: ValidateInput calls ValidatePasswords, and the PageDocument takes
	/// GetPasswordHash.
	/// </summary>
	private PasswordConfirmBox passwordBox;
	private TabControl tabControl;
	private TabPage generalTab;
	private TabPage rightsTab;
	/// <summary>
	/// Shows the name error set by ValidateName. Its container is the form.
	/// </summary>
	private ErrorProvider errorProvider;
	private CheckBox generalCheckBox;
	private CheckBox rightCheckBox1;
	private CheckBox rightCheckBox2;
	private CheckBox rightCheckBox3;
	private CheckBox rightCheckBox4;
	private GroupBox dataGroupBox;
	private GroupBox rightsGroupBox;
	private CheckBox dataCheckBox1;
	/// <summary>
	/// Bound to an AccessLevelItem list, so its SelectedValue is an EditMode2.
	/// </summary>
	private ComboBox accessComboBox;
	private Label accessLabel;
	private Label nodeModeLabel;
	/// <summary>
	/// Bound to a NodeAccessItem list, so its SelectedValue is a ViewMode.
	/// </summary>
	private ComboBox nodeModeComboBox;
	private TabPage listingsTab;
	private ImageList listingImages;
	private Label secondModeLabel;
	private Label firstModeLabel;
	private ComboBox secondModeComboBox;
	private ComboBox firstModeComboBox;
	private ComboBox secondAccessComboBox;
	private Label secondAccessLabel;
	private CheckBox rightCheckBox5;
	private CheckBox extraCheckBox1;
	private CheckBox dataCheckBox2;
	private CheckBox dataCheckBox3;
	/// <summary>
	/// Three columns: name (0), first access (1) and second access (2). Code indexes cells by these
	/// positions.
	/// </summary>
	private RecordGrid listingsGrid;
	private NameColumn listingNameColumn;
	private ComboBoxColumn firstAccessColumn;
	private ComboBoxColumn secondAccessColumn;
	private NameColumn profileNameColumn;
	/// <summary>
	/// Cell 1 of each profile row. It holds a bool that the grid's click handler toggles.
	/// </summary>
	private CheckColumn profileEnabledColumn;
	private ToolStrip listingsToolStrip;
	private ToolStripButton expandAllButton;
	private ToolStripButton collapseAllButton;
	private ToolStripButton findButton;
	private ToolStripButton copyButton;
	private ToolStripSplitButton printButton;
	private ToolStripMenuItem printPreviewMenuItem;
	private RecordGrid profilesGrid;
	private ToolStrip profilesToolStrip;
	private ToolStripButton profilesExpandAllButton;
	private ToolStripButton profilesCollapseAllButton;
	private ToolStripButton profilesFindButton;
	private ToolStripButton profilesCopyButton;
	private ToolStripSplitButton profilesPrintButton;
	private ToolStripMenuItem profilesPrintPreviewMenuItem;
	private ImageList profileImages;
	private TabPage profilesTab;
	private CheckBox editModeCheckBox;
	private CheckBox dataCheckBox4;
	private TabPage restrictionsTab;
	private CheckBox restrictionCheckBox1;
	private CheckBox restrictionCheckBox5;
	private CheckBox restrictionCheckBox4;
	private CheckBox restrictionCheckBox3;
	private CheckBox restrictionCheckBox2;
	private CheckBox restrictionCheckBox9;
	private CheckBox restrictionCheckBox8;
	private CheckBox restrictionCheckBox7;
	private CheckBox restrictionCheckBox6;
	private CheckBox restrictionCheckBox11;
	private CheckBox restrictionCheckBox10;
	private CheckBox restrictionCheckBox13;
	private CheckBox restrictionCheckBox12;
	private CheckBox restrictionCheckBox15;
	private CheckBox restrictionCheckBox14;
	private CheckBox rightCheckBox6;
	private CheckBox restrictionCheckBox17;
	private CheckBox restrictionCheckBox16;
	private CheckBox extraCheckBox2;
	private CheckBox rightCheckBox7;
	private CheckBox extraCheckBox3;
	private TabPage reportsTab;
	private TableLayoutPanel reportsLayout;
	/// <summary>
	/// Filled on Load by LoadReportSelector. Its selection goes into SaveChanges.
	/// </summary>
	private ItemSelectorControl reportSelector;
	private Panel reportsInfoPanel;
	private TextBox reportsInfoTextBox;
	/// <summary>
	/// Filled in OnFormLoad before the report selector receives it in its options.
	/// </summary>
	private ImageList reportImages;
	private TabPage rowsTab;
	private TableLayoutPanel rowsLayout;
	private Panel rowsInfoPanel;
	private Panel rowsInfoInnerPanel;
	private TextBox rowsInfoTextBox;
	private ItemSelectorControl rowSelector;
	private TabPage accountsTab;
	private TableLayoutPanel accountsLayout;
	private Panel accountsInfoPanel;
	private TextBox accountsInfoTextBox;
	private ItemSelectorControl accountSelector;
	/// <summary>
	/// Filled in OnFormLoad for the row selector.
	/// </summary>
	private ImageList rowImages;
	/// <summary>
	/// Filled in OnFormLoad for the account selector.
	/// </summary>
	private ImageList accountImages;

	/// <summary>
	/// Creates and lays out every control, sets the fixed designer sizes and wires the handlers
	/// that call UpdateState. The constructors call it before loading any data and then overwrite
	/// designer values such as the title and button text in edit mode. The Cancel button sets
	/// DialogResult.Cancel and closes, so its close still goes through OnFormClosing.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(ShareDialog));
		mainLayout = new TableLayoutPanel();
		buttonPanel = new Panel();
		saveButton = new Button();
		cancelButton = new Button();
		tabControl = new TabControl();
		generalTab = new TabPage();
		generalLayout = new TableLayoutPanel();
		nameLabelPanel = new Panel();
		nameLabel = new Label();
		descriptionLabelPanel = new Panel();
		descriptionLabel = new Label();
		nameTextPanel = new Panel();
		nameTextBox = new TextBox();
		descriptionTextPanel = new Panel();
		descriptionTextBox = new TextBox();
		passwordPanel = new Panel();
		changePasswordPanel = new Panel();
		changePasswordButton = new Button();
		passwordGroupBox = new GroupBox();
		passwordBox = new PasswordConfirmBox();
		rightsTab = new TabPage();
		extraCheckBox3 = new CheckBox();
		extraCheckBox2 = new CheckBox();
		editModeCheckBox = new CheckBox();
		extraCheckBox1 = new CheckBox();
		secondAccessComboBox = new ComboBox();
		secondAccessLabel = new Label();
		nodeModeComboBox = new ComboBox();
		nodeModeLabel = new Label();
		accessComboBox = new ComboBox();
		accessLabel = new Label();
		dataGroupBox = new GroupBox();
		dataCheckBox4 = new CheckBox();
		dataCheckBox3 = new CheckBox();
		dataCheckBox2 = new CheckBox();
		secondModeComboBox = new ComboBox();
		firstModeComboBox = new ComboBox();
		secondModeLabel = new Label();
		firstModeLabel = new Label();
		dataCheckBox1 = new CheckBox();
		rightsGroupBox = new GroupBox();
		rightCheckBox7 = new CheckBox();
		rightCheckBox6 = new CheckBox();
		rightCheckBox5 = new CheckBox();
		rightCheckBox3 = new CheckBox();
		rightCheckBox4 = new CheckBox();
		rightCheckBox1 = new CheckBox();
		rightCheckBox2 = new CheckBox();
		generalCheckBox = new CheckBox();
		listingsTab = new TabPage();
		listingsGrid = new RecordGrid();
		listingNameColumn = new NameColumn();
		firstAccessColumn = new ComboBoxColumn();
		secondAccessColumn = new ComboBoxColumn();
		listingImages = new ImageList(components);
		listingsToolStrip = new ToolStrip();
		expandAllButton = new ToolStripButton();
		collapseAllButton = new ToolStripButton();
		findButton = new ToolStripButton();
		copyButton = new ToolStripButton();
		printButton = new ToolStripSplitButton();
		printPreviewMenuItem = new ToolStripMenuItem();
		profilesTab = new TabPage();
		profilesGrid = new RecordGrid();
		profileNameColumn = new NameColumn();
		profileEnabledColumn = new CheckColumn();
		profileImages = new ImageList(components);
		profilesToolStrip = new ToolStrip();
		profilesExpandAllButton = new ToolStripButton();
		profilesCollapseAllButton = new ToolStripButton();
		profilesFindButton = new ToolStripButton();
		profilesCopyButton = new ToolStripButton();
		profilesPrintButton = new ToolStripSplitButton();
		profilesPrintPreviewMenuItem = new ToolStripMenuItem();
		restrictionsTab = new TabPage();
		restrictionCheckBox17 = new CheckBox();
		restrictionCheckBox16 = new CheckBox();
		restrictionCheckBox15 = new CheckBox();
		restrictionCheckBox14 = new CheckBox();
		restrictionCheckBox13 = new CheckBox();
		restrictionCheckBox12 = new CheckBox();
		restrictionCheckBox11 = new CheckBox();
		restrictionCheckBox10 = new CheckBox();
		restrictionCheckBox9 = new CheckBox();
		restrictionCheckBox8 = new CheckBox();
		restrictionCheckBox7 = new CheckBox();
		restrictionCheckBox6 = new CheckBox();
		restrictionCheckBox5 = new CheckBox();
		restrictionCheckBox4 = new CheckBox();
		restrictionCheckBox3 = new CheckBox();
		restrictionCheckBox2 = new CheckBox();
		restrictionCheckBox1 = new CheckBox();
		reportsTab = new TabPage();
		reportsLayout = new TableLayoutPanel();
		reportSelector = new ItemSelectorControl();
		reportsInfoPanel = new Panel();
		reportsInfoTextBox = new TextBox();
		rowsTab = new TabPage();
		rowsLayout = new TableLayoutPanel();
		rowsInfoPanel = new Panel();
		rowsInfoInnerPanel = new Panel();
		rowsInfoTextBox = new TextBox();
		rowSelector = new ItemSelectorControl();
		accountsTab = new TabPage();
		accountsLayout = new TableLayoutPanel();
		accountsInfoPanel = new Panel();
		accountsInfoTextBox = new TextBox();
		accountSelector = new ItemSelectorControl();
		errorProvider = new ErrorProvider(components);
		reportImages = new ImageList(components);
		rowImages = new ImageList(components);
		accountImages = new ImageList(components);
		mainLayout.SuspendLayout();
		buttonPanel.SuspendLayout();
		tabControl.SuspendLayout();
		generalTab.SuspendLayout();
		generalLayout.SuspendLayout();
		nameLabelPanel.SuspendLayout();
		descriptionLabelPanel.SuspendLayout();
		nameTextPanel.SuspendLayout();
		descriptionTextPanel.SuspendLayout();
		passwordPanel.SuspendLayout();
		changePasswordPanel.SuspendLayout();
		passwordGroupBox.SuspendLayout();
		rightsTab.SuspendLayout();
		dataGroupBox.SuspendLayout();
		rightsGroupBox.SuspendLayout();
		listingsTab.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(listingsGrid)).BeginInit();
		listingsToolStrip.SuspendLayout();
		profilesTab.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(profilesGrid)).BeginInit();
		profilesToolStrip.SuspendLayout();
		restrictionsTab.SuspendLayout();
		reportsTab.SuspendLayout();
		reportsLayout.SuspendLayout();
		reportsInfoPanel.SuspendLayout();
		rowsTab.SuspendLayout();
		rowsLayout.SuspendLayout();
		rowsInfoPanel.SuspendLayout();
		rowsInfoInnerPanel.SuspendLayout();
		accountsTab.SuspendLayout();
		accountsLayout.SuspendLayout();
		accountsInfoPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
		SuspendLayout();
		// 
		// mainLayout
		// 
		mainLayout.ColumnCount = 1;
		mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		mainLayout.Controls.Add(buttonPanel, 0, 1);
		mainLayout.Controls.Add(tabControl, 0, 0);
		mainLayout.Dock = DockStyle.Fill;
		mainLayout.Location = new System.Drawing.Point(0, 0);
		mainLayout.Name = ResourceStore.ResolveString(-415535620);
		mainLayout.RowCount = 2;
		mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
		mainLayout.Size = new System.Drawing.Size(854, 436);
		mainLayout.TabIndex = 0;
		// 
		// buttonPanel
		// 
		buttonPanel.Controls.Add(saveButton);
		buttonPanel.Controls.Add(cancelButton);
		buttonPanel.Dock = DockStyle.Fill;
		buttonPanel.Location = new System.Drawing.Point(3, 399);
		buttonPanel.Name = ResourceStore.ResolveString(-415535719);
		buttonPanel.Size = new System.Drawing.Size(848, 34);
		buttonPanel.TabIndex = 0;
		// 
		// saveButton
		// 
		saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		saveButton.Image = Images.GetSaveImage();
		saveButton.ImageAlign = ContentAlignment.MiddleLeft;
		saveButton.Location = new System.Drawing.Point(640, 8);
		saveButton.Name = ResourceStore.ResolveString(-415536442);
		saveButton.Size = new System.Drawing.Size(106, 23);
		saveButton.TabIndex = 1;
		saveButton.Text = UiText.CreateButton();
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += OnSaveClick;
		// 
		// cancelButton
		// 
		cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Image = Images.GetCancelImage();
		cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
		cancelButton.Location = new System.Drawing.Point(752, 8);
		cancelButton.Name = ResourceStore.ResolveString(-415536299);
		cancelButton.Size = new System.Drawing.Size(87, 23);
		cancelButton.TabIndex = 0;
		cancelButton.Text = UiText.Cancel();
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += (o, i) => { DialogResult = DialogResult.Cancel; Close(); };
		// 
		// tabControl
		// 
		tabControl.Controls.Add(generalTab);
		tabControl.Controls.Add(rightsTab);
		tabControl.Controls.Add(listingsTab);
		tabControl.Controls.Add(profilesTab);
		tabControl.Controls.Add(restrictionsTab);
		tabControl.Controls.Add(reportsTab);
		tabControl.Controls.Add(rowsTab);
		tabControl.Controls.Add(accountsTab);
		tabControl.Dock = DockStyle.Fill;
		tabControl.Location = new System.Drawing.Point(3, 3);
		tabControl.Name = ResourceStore.ResolveString(-415536426);
		tabControl.SelectedIndex = 0;
		tabControl.Size = new System.Drawing.Size(848, 390);
		tabControl.TabIndex = 0;
		// 
		// generalTab
		// 
		generalTab.Controls.Add(generalLayout);
		generalTab.Location = new System.Drawing.Point(4, 22);
		generalTab.Name = ResourceStore.ResolveString(-415536387);
		generalTab.Padding = new Padding(3);
		generalTab.Size = new System.Drawing.Size(840, 364);
		generalTab.TabIndex = 0;
		generalTab.Text = UiText.GeneralTab();
		generalTab.UseVisualStyleBackColor = true;
		// 
		// generalLayout
		// 
		generalLayout.ColumnCount = 2;
		generalLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
		generalLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		generalLayout.Controls.Add(nameLabelPanel, 0, 0);
		generalLayout.Controls.Add(descriptionLabelPanel, 0, 1);
		generalLayout.Controls.Add(nameTextPanel, 1, 0);
		generalLayout.Controls.Add(descriptionTextPanel, 1, 1);
		generalLayout.Controls.Add(passwordPanel, 0, 2);
		generalLayout.Dock = DockStyle.Fill;
		generalLayout.Location = new System.Drawing.Point(3, 3);
		generalLayout.Name = ResourceStore.ResolveString(-415537144);
		generalLayout.RowCount = 3;
		generalLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
		generalLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
		generalLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		generalLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		generalLayout.Size = new System.Drawing.Size(834, 358);
		generalLayout.TabIndex = 1;
		// 
		// nameLabelPanel
		// 
		nameLabelPanel.Controls.Add(nameLabel);
		nameLabelPanel.Dock = DockStyle.Fill;
		nameLabelPanel.Location = new System.Drawing.Point(3, 3);
		nameLabelPanel.Name = ResourceStore.ResolveString(-415535740);
		nameLabelPanel.Size = new System.Drawing.Size(94, 24);
		nameLabelPanel.TabIndex = 0;
		// 
		// nameLabel
		// 
		nameLabel.AutoSize = true;
		nameLabel.Location = new System.Drawing.Point(50, 4);
		nameLabel.Name = ResourceStore.ResolveString(-415538653);
		nameLabel.Size = new System.Drawing.Size(41, 13);
		nameLabel.TabIndex = 0;
		nameLabel.Text = UiText.NameLabel() + ResourceStore.ResolveString(-415535698);
		// 
		// descriptionLabelPanel
		// 
		descriptionLabelPanel.Controls.Add(descriptionLabel);
		descriptionLabelPanel.Dock = DockStyle.Fill;
		descriptionLabelPanel.Location = new System.Drawing.Point(3, 33);
		descriptionLabelPanel.Name = ResourceStore.ResolveString(-415536040);
		descriptionLabelPanel.Size = new System.Drawing.Size(94, 24);
		descriptionLabelPanel.TabIndex = 1;
		// 
		// descriptionLabel
		// 
		descriptionLabel.AutoSize = true;
		descriptionLabel.Location = new System.Drawing.Point(23, 4);
		descriptionLabel.Name = ResourceStore.ResolveString(-415538640);
		descriptionLabel.Size = new System.Drawing.Size(71, 13);
		descriptionLabel.TabIndex = 0;
		descriptionLabel.Text = UiText.DescriptionLabel() + ResourceStore.ResolveString(-415535698);
		// 
		// nameTextPanel
		// 
		nameTextPanel.Controls.Add(nameTextBox);
		nameTextPanel.Dock = DockStyle.Fill;
		nameTextPanel.Location = new System.Drawing.Point(103, 3);
		nameTextPanel.Name = ResourceStore.ResolveString(-415536507);
		nameTextPanel.Size = new System.Drawing.Size(728, 24);
		nameTextPanel.TabIndex = 4;
		// 
		// nameTextBox
		// 
		nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		nameTextBox.Location = new System.Drawing.Point(0, 1);
		nameTextBox.Name = ResourceStore.ResolveString(-415536486);
		nameTextBox.Size = new System.Drawing.Size(698, 20);
		nameTextBox.TabIndex = 1;
		nameTextBox.TextChanged += (o, i) => { UpdateState(); };
		// 
		// descriptionTextPanel
		// 
		descriptionTextPanel.Controls.Add(descriptionTextBox);
		descriptionTextPanel.Dock = DockStyle.Fill;
		descriptionTextPanel.Location = new System.Drawing.Point(103, 33);
		descriptionTextPanel.Name = ResourceStore.ResolveString(-415536475);
		descriptionTextPanel.Size = new System.Drawing.Size(728, 24);
		descriptionTextPanel.TabIndex = 5;
		// 
		// descriptionTextBox
		// 
		descriptionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		descriptionTextBox.Location = new System.Drawing.Point(0, 1);
		descriptionTextBox.Name = ResourceStore.ResolveString(-415590412);
		descriptionTextBox.Size = new System.Drawing.Size(698, 20);
		descriptionTextBox.TabIndex = 2;
		descriptionTextBox.TextChanged += (o, i) => { UpdateState(); };
		// 
		// passwordPanel
		// 
		generalLayout.SetColumnSpan(passwordPanel, 2);
		passwordPanel.Controls.Add(changePasswordPanel);
		passwordPanel.Controls.Add(passwordGroupBox);
		passwordPanel.Dock = DockStyle.Fill;
		passwordPanel.Location = new System.Drawing.Point(3, 63);
		passwordPanel.Name = ResourceStore.ResolveString(-415536005);
		passwordPanel.Size = new System.Drawing.Size(828, 292);
		passwordPanel.TabIndex = 7;
		// 
		// changePasswordPanel
		// 
		changePasswordPanel.Controls.Add(changePasswordButton);
		changePasswordPanel.Dock = DockStyle.Fill;
		changePasswordPanel.Location = new System.Drawing.Point(0, 0);
		changePasswordPanel.Name = ResourceStore.ResolveString(-415536454);
		changePasswordPanel.Size = new System.Drawing.Size(828, 292);
		changePasswordPanel.TabIndex = 3;
		changePasswordPanel.Visible = false;
		// 
		// changePasswordButton
		// 
		changePasswordButton.Image = Images.GetPasswordImage();
		changePasswordButton.ImageAlign = ContentAlignment.MiddleLeft;
		changePasswordButton.Location = new System.Drawing.Point(6, 19);
		changePasswordButton.Name = ResourceStore.ResolveString(-415611515);
		changePasswordButton.Size = new System.Drawing.Size(141, 31);
		changePasswordButton.TabIndex = 4;
		changePasswordButton.Text = UiText.ChangePassword();
		changePasswordButton.UseVisualStyleBackColor = true;
		changePasswordButton.Click += OnChangePasswordClick;
		// 
		// passwordGroupBox
		// 
		passwordGroupBox.Controls.Add(passwordBox);
		passwordGroupBox.Dock = DockStyle.Fill;
		passwordGroupBox.Location = new System.Drawing.Point(0, 0);
		passwordGroupBox.Name = ResourceStore.ResolveString(-415533732);
		passwordGroupBox.Size = new System.Drawing.Size(828, 292);
		passwordGroupBox.TabIndex = 7;
		passwordGroupBox.TabStop = false;
		passwordGroupBox.Text = UiText.PasswordGroup();
		// 
		// passwordBox
		// 
		passwordBox.Location = new System.Drawing.Point(6, 19);
		passwordBox.Name = ResourceStore.ResolveString(-415533728);
		passwordBox.Size = new System.Drawing.Size(419, 95);
		passwordBox.TabIndex = 0;
		// 
		// rightsTab
		// 
		rightsTab.Controls.Add(extraCheckBox3);
		rightsTab.Controls.Add(extraCheckBox2);
		rightsTab.Controls.Add(editModeCheckBox);
		rightsTab.Controls.Add(extraCheckBox1);
		rightsTab.Controls.Add(secondAccessComboBox);
		rightsTab.Controls.Add(secondAccessLabel);
		rightsTab.Controls.Add(nodeModeComboBox);
		rightsTab.Controls.Add(nodeModeLabel);
		rightsTab.Controls.Add(accessComboBox);
		rightsTab.Controls.Add(accessLabel);
		rightsTab.Controls.Add(dataGroupBox);
		rightsTab.Controls.Add(rightsGroupBox);
		rightsTab.Controls.Add(generalCheckBox);
		rightsTab.Location = new System.Drawing.Point(4, 22);
		rightsTab.Name = ResourceStore.ResolveString(-415533809);
		rightsTab.Padding = new Padding(3);
		rightsTab.Size = new System.Drawing.Size(840, 364);
		rightsTab.TabIndex = 1;
		rightsTab.Text = UiText.RightsTab();
		rightsTab.UseVisualStyleBackColor = true;
		// 
		// extraCheckBox3
		// 
		extraCheckBox3.AutoSize = true;
		extraCheckBox3.Location = new System.Drawing.Point(247, 232);
		extraCheckBox3.Name = ResourceStore.ResolveString(-415533793);
		extraCheckBox3.Size = new System.Drawing.Size(563, 17);
		extraCheckBox3.TabIndex = 15;
		extraCheckBox3.Text = UiText.ExtraOption3();
		extraCheckBox3.UseVisualStyleBackColor = true;
		extraCheckBox3.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// extraCheckBox2
		// 
		extraCheckBox2.AutoSize = true;
		extraCheckBox2.Location = new System.Drawing.Point(247, 209);
		extraCheckBox2.Name = ResourceStore.ResolveString(-415533776);
		extraCheckBox2.Size = new System.Drawing.Size(326, 17);
		extraCheckBox2.TabIndex = 14;
		extraCheckBox2.Text = UiText.ExtraOption2();
		extraCheckBox2.UseVisualStyleBackColor = true;
		extraCheckBox2.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// editModeCheckBox
		// 
		editModeCheckBox.AutoSize = true;
		editModeCheckBox.Location = new System.Drawing.Point(14, 232);
		editModeCheckBox.Name = ResourceStore.ResolveString(-415533570);
		editModeCheckBox.Size = new System.Drawing.Size(132, 17);
		editModeCheckBox.TabIndex = 13;
		editModeCheckBox.Text = UiText.EditModeOption();
		editModeCheckBox.UseVisualStyleBackColor = true;
		editModeCheckBox.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// extraCheckBox1
		// 
		extraCheckBox1.AutoSize = true;
		extraCheckBox1.Location = new System.Drawing.Point(14, 209);
		extraCheckBox1.Name = ResourceStore.ResolveString(-415533689);
		extraCheckBox1.Size = new System.Drawing.Size(204, 17);
		extraCheckBox1.TabIndex = 8;
		extraCheckBox1.Text = UiText.ExtraOption1();
		extraCheckBox1.UseVisualStyleBackColor = true;
		extraCheckBox1.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// secondAccessComboBox
		// 
		secondAccessComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		secondAccessComboBox.FormattingEnabled = true;
		secondAccessComboBox.Location = new System.Drawing.Point(213, 284);
		secondAccessComboBox.Name = ResourceStore.ResolveString(-415533636);
		secondAccessComboBox.Size = new System.Drawing.Size(211, 21);
		secondAccessComboBox.TabIndex = 12;
		secondAccessComboBox.SelectedIndexChanged += (o, i) => { UpdateState(); };
		// 
		// secondAccessLabel
		// 
		secondAccessLabel.AutoSize = true;
		secondAccessLabel.Location = new System.Drawing.Point(11, 287);
		secondAccessLabel.Name = ResourceStore.ResolveString(-415536956);
		secondAccessLabel.Size = new System.Drawing.Size(202, 13);
		secondAccessLabel.TabIndex = 11;
		secondAccessLabel.Text = UiText.SecondAccessLabel();
		// 
		// nodeModeComboBox
		// 
		nodeModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		nodeModeComboBox.FormattingEnabled = true;
		nodeModeComboBox.Location = new System.Drawing.Point(237, 311);
		nodeModeComboBox.Name = ResourceStore.ResolveString(-415534014);
		nodeModeComboBox.Size = new System.Drawing.Size(187, 21);
		nodeModeComboBox.TabIndex = 10;
		nodeModeComboBox.SelectedIndexChanged += (o, i) => { UpdateState(); };
		// 
		// nodeModeLabel
		// 
		nodeModeLabel.AutoSize = true;
		nodeModeLabel.Location = new System.Drawing.Point(11, 314);
		nodeModeLabel.Name = ResourceStore.ResolveString(-415537029);
		nodeModeLabel.Size = new System.Drawing.Size(220, 13);
		nodeModeLabel.TabIndex = 9;
		nodeModeLabel.Text = UiText.NodeModeLabel();
		// 
		// accessComboBox
		// 
		accessComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		accessComboBox.FormattingEnabled = true;
		accessComboBox.Location = new System.Drawing.Point(213, 257);
		accessComboBox.Name = ResourceStore.ResolveString(-415533984);
		accessComboBox.Size = new System.Drawing.Size(211, 21);
		accessComboBox.TabIndex = 8;
		accessComboBox.SelectedIndexChanged += OnAccessChanged;
		// 
		// accessLabel
		// 
		accessLabel.AutoSize = true;
		accessLabel.Location = new System.Drawing.Point(11, 260);
		accessLabel.Name = ResourceStore.ResolveString(-415536109);
		accessLabel.Size = new System.Drawing.Size(196, 13);
		accessLabel.TabIndex = 7;
		accessLabel.Text = UiText.AccessLabel();
		// 
		// dataGroupBox
		// 
		dataGroupBox.Controls.Add(dataCheckBox4);
		dataGroupBox.Controls.Add(dataCheckBox3);
		dataGroupBox.Controls.Add(dataCheckBox2);
		dataGroupBox.Controls.Add(secondModeComboBox);
		dataGroupBox.Controls.Add(firstModeComboBox);
		dataGroupBox.Controls.Add(secondModeLabel);
		dataGroupBox.Controls.Add(firstModeLabel);
		dataGroupBox.Controls.Add(dataCheckBox1);
		dataGroupBox.Location = new System.Drawing.Point(278, 29);
		dataGroupBox.Name = ResourceStore.ResolveString(-415534056);
		dataGroupBox.Size = new System.Drawing.Size(355, 172);
		dataGroupBox.TabIndex = 6;
		dataGroupBox.TabStop = false;
		dataGroupBox.Text = UiText.DataGroup();
		// 
		// dataCheckBox4
		// 
		dataCheckBox4.AutoSize = true;
		dataCheckBox4.Location = new System.Drawing.Point(6, 84);
		dataCheckBox4.Name = ResourceStore.ResolveString(-415534040);
		dataCheckBox4.Size = new System.Drawing.Size(184, 17);
		dataCheckBox4.TabIndex = 15;
		dataCheckBox4.Text = UiText.DataOption4();
		dataCheckBox4.UseVisualStyleBackColor = true;
		dataCheckBox4.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// dataCheckBox3
		// 
		dataCheckBox3.AutoSize = true;
		dataCheckBox3.Location = new System.Drawing.Point(6, 61);
		dataCheckBox3.Name = ResourceStore.ResolveString(-415533874);
		dataCheckBox3.Size = new System.Drawing.Size(275, 17);
		dataCheckBox3.TabIndex = 14;
		dataCheckBox3.Text = UiText.DataOption3();
		dataCheckBox3.UseVisualStyleBackColor = true;
		dataCheckBox3.CheckedChanged += OnDataCheckBox3Changed;
		// 
		// dataCheckBox2
		// 
		dataCheckBox2.AutoSize = true;
		dataCheckBox2.Location = new System.Drawing.Point(6, 38);
		dataCheckBox2.Name = ResourceStore.ResolveString(-415533842);
		dataCheckBox2.Size = new System.Drawing.Size(169, 17);
		dataCheckBox2.TabIndex = 13;
		dataCheckBox2.Text = UiText.DataOption2();
		dataCheckBox2.UseVisualStyleBackColor = true;
		dataCheckBox2.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// secondModeComboBox
		// 
		secondModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		secondModeComboBox.FormattingEnabled = true;
		secondModeComboBox.Location = new System.Drawing.Point(150, 133);
		secondModeComboBox.Name = ResourceStore.ResolveString(-415533837);
		secondModeComboBox.Size = new System.Drawing.Size(199, 21);
		secondModeComboBox.TabIndex = 7;
		secondModeComboBox.SelectedIndexChanged += (o, i) => { UpdateState(); };
		// 
		// firstModeComboBox
		// 
		firstModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		firstModeComboBox.FormattingEnabled = true;
		firstModeComboBox.Location = new System.Drawing.Point(150, 105);
		firstModeComboBox.Name = ResourceStore.ResolveString(-415533925);
		firstModeComboBox.Size = new System.Drawing.Size(199, 21);
		firstModeComboBox.TabIndex = 6;
		firstModeComboBox.SelectedIndexChanged += (o, i) => { UpdateState(); };
		// 
		// secondModeLabel
		// 
		secondModeLabel.AutoSize = true;
		secondModeLabel.Location = new System.Drawing.Point(3, 136);
		secondModeLabel.Name = ResourceStore.ResolveString(-415536918);
		secondModeLabel.Size = new System.Drawing.Size(134, 13);
		secondModeLabel.TabIndex = 5;
		secondModeLabel.Text = UiText.SecondModeLabel() + ResourceStore.ResolveString(-415535698);
		// 
		// firstModeLabel
		// 
		firstModeLabel.AutoSize = true;
		firstModeLabel.Location = new System.Drawing.Point(3, 111);
		firstModeLabel.Name = ResourceStore.ResolveString(-415537119);
		firstModeLabel.Size = new System.Drawing.Size(133, 13);
		firstModeLabel.TabIndex = 4;
		firstModeLabel.Text = UiText.FirstModeLabel() + ResourceStore.ResolveString(-415535698);
		// 
		// dataCheckBox1
		// 
		dataCheckBox1.AutoSize = true;
		dataCheckBox1.Location = new System.Drawing.Point(6, 15);
		dataCheckBox1.Name = ResourceStore.ResolveString(-415533917);
		dataCheckBox1.Size = new System.Drawing.Size(259, 17);
		dataCheckBox1.TabIndex = 1;
		dataCheckBox1.Text = UiText.DataOption1();
		dataCheckBox1.UseVisualStyleBackColor = true;
		dataCheckBox1.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// rightsGroupBox
		// 
		rightsGroupBox.Controls.Add(rightCheckBox7);
		rightsGroupBox.Controls.Add(rightCheckBox6);
		rightsGroupBox.Controls.Add(rightCheckBox5);
		rightsGroupBox.Controls.Add(rightCheckBox3);
		rightsGroupBox.Controls.Add(rightCheckBox4);
		rightsGroupBox.Controls.Add(rightCheckBox1);
		rightsGroupBox.Controls.Add(rightCheckBox2);
		rightsGroupBox.Location = new System.Drawing.Point(6, 29);
		rightsGroupBox.Name = ResourceStore.ResolveString(-415533221);
		rightsGroupBox.Size = new System.Drawing.Size(266, 172);
		rightsGroupBox.TabIndex = 5;
		rightsGroupBox.TabStop = false;
		rightsGroupBox.Text = UiText.RightsGroup();
		// 
		// rightCheckBox7
		// 
		rightCheckBox7.AutoSize = true;
		rightCheckBox7.Location = new System.Drawing.Point(6, 153);
		rightCheckBox7.Name = ResourceStore.ResolveString(-415533205);
		rightCheckBox7.Size = new System.Drawing.Size(231, 17);
		rightCheckBox7.TabIndex = 7;
		rightCheckBox7.Text = UiText.RightOption7();
		rightCheckBox7.UseVisualStyleBackColor = true;
		rightCheckBox7.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// rightCheckBox6
		// 
		rightCheckBox6.AutoSize = true;
		rightCheckBox6.Location = new System.Drawing.Point(6, 130);
		rightCheckBox6.Name = ResourceStore.ResolveString(-415533305);
		rightCheckBox6.Size = new System.Drawing.Size(215, 17);
		rightCheckBox6.TabIndex = 6;
		rightCheckBox6.Text = UiText.RightOption6();
		rightCheckBox6.UseVisualStyleBackColor = true;
		rightCheckBox6.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// rightCheckBox5
		// 
		rightCheckBox5.AutoSize = true;
		rightCheckBox5.Location = new System.Drawing.Point(6, 107);
		rightCheckBox5.Name = ResourceStore.ResolveString(-415533277);
		rightCheckBox5.Size = new System.Drawing.Size(228, 17);
		rightCheckBox5.TabIndex = 5;
		rightCheckBox5.Text = UiText.RightOption5();
		rightCheckBox5.UseVisualStyleBackColor = true;
		rightCheckBox5.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// rightCheckBox3
		// 
		rightCheckBox3.AutoSize = true;
		rightCheckBox3.Location = new System.Drawing.Point(6, 61);
		rightCheckBox3.Name = ResourceStore.ResolveString(-415533115);
		rightCheckBox3.Size = new System.Drawing.Size(175, 17);
		rightCheckBox3.TabIndex = 3;
		rightCheckBox3.Text = UiText.RightOption3();
		rightCheckBox3.UseVisualStyleBackColor = true;
		rightCheckBox3.CheckedChanged += OnRightCheckBox3Changed;
		// 
		// rightCheckBox4
		// 
		rightCheckBox4.AutoSize = true;
		rightCheckBox4.Location = new System.Drawing.Point(6, 84);
		rightCheckBox4.Name = ResourceStore.ResolveString(-415533083);
		rightCheckBox4.Size = new System.Drawing.Size(250, 17);
		rightCheckBox4.TabIndex = 4;
		rightCheckBox4.Text = UiText.RightOption4();
		rightCheckBox4.UseVisualStyleBackColor = true;
		rightCheckBox4.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// rightCheckBox1
		// 
		rightCheckBox1.AutoSize = true;
		rightCheckBox1.Location = new System.Drawing.Point(6, 15);
		rightCheckBox1.Name = ResourceStore.ResolveString(-415533156);
		rightCheckBox1.Size = new System.Drawing.Size(208, 17);
		rightCheckBox1.TabIndex = 1;
		rightCheckBox1.Text = UiText.RightOption1();
		rightCheckBox1.UseVisualStyleBackColor = true;
		rightCheckBox1.CheckedChanged += OnRightCheckBox1Changed;
		// 
		// rightCheckBox2
		// 
		rightCheckBox2.AutoSize = true;
		rightCheckBox2.Location = new System.Drawing.Point(6, 38);
		rightCheckBox2.Name = ResourceStore.ResolveString(-415533142);
		rightCheckBox2.Size = new System.Drawing.Size(232, 17);
		rightCheckBox2.TabIndex = 2;
		rightCheckBox2.Text = UiText.RightOption2();
		rightCheckBox2.UseVisualStyleBackColor = true;
		rightCheckBox2.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// generalCheckBox
		// 
		generalCheckBox.AutoSize = true;
		generalCheckBox.Location = new System.Drawing.Point(6, 6);
		generalCheckBox.Name = ResourceStore.ResolveString(-415533499);
		generalCheckBox.Size = new System.Drawing.Size(199, 17);
		generalCheckBox.TabIndex = 0;
		generalCheckBox.Text = UiText.GeneralOption();
		generalCheckBox.UseVisualStyleBackColor = true;
		generalCheckBox.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// listingsTab
		// 
		listingsTab.Controls.Add(listingsGrid);
		listingsTab.Controls.Add(listingsToolStrip);
		listingsTab.Location = new System.Drawing.Point(4, 22);
		listingsTab.Name = ResourceStore.ResolveString(-415533462);
		listingsTab.Size = new System.Drawing.Size(840, 364);
		listingsTab.TabIndex = 2;
		listingsTab.Text = UiText.ListingsTab();
		listingsTab.UseVisualStyleBackColor = true;
		// 
		// listingsGrid
		// 
		listingsGrid.AllowUserToAddRows = false;
		listingsGrid.AllowUserToDeleteRows = false;
		listingsGrid.AllowUserToResizeRows = false;
		listingsGrid.Columns.AddRange(new DataGridViewColumn[] { listingNameColumn, firstAccessColumn, secondAccessColumn });
		listingsGrid.Dock = DockStyle.Fill;
		listingsGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
		listingsGrid.SetImageList(listingImages);
		listingsGrid.Location = new System.Drawing.Point(0, 25);
		listingsGrid.MultiSelect = false;
		listingsGrid.Name = ResourceStore.ResolveString(-415533446);
		listingsGrid.RowHeadersVisible = false;
		listingsGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
		listingsGrid.Size = new System.Drawing.Size(840, 339);
		listingsGrid.TabIndex = 0;
		listingsGrid.CellClick += OnListingCellClick;
		listingsGrid.EditingControlShowing += OnEditingControlShowing;
		listingsGrid.KeyDown += OnListingsKeyDown;
		// 
		// listingNameColumn
		// 
		listingNameColumn.SetImage(null);
		listingNameColumn.Frozen = true;
		listingNameColumn.HeaderText = UiText.ListingColumn();
		listingNameColumn.Name = ResourceStore.ResolveString(-415533560);
		listingNameColumn.ReadOnly = true;
		listingNameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		// 
		// firstAccessColumn
		// 
		firstAccessColumn.HeaderText = UiText.FirstAccessColumn();
		firstAccessColumn.MinimumWidth = 190;
		firstAccessColumn.Name = ResourceStore.ResolveString(-415533544);
		firstAccessColumn.Resizable = DataGridViewTriState.True;
		firstAccessColumn.Width = 190;
		// 
		// secondAccessColumn
		// 
		secondAccessColumn.HeaderText = UiText.SecondAccessColumn();
		secondAccessColumn.MinimumWidth = 210;
		secondAccessColumn.Name = ResourceStore.ResolveString(-415533525);
		secondAccessColumn.Resizable = DataGridViewTriState.True;
		secondAccessColumn.Width = 210;
		// 
		// listingImages
		// 
		listingImages.ColorDepth = ColorDepth.Depth8Bit;
		listingImages.ImageSize = new System.Drawing.Size(16, 16);
		listingImages.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// listingsToolStrip
		// 
		listingsToolStrip.Items.AddRange(new ToolStripItem[] { expandAllButton, collapseAllButton, findButton, copyButton, printButton });
		listingsToolStrip.Location = new System.Drawing.Point(0, 0);
		listingsToolStrip.Name = ResourceStore.ResolveString(-415533518);
		listingsToolStrip.Size = new System.Drawing.Size(840, 25);
		listingsToolStrip.TabIndex = 1;
		listingsToolStrip.Text = ResourceStore.ResolveString(-415535337);
		// 
		// expandAllButton
		// 
		expandAllButton.Image = Images.GetExpandImage();
		expandAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		expandAllButton.Name = ResourceStore.ResolveString(-415533349);
		expandAllButton.Size = new System.Drawing.Size(109, 22);
		expandAllButton.Text = UiText.ExpandAll();
		expandAllButton.Click += OnExpandAllClick;
		// 
		// collapseAllButton
		// 
		collapseAllButton.Image = Images.GetCollapseImage();
		collapseAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		collapseAllButton.Name = ResourceStore.ResolveString(-415533318);
		collapseAllButton.Size = new System.Drawing.Size(99, 22);
		collapseAllButton.Text = UiText.CollapseAll();
		collapseAllButton.Click += (o, i) => { listingsGrid.CollapseAll(); };
		// 
		// findButton
		// 
		findButton.Image = Images.GetFindImage();
		findButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		findButton.Name = ResourceStore.ResolveString(-415533413);
		findButton.Size = new System.Drawing.Size(62, 22);
		findButton.Text = UiText.Find();
		findButton.Click += OnFindClick;
		// 
		// copyButton
		// 
		copyButton.Image = Images.GetCopyImage();
		copyButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		copyButton.Name = ResourceStore.ResolveString(-415533377);
		copyButton.Size = new System.Drawing.Size(110, 22);
		copyButton.Text = UiText.Copy();
		copyButton.Click += OnCopyClick;
		// 
		// printButton
		// 
		printButton.DropDownItems.AddRange(new ToolStripItem[] { printPreviewMenuItem });
		printButton.Image = Images.GetPrintImage();
		printButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		printButton.Name = ResourceStore.ResolveString(-415534782);
		printButton.Size = new System.Drawing.Size(78, 22);
		printButton.Text = UiText.Print();
		printButton.ButtonClick += OnPrintClick;
		// 
		// printPreviewMenuItem
		// 
		printPreviewMenuItem.Name = ResourceStore.ResolveString(-415534747);
		printPreviewMenuItem.Size = new System.Drawing.Size(233, 22);
		printPreviewMenuItem.Text = UiText.PrintPreview();
		printPreviewMenuItem.Click += (o, i) => { AppContext.PrintGridPreview(listingsGrid, GetListingsTitle()); };
		// 
		// profilesTab
		// 
		profilesTab.Controls.Add(profilesGrid);
		profilesTab.Controls.Add(profilesToolStrip);
		profilesTab.Location = new System.Drawing.Point(4, 22);
		profilesTab.Name = ResourceStore.ResolveString(-415534822);
		profilesTab.Size = new System.Drawing.Size(840, 364);
		profilesTab.TabIndex = 3;
		profilesTab.Text = UiText.ProfilesTab();
		profilesTab.UseVisualStyleBackColor = true;
		// 
		// profilesGrid
		// 
		profilesGrid.AllowUserToAddRows = false;
		profilesGrid.AllowUserToDeleteRows = false;
		profilesGrid.AllowUserToResizeRows = false;
		profilesGrid.Columns.AddRange(new DataGridViewColumn[] { profileNameColumn, profileEnabledColumn });
		profilesGrid.Dock = DockStyle.Fill;
		profilesGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
		profilesGrid.SetImageList(profileImages);
		profilesGrid.Location = new System.Drawing.Point(0, 25);
		profilesGrid.MultiSelect = false;
		profilesGrid.Name = ResourceStore.ResolveString(-415534816);
		profilesGrid.RowHeadersVisible = false;
		profilesGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		profilesGrid.Size = new System.Drawing.Size(840, 339);
		profilesGrid.TabIndex = 0;
		profilesGrid.CellClick += (o, i) =>
		{
			if (i.ColumnIndex < 0) { return; }
			if (i.RowIndex < 0) { return; }
			var tag = profilesGrid.GetRows()[i.RowIndex].Tag;
			if (tag == null) { return; }
			var profile = tag as ProfileEntry;
			if (profile == null) { return; }

			bool isEnabled = (bool)(profilesGrid.GetRows()[i.RowIndex].Cells[profileEnabledColumn.Index].Value);
			bool newState = !isEnabled;
			profilesGrid.GetRows()[i.RowIndex].Cells[profileEnabledColumn.Index].Value = newState;
			UpdateState();
		};
		profilesGrid.KeyDown += (o, i) =>
		{
			if (i.Control)
			{
				if (i.KeyCode == Keys.F) { GridFinder.Show(profilesGrid); }
			}

			if (i.Control)
			{
				if (i.KeyCode == Keys.P) { AppContext.PrintGrid(profilesGrid, GetProfilesTitle()); }
			}

			if (i.Control)
			{
				if (i.KeyCode == Keys.X) { ClipboardHelper.CopyGrid(profilesGrid, GetProfilesTitle()); }
			}

			if (i.Control)
			{
				if (i.KeyValue == 187) { profilesGrid.ExpandAll(); }
			}

			if (i.Control)
			{
				if (i.KeyValue == 189) { profilesGrid.CollapseAll(); }
			}
		};
		// 
		// profileNameColumn
		// 
		profileNameColumn.SetImage(null);
		profileNameColumn.Frozen = true;
		profileNameColumn.HeaderText = UiText.ProfileColumn();
		profileNameColumn.Name = ResourceStore.ResolveString(-415534649);
		profileNameColumn.ReadOnly = true;
		profileNameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
		// 
		// profileEnabledColumn
		// 
		profileEnabledColumn.HeaderText = UiText.EnabledColumn();
		profileEnabledColumn.Name = ResourceStore.ResolveString(-415534638);
		// 
		// profileImages
		// 
		profileImages.ColorDepth = ColorDepth.Depth8Bit;
		profileImages.ImageSize = new System.Drawing.Size(16, 16);
		profileImages.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// profilesToolStrip
		// 
		profilesToolStrip.Items.AddRange(new ToolStripItem[] { profilesExpandAllButton, profilesCollapseAllButton, profilesFindButton, profilesCopyButton, profilesPrintButton });
		profilesToolStrip.Location = new System.Drawing.Point(0, 0);
		profilesToolStrip.Name = ResourceStore.ResolveString(-415535337);
		profilesToolStrip.Size = new System.Drawing.Size(840, 25);
		profilesToolStrip.TabIndex = 1;
		profilesToolStrip.Text = ResourceStore.ResolveString(-415535337);
		// 
		// profilesExpandAllButton
		// 
		profilesExpandAllButton.Image = Images.GetExpandImage();
		profilesExpandAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		profilesExpandAllButton.Name = ResourceStore.ResolveString(-415534624);
		profilesExpandAllButton.Size = new System.Drawing.Size(109, 22);
		profilesExpandAllButton.Text = UiText.ExpandAll();
		profilesExpandAllButton.Click += OnProfilesExpandAllClick;
		// 
		// profilesCollapseAllButton
		// 
		profilesCollapseAllButton.Image = Images.GetCollapseImage();
		profilesCollapseAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		profilesCollapseAllButton.Name = ResourceStore.ResolveString(-415534716);
		profilesCollapseAllButton.Size = new System.Drawing.Size(99, 22);
		profilesCollapseAllButton.Text = UiText.CollapseAll();
		profilesCollapseAllButton.Click += (o, i) => { profilesGrid.CollapseAll(); };
		// 
		// profilesFindButton
		// 
		profilesFindButton.Image = Images.GetFindImage();
		profilesFindButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		profilesFindButton.Name = ResourceStore.ResolveString(-415534673);
		profilesFindButton.Size = new System.Drawing.Size(62, 22);
		profilesFindButton.Text = UiText.Find();
		profilesFindButton.Click += OnProfilesFindClick;
		// 
		// profilesCopyButton
		// 
		profilesCopyButton.Image = Images.GetCopyImage();
		profilesCopyButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		profilesCopyButton.Name = ResourceStore.ResolveString(-415534672);
		profilesCopyButton.Size = new System.Drawing.Size(110, 22);
		profilesCopyButton.Text = UiText.Copy();
		profilesCopyButton.Click += (o, i) => { ClipboardHelper.CopyGrid(profilesGrid, GetProfilesTitle()); };
		// 
		// profilesPrintButton
		// 
		profilesPrintButton.DropDownItems.AddRange(new ToolStripItem[] { profilesPrintPreviewMenuItem });
		profilesPrintButton.Image = Images.GetPrintImage();
		profilesPrintButton.ImageTransparentColor = System.Drawing.Color.Transparent;
		profilesPrintButton.Name = ResourceStore.ResolveString(-415535018);
		profilesPrintButton.Size = new System.Drawing.Size(78, 22);
		profilesPrintButton.Text = UiText.Print();
		profilesPrintButton.ButtonClick += OnProfilesPrintClick;
		// 
		// profilesPrintPreviewMenuItem
		// 
		profilesPrintPreviewMenuItem.Name = ResourceStore.ResolveString(-415534978);
		profilesPrintPreviewMenuItem.Size = new System.Drawing.Size(233, 22);
		profilesPrintPreviewMenuItem.Text = UiText.PrintPreview();
		profilesPrintPreviewMenuItem.Click += (o, i) => { AppContext.PrintGridPreview(profilesGrid, GetProfilesTitle()); };
		// 
		// restrictionsTab
		// 
		restrictionsTab.Controls.Add(restrictionCheckBox17);
		restrictionsTab.Controls.Add(restrictionCheckBox16);
		restrictionsTab.Controls.Add(restrictionCheckBox15);
		restrictionsTab.Controls.Add(restrictionCheckBox14);
		restrictionsTab.Controls.Add(restrictionCheckBox13);
		restrictionsTab.Controls.Add(restrictionCheckBox12);
		restrictionsTab.Controls.Add(restrictionCheckBox11);
		restrictionsTab.Controls.Add(restrictionCheckBox10);
		restrictionsTab.Controls.Add(restrictionCheckBox9);
		restrictionsTab.Controls.Add(restrictionCheckBox8);
		restrictionsTab.Controls.Add(restrictionCheckBox7);
		restrictionsTab.Controls.Add(restrictionCheckBox6);
		restrictionsTab.Controls.Add(restrictionCheckBox5);
		restrictionsTab.Controls.Add(restrictionCheckBox4);
		restrictionsTab.Controls.Add(restrictionCheckBox3);
		restrictionsTab.Controls.Add(restrictionCheckBox2);
		restrictionsTab.Controls.Add(restrictionCheckBox1);
		restrictionsTab.Location = new System.Drawing.Point(4, 22);
		restrictionsTab.Name = ResourceStore.ResolveString(-415535058);
		restrictionsTab.Size = new System.Drawing.Size(840, 364);
		restrictionsTab.TabIndex = 4;
		restrictionsTab.Text = UiText.RestrictionsTab();
		restrictionsTab.UseVisualStyleBackColor = true;
		// 
		// restrictionCheckBox17
		// 
		restrictionCheckBox17.AutoSize = true;
		restrictionCheckBox17.Location = new System.Drawing.Point(233, 160);
		restrictionCheckBox17.Name = ResourceStore.ResolveString(-415535046);
		restrictionCheckBox17.Size = new System.Drawing.Size(102, 17);
		restrictionCheckBox17.TabIndex = 31;
		restrictionCheckBox17.Text = UiText.Restriction17();
		restrictionCheckBox17.UseVisualStyleBackColor = true;
		restrictionCheckBox17.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox16
		// 
		restrictionCheckBox16.AutoSize = true;
		restrictionCheckBox16.Location = new System.Drawing.Point(5, 160);
		restrictionCheckBox16.Name = ResourceStore.ResolveString(-415534881);
		restrictionCheckBox16.Size = new System.Drawing.Size(105, 17);
		restrictionCheckBox16.TabIndex = 30;
		restrictionCheckBox16.Text = UiText.Restriction16();
		restrictionCheckBox16.UseVisualStyleBackColor = true;
		restrictionCheckBox16.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox15
		// 
		restrictionCheckBox15.AutoSize = true;
		restrictionCheckBox15.Location = new System.Drawing.Point(233, 206);
		restrictionCheckBox15.Name = ResourceStore.ResolveString(-415534852);
		restrictionCheckBox15.Size = new System.Drawing.Size(196, 17);
		restrictionCheckBox15.TabIndex = 29;
		restrictionCheckBox15.Text = UiText.Restriction15();
		restrictionCheckBox15.UseVisualStyleBackColor = true;
		restrictionCheckBox15.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox14
		// 
		restrictionCheckBox14.AutoSize = true;
		restrictionCheckBox14.Location = new System.Drawing.Point(5, 206);
		restrictionCheckBox14.Name = ResourceStore.ResolveString(-415534949);
		restrictionCheckBox14.Size = new System.Drawing.Size(199, 17);
		restrictionCheckBox14.TabIndex = 28;
		restrictionCheckBox14.Text = UiText.Restriction14();
		restrictionCheckBox14.UseVisualStyleBackColor = true;
		restrictionCheckBox14.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox13
		// 
		restrictionCheckBox13.AutoSize = true;
		restrictionCheckBox13.Location = new System.Drawing.Point(233, 183);
		restrictionCheckBox13.Name = ResourceStore.ResolveString(-415534926);
		restrictionCheckBox13.Size = new System.Drawing.Size(202, 17);
		restrictionCheckBox13.TabIndex = 27;
		restrictionCheckBox13.Text = UiText.Restriction13();
		restrictionCheckBox13.UseVisualStyleBackColor = true;
		restrictionCheckBox13.CheckedChanged += OnRestrictionCheckBox13Changed;
		// 
		// restrictionCheckBox12
		// 
		restrictionCheckBox12.AutoSize = true;
		restrictionCheckBox12.Location = new System.Drawing.Point(5, 183);
		restrictionCheckBox12.Name = ResourceStore.ResolveString(-415534255);
		restrictionCheckBox12.Size = new System.Drawing.Size(205, 17);
		restrictionCheckBox12.TabIndex = 26;
		restrictionCheckBox12.Text = UiText.Restriction12();
		restrictionCheckBox12.UseVisualStyleBackColor = true;
		restrictionCheckBox12.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox11
		// 
		restrictionCheckBox11.AutoSize = true;
		restrictionCheckBox11.Location = new System.Drawing.Point(233, 137);
		restrictionCheckBox11.Name = ResourceStore.ResolveString(-415534224);
		restrictionCheckBox11.Size = new System.Drawing.Size(115, 17);
		restrictionCheckBox11.TabIndex = 25;
		restrictionCheckBox11.Text = UiText.Restriction11();
		restrictionCheckBox11.UseVisualStyleBackColor = true;
		restrictionCheckBox11.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox10
		// 
		restrictionCheckBox10.AutoSize = true;
		restrictionCheckBox10.Location = new System.Drawing.Point(5, 137);
		restrictionCheckBox10.Name = ResourceStore.ResolveString(-415534315);
		restrictionCheckBox10.Size = new System.Drawing.Size(118, 17);
		restrictionCheckBox10.TabIndex = 24;
		restrictionCheckBox10.Text = UiText.Restriction10();
		restrictionCheckBox10.UseVisualStyleBackColor = true;
		restrictionCheckBox10.CheckedChanged += OnRestrictionCheckBox10Changed;
		// 
		// restrictionCheckBox9
		// 
		restrictionCheckBox9.AutoSize = true;
		restrictionCheckBox9.Location = new System.Drawing.Point(233, 114);
		restrictionCheckBox9.Name = ResourceStore.ResolveString(-415534278);
		restrictionCheckBox9.Size = new System.Drawing.Size(137, 17);
		restrictionCheckBox9.TabIndex = 23;
		restrictionCheckBox9.Text = UiText.Restriction9();
		restrictionCheckBox9.UseVisualStyleBackColor = true;
		restrictionCheckBox9.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox8
		// 
		restrictionCheckBox8.AutoSize = true;
		restrictionCheckBox8.Location = new System.Drawing.Point(5, 114);
		restrictionCheckBox8.Name = ResourceStore.ResolveString(-415534118);
		restrictionCheckBox8.Size = new System.Drawing.Size(140, 17);
		restrictionCheckBox8.TabIndex = 22;
		restrictionCheckBox8.Text = UiText.Restriction8();
		restrictionCheckBox8.UseVisualStyleBackColor = true;
		restrictionCheckBox8.CheckedChanged += OnRestrictionCheckBox8Changed;
		// 
		// restrictionCheckBox7
		// 
		restrictionCheckBox7.AutoSize = true;
		restrictionCheckBox7.Location = new System.Drawing.Point(233, 91);
		restrictionCheckBox7.Name = ResourceStore.ResolveString(-415534086);
		restrictionCheckBox7.Size = new System.Drawing.Size(130, 17);
		restrictionCheckBox7.TabIndex = 21;
		restrictionCheckBox7.Text = UiText.Restriction7();
		restrictionCheckBox7.UseVisualStyleBackColor = true;
		restrictionCheckBox7.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox6
		// 
		restrictionCheckBox6.AutoSize = true;
		restrictionCheckBox6.Location = new System.Drawing.Point(5, 91);
		restrictionCheckBox6.Name = ResourceStore.ResolveString(-415534206);
		restrictionCheckBox6.Size = new System.Drawing.Size(133, 17);
		restrictionCheckBox6.TabIndex = 20;
		restrictionCheckBox6.Text = UiText.Restriction6();
		restrictionCheckBox6.UseVisualStyleBackColor = true;
		restrictionCheckBox6.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox5
		// 
		restrictionCheckBox5.AutoSize = true;
		restrictionCheckBox5.Location = new System.Drawing.Point(233, 68);
		restrictionCheckBox5.Name = ResourceStore.ResolveString(-415534166);
		restrictionCheckBox5.Size = new System.Drawing.Size(119, 17);
		restrictionCheckBox5.TabIndex = 19;
		restrictionCheckBox5.Text = UiText.Restriction5();
		restrictionCheckBox5.UseVisualStyleBackColor = true;
		restrictionCheckBox5.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox4
		// 
		restrictionCheckBox4.AutoSize = true;
		restrictionCheckBox4.Location = new System.Drawing.Point(5, 68);
		restrictionCheckBox4.Name = ResourceStore.ResolveString(-415534514);
		restrictionCheckBox4.Size = new System.Drawing.Size(122, 17);
		restrictionCheckBox4.TabIndex = 18;
		restrictionCheckBox4.Text = UiText.Restriction4();
		restrictionCheckBox4.UseVisualStyleBackColor = true;
		restrictionCheckBox4.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox3
		// 
		restrictionCheckBox3.AutoSize = true;
		restrictionCheckBox3.Location = new System.Drawing.Point(233, 45);
		restrictionCheckBox3.Name = ResourceStore.ResolveString(-415534510);
		restrictionCheckBox3.Size = new System.Drawing.Size(95, 17);
		restrictionCheckBox3.TabIndex = 17;
		restrictionCheckBox3.Text = UiText.Restriction3();
		restrictionCheckBox3.UseVisualStyleBackColor = true;
		restrictionCheckBox3.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox2
		// 
		restrictionCheckBox2.AutoSize = true;
		restrictionCheckBox2.Location = new System.Drawing.Point(5, 45);
		restrictionCheckBox2.Name = ResourceStore.ResolveString(-415534470);
		restrictionCheckBox2.Size = new System.Drawing.Size(98, 17);
		restrictionCheckBox2.TabIndex = 16;
		restrictionCheckBox2.Text = UiText.Restriction2();
		restrictionCheckBox2.UseVisualStyleBackColor = true;
		restrictionCheckBox2.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// restrictionCheckBox1
		// 
		restrictionCheckBox1.AutoSize = true;
		restrictionCheckBox1.Location = new System.Drawing.Point(5, 13);
		restrictionCheckBox1.Name = ResourceStore.ResolveString(-415534590);
		restrictionCheckBox1.Size = new System.Drawing.Size(176, 17);
		restrictionCheckBox1.TabIndex = 15;
		restrictionCheckBox1.Text = UiText.Restriction1();
		restrictionCheckBox1.UseVisualStyleBackColor = true;
		restrictionCheckBox1.CheckedChanged += (o, i) => { UpdateState(); };
		// 
		// reportsTab
		// 
		reportsTab.Controls.Add(reportsLayout);
		reportsTab.Location = new System.Drawing.Point(4, 22);
		reportsTab.Name = ResourceStore.ResolveString(-415534551);
		reportsTab.Padding = new Padding(3);
		reportsTab.Size = new System.Drawing.Size(840, 364);
		reportsTab.TabIndex = 5;
		reportsTab.Text = UiText.ReportsTab();
		reportsTab.UseVisualStyleBackColor = true;
		// 
		// reportsLayout
		// 
		reportsLayout.ColumnCount = 1;
		reportsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		reportsLayout.Controls.Add(reportSelector, 0, 1);
		reportsLayout.Controls.Add(reportsInfoPanel, 0, 0);
		reportsLayout.Dock = DockStyle.Fill;
		reportsLayout.Location = new System.Drawing.Point(3, 3);
		reportsLayout.Name = ResourceStore.ResolveString(-415534544);
		reportsLayout.RowCount = 2;
		reportsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
		reportsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		reportsLayout.Size = new System.Drawing.Size(834, 358);
		reportsLayout.TabIndex = 0;
		// 
		// reportSelector
		// 
		reportSelector.Dock = DockStyle.Fill;
		reportSelector.Location = new System.Drawing.Point(3, 63);
		reportSelector.MinimumSize = new System.Drawing.Size(500, 200);
		reportSelector.Name = ResourceStore.ResolveString(-415534376);
		reportSelector.Size = new System.Drawing.Size(828, 292);
		reportSelector.TabIndex = 0;
		// 
		// reportsInfoPanel
		// 
		reportsInfoPanel.Controls.Add(reportsInfoTextBox);
		reportsInfoPanel.Dock = DockStyle.Fill;
		reportsInfoPanel.Location = new System.Drawing.Point(3, 3);
		reportsInfoPanel.Name = ResourceStore.ResolveString(-415535706);
		reportsInfoPanel.Size = new System.Drawing.Size(828, 54);
		reportsInfoPanel.TabIndex = 1;
		// 
		// reportsInfoTextBox
		// 
		reportsInfoTextBox.Dock = DockStyle.Fill;
		reportsInfoTextBox.Location = new System.Drawing.Point(0, 0);
		reportsInfoTextBox.Multiline = true;
		reportsInfoTextBox.Name = ResourceStore.ResolveString(-415534344);
		reportsInfoTextBox.ReadOnly = true;
		reportsInfoTextBox.Size = new System.Drawing.Size(828, 54);
		reportsInfoTextBox.TabIndex = 0;
		reportsInfoTextBox.Text = UiText.ReportsInfo();
		// 
		// rowsTab
		// 
		rowsTab.Controls.Add(rowsLayout);
		rowsTab.Location = new System.Drawing.Point(4, 22);
		rowsTab.Name = ResourceStore.ResolveString(-415534449);
		rowsTab.Padding = new Padding(3);
		rowsTab.Size = new System.Drawing.Size(840, 364);
		rowsTab.TabIndex = 6;
		rowsTab.Text = UiText.RowsTab();
		rowsTab.UseVisualStyleBackColor = true;
		// 
		// rowsLayout
		// 
		rowsLayout.ColumnCount = 1;
		rowsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		rowsLayout.Controls.Add(rowsInfoPanel, 0, 0);
		rowsLayout.Controls.Add(rowSelector, 0, 1);
		rowsLayout.Dock = DockStyle.Fill;
		rowsLayout.Location = new System.Drawing.Point(3, 3);
		rowsLayout.Name = ResourceStore.ResolveString(-415534442);
		rowsLayout.RowCount = 2;
		rowsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
		rowsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		rowsLayout.Size = new System.Drawing.Size(834, 358);
		rowsLayout.TabIndex = 0;
		// 
		// rowsInfoPanel
		// 
		rowsInfoPanel.Controls.Add(rowsInfoInnerPanel);
		rowsInfoPanel.Dock = DockStyle.Fill;
		rowsInfoPanel.Location = new System.Drawing.Point(3, 3);
		rowsInfoPanel.Name = ResourceStore.ResolveString(-415534402);
		rowsInfoPanel.Size = new System.Drawing.Size(828, 54);
		rowsInfoPanel.TabIndex = 0;
		// 
		// rowsInfoInnerPanel
		// 
		rowsInfoInnerPanel.Controls.Add(rowsInfoTextBox);
		rowsInfoInnerPanel.Dock = DockStyle.Fill;
		rowsInfoInnerPanel.Location = new System.Drawing.Point(0, 0);
		rowsInfoInnerPanel.Name = ResourceStore.ResolveString(-415534413);
		rowsInfoInnerPanel.Size = new System.Drawing.Size(828, 54);
		rowsInfoInnerPanel.TabIndex = 2;
		// 
		// rowsInfoTextBox
		// 
		rowsInfoTextBox.Dock = DockStyle.Fill;
		rowsInfoTextBox.Location = new System.Drawing.Point(0, 0);
		rowsInfoTextBox.Multiline = true;
		rowsInfoTextBox.Name = ResourceStore.ResolveString(-415531712);
		rowsInfoTextBox.ReadOnly = true;
		rowsInfoTextBox.Size = new System.Drawing.Size(828, 54);
		rowsInfoTextBox.TabIndex = 0;
		rowsInfoTextBox.Text = UiText.RowsInfo();
		// 
		// rowSelector
		// 
		rowSelector.Dock = DockStyle.Fill;
		rowSelector.Location = new System.Drawing.Point(3, 63);
		rowSelector.MinimumSize = new System.Drawing.Size(500, 200);
		rowSelector.Name = ResourceStore.ResolveString(-415531689);
		rowSelector.Size = new System.Drawing.Size(828, 292);
		rowSelector.TabIndex = 1;
		// 
		// accountsTab
		// 
		accountsTab.Controls.Add(accountsLayout);
		accountsTab.Location = new System.Drawing.Point(4, 22);
		accountsTab.Name = ResourceStore.ResolveString(-415531653);
		accountsTab.Padding = new Padding(3);
		accountsTab.Size = new System.Drawing.Size(840, 364);
		accountsTab.TabIndex = 7;
		accountsTab.Text = UiText.AccountsTab();
		accountsTab.UseVisualStyleBackColor = true;
		// 
		// accountsLayout
		// 
		accountsLayout.ColumnCount = 1;
		accountsLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		accountsLayout.Controls.Add(accountsInfoPanel, 0, 0);
		accountsLayout.Controls.Add(accountSelector, 0, 1);
		accountsLayout.Dock = DockStyle.Fill;
		accountsLayout.Location = new System.Drawing.Point(3, 3);
		accountsLayout.Name = ResourceStore.ResolveString(-415531747);
		accountsLayout.RowCount = 2;
		accountsLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
		accountsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		accountsLayout.Size = new System.Drawing.Size(834, 358);
		accountsLayout.TabIndex = 0;
		// 
		// accountsInfoPanel
		// 
		accountsInfoPanel.Controls.Add(accountsInfoTextBox);
		accountsInfoPanel.Dock = DockStyle.Fill;
		accountsInfoPanel.Location = new System.Drawing.Point(3, 3);
		accountsInfoPanel.Name = ResourceStore.ResolveString(-415531739);
		accountsInfoPanel.Size = new System.Drawing.Size(828, 54);
		accountsInfoPanel.TabIndex = 3;
		// 
		// accountsInfoTextBox
		// 
		accountsInfoTextBox.Dock = DockStyle.Fill;
		accountsInfoTextBox.Location = new System.Drawing.Point(0, 0);
		accountsInfoTextBox.Multiline = true;
		accountsInfoTextBox.Name = ResourceStore.ResolveString(-415531717);
		accountsInfoTextBox.ReadOnly = true;
		accountsInfoTextBox.Size = new System.Drawing.Size(828, 54);
		accountsInfoTextBox.TabIndex = 0;
		accountsInfoTextBox.Text = UiText.AccountsInfo();
		// 
		// accountSelector
		// 
		accountSelector.Dock = DockStyle.Fill;
		accountSelector.Location = new System.Drawing.Point(3, 63);
		accountSelector.MinimumSize = new System.Drawing.Size(500, 200);
		accountSelector.Name = ResourceStore.ResolveString(-415531574);
		accountSelector.Size = new System.Drawing.Size(828, 292);
		accountSelector.TabIndex = 4;
		// 
		// errorProvider
		// 
		errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
		errorProvider.ContainerControl = this;
		// 
		// reportImages
		// 
		reportImages.ColorDepth = ColorDepth.Depth8Bit;
		reportImages.ImageSize = new System.Drawing.Size(16, 16);
		reportImages.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// rowImages
		// 
		rowImages.ColorDepth = ColorDepth.Depth8Bit;
		rowImages.ImageSize = new System.Drawing.Size(16, 16);
		rowImages.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// accountImages
		// 
		accountImages.ColorDepth = ColorDepth.Depth8Bit;
		accountImages.ImageSize = new System.Drawing.Size(16, 16);
		accountImages.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// ShareDialog
		// 
		AcceptButton = saveButton;
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = cancelButton;
		ClientSize = new System.Drawing.Size(854, 436);
		Controls.Add(mainLayout);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStore.ResolveString(-415531545);
		ShowInTaskbar = false;
		Text = UiText.NewEntryTitle();
		FormClosing += OnFormClosing;
		FormClosed += OnFormClosed;
		mainLayout.ResumeLayout(false);
		buttonPanel.ResumeLayout(false);
		tabControl.ResumeLayout(false);
		generalTab.ResumeLayout(false);
		generalLayout.ResumeLayout(false);
		nameLabelPanel.ResumeLayout(false);
		nameLabelPanel.PerformLayout();
		descriptionLabelPanel.ResumeLayout(false);
		descriptionLabelPanel.PerformLayout();
		nameTextPanel.ResumeLayout(false);
		nameTextPanel.PerformLayout();
		descriptionTextPanel.ResumeLayout(false);
		descriptionTextPanel.PerformLayout();
		passwordPanel.ResumeLayout(false);
		changePasswordPanel.ResumeLayout(false);
		passwordGroupBox.ResumeLayout(false);
		rightsTab.ResumeLayout(false);
		rightsTab.PerformLayout();
		dataGroupBox.ResumeLayout(false);
		dataGroupBox.PerformLayout();
		rightsGroupBox.ResumeLayout(false);
		rightsGroupBox.PerformLayout();
		listingsTab.ResumeLayout(false);
		listingsTab.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(listingsGrid)).EndInit();
		listingsToolStrip.ResumeLayout(false);
		listingsToolStrip.PerformLayout();
		profilesTab.ResumeLayout(false);
		profilesTab.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(profilesGrid)).EndInit();
		profilesToolStrip.ResumeLayout(false);
		profilesToolStrip.PerformLayout();
		restrictionsTab.ResumeLayout(false);
		restrictionsTab.PerformLayout();
		reportsTab.ResumeLayout(false);
		reportsLayout.ResumeLayout(false);
		reportsInfoPanel.ResumeLayout(false);
		reportsInfoPanel.PerformLayout();
		rowsTab.ResumeLayout(false);
		rowsLayout.ResumeLayout(false);
		rowsInfoPanel.ResumeLayout(false);
		rowsInfoInnerPanel.ResumeLayout(false);
		rowsInfoInnerPanel.PerformLayout();
		accountsTab.ResumeLayout(false);
		accountsLayout.ResumeLayout(false);
		accountsInfoPanel.ResumeLayout(false);
		accountsInfoPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(errorProvider)).EndInit();
		ResumeLayout(false);

	}

	#region Permission Classes

	/// <summary>
	/// Item type for the access-level combos and grid columns. The list order sets the order shown
	/// to the user.
	/// </summary>
	internal sealed class AccessLevelItem
	{
		/// <summary>
		/// The EditMode2 value this item stands for.
		/// </summary>
		private EditMode2 permission;
		private string name;

		public AccessLevelItem(EditMode2 permission, string name)
		{
			this.permission = permission;
			this.name = name;
		}
		public EditMode2 Permission { get { return permission; } }
		public string Name { get { return name; } }

		public static IEnumerable<AccessLevelItem> GetAccessLevels()
		{
			// A new list is built on each call, so each bound control gets its own list.
			var items = new List<AccessLevelItem>();

			items.Add(new AccessLevelItem(EditMode2.None, UiText.AccessNone()));
			items.Add(new AccessLevelItem(EditMode2.View, UiText.AccessView()));
			items.Add(new AccessLevelItem(EditMode2.Edit, UiText.AccessEdit()));
			items.Add(new AccessLevelItem(EditMode2.EditAndReady, UiText.AccessEditAndReady()));

			return items;
		}
		/// <summary>
		/// Returns an empty string for any value not listed, rather than throwing.
		/// </summary>
		public static string GetAccessLevelName(EditMode2 permission)
		{
			// Example: EditMode2.View gives the UiText.AccessView() text.
			switch (permission)
			{
				case EditMode2.None: { return UiText.AccessNone(); }
				case EditMode2.View: { return UiText.AccessView(); }
				case EditMode2.Edit: { return UiText.AccessEdit(); }
				case EditMode2.EditAndReady: { return UiText.AccessEditAndReady(); }
				default: { return string.Empty; }
			}
		}
	}
	/// <summary>
	/// Item type for the view-mode combos. ViewMode.Node is shown with the same text as no access.
	/// </summary>
	internal sealed class NodeAccessItem
	{
		/// <summary>
		/// The ViewMode value this item stands for.
		/// </summary>
		private ViewMode permission;
		private readonly string name;

		public NodeAccessItem(ViewMode permission, string name)
		{
			this.permission = permission;
			this.name = name;
		}
		public ViewMode Permission { get { return permission; } }
		public string Name { get { return name; } }

		public static IEnumerable<NodeAccessItem> GetNodeAccessLevels()
		{
			// Three levels only. There is no counterpart to EditAndReady.
			var items = new List<NodeAccessItem>();

			items.Add(new NodeAccessItem(ViewMode.Node, UiText.AccessNone()));
			items.Add(new NodeAccessItem(ViewMode.View, UiText.AccessView()));
			items.Add(new NodeAccessItem(ViewMode.Edit, UiText.AccessEdit()));

			return items;
		}
		/// <summary>
		/// Returns an empty string for any value not listed.
		/// </summary>
		public static string GetNodeAccessLevelName(ViewMode permission)
		{
			// Mirrors GetAccessLevelName for the three view modes.
			switch (permission)
			{
				case ViewMode.Node: { return UiText.AccessNone(); }
				case ViewMode.View: { return UiText.AccessView(); }
				case ViewMode.Edit: { return UiText.AccessEdit(); }
				default: { return string.Empty; }
			}
		}
	}

	#endregion

	#endregion
}
