/*
 * Holds a single DetailBlock result together with the result code (Mode2) and description passed
 * to the base class, and writes all three to a binary stream. Write flattens the DetailBlock
 * fields inline behind one presence byte, then writes Mode2 as an Int32 and then the description.
 * Load, reached through the static Read factory, reads the same sequence and builds a new
 * DetailBlock when the marker is nonzero. The two methods must list the fields in the same order,
 * since the stream carries no field names.
 */
using System;
using System.IO;

internal sealed class ParameterItem : ItemBase
{
    internal DetailBlock Details;

    /// <summary>
    /// Def c-tor
    /// </summary>
    public ParameterItem()
    {
    }

    /// <summary>
    /// Param c-tor
    /// </summary>
    /// <param name="mode">Result code</param>
    /// <param name="description">Description</param>
    /// <param name="details">Details</param>
    public ParameterItem(ResultCode mode, string description, DetailBlock details) : base(mode, description)
    {
        this.Details = details;
    }

    /// <summary>
    /// <para>Gets the view mode.</para>
    /// </summary>
    /// <returns>
    /// <para>Single view mode.</para>
    /// </returns>
    public override ViewMode2 Cardinality
    {
        // Always Single. Content exposes the same DetailBlock that GetDetails returns.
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
            return this.Details;
        }
    }

    /// <summary>
    /// Returns details
    /// </summary>
    /// <returns>Details</returns>
    public DetailBlock GetDetails()
    {
        return this.Details;
    }

    /// <summary>
    /// Writes object to writer
    /// </summary>
    /// <param name="writer">Writer</param>
    public void Write(BinaryWriter writer)
    {
        // A null DetailBlock writes only a 0 byte and none of its fields. Load then leaves Details
        // null and goes straight to Mode2.
        if (this.Details == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Details.Flag);
            if (this.Details.Name == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Details.Name);
            }
            writer.Write(this.Details.Number);
            if (this.Details.Caption == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Details.Caption);
            }
            // The nullable OptionalId uses the same 0/1 presence byte as the strings, with the
            // 4-byte value following only when it has one.
            if (this.Details.OptionalId.HasValue)
            {
                writer.Write((byte)1);
                writer.Write(this.Details.OptionalId.Value);
            }
            else
                writer.Write((byte)0);
            if (this.Details.Remark == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Details.Remark);
            }
        }
        // The result code is written as its underlying Int32 value.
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
    public static ParameterItem Read(BinaryReader reader)
    {
        ParameterItem result = new ParameterItem();
        result.Load(reader);
        return result;
    }

    private void Load(BinaryReader reader)
    {
        // Any nonzero marker counts as present. A new DetailBlock is created and filled field by
        // field, in the order Write emitted them.
        if (reader.ReadByte() == (byte)0)
            this.Details = null;
        else
        {
            this.Details = new DetailBlock();
            this.Details.Flag = reader.ReadBoolean();
            if (reader.ReadByte() == (byte)0)
                this.Details.Name = null;
            else
            {
                this.Details.Name = reader.ReadString();
            }
            this.Details.Number = reader.ReadInt32();
            if (reader.ReadByte() == (byte)0)
                this.Details.Caption = null;
            else
            {
                this.Details.Caption = reader.ReadString();
            }
            if (reader.ReadByte() == (byte)0)
                this.Details.OptionalId = null;
            else
                this.Details.OptionalId = reader.ReadInt32();
            if (reader.ReadByte() == (byte)0)
                this.Details.Remark = null;
            else
            {
                this.Details.Remark = reader.ReadString();
            }
        }
        // The enum cast does not check the value, so an Int32 with no named ResultCode member is
        // stored as it is.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == (byte)0)
            this.Description = null;
        else
        {
            this.Description = reader.ReadString();
        }
    }
}
