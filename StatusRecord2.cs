/// <summary>
/// A binary payload that carries a status code, a mode and two flags.
/// </summary>
internal sealed class StatusRecord2 : BinaryPayload2
{
    /// <summary>
    /// The mode.
    /// </summary>
    internal byte Mode;

    /// <summary>
    /// The indicating whether the record is active.
    /// </summary>
    internal bool Active;

    /// <summary>
    /// The indicating whether the record is locked.
    /// </summary>
    internal bool Locked;

    /// <summary>
    /// The status code.
    /// </summary>
    internal short Code = -1;

    /// <summary>
    /// Initializes a new instance of the <see cref="StatusRecord2"/> class.
    /// </summary>
    public StatusRecord2()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StatusRecord2"/> class.
    /// </summary>
    /// <param name="elementId">The element ID.</param>
    /// <param name="data">The payload.</param>
    /// <param name="code">The status code.</param>
    /// <param name="mode">The mode.</param>
    /// <param name="active">The indicating whether the record is active.</param>
    /// <param name="locked">The indicating whether the record is locked.</param>
    public StatusRecord2(int elementId, byte[] data, short code, byte mode, bool active, bool locked)
    : base(elementId, data)
    {
        // The four fields are set from the arguments here, but the field initializer has already
        // given Code its default of -1 for instances built by the parameterless constructor.
        this.Code = code;
        this.Mode = mode;
        this.Active = active;
        this.Locked = locked;
    }

    /// <summary>
    /// Returns the status code.
    /// </summary>
    /// <returns>Returns the status code.</returns>
    public short GetCode()
    {
        return this.Code;
    }

    /// <summary>
    /// Returns the mode.
    /// </summary>
    /// <returns>Returns the mode.</returns>
    public byte GetMode()
    {
        return this.Mode;
    }

    /// <summary>
    /// Checks whether the record is active.
    /// </summary>
    /// <returns>Returns true if the record is active otherwise false.</returns>
    public bool IsActive()
    {
        return this.Active;
    }

    /// <summary>
    /// Checks whether the record is locked.
    /// </summary>
    /// <returns>Returns true if the record is locked otherwise false.</returns>
    public bool IsLocked()
    {
        return this.Locked;
    }

    /// <summary>
    /// Writes the instance data.
    /// </summary>
    /// <param name="writer">The writer to write.</param>
    public void Serialize(System.IO.BinaryWriter writer)
    {
        // Field order on the wire is Code, Mode, Active, Locked, element ID, then a
        // length-prefixed payload; ReadFrom must read them in exactly this order and with the same
        // widths.
        writer.Write(this.Code);
        writer.Write(this.Mode);
        writer.Write(this.Active);
        writer.Write(this.Locked);
        writer.Write(this.revision);
        if (this.payload == null)
        {
            // A length of -1 marks a null payload, so an empty array (length 0) and null stay
            // distinct after a round trip.
            writer.Write(-1);
            return;
        }

        // The length is written as a 4-byte int ahead of the raw bytes; for a 10-byte payload the
        // tail is 4 + 10 = 14 bytes.
        writer.Write(this.payload.Length);
        writer.Write(this.payload, 0, this.payload.Length);
    }

    /// <summary>
    /// Returns a new instance of StatusRecord2.
    /// </summary>
    /// <param name="reader">The reader that contains data.</param>
    /// <returns>Returns an instance of StatusRecord2.</returns>
    public static StatusRecord2 Deserialize(System.IO.BinaryReader reader)
    {
        StatusRecord2 record = new StatusRecord2();
        record.ReadFrom(reader);
        return record;
    }

    /// <summary>
    /// Reads instance data from the <paramref name="reader"/>.
    /// </summary>
    /// <param name="reader">The reader.</param>
    private void ReadFrom(System.IO.BinaryReader reader)
    {
        // Reads mirror Serialize: short, byte, two bools, int, then the length prefix.
        this.Code = reader.ReadInt16();
        this.Mode = reader.ReadByte();
        this.Active = reader.ReadBoolean();
        this.Locked = reader.ReadBoolean();
        this.revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // Any negative length, not just -1, is taken as null.
        if (length < 0)
        {
            this.payload = null;
            return;
        }

        // If the stream ends early the returned array is shorter than length rather than an error
        // being raised.
        this.payload = ReadChunked(reader, length);
    }

    /// <summary>
    /// Reads up to <paramref name="length"/> bytes, growing the buffer only as data arrives.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="length">The number of bytes to read.</param>
    /// <returns>Returns the bytes read.</returns>
    private static byte[] ReadChunked(System.IO.BinaryReader reader, int length)
    {
        using (System.IO.MemoryStream buffer = new System.IO.MemoryStream())
        {
            // The chunk is capped at 81920 bytes so a large declared length does not allocate that
            // much up front; for length 200000 the loop reads 81920, 81920, then 36160.
            byte[] chunk = new byte[System.Math.Min(length, 81920)];
            int remaining = length;
            while (remaining > 0)
            {
                int read = reader.Read(chunk, 0, System.Math.Min(remaining, chunk.Length));
                // Read returning 0 means end of stream; without this break the loop would spin
                // forever on a truncated stream.
                if (read == 0)
                {
                    break;
                }

                buffer.Write(chunk, 0, read);
                remaining -= read;
            }

            return buffer.ToArray();
        }
    }
}
