/// <summary>
/// Lock key of a register (ActionKind.Register); hashes as salt plus 280000000.
/// </summary>
internal sealed class RegisterKey : SaltedKey
{
    public RegisterKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 280000000;
    }
}
