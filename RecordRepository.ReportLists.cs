/*
 * Reads integer id lists and filtered budget records through the shared `database` helper on the
 * connection held by a ConnectionScope. The thirteen ReadIntListNN methods follow one pattern:
 * resolve a stored command text, bind `eid` under the same resolved parameter name, run the
 * reader, cast one column of each row to int and return the values as an IdListResult.
 * QueryFilteredRecords builds its command text piece by piece from a base text chosen by
 * `onlyParams`, a period clause from BuildPeriodFilter, optional selection-mode fragments and id
 * lists joined by JoinIntValues. Only the parameters that BuildPeriodFilter collects are bound on
 * the command. Each method turns a failure to open the reader into an error result unless
 * `database.IsCriticalException` says to rethrow, closes the reader in `finally` and disposes the
 * command through `using`.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using TortaRo.Common;

internal sealed partial class RecordRepository : IReportingService {

		/// <summary>
		/// Binds `eid`, reads one int column from every row and returns the values in row order; an
		/// empty result set gives an empty array, not an error.
		/// </summary>
		public IdListResult ReadIntList01(int eid, ConnectionScope ctx) {
// The command text is resolved at run time from ResourceStore, so the query itself is not visible
// here.
string sSQLCommand = ResourceStore.ResolveString(-415711986);
DbDataReader reader = null;

			// `using` disposes the command after the `finally` block has closed the reader, on
			// every exit path including the early error return.
			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				// The same resolved parameter name is used by all thirteen ReadIntList methods, so
				// each stored command text must refer to it.
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					// Only ExecuteReader is guarded, so a failure while reading rows or casting is
					// not turned into an error result and propagates after the reader is closed.
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						// Critical exceptions are rethrown unchanged, and any other exception
						// becomes an IdListResult carrying GetDataReaderError and the exception.
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						// The direct `(int)` cast needs the column to hold a non-null int, because
						// a DBNull or any other boxed type throws InvalidCastException.
						id = (int)reader[ResourceStore.ResolveString(-415747177)];
						idList.Add(id);
					}

					// Copying into an exactly sized array gives the result one element per row
					// read.
					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					// The reader stays null if ExecuteReader threw, which is why the close is
					// conditional.
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01; only the command text and the column read from each row
		/// differ.
		/// </summary>
		public IdListResult ReadIntList02(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415711753);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						// This column key is not the one ReadIntList01 reads, so the stored
						// command for this method must return a column under this name.
						id = (int)reader[ResourceStore.ResolveString(-415530679)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01 with its own command text; the column read here is also read
		/// as `content_type_id` in QueryFilteredRecords.
		/// </summary>
		public IdListResult ReadIntList03(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415712252);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415527568)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01, differing only in the resolved command text and the column
		/// key.
		/// </summary>
		public IdListResult ReadIntList04(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415712124);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415528033)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01; the column read here is also read as `property_id` in
		/// QueryFilteredRecords.
		/// </summary>
		public IdListResult ReadIntList05(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415711485);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415525259)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01, with its own command text and column key.
		/// </summary>
		public IdListResult ReadIntList06(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415711356);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415523497)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01; the column read here is also read as the nullable
		/// `object_id` in QueryFilteredRecords, but here a DBNull in it would throw.
		/// </summary>
		public IdListResult ReadIntList07(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415711726);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415531220)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01, differing only in the command text and the column key.
		/// </summary>
		public IdListResult ReadIntList08(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415711573);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415733848)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01; the column read here is also read as the nullable
		/// `variant_unit_id` in QueryFilteredRecords, where DBNull is allowed.
		/// </summary>
		public IdListResult ReadIntList09(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415712967);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415531057)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01, with its own command text and column key.
		/// </summary>
		public IdListResult ReadIntList10(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415712838);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415740679)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01; the column read here is also read as `int_value` in
		/// QueryFilteredRecords, where Convert.ToInt32 is used instead of a direct cast.
		/// </summary>
		public IdListResult ReadIntList11(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415713078);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415531201)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01, differing only in the command text and the column key.
		/// </summary>
		public IdListResult ReadIntList12(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415712444);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415750045)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Same steps as ReadIntList01, with its own command text and column key.
		/// </summary>
		public IdListResult ReadIntList13(int eid, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415712300);
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				database.AddParameter(cmd, ResourceStore.ResolveString(-415743431), eid);

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						if (database.IsCriticalException(exc))
							throw;
						else
							return new IdListResult(DatabaseErrorCode.GetDataReaderError, exc);
					}

					List<int> idList = new List<int>();
					int id;
					while (reader.Read())
					{
						id = (int)reader[ResourceStore.ResolveString(-415747034)];
						idList.Add(id);
					}

					int[] idArr = new int[idList.Count];
					idList.CopyTo(idArr);

					return new IdListResult(idArr);
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}
			}
		}

		/// <summary>
		/// Builds one clause over `sPropCol` with a fragment for each range, joined by a separator,
		/// and collects the parameter values in ret.Entries for the caller to bind. `vals` must not
		/// be null, because its Length is read. An empty array gives a Name that holds only the
		/// opening and closing strings.
		/// </summary>
		private NamedEntryGroup BuildPeriodFilter(DateRange2[] vals, string sPropCol) {
NamedEntryGroup ret = new NamedEntryGroup();
// `id` numbers each range's parameter names so they stay distinct; three ranges give the suffixes
// 1, 2 and 3.
int id = 1;
StringBuilder sb = new StringBuilder();

for (int i = 0; i < vals.Length; i++)	{
	DateRange2 prop = vals[i];
	PeriodType ptType = prop.GetPeriodType();
		switch (ptType) {
		// A single date yields one parameter holding the start's Date, with its time of day cut
		// off.
		case PeriodType.Date:
			sb.Append(ResourceStore.ResolveString(-415602871) + sPropCol + ResourceStore.ResolveString(-415712682) + id.ToString() + ResourceStore.ResolveString(-415712670));
			KeyValueEntry param = new KeyValueEntry();
			param.Key = ResourceStore.ResolveString(-415712645) + id.ToString();
			param.Value = prop.GetStart().Date;
			ret.Entries.Add(param);
			break;

		// A date range yields two parameters, start and end, which share the suffix `id` but use
		// different name prefixes.
		case PeriodType.DateRange:
			sb.Append(ResourceStore.ResolveString(-415712764) + sPropCol + ResourceStore.ResolveString(-415712737) + id.ToString()
					+ ResourceStore.ResolveString(-415712735) + sPropCol + ResourceStore.ResolveString(-415712713) + id.ToString() + ResourceStore.ResolveString(-415712545));
			KeyValueEntry param0 = new KeyValueEntry();
			param0.Key = ResourceStore.ResolveString(-415712558) + id.ToString();
			param0.Value = prop.GetStart().Date;
			ret.Entries.Add(param0);
			KeyValueEntry param1 = new KeyValueEntry();
			param1.Key = ResourceStore.ResolveString(-415712520) + id.ToString();
			param1.Value = prop.GetEnd().Date;
			ret.Entries.Add(param1);
			break;

		// A month yields two int parameters, the start's Year and its Month, so any day inside the
		// start month leads to the same values.
		case PeriodType.Month:
			sb.Append(ResourceStore.ResolveString(-415712636) + sPropCol + ResourceStore.ResolveString(-415712594) + id.ToString()
					+ ResourceStore.ResolveString(-415712585) + sPropCol + ResourceStore.ResolveString(-415726251) + id.ToString() + ResourceStore.ResolveString(-415712545));
			KeyValueEntry param2 = new KeyValueEntry();
			param2.Key = ResourceStore.ResolveString(-415726209) + id.ToString();
			param2.Value = prop.GetStart().Year;
			ret.Entries.Add(param2);
			KeyValueEntry param3 = new KeyValueEntry();
			param3.Key = ResourceStore.ResolveString(-415726332) + id.ToString();
			param3.Value = prop.GetStart().Month;
			ret.Entries.Add(param3);
			break;

		// A month range reuses the DateRange fragments and parameter prefixes, with its bounds
		// widened to whole months. A start on day 15 of month 3 becomes day 1 of month 3, and the
		// end's year and month are passed to FileHelpers.GetMonthEnd.
		case PeriodType.MonthRange:
			DateTime fromDate = prop.GetStart();
			DateTime fromMonthBegin = new DateTime(fromDate.Year, prop.GetStart().Month, 1);
			DateTime toDate = prop.GetEnd();
			DateTime toMonthEnd = FileHelpers.GetMonthEnd(toDate.Year, prop.GetEnd().Month);
			sb.Append(ResourceStore.ResolveString(-415712764) + sPropCol + ResourceStore.ResolveString(-415712737) + id.ToString()
					+ ResourceStore.ResolveString(-415712735) + sPropCol + ResourceStore.ResolveString(-415712713) + id.ToString() + ResourceStore.ResolveString(-415712545));
			KeyValueEntry param4 = new KeyValueEntry();
			param4.Key = ResourceStore.ResolveString(-415712558) + id.ToString();
			param4.Value = fromMonthBegin.Date;
			ret.Entries.Add(param4);
			KeyValueEntry param5 = new KeyValueEntry();
			param5.Key = ResourceStore.ResolveString(-415712520) + id.ToString();
			param5.Value = toMonthEnd.Date;
			ret.Entries.Add(param5);
			break;

		// A year reuses the single-parameter prefix and closing string of the Date case, but binds
		// the start's Year as an int rather than a DateTime.
		case PeriodType.Year:
			sb.Append(ResourceStore.ResolveString(-415726318) + sPropCol + ResourceStore.ResolveString(-415726278) + id.ToString() + ResourceStore.ResolveString(-415712670));
			KeyValueEntry param6 = new KeyValueEntry();
			param6.Key = ResourceStore.ResolveString(-415712645) + id.ToString();
			param6.Value = prop.GetStart().Year;
			ret.Entries.Add(param6);
			break;
		}

		// The separator goes only between fragments, not after the last one. A PeriodType with no
		// case adds no fragment or parameter, but it still receives a separator and uses up an
		// `id`.
		if (i < vals.Length - 1) {
			sb.Append(ResourceStore.ResolveString(-415726137));
		}
		id += 1;
	}

	// The same opening and closing strings wrap JoinIntValues' output.
	ret.Name = ResourceStore.ResolveString(-415726118) + sb.ToString() + ResourceStore.ResolveString(-415726100);

	return ret;
	}

		/// <summary>
		/// Joins the ids with a separator between them and wraps the result; for {4, 7, 9} it gives
		/// "4", separator, "7", separator, "9", wrapped. An empty array gives only the wrapping
		/// strings, and a null array throws.
		/// </summary>
		private string JoinIntValues(int[] ids) {
		StringBuilder idBuilder = new StringBuilder();
		for (int i = 0; i < ids.Length; i += 1)	{
			idBuilder.Append(ids[i].ToString());
			if (i < ids.Length - 1) {
				idBuilder.Append(ResourceStore.ResolveString(-415541997));
			}
		}
		return ResourceStore.ResolveString(-415726118) + idBuilder.ToString() + ResourceStore.ResolveString(-415726100);
		}

		/// <summary>
		/// Assembles one command from the filters, runs it and maps each row to a BudgetRecord. A
		/// null id array leaves its filter out, while an empty one returns an empty result without
		/// touching the database. `dates` must not be null, because BuildPeriodFilter reads its
		/// Length.
		/// </summary>
		public TableResult2 QueryFilteredRecords(bool onlyParams, DateRange2[] dates, int[] mt, int[] it, int[] ot, int[] ptp, int[] st, int[] usr, SelectionMode2 pnote, SelectionMode2 enote, SelectionMode poverride, ConnectionScope ctx) {
string sSQLCommand = ResourceStore.ResolveString(-415726106);
// The suffix is appended before formatting, so the `{0}` placeholder may sit in either the base
// text or the suffix.
if (onlyParams)
	sSQLCommand += ResourceStore.ResolveString(-415725992);
else
	sSQLCommand += ResourceStore.ResolveString(-415725953);
// string.Format supplies one argument, so the formatted text may use only index 0, and any other
// brace in it throws FormatException.
if (onlyParams)
	sSQLCommand = string.Format(sSQLCommand, ResourceStore.ResolveString(-415759232));
else
	sSQLCommand = string.Format(sSQLCommand, ResourceStore.ResolveString(-415726045));
// The period clause is added after formatting, so braces inside it are never read as format items.
NamedEntryGroup periods = BuildPeriodFilter(dates, ResourceStore.ResolveString(-415725945));
sSQLCommand = sSQLCommand + ResourceStore.ResolveString(-415725917) + periods.Name;
// The default (zero) value of SelectionMode adds no fragment, and a value matching none of the
// four cases also adds nothing.
if (poverride != default(SelectionMode)) {
	switch (poverride) {
	case SelectionMode.SelectInHolding:
		sSQLCommand += ResourceStore.ResolveString(-415725897);
		break;
	case SelectionMode.SelectNotInHolding:
		sSQLCommand += ResourceStore.ResolveString(-415727256);
		break;
	case SelectionMode.SelectInHoldingOrEmpty:
		sSQLCommand += ResourceStore.ResolveString(-415727359);
		break;
	case SelectionMode.SelectNotInHoldingOrEmpty:
		sSQLCommand += ResourceStore.ResolveString(-415727123);
		break;
	}
}
// Any value other than the default and SelectNotEmpty takes the second fragment.
if (pnote != default(SelectionMode2)) {
	if (pnote == SelectionMode2.SelectNotEmpty)
		sSQLCommand += ResourceStore.ResolveString(-415727175);
	else
		sSQLCommand += ResourceStore.ResolveString(-415727515);
}
// Same rule as for `pnote`, with its own pair of fragments.
if (enote != default(SelectionMode2)) {
	if (enote == SelectionMode2.SelectNotEmpty)
		sSQLCommand += ResourceStore.ResolveString(-415727595);
	else
		sSQLCommand += ResourceStore.ResolveString(-415727413);
}
// Each id filter appends a prefix, the wrapped list from JoinIntValues and a closing string. An
// empty array stops here and returns an empty TableResult2.
if (mt != null) {
	if (mt.Length == 0)
		return new TableResult2(new BudgetRecord[0]);
	sSQLCommand = sSQLCommand + ResourceStore.ResolveString(-415727363) + JoinIntValues(mt) + ResourceStore.ResolveString(-415726100);
}
// Same pattern as `mt`, with its own prefix.
if (it != null) {
	if (it.Length == 0)
		return new TableResult2(new BudgetRecord[0]);
	sSQLCommand = sSQLCommand + ResourceStore.ResolveString(-415727485) + JoinIntValues(it) + ResourceStore.ResolveString(-415726100);
}
// Same pattern as `mt`, with its own prefix.
if (ot != null) {
	if (ot.Length == 0)
		return new TableResult2(new BudgetRecord[0]);
	sSQLCommand = sSQLCommand + ResourceStore.ResolveString(-415727428) + JoinIntValues(ot) + ResourceStore.ResolveString(-415726100);
}
// Same pattern as `mt`, with its own prefix.
if (ptp != null) {
	if (ptp.Length == 0)
		return new TableResult2(new BudgetRecord[0]);
	sSQLCommand = sSQLCommand + ResourceStore.ResolveString(-415726760) + JoinIntValues(ptp) + ResourceStore.ResolveString(-415726100);
}
// Same pattern as `mt`, with its own prefix.
if (st != null) {
	if (st.Length == 0)
		return new TableResult2(new BudgetRecord[0]);
	sSQLCommand = sSQLCommand + ResourceStore.ResolveString(-415726733) + JoinIntValues(st) + ResourceStore.ResolveString(-415726100);
}
// Same pattern as `mt`. The checks run in this order, so an empty array in any earlier filter
// returns before the later ones are looked at.
if (usr != null) {
	if (usr.Length == 0)
		return new TableResult2(new BudgetRecord[0]);
	sSQLCommand = sSQLCommand + ResourceStore.ResolveString(-415726805) + JoinIntValues(usr) + ResourceStore.ResolveString(-415726100);
}
DbDataReader reader = null;

			using (DbCommand cmd = database.CreateCommand(ctx, sSQLCommand))
			{
				// Only the period values become command parameters; the id lists and selection
				// modes are already part of the text.
				foreach (KeyValueEntry entry in periods.Entries) {
					database.AddParameter(cmd, entry.Key, entry.Value);
				}

				reader = null;

				try
				{
					try
					{
						reader = cmd.ExecuteReader();
					}
					catch (Exception exc)
					{
						// A non-critical failure is reported as a TableResult2 carrying
						// GetDataReaderError and the exception.
						if (database.IsCriticalException(exc))
							throw;
						else
							return new TableResult2(DatabaseErrorCode.GetDataReaderError, exc);
					}

					// Locals are declared once and overwritten on each row.
					List<BudgetRecord> vl = new List<BudgetRecord>();
					int attribute_id, property_id;
					DateTime attribute_adate;
					int? object_id;
					string object_number;
					decimal value, icvalue;
					string note, cnote;
					string param_modification_time;
					int? variant_unit_id;
					string editor_id;
					string unit_name;
					int owner_type_id, content_type_id;
					string apply_result, owner_number;
					int change_mode, int_value;
					string param_version_num;

					while (reader.Read())
					{
						// Columns read with a direct cast must be non-null and of exactly that
						// type, or InvalidCastException is thrown and passes through the `finally`
						// block.
						attribute_id = (int)reader[ResourceStore.ResolveString(-415745468)];
						property_id = (int)reader[ResourceStore.ResolveString(-415525259)];
						attribute_adate = (DateTime)reader[ResourceStore.ResolveString(-415745455)];
						// A nullable column is compared with DBNull.Value before conversion.
						// Convert.ToInt32 accepts any convertible numeric type, unlike the direct
						// casts.
						object_id = reader[ResourceStore.ResolveString(-415531220)] == DBNull.Value ? (int?)null : Convert.ToInt32(reader[ResourceStore.ResolveString(-415531220)]);
						object_number = reader[ResourceStore.ResolveString(-415611920)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611920)];
						// These two columns must hold byte arrays, which DecodeDecimal turns into
						// decimals.
						value = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415609518)]);
						icvalue = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415628831)]);
						note = (string)reader[ResourceStore.ResolveString(-415611360)];

						cnote = null;
						// The column is read a second time only when it is not DBNull.
						if (reader[ResourceStore.ResolveString(-415602742)] == DBNull.Value)
							cnote = null;
						else
							cnote = (string)reader[ResourceStore.ResolveString(-415602742)];

						param_modification_time = null;
						if (reader[ResourceStore.ResolveString(-415612793)] == DBNull.Value)
							param_modification_time = null;
						else
							param_modification_time = (string)reader[ResourceStore.ResolveString(-415612793)];

						// Read from the column that ReadIntList09 casts directly, but here a
						// DBNull gives null.
						variant_unit_id = reader[ResourceStore.ResolveString(-415531057)] == DBNull.Value ? (int?)null : Convert.ToInt32(reader[ResourceStore.ResolveString(-415531057)]);
						editor_id = reader[ResourceStore.ResolveString(-415539141)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415539141)];
						unit_name = (string)reader[ResourceStore.ResolveString(-415591805)];
						// Read from the same column key as ReadIntList01.
						owner_type_id = (int)reader[ResourceStore.ResolveString(-415747177)];
						content_type_id = (int)reader[ResourceStore.ResolveString(-415527568)];
						apply_result = (string)reader[ResourceStore.ResolveString(-415593758)];
						owner_number = (string)reader[ResourceStore.ResolveString(-415606668)];
						change_mode = (int)reader[ResourceStore.ResolveString(-415544705)];
						// Convert.ToInt32 here tolerates a non-int numeric column, but a DBNull
						// would throw InvalidCastException.
						int_value = Convert.ToInt32(reader[ResourceStore.ResolveString(-415531201)]);
						param_version_num = reader[ResourceStore.ResolveString(-415602088)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415602088)];

						// The constructor takes `owner_number` before `apply_result`, the reverse
						// of the order they are read in, so keep this order when changing either
						// side.
						vl.Add(new BudgetRecord(attribute_id, property_id, attribute_adate, object_id, object_number, value, icvalue, note, cnote, param_modification_time, variant_unit_id, editor_id, unit_name, owner_type_id, content_type_id, owner_number, apply_result, change_mode, int_value, param_version_num));
					}

					// Copying into an exactly sized array gives one record per row.
					BudgetRecord[] varr = new BudgetRecord[vl.Count];
					vl.CopyTo(varr);

					return new TableResult2(varr);
				}
				finally
				{
					// The reader stays null when ExecuteReader failed, so it is closed only if it
					// was opened.
					if (reader != null)
						reader.Close();
				}
			}
		}
}
