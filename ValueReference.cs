using System;
using System.IO;

/// <summary>
/// Single-value result whose payload is an EmptyRequest2; on the wire only its presence is kept.
/// </summary>
internal sealed class ValueReference : ItemBase
{
    internal EmptyRequest2 Payload;

    /// <summary>
    /// Def c-tor
    /// </summary>
    public ValueReference()
    {
    }

    /// <summary>
    /// Param c-tor
    /// </summary>
    /// <param name="mode">Result code</param>
    /// <param name="description">Description</param>
    /// <param name="payload">Payload</param>
    public ValueReference(ResultCode mode, string description, EmptyRequest2 payload) : base(mode, description)
    {
        this.Payload = payload;
    }

    /// <summary>
    /// <para>Gets the view mode.</para>
    /// </summary>
    /// <returns>
    /// <para>Single view mode.</para>
    /// </returns>
    public override ViewMode2 Cardinality
    {
        get
        {
            return ViewMode2.Single;
        }
    }
    
    /// <summary>
    /// <para>Method for getting single result.</para>
    /// </summary>
    /// <returns>
    /// <para>Single result.</para>
    /// </returns>
    public override object Content
    {
        get
        {
            return this.Payload;
        }
    }

    /// <summary>
    /// Returns payload
    /// </summary>
    /// <returns>Payload</returns>
    public EmptyRequest2 GetPayload()
    {
        return this.Payload;
    }

    /// <summary>
    /// Writes object to writer
    /// </summary>
    /// <param name="writer">Writer</param>
    public void Write(BinaryWriter writer)
    {
        // Only a presence byte is written; EmptyRequest2 carries no fields, so Load rebuilds it
        // with a fresh instance.
        if (this.Payload == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
        }
        // The base-class mode and description always follow the payload marker; Load reads them in
        // the same order.
        writer.Write((int)this.Mode2);
        if (this.Description == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }
    }

    /// <summary>
    /// Loads object from reader
    /// </summary>
    /// <param name="reader">Reader</param>
    /// <returns>Request</returns>
    public static ValueReference Read(BinaryReader reader)
    {
        ValueReference result = new ValueReference();
        result.Load(reader);
        return result;
    }

    private void Load(BinaryReader reader)
    {
        // A nonzero byte gives a new, empty instance; the instance written is never the one read
        // back.
        if (reader.ReadByte() == (byte)0)
            this.Payload = null;
        else
        {
            this.Payload = new EmptyRequest2();
        }
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == (byte)0)
            this.Description = null;
        else
        {
            this.Description = reader.ReadString();
        }
    }
}
