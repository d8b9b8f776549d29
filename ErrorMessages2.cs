/*
 * Gives access to 224 localized error strings through static methods that share one
 * ResourceManager, created on first use. Each method turns its integer key into a resource name
 * with ResourceStore.ResolveString. It then asks GetString for that name in resourceCulture. A
 * null culture, which is the default, leaves the lookup on the current UI culture. SetCulture
 * changes the culture for all later lookups made through this class.
 */
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Diagnostics;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode()]
    internal class ErrorMessages2 {
        
        /// <summary>
        /// Null until GetResourceManager first runs; after that it is reused by every lookup, and
        /// nothing in this class resets it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, and passed to every GetString call, where null means the thread's
        /// CurrentUICulture is used.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Has an empty body, since every lookup member is static and needs no instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal ErrorMessages2() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager GetResourceManager() {
            // The first call builds the manager from the base name resolved from key -415578331
            // and this class's assembly; every later call returns that same object.
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415578331), typeof(ErrorMessages2).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo GetCulture() {
            // Stays null unless SetCulture has stored a culture.
            return resourceCulture;
        }
        
        public static void SetCulture(global::System.Globalization.CultureInfo value) {
            // The field is static, so this affects every later lookup on this class from any
            // caller.
            resourceCulture = value;
        }
        
        /// <summary>
        /// Name comes from key -415578132; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage001() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578132), resourceCulture);
        }
        
        /// <summary>
        /// Key -415600113; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage002() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415600113), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415578228 afresh on every call.
        /// </summary>
        public static string ErrorMessage003() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578228), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578218, read through the shared manager.
        /// </summary>
        public static string ErrorMessage004() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578218), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578180, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage005() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578180), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578553; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage006() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578553), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415578518; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage007() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578518), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578511; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage008() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578511), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415578598 afresh on every call.
        /// </summary>
        public static string ErrorMessage009() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578598), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578590, read through the shared manager.
        /// </summary>
        public static string ErrorMessage010() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578590), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578417, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage011() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578417), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578388; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage012() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578388), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415578383; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage013() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578383), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578471; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage014() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578471), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415578437 afresh on every call.
        /// </summary>
        public static string ErrorMessage015() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578437), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579820, read through the shared manager.
        /// </summary>
        public static string ErrorMessage016() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579820), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579778, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage017() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579778), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579882; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage018() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579882), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415579845; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage019() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579845), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579689; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage020() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579689), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415579765 afresh on every call.
        /// </summary>
        public static string ErrorMessage021() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579765), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579730, read through the shared manager.
        /// </summary>
        public static string ErrorMessage022() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579730), resourceCulture);
        }
        
        /// <summary>
        /// Key -415607256, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage023() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415607256), resourceCulture);
        }
        
        /// <summary>
        /// Key -415607064; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage024() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415607064), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415579727; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage025() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579727), resourceCulture);
        }
        
        /// <summary>
        /// Key -415608482; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage026() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415608482), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415608475 afresh on every call.
        /// </summary>
        public static string ErrorMessage027() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415608475), resourceCulture);
        }
        
        /// <summary>
        /// Key -415608461, read through the shared manager.
        /// </summary>
        public static string ErrorMessage028() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415608461), resourceCulture);
        }
        
        /// <summary>
        /// Key -415580056, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage029() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415580056), resourceCulture);
        }
        
        /// <summary>
        /// Key -415580048; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage030() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415580048), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415580132; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage031() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415580132), resourceCulture);
        }
        
        /// <summary>
        /// Key -415580120; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage032() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415580120), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415580106 afresh on every call.
        /// </summary>
        public static string ErrorMessage033() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415580106), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579938, read through the shared manager.
        /// </summary>
        public static string ErrorMessage034() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579938), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579935, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage035() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579935), resourceCulture);
        }
        
        /// <summary>
        /// Key -415580022; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage036() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415580022), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415580013; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage037() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415580013), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579315; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage038() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579315), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415579282 afresh on every call.
        /// </summary>
        public static string ErrorMessage039() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579282), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579381, read through the shared manager.
        /// </summary>
        public static string ErrorMessage040() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579381), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579339, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage041() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579339), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579177; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage042() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579177), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415579258; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage043() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579258), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579227; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage044() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579227), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415579583 afresh on every call.
        /// </summary>
        public static string ErrorMessage045() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579583), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579550, read through the shared manager.
        /// </summary>
        public static string ErrorMessage046() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579550), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579641, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage047() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579641), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579585; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage048() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579585), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415579436; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage049() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579436), resourceCulture);
        }
        
        /// <summary>
        /// Key -415579408; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage050() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579408), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415579480 afresh on every call.
        /// </summary>
        public static string ErrorMessage051() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415579480), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576747, read through the shared manager.
        /// </summary>
        public static string ErrorMessage052() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576747), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576818, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage053() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576818), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576800; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage054() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576800), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415576612; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage055() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576612), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576584; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage056() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576584), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415576683 afresh on every call.
        /// </summary>
        public static string ErrorMessage057() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576683), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577019, read through the shared manager.
        /// </summary>
        public static string ErrorMessage058() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577019), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576986, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage059() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576986), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577058; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage060() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577058), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415577026; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage061() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577026), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576865; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage062() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576865), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415576836 afresh on every call.
        /// </summary>
        public static string ErrorMessage063() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576836), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576958, read through the shared manager.
        /// </summary>
        public static string ErrorMessage064() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576958), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576924, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage065() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576924), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576251; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage066() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576251), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415576213; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage067() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576213), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576295; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage068() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576295), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415576285 afresh on every call.
        /// </summary>
        public static string ErrorMessage069() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576285), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576108, read through the shared manager.
        /// </summary>
        public static string ErrorMessage070() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576108), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576070, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage071() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576070), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576176; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage072() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576176), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415576497; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage073() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576497), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576473; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage074() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576473), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415576548 afresh on every call.
        /// </summary>
        public static string ErrorMessage075() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576548), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576520, read through the shared manager.
        /// </summary>
        public static string ErrorMessage076() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576520), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576357, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage077() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576357), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576330; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage078() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576330), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415576430; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage079() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576430), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577777; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage080() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577777), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415577756 afresh on every call.
        /// </summary>
        public static string ErrorMessage081() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577756), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577828, read through the shared manager.
        /// </summary>
        public static string ErrorMessage082() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577828), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577801, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage083() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577801), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577617; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage084() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577617), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415577716; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage085() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577716), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577683; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage086() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577683), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415578040 afresh on every call.
        /// </summary>
        public static string ErrorMessage087() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578040), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578011, read through the shared manager.
        /// </summary>
        public static string ErrorMessage088() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578011), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578105, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage089() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578105), resourceCulture);
        }
        
        /// <summary>
        /// Key -415578074; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage090() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415578074), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415577914; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage091() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577914), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577875; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage092() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577875), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415577972 afresh on every call.
        /// </summary>
        public static string ErrorMessage093() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577972), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577966, read through the shared manager.
        /// </summary>
        public static string ErrorMessage094() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577966), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577930, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage095() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577930), resourceCulture);
        }
        
        /// <summary>
        /// Key -415617312; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage096() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415617312), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415617398; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage097() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415617398), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577249; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage098() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577249), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415577241 afresh on every call.
        /// </summary>
        public static string ErrorMessage099() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577241), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577330, read through the shared manager.
        /// </summary>
        public static string ErrorMessage100() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577330), resourceCulture);
        }
        
        /// <summary>
        /// Key -415618704, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage101() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415618704), resourceCulture);
        }
        
        /// <summary>
        /// Key -415618790; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage102() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415618790), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415577327; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage103() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577327), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577285; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage104() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577285), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415577152 afresh on every call.
        /// </summary>
        public static string ErrorMessage105() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577152), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577106, read through the shared manager.
        /// </summary>
        public static string ErrorMessage106() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577106), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577102, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage107() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577102), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577194; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage108() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577194), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415577168; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage109() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577168), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577519; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage110() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577519), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415577486 afresh on every call.
        /// </summary>
        public static string ErrorMessage111() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577486), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577580, read through the shared manager.
        /// </summary>
        public static string ErrorMessage112() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577580), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577537, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage113() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577537), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577405; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage114() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577405), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415577348; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage115() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577348), resourceCulture);
        }
        
        /// <summary>
        /// Key -415577444; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage116() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577444), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415577438 afresh on every call.
        /// </summary>
        public static string ErrorMessage117() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415577438), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574689, read through the shared manager.
        /// </summary>
        public static string ErrorMessage118() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574689), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574681, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage119() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574681), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574779; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage120() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574779), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415574750; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage121() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574750), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574561; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage122() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574561), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415574531 afresh on every call.
        /// </summary>
        public static string ErrorMessage123() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574531), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574625, read through the shared manager.
        /// </summary>
        public static string ErrorMessage124() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574625), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574598, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage125() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574598), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574931; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage126() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574931), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415575035; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage127() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575035), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574979; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage128() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574979), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415574827 afresh on every call.
        /// </summary>
        public static string ErrorMessage129() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574827), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574790, read through the shared manager.
        /// </summary>
        public static string ErrorMessage130() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574790), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574882, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage131() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574882), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574853; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage132() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574853), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415574191; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage133() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574191), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574151; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage134() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574151), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415574244 afresh on every call.
        /// </summary>
        public static string ErrorMessage135() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574244), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574240, read through the shared manager.
        /// </summary>
        public static string ErrorMessage136() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574240), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574072, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage137() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574072), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574062; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage138() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574062), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415574029; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage139() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574029), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574123; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage140() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574123), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415574085 afresh on every call.
        /// </summary>
        public static string ErrorMessage141() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574085), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574444, read through the shared manager.
        /// </summary>
        public static string ErrorMessage142() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574444), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574411, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage143() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574411), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574501; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage144() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574501), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415574471; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage145() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574471), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574306; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage146() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574306), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415574279 afresh on every call.
        /// </summary>
        public static string ErrorMessage147() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574279), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574380, read through the shared manager.
        /// </summary>
        public static string ErrorMessage148() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574380), resourceCulture);
        }
        
        /// <summary>
        /// Key -415574345, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage149() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415574345), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575722; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage150() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575722), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415575689; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage151() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575689), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575786; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage152() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575786), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415575753 afresh on every call.
        /// </summary>
        public static string ErrorMessage153() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575753), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575585, read through the shared manager.
        /// </summary>
        public static string ErrorMessage154() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575585), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575559, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage155() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575559), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575661; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage156() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575661), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415575617; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage157() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575617), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575996; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage158() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575996), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415575958 afresh on every call.
        /// </summary>
        public static string ErrorMessage159() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575958), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576051, read through the shared manager.
        /// </summary>
        public static string ErrorMessage160() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576051), resourceCulture);
        }
        
        /// <summary>
        /// Key -415576028, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage161() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415576028), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575861; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage162() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575861), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415575828; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage163() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575828), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575931; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage164() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575931), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415575894 afresh on every call.
        /// </summary>
        public static string ErrorMessage165() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575894), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575219, read through the shared manager.
        /// </summary>
        public static string ErrorMessage166() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575219), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575214, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage167() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575214), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575177; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage168() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575177), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415575271; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage169() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575271), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575261; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage170() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575261), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415575074 afresh on every call.
        /// </summary>
        public static string ErrorMessage171() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575074), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575050, read through the shared manager.
        /// </summary>
        public static string ErrorMessage172() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575050), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575148, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage173() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575148), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575105; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage174() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575105), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415575486; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage175() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575486), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575448; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage176() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575448), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415575540 afresh on every call.
        /// </summary>
        public static string ErrorMessage177() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575540), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575534, read through the shared manager.
        /// </summary>
        public static string ErrorMessage178() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575534), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575345, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage179() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575345), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575315; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage180() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575315), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415575302; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage181() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575302), resourceCulture);
        }
        
        /// <summary>
        /// Key -415575400; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage182() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575400), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415575367 afresh on every call.
        /// </summary>
        public static string ErrorMessage183() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415575367), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572666, read through the shared manager.
        /// </summary>
        public static string ErrorMessage184() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572666), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572626, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage185() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572626), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572724; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage186() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572724), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415572691; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage187() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572691), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572677; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage188() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572677), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415572541 afresh on every call.
        /// </summary>
        public static string ErrorMessage189() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572541), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572512, read through the shared manager.
        /// </summary>
        public static string ErrorMessage190() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572512), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572601, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage191() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572601), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572589; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage192() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572589), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415572913; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage193() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572913), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572887; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage194() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572887), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415572880 afresh on every call.
        /// </summary>
        public static string ErrorMessage195() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572880), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572973, read through the shared manager.
        /// </summary>
        public static string ErrorMessage196() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572973), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572939, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage197() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572939), resourceCulture);
        }
        
        /// <summary>
        /// Key -415613106; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage198() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415613106), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415613099; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage199() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415613099), resourceCulture);
        }
        
        /// <summary>
        /// Key -415613057; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage200() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415613057), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415613179 afresh on every call.
        /// </summary>
        public static string ErrorMessage201() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415613179), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572770, read through the shared manager.
        /// </summary>
        public static string ErrorMessage202() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572770), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572757, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage203() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572757), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572841; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage204() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572841), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415572153; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage205() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572153), resourceCulture);
        }
        
        /// <summary>
        /// Key -415629299; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage206() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415629299), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415629125 afresh on every call.
        /// </summary>
        public static string ErrorMessage207() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415629125), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572106, read through the shared manager.
        /// </summary>
        public static string ErrorMessage208() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572106), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572218, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage209() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572218), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572184; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage210() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572184), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415572173; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage211() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572173), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572003; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage212() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572003), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415571990 afresh on every call.
        /// </summary>
        public static string ErrorMessage213() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415571990), resourceCulture);
        }
        
        /// <summary>
        /// Key -415571983, read through the shared manager.
        /// </summary>
        public static string ErrorMessage214() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415571983), resourceCulture);
        }
        
        /// <summary>
        /// Key -415621889, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage215() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415621889), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572074; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage216() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572074), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415623133; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage217() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415623133), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572035; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage218() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572035), resourceCulture);
        }
        
        /// <summary>
        /// Resolves key -415572406 afresh on every call.
        /// </summary>
        public static string ErrorMessage219() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572406), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572393, read through the shared manager.
        /// </summary>
        public static string ErrorMessage220() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572393), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572356, in the culture SetCulture set.
        /// </summary>
        public static string ErrorMessage221() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572356), resourceCulture);
        }
        
        /// <summary>
        /// Key -415572471; GetString returns null for unknown names.
        /// </summary>
        public static string ErrorMessage222() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415572471), resourceCulture);
        }
        
        /// <summary>
        /// Name comes from key -415570521; returns null if there is no match.
        /// </summary>
        public static string ErrorMessage223() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415570521), resourceCulture);
        }
        
        /// <summary>
        /// Key -415570508; a null culture means a CurrentUICulture lookup.
        /// </summary>
        public static string ErrorMessage224() {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415570508), resourceCulture);
        }
    }
