/*
 * Exposes a fixed set of localized text strings through static accessors, each of which asks one
 * lazily created ResourceManager for a single entry. The manager's base name and every entry name
 * come from ResourceStore.ResolveString with an integer key, so no name is written out here. Every
 * accessor goes through ResourceManager(), so whichever one runs first creates and caches the
 * manager for all later calls. Lookups pass resourceCulture, which stays null until SetCulture is
 * called. A null culture makes the manager use the calling thread's CurrentUICulture.
 */
using System.Windows.Forms;



// Text strings
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class ResourceStrings2 {
    /// <summary>
    /// Created on the first ResourceManager() call and reused by every accessor after that; null
    /// until then.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// Culture passed to every lookup. Its starting value, null, leaves the choice to the manager,
    /// which then uses the calling thread's CurrentUICulture. Only SetCulture changes it.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    /// <summary>
    /// No instance state to set up; every member is static.
    /// </summary>
    internal ResourceStrings2() {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    public static global::System.Resources.ResourceManager ResourceManager() {
        // The manager is built only while the cached field is still null; otherwise the existing
        // one is returned.
        if (object.ReferenceEquals(resourceMan, null)) {
            // The manager reads resources embedded in the assembly that declares this class, under
            // the base name that the resolved string gives.
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415588330), typeof(ResourceStrings2).Assembly);
            // Stored so that later calls reuse this manager and the resource sets it has already
            // loaded.
            resourceMan = temp;
        }
        return resourceMan;
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    public static global::System.Globalization.CultureInfo Culture() {
        // Returns null until SetCulture stores a culture.
        return resourceCulture;
    }

    public static void SetCulture(global::System.Globalization.CultureInfo value) {
        // Takes effect on the next lookup, because each accessor reads the field at call time.
        // Strings fetched earlier keep the culture they were fetched in. Passing null sends
        // lookups back to the thread's UI culture.
        resourceCulture = value;
    }

    public static string ResourceText001() {
        // Resolves the entry name, then asks the manager for it in resourceCulture.
        // ResourceManager.GetString returns null when no resource set along the culture fallback
        // chain holds that name, so callers can receive null.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415588139), resourceCulture);
    }

    public static string ResourceText002() {
        // Follows the same path as ResourceText001 but with its own resolved entry name. Whichever
        // accessor is called first triggers creation of the manager.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415588119), resourceCulture);
    }

    public static string ResourceText003() {
        // The entry name is resolved again on every call, and the resulting string is not cached
        // here. Each call therefore repeats both the name resolution and the manager lookup.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415599198), resourceCulture);
    }

    public static string ResourceText004() {
        // The culture argument comes from a static field, so a SetCulture call made anywhere
        // changes what this accessor returns from then on.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415588125), resourceCulture);
    }

    public static string ResourceText005() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415588112), resourceCulture);
    }

    public static string ResourceText006() {
        // If the entry exists but holds an object that is not a string, ResourceManager.GetString
        // throws InvalidOperationException instead of converting the value.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415588207), resourceCulture);
    }

    public static string ResourceText007() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415588167), resourceCulture);
    }

    public static string ResourceText008() {
        // The accessors are numbered in sequence, but the keys passed to ResolveString do not
        // follow that order. An accessor's number says nothing about its key.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587518), resourceCulture);
    }

    public static string ResourceText009() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587482), resourceCulture);
    }

    public static string ResourceText010() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587472), resourceCulture);
    }

    public static string ResourceText011() {
        // The manager is reached through ResourceManager() rather than through the field directly.
        // That lets this accessor work even as the first resource access in the process.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587579), resourceCulture);
    }

    public static string ResourceText012() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587547), resourceCulture);
    }

    public static string ResourceText013() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587378), resourceCulture);
    }

    public static string ResourceText014() {
        // When the requested culture lacks the entry, the manager falls back to the parent culture
        // and finally to the neutral resources before returning null.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587375), resourceCulture);
    }

    public static string ResourceText015() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587333), resourceCulture);
    }

    public static string ResourceText016() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587456), resourceCulture);
    }

    public static string ResourceText017() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587414), resourceCulture);
    }

    public static string ResourceText018() {
        // With resourceCulture still null, the text follows the UI culture of whichever thread
        // calls this accessor, so two threads can receive different text.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415611168), resourceCulture);
    }

    public static string ResourceText019() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587402), resourceCulture);
    }

    public static string ResourceText020() {
        // The manager matches names case-sensitively by default, so the resolved name must match
        // the entry's case exactly.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587747), resourceCulture);
    }

    public static string ResourceText021() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415609403), resourceCulture);
    }

    public static string ResourceText022() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415610794), resourceCulture);
    }

    public static string ResourceText023() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587736), resourceCulture);
    }

    public static string ResourceText024() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587829), resourceCulture);
    }

    public static string ResourceText025() {
        // To change the text this accessor returns, change the resource entry that its resolved
        // name points to; this method stays the same.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587802), resourceCulture);
    }

    public static string ResourceText026() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587640), resourceCulture);
    }

    public static string ResourceText027() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587604), resourceCulture);
    }

    public static string ResourceText028() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415610282), resourceCulture);
    }

    public static string ResourceText029() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587614), resourceCulture);
    }

    public static string ResourceText030() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587593), resourceCulture);
    }

    public static string ResourceText031() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587681), resourceCulture);
    }

    public static string ResourceText032() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587670), resourceCulture);
    }

    public static string ResourceText033() {
        // The manager looks for the satellite assembly of a culture when that culture is first
        // used, then keeps the loaded set for every later accessor.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415607266), resourceCulture);
    }

    public static string ResourceText034() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415587659), resourceCulture);
    }

    public static string ResourceText035() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584936), resourceCulture);
    }

    public static string ResourceText036() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584902), resourceCulture);
    }

    public static string ResourceText037() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415606389), resourceCulture);
    }

    public static string ResourceText038() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415602723), resourceCulture);
    }

    public static string ResourceText039() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584998), resourceCulture);
    }

    public static string ResourceText040() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584964), resourceCulture);
    }

    public static string ResourceText041() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584801), resourceCulture);
    }

    public static string ResourceText042() {
        // Exceptions from ResolveString or from the manager pass straight through, because nothing
        // in this class catches them.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584790), resourceCulture);
    }

    public static string ResourceText043() {
        // This accessor and its neighbours differ only in the key they resolve; they share one
        // manager and one culture field.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584884), resourceCulture);
    }

    public static string ResourceText044() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584868), resourceCulture);
    }

    public static string ResourceText045() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584860), resourceCulture);
    }

    public static string ResourceText046() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585204), resourceCulture);
    }

    public static string ResourceText047() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585188), resourceCulture);
    }

    public static string ResourceText048() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585174), resourceCulture);
    }

    public static string ResourceText049() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585167), resourceCulture);
    }

    public static string ResourceText050() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585250), resourceCulture);
    }

    public static string ResourceText051() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585233), resourceCulture);
    }

    public static string ResourceText052() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585219), resourceCulture);
    }

    public static string ResourceText053() {
        // The culture is given per call, so the lookup never changes Thread.CurrentUICulture.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585088), resourceCulture);
    }

    public static string ResourceText054() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585042), resourceCulture);
    }

    public static string ResourceText055() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585028), resourceCulture);
    }

    public static string ResourceText056() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585142), resourceCulture);
    }

    public static string ResourceText057() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585107), resourceCulture);
    }

    public static string ResourceText058() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415616674), resourceCulture);
    }

    public static string ResourceText059() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585120), resourceCulture);
    }

    public static string ResourceText060() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415616354), resourceCulture);
    }

    public static string ResourceText061() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415613430), resourceCulture);
    }

    public static string ResourceText062() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415613408), resourceCulture);
    }

    public static string ResourceText063() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584433), resourceCulture);
    }

    public static string ResourceText064() {
        // Calling this before SetCulture gives text in the caller's UI culture; calling it
        // afterwards gives text in the stored culture.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584446), resourceCulture);
    }

    public static string ResourceText065() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415629115), resourceCulture);
    }

    public static string ResourceText066() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584406), resourceCulture);
    }

    public static string ResourceText067() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584500), resourceCulture);
    }

    public static string ResourceText068() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415628749), resourceCulture);
    }

    public static string ResourceText069() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415626068), resourceCulture);
    }

    public static string ResourceText070() {
        // The integer key is handed to ResolveString unchanged; this class does no arithmetic or
        // validation on it.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415625361), resourceCulture);
    }

    public static string ResourceText071() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584491), resourceCulture);
    }

    public static string ResourceText072() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415627172), resourceCulture);
    }

    public static string ResourceText073() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584478), resourceCulture);
    }

    public static string ResourceText074() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415624091), resourceCulture);
    }

    public static string ResourceText075() {
        // A missing entry yields null rather than an exception, as long as the manager can find
        // some resource set at all.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584464), resourceCulture);
    }

    public static string ResourceText076() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584304), resourceCulture);
    }

    public static string ResourceText077() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584265), resourceCulture);
    }

    public static string ResourceText078() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584354), resourceCulture);
    }

    public static string ResourceText079() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584344), resourceCulture);
    }

    public static string ResourceText080() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584330), resourceCulture);
    }

    public static string ResourceText081() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584661), resourceCulture);
    }

    public static string ResourceText082() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584650), resourceCulture);
    }

    public static string ResourceText083() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584749), resourceCulture);
    }

    public static string ResourceText084() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584561), resourceCulture);
    }

    public static string ResourceText085() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415621947), resourceCulture);
    }

    public static string ResourceText086() {
        // Repeated calls under an unchanged culture reach the same cached resource set and return
        // the same text.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415621910), resourceCulture);
    }

    public static string ResourceText087() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584548), resourceCulture);
    }

    public static string ResourceText088() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584523), resourceCulture);
    }

    public static string ResourceText089() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584640), resourceCulture);
    }

    public static string ResourceText090() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584622), resourceCulture);
    }

    public static string ResourceText091() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415584592), resourceCulture);
    }

    public static string ResourceText092() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585963), resourceCulture);
    }

    public static string ResourceText093() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585932), resourceCulture);
    }

    public static string ResourceText094() {
        // Any caller in the assembly can reach this accessor without holding an instance, because
        // it is static on an internal class.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415586046), resourceCulture);
    }

    public static string ResourceText095() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415586007), resourceCulture);
    }

    public static string ResourceText096() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585848), resourceCulture);
    }

    public static string ResourceText097() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585812), resourceCulture);
    }

    public static string ResourceText098() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415602715), resourceCulture);
    }

    public static string ResourceText099() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585905), resourceCulture);
    }

    public static string ResourceText100() {
        return ResourceManager().GetString(ResourceStore.ResolveString(-415570663), resourceCulture);
    }

    public static string ResourceText101() {
        // The last of 101 accessors, all built the same way, each returning the one string that
        // its resolved name selects.
        return ResourceManager().GetString(ResourceStore.ResolveString(-415585874), resourceCulture);
    }
}
