using System;
using System.Data.Common;
internal sealed partial class RecordRepository : IReportingService {
/// <summary>
/// Writes every field of the record's profile back to the database in one update command, using the
/// given connection scope. Returns NoError when the command runs. Returns UpdateError, carrying the
/// exception, for failures the database check does not accept. Failures the check does accept are
/// rethrown to the caller.
/// </summary>
public UnknownException ExecuteUpdate(SaveRecord record, ConnectionScope scope) {
// The statement text and every parameter name are resolved from the resource store at run time.
// Each name must match a placeholder in this statement. A mismatch is not caught when the code
// compiles and only shows up when the command executes.
string sql = ResourceStore.ResolveString(-415722420);
// The using block disposes the command on every path out, including the wrapped error result and
// the rethrow in the catch block.
using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
// The profile is read once, so every parameter below takes its value from the same object in a
// single update.
var profile = record.GetProfile();
// Which helper each field goes through decides whether an empty value becomes a database NULL.
// Moving a field from the nullable helper to this one means a null in that field no longer becomes
// DBNull.Value when the update runs.
AddUpdateParameter(command, ResourceStore.ResolveString(-415722837), profile.GetOptionsKey());
AddUpdateParameter(command, ResourceStore.ResolveString(-415553261), profile.IsConnected());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415722823), profile.GetEntriesCatalog());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720119), profile.GetEntriesKeyField());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706015), profile.SupportsSchemas());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706102), profile.SupportsTableDescriptors());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720103), profile.GetEntriesNameField());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720068), profile.GetBalanceChangeCatalog());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720189), profile.GetBalanceChangeKeyField());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720158), profile.GetBalanceChangeNameField());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719971), profile.GetExpenseDocumentName());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719965), profile.GetIncomeDocumentName());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720063), profile.reader);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720025), profile.reader2);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720378), profile.reader3);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720348), profile.reader4);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720424), profile.reader5);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720241), profile.reader6);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705613), profile.SupportsItemResults());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705700), profile.SupportsRuleSets());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720215), profile.reader7);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720203), profile.reader8);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720291), profile.reader9);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720283), profile.reader10);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719587), profile.reader11);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705683), profile.SupportsEnabledBlobs());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705670), profile.SupportsDisabledBlobs());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719584), profile.reader12);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719672), profile.reader13);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719636), profile.reader14);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719632), profile.reader15);
AddUpdateParameter(command, ResourceStore.ResolveString(-415706041), profile.IsAvailable());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706032), profile.AllowsEntriesEdit());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719465), profile.reader16);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719453), profile.reader17);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719541), profile.reader18);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719533), profile.reader19);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719494), profile.reader20);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719844), profile.reader21);
AddUpdateParameter(command, ResourceStore.ResolveString(-415706093), profile.AllowsEntriesView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706055), profile.AllowsMoneyMovementEdit());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719833), profile.reader22);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719928), profile.reader23);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719892), profile.reader24);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719888), profile.reader25);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705913), profile.AllowsMoneyMovementView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705873), profile.AllowsExpenditureEdit());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719721), profile.reader26);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719686), profile.reader27);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719784), profile.reader28);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719746), profile.reader29);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721149), profile.reader30);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721089), profile.reader31);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721192), profile.reader32);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721158), profile.reader33);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720999), profile.reader34);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720968), profile.reader35);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721059), profile.reader36);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721026), profile.reader37);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721405), profile.reader38);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705865), profile.AllowsExpenditureView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705961), profile.AllowsBalanceChangeEdit());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721373), profile.reader39);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721442), profile.reader40);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721420), profile.reader41);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721262), profile.reader42);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721329), profile.reader43);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721309), profile.reader44);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720620), profile.reader45);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720690), profile.reader46);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720667), profile.reader47);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720484), profile.reader48);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720455), profile.reader49);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720558), profile.reader50);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720881), profile.reader51);
AddUpdateParameter(command, ResourceStore.ResolveString(-415720857), profile.GetId());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720947), profile.AllowsBalanceChangeView());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720933), profile.reader52);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720921), profile.reader53);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720911), profile.reader54);
AddUpdateParameter(command, ResourceStore.ResolveString(-415720737), profile.AllowsCashAccrualEdit());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720729), profile.AllowsCashAccrualView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720823), profile.AllowsCashMovementEdit());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720815), profile.AllowsCashMovementView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720784), profile.IsEntriesReadOnly());
// The parameters are added in a fixed sequence. If a field is added or removed here, the statement
// text resolved above must change with it, because each name must still match a placeholder.
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668908), profile.reader55);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668870), profile.reader56);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668976), profile.reader61);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668786), profile.reader62);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668740), profile.IsBalanceChangeReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668843), profile.IsCashAccrualReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669170), profile.IsCashMovementReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669146), profile.IsExpenseDocumentEnabled());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669227), profile.IsIncomeDocumentEnabled());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669047), profile.reader57);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668994), profile.reader58);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669104), profile.reader59);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668406), profile.reader60);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668354), profile.IsMoneyMovementReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668458), profile.IsExpenditureReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668279), profile.reader63);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668230), profile.reader64);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668309), profile.reader65);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668645), profile.reader66);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668734), profile.reader67);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668530), profile.reader68);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668485), profile.reader69);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668571), profile.reader70);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669929), profile.reader71);
AddUpdateParameter(command, ResourceStore.ResolveString(-415670013), profile.reader72);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669965), profile.reader73);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669762), profile.reader74);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669859), profile.reader75);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669836), profile.reader76);
AddUpdateParameter(command, ResourceStore.ResolveString(-415670192), profile.reader77);
AddUpdateParameter(command, ResourceStore.ResolveString(-415670262), profile.reader78);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670220), profile.reader79);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670053), profile.reader80);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705260), profile.reader81);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705246), profile.reader82);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670030), profile.reader83);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670117), profile.reader84);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670081), profile.reader85);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669410), profile.reader86);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669382), profile.reader87);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669487), profile.reader88);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669441), profile.reader89);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669306), profile.reader90);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669270), profile.reader91);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669367), profile.reader92);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669344), profile.reader93);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669695), profile.reader94);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669638), profile.reader95);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669714), profile.reader96);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669542), profile.reader97);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669518), profile.reader98);
// Only execution is guarded. An exception raised while resolving names or adding parameters above
// leaves the method directly and is not wrapped in an UpdateError result.
try
{
command.ExecuteNonQuery();
}
catch (System.Exception ex)
{
// Exceptions this check accepts are rethrown below with their original stack. Every other failure
// is turned into an UpdateError result, with the exception attached, so the caller gets a value
// instead of an exception.
if (!database.IsCriticalException(ex))
return new UnknownException(DatabaseErrorCode.UpdateError, ex);
// A bare throw keeps the original stack trace. Throwing ex again would reset the trace to this
// line.
throw;
}
// Reaching this line means ExecuteNonQuery returned without throwing. The returned row count is
// not consulted, so the result is NoError whenever the statement ran.
return new UnknownException(DatabaseErrorCode.NoError, null);
}
}
/// <summary>
/// This passes the value as it is, null included. Use it only for fields that are expected to hold
/// a value. Nullable columns go through AddNullableUpdateParameter.
/// </summary>
private void AddUpdateParameter(System.Data.Common.DbCommand command, string name, object value) {
database.AddParameter(command, name, value);
}
/// <summary>
/// Use this for columns that may be empty: a null value is stored as a database NULL rather than
/// left unset.
/// </summary>
private void AddNullableUpdateParameter(System.Data.Common.DbCommand command, string name, object value) {
// In ADO.NET, a parameter whose Value is null counts as having no value, so it would not store a
// database NULL. DBNull.Value is what writes a NULL to the column. Non-null values pass through
// unchanged.
AddUpdateParameter(command, name, value ?? System.DBNull.Value);
}
}
