internal sealed partial class RecordRepository : IReportingService {

	public ReportInsertError InsertReportAndGetId(ReportDefinition report, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415719021);

		// The using block disposes this command on every path, including the early error returns
		// below, while the scope itself stays open for the caller.
		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415740599), report.GetTitle());
			// A parent id with no value is bound as DBNull so the column gets SQL NULL; the value
			// is boxed to object so both branches of the conditional share one type.
			database.AddParameter(command, ResourceStore.ResolveString(-415742080), (report.GetParentId().HasValue) ? ((object)report.GetParentId()) : (System.DBNull.Value));
			// A null code also becomes DBNull; any non-null string is passed through unchanged.
			database.AddParameter(command, ResourceStore.ResolveString(-415529530), (report.GetCode() == null) ? ((object)System.DBNull.Value) : (report.GetCode()));
			// Seven rules follow, and each adds the same three values in the same order: the
			// all-selected flag, the root id and the option. UpdateReport binds the same keys, so
			// a change to one list usually needs the same change in the other.
			database.AddParameter(command, ResourceStore.ResolveString(-415717831), report.GetDefaultRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415717691), report.GetDefaultRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415717678), report.GetDefaultRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415717639), report.GetActiveRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415717760), report.GetActiveRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415717720), report.GetActiveRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415717710), report.GetFallbackRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415719074), report.GetFallbackRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415719061), report.GetFallbackRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415719054), report.GetOverrideRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415719147), report.GetOverrideRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415719111), report.GetOverrideRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415718945), report.GetExtraRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415718937), report.GetExtraRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415719032), report.GetExtraRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415718487), report.GetOwnerRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415718479), report.GetOwnerRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415718822), report.GetOwnerRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415718787), report.GetReferenceRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415718907), report.GetReferenceRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415718866), report.GetReferenceRule().GetOption());
			// The four enums are bound as their underlying int values, so renumbering an enum
			// member changes what is stored and what later reads cast back.
			database.AddParameter(command, ResourceStore.ResolveString(-415718863), (int)report.GetPrimaryLevel());
			database.AddParameter(command, ResourceStore.ResolveString(-415718703), (int)report.GetSecondaryLevel());
			database.AddParameter(command, ResourceStore.ResolveString(-415718666), (int)report.GetStatus());
			database.AddParameter(command, ResourceStore.ResolveString(-415718767), (int)report.GetMode());
			database.AddParameter(command, ResourceStore.ResolveString(-415742768), report.GetIsEnabled());

			try {
				// The new id is fetched only after this insert succeeds; the identity query below
				// must run afterwards on the same scope.
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				// Exceptions that database.IsCriticalException flags are rethrown with a bare
				// throw, which keeps the original stack trace. Every other failure becomes an
				// InsertError result, and the id query is skipped.
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportInsertError(DatabaseErrorCode.InsertError, ex);
			}

			int id;
			string identitySql;

			// Zero is only a starting value; every path that reaches the success return has
			// overwritten it with the scalar result.
			id = 0;

			// InsertPairAndGetId and InsertReportColumnAndGetId use the same resource key for
			// their identity query.
			identitySql = ResourceStore.ResolveString(-415516168);

			using (var identityCommand = database.CreateCommand(scope, identitySql)) {
				try {
					// Convert.ToInt32 turns a null scalar into 0 and a numeric scalar such as a
					// decimal 42 into 42. A DBNull scalar throws InvalidCastException, which the
					// catch below turns into GetIdentityError.
					id = System.Convert.ToInt32(identityCommand.ExecuteScalar());
				} catch (System.Exception ex) {
					if (database.IsCriticalException(ex)) {
						throw;
					}

					// The insert has already run at this point, so the row may exist even though
					// the caller gets an error and no id.
					return new ReportInsertError(DatabaseErrorCode.GetIdentityError, ex);
				}
			}

			// On success the id is wrapped in a RowIndexTag, so callers read it from the result
			// object rather than from a return value.
			return new ReportInsertError(new RowIndexTag(id));
		}
	}

	/// <summary>
	/// Rebinds the whole report definition with the same parameter keys as the insert. It also
	/// binds the report's kind under the key that the link and read methods use for the report id,
	/// which makes that value the row selector.
	/// </summary>
	public ReportError UpdateReport(ReportDefinition report, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415718736);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), report.GetKind());
			database.AddParameter(command, ResourceStore.ResolveString(-415740599), report.GetTitle());
			database.AddParameter(command, ResourceStore.ResolveString(-415742080), (report.GetParentId().HasValue) ? ((object)report.GetParentId()) : (System.DBNull.Value));
			// Null handling for parent id and code matches the insert, so a null here clears the
			// stored value.
			database.AddParameter(command, ResourceStore.ResolveString(-415529530), (report.GetCode() == null) ? ((object)System.DBNull.Value) : (report.GetCode()));
			database.AddParameter(command, ResourceStore.ResolveString(-415717831), report.GetDefaultRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415717691), report.GetDefaultRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415717678), report.GetDefaultRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415717639), report.GetActiveRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415717760), report.GetActiveRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415717720), report.GetActiveRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415717710), report.GetFallbackRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415719074), report.GetFallbackRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415719061), report.GetFallbackRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415719054), report.GetOverrideRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415719147), report.GetOverrideRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415719111), report.GetOverrideRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415718945), report.GetExtraRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415718937), report.GetExtraRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415719032), report.GetExtraRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415718487), report.GetOwnerRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415718479), report.GetOwnerRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415718822), report.GetOwnerRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415718787), report.GetReferenceRule().IsAllSelected());
			database.AddParameter(command, ResourceStore.ResolveString(-415718907), report.GetReferenceRule().GetRootId());
			database.AddParameter(command, ResourceStore.ResolveString(-415718866), report.GetReferenceRule().GetOption());
			database.AddParameter(command, ResourceStore.ResolveString(-415718863), (int)report.GetPrimaryLevel());
			database.AddParameter(command, ResourceStore.ResolveString(-415718703), (int)report.GetSecondaryLevel());
			database.AddParameter(command, ResourceStore.ResolveString(-415718666), (int)report.GetStatus());
			// Unlike the insert, no enabled flag is bound here. The update therefore receives 29
			// values: kind, title, parent, code, 21 rule values and four enums.
			database.AddParameter(command, ResourceStore.ResolveString(-415718767), (int)report.GetMode());

			try {
				// The affected-row count is discarded, so a kind that matches no row still
				// produces a success result.
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportError(DatabaseErrorCode.UpdateError, ex);
			}

			// Success is signalled by building the result around a new Contact rather than an
			// error code.
			return new ReportError(new Contact());
		}
	}

	/// <summary>
	/// Inserts a row from a name and two ids, then reads the new id with the shared identity query.
	/// The order of steps and the error mapping match InsertReportAndGetId, but the id comes back
	/// inside an ErrorCodeException.
	/// </summary>
	public ErrorCodeException InsertPairAndGetId(string name, int firstId, int secondId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415716224);

		using (var command = database.CreateCommand(scope, sql)) {
			// The name is bound as given; unlike the report code, a null name is not converted to
			// DBNull here.
			database.AddParameter(command, ResourceStore.ResolveString(-415715572), name);
			database.AddParameter(command, ResourceStore.ResolveString(-415715554), firstId);
			database.AddParameter(command, ResourceStore.ResolveString(-415715548), secondId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ErrorCodeException(DatabaseErrorCode.InsertError, ex);
			}

			int id;
			string identitySql;

			id = 0;

			identitySql = ResourceStore.ResolveString(-415516168);

			using (var identityCommand = database.CreateCommand(scope, identitySql)) {
				try {
					id = System.Convert.ToInt32(identityCommand.ExecuteScalar());
				} catch (System.Exception ex) {
					if (database.IsCriticalException(ex)) {
						throw;
					}

					// As with the report insert, the row has already been written when this error
					// is returned.
					return new ErrorCodeException(DatabaseErrorCode.GetIdentityError, ex);
				}
			}

			// The success constructor takes the bare id; the error constructors above take a code
			// and the exception.
			return new ErrorCodeException(id);
		}
	}

	/// <summary>
	/// Inserts one report column and returns its new id through the same insert-then-identity steps
	/// as InsertPairAndGetId.
	/// </summary>
	public ErrorCodeException InsertReportColumnAndGetId(string name, int firstValue, int secondValue, bool firstFlag, bool secondFlag, TortaRo.Common.ReportColumnSegmentationType segmentationType, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415715530);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415715825), name);
			database.AddParameter(command, ResourceStore.ResolveString(-415715817), firstValue);
			database.AddParameter(command, ResourceStore.ResolveString(-415715781), secondValue);
			database.AddParameter(command, ResourceStore.ResolveString(-415715645), firstFlag);
			database.AddParameter(command, ResourceStore.ResolveString(-415715615), secondFlag);
			// The segmentation type is stored as its int value, and GetSegmentList casts that int
			// back to the enum, so both must agree on the numbering.
			database.AddParameter(command, ResourceStore.ResolveString(-415715708), (int)segmentationType);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ErrorCodeException(DatabaseErrorCode.InsertError, ex);
			}

			int id;
			string identitySql;

			id = 0;

			identitySql = ResourceStore.ResolveString(-415516168);

			using (var identityCommand = database.CreateCommand(scope, identitySql)) {
				try {
					id = System.Convert.ToInt32(identityCommand.ExecuteScalar());
				} catch (System.Exception ex) {
					if (database.IsCriticalException(ex)) {
						throw;
					}

					return new ErrorCodeException(DatabaseErrorCode.GetIdentityError, ex);
				}
			}

			return new ErrorCodeException(id);
		}
	}

	/// <summary>
	/// Adds one link row that pairs the report id with linkedId. Every Link method binds id under
	/// the same shared key; they differ only in the statement key and the key for linkedId.
	/// </summary>
	public ReportAddFailure LinkUnit(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415715670);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415515118), linkedId);

			try {
				// Only the insert runs; no id is read back and the affected-row count is not
				// checked.
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				// Every non-critical failure maps to InsertError whatever its cause; the exception
				// is kept in the result for detail.
				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			// A ReportAddFailure built with no arguments means success.
			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit exactly, with its own statement and linked-id key.
	/// </summary>
	public ReportAddFailure LinkSection(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415717115);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415732162), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit, with its own statement and linked-id key.
	/// </summary>
	public ReportAddFailure LinkBlock(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415716912);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415530920), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit; only the statement key and the linked-id key differ.
	/// </summary>
	public ReportAddFailure LinkRegion(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415717308);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415527848), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit; the second parameter uses its own key.
	/// </summary>
	public ReportAddFailure LinkCompany(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415717336);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415528296), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit; a critical exception is rethrown and any other becomes InsertError.
	/// </summary>
	public ReportAddFailure LinkSource(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415717237);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415526521), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit, with its own statement and linked-id key.
	/// </summary>
	public ReportAddFailure LinkMetric(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415716522);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415523717), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit; the id and linkedId values are bound without any checks here.
	/// </summary>
	public ReportAddFailure LinkFilter(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415716386);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415523858), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit, with its own statement and linked-id key.
	/// </summary>
	public ReportAddFailure LinkContractor(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415716426);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415734106), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit; success again returns an argument-less ReportAddFailure.
	/// </summary>
	public ReportAddFailure LinkAccount(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415716827);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415732474), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit, with its own statement and linked-id key.
	/// </summary>
	public ReportAddFailure LinkPeriod(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415716732);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415739913), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit, with its own statement and linked-id key.
	/// </summary>
	public ReportAddFailure LinkProject(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415713925);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415741209), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit, with its own statement and linked-id key.
	/// </summary>
	public ReportAddFailure LinkTarget(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415713830);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415749364), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Follows LinkUnit; like every Link method it runs a single non-query on the caller's scope.
	/// </summary>
	public ReportAddFailure LinkOwner(int id, int linkedId, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415714231);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);
			database.AddParameter(command, ResourceStore.ResolveString(-415746104), linkedId);

			try {
				command.ExecuteNonQuery();
			} catch (System.Exception ex) {
				if (database.IsCriticalException(ex)) {
					throw;
				}

				return new ReportAddFailure(DatabaseErrorCode.InsertError, ex);
			}

			return new ReportAddFailure();
		}
	}

	/// <summary>
	/// Loads one report's stored fields by id and builds a ReportEditRequest from the first row. A
	/// reader failure or an empty result becomes an error result instead of an exception.
	/// </summary>
	public ReportEditRequest ReadReport(int id, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415714264);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);

			// The reader starts as null so the finally block closes it only if ExecuteReader
			// succeeded. Returns inside the try still pass through that block.
			System.Data.Common.DbDataReader reader = null;

			try {
				try {
					reader = command.ExecuteReader();
				} catch (System.Exception ex) {
					if (database.IsCriticalException(ex)) {
						throw;
					}

					return new ReportEditRequest(DatabaseErrorCode.GetDataReaderError, ex);
				}

				// An id with no matching row yields NoDataLoadedError with a null exception. Read
				// is called only once, so any further rows are ignored.
				if (!reader.Read()) {
					return new ReportEditRequest(DatabaseErrorCode.NoDataLoadedError, (System.Exception)null);
				}

				// These direct casts throw if a column holds DBNull or a different type. Such
				// exceptions are not caught here and reach the caller after the reader is closed.
				string title = ((string)(reader[ResourceStore.ResolveString(-415625483)]));
				// A DBNull parent becomes a null int?; any other value is unboxed through int?.
				int? parentId = ((reader[ResourceStore.ResolveString(-415742751)] == (System.DBNull.Value)) ? ((int?)(null)) : ((int?)(reader[ResourceStore.ResolveString(-415742751)])));
				string code = null;

				if (reader[ResourceStore.ResolveString(-415538183)] == (System.DBNull.Value)) {
					code = null;
				} else {
					code = ((string)(reader[ResourceStore.ResolveString(-415538183)]));
				}

				// The empty-string starting value never survives: a DBNull description ends up
				// null, not empty.
				string description = string.Empty;

				if (reader[ResourceStore.ResolveString(-415611360)] == (System.DBNull.Value)) {
					description = null;
				} else {
					description = ((string)(reader[ResourceStore.ResolveString(-415611360)]));
				}

				// Seven groups follow, each made of three columns (flag, int value, option) packed
				// into one ColumnOptions in that order.
				bool firstFlag = ((bool)(reader[ResourceStore.ResolveString(-415502356)]));
				int firstValue = ((int)(reader[ResourceStore.ResolveString(-415713544)]));
				bool firstOption = ((bool)(reader[ResourceStore.ResolveString(-415713660)]));
				var firstOptions = new ColumnOptions(firstFlag, firstValue, firstOption);
				bool secondFlag = ((bool)(reader[ResourceStore.ResolveString(-415713646)]));
				int secondValue = ((int)(reader[ResourceStore.ResolveString(-415713608)]));
				bool secondOption = ((bool)(reader[ResourceStore.ResolveString(-415715001)]));
				var secondOptions = new ColumnOptions(secondFlag, secondValue, secondOption);
				bool thirdFlag = ((bool)(reader[ResourceStore.ResolveString(-415502337)]));
				int thirdValue = ((int)(reader[ResourceStore.ResolveString(-415714968)]));
				bool thirdOption = ((bool)(reader[ResourceStore.ResolveString(-415714956)]));
				var thirdOptions = new ColumnOptions(thirdFlag, thirdValue, thirdOption);
				bool fourthFlag = ((bool)(reader[ResourceStore.ResolveString(-415715070)]));
				int fourthValue = ((int)(reader[ResourceStore.ResolveString(-415715036)]));
				bool fourthOption = ((bool)(reader[ResourceStore.ResolveString(-415714865)]));
				var fourthOptions = new ColumnOptions(fourthFlag, fourthValue, fourthOption);
				bool fifthFlag = ((bool)(reader[ResourceStore.ResolveString(-415714836)]));
				int fifthValue = ((int)(reader[ResourceStore.ResolveString(-415714821)]));
				bool fifthOption = ((bool)(reader[ResourceStore.ResolveString(-415714941)]));
				var fifthOptions = new ColumnOptions(fifthFlag, fifthValue, fifthOption);
				bool sixthFlag = ((bool)(reader[ResourceStore.ResolveString(-415714907)]));
				int sixthValue = ((int)(reader[ResourceStore.ResolveString(-415715252)]));
				bool sixthOption = ((bool)(reader[ResourceStore.ResolveString(-415715244)]));
				var sixthOptions = new ColumnOptions(sixthFlag, sixthValue, sixthOption);
				bool seventhFlag = ((bool)(reader[ResourceStore.ResolveString(-415715202)]));
				int seventhValue = ((int)(reader[ResourceStore.ResolveString(-415715323)]));
				bool seventhOption = ((bool)(reader[ResourceStore.ResolveString(-415715283)]));
				var seventhOptions = new ColumnOptions(seventhFlag, seventhValue, seventhOption);
				// These five values are read outside the seven groups and passed to the
				// constructor on their own.
				bool extraFlag = ((bool)(reader[ResourceStore.ResolveString(-415715273)]));
				int rowSelectionValue = ((int)(reader[ResourceStore.ResolveString(-415715106)]));
				int columnSelectionValue = ((int)(reader[ResourceStore.ResolveString(-415715075)]));
				int selectionModeValue = ((int)(reader[ResourceStore.ResolveString(-415502628)]));
				int totalModeValue = ((int)(reader[ResourceStore.ResolveString(-415602117)]));
				// Casting an int to an enum does not validate it, so a stored value with no named
				// member still yields an enum value rather than an error.
				var rowSelection = ((SelectionMode2)(rowSelectionValue));
				var columnSelection = ((SelectionMode2)(columnSelectionValue));
				var selectionMode = ((SelectionMode)(selectionModeValue));
				var totalMode = ((TotalMode)(totalModeValue));
				bool isEnabled = ((bool)(reader[ResourceStore.ResolveString(-415603097)]));

				// The argument order differs from the read order: extraFlag, totalMode and
				// seventhOptions come after the selection values. The constructor's parameter
				// order, not the read order, governs this call.
				return new ReportEditRequest(title, parentId, code, description, firstOptions, secondOptions, thirdOptions, fourthOptions, fifthOptions, sixthOptions, rowSelection, columnSelection, selectionMode, extraFlag, totalMode, seventhOptions, isEnabled);
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}
	}

	/// <summary>
	/// Returns every row for the given id as ColumnInfo items (id, name, order). No rows gives an
	/// empty array, not an error.
	/// </summary>
	public TableQueryFailure GetItemList(int id, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415715199);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);

			System.Data.Common.DbDataReader reader = null;

			try {
				try {
					reader = command.ExecuteReader();
				} catch (System.Exception ex) {
					if (database.IsCriticalException(ex)) {
						throw;
					}

					return new TableQueryFailure(DatabaseErrorCode.GetDataReaderError, ex);
				}

				var items = new System.Collections.Generic.List<ColumnInfo>();

				// Rows are appended as they are read, so the array keeps whatever order the
				// statement returns.
				while (reader.Read()) {
					int itemId = ((int)(reader[ResourceStore.ResolveString(-415502685)]));
					string itemName = ((string)(reader[ResourceStore.ResolveString(-415502670)]));
					int itemOrder = ((int)(reader[ResourceStore.ResolveString(-415627936)]));

					items.Add(new ColumnInfo(itemId, itemName, itemOrder));
				}

				// The list is copied into an array of exactly the right size, so the result has no
				// spare slots.
				var result = new ColumnInfo[items.Count];

				items.CopyTo(result);

				return new TableQueryFailure(result);
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}
	}

	/// <summary>
	/// Reads the column rows for the id, each with its own id plus the same kinds of values
	/// InsertReportColumnAndGetId takes. An empty result set gives an empty array.
	/// </summary>
	public ChildRecords GetSegmentList(int id, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415714501);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);

			System.Data.Common.DbDataReader reader = null;

			try {
				try {
					reader = command.ExecuteReader();
				} catch (System.Exception ex) {
					if (database.IsCriticalException(ex)) {
						throw;
					}

					return new ChildRecords(DatabaseErrorCode.GetDataReaderError, ex);
				}

				var columns = new System.Collections.Generic.List<ReportColumnInfo>();

				while (reader.Read()) {
					int columnId = ((int)(reader[ResourceStore.ResolveString(-415714617)]));
					string columnName = ((string)(reader[ResourceStore.ResolveString(-415503413)]));
					int firstValue = ((int)(reader[ResourceStore.ResolveString(-415714580)]));
					int secondValue = ((int)(reader[ResourceStore.ResolveString(-415503365)]));
					bool firstFlag = ((bool)(reader[ResourceStore.ResolveString(-415503486)]));
					bool secondFlag = ((bool)(reader[ResourceStore.ResolveString(-415622024)]));
					int segmentationValue = ((int)(reader[ResourceStore.ResolveString(-415504084)]));
					// The same unchecked enum cast as in ReadReport applies: an unknown int still
					// becomes a segmentation value.
					var segmentationType = ((TortaRo.Common.ReportColumnSegmentationType)(segmentationValue));

					columns.Add(new ReportColumnInfo(columnId, columnName, firstValue, secondValue, firstFlag, secondFlag, segmentationType));
				}

				// Like GetItemList, the rows are handed back as an array sized to the number read.
				var result = new ReportColumnInfo[columns.Count];

				columns.CopyTo(result);

				return new ChildRecords(result);
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}
	}

	/// <summary>
	/// Collects one int column from every row for the id into an array. An empty result set returns
	/// an empty array, and a reader failure returns GetDataReaderError.
	/// </summary>
	public IdListResult GetIdList(int id, ConnectionScope scope) {
		string sql;

		sql = ResourceStore.ResolveString(-415714569);

		using (var command = database.CreateCommand(scope, sql)) {
			database.AddParameter(command, ResourceStore.ResolveString(-415743431), id);

			System.Data.Common.DbDataReader reader = null;

			try {
				try {
					reader = command.ExecuteReader();
				} catch (System.Exception ex) {
					if (database.IsCriticalException(ex)) {
						throw;
					}

					return new IdListResult(DatabaseErrorCode.GetDataReaderError, ex);
				}

				var ids = new System.Collections.Generic.List<int>();

				while (reader.Read()) {
					// A DBNull in this column throws InvalidCastException when unboxed. That
					// exception is not caught and leaves through the finally block, which closes
					// the reader.
					int linkedId = ((int)(reader[ResourceStore.ResolveString(-415514872)]));

					ids.Add(linkedId);
				}

				var result = new int[ids.Count];

				ids.CopyTo(result);

				// On success the result wraps only the id array; the error constructor above is
				// the one that carries a code and the exception.
				return new IdListResult(result);
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}
	}
}
