/*
 * Provides the strings of one embedded resource set, one message per GetMessageN method. The
 * ResourceManager is created on the first GetResourceManager call and reused after that; every
 * lookup uses resourceCulture, which SetCulture changes for the whole class.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Diagnostics;
using System.Globalization;

[DebuggerNonUserCode(),
 GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal class ReportMessages
{
    private static ResourceManager resourceManager;
    /// <summary>
    /// Null by default, so lookups fall back to the current UI culture.
    /// </summary>
    private static CultureInfo resourceCulture;

    internal ReportMessages()
    {
    }

    public static ResourceManager GetResourceManager()
    {
        // Only the first call constructs the manager; later calls return the cached instance.
        if (object.ReferenceEquals(resourceManager, null))
        {
            ResourceManager @as = new ResourceManager(@"FinancialManagerBudget.ae.api_new_messages",
                typeof (ReportMessages).Assembly);
            resourceManager = @as;
        }
        return resourceManager;
    }

    public static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    /// <summary>
    /// Affects every later call, including calls from other threads, since the field is static.
    /// </summary>
    public static void SetCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    /// <summary>
    /// GetMessage1 to GetMessage9 read keys m_ctrl_1 to m_ctrl_9 in order; a missing key yields
    /// null rather than an exception.
    /// </summary>
    public static string GetMessage1()
    {
        return GetResourceManager().GetString(@"m_ctrl_1", resourceCulture);
    }

    public static string GetMessage2()
    {
        return GetResourceManager().GetString(@"m_ctrl_2", resourceCulture);
    }

    public static string GetMessage3()
    {
        return GetResourceManager().GetString(@"m_ctrl_3", resourceCulture);
    }

    public static string GetMessage4()
    {
        return GetResourceManager().GetString(@"m_ctrl_4", resourceCulture);
    }

    public static string GetMessage5()
    {
        return GetResourceManager().GetString(@"m_ctrl_5", resourceCulture);
    }

    public static string GetMessage6()
    {
        return GetResourceManager().GetString(@"m_ctrl_6", resourceCulture);
    }

    public static string GetMessage7()
    {
        return GetResourceManager().GetString(@"m_ctrl_7", resourceCulture);
    }

    public static string GetMessage8()
    {
        return GetResourceManager().GetString(@"m_ctrl_8", resourceCulture);
    }

    public static string GetMessage9()
    {
        return GetResourceManager().GetString(@"m_ctrl_9", resourceCulture);
    }
}
