/*
 * Static helpers for a Windows Forms front end that map file-system exceptions to user messages,
 * wrap MessageBox prompts and run the copy steps around opening a file. PrepareEditCopy and
 * PrepareViewCopy ask the user, optionally save a dated backup through SaveCopyAs, then copy the
 * file to a temp path. MoveFile later copies that temp file back over the original and deletes it.
 * OpenFile and TryOpenFile launch a command, SanitizeName rewrites a path through two
 * resource-defined regular expressions, and GetMonthEnd computes the last instant of a month.
 */
using System;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Security;
using Microsoft.Win32;

internal static class FileHelpers
{
    /// <summary>
    /// Built once when the class is first used, from a resource string followed by
    /// UiText.GetHome(); GetSupportUri parses it on every call.
    /// </summary>
    private static readonly string DrataTraURL = ResourceStore.ResolveString(-415603299) + UiText.GetHome();

    /// <summary>
    /// Checks run from most to least specific, so ArgumentNullException and the PathTooLong,
    /// DirectoryNotFound and FileNotFound cases match before their base types ArgumentException and
    /// IOException. Any other exception is rethrown, so callers that route every exception here
    /// still let unlisted types propagate.
    /// </summary>
    public static string ToErrorMessage(Exception ex)
    {
        if (ex is System.UnauthorizedAccessException) return Messages.GetMessage24();
        if (ex is System.ArgumentNullException) return Messages.GetMessage12();
        if (ex is System.ArgumentException) return Messages.GetMessage12();
        if (ex is System.IO.PathTooLongException) return Messages.GetMessage17();
        if (ex is System.IO.DirectoryNotFoundException) return Messages.GetMessage07();
        if (ex is System.IO.FileNotFoundException) return Messages.GetMessage11();
        if (ex is System.IO.IOException) return Messages.GetMessage13();
        if (ex is System.NotSupportedException) return Messages.GetMessage12();
        if (ex is System.Security.SecurityException) return Messages.GetMessage21();
        throw ex;
    }
    /// <summary>
    /// Compares lowercase absolute paths, so "a.txt" and ".\A.TXT" resolved against the same
    /// current directory count as equal. A path that cannot be resolved yields false instead of an
    /// exception.
    /// </summary>
    public static bool IsSameFile(string File1, string File2)
    {
        string FullPath1 = null, FullPath2 = null;
        try
        {
            FullPath1 = new FileInfo(File1).FullName.ToLower();
            FullPath2 = new FileInfo(File2).FullName.ToLower();
        }
        catch (SecurityException) { return false; }
        catch (ArgumentException) { return false; }
        catch (UnauthorizedAccessException) { return false; }
        catch (PathTooLongException) { return false; }
        catch (NotSupportedException) { return false; }
        return FullPath1 == FullPath2;
    }
    public static void ShowInfo(string Caption, string Message)
    {
        MessageBox.Show(Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    public static void ShowInfoDialog(string Message)
    {
        ShowInfo(Messages.GetMessage19(), Message);
    }
    public static void ShowError(string Caption, string Message)
    {
        MessageBox.Show(Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
    public static void ShowErrorDialog(string Message)
    {
        ShowError(Messages.GetMessage08(), Message);
    }

    public static DialogResult AskYesNo(string Caption, string Message)
    {
        return MessageBox.Show(Message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
    }
    public static DialogResult AskYesNoDialog(string Message)
    {
        return MessageBox.Show(Message, Messages.GetMessage19(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
    }
    public static DialogResult AskYesNoCancel(string Caption, string Message)
    {
        return MessageBox.Show(Message, Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
    }
    public static DialogResult AskYesNoCancelDialog(string Message)
    {
        return MessageBox.Show(Message, Messages.GetMessage19(),
                               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
    }

    /// <summary>
    /// Returns true only when the copy was written. Null input, a missing source, a cancelled
    /// dialog, a same-file target and a failed copy all return false.
    /// </summary>
    public static bool SaveCopyAs(string PathToOriginal)
    {
        if (PathToOriginal == null) return false;
        if (!File.Exists(PathToOriginal))
        {
            ShowInfoDialog(Messages.GetMessage06());
            return false;
        }
        string SuggestedName = Path.GetFileName(PathToOriginal);
        SuggestedName = Path.GetFileNameWithoutExtension(SuggestedName);
        DateTime Now = DateTime.Now;
        string Separator = ResourceStore.ResolveString(-415603309);
        // The suggested name is the base name, then the year, two-digit month and two-digit day
        // joined by the resolved separator, then a resolved suffix; month 3 and day 5 become 03
        // and 05.
        SuggestedName = String.Concat(new string[] {
            SuggestedName,
            Separator,
            Now.Year.ToString(),
            Separator,
            Now.Month.ToString().PadLeft(2, '0'),
            Separator,
            Now.Day.ToString().PadLeft(2, '0'),
            ResourceStore.ResolveString(-415603285) });
        using (SaveFileDialog sfd = new SaveFileDialog())
        {
            sfd.DefaultExt = ResourceStore.ResolveString(-415603272);
            sfd.Filter = ResourceStore.ResolveFilter(-415603636);
            sfd.FileName = SuggestedName;
            if (sfd.ShowDialog() != DialogResult.OK) return false;
            // Checked again because the file can disappear while the dialog is open.
            if (!File.Exists(PathToOriginal))
            {
                ShowErrorDialog(Messages.GetMessage06());
                return false;
            }
            // Copying a file onto itself is refused before File.Copy is attempted.
            if (IsSameFile(PathToOriginal, sfd.FileName))
            {
                ShowErrorDialog(Messages.GetMessage02());
                return false;
            }
            string msg = null;
            try
            {
                // Overwrite is true because the save dialog may already have let the user pick an
                // existing file.
                File.Copy(PathToOriginal, sfd.FileName, true);
            }
            catch (Exception ex)
            {
                msg = ToErrorMessage(ex);
            }
            if (msg == null)
            {
                ShowInfoDialog(Messages.GetMessage05());
                return true;
            }
            ShowErrorDialog(String.Format(Messages.GetMessage04(), msg));
            return false;
        }
    }

    static bool SaveDocument(string PathToOriginal)
    {
        return SaveSomething(PathToOriginal, Messages.GetMessage01());
    }
    static bool SaveStructuredData(string PathToOriginal)
    {
        return SaveSomething(PathToOriginal, Messages.GetMessage20());
    }
    /// <summary>
    /// A missing file shows a message and returns false, and declining the first question returns
    /// false. The loop then offers a backup. Cancel returns false, and Yes with a successful
    /// SaveCopyAs returns true. Yes with a failed or cancelled copy asks again. No ends the loop
    /// and returns true, so the caller goes on without a backup.
    /// </summary>
    static bool SaveSomething(string PathToOriginal, string Question)
    {
        if (!File.Exists(PathToOriginal))
        {
            ShowInfoDialog(Messages.GetMessage10());
            return false;
        }
        if (AskYesNoDialog(Question) != DialogResult.Yes) return false;
        DialogResult dr;
        do
        {
            dr = AskYesNoCancelDialog(Messages.GetMessage03());
            if (dr == DialogResult.Cancel) return false;
            if (dr == DialogResult.Yes && SaveCopyAs(PathToOriginal)) return true;
        }
        while (dr != DialogResult.No);
        return true;
    }
    /// <summary>
    /// Returns the temp copy's path, or null if the user backed out or the copy failed. The caller
    /// owns the temp file and can hand it to MoveFile.
    /// </summary>
    public static string PrepareEditCopy(string PathToOriginal)
    {
        if (!SaveDocument(PathToOriginal)) return null;
        return CopyToTemp(PathToOriginal);
    }
    public static string PrepareViewCopy(string PathToOriginal)
    {
        if (!SaveStructuredData(PathToOriginal)) return null;
        return CopyToTemp(PathToOriginal);
    }
    /// <summary>
    /// Path.GetTempFileName creates an empty file, so File.Copy must overwrite it.
    /// </summary>
    public static string CopyToTemp(string PathToOriginal)
    {
        try
        {
            string ToReturn = Path.GetTempFileName();
            File.Copy(PathToOriginal, ToReturn, true);
            return ToReturn;
        }
        catch (Exception ex)
        {
            string msg = ToErrorMessage(ex);
            ShowErrorDialog(msg);
        }
        return null;
    }
    /// <summary>
    /// Copies and then deletes, instead of moving, so an existing original is overwritten. If the
    /// delete throws, the original has already been replaced but false is returned.
    /// </summary>
    public static bool MoveFile(string TemporaryPath, string OriginalPath)
    {
        try
        {
            File.Copy(TemporaryPath, OriginalPath, true);
            File.Delete(TemporaryPath);
            return true;
        }
        catch (Exception ex)
        {
            string msg = ToErrorMessage(ex);
            ShowErrorDialog(msg);
        }
        return false;
    }
    /// <summary>
    /// First tries the command stored as the default value of a registry key under LocalMachine,
    /// passing CmdLine as its arguments. If the key or value is missing or empty, or that launch
    /// fails, it falls back to starting CmdLine directly and silently ignores failures there.
    /// </summary>
    public static void OpenFile(string CmdLine)
    {
        using (RegistryKey LM = Registry.LocalMachine)
        using (RegistryKey shlOpenCmd = LM.OpenSubKey(ResourceStore.ResolveString(-415603708)))
            if (shlOpenCmd != null)
            {
                object shlOpenCmdValue = shlOpenCmd.GetValue(String.Empty);
                if (shlOpenCmdValue != null)
                {
                    string shlOpenCmdStr = shlOpenCmdValue.ToString();
                    if (!String.IsNullOrEmpty(shlOpenCmdStr))
                    {
                        shlOpenCmdStr = shlOpenCmdStr.Trim();
                        // When the stored command starts with the resolved delimiter and a second
                        // one appears after index 1, only the text between them is kept. With the
                        // second delimiter at index 9, Substring(1, 8) takes characters 1 to 8.
                        if (shlOpenCmdStr.Length > 1 && shlOpenCmdStr.StartsWith(ResourceStore.ResolveString(-415603653)))
                        {
                            int AnotherDoubleQuotePlace = shlOpenCmdStr.IndexOf(ResourceStore.ResolveString(-415603653), 1);
                            if (AnotherDoubleQuotePlace > 1)
                                shlOpenCmdStr = shlOpenCmdStr.Substring(1, AnotherDoubleQuotePlace - 1);
                        }
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.FileName = shlOpenCmdStr;
                        psi.Arguments = CmdLine;
                        // The Process object is disposed at once; the launched program keeps
                        // running, and return skips the fallback.
                        try { using (Process proc = Process.Start(psi)) { } return; }
                        catch (Win32Exception) { }
                        catch (ObjectDisposedException) { }
                        catch (FileNotFoundException) { }
                    }
                }
            }
        try { using (Process proc = Process.Start(CmdLine)) { } }
        catch (Win32Exception) { return; }
        catch (ObjectDisposedException) { return; }
        catch (FileNotFoundException) { return; }
    }
    /// <summary>
    /// Returns true whenever Process.Start did not throw. A null Process, as when an existing
    /// process handles the request, is fine inside using.
    /// </summary>
    public static bool TryOpenFile(string CmdLine)
    {
        try { using (Process proc = Process.Start(CmdLine)) { } }
        catch (Win32Exception) { return false; }
        catch (ObjectDisposedException) { return false; }
        catch (FileNotFoundException) { return false; }
        return true;
    }

    /// <summary>
    /// An empty string maps to a fixed resource value. Null is not special-cased and reaches
    /// Regex.IsMatch, which throws ArgumentNullException. A path the first pattern does not match
    /// is returned unchanged; a matching one is rewritten by the second pattern and enclosed in the
    /// delimiter string on both sides.
    /// </summary>
    public static string SanitizeName(string Path)
    {
        if (Path == String.Empty) return ResourceStore.ResolveString(-415603661);
        Regex FindSpaces = new Regex(ResourceStore.ResolveString(-415603516));
        Regex SplitLongPath = new Regex(ResourceStore.ResolveString(-415603489));
        if (!FindSpaces.IsMatch(Path)) return Path;
        return ResourceStore.ResolveString(-415603653) +
            SplitLongPath.Replace(Path, FixLongPathGetShort) + ResourceStore.ResolveString(-415603653);
    }

    private static string FixLongPathGetShort(Match OneMatch)
    { // Precondition: there are at least 3 groups!
        // Keeps group 1 and appends the resolved replacement only when group 2 is exactly the
        // delimiter string; any other group 2 text is dropped.
        return OneMatch.Groups[1].Value +
            (OneMatch.Groups[2].Value == ResourceStore.ResolveString(-415603653) ? ResourceStore.ResolveString(-415603480) : String.Empty);
    }

    public static Uri GetSupportUri()
    {
        // new Uri throws UriFormatException if the combined string is not a valid absolute URI.
        return new Uri(DrataTraURL);
    }
    public static DateTime GetMonthEnd(int year, int month)
    {
        // Takes midnight of the last day, adds a day to reach the start of the next month, then
        // steps back 1 ms. Month 2 of a 28-day year gives day 28 at 23:59:59.999. A month outside
        // 1 to 12 throws, and December of year 9999 throws in AddDays.
        return new DateTime(year, month, DateTime.DaysInMonth(year, month)).AddDays(1).AddMilliseconds(-1);
    }
}
