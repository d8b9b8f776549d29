using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{
    /// <summary>
    /// Sends request 209 and returns its KeyedTextEntry reply. When encryptionEnabled is set, the
    /// request is encrypted and signed unless 209 is listed as plain, and the reply is checked
    /// unless 209 is listed as a plain response. A missing reply, a reply that fails the check, or
    /// a reply that cannot be parsed gives an InvalidResponse entry carrying errorSource.
    /// </summary>
    public KeyedTextEntry SendRequest209(ConfigRequest ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                // The request code goes first as a 4-byte little-endian uint, ahead of the request
                // body.
                binaryWriter.Write(209u);
                ev.Serialize(binaryWriter);
                binaryWriter.Flush();
                // Flushing and closing the writer pushes every buffered byte into the stream.
                // MemoryStream.ToArray still works on a closed stream.
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        KeyedTextEntry _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                // The overload that takes a ref flag sets flag only once the lock is really held.
                // The finally block releases the lock only in that case. The lock stays held from
                // reading sequenceNumber through sending and checking to advancing it, so callers
                // sharing syncLock cannot interleave their numbers.
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(209u);
                if (!flag1)
                {
                    // Both keys, the request revision and the current sequence number go into the
                    // signature, and the reply is later checked against the same revision and
                    // number.
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // A code on the plain request list is sent unencrypted, with four zero bytes
                    // in front of the payload. For example, a 10-byte payload becomes 14 bytes:
                    // bytes 0 to 3 are zero and the payload starts at offset 4.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            // A null result means no usable reply came back. It is turned into an InvalidResponse
            // entry carrying errorSource rather than being left to fail later.
            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                KeyedTextEntry _Response2 = new KeyedTextEntry();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            // Plain responses are listed apart from plain requests, so a reply can skip decryption
            // even when its request was encrypted, and the reverse.
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(209u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // The reply is accepted only if it decrypts and verifies, carries the same
                // revision as the request, and carries exactly the next sequence number. For
                // example, with sequenceNumber at 41 only a reply numbered 42 passes. A replayed
                // reply with 41, or a skipped one with 43, is rejected.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    KeyedTextEntry _Response1 = new KeyedTextEntry();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // The counter advances only after every check has passed, so a rejected reply
                // leaves sequenceNumber where it was. The next request is then signed with the
                // same number again.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        // Parsing runs after the lock is released because it only reads the local reply bytes.
        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // A truncated or unreadable reply body becomes an InvalidResponse entry.
                // Exceptions other than IOException and its subclass EndOfStreamException are not
                // caught and reach the caller.
                _Response = KeyedTextEntry.Deserialize(binaryReader);
            }
            catch (EndOfStreamException)
            {
                KeyedTextEntry _Response3 = new KeyedTextEntry();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                KeyedTextEntry _Response4 = new KeyedTextEntry();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 210 and returns its ContractorResult reply, following the same framing,
    /// encryption, sequence and fallback rules as request 209.
    /// </summary>
    public ContractorResult SendRequest210(ConditionalUpdateRequest ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(210u);
                ev.WriteTo(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        ContractorResult _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                // The lock is taken only when encryption is on. flag records whether it was
                // acquired, so the finally block never releases a lock it does not hold.
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(210u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 210: four zero bytes, then the payload from offset 4.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                ContractorResult _Response2 = new ContractorResult();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(210u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // For example, with sequenceNumber at 7 only a reply numbered 8 with the request's
                // revision passes.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    ContractorResult _Response1 = new ContractorResult();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after a verified, in-order reply.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result instead of an
                // exception.
                _Response = ContractorResult.Read(binaryReader);
            }
            catch (EndOfStreamException)
            {
                ContractorResult _Response3 = new ContractorResult();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                ContractorResult _Response4 = new ContractorResult();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 211 and returns its InfoResult reply, following the same rules as request 209.
    /// </summary>
    public InfoResult SendRequest211(InsertKeyRequest ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(211u);
                ev.WriteTo(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        InfoResult _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(211u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 211: the payload is shifted to offset 4 behind four
                    // zero bytes.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                InfoResult _Response2 = new InfoResult();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(211u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // A reply that is missing, carries another revision, or is not numbered
                // sequenceNumber + 1 is rejected, and the counter is left unchanged.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    InfoResult _Response1 = new InfoResult();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // The counter moves to the number the reply carries, which the check above forces
                // to be the old value plus one.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result.
                _Response = InfoResult.Read(binaryReader);
            }
            catch (EndOfStreamException)
            {
                InfoResult _Response3 = new InfoResult();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                InfoResult _Response4 = new InfoResult();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 212 and returns its MemoLink reply, following the same rules as request 209.
    /// The body is written with Serialize instead of WriteTo.
    /// </summary>
    public MemoLink SendRequest212(OffsetRecord ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(212u);
                ev.Serialize(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        MemoLink _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(212u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 212: four zero bytes, then the payload.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                MemoLink _Response2 = new MemoLink();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(212u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // For example, with sequenceNumber at 0 the first accepted reply must carry 1.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    MemoLink _Response1 = new MemoLink();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after every check has passed.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result.
                _Response = MemoLink.Read(binaryReader);
            }
            catch (EndOfStreamException)
            {
                MemoLink _Response3 = new MemoLink();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                MemoLink _Response4 = new MemoLink();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 213 and returns its SchemaTable reply, following the same rules as request
    /// 209.
    /// </summary>
    public SchemaTable SendRequest213(BytePayload ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(213u);
                ev.WriteTo(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        SchemaTable _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(213u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 213: four zero bytes, then the payload from offset 4.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                SchemaTable _Response2 = new SchemaTable();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(213u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // Revision and next sequence number must both match, otherwise the reply is
                // rejected and the counter stays where it was.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    SchemaTable _Response1 = new SchemaTable();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after a verified, in-order reply.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result.
                _Response = SchemaTable.Deserialize(binaryReader);
            }
            catch (EndOfStreamException)
            {
                SchemaTable _Response3 = new SchemaTable();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                SchemaTable _Response4 = new SchemaTable();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 214 and returns its ConfigNode reply, following the same rules as request 209.
    /// </summary>
    public ConfigNode SendRequest214(SequencedMessage ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(214u);
                ev.WriteTo(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        ConfigNode _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(214u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 214: four zero bytes, then the payload.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                ConfigNode _Response2 = new ConfigNode();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(214u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // A reply must verify, match the request revision, and carry sequenceNumber + 1.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    ConfigNode _Response1 = new ConfigNode();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after every check has passed.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result.
                _Response = ConfigNode.Deserialize(binaryReader);
            }
            catch (EndOfStreamException)
            {
                ConfigNode _Response3 = new ConfigNode();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                ConfigNode _Response4 = new ConfigNode();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 215 and returns its KeyedTextEntry reply. It takes the same SequencedMessage
    /// type as request 214 but sends code 215 and parses a different reply type.
    /// </summary>
    public KeyedTextEntry SendRequest215(SequencedMessage ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(215u);
                ev.WriteTo(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        KeyedTextEntry _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(215u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 215: four zero bytes, then the payload.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                KeyedTextEntry _Response2 = new KeyedTextEntry();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(215u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // A reply must verify, match the request revision, and carry sequenceNumber + 1.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    KeyedTextEntry _Response1 = new KeyedTextEntry();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after every check has passed.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse entry.
                _Response = KeyedTextEntry.Deserialize(binaryReader);
            }
            catch (EndOfStreamException)
            {
                KeyedTextEntry _Response3 = new KeyedTextEntry();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                KeyedTextEntry _Response4 = new KeyedTextEntry();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 216 and returns its ProfileResult reply, following the same rules as request
    /// 209. The body is written with Serialize.
    /// </summary>
    public ProfileResult SendRequest216(StoredRecord ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(216u);
                ev.Serialize(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        ProfileResult _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(216u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 216: four zero bytes, then the payload.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                ProfileResult _Response2 = new ProfileResult();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(216u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // A reply must verify, match the request revision, and carry sequenceNumber + 1.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    ProfileResult _Response1 = new ProfileResult();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after every check has passed.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result.
                _Response = ProfileResult.Read(binaryReader);
            }
            catch (EndOfStreamException)
            {
                ProfileResult _Response3 = new ProfileResult();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                ProfileResult _Response4 = new ProfileResult();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 217 and returns its EventResult reply, following the same rules as request
    /// 209. The body is written with Write.
    /// </summary>
    public EventResult SendRequest217(LabelledRecord ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(217u);
                ev.Write(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        EventResult _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(217u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 217: four zero bytes, then the payload.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                EventResult _Response2 = new EventResult();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(217u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // A reply must verify, match the request revision, and carry sequenceNumber + 1.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    EventResult _Response1 = new EventResult();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after every check has passed.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result.
                _Response = EventResult.Read(binaryReader);
            }
            catch (EndOfStreamException)
            {
                EventResult _Response3 = new EventResult();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                EventResult _Response4 = new EventResult();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 218 and returns its ContentNode reply, following the same rules as request
    /// 209.
    /// </summary>
    public ContentNode SendRequest218(SizedChunkBlob ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(218u);
                ev.WriteTo(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        ContentNode _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(218u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 218: four zero bytes, then the payload.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                ContentNode _Response2 = new ContentNode();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(218u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // A reply must verify, match the request revision, and carry sequenceNumber + 1.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    ContentNode _Response1 = new ContentNode();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after every check has passed.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result.
                _Response = ContentNode.Load(binaryReader);
            }
            catch (EndOfStreamException)
            {
                ContentNode _Response3 = new ContentNode();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                ContentNode _Response4 = new ContentNode();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }

    /// <summary>
    /// Sends request 219 and returns its PageNode reply, following the same rules as request 209.
    /// The body is written with WriteBlob.
    /// </summary>
    public PageNode SendRequest219(ValueBlob ev)
    {
        byte[] numArray = null;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(219u);
                ev.WriteBlob(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                numArray = memoryStream.ToArray();
            }
        }
        PageNode _Response = null;
        bool flag = false;
        byte[] numArray1;
        byte[] numArray2 = null;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref flag);
                bool flag1 = this.GetPlainRequestCodes().Contains<uint>(219u);
                if (!flag1)
                {
                    numArray = AesPayloadCodec.EncryptAndSign(numArray, this.GetSendKey(), this.GetReceiveKey(), ev.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain form of request 219: four zero bytes, then the payload.
                    numArray1 = new byte[numArray.Length + 4];
                    numArray.CopyTo(numArray1, 4);
                    numArray1[0] = 0;
                    numArray1[1] = 0;
                    numArray1[2] = 0;
                    numArray1[3] = 0;
                    numArray = numArray1;
                }
            }

            numArray2 = this.Transmit(numArray, ConnectionOperation.Login_V3);
            if (numArray2 == null)
            {
                PageNode _Response2 = new PageNode();
                _Response2.SetMode(ResultCode.InvalidResponse);
                _Response2.SetDescription(this.errorSource);
                return _Response2;
            }
            bool flag2 = this.encryptionEnabled;
            if (flag2 && !this.GetPlainResponseCodes().Contains<uint>(219u))
            {
                DataBlock secureDatum = AesPayloadCodec.DecryptAndVerify(numArray2, this.GetSendKey(), this.GetReceiveKey());
                // A reply must verify, match the request revision, and carry sequenceNumber + 1.
                bool flag3 = secureDatum == null || secureDatum.GetFlags() != ev.GetRevision() || secureDatum.GetLength() != this.sequenceNumber + 1L;
                if (flag3)
                {
                    PageNode _Response1 = new PageNode();
                    _Response1.SetMode(ResultCode.InvalidResponse);
                    _Response1.SetDescription(this.errorSource);
                    return _Response1;
                }
                // Advances only after every check has passed.
                this.sequenceNumber = secureDatum.GetLength();
                numArray2 = secureDatum.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(this.syncLock);
            }
        }

        MemoryStream memoryStream1 = new MemoryStream(numArray2);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream1);
            try
            {
                // Truncated or unreadable bytes give an InvalidResponse result.
                _Response = PageNode.Load(binaryReader);
            }
            catch (EndOfStreamException)
            {
                PageNode _Response3 = new PageNode();
                _Response3.SetMode(ResultCode.InvalidResponse);
                _Response3.SetDescription(this.errorSource);
                _Response = _Response3;
            }
            catch (IOException)
            {
                PageNode _Response4 = new PageNode();
                _Response4.SetMode(ResultCode.InvalidResponse);
                _Response4.SetDescription(this.errorSource);
                _Response = _Response4;
            }
        }
        finally
        {
            ((IDisposable)memoryStream1).Dispose();
        }
        return _Response;
    }
}
