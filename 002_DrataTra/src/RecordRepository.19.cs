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
AddUpdateParameter(command, ResourceStore.ResolveString(-415722837), profile.ups());
AddUpdateParameter(command, ResourceStore.ResolveString(-415553261), profile.upy());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415722823), profile.upz());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720119), profile.uqa());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706015), profile.uqb());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706102), profile.uqc());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720103), profile.uqd());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720068), profile.uqe());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720189), profile.uqf());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720158), profile.uqg());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719971), profile.uqh());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719965), profile.uqi());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720063), profile.uqj());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720025), profile.uqk());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720378), profile.uql());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720348), profile.uqm());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720424), profile.uqn());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720241), profile.uqo());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705613), profile.uqp());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705700), profile.uqq());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720215), profile.uqr());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720203), profile.uqs());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720291), profile.uqt());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720283), profile.uqu());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719587), profile.uqv());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705683), profile.uqw());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705670), profile.uqx());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719584), profile.uqy());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719672), profile.uqz());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719636), profile.ura());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719632), profile.urb());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706041), profile.urc());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706032), profile.urd());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719465), profile.ure());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719453), profile.urf());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719541), profile.urg());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719533), profile.urh());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719494), profile.uri());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719844), profile.urj());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706093), profile.urk());
AddUpdateParameter(command, ResourceStore.ResolveString(-415706055), profile.url());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719833), profile.urm());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719928), profile.urn());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719892), profile.uro());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719888), profile.urp());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705913), profile.urq());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705873), profile.urr());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719721), profile.urs());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719686), profile.urt());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719784), profile.uru());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415719746), profile.urv());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721149), profile.urw());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721089), profile.urx());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721192), profile.ury());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721158), profile.urz());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720999), profile.usa());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720968), profile.usb());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721059), profile.usc());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721026), profile.usd());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721405), profile.use());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705865), profile.usf());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705961), profile.usg());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721373), profile.ush());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721442), profile.usi());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721420), profile.usj());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721262), profile.usk());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721329), profile.usl());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415721309), profile.usm());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720620), profile.usn());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720690), profile.uso());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720667), profile.usp());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720484), profile.usq());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720455), profile.usr());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720558), profile.uss());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720881), profile.ust());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720857), profile.usu());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720947), profile.usv());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720933), profile.usw());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720921), profile.usx());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415720911), profile.usy());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720737), profile.usz());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720729), profile.uta());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720823), profile.utb());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720815), profile.utc());
AddUpdateParameter(command, ResourceStore.ResolveString(-415720784), profile.utd());
// The parameters are added in a fixed sequence. If a field is added or removed here, the statement
// text resolved above must change with it, because each name must still match a placeholder.
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668908), profile.ute());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668870), profile.utr());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668976), profile.utn());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415668786), profile.uua());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668740), profile.utf());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668843), profile.utg());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669170), profile.uth());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669146), profile.uti());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669227), profile.utj());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669047), profile.utk());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668994), profile.utl());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669104), profile.utm());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668406), profile.uto());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668354), profile.utp());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668458), profile.utq());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668279), profile.uts());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668230), profile.utt());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668309), profile.utu());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668645), profile.utv());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668734), profile.utw());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668530), profile.utx());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668485), profile.uty());
AddUpdateParameter(command, ResourceStore.ResolveString(-415668571), profile.utz());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669929), profile.uub());
AddUpdateParameter(command, ResourceStore.ResolveString(-415670013), profile.uuc());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669965), profile.uud());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669762), profile.upv());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669859), profile.upw());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669836), profile.upx());
AddUpdateParameter(command, ResourceStore.ResolveString(-415670192), profile.upt());
AddUpdateParameter(command, ResourceStore.ResolveString(-415670262), profile.upu());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670220), profile.uue());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670053), profile.uuf());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705260), profile.uug());
AddUpdateParameter(command, ResourceStore.ResolveString(-415705246), profile.uuh());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670030), profile.uui());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670117), profile.uuj());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415670081), profile.uuk());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669410), profile.uul());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669382), profile.uum());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669487), profile.uun());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669441), profile.uuo());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669306), profile.uup());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669270), profile.uuq());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669367), profile.uur());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669344), profile.uus());
AddNullableUpdateParameter(command, ResourceStore.ResolveString(-415669695), profile.uut());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669638), profile.uuu());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669714), profile.uuv());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669542), profile.uuw());
AddUpdateParameter(command, ResourceStore.ResolveString(-415669518), profile.uux());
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
