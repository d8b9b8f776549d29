using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class RecordRequest : BinaryPayload2
{
    internal int year;
    internal int month;
    internal bool isCategoryFilter;
    internal bool isAlsoOther;
    internal AmountRecord[] amounts;
    internal bool isYearly;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public RecordRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public RecordRequest(int revision, byte[] payload, int year, int month, bool isCategoryFilter, bool isAlsoOther, AmountRecord[] amounts, bool isYearly) : base(revision, payload)
    {
        this.year = year;
        this.month = month;
        this.isCategoryFilter = isCategoryFilter;
        this.isAlsoOther = isAlsoOther;
        this.amounts = amounts;
        this.isYearly = isYearly;
    }

    /// <summary>
    /// Returns the year.
    /// </summary>
    public int GetYear()
    {
        return this.year;
    }

    /// <summary>
    /// Returns the month.
    /// </summary>
    public int GetMonth()
    {
        return this.month;
    }

    /// <summary>
    /// Returns the is category filter.
    /// </summary>
    public bool IsCategoryFilter()
    {
        return this.isCategoryFilter;
    }

    /// <summary>
    /// Returns the is also other.
    /// </summary>
    public bool IsAlsoOther()
    {
        return this.isAlsoOther;
    }

    /// <summary>
    /// Returns the amounts.
    /// </summary>
    public AmountRecord[] GetAmounts()
    {
        return this.amounts;
    }

    /// <summary>
    /// Returns the is yearly.
    /// </summary>
    public bool IsYearly()
    {
        return this.isYearly;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.year);
        writer.Write(this.month);
        writer.Write(this.isCategoryFilter);
        writer.Write(this.isAlsoOther);
        if (this.amounts == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.amounts.Length);
            foreach (AmountRecord item8 in this.amounts)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.Id);
                    writer.Write(item8.Amount);
                }
            }
        }
        writer.Write(this.isYearly);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a RecordRequest written by Serialize.
    /// </summary>
    public static RecordRequest Deserialize(BinaryReader reader)
    {
        RecordRequest result = new RecordRequest();
        result.year = reader.ReadInt32();
        result.month = reader.ReadInt32();
        result.isCategoryFilter = reader.ReadBoolean();
        result.isAlsoOther = reader.ReadBoolean();
        int count43 = reader.ReadInt32();
        result.amounts = count43 < 0 ? null : new AmountRecord[count43];
        for (int i43 = 0; i43 < count43; i43++)
        {
            if (reader.ReadBoolean())
            {
                AmountRecord value = new AmountRecord();
                value.Id = reader.ReadInt32();
                value.Amount = reader.ReadDecimal();
                result.amounts[i43] = value;
            }
            else
            {
                result.amounts[i43] = null;
            }
        }
        result.isYearly = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
