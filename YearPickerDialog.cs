/*
 * Lets the user pick a budget entry for a series and a year, and marks each root row of the
 * inherited grid by whether the server lists that row's number for the selection. The constructor
 * builds a top panel with a series combo and a year combo, and hides the series row in note mode.
 * A change to either combo, the Load event and a successful LoadItems all end in RefreshData.
 * RefreshData reads both combos, sends one request and sets each row's status image.
 * ShowYearPicker runs the whole sequence: it builds the dialog, loads the catalog, shows it
 * modally, and turns the current row and combo values into a BatchKey2.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Drawing;

internal sealed class YearPickerDialog : BudgetTemplateListForm
{
    private Panel mainPanel;
    private Label serieLabel;
    private ComboBox serieComboBox;
    private Label yearLabel;
    private ComboBox yearComboBox;
    /// <summary>
    /// RefreshData overwrites this with the year combo's value on every call, so the values set in
    /// the constructor only last until the first refresh.
    /// </summary>
    private int selectedYear = -1;                                                         // année de budget choisie
    private bool isNoteMode = false;                                                       // true si en mode note, false si en mode projet
    private System.ComponentModel.IContainer components = null;

    public YearPickerDialog(bool pNote) : base(CatalogPickerForm.FormMode.TaskPicker)
    {
        isNoteMode = pNote;

        this.mainPanel = new Panel();
        // In note mode only the year row is shown, so the panel needs one row's height (30)
        // instead of two (60).
        if (this.isNoteMode)
            this.mainPanel.Height = 30;
        else
            this.mainPanel.Height = 60;
        this.mainPanel.Dock = DockStyle.Top;
        this.Controls.Add(mainPanel);

        this.serieLabel = new Label();
        this.serieLabel.Text = UiText.ListSerie();
        this.serieLabel.AutoSize = true;
        this.serieLabel.Size = new Size(43, 13);
        this.serieLabel.Location = new Point(12, 9);
        this.mainPanel.Controls.Add(this.serieLabel);

        this.serieComboBox = new ComboBox
        {
            DropDownStyle = ComboBoxStyle.DropDownList,
            Size = new Size(180, 21),
            Location = new Point(61, 6)
        };
        this.mainPanel.Controls.Add(this.serieComboBox);

        if (this.isNoteMode)
        {
            this.serieLabel.Visible = false;
            this.serieComboBox.Visible = false;
        }

        this.yearLabel = new Label();
        this.yearLabel.Text = UiText.ListYear();
        this.yearLabel.AutoSize = true;
        // With the series row hidden, the year row moves to the series row's position (y 9 for the
        // label, 6 for the combo), so no gap is left at the top.
        if (this.isNoteMode)
            this.yearLabel.Location = new Point(12, 9);
        else
            this.yearLabel.Location = new Point(12, 39);
        this.mainPanel.Controls.Add(this.yearLabel);

        this.yearComboBox = new ComboBox();
        this.yearComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        if (this.isNoteMode)
            this.yearComboBox.Location = new Point(61, 6);
        else
            this.yearComboBox.Location = new Point(61, 35);
        this.yearComboBox.Size = new Size(180, 21);
        this.mainPanel.Controls.Add(this.yearComboBox);

        // Both rows go to the aligner, even in note mode where the series row is hidden.
        ControlBinding[] box = new ControlBinding[2];
        ControlBinding serieRow = new ControlBinding();
        serieRow.SetLabel(this.serieLabel);
        serieRow.SetControl(this.serieComboBox);
        box[0] = serieRow;
        ControlBinding yearRow = new ControlBinding();
        yearRow.SetLabel(this.yearLabel);
        yearRow.SetControl(this.yearComboBox);
        box[1] = yearRow;
        // on aligne les deux lignes
        ControlLayout.AlignLabels(box);

        // on remplit les listes
        DateComboHelper.FillMonthCombo(this.serieComboBox, false);
        DateComboHelper.FillYearCombo(this.yearComboBox);

        this.IconList.Images.Add(ImageResources.Excel16_24());
        this.IconList.Images.Add(ImageResources.Excel16_A_24());

        this.serieComboBox.SelectedIndexChanged += new EventHandler(this.SerieChanged);
        this.yearComboBox.SelectedIndexChanged += new EventHandler(this.YearChanged);

        // on cache le bouton Ignorer
        this.IgnoreButton.Visible = false;

        // Setting the selections in Load raises SerieChanged and YearChanged before the explicit
        // refresh, so RefreshData can run several times while the form opens.
        this.Load += (sender, e) =>
        {
            this.ActiveControl = this.serieComboBox;
            // on choisit la série par défaut
            serieComboBox.SelectedIndex = 10;
            // on choisit 2015
            yearComboBox.SelectedItem = 2015;
            this.RefreshData();
        };

        // InitializeComponent sets Text to "Window", so the title assignment below must stay after
        // this call or it would be overwritten.
        this.InitializeComponent();

        // on regarde la dernière année sélectionnée
        this.selectedYear = TortaRo.Presentation.Properties.Settings.Default.Year;
        this.selectedYear = 2015;

        if (this.isNoteMode)
            this.Text = UiText.ExportBudgetNoteTitle();                 // titre de la fenêtre
        else
            this.Text = UiText.ExportBudgetTitle();                     // titre de la fenêtre
    }

    /// <summary>
    /// Evènement déclenché après le changement de la sélection de l'année
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void YearChanged(object sender, EventArgs e)
    {
        // The cast assumes the combo holds boxed int items. Any year other than 2015 is refused: a
        // message is shown and the selection is set back. When that reset changes the selection,
        // this handler runs again, and the second pass reaches the refresh.
        if ((int)(this.yearComboBox.SelectedItem) != 2015)
        {
            AppContext.ShowInfo(UiText.ExportWarningSerie1());
            this.yearComboBox.SelectedItem = 2015;
            return;
        }

        this.selectedYear = (int)(this.yearComboBox.SelectedItem);
        this.RefreshData();
    }

    /// <summary>
    /// Evènement déclenché lors du changement de la sélection de la série
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SerieChanged(object sender, EventArgs e)
    {
        // Same guard as YearChanged, applied to series index 10.
        if (this.serieComboBox.SelectedIndex != 10)
        {
            AppContext.ShowInfo(UiText.ExportWarningSerie2());
            this.serieComboBox.SelectedIndex = 10;
            return;
        }

        this.RefreshData();
    }

    /// <summary>
    /// Rafraîchissement des statuts affichés en fonction de la série et de l'année sélectionnées
    /// </summary>
    private void RefreshData()
    {
        // on récupère la série sélectionnée
        int idserie = DateComboHelper.GetSelectedMonth(this.serieComboBox, false);

        // pas en mode projet
        bool pproj = false;
        // pproj is true exactly in note mode, and this flag goes into the request.
        if (this.isNoteMode == true)
            pproj = true;

        // on charge les notes concernées
        this.selectedYear = (int)this.yearComboBox.SelectedItem;
        // One request is sent per refresh, built from the session's limit and owner id plus the
        // selected series and year. Any result other than Success shows its description and leaves
        // the row icons unchanged.
        TableResult4 ret_load_note = DelegateBridge.ConvertConfigRequest4ToTableResult4(new ConfigRequest4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), idserie, this.selectedYear, pproj));

        if (ret_load_note.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(ret_load_note.GetDescription());
            return;
        }

        // Used as a set of the returned numbers: the values are never read, and a duplicate number
        // just overwrites the same key.
        Dictionary<int, string> note_loaded = new Dictionary<int, string>();
        foreach (int id_note in ret_load_note.GetValues())
            note_loaded[id_note] = null;

        // on parcourt les lignes et on actualise l'icône de statut
        foreach (TreeGridRow cur_note in this.EnumerateRootRows())
        {
            // Rows whose Tag is not a PageRecord keep their current icon. Example: if the result
            // holds 12 and 40, a row numbered 12 gets image 3 and a row numbered 7 gets image 4.
            PageRecord cur_info = cur_note.Tag as PageRecord;

            if (cur_info != null)
            {
                if (note_loaded.ContainsKey(cur_info.GetNumber()) == true)
                    cur_note.SetImageIndex(3);      // A générer
                else
                    cur_note.SetImageIndex(4);      // Non générée
            }
        }

        this.Grid.ExpandAll();
    }

    protected override bool CanOpen() { return false; }

    protected override bool AllowsClose() { return false; }

    /// <summary>
    /// Icons are refreshed only after the base load succeeds, so the rows they apply to exist.
    /// </summary>
    protected override bool LoadItems()
    {
        bool ret = base.LoadItems();
        if (ret == false)
            return false;

        this.RefreshData();
        return true;
    }

    /// <summary>
    /// Opérateur permettant de choisir les notes parmi une série d'une année donnée
    /// </summary>
    /// <param name="pnote"></param>
    /// <returns></returns>
    public static BatchKey2 ShowYearPicker(bool pnote)
    {
        using (YearPickerDialog exportdlg = new YearPickerDialog(pnote))
        {
            // If the catalog fails to load, null is returned without the dialog being shown.
            if (!(exportdlg.LoadCatalog(false)))
                return (null);

            exportdlg.HideAllActions();

            DialogResult result = exportdlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                // OK with no current row returns null, as do Ignore and every other dialog result.
                if (exportdlg.Grid.GetCurrentRow() != null)
                {
                    BatchKey2 res = new BatchKey2();
                    res.SetPage((PageRecord)exportdlg.Grid.GetCurrentRow().Tag);

                    int idserie = DateComboHelper.GetSelectedMonth(exportdlg.serieComboBox, false);

                    res.SetTitle(exportdlg.serieComboBox.Text);
                    res.SetYear((int)exportdlg.yearComboBox.SelectedItem);
                    res.SetIsAdHoc(false);

                    // In note mode the month returned is forced to 0 and the key is flagged ad
                    // hoc, whatever the series combo shows.
                    if (pnote == true)
                    {
                        idserie = 0;
                        res.SetIsAdHoc(true);
                    }

                    res.SetMonth(idserie);

                    return (res);
                }

                return (null);
            }

            if (result == DialogResult.Ignore)
                return (null);
        }

        return (null);
    }

    protected override void ShowBusy() { }

    protected override void HideBusy() { }

    protected override bool CanCreateItem() { return false; }

    protected override bool CanCopyItem() { return false; }

    /// <summary>
    /// components is created in InitializeComponent and is released only on an explicit dispose,
    /// before the base form cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
            this.components.Dispose();
        base.Dispose(disposing);
    }

    #region Code généré par le Concepteur Windows Form
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Text = "Window";
    }

    #endregion

}
