/*
 * Holds one report's flags, creation date, priority, title, summary arrays, amounts and a graph of
 * report nodes, and writes all of it to a flat binary stream and reads it back. Serialize writes
 * the scalar fields and arrays in a fixed order, replacing each node reference with an integer id
 * from an ObjectRegistry. It then drains the registry's pending queue to write each referenced
 * node's body at the end. Deserialize builds an empty record, and ReadFrom reads the same order
 * back, turning each id into a ReportNode through an ItemCache before that node's body is read.
 * The two methods share no state, so any change to field order, presence bytes or count markers
 * must be made in both.
 */
using System;



using System.Windows.Forms;


using System.IO;

/// <summary>
/// A report record exposed to its base as a table-style item: the overrides below report Table
/// cardinality, no children, and the enabled flag as content. Fields are internal and are also
/// reachable through Get/Set pairs, which add no checks.
/// </summary>
internal sealed class ReportRecord : ItemBase
{
	internal bool IsEnabled;

	internal bool IsLocked;

	internal bool IsHidden;

	internal bool IsArchived;

	/// <summary>
	/// Only the year, month and day survive a Serialize/Deserialize round trip; any time-of-day
	/// part is dropped when written.
	/// </summary>
	internal DateTime CreatedOn;

	internal bool IsPublished;

	internal int Priority;

	internal string Title;

	/// <summary>
	/// Transactions and Adjustments share the RecordSummary element layout and are written and read
	/// by identical blocks of code.
	/// </summary>
	internal RecordSummary[] Transactions;

	internal RecordSummary[] Adjustments;

	internal AccountSummary[] Tiers;

	internal decimal[] Rates;

	internal decimal[] Weights;

	internal decimal BaseAmount;

	internal decimal DiscountAmount;

	internal decimal TaxAmount;

	internal decimal RoundingAmount;

	/// <summary>
	/// Nodes are not written inline: each entry becomes an integer id, and the node bodies follow
	/// at the very end of the stream.
	/// </summary>
	internal ReportNode[] Nodes;

	internal ItemDetails[] Details;

	/// <summary>
	/// Used by Deserialize, which then fills every field from the stream.
	/// </summary>
	public ReportRecord()
	{
	}

	/// <summary>
	/// Passes mode and description to the base; this class's own fields keep their defaults, which
	/// are false, zero, null and DateTime.MinValue.
	/// </summary>
	public ReportRecord(ResultCode mode, string description) : base(mode, description)
	{
	}

	/// <summary>
	/// Sets the flags, date, priority and title only; arrays and amounts stay null or zero until
	/// their setters run. isPublished comes before isHidden in this parameter list, unlike the
	/// field order, so callers must follow the parameter order.
	/// </summary>
	public ReportRecord(ResultCode mode, string description, bool isEnabled, bool isLocked, bool isPublished, bool isHidden, bool isArchived, DateTime createdOn, int priority, string title) : base(mode, description)
	{
		this.IsEnabled = isEnabled;
		this.IsLocked = isLocked;
		this.IsHidden = isHidden;
		this.IsArchived = isArchived;
		this.CreatedOn = createdOn;
		this.IsPublished = isPublished;
		this.Priority = priority;
		this.Title = title;
	}

	public bool GetIsEnabled()
	{
		return this.IsEnabled;
	}

	public bool GetIsPublished()
	{
		return this.IsPublished;
	}

	public int GetPriority()
	{
		return this.Priority;
	}

	public string GetTitle()
	{
		return this.Title;
	}

	public bool GetIsLocked()
	{
		return this.IsLocked;
	}

	public bool GetIsHidden()
	{
		return this.IsHidden;
	}

	public bool GetIsArchived()
	{
		return this.IsArchived;
	}

	public DateTime GetCreatedOn()
	{
		return this.CreatedOn;
	}

	/// <summary>
	/// Content exposes the boxed IsEnabled flag, not the title or any amount.
	/// </summary>
	public override object Content
	{
		get
		{
			return this.IsEnabled;
		}
	}

