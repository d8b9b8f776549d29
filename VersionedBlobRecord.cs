/// <summary>
/// Works like a length-prefixed blob record with an extra leading Version integer. Write emits
/// Version, then revision, then the payload length (-1 for null) and the bytes. Read builds an
/// empty instance and ReadContent reads the fields back in that same order.
/// </summary>
internal sealed class VersionedBlobRecord : BinaryPayload2
{
	internal int Version;
	public VersionedBlobRecord() {}
	public VersionedBlobRecord(int id, byte[] data, int version) : base(id, data) {Version = version;}
	
	public int GetVersion()
	{
		return Version;
	}
	
	public void Write(System.IO.BinaryWriter writer)
	{
		// Version must come first because ReadContent reads it before revision.
		writer.Write(Version);
		writer.Write(revision);
		if (payload == null)
			writer.Write(-1);
		else {
			writer.Write(payload.Length);
			writer.Write(payload, 0, payload.Length);
		}
	}
	
	public static VersionedBlobRecord Read(System.IO.BinaryReader reader)
	{
		VersionedBlobRecord record = new VersionedBlobRecord();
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
		Version = reader.ReadInt32();
		revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		if (length < 0)
			payload = null;
		else {
			// On a seekable stream, a length larger than the bytes remaining throws here.
			// Otherwise ReadBytes would quietly return a shorter array.
			EnsureAvailable(reader, length);
			payload = reader.ReadBytes(length);
		}
	}
}
