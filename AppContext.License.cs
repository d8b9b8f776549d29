using System;
using System.IO;

/// <summary>
/// The licence: the stored licence file, verified again when it changes.
/// </summary>
internal static partial class AppContext
{
    private static string licensePath;
    private static DateTime licenseTime;
    private static ConfigDocument license;

    /// <summary>
    /// The licence, verified again from the stored file (once per change of the file). Without a
    /// file that verifies, the document returned is not valid and what it gates stays off.
    /// </summary>
    public static ConfigDocument GetLicense()
    {
        string path = GetLicenseFilePath();
        DateTime time = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
        if (license != null && path == licensePath && time == licenseTime)
        {
            return license;
        }
        ConfigDocument document = null;
        if (time != DateTime.MinValue)
        {
            document = ActivationForm.VerifyLicense(File.ReadAllBytes(path));
        }
        licensePath = path;
        licenseTime = time;
        license = document ?? new ConfigDocument();
        return license;
    }
}
