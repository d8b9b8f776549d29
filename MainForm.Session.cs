using System;
using System.Data.Common;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Security.Cryptography;
using System.Windows.Forms;

/// <summary>
/// The main window's session: the connection to the database file or the server, the login, the
/// reconnect and the logout.
/// </summary>
public partial class MainForm
{
    /// <summary>
    /// In local mode the database serves this one client.
    /// </summary>
    private const int LocalUserLimit = 1;

    /// <summary>
    /// How long a login may stay begun but not completed in the in-process service.
    /// </summary>
    private static readonly TimeSpan LocalIdleTimeout = TimeSpan.FromMinutes(1);

    /// <summary>
    /// Length of each of the two session keys (encryption, then signing) sent in the second login
    /// step.
    /// </summary>
    private const int SessionKeyLength = 32;

    partial void OpenSession()
    {
        this.FormClosed += new FormClosedEventHandler(this.OnSessionClosed);
        if (!this.ConnectAndLogin(true))
        {
            this.Close();
        }
    }

    partial void ReopenSession(ref bool connected)
    {
        this.Logout();
        foreach (Form child in this.MdiChildren)
        {
            child.Close();
        }
        connected = this.ConnectAndLogin(false);
    }

    private void OnSessionClosed(object sender, FormClosedEventArgs e)
    {
        this.Logout();
    }

    private void Logout()
    {
        Account session = AppContext.GetSession();
        if (session == null)
        {
            return;
        }
        AppContext.SetSession(null);
        DelegateBridge.ConvertConfigRequest3ToScalarResult(new ConfigRequest3(session.GetLimit(), session.GetOwnerId(), session.GetLimit()));
    }

    /// <summary>
    /// With editSettings, a failed connection opens the settings dialog on the database path or
    /// server name and is tried again after OK.
    /// </summary>
    private bool ConnectAndLogin(bool editSettings)
    {
        while (!this.Connect())
        {
            if (!editSettings)
            {
                return false;
            }
            bool edited = AppContext.IsServerMode() ? TortaRo.Presentation.SettingsDialog.EditServerName() : TortaRo.Presentation.SettingsDialog.EditDatabasePath();
            if (!edited)
            {
                return false;
            }
        }
        return this.Login();
    }

    /// <summary>
    /// Local mode when a database file is set, server mode otherwise.
    /// </summary>
    private bool Connect()
    {
        TortaRo.Presentation.Properties.Settings settings = TortaRo.Presentation.Properties.Settings.Default;
        AppContext.SetServerMode(string.IsNullOrEmpty(settings.DataBasePath));
        if (AppContext.IsServerMode())
        {
            return this.ConnectServer(settings.ServerName, settings.ServerPort);
        }
        return this.OpenDatabase(settings.DataBasePath);
    }

