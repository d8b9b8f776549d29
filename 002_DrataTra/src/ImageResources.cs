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
    public static Bitmap nul() { return CreateBlank(16, 16); }
    public static Bitmap num() { return CreateBlank(16, 16); }
    public static Bitmap nup() { return CreateBlank(16, 16); }
    public static Bitmap nur() { return CreateBlank(16, 16); }
    public static Bitmap nus() { return CreateBlank(16, 16); }
    public static Bitmap nuu() { return CreateBlank(16, 16); }
    public static Bitmap nuw() { return CreateBlank(16, 16); }
    public static Bitmap nve() { return CreateBlank(16, 16); }
    public static Bitmap nvh() { return CreateBlank(16, 16); }
    public static Bitmap nvi() { return CreateBlank(16, 16); }
    public static Bitmap nvk() { return CreateBlank(16, 16); }
    public static Bitmap nvl() { return CreateBlank(16, 16); }
    public static Bitmap nvo() { return CreateBlank(16, 16); }
    public static Bitmap nvt() { return CreateBlank(16, 16); }
    public static Bitmap nvy() { return CreateBlank(16, 16); }
    public static Bitmap nwa() { return CreateBlank(16, 16); }
    public static Bitmap nwb() { return CreateBlank(16, 16); }

    public static Bitmap folder { get { return CreateBlank(16, 16); } }
    public static Bitmap statement { get { return CreateBlank(16, 16); } }
}
