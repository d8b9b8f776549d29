/*
 * Wraps a result code, a description and an optional ContractorModel as a single-valued item and
 * writes or reads it in a fixed binary layout: payload presence byte, code as Int32, description
 * presence byte, then the string.
 */
using System.IO;
using TortaRo.Classes;

internal sealed class PayloadRecord : ItemBase
{
	public PayloadRecord()
	{

	}

	public PayloadRecord(ResultCode code, string description, ContractorModel payload) : base(code, description)
	{
		this.payload = payload;
	}
	
	internal ContractorModel payload;

	public override ViewMode2 Cardinality
	{
		get
		{
			return ViewMode2.Single;
		}
	}

	public override object Content
	{
		get
		{
			return payload;
		}
	}

	public ContractorModel GetPayload()
	{
		return payload;
	}

	public void Serialize(BinaryWriter writer)
	{
		if (payload == null)
		{ 
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
		}

		writer.Write((int)Mode2);

		if (Description == null)
		{ 
			writer.Write((byte)0);
			return;
		}

		writer.Write((byte)1);
		writer.Write(Description);
	}

	static public PayloadRecord Deserialize(BinaryReader reader)
	{
		PayloadRecord record = new PayloadRecord();
		record.ReadFrom(reader);
		return record;
	}

	/// <summary>
	/// Only the payload's presence travels in the stream, so a nonzero byte yields a new default
	/// ContractorModel, not the written one's contents.
	/// </summary>
	private void ReadFrom(BinaryReader reader)
	{
		if (reader.ReadByte() == 0)
		{ 
			payload = null;
		}
		else
		{
			payload = new ContractorModel();
		}
		Mode2 = (ResultCode)reader.ReadInt32();
		if (reader.ReadByte() == 0)
		{ 
			Description = null;
			return;
		}
		Description = reader.ReadString();
	}
}
