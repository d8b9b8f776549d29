using System.Security.Cryptography;

/// <summary>
/// Stores password hashes salted: an account keeps a random salt and the hash of salt and password
/// hash, never the password hash the client sends.
/// </summary>
internal static class RecordLocks
{
    private const int SaltLength = 16;

    /// <summary>
    /// Splits a password hash into a fresh salt and the salted hash to store. Null stays null.
    /// </summary>
    public static LockRelease Split(byte[] passwordHash)
    {
        if (passwordHash == null)
        {
            return new LockRelease(null, null);
        }
        byte[] salt = new byte[SaltLength];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            random.GetBytes(salt);
        }
        return new LockRelease(salt, Hash(salt, passwordHash));
    }

    /// <summary>
    /// The SHA-1 hash of the salt followed by the password hash.
    /// </summary>
    public static byte[] Hash(byte[] salt, byte[] passwordHash)
    {
        byte[] data = new byte[(salt == null ? 0 : salt.Length) + passwordHash.Length];
        if (salt != null)
        {
            salt.CopyTo(data, 0);
        }
        passwordHash.CopyTo(data, data.Length - passwordHash.Length);
        using (SHA1Managed sha = new SHA1Managed())
        {
            return sha.ComputeHash(data);
        }
    }
}
