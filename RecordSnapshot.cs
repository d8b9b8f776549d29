/*
 * Holds a table-shaped result and converts it to and from a compact binary form using BinaryWriter
 * and BinaryReader. The result is made of a header, several record arrays, scalar totals and two
 * graphs of CategoryNode3 and ReportNode objects. WriteTo writes each field in a fixed order.
 * Nullable values sit behind a 0/1 presence byte, and a null array is written as a count of -1.
 * Graph nodes are never written inline: each reference becomes an integer id from a per-call
 * registry, and every node body is appended after the ordinary fields. ReadFrom makes an empty
 * instance, and ReadFields consumes the same sequence. It turns ids into node instances through
 * per-call caches, then fills those instances from the trailing bodies, so the two methods must
 * change together.
 */
using System;
using System.IO;

/// <summary>
/// Extends ItemBase with the mode and description given to the base constructor. The fields are
/// internal so WriteTo and ReadFields can assign them directly. The Get methods return the stored
/// references as they are, so a caller that changes a returned array changes this snapshot's data.
/// </summary>
public sealed class RecordSnapshot : ItemBase
{
	internal DocumentHeader Header;
	internal string Title;
	internal DetailRow Profile;
	/// <summary>
	/// Starts true, so an instance made with the parameterless constructor reports active until
	/// ReadFields replaces this with the stored value.
	/// </summary>
	internal bool IsActive = true;
	/// <summary>
	/// Besides GetLines, this array is also what the Content property returns.
	/// </summary>
	internal ExtendedRecord2[] Lines;
	internal ItemRecord2[] Summaries;
	internal TableDefinition3[] Details;
	/// <summary>
	/// Entries are graph nodes and are serialized only as registry ids; their bodies are written
	/// once each at the end of WriteTo.
	/// </summary>
	internal CategoryNode3[] Links;
	internal RangeKey[] Pairs;
	internal decimal Total;
	internal int Code;
	internal string Label;
	internal AmountRecord[] Amounts;
	/// <summary>
	/// Entries are report graph nodes, serialized as ids like Links but through the separate report
	/// registry.
	/// </summary>
	internal ReportNode[] Groups;
	internal ItemDetails[] Bindings;
	internal CodedLabel[] Markers;

	/// <summary>
	/// Leaves every field at its default: IsActive is true and everything else is null or zero.
	/// ReadFrom relies on this constructor before ReadFields fills the instance.
	/// </summary>
	public RecordSnapshot()
	{
	}

	/// <summary>
	/// Stores each argument as given, with no copying or checking. Mode and description go to
	/// ItemBase and are later written as Mode2 and Description, after all of this class's own
	/// fields.
	/// </summary>
	public RecordSnapshot(ResultCode mode, string description, bool isActive, string title, DocumentHeader header, ExtendedRecord2[] lines, ItemRecord2[] summaries, TableDefinition3[] details, CategoryNode3[] links, RangeKey[] pairs, decimal total, DetailRow profile, int code, string label, AmountRecord[] amounts, ReportNode[] groups, ItemDetails[] bindings, CodedLabel[] markers) : base(mode, description)
	{
		IsActive = isActive;
		Title = title;
		Header = header;
		Lines = lines;
		Summaries = summaries;
		Details = details;
		Links = links;
		Pairs = pairs;
		Total = total;
		Profile = profile;
		Code = code;
		Label = label;
		Amounts = amounts;
		Groups = groups;
		Bindings = bindings;
		Markers = markers;
	}

	public bool GetActive()
	{
		return IsActive;
	}

	public string GetTitle()
	{
		return Title;
	}

	public DetailRow GetProfile()
	{
		return Profile;
	}

	public DocumentHeader GetHeader()
	{
		return Header;
	}

	public ExtendedRecord2[] GetLines()
	{
		return Lines;
	}

	public ItemRecord2[] GetSummaries()
	{
		return Summaries;
	}

	public TableDefinition3[] GetDetails()
	{
		return Details;
	}

	public CategoryNode3[] GetLinks()
	{
		return Links;
	}

	/// <summary>
	/// Exposes Lines as the item's content, so code working through the base type sees the same
	/// array that GetLines returns.
	/// </summary>
	public override object Content
	{
		get { return Lines; }
	}

	public RangeKey[] GetPairs()
	{
		return Pairs;
	}

	/// <summary>
	/// Always reports a table view, whatever the arrays contain.
	/// </summary>
	public override ViewMode2 Cardinality
	{
		get { return ViewMode2.Table; }
	}

	public decimal GetTotal()
	{
		return Total;
	}

	public int GetCode()
	{
		return Code;
	}

	public string GetLabel()
	{
		return Label;
	}

	public AmountRecord[] GetAmounts()
	{
		return Amounts;
	}

	public ReportNode[] GetGroups()
	{
		return Groups;
	}

	public ItemDetails[] GetBindings()
	{
		return Bindings;
	}

	public CodedLabel[] GetMarkers()
	{
		return Markers;
	}

