/*
 * Holds a byte array, an optional Account and an optional revision on top of the ItemBase code and
 * text, and converts all of them to a flat binary stream and back. Serialize writes each value
 * strictly by position, with no names or version tag. Deserialize creates an empty instance and
 * has Read consume the same bytes in the same order, so any change to one method must be mirrored
 * in the other. Arrays carry an int32 length, with -1 for null. Optional objects and strings carry
 * a presence byte of 0 or 1, and enums go out as int32 values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using DocumentFormat.OpenXml;

/// <summary>
/// Cardinality and Content expose Data as a single item; the ItemBase code and text travel at the
/// end of the stream as Mode2 and Description.
/// </summary>
internal sealed class VersionedBlob : ItemBase
{
    /// <summary>
    /// Length-prefixed on the stream, so a null array and an empty array stay distinct.
    /// </summary>
    internal byte[] Data;
    internal Account Options;

    /// <summary>
    /// A null revision is written as a single 0 byte.
    /// </summary>
    internal int? Revision;

    public VersionedBlob()
        : base()
    {
    }

    /// <summary>
    /// Arguments go by position: the first two go to the base, then come Data, Options and
    /// Revision.
    /// </summary>
    public VersionedBlob(ResultCode cderColumnIndentReason, string visibleValues, byte[] backColor, Account font, int? borders)
        : base(cderColumnIndentReason, visibleValues)
    {
        this.Data = backColor;
        this.Options = font;
        this.Revision = borders;
    }

    #region Overriden Property
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override object Content
    { get {
        return Data;
    } }
    #endregion

    #region Public property
    public byte[] GetData()
    {
        return Data;
    }

    public Account GetOptions()
    {
        return Options;
    }

    public int? GetRevision()
    {
        return Revision;
    }
    #endregion

    /// <summary>
    /// Suppresses the code-analysis complexity warning that this long, flat method would raise.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1502:AvoidExcessiveComplexity")]
    public void Serialize(BinaryWriter writer)
    {
        // -1 marks a null array; any other value is the count of bytes that follow, so an empty
        // array writes just 0.
        if (this.Data == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Data.Length);
            writer.Write(this.Data, 0, this.Data.Length);
        }

        // A 0 byte means no Account follows, and Read then sets Options to null. A 1 byte means
        // every Account field below follows in this fixed order.
        if (this.Options == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            if (this.Options.ownerId == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.ownerId.Length);
                writer.Write(this.Options.ownerId, 0, this.Options.ownerId.Length);
            }
            writer.Write(this.Options.enabled);
            // Nullable strings get a presence byte, and BinaryWriter then writes each string with
            // its own length prefix.
            if (this.Options.alias == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Options.alias);
            }
            writer.Write(this.Options.id);
            if (this.Options.login == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Options.login);
            }
            if (this.Options.fullName == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Options.fullName);
            }
            // These flags are read back with ReadBoolean, one byte each.
            writer.Write(this.Options.administrator);
            writer.Write(this.Options.grouped);
            writer.Write(this.Options.superUser);
            writer.Write(this.Options.viewReports);
            writer.Write(this.Options.buildReports);
            writer.Write(this.Options.operatorRights);
            writer.Write(this.Options.editRights);
            writer.Write(this.Options.editAll);
            writer.Write(this.Options.listReferences);
            // Enums are cast to int, so each takes four bytes; Read casts them back to the
            // matching enum type.
            writer.Write((int)this.Options.viewMode);
            writer.Write((bool)this.Options.manageParameters);
            writer.Write((int)this.Options.categoryMode);
            writer.Write((bool)this.Options.editRecords);
            writer.Write((int)this.Options.incomeRights);
            writer.Write((int)this.Options.expenseRights);
            writer.Write((int)this.Options.condition);
            // An int32 count comes first, with -1 for null. Each element then has a presence byte
            // and, when present, Index, Start and End as int32 values, so a present element takes
            // 13 bytes and a null one takes 1.
            if (this.Options.slotRanges == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.slotRanges.Length);
                for (int i = 0; i < this.Options.slotRanges.Length; i++)
                {
                    if (this.Options.slotRanges[i] == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write((int)this.Options.slotRanges[i].Index);
                        writer.Write((int)this.Options.slotRanges[i].Start);
                        writer.Write((int)this.Options.slotRanges[i].End);
                    }
                }
            }
            writer.Write((int)this.Options.settingsMode);
            // Uses the same scheme as the ranges: a present element is the byte 1 followed by
            // FieldID and Checked, which are read back as an int32 and a boolean.
            if (this.Options.parts == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.parts.Length);
                for (int i = 0; i < this.Options.parts.Length; i++)
                {
                    if (this.Options.parts[i] == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Options.parts[i].FieldID);
                        writer.Write(this.Options.parts[i].Checked);
                    }
                }
            }
            writer.Write(this.Options.editEntries);
            writer.Write(this.Options.viewEntries);
            writer.Write(this.Options.editGroups);
            writer.Write(this.Options.editProducts);
            writer.Write(this.Options.editContractors);
            writer.Write(this.Options.editClients);
            writer.Write(this.Options.viewClients);
            writer.Write(this.Options.editProjects);
            writer.Write(this.Options.viewProjects);
            writer.Write(this.Options.editProperties);
            writer.Write(this.Options.viewProperties);
            writer.Write(this.Options.editTemplates);
            writer.Write(this.Options.viewTemplates);
            writer.Write(this.Options.editPayments);
            writer.Write(this.Options.viewPayments);
            writer.Write(this.Options.editBudget);
            writer.Write(this.Options.viewBalanceChange);
            writer.Write(this.Options.editExpenditures);
            writer.Write(this.Options.viewExpenditure);
            writer.Write(this.Options.editReceipts);
            writer.Write(this.Options.editRefunds);
            writer.Write(this.Options.editCorrections);
            // Each id list is an int32 count, with -1 for null, followed by that many int32
            // values. Example: {4, 9} takes 12 bytes, an empty array takes 4 bytes of 0, and null
            // takes 4 bytes of -1.
            if (this.Options.allowedGroupIds == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.allowedGroupIds.Length);
                for (int i = 0; i < this.Options.allowedGroupIds.Length; i++)
                {
                    writer.Write((int)this.Options.allowedGroupIds[i]);
                }
            }
            if (this.Options.allowedContractorIds == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.allowedContractorIds.Length);
                for (int i = 0; i < this.Options.allowedContractorIds.Length; i++)
                {
                    writer.Write((int)this.Options.allowedContractorIds[i]);
                }
            }
            if (this.Options.filterPrivilegesGroup == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.filterPrivilegesGroup.Length);
                for (int i = 0; i < this.Options.filterPrivilegesGroup.Length; i++)
                {
                    writer.Write((int)this.Options.filterPrivilegesGroup[i]);
                }
            }
            if (this.Options.filterDistributionGroup == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.filterDistributionGroup.Length);
                for (int i = 0; i < this.Options.filterDistributionGroup.Length; i++)
                {
                    writer.Write((int)this.Options.filterDistributionGroup[i]);
                }
            }
            if (this.Options.allowedIds == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.allowedIds.Length);
                for (int i = 0; i < this.Options.allowedIds.Length; i++)
                {
                    writer.Write((int)this.Options.allowedIds[i]);
                }
            }
            if (this.Options.accessibleIds == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.accessibleIds.Length);
                for (int i = 0; i < this.Options.accessibleIds.Length; i++)
                {
                    writer.Write((int)this.Options.accessibleIds[i]);
                }
            }
        }

        // The presence byte comes first, and the value follows only when present, so a revision of
        // 7 takes five bytes and null takes one.
        if (this.Revision.HasValue)
        {
            writer.Write((byte)1);
            writer.Write(this.Revision.Value);
        }
        else
        {
            writer.Write((byte)0);
        }

        // The base fields close the record. A record with Data, Options, Revision and Description
        // all null takes 4 + 1 + 1 + 4 + 1 = 11 bytes.
        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }
    }

    /// <summary>
    /// Starts from an empty instance, so Read fills every field from the stream, including Mode2
    /// and Description from the base.
    /// </summary>
    public static VersionedBlob Deserialize(BinaryReader reader)
    {
        VersionedBlob condition = new VersionedBlob();

        condition.Read(reader);

        return condition;
    }

    [SuppressMessage("Microsoft.Design", "CA1502:AvoidExcessiveComplexity")]
    private void Read(BinaryReader reader)
    {
        // Any negative length reads back as null, not only -1. If the stream ends early, ReadInt32
        // and the other fixed-size reads throw EndOfStreamException, while ReadBytes just returns
        // a shorter array.
        int backColorLen = reader.ReadInt32();
        if (backColorLen < 0)
        {
            this.Data = null;
        }
        else
        {
            this.Data = new byte[backColorLen];

            this.Data = reader.ReadBytes(backColorLen);
        }

        // Only a 0 byte means absent; any other value is treated as present.
        if (reader.ReadByte() == 0)
        {
            this.Options = null;
        }
        else
        {
            // A fresh Account is filled field by field in exactly the order Serialize wrote them.
            // One value read out of order would shift every later value.
            this.Options = new Account();
            int _uhnLen = reader.ReadInt32();
            if (_uhnLen < 0)
            {
                this.Options.ownerId = null;
            }
            else
            {
                this.Options.ownerId = new byte[_uhnLen];

                this.Options.ownerId = reader.ReadBytes(_uhnLen);
            }
            this.Options.enabled = reader.ReadBoolean();
            if (reader.ReadByte() == 0)
            {
                this.Options.alias = null;
            }
            else
            {
                this.Options.alias = reader.ReadString();
            }
            this.Options.id = reader.ReadInt32();
            if (reader.ReadByte() == 0)
            {
                this.Options.login = null;
            }
            else
            {
                this.Options.login = reader.ReadString();
            }
            if (reader.ReadByte() == 0)
            {
                this.Options.fullName = null;
            }
            else
            {
                this.Options.fullName = reader.ReadString();
            }
            this.Options.administrator = reader.ReadBoolean();
            this.Options.grouped = reader.ReadBoolean();
            this.Options.superUser = reader.ReadBoolean();
            this.Options.viewReports = reader.ReadBoolean();
            this.Options.buildReports = reader.ReadBoolean();
            this.Options.operatorRights = reader.ReadBoolean();
            this.Options.editRights = reader.ReadBoolean();
            this.Options.editAll = reader.ReadBoolean();
            this.Options.listReferences = reader.ReadBoolean();
            // Enum values are cast straight from int32 with no check that they are defined.
            this.Options.viewMode = (ViewMode)reader.ReadInt32();
            this.Options.manageParameters = reader.ReadBoolean();
            this.Options.categoryMode = (ViewMode)reader.ReadInt32();
            this.Options.editRecords = reader.ReadBoolean();
            this.Options.incomeRights = (EditMode2)reader.ReadInt32();
            this.Options.expenseRights = (EditMode2)reader.ReadInt32();
            this.Options.condition = (ViewMode)reader.ReadInt32();
            // As with every nested array here, a negative count gives null and zero gives an empty
            // array.
            int _zhoSize = reader.ReadInt32();
            if (_zhoSize < 0)
            {
                this.Options.slotRanges = null;
            }
            else
            {
                // The array is sized from the stream first. Each slot then becomes null or a new
                // SlotRange, depending on its presence byte.
                this.Options.slotRanges = new SlotRange[_zhoSize];
                for (int i = 0; i < _zhoSize; i++)
                {
                    if (reader.ReadByte() == 0)
                    {
                        this.Options.slotRanges[i] = null;
                    }
                    else
                    {
                        this.Options.slotRanges[i] = new SlotRange();
                        this.Options.slotRanges[i].Index = reader.ReadInt32();
                        this.Options.slotRanges[i].Start = (EditMode2)reader.ReadInt32();
                        this.Options.slotRanges[i].End = (EditMode2)reader.ReadInt32();
                    }
                }
            }
            this.Options.settingsMode = (ViewMode)reader.ReadInt32();
            int _zhrSize = reader.ReadInt32();
            if (_zhrSize < 0)
            {
                this.Options.parts = null;
            }
            else
            {
                this.Options.parts = new FlagRecord[_zhrSize];
                for (int i = 0; i < _zhrSize; i++)
                {
                    if (reader.ReadByte() == 0)
                    {
                        this.Options.parts[i] = null;
                    }
                    else
                    {
                        this.Options.parts[i] = new FlagRecord();
                        this.Options.parts[i].FieldID = reader.ReadInt32();
                        this.Options.parts[i].Checked = reader.ReadBoolean();
                    }
                }
            }
            this.Options.editEntries = reader.ReadBoolean();
            this.Options.viewEntries = reader.ReadBoolean();
            this.Options.editGroups = reader.ReadBoolean();
            this.Options.editProducts = reader.ReadBoolean();
            this.Options.editContractors = reader.ReadBoolean();
            this.Options.editClients = reader.ReadBoolean();
            this.Options.viewClients = reader.ReadBoolean();
            this.Options.editProjects = reader.ReadBoolean();
            this.Options.viewProjects = reader.ReadBoolean();
            this.Options.editProperties = reader.ReadBoolean();
            this.Options.viewProperties = reader.ReadBoolean();
            this.Options.editTemplates = reader.ReadBoolean();
            this.Options.viewTemplates = reader.ReadBoolean();
            this.Options.editPayments = reader.ReadBoolean();
            this.Options.viewPayments = reader.ReadBoolean();
            this.Options.editBudget = reader.ReadBoolean();
            this.Options.viewBalanceChange = reader.ReadBoolean();
            this.Options.editExpenditures = reader.ReadBoolean();
            this.Options.viewExpenditure = reader.ReadBoolean();
            this.Options.editReceipts = reader.ReadBoolean();
            this.Options.editRefunds = reader.ReadBoolean();
            this.Options.editCorrections = reader.ReadBoolean();
            // The six id lists come in the order they were written: allowed groups, allowed
            // contractors, the two filter lists, allowed ids and accessible ids.
            int _zinSize = reader.ReadInt32();
            if (_zinSize < 0)
            {
                this.Options.allowedGroupIds = null;
            }
            else
            {
                this.Options.allowedGroupIds = new int[_zinSize];
                for (int i = 0; i < _zinSize; i++)
                {
                    this.Options.allowedGroupIds[i] = reader.ReadInt32();
                }
            }
            int _zioSize = reader.ReadInt32();
            if (_zioSize < 0)
            {
                this.Options.allowedContractorIds = null;
            }
            else
            {
                this.Options.allowedContractorIds = new int[_zioSize];
                for (int i = 0; i < _zioSize; i++)
                {
                    this.Options.allowedContractorIds[i] = reader.ReadInt32();
                }
            }
            int _zipSize = reader.ReadInt32();
            if (_zipSize < 0)
            {
                this.Options.filterPrivilegesGroup = null;
            }
            else
            {
                this.Options.filterPrivilegesGroup = new int[_zipSize];
                for (int i = 0; i < _zipSize; i++)
                {
                    this.Options.filterPrivilegesGroup[i] = reader.ReadInt32();
                }
            }
            int _ziqSize = reader.ReadInt32();
            if (_ziqSize < 0)
            {
                this.Options.filterDistributionGroup = null;
            }
            else
            {
                this.Options.filterDistributionGroup = new int[_ziqSize];
                for (int i = 0; i < _ziqSize; i++)
                {
                    this.Options.filterDistributionGroup[i] = reader.ReadInt32();
                }
            }
            int _zirSize = reader.ReadInt32();
            if (_zirSize < 0)
            {
                this.Options.allowedIds = null;
            }
            else
            {
                this.Options.allowedIds = new int[_zirSize];
                for (int i = 0; i < _zirSize; i++)
                {
                    this.Options.allowedIds[i] = reader.ReadInt32();
                }
            }
            int _zisSize = reader.ReadInt32();
            if (_zisSize < 0)
            {
                this.Options.accessibleIds = null;
            }
            else
            {
                this.Options.accessibleIds = new int[_zisSize];
                for (int i = 0; i < _zisSize; i++)
                {
                    this.Options.accessibleIds[i] = reader.ReadInt32();
                }
            }
        }

        // After the Account block come Revision, Mode2 and Description, matching the end of
        // Serialize.
        if (reader.ReadByte() == 0)
        {
            this.Revision = null;
        }
        else
        {
            this.Revision = (int?)reader.ReadInt32();
        }
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }
    }
}
