/*
 * Looks up localized strings through one ResourceManager over this assembly, created on first use
 * and cached in a static field. Each getter resolves its resource key with
 * ResourceStore.ResolveString and fetches it for the culture set by SetResourceCulture. While that
 * culture is null, ResourceManager uses the thread's current UI culture.
 */
using System.Globalization;
using System.Resources;

/// <summary>
/// Loads string resources from a project or satellite resource file.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class StringResources
{
	private static ResourceManager resourceMan;
	private static CultureInfo resourceCulture;

	internal StringResources()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	public static ResourceManager GetResourceManager()
	{
		// The base name is resolved once, and the resulting manager is reused by every getter.
		if (object.ReferenceEquals(resourceMan, null))
		{
			ResourceManager temp = new ResourceManager(
					ResourceStore.ResolveString(-415568266),
					typeof(StringResources).Assembly);
			resourceMan = temp;
		}
		return resourceMan;
	}

	public static CultureInfo GetResourceCulture()
	{
		return resourceCulture;
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all
	/// resource lookups using this strongly typed resource class.
	/// </summary>
	public static void SetResourceCulture(CultureInfo culture)
	{
		// Affects every later lookup in all getters, because the culture is a static field.
		resourceCulture = culture;
	}

	public static string GetTitleText()
	{
		// GetString returns null when the key is missing for the culture and its fallbacks.
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415568752), resourceCulture);
	}

	public static string GetMessageText()
	{
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415568719), resourceCulture);
	}

	public static string GetErrorText()
	{
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415568029), resourceCulture);
	}

	public static string GetPromptText()
	{
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415568105), resourceCulture);
	}

	public static string GetLabelText()
	{
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415567921), resourceCulture);
	}

	public static string GetButtonText()
	{
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415567904), resourceCulture);
	}

	public static string GetHintText()
	{
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415567980), resourceCulture);
	}

	public static string GetWarningText()
	{
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415567946), resourceCulture);
	}

	public static string GetInfoText()
	{
		return GetResourceManager().GetString(ResourceStore.ResolveString(-415568300), resourceCulture);
	}
}
