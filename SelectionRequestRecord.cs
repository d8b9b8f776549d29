/*
 * Serializes a selection request as a list of page numbers, a list of index pairs that may hold
 * null entries and a count, followed by the inherited revision and payload. Each list is written
 * as a 32-bit length (-1 for a null list) followed by its items. ReadFields mirrors WriteFields
 * field by field, so the two must change together.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class SelectionRequestRecord : BinaryPayload2
{
	internal int[] pageNumbers;

	internal IndexPair[] pageRanges;

	/// <summary>
	/// Defaults to -1 when the record is built without arguments; ReadFields overwrites it.
	/// </summary>
	internal int count = -1;

	public SelectionRequestRecord()
	{
	}

	public SelectionRequestRecord(int id, byte[] data, int[] pageNumbers, IndexPair[] pageRanges, int count)
		: base(id, data)
	{
		this.pageNumbers = pageNumbers;
		this.pageRanges = pageRanges;
		this.count = count;
	}

	public int[] GetPageNumbers()
	{
		return pageNumbers;
	}

	public IndexPair[] GetPageRanges()
	{
		return pageRanges;
	}

	public int GetCount()
	{
		return count;
	}

	public void WriteFields(BinaryWriter writer)
	{
		if (pageNumbers == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(pageNumbers.Length);
			for (int i = 0; i < pageNumbers.Length; i++)
			{
				writer.Write(pageNumbers[i]);
			}
		}
		if (pageRanges == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(pageRanges.Length);
			for (int i = 0; i < pageRanges.Length; i++)
			{
				// Each pair is preceded by a presence byte: 0 for null, or 1 followed by Row and
				// Column. Pages {5,7} with pairs {p, null} and an empty payload take
				// 4+8+4+9+1+4+4+4 = 38 bytes.
				if (pageRanges[i] == null)
				{
					writer.Write((byte)0);
					continue;
				}
				writer.Write((byte)1);
				writer.Write(pageRanges[i].Row);
				writer.Write(pageRanges[i].Column);
			}
		}
		writer.Write(count);
		writer.Write(revision);
		if (payload == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(payload.Length);
		writer.Write(payload, 0, payload.Length);
	}

	public static SelectionRequestRecord FromReader(BinaryReader reader)
	{
		SelectionRequestRecord record = new SelectionRequestRecord();
		record.ReadFields(reader);
		return record;
	}

	private void ReadFields(BinaryReader reader)
	{
		int numberCount = reader.ReadInt32();
		if (numberCount < 0)
		{
			pageNumbers = null;
		}
		else
		{
			// The list grows one read at a time, so a count larger than the available data ends in
			// the reader's end-of-stream exception rather than a short array.
			List<int> numbers = new List<int>();
			for (int i = 0; i < numberCount; i++)
			{
				numbers.Add(reader.ReadInt32());
			}
			pageNumbers = numbers.ToArray();
		}
		int rangeCount = reader.ReadInt32();
		if (rangeCount < 0)
		{
			pageRanges = null;
		}
		else
		{
			List<IndexPair> ranges = new List<IndexPair>();
			for (int i = 0; i < rangeCount; i++)
			{
				if (reader.ReadByte() == 0)
				{
					ranges.Add(null);
					continue;
				}
				IndexPair range = new IndexPair();
				range.Row = reader.ReadInt32();
				range.Column = reader.ReadInt32();
				ranges.Add(range);
			}
			pageRanges = ranges.ToArray();
		}
		count = reader.ReadInt32();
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
			// Unlike the counted lists, the payload read stops quietly at the end of the stream,
			// in chunks of at most 81920 bytes.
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
