/*
 * Extends BinaryPayload2 with an order number, a nullable limit, several optional strings and an
 * enabled flag, and writes them to a binary stream ahead of the inherited revision and payload.
 * Each nullable member is preceded by a presence byte, 1 when a value follows and 0 when it is
 * null, so Read restores nulls exactly. Deserialize creates an empty packet and lets Read consume
 * fields in the same order Serialize emits them; changing one side without the other shifts every
 * later field.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System.IO;


internal sealed class ExtendedRecordPacket : BinaryPayload2
{
  internal int
  order;

  internal string
  label;

  internal int? limit;

  internal string
  code;

  internal string
  title;

  internal string
  note;

  internal string
  reference;

  internal bool
  isEnabled;

  public ExtendedRecordPacket() : base() { }

  /// <summary>
  /// The constructor takes enabled before referenceValue, while the stream stores reference before
  /// isEnabled; callers must follow the parameter order, not the wire order.
  /// </summary>
  public ExtendedRecordPacket(int id, byte[] data, int orderValue, string labelValue, int? limitValue,
    string codeValue,
    string titleValue, string noteValue, bool enabled, string referenceValue)
  :
  base(id, data)
  {
    order = orderValue;

    label = labelValue;

    limit = limitValue;

    code = codeValue;
    title = titleValue;
    note = noteValue;

    isEnabled = enabled;

    reference = referenceValue;
  }

  public int GetOrder() { return order; }

  public string GetLabel() { return label; }

  public int? GetLimit() { return limit; }

  public string GetCode() { return code; }
  public string GetTitle() { return title; }
  public string GetNote() { return note; }

  public bool GetIsEnabled() { return isEnabled; }

  public string GetReference() { return reference; }

  public void Serialize(BinaryWriter bw)
  {
    bw.Write(order);

    // BinaryWriter.Write(string) adds a length prefix, so a label "ab" takes the flag byte, one
    // length byte and two character bytes; an empty string still gets flag 1 and reads back as
    // empty, not null.
    if (null == label)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);

      bw.Write(label);
    }

    if (limit.HasValue)
    {
      bw.Write((byte)1);

      bw.Write(limit.Value);
    }
    else
    {
      bw.Write((byte)0);
    }

    if (null == code)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);

      bw.Write(code);
    }

    if (null == title)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);

      bw.Write(title);
    }

    if (null == note)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);

      bw.Write(note);
    }

    if (null == reference)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);

      bw.Write(reference);
    }
    
    // Write(bool) emits a single byte, matched by ReadBoolean in Read.
    bw.Write(isEnabled);
    
    // From here the layout matches BinaryPayloadPacket: revision, then the length or -1 for null,
    // then the bytes.
    bw.Write(revision);

    if (null == payload)
    {
      bw.Write(-1);
    }
    else
    {
      bw.Write(payload.Length);
      bw.Write(payload, 0, payload.Length);
    }
  }

  public static ExtendedRecordPacket Deserialize(BinaryReader br)
  {
    var s = new ExtendedRecordPacket();

    s.Read(br);

    return s;
  }

  #region Read

  private void Read(BinaryReader br)
  {
    order = br.ReadInt32();

    // Any nonzero flag byte counts as present, not only 1.
    if (0 == br.ReadByte())
    {
      label = null;
    }
    else
    {
      label = br.ReadString();
    }

    if (0 == br.ReadByte())
    {
      limit = null;
    }
    else
    {
      limit = br.ReadInt32();
    }

    if (0 == br.ReadByte())
    {
      code = null;
    }
    else
    {
      code = br.ReadString();
    }

    if (0 == br.ReadByte())
    {
      title = null;
    }
    else
    {
      title = br.ReadString();
    }

    if (0 == br.ReadByte())
    {
      note = null;
    }
    else
    {
      note = br.ReadString();
    }

    if (0 == br.ReadByte())
    {
      reference = null;
    }
    else
    {
      reference = br.ReadString();
    }

    isEnabled = br.ReadBoolean();
    
    revision = br.ReadInt32();

    var c = br.ReadInt32();
    // Any negative length is taken as a null payload; ReadBytes returns a shorter array instead of
    // throwing if the stream ends before c bytes.
    if (c < 0)
    {
      payload = null;
      return;
    }

    payload = new byte[c];
    payload = br.ReadBytes(c);
  }

  #endregion Read
}
