/*
 * Runs the reporting reads against the database. QueryRecords builds its query text from
 * ResourceStore fragments and the filter arguments, binds the period parameters, and turns each
 * row into a BudgetRecord. LoadRecord reads a single row into a ConnectionInfo, using the ReadText
 * and ReadFlag column helpers. Both methods create the command through database and execute a
 * reader. Errors that database.IsCriticalException rejects come back as a GetDataReaderError
 * result, while the rest are rethrown, and the reader is closed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{
	/// <summary>
	/// Filters are appended in a fixed order: the period, then the bucket/holding mode, the
	/// reconciled mode, the once-off mode, and then the six id lists. A null id array means that
	/// dimension is not filtered. An empty array ends the call with an empty result before any
	/// command is created.
	/// </summary>
	public TableResult2 QueryRecords(DateRange2[] dateRanges, int[] categories, int[] accounts, int[] holdings, int[] descriptions, int[] exceptions, int[] buckets, SelectionMode2 reconciled, SelectionMode2 onceOffExpense, SelectionMode bucketHoldingMatch, ConnectionScope server)
	{
		string sql = ResourceStore.ResolveString(-415726653);
		// The group's Name is spliced into the query text, and its Entries are bound as command
		// parameters in the loop further down. Both come from the same call, so the text and the
		// parameters stay matched.
		NamedEntryGroup periodFilter = BuildPeriodFilter(dateRanges, ResourceStore.ResolveString(-415724117));
		sql = sql + ResourceStore.ResolveString(-415725917) + periodFilter.Name;

		// SelectAll adds nothing. Because the switch has no default, any other value outside the
		// four listed cases also leaves the query unchanged.
		if (bucketHoldingMatch != SelectionMode.SelectAll)
		{
			switch (bucketHoldingMatch)
			{
				case SelectionMode.SelectInHolding:
					sql += ResourceStore.ResolveString(-415725897);
					break;
				case SelectionMode.SelectNotInHolding:
					sql += ResourceStore.ResolveString(-415727256);
					break;
				case SelectionMode.SelectInHoldingOrEmpty:
					sql += ResourceStore.ResolveString(-415727359);
					break;
				case SelectionMode.SelectNotInHoldingOrEmpty:
					sql += ResourceStore.ResolveString(-415727123);
					break;
			}
		}

		// Only SelectNotEmpty picks the first fragment. Every other value apart from SelectAll
		// falls into the else branch.
		if (reconciled != SelectionMode2.SelectAll)
		{
			if (reconciled == SelectionMode2.SelectNotEmpty)
			{
				sql += ResourceStore.ResolveString(-415727175);
			}
			else
			{
				sql += ResourceStore.ResolveString(-415727515);
			}
		}

		// This follows the same three-way rule as the reconciled filter: SelectAll adds nothing,
		// SelectNotEmpty takes one fragment, and anything else takes the other.
		if (onceOffExpense != SelectionMode2.SelectAll)
		{
			if (onceOffExpense == SelectionMode2.SelectNotEmpty)
			{
				sql += ResourceStore.ResolveString(-415727595);
			}
			else
			{
				sql += ResourceStore.ResolveString(-415727413);
			}
		}

		// Null and empty mean different things here. An empty list can match no rows, so the query
		// is skipped entirely. For example, categories = new int[0] returns zero records even when
		// every other list is null.
		if (categories != null && categories.Length == 0) return new TableResult2(new BudgetRecord[0]); // return empty set
		// JoinIntValues output sits between a list-specific opening fragment and a closing
		// fragment. All six id lists share that same closing fragment.
		if (categories != null)
			sql = sql + ResourceStore.ResolveString(-415727363) + JoinIntValues(categories) + ResourceStore.ResolveString(-415726100);

		if (accounts != null && accounts.Length == 0) return new TableResult2(new BudgetRecord[0]); // return empty set
		if (accounts != null)
			sql = sql + ResourceStore.ResolveString(-415727485) + JoinIntValues(accounts) + ResourceStore.ResolveString(-415726100);

		if (holdings != null && holdings.Length == 0) return new TableResult2(new BudgetRecord[0]); // return empty set
		if (holdings != null)
			sql = sql + ResourceStore.ResolveString(-415724451) + JoinIntValues(holdings) + ResourceStore.ResolveString(-415726100);


		if (descriptions != null && descriptions.Length == 0) return new TableResult2(new BudgetRecord[0]); // return empty set
		if (descriptions != null)
			sql = sql + ResourceStore.ResolveString(-415724448) + JoinIntValues(descriptions) + ResourceStore.ResolveString(-415726100);


		if (exceptions != null && exceptions.Length == 0) return new TableResult2(new BudgetRecord[0]); // return empty set
		if (exceptions != null)
			sql = sql + ResourceStore.ResolveString(-415724542) + JoinIntValues(exceptions) + ResourceStore.ResolveString(-415726100);


		if (buckets != null && buckets.Length == 0) return new TableResult2(new BudgetRecord[0]); // return empty set
		if (buckets != null)
			sql = sql + ResourceStore.ResolveString(-415724511) + JoinIntValues(buckets) + ResourceStore.ResolveString(-415726100);

		// The reader is declared outside the try blocks so the finally block can see it. It stays
		// null when ExecuteReader throws.
		DbDataReader reader = null;

		// The using block disposes the command only after the inner finally has already closed the
		// reader.
		using (DbCommand command = database.CreateCommand(server, sql))
		{
			// add sql parameter for date list filtering

			foreach (KeyValueEntry param in periodFilter.Entries)
			{
				// Each entry becomes one parameter under its own Key. Their names must match those
				// in periodFilter.Name, or the query will reference unbound parameters.
				database.AddParameter(command, param.Key, param.Value);
			}

			try
			{
				try
				{
					reader = command.ExecuteReader();
				}
				catch (Exception error)
				{
					// Errors that IsCriticalException rejects become a GetDataReaderError result instead
					// of an exception. The reader is still null then, so the finally block has
					// nothing to close.
					if (!database.IsCriticalException(error))
					{
						return new TableResult2(DatabaseErrorCode.GetDataReaderError, error);
					}
					// A bare throw keeps the original stack trace of the critical exception.
					throw;
				}

				var list = new List<BudgetRecord>();
				// Columns read with a direct cast, such as (int), (string), (bool) or (DateTime),
				// assume the value is never DBNull. A DBNull there throws InvalidCastException.
				while (reader.Read())
				{
					int id = (int) reader[ResourceStore.ResolveString(-415756798)];
					int ownerId = (int) reader[ResourceStore.ResolveString(-415756133)];
					int accountId = (int) reader[ResourceStore.ResolveString(-415525259)];

					int? accountBalanceId;
					// Nullable integer columns are compared with DBNull first. Convert.ToInt32 is
					// used instead of unboxing, so any numeric provider type is accepted. A direct
					// (int) cast needs a boxed Int32 exactly.
					if (reader[ResourceStore.ResolveString(-415531220)] != DBNull.Value)
						accountBalanceId = Convert.ToInt32(reader[ResourceStore.ResolveString(-415531220)]);
					else accountBalanceId = null;

					string bucketId = (reader[ResourceStore.ResolveString(-415611920)] == DBNull.Value) ? null : (string) reader[ResourceStore.ResolveString(-415611920)];
					// Both amount columns are read as byte arrays and converted to decimal by
					// DecodeDecimal. A DBNull here fails the byte[] cast.
					decimal amount = DecodeDecimal((byte[]) reader[ResourceStore.ResolveString(-415609518)]);

					decimal enteredAmount = DecodeDecimal((byte[]) reader[ResourceStore.ResolveString(-415628831)]);

					string description = (string) reader[ResourceStore.ResolveString(-415591805)];

					string descriptionAsEntered;
					// This column goes through ToString rather than a string cast, so a non-string
					// column type still yields text.
					if (reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value) descriptionAsEntered = null;
					else descriptionAsEntered = reader[ResourceStore.ResolveString(-415611360)].ToString();

					string comment;
					if (reader[ResourceStore.ResolveString(-415602742)] == DBNull.Value) comment = null;
					else comment = (string) reader[ResourceStore.ResolveString(-415602742)];

					string ledgerLabel;
					if (reader[ResourceStore.ResolveString(-415612793)] == DBNull.Value) ledgerLabel = null;
					else ledgerLabel = (string) reader[ResourceStore.ResolveString(-415612793)];

					bool onceOff = (bool) reader[ResourceStore.ResolveString(-415698923)];

					DateTime entryDate = (DateTime) reader[ResourceStore.ResolveString(-415756778)];

					int? exceptionId;
					if (reader[ResourceStore.ResolveString(-415531057)] != DBNull.Value) exceptionId = Convert.ToInt32(reader[ResourceStore.ResolveString(-415531057)]);
					else exceptionId = null;

					string exceptionName = (reader[ResourceStore.ResolveString(-415539141)] == DBNull.Value) ? null : (string) reader[ResourceStore.ResolveString(-415539141)];

					int descriptionId = (int) reader[ResourceStore.ResolveString(-415747177)];

					int serialNo = (int) reader[ResourceStore.ResolveString(-415527568)];

					string categoryName = (string) reader[ResourceStore.ResolveString(-415593758)];

					string accountName = (string) reader[ResourceStore.ResolveString(-415606668)];

					int categoryId = (int) reader[ResourceStore.ResolveString(-415544705)];

					// Unlike most int columns above, this one goes through Convert.ToInt32, so the
					// provider may return a wider or different numeric type.
					int holdingId = Convert.ToInt32(reader[ResourceStore.ResolveString(-415531201)]);

					string descriptionSourceRef = (reader[ResourceStore.ResolveString(-415602088)] == DBNull.Value) ? null : (string) reader[ResourceStore.ResolveString(-415602088)];

					// The constructor arguments follow BudgetRecord's parameter order, not the
					// order in which the columns were read. Keep them matched by name when adding
					// a column.
					list.Add(new BudgetRecord(id, accountId, entryDate, accountBalanceId, bucketId, amount, enteredAmount, descriptionAsEntered, comment,
					                          ledgerLabel, exceptionId, exceptionName, description, descriptionId, serialNo, accountName, categoryName,
					                          categoryId, holdingId, descriptionSourceRef));
				}

				// The array is sized to the row count, so a query with no rows gives a zero-length
				// array rather than null.
				BudgetRecord[] tempList = new BudgetRecord[list.Count];
				list.CopyTo(tempList);
				return new TableResult2(tempList);
			}
			finally
			{
				// The guard covers the path where ExecuteReader threw and no reader exists.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
	}

	/// <summary>
	/// LoadRecord runs a fixed query with no parameters and uses only the first row. Any further
	/// rows are never read.
	/// </summary>
	public RecordResult2 LoadRecord(RawChunkBlob chunk, ConnectionScope server)
	{
		string sql = ResourceStore.ResolveString(-415724352);
		DbDataReader reader = null;

		using (DbCommand command = database.CreateCommand(server, sql))
		{
			try
			{
				try
				{
					reader = command.ExecuteReader();
				}
				catch (Exception error)
				{
					if (!database.IsCriticalException(error))
					{
						return new RecordResult2(DatabaseErrorCode.GetDataReaderError, error);
					}
					throw;
				}

				// An empty result gets NoDataLoadedError with a null exception, which keeps it
				// distinct from a failure to execute.
				if (!reader.Read())
				{
					return new RecordResult2(DatabaseErrorCode.NoDataLoadedError, (Exception) null);
				}

				// Every value is passed by position, so the sequence must match the ConnectionInfo
				// constructor exactly. The two int columns are unboxed directly, so each must be
				// non-null and boxed as Int32. Text columns go through ReadText and boolean
				// columns through ReadFlag.
				ConnectionInfo info = new ConnectionInfo(
					(int) reader[ResourceStore.ResolveString(-415725385)],
					ReadFlag(reader, -415553261),
					ReadText(reader, -415724732),
					ReadText(reader, -415622648),
					ReadFlag(reader, -415608807),
					ReadFlag(reader, -415621072),
					ReadText(reader, -415553217),
					ReadText(reader, -415724709),
					ReadText(reader, -415553087),
					ReadText(reader, -415553049),
					ReadText(reader, -415553151),
					ReadText(reader, -415553114),
					ReadText(reader, -415553461),
					ReadText(reader, -415553432),
					ReadText(reader, -415553522),
					ReadText(reader, -415553517),
					ReadText(reader, -415553338),
					ReadText(reader, -415553292),
					ReadFlag(reader, -415607926),
					ReadFlag(reader, -415620962),
					ReadText(reader, -415553387),
					ReadText(reader, -415724679),
					ReadText(reader, -415553376),
					ReadText(reader, -415552689),
					ReadText(reader, -415552666),
					ReadFlag(reader, -415608730),
					ReadFlag(reader, -415621091),
					ReadText(reader, -415552760),
					ReadText(reader, -415724800),
					ReadText(reader, -415552745),
					ReadText(reader, -415552710),
					ReadFlag(reader, -415607814),
					ReadFlag(reader, -415620978),
					ReadText(reader, -415552552),
					ReadText(reader, -415724757),
					ReadText(reader, -415724750),
					ReadText(reader, -415552527),
					ReadText(reader, -415552609),
					ReadText(reader, -415552608),
					ReadFlag(reader, -415608208),
					ReadFlag(reader, -415620133),
					ReadText(reader, -415552950),
					ReadText(reader, -415552942),
					ReadText(reader, -415724583),
					ReadText(reader, -415552907),
					ReadFlag(reader, -415552997),
					ReadFlag(reader, -415552990),
					ReadText(reader, -415552823),
					ReadText(reader, -415552813),
					ReadText(reader, -415552784),
					ReadText(reader, -415552875),
					ReadText(reader, -415552839),
					ReadText(reader, -415550124),
					ReadText(reader, -415550092),
					ReadText(reader, -415550187),
					ReadText(reader, -415550149),
					ReadText(reader, -415549991),
					ReadText(reader, -415549955),
					ReadText(reader, -415550051),
					ReadText(reader, -415550047),
					ReadFlag(reader, -415549868),
					ReadFlag(reader, -415549829),
					ReadText(reader, -415549926),
					ReadText(reader, -415549900),
					ReadText(reader, -415549743),
					ReadText(reader, -415549810),
					ReadText(reader, -415549782),
					ReadText(reader, -415551139),
					ReadText(reader, -415551115),
					ReadText(reader, -415551186),
					ReadText(reader, -415551036),
					ReadText(reader, -415551006),
					ReadText(reader, -415551074),
					ReadText(reader, -415551050),
					ReadText(reader, -415551406),
					(int) reader[ResourceStore.ResolveString(-415724548)],
					ReadFlag(reader, -415616190),
					ReadText(reader, -415622625),
					ReadText(reader, -415624207),
					ReadText(reader, -415724663),
					ReadFlag(reader, -415550731),
					ReadFlag(reader, -415550820),
					ReadFlag(reader, -415550811),
					ReadFlag(reader, -415548084),
					ReadFlag(reader, -415548078),
					ReadText(reader, -415550400),
					ReadText(reader, -415550363),
					ReadFlag(reader, -415550462),
					ReadFlag(reader, -415550406),
					ReadFlag(reader, -415550254),
					ReadFlag(reader, -415550327),
					ReadFlag(reader, -415550273),
					ReadFlag(reader, -415549614),
					ReadFlag(reader, -415549690),
					ReadFlag(reader, -415549633),
					ReadFlag(reader, -415549488),
					ReadFlag(reader, -415549557),
					ReadFlag(reader, -415549534),
					ReadText(reader, -415551479),
					ReadText(reader, -415551450),
					ReadFlag(reader, -415551269),
					ReadFlag(reader, -415551349),
					ReadFlag(reader, -415551301),
					ReadFlag(reader, -415550614),
					ReadFlag(reader, -415550704),
					ReadFlag(reader, -415550525),
					ReadFlag(reader, -415550577),
					ReadFlag(reader, -415550536),
					ReadFlag(reader, -415550871),
					ReadFlag(reader, -415550956),
					ReadFlag(reader, -415550773),
					ReadText(reader, -415548043),
					ReadText(reader, -415548144),
					ReadText(reader, -415548106),
					ReadFlag(reader, -415547924),
					ReadFlag(reader, -415548027),
					ReadText(reader, -415547978),
					ReadText(reader, -415548332),
					ReadFlag(reader, -415608743),
					ReadFlag(reader, -415621008),
					ReadText(reader, -415548302),
					ReadText(reader, -415548390),
					ReadText(reader, -415548355),
					ReadText(reader, -415548221),
					ReadText(reader, -415548162),
					ReadText(reader, -415548268),
					ReadText(reader, -415548255),
					ReadFlag(reader, -415547569),
					ReadFlag(reader, -415547566),
					ReadFlag(reader, -415547536),
					ReadText(reader, -415547602),
					ReadText(reader, -415547442),
					ReadFlag(reader, -415547418),
					ReadFlag(reader, -415547495),
					ReadFlag(reader, -415547836),
					ReadFlag(reader, -415547805));

				// The reader is still closed by the finally block after this return.
				return new RecordResult2(info);
			}
			finally
			{
				// This check is needed because reader stays null when ExecuteReader threw and the
				// error was converted to a result.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
	}

	/// <summary>
	/// DBNull maps to null, and any other value is turned into a string with ToString, so numeric
	/// columns come back as text. A missing column name makes the indexer throw.
	/// </summary>
	private static string ReadText(DbDataReader reader, int columnKey)
	{
		object value = reader[ResourceStore.ResolveString(columnKey)];
		return value == DBNull.Value ? null : value.ToString();
	}

	/// <summary>
	/// The value is unboxed straight to bool. A DBNull or non-boolean column throws
	/// InvalidCastException, so this helper suits only non-null bit columns.
	/// </summary>
	private static bool ReadFlag(DbDataReader reader, int columnKey)
	{
		return (bool) reader[ResourceStore.ResolveString(columnKey)];
	}
}