	/// <summary>
	/// Writes in this order: Header, Lines, Summaries, Details, Links, Pairs, Total, IsActive,
	/// Title, Profile, Code and Label. Then come Amounts, Groups, Bindings, Markers, Mode2 and
	/// Description. Last come the category node bodies and then the report node bodies. ReadFields
	/// reads exactly this order, so a field added or moved on one side must be matched on the
	/// other.
	/// </summary>
	public void WriteTo(BinaryWriter writer)
	{
		// One registry per node type, both local to this call. Every reference to a node is
		// written as the id the registry hands out, and each node given an id is later written
		// once from the registry's pending queue. A node shared by several arrays therefore
		// appears in the stream only once, and ids mean nothing outside this one stream.
		ObjectRegistry<CategoryNode3> categoryRegistry = new ObjectRegistry<CategoryNode3>();
		ObjectRegistry<ReportNode> reportRegistry = new ObjectRegistry<ReportNode>();

		// Nullable objects and strings get a presence byte: 1 followed by the content, or a lone
		// 0. BinaryWriter prefixes each string with its length, so no terminator is needed.
		if (Header == null)
			writer.Write((byte)0);
		else
		{
			writer.Write((byte)1);
			writer.Write(Header.isLocked);
			if (Header.name == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(Header.name);
			}
			writer.Write(Header.id);
			if (Header.title == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(Header.title);
			}
			// Only year, month and day are stored, as three int32 values, so any time-of-day part
			// of the date is dropped on a round trip.
			writer.Write(Header.date.Year);
			writer.Write(Header.date.Month);
			writer.Write(Header.date.Day);
			writer.Write(Header.isClosed);
			writer.Write(Header.payDirection);
			if (Header.note == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(Header.note);
			}
			// Nullable ints use the same presence byte, but here the HasValue test comes first, so
			// the branch that writes 1 appears above the one that writes 0.
			if (Header.parentId.HasValue)
			{
				writer.Write((byte)1);
				writer.Write(Header.parentId.Value);
			}
			else
				writer.Write((byte)0);
			if (Header.ownerId.HasValue)
			{
				writer.Write((byte)1);
				writer.Write(Header.ownerId.Value);
			}
			else
				writer.Write((byte)0);
		}
		int lineIndex;
		// A null array is written as -1 with no elements, and ReadFields turns it back into null.
		// An empty array writes 0 and reads back empty, so null and empty stay distinct.
		if (Lines == null)
			writer.Write((int)-1);
		else
		{
			writer.Write(Lines.Length);
			for (lineIndex = 0; lineIndex < Lines.Length; lineIndex++)
			{
				// Each element carries its own presence byte, so null entries inside a non-null
				// array survive the round trip.
				if (Lines[lineIndex] == null)
					writer.Write((byte)0);
				else
				{
					writer.Write((byte)1);
					// Position, IsFlagged, Title and IsHidden come first. From number onward the
					// layout matches a Summaries element field for field.
					writer.Write(Lines[lineIndex].Position);
					writer.Write(Lines[lineIndex].IsFlagged);
					if (Lines[lineIndex].Title == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].Title);
					}
					writer.Write(Lines[lineIndex].IsHidden);
					writer.Write(Lines[lineIndex].number);
					writer.Write(Lines[lineIndex].version);
					writer.Write(Lines[lineIndex].timestamp.Year);
					writer.Write(Lines[lineIndex].timestamp.Month);
					writer.Write(Lines[lineIndex].timestamp.Day);
					if (Lines[lineIndex].limit.HasValue)
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].limit.Value);
					}
					else
						writer.Write((byte)0);
					if (Lines[lineIndex].name == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].name);
					}
					// BinaryWriter writes a decimal as 16 bytes, which ReadDecimal reads back
					// exactly.
					writer.Write(Lines[lineIndex].amount);
					writer.Write(Lines[lineIndex].balance);
					if (Lines[lineIndex].label == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].label);
					}
					if (Lines[lineIndex].reference == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].reference);
					}
					if (Lines[lineIndex].status == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].status);
					}
					if (Lines[lineIndex].groupId.HasValue)
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].groupId.Value);
					}
					else
						writer.Write((byte)0);
					if (Lines[lineIndex].key == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].key);
					}
					writer.Write(Lines[lineIndex].count);
					if (Lines[lineIndex].kind == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Lines[lineIndex].kind);
					}
				}
			}
		}
		int summaryIndex;
		if (Summaries == null)
			writer.Write((int)-1);
		else
		{
			writer.Write(Summaries.Length);
			for (summaryIndex = 0; summaryIndex < Summaries.Length; summaryIndex++)
			{
				if (Summaries[summaryIndex] == null)
					writer.Write((byte)0);
				else
				{
					writer.Write((byte)1);
					writer.Write(Summaries[summaryIndex].number);
					writer.Write(Summaries[summaryIndex].version);
					writer.Write(Summaries[summaryIndex].timestamp.Year);
					writer.Write(Summaries[summaryIndex].timestamp.Month);
					writer.Write(Summaries[summaryIndex].timestamp.Day);
					if (Summaries[summaryIndex].limit.HasValue)
					{
						writer.Write((byte)1);
						writer.Write(Summaries[summaryIndex].limit.Value);
					}
					else
						writer.Write((byte)0);
					if (Summaries[summaryIndex].name == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Summaries[summaryIndex].name);
					}
					writer.Write(Summaries[summaryIndex].amount);
					writer.Write(Summaries[summaryIndex].balance);
					if (Summaries[summaryIndex].label == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Summaries[summaryIndex].label);
					}
					if (Summaries[summaryIndex].reference == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Summaries[summaryIndex].reference);
					}
					if (Summaries[summaryIndex].status == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Summaries[summaryIndex].status);
					}
					if (Summaries[summaryIndex].groupId.HasValue)
					{
						writer.Write((byte)1);
						writer.Write(Summaries[summaryIndex].groupId.Value);
					}
					else
						writer.Write((byte)0);
					if (Summaries[summaryIndex].key == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Summaries[summaryIndex].key);
					}
					writer.Write(Summaries[summaryIndex].count);
					if (Summaries[summaryIndex].kind == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Summaries[summaryIndex].kind);
					}
				}
			}
		}
		int detailIndex;
		if (Details == null)
			writer.Write((int)-1);
		else
		{
			writer.Write(Details.Length);
			for (detailIndex = 0; detailIndex < Details.Length; detailIndex++)
			{
				if (Details[detailIndex] == null)
					writer.Write((byte)0);
				else
				{
					writer.Write((byte)1);
					// Only the column node's registry id goes here. Its body is written later by
					// the category loop at the end, together with any other node first reached
					// through it.
					writer.Write(categoryRegistry.GetOrAssignId(Details[detailIndex].columns));
					writer.Write(Details[detailIndex].id);
					if (Details[detailIndex].name == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].name);
					}
					if (Details[detailIndex].parentId.HasValue)
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].parentId.Value);
					}
					else
						writer.Write((byte)0);
					if (Details[detailIndex].type == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].type);
					}
					writer.Write(Details[detailIndex].width);
					writer.Write(Details[detailIndex].order);
					writer.Write(Details[detailIndex].level);
					if (Details[detailIndex].caption == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].caption);
					}
					if (Details[detailIndex].format == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].format);
					}
					if (Details[detailIndex].prefix == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].prefix);
					}
					if (Details[detailIndex].suffix == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].suffix);
					}
					if (Details[detailIndex].alias == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].alias);
					}
					if (Details[detailIndex].expression == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Details[detailIndex].expression);
					}
					writer.Write(Details[detailIndex].isHidden);
				}
			}
		}
		int linkIndex;
		if (Links == null)
			writer.Write((int)-1);
		else
		{
			// Unlike the other arrays, Links elements have no presence byte. Each one is a bare
			// int32 id, and the reader expects exactly four bytes per element.
			writer.Write(Links.Length);
			for (linkIndex = 0; linkIndex < Links.Length; linkIndex++)
				writer.Write(categoryRegistry.GetOrAssignId(Links[linkIndex]));
		}
		int pairIndex;
		if (Pairs == null)
			writer.Write((int)-1);
		else
		{
			// Each non-null pair writes Minimum then Maximum as int32 values, so a present entry
			// costs nine bytes including its presence byte.
			writer.Write(Pairs.Length);
			for (pairIndex = 0; pairIndex < Pairs.Length; pairIndex++)
			{
				if (Pairs[pairIndex] == null)
					writer.Write((byte)0);
				else
				{
					writer.Write((byte)1);
					writer.Write(Pairs[pairIndex].Minimum);
					writer.Write(Pairs[pairIndex].Maximum);
				}
			}
		}
		// The snapshot's own scalars follow the arrays, in an order unrelated to declaration or
		// constructor order.
		writer.Write(Total);
		writer.Write(IsActive);
		if (Title == null)
			writer.Write((byte)0);
		else
		{
			writer.Write((byte)1);
			writer.Write(Title);
		}
		// Profile's fields are written in place, because DetailRow holds no node references.
		if (Profile == null)
			writer.Write((byte)0);
		else
		{
			writer.Write((byte)1);
			writer.Write(Profile.value0);
			if (Profile.date == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(Profile.date);
			}
			writer.Write(Profile.id);
			if (Profile.name == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(Profile.name);
			}
			if (Profile.accountId.HasValue)
			{
				writer.Write((byte)1);
				writer.Write(Profile.accountId.Value);
			}
			else
				writer.Write((byte)0);
			if (Profile.state == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(Profile.state);
			}
			writer.Write(Profile.direction);
			if (Profile.level == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(Profile.level);
			}
			if (Profile.note == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(Profile.note);
			}
		}
		writer.Write(Code);
		if (Label == null)
			writer.Write((byte)0);
		else
		{
			writer.Write((byte)1);
			writer.Write(Label);
		}
		// Each present amount record writes its int32 Id and then its 16-byte decimal Amount.
		int amountIndex;
		if (Amounts == null)
			writer.Write((int)-1);
		else
		{
			writer.Write(Amounts.Length);
			for (amountIndex = 0; amountIndex < Amounts.Length; amountIndex++)
			{
				if (Amounts[amountIndex] == null)
					writer.Write((byte)0);
				else
				{
					writer.Write((byte)1);
					writer.Write(Amounts[amountIndex].Id);
					writer.Write(Amounts[amountIndex].Amount);
				}
			}
		}
		int groupIndex;
		if (Groups == null)
			writer.Write((int)-1);
		else
		{
			writer.Write(Groups.Length);
			// Like Links, Groups holds only ids. Bindings below draws ids from the same report
			// registry through Content, so a node referenced from both arrays gets one id and one
			// body.
			for (groupIndex = 0; groupIndex < Groups.Length; groupIndex++)
				writer.Write(reportRegistry.GetOrAssignId(Groups[groupIndex]));
		}
		int bindingIndex;
		if (Bindings == null)
			writer.Write((int)-1);
		else
		{
			writer.Write(Bindings.Length);
			for (bindingIndex = 0; bindingIndex < Bindings.Length; bindingIndex++)
			{
				if (Bindings[bindingIndex] == null)
					writer.Write((byte)0);
				else
				{
					writer.Write((byte)1);
					writer.Write(reportRegistry.GetOrAssignId(Bindings[bindingIndex].Content));
					writer.Write(Bindings[bindingIndex].Number);
					if (Bindings[bindingIndex].Label == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Label);
					}
					if (Bindings[bindingIndex].Ordinal.HasValue)
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Ordinal.Value);
					}
					else
						writer.Write((byte)0);
					if (Bindings[bindingIndex].Source == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Source);
					}
					if (Bindings[bindingIndex].Target == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Target);
					}
					if (Bindings[bindingIndex].Note == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Note);
					}
					writer.Write(Bindings[bindingIndex].Enabled);
					if (Bindings[bindingIndex].Prefix == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Prefix);
					}
					if (Bindings[bindingIndex].Suffix == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Suffix);
					}
					if (Bindings[bindingIndex].Tag == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Tag);
					}
					if (Bindings[bindingIndex].Comment == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Bindings[bindingIndex].Comment);
					}
					writer.Write(Bindings[bindingIndex].Hidden);
				}
			}
		}
		// Each present marker writes Code, an optional Label, Count, Active and Locked, in the
		// same order CodedLabel is read back.
		int markerIndex;
		if (Markers == null)
			writer.Write((int)-1);
		else
		{
			writer.Write(Markers.Length);
			for (markerIndex = 0; markerIndex < Markers.Length; markerIndex++)
			{
				if (Markers[markerIndex] == null)
					writer.Write((byte)0);
				else
				{
					writer.Write((byte)1);
					writer.Write(Markers[markerIndex].Code);
					if (Markers[markerIndex].Label == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(Markers[markerIndex].Label);
					}
					writer.Write(Markers[markerIndex].Count);
					writer.Write(Markers[markerIndex].Active);
					writer.Write(Markers[markerIndex].Locked);
				}
			}
		}
		// Mode2 and Description belong to ItemBase. Mode2 is written as its int32 value and cast
		// back to ResultCode on read.
		writer.Write((int)Mode2);
		if (Description == null)
			writer.Write((byte)0);
		else
		{
			writer.Write((byte)1);
			writer.Write(Description);
		}
		int index;
		// Writes the body of every category node that received an id. Writing a body can hand out
		// new ids, for a parent, a child or a column node inside ItemArray not seen before. Each
		// new id adds to the pending queue, so the loop runs until every category node reachable
		// from the snapshot has been written.
		while (!categoryRegistry.HasNoPending())
		{
			CategoryNode3 category = categoryRegistry.DequeuePending();
			// The parent is written as an id rather than written in full, so a parent that points
			// back to its child cannot cause endless nesting; the parent's own body comes from the
			// queue in its turn.
			writer.Write(categoryRegistry.GetOrAssignId(category.ParentNode));
			if (category.ChildNodes == null)
				writer.Write((int)-1);
			else
			{
				writer.Write(category.ChildNodes.Length);
				for (index = 0; index < category.ChildNodes.Length; index++)
					writer.Write(categoryRegistry.GetOrAssignId(category.ChildNodes[index]));
			}
			// ItemArray elements use the same layout as the Details elements above, including the
			// leading column id.
			if (category.ItemArray == null)
				writer.Write((int)-1);
			else
			{
				writer.Write(category.ItemArray.Length);
				for (index = 0; index < category.ItemArray.Length; index++)
				{
					if (category.ItemArray[index] == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						writer.Write(categoryRegistry.GetOrAssignId(category.ItemArray[index].columns));
						writer.Write(category.ItemArray[index].id);
						if (category.ItemArray[index].name == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].name);
						}
						if (category.ItemArray[index].parentId.HasValue)
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].parentId.Value);
						}
						else
							writer.Write((byte)0);
						if (category.ItemArray[index].type == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].type);
						}
						writer.Write(category.ItemArray[index].width);
						writer.Write(category.ItemArray[index].order);
						writer.Write(category.ItemArray[index].level);
						if (category.ItemArray[index].caption == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].caption);
						}
						if (category.ItemArray[index].format == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].format);
						}
						if (category.ItemArray[index].prefix == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].prefix);
						}
						if (category.ItemArray[index].suffix == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].suffix);
						}
						if (category.ItemArray[index].alias == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].alias);
						}
						if (category.ItemArray[index].expression == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(category.ItemArray[index].expression);
						}
						writer.Write(category.ItemArray[index].isHidden);
					}
				}
			}
			writer.Write(category.Id);
			if (category.Name == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(category.Name);
			}
			if (category.SequenceNo.HasValue)
			{
				writer.Write((byte)1);
				writer.Write(category.SequenceNo.Value);
			}
			else
				writer.Write((byte)0);
			// In a category body, Title and Note come before IsEnabled. The report body below puts
			// IsEnabled between Title and Note, and ReadFields keeps each order as it is.
			if (category.Title == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(category.Title);
			}
			if (category.Note == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(category.Note);
			}
			writer.Write(category.IsEnabled);
		}
		// Report bodies start only after the category queue is empty. A report body calls only the
		// report registry, so this loop can never add category work.
		while (!reportRegistry.HasNoPending())
		{
			ReportNode report = reportRegistry.DequeuePending();
			writer.Write(reportRegistry.GetOrAssignId(report.ParentNode));
			if (report.ChildNodes == null)
				writer.Write((int)-1);
			else
			{
				writer.Write(report.ChildNodes.Length);
				for (index = 0; index < report.ChildNodes.Length; index++)
					writer.Write(reportRegistry.GetOrAssignId(report.ChildNodes[index]));
			}
			if (report.ItemArray == null)
				writer.Write((int)-1);
			else
			{
				writer.Write(report.ItemArray.Length);
				for (index = 0; index < report.ItemArray.Length; index++)
				{
					if (report.ItemArray[index] == null)
						writer.Write((byte)0);
					else
					{
						writer.Write((byte)1);
						// Content is another ReportNode, so a report item can pull more report
						// nodes into the pending queue, and this loop picks them up.
						writer.Write(reportRegistry.GetOrAssignId(report.ItemArray[index].Content));
						writer.Write(report.ItemArray[index].Number);
						if (report.ItemArray[index].Label == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Label);
						}
						if (report.ItemArray[index].Ordinal.HasValue)
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Ordinal.Value);
						}
						else
							writer.Write((byte)0);
						if (report.ItemArray[index].Source == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Source);
						}
						if (report.ItemArray[index].Target == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Target);
						}
						if (report.ItemArray[index].Note == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Note);
						}
						writer.Write(report.ItemArray[index].Enabled);
						if (report.ItemArray[index].Prefix == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Prefix);
						}
						if (report.ItemArray[index].Suffix == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Suffix);
						}
						if (report.ItemArray[index].Tag == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Tag);
						}
						if (report.ItemArray[index].Comment == null)
							writer.Write((byte)0);
						else
						{
							writer.Write((byte)1);
							writer.Write(report.ItemArray[index].Comment);
						}
						writer.Write(report.ItemArray[index].Hidden);
					}
				}
			}
			writer.Write(report.Id);
			if (report.Name == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(report.Name);
			}
			if (report.SequenceNo.HasValue)
			{
				writer.Write((byte)1);
				writer.Write(report.SequenceNo.Value);
			}
			else
				writer.Write((byte)0);
			if (report.Title == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(report.Title);
			}
			writer.Write(report.IsEnabled);
			if (report.Note == null)
				writer.Write((byte)0);
			else
			{
				writer.Write((byte)1);
				writer.Write(report.Note);
			}
		}
	}

	/// <summary>
	/// Builds an empty snapshot and fills it from the reader. If ReadFields throws, nothing is
	/// returned, so callers never receive a partly read instance.
	/// </summary>
	public static RecordSnapshot ReadFrom(BinaryReader reader)
	{
		RecordSnapshot snapshot = new RecordSnapshot();
		snapshot.ReadFields(reader);
		return snapshot;
	}

	/// <summary>
	/// Rejects a count that cannot fit in what remains of a seekable stream. Every element takes at
	/// least one byte, so with 10 bytes left a count of 11 throws IOException before any array is
	/// allocated. For streams that cannot seek, the check is skipped.
	/// </summary>
	private static void CheckCount(BinaryReader reader, int count)
	{
		Stream stream = reader.BaseStream;
		if (stream.CanSeek && count > stream.Length - stream.Position)
			throw new System.IO.IOException();
	}

	/// <summary>
	/// Reads in the same order WriteTo writes. Every node id read along the way is turned into an
	/// instance through one of two caches local to this call. Those instances may still be empty;
	/// their fields are filled only when the trailing body loops reach them.
	/// </summary>
	private void ReadFields(BinaryReader reader)
	{
		ItemCache<CategoryNode3> categoryCache = new ItemCache<CategoryNode3>();
		ItemCache<ReportNode> reportCache = new ItemCache<ReportNode>();

		// Shared scratch space for the three date parts of each record. The parts are read first
		// so that an impossible combination can be reported as one error.
		int year;
		int month, day;
		if (reader.ReadByte() == 0)
			Header = null;
		else
		{
			Header = new DocumentHeader();
			Header.isLocked = reader.ReadBoolean();
			if (reader.ReadByte() == 0)
				Header.name = null;
			else
				Header.name = reader.ReadString();
			Header.id = reader.ReadInt32();
			if (reader.ReadByte() == 0)
				Header.title = null;
			else
				Header.title = reader.ReadString();
			year = reader.ReadInt32();
			month = reader.ReadInt32();
			day = reader.ReadInt32();
			// DateTime throws ArgumentOutOfRangeException for a month of 13, or a day of 31 in a
			// 30-day month. It is rethrown as IOException, so bad data surfaces as the same
			// exception family as a truncated stream.
			try
			{
				Header.date = new DateTime(year, month, day);
			}
			catch (System.ArgumentOutOfRangeException)
			{
				throw new System.IO.IOException();
			}
			Header.isClosed = reader.ReadBoolean();
			Header.payDirection = reader.ReadInt32();
			if (reader.ReadByte() == 0)
				Header.note = null;
			else
				Header.note = reader.ReadString();
			// Nullable ints test for a nonzero flag, so any nonzero byte counts as present, while
			// the string checks test for zero. Both agree on the 0 and 1 that WriteTo writes.
			if (reader.ReadByte() != 0)
				Header.parentId = reader.ReadInt32();
			else
				Header.parentId = null;
			if (reader.ReadByte() != 0)
				Header.ownerId = reader.ReadInt32();
			else
				Header.ownerId = null;
		}
		// Any negative count, not only -1, is read as a null array.
		int lineCount = reader.ReadInt32();
		if (lineCount < 0)
			Lines = null;
		else
		{
			// Checked before the allocation, so a corrupt count cannot size the array beyond what
			// the stream could possibly hold.
			CheckCount(reader, lineCount);
			Lines = new ExtendedRecord2[lineCount];
			for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
			{
				if (reader.ReadByte() == 0)
					Lines[lineIndex] = null;
				else
				{
					Lines[lineIndex] = new ExtendedRecord2();
					// Mirrors WriteTo: the four fields only ExtendedRecord2 has come first, then
					// the layout shared with Summaries.
					Lines[lineIndex].Position = reader.ReadInt32();
					Lines[lineIndex].IsFlagged = reader.ReadBoolean();
					if (reader.ReadByte() == 0)
						Lines[lineIndex].Title = null;
					else
						Lines[lineIndex].Title = reader.ReadString();
					Lines[lineIndex].IsHidden = reader.ReadBoolean();
					Lines[lineIndex].number = reader.ReadInt32();
					Lines[lineIndex].version = reader.ReadInt32();
					year = reader.ReadInt32();
					month = reader.ReadInt32();
					day = reader.ReadInt32();
					try
					{
						Lines[lineIndex].timestamp = new DateTime(year, month, day);
					}
					catch (System.ArgumentOutOfRangeException)
					{
						throw new System.IO.IOException();
					}
					if (reader.ReadByte() != 0)
						Lines[lineIndex].limit = reader.ReadInt32();
					else
						Lines[lineIndex].limit = null;
					if (reader.ReadByte() == 0)
						Lines[lineIndex].name = null;
					else
						Lines[lineIndex].name = reader.ReadString();
					Lines[lineIndex].amount = reader.ReadDecimal();
					Lines[lineIndex].balance = reader.ReadDecimal();
					if (reader.ReadByte() == 0)
						Lines[lineIndex].label = null;
					else
						Lines[lineIndex].label = reader.ReadString();
					if (reader.ReadByte() == 0)
						Lines[lineIndex].reference = null;
					else
						Lines[lineIndex].reference = reader.ReadString();
					if (reader.ReadByte() == 0)
						Lines[lineIndex].status = null;
					else
						Lines[lineIndex].status = reader.ReadString();
					if (reader.ReadByte() != 0)
						Lines[lineIndex].groupId = reader.ReadInt32();
					else
						Lines[lineIndex].groupId = null;
					if (reader.ReadByte() == 0)
						Lines[lineIndex].key = null;
					else
						Lines[lineIndex].key = reader.ReadString();
					Lines[lineIndex].count = reader.ReadInt32();
					if (reader.ReadByte() == 0)
						Lines[lineIndex].kind = null;
					else
						Lines[lineIndex].kind = reader.ReadString();
				}
			}
		}
		int summaryCount = reader.ReadInt32();
		if (summaryCount < 0)
			Summaries = null;
		else
		{
			CheckCount(reader, summaryCount);
			Summaries = new ItemRecord2[summaryCount];
			for (int summaryIndex = 0; summaryIndex < summaryCount; summaryIndex++)
			{
				if (reader.ReadByte() == 0)
					Summaries[summaryIndex] = null;
				else
				{
					Summaries[summaryIndex] = new ItemRecord2();
					Summaries[summaryIndex].number = reader.ReadInt32();
					Summaries[summaryIndex].version = reader.ReadInt32();
					year = reader.ReadInt32();
					month = reader.ReadInt32();
					day = reader.ReadInt32();
					try
					{
						Summaries[summaryIndex].timestamp = new DateTime(year, month, day);
					}
					catch (System.ArgumentOutOfRangeException)
					{
						throw new System.IO.IOException();
					}
					if (reader.ReadByte() != 0)
						Summaries[summaryIndex].limit = reader.ReadInt32();
					else
						Summaries[summaryIndex].limit = null;
					if (reader.ReadByte() == 0)
						Summaries[summaryIndex].name = null;
					else
						Summaries[summaryIndex].name = reader.ReadString();
					Summaries[summaryIndex].amount = reader.ReadDecimal();
					Summaries[summaryIndex].balance = reader.ReadDecimal();
					if (reader.ReadByte() == 0)
						Summaries[summaryIndex].label = null;
					else
						Summaries[summaryIndex].label = reader.ReadString();
					if (reader.ReadByte() == 0)
						Summaries[summaryIndex].reference = null;
					else
						Summaries[summaryIndex].reference = reader.ReadString();
					if (reader.ReadByte() == 0)
						Summaries[summaryIndex].status = null;
					else
						Summaries[summaryIndex].status = reader.ReadString();
					if (reader.ReadByte() != 0)
						Summaries[summaryIndex].groupId = reader.ReadInt32();
					else
						Summaries[summaryIndex].groupId = null;
					if (reader.ReadByte() == 0)
						Summaries[summaryIndex].key = null;
					else
						Summaries[summaryIndex].key = reader.ReadString();
					Summaries[summaryIndex].count = reader.ReadInt32();
					if (reader.ReadByte() == 0)
						Summaries[summaryIndex].kind = null;
					else
						Summaries[summaryIndex].kind = reader.ReadString();
				}
			}
		}
		int detailCount = reader.ReadInt32();
		if (detailCount < 0)
			Details = null;
		else
		{
			CheckCount(reader, detailCount);
			Details = new TableDefinition3[detailCount];
			for (int detailIndex = 0; detailIndex < detailCount; detailIndex++)
			{
				if (reader.ReadByte() == 0)
					Details[detailIndex] = null;
				else
				{
					Details[detailIndex] = new TableDefinition3();
					// Returns the cached node for this id, creating an empty one the first time
					// the id appears. Its fields stay unset until the category loop at the end
					// reaches its body.
					Details[detailIndex].columns = categoryCache.GetOrCreate(reader.ReadInt32());
					Details[detailIndex].id = reader.ReadInt32();
					if (reader.ReadByte() == 0)
						Details[detailIndex].name = null;
					else
						Details[detailIndex].name = reader.ReadString();
					if (reader.ReadByte() != 0)
						Details[detailIndex].parentId = reader.ReadInt32();
					else
						Details[detailIndex].parentId = null;
					if (reader.ReadByte() == 0)
						Details[detailIndex].type = null;
					else
						Details[detailIndex].type = reader.ReadString();
					Details[detailIndex].width = reader.ReadInt32();
					Details[detailIndex].order = reader.ReadInt32();
					Details[detailIndex].level = reader.ReadInt32();
					if (reader.ReadByte() == 0)
						Details[detailIndex].caption = null;
					else
						Details[detailIndex].caption = reader.ReadString();
					if (reader.ReadByte() == 0)
						Details[detailIndex].format = null;
					else
						Details[detailIndex].format = reader.ReadString();
					if (reader.ReadByte() == 0)
						Details[detailIndex].prefix = null;
					else
						Details[detailIndex].prefix = reader.ReadString();
					if (reader.ReadByte() == 0)
						Details[detailIndex].suffix = null;
					else
						Details[detailIndex].suffix = reader.ReadString();
					if (reader.ReadByte() == 0)
						Details[detailIndex].alias = null;
					else
						Details[detailIndex].alias = reader.ReadString();
					if (reader.ReadByte() == 0)
						Details[detailIndex].expression = null;
					else
						Details[detailIndex].expression = reader.ReadString();
					Details[detailIndex].isHidden = reader.ReadBoolean();
				}
			}
		}
		int linkCount = reader.ReadInt32();
		if (linkCount < 0)
			Links = null;
		else
		{
			CheckCount(reader, linkCount);
			Links = new CategoryNode3[linkCount];
			for (int linkIndex = 0; linkIndex < linkCount; linkIndex++)
				Links[linkIndex] = categoryCache.GetOrCreate(reader.ReadInt32());
		}
		int pairCount = reader.ReadInt32();
		if (pairCount < 0)
			Pairs = null;
		else
		{
			CheckCount(reader, pairCount);
			Pairs = new RangeKey[pairCount];
			for (int pairIndex = 0; pairIndex < pairCount; pairIndex++)
			{
				if (reader.ReadByte() == 0)
					Pairs[pairIndex] = null;
				else
				{
					Pairs[pairIndex] = new RangeKey();
					Pairs[pairIndex].Minimum = reader.ReadInt32();
					Pairs[pairIndex].Maximum = reader.ReadInt32();
				}
			}
		}
		// The snapshot's scalars come back in WriteTo's order, right after Pairs.
		Total = reader.ReadDecimal();
		IsActive = reader.ReadBoolean();
		if (reader.ReadByte() == 0)
			Title = null;
		else
			Title = reader.ReadString();
		if (reader.ReadByte() == 0)
			Profile = null;
		else
		{
			// Profile is rebuilt in place with a fresh DetailRow, since the stream holds its
			// fields directly rather than an id.
			Profile = new DetailRow();
			Profile.value0 = reader.ReadBoolean();
			if (reader.ReadByte() == 0)
				Profile.date = null;
			else
				Profile.date = reader.ReadString();
			Profile.id = reader.ReadInt32();
			if (reader.ReadByte() == 0)
				Profile.name = null;
			else
				Profile.name = reader.ReadString();
			if (reader.ReadByte() != 0)
				Profile.accountId = reader.ReadInt32();
			else
				Profile.accountId = null;
			if (reader.ReadByte() == 0)
				Profile.state = null;
			else
				Profile.state = reader.ReadString();
			Profile.direction = reader.ReadInt32();
			if (reader.ReadByte() == 0)
				Profile.level = null;
			else
				Profile.level = reader.ReadString();
			if (reader.ReadByte() == 0)
				Profile.note = null;
			else
				Profile.note = reader.ReadString();
		}
		Code = reader.ReadInt32();
		if (reader.ReadByte() == 0)
			Label = null;
		else
			Label = reader.ReadString();
		int amountCount = reader.ReadInt32();
		if (amountCount < 0)
			Amounts = null;
		else
		{
			CheckCount(reader, amountCount);
			Amounts = new AmountRecord[amountCount];
			for (int amountIndex = 0; amountIndex < amountCount; amountIndex++)
			{
				if (reader.ReadByte() == 0)
					Amounts[amountIndex] = null;
				else
				{
					Amounts[amountIndex] = new AmountRecord();
					Amounts[amountIndex].Id = reader.ReadInt32();
					Amounts[amountIndex].Amount = reader.ReadDecimal();
				}
			}
		}
		int groupCount = reader.ReadInt32();
		if (groupCount < 0)
			Groups = null;
		else
		{
			CheckCount(reader, groupCount);
			Groups = new ReportNode[groupCount];
			for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
				Groups[groupIndex] = reportCache.GetOrCreate(reader.ReadInt32());
		}
		int bindingCount = reader.ReadInt32();
		if (bindingCount < 0)
			Bindings = null;
		else
		{
			CheckCount(reader, bindingCount);
			Bindings = new ItemDetails[bindingCount];
			for (int bindingIndex = 0; bindingIndex < bindingCount; bindingIndex++)
			{
				if (reader.ReadByte() == 0)
					Bindings[bindingIndex] = null;
				else
				{
					Bindings[bindingIndex] = new ItemDetails();
					Bindings[bindingIndex].Content = reportCache.GetOrCreate(reader.ReadInt32());
					Bindings[bindingIndex].Number = reader.ReadInt32();
					if (reader.ReadByte() == 0)
						Bindings[bindingIndex].Label = null;
					else
						Bindings[bindingIndex].Label = reader.ReadString();
					if (reader.ReadByte() != 0)
						Bindings[bindingIndex].Ordinal = reader.ReadInt32();
					else
						Bindings[bindingIndex].Ordinal = null;
					if (reader.ReadByte() == 0)
						Bindings[bindingIndex].Source = null;
					else
						Bindings[bindingIndex].Source = reader.ReadString();
					if (reader.ReadByte() == 0)
						Bindings[bindingIndex].Target = null;
					else
						Bindings[bindingIndex].Target = reader.ReadString();
					if (reader.ReadByte() == 0)
						Bindings[bindingIndex].Note = null;
					else
						Bindings[bindingIndex].Note = reader.ReadString();
					Bindings[bindingIndex].Enabled = reader.ReadBoolean();
					if (reader.ReadByte() == 0)
						Bindings[bindingIndex].Prefix = null;
					else
						Bindings[bindingIndex].Prefix = reader.ReadString();
					if (reader.ReadByte() == 0)
						Bindings[bindingIndex].Suffix = null;
					else
						Bindings[bindingIndex].Suffix = reader.ReadString();
					if (reader.ReadByte() == 0)
						Bindings[bindingIndex].Tag = null;
					else
						Bindings[bindingIndex].Tag = reader.ReadString();
					if (reader.ReadByte() == 0)
						Bindings[bindingIndex].Comment = null;
					else
						Bindings[bindingIndex].Comment = reader.ReadString();
					Bindings[bindingIndex].Hidden = reader.ReadBoolean();
				}
			}
		}
		int markerCount = reader.ReadInt32();
		if (markerCount < 0)
			Markers = null;
		else
		{
			CheckCount(reader, markerCount);
			Markers = new CodedLabel[markerCount];
			for (int markerIndex = 0; markerIndex < markerCount; markerIndex++)
			{
				if (reader.ReadByte() == 0)
					Markers[markerIndex] = null;
				else
				{
					Markers[markerIndex] = new CodedLabel();
					Markers[markerIndex].Code = reader.ReadInt32();
					if (reader.ReadByte() == 0)
						Markers[markerIndex].Label = null;
					else
						Markers[markerIndex].Label = reader.ReadString();
					Markers[markerIndex].Count = reader.ReadInt32();
					Markers[markerIndex].Active = reader.ReadBoolean();
					Markers[markerIndex].Locked = reader.ReadBoolean();
				}
			}
		}
		// The stored int32 is cast back to ResultCode and assigned to the base class field.
		Mode2 = (ResultCode)reader.ReadInt32();
		if (reader.ReadByte() == 0)
			Description = null;
		else
			Description = reader.ReadString();
		int index;
		// Reads bodies for keys 1 up to the highest key seen so far. GetMaxKey is checked on every
		// pass, so ids first met inside a body (parents, children, column nodes) extend the loop.
		// This lines up with WriteTo only if its pending queue yields nodes in id order starting
		// at 1, one body per id.
		for (int categoryKey = 1; categoryKey <= categoryCache.GetMaxKey(); categoryKey++)
		{
			// Fetches the same instance that earlier references already point to and fills it in
			// place. That is how those references end up pointing at complete nodes.
			CategoryNode3 category = categoryCache.GetOrCreate(categoryKey);
			// The parent id is resolved through the cache like any other reference, so a parent
			// whose body comes later is still linked to the right instance.
			category.ParentNode = categoryCache.GetOrCreate(reader.ReadInt32());
			int childCount = reader.ReadInt32();
			if (childCount < 0)
				category.ChildNodes = null;
			else
			{
				// Child and item counts get the same bounds check as the top-level arrays before
				// their arrays are allocated.
				CheckCount(reader, childCount);
				category.ChildNodes = new CategoryNode3[childCount];
				for (index = 0; index < childCount; index++)
					category.ChildNodes[index] = categoryCache.GetOrCreate(reader.ReadInt32());
			}
			int itemCount = reader.ReadInt32();
			if (itemCount < 0)
				category.ItemArray = null;
			else
			{
				CheckCount(reader, itemCount);
				category.ItemArray = new TableDefinition3[itemCount];
				for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
				{
					if (reader.ReadByte() == 0)
						category.ItemArray[itemIndex] = null;
					else
					{
						category.ItemArray[itemIndex] = new TableDefinition3();
						// ItemArray column references go through categoryCache too, which may
						// raise GetMaxKey and add passes to the enclosing loop.
						category.ItemArray[itemIndex].columns = categoryCache.GetOrCreate(reader.ReadInt32());
						category.ItemArray[itemIndex].id = reader.ReadInt32();
						if (reader.ReadByte() == 0)
							category.ItemArray[itemIndex].name = null;
						else
							category.ItemArray[itemIndex].name = reader.ReadString();
						if (reader.ReadByte() != 0)
							category.ItemArray[itemIndex].parentId = reader.ReadInt32();
						else
							category.ItemArray[itemIndex].parentId = null;
						if (reader.ReadByte() == 0)
							category.ItemArray[itemIndex].type = null;
						else
							category.ItemArray[itemIndex].type = reader.ReadString();
						category.ItemArray[itemIndex].width = reader.ReadInt32();
						category.ItemArray[itemIndex].order = reader.ReadInt32();
						category.ItemArray[itemIndex].level = reader.ReadInt32();
						if (reader.ReadByte() == 0)
							category.ItemArray[itemIndex].caption = null;
						else
							category.ItemArray[itemIndex].caption = reader.ReadString();
						if (reader.ReadByte() == 0)
							category.ItemArray[itemIndex].format = null;
						else
							category.ItemArray[itemIndex].format = reader.ReadString();
						if (reader.ReadByte() == 0)
							category.ItemArray[itemIndex].prefix = null;
						else
							category.ItemArray[itemIndex].prefix = reader.ReadString();
						if (reader.ReadByte() == 0)
							category.ItemArray[itemIndex].suffix = null;
						else
							category.ItemArray[itemIndex].suffix = reader.ReadString();
						if (reader.ReadByte() == 0)
							category.ItemArray[itemIndex].alias = null;
						else
							category.ItemArray[itemIndex].alias = reader.ReadString();
						if (reader.ReadByte() == 0)
							category.ItemArray[itemIndex].expression = null;
						else
							category.ItemArray[itemIndex].expression = reader.ReadString();
						category.ItemArray[itemIndex].isHidden = reader.ReadBoolean();
					}
				}
			}
			category.Id = reader.ReadInt32();
			if (reader.ReadByte() == 0)
				category.Name = null;
			else
				category.Name = reader.ReadString();
			if (reader.ReadByte() != 0)
				category.SequenceNo = reader.ReadInt32();
			else
				category.SequenceNo = null;
			if (reader.ReadByte() == 0)
				category.Title = null;
			else
				category.Title = reader.ReadString();
			if (reader.ReadByte() == 0)
				category.Note = null;
			else
				category.Note = reader.ReadString();
			// IsEnabled is the last field of a category body, matching WriteTo's order, which
			// differs from the report body.
			category.IsEnabled = reader.ReadBoolean();
		}
		// Report bodies are read only after every category body, as WriteTo writes them. Report
		// bodies hold no category ids, so categoryCache no longer changes at this point.
		for (int reportKey = 1; reportKey <= reportCache.GetMaxKey(); reportKey++)
		{
			ReportNode report = reportCache.GetOrCreate(reportKey);
			report.ParentNode = reportCache.GetOrCreate(reader.ReadInt32());
			int childCount = reader.ReadInt32();
			if (childCount < 0)
				report.ChildNodes = null;
			else
			{
				CheckCount(reader, childCount);
				report.ChildNodes = new ReportNode[childCount];
				for (index = 0; index < childCount; index++)
					report.ChildNodes[index] = reportCache.GetOrCreate(reader.ReadInt32());
			}
			int itemCount = reader.ReadInt32();
			if (itemCount < 0)
				report.ItemArray = null;
			else
			{
				CheckCount(reader, itemCount);
				report.ItemArray = new ItemDetails[itemCount];
				for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
				{
					if (reader.ReadByte() == 0)
						report.ItemArray[itemIndex] = null;
					else
					{
						report.ItemArray[itemIndex] = new ItemDetails();
						// Content resolves through reportCache, so an id met here for the first
						// time raises GetMaxKey and is read in a later pass.
						report.ItemArray[itemIndex].Content = reportCache.GetOrCreate(reader.ReadInt32());
						report.ItemArray[itemIndex].Number = reader.ReadInt32();
						if (reader.ReadByte() == 0)
							report.ItemArray[itemIndex].Label = null;
						else
							report.ItemArray[itemIndex].Label = reader.ReadString();
						if (reader.ReadByte() != 0)
							report.ItemArray[itemIndex].Ordinal = reader.ReadInt32();
						else
							report.ItemArray[itemIndex].Ordinal = null;
						if (reader.ReadByte() == 0)
							report.ItemArray[itemIndex].Source = null;
						else
							report.ItemArray[itemIndex].Source = reader.ReadString();
						if (reader.ReadByte() == 0)
							report.ItemArray[itemIndex].Target = null;
						else
							report.ItemArray[itemIndex].Target = reader.ReadString();
						if (reader.ReadByte() == 0)
							report.ItemArray[itemIndex].Note = null;
						else
							report.ItemArray[itemIndex].Note = reader.ReadString();
						report.ItemArray[itemIndex].Enabled = reader.ReadBoolean();
						if (reader.ReadByte() == 0)
							report.ItemArray[itemIndex].Prefix = null;
						else
							report.ItemArray[itemIndex].Prefix = reader.ReadString();
						if (reader.ReadByte() == 0)
							report.ItemArray[itemIndex].Suffix = null;
						else
							report.ItemArray[itemIndex].Suffix = reader.ReadString();
						if (reader.ReadByte() == 0)
							report.ItemArray[itemIndex].Tag = null;
						else
							report.ItemArray[itemIndex].Tag = reader.ReadString();
						if (reader.ReadByte() == 0)
							report.ItemArray[itemIndex].Comment = null;
						else
							report.ItemArray[itemIndex].Comment = reader.ReadString();
						report.ItemArray[itemIndex].Hidden = reader.ReadBoolean();
					}
				}
			}
			report.Id = reader.ReadInt32();
			if (reader.ReadByte() == 0)
				report.Name = null;
			else
				report.Name = reader.ReadString();
			if (reader.ReadByte() != 0)
				report.SequenceNo = reader.ReadInt32();
			else
				report.SequenceNo = null;
			if (reader.ReadByte() == 0)
				report.Title = null;
			else
				report.Title = reader.ReadString();
			// Here IsEnabled sits between Title and Note, unlike the category body, matching
			// WriteTo's report layout.
			report.IsEnabled = reader.ReadBoolean();
			if (reader.ReadByte() == 0)
				report.Note = null;
			else
				report.Note = reader.ReadString();
		}
	}
}
