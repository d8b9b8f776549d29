using System;
using System.IO;

/// <summary>
/// Folders and files of the program on this machine, all under the user's application data
/// folder.
/// </summary>
internal static class AppPaths
{
    private const string FolderName = "DrataTra";

    /// <summary>
    /// Returns the program's data folder, creating it when it does not exist yet.
    /// </summary>
    public static string GetDataFolder()
    {
        return GetFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FolderName));
    }

    /// <summary>
    /// Returns the folder that downloaded client updates are written to. It is not created here,
    /// since the download wipes and recreates it.
    /// </summary>
    public static string GetUpdateDirectory()
    {
        return Path.Combine(GetDataFolder(), "Update");
    }

    /// <summary>
    /// Returns the path of the XML settings file.
    /// </summary>
    public static string GetSettingsFilePath()
    {
        return Path.Combine(GetDataFolder(), "Settings.xml");
    }

    /// <summary>
    /// Returns the folder holding the client files the server hands out for update.
    /// </summary>
    public static string GetClientFilesDirectory()
    {
        return GetFolder(Path.Combine(GetDataFolder(), "Client"));
    }

    /// <summary>
    /// Returns the path of the client package kept for the given database file, in the client
    /// files folder and named after the database file.
    /// </summary>
    public static string GetClientPackagePath(string dataFilePath)
    {
        return Path.Combine(GetClientFilesDirectory(), Path.GetFileNameWithoutExtension(dataFilePath ?? string.Empty) + ".package");
    }

    /// <summary>
    /// Returns the log folder shared by all users of this machine.
    /// </summary>
    public static string GetSharedLogFolder()
    {
        return GetFolder(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FolderName), "Logs"));
    }

    /// <summary>
    /// Returns the log folder of the current user.
    /// </summary>
    public static string GetLocalLogFolder()
    {
        return GetFolder(Path.Combine(GetDataFolder(), "Logs"));
    }

    private static string GetFolder(string path)
    {
        Directory.CreateDirectory(path);
        return path;
    }
}
