/*
 * LabelledRecord holds a group of optional text settings, a nullable rank and an enabled flag,
 * next to the revision and payload fields it inherits, and converts them to and from a binary
 * stream. Read builds an empty instance and calls the private Load, which reads the fields back in
 * the order Write emitted them. Each string uses BinaryWriter's length-prefixed string encoding. A
 * stream laid out any other way shifts every later field, so Write and Load must change together.
 */
using System.IO;
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class LabelledRecord : BinaryPayload2
{
	internal string Name;

	/// <summary>
	/// Rank is nullable, so its absence is stored as a presence byte of 0 rather than as a sentinel
	/// number.
	/// </summary>
	internal int? Rank;

	internal string Caption;

	internal string Code;

	internal bool IsEnabled;

	internal string Label;

	internal string Tooltip;

	internal string Hint;

	internal string Remark;

	/// <summary>
	/// Read uses this constructor before Load assigns every field.
	/// </summary>
	public LabelledRecord()
	{
	}

	public LabelledRecord(int recordId, byte[] payload, string name, int? rank, string caption, string code, bool isEnabled, string label, string tooltip, string hint, string remark) : base(recordId, payload)
	{
		this.Name = name;
		this.Rank = rank;
		this.Caption = caption;
		this.Code = code;
		this.IsEnabled = isEnabled;
		this.Label = label;
		this.Tooltip = tooltip;
		this.Hint = hint;
		this.Remark = remark;
	}

	public string GetName()
	{
		return this.Name;
	}

	public int? GetRank()
	{
		return this.Rank;
	}

	public string GetCaption()
	{
		return this.Caption;
	}

	public string GetCode()
	{
		return this.Code;
	}

	public bool GetIsEnabled()
	{
		return this.IsEnabled;
	}

	public string GetLabel()
	{
		return this.Label;
	}

	public string GetTooltip()
	{
		return this.Tooltip;
	}

	public string GetHint()
	{
		return this.Hint;
	}

	public string GetRemark()
	{
		return this.Remark;
	}

	/// <summary>
	/// Each string and the nullable Rank is preceded by a presence byte, 0 for null and 1 for a
	/// value, so null and empty strings stay distinct. Field order is Name, Rank, Caption, Code,
	/// IsEnabled, Label, Tooltip, Hint, Remark, then recordId and payload; Load must match it
	/// exactly.
	/// </summary>
	public void Write(BinaryWriter writer)
	{
		if (this.Name == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(this.Name);
		}
		// The test runs the other way round from the string fields, checking HasValue first, but
		// the bytes written are the same: 1 when present and 0 when absent.
		if (this.Rank.HasValue)
		{
			writer.Write((byte)1);
			writer.Write(this.Rank.Value);
		}
		else
		{
			writer.Write((byte)0);
		}
		if (this.Caption == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(this.Caption);
		}
		if (this.Code == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(this.Code);
		}
		// IsEnabled is a plain bool with no presence byte, because it cannot be null.
		writer.Write(this.IsEnabled);
		if (this.Label == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(this.Label);
		}
		if (this.Tooltip == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(this.Tooltip);
		}
		if (this.Hint == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(this.Hint);
		}
		if (this.Remark == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(this.Remark);
		}
		// The inherited revision and payload come last, in the same layout the other records use:
		// a payload length of -1 marks null, and zero gives an empty array.
		writer.Write(this.revision);
		if (this.payload == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(this.payload.Length);
		writer.Write(this.payload, 0, this.payload.Length);
	}

	public static LabelledRecord Read(BinaryReader reader)
	{
		LabelledRecord record = new LabelledRecord();
		record.Load(reader);
		return record;
	}

	private void Load(BinaryReader reader)
	{
		// Load treats any nonzero presence byte as present, while Write only ever emits 0 or 1.
		if (reader.ReadByte() == 0)
		{
			this.Name = null;
		}
		else
		{
			this.Name = reader.ReadString();
		}
		if (reader.ReadByte() != 0)
		{
			// The four-byte int is read only after a nonzero presence byte, so the bytes 1, 5, 0,
			// 0, 0 load Rank as 5 in BinaryReader's little-endian order.
			this.Rank = new int?(reader.ReadInt32());
		}
		else
		{
			this.Rank = default(int?);
		}
		if (reader.ReadByte() == 0)
		{
			this.Caption = null;
		}
		else
		{
			this.Caption = reader.ReadString();
		}
		if (reader.ReadByte() == 0)
		{
			this.Code = null;
		}
		else
		{
			this.Code = reader.ReadString();
		}
		// This single byte is read at the right offset only if the four fields before it consumed
		// exactly the bytes Write produced for them.
		this.IsEnabled = reader.ReadBoolean();
		if (reader.ReadByte() == 0)
		{
			this.Label = null;
		}
		else
		{
			this.Label = reader.ReadString();
		}
		if (reader.ReadByte() == 0)
		{
			this.Tooltip = null;
		}
		else
		{
			this.Tooltip = reader.ReadString();
		}
		if (reader.ReadByte() == 0)
		{
			this.Hint = null;
		}
		else
		{
			this.Hint = reader.ReadString();
		}
		if (reader.ReadByte() == 0)
		{
			this.Remark = null;
		}
		else
		{
			this.Remark = reader.ReadString();
		}
		this.revision = reader.ReadInt32();
		int payloadLength = reader.ReadInt32();
		// Any negative length loads a null payload and returns early.
		if (payloadLength < 0)
		{
			this.payload = null;
			return;
		}
		this.payload = new byte[payloadLength];
		this.payload = reader.ReadBytes(payloadLength);
	}
}
