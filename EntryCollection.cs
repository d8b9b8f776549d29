using System;
using System.IO;

internal sealed class EntryCollection : ItemBase
{
    internal ItemKey[] Entries;
    public EntryCollection()
    {

    }
    public EntryCollection(ItemKey[] e)
    {
        Entries = e;
    }
    public EntryCollection(ResultCode e, string @as) : base(e, @as)
    {

    }
    public override object Content
    {
        get
        {
            return null;
        }
    }
    public override ViewMode2 Cardinality
    {
        get
        {
            return ViewMode2.Single;
        }
    }
    public ItemKey[] GetEntries()
    {
        return Entries;
    }
    /// <summary>
    /// Layout: an int count (-1 for a null array), then one presence byte per slot. A present entry
    /// adds StartIndex and EndIndex as ints, then Title, Subtitle and Caption, each as a flag byte
    /// followed by the string when set. Mode2 as an int and a flagged Description come last.
    /// ReadEntries must read the fields in exactly this order.
    /// </summary>
    public void WriteEntries(BinaryWriter e)
    {
        int i;
        if (Entries == null)
        {
            // -1 marks a null array, so the reader can tell it apart from an empty array, which
            // writes a count of 0.
            e.Write(-1);
        }
        else
        {
            e.Write(Entries.Length);
            for (i = 0; i < Entries.Length; i++)
            {
                if (Entries[i] == null)
                {
                    // A null slot writes only this byte, and no further fields follow for it.
                    e.Write((byte)0);
                }
                else
                {
                    e.Write((byte)1);
                    e.Write(Entries[i].StartIndex);
                    e.Write(Entries[i].EndIndex);
                    if (Entries[i].Title == null)
                    {
                        e.Write((byte)0);
                    }
                    else
                    {
                        e.Write((byte)1);
                        e.Write(Entries[i].Title);
                    }
                    if (Entries[i].Subtitle == null)
                    {
                        e.Write((byte)0);
                    }
                    else
                    {
                        e.Write((byte)1);
                        e.Write(Entries[i].Subtitle);
                    }
                    if (Entries[i].Caption == null)
                    {
                        e.Write((byte)0);
                    }
                    else
                    {
                        e.Write((byte)1);
                        e.Write(Entries[i].Caption);
                    }
                }
            }
        }
        // These trailing fields are written even when Entries is null, so every stream ends with
        // Mode2 and the Description flag.
        e.Write((int)Mode2);
        if (Description == null)
        {
            e.Write((byte)0);
            return;
        }
        e.Write((byte)1);
        e.Write(Description);
    }
    /// <summary>
    /// Fills a new instance from the stream, using the layout that WriteEntries produces.
    /// </summary>
    public static EntryCollection Read(BinaryReader e)
    {
        EntryCollection @as = new EntryCollection();
        @as.ReadEntries(e);
        return @as;
    }
    private void ReadEntries(BinaryReader e)
    {
        int i;
        int num = e.ReadInt32();
        // Any negative count, not only -1, gives a null array. A count of 3 allocates three slots,
        // and each is read as either null or a full entry.
        if (num < 0)
        {
            Entries = null;
        }
        else
        {
            Entries = new ItemKey[num];
            for (i = 0; i < num; i++)
            {
                // A zero flag means the slot was null when written. Any nonzero value is read as a
                // present entry.
                if (e.ReadByte() == 0)
                {
                    Entries[i] = null;
                }
                else
                {
                    Entries[i] = new ItemKey();
                    Entries[i].StartIndex = e.ReadInt32();
                    Entries[i].EndIndex = e.ReadInt32();
                    if (e.ReadByte() == 0)
                    {
                        Entries[i].Title = null;
                    }
                    else
                    {
                        Entries[i].Title = e.ReadString();
                    }
                    if (e.ReadByte() == 0)
                    {
                        Entries[i].Subtitle = null;
                    }
                    else
                    {
                        Entries[i].Subtitle = e.ReadString();
                    }
                    if (e.ReadByte() == 0)
                    {
                        Entries[i].Caption = null;
                    }
                    else
                    {
                        Entries[i].Caption = e.ReadString();
                    }
                }
            }
        }
        // The stored int is cast straight back to ResultCode, so the value round-trips as written.
        Mode2 = (ResultCode)e.ReadInt32();
        if (e.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = e.ReadString();
    }
}
