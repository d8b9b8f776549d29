/// <summary>
/// Gives typed access to three localized strings in an assembly resource set. A ResourceManager is
/// created on first use and cached in a static field, and each getter looks up its key through it,
/// using the culture last passed to SetResourceCulture. The resource base name and the keys come
/// from ResourceStore.ResolveString at run time.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class LocalizedStrings3 {

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal LocalizedStrings3() {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    public static global::System.Resources.ResourceManager GetResourceManager() {
        // The manager is built only while the cached field is null, and it is created in a local
        // before being stored.
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415587171), typeof(LocalizedStrings3).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    public static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }

    public static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    public static string GetMessageOne() {
        // When resourceCulture is null, the lookup uses the current UI culture.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587124), resourceCulture);
    }

    public static string GetMessageTwo() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587116), resourceCulture);
    }

    public static string GetMessageThree() {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415587077), resourceCulture);
    }
}
