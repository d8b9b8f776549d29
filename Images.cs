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
    public static Bitmap InsertImage() { return CreateBlank(16, 16); }
    public static Bitmap MoveDownImage() { return CreateBlank(16, 16); }
    public static Bitmap BackImage() { return CreateBlank(16, 16); }
    public static Bitmap ForwardImage() { return CreateBlank(16, 16); }
    public static Bitmap MoveUpImage() { return CreateBlank(16, 16); }
    public static Bitmap StatusImage() { return CreateBlank(16, 16); }
    public static Bitmap CancelButtonImage() { return CreateBlank(16, 16); }
    public static Bitmap CloseButtonImage() { return CreateBlank(16, 16); }
    public static Bitmap CollapseAllImage() { return CreateBlank(16, 16); }
    public static Bitmap SaveRecordsImage() { return CreateBlank(16, 16); }
    public static Bitmap PropertiesImage() { return CreateBlank(16, 16); }
    public static Bitmap FileTransferImage() { return CreateBlank(16, 16); }
    public static Bitmap EditImage() { return CreateBlank(16, 16); }
    public static Bitmap CopyGridImage() { return CreateBlank(16, 16); }
    public static Bitmap ExpandAllImage() { return CreateBlank(16, 16); }
    public static Bitmap LoadPlanImage() { return CreateBlank(16, 16); }
    public static Bitmap InsertSiblingImage() { return CreateBlank(16, 16); }
    public static Bitmap NewDatabaseImage() { return CreateBlank(16, 16); }
    public static Bitmap ImportItemsImage() { return CreateBlank(16, 16); }
    public static Bitmap ExportItemsImage() { return CreateBlank(16, 16); }
    public static Bitmap PrintButtonImage() { return CreateBlank(16, 16); }
    public static Bitmap RefreshImage() { return CreateBlank(16, 16); }
    public static Bitmap CopyToNewImage() { return CreateBlank(16, 16); }
    public static Bitmap ImportRecordsImage() { return CreateBlank(16, 16); }
    public static Bitmap DeleteImage() { return CreateBlank(16, 16); }
    public static Bitmap SaveImage() { return CreateBlank(16, 16); }
    public static Bitmap FindImage() { return CreateBlank(16, 16); }
    public static Bitmap SelectImage() { return CreateBlank(16, 16); }
    public static Bitmap IgnoreImage() { return CreateBlank(16, 16); }
    public static Bitmap SelectAllImage() { return CreateBlank(16, 16); }
    public static Bitmap SettingsImportImage() { return CreateBlank(16, 16); }
    public static Bitmap SummaryImage() { return CreateBlank(16, 16); }
    public static Bitmap DeselectAllImage() { return CreateBlank(16, 16); }

    public static Bitmap Cancel { get { return CreateBlank(16, 16); } }
    public static Bitmap CheckAll { get { return CreateBlank(16, 16); } }
    public static Bitmap Ok { get { return CreateBlank(16, 16); } }
    public static Bitmap SaveFile { get { return CreateBlank(16, 16); } }
    public static Bitmap UncheckAll { get { return CreateBlank(16, 16); } }
    public static Bitmap cancel { get { return CreateBlank(16, 16); } }
    public static Bitmap open { get { return CreateBlank(16, 16); } }
}
