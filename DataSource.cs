/// <summary>
/// How a stored document file compares with this program version.
/// </summary>
internal enum DataSource
{
    NotFound = 0,
    DocumentOlderThanProgram = 1,
    DocumentNewerThanProgram = 2,
    DocumentEqualToProgram = 3,
}
