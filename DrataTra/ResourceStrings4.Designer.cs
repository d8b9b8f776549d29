namespace DrataTra {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal sealed class ResourceStrings4 {

		private static global::System.Resources.ResourceManager resourceManager;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal ResourceStrings4() {
		}

		public static global::System.Resources.ResourceManager GetResourceManager() {
			if ((object.ReferenceEquals(resourceManager, null))) {
				global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415579132), typeof(ResourceStrings4).Assembly);
				resourceManager = temp;
			}
			return resourceManager;
		}

		public static global::System.Globalization.CultureInfo GetCulture() {
			return resourceCulture;
		}

		public static void SetCulture(global::System.Globalization.CultureInfo culture) {
			resourceCulture = culture;
		}

		public static string GetFirstText() {
			return GetResourceManager().GetString(ResourceStore.ResolveString(-415578732), resourceCulture);
		}

		public static string GetSecondText() {
			return GetResourceManager().GetString(ResourceStore.ResolveString(-415578696), resourceCulture);
		}

		public static string GetThirdText() {
			return GetResourceManager().GetString(ResourceStore.ResolveString(-415579046), resourceCulture);
		}
	}
}
