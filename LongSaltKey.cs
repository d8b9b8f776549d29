/// <summary>
/// SaltedKey variant whose KeyOffset is 270000000, which shifts its hash away from ShortSaltKey.
/// </summary>
internal sealed class LongSaltKey : SaltedKey
{
    public LongSaltKey(int salt) : base(salt)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int KeyOffset()
    {
        return 270000000;
    }
}
