using System;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

public sealed class RecordSummary
{
    internal DateTime Created;
    internal string Title;
    internal string Code;
    internal decimal Balance;
    internal decimal Amount;
    internal decimal Fee;
    internal bool Approved;
    internal int Quantity;

    public RecordSummary()
    {
    }

    public RecordSummary(DateTime created, string title, string code, decimal amount, decimal fee, int quantity)
    {
        this.Created = created;
        this.Title = title;
        this.Code = code;
        this.Amount = amount;
        this.Fee = fee;
        this.Quantity = quantity;
    }

    public DateTime GetCreated()
    {
        return this.Created;
    }

    public string GetTitle()
    {
        return this.Title;
    }

    public string GetCode()
    {
        return this.Code;
    }

    public decimal GetBalance()
    {
        return this.Balance;
    }

    public void SetBalance(decimal balance)
    {
        this.Balance = balance;
    }

    public decimal GetAmount()
    {
        return this.Amount;
    }

    public decimal GetFee()
    {
        return this.Fee;
    }

    public bool IsApproved()
    {
        return this.Approved;
    }

    public void SetApproved(bool approved)
    {
        this.Approved = approved;
    }

    public int GetQuantity()
    {
        return this.Quantity;
    }
}

internal sealed class BatchPayload : BinaryPayload2
{
    internal bool IsClosed;
    internal BatchEntry[] Entries;

    public BatchPayload()
    {
    }

    public BatchPayload(int payloadId, byte[] payload, BatchEntry[] entries, bool isClosed) : base(payloadId, payload)
    {
        this.Entries = entries;
        this.IsClosed = isClosed;
    }

    public BatchEntry[] GetEntries()
    {
        return this.Entries;
    }

