using System;
using System.IO;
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

    /// <summary>
    /// Shows an error message.
    /// </summary>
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

    /// <summary>
    /// Shows an information message.
    /// </summary>
    public static void ShowInfo(string message)
    {
        FileHelpers.ShowInfoDialog(message);
    }

    /// <summary>
    /// Shows a warning message.
    /// </summary>
    public static void ShowWarning(string message)
    {
        MessageBox.Show(message, Messages.GetMessage19(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Asks a Yes/No question.
    /// </summary>
    public static DialogResult AskYesNo(string question)
    {
        return FileHelpers.AskYesNoDialog(question);
    }

    /// <summary>
    /// Asks a Yes/No/Cancel question.
    /// </summary>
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

    /// <summary>
    /// The Yes or No text for a flag, as shown in grids and printouts.
    /// </summary>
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

    /// <summary>
    /// Set at start-up from the settings.
    /// </summary>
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

    /// <summary>
    /// The login dialog's choice whether to save the password.
    /// </summary>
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

    #region Licence file
    /// <summary>
    /// The licence file stored by ActivationForm, in the data folder.
    /// </summary>
    public static string GetLicenseFilePath()
    {
        return Path.Combine(AppPaths.GetDataFolder(), "license.dat");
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

    /// <summary>
    /// Digits, '.', backspace and space: the characters a number box lets through.
    /// </summary>
    public static bool IsDecimalChar(char c)
    {
        return config.IsDecimalChar(c);
    }

    /// <summary>
    /// As IsDecimalChar, with '-' too when sign is true.
    /// </summary>
    public static bool IsAllowedChar(char c, bool sign)
    {
        return config.IsAllowedChar(c, sign);
    }

    /// <summary>
    /// True for a Ctrl shortcut (paste, copy ...), whose character the number filters let through.
    /// </summary>
    public static bool IsControlKey(KeyEventArgs e)
    {
        return config.IsControlKey(e);
    }

    /// <summary>
    /// Parses a number typed in a box; surrounding spaces are ignored.
    /// </summary>
    public static bool TryParseDecimal(string s, out decimal value)
    {
        return config.TryParseDecimal(s, out value);
    }

    /// <summary>
    /// As TryParseDecimal, but false for a negative amount.
    /// </summary>
    public static bool TryParseNonNegative(string s, out decimal value)
    {
        return config.TryParseNonNegative(s, out value);
    }

    #endregion
}
