/// <summary>
/// SaltedKey built from an int whose KeyOffset always returns the constant 170000000.
/// </summary>
internal sealed class FormatVersionItem : SaltedKey
{
	public FormatVersionItem(int nValue) : base(nValue)
	{
	}

	public override int KeyOffset()
	{
		return 170000000;
	}
}
