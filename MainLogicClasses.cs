/*
 * Turns schedule results, resource lists and flagged byte payloads into a flat binary stream and
 * back, using BinaryWriter and BinaryReader. PacketSerializer supplies the shared encodings: a
 * count prefix of -1 for a null array, one presence byte per element, string or optional number,
 * and a date as three Int32 values. ScheduleState, ResourceState and FlagPayload each pair a write
 * method with a static reader that builds an empty instance and fills it through a private method.
 * Each reader must consume the fields in exactly the order its writer emits them, because the
 * stream has no field markers.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class PacketSerializer
{
    /// <summary>
    /// The layout is an Int32 count, or -1 for a null array, then for each element either a 0 byte
    /// for null or a 1 byte followed by whatever writeItem emits. For example, {a, null} becomes 2,
    /// 1, a's fields, 0. Nothing in the stream marks where an element ends, so writeItem must emit
    /// a fixed sequence that the matching ReadArray callback reads back in the same order.
    /// </summary>
    public static void WriteArray<T> ( BinaryWriter writer , T[] items , Action<BinaryWriter , T> writeItem ) where T : class
    {
        if ( items == null )
        {
            // Writing -1 keeps a null array distinct from an empty one, which writes a count of 0.
            writer.Write ( -1 );
            return;
        }

        writer.Write ( items.Length );
        foreach ( T item in items )
        {
            if ( item == null )
            {
                writer.Write ( (byte) 0 );
                continue;
            }

            writer.Write ( (byte) 1 );
            writeItem ( writer , item );
        }
    }

    /// <summary>
    /// Mirrors WriteArray. A negative count yields null and a count of 0 yields an empty array. A
    /// presence byte of 0 gives a null entry without calling readItem, and any other byte value
    /// calls readItem. The list grows one element at a time, so a huge count from corrupt input is
    /// not allocated up front, and BinaryReader throws once the stream runs out.
    /// </summary>
    public static T[] ReadArray<T> ( BinaryReader reader , Func<BinaryReader , T> readItem ) where T : class
    {
        int count = reader.ReadInt32 ();
        if ( count < 0 )
        {
            return null;
        }

        List<T> items = new List<T> ();
        for ( int index = 0 ; index < count ; index++ )
        {
            items.Add ( reader.ReadByte () == 0 ? null : readItem ( reader ) );
        }
        return items.ToArray ();
    }

    /// <summary>
    /// Uses the same -1 or count prefix as WriteArray, but ints cannot be null, so there are no
    /// presence bytes. For example, {7, 9} becomes 2, 7, 9, twelve bytes in all.
    /// </summary>
    public static void WriteIds ( BinaryWriter writer , int[] ids )
    {
        if ( ids == null )
        {
            writer.Write ( -1 );
            return;
        }

        writer.Write ( ids.Length );
        foreach ( int id in ids )
        {
            writer.Write ( id );
        }
    }

    /// <summary>
    /// Reads a count and then that many Int32 values; a negative count gives null.
    /// </summary>
    public static int[] ReadIds ( BinaryReader reader )
    {
        int count = reader.ReadInt32 ();
        if ( count < 0 )
        {
            return null;
        }

        List<int> ids = new List<int> ();
        for ( int index = 0 ; index < count ; index++ )
        {
            ids.Add ( reader.ReadInt32 () );
        }
        return ids.ToArray ();
    }

    /// <summary>
    /// Stores only the year, month and day, so the time of day and the DateTimeKind are lost. A
    /// value read back is midnight with an unspecified kind.
    /// </summary>
    public static void WriteDate ( BinaryWriter writer , DateTime date )
    {
        writer.Write ( date.Year );
        writer.Write ( date.Month );
        writer.Write ( date.Day );
    }

    public static DateTime ReadDate ( BinaryReader reader )
    {
        int year = reader.ReadInt32 ();
        int month = reader.ReadInt32 ();
        int day = reader.ReadInt32 ();
        // The DateTime constructor rejects impossible values such as month 13 or 31 February.
        // Rethrowing as IOException puts them in the same exception family as a stream that ends
        // early, since EndOfStreamException derives from IOException.
        try
        {
            return new DateTime ( year , month , day );
        }
        catch ( ArgumentOutOfRangeException )
        {
            throw new IOException ();
        }
    }

    /// <summary>
    /// A null string is a single 0 byte; otherwise a 1 byte precedes BinaryWriter's length-prefixed
    /// string, so null and empty text stay distinct after a round trip.
    /// </summary>
    public static void WriteText ( BinaryWriter writer , string text )
    {
        if ( text == null )
        {
            writer.Write ( (byte) 0 );
            return;
        }

        writer.Write ( (byte) 1 );
        writer.Write ( text );
    }

    public static string ReadText ( BinaryReader reader )
    {
        // Any non-zero marker byte counts as present.
        if ( reader.ReadByte () == 0 )
        {
            return null;
        }
        return reader.ReadString ();
    }

    /// <summary>
    /// Encodes an int? as a presence byte plus four bytes when it has a value: 5 becomes 1 then 5,
    /// and null becomes just 0.
    /// </summary>
    public static void WriteOptional ( BinaryWriter writer , Nullable<int> value )
    {
        if ( value.HasValue )
        {
            writer.Write ( (byte) 1 );
            writer.Write ( value.Value );
        }
        else
        {
            writer.Write ( (byte) 0 );
        }
    }

    public static Nullable<int> ReadOptional ( BinaryReader reader )
    {
        if ( reader.ReadByte () != 0 )
        {
            return new Nullable<int> ( reader.ReadInt32 () );
        }
        return default ( Nullable<int> );
    }
}

/// <summary>
/// A result item wrapping a ScheduleData. Content returns null rather than the schedule, so the
/// schedule is reached only through GetSchedule or the Schedule field.
/// </summary>
internal sealed class ScheduleState : ItemBase
{
    internal ScheduleData Schedule;

    public ScheduleState ()
    {
    }

    public ScheduleState ( ResultCode code , string description , ScheduleData schedule ) : base ( code , description )
    {
        this.Schedule = schedule;
    }

    public override object Content
    {
        get { return null; }
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public ScheduleData GetSchedule ()
    {
        return this.Schedule;
    }

    /// <summary>
    /// Writes a presence byte for the schedule, then its ten arrays in a fixed order. The result
    /// code and description follow whether or not the schedule is null. ReadFrom consumes this same
    /// sequence, so adding, removing or reordering a field here needs the identical change there.
    /// </summary>
    public void WriteSchedule ( BinaryWriter writer )
    {
        ScheduleData schedule = this.Schedule;
        if ( schedule == null )
        {
            writer.Write ( (byte) 0 );
        }
        else
        {
            writer.Write ( (byte) 1 );
            PacketSerializer.WriteArray ( writer , schedule.secondaryAuditEntries , ( w , item ) =>
            {
                // Enum values go out as their Int32 numbers and are cast back on read.
                w.Write ( (int) item.Kind );
                w.Write ( (int) item.Action );
                w.Write ( item.IsActive );
                w.Write ( item.Value );
            } );
            PacketSerializer.WriteArray ( writer , schedule.sortOptions , ( w , item ) =>
            {
                w.Write ( item.Ascending );
                w.Write ( item.Offset );
                w.Write ( item.Limit );
                w.Write ( item.GroupLevel );
                w.Write ( item.Priority );
                w.Write ( item.Cascade );
                w.Write ( item.Locked );
            } );
            PacketSerializer.WriteArray ( writer , schedule.auditEntries , ( w , item ) =>
            {
                w.Write ( item.Number );
                // Both dates are written even when HasFrom or HasTo is false, which keeps the
                // record layout fixed. An unset date must therefore still hold a valid year, month
                // and day for ReadDate to accept it.
                PacketSerializer.WriteDate ( w , item.FromDate );
                w.Write ( item.HasFrom );
                w.Write ( item.HasTo );
                PacketSerializer.WriteDate ( w , item.ToDate );
                w.Write ( item.IsClosed );
            } );
            PacketSerializer.WriteArray ( writer , schedule.flagItems , ( w , item ) =>
            {
                w.Write ( item.Id );
                w.Write ( (int) item.Kind );
                w.Write ( (int) item.Action );
                w.Write ( item.IsActive );
                w.Write ( item.Value );
            } );
            // AuditRecord contributes no fields, so each element is only its presence byte, and
            // the reader creates a fresh AuditRecord for every 1 byte.
            PacketSerializer.WriteArray ( writer , schedule.auditRecords , ( w , item ) => { } );
            PacketSerializer.WriteArray ( writer , schedule.enabledOptions , ( w , item ) =>
            {
                w.Write ( item.Enabled );
            } );
            PacketSerializer.WriteArray ( writer , schedule.validationRules , ( w , item ) =>
            {
                w.Write ( item.IsReadOnly );
                w.Write ( item.IsRequired );
                w.Write ( item.MinLength );
                w.Write ( item.MaxLength );
            } );
            PacketSerializer.WriteArray ( writer , schedule.valueStamps , ( w , item ) =>
            {
                w.Write ( item.amount );
                PacketSerializer.WriteDate ( w , item.stamp );
                w.Write ( item.flag );
            } );
            PacketSerializer.WriteArray ( writer , schedule.timedIdLists , ( w , item ) =>
            {
                // The nested id list carries its own -1 or count prefix, which comes before the
                // record's other fields.
                PacketSerializer.WriteIds ( w , item.Ids );
                w.Write ( item.Number );
                PacketSerializer.WriteDate ( w , item.FromDate );
                w.Write ( item.HasFrom );
                w.Write ( item.HasTo );
                PacketSerializer.WriteDate ( w , item.ToDate );
                w.Write ( item.IsClosed );
            } );
            PacketSerializer.WriteArray ( writer , schedule.flagTriples , ( w , item ) =>
            {
                w.Write ( item.enabled );
                w.Write ( item.startIndex );
                w.Write ( item.endIndex );
            } );
        }
        // Mode2 holds a ResultCode and is written as an Int32 after the schedule block.
        writer.Write ( (int) this.Mode2 );
        PacketSerializer.WriteText ( writer , this.Description );
    }

    /// <summary>
    /// Builds a default instance and fills it from the stream. If reading throws, the caller
    /// receives no partly filled object.
    /// </summary>
    public static ScheduleState ReadSchedule ( BinaryReader reader )
    {
        ScheduleState state = new ScheduleState ();
        state.ReadFrom ( reader );
        return state;
    }

    private void ReadFrom ( BinaryReader reader )
    {
        // A 0 byte means there is no schedule; any other value starts the ten arrays in the order
        // WriteSchedule produced them.
        if ( reader.ReadByte () == 0 )
        {
            this.Schedule = null;
        }
        else
        {
            ScheduleData schedule = new ScheduleData ();
            this.Schedule = schedule;
            schedule.secondaryAuditEntries = PacketSerializer.ReadArray ( reader , r => new AuditEntry2
            {
                Kind = (EventKind) r.ReadInt32 (),
                Action = (ActionKind2) r.ReadInt32 (),
                IsActive = r.ReadBoolean (),
                Value = r.ReadInt32 ()
            } );
            schedule.sortOptions = PacketSerializer.ReadArray ( reader , r => new SortOptions
            {
                Ascending = r.ReadBoolean (),
                Offset = r.ReadInt32 (),
                Limit = r.ReadInt32 (),
                GroupLevel = r.ReadInt32 (),
                Priority = r.ReadInt32 (),
                Cascade = r.ReadBoolean (),
                Locked = r.ReadBoolean ()
            } );
            schedule.auditEntries = PacketSerializer.ReadArray ( reader , r => new AuditEntry
            {
                Number = r.ReadInt32 (),
                FromDate = PacketSerializer.ReadDate ( r ),
                HasFrom = r.ReadBoolean (),
                HasTo = r.ReadBoolean (),
                ToDate = PacketSerializer.ReadDate ( r ),
                IsClosed = r.ReadBoolean ()
            } );
            schedule.flagItems = PacketSerializer.ReadArray ( reader , r => new FlagItem
            {
                Id = r.ReadInt32 (),
                Kind = (EventKind) r.ReadInt32 (),
                Action = (ActionKind2) r.ReadInt32 (),
                IsActive = r.ReadBoolean (),
                Value = r.ReadInt32 ()
            } );
            schedule.auditRecords = PacketSerializer.ReadArray ( reader , r => new AuditRecord () );
            schedule.enabledOptions = PacketSerializer.ReadArray ( reader , r => new EnabledOption
            {
                Enabled = r.ReadBoolean ()
            } );
            schedule.validationRules = PacketSerializer.ReadArray ( reader , r => new ValidationRule
            {
                IsReadOnly = r.ReadBoolean (),
                IsRequired = r.ReadBoolean (),
                MinLength = r.ReadInt32 (),
                MaxLength = r.ReadInt32 ()
            } );
            schedule.valueStamps = PacketSerializer.ReadArray ( reader , r => new ValueStamp
            {
                amount = r.ReadInt32 (),
                stamp = PacketSerializer.ReadDate ( r ),
                flag = r.ReadBoolean ()
            } );
            schedule.timedIdLists = PacketSerializer.ReadArray ( reader , r => new TimedIdListRecord
            {
                Ids = PacketSerializer.ReadIds ( r ),
                Number = r.ReadInt32 (),
                FromDate = PacketSerializer.ReadDate ( r ),
                HasFrom = r.ReadBoolean (),
                HasTo = r.ReadBoolean (),
                ToDate = PacketSerializer.ReadDate ( r ),
                IsClosed = r.ReadBoolean ()
            } );
            schedule.flagTriples = PacketSerializer.ReadArray ( reader , r => new FlagTriple
            {
                enabled = r.ReadBoolean (),
                startIndex = r.ReadInt32 (),
                endIndex = r.ReadInt32 ()
            } );
        }
        // This is read in both branches to match the writer, which always appends the code and
        // description.
        this.Mode2 = (ResultCode) reader.ReadInt32 ();
        this.Description = PacketSerializer.ReadText ( reader );
    }
}

/// <summary>
/// A BinaryPayload2 carrying one extra boolean, which is serialized ahead of the inherited revision
/// and payload bytes.
/// </summary>
internal sealed class FlagPayload : BinaryPayload2
{
    internal bool IsFlagged;

    public FlagPayload ()
    {
    }

    public FlagPayload ( int code , byte[] data , bool isFlagged ) : base ( code , data )
    {
        this.IsFlagged = isFlagged;
    }

    public bool GetFlagged ()
    {
        return this.IsFlagged;
    }

    /// <summary>
    /// The layout is the flag byte, the revision as Int32, the payload length as Int32 (-1 for
    /// null), then the raw bytes. A zero-length payload writes 0 and no bytes, so it reads back as
    /// an empty array rather than null.
    /// </summary>
    public void Save ( BinaryWriter writer )
    {
        writer.Write ( this.IsFlagged );
        writer.Write ( this.revision );
        if ( this.payload == null )
        {
            writer.Write ( -1 );
            return;
        }
        writer.Write ( this.payload.Length );
        writer.Write ( this.payload , 0 , this.payload.Length );
    }

    public static FlagPayload Load ( BinaryReader reader )
    {
        FlagPayload result = new FlagPayload ();
        result.LoadFrom ( reader );
        return result;
    }

    private void LoadFrom ( BinaryReader reader )
    {
        this.IsFlagged = reader.ReadBoolean ();
        this.revision = reader.ReadInt32 ();
        int length = reader.ReadInt32 ();
        // Any negative length gives null, matching the -1 that Save writes.
        this.payload = length < 0 ? null : ReadPayload ( reader , length );
    }

    /// <summary>
    /// Reads chunks of at most 81920 bytes into a growing MemoryStream, so memory grows with the
    /// bytes actually present rather than with the claimed length. ReadBytes returns an empty chunk
    /// only at end of stream; the loop then stops and returns the bytes gathered so far, which can
    /// be fewer than length. A length of 200000 is read as 81920, 81920, then 36160.
    /// </summary>
    private static byte[] ReadPayload ( BinaryReader reader , int length )
    {
        using ( MemoryStream buffer = new MemoryStream () )
        {
            while ( length > 0 )
            {
                byte[] chunk = reader.ReadBytes ( Math.Min ( length , 81920 ) );
                if ( chunk.Length == 0 )
                {
                    break;
                }
                buffer.Write ( chunk , 0 , chunk.Length );
                length -= chunk.Length;
            }
            return buffer.ToArray ();
        }
    }
}

internal sealed class EmptyBody : NodeBase
{
    public EmptyBody ()
    {
    }
}

/// <summary>
/// A result item wrapping an ItemList. Unlike ScheduleState, its Content exposes the list itself.
/// </summary>
internal sealed class ResourceState : ItemBase
{
    internal ItemList Resources;

    public ResourceState ()
    {
    }

    public ResourceState ( ResultCode code , string description , ItemList resources ) : base ( code , description )
    {
        this.Resources = resources;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.Resources; }
    }

    public ItemList GetResources ()
    {
        return this.Resources;
    }

    /// <summary>
    /// Uses the same framing as WriteSchedule: a presence byte, the items array, then the result
    /// code and description. Each record writes eighteen fields, and ReadFrom must take them in
    /// this same order.
    /// </summary>
    public void Write ( BinaryWriter writer )
    {
        if ( this.Resources == null )
        {
            writer.Write ( (byte) 0 );
        }
        else
        {
            writer.Write ( (byte) 1 );
            PacketSerializer.WriteArray ( writer , this.Resources.Items , ( w , item ) =>
            {
                w.Write ( item.Position );
                w.Write ( item.IsFlagged );
                PacketSerializer.WriteText ( w , item.Title );
                w.Write ( item.IsHidden );
                w.Write ( item.number );
                w.Write ( item.version );
                PacketSerializer.WriteDate ( w , item.timestamp );
                PacketSerializer.WriteOptional ( w , item.limit );
                PacketSerializer.WriteText ( w , item.name );
                // The reader takes these two fields with ReadDecimal, which consumes 16 bytes
                // each.
                w.Write ( item.amount );
                w.Write ( item.balance );
                PacketSerializer.WriteText ( w , item.label );
                PacketSerializer.WriteText ( w , item.reference );
                PacketSerializer.WriteText ( w , item.status );
                PacketSerializer.WriteOptional ( w , item.groupId );
                PacketSerializer.WriteText ( w , item.key );
                w.Write ( item.count );
                PacketSerializer.WriteText ( w , item.kind );
            } );
        }
        writer.Write ( (int) this.Mode2 );
        PacketSerializer.WriteText ( writer , this.Description );
    }

    public static ResourceState Read ( BinaryReader reader )
    {
        ResourceState state = new ResourceState ();
        state.ReadFrom ( reader );
        return state;
    }

    private void ReadFrom ( BinaryReader reader )
    {
        // A 0 byte means there is no list; otherwise the items array follows.
        if ( reader.ReadByte () == 0 )
        {
            this.Resources = null;
        }
        else
        {
            ItemList resources = new ItemList ();
            this.Resources = resources;
            resources.Items = PacketSerializer.ReadArray ( reader , r => new ExtendedRecord2
            {
                Position = r.ReadInt32 (),
                IsFlagged = r.ReadBoolean (),
                Title = PacketSerializer.ReadText ( r ),
                IsHidden = r.ReadBoolean (),
                number = r.ReadInt32 (),
                version = r.ReadInt32 (),
                timestamp = PacketSerializer.ReadDate ( r ),
                limit = PacketSerializer.ReadOptional ( r ),
                name = PacketSerializer.ReadText ( r ),
                amount = r.ReadDecimal (),
                balance = r.ReadDecimal (),
                label = PacketSerializer.ReadText ( r ),
                reference = PacketSerializer.ReadText ( r ),
                status = PacketSerializer.ReadText ( r ),
                groupId = PacketSerializer.ReadOptional ( r ),
                key = PacketSerializer.ReadText ( r ),
                count = r.ReadInt32 (),
                kind = PacketSerializer.ReadText ( r )
            } );
        }
        this.Mode2 = (ResultCode) reader.ReadInt32 ();
        this.Description = PacketSerializer.ReadText ( reader );
    }
}

/// <summary>
/// A plain holder for a count and a PriceEntry array. The count is stored as given and is not
/// derived from the array's length.
/// </summary>
public sealed class ItemBatch
{
    internal int Count;
    internal PriceEntry[] Items;

    public ItemBatch ()
    {
    }

    public ItemBatch ( int count , PriceEntry[] items )
    {
        this.Count = count;
        this.Items = items;
    }

    public int GetCount ()
    {
        return this.Count;
    }

    public PriceEntry[] GetItems ()
    {
        return this.Items;
    }
}

internal sealed class EmptyRequest3 : RequestBase
{
    public EmptyRequest3 ()
    {
    }
}
