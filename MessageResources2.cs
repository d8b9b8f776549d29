using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

/// <summary>
///	メッセージ文字列のリソース
/// </summary>
[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal class MessageResources2 {

	private static ResourceManager s_resourceManager;
	private static CultureInfo s_culture;

	internal MessageResources2() {
	}

	public static ResourceManager GetResourceManager() {
		if (object.ReferenceEquals(s_resourceManager, null)) {
			ResourceManager manager = new ResourceManager(ResourceStore.ResolveString(-415578648), typeof(MessageResources2).Assembly);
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

	public static string GetMessageOne() {
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415578732), s_culture);
	}

	public static string GetMessageTwo() {
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415578696), s_culture);
	}

	public static string GetMessageThree() {
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415579046), s_culture);
	}

}
