using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

/// <summary>
///	表示文字列のリソース
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal class DisplayResources {

	private static ResourceManager s_resourceManager;
	private static CultureInfo s_culture;

	internal DisplayResources() {
	}

	public static ResourceManager GetResourceManager() {
		if (object.ReferenceEquals(s_resourceManager, null)) {
			ResourceManager manager = new ResourceManager(ResourceStore.ResolveString(-415568347), typeof(DisplayResources).Assembly);
			s_resourceManager = manager;
		}
		return s_resourceManager;
	}

	public static CultureInfo GetCulture() {
		return s_culture;
	}

	public static void SetCulture(CultureInfo culture) {
		s_culture = culture;
	}

	private static string Lookup(int key) {
		return GetResourceManager().GetString(ResourceStore.ResolveString(key), s_culture);
	}

	public static string GetDisplayText001() { return Lookup(-415568168); }
	public static string GetDisplayText002() { return Lookup(-415568154); }
	public static string GetDisplayText003() { return Lookup(-415568243); }
	public static string GetDisplayText004() { return Lookup(-415568237); }
	public static string GetDisplayText005() { return Lookup(-415569591); }
	public static string GetDisplayText006() { return Lookup(-415569538); }
	public static string GetDisplayText007() { return Lookup(-415569642); }
	public static string GetDisplayText008() { return Lookup(-415569467); }
	public static string GetDisplayText009() { return Lookup(-415569440); }
	public static string GetDisplayText010() { return Lookup(-415569510); }
	public static string GetDisplayText011() { return Lookup(-415569503); }
	public static string GetDisplayText012() { return Lookup(-415569849); }
	public static string GetDisplayText013() { return Lookup(-415569813); }
	public static string GetDisplayText014() { return Lookup(-415569914); }
	public static string GetDisplayText015() { return Lookup(-415569901); }
	public static string GetDisplayText016() { return Lookup(-415569863); }
	public static string GetDisplayText017() { return Lookup(-415569698); }
	public static string GetDisplayText018() { return Lookup(-415569692); }
	public static string GetDisplayText019() { return Lookup(-415569783); }
	public static string GetDisplayText020() { return Lookup(-415569754); }
	public static string GetDisplayText021() { return Lookup(-415569062); }
	public static string GetDisplayText022() { return Lookup(-415569039); }
	public static string GetDisplayText023() { return Lookup(-415569113); }
	public static string GetDisplayText024() { return Lookup(-415568959); }
	public static string GetDisplayText025() { return Lookup(-415568902); }
	public static string GetDisplayText026() { return Lookup(-415568994); }
	public static string GetDisplayText027() { return Lookup(-415568967); }
	public static string GetDisplayText028() { return Lookup(-415569342); }
	public static string GetDisplayText029() { return Lookup(-415569308); }
	public static string GetDisplayText030() { return Lookup(-415569403); }
	public static string GetDisplayText031() { return Lookup(-415569368); }
	public static string GetDisplayText032() { return Lookup(-415569206); }
	public static string GetDisplayText033() { return Lookup(-415569174); }
	public static string GetDisplayText034() { return Lookup(-415569279); }
	public static string GetDisplayText035() { return Lookup(-415569246); }
	public static string GetDisplayText036() { return Lookup(-415566502); }
	public static string GetDisplayText037() { return Lookup(-415566476); }
	public static string GetDisplayText038() { return Lookup(-415566547); }
	public static string GetDisplayText039() { return Lookup(-415566560); }
	public static string GetDisplayText040() { return Lookup(-415566544); }
	public static string GetDisplayText041() { return Lookup(-415566398); }
	public static string GetDisplayText042() { return Lookup(-415566379); }
	public static string GetDisplayText043() { return Lookup(-415566341); }
	public static string GetDisplayText044() { return Lookup(-415566448); }
	public static string GetDisplayText045() { return Lookup(-415566775); }
	public static string GetDisplayText046() { return Lookup(-415566727); }
	public static string GetDisplayText047() { return Lookup(-415566801); }
	public static string GetDisplayText048() { return Lookup(-415566636); }
	public static string GetDisplayText049() { return Lookup(-415566608); }
	public static string GetDisplayText050() { return Lookup(-415566677); }
	public static string GetDisplayText051() { return Lookup(-415566667); }
	public static string GetDisplayText052() { return Lookup(-415565987); }
	public static string GetDisplayText053() { return Lookup(-415565956); }
	public static string GetDisplayText054() { return Lookup(-415566075); }
	public static string GetDisplayText055() { return Lookup(-415566043); }
	public static string GetDisplayText056() { return Lookup(-415565873); }
	public static string GetDisplayText057() { return Lookup(-415565848); }
	public static string GetDisplayText058() { return Lookup(-415565830); }
	public static string GetDisplayText059() { return Lookup(-415565947); }
	public static string GetDisplayText060() { return Lookup(-415565905); }
	public static string GetDisplayText061() { return Lookup(-415566263); }
	public static string GetDisplayText062() { return Lookup(-415566238); }
	public static string GetDisplayText063() { return Lookup(-415566325); }
	public static string GetDisplayText064() { return Lookup(-415566293); }
	public static string GetDisplayText065() { return Lookup(-415566138); }
	public static string GetDisplayText066() { return Lookup(-415566088); }
	public static string GetDisplayText067() { return Lookup(-415566185); }
	public static string GetDisplayText068() { return Lookup(-415567547); }
	public static string GetDisplayText069() { return Lookup(-415567529); }
	public static string GetDisplayText070() { return Lookup(-415567496); }
	public static string GetDisplayText071() { return Lookup(-415567585); }
	public static string GetDisplayText072() { return Lookup(-415567563); }
	public static string GetDisplayText073() { return Lookup(-415567397); }
	public static string GetDisplayText074() { return Lookup(-415567376); }
	public static string GetDisplayText075() { return Lookup(-415567465); }
	public static string GetDisplayText076() { return Lookup(-415567795); }
	public static string GetDisplayText077() { return Lookup(-415567791); }
	public static string GetDisplayText078() { return Lookup(-415567860); }
	public static string GetDisplayText079() { return Lookup(-415567842); }
	public static string GetDisplayText080() { return Lookup(-415567832); }
	public static string GetDisplayText081() { return Lookup(-415567824); }
	public static string GetDisplayText082() { return Lookup(-415567678); }
	public static string GetDisplayText083() { return Lookup(-415567624); }
	public static string GetDisplayText084() { return Lookup(-415567699); }
	public static string GetDisplayText085() { return Lookup(-415618129); }
	public static string GetDisplayText086() { return Lookup(-415567711); }
	public static string GetDisplayText087() { return Lookup(-415618552); }
	public static string GetDisplayText088() { return Lookup(-415567695); }
	public static string GetDisplayText089() { return Lookup(-415567023); }
	public static string GetDisplayText090() { return Lookup(-415566986); }
	public static string GetDisplayText091() { return Lookup(-415567064); }
	public static string GetDisplayText092() { return Lookup(-415566887); }
	public static string GetDisplayText093() { return Lookup(-415566862); }
	public static string GetDisplayText094() { return Lookup(-415566942); }
	public static string GetDisplayText095() { return Lookup(-415567279); }
	public static string GetDisplayText096() { return Lookup(-415567329); }
	public static string GetDisplayText097() { return Lookup(-415567311); }
	public static string GetDisplayText098() { return Lookup(-415567134); }
	public static string GetDisplayText099() { return Lookup(-415567215); }
	public static string GetDisplayText100() { return Lookup(-415564449); }
	public static string GetDisplayText101() { return Lookup(-415564426); }
	public static string GetDisplayText102() { return Lookup(-415564508); }
	public static string GetDisplayText103() { return Lookup(-415564312); }
	public static string GetDisplayText104() { return Lookup(-415564373); }
	public static string GetDisplayText105() { return Lookup(-415564729); }
	public static string GetDisplayText106() { return Lookup(-415564678); }
	public static string GetDisplayText107() { return Lookup(-415564769); }
	public static string GetDisplayText108() { return Lookup(-415564741); }
	public static string GetDisplayText109() { return Lookup(-415564592); }
	public static string GetDisplayText110() { return Lookup(-415564668); }
	public static string GetDisplayText111() { return Lookup(-415564637); }
	public static string GetDisplayText112() { return Lookup(-415563951); }
	public static string GetDisplayText113() { return Lookup(-415564028); }
	public static string GetDisplayText114() { return Lookup(-415563978); }
	public static string GetDisplayText115() { return Lookup(-415563807); }
	public static string GetDisplayText116() { return Lookup(-415563861); }
	public static string GetDisplayText117() { return Lookup(-415563855); }
	public static string GetDisplayText118() { return Lookup(-415564200); }
	public static string GetDisplayText119() { return Lookup(-415564162); }
	public static string GetDisplayText120() { return Lookup(-415564282); }
	public static string GetDisplayText121() { return Lookup(-415564251); }
	public static string GetDisplayText122() { return Lookup(-415564068); }
	public static string GetDisplayText123() { return Lookup(-415564046); }
	public static string GetDisplayText124() { return Lookup(-415564144); }
	public static string GetDisplayText125() { return Lookup(-415565491); }
	public static string GetDisplayText126() { return Lookup(-415565466); }
	public static string GetDisplayText127() { return Lookup(-415565546); }
	public static string GetDisplayText128() { return Lookup(-415565366); }
	public static string GetDisplayText129() { return Lookup(-415565323); }
	public static string GetDisplayText130() { return Lookup(-415624936); }
	public static string GetDisplayText131() { return Lookup(-415565429); }
	public static string GetDisplayText132() { return Lookup(-415565422); }
	public static string GetDisplayText133() { return Lookup(-415624448); }
	public static string GetDisplayText134() { return Lookup(-415565379); }
	public static string GetDisplayText135() { return Lookup(-415565749); }
	public static string GetDisplayText136() { return Lookup(-415565742); }
	public static string GetDisplayText137() { return Lookup(-415570159); }
	public static string GetDisplayText138() { return Lookup(-415565727); }
	public static string GetDisplayText139() { return Lookup(-415565824); }

}
