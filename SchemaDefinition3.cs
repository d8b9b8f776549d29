using System;
using System.IO;

/// <summary>
/// Payload with four indexes, three flags, three record arrays and optional limits and labels.
/// WriteTo and ReadFields share one fixed field order, so any change must be made in both.
/// </summary>
internal sealed class SchemaDefinition3 : BinaryPayload2
{
    /// <summary>
    /// -1 is the default for all four indexes when no value is given.
    /// </summary>
    internal int FirstIndex = -1;

    internal int SecondIndex = -1;

    internal int ThirdIndex = -1;

    internal int FourthIndex = -1;

    internal bool IsAdded;

    internal bool IsAnd;

    internal bool IsFor;

    internal AddedRecord[] Items;

    internal PaymentEntry[] Links;

    internal RowCursor[] Tags;

    internal int? FirstLimit = default(int?);

    internal string Title;

    internal int? SecondLimit = default(int?);

    internal string Label;

    public SchemaDefinition3()
    {
    }

    public SchemaDefinition3(int blobId, byte[] payload, AddedRecord[] items, PaymentEntry[] links, RowCursor[] tags, int firstIndex, int secondIndex, int thirdIndex, int fourthIndex, bool isAdded, bool isAnd, bool isFor, int? firstLimit, string title, int? secondLimit, string label) : base(blobId, payload)
    {
        this.Items = items;
        this.Links = links;
        this.Tags = tags;
        this.FirstIndex = firstIndex;
        this.SecondIndex = secondIndex;
        this.ThirdIndex = thirdIndex;
        this.FourthIndex = fourthIndex;
        this.IsAdded = isAdded;
        this.IsAnd = isAnd;
        this.IsFor = isFor;
        this.FirstLimit = firstLimit;
        this.Title = title;
        this.SecondLimit = secondLimit;
        this.Label = label;
    }

    public bool GetIsAnd()
    {
        return this.IsAnd;
    }

    public string GetTitle()
    {
        return this.Title;
    }

    public int? GetSecondLimit()
    {
        return this.SecondLimit;
    }

    public string GetLabel()
    {
        return this.Label;
    }

    public int? GetFirstLimit()
    {
        return this.FirstLimit;
    }

    public AddedRecord[] GetItems()
    {
        return this.Items;
    }

    public PaymentEntry[] GetLinks()
    {
        return this.Links;
    }

    public RowCursor[] GetTags()
    {
        return this.Tags;
    }

    public int GetFirstIndex()
    {
        return this.FirstIndex;
    }

    public int GetSecondIndex()
    {
        return this.SecondIndex;
    }

    public int GetThirdIndex()
    {
        return this.ThirdIndex;
    }

    public int GetFourthIndex()
    {
        return this.FourthIndex;
    }

    public bool GetIsAdded()
    {
        return this.IsAdded;
    }

    public bool GetIsFor()
    {
        return this.IsFor;
    }

