/// <summary>
/// Subclass with no members of its own. All behaviour comes from LocalizedStrings.
/// </summary>
internal sealed class PlaceholderItem2 : LocalizedStrings
{
    public PlaceholderItem2()
    {
    }
}
