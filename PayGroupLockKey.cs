/// <summary>
/// Lock key of a pay group; hashes as salt plus 350000000.
/// </summary>
internal sealed class PayGroupLockKey : SaltedKey
{
    public PayGroupLockKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 350000000;
    }
}