    /// <summary>
    /// Order: four Int32 indexes, three booleans, the Items, Links and Tags arrays, FirstLimit,
    /// Title, SecondLimit, Label, then the base id and the payload bytes.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.FirstIndex);
        writer.Write(this.SecondIndex);
        writer.Write(this.ThirdIndex);
        writer.Write(this.FourthIndex);
        writer.Write(this.IsAdded);
        writer.Write(this.IsAnd);
        writer.Write(this.IsFor);
        // An array is written as an Int32 count, or -1 for a null array. Each element is preceded
        // by a presence byte, so null elements survive a round trip.
        if (this.Items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Items.Length);
            for (int i = 0; i < this.Items.Length; i++)
            {
                if (this.Items[i] == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    // Each AddedRecord field is written in declaration order. Optional fields and
                    // strings get a 1 or 0 presence byte first.
                    writer.Write(this.Items[i].rowId);
                    // A date is stored as year, month and day Int32 values, so the time of day and
                    // the Kind are dropped. For example, 2010-03-05 14:00 reads back as 2010-03-05
                    // 00:00.
                    writer.Write(this.Items[i].date.Year);
                    writer.Write(this.Items[i].date.Month);
                    writer.Write(this.Items[i].date.Day);
                    // A nullable int is written as a flag byte followed by the value only when
                    // present. For example, 7 is written as 01 then 07 00 00 00, and null as a
                    // single 00.
                    if (this.Items[i].groupId.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Items[i].groupId.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    writer.Write(this.Items[i].amount);
                    writer.Write(this.Items[i].balance);
                    if (this.Items[i].memo == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Items[i].memo);
                    }
                    if (this.Items[i].category == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Items[i].category);
                    }
                    if (this.Items[i].status == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Items[i].status);
                    }
                    // BinaryWriter writes a boolean as one byte.
                    writer.Write(this.Items[i].isPosted);
                    if (this.Items[i].referenceId.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Items[i].referenceId.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    if (this.Items[i].secondaryId.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Items[i].secondaryId.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    writer.Write(this.Items[i].flags);
                }
            }
        }
        if (this.Links == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Links.Length);
            for (int j = 0; j < this.Links.Length; j++)
            {
                if (this.Links[j] == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(this.Links[j].ParentId);
                    writer.Write(this.Links[j].Id);
                    if (this.Links[j].GroupId.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Links[j].GroupId.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    // Decimals are written as 16 bytes each by BinaryWriter, keeping full scale
                    // and precision.
                    writer.Write(this.Links[j].Amount);
                    writer.Write(this.Links[j].Balance);
                    if (this.Links[j].Memo == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Links[j].Memo);
                    }
                    // As with Items, only the date part is stored.
                    writer.Write(this.Links[j].Date.Year);
                    writer.Write(this.Links[j].Date.Month);
                    writer.Write(this.Links[j].Date.Day);
                    if (this.Links[j].Category == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Links[j].Category);
                    }
                    if (this.Links[j].Status == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Links[j].Status);
                    }
                    writer.Write(this.Links[j].IsPosted);
                    if (this.Links[j].ReferenceId.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Links[j].ReferenceId.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    if (this.Links[j].SecondaryId.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Links[j].SecondaryId.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    writer.Write(this.Links[j].Flags);
                }
            }
        }
        // Tags store only RowIndex per present element.
        if (this.Tags == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Tags.Length);
            for (int k = 0; k < this.Tags.Length; k++)
            {
                if (this.Tags[k] == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(this.Tags[k].RowIndex);
                }
            }
        }
        // The scalar tail uses the same flag-then-value pattern as the record fields.
        if (this.FirstLimit.HasValue)
        {
            writer.Write((byte)1);
            writer.Write(this.FirstLimit.Value);
        }
        else
        {
            writer.Write((byte)0);
        }
        if (this.Title == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Title);
        }
        if (this.SecondLimit.HasValue)
        {
            writer.Write((byte)1);
            writer.Write(this.SecondLimit.Value);
        }
        else
        {
            writer.Write((byte)0);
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
        // The base id is written after every derived field, and the payload last. This matches
        // IndexedBlob3's trailing layout.
        writer.Write(this.revision);
        // A -1 length marks a null payload. A zero length round-trips as an empty array.
        if (this.payload == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(this.payload.Length);
        writer.Write(this.payload, 0, this.payload.Length);
    }

    public static SchemaDefinition3 ReadFrom(BinaryReader reader)
    {
        SchemaDefinition3 result = new SchemaDefinition3();
        result.ReadFields(reader);
        return result;
    }

    private void ReadFields(BinaryReader reader)
    {
        // Reads must follow the WriteTo order exactly. A single misplaced field shifts every later
        // read.
        this.FirstIndex = reader.ReadInt32();
        this.SecondIndex = reader.ReadInt32();
        this.ThirdIndex = reader.ReadInt32();
        this.FourthIndex = reader.ReadInt32();
        this.IsAdded = reader.ReadBoolean();
        this.IsAnd = reader.ReadBoolean();
        this.IsFor = reader.ReadBoolean();
        // Any negative count, not only -1, is read back as a null array.
        int num = reader.ReadInt32();
        if (num < 0)
        {
            this.Items = null;
        }
        else
        {
            // The array is sized straight from the stream count, so a large bogus count allocates
            // before any element is read.
            this.Items = new AddedRecord[num];
            for (int i = 0; i < num; i++)
            {
                if (reader.ReadByte() == 0)
                {
                    this.Items[i] = null;
                }
                else
                {
                    this.Items[i] = new AddedRecord();
                    this.Items[i].rowId = reader.ReadInt32();
                    int year = reader.ReadInt32();
                    int month = reader.ReadInt32();
                    int day = reader.ReadInt32();
                    // A date that does not exist, such as month 13 or 31 February, becomes an
                    // IOException. Callers then see corrupt input as a stream error.
                    try
                    {
                        this.Items[i].date = new DateTime(year, month, day);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        throw new IOException();
                    }
                    // For nullable ints, any non-zero flag byte counts as present. Only 0 means
                    // null.
                    if (reader.ReadByte() != 0)
                    {
                        this.Items[i].groupId = reader.ReadInt32();
                    }
                    else
                    {
                        this.Items[i].groupId = default(int?);
                    }
                    this.Items[i].amount = reader.ReadDecimal();
                    this.Items[i].balance = reader.ReadDecimal();
                    if (reader.ReadByte() == 0)
                    {
                        this.Items[i].memo = null;
                    }
                    else
                    {
                        this.Items[i].memo = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Items[i].category = null;
                    }
                    else
                    {
                        this.Items[i].category = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Items[i].status = null;
                    }
                    else
                    {
                        this.Items[i].status = reader.ReadString();
                    }
                    this.Items[i].isPosted = reader.ReadBoolean();
                    if (reader.ReadByte() != 0)
                    {
                        this.Items[i].referenceId = reader.ReadInt32();
                    }
                    else
                    {
                        this.Items[i].referenceId = default(int?);
                    }
                    if (reader.ReadByte() != 0)
                    {
                        this.Items[i].secondaryId = reader.ReadInt32();
                    }
                    else
                    {
                        this.Items[i].secondaryId = default(int?);
                    }
                    this.Items[i].flags = reader.ReadInt32();
                }
            }
        }
        int num2 = reader.ReadInt32();
        if (num2 < 0)
        {
            this.Links = null;
        }
        else
        {
            this.Links = new PaymentEntry[num2];
            for (int j = 0; j < num2; j++)
            {
                if (reader.ReadByte() == 0)
                {
                    this.Links[j] = null;
                }
                else
                {
                    this.Links[j] = new PaymentEntry();
                    this.Links[j].ParentId = reader.ReadInt32();
                    this.Links[j].Id = reader.ReadInt32();
                    if (reader.ReadByte() != 0)
                    {
                        this.Links[j].GroupId = reader.ReadInt32();
                    }
                    else
                    {
                        this.Links[j].GroupId = default(int?);
                    }
                    this.Links[j].Amount = reader.ReadDecimal();
                    this.Links[j].Balance = reader.ReadDecimal();
                    if (reader.ReadByte() == 0)
                    {
                        this.Links[j].Memo = null;
                    }
                    else
                    {
                        this.Links[j].Memo = reader.ReadString();
                    }
                    // Link dates are rebuilt the same way as Item dates, with the same IOException
                    // on invalid parts.
                    int year2 = reader.ReadInt32();
                    int month2 = reader.ReadInt32();
                    int day2 = reader.ReadInt32();
                    try
                    {
                        this.Links[j].Date = new DateTime(year2, month2, day2);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        throw new IOException();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Links[j].Category = null;
                    }
                    else
                    {
                        this.Links[j].Category = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Links[j].Status = null;
                    }
                    else
                    {
                        this.Links[j].Status = reader.ReadString();
                    }
                    this.Links[j].IsPosted = reader.ReadBoolean();
                    if (reader.ReadByte() != 0)
                    {
                        this.Links[j].ReferenceId = reader.ReadInt32();
                    }
                    else
                    {
                        this.Links[j].ReferenceId = default(int?);
                    }
                    if (reader.ReadByte() != 0)
                    {
                        this.Links[j].SecondaryId = reader.ReadInt32();
                    }
                    else
                    {
                        this.Links[j].SecondaryId = default(int?);
                    }
                    this.Links[j].Flags = reader.ReadInt32();
                }
            }
        }
        int num3 = reader.ReadInt32();
        if (num3 < 0)
        {
            this.Tags = null;
        }
        else
        {
            this.Tags = new RowCursor[num3];
            for (int k = 0; k < num3; k++)
            {
                if (reader.ReadByte() == 0)
                {
                    this.Tags[k] = null;
                }
                else
                {
                    this.Tags[k] = new RowCursor();
                    this.Tags[k].RowIndex = reader.ReadInt32();
                }
            }
        }
        if (reader.ReadByte() != 0)
        {
            this.FirstLimit = reader.ReadInt32();
        }
        else
        {
            this.FirstLimit = default(int?);
        }
        if (reader.ReadByte() == 0)
        {
            this.Title = null;
        }
        else
        {
            this.Title = reader.ReadString();
        }
        if (reader.ReadByte() != 0)
        {
            this.SecondLimit = reader.ReadInt32();
        }
        else
        {
            this.SecondLimit = default(int?);
        }
        if (reader.ReadByte() == 0)
        {
            this.Label = null;
        }
        else
        {
            this.Label = reader.ReadString();
        }
        this.revision = reader.ReadInt32();
        // A negative length restores a null payload. Otherwise exactly that many bytes are
        // requested.
        int num4 = reader.ReadInt32();
        if (num4 < 0)
        {
            this.payload = null;
            return;
        }
        this.payload = new byte[num4];
        this.payload = reader.ReadBytes(num4);
    }
}
