/// <summary>
/// Lock key of a revision; hashes as salt plus 310000000.
/// </summary>
internal sealed class RevisionLock : SaltedKey
{
    public RevisionLock(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 310000000;
    }
}
