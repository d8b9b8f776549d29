using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class SaveRecord : BinaryPayload2
{
    internal ConnectionInfo connectioninfo;
    internal ReportOptions2[] slots;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public SaveRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public SaveRecord(int revision, byte[] payload, ConnectionInfo connectioninfo, ReportOptions2[] slots) : base(revision, payload)
    {
        this.connectioninfo = connectioninfo;
        this.slots = slots;
    }

    /// <summary>
    /// Returns the slots.
    /// </summary>
    public ReportOptions2[] GetSlots()
    {
        return this.slots;
    }

    /// <summary>
    /// Returns the profile: the connection settings the constructor takes.
    /// </summary>
    public ConnectionInfo GetProfile()
    {
        return this.connectioninfo;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.connectioninfo != null);
        if (this.connectioninfo != null)
        {
            this.connectioninfo.WriteTo(writer);
        }
        if (this.slots == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.slots.Length);
            foreach (ReportOptions2 item8 in this.slots)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.Id);
                    writer.Write(item8.Level);
                    writer.Write(item8.IsVisible);
                    writer.Write(item8.IsLocked);
                    writer.Write(item8.IsHidden);
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    BinaryFieldIO.WriteString(writer, item8.Subtitle);
                    BinaryFieldIO.WriteString(writer, item8.Footer);
                    BinaryFieldIO.WriteString(writer, item8.Header);
                    BinaryFieldIO.WriteString(writer, item8.Prefix);
                    BinaryFieldIO.WriteString(writer, item8.Suffix);
                    BinaryFieldIO.WriteString(writer, item8.Category);
                    BinaryFieldIO.WriteString(writer, item8.Group);
                    BinaryFieldIO.WriteString(writer, item8.Format);
                    BinaryFieldIO.WriteString(writer, item8.Unit);
                    BinaryFieldIO.WriteString(writer, item8.Source);
                    BinaryFieldIO.WriteString(writer, item8.Target);
                    BinaryFieldIO.WriteString(writer, item8.Tag);
                    BinaryFieldIO.WriteString(writer, item8.Alias);
                    BinaryFieldIO.WriteString(writer, item8.Pattern);
                    writer.Write(item8.IsSelected);
                    writer.Write(item8.IsDefault);
                    writer.Write(item8.IsExpanded);
                    writer.Write(item8.IsCollapsed);
                    writer.Write(item8.IsReadOnly);
                    writer.Write(item8.IsRequired);
                    writer.Write(item8.IsSearchable);
                    writer.Write(item8.IsSortable);
                    writer.Write(item8.IsExportable);
                    writer.Write(item8.IsPrintable);
                    writer.Write(item8.IsDirty);
                    BinaryFieldIO.WriteString(writer, item8.Note);
                    writer.Write(item8.IsEnabled);
                    BinaryFieldIO.WriteString(writer, item8.Comment);
                    writer.Write(item8.IsFavorite);
                    BinaryFieldIO.WriteString(writer, item8.Color);
                    writer.Write(item8.IsPinned);
                    writer.Write(item8.IsArchived);
                }
            }
        }
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a SaveRecord written by WriteTo.
    /// </summary>
    public static SaveRecord ReadFrom(BinaryReader reader)
    {
        SaveRecord result = new SaveRecord();
        result.connectioninfo = reader.ReadBoolean() ? ConnectionInfo.ReadFrom(reader) : null;
        int count44 = reader.ReadInt32();
        result.slots = count44 < 0 ? null : new ReportOptions2[count44];
        for (int i44 = 0; i44 < count44; i44++)
        {
            if (reader.ReadBoolean())
            {
                ReportOptions2 value = new ReportOptions2();
                value.Id = reader.ReadInt32();
                value.Level = reader.ReadInt32();
                value.IsVisible = reader.ReadBoolean();
                value.IsLocked = reader.ReadBoolean();
                value.IsHidden = reader.ReadBoolean();
                value.Title = BinaryFieldIO.ReadString(reader);
                value.Subtitle = BinaryFieldIO.ReadString(reader);
                value.Footer = BinaryFieldIO.ReadString(reader);
                value.Header = BinaryFieldIO.ReadString(reader);
                value.Prefix = BinaryFieldIO.ReadString(reader);
                value.Suffix = BinaryFieldIO.ReadString(reader);
                value.Category = BinaryFieldIO.ReadString(reader);
                value.Group = BinaryFieldIO.ReadString(reader);
                value.Format = BinaryFieldIO.ReadString(reader);
                value.Unit = BinaryFieldIO.ReadString(reader);
                value.Source = BinaryFieldIO.ReadString(reader);
                value.Target = BinaryFieldIO.ReadString(reader);
                value.Tag = BinaryFieldIO.ReadString(reader);
                value.Alias = BinaryFieldIO.ReadString(reader);
                value.Pattern = BinaryFieldIO.ReadString(reader);
                value.IsSelected = reader.ReadBoolean();
                value.IsDefault = reader.ReadBoolean();
                value.IsExpanded = reader.ReadBoolean();
                value.IsCollapsed = reader.ReadBoolean();
                value.IsReadOnly = reader.ReadBoolean();
                value.IsRequired = reader.ReadBoolean();
                value.IsSearchable = reader.ReadBoolean();
                value.IsSortable = reader.ReadBoolean();
                value.IsExportable = reader.ReadBoolean();
                value.IsPrintable = reader.ReadBoolean();
                value.IsDirty = reader.ReadBoolean();
                value.Note = BinaryFieldIO.ReadString(reader);
                value.IsEnabled = reader.ReadBoolean();
                value.Comment = BinaryFieldIO.ReadString(reader);
                value.IsFavorite = reader.ReadBoolean();
                value.Color = BinaryFieldIO.ReadString(reader);
                value.IsPinned = reader.ReadBoolean();
                value.IsArchived = reader.ReadBoolean();
                result.slots[i44] = value;
            }
            else
            {
                result.slots[i44] = null;
            }
        }
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
