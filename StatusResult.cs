/// <summary>
/// Single-item result carrying a Contact payload. WriteTo serializes it and Read rebuilds it from
/// this layout: a payload presence byte, Mode2 as Int32, then a Description presence byte and
/// string.
/// </summary>
internal sealed class StatusResult : ItemBase
{
    internal Contact Payload;
    public StatusResult()
    {
    }

    public StatusResult(ResultCode code, string description, Contact payload) : base(code, description)
    {
        this.Payload = payload;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    [System.Runtime.CompilerServices.SpecialName]
    public override object Content
    { get {
        return this.Payload;
    } }

    public Contact GetPayload()
    {
        return this.Payload;
    }

    public void WriteTo(System.IO.BinaryWriter writer)
    {
        // Only a flag reaches the stream for Payload. When Load reads a 1, it creates a freshly
        // constructed Contact rather than the one that was written.
        if (this.Payload == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
        }

        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            // BinaryWriter writes the string with a length prefix, which tells Load's ReadString
            // where Description ends.
            writer.Write(this.Description);
        }
    }

    public static StatusResult Read(System.IO.BinaryReader reader)
    {
        StatusResult result = new StatusResult();
        result.Load(reader);
        return result;
    }

    private void Load(System.IO.BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            this.Payload = null;
        }
        else
        {
            this.Payload = new Contact();
        }

        // Read order must match WriteTo exactly. Swapping these reads would take the code's bytes
        // as presence flags.
        this.Mode2 = ((ResultCode)(reader.ReadInt32()));
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }
    }
}
