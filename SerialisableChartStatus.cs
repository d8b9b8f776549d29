/*
 * Provides two more single-valued item types with hand-written binary serialisation, plus
 * CacheKey, a mutable key whose equality depends on whether it is partial. ByteTripleItem writes
 * three length-prefixed byte arrays, a flag, a size and an enabled flag, and ExtendedRecord4
 * writes a FilterCriteria field by field. Both then write the base Mode2 and description, and each
 * ReadFrom reads in exactly that order into a new instance. CacheKey compares keys by the number
 * of their Listing, their partition and, for full keys, their revision.
 */
using System;
using System.IO;

sealed class ByteTripleItem : ItemBase
{
	internal byte[] Data;
	internal byte[] Extra;
	internal bool Flag;
	internal int Size;
	internal byte[] Tail;
	internal bool Enabled;

	public ByteTripleItem() { }

	/// <summary>
	/// The constructor parameters map in order onto Data, Extra, Flag, Size, Tail and Enabled.
	/// </summary>
	public ByteTripleItem(ResultCode mUID, String description, byte[] by, byte[] @do, bool @if, int @in, byte[] @is, bool on) : base(mUID,description)
	{
		Data = by;
		Extra = @do;
		Flag = @if;
		Size = @in;
		Tail = @is;
		Enabled = on;
	}

	public byte[] GetTail()
	{
		return Tail;
	}

	public bool IsEnabled()
	{
		return Enabled;
	}

	public int GetSize()
	{
		return Size;
	}

	public byte[] GetData()
	{
		return Data;
	}
	public byte[] GetExtra()
	{
		return Extra;
	}

	public bool IsFlagged()
	{
		return Flag;
	}

	/// <summary>
	/// Content exposes only Data; Extra and Tail can be reached only through their getters.
	/// </summary>
	public override object Content
	{
		get { return Data; }
	}

	public override ViewMode2 Cardinality
	{
		get { return ViewMode2.Single; }
	}
	public void WriteTo(BinaryWriter bw)
	{
		// Each array is written as its Int32 length followed by its bytes, with -1 standing for
		// null, so a zero-length array and null stay distinct.
		if (Data == null)
		{
			bw.Write(-1);
		}
		else
		{
			bw.Write(Data.Length);
			bw.Write(Data, 0, Data.Length);
		}
		if (Extra == null)
		{
			bw.Write(-1);
		}
		else
		{
			bw.Write(Extra.Length);
			bw.Write(Extra, 0, Extra.Length);
		}
		bw.Write(Flag);
		bw.Write(Size);
		if (Tail == null)
		{
			bw.Write(-1);
		}
		else
		{
			bw.Write(Tail.Length);
			bw.Write(Tail, 0, Tail.Length);
		}
		bw.Write(Enabled);

		//base
		bw.Write((int)Mode2); //ResultCode Enum
		// The description is preceded by a presence byte because BinaryWriter.Write(string) does
		// not accept null, and readers check this byte before they call ReadString.
		if (Description == null)
		{
			bw.Write((byte)0);
		}
		else
		{
			bw.Write((byte)1);
			bw.Write(Description);
		}
	}

	public static ByteTripleItem ReadFrom(BinaryReader br)
	{
		ByteTripleItem ret = new ByteTripleItem();
		ret.deserialiseA(br);
		return ret;
	}

	private void deserialiseA(BinaryReader br)
	{
		// Fields are read in the order WriteTo wrote them; reordering either method alone
		// misaligns every later field.
		int length = br.ReadInt32();
		if (length < 0)
		{
			Data = null;
		}
		else
		{
			Data = new byte[length];
			Data = br.ReadBytes(length);
		}
		int length2 = br.ReadInt32();
		if (length2 < 0)
		{
			Extra = null;
		}
		else
		{
			Extra = new byte[length2];
			Extra = br.ReadBytes(length2);
		}
		Flag = br.ReadBoolean();
		Size = br.ReadInt32();
		int length3 = br.ReadInt32();
		if (length3 < 0)
		{
			Tail = null;
		}
		else
		{
			Tail = new byte[length3];
			Tail = br.ReadBytes(length3);
		}
		Enabled = br.ReadBoolean();

		//base
		Mode2 = (ResultCode)br.ReadInt32(); //ResultCode Enum
		if (br.ReadByte() == 0)
		{
			Description = null;
		}
		else
		{
			Description = br.ReadString();
		}
	}
}
/// <summary>
/// Equals and GetHashCode read the current key, partition, revision and partial flag, so changing
/// any of them while an instance is stored in a hash-based collection changes its hash.
/// </summary>
public sealed class CacheKey
{
    private Listing key;
    private int partition;
    private int revision;
    private bool partial;
    private string label;
    public CacheKey()
    {

    }
    public Listing GetKey()
    {
        return key;
    }
    public void SetKey(Listing m)
    {
        key = m;
    }
    public int GetPartition()
    {
        return partition;
    }
    public void SetPartition(int i)
    {
        partition = i;
    }
    public int GetRevision()
    {
        return revision;
    }
    public void SetRevision(int i)
    {
        revision = i;
    }
    public bool IsPartial()
    {
        return partial;
    }
    public void SetPartial(bool b)
    {
        partial = b;
    }
    public string GetLabel()
    {
        return label;
    }
    public void SetLabel(string s)
    {
        label = s;
    }