    public bool GetIsClosed()
    {
        return this.IsClosed;
    }

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.IsClosed);
        if (this.Entries == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Entries.Length);
            for (int index = 0; index < this.Entries.Length; index++)
            {
                if (this.Entries[index] == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(this.Entries[index].Date.Year);
                    writer.Write(this.Entries[index].Date.Month);
                    writer.Write(this.Entries[index].Date.Day);
                    if (this.Entries[index].Text1 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text1);
                    }

                    if (this.Entries[index].Text2 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text2);
                    }

                    if (this.Entries[index].Text3 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text3);
                    }

                    if (this.Entries[index].Text4 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text4);
                    }

                    if (this.Entries[index].Text5 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text5);
                    }

                    writer.Write(this.Entries[index].Number1);
                    if (this.Entries[index].Text6 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text6);
                    }

                    writer.Write(this.Entries[index].Number2);
                    writer.Write(this.Entries[index].Flag1);
                    if (this.Entries[index].Text7 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text7);
                    }

                    writer.Write(this.Entries[index].Flag2);
                    writer.Write(this.Entries[index].Number3);
                    writer.Write(this.Entries[index].Number4);
                    writer.Write(this.Entries[index].Date2.Year);
                    writer.Write(this.Entries[index].Date2.Month);
                    writer.Write(this.Entries[index].Date2.Day);
                    if (this.Entries[index].OptionalNumber1.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].OptionalNumber1.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }

                    if (this.Entries[index].Text8 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text8);
                    }

                    writer.Write(this.Entries[index].Amount1);
                    writer.Write(this.Entries[index].Amount2);
                    if (this.Entries[index].Text9 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text9);
                    }

                    if (this.Entries[index].Text10 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text10);
                    }

                    if (this.Entries[index].Text11 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text11);
                    }

                    if (this.Entries[index].OptionalNumber2.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].OptionalNumber2.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }

                    if (this.Entries[index].Text12 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text12);
                    }

                    writer.Write(this.Entries[index].Number5);
                    if (this.Entries[index].Text13 == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Entries[index].Text13);
                    }
                }
            }
        }

        writer.Write(this.revision);
        if (this.payload == null)
        {
            writer.Write(-1);
            return;
        }
        else
        {
            writer.Write(this.payload.Length);
            writer.Write(this.payload, 0, this.payload.Length);
        }
    }

    public static BatchPayload Read(BinaryReader reader)
    {
        BatchPayload result = new BatchPayload();
        result.ReadFrom(reader);
        return result;
    }

    private void ReadFrom(BinaryReader reader)
    {
        int index;
        this.IsClosed = reader.ReadBoolean();
        int count = reader.ReadInt32();
        if (count < 0)
        {
            this.Entries = null;
        }
        else
        {
            this.Entries = new BatchEntry[Math.Min(count, 16)];
            for (index = 0; index < count; index++)
            {
                if (index == this.Entries.Length)
                {
                    Array.Resize(ref this.Entries, (int)Math.Min((long)count, (long)this.Entries.Length * 2));
                }

                if (reader.ReadByte() == 0)
                {
                    this.Entries[index] = null;
                }
                else
                {
                    this.Entries[index] = new BatchEntry();
                    int year = reader.ReadInt32();
                    int month = reader.ReadInt32();
                    int day = reader.ReadInt32();
                    try
                    {
                        this.Entries[index].Date = new DateTime(year, month, day);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        throw new IOException();
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text1 = null;
                    }
                    else
                    {
                        this.Entries[index].Text1 = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text2 = null;
                    }
                    else
                    {
                        this.Entries[index].Text2 = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text3 = null;
                    }
                    else
                    {
                        this.Entries[index].Text3 = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text4 = null;
                    }
                    else
                    {
                        this.Entries[index].Text4 = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text5 = null;
                    }
                    else
                    {
                        this.Entries[index].Text5 = reader.ReadString();
                    }

                    this.Entries[index].Number1 = reader.ReadInt32();
                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text6 = null;
                    }
                    else
                    {
                        this.Entries[index].Text6 = reader.ReadString();
                    }

                    this.Entries[index].Number2 = reader.ReadInt32();
                    this.Entries[index].Flag1 = reader.ReadBoolean();
                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text7 = null;
                    }
                    else
                    {
                        this.Entries[index].Text7 = reader.ReadString();
                    }

                    this.Entries[index].Flag2 = reader.ReadBoolean();
                    this.Entries[index].Number3 = reader.ReadInt32();
                    this.Entries[index].Number4 = reader.ReadInt32();
                    int year2 = reader.ReadInt32();
                    int month2 = reader.ReadInt32();
                    int day2 = reader.ReadInt32();
                    try
                    {
                        this.Entries[index].Date2 = new DateTime(year2, month2, day2);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        throw new IOException();
                    }

                    if (reader.ReadByte() != 0)
                    {
                        this.Entries[index].OptionalNumber1 = new int?(reader.ReadInt32());
                    }
                    else
                    {
                        this.Entries[index].OptionalNumber1 = default(int?);
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text8 = null;
                    }
                    else
                    {
                        this.Entries[index].Text8 = reader.ReadString();
                    }

                    this.Entries[index].Amount1 = reader.ReadDecimal();
                    this.Entries[index].Amount2 = reader.ReadDecimal();
                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text9 = null;
                    }
                    else
                    {
                        this.Entries[index].Text9 = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text10 = null;
                    }
                    else
                    {
                        this.Entries[index].Text10 = reader.ReadString();
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text11 = null;
                    }
                    else
                    {
                        this.Entries[index].Text11 = reader.ReadString();
                    }

                    if (reader.ReadByte() != 0)
                    {
                        this.Entries[index].OptionalNumber2 = new int?(reader.ReadInt32());
                    }
                    else
                    {
                        this.Entries[index].OptionalNumber2 = default(int?);
                    }

                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text12 = null;
                    }
                    else
                    {
                        this.Entries[index].Text12 = reader.ReadString();
                    }

                    this.Entries[index].Number5 = reader.ReadInt32();
                    if (reader.ReadByte() == 0)
                    {
                        this.Entries[index].Text13 = null;
                    }
                    else
                    {
                        this.Entries[index].Text13 = reader.ReadString();
                    }
                }
            }
        }

        this.revision = reader.ReadInt32();
        int payloadLength = reader.ReadInt32();
        if (payloadLength < 0)
        {
            this.payload = null;
            return;
        }
        else
        {
            this.payload = ReadPayloadBytes(reader, payloadLength);
        }
    }

    private static byte[] ReadPayloadBytes(BinaryReader reader, int length)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            byte[] chunk = new byte[Math.Min(length, 81920)];
            int remaining = length;
            while (remaining > 0)
            {
                int read = reader.Read(chunk, 0, Math.Min(remaining, chunk.Length));
                if (read == 0)
                {
                    break;
                }

                buffer.Write(chunk, 0, read);
                remaining -= read;
            }

            return buffer.ToArray();
        }
    }
}

