/// <summary>
/// Lock key of a item; hashes as salt plus 150000000.
/// </summary>
internal sealed class ItemLockKey : SaltedKey
{
    public ItemLockKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 150000000;
    }
}
