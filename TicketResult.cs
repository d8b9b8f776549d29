/// <summary>
/// Single-item result carrying a SequenceNumber ticket and an optional reference string, with
/// Content exposing only the ticket. WriteTo and Read share one layout: a presence byte plus the
/// Int32 ticket value, a presence byte plus the reference string, Mode2 as Int32, and a presence
/// byte plus the description string.
/// </summary>
internal sealed class TicketResult : ItemBase
{
    internal SequenceNumber Ticket;
    internal string Reference;
    public TicketResult()
    {
    }

    /// <summary>
    /// The three-argument form leaves Reference null, so WriteTo emits a single 0 byte for it.
    /// </summary>
    public TicketResult(ResultCode code, string description, SequenceNumber ticket) : base(code, description)
    {
        this.Ticket = ticket;
    }

    public TicketResult(ResultCode code, string description, SequenceNumber ticket, string reference) : base(code, description)
    {
        this.Ticket = ticket;
        this.Reference = reference;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    [System.Runtime.CompilerServices.SpecialName]
    public override object Content
    { get {
        return this.Ticket;
    } }

    public SequenceNumber GetTicket()
    {
        return this.Ticket;
    }

    public string GetReference()
    {
        return this.Reference;
    }

    public void WriteTo(System.IO.BinaryWriter writer)
    {
        if (this.Ticket == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            // Only the ticket's value field is written. Load rebuilds a new SequenceNumber holding
            // just that number.
            writer.Write(this.Ticket.value);
        }

        if (this.Reference == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Reference);
        }

        // Example: ticket 7, no reference and description "ok" give byte 1, Int32 7, byte 0, the
        // Int32 code, byte 1, then "ok" with its length prefix.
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

    public static TicketResult Read(System.IO.BinaryReader reader)
    {
        TicketResult result = new TicketResult();
        result.Load(reader);
        return result;
    }

    private void Load(System.IO.BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            this.Ticket = null;
        }
        else
        {
            this.Ticket = new SequenceNumber();
            this.Ticket.value = reader.ReadInt32();
        }

        if (reader.ReadByte() == 0)
        {
            this.Reference = null;
        }
        else
        {
            this.Reference = reader.ReadString();
        }

        // The cast accepts any Int32, so an undefined code read from the stream is kept as it is.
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
