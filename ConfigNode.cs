/*
 * Carries a ConnectionOptions value together with the mode and description of its ItemBase base,
 * and converts it to and from a flat binary layout. Serialize writes a presence byte for Config,
 * then each option in a fixed order when Config is set, and always ends with Mode2 as an int and
 * Description. ReadFrom reads the same sequence back into a new ConnectionOptions. Strings and the
 * nullable Timeout each carry their own presence byte, so nulls survive the round trip.
 */
using System.IO;

internal sealed class ConfigNode : ItemBase {
    internal ConnectionOptions Config;

    public ConfigNode() {
    }

    public ConfigNode(ResultCode mode, string description, ConnectionOptions config) : base(mode, description) {
        Config = config;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    public override object Content {
        get { return Config; }
    }

    public ConnectionOptions GetConfig() {
        return Config;
    }

    public void Serialize(BinaryWriter writer) {
        // When Config is null, a single 0 byte replaces the whole option block, and Mode2 and
        // Description still follow.
        if (Config == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(Config.Enabled);
            WriteText(writer, Config.Host);
            writer.Write(Config.Port);
            WriteText(writer, Config.User);
            // Timeout gets its own flag byte. Null writes just 0, and a value such as 30 writes 1
            // followed by the four-byte int.
            if (Config.Timeout.HasValue) {
                writer.Write((byte)1);
                writer.Write(Config.Timeout.Value);
            } else {
                writer.Write((byte)0);
            }
            WriteText(writer, Config.Database);
            WriteText(writer, Config.Password);
            writer.Write(Config.UseSsl);
            WriteText(writer, Config.Scheme);
            WriteText(writer, Config.Alias);
            WriteText(writer, Config.Region);
            WriteText(writer, Config.Label);
        }
        writer.Write((int)Mode2);
        WriteText(writer, Description);
    }

    public static ConfigNode Deserialize(BinaryReader reader) {
        ConfigNode node = new ConfigNode();
        node.ReadFrom(reader);
        return node;
    }

    private void ReadFrom(BinaryReader reader) {
        // Any nonzero byte counts as present; only 0 yields a null Config.
        if (reader.ReadByte() == 0) {
            Config = null;
        } else {
            Config = new ConnectionOptions();
            Config.Enabled = reader.ReadBoolean();
            Config.Host = ReadText(reader);
            Config.Port = reader.ReadInt32();
            Config.User = ReadText(reader);
            if (reader.ReadByte() != 0) {
                Config.Timeout = reader.ReadInt32();
            } else {
                Config.Timeout = null;
            }
            Config.Database = ReadText(reader);
            Config.Password = ReadText(reader);
            Config.UseSsl = reader.ReadBoolean();
            Config.Scheme = ReadText(reader);
            Config.Alias = ReadText(reader);
            Config.Region = ReadText(reader);
            Config.Label = ReadText(reader);
        }
        // The int is cast to ResultCode without a range check, so a number outside the enum still
        // becomes a ResultCode value.
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = ReadText(reader);
    }

    /// <summary>
    /// Null is written as a single 0 byte. Otherwise the method writes 1 and then the
    /// length-prefixed string from BinaryWriter, so null and an empty string stay distinct.
    /// </summary>
    private static void WriteText(BinaryWriter writer, string text) {
        if (text == null) {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(text);
    }

    private static string ReadText(BinaryReader reader) {
        return reader.ReadByte() == 0 ? null : reader.ReadString();
    }
}
