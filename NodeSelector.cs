/// <summary>
/// Turns a budget grid row into a chart node, or null to drop the row and its subtree.
/// </summary>
internal delegate Node NodeSelector(TreeGridRow row);
