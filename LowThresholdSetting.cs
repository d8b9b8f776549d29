/// <summary>
/// Lock key of a expenditure (ActionKind.Expenditure) or threshold; hashes as salt plus 160000000.
/// </summary>
internal sealed class LowThresholdSetting : SaltedKey
{
    public LowThresholdSetting(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 160000000;
    }
}
