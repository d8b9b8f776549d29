/// <summary>
/// Kind of a catalog field; KindRecord.IsValidKind accepts the values 1 to 5. No value has a name in
/// the code, the kinds travel as Int32.
/// </summary>
internal enum FieldKind
{
}
