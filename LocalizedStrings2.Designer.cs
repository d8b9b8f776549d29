/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class LocalizedStrings2 {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal LocalizedStrings2() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    public static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415593454), typeof(LocalizedStrings2).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Gets the culture used for all resource lookups of this class.
    /// </summary>
    public static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    public static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }
    
    private static string GetText(int key) {
        return GetResourceManager().GetString(ResourceStore.ResolveString(key), resourceCulture);
    }
    
    public static string ResourceText001() { return GetText(-415580649); }
    public static string ResourceText002() { return GetText(-415580614); }
    public static string ResourceText003() { return GetText(-415573683); }
    public static string ResourceText004() { return GetText(-415573674); }
    public static string ResourceText005() { return GetText(-415580451); }
    public static string ResourceText006() { return GetText(-415600611); }
    public static string ResourceText007() { return GetText(-415600113); }
    public static string ResourceText008() { return GetText(-415580442); }
    public static string ResourceText009() { return GetText(-415580519); }
    public static string ResourceText010() { return GetText(-415580494); }
    public static string ResourceText011() { return GetText(-415581848); }
    public static string ResourceText012() { return GetText(-415581951); }
    public static string ResourceText013() { return GetText(-415581909); }
    public static string ResourceText014() { return GetText(-415581750); }
    public static string ResourceText015() { return GetText(-415581719); }
    public static string ResourceText016() { return GetText(-415581810); }
    public static string ResourceText017() { return GetText(-415581784); }
    public static string ResourceText018() { return GetText(-415581775); }
    public static string ResourceText019() { return GetText(-415598301); }
    public static string ResourceText020() { return GetText(-415582127); }
    public static string ResourceText021() { return GetText(-415582199); }
    public static string ResourceText022() { return GetText(-415582158); }
    public static string ResourceText023() { return GetText(-415581960); }
    public static string ResourceText024() { return GetText(-415578388); }
    public static string ResourceText025() { return GetText(-415582050); }
    public static string ResourceText026() { return GetText(-415573544); }
    public static string ResourceText027() { return GetText(-415573506); }
    public static string ResourceText028() { return GetText(-415582021); }
    public static string ResourceText029() { return GetText(-415581351); }
    public static string ResourceText030() { return GetText(-415581317); }
    public static string ResourceText031() { return GetText(-415581433); }
    public static string ResourceText032() { return GetText(-415610430); }
    public static string ResourceText033() { return GetText(-415581398); }
    public static string ResourceText034() { return GetText(-415587802); }
    public static string ResourceText035() { return GetText(-415581392); }
    public static string ResourceText036() { return GetText(-415581231); }
    public static string ResourceText037() { return GetText(-415581213); }
    public static string ResourceText038() { return GetText(-415581311); }
    public static string ResourceText039() { return GetText(-415581255); }
    public static string ResourceText040() { return GetText(-415581588); }
    public static string ResourceText041() { return GetText(-415581570); }
    public static string ResourceText042() { return GetText(-415581686); }
    public static string ResourceText043() { return GetText(-415579882); }
    public static string ResourceText044() { return GetText(-415581676); }
    public static string ResourceText045() { return GetText(-415581644); }
    public static string ResourceText046() { return GetText(-415581503); }
    public static string ResourceText047() { return GetText(-415607256); }
    public static string ResourceText048() { return GetText(-415607064); }
    public static string ResourceText049() { return GetText(-415608482); }
    public static string ResourceText050() { return GetText(-415608475); }
    public static string ResourceText051() { return GetText(-415608461); }
    public static string ResourceText052() { return GetText(-415581446); }
    public static string ResourceText053() { return GetText(-415581551); }
    public static string ResourceText054() { return GetText(-415581514); }
    public static string ResourceText055() { return GetText(-415595181); }
    public static string ResourceText056() { return GetText(-415595256); }
    public static string ResourceText057() { return GetText(-415595222); }
    public static string ResourceText058() { return GetText(-415595057); }
    public static string ResourceText059() { return GetText(-415595030); }
    public static string ResourceText060() { return GetText(-415595121); }
    public static string ResourceText061() { return GetText(-415595089); }
    public static string ResourceText062() { return GetText(-415573865); }
    public static string ResourceText063() { return GetText(-415573827); }
    public static string ResourceText064() { return GetText(-415595444); }
    public static string ResourceText065() { return GetText(-415595430); }
    public static string ResourceText066() { return GetText(-415573182); }
    public static string ResourceText067() { return GetText(-415573144); }
    public static string ResourceText068() { return GetText(-415595393); }
    public static string ResourceText069() { return GetText(-415595515); }
    public static string ResourceText070() { return GetText(-415606177); }
    public static string ResourceText071() { return GetText(-415595481); }
    public static string ResourceText072() { return GetText(-415595300); }
    public static string ResourceText073() { return GetText(-415620526); }
    public static string ResourceText074() { return GetText(-415595287); }
    public static string ResourceText075() { return GetText(-415580022); }
    public static string ResourceText076() { return GetText(-415595269); }
    public static string ResourceText077() { return GetText(-415617880); }
    public static string ResourceText078() { return GetText(-415595392); }
    public static string ResourceText079() { return GetText(-415617312); }
    public static string ResourceText080() { return GetText(-415617398); }
    public static string ResourceText081() { return GetText(-415595346); }
    public static string ResourceText082() { return GetText(-415595341); }
    public static string ResourceText083() { return GetText(-415577249); }
    public static string ResourceText084() { return GetText(-415618704); }
    public static string ResourceText085() { return GetText(-415618790); }
    public static string ResourceText086() { return GetText(-415594663); }
    public static string ResourceText087() { return GetText(-415594648); }
    public static string ResourceText088() { return GetText(-415594638); }
    public static string ResourceText089() { return GetText(-415594726); }
    public static string ResourceText090() { return GetText(-415594716); }
    public static string ResourceText091() { return GetText(-415574882); }
    public static string ResourceText092() { return GetText(-415574853); }
    public static string ResourceText093() { return GetText(-415594538); }
    public static string ResourceText094() { return GetText(-415574072); }
    public static string ResourceText095() { return GetText(-415574306); }
    public static string ResourceText096() { return GetText(-415574380); }
    public static string ResourceText097() { return GetText(-415575722); }
    public static string ResourceText098() { return GetText(-415575689); }
    public static string ResourceText099() { return GetText(-415575753); }
    public static string ResourceText100() { return GetText(-415575585); }
    public static string ResourceText101() { return GetText(-415573316); }
    public static string ResourceText102() { return GetText(-415594498); }
    public static string ResourceText103() { return GetText(-415575996); }
    public static string ResourceText104() { return GetText(-415575958); }
    public static string ResourceText105() { return GetText(-415594593); }
    public static string ResourceText106() { return GetText(-415576028); }
    public static string ResourceText107() { return GetText(-415575894); }
    public static string ResourceText108() { return GetText(-415594935); }
    public static string ResourceText109() { return GetText(-415575214); }
    public static string ResourceText110() { return GetText(-415575271); }
    public static string ResourceText111() { return GetText(-415575074); }
    public static string ResourceText112() { return GetText(-415575050); }
    public static string ResourceText113() { return GetText(-415594909); }
    public static string ResourceText114() { return GetText(-415575148); }
    public static string ResourceText115() { return GetText(-415572589); }
    public static string ResourceText116() { return GetText(-415572913); }
    public static string ResourceText117() { return GetText(-415572973); }
    public static string ResourceText118() { return GetText(-415595002); }
    public static string ResourceText119() { return GetText(-415594968); }
    public static string ResourceText120() { return GetText(-415594802); }
    public static string ResourceText121() { return GetText(-415613106); }
    public static string ResourceText122() { return GetText(-415613099); }
    public static string ResourceText123() { return GetText(-415613057); }
    public static string ResourceText124() { return GetText(-415613179); }
    public static string ResourceText125() { return GetText(-415594797); }
    public static string ResourceText126() { return GetText(-415629299); }
    public static string ResourceText127() { return GetText(-415594871); }
    public static string ResourceText128() { return GetText(-415594838); }
    public static string ResourceText129() { return GetText(-415596220); }
    public static string ResourceText130() { return GetText(-415596177); }
    public static string ResourceText131() { return GetText(-415596279); }
    public static string ResourceText132() { return GetText(-415596244); }
    public static string ResourceText133() { return GetText(-415596234); }
    public static string ResourceText134() { return GetText(-415596068); }
    public static string ResourceText135() { return GetText(-415596061); }
    public static string ResourceText136() { return GetText(-415596149); }
    public static string ResourceText137() { return GetText(-415596115); }
    public static string ResourceText138() { return GetText(-415596107); }
    public static string ResourceText139() { return GetText(-415572003); }
    public static string ResourceText140() { return GetText(-415596455); }
    public static string ResourceText141() { return GetText(-415596530); }
    public static string ResourceText142() { return GetText(-415568504); }
    public static string ResourceText143() { return GetText(-415596509); }
    public static string ResourceText144() { return GetText(-415596343); }
    public static string ResourceText145() { return GetText(-415596310); }
    public static string ResourceText146() { return GetText(-415621889); }
    public static string ResourceText147() { return GetText(-415596405); }
    public static string ResourceText148() { return GetText(-415596360); }
    public static string ResourceText149() { return GetText(-415595701); }
    public static string ResourceText150() { return GetText(-415595672); }
    public static string ResourceText151() { return GetText(-415595663); }
    public static string ResourceText152() { return GetText(-415595754); }
    public static string ResourceText153() { return GetText(-415595721); }
    public static string ResourceText154() { return GetText(-415595557); }
    public static string ResourceText155() { return GetText(-415595530); }
    public static string ResourceText156() { return GetText(-415595607); }
    public static string ResourceText157() { return GetText(-415586842); }
    public static string ResourceText158() { return GetText(-415595921); }
    public static string ResourceText159() { return GetText(-415596026); }
    public static string ResourceText160() { return GetText(-415595972); }
    public static string ResourceText161() { return GetText(-415595829); }
    public static string ResourceText162() { return GetText(-415623133); }
    public static string ResourceText163() { return GetText(-415595796); }
    public static string ResourceText164() { return GetText(-415595786); }
    public static string ResourceText165() { return GetText(-415595904); }
    public static string ResourceText166() { return GetText(-415595872); }
    public static string ResourceText167() { return GetText(-415593121); }
    public static string ResourceText168() { return GetText(-415587077); }
    public static string ResourceText169() { return GetText(-415593114); }
    public static string ResourceText170() { return GetText(-415593205); }
    public static string ResourceText171() { return GetText(-415593182); }
    public static string ResourceText172() { return GetText(-415570521); }
    public static string ResourceText173() { return GetText(-415570508); }
    public static string ResourceText174() { return GetText(-415593008); }
    public static string ResourceText175() { return GetText(-415593088); }
    public static string ResourceText176() { return GetText(-415593035); }
    public static string ResourceText177() { return GetText(-415593363); }
}
