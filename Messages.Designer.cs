using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

/// <summary>
/// Текстовые переменные.
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal class Messages
{
    #region Поля

    /// <summary>
    /// Объект доступа к содержимому строковых переменных.
    /// </summary>
    private static ResourceManager _resourceMan;

    /// <summary>
    /// Текущая культура интерфейса.
    /// </summary>
    private static CultureInfo _resourceCulture;

    #endregion


    internal Messages()
    {
    }

    /// <summary>
    /// Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
    /// </summary>
    public static ResourceManager GetResourceManager()
    {
        return _resourceMan ?? (_resourceMan = new ResourceManager(ResourceStore.ResolveString(-415570957), typeof(Messages).Assembly));
    }

    /// <summary>
    /// Возвращает культуру, используемую при поиске ресурсов.
    /// </summary>
    public static CultureInfo GetCulture()
    {
        return _resourceCulture;
    }

    /// <summary>
    /// Устанавливает культуру, используемую при поиске ресурсов.
    /// </summary>
    public static void SetCulture(CultureInfo value)
    {
        _resourceCulture = value;
    }

    public static string GetMessage01()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571018), _resourceCulture);
    }

    public static string GetMessage02()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571372), _resourceCulture);
    }

    public static string GetMessage03()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571333), _resourceCulture);
    }

    public static string GetMessage04()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415610509), _resourceCulture);
    }

    public static string GetMessage05()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571427), _resourceCulture);
    }

    public static string GetMessage06()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571418), _resourceCulture);
    }

    public static string GetMessage07()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571258), _resourceCulture);
    }

    public static string GetMessage08()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415606907), _resourceCulture);
    }

    public static string GetMessage09()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415607256), _resourceCulture);
    }

    public static string GetMessage10()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571225), _resourceCulture);
    }

    public static string GetMessage11()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571214), _resourceCulture);
    }

    public static string GetMessage12()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571309), _resourceCulture);
    }

    public static string GetMessage13()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571278), _resourceCulture);
    }

    public static string GetMessage14()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415617278), _resourceCulture);
    }

    public static string GetMessage15()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568533), _resourceCulture);
    }

    public static string GetMessage16()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568633), _resourceCulture);
    }

    public static string GetMessage17()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568599), _resourceCulture);
    }

    public static string GetMessage18()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415629299), _resourceCulture);
    }

    public static string GetMessage19()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415629115), _resourceCulture);
    }

    public static string GetMessage20()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568589), _resourceCulture);
    }

    public static string GetMessage21()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568421), _resourceCulture);
    }

    public static string GetMessage22()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568504), _resourceCulture);
    }

    public static string GetMessage23()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568496), _resourceCulture);
    }

    public static string GetMessage24()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568449), _resourceCulture);
    }

    public static string GetMessage25()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568811), _resourceCulture);
    }

    public static string GetMessage26()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568779), _resourceCulture);
    }

    public static string GetMessage27()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415568875), _resourceCulture);
    }
}
