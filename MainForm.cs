using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The main MDI window: the parent of every list and document window, with the menu that opens the
/// top-level screens nothing else opens.
/// </summary>
public partial class MainForm : Form
{
    private MenuStrip menu;

    private ToolStripMenuItem fileMenu;

    private ToolStripMenuItem catalogsMenu;

    private ToolStripMenuItem documentsMenu;

    private ToolStripMenuItem reportsMenu;

    private ToolStripMenuItem serviceMenu;

    private ToolStripMenuItem windowMenu;

    public MainForm()
    {
        this.InitializeComponent();
        AppContext.SetMainForm(this);
    }

    private void InitializeComponent()
    {
        this.menu = new MenuStrip();
        this.fileMenu = new ToolStripMenuItem("File");
        this.catalogsMenu = new ToolStripMenuItem("Catalogs");
        this.documentsMenu = new ToolStripMenuItem("Documents");
        this.reportsMenu = new ToolStripMenuItem("Reports");
        this.serviceMenu = new ToolStripMenuItem("Service");
        this.windowMenu = new ToolStripMenuItem("Window");
        this.menu.Items.AddRange(new ToolStripItem[] { this.fileMenu, this.catalogsMenu, this.documentsMenu, this.reportsMenu, this.serviceMenu, this.windowMenu });
        this.menu.MdiWindowListItem = this.windowMenu;
        this.AddMenuEntry(this.fileMenu, "Exit", this.Close);
        this.AddMenuEntry(this.serviceMenu, "Settings", TortaRo.Presentation.SettingsDialog.ShowSettings);
        this.AddMenuEntry(this.serviceMenu, "Licence", delegate { ActivationForm.PromptActivation(); });
        this.AddEntriesMenuEntries();
        this.AddBudgetMenuEntries();
        this.AddCatalogsMenuEntries();
        this.AddReportsMenuEntries();
        this.MainMenuStrip = this.menu;
        this.Controls.Add(this.menu);
        this.IsMdiContainer = true;
        this.Text = "DrataTra";
        this.ClientSize = new Size(1024, 700);
        this.StartPosition = FormStartPosition.CenterScreen;
    }

    /// <summary>
    /// The menu entries of each part of the program, each in the file of its part.
    /// </summary>
    partial void AddEntriesMenuEntries();

    partial void AddBudgetMenuEntries();

    partial void AddCatalogsMenuEntries();

    partial void AddReportsMenuEntries();

    /// <summary>
    /// Adds an entry that runs the given action to one of the main menus.
    /// </summary>
    private void AddMenuEntry(ToolStripMenuItem parent, string text, Action open)
    {
        ToolStripMenuItem item = new ToolStripMenuItem(text);
        item.Click += delegate { open(); };
        parent.DropDownItems.Add(item);
    }
}
