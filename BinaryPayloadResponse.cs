/// <summary>
/// Response packet that carries binary key and value data.
/// </summary>
internal sealed class BinaryPayloadResponse : ItemBase
{
    /// <summary>
    /// The key data.
    /// </summary>
    internal byte[] KeyData;

    /// <summary>
    /// The value data.
    /// </summary>
    internal byte[] ValueData;

    /// <summary>
    /// The version.
    /// </summary>
    internal int Version;

    /// <summary>
    /// The signature.
    /// </summary>
    internal byte[] Signature;

    /// <summary>
    /// The checksum.
    /// </summary>
    internal byte[] Checksum;

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryPayloadResponse"/> class.
    /// </summary>
    public BinaryPayloadResponse()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryPayloadResponse"/> class.
    /// </summary>
    /// <param name="mode">The result code.</param>
    /// <param name="description">The description.</param>
    /// <param name="keyData">The key data.</param>
    /// <param name="valueData">The value data.</param>
    /// <param name="version">The version.</param>
    /// <param name="signature">The signature.</param>
    /// <param name="checksum">The checksum.</param>
    public BinaryPayloadResponse(ResultCode mode, string description, byte[] keyData, byte[] valueData, int version, byte[] signature, byte[] checksum)
    : base(mode, description)
    {
        this.KeyData = keyData;
        this.ValueData = valueData;
        this.Version = version;
        this.Signature = signature;
        this.Checksum = checksum;
    }

    /// <summary>
    /// Returns the signature.
    /// </summary>
    /// <returns>Returns the signature.</returns>
    public byte[] GetSignature()
    {
        return this.Signature;
    }

    /// <summary>
    /// Returns the checksum.
    /// </summary>
    /// <returns>Returns the checksum.</returns>
    public byte[] GetChecksum()
    {
        return this.Checksum;
    }

    /// <summary>
    /// Returns the cardinality of the content.
    /// </summary>
    /// <returns>Returns an instance of ViewMode2.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    /// <summary>
    /// Returns the content.
    /// </summary>
    /// <returns>Returns an object.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object Content
    { get {
        // The content exposed through the base type is the key data only; the value, signature and
        // checksum are reached through their own getters.
        return this.KeyData;
    } }

    /// <summary>
    /// Returns the key data.
    /// </summary>
    /// <returns>Returns the key data.</returns>
    public byte[] GetKeyData()
    {
        return this.KeyData;
    }

    /// <summary>
    /// Returns the value data.
    /// </summary>
    /// <returns>Returns the value data.</returns>
    public byte[] GetValueData()
    {
        return this.ValueData;
    }

    /// <summary>
    /// Returns the version.
    /// </summary>
    /// <returns>Return the version.</returns>
    public int GetVersion()
    {
        return this.Version;
    }

    /// <summary>
    /// Writes the instance data.
    /// </summary>
    /// <param name="writer">The writer to write.</param>
    public void Serialize(System.IO.BinaryWriter writer)
    {
        // Each byte array is written as an int length followed by its bytes, with -1 standing for
        // null, so null and empty remain distinct.
        if (this.KeyData == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.KeyData.Length);
            writer.Write(this.KeyData, 0, this.KeyData.Length);
        }

        if (this.ValueData == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.ValueData.Length);
            writer.Write(this.ValueData, 0, this.ValueData.Length);
        }

        // Version sits between the value and the signature, so a reader must take it after
        // ValueData and before the signature length.
        writer.Write(this.Version);
        if (this.Signature == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Signature.Length);
            writer.Write(this.Signature, 0, this.Signature.Length);
        }

        if (this.Checksum == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Checksum.Length);
            writer.Write(this.Checksum, 0, this.Checksum.Length);
        }

        // The result code is written as a 4-byte int after the four arrays, followed by the
        // optional description.
        writer.Write((int)this.Mode2);
        // A flag byte (0 for null, 1 for present) comes before the description because
        // BinaryWriter cannot write a null string.
        if (this.Description == null)
        {
            writer.Write((byte)0);
            return;
        }

        writer.Write((byte)1);
        writer.Write(this.Description);
    }

    /// <summary>
    /// Returns a new instance of BinaryPayloadResponse.
    /// </summary>
    /// <param name="reader">The reader that contains data.</param>
    /// <returns>Returns an instance of BinaryPayloadResponse.</returns>
    public static BinaryPayloadResponse Deserialize(System.IO.BinaryReader reader)
    {
        BinaryPayloadResponse response = new BinaryPayloadResponse();
        response.ReadFrom(reader);
        return response;
    }

    /// <summary>
    /// Reads instance data from the <paramref name="reader"/>.
    /// </summary>
    /// <param name="reader">The reader.</param>
    private void ReadFrom(System.IO.BinaryReader reader)
    {
        // ReadFrom must mirror Serialize exactly: key, value, version, signature, checksum, result
        // code, then the description.
        int keyLength = reader.ReadInt32();
        // Any negative length is read as null.
        if (keyLength < 0)
        {
            this.KeyData = null;
        }
        else
        {
            this.KeyData = ReadChunked(reader, keyLength);
        }

        int valueLength = reader.ReadInt32();
        if (valueLength < 0)
        {
            this.ValueData = null;
        }
        else
        {
            this.ValueData = ReadChunked(reader, valueLength);
        }

        this.Version = reader.ReadInt32();
        int signatureLength = reader.ReadInt32();
        if (signatureLength < 0)
        {
            this.Signature = null;
        }
        else
        {
            this.Signature = ReadChunked(reader, signatureLength);
        }

        int checksumLength = reader.ReadInt32();
        if (checksumLength < 0)
        {
            this.Checksum = null;
        }
        else
        {
            this.Checksum = ReadChunked(reader, checksumLength);
        }

        this.Mode2 = (ResultCode)reader.ReadInt32();
        // Only a 0 flag means null; any other byte value is treated as a present description.
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }

        this.Description = reader.ReadString();
    }

    /// <summary>
    /// Reads up to <paramref name="length"/> bytes, growing the buffer only as data arrives.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="length">The number of bytes to read.</param>
    /// <returns>Returns the bytes read.</returns>
    private static byte[] ReadChunked(System.IO.BinaryReader reader, int length)
    {
        using (System.IO.MemoryStream buffer = new System.IO.MemoryStream())
        {
            // The chunk is capped at 81920 bytes to avoid a large up-front allocation from an
            // untrusted length, and a short stream yields a shorter array.
            byte[] chunk = new byte[System.Math.Min(length, 81920)];
            int remaining = length;
            while (remaining > 0)
            {
                int read = reader.Read(chunk, 0, System.Math.Min(remaining, chunk.Length));
                // A zero-byte read marks end of stream and stops the loop; without it the loop
                // would never end.
                if (read == 0)
                {
                    break;
                }

                buffer.Write(chunk, 0, read);
                remaining -= read;
            }

            return buffer.ToArray();
        }
    }
}