	/// <summary>
	/// Always null, even when Nodes or Details hold entries.
	/// </summary>
	public override NodeBase[] Children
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
			return ViewMode2.Table;
		}
	}

	/// <summary>
	/// Getters return the stored array itself, and setters keep the reference they are given, so
	/// later changes to that array show in the record and in what Serialize writes next.
	/// </summary>
	public RecordSummary[] GetTransactions()
	{
		return this.Transactions;
	}

	public void SetTransactions(RecordSummary[] value)
	{
		this.Transactions = value;
	}

	public RecordSummary[] GetAdjustments()
	{
		return this.Adjustments;
	}

	public void SetAdjustments(RecordSummary[] value)
	{
		this.Adjustments = value;
	}

	public AccountSummary[] GetTiers()
	{
		return this.Tiers;
	}

	public void SetTiers(AccountSummary[] value)
	{
		this.Tiers = value;
	}

	public decimal[] GetRates()
	{
		return this.Rates;
	}

	public void SetRates(decimal[] value)
	{
		this.Rates = value;
	}

	public decimal[] GetWeights()
	{
		return this.Weights;
	}

	public void SetWeights(decimal[] value)
	{
		this.Weights = value;
	}

	/// <summary>
	/// The four amounts are stored and written as plain decimals; no relation among them is
	/// computed in this class.
	/// </summary>
	public decimal GetBaseAmount()
	{
		return this.BaseAmount;
	}

	public void SetBaseAmount(decimal value)
	{
		this.BaseAmount = value;
	}

	public decimal GetDiscountAmount()
	{
		return this.DiscountAmount;
	}

	public void SetDiscountAmount(decimal value)
	{
		this.DiscountAmount = value;
	}

	public decimal GetTaxAmount()
	{
		return this.TaxAmount;
	}

	public void SetTaxAmount(decimal value)
	{
		this.TaxAmount = value;
	}

	public decimal GetRoundingAmount()
	{
		return this.RoundingAmount;
	}

	public void SetRoundingAmount(decimal value)
	{
		this.RoundingAmount = value;
	}

	public ReportNode[] GetNodes()
	{
		return this.Nodes;
	}

	public void SetNodes(ReportNode[] value)
	{
		this.Nodes = value;
	}

	public ItemDetails[] GetDetails()
	{
		return this.Details;
	}

	public void SetDetails(ItemDetails[] value)
	{
		this.Details = value;
	}

	/// <summary>
	/// Writes the record in the order ReadFrom reads it. A nullable string or element is preceded
	/// by a presence byte, 0 or 1. An array is preceded by its length, or by -1 when null. A
	/// nullable int is a presence byte followed by the value. Example: a null Title writes byte 0
	/// only, while Title "Q1" writes byte 1 and then the length-prefixed string.
	/// </summary>
	public void Serialize(BinaryWriter writer)
	{
		// The registry is local to this call, so the ids it hands out only have meaning within
		// this one stream.
		ObjectRegistry<ReportNode> registry = new ObjectRegistry<ReportNode>();
		writer.Write(this.IsEnabled);
		writer.Write(this.IsLocked);
		writer.Write(this.IsHidden);
		writer.Write(this.IsArchived);
		// CreatedOn goes out as three 4-byte ints, year then month then day; ReadFrom rebuilds it
		// with the DateTime(year, month, day) constructor.
		writer.Write(this.CreatedOn.Year);
		writer.Write(this.CreatedOn.Month);
		writer.Write(this.CreatedOn.Day);
		writer.Write(this.IsPublished);
		writer.Write(this.Priority);
		if (this.Title == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(this.Title);
		}
		int transactionIndex;
		// -1 marks a null array and 0 an empty one, so the reader can tell them apart; each
		// element then carries its own presence byte.
		if (this.Transactions == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Transactions.Length);
			for (transactionIndex = 0; transactionIndex < this.Transactions.Length; transactionIndex++)
			{
				if (this.Transactions[transactionIndex] == null)
				{
					writer.Write((byte)0);
				}
				else
				{
					writer.Write((byte)1);
					// Element dates, like CreatedOn, lose their time part.
					writer.Write(this.Transactions[transactionIndex].Created.Year);
					writer.Write(this.Transactions[transactionIndex].Created.Month);
					writer.Write(this.Transactions[transactionIndex].Created.Day);
					if (this.Transactions[transactionIndex].Title == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Transactions[transactionIndex].Title);
					}
					if (this.Transactions[transactionIndex].Code == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Transactions[transactionIndex].Code);
					}
					// Three 16-byte decimals, the Approved flag and the Quantity int close each
					// element, in this fixed order.
					writer.Write(this.Transactions[transactionIndex].Balance);
					writer.Write(this.Transactions[transactionIndex].Amount);
					writer.Write(this.Transactions[transactionIndex].Fee);
					writer.Write(this.Transactions[transactionIndex].Approved);
					writer.Write(this.Transactions[transactionIndex].Quantity);
				}
			}
		}
		int adjustmentIndex;
		// Same element layout as Transactions; a change to either block must be mirrored in the
		// other and in ReadFrom.
		if (this.Adjustments == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Adjustments.Length);
			for (adjustmentIndex = 0; adjustmentIndex < this.Adjustments.Length; adjustmentIndex++)
			{
				if (this.Adjustments[adjustmentIndex] == null)
				{
					writer.Write((byte)0);
				}
				else
				{
					writer.Write((byte)1);
					writer.Write(this.Adjustments[adjustmentIndex].Created.Year);
					writer.Write(this.Adjustments[adjustmentIndex].Created.Month);
					writer.Write(this.Adjustments[adjustmentIndex].Created.Day);
					if (this.Adjustments[adjustmentIndex].Title == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Adjustments[adjustmentIndex].Title);
					}
					if (this.Adjustments[adjustmentIndex].Code == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Adjustments[adjustmentIndex].Code);
					}
					writer.Write(this.Adjustments[adjustmentIndex].Balance);
					writer.Write(this.Adjustments[adjustmentIndex].Amount);
					writer.Write(this.Adjustments[adjustmentIndex].Fee);
					writer.Write(this.Adjustments[adjustmentIndex].Approved);
					writer.Write(this.Adjustments[adjustmentIndex].Quantity);
				}
			}
		}
		int tierIndex;
		// Each present tier is written as its Number followed by four decimals.
		if (this.Tiers == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Tiers.Length);
			for (tierIndex = 0; tierIndex < this.Tiers.Length; tierIndex++)
			{
				if (this.Tiers[tierIndex] == null)
				{
					writer.Write((byte)0);
				}
				else
				{
					writer.Write((byte)1);
					writer.Write(this.Tiers[tierIndex].Number);
					writer.Write(this.Tiers[tierIndex].TodayIncome);
					writer.Write(this.Tiers[tierIndex].TodayUsed);
					writer.Write(this.Tiers[tierIndex].MonthIncome);
					writer.Write(this.Tiers[tierIndex].MonthUsed);
				}
			}
		}
		int rateIndex;
		// Decimal arrays get no per-element presence byte because a decimal cannot be null; only
		// the length, or -1, precedes them.
		if (this.Rates == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Rates.Length);
			for (rateIndex = 0; rateIndex < this.Rates.Length; rateIndex++)
			{
				writer.Write(this.Rates[rateIndex]);
			}
		}
		int weightIndex;
		if (this.Weights == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Weights.Length);
			for (weightIndex = 0; weightIndex < this.Weights.Length; weightIndex++)
			{
				writer.Write(this.Weights[weightIndex]);
			}
		}
		writer.Write(this.BaseAmount);
		writer.Write(this.DiscountAmount);
		writer.Write(this.TaxAmount);
		writer.Write(this.RoundingAmount);
		int nodeIndex;
		// Node entries are written as bare ids with no presence byte, so whatever id the registry
		// returns for an entry is exactly what ReadFrom passes to the cache.
		if (this.Nodes == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Nodes.Length);
			for (nodeIndex = 0; nodeIndex < this.Nodes.Length; nodeIndex++)
			{
				// These GetOrAssignId calls, together with the ones below, are the only things fed
				// into the registry, so they determine which node bodies the loop at the end
				// dequeues and writes.
				writer.Write(registry.GetOrAssignId(this.Nodes[nodeIndex]));
			}
		}
		int detailIndex;
		if (this.Details == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Details.Length);
			for (detailIndex = 0; detailIndex < this.Details.Length; detailIndex++)
			{
				if (this.Details[detailIndex] == null)
				{
					writer.Write((byte)0);
				}
				else
				{
					writer.Write((byte)1);
					// A detail's Content node is also written as an id, using the same registry as
					// Nodes, so one id space covers both.
					writer.Write(registry.GetOrAssignId(this.Details[detailIndex].Content));
					writer.Write(this.Details[detailIndex].Number);
					if (this.Details[detailIndex].Label == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Label);
					}
					// Ordinal is a nullable int: byte 1 and then the value, or byte 0 alone.
					if (this.Details[detailIndex].Ordinal.HasValue)
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Ordinal.Value);
					}
					else
					{
						writer.Write((byte)0);
					}
					if (this.Details[detailIndex].Source == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Source);
					}
					if (this.Details[detailIndex].Target == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Target);
					}
					if (this.Details[detailIndex].Note == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Note);
					}
					// Enabled here, and Hidden at the end, are plain bools with no presence byte.
					writer.Write(this.Details[detailIndex].Enabled);
					if (this.Details[detailIndex].Prefix == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Prefix);
					}
					if (this.Details[detailIndex].Suffix == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Suffix);
					}
					if (this.Details[detailIndex].Tag == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Tag);
					}
					if (this.Details[detailIndex].Comment == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(this.Details[detailIndex].Comment);
					}
					writer.Write(this.Details[detailIndex].Hidden);
				}
			}
		}
		// The base fields Mode2 and Description come after all of this class's own fields; the
		// enum is written as its int value.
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
		// Drains the registry. Writing a body can hand out new ids for its parent, children and
		// item contents, which can add more pending nodes, so the loop runs until the queue is
		// empty. ReadFrom reads these bodies by id from 1 upward, so the dequeue order here must
		// match that id order.
		while (!registry.HasNoPending())
		{
			ReportNode node = registry.DequeuePending();
			// The parent is written as a bare id with no presence byte, like the Nodes entries.
			writer.Write(registry.GetOrAssignId(node.ParentNode));
			if (node.ChildNodes == null)
			{
				writer.Write(-1);
			}
			else
			{
				writer.Write(node.ChildNodes.Length);
				for (int childIndex = 0; childIndex < node.ChildNodes.Length; childIndex++)
				{
					writer.Write(registry.GetOrAssignId(node.ChildNodes[childIndex]));
				}
			}
			// ItemArray entries use exactly the same layout as the record's Details.
			if (node.ItemArray == null)
			{
				writer.Write(-1);
			}
			else
			{
				writer.Write(node.ItemArray.Length);
				for (int itemIndex = 0; itemIndex < node.ItemArray.Length; itemIndex++)
				{
					if (node.ItemArray[itemIndex] == null)
					{
						writer.Write((byte)0);
					}
					else
					{
						writer.Write((byte)1);
						writer.Write(registry.GetOrAssignId(node.ItemArray[itemIndex].Content));
						writer.Write(node.ItemArray[itemIndex].Number);
						if (node.ItemArray[itemIndex].Label == null)
						{
							writer.Write((byte)0);
						}
						else
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Label);
						}
						if (node.ItemArray[itemIndex].Ordinal.HasValue)
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Ordinal.Value);
						}
						else
						{
							writer.Write((byte)0);
						}
						if (node.ItemArray[itemIndex].Source == null)
						{
							writer.Write((byte)0);
						}
						else
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Source);
						}
						if (node.ItemArray[itemIndex].Target == null)
						{
							writer.Write((byte)0);
						}
						else
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Target);
						}
						if (node.ItemArray[itemIndex].Note == null)
						{
							writer.Write((byte)0);
						}
						else
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Note);
						}
						writer.Write(node.ItemArray[itemIndex].Enabled);
						if (node.ItemArray[itemIndex].Prefix == null)
						{
							writer.Write((byte)0);
						}
						else
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Prefix);
						}
						if (node.ItemArray[itemIndex].Suffix == null)
						{
							writer.Write((byte)0);
						}
						else
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Suffix);
						}
						if (node.ItemArray[itemIndex].Tag == null)
						{
							writer.Write((byte)0);
						}
						else
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Tag);
						}
						if (node.ItemArray[itemIndex].Comment == null)
						{
							writer.Write((byte)0);
						}
						else
						{
							writer.Write((byte)1);
							writer.Write(node.ItemArray[itemIndex].Comment);
						}
						writer.Write(node.ItemArray[itemIndex].Hidden);
					}
				}
			}
			// The node's scalar fields follow its two arrays: Id, Name, SequenceNo, Title,
			// IsEnabled, Note. This Id is the node's own field and is separate from the registry
			// id that places the body in the stream.
			writer.Write(node.Id);
			if (node.Name == null)
			{
				writer.Write((byte)0);
			}
			else
			{
				writer.Write((byte)1);
				writer.Write(node.Name);
			}
			if (node.SequenceNo.HasValue)
			{
				writer.Write((byte)1);
				writer.Write(node.SequenceNo.Value);
			}
			else
			{
				writer.Write((byte)0);
			}
			if (node.Title == null)
			{
				writer.Write((byte)0);
			}
			else
			{
				writer.Write((byte)1);
				writer.Write(node.Title);
			}
			writer.Write(node.IsEnabled);
			if (node.Note == null)
			{
				writer.Write((byte)0);
			}
			else
			{
				writer.Write((byte)1);
				writer.Write(node.Note);
			}
		}
	}

	/// <summary>
	/// Builds an empty record and fills it from the stream. A stream that ends early surfaces as
	/// the reader's end-of-stream exception, and an invalid date surfaces as IOException.
	/// </summary>
	public static ReportRecord Deserialize(BinaryReader reader)
	{
		ReportRecord record = new ReportRecord();
		record.ReadFrom(reader);
		return record;
	}

	/// <summary>
	/// Reads fields in exactly the order Serialize writes them. Any negative count means null; any
	/// other count allocates an array of that size before its elements are read. A presence byte of
	/// 0 means null for strings and elements, and any other value means present.
	/// </summary>
	private void ReadFrom(BinaryReader reader)
	{
		// The cache turns stream ids into ReportNode objects; nodes referenced here by id receive
		// their own fields only in the loop at the end.
		ItemCache<ReportNode> cache = new ItemCache<ReportNode>();
		this.IsEnabled = reader.ReadBoolean();
		this.IsLocked = reader.ReadBoolean();
		this.IsHidden = reader.ReadBoolean();
		this.IsArchived = reader.ReadBoolean();
		int year = reader.ReadInt32();
		int month = reader.ReadInt32();
		int day = reader.ReadInt32();
		// An impossible date, such as month 13 or 30 February, makes the DateTime constructor
		// throw ArgumentOutOfRangeException, which is rethrown as a plain IOException without the
		// original as inner exception.
		try
		{
			this.CreatedOn = new DateTime(year, month, day);
		}
		catch (ArgumentOutOfRangeException)
		{
			throw new IOException();
		}
		this.IsPublished = reader.ReadBoolean();
		this.Priority = reader.ReadInt32();
		// Any nonzero byte counts as present, so the reader accepts values other than the 1 that
		// the writer emits.
		if (reader.ReadByte() == (byte)0)
		{
			this.Title = null;
		}
		else
		{
			this.Title = reader.ReadString();
		}
		int transactionCount = reader.ReadInt32();
		int transactionIndex;
		int transactionYear;
		int transactionMonth;
		int transactionDay;
		// Any negative count reads as null, not only the -1 that Serialize writes.
		if (transactionCount < 0)
		{
			this.Transactions = null;
		}
		else
		{
			this.Transactions = new RecordSummary[transactionCount];
			for (transactionIndex = 0; transactionIndex < transactionCount; transactionIndex++)
			{
				if (reader.ReadByte() == (byte)0)
				{
					this.Transactions[transactionIndex] = null;
				}
				else
				{
					this.Transactions[transactionIndex] = new RecordSummary();
					transactionYear = reader.ReadInt32();
					transactionMonth = reader.ReadInt32();
					transactionDay = reader.ReadInt32();
					try
					{
						// Each element date is validated the same way as CreatedOn and fails with
						// the same bare IOException.
						this.Transactions[transactionIndex].Created = new DateTime(transactionYear, transactionMonth, transactionDay);
					}
					catch (ArgumentOutOfRangeException)
					{
						throw new IOException();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Transactions[transactionIndex].Title = null;
					}
					else
					{
						this.Transactions[transactionIndex].Title = reader.ReadString();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Transactions[transactionIndex].Code = null;
					}
					else
					{
						this.Transactions[transactionIndex].Code = reader.ReadString();
					}
					// Balance, Amount, Fee, Approved and Quantity follow in the same order
					// Serialize wrote them.
					this.Transactions[transactionIndex].Balance = reader.ReadDecimal();
					this.Transactions[transactionIndex].Amount = reader.ReadDecimal();
					this.Transactions[transactionIndex].Fee = reader.ReadDecimal();
					this.Transactions[transactionIndex].Approved = reader.ReadBoolean();
					this.Transactions[transactionIndex].Quantity = reader.ReadInt32();
				}
			}
		}
		int adjustmentCount = reader.ReadInt32();
		int adjustmentIndex;
		int adjustmentYear;
		int adjustmentMonth;
		int adjustmentDay;
		if (adjustmentCount < 0)
		{
			this.Adjustments = null;
		}
		else
		{
			this.Adjustments = new RecordSummary[adjustmentCount];
			for (adjustmentIndex = 0; adjustmentIndex < adjustmentCount; adjustmentIndex++)
			{
				if (reader.ReadByte() == (byte)0)
				{
					this.Adjustments[adjustmentIndex] = null;
				}
				else
				{
					// Mirrors the Transactions block field for field; both must stay in step with
					// the writer.
					this.Adjustments[adjustmentIndex] = new RecordSummary();
					adjustmentYear = reader.ReadInt32();
					adjustmentMonth = reader.ReadInt32();
					adjustmentDay = reader.ReadInt32();
					try
					{
						this.Adjustments[adjustmentIndex].Created = new DateTime(adjustmentYear, adjustmentMonth, adjustmentDay);
					}
					catch (ArgumentOutOfRangeException)
					{
						throw new IOException();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Adjustments[adjustmentIndex].Title = null;
					}
					else
					{
						this.Adjustments[adjustmentIndex].Title = reader.ReadString();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Adjustments[adjustmentIndex].Code = null;
					}
					else
					{
						this.Adjustments[adjustmentIndex].Code = reader.ReadString();
					}
					this.Adjustments[adjustmentIndex].Balance = reader.ReadDecimal();
					this.Adjustments[adjustmentIndex].Amount = reader.ReadDecimal();
					this.Adjustments[adjustmentIndex].Fee = reader.ReadDecimal();
					this.Adjustments[adjustmentIndex].Approved = reader.ReadBoolean();
					this.Adjustments[adjustmentIndex].Quantity = reader.ReadInt32();
				}
			}
		}
		// Tiers read back as a Number and four decimals per present element.
		int tierCount = reader.ReadInt32();
		int tierIndex;
		if (tierCount < 0)
		{
			this.Tiers = null;
		}
		else
		{
			this.Tiers = new AccountSummary[tierCount];
			for (tierIndex = 0; tierIndex < tierCount; tierIndex++)
			{
				if (reader.ReadByte() == (byte)0)
				{
					this.Tiers[tierIndex] = null;
				}
				else
				{
					this.Tiers[tierIndex] = new AccountSummary();
					this.Tiers[tierIndex].Number = reader.ReadInt32();
					this.Tiers[tierIndex].TodayIncome = reader.ReadDecimal();
					this.Tiers[tierIndex].TodayUsed = reader.ReadDecimal();
					this.Tiers[tierIndex].MonthIncome = reader.ReadDecimal();
					this.Tiers[tierIndex].MonthUsed = reader.ReadDecimal();
				}
			}
		}
		int rateCount = reader.ReadInt32();
		int rateIndex;
		if (rateCount < 0)
		{
			this.Rates = null;
		}
		else
		{
			// No presence bytes here: exactly rateCount decimals follow the count.
			this.Rates = new decimal[rateCount];
			for (rateIndex = 0; rateIndex < rateCount; rateIndex++)
			{
				this.Rates[rateIndex] = reader.ReadDecimal();
			}
		}
		int weightCount = reader.ReadInt32();
		int weightIndex;
		if (weightCount < 0)
		{
			this.Weights = null;
		}
		else
		{
			this.Weights = new decimal[weightCount];
			for (weightIndex = 0; weightIndex < weightCount; weightIndex++)
			{
				this.Weights[weightIndex] = reader.ReadDecimal();
			}
		}
		// The four amounts sit between Weights and Nodes in the stream.
		this.BaseAmount = reader.ReadDecimal();
		this.DiscountAmount = reader.ReadDecimal();
		this.TaxAmount = reader.ReadDecimal();
		this.RoundingAmount = reader.ReadDecimal();
		int nodeCount = reader.ReadInt32();
		int nodeIndex;
		if (nodeCount < 0)
		{
			this.Nodes = null;
		}
		else
		{
			this.Nodes = new ReportNode[nodeCount];
			for (nodeIndex = 0; nodeIndex < nodeCount; nodeIndex++)
			{
				// Each entry is the cache's object for the id read; that node's fields are filled
				// later, when the loop at the end reaches its body.
				this.Nodes[nodeIndex] = cache.GetOrCreate(reader.ReadInt32());
			}
		}
		int detailCount = reader.ReadInt32();
		if (detailCount < 0)
		{
			this.Details = null;
		}
		else
		{
			this.Details = new ItemDetails[detailCount];
			for (int detailIndex = 0; detailIndex < detailCount; detailIndex++)
			{
				if (reader.ReadByte() == (byte)0)
				{
					this.Details[detailIndex] = null;
				}
				else
				{
					this.Details[detailIndex] = new ItemDetails();
					// Content is resolved by id through the same cache as Nodes, so it shares ids
					// with them.
					this.Details[detailIndex].Content = cache.GetOrCreate(reader.ReadInt32());
					this.Details[detailIndex].Number = reader.ReadInt32();
					if (reader.ReadByte() == (byte)0)
					{
						this.Details[detailIndex].Label = null;
					}
					else
					{
						this.Details[detailIndex].Label = reader.ReadString();
					}
					// Ordinal uses the byte-then-value form; the test is written as != 0 but keeps
					// the same rule that 0 means absent.
					if (reader.ReadByte() != (byte)0)
					{
						this.Details[detailIndex].Ordinal = reader.ReadInt32();
					}
					else
					{
						this.Details[detailIndex].Ordinal = null;
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Details[detailIndex].Source = null;
					}
					else
					{
						this.Details[detailIndex].Source = reader.ReadString();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Details[detailIndex].Target = null;
					}
					else
					{
						this.Details[detailIndex].Target = reader.ReadString();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Details[detailIndex].Note = null;
					}
					else
					{
						this.Details[detailIndex].Note = reader.ReadString();
					}
					this.Details[detailIndex].Enabled = reader.ReadBoolean();
					if (reader.ReadByte() == (byte)0)
					{
						this.Details[detailIndex].Prefix = null;
					}
					else
					{
						this.Details[detailIndex].Prefix = reader.ReadString();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Details[detailIndex].Suffix = null;
					}
					else
					{
						this.Details[detailIndex].Suffix = reader.ReadString();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Details[detailIndex].Tag = null;
					}
					else
					{
						this.Details[detailIndex].Tag = reader.ReadString();
					}
					if (reader.ReadByte() == (byte)0)
					{
						this.Details[detailIndex].Comment = null;
					}
					else
					{
						this.Details[detailIndex].Comment = reader.ReadString();
					}
					this.Details[detailIndex].Hidden = reader.ReadBoolean();
				}
			}
		}
		// The int is cast straight back to ResultCode, so a value outside the enum's named members
		// is kept as it is.
		this.Mode2 = (ResultCode)reader.ReadInt32();
		if (reader.ReadByte() == (byte)0)
		{
			this.Description = null;
		}
		else
		{
			this.Description = reader.ReadString();
		}
		// Reads node bodies for ids 1, 2, 3 and onward. The bound is re-read on every pass, so if
		// reading a body raises GetMaxKey, the new ids are handled in this same loop. Example: if
		// Nodes held ids 1 and 2 and node 2 lists child id 3, bodies 1 and 2 are read, the bound
		// becomes 3, and body 3 is read last.
		for (int nodeId = 1; nodeId <= cache.GetMaxKey(); nodeId++)
		{
			ReportNode node = cache.GetOrCreate(nodeId);
			// The parent id comes before the child and item arrays, mirroring the order in
			// Serialize.
			node.ParentNode = cache.GetOrCreate(reader.ReadInt32());
			int childCount = reader.ReadInt32();
			int childIndex;
			if (childCount < 0)
			{
				node.ChildNodes = null;
			}
			else
			{
				node.ChildNodes = new ReportNode[childCount];
				for (childIndex = 0; childIndex < childCount; childIndex++)
				{
					node.ChildNodes[childIndex] = cache.GetOrCreate(reader.ReadInt32());
				}
			}
			// Items use the same layout as Details above, including Content resolved through the
			// cache.
			int itemCount = reader.ReadInt32();
			if (itemCount < 0)
			{
				node.ItemArray = null;
			}
			else
			{
				node.ItemArray = new ItemDetails[itemCount];
				for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
				{
					if (reader.ReadByte() == (byte)0)
					{
						node.ItemArray[itemIndex] = null;
					}
					else
					{
						node.ItemArray[itemIndex] = new ItemDetails();
						node.ItemArray[itemIndex].Content = cache.GetOrCreate(reader.ReadInt32());
						node.ItemArray[itemIndex].Number = reader.ReadInt32();
						if (reader.ReadByte() == (byte)0)
						{
							node.ItemArray[itemIndex].Label = null;
						}
						else
						{
							node.ItemArray[itemIndex].Label = reader.ReadString();
						}
						if (reader.ReadByte() != (byte)0)
						{
							node.ItemArray[itemIndex].Ordinal = reader.ReadInt32();
						}
						else
						{
							node.ItemArray[itemIndex].Ordinal = null;
						}
						if (reader.ReadByte() == (byte)0)
						{
							node.ItemArray[itemIndex].Source = null;
						}
						else
						{
							node.ItemArray[itemIndex].Source = reader.ReadString();
						}
						if (reader.ReadByte() == (byte)0)
						{
							node.ItemArray[itemIndex].Target = null;
						}
						else
						{
							node.ItemArray[itemIndex].Target = reader.ReadString();
						}
						if (reader.ReadByte() == (byte)0)
						{
							node.ItemArray[itemIndex].Note = null;
						}
						else
						{
							node.ItemArray[itemIndex].Note = reader.ReadString();
						}
						node.ItemArray[itemIndex].Enabled = reader.ReadBoolean();
						if (reader.ReadByte() == (byte)0)
						{
							node.ItemArray[itemIndex].Prefix = null;
						}
						else
						{
							node.ItemArray[itemIndex].Prefix = reader.ReadString();
						}
						if (reader.ReadByte() == (byte)0)
						{
							node.ItemArray[itemIndex].Suffix = null;
						}
						else
						{
							node.ItemArray[itemIndex].Suffix = reader.ReadString();
						}
						if (reader.ReadByte() == (byte)0)
						{
							node.ItemArray[itemIndex].Tag = null;
						}
						else
						{
							node.ItemArray[itemIndex].Tag = reader.ReadString();
						}
						if (reader.ReadByte() == (byte)0)
						{
							node.ItemArray[itemIndex].Comment = null;
						}
						else
						{
							node.ItemArray[itemIndex].Comment = reader.ReadString();
						}
						node.ItemArray[itemIndex].Hidden = reader.ReadBoolean();
					}
				}
			}
			// This is the node's stored Id field, read after the arrays. It is not the loop's
			// nodeId, which only decides which body is being read.
			node.Id = reader.ReadInt32();
			if (reader.ReadByte() == (byte)0)
			{
				node.Name = null;
			}
			else
			{
				node.Name = reader.ReadString();
			}
			// SequenceNo is a nullable int: a nonzero byte means a value follows.
			if (reader.ReadByte() != (byte)0)
			{
				node.SequenceNo = reader.ReadInt32();
			}
			else
			{
				node.SequenceNo = null;
			}
			if (reader.ReadByte() == (byte)0)
			{
				node.Title = null;
			}
			else
			{
				node.Title = reader.ReadString();
			}
			// IsEnabled is a bare bool; Note, the last field of each body, ends the node, and the
			// next body starts right after it.
			node.IsEnabled = reader.ReadBoolean();
			if (reader.ReadByte() == (byte)0)
			{
				node.Note = null;
			}
			else
			{
				node.Note = reader.ReadString();
			}
		}
	}
}
