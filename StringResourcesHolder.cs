/// <summary>
/// Concrete subclass of UiText that adds only an empty constructor.
/// </summary>
internal sealed class StringResourcesHolder : UiText
{
    public StringResourcesHolder()
    {
        return;
    }
}
