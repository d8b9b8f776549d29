using System.Drawing;

/// <summary>
/// Stand-in for the tree and list images of the program, which are not part of this source.
/// Each member hands out a new blank (transparent) placeholder bitmap of the size the code uses.
/// </summary>
internal class ImageResources
{
    internal ImageResources()
    {
    }

    private static Bitmap CreateBlank(int width, int height)
    {
        return new Bitmap(width, height);
    }

    public static Bitmap Contract() { return CreateBlank(9, 9); }
    public static Bitmap Excel16_24() { return CreateBlank(16, 16); }
    public static Bitmap Excel16_A_24() { return CreateBlank(16, 16); }
    public static Bitmap Expand() { return CreateBlank(9, 9); }
    public static Bitmap FolderIcon() { return CreateBlank(16, 16); }
    public static Bitmap FolderOpenIcon() { return CreateBlank(16, 16); }
    public static Bitmap GetAccountImage() { return CreateBlank(16, 16); }
    public static Bitmap GetContractorImage() { return CreateBlank(16, 16); }
    public static Bitmap GetFmaImage() { return CreateBlank(16, 16); }
    public static Bitmap GetFolderClosedIcon() { return CreateBlank(16, 16); }
    public static Bitmap GetFolderImage() { return CreateBlank(16, 16); }
    public static Bitmap GetFolderOpenIcon() { return CreateBlank(16, 16); }
    public static Bitmap GetIcon2() { return CreateBlank(16, 16); }
    public static Bitmap GetIcon3() { return CreateBlank(16, 16); }
    public static Bitmap GetIcon4() { return CreateBlank(16, 16); }
    public static Bitmap GetIcon5() { return CreateBlank(16, 16); }
    public static Bitmap GetIcon6() { return CreateBlank(16, 16); }
    public static Bitmap GetItemImage() { return CreateBlank(16, 16); }
    public static Bitmap GetListingImage() { return CreateBlank(16, 16); }
    public static Bitmap GetMarkedImage() { return CreateBlank(16, 16); }
    public static Bitmap GetNodeImage() { return CreateBlank(16, 16); }
    public static Bitmap GetOpenFolderImage() { return CreateBlank(16, 16); }
    public static Bitmap GetProfileImage() { return CreateBlank(16, 16); }
    public static Bitmap GetReportImage() { return CreateBlank(16, 16); }
    public static Bitmap GetRowImage() { return CreateBlank(16, 16); }
    public static Bitmap GetTemplateIcon() { return CreateBlank(16, 16); }
    public static Bitmap GetUnmarkedImage() { return CreateBlank(16, 16); }
    public static Bitmap PageItemImage() { return CreateBlank(16, 16); }
    public static Bitmap PlaceholderImage() { return CreateBlank(16, 16); }
    public static Bitmap ReportDefaultImage() { return CreateBlank(16, 16); }
    public static Bitmap ReportPublishedImage() { return CreateBlank(16, 16); }
    public static Bitmap ReportHiddenImage() { return CreateBlank(16, 16); }
    public static Bitmap ReportLockedImage() { return CreateBlank(16, 16); }
    public static Bitmap BudgetTemplateImage() { return CreateBlank(16, 16); }
    public static Bitmap ContractorItemImage() { return CreateBlank(16, 16); }
    public static Bitmap FmaItemImage() { return CreateBlank(16, 16); }
    public static Bitmap GroupClosedImage() { return CreateBlank(16, 16); }
    public static Bitmap GroupOpenImage() { return CreateBlank(16, 16); }
    public static Bitmap PaymentTemplateImage() { return CreateBlank(16, 16); }
    public static Bitmap CatalogItemImage() { return CreateBlank(16, 16); }
    public static Bitmap ProjectImage() { return CreateBlank(16, 16); }
    public static Bitmap SelectAllImage() { return CreateBlank(16, 16); }
    public static Bitmap TotalRowImage() { return CreateBlank(16, 16); }
    public static Bitmap UnselectAllImage() { return CreateBlank(16, 16); }

    public static Bitmap folder { get { return CreateBlank(16, 16); } }
    public static Bitmap statement { get { return CreateBlank(16, 16); } }
}
