/// <summary>
/// Lock key of a notice (ActionKind.Notice); hashes as salt plus 180000000.
/// </summary>
internal sealed class NoticeKey : SaltedKey
{
    public NoticeKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 180000000;
    }
}
