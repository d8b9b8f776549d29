/*
 * Serializes an ItemBase result whose content is a DetailRecord to and from a binary stream.
 * WriteData writes a presence byte for Data, then each DetailRecord field in a fixed order, then
 * the inherited Mode2 and Description; ReadData creates an empty record and ReadFields reads the
 * same sequence back. Nullable fields are each preceded by a flag byte, 0 for null and 1 for
 * present, and value-typed fields are written bare. The writer and reader must list the fields in
 * identical order, since the stream carries no field names.
 */
using System;

internal sealed class ExtendedRecord : ItemBase
{
    /// <summary>
    /// Null is allowed and is sent as a single 0 byte, with none of the detail fields following.
    /// </summary>
    internal DetailRecord Data;

    public ExtendedRecord()
    {
    }

    public ExtendedRecord(ResultCode responseType, string customDataResponseType, DetailRecord responseData) :
        base(responseType, customDataResponseType)
    {
        Data = responseData;
    }

    /// <summary>
    /// Always Single, as this result holds one DetailRecord.
    /// </summary>
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override object Content
    { get {
        return Data;
    } }

    public DetailRecord GetData()
    {
        return Data;
    }

    /// <summary>
    /// Example: with Data null, Mode2 equal to 3 and Description "ok", the output is 00, then 03 00
    /// 00 00 as a little-endian Int32, then 01, then 02 6F 6B, which are the string's length prefix
    /// and its UTF-8 bytes under the writer's default encoding, nine bytes in all.
    /// </summary>
    public void WriteData(System.IO.BinaryWriter responseWriter)
    {
        if (Data == null)
        {
            responseWriter.Write((byte) 0);
        }
        else
        {
            responseWriter.Write((byte) 1);
            // IsEnabled is written as one byte with no presence flag, since a bool cannot be null.
            responseWriter.Write(Data.IsEnabled);
            if (Data.Title == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                // BinaryWriter writes each string with a 7-bit encoded length prefix, so
                // ReadString on the other side knows where it ends.
                responseWriter.Write(Data.Title);
            }
            responseWriter.Write(Data.Level);
            if (Data.Summary == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Summary);
            }
            // Same flag scheme as the strings, with the branches in the other order: 1 then the
            // Int32 value when Priority has a value, otherwise just 0.
            if (Data.Priority != null)
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Priority.Value);
            }
            else
            {
                responseWriter.Write((byte) 0);
            }
            if (Data.Remark == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Remark);
            }
            if (Data.Reason == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Reason);
            }
            responseWriter.Write(Data.Weight);
            if (Data.Owner == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Owner);
            }
            if (Data.Group == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Group);
            }
            if (Data.Tag == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Tag);
            }
            if (Data.Label == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Label);
            }
            // Options is stored as its underlying Int32 and cast back to CodePage on read, so a
            // value outside the enum's named members still round-trips unchanged.
            responseWriter.Write((int) Data.Options);
            // These twelve fields carry no flags; ReadFields takes each back with ReadInt32, so
            // each must be written as a four-byte integer to keep the stream aligned.
            responseWriter.Write(Data.Width);
            responseWriter.Write(Data.Height);
            responseWriter.Write(Data.Depth);
            responseWriter.Write(Data.Offset);
            responseWriter.Write(Data.Limit);
            responseWriter.Write(Data.Minimum);
            responseWriter.Write(Data.Maximum);
            responseWriter.Write(Data.Step);
            responseWriter.Write(Data.Mode);
            responseWriter.Write(Data.Start);
            responseWriter.Write(Data.End);
            responseWriter.Write(Data.Count);
            responseWriter.Write(Data.IsLocked);
            if (Data.Token == null)
            {
                responseWriter.Write((byte) 0);
            }
            else
            {
                responseWriter.Write((byte) 1);
                responseWriter.Write(Data.Token);
            }
        }
        // Mode2 and Description come after the detail block whether or not Data was null, so a
        // reader always finds them at the end.
        responseWriter.Write((int) Mode2);
        if (this.Description == null)
        {
            responseWriter.Write((byte) 0);
            return;
        }
        responseWriter.Write((byte) 1);
        responseWriter.Write(Description);
    }

    /// <summary>
    /// Reads one record from the reader's current position and leaves the stream just after its
    /// last field, so records can be read back to back.
    /// </summary>
    public static ExtendedRecord ReadData(System.IO.BinaryReader responseReader)
    {
        var responseObject = new ExtendedRecord();
        responseObject.ReadFields(responseReader);
        return responseObject;
    }

    private void ReadFields(System.IO.BinaryReader responseReader)
    {
        // Any nonzero byte counts as present here, though WriteData only ever writes 1.
        if (responseReader.ReadByte() == 0)
        {
            Data = null;
        }
        else
        {
            // Each read below must mirror the write at the same position in WriteData; reading a
            // field out of order would shift every later value.
            Data = new DetailRecord();
            Data.IsEnabled = responseReader.ReadBoolean();
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Title = null;
            }
            else
            {
                this.Data.Title = responseReader.ReadString();
            }
            Data.Level = responseReader.ReadInt32();
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Summary = null;
            }
            else
            {
                this.Data.Summary = responseReader.ReadString();
            }
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Priority = null;
            }
            else
            {
                this.Data.Priority = responseReader.ReadInt32();
            }
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Remark = null;
            }
            else
            {
                this.Data.Remark = responseReader.ReadString();
            }
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Reason = null;
            }
            else
            {
                this.Data.Reason = responseReader.ReadString();
            }
            Data.Weight = responseReader.ReadInt32();
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Owner = null;
            }
            else
            {
                this.Data.Owner = responseReader.ReadString();
            }
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Group = null;
            }
            else
            {
                this.Data.Group = responseReader.ReadString();
            }
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Tag = null;
            }
            else
            {
                this.Data.Tag = responseReader.ReadString();
            }
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Label = null;
            }
            else
            {
                this.Data.Label = responseReader.ReadString();
            }
            // Any Int32 is accepted and cast to CodePage without checking that it names a defined
            // member.
            Data.Options = (CodePage) responseReader.ReadInt32();
            Data.Width = responseReader.ReadInt32();
            Data.Height = responseReader.ReadInt32();
            Data.Depth = responseReader.ReadInt32();
            Data.Offset = responseReader.ReadInt32();
            Data.Limit = responseReader.ReadInt32();
            Data.Minimum = responseReader.ReadInt32();
            Data.Maximum = responseReader.ReadInt32();
            Data.Step = responseReader.ReadInt32();
            Data.Mode = responseReader.ReadInt32();
            Data.Start = responseReader.ReadInt32();
            Data.End = responseReader.ReadInt32();
            Data.Count = responseReader.ReadInt32();
            Data.IsLocked = responseReader.ReadBoolean();
            if (responseReader.ReadByte() == 0)
            {
                this.Data.Token = null;
            }
            else
            {
                this.Data.Token = responseReader.ReadString();
            }
        }
        // Read even when Data was null, matching WriteData.
        Mode2 = (ResultCode) responseReader.ReadInt32();
        if (responseReader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }
        this.Description = responseReader.ReadString();
    }
}
