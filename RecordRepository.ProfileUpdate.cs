/*
 * Writes one profile back to the database as a single parameterized non-query command.
 * ExecuteUpdate gets the profile from the record and binds each of its values under a parameter
 * name resolved from ResourceStore. It then runs the command within the caller's connection scope.
 * Values that may be null go through AddNullableUpdateParameter, which substitutes DBNull.Value
 * before passing the value to AddUpdateParameter, and AddUpdateParameter hands every binding to
 * the shared database object. Failures that the database object does not classify as critical come
 * back as an UnknownException result carrying an error code, while critical ones are rethrown.
 */
using System;
using System.Data.Common;
internal sealed partial class RecordRepository : IReportingService {
/// <summary>
/// Returns a result object instead of throwing for non-critical outcomes: NoError after the command
/// runs, or UpdateError wrapping the caught exception. Callers must check the code, because a
/// failed update does not throw. Exceptions raised before execution, while creating the command or
/// reading profile values, occur outside the try block and propagate unchanged.
/// </summary>
public UnknownException ExecuteUpdate(SaveRecord record, ConnectionScope scope) {
// The statement text is resolved from ResourceStore by id, so its columns and placeholders are not
// visible in this method. Each parameter name below is resolved the same way, and those names are
// what tie the bound values to the statement.
string sql = ResourceStore.ResolveString(-415722420);
// Passing scope lets the database object build the command for the caller's connection scope. The
// using block disposes the command on every exit path, including the return from the catch block
// and the rethrow.
using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
// The profile is fetched once, and every parameter below reads its value from this same object at
// the moment it is bound.
var profile = record.GetProfile();
// Parameters are appended in call order. If the underlying provider binds by position rather than
// by name, this sequence has to line up with the placeholders in the statement. Insert or move
// parameters only together with the SQL text.
AddUpdateParameter(command, ResourceStore.ResolveString(-415722837), profile.GetOptionsKey());
// Members bound through AddUpdateParameter are passed exactly as returned, with no null
// substitution, so a null here would reach database.AddParameter unchanged.
AddUpdateParameter(command, ResourceStore.ResolveString(-415553261), profile.IsConnected());
// Members that may lack a value go through AddNullableUpdateParameter, so a null result is bound
// as DBNull.Value instead of a null reference.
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
// The Text and Flag members are read as properties rather than through getter methods. They follow
// the same split: Text values use the null-substituting helper and Flag values use the plain one.
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720063), profile.Text9);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720025), profile.Text10);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720378), profile.Text11);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720348), profile.Text12);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720424), profile.Text13);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720241), profile.Text14);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705613), profile.SupportsItemResults());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705700), profile.SupportsRuleSets());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720215), profile.Text15);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720203), profile.Text16);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720291), profile.Text17);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720283), profile.Text18);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719587), profile.Text19);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705683), profile.SupportsEnabledBlobs());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705670), profile.SupportsDisabledBlobs());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719584), profile.Text20);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719672), profile.Text21);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719636), profile.Text22);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719632), profile.Text23);
AddUpdateParameter(command, ResourceStore.ResolveString(-415706041), profile.IsAvailable());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706032), profile.AllowsEntriesEdit());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719465), profile.Text24);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719453), profile.Text25);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719541), profile.Text26);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719533), profile.Text27);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719494), profile.Text28);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719844), profile.Text29);
AddUpdateParameter(command, ResourceStore.ResolveString(-415706093), profile.AllowsEntriesView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706055), profile.AllowsMoneyMovementEdit());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719833), profile.Text30);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719928), profile.Text31);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719892), profile.Text32);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719888), profile.Text33);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705913), profile.AllowsMoneyMovementView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705873), profile.AllowsExpenditureEdit());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719721), profile.Text34);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719686), profile.Text35);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719784), profile.Text36);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719746), profile.Text37);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721149), profile.Text38);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721089), profile.Text39);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721192), profile.Text40);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721158), profile.Text41);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720999), profile.Text42);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720968), profile.Text43);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721059), profile.Text44);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721026), profile.Text45);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721405), profile.Text46);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705865), profile.AllowsExpenditureView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705961), profile.AllowsBalanceChangeEdit());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721373), profile.Text47);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721442), profile.Text48);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721420), profile.Text49);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721262), profile.Text50);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721329), profile.Text51);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721309), profile.Text52);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720620), profile.Text53);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720690), profile.Text54);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720667), profile.Text55);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720484), profile.Text56);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720455), profile.Text57);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720558), profile.Text58);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720881), profile.Text59);
// The profile identifier is bound in the middle of the list like any other value. Nothing in this
// method checks it before execution.
AddUpdateParameter(command, ResourceStore.ResolveString(-415720857), profile.GetId());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720947), profile.AllowsBalanceChangeView());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720933), profile.Text60);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720921), profile.Text61);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720911), profile.Text62);
AddUpdateParameter(command, ResourceStore.ResolveString(-415720737), profile.AllowsCashAccrualEdit());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720729), profile.AllowsCashAccrualView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720823), profile.AllowsCashMovementEdit());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720815), profile.AllowsCashMovementView());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720784), profile.IsEntriesReadOnly());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668908), profile.Text63);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668870), profile.Text64);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668976), profile.Text65);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668786), profile.Text66);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668740), profile.IsBalanceChangeReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668843), profile.IsCashAccrualReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669170), profile.IsCashMovementReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669146), profile.IsExpenseDocumentEnabled());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669227), profile.IsIncomeDocumentEnabled());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669047), profile.Flag29);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668994), profile.Flag30);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669104), profile.Flag31);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668406), profile.Flag32);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668354), profile.IsMoneyMovementReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668458), profile.IsExpenditureReadOnly());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668279), profile.Flag33);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668230), profile.Flag34);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668309), profile.Flag35);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668645), profile.Flag36);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668734), profile.Flag37);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668530), profile.Flag38);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668485), profile.Flag39);
AddUpdateParameter(command, ResourceStore.ResolveString(-415668571), profile.Flag40);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669929), profile.Flag41);
AddUpdateParameter(command, ResourceStore.ResolveString(-415670013), profile.Flag42);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669965), profile.Flag43);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669762), profile.Text67);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669859), profile.Text68);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669836), profile.Text69);
AddUpdateParameter(command, ResourceStore.ResolveString(-415670192), profile.Flag44);
AddUpdateParameter(command, ResourceStore.ResolveString(-415670262), profile.Flag45);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670220), profile.Text70);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670053), profile.Text71);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705260), profile.Flag46);
AddUpdateParameter(command, ResourceStore.ResolveString(-415705246), profile.Flag47);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670030), profile.Text72);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670117), profile.Text73);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670081), profile.Text74);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669410), profile.Text75);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669382), profile.Text76);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669487), profile.Text77);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669441), profile.Text78);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669306), profile.Flag48);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669270), profile.Flag49);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669367), profile.Flag50);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669344), profile.Text79);
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669695), profile.Text80);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669638), profile.Flag51);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669714), profile.Flag52);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669542), profile.Flag53);
AddUpdateParameter(command, ResourceStore.ResolveString(-415669518), profile.Flag54);
// Only execution is guarded. Every binding above has already completed by the time the try block
// starts.
try
{
// The affected-row count returned by ExecuteNonQuery is discarded, so a statement that matches no
// rows still ends in the NoError result.
command.ExecuteNonQuery();
}
catch (System.Exception ex)
{
// IsCriticalException decides the outcome. A non-critical error is turned into an UpdateError
// result holding the original exception and is handed back to the caller as a value.
if (!database.IsCriticalException(ex))
return new UnknownException(DatabaseErrorCode.UpdateError, ex);
// A bare throw rethrows a critical exception with its original stack trace. The command is still
// disposed by the enclosing using block.
throw;
}
// Reached only when ExecuteNonQuery returns normally, so the NoError result carries a null
// exception.
return new UnknownException(DatabaseErrorCode.NoError, null);
}
}
/// <summary>
/// Single funnel for every binding in this update: nullable or not, each parameter is created by
/// database.AddParameter on the same command. Any change to how parameters are built therefore
/// applies here once.
/// </summary>
private void AddUpdateParameter(System.Data.Common.DbCommand command, string name, object value) {
database.AddParameter(command, name, value);
}
/// <summary>
/// Replaces null with DBNull.Value, the ADO.NET value that stands for SQL NULL. Any non-null object
/// is passed through unchanged. For example, a null GetEntriesCatalog() result binds as
/// DBNull.Value, while a returned object binds as itself.
/// </summary>
private void AddNullableUpdateParameter(System.Data.Common.DbCommand command, string name, object value) {
AddUpdateParameter(command, name, value ?? System.DBNull.Value);
}
}
