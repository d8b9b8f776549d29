using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class SaveRecord : BinaryPayload2
{
    internal ConnectionInfo connectioninfo;
    internal ReportOptions2[] slots;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public SaveRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public SaveRecord(int revision, byte[] payload, ConnectionInfo connectioninfo, ReportOptions2[] slots) : base(revision, payload)
    {
        this.connectioninfo = connectioninfo;
        this.slots = slots;
    }

    /// <summary>
    /// Returns the slots.
    /// </summary>
    public ReportOptions2[] GetSlots()
    {
        return this.slots;
    }

    /// <summary>
    /// Returns the profile: the connection settings the constructor takes.
    /// </summary>
    public ConnectionInfo GetProfile()
    {
        return this.connectioninfo;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.connectioninfo != null);
        if (this.connectioninfo != null)
        {
            this.connectioninfo.WriteTo(writer);
        }
        if (this.slots == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.slots.Length);
            foreach (ReportOptions2 item8 in this.slots)
            {
                // item8 cannot be written: no writer for ReportOptions2
            }
        }
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a SaveRecord written by WriteTo.
    /// </summary>
    public static SaveRecord ReadFrom(BinaryReader reader)
    {
        SaveRecord result = new SaveRecord();
        result.connectioninfo = reader.ReadBoolean() ? ConnectionInfo.ReadFrom(reader) : null;
        int count44 = reader.ReadInt32();
        result.slots = count44 < 0 ? null : new ReportOptions2[count44];
        for (int i44 = 0; i44 < count44; i44++)
        {
            // result.slots[i44] cannot be read: no reader for ReportOptions2
        }
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
