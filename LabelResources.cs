/*
 * Returns localized strings from one embedded resource set, with one static getter per entry. Each
 * getter turns a fixed integer into an entry name through ResourceStore.ResolveString, then asks
 * the shared ResourceManager for that name in resourceCulture. The manager is built on the first
 * GetResourceManager call, from a base name that ResolveString also supplies and from the assembly
 * holding this type, and is reused by every later call. resourceCulture starts null, so lookups
 * follow the calling thread's UI culture until SetResourceCulture stores a culture that then
 * applies to every getter. No call order is required, because any getter creates the manager if it
 * is still missing.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

/// <summary>
///   أحد الفصول ذات الكتابة المقواة لاستخدام الموارد للبحث عن سلاسل محلية.
/// </summary>
[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class LabelResources
{
    /// <summary>
    /// Holds the manager once it has been built. It is null until the first GetResourceManager
    /// call, and within this class it is only assigned in that method.
    /// </summary>
    private static ResourceManager resourceManager;

    /// <summary>
    /// This culture is passed to every GetString call. It is null by default, which makes
    /// ResourceManager use the calling thread's CultureInfo.CurrentUICulture. Because the field is
    /// static, a value stored here affects all threads and all getters at once.
    /// </summary>
    private static CultureInfo resourceCulture;

    /// <summary>
    /// The class has no instance members, so an instance offers nothing and all access goes through
    /// the static methods. The constructor is internal, so only this assembly can create one.
    /// </summary>
    internal LabelResources()
    {
    }

    /// <summary>
    ///   يعيد مثيل ResourceManager المخزن مؤقًا والمستخدم بواسطة هذه الفئة.
    /// </summary>
    public static ResourceManager GetResourceManager()
    {
        // The reference check tells whether the manager has been built yet. On the first call the
        // field is null and the manager is created; later calls go straight to the return.
        if (object.ReferenceEquals(resourceManager, null))
        {
            // The resource set is searched in the assembly that contains LabelResources, under the
            // base name from ResolveString. If no neutral resources exist under that name, lookups
            // later throw MissingManifestResourceException instead of returning text.
            resourceManager = new ResourceManager(ResourceStore.ResolveString(-415572459), typeof(LabelResources).Assembly);
        }
        // After creation this returns the same instance every time, so the resource sets it has
        // already loaded stay cached inside it. Outside callers that use this public method share
        // that cache.
        return resourceManager;
    }

    /// <summary>
    ///   يتجاوز خاصية CurrentUICulture الخاصة بالمؤشر الحالي لسلة الموارد هذه، وذلك باستخدام
    ///   نفس الفئة ذات الكتابة المقواة.
    /// </summary>
    public static CultureInfo GetResourceCulture()
    {
        // Returns null until SetResourceCulture has stored a culture. Null here means lookups use
        // the thread's current UI culture, not that no culture applies.
        return resourceCulture;
    }

    /// <summary>
    /// Stores the culture for every later getter call in the class, with no validation. Passing
    /// null restores the default of following CultureInfo.CurrentUICulture.
    /// </summary>
    public static void SetResourceCulture(CultureInfo culture)
    {
        // Example: after SetResourceCulture(new CultureInfo("de-DE")), a getter tries de-DE
        // resources, then de, then the neutral set, whatever the thread's UI culture is.
        resourceCulture = culture;
    }

    /// <summary>
    /// The digits in the method name are only part of its name and are passed nowhere. The integer
    /// argument alone selects the entry.
    /// </summary>
    public static string GetText001()
    {
        // C# evaluates the receiver before the argument, so on a first call the manager and its
        // base-name lookup are set up before this entry's name is computed.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578132), resourceCulture);
    }

    /// <summary>
    /// The entry name is not stored. ResolveString runs again on each call, followed by the
    /// ResourceManager search.
    /// </summary>
    public static string GetText002()
    {
        // If the resource set has no entry for the computed name, GetString returns null rather
        // than throwing, so callers can receive null from any getter.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415600113), resourceCulture);
    }

    /// <summary>
    /// As with every getter, this can be the first call made on the class, because
    /// GetResourceManager builds the manager when it is missing.
    /// </summary>
    public static string GetText003()
    {
        // Example of fallback: with resourceCulture null and a thread UI culture of fr-CA, the
        // lookup tries fr-CA, then fr, then the neutral resources.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578228), resourceCulture);
    }

    /// <summary>
    /// Each call performs a fresh lookup, so a SetResourceCulture call made between two calls can
    /// make them return different strings.
    /// </summary>
    public static string GetText004()
    {
        // If the entry exists but holds a value that is not a string, GetString throws
        // InvalidOperationException instead of returning it.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578218), resourceCulture);
    }

    public static string GetText005()
    {
        // The text is returned as stored. Any formatting or insertion of values is left to the
        // caller.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578180), resourceCulture);
    }

    public static string GetText006()
    {
        // ResourceManager matches names case-sensitively by default, so the name that
        // ResolveString returns must match the entry's name exactly.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578553), resourceCulture);
    }

    public static string GetText007()
    {
        // A culture for a single call cannot be passed to this getter. A caller needing one must
        // call GetResourceManager().GetString with its own culture.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578518), resourceCulture);
    }

    public static string GetText008()
    {
        // Culture-specific text comes from satellite assemblies for that culture. If none is
        // deployed, the neutral text built into the main assembly is returned.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578511), resourceCulture);
    }

    public static string GetText009()
    {
        // Setting resourceCulture to CultureInfo.InvariantCulture makes this getter read the
        // neutral resources directly, skipping any satellite lookup.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578598), resourceCulture);
    }

    public static string GetText010()
    {
        // If the entry is renamed in the resource file while this integer still resolves to the
        // old name, the getter starts returning null.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578590), resourceCulture);
    }

    public static string GetText011()
    {
        // The result is not cached in this class, but ResourceManager keeps each loaded resource
        // set. Repeated calls therefore do not reload the resource file.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578417), resourceCulture);
    }

    public static string GetText012()
    {
        // An entry stored as an empty string comes back as an empty string, which callers should
        // tell apart from the null returned for a missing entry.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578388), resourceCulture);
    }

    public static string GetText013()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578383), resourceCulture);
    }

    public static string GetText014()
    {
        // Because resourceCulture is shared, a culture set elsewhere for another purpose also
        // changes the text this getter returns.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578471), resourceCulture);
    }

    public static string GetText015()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578437), resourceCulture);
    }

    public static string GetText016()
    {
        // A null name from ResolveString would make GetString throw ArgumentNullException, so this
        // getter depends on ResolveString returning a name for its integer.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579820), resourceCulture);
    }

    public static string GetText017()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579778), resourceCulture);
    }

    public static string GetText018()
    {
        // All getters read resourceCulture at call time, so the culture in effect is the one
        // stored most recently, not the one present when the manager was created.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579882), resourceCulture);
    }

    public static string GetText019()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579845), resourceCulture);
    }

    public static string GetText020()
    {
        // Whitespace and line breaks inside the stored value are returned unchanged. Nothing here
        // trims or normalizes the text.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579689), resourceCulture);
    }

    public static string GetText021()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579765), resourceCulture);
    }

    public static string GetText022()
    {
        // This getter passes the same integer as MessageResources.GetMessage16, but it looks the
        // name up through this class's manager. The two can therefore return different text if
        // their resource sets differ.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579730), resourceCulture);
    }

    public static string GetText023()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415607256), resourceCulture);
    }

    public static string GetText024()
    {
        // Example: with resourceCulture set to es-MX and only neutral and es resources present,
        // the lookup skips es-MX, finds the es entry, and returns that.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415607064), resourceCulture);
    }

    public static string GetText025()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579727), resourceCulture);
    }

    public static string GetText026()
    {
        // If only the neutral set lacks this entry while a culture-specific set has it, callers
        // running under other cultures get null.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415608482), resourceCulture);
    }

    public static string GetText027()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415608475), resourceCulture);
    }

    public static string GetText028()
    {
        // A missing neutral resource set surfaces here as MissingManifestResourceException on the
        // first lookup, not when the manager is constructed.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415608461), resourceCulture);
    }

    public static string GetText029()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415580056), resourceCulture);
    }

    public static string GetText030()
    {
        // Example: with the thread UI culture at en-US and no satellite assemblies deployed, the
        // lookup falls back to the neutral resources in the main assembly.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415580048), resourceCulture);
    }

    public static string GetText031()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415580132), resourceCulture);
    }

    public static string GetText032()
    {
        // Like its neighbours, this is independent of the other getters. Calls can happen in any
        // order and any number of times.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415580120), resourceCulture);
    }

    public static string GetText033()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415580106), resourceCulture);
    }

    public static string GetText034()
    {
        // Changing the integer changes which name is looked up. Adding or reordering entries in
        // the resource file needs no code change, as long as each name stays the same.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579938), resourceCulture);
    }

    public static string GetText035()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579935), resourceCulture);
    }

    public static string GetText036()
    {
        // Text returned for a culture is the first match on the fallback chain, so a partial
        // translation mixes translated and neutral strings across getters.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415580022), resourceCulture);
    }

    public static string GetText037()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415580013), resourceCulture);
    }

    public static string GetText038()
    {
        // Each call performs two lookups, one in ResolveString and one in ResourceManager. Callers
        // that need the text repeatedly can keep the returned string.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579315), resourceCulture);
    }

    public static string GetText039()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579282), resourceCulture);
    }

    public static string GetText040()
    {
        // Null is only returned for a missing entry. A present string entry, even an empty one, is
        // returned as is.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579381), resourceCulture);
    }

    public static string GetText041()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579339), resourceCulture);
    }

    public static string GetText042()
    {
        // Because the culture argument comes from the static field, two threads that need
        // different languages at once cannot both be served through these getters.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579177), resourceCulture);
    }

    public static string GetText043()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579258), resourceCulture);
    }

    public static string GetText044()
    {
        // The neutral set must contain this name for a fallback to find it. Satellite sets only
        // override entries that they contain.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579227), resourceCulture);
    }

    public static string GetText045()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579583), resourceCulture);
    }

    public static string GetText046()
    {
        // Passing null for resourceCulture, which is the default state, is valid. It does not
        // throw, and it selects the thread's UI culture.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579550), resourceCulture);
    }

    public static string GetText047()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579641), resourceCulture);
    }

    public static string GetText048()
    {
        // Example: after SetResourceCulture(null) following an earlier ja-JP setting, this getter
        // again follows the thread's UI culture instead of ja-JP.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579585), resourceCulture);
    }

    public static string GetText049()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579436), resourceCulture);
    }

    public static string GetText050()
    {
        // The manager is built with typeof(LabelResources).Assembly, so moving this class into
        // another assembly also moves where the resources are searched.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579408), resourceCulture);
    }

    public static string GetText051()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415579480), resourceCulture);
    }

    public static string GetText052()
    {
        // No exception handling surrounds the lookup, so any exception from ResolveString or
        // GetString reaches the caller unchanged.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576747), resourceCulture);
    }

    public static string GetText053()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576818), resourceCulture);
    }

    public static string GetText054()
    {
        // The returned string can be used directly. ResourceManager hands back the stored value
        // without further processing.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576800), resourceCulture);
    }

    public static string GetText055()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576612), resourceCulture);
    }

    public static string GetText056()
    {
        // A caller that tests only for an empty result misses the null case for a missing entry.
        // Checking for null or empty covers both.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576584), resourceCulture);
    }

    public static string GetText057()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576683), resourceCulture);
    }

    public static string GetText058()
    {
        // The lookup result depends only on the resolved name and the culture. No other state of
        // the class affects it.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577019), resourceCulture);
    }

    public static string GetText059()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576986), resourceCulture);
    }

    public static string GetText060()
    {
        // Example: with resourceCulture set to pt-BR and pt-BR resources holding this entry, that
        // text is returned and the neutral value is never consulted.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577058), resourceCulture);
    }

    public static string GetText061()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577026), resourceCulture);
    }

    public static string GetText062()
    {
        // A satellite assembly built for a different base name is ignored. Only resources under
        // this manager's base name are searched.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576865), resourceCulture);
    }

    public static string GetText063()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576836), resourceCulture);
    }

    public static string GetText064()
    {
        // Its getter carries no arguments, so the entry it reads is fixed at compile time through
        // the integer literal.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576958), resourceCulture);
    }

    public static string GetText065()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576924), resourceCulture);
    }

    public static string GetText066()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576251), resourceCulture);
    }

    public static string GetText067()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576213), resourceCulture);
    }

    public static string GetText068()
    {
        // Uses the same retrieval route as every other getter. Behaviour differs only by the entry
        // name that the integer resolves to.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576295), resourceCulture);
    }

    public static string GetText069()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576285), resourceCulture);
    }

    public static string GetText070()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576108), resourceCulture);
    }

    public static string GetText071()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576070), resourceCulture);
    }

    public static string GetText072()
    {
        // Since the manager is shared, resource sets loaded by earlier getters for the same
        // culture are reused here without loading again.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576176), resourceCulture);
    }

    public static string GetText073()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576497), resourceCulture);
    }

    public static string GetText074()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576473), resourceCulture);
    }

    public static string GetText075()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576548), resourceCulture);
    }

    public static string GetText076()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576520), resourceCulture);
    }

    public static string GetText077()
    {
        // If ResolveString throws for this integer, the exception occurs before GetString runs,
        // and no resource lookup is attempted.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576357), resourceCulture);
    }

    public static string GetText078()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576330), resourceCulture);
    }

    public static string GetText079()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576430), resourceCulture);
    }

    public static string GetText080()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577777), resourceCulture);
    }

    public static string GetText081()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577756), resourceCulture);
    }

    public static string GetText082()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577828), resourceCulture);
    }

    public static string GetText083()
    {
        // Example: a thread whose UI culture is the invariant culture reads the neutral resources
        // directly for this entry.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577801), resourceCulture);
    }

    public static string GetText084()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577617), resourceCulture);
    }

    public static string GetText085()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577716), resourceCulture);
    }

    public static string GetText086()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577683), resourceCulture);
    }

    public static string GetText087()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578040), resourceCulture);
    }

    public static string GetText088()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578011), resourceCulture);
    }

    public static string GetText089()
    {
        // Changing resourceCulture does not clear the manager's cache. Sets for previously used
        // cultures remain loaded alongside the new one.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578105), resourceCulture);
    }

    public static string GetText090()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415578074), resourceCulture);
    }

    public static string GetText091()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577914), resourceCulture);
    }

    public static string GetText092()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577875), resourceCulture);
    }

    public static string GetText093()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577972), resourceCulture);
    }

    public static string GetText094()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577966), resourceCulture);
    }

    public static string GetText095()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577930), resourceCulture);
    }

    public static string GetText096()
    {
        // This getter's integer differs from its neighbours' integers by more than theirs do from
        // each other. Only the resolved name matters, not where the integer falls.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415617312), resourceCulture);
    }

    public static string GetText097()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415617398), resourceCulture);
    }

    public static string GetText098()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577249), resourceCulture);
    }

    public static string GetText099()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577241), resourceCulture);
    }

    public static string GetText100()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577330), resourceCulture);
    }

    public static string GetText101()
    {
        // The returned text may differ between runs on machines with different UI cultures unless
        // SetResourceCulture is called first.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415618704), resourceCulture);
    }

    public static string GetText102()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415618790), resourceCulture);
    }

    public static string GetText103()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577327), resourceCulture);
    }

    public static string GetText104()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577285), resourceCulture);
    }

    public static string GetText105()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577152), resourceCulture);
    }

    public static string GetText106()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577106), resourceCulture);
    }

    public static string GetText107()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577102), resourceCulture);
    }

    public static string GetText108()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577194), resourceCulture);
    }

    public static string GetText109()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577168), resourceCulture);
    }

    public static string GetText110()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577519), resourceCulture);
    }

    public static string GetText111()
    {
        // Callers that pass the result to a format method should handle the null that a missing
        // entry produces before formatting.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577486), resourceCulture);
    }

    public static string GetText112()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577580), resourceCulture);
    }

    public static string GetText113()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577537), resourceCulture);
    }

    public static string GetText114()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577405), resourceCulture);
    }

    public static string GetText115()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577348), resourceCulture);
    }

    public static string GetText116()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577444), resourceCulture);
    }

    public static string GetText117()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415577438), resourceCulture);
    }

    public static string GetText118()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574689), resourceCulture);
    }

    public static string GetText119()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574681), resourceCulture);
    }

    public static string GetText120()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574779), resourceCulture);
    }

    public static string GetText121()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574750), resourceCulture);
    }

    public static string GetText122()
    {
        // Example: with resourceCulture set to it-IT and no Italian satellites, the lookup tries
        // it-IT, then it, and finally returns the neutral text.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574561), resourceCulture);
    }

    public static string GetText123()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574531), resourceCulture);
    }

    public static string GetText124()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574625), resourceCulture);
    }

    public static string GetText125()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574598), resourceCulture);
    }

    public static string GetText126()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574931), resourceCulture);
    }

    public static string GetText127()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575035), resourceCulture);
    }

    public static string GetText128()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574979), resourceCulture);
    }

    public static string GetText129()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574827), resourceCulture);
    }

    public static string GetText130()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574790), resourceCulture);
    }

    public static string GetText131()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574882), resourceCulture);
    }

    public static string GetText132()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574853), resourceCulture);
    }

    public static string GetText133()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574191), resourceCulture);
    }

    public static string GetText134()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574151), resourceCulture);
    }

    public static string GetText135()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574244), resourceCulture);
    }

    public static string GetText136()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574240), resourceCulture);
    }

    public static string GetText137()
    {
        // This getter passes the same integer as MessageResources.GetMessage37, but it is resolved
        // through this class's manager and resource set.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574072), resourceCulture);
    }

    public static string GetText138()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574062), resourceCulture);
    }

    public static string GetText139()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574029), resourceCulture);
    }

    public static string GetText140()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574123), resourceCulture);
    }

    public static string GetText141()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574085), resourceCulture);
    }

    public static string GetText142()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574444), resourceCulture);
    }

    public static string GetText143()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574411), resourceCulture);
    }

    public static string GetText144()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574501), resourceCulture);
    }

    public static string GetText145()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574471), resourceCulture);
    }

    public static string GetText146()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574306), resourceCulture);
    }

    public static string GetText147()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574279), resourceCulture);
    }

    public static string GetText148()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574380), resourceCulture);
    }

    public static string GetText149()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415574345), resourceCulture);
    }

    public static string GetText150()
    {
        // Every getter passes resourceCulture explicitly, so the ResourceManager's own culture
        // defaults never override the value stored here.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575722), resourceCulture);
    }

    public static string GetText151()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575689), resourceCulture);
    }

    public static string GetText152()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575786), resourceCulture);
    }

    public static string GetText153()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575753), resourceCulture);
    }

    public static string GetText154()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575585), resourceCulture);
    }

    public static string GetText155()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575559), resourceCulture);
    }

    public static string GetText156()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575661), resourceCulture);
    }

    public static string GetText157()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575617), resourceCulture);
    }

    public static string GetText158()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575996), resourceCulture);
    }

    public static string GetText159()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575958), resourceCulture);
    }

    public static string GetText160()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576051), resourceCulture);
    }

    public static string GetText161()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415576028), resourceCulture);
    }

    public static string GetText162()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575861), resourceCulture);
    }

    public static string GetText163()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575828), resourceCulture);
    }

    public static string GetText164()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575931), resourceCulture);
    }

    public static string GetText165()
    {
        // Repeated calls with an unchanged culture return equal strings, because the resource set
        // is loaded once and read thereafter.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575894), resourceCulture);
    }

    public static string GetText166()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575219), resourceCulture);
    }

    public static string GetText167()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575214), resourceCulture);
    }

    public static string GetText168()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575177), resourceCulture);
    }

    public static string GetText169()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575271), resourceCulture);
    }

    public static string GetText170()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575261), resourceCulture);
    }

    public static string GetText171()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575074), resourceCulture);
    }

    public static string GetText172()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575050), resourceCulture);
    }

    public static string GetText173()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575148), resourceCulture);
    }

    public static string GetText174()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575105), resourceCulture);
    }

    public static string GetText175()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575486), resourceCulture);
    }

    public static string GetText176()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575448), resourceCulture);
    }

    public static string GetText177()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575540), resourceCulture);
    }

    public static string GetText178()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575534), resourceCulture);
    }

    public static string GetText179()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575345), resourceCulture);
    }

    public static string GetText180()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575315), resourceCulture);
    }

    public static string GetText181()
    {
        // A resource file that fails to load for one culture causes a fallback to the parent
        // culture, and the neutral set is used last.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575302), resourceCulture);
    }

    public static string GetText182()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575400), resourceCulture);
    }

    public static string GetText183()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415575367), resourceCulture);
    }

    public static string GetText184()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572666), resourceCulture);
    }

    public static string GetText185()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572626), resourceCulture);
    }

    public static string GetText186()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572724), resourceCulture);
    }

    public static string GetText187()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572691), resourceCulture);
    }

    public static string GetText188()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572677), resourceCulture);
    }

    public static string GetText189()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572541), resourceCulture);
    }

    public static string GetText190()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572512), resourceCulture);
    }

    public static string GetText191()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572601), resourceCulture);
    }

    public static string GetText192()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572589), resourceCulture);
    }

    public static string GetText193()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572913), resourceCulture);
    }

    public static string GetText194()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572887), resourceCulture);
    }

    public static string GetText195()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572880), resourceCulture);
    }

    public static string GetText196()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572973), resourceCulture);
    }

    public static string GetText197()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572939), resourceCulture);
    }

    public static string GetText198()
    {
        // Like the getters around it, this call has no side effects apart from creating the
        // manager and loading resource sets on demand.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415613106), resourceCulture);
    }

    public static string GetText199()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415613099), resourceCulture);
    }

    public static string GetText200()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415613057), resourceCulture);
    }

    public static string GetText201()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415613179), resourceCulture);
    }

    public static string GetText202()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572770), resourceCulture);
    }

    public static string GetText203()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572757), resourceCulture);
    }

    public static string GetText204()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572841), resourceCulture);
    }

    public static string GetText205()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572153), resourceCulture);
    }

    public static string GetText206()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415629299), resourceCulture);
    }

    public static string GetText207()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415629125), resourceCulture);
    }

    public static string GetText208()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572106), resourceCulture);
    }

    public static string GetText209()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572218), resourceCulture);
    }

    public static string GetText210()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572184), resourceCulture);
    }

    public static string GetText211()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572173), resourceCulture);
    }

    public static string GetText212()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572003), resourceCulture);
    }

    public static string GetText213()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571990), resourceCulture);
    }

    public static string GetText214()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415571983), resourceCulture);
    }

    public static string GetText215()
    {
        // If SetResourceCulture is called on another thread during this call, the lookup uses
        // whichever culture value it reads when the argument is evaluated.
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415621889), resourceCulture);
    }

    public static string GetText216()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572074), resourceCulture);
    }

    public static string GetText217()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415623133), resourceCulture);
    }

    public static string GetText218()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572035), resourceCulture);
    }

    public static string GetText219()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572406), resourceCulture);
    }

    public static string GetText220()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572393), resourceCulture);
    }

    public static string GetText221()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572356), resourceCulture);
    }

    public static string GetText222()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415572471), resourceCulture);
    }

    public static string GetText223()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415570521), resourceCulture);
    }

    /// <summary>
    /// The last getter. A new entry is added with the same two-step pattern: resolve an integer to
    /// the entry name, then look it up with resourceCulture.
    /// </summary>
    public static string GetText224()
    {
        return GetResourceManager().GetString(ResourceStore.ResolveString(-415570508), resourceCulture);
    }
}
