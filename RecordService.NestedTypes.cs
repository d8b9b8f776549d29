/*
 * Checks and carries out one record request, and supplies the small selectors, predicates,
 * placeholder clones and holder types the rest of RecordService uses. ProcessRequest rejects bad
 * action kinds, and when no connection scope is passed in it finds the caller's session, checks
 * coarse rights, locks the record through AddOrGetSession and opens its own scope. Inside the try
 * block non-administrators get a per-record rights check chosen by kind and enabled flag, then the
 * store's DeleteRecord runs and a success entry is broadcast. The finally block drops the lock and
 * closes the scope only when this method took them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading;
using TortaRo.Classes;
using TortaRo.Common;

internal sealed partial class RecordService
{
	/// <summary>
	/// Every failure is reported as a GenericReply with a ResultCode and a localized message rather
	/// than thrown; on success the store's result object becomes the reply payload.
	/// </summary>
	public GenericReply ProcessRequest(SegmentedPayload request, ConnectionScope scope)
	{
		// False means this call took the record lock and opened the scope itself, so the finally
		// block must release the lock and close the scope.
		bool scopeProvided = true;
		RecordService.UserSession session = null;

		if (!(SegmentedPayload.IsValidKind(request.GetKind())))
		{ 
			return new GenericReply(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null); 
		}

		// None is rejected separately, so it fails even when IsValidKind accepts it.
		if (request.GetKind() == ActionKind.None)
		{ 
			return new GenericReply(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);
		}

		// The key built from kind, enabled flag and number identifies the record being locked; the
		// same key must be passed to RemoveSessionMapping later.
		SaltedKey handler = CreateHandler(request.GetKind(), request.IsEnabled(), request.GetNumber());

		if (scope == null)
		{
			scopeProvided = false;
			// The session is looked up only here; when a scope is passed in, session stays null
			// and the per-record rights checks inside the try block are skipped.
			session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());

			if (session == null)
			{ 
				return new GenericReply(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
			}

			// Administrators pass; Row, Payment and Document are exempt here because the try block
			// checks them against the specific record, while every other kind needs HasRightsFor.
			if (!(session.GetAccount().IsAdministrator()) && request.GetKind() != ActionKind.Row && request.GetKind() != ActionKind.Payment && request.GetKind() != ActionKind.Document && !(HasRightsFor(request.GetKind(), session)))
			{ 
				return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
			}

			// A non-null result is the session already holding this record, and its login is named
			// in the RecordBlocked message.
			RecordService.UserSession blockingSession = AddOrGetSession(handler, session);
			if (blockingSession != null)
			{
				return new GenericReply(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), blockingSession.GetAccount().GetLogin()), null);
			}

			// If opening the scope fails here, the method returns before the try block, so the
			// finally does not run. The record lock taken just above is therefore removed on this
			// path itself.
			PayloadFault scopeResult = GetStore().OpenConnection(false);
			if (scopeResult.HasError())
			{
				// BuildErrorResult turns the failed store result into a code and message before
				// the lock is dropped.
				RecordService.ErrorInfo scopeError = BuildErrorResult(scopeResult);
				RemoveSessionMapping(handler, session);
				return new GenericReply(scopeError.GetCode(), scopeError.GetMessage(), null);
			}
			// From here this method owns the scope and closes it in the finally block.
			scope = scopeResult.GetPayload();
		}

		try
		{
			// Administrators skip all per-record checks below and go straight to the store call.
			if (session != null && !(session.GetAccount().IsAdministrator()))
			{
				if (request.GetKind() == ActionKind.Row)
				{ 
					// The enabled flag picks LoadFlagRecord or LoadFlagRecordById; either way the
					// account needs Edit or EditAndReady on the direction taken from GetRow, so
					// View or None is refused.
					if (request.IsEnabled())
					{
						RowPositionFault enabledRow = GetStore().LoadFlagRecord(request.GetNumber(), scope);
						if (enabledRow.HasError())
						{ 
							RecordService.ErrorInfo enabledRowError = BuildErrorResult(enabledRow);
							return new GenericReply(enabledRowError.GetCode(), enabledRowError.GetMessage(), null);
						}

						EditMode2 enabledRowRights = session.GetAccount().GetDirectionRights(enabledRow.GetRow());
						if (!(enabledRowRights == EditMode2.Edit) && enabledRowRights != EditMode2.EditAndReady)
						{ 
							return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
						}
					}
					else
					{
						RowPositionFault row = GetStore().LoadFlagRecordById(request.GetNumber(), scope);
						if (row.HasError())
						{ 
							RecordService.ErrorInfo rowError = BuildErrorResult(row);
							return new GenericReply(rowError.GetCode(), rowError.GetMessage(), null);
						}

						EditMode2 rowRights = session.GetAccount().GetDirectionRights(row.GetRow());
						if (!(rowRights == EditMode2.Edit) && rowRights != EditMode2.EditAndReady)
						{ 
							return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
						}
					}
				}

				if (request.GetKind() == ActionKind.Payment)
				{
					// If the loaded record carries a direction id, rights on that direction
					// decide; without one, editing rights on either income or expense suffice,
					// e.g. View on income plus Edit on expense passes.
					if (request.IsEnabled())
					{
						TableException2 record = GetStore().LoadNullableValue(request.GetNumber(), scope);
						if (record.HasError())
						{ 
							RecordService.ErrorInfo recordError = BuildErrorResult(record);
							return new GenericReply(recordError.GetCode(), recordError.GetMessage(), null);
						}

						int? recordId = record.GetRecordId();
						if (recordId.HasValue)
						{
							EditMode2 recordRights = session.GetAccount().GetDirectionRights(record.GetRecordId().Value);
							if (!(recordRights == EditMode2.Edit) && recordRights != EditMode2.EditAndReady)
							{ 
								return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
							}
						}
						else
						{
							EditMode2 revenueRights = session.GetAccount().GetIncomeRights();
							EditMode2 expenditureRights = session.GetAccount().GetExpenseRights();
							if (!(revenueRights == EditMode2.Edit) && revenueRights != EditMode2.EditAndReady && expenditureRights != EditMode2.Edit && expenditureRights != EditMode2.EditAndReady)
							{ 
								return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
							}
						}
					}
					else
					{
						// Resolution order: an explicit direction id first, else the pay direction
						// picks expense or income rights, and any other direction is refused
						// outright.
						PayDirectionResult3 direction = GetStore().LoadCountAndLimit(request.GetNumber(), scope);
						if (direction.HasError())
						{
							RecordService.ErrorInfo directionError = BuildErrorResult(direction);
							return new GenericReply(directionError.GetCode(), directionError.GetMessage(), null);
						}

						int? directionId = direction.GetDirectionId();
						if (directionId.HasValue)
						{
							EditMode2 directionRights = session.GetAccount().GetDirectionRights(direction.GetDirectionId().Value);
							if (!(directionRights == EditMode2.Edit) && directionRights != EditMode2.EditAndReady)
							{ 
								return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
							}
						}
						else if (direction.GetPayDirection() == FMAPayDirection.Expenditure)
						{
							EditMode2 expenditureRights = session.GetAccount().GetExpenseRights();
							if (!(expenditureRights == EditMode2.Edit) && expenditureRights != EditMode2.EditAndReady)
							{ 
								return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
							}
						}
						else if (direction.GetPayDirection() == FMAPayDirection.Receipts)
						{
							EditMode2 revenueRights = session.GetAccount().GetIncomeRights();
							if (!(revenueRights == EditMode2.Edit) && revenueRights != EditMode2.EditAndReady)
							{ 
								return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
							}
						}
						else
						{
							return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
						}
					}
				}

				if (request.GetKind() == ActionKind.Document)
				{
					// Both document paths load the item described by revision, payload and number,
					// and HasRequiredRight then judges the account against what was loaded.
					if (request.IsEnabled())
					{
						ErrorResponse document = GetStore().ReadSummary(new BinaryPayload(request.GetRevision(), request.GetPayload(), request.GetNumber()), scope);
						if (document.HasError())
						{ 
							RecordService.ErrorInfo documentError = BuildErrorResult(document);
							return new GenericReply(documentError.GetCode(), documentError.GetMessage(), null);
						}

						if (!(HasRequiredRight(session, document.GetErrorInfo().GetCriteria())))
						{ 
							return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
						}
					}
					else
					{
						CsvImportResponse import = GetStore().ReadCsvImport(new BalanceRequest(request.GetRevision(), request.GetPayload(), request.GetNumber()), scope);
						if (import.HasError())
						{ 
							RecordService.ErrorInfo importError = BuildErrorResult(import);
							return new GenericReply(importError.GetCode(), importError.GetMessage(), null);
						}

						if (!(HasRequiredRight(session, import.GetCsvImportData().GetDescriptor())))
						{ 
							return new GenericReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
						}
					}
				}
			}

			// Reached only when no check above returned early; a store error here skips the
			// broadcast.
			ResultException result = GetStore().DeleteRecord(request, scope);
			if (result.HasError())
			{
				RecordService.ErrorInfo resultError = BuildErrorResult(result);
				return new GenericReply(resultError.GetCode(), resultError.GetMessage(), null);
			}

			// Other sessions are told about the change only after the store call succeeded.
			BroadcastToSessions(new AuditEntry2(MapDocumentType(request.GetKind()), ActionKind2.Succeeded, request.IsEnabled(), request.GetNumber()), request.GetRevision());
			return new GenericReply(ResultCode.Success, null, result.GetResult());
		}
		finally
		{
			// Runs on every return from the try block, so rights refusals and store errors still
			// release the lock and close the scope this method opened.
			if (!scopeProvided)
			{
				RemoveSessionMapping(handler, session);
				GetStore().CloseConnection(scope);
			}
		}
	}

	/// <summary>
	/// True when either end of the range holds any mode other than None.
	/// </summary>
	static private bool HasActiveState(SlotRange range)
	{
		return range.GetEnd() != EditMode2.None || range.GetStart() != EditMode2.None;
	}

	static private int GetStatusCode(SlotRange range)
	{
		return range.GetIndex();
	}

	/// <summary>
	/// Keeps only the id; the second argument becomes LocalizedString086 and the rest are fixed
	/// nulls, -1, 0 or true.
	/// </summary>
	static private TableDefinition3 CloneTableDefinition3(TableDefinition3 record)
	{
		return new TableDefinition3(record.GetId(), LocalizedStrings.LocalizedString086(), null, null, -1, -1, 0, null, null, null, null, null, null, true);
	}

	/// <summary>
	/// Unlike the id-only clones, this keeps id, name, note and hidden flag and clears only the two
	/// values in between.
	/// </summary>
	static private CategoryNode3 CloneCategoryNode3(CategoryNode3 node)
	{
		return new CategoryNode3(node.GetId(), node.GetName(), null, null, node.GetNote(), node.GetIsHidden());
	}

	static private bool IsFlagged(EntryData entry)
	{
		return entry.IsMarked();
	}

	static private RecordService.UserSession GetSessionValue(KeyValuePair<int, RecordService.UserSession> pair)
	{
		return pair.Value;
	}

	static private bool IsAuthenticatedSession(RecordService.UserSession session)
	{
		return session.GetState() == RecordService.SessionState.In;
	}

	/// <summary>
	/// Same id-only pattern as CloneTableDefinition3, with the id taken from GetNumber.
	/// </summary>
	static private Listing CloneListing(Listing listing)
	{
		return new Listing(listing.GetNumber(), LocalizedStrings.LocalizedString086(), null, null, null, null, null, null, true);
	}

	/// <summary>
	/// Keeps level, name, label and hidden flag; the two middle values become null.
	/// </summary>
	static private GroupNode CloneGroupNode(GroupNode node)
	{
		return new GroupNode(node.GetLevel(), node.GetName(), null, null, node.GetLabel(), node.GetIsHidden());
	}

	static private int GetTableDefinitionOrder(TableDefinition3 record)
	{
		return record.GetOrder();
	}

	static private PageRecord ClonePageRecord(PageRecord page)
	{
		return new PageRecord(page.GetNumber(), LocalizedStrings.LocalizedString086(), null, null, null, null, true);
	}

	static private CategoryNode CloneCategoryNode(CategoryNode node)
	{
		return new CategoryNode(node.GetOrderIndex(), node.GetLabel(), null, null, node.GetNote(), node.GetIsHidden());
	}

	/// <summary>
	/// Always true, for callers that need a filter keeping every choice.
	/// </summary>
	static private bool AcceptAnyAccountChoice(AccountChoice choice)
	{
		return true;
	}

	static private AccountChoice CloneAccountChoice(AccountChoice choice)
	{
		// Id-only clone: only the identifier is kept, the flag before last is false and the last
		// is true.
		return new AccountChoice(choice.GetIdentifier(), LocalizedStrings.LocalizedString086(), null, null, null, null, null, null, null, null, null, null, null, null, false, true);
	}

	static private NavigationNode CloneNavigationNode(NavigationNode node)
	{
		return new NavigationNode(node.GetIdentifier(), node.GetTitle(), null, null, null, node.GetIsHidden());
	}

	static private bool AcceptAnyReportRow(ReportRow row)
	{
		return true;
	}

	static private ReportRow CloneReportRow(ReportRow row)
	{
		return new ReportRow(row.GetIdentifier(), LocalizedStrings.LocalizedString086(), null, null, null, null, null, null, true);
	}

	static private TreeNode2 CloneTreeNode2(TreeNode2 node)
	{
		return new TreeNode2(node.GetIdentifier(), node.GetName(), null, null, null, node.GetIsHidden());
	}

	static private bool AcceptAnyItemDetails(ItemDetails item)
	{
		return true;
	}

	static private ItemDetails CloneItemDetails(ItemDetails item)
	{
		return new ItemDetails(item.GetIdentifier(), LocalizedStrings.LocalizedString086(), null, null, null, null, false, null, null, null, null, true);
	}

	static private ReportNode CloneReportNode(ReportNode node)
	{
		return new ReportNode(node.GetIdentifier(), node.GetName(), null, null, null, node.GetIsHidden());
	}

	/// <summary>
	/// True if either end allows editing; a range with Edit at one end and View at the other also
	/// passes HasViewRights.
	/// </summary>
	static private bool HasEditRights(SlotRange range)
	{
		return range.GetEnd() == EditMode2.Edit || range.GetEnd() == EditMode2.EditAndReady || range.GetStart() == EditMode2.Edit || range.GetStart() == EditMode2.EditAndReady;
	}

	static private bool HasViewRights(SlotRange range)
	{
		return range.GetStart() == EditMode2.View || range.GetEnd() == EditMode2.View;
	}

	/// <summary>
	/// First maps to the first IndexRange argument and second to the second, with no swap.
	/// </summary>
	static private IndexRange ToSlotKey(RecordService.DependencyKey key)
	{
		return new IndexRange(key.GetFirst(), key.GetSecond());
	}

	static private int GetEntryDefinitionId(TableDefinition3 record)
	{
		return record.GetId();
	}

	static private int GetPaymentDefinitionId(TableDefinition3 record)
	{
		return record.GetId();
	}

	static private int GetAmountId(AmountRecord amount)
	{
		return amount.GetId();
	}

	static private decimal GetAmountValue(AmountRecord amount)
	{
		return amount.GetAmount();
	}

	static private PriceEntry ToPriceEntry(KeyValuePair<int, decimal> pair)
	{
		return new PriceEntry(pair.Key, pair.Value);
	}

	/// <summary>
	/// Differs from CloneListing only in taking the id from GetIdentifier instead of GetNumber.
	/// </summary>
	static private Listing CloneListingForReport(Listing listing)
	{
		return new Listing(listing.GetIdentifier(), LocalizedStrings.LocalizedString086(), null, null, null, null, null, null, true);
	}

	/// <summary>
	/// Builds the same value as ClonePageRecord.
	/// </summary>
	static private PageRecord ClonePageRecordForReport(PageRecord page)
	{
		return new PageRecord(page.GetNumber(), LocalizedStrings.LocalizedString086(), null, null, null, null, true);
	}

	static private TableDefinition3 CloneTableDefinition3ForReport(TableDefinition3 record)
	{
		return new TableDefinition3(record.GetId(), LocalizedStrings.LocalizedString086(), null, null, -1, -1, 0, null, null, null, null, null, null, true);
	}

	/// <summary>
	/// Takes the id from GetId, where CloneAccountChoice uses GetIdentifier.
	/// </summary>
	static private AccountChoice CloneAccountChoiceForReport(AccountChoice choice)
	{
		return new AccountChoice(choice.GetId(), LocalizedStrings.LocalizedString086(), null, null, null, null, null, null, null, null, null, null, null, null, false, true);
	}

	static private ReportRow CloneReportRowForReport(ReportRow row)
	{
		return new ReportRow(row.GetId(), LocalizedStrings.LocalizedString086(), null, null, null, null, null, null, true);
	}

	/// <summary>
	/// Takes the id from GetNumber, where CloneItemDetails uses GetIdentifier.
	/// </summary>
	static private ItemDetails CloneItemDetailsForReport(ItemDetails item)
	{
		return new ItemDetails(item.GetNumber(), LocalizedStrings.LocalizedString086(), null, null, null, null, false, null, null, null, null, true);
	}

	/// <summary>
	/// Orders by date, then by id as tie-breaker: two records on the same date with ids 3 and 7
	/// compare negative, so 3 sorts first.
	/// </summary>
	static private int CompareByDateAndTime(AppointmentRecord left, AppointmentRecord right)
	{
		DateTime leftDate = left.GetDate();
		int result;
		result = leftDate.CompareTo(right.GetDate());
		if (result != 0)
		{ 
			return result; 
		}

		return left.GetId().CompareTo(right.GetId());
	}

	static private bool IsNotDeleted(ExtendedRecord2 record)
	{
		return !(record.GetFlagged());
	}

	/// <summary>
	/// Exact complement of IsNotDeleted; both read GetFlagged.
	/// </summary>
	static private bool IsDeleted(ExtendedRecord2 record)
	{
		return record.GetFlagged();
	}

	static private bool IsNull(IndexPair pair)
	{
		return pair == null;
	}

	static private int GetFirstCode(IndexPair pair)
	{
		return pair.GetRow();
	}

	static private int GetSecondCode(IndexPair pair)
	{
		return pair.GetColumn();
	}

	/// <summary>
	/// Matches crosswise: the key's second value against the target's start index and its first
	/// value against the end index.
	/// </summary>
	private sealed class ItemFilter2
	{
		public ItemKey target;

		public bool Matches(RecordService.DependencyKey key)
		{
			return key.GetSecond() == this.target.GetStartIndex() && key.GetFirst() == this.target.GetEndIndex();
		}
	}

	private sealed class ItemBinding
	{
		/// <summary>
		/// Starts at -1 rather than 0 until a caller sets it.
		/// </summary>
		public int retries = -1;

		public bool isReady;

		public ColumnInfo owner;
	}

	/// <summary>
	/// Holds one account's session state: a volatile state that starts Idle, a creation time from
	/// the local clock, a counter and a sequence, two byte buffers, key parameters and a list of
	/// pending messages.
	/// </summary>
	internal sealed class UserSession
	{
		/// <summary>
		/// Volatile so that the swap to a new list in DrainPendingMessages is seen by other threads
		/// reading the field.
		/// </summary>
		volatile private List<FlagRecordBase> pendingMessages = new List<FlagRecordBase>(10);

		public UserSession(Account account)
		{
			this.account = account;
			createdAt = DateTime.Now;
			state = RecordService.SessionState.Idle;
		}

		private Account account;

		private DateTime createdAt;

		volatile private RecordService.SessionState state;

		/// <summary>
		/// Incremented with a plain ++, unlike sequence, which always goes through Interlocked.
		/// </summary>
		private int counter;

		private long sequence;

		private byte[] sendBuffer;

		private byte[] receiveBuffer;

		private RecordService.KeyParameters keyPair;

		private bool authenticated;

		public RecordService.KeyParameters GetKeyPair()
		{
			return keyPair;
		}

		public void SetKeyPair(RecordService.KeyParameters value)
		{
			keyPair = value;
		}

		public bool IsAuthenticated()
		{
			return authenticated;
		}

		public void SetAuthenticated(bool value)
		{
			authenticated = value;
		}

		public int GetCounter()
		{
			return counter;
		}

		public void IncrementCounter()
		{
			counter++;
		}

		/// <summary>
		/// Returns the value after incrementing, so the first call on a fresh session returns 1.
		/// </summary>
		public long NextSequence()
		{
			return Interlocked.Increment(ref sequence);
		}

		public long ReadSequence()
		{
			return Interlocked.Read(ref sequence);
		}

		public void SetSequence(long value)
		{
			Interlocked.Exchange(ref sequence, value);
		}

		public byte[] GetSendBuffer()
		{
			return sendBuffer;
		}

		public void SetSendBuffer(byte[] value)
		{
			sendBuffer = value;
		}

		public byte[] GetReceiveBuffer()
		{
			return receiveBuffer;
		}

		public void SetReceiveBuffer(byte[] value)
		{
			receiveBuffer = value;
		}

		public Account GetAccount()
		{
			return account;
		}

		public DateTime GetCreatedAt()
		{
			return createdAt;
		}

		public void SetCreatedAt(DateTime value)
		{
			createdAt = value;
		}

		public RecordService.SessionState GetState()
		{
			return state;
		}

		public void SetState(RecordService.SessionState value)
		{
			state = value;
		}

		/// <summary>
		/// Returns null, not an empty list, when nothing is queued; otherwise it hands out the
		/// current list and installs a new one with room for the old count plus 10, e.g. 5 drained
		/// messages leave capacity 15.
		/// </summary>
		public List<FlagRecordBase> DrainPendingMessages()
		{
			if (pendingMessages.Count == 0)
				return null;
			
			List<FlagRecordBase> drained = this.pendingMessages;
			this.pendingMessages = new List<FlagRecordBase>(drained.Count + 10);
			return drained;
		}

		public void EnqueuePendingMessage(FlagRecordBase message)
		{
			pendingMessages.Add(message);
		}
	}

	/// <summary>
	/// Bundles a filter and a transform over T0 with a transform over T1; the setters are private,
	/// so the three delegates are fixed once constructed.
	/// </summary>
	private sealed class Pipeline<T0, T1>
			where T0 : StatefulRecordBase where T1 : ColumnSetBase
	{
		public Pipeline(Func<T0, bool> filter, Func<T0, T0> transform, Func<T1, T1> secondTransform)
		{
			SetFilter(filter);
			SetTransform(transform);
			SetSecondTransform(secondTransform);
		}

		private Func<T0, bool> filter;

		public Func<T0, bool> GetFilter()
		{
			return filter;
		}

		private void SetFilter(Func<T0, bool> value)
		{
			filter = value;
		}

		private Func<T0, T0> transform;

		public Func<T0, T0> GetTransform()
		{
			return transform;
		}

		private void SetTransform(Func<T0, T0> value)
		{
			transform = value;
		}

		private Func<T1, T1> secondTransform;

		public Func<T1, T1> GetSecondTransform()
		{
			return secondTransform;
		}

		private void SetSecondTransform(Func<T1, T1> value)
		{
			secondTransform = value;
		}

		/// <summary>
		/// Invokes the stored delegate directly, so a null transform throws here.
		/// </summary>
		public T0 ApplyTransform(T0 item)
		{
			return this.GetTransform().Invoke(item);
		}

		public T1 ApplySecondTransform(T1 item)
		{
			return this.GetSecondTransform().Invoke(item);
		}
	}

	/// <summary>
	/// Two-int key with value equality, so it can serve as a dictionary or set key.
	/// </summary>
	private sealed class DependencyKey
	{
		public DependencyKey(int first, int second)
		{
			SetFirst(first);
			SetSecond(second);
		}

		private int first;

		public int GetFirst()
		{
			return first;
		}

		private void SetFirst(int value)
		{
			first = value;
		}

		private int second;

		public int GetSecond()
		{
			return second;
		}

		private void SetSecond(int value)
		{
			second = value;
		}

		public override bool Equals(object obj)
		{
			RecordService.DependencyKey other = obj as RecordService.DependencyKey;
			if (other == null)
				return false;
			return this.GetFirst() == other.GetFirst() && this.GetSecond() == other.GetSecond();
		}

		public override int GetHashCode()
		{
			// XOR of the two ints; int.GetHashCode returns the value itself, so (1,2) and (2,1)
			// both hash to 3 and any (n,n) hashes to 0, leaving Equals to tell them apart.
			return (this.GetFirst() ^ this.GetSecond()).GetHashCode();
		}
	}

	/// <summary>
	/// Fields are public and set by the caller.
	/// </summary>
	private sealed class ContextBundle
	{
		public ReportDefinition options;

		public RecordService owner;

		public DateRange2[] lines;

		public DateStamp[] rows;
	}

	/// <summary>
	/// A mutable struct: assigning it copies both array references, so setters on a copy leave the
	/// original untouched.
	/// </summary>
	private struct PagedResult<T0, T1>
		where T0 : ColumnSetBase where T1 : StatefulRecordBase
	{
		private T0[] firstArray;

		public T0[] GetFirstArray()
		{
			return firstArray;
		}

		public void SetFirstArray(T0[] value)
		{
			firstArray = value;
		}

		private T1[] secondArray;

		public T1[] GetSecondArray()
		{
			return secondArray;
		}

		public void SetSecondArray(T1[] value)
		{
			secondArray = value;
		}
	}

	/// <summary>
	/// Reuses a pipeline whose type arguments are swapped relative to its own and applies only that
	/// pipeline's second transform.
	/// </summary>
	private sealed class ReverseMapper<T0, T1>
		where T0 : ColumnSetBase where T1 : StatefulRecordBase
	{
		public RecordService.Pipeline<T1, T0> mapper;

		public T0 Map(T0 item)
		{
			return this.mapper.GetSecondTransform().Invoke(item);
		}
	}

	private sealed class FilterContext
	{
		public int[] allowedIds;

		/// <summary>
		/// Linear Contains over the array, tested against the listing's identifier.
		/// </summary>
		public bool Matches(Listing listing)
		{
			return this.allowedIds.Contains(listing.GetIdentifier());
		}
	}

	private sealed class ImportBatch
	{
		public ResultCode status;

		public string message;

		public TableDefinition4 payload;

		public TableRecord2 details;

		public NestedGraphRecord history;

		public ViewSchema entries;

		public ItemSource errors;

		public SchemaTable profile;

		public TableDefinition2 meta;
	}

	private sealed class QueryResult
	{
		public EntryData entry;

		public ExchangeReply68 context;
	}

	/// <summary>
	/// Code and message pair that ProcessRequest turns into a GenericReply after BuildErrorResult
	/// fills it.
	/// </summary>
	private sealed class ErrorInfo
	{
		private string message;

		public string GetMessage()
		{
			return message;
		}

		public void SetMessage(string value)
		{
			message = value;
		}

		private ResultCode code;

		public ResultCode GetCode()
		{
			return code;
		}

		public void SetCode(ResultCode value)
		{
			code = value;
		}
	}

	/// <summary>
	/// Record and tracker have private setters and are set only in the constructor, which also
	/// gives each entry its own new ProtocolClient and starts it not open.
	/// </summary>
	private sealed class ServerEntry
	{
		public ServerEntry(EntryData record)
		{
			SetRecord(record);
			SetTracker(new ProtocolClient());
			SetOpen(false);
		}

		private int position;

		public int GetPosition()
		{
			return position;
		}

		public void SetPosition(int value)
		{
			position = value;
		}

		private bool isOpen;

		public bool IsOpen()
		{
			return isOpen;
		}

		public void SetOpen(bool value)
		{
			isOpen = value;
		}

		private EntryData record;

		public EntryData GetRecord()
		{
			return record;
		}

		private void SetRecord(EntryData value)
		{
			record = value;
		}

		private string label;

		public string GetLabel()
		{
			return label;
		}

		public void SetLabel(string value)
		{
			label = value;
		}

		private bool isDirty;

		public bool IsDirty()
		{
			return isDirty;
		}

		public void SetDirty(bool value)
		{
			isDirty = value;
		}

		private byte[] buffer;

		public byte[] GetBuffer()
		{
			return buffer;
		}

		public void SetBuffer(byte[] value)
		{
			buffer = value;
		}

		private ProtocolClient tracker;

		public ProtocolClient GetTracker()
		{
			return tracker;
		}

		private void SetTracker(ProtocolClient value)
		{
			tracker = value;
		}
	}

	private sealed class Collector<T0, T1>
		where T0 : StatefulRecordBase where T1 : ColumnSetBase
	{
		private T1[] firstItems;

		/// <summary>
		/// Copies both lists into arrays, so later changes to the lists are not seen; the array
		/// constructor below keeps the caller's arrays as given.
		/// </summary>
		public Collector(List<T1> firstItems, List<T0> secondItems)
		{
			SetFirstItems(firstItems.ToArray());
			SetSecondItems(secondItems.ToArray());
		}

		public Collector(T1[] firstItems, T0[] secondItems)
		{
			SetFirstItems(firstItems);
			SetSecondItems(secondItems);
		}

		public T1[] GetFirstItems()
		{
			return firstItems;
		}

		private void SetFirstItems(T1[] value)
		{
			firstItems = value;
		}

		private T0[] secondItems;

		public T0[] GetSecondItems()
		{
			return secondItems;
		}

		private void SetSecondItems(T0[] value)
		{
			secondItems = value;
		}
	}

	/// <summary>
	/// Four independent fields with public setters; nothing here ties code and status together.
	/// </summary>
	private sealed class ExecutionResult
	{
		private int code;

		public int GetCode()
		{
			return code;
		}

		public void SetCode(int value)
		{
			code = value;
		}

		private string reason;

		public string GetReason()
		{
			return reason;
		}

		public void SetReason(string value)
		{
			reason = value;
		}

		private ResultCode status;

		public ResultCode GetStatus()
		{
			return status;
		}

		public void SetStatus(ResultCode value)
		{
			status = value;
		}

		private string detail;

		public string GetDetail()
		{
			return detail;
		}

		public void SetDetail(string value)
		{
			detail = value;
		}
	}

	/// <summary>
	/// Stores each value both as a BigInteger and as a byte array exactly as supplied; nothing here
	/// checks that the two forms agree or copies the arrays.
	/// </summary>
	internal sealed class KeyParameters
	{
		public KeyParameters(BigInteger modulus, BigInteger exponent, BigInteger privateExponent, byte[] modulusBytes, byte[] exponentBytes, byte[] privateBytes)
		{
			SetModulus(modulus);
			SetExponent(exponent);
			SetPrivateExponent(privateExponent);
			SetModulusBytes(modulusBytes);
			SetExponentBytes(exponentBytes);
			SetPrivateBytes(privateBytes);
		}

		private BigInteger modulus;

		public BigInteger GetModulus()
		{
			return modulus;
		}

		private void SetModulus(BigInteger value)
		{
			modulus = value;
		}

		private BigInteger exponent;

		public BigInteger GetExponent()
		{
			return exponent;
		}

		private void SetExponent(BigInteger value)
		{
			exponent = value;
		}

		private BigInteger privateExponent;

		public BigInteger GetPrivateExponent()
		{
			return privateExponent;
		}

		private void SetPrivateExponent(BigInteger value)
		{
			privateExponent = value;
		}

		private byte[] modulusBytes;

		public byte[] GetModulusBytes()
		{
			return modulusBytes;
		}

		private void SetModulusBytes(byte[] value)
		{
			modulusBytes = value;
		}

		private byte[] exponentBytes;

		public byte[] GetExponentBytes()
		{
			return exponentBytes;
		}

		private void SetExponentBytes(byte[] value)
		{
			exponentBytes = value;
		}

		private byte[] privateBytes;

		public byte[] GetPrivateBytes()
		{
			return privateBytes;
		}

		private void SetPrivateBytes(byte[] value)
		{
			privateBytes = value;
		}
	}

	private sealed class AccountMatcher
	{
		public ItemDetails target;

		/// <summary>
		/// Both methods apply the same test: amount id equal to the target's GetNumber.
		/// </summary>
		public bool MatchesCode(AmountRecord amount)
		{
			return amount.GetId() == this.target.GetNumber();
		}

		public bool MatchesCodeAlt(AmountRecord amount)
		{
			return amount.GetId() == this.target.GetNumber();
		}
	}

	private sealed class FilterContext2
	{
		public RecordService.ContextBundle bundle;

		public int[] ids;

		public bool ContainsId(EntryData entry)
		{
			return this.ids.Contains(entry.GetId());
		}
	}

	private sealed class ColumnFilter
	{
		public ReportColumnInfo owner;

		/// <summary>
		/// Null stamps never match, so arrays with gaps can be filtered without a separate null
		/// check.
		/// </summary>
		public bool MatchesOwner(DateStamp stamp)
		{
			return stamp != null && stamp.GetSequence() == this.owner.GetColumnId();
		}
	}

	private sealed class Cache<T0, T1>
		where T0 : ColumnSetBase where T1 : StatefulRecordBase
	{
		public RecordService.ReverseMapper<T0, T1> mapper;

		public HashSet<int> seenIds;

		/// <summary>
		/// Tests the item's identifier against the seen set.
		/// </summary>
		public bool ContainsSeen(T0 item)
		{
			return this.seenIds.Contains(item.GetIdentifier());
		}
	}

	private sealed class PayDirectionFilter
	{
		public CodeErrorResult source;

		public RecordService.UserSession session;

		/// <summary>
		/// Checks the item against the account's allowed ids, read afresh from the session on each
		/// call.
		/// </summary>
		public bool MatchesAllowed(ItemDetails item)
		{
			return this.session.GetAccount().GetAllowedIds().Contains(item.GetIdentifier());
		}

		/// <summary>
		/// Compares the item identifier with the source's GetCode value.
		/// </summary>
		public bool MatchesSource(ItemDetails item)
		{
			return item.GetIdentifier() == this.source.GetCode();
		}
	}

	private sealed class AwzIdFilter
	{
		public int[] ids;

		/// <summary>
		/// The ids are tested against the record's GetWidth value, not its id; AwzIdListFilter
		/// applies the same test.
		/// </summary>
		public bool MatchesAwzId(TableDefinition3 record)
		{
			return this.ids.Contains(record.GetWidth());
		}
	}

	private sealed class ItemFilterContext
	{
		public ExportOptions ledger;

		public bool MatchesLedger(RecordService.UserSession session)
		{
			// A session matches when its account's GetLimit equals the ledger's GetIdentifier3.
			return session.GetAccount().GetLimit() == this.ledger.GetIdentifier3();
		}
	}

	private sealed class BbaIdFilter
	{
		public int[] ids;

		public bool Matches(PageRecord page)
		{
			return this.ids.Contains(page.GetIdentifier());
		}
	}

	private sealed class AwzIdListFilter
	{
		public int[] ids;

		public bool Matches(TableDefinition3 record)
		{
			return this.ids.Contains(record.GetWidth());
		}
	}

	private sealed class ExclusionFilter
	{
		public SelectionRequestRecord source;

		/// <summary>
		/// Inverted test: true for pages absent from the source's page numbers.
		/// </summary>
		public bool IsExcluded(int page)
		{
			return !(this.source.GetPageNumbers().Contains(page));
		}
	}

	private sealed class AahFilter
	{
		public SizedMessage owner;

		/// <summary>
		/// Both methods compare the status code with the owner's revision and give the same result.
		/// </summary>
		public bool MatchesDirection(StatusRecord status)
		{
			return status.GetCode() == this.owner.GetRevision();
		}

		public bool MatchesDirectionAlt(StatusRecord status)
		{
			return status.GetCode() == this.owner.GetRevision();
		}
	}
}