internal sealed class OperationFailure : ResultBase
{
    private ItemDescriptor errorDetail;

    public OperationFailure(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        this.errorDetail = null;
    }

    public OperationFailure(ItemDescriptor errorDetail) : base(DatabaseErrorCode.NoError, null)
    {
        this.errorDetail = errorDetail;
    }

    public OperationFailure(ItemDescriptor errorDetail, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        this.errorDetail = errorDetail;
    }

    public ItemDescriptor GetErrorDetail()
    {
        return this.errorDetail;
    }

    public override object GetData()
    {
        return this.errorDetail;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.CompanyGroupRequestEdit;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.CompanyGroupEdit;
    }
}

internal sealed class StatusFailure : ResultBase
{
    private int statusCode = -1;

    public StatusFailure(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
    }

    public StatusFailure(int statusCode) : base(DatabaseErrorCode.NoError, null)
    {
        this.statusCode = statusCode;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    public override object GetData()
    {
        return null;
    }

    public int GetStatusCode()
    {
        return this.statusCode;
    }
}

internal sealed class AttachmentLink : ItemBase
{
    internal ResponseEnvelope Attachment;
    internal string Label;

    public AttachmentLink()
    {
    }

    public AttachmentLink(ResultCode mode, string description, ResponseEnvelope attachment) : base(mode, description)
    {
        this.Attachment = attachment;
    }

    public AttachmentLink(ResultCode mode, string description, ResponseEnvelope attachment, string label) : base(mode, description)
    {
        this.Attachment = attachment;
        this.Label = label;
    }

    public string GetLabel()
    {
        return this.Label;
    }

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
            return this.Attachment;
        }
    }

    public ResponseEnvelope GetAttachment()
    {
        return this.Attachment;
    }

    public void WriteTo(BinaryWriter writer)
    {
        if (this.Attachment == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
        }

        if (this.Label == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Label);
        }

        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }
    }

    public static AttachmentLink Read(BinaryReader reader)
    {
        AttachmentLink result = new AttachmentLink();
        result.ReadFrom(reader);
        return result;
    }

    private void ReadFrom(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            this.Attachment = null;
        }
        else
        {
            this.Attachment = new ResponseEnvelope();
        }

        if (reader.ReadByte() == 0)
        {
            this.Label = null;
        }
        else
        {
            this.Label = reader.ReadString();
        }

        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }
        else
        {
            this.Description = reader.ReadString();
        }
    }
}

internal sealed class MemoLink : ItemBase
{
    internal EmptyReply Memo;
    internal string Text;

    public MemoLink()
    {
    }

    public MemoLink(ResultCode mode, string description, EmptyReply memo) : base(mode, description)
    {
        this.Memo = memo;
    }

    public MemoLink(ResultCode mode, string description, EmptyReply memo, string text) : base(mode, description)
    {
        this.Memo = memo;
        this.Text = text;
    }

    public string GetText()
    {
        return this.Text;
    }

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
            return this.Memo;
        }
    }

    public EmptyReply GetMemo()
    {
        return this.Memo;
    }

    public void WriteTo(BinaryWriter writer)
    {
        if (this.Memo == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
        }

        if (this.Text == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Text);
        }

        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }
    }

    public static MemoLink Read(BinaryReader reader)
    {
        MemoLink result = new MemoLink();
        result.ReadFrom(reader);
        return result;
    }

    private void ReadFrom(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            this.Memo = null;
        }
        else
        {
            this.Memo = new EmptyReply();
        }

        if (reader.ReadByte() == 0)
        {
            this.Text = null;
        }
        else
        {
            this.Text = reader.ReadString();
        }

        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }
        else
        {
            this.Description = reader.ReadString();
        }
    }
}
