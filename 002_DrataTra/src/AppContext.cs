using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// The client's shared state and services: the main window, the logged-in session, the licence,
/// the application mode, message boxes, the event hub fed by server broadcasts and local changes,
/// the in-app clipboard, the data-version counter, the input filters and the printing of grids.
/// </summary>
internal static partial class AppContext
{
    private static readonly DefaultConfig config = new DefaultConfig();

    private static MainForm mainForm;
    private static bool serverMode;
    private static bool holdingMode;
    private static bool savePassword;
    private static ulong dataVersion;

    #region Main window

    /// <summary>
    /// Called once by the main window when it is created.
    /// </summary>
    public static void SetMainForm(MainForm form)
    {
        mainForm = form;
    }

    /// <summary>
    /// The MDI parent of every child window.
    /// </summary>
    public static Form GetMainForm()
    {
        return mainForm;
    }

    /// <summary>
    /// The main window with its own members (database path, reconnect, balloon messages).
    /// </summary>
    public static MainForm GetMainWindow()
    {
        return mainForm;
    }

    #endregion

    #region Messages and questions

    public static void ShowError(string message)
    {
        FileHelpers.ShowErrorDialog(message);
    }

    /// <summary>
    /// Shows the error and puts the focus on the control it is about.
    /// </summary>
    public static void ShowErrorAt(Control control, string message)
    {
        FileHelpers.ShowErrorDialog(message);
        control.Focus();
    }

    public static void ShowInfo(string message)
    {
        FileHelpers.ShowInfoDialog(message);
    }

    public static void ShowWarning(string message)
    {
        MessageBox.Show(message, Messages.GetMessage19(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    public static DialogResult AskYesNo(string question)
    {
        return FileHelpers.AskYesNoDialog(question);
    }

    public static DialogResult AskYesNoCancel(string question)
    {
        return FileHelpers.AskYesNoCancelDialog(question);
    }

    /// <summary>
    /// A Yes/No question with a warning sign and its own caption.
    /// </summary>
    public static DialogResult AskWarning(string title, string question)
    {
        return MessageBox.Show(question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
    }

    public static string BoolToText(bool value)
    {
        return value ? UiText.YesText() : UiText.NoText();
    }

    #endregion

    #region Mode and login
    /// <summary>
    /// True when connected to a server, false when working on a local database file.
    /// </summary>
    public static bool IsServerMode()
    {
        return serverMode;
    }

    public static void SetServerMode(bool value)
    {
        serverMode = value;
    }

    /// <summary>
    /// Holding (company group) mode: imports and per-company report tabs are hidden.
    /// </summary>
    public static bool IsHoldingMode()
    {
        return holdingMode;
    }

    /// <summary>
    /// Remembers the login dialog's choice; the password is stored once the login succeeds.
    /// </summary>
    public static void SetSavePassword(bool value)
    {
        savePassword = value;
    }

    public static bool GetSavePassword()
    {
        return savePassword;
    }

    /// <summary>
    /// Stores the password encrypted for the current Windows user, with a fresh salt.
    /// </summary>
    public static void StorePassword(string password)
    {
        byte[] salt = new byte[16];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            random.GetBytes(salt);
        }
        byte[] data = ProtectedData.Protect(Encoding.Unicode.GetBytes(password), salt, DataProtectionScope.CurrentUser);
        TortaRo.Presentation.Properties.Settings.Default.PasswordData = Convert.ToBase64String(data);
        TortaRo.Presentation.Properties.Settings.Default.PasswordSalt = Convert.ToBase64String(salt);
    }

    /// <summary>
    /// The saved password, or null when none is saved or it can no longer be decrypted.
    /// </summary>
    public static string GetStoredPassword()
    {
        TortaRo.Presentation.Properties.Settings settings = TortaRo.Presentation.Properties.Settings.Default;
        if (!settings.SavePassword || string.IsNullOrEmpty(settings.PasswordData) || string.IsNullOrEmpty(settings.PasswordSalt))
        {
            return null;
        }
        try
        {
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(settings.PasswordData), Convert.FromBase64String(settings.PasswordSalt), DataProtectionScope.CurrentUser);
            return Encoding.Unicode.GetString(data);
        }
        catch (FormatException)
        {
            return null;
        }
        catch (CryptographicException)
        {
            return null;
        }
    }

    #endregion

    #region Data version
    /// <summary>
    /// The data version: views remember it when they load and are stale once it has moved on.
    /// </summary>
    public static ulong GetDataVersion()
    {
        return dataVersion;
    }

    /// <summary>
    /// Moves the data version on and returns the new value.
    /// </summary>
    public static ulong NextStamp()
    {
        dataVersion++;
        return dataVersion;
    }

    #endregion

    #region Input filters and parsers

    public static bool IsDecimalChar(char c)
    {
        return config.IsDecimalChar(c);
    }

    public static bool IsAllowedChar(char c, bool sign)
    {
        return config.IsAllowedChar(c, sign);
    }

    public static bool IsControlKey(KeyEventArgs e)
    {
        return config.IsControlKey(e);
    }

    public static bool TryParseDecimal(string s, out decimal value)
    {
        return config.TryParseDecimal(s, out value);
    }

    public static bool TryParseNonNegative(string s, out decimal value)
    {
        return config.TryParseNonNegative(s, out value);
    }

    #endregion
}
