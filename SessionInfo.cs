/// <summary>
/// What the server listener needs of a logged-in session: the account id it sends as revision,
/// the two session keys (encryption, signing) and the sequence number to use.
/// </summary>
internal sealed class SessionInfo
{
    private int userId;
    private byte[] encryptionKey;
    private byte[] signingKey;
    private long sequence;

    public SessionInfo(int userId, byte[] encryptionKey, byte[] signingKey, long sequence)
    {
        this.userId = userId;
        this.encryptionKey = encryptionKey;
        this.signingKey = signingKey;
        this.sequence = sequence;
    }

    public int GetUserId()
    {
        return userId;
    }

    public byte[] GetEncryptionKey()
    {
        return encryptionKey;
    }

    public byte[] GetSigningKey()
    {
        return signingKey;
    }

    public long GetSequence()
    {
        return sequence;
    }
}
