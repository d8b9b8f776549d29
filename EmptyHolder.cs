/// <summary>
/// Has no fields or behaviour beyond a public parameterless constructor.
/// </summary>
internal class EmptyHolder
{
    public EmptyHolder()
    {
    }
}
