/// <summary>
/// SaltedKey variant whose KeyOffset is 200000000, so a key with salt 5 hashes to 200000005.
/// </summary>
internal sealed class ShortSaltKey : SaltedKey
{
    public ShortSaltKey(int salt) : base(salt)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int KeyOffset()
    {
        return 200000000;
    }
}
