using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class CatalogRequest2 : BinaryPayload2
{
    internal TortaRo.Common.FMAPayDirection paymentDirection;
    internal PaymentKind accountKind;
    internal int itemIdFrom;
    internal int itemIdTo;
    internal TortaRo.Common.FMAPayDirection payDirection;
    internal int period;
    internal int applicationId;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CatalogRequest2()
    {
    }

    /// <summary>
    /// Returns the payment direction.
    /// </summary>
    public TortaRo.Common.FMAPayDirection GetPaymentDirection()
    {
        return this.paymentDirection;
    }

    /// <summary>
    /// Returns the account kind.
    /// </summary>
    public PaymentKind GetAccountKind()
    {
        return this.accountKind;
    }

    /// <summary>
    /// Returns the item id from.
    /// </summary>
    public int GetItemIdFrom()
    {
        return this.itemIdFrom;
    }

    /// <summary>
    /// Returns the item id to.
    /// </summary>
    public int GetItemIdTo()
    {
        return this.itemIdTo;
    }

    /// <summary>
    /// Returns the pay direction.
    /// </summary>
    public TortaRo.Common.FMAPayDirection GetPayDirection()
    {
        return this.payDirection;
    }

    /// <summary>
    /// Returns the period.
    /// </summary>
    public int GetPeriod()
    {
        return this.period;
    }

    /// <summary>
    /// Returns the application id.
    /// </summary>
    public int GetApplicationId()
    {
        return this.applicationId;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write((int)this.paymentDirection);
        writer.Write((int)this.accountKind);
        writer.Write(this.itemIdFrom);
        writer.Write(this.itemIdTo);
        writer.Write((int)this.payDirection);
        writer.Write(this.period);
        writer.Write(this.applicationId);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a CatalogRequest2 written by Serialize.
    /// </summary>
    public static CatalogRequest2 Deserialize(BinaryReader reader)
    {
        CatalogRequest2 result = new CatalogRequest2();
        result.paymentDirection = (TortaRo.Common.FMAPayDirection)reader.ReadInt32();
        result.accountKind = (PaymentKind)reader.ReadInt32();
        result.itemIdFrom = reader.ReadInt32();
        result.itemIdTo = reader.ReadInt32();
        result.payDirection = (TortaRo.Common.FMAPayDirection)reader.ReadInt32();
        result.period = reader.ReadInt32();
        result.applicationId = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }

    /// <summary>
    /// True when the value names a period type.
    /// </summary>
    public static bool IsValidPeriod(int period)
    {
        return Enum.IsDefined(typeof(TortaRo.Common.PeriodType), period);
    }
}
