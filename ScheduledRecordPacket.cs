/*
 * Extends BinaryPayload2 with an optional label, an optional limit, an optional code, a minimum, a
 * maximum and an active flag. Serialize writes them in that order, each nullable one behind a
 * presence byte, then the inherited revision and length-prefixed payload; Read consumes them in
 * the same order, so both sides must change together.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System.IO;


internal sealed class ScheduledRecordPacket : BinaryPayload2
{
  internal string
  label = null;

  internal int? limit = null;

  internal string
  code;

  internal int minimum;

  internal int maximum;

  internal bool
  active;

  public ScheduledRecordPacket() : base() { }

  /// <summary>
  /// Minimum and maximum are stored as given; nothing here compares them to each other.
  /// </summary>
  public ScheduledRecordPacket(int id, byte[] data, string labelValue, int? limitValue, string codeValue,
  int minimumValue, int maximumValue, bool isActive)
  :
  base(id, data)
  {
    label = labelValue;

    limit = limitValue;

    code = codeValue;

    minimum = minimumValue;

    maximum = maximumValue;

    active = isActive;
  }

  public string GetLabel() { return label; }

  public int? GetLimit() { return limit; }

  public string GetCode() { return code; }

  public int GetMinimum() { return minimum; }

  public int GetMaximum() { return maximum; }

  public bool GetActive() { return active; }

  public void Serialize(BinaryWriter bw)
  {
    if (null == label)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);

      bw.Write(label);
    }

    // The flag comes before the value: null is the single byte 0, and a limit of 5 is byte 1
    // followed by the four bytes of the Int32 5.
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

    // Minimum and maximum have no flag and always take four bytes each.
    bw.Write(minimum);
    bw.Write(maximum);

    bw.Write(active);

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

  public static ScheduledRecordPacket Deserialize(BinaryReader br)
  {
    var s = new ScheduledRecordPacket();

    s.Read(br);

    return s;
  }

  #region Read

  private void Read(BinaryReader br)
  {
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

    minimum = br.ReadInt32();
    maximum = br.ReadInt32();

    active = br.ReadBoolean();

    revision = br.ReadInt32();

    var c = br.ReadInt32();

    // Serialize writes -1 for a null payload, and any negative length is read back as null.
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
