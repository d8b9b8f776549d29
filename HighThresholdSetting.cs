/// <summary>
/// Lock key of a limit (ActionKind.Limit) or threshold; hashes as salt plus 130000000.
/// </summary>
internal sealed class HighThresholdSetting : SaltedKey
{
    public HighThresholdSetting(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 130000000;
    }
}
