using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class SingleItemRecord : ItemBase
{
    internal Account record;
    internal byte[] payloadValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public SingleItemRecord()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public SingleItemRecord(ResultCode mode, string description, Account record, byte[] payloadValue) : base(mode, description)
    {
        this.record = record;
        this.payloadValue = payloadValue;
    }

    /// <summary>
    /// Returns the record.
    /// </summary>
    public Account GetRecord()
    {
        return this.record;
    }

    /// <summary>
    /// Returns the payload value.
    /// </summary>
    public byte[] GetPayload()
    {
        return this.payloadValue;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.record; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.record != null);
        if (this.record != null)
        {
            BinaryFieldIO.WriteBytes(writer, this.record.ownerId);
            BinaryFieldIO.WriteBytes(writer, this.record.passwordData);
            writer.Write(this.record.enabled);
            BinaryFieldIO.WriteString(writer, this.record.alias);
            writer.Write(this.record.id);
            BinaryFieldIO.WriteString(writer, this.record.login);
            BinaryFieldIO.WriteString(writer, this.record.fullName);
            writer.Write(this.record.administrator);
            writer.Write(this.record.grouped);
            writer.Write(this.record.superUser);
            writer.Write(this.record.viewReports);
            writer.Write(this.record.buildReports);
            writer.Write(this.record.operatorRights);
            writer.Write(this.record.editRights);
            writer.Write(this.record.editAll);
            writer.Write(this.record.listReferences);
            writer.Write((int)this.record.viewMode);
            writer.Write(this.record.manageParameters);
            writer.Write((int)this.record.categoryMode);
            writer.Write(this.record.editRecords);
            writer.Write((int)this.record.incomeRights);
            writer.Write((int)this.record.expenseRights);
            writer.Write((int)this.record.condition);
            writer.Write(this.record.slotRanges == null ? -1 : this.record.slotRanges.Length);
            if (this.record.slotRanges != null)
            {
                foreach (SlotRange range in this.record.slotRanges)
                {
                    writer.Write((int)range.Start);
                    writer.Write((int)range.End);
                    writer.Write(range.Index);
                }
            }
            writer.Write((int)this.record.settingsMode);
            writer.Write(this.record.parts == null ? -1 : this.record.parts.Length);
            if (this.record.parts != null)
            {
                foreach (FlagRecord part in this.record.parts)
                {
                    writer.Write(part != null);
                    if (part != null)
                    {
                        part.WriteTo(writer);
                    }
                }
            }
            writer.Write(this.record.editEntries);
            writer.Write(this.record.viewEntries);
            writer.Write(this.record.editGroups);
            writer.Write(this.record.editProducts);
            writer.Write(this.record.editContractors);
            writer.Write(this.record.editClients);
            writer.Write(this.record.viewClients);
            writer.Write(this.record.editProjects);
            writer.Write(this.record.viewProjects);
            writer.Write(this.record.editProperties);
            writer.Write(this.record.viewProperties);
            writer.Write(this.record.editTemplates);
            writer.Write(this.record.viewTemplates);
            writer.Write(this.record.editPayments);
            writer.Write(this.record.viewPayments);
            writer.Write(this.record.editBudget);
            writer.Write(this.record.viewBalanceChange);
            writer.Write(this.record.editExpenditures);
            writer.Write(this.record.viewExpenditure);
            writer.Write(this.record.editReceipts);
            writer.Write(this.record.editRefunds);
            writer.Write(this.record.editCorrections);
            BinaryFieldIO.WriteInts(writer, this.record.allowedGroupIds);
            BinaryFieldIO.WriteInts(writer, this.record.allowedContractorIds);
            BinaryFieldIO.WriteInts(writer, this.record.filterPrivilegesGroup);
            BinaryFieldIO.WriteInts(writer, this.record.filterDistributionGroup);
            BinaryFieldIO.WriteInts(writer, this.record.allowedIds);
            BinaryFieldIO.WriteInts(writer, this.record.accessibleIds);
        }
        BinaryFieldIO.WriteBytes(writer, this.payloadValue);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a SingleItemRecord written by WriteTo.
    /// </summary>
    public static SingleItemRecord ReadFrom(BinaryReader reader)
    {
        SingleItemRecord result = new SingleItemRecord();
        if (reader.ReadBoolean())
        {
            Account value = new Account();
            value.ownerId = BinaryFieldIO.ReadBytes(reader);
            value.passwordData = BinaryFieldIO.ReadBytes(reader);
            value.enabled = reader.ReadBoolean();
            value.alias = BinaryFieldIO.ReadString(reader);
            value.id = reader.ReadInt32();
            value.login = BinaryFieldIO.ReadString(reader);
            value.fullName = BinaryFieldIO.ReadString(reader);
            value.administrator = reader.ReadBoolean();
            value.grouped = reader.ReadBoolean();
            value.superUser = reader.ReadBoolean();
            value.viewReports = reader.ReadBoolean();
            value.buildReports = reader.ReadBoolean();
            value.operatorRights = reader.ReadBoolean();
            value.editRights = reader.ReadBoolean();
            value.editAll = reader.ReadBoolean();
            value.listReferences = reader.ReadBoolean();
            value.viewMode = (ViewMode)reader.ReadInt32();
            value.manageParameters = reader.ReadBoolean();
            value.categoryMode = (ViewMode)reader.ReadInt32();
            value.editRecords = reader.ReadBoolean();
            value.incomeRights = (EditMode2)reader.ReadInt32();
            value.expenseRights = (EditMode2)reader.ReadInt32();
            value.condition = (ViewMode)reader.ReadInt32();
            int rangeCount = reader.ReadInt32();
            value.slotRanges = rangeCount < 0 ? null : new SlotRange[rangeCount];
            for (int i = 0; i < rangeCount; i++)
            {
                SlotRange range = new SlotRange();
                range.Start = (EditMode2)reader.ReadInt32();
                range.End = (EditMode2)reader.ReadInt32();
                range.Index = reader.ReadInt32();
                value.slotRanges[i] = range;
            }
            value.settingsMode = (ViewMode)reader.ReadInt32();
            int partCount = reader.ReadInt32();
            value.parts = partCount < 0 ? null : new FlagRecord[partCount];
            for (int i = 0; i < partCount; i++)
            {
                value.parts[i] = reader.ReadBoolean() ? FlagRecord.ReadFrom(reader) : null;
            }
            value.editEntries = reader.ReadBoolean();
            value.viewEntries = reader.ReadBoolean();
            value.editGroups = reader.ReadBoolean();
            value.editProducts = reader.ReadBoolean();
            value.editContractors = reader.ReadBoolean();
            value.editClients = reader.ReadBoolean();
            value.viewClients = reader.ReadBoolean();
            value.editProjects = reader.ReadBoolean();
            value.viewProjects = reader.ReadBoolean();
            value.editProperties = reader.ReadBoolean();
            value.viewProperties = reader.ReadBoolean();
            value.editTemplates = reader.ReadBoolean();
            value.viewTemplates = reader.ReadBoolean();
            value.editPayments = reader.ReadBoolean();
            value.viewPayments = reader.ReadBoolean();
            value.editBudget = reader.ReadBoolean();
            value.viewBalanceChange = reader.ReadBoolean();
            value.editExpenditures = reader.ReadBoolean();
            value.viewExpenditure = reader.ReadBoolean();
            value.editReceipts = reader.ReadBoolean();
            value.editRefunds = reader.ReadBoolean();
            value.editCorrections = reader.ReadBoolean();
            value.allowedGroupIds = BinaryFieldIO.ReadInts(reader);
            value.allowedContractorIds = BinaryFieldIO.ReadInts(reader);
            value.filterPrivilegesGroup = BinaryFieldIO.ReadInts(reader);
            value.filterDistributionGroup = BinaryFieldIO.ReadInts(reader);
            value.allowedIds = BinaryFieldIO.ReadInts(reader);
            value.accessibleIds = BinaryFieldIO.ReadInts(reader);
            result.record = value;
        }
        result.payloadValue = BinaryFieldIO.ReadBytes(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
