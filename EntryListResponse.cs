/*
 * Holds an array of AppointmentRecord entries with a result code and description, and exposes them
 * both as table content and as child nodes. It also converts the whole response to and from a
 * binary stream. Serialize writes an entry count, then a presence byte and a fixed field sequence
 * for each entry, then the code and description. Read walks the same sequence and rebuilds the
 * array. Strings, nullable numbers and the optional due date each carry a one-byte marker, and
 * dates are stored as three Int32 parts.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class EntryListResponse : ItemBase
{
    internal AppointmentRecord[] Entries;

    public EntryListResponse()
    {
    }

    public EntryListResponse(ResultCode k, string p, AppointmentRecord[] entries)
    : base(k, p)
    {
        this.Entries = entries;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Table; }
    }

    public override object Content
    {
        get { return this.Entries; }
    }

    /// <summary>
    /// Array covariance lets the AppointmentRecord array be returned as NodeBase nodes. It is the
    /// same array object, so changes made through either view are shared.
    /// </summary>
    public override NodeBase[] Children
    {
        get { return this.Entries; }
    }

    public AppointmentRecord[] GetEntries()
    {
        return this.Entries;
    }

    /// <summary>
    /// A count of -1 stands for a null array, which Read tells apart from an empty array written as
    /// 0.
    /// </summary>
    public void Serialize(BinaryWriter w)
    {
        if (this.Entries == null)
        {
            w.Write(-1);
        }
        else
        {
            w.Write(this.Entries.Length);
            foreach (AppointmentRecord entry in this.Entries)
            {
                // A null slot is kept as a single zero byte so the array length and entry
                // positions survive the round trip.
                if (entry == null)
                {
                    w.Write((byte)0);
                    continue;
                }
                w.Write((byte)1);
                w.Write(entry.Id);
                WriteText(w, entry.Name);
                WriteDate(w, entry.Date);
                w.Write(entry.IsPaid);
                w.Write(entry.Type);
                WriteText(w, entry.Notes);
                WriteText(w, entry.Reference);
                WriteNumber(w, entry.Count);
                WriteText(w, entry.Code);
                if (entry.DueDate.HasValue)
                {
                    w.Write((byte)1);
                    WriteDate(w, entry.DueDate.Value);
                }
                else
                {
                    w.Write((byte)0);
                }
                WriteNumber(w, entry.Number);
                WriteText(w, entry.Comment);
            }
        }
        w.Write((int)this.Mode2);
        WriteText(w, this.Description);
    }

    public static EntryListResponse Deserialize(BinaryReader r)
    {
        EntryListResponse response = new EntryListResponse();
        response.Read(r);
        return response;
    }

    private void Read(BinaryReader r)
    {
        // Any negative count, not only -1, yields a null array.
        int count = r.ReadInt32();
        if (count < 0)
        {
            this.Entries = null;
        }
        else
        {
            // Entries are added in stream order, nulls included, so their indices match the
            // writer's.
            List<AppointmentRecord> entries = new List<AppointmentRecord>();
            for (int i = 0; i < count; i++)
            {
                if (r.ReadByte() == 0)
                {
                    entries.Add(null);
                    continue;
                }
                AppointmentRecord entry = new AppointmentRecord();
                entries.Add(entry);
                entry.Id = r.ReadInt32();
                entry.Name = ReadText(r);
                entry.Date = ReadDate(r);
                entry.IsPaid = r.ReadBoolean();
                entry.Type = r.ReadInt32();
                entry.Notes = ReadText(r);
                entry.Reference = ReadText(r);
                entry.Count = ReadNumber(r);
                entry.Code = ReadText(r);
                if (r.ReadByte() != 0)
                {
                    entry.DueDate = new DateTime?(ReadDate(r));
                }
                else
                {
                    entry.DueDate = null;
                }
                entry.Number = ReadNumber(r);
                entry.Comment = ReadText(r);
            }
            this.Entries = entries.ToArray();
        }
        this.Mode2 = (ResultCode)r.ReadInt32();
        this.Description = ReadText(r);
    }

    private static void WriteText(BinaryWriter w, string text)
    {
        if (text == null)
        {
            w.Write((byte)0);
            return;
        }
        w.Write((byte)1);
        w.Write(text);
    }

    private static string ReadText(BinaryReader r)
    {
        if (r.ReadByte() == 0)
        {
            return null;
        }
        return r.ReadString();
    }

    /// <summary>
    /// Null costs one byte; a value costs five, a marker plus four bytes.
    /// </summary>
    private static void WriteNumber(BinaryWriter w, int? number)
    {
        if (number.HasValue)
        {
            w.Write((byte)1);
            w.Write(number.Value);
            return;
        }
        w.Write((byte)0);
    }

    private static int? ReadNumber(BinaryReader r)
    {
        if (r.ReadByte() != 0)
        {
            return new int?(r.ReadInt32());
        }
        return null;
    }

    /// <summary>
    /// Only year, month and day are written, 12 bytes in all. Time of day and DateTimeKind are
    /// dropped, so a date that is read back has midnight time and unspecified kind.
    /// </summary>
    private static void WriteDate(BinaryWriter w, DateTime date)
    {
        w.Write(date.Year);
        w.Write(date.Month);
        w.Write(date.Day);
    }

    /// <summary>
    /// An out-of-range component, such as month 13, makes the DateTime constructor throw, and this
    /// is rethrown as an IOException so callers see a stream error.
    /// </summary>
    private static DateTime ReadDate(BinaryReader r)
    {
        int year = r.ReadInt32();
        int month = r.ReadInt32();
        int day = r.ReadInt32();
        try
        {
            return new DateTime(year, month, day);
        }
        catch (ArgumentOutOfRangeException)
        {
            throw new IOException();
        }
    }
}
