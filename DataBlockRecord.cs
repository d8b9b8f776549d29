/*
 * Serializes a record as a 32-bit revision, a 32-bit payload length and then the bytes, with -1
 * marking a null payload; FromReader reads them back in the order WriteBody writes them.
 */
using System.IO;

internal sealed class DataBlockRecord : BinaryPayload2
{
	public DataBlockRecord()
	{
	}

	public DataBlockRecord(int id, byte[] data)
		: base(id, data)
	{
	}

	public void WriteBody(BinaryWriter writer)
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

	public static DataBlockRecord FromReader(BinaryReader reader)
	{
		DataBlockRecord record = new DataBlockRecord();
		record.ReadBody(reader);
		return record;
	}

	private void ReadBody(BinaryReader reader)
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
			// Chunks are capped at 81920 bytes, so 200000 bytes are read as 81920, 81920 and
			// 36160; length 0 gives an empty array, and an early end of stream returns fewer
			// bytes.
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
