using System.Drawing;

/// <summary>
/// Stand-in for the toolbar and button images of the program, which are not part of this source.
/// Each member hands out a new blank (transparent) placeholder bitmap of the size the code uses.
/// </summary>
internal class Images
{
    internal Images()
    {
    }

    private static Bitmap CreateBlank(int width, int height)
    {
        return new Bitmap(width, height);
    }

    public static Bitmap AddIcon() { return CreateBlank(16, 16); }
    public static Bitmap CancelIcon() { return CreateBlank(16, 16); }
    public static Bitmap CheckAllIcon() { return CreateBlank(16, 16); }
    public static Bitmap CloseIcon() { return CreateBlank(16, 16); }
    public static Bitmap CollapseAll() { return CreateBlank(16, 16); }
    public static Bitmap CollapseAllIcon() { return CreateBlank(16, 16); }
    public static Bitmap Copy() { return CreateBlank(16, 16); }
    public static Bitmap CopyIcon() { return CreateBlank(16, 16); }
    public static Bitmap DeleteIcon() { return CreateBlank(16, 16); }
    public static Bitmap ExpandAll() { return CreateBlank(16, 16); }
    public static Bitmap ExpandAllIcon() { return CreateBlank(16, 16); }
    public static Bitmap ExportImage() { return CreateBlank(16, 16); }
    public static Bitmap Find() { return CreateBlank(16, 16); }
    public static Bitmap GetCancelImage() { return CreateBlank(16, 16); }
    public static Bitmap GetCloseImage() { return CreateBlank(16, 16); }
    public static Bitmap GetCollapseImage() { return CreateBlank(16, 16); }
    public static Bitmap GetCopyImage() { return CreateBlank(16, 16); }
    public static Bitmap GetExpandImage() { return CreateBlank(16, 16); }
    public static Bitmap GetFindImage() { return CreateBlank(16, 16); }
    public static Bitmap GetImportImage() { return CreateBlank(16, 16); }
    public static Bitmap GetOkImage() { return CreateBlank(16, 16); }
    public static Bitmap GetPasswordImage() { return CreateBlank(16, 16); }
    public static Bitmap GetPrintImage() { return CreateBlank(16, 16); }
    public static Bitmap GetSaveImage() { return CreateBlank(16, 16); }
    public static Bitmap GroupIcon() { return CreateBlank(16, 16); }
    public static Bitmap OkIcon() { return CreateBlank(16, 16); }
    public static Bitmap OpenImage() { return CreateBlank(16, 16); }
    public static Bitmap Print() { return CreateBlank(16, 16); }
    public static Bitmap PrintIcon() { return CreateBlank(16, 16); }
    public static Bitmap PrintImage() { return CreateBlank(16, 16); }
    public static Bitmap SaveIcon() { return CreateBlank(16, 16); }
    public static Bitmap SelectAllIcon() { return CreateBlank(16, 16); }
    public static Bitmap UncheckAllIcon() { return CreateBlank(16, 16); }
    public static Bitmap zoa() { return CreateBlank(16, 16); }
    public static Bitmap zob() { return CreateBlank(16, 16); }
    public static Bitmap zoc() { return CreateBlank(16, 16); }
    public static Bitmap zod() { return CreateBlank(16, 16); }
    public static Bitmap zoe() { return CreateBlank(16, 16); }
    public static Bitmap zof() { return CreateBlank(16, 16); }
    public static Bitmap zon() { return CreateBlank(16, 16); }
    public static Bitmap zot() { return CreateBlank(16, 16); }
    public static Bitmap zou() { return CreateBlank(16, 16); }
    public static Bitmap zov() { return CreateBlank(16, 16); }
    public static Bitmap zox() { return CreateBlank(16, 16); }
    public static Bitmap zoy() { return CreateBlank(16, 16); }
    public static Bitmap zoz() { return CreateBlank(16, 16); }
    public static Bitmap zpa() { return CreateBlank(16, 16); }
    public static Bitmap zpb() { return CreateBlank(16, 16); }
    public static Bitmap zpd() { return CreateBlank(16, 16); }
    public static Bitmap zpe() { return CreateBlank(16, 16); }
    public static Bitmap zpo() { return CreateBlank(16, 16); }
    public static Bitmap zpq() { return CreateBlank(16, 16); }
    public static Bitmap zpr() { return CreateBlank(16, 16); }
    public static Bitmap zpx() { return CreateBlank(16, 16); }
    public static Bitmap zpz() { return CreateBlank(16, 16); }
    public static Bitmap zqa() { return CreateBlank(16, 16); }
    public static Bitmap zqc() { return CreateBlank(16, 16); }
    public static Bitmap zqd() { return CreateBlank(16, 16); }
    public static Bitmap zqf() { return CreateBlank(16, 16); }
    public static Bitmap zqg() { return CreateBlank(16, 16); }
    public static Bitmap zqh() { return CreateBlank(16, 16); }
    public static Bitmap zqi() { return CreateBlank(16, 16); }
    public static Bitmap zqj() { return CreateBlank(16, 16); }
    public static Bitmap zql() { return CreateBlank(16, 16); }
    public static Bitmap zqm() { return CreateBlank(16, 16); }
    public static Bitmap zqn() { return CreateBlank(16, 16); }

    public static Bitmap Cancel { get { return CreateBlank(16, 16); } }
    public static Bitmap CheckAll { get { return CreateBlank(16, 16); } }
    public static Bitmap Ok { get { return CreateBlank(16, 16); } }
    public static Bitmap SaveFile { get { return CreateBlank(16, 16); } }
    public static Bitmap UncheckAll { get { return CreateBlank(16, 16); } }
    public static Bitmap cancel { get { return CreateBlank(16, 16); } }
    public static Bitmap open { get { return CreateBlank(16, 16); } }
}
