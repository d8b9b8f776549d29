/*
 * Writes a dated record to a binary stream and reads it back. Write emits the date as three Int32
 * values (year, month, day), then the closed flag, the inherited revision and a length-prefixed
 * copy of the inherited payload. The static Read builds an empty record and has Load read the same
 * fields in the same order. Time of day is not written, so a record read back carries midnight of
 * its date.
 */
using System;
using System.IO;

internal sealed class DateRecord : BinaryPayload2
{
    #region Field declarations
    internal System.DateTime Timestamp;
    internal bool IsClosed;
    #endregion

    #region C-tors and factories
    /// <summary>
    /// Def c-tor
    /// </summary>
    public DateRecord()
    {
    }

    /// <summary>
    /// Param c-tor
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="data">Payload</param>
    /// <param name="timestamp">Date</param>
    /// <param name="isClosed">Closed flag</param>
    public DateRecord(int id, byte[] data, System.DateTime timestamp, bool isClosed) : base(id, data)
    {
        this.Timestamp = timestamp;
        this.IsClosed = isClosed;
    }
    #endregion

    #region Public properties
    /// <summary>
    /// Returns date
    /// </summary>
    /// <returns>Date</returns>
    public System.DateTime GetTimestamp()
    {
        return this.Timestamp;
    }

    /// <summary>
    /// Returns closed flag
    /// </summary>
    /// <returns>Closed flag</returns>
    public bool GetIsClosed()
    {
        return this.IsClosed;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Writes object to stream writer
    /// </summary>
    /// <param name="writer">Stream writer</param>
    public void Write(System.IO.BinaryWriter writer)
    {
        writer.Write(this.Timestamp.Year);
        writer.Write(this.Timestamp.Month);
        writer.Write(this.Timestamp.Day);
        writer.Write(this.IsClosed);
        writer.Write(this.revision);
        // A null payload is written as length -1. Load treats any negative length as null, so null
        // and an empty array (length 0) stay distinct.
        if (this.payload == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(this.payload.Length);
        writer.Write(this.payload, 0, this.payload.Length);
    }

    /// <summary>
    /// Loads object from stream reader
    /// </summary>
    /// <param name="reader">Stream reader</param>
    /// <returns>Record</returns>
    public static DateRecord Read(System.IO.BinaryReader reader)
    {
        DateRecord result = new DateRecord();
        result.Load(reader);
        return result;
    }

    private void Load(System.IO.BinaryReader reader)
    {
        int y = reader.ReadInt32();
        int m = reader.ReadInt32();
        int d = reader.ReadInt32();
        try
        {
            // A year, month and day that form no valid date, such as month 13 or 31 February,
            // raise ArgumentOutOfRangeException, which is rethrown as an IOException with no
            // message or inner exception.
            this.Timestamp = new System.DateTime(y, m, d);
        }
        catch (System.ArgumentOutOfRangeException)
        {
            throw new System.IO.IOException();
        }
        this.IsClosed = reader.ReadBoolean();
        this.revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0)
        {
            this.payload = null;
            return;
        }
        this.payload = ReadPayload(reader, length);
    }

    private static byte[] ReadPayload(System.IO.BinaryReader reader, int length)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            // Copies at most 81920 bytes per pass: for length 200000 the requests are 81920, 81920
            // and then 36160. A short Read just loops again. A Read that returns 0 ends the loop,
            // so a stream that ends early yields a shorter array instead of an exception. Length 0
            // returns an empty array.
            byte[] chunk = new byte[Math.Min(length, 81920)];
            int read;
            while (buffer.Length < length && (read = reader.Read(chunk, 0, (int)Math.Min(chunk.Length, length - buffer.Length))) > 0)
                buffer.Write(chunk, 0, read);
            return buffer.ToArray();
        }
    }
    #endregion
}
