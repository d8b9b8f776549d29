/// <summary>
/// Lock key of a record (ActionKind.Record) or catalog item; hashes as salt plus 330000000.
/// </summary>
internal sealed class SizeLimit : SaltedKey
{
    public SizeLimit(int salt) : base(salt)
    {
    }

    public override int KeyOffset()
    {
        return 330000000;
    }
}
