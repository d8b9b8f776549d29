/// <summary>
/// Lock key of a FMA account; hashes as salt plus 340000000.
/// </summary>
internal sealed class AccountLockKey : SaltedKey
{
    public AccountLockKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 340000000;
    }
}
