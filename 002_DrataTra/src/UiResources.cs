using System.Text;


/// <summary>
/// Typed access to the localized UI strings; each accessor looks up one named resource.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
class UiResources {
	/// <summary>
	/// Created on first use; two threads racing here can each build a manager, and the last one
	/// written is kept, which gives the same results.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceManager;
	/// <summary>
	/// Null means each lookup uses the current UI culture of the calling thread.
	/// </summary>
	private static global::System.Globalization.CultureInfo culture;
	internal UiResources() {
	}
	public static global::System.Resources.ResourceManager ResourceManager() {
		if(object.ReferenceEquals(resourceManager, null)) {
			// The manager reads the embedded resources from this class's own assembly.
			global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415586177), typeof(UiResources).Assembly);
			resourceManager = manager;
		}
		return resourceManager;
	}
	public static global::System.Globalization.CultureInfo GetCulture() {
		return culture;
	}
	/// <summary>
	/// Changes the culture for every accessor that runs afterwards, across the whole process,
	/// because the field is static.
	/// </summary>
	public static void SetCulture(global::System.Globalization.CultureInfo value) {
		culture = value;
	}
	/// <summary>
	/// Every accessor below has the same form: resolve the resource name, then look it up in the
	/// current culture, with null returned when no resource has that name.
	/// </summary>
	public static string Text001() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586264), culture);
	}
	public static string Text002() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586105), culture);
	}
	public static string Text003() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586077), culture);
	}
	public static string Text004() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586148), culture);
	}
	public static string Text005() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586142), culture);
	}
	public static string Text006() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585448), culture);
	}
	public static string Text007() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585413), culture);
	}
	public static string Text008() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585514), culture);
	}
	public static string Text009() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585482), culture);
	}
	public static string Text010() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585328), culture);
	}
	public static string Text011() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585289), culture);
	}
	public static string Text012() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585390), culture);
	}
	public static string Text013() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585358), culture);
	}
	public static string Text014() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585705), culture);
	}
	public static string Text015() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585675), culture);
	}
	public static string Text016() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585773), culture);
	}
	public static string Text017() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585586), culture);
	}
	public static string Text018() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585554), culture);
	}
	public static string Text019() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585549), culture);
	}
	public static string Text020() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585624), culture);
	}
	public static string Text021() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582902), culture);
	}
	public static string Text022() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582876), culture);
	}
	public static string Text023() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582965), culture);
	}
	public static string Text024() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582940), culture);
	}
	public static string Text025() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582774), culture);
	}
	public static string Text026() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582748), culture);
	}
	public static string Text027() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582837), culture);
	}
	public static string Text028() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415611102), culture);
	}
	public static string Text029() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582801), culture);
	}
	public static string Text030() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583157), culture);
	}
	public static string Text031() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583132), culture);
	}
	public static string Text032() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583230), culture);
	}
	public static string Text033() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583171), culture);
	}
	public static string Text034() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583014), culture);
	}
	public static string Text035() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582990), culture);
	}
	public static string Text036() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583064), culture);
	}
	public static string Text037() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582389), culture);
	}
	public static string Text038() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582367), culture);
	}
	public static string Text039() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582436), culture);
	}
	public static string Text040() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582403), culture);
	}
	public static string Text041() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582257), culture);
	}
	public static string Text042() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582252), culture);
	}
	public static string Text043() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582210), culture);
	}
	public static string Text044() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582312), culture);
	}
	public static string Text045() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582295), culture);
	}
	public static string Text046() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582652), culture);
	}
	public static string Text047() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582620), culture);
	}
	public static string Text048() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582711), culture);
	}
	public static string Text049() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582701), culture);
	}
	public static string Text050() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582515), culture);
	}
	public static string Text051() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582484), culture);
	}
	public static string Text052() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582478), culture);
	}
	public static string Text053() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582571), culture);
	}
	public static string Text054() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582530), culture);
	}
	public static string Text055() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583928), culture);
	}
	public static string Text056() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583893), culture);
	}
	public static string Text057() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583989), culture);
	}
	public static string Text058() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583960), culture);
	}
	public static string Text059() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583950), culture);
	}
	public static string Text060() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583764), culture);
	}
	public static string Text061() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583757), culture);
	}
	public static string Text062() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583854), culture);
	}
	public static string Text063() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583818), culture);
	}
	public static string Text064() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584172), culture);
	}
	public static string Text065() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584129), culture);
	}
	public static string Text066() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584226), culture);
	}
	public static string Text067() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584222), culture);
	}
	public static string Text068() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584053), culture);
	}
	public static string Text069() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584045), culture);
	}
	public static string Text070() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415567832), culture);
	}
	public static string Text071() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584005), culture);
	}
	public static string Text072() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415617492), culture);
	}
	public static string Text073() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584107), culture);
	}
	public static string Text074() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584093), culture);
	}
	public static string Text075() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583415), culture);
	}
	public static string Text076() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583401), culture);
	}
	public static string Text077() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583363), culture);
	}
	public static string Text078() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583487), culture);
	}
	public static string Text079() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583452), culture);
	}
	public static string Text080() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583434), culture);
	}
	public static string Text081() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583294), culture);
	}
	public static string Text082() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583251), culture);
	}
	public static string Text083() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583240), culture);
	}
	public static string Text084() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583354), culture);
	}
	public static string Text085() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583313), culture);
	}
	public static string Text086() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583304), culture);
	}
	public static string Text087() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583673), culture);
	}
	public static string Text088() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583618), culture);
	}
	public static string Text089() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583718), culture);
	}
	public static string Text090() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583685), culture);
	}
	public static string Text091() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583527), culture);
	}
	public static string Text092() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583497), culture);
	}
	public static string Text093() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583598), culture);
	}
	public static string Text094() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580851), culture);
	}
	public static string Text095() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580819), culture);
	}
	public static string Text096() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580913), culture);
	}
	public static string Text097() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580882), culture);
	}
	public static string Text098() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580727), culture);
	}
	public static string Text099() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580695), culture);
	}
	public static string Text100() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580786), culture);
	}
	public static string Text101() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580774), culture);
	}
	public static string Text102() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580738), culture);
	}
	public static string Text103() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415565429), culture);
	}
	public static string Text104() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415581115), culture);
	}
	public static string Text105() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415581101), culture);
	}
	public static string Text106() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415581064), culture);
	}
	public static string Text107() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415581154), culture);
	}
	public static string Text108() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415581150), culture);
	}
	public static string Text109() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580977), culture);
	}
	public static string Text110() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580972), culture);
	}
	public static string Text111() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580959), culture);
	}
	public static string Text112() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415581052), culture);
	}
}
