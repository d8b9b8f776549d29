using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

/// <summary>
/// Checks a downloaded client update: the signature file beside the update files holds the
/// maker's RSA signature over the other files of the update directory, taken in ordinal name
/// order. The key and hash algorithm are the ones the licence check uses.
/// </summary>
internal static class SignatureVerifier
{
    private const string SignatureFileName = "DrataTra.sig";

    /// <summary>
    /// Name of the signature file that the server hands out with the update files.
    /// </summary>
    public static string GetSignatureFileName()
    {
        return SignatureFileName;
    }

    /// <summary>
    /// True only when the signature file in the update directory verifies over the other files.
    /// A missing or unreadable file, or a key that cannot be loaded, gives false.
    /// </summary>
    public static bool VerifyInstallation()
    {
        string directory = AppPaths.GetUpdateDirectory();
        try
        {
            byte[] signature = File.ReadAllBytes(Path.Combine(directory, SignatureFileName));
            string[] files = Directory.GetFiles(directory)
                .Where(file => Path.GetFileName(file) != SignatureFileName)
                .OrderBy(file => Path.GetFileName(file), StringComparer.Ordinal)
                .ToArray();
            using (SHA1Managed hash = new SHA1Managed())
            {
                foreach (string file in files)
                {
                    byte[] data = File.ReadAllBytes(file);
                    hash.TransformBlock(data, 0, data.Length, null, 0);
                }
                hash.TransformFinalBlock(new byte[0], 0, 0);
                RSACryptoServiceProvider key = new RSACryptoServiceProvider();
                key.FromXmlString(ResourceStore.ResolveString(-415531955));
                RSAPKCS1SignatureDeformatter deformatter = new RSAPKCS1SignatureDeformatter(key);
                deformatter.SetHashAlgorithm(ResourceStore.ResolveString(-415531849));
                return deformatter.VerifySignature(hash.Hash, signature);
            }
        }
        catch (IOException)
        {
            return false;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
        catch (XmlException)
        {
            return false;
        }
        catch (System.Security.XmlSyntaxException)
        {
            return false;
        }
        catch (CryptographicException)
        {
            return false;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }
}