    // overriding System.Object.Equals
    public override bool Equals(object o)
    {
        if (o == null)
            return false;
        CacheKey d = o as CacheKey;
        if (d == null)
            return false;
        // A partial key ignores revision, so partial keys with Listing number 5 and partition 2
        // are equal even when their revisions are 1 and 3. A partial key never equals a full key.
        if (IsPartial())
        {
            if (!d.IsPartial())
                return false;
            if (GetKey().GetNumber() == d.GetKey().GetNumber() && GetPartition() == d.GetPartition())
                return true;
            return false;
        }
        if (d.IsPartial())
            return false;
        // Full keys must also agree on revision.
        if (GetKey().GetNumber() == d.GetKey().GetNumber() && GetPartition() == d.GetPartition() && GetRevision() == d.GetRevision())
            return true;
        return false;
    }

    // overriding System.Object.GetHashCode
    public override int GetHashCode()
    {
        // The partial hash leaves out revision so that partial keys that are equal under Equals
        // share a hash. Int32.GetHashCode returns the value itself, so number 5 and partition 2
        // give 7, and a full key with revision 3 gives 10.
        if (IsPartial())
        {
            return GetKey().GetNumber().GetHashCode() + GetPartition().GetHashCode();
        }
        else
        {
            return GetKey().GetNumber().GetHashCode() + GetPartition().GetHashCode() + GetRevision().GetHashCode();
        }
    }

}

sealed class ExtendedRecord4 : ItemBase
{
	internal FilterCriteria Data;

	public ExtendedRecord4() { }

	public ExtendedRecord4(ResultCode mUID, String description, FilterCriteria c) : base(mUID, description)
	{
		Data = c;
	}

	public override ViewMode2 Cardinality
	{
		get { return ViewMode2.Single; }
	}

	public override object Content
	{
		get { return Data; }
	}

	public FilterCriteria GetData()
	{
		return Data;
	}

    /// <summary>
    /// Writes a presence byte, 0 for null, or 1 followed by the length-prefixed string; readString
    /// reverses this.
    /// </summary>
    private static void writeString(BinaryWriter bw, String s)
    {
        if (s == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            bw.Write(s);
        }
    }

    private static String readString(BinaryReader br)
    {
        if (br.ReadByte() == 0)
        {
            return null;
        }
        return br.ReadString();
    }

    public void WriteTo(BinaryWriter bw)
    {
        if (Data == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            bw.Write(Data.IsActive);
            writeString(bw, Data.Title);
            bw.Write(Data.Priority);
            writeString(bw, Data.Category);
            // The nullable ParentId follows the same pattern: a presence byte, then an Int32 only
            // when it has a value.
            if (Data.ParentId.HasValue)
            {
                bw.Write((byte)1);
                bw.Write(Data.ParentId.Value);
            }
            else
            {
                bw.Write((byte)0);
            }
            writeString(bw, Data.Code);
            writeString(bw, Data.Label);
            writeString(bw, Data.Description);
            writeString(bw, Data.Summary);
            writeString(bw, Data.Notes);
            writeString(bw, Data.Reference);
            writeString(bw, Data.Source);
            writeString(bw, Data.Target);
            writeString(bw, Data.Alias);
            writeString(bw, Data.Remark);
            bw.Write(Data.IsHidden);
        }
        //base
        bw.Write((int)Mode2); //ResultCode Enum
        writeString(bw, Description);
    }
    public static ExtendedRecord4 ReadFrom(BinaryReader br)
    {
        ExtendedRecord4 ret = new ExtendedRecord4();
        ret.deserialiseA(br);
        return ret;
    }

    private void deserialiseA(BinaryReader br)
    {
        // A zero byte means there is no FilterCriteria; otherwise a new one is built and filled in
        // the exact order WriteTo used.
        if (br.ReadByte() == 0)
        {
            Data = null;
        }
        else
        {
            Data = new FilterCriteria();
            Data.IsActive = br.ReadBoolean();
            Data.Title = readString(br);
            Data.Priority = br.ReadInt32();
            Data.Category = readString(br);
            if (br.ReadByte() != 0)
            {
                Data.ParentId = br.ReadInt32();
            }
            else
            {
                Data.ParentId = null;
            }
            Data.Code = readString(br);
            Data.Label = readString(br);
            Data.Description = readString(br);
            Data.Summary = readString(br);
            Data.Notes = readString(br);
            Data.Reference = readString(br);
            Data.Source = readString(br);
            Data.Target = readString(br);
            Data.Alias = readString(br);
            Data.Remark = readString(br);
            Data.IsHidden = br.ReadBoolean();
        }
        //base
        Mode2 = (ResultCode)br.ReadInt32(); //ResultCode Enum
        // Base fields come last in both directions, after the optional FilterCriteria block.
        Description = readString(br);
    }
}
