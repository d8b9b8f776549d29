/// <summary>
///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class FmaResources {

    /// <summary>
    /// Cached ResourceManager shared by every getter; it is null until the first call to
    /// GetResourceManager.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// Culture passed to every lookup; while it stays null, ResourceManager falls back to the
    /// current thread's UI culture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    /// <summary>
    /// Every getter is static, so no instance is needed to read resources.
    /// </summary>
    internal FmaResources() {
    }

    /// <summary>
    /// Creates the manager on first use and returns the cached one afterwards, so every getter
    /// below shares one instance and its loaded resource sets.
    /// </summary>
    public static global::System.Resources.ResourceManager GetResourceManager() {
        // ReferenceEquals makes this a plain null test that no operator overload can change.
        if (object.ReferenceEquals(resourceMan, null)) {
            // The base name is the literal given here and must match an embedded resource in this
            // class's assembly, or lookups throw MissingManifestResourceException.
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MileVo.Budget.FMA_VIEW.sv", typeof(FmaResources).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    /// <summary>
    /// Returns whatever SetCulture last stored, or null by default.
    /// </summary>
    public static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }

    /// <summary>
    /// Changes the culture for every later call to the getters in this class; strings already
    /// fetched are not updated.
    /// </summary>
    public static void SetCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    /// <summary>
    /// Image getters use GetObject and cast the result; a missing key gives null, while an entry
    /// that is not a Bitmap makes the cast throw InvalidCastException.
    /// </summary>
    public static System.Drawing.Bitmap GetLogoImage() {
        object obj = GetResourceManager().GetObject("actSubject", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    /// String getters return null when the key is absent from both the chosen culture and the
    /// neutral resources.
    /// </summary>
    public static string GetColumnAccumulationMonth() {
        return GetResourceManager().GetString("ColumnAccumulationMonth", resourceCulture);
    }

    public static string GetColumnFixedMonthCount() {
        return GetResourceManager().GetString("ColumnFixedMonthCount", resourceCulture);
    }

    public static string GetColumnFixedMonthEnd() {
        return GetResourceManager().GetString("ColumnFixedMonthEnd", resourceCulture);
    }

    public static string GetColumnFixedMonthStart() {
        return GetResourceManager().GetString("ColumnFixedMonthStart", resourceCulture);
    }

    public static string GetEventDate() {
        return GetResourceManager().GetString("EventDate", resourceCulture);
    }

    /// <summary>
    /// Images can also differ by culture, since resourceCulture is passed to GetObject as well.
    /// </summary>
    public static System.Drawing.Bitmap GetFixedMonthSettImage() {
        object obj = GetResourceManager().GetObject("fixed_month_sett", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    /// The text is fetched on each call rather than stored, so a later SetCulture change is picked
    /// up.
    /// </summary>
    public static string GetFmaDisplayName() {
        return GetResourceManager().GetString("FMADisplayName", resourceCulture);
    }

    public static string GetMessageDelete0() {
        return GetResourceManager().GetString("MessageDelete0", resourceCulture);
    }

    public static string GetMessageDelete1() {
        return GetResourceManager().GetString("MessageDelete1", resourceCulture);
    }

    public static string GetMessageErrorChildNode() {
        return GetResourceManager().GetString("MessageErrorChildNode", resourceCulture);
    }

    public static string GetMessageErrorFma() {
        return GetResourceManager().GetString("MessageErrorFMA", resourceCulture);
    }

    /// <summary>
    /// Keys here are literal text; a mistyped key is not caught at compile time and only shows up
    /// as a null result at run time.
    /// </summary>
    public static string GetMessageErrorFmaVersion() {
        return GetResourceManager().GetString("MessageErrorFMAVersion", resourceCulture);
    }

    public static string GetMessageErrorFmaVersionFatalSignal() {
        return GetResourceManager().GetString("MessageErrorFMAVersionFatalSignal", resourceCulture);
    }

    public static string GetMessageErrorFmaYetDeleted() {
        return GetResourceManager().GetString("MessageErrorFMAYetDeleted", resourceCulture);
    }

    /// <summary>
    /// From here on the key name is not written out: ResourceStore.ResolveString turns the fixed
    /// integer into the key, so renaming a resource means changing what ResourceStore yields for
    /// that integer, not this call.
    /// </summary>
    public static System.Drawing.Bitmap GetImage1() {
        object obj = GetResourceManager().GetObject(ResourceStore.ResolveString(-415600804), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    /// This is the same string lookup as the named getters above; only the way the key is produced
    /// differs.
    /// </summary>
    public static string GetText1() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586731), resourceCulture);
    }

    public static string GetText2() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415617573), resourceCulture);
    }

    public static string GetText3() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586715), resourceCulture);
    }

    public static string GetText4() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586699), resourceCulture);
    }

    public static string GetText5() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586790), resourceCulture);
    }

    public static string GetText6() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586780), resourceCulture);
    }

    public static string GetText7() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586612), resourceCulture);
    }

    /// <summary>
    /// Image lookup with a resolved key; null and cast behavior are the same as for GetLogoImage.
    /// </summary>
    public static System.Drawing.Bitmap GetImage2() {
        object obj = GetResourceManager().GetObject(ResourceStore.ResolveString(-415600688), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static string GetText8() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415629115), resourceCulture);
    }

    public static string GetText9() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415629097), resourceCulture);
    }

    public static System.Drawing.Bitmap GetImage3() {
        object obj = GetResourceManager().GetObject(ResourceStore.ResolveString(-415600936), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage4() {
        object obj = GetResourceManager().GetObject(ResourceStore.ResolveString(-415600963), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    public static System.Drawing.Bitmap GetImage5() {
        object obj = GetResourceManager().GetObject(ResourceStore.ResolveString(-415586580), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    /// Each GetTextN is tied to its own integer, and the numbering of the getters does not follow
    /// the order of those integers.
    /// </summary>
    public static string GetText10() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586590), resourceCulture);
    }

    public static string GetText11() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586684), resourceCulture);
    }

    public static string GetText12() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415586650), resourceCulture);
    }

    public static string GetText13() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415588022), resourceCulture);
    }

    public static string GetText14() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587986), resourceCulture);
    }

    public static string GetText15() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587980), resourceCulture);
    }

    public static string GetText16() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415588095), resourceCulture);
    }

    public static string GetText17() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415588050), resourceCulture);
    }

    public static string GetText18() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415588042), resourceCulture);
    }

    public static string GetText19() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587882), resourceCulture);
    }

    public static string GetText20() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587848), resourceCulture);
    }

    public static string GetText21() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587961), resourceCulture);
    }

    public static string GetText22() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587928), resourceCulture);
    }

    /// <summary>
    /// Last getter; adding a resource means adding a method like these, since nothing enumerates
    /// the resource set.
    /// </summary>
    public static string GetText23() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587919), resourceCulture);
    }
}
