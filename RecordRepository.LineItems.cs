/*
 * Inserts, updates, deletes and loads records through the shared database helper and the caller's
 * ConnectionScope. Every command text, parameter name and column name is fetched from
 * ResourceStore.ResolveString by numeric id. Each method resolves a text, creates a command on the
 * session with database.CreateCommand, binds values with database.AddParameter, executes it, and
 * wraps the outcome in a result object. Exceptions from execution are checked with
 * database.IsCriticalException, and those it does not flag become a result carrying a
 * DatabaseErrorCode and the exception. The two inserts then read back a key with a second command
 * on the same session, and the three readers map columns into ExportOptions, QueryOptions or
 * Account objects.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using Microsoft.VisualBasic;

internal sealed partial class RecordRepository : IReportingService
{

	/// <summary>
	/// Writes one LineItem through the caller's session, then runs a second command on that session
	/// to read back a key and returns it inside a StatusFailure. Non-critical failures come back as
	/// InsertError or GetIdentityError results rather than exceptions.
	/// </summary>
	public StatusFailure InsertRecord(LineItem activityData, ConnectionScope contextSession)
	{
		string commandText = ResourceStore.ResolveString(-415696451);
		// The empty starting value never reaches string.Format, because both branches below
		// replace it.
		string priceBookName = string.Empty;
		if (activityData.IsSelected)
		{
			priceBookName = ResourceStore.ResolveString(-415696735);
		}
		else
		{
			priceBookName = ResourceStore.ResolveString(-415696719);
		}
		// The format placeholder in the insert text takes one of two resolved fragments, chosen by
		// IsSelected. The parameter list below must agree with that choice, because only the IsSelected
		// branch binds an extra value.
		commandText = string.Format(commandText, priceBookName);
		using (DbCommand command = database.CreateCommand(contextSession, commandText))
		{
			// A nullable field with no value is bound as DBNull.Value, so the column receives SQL
			// NULL. The (object) cast gives both arms of the conditional a common type so they can
			// share one argument.
			database.AddParameter(command, ResourceStore.ResolveString(-415696060), activityData.GroupId.HasValue ? (object)activityData.GroupId.Value : DBNull.Value);
			// LineId is bound as it stands, with no DBNull mapping, unlike the nullable fields
			// around it.
			database.AddParameter(command, ResourceStore.ResolveString(-415526521), activityData.LineId);
			database.AddParameter(command, ResourceStore.ResolveString(-415523858), activityData.AccountId.HasValue ? (object)activityData.AccountId.Value : DBNull.Value);
			database.AddParameter(command, ResourceStore.ResolveString(-415732474), activityData.Offset.HasValue ? (object)activityData.Offset.Value : DBNull.Value);
			// Both money values pass through EncodeDecimal before binding. InsertRecordWithExtras
			// and UpdateRecord call the same helper for their two money values, so a change to the
			// encoding reaches all three writers.
			database.AddParameter(command, ResourceStore.ResolveString(-415701340), EncodeDecimal(activityData.Amount));
			database.AddParameter(command, ResourceStore.ResolveString(-415701319), EncodeDecimal(activityData.Balance));
			// Code, Title and Description are bound as returned, with no conversion of null to
			// DBNull.
			database.AddParameter(command, ResourceStore.ResolveString(-415529530), activityData.Code);
			database.AddParameter(command, ResourceStore.ResolveString(-415702706), activityData.Title);
			database.AddParameter(command, ResourceStore.ResolveString(-415702718), activityData.Description);
			database.AddParameter(command, ResourceStore.ResolveString(-415697093), activityData.Sequence.HasValue ? (object)activityData.Sequence.Value : DBNull.Value);
			database.AddParameter(command, ResourceStore.ResolveString(-415741209), activityData.Kind);
			// This parameter is bound only when IsSelected is true, the same condition that picked the
			// fragment at the top. Binding it on the other path would leave a parameter that the
			// chosen command text may not reference.
			if (activityData.IsSelected)
			{
				database.AddParameter(command, ResourceStore.ResolveString(-415696047), activityData.IsActive);
			}
			// Only execution is guarded here. A failure in CreateCommand or AddParameter above is
			// outside this try and propagates as an exception.
			try
			{
				command.ExecuteNonQuery();
			}
			catch (Exception executeNonQueryEx)
			{
				// IsCriticalException chooses between returning an InsertError result and
				// rethrowing. The bare throw keeps the original stack trace.
				if (!database.IsCriticalException(executeNonQueryEx))
				{
					return new StatusFailure(DatabaseErrorCode.InsertError, executeNonQueryEx);
				}
				throw;
			}
                // The starting 0 is never returned: the try below either assigns the key or leaves
                // the method through the catch.
                int newId = 0;
			// The key lookup is a separate command on the same contextSession. It runs only after
			// ExecuteNonQuery returned without an exception.
			string getIdentityScript = ResourceStore.ResolveString(-415516168);
			using (DbCommand idCommand = database.CreateCommand(contextSession, getIdentityScript))
			{
				try
				{
					// ExecuteScalar yields the first column of the first row, and Convert.ToInt32
					// widens or narrows it. A decimal 7 becomes 7, and a null reference becomes 0.
					// A DBNull makes Convert throw, which lands in the catch below.
					newId = Convert.ToInt32(idCommand.ExecuteScalar());
				}
				catch (Exception getIdentityEx)
				{
					if (!database.IsCriticalException(getIdentityEx))
					{
						// This method does nothing to remove the row written above, so a
						// GetIdentityError result can follow a row that was already stored.
						return new StatusFailure(DatabaseErrorCode.GetIdentityError, getIdentityEx);
					}
					throw;
				}
			}
			// On success the StatusFailure is built from the key alone, which is how callers
			// receive the new id.
			return new StatusFailure(newId);
		}
	}

	/// <summary>
	/// Same insert-then-read-key sequence as InsertRecord, but with a fixed command text. Both
	/// cku() and IsFlagged() are always bound, so no fragment choice is made here.
	/// </summary>
	public StatusFailure InsertRecordWithExtras(EntryRecord activityData, ConnectionScope contextSession)
	{
		// The text is used as it is, with no string.Format call, so any braces it contains are
		// passed to the command unchanged.
		string commandText = ResourceStore.ResolveString(-415696026);
		using (DbCommand command = database.CreateCommand(contextSession, commandText))
		{
			// GetRevision() is bound directly, with no DBNull mapping, under the same resolved
			// name that InsertRecord uses for GroupId.
			database.AddParameter(command, ResourceStore.ResolveString(-415696060), activityData.GetRevision());
			database.AddParameter(command, ResourceStore.ResolveString(-415526521), activityData.GetItemId());
			// GetCriteriaId() is called twice, once for HasValue and once for Value. Both calls
			// must return the same value for the bound parameter to match the check.
			database.AddParameter(command, ResourceStore.ResolveString(-415523858), activityData.GetCriteriaId().HasValue ? (object)activityData.GetCriteriaId().Value : DBNull.Value);
			database.AddParameter(command, ResourceStore.ResolveString(-415732474), activityData.GetConfigId().HasValue ? (object)activityData.GetConfigId().Value : DBNull.Value);
			database.AddParameter(command, ResourceStore.ResolveString(-415701340), EncodeDecimal(activityData.GetQuantity()));
			database.AddParameter(command, ResourceStore.ResolveString(-415701319), EncodeDecimal(activityData.GetPrice()));
			database.AddParameter(command, ResourceStore.ResolveString(-415529530), activityData.GetComment());
			database.AddParameter(command, ResourceStore.ResolveString(-415702706), activityData.GetReference());
			database.AddParameter(command, ResourceStore.ResolveString(-415702718), activityData.GetDetails());
			// This is the only resolved parameter name here that InsertRecord never binds.
			database.AddParameter(command, ResourceStore.ResolveString(-415696262), activityData.cku());
			// IsFlagged() uses the same resolved name as InsertRecord's conditional IsActive
			// parameter.
			database.AddParameter(command, ResourceStore.ResolveString(-415696047), activityData.IsFlagged());
			database.AddParameter(command, ResourceStore.ResolveString(-415741209), activityData.GetConnectionId());
			try
			{
				command.ExecuteNonQuery();
			}
			catch (Exception executeNonQueryEx)
			{
				if (!database.IsCriticalException(executeNonQueryEx))
				{
					return new StatusFailure(DatabaseErrorCode.InsertError, executeNonQueryEx);
				}
				throw;
			}
                int newId = 0;
			// This is the same identity script id that InsertRecord resolves. A change to how the
			// new key is read has to be made in both methods.
			string getIdentityScript = ResourceStore.ResolveString(-415516168);
			using (DbCommand idCommand = database.CreateCommand(contextSession, getIdentityScript))
			{
				try
				{
					// The conversion behaves as in InsertRecord: a null reference gives 0, and a
					// DBNull throws and is mapped to GetIdentityError.
					newId = Convert.ToInt32(idCommand.ExecuteScalar());
				}
				catch (Exception getIdentityEx)
				{
					if (!database.IsCriticalException(getIdentityEx))
					{
						return new StatusFailure(DatabaseErrorCode.GetIdentityError, getIdentityEx);
					}
					throw;
				}
			}
			return new StatusFailure(newId);
		}
	}

	/// <summary>
	/// Rewrites an existing row chosen by GetId(). It binds the same value set as InsertRecord plus
	/// that key, and it uses the same IsSelected-dependent text fragment and optional trailing
	/// parameter.
	/// </summary>
	public InternalFailure UpdateRecord(PaymentDetails activityData, ConnectionScope contextSession)
	{
		string updateText = ResourceStore.ResolveString(-415696378);
		// Unlike InsertRecord, the false branch formats with string.Empty, so the placeholder
		// simply vanishes. For example, "A{0}B" becomes "AB" when nothing is selected, and "A"
		// plus the resolved fragment plus "B" otherwise.
		if (activityData.GetIsSelected())
		{
			updateText = string.Format(updateText, ResourceStore.ResolveString(-415709840));
		}
		else
		{
			updateText = string.Format(updateText, string.Empty);
		}
		using (DbCommand command = database.CreateCommand(contextSession, updateText))
		{
			// The key uses the same resolved parameter name as DeleteRecord's key.
			database.AddParameter(command, ResourceStore.ResolveString(-415756154), activityData.GetId());
			// The getters have different names from InsertRecord's fields but fill the same
			// resolved names in the same order. For example, GetSequence() fills the slot that
			// InsertRecord fills with AccountId, and GetOffset() fills the slot of Sequence.
			database.AddParameter(command, ResourceStore.ResolveString(-415696060), activityData.GetParentId().HasValue ? (object)activityData.GetParentId().Value : DBNull.Value);
			database.AddParameter(command, ResourceStore.ResolveString(-415526521), activityData.GetIndex());
			database.AddParameter(command, ResourceStore.ResolveString(-415523858), activityData.GetSequence().HasValue ? (object)activityData.GetSequence().Value : DBNull.Value);
			database.AddParameter(command, ResourceStore.ResolveString(-415732474), activityData.GetLimit().HasValue ? (object)activityData.GetLimit().Value : DBNull.Value);
			database.AddParameter(command, ResourceStore.ResolveString(-415701340), EncodeDecimal(activityData.GetAmount()));
			database.AddParameter(command, ResourceStore.ResolveString(-415701319), EncodeDecimal(activityData.GetFee()));
			database.AddParameter(command, ResourceStore.ResolveString(-415529530), activityData.GetCode());
			database.AddParameter(command, ResourceStore.ResolveString(-415702706), activityData.GetTitle());
			database.AddParameter(command, ResourceStore.ResolveString(-415702718), activityData.GetDescription());
			database.AddParameter(command, ResourceStore.ResolveString(-415697093), activityData.GetOffset().HasValue ? (object)activityData.GetOffset().Value : DBNull.Value);
			database.AddParameter(command, ResourceStore.ResolveString(-415741209), activityData.GetKind());
			// GetIsSelected() is read a second time. It must return the same answer as at the top,
			// or the bound parameters and the formatted text disagree.
			if (activityData.GetIsSelected())
			{
				database.AddParameter(command, ResourceStore.ResolveString(-415696047), activityData.GetIsActive());
			}
			try
			{
				// The affected-row count from ExecuteNonQuery is discarded, so an id matching no
				// row still leads to the success result below.
				command.ExecuteNonQuery();
			}
			catch (Exception executeNonQueryEx)
			{
				if (!database.IsCriticalException(executeNonQueryEx))
				{
					return new InternalFailure(DatabaseErrorCode.UpdateError, executeNonQueryEx);
				}
				throw;
			}
			// The parameterless InternalFailure is the success value; failures use the
			// code-and-exception constructor.
			return new InternalFailure();
		}
	}

	/// <summary>
	/// Deletes by the key from GetId(). A failure the helper check rejects becomes a DeleteError
	/// result.
	/// </summary>
	public InternalFailure DeleteRecord(DeleteRequest3 activityData, ConnectionScope contextSession)
	{
		string deleteText = ResourceStore.ResolveString(-415709928);
		using (DbCommand command = database.CreateCommand(contextSession, deleteText))
		{
			// Only the key is bound, under the same resolved name that UpdateRecord uses for its
			// key.
			database.AddParameter(command, ResourceStore.ResolveString(-415756154), activityData.GetId());
			try
			{
				// The affected-row count is not inspected, so deleting a key that matches no row
				// returns the same result as deleting one that does.
				command.ExecuteNonQuery();
			}
			catch (Exception deleteEx)
			{
				if (!database.IsCriticalException(deleteEx))
				{
					return new InternalFailure(DatabaseErrorCode.DeleteError, deleteEx);
				}
			}
			return new InternalFailure();
		}
	}

	/// <summary>
	/// Runs a query with no parameters and turns every returned row into an ExportOptions, then
	/// hands back the array inside a TableResult3. If the reader cannot be opened and the failure
	/// is not critical, a GetDataReaderError result is returned instead.
	/// </summary>
	public TableResult3 ReadTable(PlainDataRecord param, ConnectionScope contextSession)
	{
		string query = ResourceStore.ResolveString(-415709747);
            DbDataReader reader = null;
		using (DbCommand command = database.CreateCommand(contextSession, query))
		{
			reader = null;
			try
			{
				// The inner try converts only ExecuteReader failures into results. The outer
				// finally closes the reader on every exit, including the return after the loop and
				// any exception thrown while mapping rows.
				try
				{
					reader = command.ExecuteReader();
				}
				catch (Exception queryEx)
				{
					if (!database.IsCriticalException(queryEx))
					{
						// The reader is still null on this path, so the finally block has nothing
						// to close.
						return new TableResult3(DatabaseErrorCode.GetDataReaderError, queryEx);
					}
					throw;
				}
                    // The list grows one entry per row and is copied into a fixed-size array once
                    // reading ends.
                    List<ExportOptions> list = new List<ExportOptions>();

				while (reader.Read())
				{
                        // Id and user name are unboxed directly. A DBNull in either throws
                        // InvalidCastException, which is outside the inner catch and so leaves the
                        // method as an exception after the reader is closed.
                        int idA4 = (int)reader[ResourceStore.ResolveString(-415709652)];
                        string userNameA4 = (string)reader[ResourceStore.ResolveString(-415617492)];
					string emailAddressA4;
					// The email column is the only one here checked for DBNull. It is fetched
					// twice, once for the test and once for the value.
					if (reader[ResourceStore.ResolveString(-415605927)] == DBNull.Value)
					{
						emailAddressA4 = null;
					}
					else
					{
						emailAddressA4 = (string)reader[ResourceStore.ResolveString(-415605927)];
					}

                        // Each flag column is unboxed with (bool), so the provider must return it
                        // boxed as a bool; any other boxed type throws.
                        bool canOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415709663)];
                        bool canEditDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415709490)];
                        bool canAddUsersA4 = (bool)reader[ResourceStore.ResolveString(-415709482)];
                        bool canViewUsersA4 = (bool)reader[ResourceStore.ResolveString(-415709446)];
                        bool canContributeToActivitiesA4 = (bool)reader[ResourceStore.ResolveString(-415709539)];
                        bool canProduceDataExportsA4 = (bool)reader[ResourceStore.ResolveString(-415709531)];
                        // Enum columns are unboxed as exactly Int32 and then cast. A stored 99
                        // becomes (ViewMode)99 without error even if ViewMode has no such member,
                        // while a value boxed as Int16 would throw.
                        ViewMode fixedStatusA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710908)];
                        bool hasFixedStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710872)];
                        ViewMode defaultStatusA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710968)];
                        bool hasDefaultStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710932)];
                        EditMode2 defaultStatusSourceA4 = (EditMode2)(int)reader[ResourceStore.ResolveString(-415710927)];
                        ViewMode fixedStatusMaskA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710767)];
                        EditMode2 defaultStatusMaskA4 = (EditMode2)(int)reader[ResourceStore.ResolveString(-415710721)];
                        bool isDefaultCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710822)];
                        bool isFixedCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710785)];
                        bool hideCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415711138)];
                        ViewMode budgetStatusOrdinalisationA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415711112)];
                        bool hasFixedVstudioA4 = (bool)reader[ResourceStore.ResolveString(-415711232)];
                        bool hasDefaultVstudioA4 = (bool)reader[ResourceStore.ResolveString(-415711200)];
                        bool canOpenDocumentsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415607926)];
                        bool canOpenDocumentsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620962)];
                        bool canEditDocumentsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608730)];
                        bool canEditDocumentsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415621091)];
                        bool canAddUsersFixedA4 = (bool)reader[ResourceStore.ResolveString(-415607814)];
                        bool canAddUsersDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620978)];
                        bool canViewUsersFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608807)];
                        bool canViewUsersDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415621072)];
                        bool canContributeToActivitiesFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608208)];
                        bool canContributeToActivitiesDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620133)];
                        bool canProduceDataExportsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415552997)];
                        bool canProduceDataExportsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415552990)];
                        bool hasFixedCanOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415549868)];
                        bool hasDefaultCanOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415549829)];
                        bool hideIndividualOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415711030)];
                        bool hideIndividualAddUsersA4 = (bool)reader[ResourceStore.ResolveString(-415608743)];
                        bool hideIndividualViewUsersA4 = (bool)reader[ResourceStore.ResolveString(-415621008)];
                        bool hideIndividualContributeToActivitiesA4 = (bool)reader[ResourceStore.ResolveString(-415710994)];
                        bool hideIndividualEditDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415711076)];
                        bool hideIndividualProduceDataExportsA4 = (bool)reader[ResourceStore.ResolveString(-415711072)];
					// All 42 arguments are positional. Swapping two neighbouring bools still
					// compiles but stores each flag under the other's meaning, so this list must
					// follow the constructor's parameter order.
					list.Add(new ExportOptions(idA4, userNameA4, emailAddressA4, canOpenDocumentsA4, canEditDocumentsA4, canAddUsersA4, canViewUsersA4, canContributeToActivitiesA4, canProduceDataExportsA4, fixedStatusA4, hasFixedStatusA4, defaultStatusA4, hasDefaultStatusA4, defaultStatusSourceA4, fixedStatusMaskA4, defaultStatusMaskA4, isDefaultCurrentStatusA4, isFixedCurrentStatusA4, hideCurrentStatusA4, budgetStatusOrdinalisationA4, hasFixedVstudioA4, hasDefaultVstudioA4, canOpenDocumentsFixedA4, canOpenDocumentsDefaultA4, canEditDocumentsFixedA4, canEditDocumentsDefaultA4, canAddUsersFixedA4, canAddUsersDefaultA4, canViewUsersFixedA4, canViewUsersDefaultA4, canContributeToActivitiesFixedA4, canContributeToActivitiesDefaultA4, canProduceDataExportsFixedA4, canProduceDataExportsDefaultA4, hasFixedCanOpenDocumentsA4, hasDefaultCanOpenDocumentsA4, hideIndividualOpenDocumentsA4, hideIndividualAddUsersA4, hideIndividualViewUsersA4, hideIndividualContributeToActivitiesA4, hideIndividualEditDocumentsA4, hideIndividualProduceDataExportsA4));
				}

				// A query that returns no rows gives a zero-length array, not null.
				ExportOptions[] data = new ExportOptions[list.Count];
				list.CopyTo(data);

				return new TableResult3(data);
				}
			finally
			{
				// The null check covers the path where ExecuteReader failed before assigning the
				// reader.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
	}

	/// <summary>
	/// Loads one row by the value of param.GetCount() and returns it as a QueryOptions inside an
	/// InternalFailure2. It uses the same column set and the same casts as ReadTable.
	/// </summary>
	public InternalFailure2 GetRecord(CounterRecord param, ConnectionScope contextSession)
	{
		string query = ResourceStore.ResolveString(-415710399);
		using (DbCommand command = database.CreateCommand(contextSession, query))
		{
			// This is the same resolved parameter name that UpdateFullRecord and UpdateBlobRecord
			// use for GetVersion().
			database.AddParameter(command, ResourceStore.ResolveString(-415707749), param.GetCount());
                DbDataReader reader = null;
			try
			{
				try
				{
					reader = command.ExecuteReader();
				}
				catch (Exception queryEx)
				{
					if (!database.IsCriticalException(queryEx))
					{
						return new InternalFailure2(DatabaseErrorCode.GetDataReaderError, queryEx);
					}
					throw;
				}

				// Only the first row is read, and any further rows are ignored. An empty result
				// gives NoDataLoadedError with a null exception, and the finally block still
				// closes the reader.
				if (!reader.Read())
				{
					return new InternalFailure2(DatabaseErrorCode.NoDataLoadedError, null);
				}

				// These column reads repeat ReadTable's one for one. A column change has to be
				// made in ReadTable, here and in GetRecordDetail.
				int idA4 = (int)reader[ResourceStore.ResolveString(-415709652)];
				string userNameA4 = (string)reader[ResourceStore.ResolveString(-415617492)];
				string emailAddressA4;
				if (reader[ResourceStore.ResolveString(-415605927)] == DBNull.Value)
				{
					emailAddressA4 = null;
				}
				else
				{
					emailAddressA4 = (string)reader[ResourceStore.ResolveString(-415605927)];
				}
				bool canOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415709663)];
				bool canEditDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415709490)];
				bool canAddUsersA4 = (bool)reader[ResourceStore.ResolveString(-415709482)];
				bool canViewUsersA4 = (bool)reader[ResourceStore.ResolveString(-415709446)];
				bool canContributeToActivitiesA4 = (bool)reader[ResourceStore.ResolveString(-415709539)];
				bool canProduceDataExportsA4 = (bool)reader[ResourceStore.ResolveString(-415709531)];
				ViewMode fixedStatusA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710908)];
				bool hasFixedStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710872)];
				ViewMode defaultStatusA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710968)];
				bool hasDefaultStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710932)];
				EditMode2 defaultStatusSourceA4 = (EditMode2)(int)reader[ResourceStore.ResolveString(-415710927)];
				ViewMode fixedStatusMaskA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710767)];
				EditMode2 defaultStatusMaskA4 = (EditMode2)(int)reader[ResourceStore.ResolveString(-415710721)];
				bool isDefaultCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710822)];
				bool isFixedCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710785)];
				bool hideCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415711138)];
				ViewMode budgetStatusOrdinalisationA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415711112)];
				bool hasFixedVstudioA4 = (bool)reader[ResourceStore.ResolveString(-415711232)];
				bool hasDefaultVstudioA4 = (bool)reader[ResourceStore.ResolveString(-415711200)];
				bool canOpenDocumentsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415607926)];
				bool canOpenDocumentsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620962)];
				bool canEditDocumentsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608730)];
				bool canEditDocumentsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415621091)];
				bool canAddUsersFixedA4 = (bool)reader[ResourceStore.ResolveString(-415607814)];
				bool canAddUsersDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620978)];
				bool canViewUsersFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608807)];
				bool canViewUsersDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415621072)];
				bool canContributeToActivitiesFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608208)];
				bool canContributeToActivitiesDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620133)];
				bool canProduceDataExportsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415552997)];
				bool canProduceDataExportsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415552990)];
				bool hasFixedCanOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415549868)];
				bool hasDefaultCanOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415549829)];
				bool hideIndividualOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415711030)];
				bool hideIndividualAddUsersA4 = (bool)reader[ResourceStore.ResolveString(-415608743)];
				bool hideIndividualViewUsersA4 = (bool)reader[ResourceStore.ResolveString(-415621008)];
				bool hideIndividualContributeToActivitiesA4 = (bool)reader[ResourceStore.ResolveString(-415710994)];
				bool hideIndividualEditDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415711076)];
				bool hideIndividualProduceDataExportsA4 = (bool)reader[ResourceStore.ResolveString(-415711072)];
				// QueryOptions takes two leading arguments, true and null, followed by the row
				// values in the same order that ExportOptions receives them.
				QueryOptions pricebookOptions = new QueryOptions(true, null, idA4, userNameA4, emailAddressA4, canOpenDocumentsA4, canEditDocumentsA4, canAddUsersA4, canViewUsersA4, canContributeToActivitiesA4, canProduceDataExportsA4, fixedStatusA4, hasFixedStatusA4, defaultStatusA4, hasDefaultStatusA4, defaultStatusSourceA4, fixedStatusMaskA4, defaultStatusMaskA4, isDefaultCurrentStatusA4, isFixedCurrentStatusA4, hideCurrentStatusA4, budgetStatusOrdinalisationA4, hasFixedVstudioA4, hasDefaultVstudioA4, canOpenDocumentsFixedA4, canOpenDocumentsDefaultA4, canEditDocumentsFixedA4, canEditDocumentsDefaultA4, canAddUsersFixedA4, canAddUsersDefaultA4, canViewUsersFixedA4, canViewUsersDefaultA4, canContributeToActivitiesFixedA4, canContributeToActivitiesDefaultA4, canProduceDataExportsFixedA4, canProduceDataExportsDefaultA4, hasFixedCanOpenDocumentsA4, hasDefaultCanOpenDocumentsA4, hideIndividualOpenDocumentsA4, hideIndividualAddUsersA4, hideIndividualViewUsersA4, hideIndividualContributeToActivitiesA4, hideIndividualEditDocumentsA4, hideIndividualProduceDataExportsA4);

				return new InternalFailure2(pricebookOptions);
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
	}

	/// <summary>
	/// Loads one row by param.GetKey() with the same columns as GetRecord plus two byte-array
	/// columns. The first array goes into the Account, and the second is returned beside it in the
	/// NoDataException.
	/// </summary>
	public NoDataException GetRecordDetail(NamedRecord2 param, ConnectionScope contextSession)
	{
		string query = ResourceStore.ResolveString(-415707735);
		using (DbCommand command = database.CreateCommand(contextSession, query))
		{

			// This is the same resolved parameter name that UpdateFullRecord uses for GetTitle().
			database.AddParameter(command, ResourceStore.ResolveString(-415707490), param.GetKey());
			DbDataReader reader = null;
			try
			{

				try
				{
					reader = command.ExecuteReader();
				}
				catch (Exception queryEx)
				{
					if (!database.IsCriticalException(queryEx))
					{
						return new NoDataException(DatabaseErrorCode.GetDataReaderError, queryEx);
					}
					throw;
				}
				// No row gives NoDataLoadedError with a null exception. Otherwise only the first
				// row is used.
				if (!reader.Read())
				{
					return new NoDataException(DatabaseErrorCode.NoDataLoadedError, null);
				}

				int idA4 = (int)reader[ResourceStore.ResolveString(-415709652)];
				string userNameA4 = (string)reader[ResourceStore.ResolveString(-415617492)];
				string emailAddressA4;
				if (reader[ResourceStore.ResolveString(-415605927)] == DBNull.Value)
				{
					emailAddressA4 = null;
				}
				else
				{
					emailAddressA4 = (string)reader[ResourceStore.ResolveString(-415605927)];
				}
				// Unlike the email column, this blob has no DBNull check, so a NULL value makes
				// the (byte[]) cast throw.
				byte[] tenantWithApportionmentSummarisationLogoDataA4 = (byte[])reader[ResourceStore.ResolveString(-415613038)];
				bool canOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415709663)];
				bool canEditDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415709490)];
				bool canAddUsersA4 = (bool)reader[ResourceStore.ResolveString(-415709482)];
				bool canViewUsersA4 = (bool)reader[ResourceStore.ResolveString(-415709446)];
				bool canContributeToActivitiesA4 = (bool)reader[ResourceStore.ResolveString(-415709539)];
				bool canProduceDataExportsA4 = (bool)reader[ResourceStore.ResolveString(-415709531)];
				ViewMode fixedStatusA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710908)];
				bool hasFixedStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710872)];
				ViewMode defaultStatusA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710968)];
				bool hasDefaultStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710932)];
				EditMode2 defaultStatusSourceA4 = (EditMode2)(int)reader[ResourceStore.ResolveString(-415710927)];
				ViewMode fixedStatusMaskA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415710767)];
				EditMode2 defaultStatusMaskA4 = (EditMode2)(int)reader[ResourceStore.ResolveString(-415710721)];
				bool isDefaultCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710822)];
				bool isFixedCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415710785)];
				bool hideCurrentStatusA4 = (bool)reader[ResourceStore.ResolveString(-415711138)];
				ViewMode budgetStatusOrdinalisationA4 = (ViewMode)(int)reader[ResourceStore.ResolveString(-415711112)];
				bool hasFixedVstudioA4 = (bool)reader[ResourceStore.ResolveString(-415711232)];
				bool hasDefaultVstudioA4 = (bool)reader[ResourceStore.ResolveString(-415711200)];
				bool canOpenDocumentsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415607926)];
				bool canOpenDocumentsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620962)];
				bool canEditDocumentsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608730)];
				bool canEditDocumentsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415621091)];
				bool canAddUsersFixedA4 = (bool)reader[ResourceStore.ResolveString(-415607814)];
				bool canAddUsersDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620978)];
				bool canViewUsersFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608807)];
				bool canViewUsersDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415621072)];
				bool canContributeToActivitiesFixedA4 = (bool)reader[ResourceStore.ResolveString(-415608208)];
				bool canContributeToActivitiesDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415620133)];
				bool canProduceDataExportsFixedA4 = (bool)reader[ResourceStore.ResolveString(-415552997)];
				bool canProduceDataExportsDefaultA4 = (bool)reader[ResourceStore.ResolveString(-415552990)];
				bool hasFixedCanOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415549868)];
				bool hasDefaultCanOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415549829)];
				bool hideIndividualOpenDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415711030)];
				bool hideIndividualAddUsersA4 = (bool)reader[ResourceStore.ResolveString(-415608743)];
				bool hideIndividualViewUsersA4 = (bool)reader[ResourceStore.ResolveString(-415621008)];
				bool hideIndividualContributeToActivitiesA4 = (bool)reader[ResourceStore.ResolveString(-415710994)];
				bool hideIndividualEditDocumentsA4 = (bool)reader[ResourceStore.ResolveString(-415711076)];
				bool hideIndividualProduceDataExportsA4 = (bool)reader[ResourceStore.ResolveString(-415711072)];
				// This second blob is read after all flags, has no DBNull check, and is kept out
				// of the Account object.
				byte[] tenantPriceBookLogoDataA4 = (byte[])reader[ResourceStore.ResolveString(-415707501)];
				// The first blob sits between hideCurrentStatusA4 and budgetStatusOrdinalisationA4
				// in this positional list. That is the only place where the order differs from the
				// QueryOptions call in GetRecord.
				Account pricebookOptions = new Account(true, null, idA4, userNameA4, emailAddressA4, canOpenDocumentsA4, canEditDocumentsA4, canAddUsersA4, canViewUsersA4, canContributeToActivitiesA4, canProduceDataExportsA4, fixedStatusA4, hasFixedStatusA4, defaultStatusA4, hasDefaultStatusA4, defaultStatusSourceA4, fixedStatusMaskA4, defaultStatusMaskA4, isDefaultCurrentStatusA4, isFixedCurrentStatusA4, hideCurrentStatusA4, tenantWithApportionmentSummarisationLogoDataA4, budgetStatusOrdinalisationA4, hasFixedVstudioA4, hasDefaultVstudioA4, canOpenDocumentsFixedA4, canOpenDocumentsDefaultA4, canEditDocumentsFixedA4, canEditDocumentsDefaultA4, canAddUsersFixedA4, canAddUsersDefaultA4, canViewUsersFixedA4, canViewUsersDefaultA4, canContributeToActivitiesFixedA4, canContributeToActivitiesDefaultA4, canProduceDataExportsFixedA4, canProduceDataExportsDefaultA4, hasFixedCanOpenDocumentsA4, hasDefaultCanOpenDocumentsA4, hideIndividualOpenDocumentsA4, hideIndividualAddUsersA4, hideIndividualViewUsersA4, hideIndividualContributeToActivitiesA4, hideIndividualEditDocumentsA4, hideIndividualProduceDataExportsA4);

				return new NoDataException(pricebookOptions, tenantPriceBookLogoDataA4);
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
	}

	/// <summary>
	/// Writes a catalog item with 42 bound values, keyed by GetVersion(). A non-critical failure is
	/// first offered to BuildErrorText, and the generic UpdateError is used only when that yields
	/// no text.
	/// </summary>
	public KeyedErrorResult UpdateFullRecord(CatalogItemData param, ConnectionScope contextSession)
	{
		string query = ResourceStore.ResolveString(-415707486);
		using (DbCommand command = database.CreateCommand(contextSession, query))
		{
			database.AddParameter(command, ResourceStore.ResolveString(-415707749), param.GetVersion());
			database.AddParameter(command, ResourceStore.ResolveString(-415707490), param.GetTitle());
			// A null description is sent as DBNull.Value. The other strings and options are bound
			// as their getters return them.
			database.AddParameter(command, ResourceStore.ResolveString(-415524196), param.GetDescription() == null ? (object)DBNull.Value : param.GetDescription());
			database.AddParameter(command, ResourceStore.ResolveString(-415708193), param.GetIsActive());
			database.AddParameter(command, ResourceStore.ResolveString(-415708187), param.GetIsVisible());
			database.AddParameter(command, ResourceStore.ResolveString(-415708274), param.GetIsLocked());
			database.AddParameter(command, ResourceStore.ResolveString(-415708269), param.GetIsRequired());
			database.AddParameter(command, ResourceStore.ResolveString(-415708233), param.GetIsMultiline());
			database.AddParameter(command, ResourceStore.ResolveString(-415708584), param.GetIsSearchable());
			// Enum-valued getters are bound as int, so the stored column holds the underlying
			// number.
			database.AddParameter(command, ResourceStore.ResolveString(-415708552), (int)param.GetKind());
			database.AddParameter(command, ResourceStore.ResolveString(-415708643), param.GetIsHidden());
			database.AddParameter(command, ResourceStore.ResolveString(-415708610), (int)param.GetCategory());
			database.AddParameter(command, ResourceStore.ResolveString(-415708477), param.GetIsSealed());
			database.AddParameter(command, ResourceStore.ResolveString(-415708447), (int)param.GetMode());
			database.AddParameter(command, ResourceStore.ResolveString(-415708542), (int)param.GetStatus());
			database.AddParameter(command, ResourceStore.ResolveString(-415708503), (int)param.GetScope());
			database.AddParameter(command, ResourceStore.ResolveString(-415705787), param.GetIsReadOnly());
			database.AddParameter(command, ResourceStore.ResolveString(-415705749), param.GetIsEnabled());
			database.AddParameter(command, ResourceStore.ResolveString(-415705845), param.GetIsShared());
			// GetType() here is CatalogItemData's own method, because a System.Type cannot be cast
			// to int.
			database.AddParameter(command, ResourceStore.ResolveString(-415705818), (int)param.GetType());
			database.AddParameter(command, ResourceStore.ResolveString(-415705649), param.GetOption01());
			database.AddParameter(command, ResourceStore.ResolveString(-415705624), param.GetIsExported());
			database.AddParameter(command, ResourceStore.ResolveString(-415705613), param.GetOption02());
			database.AddParameter(command, ResourceStore.ResolveString(-415705700), param.GetOption03());
			database.AddParameter(command, ResourceStore.ResolveString(-415705683), param.GetOption04());
			database.AddParameter(command, ResourceStore.ResolveString(-415705670), param.GetOption05());
			database.AddParameter(command, ResourceStore.ResolveString(-415706041), param.GetOption06());
			database.AddParameter(command, ResourceStore.ResolveString(-415706032), param.GetOption07());
			database.AddParameter(command, ResourceStore.ResolveString(-415706015), param.GetOption08());
			database.AddParameter(command, ResourceStore.ResolveString(-415706102), param.GetOption09());
			database.AddParameter(command, ResourceStore.ResolveString(-415706093), param.GetOption10());
			database.AddParameter(command, ResourceStore.ResolveString(-415706055), param.GetOption11());
			database.AddParameter(command, ResourceStore.ResolveString(-415705913), param.GetOption12());
			database.AddParameter(command, ResourceStore.ResolveString(-415705873), param.GetOption13());
			database.AddParameter(command, ResourceStore.ResolveString(-415705865), param.GetOption14());
			database.AddParameter(command, ResourceStore.ResolveString(-415705961), param.GetOption15());
			database.AddParameter(command, ResourceStore.ResolveString(-415705929), param.GetOption16());
			database.AddParameter(command, ResourceStore.ResolveString(-415705260), param.GetOption17());
			database.AddParameter(command, ResourceStore.ResolveString(-415705246), param.GetOption18());
			database.AddParameter(command, ResourceStore.ResolveString(-415705336), param.GetOption19());
			database.AddParameter(command, ResourceStore.ResolveString(-415705281), param.GetOption20());
			database.AddParameter(command, ResourceStore.ResolveString(-415705124), param.GetOption21());

			try
			{
				command.ExecuteNonQuery();
			}
			catch (Exception updateEx)
			{
				// Critical exceptions are rethrown before any error text is built.
				if (database.IsCriticalException(updateEx))
				{
					throw;
				}
				// errors and addTarget2 refer to one list, so the pair added through addTarget2 is
				// exactly what BuildErrorText receives.
				List<TextPair> errors = new List<TextPair>();
				List<TextPair> addTarget2 = errors;
				TextPair errorPair = new TextPair();
				// The single pair carries a resolved title and, as its description, the current
				// user from UiResources.GetCurrentUser().
				errorPair.SetTitle(ResourceStore.ResolveString(-415705090));
				errorPair.SetDescription(UiResources.GetCurrentUser());
				addTarget2.Add(errorPair);
				string resultOfErrorExtraction = BuildErrorText(updateEx, errors);
				// A non-null text becomes the result's message. A null text falls through to the
				// plain UpdateError result below.
				if (resultOfErrorExtraction != null)
				{
						return new KeyedErrorResult(resultOfErrorExtraction, updateEx);
				}
				return new KeyedErrorResult(DatabaseErrorCode.UpdateError, updateEx);
			}
			// Success is a KeyedErrorResult wrapping a new EmptyNode.
			return new KeyedErrorResult(new EmptyNode());
		}
	}

	/// <summary>
	/// Stores two blobs against the row selected by GetVersion(). Unlike UpdateFullRecord, it
	/// builds no error text, so any non-critical failure becomes a plain UpdateError.
	/// </summary>
	public KeyedErrorResult UpdateBlobRecord(BlobRecord4 param, ConnectionScope contextSession)
	{
		string query = ResourceStore.ResolveString(-415705210);
		using (DbCommand command = database.CreateCommand(contextSession, query))
		{
			database.AddParameter(command, ResourceStore.ResolveString(-415707749), param.GetVersion());
			// Both blobs are bound as returned, with no conversion of null to DBNull.
			database.AddParameter(command, ResourceStore.ResolveString(-415705494), param.GetFirstBlob());
			database.AddParameter(command, ResourceStore.ResolveString(-415705478), param.GetSecondBlob());

			try
			{
				command.ExecuteNonQuery();
			}
			catch (Exception updateEx)
			{
				if (!database.IsCriticalException(updateEx))
				{
					return new KeyedErrorResult(DatabaseErrorCode.UpdateError, updateEx);
				}
				throw;
			}
			return new KeyedErrorResult(new EmptyNode());
		}
	}
}
