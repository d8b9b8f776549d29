/// <summary>
/// Packs a byte payload into an authenticated encrypted blob and unpacks it again. EncryptAndSign
/// compresses a size header and the data, encrypts them under a fresh IV and appends an HMAC, and
/// DecryptAndVerify checks that HMAC before any decryption, then returns the recovered bytes,
/// header size and content id as a DataBlock. Both methods must use the same two keys and the same
/// field order, because the reader parses fields at fixed offsets. They share no state.
/// </summary>
internal static class AesPayloadCodec
{
    // ================================================================
    //  Pack
    //
    //  Uses AES-256-CBC + DEFLATE + HMAC-SHA256 (Encrypt-then-MAC)
    //
    //  Format:
    //    Plaintext:  [size:8][data]
    //    Compress:   Deflate(plaintext)
    //    Encrypt:    AES-CBC(compressed) with a random IV
    //    Authenticate: [content_id:4] + [iv:16] + [ciphertext] + [hmac:32]
    //
    //  Without keys the data is returned unchanged.
    // ================================================================
    public static byte[] EncryptAndSign(byte[] data, byte[] encryptionKey, byte[] authKey,
                                        int contentId, long originalSize)
    {
        if (data == null) return null;
        // The same array reference is returned, not a copy.
        if (encryptionKey == null || authKey == null) return data;

        // --- Generate IV ---
        System.Security.Cryptography.AesManaged aesSettings = new System.Security.Cryptography.AesManaged();
        // These four settings must match the ones in DecryptAndVerify, or the ciphertext will not
        // decrypt.
        aesSettings.KeySize=256 ;
        aesSettings.BlockSize = 128;
        aesSettings.Mode = System.Security.Cryptography.CipherMode.CBC;
        aesSettings.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

        byte[] iv;
        using (System.Security.Cryptography.AesManaged aes = aesSettings)
        {
            // A new random IV on each call means packing the same data twice gives different
            // ciphertext. The IV is stored in clear so the reader can recover it.
            aes.GenerateIV();
            iv = aes.IV;

            using (System.Security.Cryptography.ICryptoTransform encryptor = aes.CreateEncryptor(encryptionKey, iv))
            {
                // --- Compress + Encrypt in one stream ---
                byte[] encrypted;
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    using (System.Security.Cryptography.CryptoStream cs =
                        new System.Security.Cryptography.CryptoStream(ms, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        // Writes pass through Deflate, then Crypto, then Memory. Disposing the
                        // inner streams flushes the last deflate block and the PKCS7 padding
                        // block, and this must happen before ms.ToArray reads the ciphertext.
                        using (System.IO.Compression.DeflateStream ds =
                            new System.IO.Compression.DeflateStream(cs, System.IO.Compression.CompressionMode.Compress))
                        {
                            // Write size header into the compressed stream
                            byte[] sizeBytes = System.BitConverter.GetBytes(originalSize);
                            // The 8-byte header is compressed along with the payload, so 1000 data
                            // bytes become 1008 bytes before deflate. originalSize is stored
                            // exactly as the caller gives it.
                            ds.Write(sizeBytes, 0, sizeBytes.Length);
                            // Write plaintext data
                            ds.Write(data, 0, data.Length);
                        }
                    }
                    // ToArray still works after the CryptoStream has closed ms.
                    encrypted = ms.ToArray();
                }

                // --- HMAC ---
                using (System.Security.Cryptography.HMACSHA256 hmac = new System.Security.Cryptography.HMACSHA256(authKey))
                using (System.IO.MemoryStream result = new System.IO.MemoryStream())
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(result))
                {
                    // BinaryWriter writes the int as 4 little-endian bytes and the arrays raw,
                    // with no length prefix, so the MAC input is 4 + 16 + ciphertext bytes.
                    bw.Write(contentId);     // content_id
                    bw.Write(iv);            // IV
                    bw.Write(encrypted);     // encrypted
                    // The flush puts all three fields into result before they are read back as the
                    // MAC input.
                    bw.Flush();

                    byte[] toMac = result.ToArray();
                    byte[] mac = hmac.ComputeHash(toMac);
                    // The 32-byte MAC goes after the bytes it covers. For example, 48 bytes of
                    // ciphertext give a blob of 4 + 16 + 48 + 32 = 100 bytes.
                    bw.Write(mac);

                    return result.ToArray();
                }
            }
        }

    }

    // ================================================================
    //  Unpack
    //
    //  Verifies the HMAC, then decrypts and decompresses.
    //  Returns null when the keys are missing, the blob is too short,
    //  the HMAC does not match or the content cannot be read.
    // ================================================================
    public static DataBlock DecryptAndVerify(byte[] data, byte[] encryptionKey, byte[] authKey)
    {
        if (data == null) return null;
        if (encryptionKey == null || authKey == null) return null;
        // 68 is the smallest well-formed blob: 4 bytes of content id, a 16-byte IV, one 16-byte
        // AES block (PKCS7 always adds at least one block) and a 32-byte MAC.
        if (data.Length < 68) return null;

        // --- Verify HMAC ---
        using (System.Security.Cryptography.HMACSHA256 hmac = new System.Security.Cryptography.HMACSHA256(authKey))
        {
            // HashSize is given in bits, so this is 256 / 8 = 32 bytes. The MAC is the last 32
            // bytes, and the hash is computed over everything before them.
            byte[] mac = new byte[hmac.HashSize / 8];
            byte[] computed = hmac.ComputeHash(data, 0, data.Length - mac.Length);
            int ivlen = 16;

            System.Array.Copy(data, data.Length - mac.Length, mac, 0, mac.Length);

            // Every byte pair is XORed into cmp, so the loop always walks all 32 bytes, and cmp
            // stays 0 only if every byte matches.
            int cmp = 0;
            for (int i = 0; i < mac.Length; i++)
                cmp |= mac[i] ^ computed[i];

            int contentId = 0;
            long originalSize = 0;
            byte[] plaintext = null;

            // AES and Deflate run only after the MAC has matched.
            if (cmp != 0) return null;

            try
            {
                // --- Decrypt + Decompress in one stream ---
                System.Security.Cryptography.AesManaged aesSettings = new System.Security.Cryptography.AesManaged();
                aesSettings.KeySize = 256 ;
                aesSettings.BlockSize = 128;
                aesSettings.Mode = System.Security.Cryptography.CipherMode.CBC;
                aesSettings.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                using (System.Security.Cryptography.AesManaged aes = aesSettings)
                {
                    byte[] iv = new byte[ivlen];

                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
                    {
                        // Cutting the stream off before the MAC keeps the decryptor from reading
                        // the trailing 32 bytes as ciphertext.
                        ms.SetLength(data.Length - mac.Length);

                        // cid+iv

                        byte[] cidBytes = new byte[4];
                        ms.Read(cidBytes, 0, 4);
                        contentId = System.BitConverter.ToInt32(cidBytes, 0);
                        ms.Read(iv, 0, ivlen);
                        using (System.IO.MemoryStream result = new System.IO.MemoryStream())
                        {
                            using (System.Security.Cryptography.ICryptoTransform decryptor = aes.CreateDecryptor(encryptionKey, iv))
                            using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                            using (System.IO.Compression.DeflateStream ds = new System.IO.Compression.DeflateStream(cs, System.IO.Compression.CompressionMode.Decompress))
                            {
                                // Read the size header
                                byte[] sizeBytes = new byte[8];
                                // The first 8 decompressed bytes are the size header. Only the
                                // rest is copied out as plaintext.
                                ds.Read(sizeBytes, 0, 8);
                                originalSize = System.BitConverter.ToInt64(sizeBytes, 0);

                                ds.CopyTo(result);
                            }

                            plaintext = result.ToArray();

                        }

                    }
                }
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // Wrong padding or a wrong encryptionKey usually shows up here, and it maps to
                // null like the other read failures.
                return null;
            }
            catch (System.IO.InvalidDataException)
            {
                return null;
            }
            catch (System.IO.EndOfStreamException)
            {
                return null;
            }
            catch (System.IO.IOException)
            {
                // InvalidDataException and EndOfStreamException derive from IOException, so this
                // clause also catches any other I/O error. Exceptions of other types propagate.
                return null;
            }

            return new DataBlock(plaintext, originalSize, contentId);
        }
    }

}
