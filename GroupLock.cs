/// <summary>
/// Lock key of a group; hashes as salt plus 70000000.
/// </summary>
internal sealed class GroupLock : SaltedKey
{
    public GroupLock(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 70000000;
    }
}
