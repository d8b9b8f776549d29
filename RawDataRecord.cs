using System.IO;

//---------------------------------------------------------------------------
/// <summary>
/// Record holding only its data block
/// </summary>
internal sealed class RawDataRecord : BinaryPayload2
{
  public RawDataRecord()
  {
  }

  public RawDataRecord(int tag, byte[] payload)
    : base(tag, payload)
  {
  }

  //--------------------------------------------------------------
  // WriteTo
  //--------------------------------------------------------------
  public void WriteTo(BinaryWriter writer)
  {
    // Layout: tag, then the block length or -1 for null, then the block bytes.
    writer.Write(revision);
    if (payload == null)
    {
      writer.Write(-1);
      return;
    }
    writer.Write(payload.Length);
    writer.Write(payload, 0, payload.Length);
  }

  //--------------------------------------------------------------
  // Read
  //--------------------------------------------------------------
  public static RawDataRecord Read(BinaryReader reader)
  {
    RawDataRecord record = new RawDataRecord();
    record.ReadFields(reader);
    return record;
  }

  private void ReadFields(BinaryReader reader)
  {
    revision = reader.ReadInt32();
    // A negative length means a null block; ReadBytes may return fewer bytes than the length if
    // the stream ends early.
    int length = reader.ReadInt32();
    if (length < 0)
    {
      payload = null;
      return;
    }
    payload = reader.ReadBytes(length);
  }
}
