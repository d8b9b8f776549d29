/*
 * Reads and writes database rows through the shared database helper on a caller-supplied
 * ConnectionScope, with every SQL text, fragment and column name fetched from ResourceStore by
 * numeric id. Each method builds a command and binds parameters from its request object or
 * arguments. It wraps the outcome in a result type: rows or a value on success, or an error code
 * plus the exception when database.IsCriticalException says the failure is not critical, and a
 * rethrow otherwise. SaveOrUpdate, SaveValue and UpdateAmount first run a select and then pick an
 * update or an insert depending on whether it returned a row. Money amounts go to the database as
 * bytes via EncodeDecimal and come back via DecodeDecimal, with decimal.MinValue used as an
 * absent-amount marker.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{
	/// <summary>
	/// Returns every row matching e's offset as TableDefinition3 objects. Parent id, description,
	/// comment and tag are checked for DBNull before casting. The other columns are cast directly,
	/// so they must be non-null: a DBNull there throws InvalidCastException out of the loop and is
	/// not turned into an error result.
	/// </summary>
	public ProductsException LoadItemsByLink (IndexedRecord e
, ConnectionScope p)
	{
			var query = ResourceStore.ResolveString(-415753180);
			
			// The command is disposed by the using block after the finally below has closed the
			// reader, so both are released on every path, including a return from inside the
			// catch.
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415732162), e.GetOffset());
				
				// Declared outside the try so the finally block can close it. ExecuteReader has
				// its own try so that only failures while opening the reader map to
				// GetDataReaderError, while cast errors during mapping propagate.
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					// Non-critical failures become an error result carrying the exception.
					// Critical ones are rethrown by the bare throw, which keeps the original stack
					// trace.
					if (!database.IsCriticalException(ex)) {
						return new ProductsException(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					var records = new List<TableDefinition3>();
					// Columns are looked up by name, so their order in the result set does not
					// matter. An empty result simply skips the loop.
					while(reader.Read()) {
						var id = (int)reader[ResourceStore.ResolveString(-415525259)];
						var name = (string)reader[ResourceStore.ResolveString(-415591805)];
						int? parentId = null;
						if (reader[ResourceStore.ResolveString(-415528033)] != DBNull.Value) {
							parentId = (int)reader[ResourceStore.ResolveString(-415528033)];
						}
						string typeName = (string)reader[ResourceStore.ResolveString(-415591791)];
						int level = (int)reader[ResourceStore.ResolveString(-415525367)];
						int position = (int)reader[ResourceStore.ResolveString(-415525352)];
						int kind = (int)reader[ResourceStore.ResolveString(-415544705)];
						string description = null;
						if (reader[ResourceStore.ResolveString(-415591703)] != DBNull.Value) {
							description = (string)reader[ResourceStore.ResolveString(-415591703)];
						}
						string owner = (string)reader[ResourceStore.ResolveString(-415606668)];
						string code = (string)reader[ResourceStore.ResolveString(-415593758)];
						string caption = (string)reader[ResourceStore.ResolveString(-415591833)];
						string comment = null;
						if (reader[ResourceStore.ResolveString(-415611360)] != DBNull.Value) {
							comment = (string)reader[ResourceStore.ResolveString(-415611360)];
						}
						string tag = null;
						if (reader[ResourceStore.ResolveString(-415514675)] != DBNull.Value) {
							tag = (string)reader[ResourceStore.ResolveString(-415514675)];
						}
						bool isEnabled = (bool)reader[ResourceStore.ResolveString(-415514685)];
						
						var dto = new TableDefinition3(id, name, parentId, typeName, level, position, kind, description, owner, code, caption, comment, tag, isEnabled);
						records.Add(dto);
					}
					// Copies into an array of exact size. Zero matching rows produce a zero-length
					// array, not null.
					var dtos = new TableDefinition3[records.Count];
					records.CopyTo(dtos);
					return new ProductsException(dtos);
				}
				finally {
					if (reader != null) {
						// Runs even when a cast throws partway through the loop, so the reader is
						// closed before the exception leaves the method.
						reader.Close();
					}
				}
			}
		}
	
	
	/// <summary>
	/// Returns the boolean column of the first row of a query whose suffix depends on e's locked
	/// state. No row yields a successful false, not an error.
	/// </summary>
	public FlagResult2 CheckEntriesInRange (IndexedRecord4 e
, ConnectionScope p)
	{
			var query = ResourceStore.ResolveString(-415752287);
			// Plain concatenation picks one of two suffixes here, whereas the methods below use
			// string.Format to fill placeholders.
			if (e.GetIsLocked()) {
				query += ResourceStore.ResolveString(-415752505);
			}
			else {
				query += ResourceStore.ResolveString(-415752480);
			}
			
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415732162), e.GetIndex());
				database.AddParameter(command, ResourceStore.ResolveString(-415527848), e.GetCount());
				database.AddParameter(command, ResourceStore.ResolveString(-415747416), e.GetLevel());
				// The parameter set follows the locked branch: a locked check binds index, count
				// and level, and an unlocked check also binds kind.
				if (!e.GetIsLocked()) {
					database.AddParameter(command, ResourceStore.ResolveString(-415747429), e.GetKind());
				}
				
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new FlagResult2(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					// Only the first row is read; any further rows are ignored.
					if (!reader.Read()){
						return new FlagResult2(false);
					}
					var flag = (bool)reader[ResourceStore.ResolveString(-415752546)];
					return new FlagResult2(flag);
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}
			}
		}
	
	
	/// <summary>
	/// Writes e's value in two round trips. A select binding the same index, count, level and
	/// optional kind parameters decides whether a matching row exists. Then either an update of
	/// that row or an insert of a new one runs on the same ConnectionScope.
	/// </summary>
	public ActionResult SaveOrUpdate (PaymentLockRequest e
, ConnectionScope p)
	{
			bool isExist = false;
			var query = ResourceStore.ResolveString(-415752533);
			if (e.GetIsLocked()) {
				// string.Format fills the query's placeholder with a fragment chosen by the locked
				// flag. The select and the update below choose by the same rule, so they target
				// the same rows.
				query = string.Format(query, ResourceStore.ResolveString(-415747370));
			}
			else {
				query = string.Format(query, ResourceStore.ResolveString(-415747334));
			}
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415732162), e.GetIndex());
				database.AddParameter(command, ResourceStore.ResolveString(-415527848), e.GetCount());
				database.AddParameter(command, ResourceStore.ResolveString(-415747416), e.GetLevel());
				if (!e.GetIsLocked()) {
					database.AddParameter(command, ResourceStore.ResolveString(-415747429), e.GetKind());
				}
				
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new ActionResult(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					// Only whether a row exists matters here; no column is read.
					if (!reader.Read()){
						isExist = false;
					}
					else {
						isExist = true;
					}
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}
			}
			// The reader and the first command are already disposed at this point, so the write
			// command does not overlap them.
			if (isExist){
				query = ResourceStore.ResolveString(-415753792);
				if (e.GetIsLocked()) {
					query = string.Format(query, ResourceStore.ResolveString(-415747370));
				}
				else {
					query = string.Format(query, ResourceStore.ResolveString(-415747334));
				}
				using (var command = database.CreateCommand(p, query)){
					database.AddParameter(command, ResourceStore.ResolveString(-415732162), e.GetIndex());
					database.AddParameter(command, ResourceStore.ResolveString(-415527848), e.GetCount());
					database.AddParameter(command, ResourceStore.ResolveString(-415747416), e.GetLevel());
					// The update alone binds the new value. The kind parameter is added only for
					// unlocked requests, as in the select.
					database.AddParameter(command, ResourceStore.ResolveString(-415754226), e.GetValue());
					if (!e.GetIsLocked()) {
						database.AddParameter(command, ResourceStore.ResolveString(-415747429), e.GetKind());
					}
					try {
						command.ExecuteNonQuery();
					}
					catch (Exception ex){
						if (!database.IsCriticalException(ex)) {
							return new ActionResult(DatabaseErrorCode.GetDataReaderError, ex);
						}
						throw;
					}
				}
			}
			else {
				// The insert binds its own parameter names and always fills the kind slot. A
				// locked request stores 0 there, so a locked e with kind 7 inserts kind 0.
				query = ResourceStore.ResolveString(-415754220);
				using (var command = database.CreateCommand(p, query)){
					database.AddParameter(command, ResourceStore.ResolveString(-415753403), e.GetIndex());
					database.AddParameter(command, ResourceStore.ResolveString(-415753389), e.GetCount());
					database.AddParameter(command, ResourceStore.ResolveString(-415753356), e.GetLevel());
					database.AddParameter(command, ResourceStore.ResolveString(-415754226), e.GetValue());
					if (e.GetIsLocked()) {
						database.AddParameter(command, ResourceStore.ResolveString(-415753444), 0);
					}
					else {
						database.AddParameter(command, ResourceStore.ResolveString(-415753444), e.GetKind());
					}
					try {
						command.ExecuteNonQuery();
					}
					catch (Exception ex){
						if (!database.IsCriticalException(ex)) {
							return new ActionResult(DatabaseErrorCode.GetDataReaderError, ex);
						}
						throw;
					}
				}
			}
			// A result built with no arguments signals success.
			return new ActionResult();
		}
	
	
	/// <summary>
	/// Checks existence for e's priority, binding level as a second parameter only when e is not
	/// locked. A query with no row yields a successful false.
	/// </summary>
	public ExistsResult HasRecord (PrioritizedRecord e
, ConnectionScope p)
	{
			var query = ResourceStore.ResolveString(-415753435);
			if (e.GetIsLocked()) {
				query = string.Format(query, ResourceStore.ResolveString(-415753335));
			}
			else {
				query = string.Format(query, ResourceStore.ResolveString(-415753324));
			}
			
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415747416), e.GetPriority());
				if (!e.GetIsLocked()) {
					database.AddParameter(command, ResourceStore.ResolveString(-415747429), e.GetLevel());
				}
				
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new ExistsResult(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					if (!reader.Read()){
						return new ExistsResult(false);
					}
					var exists = (bool)reader[ResourceStore.ResolveString(-415753284)];
					return new ExistsResult(exists);
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}
			}
		}
	
	
	/// <summary>
	/// Upserts a boolean using the same select text and locked fragments as HasRecord, taking plain
	/// arguments instead of a request object. The select result chooses between the update and
	/// insert queries.
	/// </summary>
	public ViewFault SaveValue (int priority, int level, bool value, bool isLocked
, ConnectionScope p)
	{
			bool isExist = false;
			var query = ResourceStore.ResolveString(-415753435);
			if (isLocked) {
				query = string.Format(query, ResourceStore.ResolveString(-415753335));
			}
			else {
				query = string.Format(query, ResourceStore.ResolveString(-415753324));
			}
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415747416), priority);
				if (!isLocked) {
					database.AddParameter(command, ResourceStore.ResolveString(-415747429), level);
				}
				
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new ViewFault(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					if (!reader.Read()){
						isExist = false;
					}
					else {
						isExist = true;
					}
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}
			}
			// The update uses the same locked fragment as the select, so it changes exactly the
			// row the select found.
			if (isExist){
				query = ResourceStore.ResolveString(-415753654);
				if (isLocked) {
					query = string.Format(query, ResourceStore.ResolveString(-415753335));
				}
				else {
					query = string.Format(query, ResourceStore.ResolveString(-415753324));
				}
				using (var command = database.CreateCommand(p, query)){
					database.AddParameter(command, ResourceStore.ResolveString(-415747416), priority);
					database.AddParameter(command, ResourceStore.ResolveString(-415753672), value);
					if (!isLocked) {
						database.AddParameter(command, ResourceStore.ResolveString(-415747429), level);
					}
					try {
						command.ExecuteNonQuery();
					}
					catch (Exception ex){
						if (!database.IsCriticalException(ex)) {
							return new ViewFault(DatabaseErrorCode.GetDataReaderError, ex);
						}
						throw;
					}
				}
			}
			else {
				query = ResourceStore.ResolveString(-415753529);
				using (var command = database.CreateCommand(p, query)){
					// In the insert a locked call writes 0 into the level slot, whatever level was
					// passed. For example, isLocked true with level 3 stores 0.
					database.AddParameter(command, ResourceStore.ResolveString(-415756701), priority);
					if (isLocked) {
						database.AddParameter(command, ResourceStore.ResolveString(-415756686), 0);
					}
					else {
						database.AddParameter(command, ResourceStore.ResolveString(-415756686), level);
					}
					database.AddParameter(command, ResourceStore.ResolveString(-415753672), value);
					try {
						command.ExecuteNonQuery();
					}
					catch (Exception ex){
						if (!database.IsCriticalException(ex)) {
							return new ViewFault(DatabaseErrorCode.GetDataReaderError, ex);
						}
						throw;
					}
				}
			}
			return new ViewFault();
		}
	
	
	/// <summary>
	/// Lists id and amount pairs for e's priority (and its level when unlocked) and totals them.
	/// The template has two placeholders: the amount column, picked by the active flag, and the
	/// filter, picked by the locked flag. UpdateAmount chooses both fragments by the same rules, so
	/// a read with a given flag pair sees what the matching write stored.
	/// </summary>
	public BalanceResult SumAmounts (PrioritizedRecord e
, ConnectionScope p)
	{
			var query = ResourceStore.ResolveString(-415701688);
			string amountColumn = null;
			if (e.GetIsActive()) {
				amountColumn = ResourceStore.ResolveString(-415701521);
			}
			else {
				amountColumn = ResourceStore.ResolveString(-415618582);
			}
			string filter = null;
			if (e.GetIsLocked()) {
				filter = ResourceStore.ResolveString(-415753335);
			}
			else {
				filter = ResourceStore.ResolveString(-415753324);
			}
			query = string.Format(query, amountColumn, filter);
			var records = new List<AmountRecord>();
			
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415747416), e.GetPriority());
				if (!e.GetIsLocked()) {
					database.AddParameter(command, ResourceStore.ResolveString(-415747429), e.GetLevel());
				}
				
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new BalanceResult(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					decimal sum = 0;
					while (reader.Read()) {
						int id = (int)reader[ResourceStore.ResolveString(-415531201)];
						// The amount column holds bytes that DecodeDecimal turns back into a
						// decimal, mirroring the EncodeDecimal call used when writing.
						decimal amount = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415701517)]);
						// decimal.MinValue marks an absent amount, and UpdateAmount's insert
						// writes it into the column it is not setting. Such rows are left out of
						// both the list and the total. For example, stored amounts 10, MinValue
						// and 5 give two records and a sum of 15.
						if (amount != decimal.MinValue) {
							records.Add(new AmountRecord(id, amount));
							try {
								// Decimal addition is checked and throws OverflowException when
								// the total passes decimal's range. That case returns
								// DecimalOperationOverflow, and the records gathered so far are
								// discarded.
								sum += amount;
							}
							catch (OverflowException ex) {
								return new BalanceResult(DatabaseErrorCode.DecimalOperationOverflow, ex);
							}
						}
					}
					return new BalanceResult(records.ToArray(), sum);
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}
			}
		}
	
	
	/// <summary>
	/// Upserts one encoded amount, keyed by priority, by level when not locked, and by flags, which
	/// are always bound. isActive picks which of the two amount columns receives the value.
	/// </summary>
	public RowResult UpdateAmount (int priority, int level, bool isLocked, bool isActive, int flags, decimal amount
, ConnectionScope p)
	{
			bool isExist = false;
			var query = ResourceStore.ResolveString(-415701629);
			if (isLocked) {
				query = string.Format(query, ResourceStore.ResolveString(-415753335));
			}
			else {
				query = string.Format(query, ResourceStore.ResolveString(-415753324));
			}
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415747416), priority);
				if (!isLocked) {
					database.AddParameter(command, ResourceStore.ResolveString(-415747429), level);
				}
				database.AddParameter(command, ResourceStore.ResolveString(-415741209), flags);
				
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new RowResult(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					if (!reader.Read()){
						isExist = false;
					}
					else {
						isExist = true;
					}
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}
			}
			// The update fills two placeholders: the amount column chosen by isActive and the
			// filter chosen by isLocked. These are the same fragments SumAmounts uses for reading.
			if (isExist){
				query = ResourceStore.ResolveString(-415702010);
				string amountColumn = null;
				if (isActive) {
					amountColumn = ResourceStore.ResolveString(-415701521);
				}
				else {
					amountColumn = ResourceStore.ResolveString(-415618582);
				}
				string filter = null;
				if (isLocked) {
					filter = ResourceStore.ResolveString(-415753335);
				}
				else {
					filter = ResourceStore.ResolveString(-415753324);
				}
				query = string.Format(query, amountColumn, filter);
				using (var command = database.CreateCommand(p, query)){
					database.AddParameter(command, ResourceStore.ResolveString(-415747416), priority);
					if (!isLocked) {
						database.AddParameter(command, ResourceStore.ResolveString(-415747429), level);
					}
					database.AddParameter(command, ResourceStore.ResolveString(-415741209), flags);
					// The amount goes to the database as the bytes EncodeDecimal returns, not as a
					// decimal parameter.
					database.AddParameter(command, ResourceStore.ResolveString(-415701873), EncodeDecimal(amount));
					try {
						command.ExecuteNonQuery();
					}
					catch (Exception ex){
						if (!database.IsCriticalException(ex)) {
							return new RowResult(DatabaseErrorCode.GetDataReaderError, ex);
						}
						throw;
					}
				}
			}
			else {
				query = ResourceStore.ResolveString(-415701864);
				using (var command = database.CreateCommand(p, query)){
					database.AddParameter(command, ResourceStore.ResolveString(-415756701), priority);
					if (isLocked) {
						// A locked insert writes 0 into the level slot, matching SaveValue's
						// insert.
						database.AddParameter(command, ResourceStore.ResolveString(-415756686), 0);
					}
					else {
						database.AddParameter(command, ResourceStore.ResolveString(-415756686), level);
					}
					database.AddParameter(command, ResourceStore.ResolveString(-415741209), flags);
					// A new row gets both amount columns. The one not chosen by isActive keeps
					// decimal.MinValue, which SumAmounts then skips. For example, isActive true
					// with amount 12.5 stores 12.5 in the active column and MinValue in the
					// inactive one.
					decimal activeAmount = decimal.MinValue;
					decimal inactiveAmount = decimal.MinValue;
					if (isActive) {
						activeAmount = amount;
					}
					else {
						inactiveAmount = amount;
					}
					database.AddParameter(command, ResourceStore.ResolveString(-415701036), EncodeDecimal(inactiveAmount));
					database.AddParameter(command, ResourceStore.ResolveString(-415700995), EncodeDecimal(activeAmount));
					try {
						command.ExecuteNonQuery();
					}
					catch (Exception ex){
						if (!database.IsCriticalException(ex)) {
							return new RowResult(DatabaseErrorCode.GetDataReaderError, ex);
						}
						throw;
					}
				}
			}
			return new RowResult();
		}
	
	
	/// <summary>
	/// Inserts one row built from e. An empty group, reference or secondary id is bound as
	/// DBNull.Value. The (object) cast gives the conditional expression a common type with DBNull.
	/// </summary>
	public FmaSaveException InsertRecord (AddedRecord e
, ConnectionScope p)
	{
			var query = ResourceStore.ResolveString(-415701118);
			
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415526521), e.GetParentId());
				database.AddParameter(command, ResourceStore.ResolveString(-415701348), e.GetDate());
				database.AddParameter(command, ResourceStore.ResolveString(-415523858), e.GetGroupId().HasValue ? (object)e.GetGroupId().Value : DBNull.Value);
				// Amount and balance are stored as EncodeDecimal bytes, the same encoding the
				// amount methods use.
				database.AddParameter(command, ResourceStore.ResolveString(-415701340), EncodeDecimal(e.GetAmount()));
				database.AddParameter(command, ResourceStore.ResolveString(-415701319), EncodeDecimal(e.GetBalance()));
				database.AddParameter(command, ResourceStore.ResolveString(-415529530), e.GetMemo());
				database.AddParameter(command, ResourceStore.ResolveString(-415702706), e.GetCategory());
				database.AddParameter(command, ResourceStore.ResolveString(-415702718), e.GetStatus());
				database.AddParameter(command, ResourceStore.ResolveString(-415702702), e.GetIsPosted());
				database.AddParameter(command, ResourceStore.ResolveString(-415730560), e.GetReferenceId().HasValue ? (object)e.GetReferenceId().Value : DBNull.Value);
				database.AddParameter(command, ResourceStore.ResolveString(-415732474), e.GetSecondaryId().HasValue ? (object)e.GetSecondaryId().Value : DBNull.Value);
				database.AddParameter(command, ResourceStore.ResolveString(-415741209), e.GetFlags());
				
				try {
					command.ExecuteNonQuery();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						// Insert failures report InsertError, unlike the read paths, which report
						// GetDataReaderError.
						return new FmaSaveException(DatabaseErrorCode.InsertError, ex);
					}
					throw;
				}
				return new FmaSaveException();
			}
		}
	
	
	/// <summary>
	/// Binds the same columns and null handling as InsertRecord plus the row id, and reports
	/// failures as UpdateError.
	/// </summary>
	public FmaSaveException UpdateRecord (PaymentEntry e
, ConnectionScope p)
	{
			var query = ResourceStore.ResolveString(-415702658);
			
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415755293), e.GetId());
				database.AddParameter(command, ResourceStore.ResolveString(-415526521), e.GetParentId());
				database.AddParameter(command, ResourceStore.ResolveString(-415701348), e.GetDate());
				database.AddParameter(command, ResourceStore.ResolveString(-415523858), e.GetGroupId().HasValue ? (object)e.GetGroupId().Value : DBNull.Value);
				database.AddParameter(command, ResourceStore.ResolveString(-415701340), EncodeDecimal(e.GetAmount()));
				database.AddParameter(command, ResourceStore.ResolveString(-415701319), EncodeDecimal(e.GetBalance()));
				database.AddParameter(command, ResourceStore.ResolveString(-415529530), e.GetMemo());
				database.AddParameter(command, ResourceStore.ResolveString(-415702706), e.GetCategory());
				database.AddParameter(command, ResourceStore.ResolveString(-415702718), e.GetStatus());
				database.AddParameter(command, ResourceStore.ResolveString(-415702702), e.GetIsPosted());
				database.AddParameter(command, ResourceStore.ResolveString(-415730560), e.GetReferenceId().HasValue ? (object)e.GetReferenceId().Value : DBNull.Value);
				database.AddParameter(command, ResourceStore.ResolveString(-415732474), e.GetSecondaryId().HasValue ? (object)e.GetSecondaryId().Value : DBNull.Value);
				database.AddParameter(command, ResourceStore.ResolveString(-415741209), e.GetFlags());
				
				try {
					command.ExecuteNonQuery();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new FmaSaveException(DatabaseErrorCode.UpdateError, ex);
					}
					throw;
				}
				return new FmaSaveException();
			}
		}
	
	
	/// <summary>
	/// Deletes by e's row index, bound under the same parameter name that UpdateRecord uses for the
	/// id. The count of affected rows is not read, so a delete that matches no row still returns
	/// success.
	/// </summary>
	public FmaSaveException DeleteRecord (RowCursor e
, ConnectionScope p)
	{
			var query = ResourceStore.ResolveString(-415702919);
			
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415755293), e.GetRowIndex());
				
				try {
					command.ExecuteNonQuery();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new FmaSaveException(DatabaseErrorCode.DeleteError, ex);
					}
					throw;
				}
				return new FmaSaveException();
			}
		}
	
	
	/// <summary>
	/// Maps rows into TableDefinition3 the same way LoadItemsByLink does, filtered by offset and
	/// length. The caption comes from a different column name than in LoadItemsByLink.
	/// </summary>
	public ProductsException ListByRange (RangedBlock e
, ConnectionScope p)
	{
			var query = ResourceStore.ResolveString(-415702991);
			
			using (var command = database.CreateCommand(p, query)){
				database.AddParameter(command, ResourceStore.ResolveString(-415732162), e.GetOffset());
				database.AddParameter(command, ResourceStore.ResolveString(-415527848), e.GetLength());
				
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new ProductsException(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					var records = new List<TableDefinition3>();
					while(reader.Read()) {
						var id = (int)reader[ResourceStore.ResolveString(-415525259)];
						var name = (string)reader[ResourceStore.ResolveString(-415591805)];
						int? parentId = null;
						if (reader[ResourceStore.ResolveString(-415528033)] != DBNull.Value) {
							parentId = (int)reader[ResourceStore.ResolveString(-415528033)];
						}
						string typeName = (string)reader[ResourceStore.ResolveString(-415591791)];
						int level = (int)reader[ResourceStore.ResolveString(-415525367)];
						int position = (int)reader[ResourceStore.ResolveString(-415525352)];
						string description = null;
						if (reader[ResourceStore.ResolveString(-415591703)] != DBNull.Value) {
							description = (string)reader[ResourceStore.ResolveString(-415591703)];
						}
						string owner = (string)reader[ResourceStore.ResolveString(-415606668)];
						string code = (string)reader[ResourceStore.ResolveString(-415593758)];
						int kind = (int)reader[ResourceStore.ResolveString(-415544705)];
						string caption = (string)reader[ResourceStore.ResolveString(-415702445)];
						string comment = null;
						if (reader[ResourceStore.ResolveString(-415611360)] != DBNull.Value) {
							comment = (string)reader[ResourceStore.ResolveString(-415611360)];
						}
						string tag = null;
						if (reader[ResourceStore.ResolveString(-415514675)] != DBNull.Value) {
							tag = (string)reader[ResourceStore.ResolveString(-415514675)];
						}
						bool isEnabled = (bool)reader[ResourceStore.ResolveString(-415514685)];
						
						var dto = new TableDefinition3(id, name, parentId, typeName, level, position, kind, description, owner, code, caption, comment, tag, isEnabled);
						records.Add(dto);
					}
					var dtos = new TableDefinition3[records.Count];
					records.CopyTo(dtos);
					return new ProductsException(dtos);
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}
			}
		}
	
	
	/// <summary>
	/// Builds one of two query shapes. Without a limit, a template is filled with five fragments
	/// taken from the enabled, visible and pinned flags. With a limit, a fixed query is used, and
	/// the linked id, name and date columns are read only on that path.
	/// </summary>
	public CollectionFailure SearchPaged (RangeRecord3 e
, ConnectionScope p)
	{
			string query = string.Empty;
			int? limit = e.GetLimit();
			if (!limit.HasValue) {
				query = ResourceStore.ResolveString(-415702406);
				string filter = string.Empty;
				// Both flags set leaves the filter empty, and exactly one set picks that flag's
				// fragment. Neither set returns RequestError with a null exception before any
				// command is created.
				if (e.GetEnabled() && e.GetVisible()) {
					filter = string.Empty;
				}
				else if (e.GetEnabled()) {
					filter = ResourceStore.ResolveString(-415699516);
				}
				else if (e.GetVisible()) {
					filter = ResourceStore.ResolveString(-415699570);
				}
				else {
					return new CollectionFailure(DatabaseErrorCode.RequestError, null);
				}
				string columns = string.Empty;
				string conditions = string.Empty;
				string joins = string.Empty;
				string ordering = string.Empty;
				// Pinned adds a column list, a join, conditions and an ordering. Unpinned sets
				// only the column fragment, and the other three stay empty strings, so their
				// placeholders format to nothing.
				if (e.GetPinned()) {
					columns = ResourceStore.ResolveString(-415699536);
					joins = ResourceStore.ResolveString(-415699941);
					conditions = ResourceStore.ResolveString(-415699756);
					ordering = ResourceStore.ResolveString(-415699809);
				}
				else {
					columns = ResourceStore.ResolveString(-415699785);
				}
				query = string.Format(query, filter, columns, joins, conditions, ordering);
			}
			else {
				query = ResourceStore.ResolveString(-415699089);
			}
			
			using (var command = database.CreateCommand(p, query)){
				// Start and end are bound on both paths. The limit value is bound as a third
				// parameter only when it is present.
				database.AddParameter(command, ResourceStore.ResolveString(-415756701), e.GetStart());
				database.AddParameter(command, ResourceStore.ResolveString(-415756686), e.GetEnd());
				if (e.GetLimit().HasValue) {
					database.AddParameter(command, ResourceStore.ResolveString(-415732162), e.GetLimit().Value);
				}
				
				DbDataReader reader = null;
				try {
					reader = command.ExecuteReader();
				}
				catch (Exception ex){
					if (!database.IsCriticalException(ex)) {
						return new CollectionFailure(DatabaseErrorCode.GetDataReaderError, ex);
					}
					throw;
				}
				try {
					var records = new List<AppointmentRecord>();
					while (reader.Read()) {
						int id = (int)reader[ResourceStore.ResolveString(-415699304)];
						string title = (string)reader[ResourceStore.ResolveString(-415537289)];
						DateTime date = (DateTime)reader[ResourceStore.ResolveString(-415537299)];
						bool flag = (bool)reader[ResourceStore.ResolveString(-415699296)];
						int count = (int)reader[ResourceStore.ResolveString(-415700661)];
						string caption = (string)reader[ResourceStore.ResolveString(-415591833)];
						string comment = null;
						if (reader[ResourceStore.ResolveString(-415611360)] != DBNull.Value) {
							comment = (string)reader[ResourceStore.ResolveString(-415611360)];
						}
						int? linkedId = null;
						string linkedName = null;
						DateTime? linkedDate = null;
						// Tests the same GetLimit condition that chose the fixed query, so these
						// columns are read only from that query's result.
						if (e.GetLimit().HasValue) {
							if (reader[ResourceStore.ResolveString(-415700631)] != DBNull.Value) {
								linkedId = (int)reader[ResourceStore.ResolveString(-415700631)];
							}
							if (reader[ResourceStore.ResolveString(-415700623)] != DBNull.Value) {
								linkedName = (string)reader[ResourceStore.ResolveString(-415700623)];
							}
							if (reader[ResourceStore.ResolveString(-415700709)] != DBNull.Value) {
								linkedDate = (DateTime)reader[ResourceStore.ResolveString(-415700709)];
							}
						}
						int? pinnedId = null;
						string owner = null;
						// pinnedId is cast without a DBNull check, while owner may be NULL and is
						// then left as null.
						if (e.GetPinned()) {
							pinnedId = (int)reader[ResourceStore.ResolveString(-415747177)];
							if (reader[ResourceStore.ResolveString(-415606668)] != DBNull.Value) {
								owner = (string)reader[ResourceStore.ResolveString(-415606668)];
							}
						}
						records.Add(new AppointmentRecord(id, title, date, flag, count, caption, comment, linkedId, linkedName, linkedDate, pinnedId, owner));
					}
					// Copies the rows into an array of exact size, so no rows gives an empty
					// array.
					var dtos = new AppointmentRecord[records.Count];
					records.CopyTo(dtos);
					return new CollectionFailure(dtos);
				}
				finally {
					if (reader != null) {
						reader.Close();
					}
				}
			}
		}
}
