/// <summary>
/// Edit state of a screen.
/// </summary>
internal enum EditState
{
    Editing = 0,
    Viewing = 1,
}
