/*
 * Fetches a table of groups and statements for the current session, shows it as a tree and returns
 * the search criteria attached to the statement the user picks, or null. ShowAndPick loads the
 * table, assigns it to the dialog and then calls initialize, which needs the table and must run
 * before ShowDialog. initialize fills the status dictionary before it builds the tree, because
 * addChildNodes reads that dictionary to decide which statements to show. Selecting a node runs
 * updateOpen, which enables Open only for statement leaves, and double-clicking such a leaf closes
 * the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed partial class TreeSelectionDialog : Form
{
    /// <summary>
    /// Set by ShowAndPick before initialize, which calls GetNodes and GetColumns on it, so it must
    /// not be null by then.
    /// </summary>
    private TableDefinition4 table;
    private bool functionalityActive;
    /// <summary>
    /// Maps a statement number to a status taken from the session's slot ranges. A missing number
    /// or a zero status hides that statement from users who are not super users.
    /// </summary>
    private Dictionary<int, EditMode2> statementStatusesByIdDict = new Dictionary<int, EditMode2>();

    public TreeSelectionDialog()
    {
        InitializeComponent();

        // The order sets the image indexes: 0 is the folder used for group nodes and 1 is the
        // statement image used for leaves, as addChildNodes assigns them.
        imageList.Images.Add(ImageResources.folder);
        imageList.Images.Add(ImageResources.statement);

        layout();
    }

    private void layout()
    {
        SuspendLayout();

        ControlBinding[] bindings = new ControlBinding[2];

        ControlBinding monthBinding = new ControlBinding();
        monthBinding.SetLabel(gripperLabel);
        monthBinding.SetControl(comboBoxLabel);
        bindings[0] = monthBinding;

        ControlBinding yearBinding = new ControlBinding();
        yearBinding.SetLabel(gripperDescription);
        yearBinding.SetControl(comboBoxDescription);
        bindings[1] = yearBinding;

        ControlLayout.AlignLabels(bindings);

        ResumeLayout(true);
    }

    /// <summary>
    /// Works recursively: each group becomes a node tagged with its GroupNode, then its child
    /// groups and tags are added beneath it. Each visible statement becomes a leaf tagged with a
    /// SearchCriteria2. A null parent adds to the tree's root, and a null array is skipped.
    /// </summary>
    private void addChildNodes(TreeNode parent, GroupNode[] groups, Listing[] statements)
    {
        if (groups != null)
        {
            foreach (GroupNode group in groups)
            {
                TreeNode node = null;

                if (parent == null)
                {
                    node = treeView.Nodes.Add(group.GetName());
                }
                else
                {
                    node = parent.Nodes.Add(group.GetName());
                }

                node.Tag = group;

                addChildNodes(node, group.GetChildren7(), group.GetTags());

                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
            }
        }

        if (statements != null)
        {
            foreach (Listing statement in statements)
            {
                EditMode2 statementStatus;

                // Super users see every statement as EditAndReady. Other users see a statement
                // only if the dictionary holds a nonzero status for its number; for example, an
                // entry of 7 mapped to 0 skips statement 7.
                if (AppContext.GetSession().IsSuperUser())
                {
                    statementStatus = EditMode2.EditAndReady;
                }
                else if (!statementStatusesByIdDict.TryGetValue(statement.GetNumber(), out statementStatus) || statementStatus == 0)
                {
                    continue;
                }

                TreeNode currentNode = null;

                if (parent == null)
                {
                    currentNode = treeView.Nodes.Add(statement.GetTitle());
                }
                else
                {
                    currentNode = parent.Nodes.Add(statement.GetTitle());
                }

                SearchCriteria2 criteria = new SearchCriteria2();

                criteria.Context = statement;
                criteria.Filter = statementStatus;

                currentNode.Tag = criteria;

                currentNode.ImageIndex = 1;
                currentNode.SelectedImageIndex = 1;
            }
        }
    }

    private void comboBoxDescription_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    private void comboBoxLabel_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    private void initialize()
    {
        if (!functionalityActive)
        {
            // Shrinking the 80-pixel first row to zero hides the month and year filters and leaves
            // the full height to the tree.
            layoutPannel.RowStyles[0].Height = 0;
        }
        else
        {
            DateComboHelper.FillMonthCombo(comboBoxLabel, false);
            DateComboHelper.FillYearCombo(comboBoxDescription);
        }

        // Preenche o dicionário de status dos extratos para associar id/status com rapidez
        foreach (SlotRange status in AppContext.GetSession().GetSlotRanges())
        {
            // The indexer is used rather than Add, so a repeated index keeps the last range's
            // value instead of throwing.
            statementStatusesByIdDict[status.GetIndex()] = status.GetEnd();
        }

        addChildNodes(null, table.GetNodes(), table.GetColumns());

        // Open stays disabled until AfterSelect runs updateOpen on a statement leaf.
        openButton.Enabled = false;

        treeView.ExpandAll();
    }

    private void openButton_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
        updateOpen();
    }

    private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        if (updateOpen())
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// Returns true only when the selected node's tag is a SearchCriteria2, that is, a statement
    /// leaf. Group nodes carry a GroupNode tag and so disable Open.
    /// </summary>
    private bool updateOpen()
    {
        if (treeView.SelectedNode == null)
        {
            openButton.Enabled = false;
            return false;
        }

        Object tag = treeView.SelectedNode.Tag;

        if (tag == null)
        {
            openButton.Enabled = false;
            return false;
        }

        SearchCriteria2 criteria = tag as SearchCriteria2;

        if (criteria == null)
        {
            openButton.Enabled = false;
            return false;
        }

        openButton.Enabled = true;
        return true;
    }

    public static SearchCriteria2 ShowAndPick()
    {
        // If the load does not report Success, the error description is shown and null is returned
        // without opening the dialog.
        TableDefinition4 result = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return null;
        }

        using (TreeSelectionDialog form = new TreeSelectionDialog())
        {
            form.table = result;

            form.initialize();

            if (form.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            // These checks repeat updateOpen's tests on the final selection, so an OK result
            // without a statement leaf selected returns null.
            TreeNode selectedNode = form.treeView.SelectedNode;

            if (selectedNode == null)
            {
                return null;
            }

            Object tag = selectedNode.Tag;

            if (tag == null)
            {
                return null;
            }

            SearchCriteria2 criteria = tag as SearchCriteria2;

            if (criteria == null)
            {
                return null;
            }

            return criteria;
        }
    }
}
