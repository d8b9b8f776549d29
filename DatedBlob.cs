/*
 * Writes a flag, a calendar date, and an inherited revision and byte payload to a binary stream,
 * and rebuilds them from it; Read must take the fields in exactly the order Save writes them.
 */
using System;
using System.IO;

internal sealed class DatedBlob : BinaryPayload2
{
    internal bool IsEnabled = false;
    internal DateTime Timestamp;

    public DatedBlob() { }

    public DatedBlob(int acc, byte[] memoo, bool enabled, DateTime dateee)
        : base(acc, memoo)
    {
        IsEnabled = enabled;
        Timestamp = dateee;
    }

    public bool GetEnabled()
    { return IsEnabled; }

    public DateTime GetTimestamp()
    { return Timestamp; }


    public void Save(BinaryWriter db)
    {
        db.Write(IsEnabled);
        // Only year, month and day are stored, so any time of day is lost on a round trip: 14:30
        // reloads as midnight.
        db.Write(Timestamp.Year);
        db.Write(Timestamp.Month);
        db.Write(Timestamp.Day);
        db.Write(revision);
        if (payload == null)
        {
            db.Write(-1);   // -1 denotes a null array.
        }
        else
        {
            db.Write(payload.Length);
            db.Write(payload, 0, payload.Length);
        }
    }

    public static DatedBlob Load(BinaryReader ms)
    {
        DatedBlob db = new DatedBlob();
        db.Read(ms);
        return db;
    }
    private void Read(BinaryReader ms)
    {
        IsEnabled = ms.ReadBoolean();
        int year = ms.ReadInt32(), month = ms.ReadInt32(), day = ms.ReadInt32();
        try
        {
            // Bad values in the stream, such as month 13 or April 31, are reported as an
            // IOException.
            Timestamp = new DateTime(year, month, day);
        }
        catch (ArgumentOutOfRangeException)
        {
            throw new IOException();
        }

        revision = ms.ReadInt32();
        int size = ms.ReadInt32();
        // Any negative length, not only the -1 that Save writes, restores a null payload, while a
        // length of zero gives an empty array.
        if (size < 0)
        {
            payload = null;
        }
        else
        {
            payload = new byte[size];
            payload = ms.ReadBytes(size);
        }
    }
}
