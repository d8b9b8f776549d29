/// <summary>
/// Sealed subclass of ErrorMessages2 that adds no members beyond a parameterless constructor.
/// </summary>
internal sealed class EmptyRecord3 : ErrorMessages2
{
    public EmptyRecord3()
    {
    }
}
