/*
 * Writes a priority, two flags and the inherited revision and payload to a stream; Read creates an
 * empty record, and Load then overwrites every field in the order Write emits them.
 */
using System.IO;
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class PrioritizedRecord2 : BinaryPayload2
{
	internal bool IsRequired;

	internal bool IsLocked;

	/// <summary>
	/// Starts at -1 for records built by the parameterless constructor; Load replaces it with the
	/// stored value.
	/// </summary>
	internal int Priority = -1;

	public PrioritizedRecord2()
	{
	}

	public PrioritizedRecord2(int recordId, byte[] payload, int priority, bool isRequired, bool isLocked) : base(recordId, payload)
	{
		this.Priority = priority;
		this.IsRequired = isRequired;
		this.IsLocked = isLocked;
	}

	public int GetPriority()
	{
		return this.Priority;
	}

	public bool GetIsRequired()
	{
		return this.IsRequired;
	}

	public bool GetIsLocked()
	{
		return this.IsLocked;
	}

	public void Write(BinaryWriter writer)
	{
		writer.Write(this.Priority);
		// BinaryWriter writes each bool as one byte, so the part before the payload bytes is 4 + 1
		// + 1 + 4 + 4 = 14 bytes.
		writer.Write(this.IsRequired);
		writer.Write(this.IsLocked);
		writer.Write(this.revision);
		if (this.payload == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(this.payload.Length);
		writer.Write(this.payload, 0, this.payload.Length);
	}

	public static PrioritizedRecord2 Read(BinaryReader reader)
	{
		PrioritizedRecord2 record = new PrioritizedRecord2();
		record.Load(reader);
		return record;
	}

	private void Load(BinaryReader reader)
	{
		this.Priority = reader.ReadInt32();
		this.IsRequired = reader.ReadBoolean();
		this.IsLocked = reader.ReadBoolean();
		this.revision = reader.ReadInt32();
		int payloadLength = reader.ReadInt32();
		if (payloadLength < 0)
		{
			this.payload = null;
			return;
		}
		this.payload = new byte[payloadLength];
		this.payload = reader.ReadBytes(payloadLength);
	}
}
