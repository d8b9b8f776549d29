using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;

/// <summary>
///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
/// </summary>
[GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCodeAttribute()]
internal sealed class ResourceStrings3 {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal ResourceStrings3() {
    }

    /// <summary>
    ///   Retourne l'instance ResourceManager en cache utilisée par cette classe.
    /// </summary>
    public static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TortaRo.Sys.Resource1", typeof(ResourceStrings3).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
    ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
    /// </summary>
    public static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    public static void SetCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    public static string GetResourceText001() {
        return GetResourceManager().GetString("KeywordSort", resourceCulture);
    }
    
    public static string GetResourceText002() {
        return GetResourceManager().GetString("Identifier", resourceCulture);
    }
    
    public static string GetResourceText003() {
        return GetResourceManager().GetString("Translation", resourceCulture);
    }
    
    public static string GetResourceText004() {
        return GetResourceManager().GetString("Columnid", resourceCulture);
    }
    
    public static string GetResourceText005() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText006() {
        return GetResourceManager().GetString("Arg19", resourceCulture);
    }
    
    public static string GetResourceText007() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText008() {
        return GetResourceManager().GetString("Arg9", resourceCulture);
    }
    
    public static string GetResourceText009() {
        return GetResourceManager().GetString("Arg8", resourceCulture);
    }
    
    public static string GetResourceText010() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText011() {
        return GetResourceManager().GetString("Arg6", resourceCulture);
    }
    
    public static string GetResourceText012() {
        return GetResourceManager().GetString("Arg15", resourceCulture);
    }
    
    public static string GetResourceText013() {
        return GetResourceManager().GetString("Arg12", resourceCulture);
    }
    
    public static string GetResourceText014() {
        return GetResourceManager().GetString("Arg20", resourceCulture);
    }
    
    public static string GetResourceText015() {
        return GetResourceManager().GetString("Arg17", resourceCulture);
    }
    
    public static string GetResourceText016() {
        return GetResourceManager().GetString("Arg14", resourceCulture);
    }
    
    public static string GetResourceText017() {
        return GetResourceManager().GetString("Arg21", resourceCulture);
    }
    
    public static string GetResourceText018() {
        return GetResourceManager().GetString("Arg21exp", resourceCulture);
    }
    
    public static string GetResourceText019() {
        return GetResourceManager().GetString("Arg20exp", resourceCulture);
    }
    
    public static string GetResourceText020() {
        return GetResourceManager().GetString("Arg18", resourceCulture);
    }
    
    public static string GetResourceText021() {
        return GetResourceManager().GetString("Fin", resourceCulture);
    }
    
    public static string GetResourceText022() {
        return GetResourceManager().GetString("Arg11", resourceCulture);
    }
    
    public static string GetResourceText023() {
        return GetResourceManager().GetString("Arg10", resourceCulture);
    }
    
    public static string GetResourceText024() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText025() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText026() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText027() {
        return GetResourceManager().GetString("Arg13", resourceCulture);
    }
    
    public static string GetResourceText028() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText029() {
        return GetResourceManager().GetString("Arg6", resourceCulture);
    }
    
    public static string GetResourceText030() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText031() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText032() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText033() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText034() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText035() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText036() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText037() {
        return GetResourceManager().GetString("Arg7", resourceCulture);
    }
    
    public static string GetResourceText038() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText039() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText040() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText041() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText042() {
        return GetResourceManager().GetString("Arg7", resourceCulture);
    }
    
    public static string GetResourceText043() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText044() {
        return GetResourceManager().GetString("Arg6", resourceCulture);
    }
    
    public static string GetResourceText045() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText046() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText047() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText048() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText049() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText050() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText051() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText052() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText053() {
        return GetResourceManager().GetString("Arg6", resourceCulture);
    }
    
    public static string GetResourceText054() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText055() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText056() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText057() {
        return GetResourceManager().GetString("Arg6", resourceCulture);
    }
    
    public static string GetResourceText058() {
        return GetResourceManager().GetString("Arg7", resourceCulture);
    }
    
    public static string GetResourceText059() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText060() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText061() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText062() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText063() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText064() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText065() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText066() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText067() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText068() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText069() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText070() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText071() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText072() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText073() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText074() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText075() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText076() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText077() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText078() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText079() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText080() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText081() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText082() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText083() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText084() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText085() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText086() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText087() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText088() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText089() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText090() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText091() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText092() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText093() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText094() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText095() {
        return GetResourceManager().GetString("Arg7", resourceCulture);
    }
    
    public static string GetResourceText096() {
        return GetResourceManager().GetString("Arg6", resourceCulture);
    }
    
    public static string GetResourceText097() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText098() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText099() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText100() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText101() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText102() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText103() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText104() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText105() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText106() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText107() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText108() {
        return GetResourceManager().GetString("Arg5", resourceCulture);
    }
    
    public static string GetResourceText109() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText110() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText111() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText112() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText113() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText114() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText115() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText116() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText117() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText118() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText119() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText120() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText121() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText122() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText123() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText124() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText125() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText126() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText127() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText128() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText129() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
    
    public static string GetResourceText130() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText131() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText132() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText133() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText134() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText135() {
        return GetResourceManager().GetString("Arg1", resourceCulture);
    }
    
    public static string GetResourceText136() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText137() {
        return GetResourceManager().GetString("Arg2", resourceCulture);
    }
    
    public static string GetResourceText138() {
        return GetResourceManager().GetString("Arg3", resourceCulture);
    }
    
    public static string GetResourceText139() {
        return GetResourceManager().GetString("Arg4", resourceCulture);
    }
}
