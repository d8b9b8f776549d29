/// <summary>
/// Size limit with a fixed maximum.
/// </summary>
internal sealed class MaxSizeLimit2 : SaltedKey
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MaxSizeLimit2"/> class.
    /// </summary>
    /// <param name="id">The ID.</param>
    public MaxSizeLimit2(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Returns the maximum size.
    /// </summary>
    /// <returns>Returns an integer.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override int KeyOffset()
    {
        // The maximum is a fixed 210000000 regardless of the ID.
        return 210000000;
    }
}
