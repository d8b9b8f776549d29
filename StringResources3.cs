using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

/// <summary>
/// Доступ к строковым ресурсам
/// </summary>
[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class StringResources3
{
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal StringResources3()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (ReferenceEquals(resourceManager, null))
        {
            ResourceManager manager = new ResourceManager(ResourceStore.ResolveString(-415565589), typeof(StringResources3).Assembly);
            resourceManager = manager;
        }
        return resourceManager;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    internal static string ResourceString01()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565680), resourceCulture);
    }

    internal static string ResourceString02()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565638), resourceCulture);
    }

    internal static string ResourceString03()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564986), resourceCulture);
    }

    internal static string ResourceString04()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564947), resourceCulture);
    }

    internal static string ResourceString05()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564944), resourceCulture);
    }

    internal static string ResourceString06()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565026), resourceCulture);
    }

    internal static string ResourceString07()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415606369), resourceCulture);
    }

    internal static string ResourceString08()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564993), resourceCulture);
    }

    internal static string ResourceString09()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415606176), resourceCulture);
    }

    internal static string ResourceString10()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564855), resourceCulture);
    }

    internal static string ResourceString11()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564848), resourceCulture);
    }

    internal static string ResourceString12()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564812), resourceCulture);
    }

    internal static string ResourceString13()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564925), resourceCulture);
    }

    internal static string ResourceString14()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415564867), resourceCulture);
    }

    internal static string ResourceString15()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565237), resourceCulture);
    }

    internal static string ResourceString16()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565230), resourceCulture);
    }

    internal static string ResourceString17()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565192), resourceCulture);
    }

    internal static string ResourceString18()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565301), resourceCulture);
    }

    internal static string ResourceString19()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565267), resourceCulture);
    }

    internal static string ResourceString20()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565254), resourceCulture);
    }

    internal static string ResourceString21()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565094), resourceCulture);
    }

    internal static string ResourceString22()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415629115), resourceCulture);
    }

    internal static string ResourceString23()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565068), resourceCulture);
    }

    internal static string ResourceString24()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565154), resourceCulture);
    }

    internal static string ResourceString25()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415565141), resourceCulture);
    }

    internal static string ResourceString26()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578803), resourceCulture);
    }

    internal static string ResourceString27()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578791), resourceCulture);
    }

    internal static string ResourceString28()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415621928), resourceCulture);
    }

    internal static string ResourceString29()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578781), resourceCulture);
    }

    internal static string ResourceString30()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578765), resourceCulture);
    }

    internal static string ResourceString31()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578855), resourceCulture);
    }
}
