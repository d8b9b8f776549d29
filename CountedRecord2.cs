/// <summary>
/// A binary payload that carries a count.
/// </summary>
internal sealed class CountedRecord2 : BinaryPayload2
{
    /// <summary>
    /// The count.
    /// </summary>
    internal int Count;

    /// <summary>
    /// Initializes a new instance of the <see cref="CountedRecord2"/> class.
    /// </summary>
    public CountedRecord2()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CountedRecord2"/> class.
    /// </summary>
    /// <param name="elementId">The element ID.</param>
    /// <param name="data">The payload.</param>
    /// <param name="count">The count.</param>
    public CountedRecord2(int elementId, byte[] data, int count)
    : base(elementId, data)
    {
        this.Count = count;
    }

    /// <summary>
    /// Returns the count.
    /// </summary>
    /// <returns>Returns the count.</returns>
    public int GetCount()
    {
        return this.Count;
    }

    /// <summary>
    /// Writes the instance data.
    /// </summary>
    /// <param name="writer">The writer to write.</param>
    public void Serialize(System.IO.BinaryWriter writer)
    {
        // Wire order is count, element ID, then the length-prefixed payload, and ReadFrom must
        // follow the same order.
        writer.Write(this.Count);
        writer.Write(this.revision);
        if (this.payload == null)
        {
            // -1 marks a null payload, which keeps it distinct from an empty one.
            writer.Write(-1);
            return;
        }

        // A 4-byte length precedes the bytes; a 3-byte payload ends up as 7 bytes after the
        // element ID.
        writer.Write(this.payload.Length);
        writer.Write(this.payload, 0, this.payload.Length);
    }

    /// <summary>
    /// Returns a new instance of CountedRecord2.
    /// </summary>
    /// <param name="reader">The reader that contains data.</param>
    /// <returns>Returns an instance of CountedRecord2.</returns>
    public static CountedRecord2 Deserialize(System.IO.BinaryReader reader)
    {
        CountedRecord2 record = new CountedRecord2();
        record.ReadFrom(reader);
        return record;
    }

    /// <summary>
    /// Reads instance data from the <paramref name="reader"/>.
    /// </summary>
    /// <param name="reader">The reader.</param>
    private void ReadFrom(System.IO.BinaryReader reader)
    {
        // Reads mirror Serialize: count, element ID, then the length.
        this.Count = reader.ReadInt32();
        this.revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // Any negative length gives a null payload.
        if (length < 0)
        {
            this.payload = null;
            return;
        }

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
            // The chunk is capped at 81920 bytes so the declared length does not decide the first
            // allocation; a truncated stream gives a shorter array.
            byte[] chunk = new byte[System.Math.Min(length, 81920)];
            int remaining = length;
            while (remaining > 0)
            {
                int read = reader.Read(chunk, 0, System.Math.Min(remaining, chunk.Length));
                // A zero-byte read means end of stream; breaking here avoids an endless loop.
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
