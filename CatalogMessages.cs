/*
 * Looks up localized strings from one embedded resource set through a lazily created
 * ResourceManager. GetResourceManager builds the manager on first use and caches it in a static
 * field; every GetMessageN goes through it with the shared resourceCulture, which SetCulture
 * changes for all later lookups.
 */
using System.Resources;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Globalization;

[DebuggerNonUserCode(),
 GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal class CatalogMessages
{
    /// <summary>
    /// Null until the first GetResourceManager call.
    /// </summary>
    private static ResourceManager resourceManager;
    /// <summary>
    /// Null by default, which makes ResourceManager use the current UI culture of the calling
    /// thread.
    /// </summary>
    private static CultureInfo resourceCulture;

    internal CatalogMessages()
    {
    }

    public static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            ResourceManager @as = new ResourceManager(@"FinancialManagerBudget.ae.App_GlobalResources",
                typeof (CatalogMessages).Assembly);
            resourceManager = @as;
        }
        return resourceManager;
    }

    public static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    /// <summary>
    /// Takes effect on the next lookup; passing null returns lookups to the current UI culture.
    /// </summary>
    public static void SetCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    /// <summary>
    /// Each GetMessageN returns the string stored under one fixed key, or null if the resource set
    /// has no such key.
    /// </summary>
    public static string GetMessage1()
    {
        return GetResourceManager().GetString(@"0", resourceCulture);
    }

    public static string GetMessage2()
    {
        return GetResourceManager().GetString(@"1", resourceCulture);
    }

    public static string GetMessage3()
    {
        return GetResourceManager().GetString(@"2", resourceCulture);
    }

    public static string GetMessage4()
    {
        return GetResourceManager().GetString(@"app_name_c", resourceCulture);
    }

    public static string GetMessage5()
    {
        return GetResourceManager().GetString(@"app_name_s", resourceCulture);
    }

    public static string GetMessage6()
    {
        return GetResourceManager().GetString(@"app_right_reserv", resourceCulture);
    }

    public static string GetMessage7()
    {
        return GetResourceManager().GetString(@"app_ver_1", resourceCulture);
    }

    public static string GetMessage8()
    {
        return GetResourceManager().GetString(@"app_ver_2", resourceCulture);
    }

    public static string GetMessage9()
    {
        return GetResourceManager().GetString(@"app_ver_no", resourceCulture);
    }

    public static string GetMessage10()
    {
        return GetResourceManager().GetString(@"app_url", resourceCulture);
    }
}
