/*
 * Serves localized UI strings through static methods that all share one ResourceManager and one
 * culture setting. The first accessor call goes through ResourceManager(), which builds the
 * manager over this assembly's embedded resources and caches it. Every later call reuses that
 * manager. Each accessor turns its numeric key into a resource name with
 * ResourceStore.ResolveString and passes that name to GetString together with the shared culture
 * field. The culture field starts as null and is changed only through SetCulture. No call order is
 * required, because whichever method runs first creates the manager.
 */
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
	/// <summary>
	/// Every member of the class is static, so an instance carries no state. The constructor does
	/// nothing and exists only to be declared internal.
	/// </summary>
	internal UiResources() {
	}
	/// <summary>
	/// Public, so callers can also look up resource names that have no typed accessor here, and
	/// they get the same cached manager the accessors use.
	/// </summary>
	public static global::System.Resources.ResourceManager ResourceManager() {
		// This is a plain reference check, so the manager is built only while the field is unset.
		// The ResourceManager constructor does not check that the base name exists, so a wrong
		// name surfaces as an exception at the first GetString call, not at this point.
		if(object.ReferenceEquals(resourceManager, null)) {
			// The manager reads the embedded resources from this class's own assembly.
			global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415586177), typeof(UiResources).Assembly);
			// The manager is first built in a local and then stored, so the field goes straight
			// from null to a constructed manager.
			resourceManager = manager;
		}
		// After the first call, each call costs only the null check and returns the same manager
		// object.
		return resourceManager;
	}
	public static global::System.Globalization.CultureInfo GetCulture() {
		// Returns the stored reference unchanged, which is null until SetCulture has been given a
		// non-null culture.
		return culture;
	}
	/// <summary>
	/// Changes the culture for every accessor that runs afterwards, across the whole process,
	/// because the field is static.
	/// </summary>
	public static void SetCulture(global::System.Globalization.CultureInfo value) {
		// The reference is stored as given, with no check. Passing null sends later lookups back
		// to the calling thread's current UI culture.
		culture = value;
	}
	/// <summary>
	/// Every accessor below has the same form: resolve the resource name, then look it up in the
	/// current culture, with null returned when no resource has that name.
	/// </summary>
	public static string DateReportsTitle() {
		// The culture field is read on every call, not captured once, so a SetCulture call between
		// two lookups changes the language of the second one. For example, with culture null and a
		// thread UI culture of fr-FR, GetString searches fr-FR, then fr, then the neutral
		// resources, and returns null only if none of them holds the name.
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586264), culture);
	}
	public static string DefaultReportName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586105), culture);
	}
	public static string FactReportsTitle() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586077), culture);
	}
	/// <summary>
	/// Most tier accessors come in Name and Description pairs for the same period kind. Each member
	/// of a pair resolves its own key, so the two texts are localized and can be missing
	/// independently of each other.
	/// </summary>
	public static string FifthTierCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586148), culture);
	}
	public static string FifthTierCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415586142), culture);
	}
	public static string FifthTierDateDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585448), culture);
	}
	public static string FifthTierDateName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585413), culture);
	}
	/// <summary>
	/// The GroupName accessors have no matching Description accessor, so a caller that needs both
	/// texts for a group has only the name here.
	/// </summary>
	public static string FifthTierGroupName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585514), culture);
	}
	public static string FifthTierMonthDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585482), culture);
	}
	public static string FifthTierMonthName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585328), culture);
	}
	public static string FifthTierRangeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585289), culture);
	}
	public static string FifthTierRangeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585390), culture);
	}
	public static string FifthTierYearCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585358), culture);
	}
	public static string FifthTierYearCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585705), culture);
	}
	public static string FifthTierYearDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585675), culture);
	}
	public static string FifthTierYearName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585773), culture);
	}
	public static string FirstTierCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585586), culture);
	}
	public static string FirstTierCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585554), culture);
	}
	public static string FirstTierDateDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585549), culture);
	}
	public static string FirstTierDateName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415585624), culture);
	}
	public static string FirstTierGroupName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582902), culture);
	}
	public static string FirstTierMonthDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582876), culture);
	}
	public static string FirstTierMonthName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582965), culture);
	}
	public static string FirstTierRangeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582940), culture);
	}
	public static string FirstTierRangeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582774), culture);
	}
	public static string FirstTierYearCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582748), culture);
	}
	public static string FirstTierYearCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582837), culture);
	}
	public static string FirstTierYearDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415611102), culture);
	}
	public static string FirstTierYearName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582801), culture);
	}
	public static string ForecastReportsTitle() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583157), culture);
	}
	/// <summary>
	/// This tier set starts at Date, with no Cumulative pair, so callers looping over tiers cannot
	/// expect the same accessor set for every tier.
	/// </summary>
	public static string FourthTierDateDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583132), culture);
	}
	public static string FourthTierDateName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583230), culture);
	}
	public static string FourthTierGroupName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583171), culture);
	}
	public static string FourthTierMonthDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583014), culture);
	}
	public static string FourthTierMonthName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582990), culture);
	}
	public static string FourthTierRangeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583064), culture);
	}
	public static string FourthTierRangeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582389), culture);
	}
	public static string FourthTierYearCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582367), culture);
	}
	public static string FourthTierYearCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582436), culture);
	}
	public static string FourthTierYearDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582403), culture);
	}
	public static string FourthTierYearName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582257), culture);
	}
	/// <summary>
	/// The accessors whose names start with Get work exactly like the rest: the prefix does not
	/// mean any extra work, only a name resolution and one GetString call.
	/// </summary>
	public static string GetActualCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582252), culture);
	}
	/// <summary>
	/// Returns a localized resource string like every other accessor here. It reads no session or
	/// account state, whatever text the resource holds.
	/// </summary>
	public static string GetCurrentUser() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582210), culture);
	}
	public static string GetDateCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582312), culture);
	}
	public static string GetDatePeriodName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582295), culture);
	}
	public static string GetDateRangeCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582652), culture);
	}
	public static string GetDateRangePeriodName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582620), culture);
	}
	/// <summary>
	/// Returns the resource text as stored. Any placeholders in it are left unfilled here, so any
	/// formatting is done by the caller.
	/// </summary>
	public static string GetDuplicateMessage() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582711), culture);
	}
	public static string GetFactCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582701), culture);
	}
	public static string GetFailingDataText() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582515), culture);
	}
	public static string GetFieldCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582484), culture);
	}
	public static string GetMonthCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582478), culture);
	}
	public static string GetMonthPeriodName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582571), culture);
	}
	public static string GetMonthPlanCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415582530), culture);
	}
	public static string GetMonthPredictionCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583928), culture);
	}
	public static string GetMonthRangeCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583893), culture);
	}
	public static string GetMonthRangePeriodName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583989), culture);
	}
	public static string GetYearCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583960), culture);
	}
	public static string GetYearPeriodName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583950), culture);
	}
	public static string GetYearPlanCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583764), culture);
	}
	public static string GetYearPredictionCaption() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583757), culture);
	}
	public static string PlanReportsTitle() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583854), culture);
	}
	public static string SecondTierCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583818), culture);
	}
	public static string SecondTierCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584172), culture);
	}
	public static string SecondTierDateDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584129), culture);
	}
	public static string SecondTierDateName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584226), culture);
	}
	public static string SecondTierGroupName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584222), culture);
	}
	public static string SecondTierMonthDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584053), culture);
	}
	public static string SecondTierMonthName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584045), culture);
	}
	public static string SecondTierRangeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415567832), culture);
	}
	public static string SecondTierRangeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584005), culture);
	}
	public static string SecondTierYearCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415617492), culture);
	}
	public static string SecondTierYearCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584107), culture);
	}
	public static string SecondTierYearDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415584093), culture);
	}
	public static string SecondTierYearName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583415), culture);
	}
	public static string SixthTierCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583401), culture);
	}
	public static string SixthTierCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583363), culture);
	}
	public static string SixthTierDateDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583487), culture);
	}
	public static string SixthTierDateName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583452), culture);
	}
	public static string SixthTierGroupName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583434), culture);
	}
	public static string SixthTierMonthDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583294), culture);
	}
	public static string SixthTierMonthName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583251), culture);
	}
	public static string SixthTierRangeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583240), culture);
	}
	public static string SixthTierRangeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583354), culture);
	}
	public static string SixthTierYearCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583313), culture);
	}
	public static string SixthTierYearCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583304), culture);
	}
	public static string SixthTierYearDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583673), culture);
	}
	public static string SixthTierYearName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583618), culture);
	}
	/// <summary>
	/// The third tier set ends with the Range pair, with no YearCumulative or Year accessors,
	/// unlike the first, second, fifth and sixth tier sets.
	/// </summary>
	public static string ThirdTierCumulativeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583718), culture);
	}
	public static string ThirdTierCumulativeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583685), culture);
	}
	public static string ThirdTierDateDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583527), culture);
	}
	public static string ThirdTierDateName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583497), culture);
	}
	public static string ThirdTierGroupName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415583598), culture);
	}
	public static string ThirdTierMonthDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580851), culture);
	}
	public static string ThirdTierMonthName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580819), culture);
	}
	public static string ThirdTierRangeDescription() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580913), culture);
	}
	public static string ThirdTierRangeName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580882), culture);
	}
	public static string YearReportGroupName() {
		return ResourceManager().GetString(ResourceStore.ResolveString(-415580727), culture);
	}
	/// <summary>
	/// The numbered accessors from here to the end use the same lookup as the named ones above.
	/// Each has its own key, and the number in the method name is not used by the code.
	/// </summary>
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
		// The name is resolved again on every call rather than cached, so each lookup repeats the
		// ResolveString call before reaching the manager.
		return ResourceManager().GetString(ResourceStore.ResolveString(-415581052), culture);
	}
}
