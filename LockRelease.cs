/// <summary>
/// The two parts RecordLocks.Split makes of a password hash: the salt and the salted hash.
/// </summary>
internal sealed class LockRelease
{
    private readonly byte[] firstPart;
    private readonly byte[] secondPart;

    /// <summary>
    /// Creates the pair from the salt and the salted hash.
    /// </summary>
    public LockRelease(byte[] firstPart, byte[] secondPart)
    {
        this.firstPart = firstPart;
        this.secondPart = secondPart;
    }

    /// <summary>
    /// Returns the salt.
    /// </summary>
    public byte[] GetFirstPart()
    {
        return firstPart;
    }

    /// <summary>
    /// Returns the salted hash.
    /// </summary>
    public byte[] GetSecondPart()
    {
        return secondPart;
    }
}
