/// <summary>
/// Serializes a record as its revision number followed by a length-prefixed byte payload, where a
/// length of -1 stands for a null payload. Load creates an empty instance and fills it through
/// ReadContent, which reads the fields back in the same order.
/// </summary>
internal sealed class BlobRecord3 : BinaryPayload2
{
	public BlobRecord3() {}
	public BlobRecord3(int id, byte[] data) : base(id, data) {}
	public void Save(System.IO.BinaryWriter writer)
	{
		writer.Write(revision);
		if (payload == null)
			writer.Write(-1);
		else {
			writer.Write(payload.Length);
			writer.Write(payload, 0, payload.Length);
		}
	}
	
	public static BlobRecord3 Load(System.IO.BinaryReader reader)
	{
		BlobRecord3 record = new BlobRecord3();
		record.ReadContent(reader);
		return record;
	}
	
	private static void EnsureAvailable(System.IO.BinaryReader reader, int length)
	{
		System.IO.Stream stream = reader.BaseStream;
		if (stream.CanSeek && length > stream.Length - stream.Position)
			throw new System.IO.EndOfStreamException();
	}
	
	private void ReadContent(System.IO.BinaryReader reader)
	{
		revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		if (length < 0)
			payload = null;
		else {
			// BinaryReader.ReadBytes returns a shorter array at end of stream instead of throwing.
			// On a seekable stream this check makes a truncated payload raise EndOfStreamException
			// before reading.
			EnsureAvailable(reader, length);
			payload = reader.ReadBytes(length);
		}
	}
}
