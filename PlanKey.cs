/// <summary>
/// Lock key of a plan (ActionKind.Plan); hashes as salt plus 230000000.
/// </summary>
internal sealed class PlanKey : SaltedKey
{
    public PlanKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 230000000;
    }
}
