using System;
using System.IO;

//---------------------------------------------------------------------------
/// <summary>
/// Record holding two data blocks
/// </summary>
internal sealed class BlobRecord4 : BinaryPayload2
{
  /// <summary>
  /// Serialized order is version, first block, second block, then the base tag and data block.
  /// </summary>
  internal int Version;
  internal byte[] FirstBlob;
  internal byte[] SecondBlob;

  public BlobRecord4()
  {
  }

  /// <summary>
  /// The second block is not set by this constructor and stays null until SetSecondBlob is called.
  /// </summary>
  public BlobRecord4(int tag, byte[] payload, int version, byte[] firstBlob)
    : base(tag, payload)
  {
    Version = version;
    FirstBlob = firstBlob;
  }

  public int GetVersion()
  {
    return Version;
  }

  public byte[] GetFirstBlob()
  {
    return FirstBlob;
  }

  public void SetFirstBlob(byte[] blob)
  {
    FirstBlob = blob;
  }

  public byte[] GetSecondBlob()
  {
    return SecondBlob;
  }

  public void SetSecondBlob(byte[] blob)
  {
    SecondBlob = blob;
  }

  //--------------------------------------------------------------
  // WriteTo
  //--------------------------------------------------------------
  public void WriteTo(BinaryWriter writer)
  {
    writer.Write(Version);
    // Each block is written as a length and its bytes; -1 marks null, so a null block and an empty
    // one come back differently.
    if (FirstBlob == null)
    {
      writer.Write(-1);
    }
    else
    {
      writer.Write(FirstBlob.Length);
      writer.Write(FirstBlob, 0, FirstBlob.Length);
    }
    if (SecondBlob == null)
    {
      writer.Write(-1);
    }
    else
    {
      writer.Write(SecondBlob.Length);
      writer.Write(SecondBlob, 0, SecondBlob.Length);
    }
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
  public static BlobRecord4 Read(BinaryReader reader)
  {
    BlobRecord4 record = new BlobRecord4();
    record.ReadFields(reader);
    return record;
  }

  private void ReadFields(BinaryReader reader)
  {
    Version = reader.ReadInt32();
    int firstLength = reader.ReadInt32();
    if (firstLength < 0)
    {
      FirstBlob = null;
    }
    else
    {
      FirstBlob = reader.ReadBytes(firstLength);
    }
    // The second length must be read only after the first block's bytes, because the blocks are
    // written back to back.
    int secondLength = reader.ReadInt32();
    if (secondLength < 0)
    {
      SecondBlob = null;
    }
    else
    {
      SecondBlob = reader.ReadBytes(secondLength);
    }
    revision = reader.ReadInt32();
    int length = reader.ReadInt32();
    if (length < 0)
    {
      payload = null;
      return;
    }
    payload = reader.ReadBytes(length);
  }
}
