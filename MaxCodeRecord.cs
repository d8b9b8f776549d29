/// <summary>
/// Passes its value to SaltedKey and reports the fixed key offset 110000000.
/// </summary>
internal sealed class MaxCodeRecord : SaltedKey
{
	public MaxCodeRecord(int value)
		: base(value)
	{
	}

	public override int KeyOffset()
	{
		return 110000000;
	}
}
