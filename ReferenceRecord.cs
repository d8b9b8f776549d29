/*
 * Serializes an ItemBase result whose content is an ItemSelection. Write emits a presence byte
 * and, when present, SelectedId, which ReadFields reads back as an Int32; then the inherited Mode2
 * as an Int32 and Description behind its own presence byte. Read rebuilds the record with
 * ReadFields in the same order.
 */
using System;
using System.Data.SqlServerCe;

internal sealed class ReferenceRecord : ItemBase
{
    internal ItemSelection Owner;

    public ReferenceRecord()
    {
    }

    public ReferenceRecord(ResultCode responseType, string customDataResponseType, ItemSelection responseData) :
        base(responseType, customDataResponseType)
    {
        Owner = responseData;
    }

    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override object Content
    { get {
        return Owner;
    } }

    public ItemSelection GetOwner()
    {
        return Owner;
    }

    /// <summary>
    /// Example: an Owner with SelectedId 5, Mode2 equal to 0 and no Description give 01, 05 00 00
    /// 00, 00 00 00 00, 00, ten bytes.
    /// </summary>
    public void Write(System.IO.BinaryWriter responseWriter)
    {
        if (Owner == null)
        {
            responseWriter.Write((byte) 0);
        }
        else
        {
            responseWriter.Write((byte) 1);
            responseWriter.Write(Owner.SelectedId);
        }
        responseWriter.Write((int) base.Mode2);
        if (this.Description == null)
        {
            responseWriter.Write((byte) 0);
            return;
        }
        responseWriter.Write((byte) 1);
        responseWriter.Write(Description);
    }

    public static ReferenceRecord Read(System.IO.BinaryReader responseReader)
    {
        var responseObject = new ReferenceRecord();
        responseObject.ReadFields(responseReader);
        return responseObject;
    }

    private void ReadFields(System.IO.BinaryReader responseReader)
    {
        // Any nonzero byte means present; only SelectedId is restored on the new ItemSelection.
        if (responseReader.ReadByte() == 0)
        {
            Owner = null;
        }
        else
        {
            Owner = new ItemSelection();
            Owner.SelectedId = responseReader.ReadInt32();
        }
        Mode2 = (ResultCode) responseReader.ReadInt32();
        if (responseReader.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = responseReader.ReadString();
    }
}
