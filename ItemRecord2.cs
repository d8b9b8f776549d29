using System;

/// <summary>
/// Record whose number, version and limit default to -1 when built with the parameterless
/// constructor.
/// </summary>
public class ItemRecord2:NodeBase
{

	internal int number = - 1;

	public int GetNumber()
	{
		return number;
	}

	internal int version = - 1;

	public int GetVersion()
	{
		return version;
	}

	internal System.DateTime timestamp;

	public System.DateTime GetTimestamp()
	{
		return timestamp;
	}

	/// <summary>
	/// The default limit is a non-null -1, not null.
	/// </summary>
	internal System.Nullable<int> limit = new System.Nullable<int>(- 1);

	public System.Nullable<int> GetLimit()
	{
		return limit;
	}

	internal System.String name;

	public System.String GetName()
	{
		return name;
	}

	internal System.Decimal amount;

	public System.Decimal GetAmount()
	{
		return amount;
	}

	internal System.Decimal balance;

	public System.Decimal GetBalance()
	{
		return balance;
	}

	internal System.String label;

	public System.String GetLabel()
	{
		return label;
	}

	internal System.String reference;

	public System.String GetReference()
	{
		return reference;
	}

	internal System.String status;

	public System.String GetStatus()
	{
		return status;
	}

	internal System.Nullable<int> groupId;

	public System.Nullable<int> GetGroupId()
	{
		return groupId;
	}

	internal System.String key;

	public System.String GetKey()
	{
		return key;
	}

	public void SetNumber(int value)
	{
		number = value;
	}
	public ItemRecord2()
	{
	}

	/// <summary>
	/// Copies every argument, including count and kind, which are declared after the constructor.
	/// </summary>
	public ItemRecord2(int number, int version, System.DateTime timestamp, System.Nullable<int> limit, System.String name, System.Decimal amount, System.Decimal balance, System.String label, System.String reference, System.String status, System.Nullable<int> groupId, System.String key, int count, System.String kind)
	{
		this.number = number;
		this.version = version;
		this.timestamp = timestamp;
		this.limit = limit;
		this.name = name;
		this.amount = amount;
		this.balance = balance;
		this.label = label;
		this.reference = reference;
		this.status = status;
		this.groupId = groupId;
		this.key = key;
		this.count = count;
		this.kind = kind;
	}

	internal int count;

	public int GetCount()
	{
		return count;
	}

	internal System.String kind;
	public System.String GetKind()
	{
		return kind;
	}
}
