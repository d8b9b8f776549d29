/// <summary>
/// Edit state of a screen.
/// </summary>
internal enum EditState
{
    None = 0,
    Editing = 1,
    Viewing = 2,
    Normal = 3,
}
