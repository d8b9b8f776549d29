/// <summary>
///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class FmaViewTexts {

    /// <summary>
    /// Shared ResourceManager, built once by GetResourceManager and reused by Lookup.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// Stays null until SetCulture is called; while it is null, lookups use the current thread's UI
    /// culture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    internal FmaViewTexts() {
    }

    /// <summary>
    /// Builds the manager on the first call and returns the cached instance afterwards.
    /// </summary>
    public static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            // The base name itself comes from ResourceStore.ResolveString, so that call decides
            // which embedded resource is read; a name with no matching resource makes lookups
            // throw MissingManifestResourceException.
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415572286), typeof(FmaViewTexts).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    /// <summary>
    /// Returns the culture last stored by SetCulture, or null.
    /// </summary>
    public static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }

    /// <summary>
    /// Affects every later Lookup call in this class.
    /// </summary>
    public static void SetCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    /// <summary>
    /// Single path for all text getters: it resolves the integer to a key through ResourceStore,
    /// then asks the manager for that key in resourceCulture, returning null when the key is
    /// missing.
    /// </summary>
    private static string Lookup(int key) {
        return GetResourceManager().GetString(ResourceStore.ResolveString(key), resourceCulture);
    }

    /// <summary>
    /// Each getter below is one Lookup with its own fixed integer; the getter's number is only its
    /// position and says nothing about the integer or the key.
    /// </summary>
    public static string GetText1() { return Lookup(-415572342); }

    public static string GetText2() { return Lookup(-415572308); }

    public static string GetText3() { return Lookup(-415573683); }

    public static string GetText4() { return Lookup(-415573674); }

    public static string GetText5() { return Lookup(-415573642); }

    public static string GetText6() { return Lookup(-415573735); }

    public static string GetText7() { return Lookup(-415573699); }

    public static string GetText8() { return Lookup(-415573544); }

    public static string GetText9() { return Lookup(-415573506); }

    public static string GetText10() { return Lookup(-415573605); }

    public static string GetText11() { return Lookup(-415573579); }

    public static string GetText12() { return Lookup(-415573930); }

    public static string GetText13() { return Lookup(-415573901); }

    public static string GetText14() { return Lookup(-415574000); }

    public static string GetText15() { return Lookup(-415573963); }

    /// <summary>
    /// The integers are not in the order of the getters, so a new text needs its own integer
    /// checked against ResourceStore rather than inferred from its neighbors.
    /// </summary>
    public static string GetText16() { return Lookup(-415579730); }

    public static string GetText17() { return Lookup(-415573801); }

    public static string GetText18() { return Lookup(-415573776); }

    public static string GetText19() { return Lookup(-415573865); }

    public static string GetText20() { return Lookup(-415573827); }

    public static string GetText21() { return Lookup(-415573182); }

    public static string GetText22() { return Lookup(-415573144); }

    public static string GetText23() { return Lookup(-415573235); }

    public static string GetText24() { return Lookup(-415573225); }

    public static string GetText25() { return Lookup(-415573185); }

    public static string GetText26() { return Lookup(-415573053); }

    public static string GetText27() { return Lookup(-415573023); }

    public static string GetText28() { return Lookup(-415573110); }

    public static string GetText29() { return Lookup(-415573076); }

    public static string GetText30() { return Lookup(-415573062); }

    public static string GetText31() { return Lookup(-415573429); }

    public static string GetText32() { return Lookup(-415573387); }

    public static string GetText33() { return Lookup(-415573501); }

    public static string GetText34() { return Lookup(-415573487); }

    public static string GetText35() { return Lookup(-415573298); }

    public static string GetText36() { return Lookup(-415573294); }

    public static string GetText37() { return Lookup(-415574072); }

    public static string GetText38() { return Lookup(-415573373); }

    public static string GetText39() { return Lookup(-415573316); }

    public static string GetText40() { return Lookup(-415586997); }

    public static string GetText41() { return Lookup(-415586961); }

    public static string GetText42() { return Lookup(-415587059); }

    public static string GetText43() { return Lookup(-415587049); }

    public static string GetText44() { return Lookup(-415587024); }

    public static string GetText45() { return Lookup(-415586842); }

    /// <summary>
    /// Results are not cached here, so each call repeats the lookup and reflects the culture set at
    /// that moment.
    /// </summary>
    public static string GetText46() { return Lookup(-415623146); }

    public static string GetText47() { return Lookup(-415586914); }

    /// <summary>
    /// Last getter; no member lists these texts, so callers reach each one by name.
    /// </summary>
    public static string GetText48() { return Lookup(-415586895); }
}
