/*
 * Serializes a record whose header adds priority, category, index and an enabled flag before the
 * inherited revision and payload; WriteFields and ReadFields must keep the same field order, and
 * FromReader builds a record through ReadFields.
 */
using System.IO;

internal sealed class ExtendedDataRecord : BinaryPayload2
{
	/// <summary>
	/// Priority and index default to -1 when the record is built without arguments; FromReader
	/// overwrites both from the stream.
	/// </summary>
	internal short priority = -1;

	internal byte category;

	internal int index = -1;

	internal bool isEnabled;

	public ExtendedDataRecord()
	{
	}

	public ExtendedDataRecord(int id, byte[] data, short priority, byte category, int index, bool isEnabled)
		: base(id, data)
	{
		this.priority = priority;
		this.category = category;
		this.index = index;
		this.isEnabled = isEnabled;
	}

	public short GetPriority()
	{
		return priority;
	}

	public byte GetCategory()
	{
		return category;
	}

	public int GetIndex()
	{
		return index;
	}

	public bool GetEnabled()
	{
		return isEnabled;
	}

	public void WriteFields(BinaryWriter writer)
	{
		// The fixed header before the payload is 16 bytes: 2 for priority, 1 for category, 4 for
		// index, 1 for the flag, 4 for revision and 4 for length; a length of -1 means a null
		// payload.
		writer.Write(priority);
		writer.Write(category);
		writer.Write(index);
		writer.Write(isEnabled);
		writer.Write(revision);
		if (payload == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(payload.Length);
		writer.Write(payload, 0, payload.Length);
	}

	public static ExtendedDataRecord FromReader(BinaryReader reader)
	{
		ExtendedDataRecord record = new ExtendedDataRecord();
		record.ReadFields(reader);
		return record;
	}

	private void ReadFields(BinaryReader reader)
	{
		priority = reader.ReadInt16();
		category = reader.ReadByte();
		index = reader.ReadInt32();
		isEnabled = reader.ReadBoolean();
		revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		if (length < 0)
		{
			payload = null;
			return;
		}
		payload = ReadPayload(reader, length);
	}

	private static byte[] ReadPayload(BinaryReader reader, int length)
	{
		using (MemoryStream buffer = new MemoryStream())
		{
			// Reads at most 81920 bytes at a time and stops without error if the stream ends
			// first.
			byte[] chunk = new byte[length < 81920 ? length : 81920];
			int remaining = length;
			while (remaining > 0)
			{
				int read = reader.Read(chunk, 0, remaining < chunk.Length ? remaining : chunk.Length);
				if (read == 0)
				{
					break;
				}
				buffer.Write(chunk, 0, read);
				remaining -= read;
			}
			return buffer.ToArray();
		}
	}
}
