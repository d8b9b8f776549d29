using System.IO;
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class BlobRecord : BinaryPayload2
{
	private byte[] data;

	public BlobRecord()
	{
	}

	public BlobRecord(byte[] data)
	{
		this.data = data;
	}

	public byte[] GetData()
	{
		return this.data;
	}

	/// <summary>
	/// Layout: data length (-1 for null) and bytes, then revision, then payload length (-1 for
	/// null) and bytes. Load must read the fields in this exact order.
	/// </summary>
	public void Write(BinaryWriter writer)
	{
		if (this.data == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.data.Length);
			writer.Write(this.data, 0, this.data.Length);
		}
		writer.Write(this.revision);
		if (this.payload == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(this.payload.Length);
		writer.Write(this.payload, 0, this.payload.Length);
	}

	public static BlobRecord Read(BinaryReader reader)
	{
		BlobRecord record = new BlobRecord();
		record.Load(reader);
		return record;
	}

	private void Load(BinaryReader reader)
	{
		// Any negative length, not just -1, loads as null; zero yields an empty array, distinct
		// from null.
		int dataLength = reader.ReadInt32();
		if (dataLength < 0)
		{
			this.data = null;
		}
		else
		{
			this.data = new byte[dataLength];
			this.data = reader.ReadBytes(dataLength);
		}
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
