/*
 * Strongly typed access to localized strings: each GetMessageNN looks up one fixed key through a
 * shared ResourceManager, created on first use, with the culture stored by SetResourceCulture.
 * Both the manager and the culture are static, so a culture set once applies to every later lookup
 * from any caller.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014


using System.Reflection;

[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCode]
internal sealed class MessageResources3
{
  /// <summary>
  /// Null until GetResourceManager first runs; after that the same instance is reused.
  /// </summary>
  static System.Resources.ResourceManager
  resourceManager;

  /// <summary>
  /// Null by default, in which case GetString uses the current UI culture of the calling thread.
  /// </summary>
  static global::System.Globalization.CultureInfo
  resourceCulture;

  internal MessageResources3()
  {
  }

  /// <summary>
  /// Creates the manager on first call, taking the base name from ResourceStore.ResolveString and
  /// searching this class's own assembly; later calls return the stored instance.
  /// </summary>
  internal static System.Resources.ResourceManager GetResourceManager()
  {
    if (object.ReferenceEquals(resourceManager, (object)null))
    {
      var manager
      =
      new System.Resources.ResourceManager
      (ResourceStore.ResolveString(-415578820), typeof(MessageResources3).Assembly);

      resourceManager = manager;
    }

    return resourceManager;
  }

  internal static global::System.Globalization.CultureInfo GetResourceCulture()
  {
    return resourceCulture;
  }

  /// <summary>
  /// Changes the culture for all following GetMessageNN calls; passing null goes back to the
  /// current UI culture.
  /// </summary>
  internal static void SetResourceCulture(global::System.Globalization.CultureInfo culture)
  {
    resourceCulture = culture;
  }

  /// <summary>
  /// GetString returns null when no resource with this key is found, so callers of any GetMessageNN
  /// should allow for null.
  /// </summary>
  internal static string GetMessage01()
  {
    return GetResourceManager().GetString("mmDelete", resourceCulture);
  }

  internal static string GetMessage02()
  {
    return GetResourceManager().GetString("mmBrowseData", resourceCulture);
  }

  internal static string GetMessage03()
  {
    return GetResourceManager().GetString("mmOpen", resourceCulture);
  }

  internal static string GetMessage04()
  {
    return GetResourceManager().GetString("mmAdd", resourceCulture);
  }

  internal static string GetMessage05()
  {
    return GetResourceManager().GetString("mmRefresh", resourceCulture);
  }

  internal static string GetMessage06()
  {
    // "mmSend" here and "mmSend_" in GetMessage28 are separate keys and can hold different text.
    return GetResourceManager().GetString("mmSend", resourceCulture);
  }

  internal static string GetMessage07()
  {
    return GetResourceManager().GetString("mmApplyRequest", resourceCulture);
  }

  internal static string GetMessage08()
  {
    return GetResourceManager().GetString("mmExport", resourceCulture);
  }

  internal static string GetMessage09()
  {
    return GetResourceManager().GetString("mmRequstCorrect", resourceCulture);
  }

  internal static string GetMessage10()
  {
    return GetResourceManager().GetString("mmPrint", resourceCulture);
  }

  internal static string GetMessage11()
  {
    return GetResourceManager().GetString("mmColumnList", resourceCulture);
  }

  internal static string GetMessage12()
  {
    return GetResourceManager().GetString("mmSetting", resourceCulture);
  }

  internal static string GetMessage13()
  {
    // Unlike the other keys this one has no mm prefix; keys must match the resource entries
    // exactly, case included.
    return GetResourceManager().GetString("CommandsList", resourceCulture);
  }

  internal static string GetMessage14()
  {
    return GetResourceManager().GetString("mmHide", resourceCulture);
  }

  internal static string GetMessage15()
  {
    return GetResourceManager().GetString("mmXlsxFile", resourceCulture);
  }

  internal static string GetMessage16()
  {
    return GetResourceManager().GetString("mmXmlFile", resourceCulture);
  }

  internal static string GetMessage17()
  {
    return GetResourceManager().GetString("mmRtfFile", resourceCulture);
  }

  internal static string GetMessage18()
  {
    return GetResourceManager().GetString("mmXlsFile", resourceCulture);
  }

  internal static string GetMessage19()
  {
    return GetResourceManager().GetString("mmDbfFile", resourceCulture);
  }

  internal static string GetMessage20()
  {
    return GetResourceManager().GetString("mmHtmlFile", resourceCulture);
  }

  internal static string GetMessage21()
  {
    return GetResourceManager().GetString("mmQueryCommand", resourceCulture);
  }

  internal static string GetMessage22()
  {
    return GetResourceManager().GetString("mmDbfFileName", resourceCulture);
  }

  internal static string GetMessage23()
  {
    return GetResourceManager().GetString("mmPrintCommand", resourceCulture);
  }

  internal static string GetMessage24()
  {
    return GetResourceManager().GetString("mmPdfFile", resourceCulture);
  }

  internal static string GetMessage25()
  {
    return GetResourceManager().GetString("mmCsvFile", resourceCulture);
  }

  internal static string GetMessage26()
  {
    return GetResourceManager().GetString("mmApply", resourceCulture);
  }

  internal static string GetMessage27()
  {
    return GetResourceManager().GetString("mmClose", resourceCulture);
  }

  internal static string GetMessage28()
  {
    // A distinct key from "mmSend" read by GetMessage06.
    return GetResourceManager().GetString("mmSend_", resourceCulture);
  }

  internal static string GetMessage29()
  {
    return GetResourceManager().GetString("mmEdit", resourceCulture);
  }

  internal static string GetMessage30()
  {
    return GetResourceManager().GetString("mmCopy", resourceCulture);
  }

  internal static string GetMessage31()
  {
    return GetResourceManager().GetString("mmEscape", resourceCulture);
  }
}
