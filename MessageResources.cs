using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

/// <summary>
///   أحد الفصول ذات الكتابة المقواة لاستخدام الموارد للبحث عن سلاسل محلية.
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed class MessageResources
{
    private static ResourceManager resourceManager;

    private static CultureInfo resourceCulture;

    internal MessageResources()
    {
    }

    /// <summary>
    ///   يعيد مثيل ResourceManager المخزن مؤقًا والمستخدم بواسطة هذه الفئة.
    /// </summary>
    public static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            resourceManager = new ResourceManager(ResourceStore.ResolveString(-415587242), typeof(MessageResources).Assembly);
        }
        return resourceManager;
    }

    /// <summary>
    ///   يتجاوز خاصية CurrentUICulture الخاصة بالمؤشر الحالي لسلة الموارد هذه، وذلك باستخدام
    ///   نفس الفئة ذات الكتابة المقواة.
    /// </summary>
    public static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    public static void SetResourceCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    public static string GetMessage01()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572342), resourceCulture);
    }

    public static string GetMessage02()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572308), resourceCulture);
    }

    public static string GetMessage03()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573683), resourceCulture);
    }

    public static string GetMessage04()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573674), resourceCulture);
    }

    public static string GetMessage05()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573642), resourceCulture);
    }

    public static string GetMessage06()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573735), resourceCulture);
    }

    public static string GetMessage07()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573699), resourceCulture);
    }

    public static string GetMessage08()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573544), resourceCulture);
    }

    public static string GetMessage09()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573506), resourceCulture);
    }

    public static string GetMessage10()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573605), resourceCulture);
    }

    public static string GetMessage11()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573579), resourceCulture);
    }

    public static string GetMessage12()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573930), resourceCulture);
    }

    public static string GetMessage13()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573901), resourceCulture);
    }

    public static string GetMessage14()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574000), resourceCulture);
    }

    public static string GetMessage15()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573963), resourceCulture);
    }

    public static string GetMessage16()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579730), resourceCulture);
    }

    public static string GetMessage17()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573801), resourceCulture);
    }

    public static string GetMessage18()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573776), resourceCulture);
    }

    public static string GetMessage19()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573865), resourceCulture);
    }

    public static string GetMessage20()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573827), resourceCulture);
    }

    public static string GetMessage21()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573182), resourceCulture);
    }

    public static string GetMessage22()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573144), resourceCulture);
    }

    public static string GetMessage23()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573235), resourceCulture);
    }

    public static string GetMessage24()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573225), resourceCulture);
    }

    public static string GetMessage25()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573185), resourceCulture);
    }

    public static string GetMessage26()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573053), resourceCulture);
    }

    public static string GetMessage27()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573023), resourceCulture);
    }

    public static string GetMessage28()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573110), resourceCulture);
    }

    public static string GetMessage29()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573076), resourceCulture);
    }

    public static string GetMessage30()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573062), resourceCulture);
    }

    public static string GetMessage31()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573429), resourceCulture);
    }

    public static string GetMessage32()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573387), resourceCulture);
    }

    public static string GetMessage33()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573501), resourceCulture);
    }

    public static string GetMessage34()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573487), resourceCulture);
    }

    public static string GetMessage35()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573298), resourceCulture);
    }

    public static string GetMessage36()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573294), resourceCulture);
    }

    public static string GetMessage37()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574072), resourceCulture);
    }

    public static string GetMessage38()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573373), resourceCulture);
    }

    public static string GetMessage39()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415573316), resourceCulture);
    }

    public static string GetMessage40()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586997), resourceCulture);
    }

    public static string GetMessage41()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586961), resourceCulture);
    }

    public static string GetMessage42()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587059), resourceCulture);
    }

    public static string GetMessage43()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587049), resourceCulture);
    }

    public static string GetMessage44()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587024), resourceCulture);
    }

    public static string GetMessage45()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586842), resourceCulture);
    }

    public static string GetMessage46()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415623146), resourceCulture);
    }

    public static string GetMessage47()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586914), resourceCulture);
    }

    public static string GetMessage48()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586895), resourceCulture);
    }
}
