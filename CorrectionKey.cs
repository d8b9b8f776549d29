/// <summary>
/// Lock key of a correction document (ActionKind.Correction); hashes as salt plus 10000000.
/// </summary>
internal sealed class CorrectionKey : SaltedKey
{
    public CorrectionKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 10000000;
    }
}
