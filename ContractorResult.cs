/// <summary>
/// Single-item result holding an EmptyRecord, which WriteTo and Read round-trip through a binary
/// stream. The stream holds a presence byte for Contractor, Mode2 as a 32-bit integer, then a
/// presence byte and string for Description. Read must consume the fields in that same order.
/// </summary>
internal sealed class ContractorResult : ItemBase
{
    internal EmptyRecord Contractor;
    public ContractorResult()
    {
    }

    public ContractorResult(ResultCode code, string description, EmptyRecord contractor) : base(code, description)
    {
        this.Contractor = contractor;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    [System.Runtime.CompilerServices.SpecialName]
    public override object Content
    { get {
        return this.Contractor;
    } }

    public EmptyRecord GetContractor()
    {
        return this.Contractor;
    }

    public void WriteTo(System.IO.BinaryWriter writer)
    {
        // Only the presence of Contractor is written. None of its contents reach the stream.
        if (this.Contractor == null)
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
            writer.Write(this.Description);
        }
    }

    public static ContractorResult Read(System.IO.BinaryReader reader)
    {
        ContractorResult result = new ContractorResult();
        // Load fills the instance created by the parameterless constructor. A truncated stream
        // makes BinaryReader throw EndOfStreamException.
        result.Load(reader);
        return result;
    }

    private void Load(System.IO.BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            this.Contractor = null;
        }
        else
        {
            this.Contractor = new EmptyRecord();
        }

        // Casting from int does not check the value, so an undefined number becomes a ResultCode
        // outside the declared members.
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
