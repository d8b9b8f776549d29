/// <summary>
/// Lock key of a entry; hashes as salt plus 20000000.
/// </summary>
internal sealed class EntryLockKey : SaltedKey
{
    public EntryLockKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 20000000;
    }
}
