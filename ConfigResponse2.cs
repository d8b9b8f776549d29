/*
 * Carries one optional ConfigurationRecord together with a result code and description, and
 * round-trips them through a compact binary layout. Serialize writes a presence byte, then the
 * record's fields in a fixed order, then the code as an Int32 and the description. Read consumes
 * exactly the same sequence, so any change to one method's order has to be made in the other.
 * Nullable strings and the nullable limit each get a one-byte marker before their value.
 */
using System.IO;

internal sealed class ConfigResponse2 : ItemBase
{
    /// <summary>
    /// Null is allowed here; it is written as a single zero byte, and the code and description
    /// still follow it.
    /// </summary>
    internal ConfigurationRecord Config;

    public ConfigResponse2()
    {
    }

    public ConfigResponse2(ResultCode k, string p, ConfigurationRecord c)
    : base(k, p)
    {
        this.Config = c;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.Config; }
    }

    public ConfigurationRecord GetConfig()
    {
        return this.Config;
    }

    /// <summary>
    /// With a null Config and a null description the output is byte 0, four bytes of code and one
    /// zero marker, 1 + 4 + 1 = 6 bytes.
    /// </summary>
    public void Serialize(BinaryWriter w)
    {
        ConfigurationRecord config = this.Config;
        if (config == null)
        {
            w.Write((byte)0);
        }
        else
        {
            w.Write((byte)1);
            w.Write(config.Enabled);
            WriteText(w, config.Caption);
            w.Write(config.Rank);
            WriteText(w, config.Note);
            if (config.Limit.HasValue)
            {
                w.Write((byte)1);
                w.Write(config.Limit.Value);
            }
            else
            {
                w.Write((byte)0);
            }
            WriteText(w, config.Tag);
            WriteText(w, config.Description);
        }
        w.Write((int)this.Mode2);
        WriteText(w, this.Description);
    }

    /// <summary>
    /// Builds an empty instance and fills it from the stream; if the stream ends early the reader's
    /// exception propagates, so no half-read response is returned.
    /// </summary>
    public static ConfigResponse2 Deserialize(BinaryReader r)
    {
        ConfigResponse2 response = new ConfigResponse2();
        response.Read(r);
        return response;
    }

    private void Read(BinaryReader r)
    {
        if (r.ReadByte() == 0)
        {
            this.Config = null;
        }
        else
        {
            ConfigurationRecord config = new ConfigurationRecord();
            this.Config = config;
            config.Enabled = r.ReadBoolean();
            config.Caption = ReadText(r);
            config.Rank = r.ReadInt32();
            config.Note = ReadText(r);
            // Any nonzero marker counts as present, matching the 1 that Serialize writes.
            if (r.ReadByte() != 0)
            {
                config.Limit = new int?(r.ReadInt32());
            }
            else
            {
                config.Limit = null;
            }
            config.Tag = ReadText(r);
            config.Description = ReadText(r);
        }
        // The cast accepts any Int32 without checking it against the defined ResultCode values.
        this.Mode2 = (ResultCode)r.ReadInt32();
        this.Description = ReadText(r);
    }

    /// <summary>
    /// The presence byte lets null survive the round trip; a non-null string, including an empty
    /// one, is written as 1 followed by BinaryWriter's length-prefixed form.
    /// </summary>
    private static void WriteText(BinaryWriter w, string text)
    {
        if (text == null)
        {
            w.Write((byte)0);
            return;
        }
        w.Write((byte)1);
        w.Write(text);
    }

    private static string ReadText(BinaryReader r)
    {
        if (r.ReadByte() == 0)
        {
            return null;
        }
        return r.ReadString();
    }
}
