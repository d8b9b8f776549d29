/// <summary>
/// What the login dialog hands back: the user name, the password and its SHA-1 hash.
/// </summary>
public sealed class LoginInfo
{
    public string UserName;
    public string Password;
    /// <summary>
    /// SHA-1 over the UTF-16 password.
    /// </summary>
    public byte[] PasswordHash;

    public LoginInfo()
    {
    }
}
