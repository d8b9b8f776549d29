/// <summary>
/// Lock key of a relation type; hashes as salt plus 290000000.
/// </summary>
internal sealed class RelationLockKey : SaltedKey
{
    public RelationLockKey(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 290000000;
    }
}
