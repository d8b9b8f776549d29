using System;
using System.IO;

/// <summary>
/// Checks a path chosen for a database file before the settings take it.
/// </summary>
internal static class FileValidator
{
    /// <summary>
    /// Returns null when the file can be used, else the error message. A new file (mustExist
    /// false) is created empty, which the database opens as an empty database; an existing file is
    /// left as it is.
    /// </summary>
    public static string CheckDatabaseFile(string path, bool mustExist)
    {
        try
        {
            if (mustExist && !File.Exists(path))
            {
                return Messages.GetMessage11();
            }
            using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
            }
            return null;
        }
        catch (Exception ex)
        {
            return FileHelpers.ToErrorMessage(ex);
        }
    }
}
