/// <summary>
/// Whether a dialog creates a new record or edits an existing one.
/// </summary>
internal enum EditMode
{
    Create = 0,
    Edit = 1,
}