    /// <summary>
    /// Runs the service in this process over the database file: the connection is checked, then
    /// the database is initialized. Its errors are shown to the user.
    /// </summary>
    private bool OpenDatabase(string path)
    {
        DbConnectionStringBuilder connectionString = new DbConnectionStringBuilder();
        connectionString["Data Source"] = path;
        DbHelper helper = new DbHelper();
        helper.SetConnectionString(connectionString.ConnectionString);
        DelegateBridge.SetDelay(helper, LocalUserLimit, LocalIdleTimeout);

        ExtendedResult status = DelegateBridge.ConvertConnectionCheckRequestToExtendedResult(new ConnectionCheckRequest(connectionString.ConnectionString));
        if (status.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(GetErrorText(status));
            return false;
        }
        DefaultProvider initialized = DelegateBridge.ConvertNotSupportedRequestAzxToDefaultProvider(new NotSupportedRequest());
        if (initialized.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(GetErrorText(initialized));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Connects to the server and checks the handshake salts.
    /// </summary>
    private bool ConnectServer(string serverName, ushort port)
    {
        IPAddress address;
        if (!IPAddress.TryParse(serverName, out address))
        {
            try
            {
                address = ResolveServerName(serverName);
            }
            catch (SocketException ex)
            {
                AppContext.ShowError(ex.Message);
                return false;
            }
            catch (ArgumentException ex)
            {
                AppContext.ShowError(ex.Message);
                return false;
            }
            if (address == null)
            {
                AppContext.ShowError(serverName);
                return false;
            }
        }
        DelegateBridge.SetAddressPort(address, port);
        ByteTripleItem package = DelegateBridge.ConvertBlobRecordToByteTripleItem(new BlobRecord(KeyMaterial.FirstSalt));
        if (package.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(GetErrorText(package));
            return false;
        }
        if (package.GetData() == null || !package.GetData().SequenceEqual(KeyMaterial.SecondSalt))
        {
            AppContext.ShowError(ResultCode.InvalidResponse.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// The address of the ServerName setting, which holds an address or a host name: a name gives
    /// its first IPv4 address, or null when it has none. Dns's SocketException and ArgumentException
    /// pass to the caller.
    /// </summary>
    internal static IPAddress ResolveServerName(string serverName)
    {
        IPAddress address;
        if (IPAddress.TryParse(serverName, out address))
        {
            return address;
        }
        return Dns.GetHostAddresses(serverName).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
    }

    /// <summary>
    /// Asks for user name and password until a login succeeds or the dialog is cancelled. The
    /// first step checks the password hash and hands out the session's RSA public key; the second
    /// sends two fresh session keys under that key and brings back the account and its token.
    /// </summary>
    private bool Login()
    {
        TortaRo.Presentation.Properties.Settings settings = TortaRo.Presentation.Properties.Settings.Default;
        while (true)
        {
            LoginInfo info = LoginForm.ShowLogin();
            if (info == null)
            {
                return false;
            }
            BinaryPayloadResponse started = DelegateBridge.ConvertKeyedBlobMessageToBinaryPayloadResponse(new KeyedBlobMessage(0, null, info.UserName, info.PasswordHash, false));
            if (started.GetMode() != ResultCode.Success)
            {
                // A saved password that fails is forgotten, so the next dialog does not send it again.
                settings.PasswordData = string.Empty;
                settings.PasswordSalt = string.Empty;
                settings.Save();
                AppContext.ShowError(GetErrorText(started));
                continue;
            }

            int accountId = started.GetVersion();
            byte[] encryptionKey = new byte[SessionKeyLength];
            byte[] signingKey = new byte[SessionKeyLength];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(encryptionKey);
                random.GetBytes(signingKey);
            }
            BigInteger keys = ToInteger(encryptionKey.Concat(signingKey).ToArray());
            BigInteger cipher = BigInteger.ModPow(keys, ToInteger(started.GetValueData()), ToInteger(started.GetKeyData()));
            byte[] encryptedKeys = cipher.ToByteArray().Reverse().ToArray();
            if (AppContext.IsServerMode())
            {
                DelegateBridge.SetKeyBytes(encryptionKey, signingKey);
                DelegateBridge.SetFlag(true);
            }
            VersionedBlob completed = DelegateBridge.ConvertAuthRequestToVersionedBlob(new AuthRequest(accountId, encryptedKeys));
            if (completed.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(GetErrorText(completed));
                continue;
            }

            Account account = completed.GetOptions();
            account.ownerId = completed.GetData();
            AppContext.SetSession(account);
            settings.LastLogginedUser = info.UserName;
            settings.SavePassword = AppContext.GetSavePassword();
            if (settings.SavePassword)
            {
                AppContext.StorePassword(info.Password);
            }
            else
            {
                settings.PasswordData = string.Empty;
                settings.PasswordSalt = string.Empty;
            }
            settings.Save();
            return true;
        }
    }

    /// <summary>
    /// The result's description, or its code when it has none.
    /// </summary>
    private static string GetErrorText(ItemBase result)
    {
        return result.GetDescription() ?? result.GetMode().ToString();
    }

    /// <summary>
    /// Big-endian unsigned bytes as a non-negative BigInteger.
    /// </summary>
    private static BigInteger ToInteger(byte[] bigEndian)
    {
        return new BigInteger(bigEndian.Reverse().Concat(new byte[] { 0 }).ToArray());
    }
}
