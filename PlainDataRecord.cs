/*
 * Serializes a record as a 32-bit revision, then a 32-bit payload length and the bytes, where -1
 * marks a null payload; ReadFields consumes them in the order WriteFields writes them.
 */
using System.IO;

internal sealed class PlainDataRecord : BinaryPayload2
{
	public PlainDataRecord()
	{
	}

	public PlainDataRecord(int id, byte[] data)
		: base(id, data)
	{
	}

	public void WriteFields(BinaryWriter writer)
	{
		writer.Write(revision);
		if (payload == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(payload.Length);
		writer.Write(payload, 0, payload.Length);
	}

	public static PlainDataRecord FromReader(BinaryReader reader)
	{
		PlainDataRecord record = new PlainDataRecord();
		record.ReadFields(reader);
		return record;
	}

	private void ReadFields(BinaryReader reader)
	{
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
			// A buffer of at most 81920 bytes is reused, so 100000 bytes are read as 81920 then
			// 18080; any negative length reads back as null, and a short stream returns a shorter
			// array.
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
