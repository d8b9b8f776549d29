using System.IO;

internal sealed class SavedRecord : BinaryPayload2
{
  internal int Revision;

  public SavedRecord()
  {
  }

  public SavedRecord(int kind, byte[] data, int revision)
    : base(kind, data)
  {
    this.Revision = revision;
  }

  public int GetRevision4()
  {
    return this.Revision;
  }

  public void WriteTo(BinaryWriter writer)
  {
    // Field order must match ReadFields exactly: Revision, then the inherited revision, then a
    // length-prefixed payload.
    writer.Write(this.Revision);
    writer.Write(this.revision);
    if (this.payload == null)
    {
      // A length of -1 marks a null payload, so reading restores null rather than an empty array.
      writer.Write(-1);
    }
    else
    {
      writer.Write(this.payload.Length);
      writer.Write(this.payload, 0, this.payload.Length);
    }
  }

  public static SavedRecord ReadFrom(BinaryReader reader)
  {
    SavedRecord record = new SavedRecord();
    record.ReadFields(reader);
    return record;
  }

  private void ReadFields(BinaryReader reader)
  {
    this.Revision = reader.ReadInt32();
    this.revision = reader.ReadInt32();
    int length = reader.ReadInt32();
    // Any negative length yields a null payload, while zero yields an empty array.
    if (length < 0)
      this.payload = null;
    else
      this.payload = reader.ReadBytes(length);
  }
}
