/*
 * Reads localized strings from its own embedded resource set, in the same way as CatalogMessages
 * and ReportMessages. GetResourceManager creates the manager on first use and caches it; each
 * GetMessageN returns the string under one fixed key for resourceCulture, or null when the key is
 * absent.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Diagnostics;
using System.Globalization;

[DebuggerNonUserCode(),
 GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ErrorMessages
{
    private static ResourceManager resourceManager;
    /// <summary>
    /// Null by default, meaning the current UI culture; SetCulture changes it for every later
    /// lookup.
    /// </summary>
    private static CultureInfo resourceCulture;

    internal ErrorMessages()
    {
    }

    public static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            ResourceManager @as = new ResourceManager(@"FinancialManagerBudget.ae.api_cou_2", typeof (ErrorMessages).Assembly);
            resourceManager = @as;
        }
        return resourceManager;
    }

    public static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    public static void SetCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    /// <summary>
    /// GetMessage1 through GetMessage5 each map to a distinct key, in declaration order.
    /// </summary>
    public static string GetMessage1()
    {
        return GetResourceManager().GetString(@"cap_hel_err", resourceCulture);
    }

    public static string GetMessage2()
    {
        return GetResourceManager().GetString(@"cap_hel_er1", resourceCulture);
    }

    public static string GetMessage3()
    {
        return GetResourceManager().GetString(@"cap_hel_fil", resourceCulture);
    }

    public static string GetMessage4()
    {
        return GetResourceManager().GetString(@"cap_fil", resourceCulture);
    }

    public static string GetMessage5()
    {
        return GetResourceManager().GetString(@"cap_err", resourceCulture);
    }
}
