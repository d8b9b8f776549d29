/// <summary>
/// SaltedKey subclass whose KeyOffset always returns 320000000.
/// </summary>
internal sealed class SizeLimitedBuffer : SaltedKey
{
    public SizeLimitedBuffer(int StreamType) : base(StreamType) { }
    public override int KeyOffset() { return 320000000; }
}
