/*
 * Sends request/response exchanges for wire codes 66 through 76 and turns each reply into a typed
 * result object. Every method follows the same path: it writes the uint code and the request body
 * into a buffer. When encryptionEnabled is set, it then takes syncLock and either encrypts and
 * signs the buffer or prefixes four zero bytes, depending on whether the code is on the
 * plain-request list. The buffer goes through Transmit, and an encrypted reply is decrypted and
 * checked against the request's revision and the expected next sequenceNumber before the counter
 * advances. The lock is released before the reply bytes are parsed, and a missing reply, failed
 * check or unreadable body becomes a result marked ResultCode.InvalidResponse with errorSource as
 * its description.
 */
using System.IO;
using System.Linq;
using System.Threading;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{
    #region Methods
    /// <summary>
    /// Exchanges code 66: a CommandRequest66 serialized through WriteTo goes out, and a
    /// ReportRecord comes back. Transport, verification and parse failures are reported inside the
    /// returned ReportRecord rather than thrown. Any other exception, including one raised by
    /// Transmit or the codec, reaches the caller.
    /// </summary>
    public ReportRecord ExchangeCommand66(CommandRequest66 request)
    {
        byte[] serialized = null;
        // Initial capacity is zero and the stream grows as the writer appends, so the frame holds
        // exactly the code plus the body.
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // BinaryWriter writes the uint little-endian, so the frame always starts with the
                // four bytes 42 00 00 00 for code 66, ahead of whatever WriteTo emits.
                writer.Write(66u);
                request.WriteTo(writer);
                writer.Flush();
                // Closing the writer also closes ms, but MemoryStream.ToArray still returns the
                // written bytes from a closed stream, so taking the array afterwards is valid.
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        ReportRecord response = null;
        byte[] returnValue = null;
        // Records whether Monitor.Enter actually acquired syncLock, so the finally block releases
        // it only when it was taken; with encryption off the lock is never entered.
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // The lock stays held from encryption through Transmit and the sequence check. The
                // sequenceNumber sealed into this request is therefore the one the reply is
                // compared against, with no other locked call advancing it in between.
                Monitor.Enter(this.syncLock, ref lockTaken);
                // Unless code 66 is on the plain-request list, the whole frame, code included, is
                // encrypted and signed with both keys, the request's revision and the current
                // sequenceNumber.
                if (!GetPlainRequestCodes().Contains(66u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    // Plain-listed codes still get a four-byte zero prefix in encrypted mode. A
                    // 10-byte frame becomes 14 bytes, with the original copied from offset 4. With
                    // encryption off, the frame is sent without any prefix.
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            // Blocks on the socket exchange; a null result means no reply was obtained.
            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                // Returning here still runs the finally block, so the lock is released before the
                // caller sees the failure.
                response = new ReportRecord();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            // Whether the reply is decrypted is decided by the separate plain-response list,
            // independent of how the request was sent.
            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(66u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // All three checks must pass: the codec accepted the reply, its flags echo the
                // request's revision, and its length field equals sequenceNumber + 1. For example,
                // with sequenceNumber 5 the request was sealed with 5 and the reply must carry 6.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new ReportRecord();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // Advanced only after a verified encrypted reply, so in the example above the next
                // request uses 6; a rejected reply leaves the counter unchanged.
                ++this.sequenceNumber;
                // From here returnValue holds the decrypted body, which is parsed exactly like an
                // unencrypted reply.
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        // Parsing runs after the lock is released, so a slow deserializer does not hold up other
        // locked exchanges.
        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // ReportRecord.Deserialize reads from the start of the body; any bytes left
                    // after it finishes are not checked here.
                    response = ReportRecord.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    // A reply shorter than the record needs ends up here. This clause must stay
                    // ahead of the IOException one, because EndOfStreamException derives from
                    // IOException.
                    response = new ReportRecord();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    // Other stream errors are reported the same way, so a bad body always surfaces
                    // as InvalidResponse rather than as an I/O exception.
                    response = new ReportRecord();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        // Either the parsed record or the InvalidResponse fallback built above.
        return response;
    }

    /// <summary>
    /// Same exchange for code 67: the FlaggedRecord2 body comes from its Write method, and the
    /// reply is parsed by TableDefinition.Read.
    /// </summary>
    public TableDefinition ExchangeCommand67(FlaggedRecord2 request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 67 is written first, as the bytes 43 00 00 00.
                writer.Write(67u);
                request.Write(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                // ToArray copies out only the bytes written, code plus body, not the stream's
                // spare capacity.
                serialized = ms.ToArray();
            }
        }
        TableDefinition response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // Entered only on the encrypted path. The ref flag stays false if the lock was not
                // taken, which keeps the finally block from exiting a lock it does not hold.
                Monitor.Enter(this.syncLock, ref lockTaken);
                // Whether code 67 is encrypted depends on its membership in GetPlainRequestCodes,
                // which is queried on each call.
                if (!GetPlainRequestCodes().Contains(67u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    // For a 6-byte body, the frame is 10 bytes and the padded array is 14, with
                    // bytes 0 to 3 zero and the frame at bytes 4 to 13.
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                // A missing reply is reported through the result object, not an exception: its
                // mode is InvalidResponse and its description comes from errorSource.
                response = new TableDefinition();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(67u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // A reply sealed for a different revision or sequence slot is rejected even if it
                // decrypts, for example a reply carrying 5 when 6 is expected.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new TableDefinition();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            // Runs on every exit path, including the early returns and any exception from the
            // codec or Transmit.
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // TableDefinition.Read consumes the body, and truncation surfaces as the
                    // EndOfStreamException handled below.
                    response = TableDefinition.Read(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new TableDefinition();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new TableDefinition();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 68 exchange: serializes a ReportSnapshot through Save and parses the reply into an
    /// ExchangeReply68.
    /// </summary>
    public ExchangeReply68 ExchangeCommand68(ReportSnapshot request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 68 goes out little-endian as 44 00 00 00.
                writer.Write(68u);
                request.Save(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        ExchangeReply68 response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            // When encryptionEnabled is false, this whole section is skipped: no lock, no prefix,
            // no sequence check, and sequenceNumber stays as it is.
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                // request.GetRevision supplies the value that the reply's flags must later match,
                // so the same request object ties both ends of the check together.
                if (!GetPlainRequestCodes().Contains(68u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                response = new ExchangeReply68();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(68u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // GetLength is compared with the counter, not with the body size. With
                // sequenceNumber 5, a length field of 5 or 7 is rejected and only 6 passes.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new ExchangeReply68();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // The increment happens while the lock is still held, so two locked exchanges
                // cannot both take the same counter value.
                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // Only EndOfStreamException and IOException become InvalidResponse; any other
                    // exception from ExchangeReply68.Deserialize propagates to the caller.
                    response = ExchangeReply68.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new ExchangeReply68();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new ExchangeReply68();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 69 exchange: a RawChunkBlob goes out through WriteTo, and the reply is loaded as a
    /// ValueDeclaration. Code 70 below takes the same request type but expects a different reply
    /// type.
    /// </summary>
    public ValueDeclaration ExchangeCommand69(RawChunkBlob request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 69 is written as 45 00 00 00, ahead of the blob's own bytes.
                writer.Write(69u);
                request.WriteTo(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        ValueDeclaration response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                // A code can be on the plain-request list but off the plain-response list, or the
                // reverse, because the two lists are checked separately.
                if (!GetPlainRequestCodes().Contains(69u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    // The new array is exactly 4 bytes longer than the frame, and copying to
                    // offset 4 leaves those leading bytes for the zeros set below.
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                response = new ValueDeclaration();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(69u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new ValueDeclaration();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // Replies on the plain-response list skip this block, so they neither check nor
                // advance the counter.
                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        // Wraps the reply array directly; the reader starts at offset 0 of either the decrypted
        // body or the raw reply.
        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // If ValueDeclaration.Load fails partway through, whatever it read is
                    // discarded and a fresh InvalidResponse instance is returned instead.
                    response = ValueDeclaration.Load(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new ValueDeclaration();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new ValueDeclaration();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 70 exchange: the same RawChunkBlob request shape as code 69, answered with a
    /// KeyedTextEntry.
    /// </summary>
    public KeyedTextEntry ExchangeCommand70(RawChunkBlob request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 70 starts the frame as 46 00 00 00. When encryption applies, this code is
                // encrypted along with the body.
                writer.Write(70u);
                request.WriteTo(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        KeyedTextEntry response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(70u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            // Transmit receives the frame exactly as prepared above: encrypted, zero-prefixed, or
            // unchanged when encryption is off.
            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                response = new KeyedTextEntry();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(70u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // A null result from DecryptAndVerify is tested first, so the flag and length
                // accessors are only called on a decoded block.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new KeyedTextEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // After a successful exchange the counter has moved by exactly one, for example
                // from 8 to 9.
                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // KeyedTextEntry.Deserialize parses the body, and its result is returned as
                    // is.
                    response = KeyedTextEntry.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new KeyedTextEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new KeyedTextEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 71 exchange: writes a SaveRecord through WriteTo and reads a FieldDescriptor back.
    /// </summary>
    public FieldDescriptor ExchangeCommand71(SaveRecord request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 71 is written as 47 00 00 00.
                writer.Write(71u);
                request.WriteTo(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        FieldDescriptor response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(71u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            // A null reply takes this fallback before any decryption is attempted, so the counter
            // is untouched.
            if (returnValue == null)
            {
                response = new FieldDescriptor();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(71u))
            {
                // Declared with var, but it holds the same DecryptAndVerify result and is checked
                // below in the same way.
                var metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new FieldDescriptor();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // FieldDescriptor.Deserialize reads from the start of the body.
                    response = FieldDescriptor.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    // Each fallback is a freshly constructed FieldDescriptor, not a partly filled
                    // one from the failed read.
                    response = new FieldDescriptor();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new FieldDescriptor();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 72 exchange: a PayloadEnvelope written through WriteTo, answered with a ParameterTable.
    /// </summary>
    public ParameterTable ExchangeCommand72(PayloadEnvelope request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 72 is written as 48 00 00 00.
                writer.Write(72u);
                request.WriteTo(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        ParameterTable response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                // An encrypted request for code 72 consumes the current sequenceNumber, but the
                // counter only moves once a verified reply arrives.
                if (!GetPlainRequestCodes().Contains(72u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                response = new ParameterTable();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(72u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // Any one failed condition rejects the reply, and the early return releases the
                // lock through the finally block.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new ParameterTable();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                ++this.sequenceNumber;
                // Replaces the encrypted reply with its verified payload, so the parse step sees
                // only the plain body.
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // ParameterTable.Deserialize parses the body outside the lock.
                    response = ParameterTable.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new ParameterTable();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new ParameterTable();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 73 exchange: a LayoutPacket serialized with its Serialize method, answered with a
    /// TaggedValue.
    /// </summary>
    public TaggedValue ExchangeCommand73(LayoutPacket request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 73 is written as 49 00 00 00.
                writer.Write(73u);
                request.Serialize(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        TaggedValue response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                // The revision passed to the codec here is the same value the reply's flags are
                // compared against below.
                if (!GetPlainRequestCodes().Contains(73u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                response = new TaggedValue();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(73u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // A reply that verifies but belongs to an earlier exchange fails the length test,
                // because the counter has already moved past it.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new TaggedValue();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // Because the counter advances only here, a failed exchange means the next call
                // reuses the same sequence value.
                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // TaggedValue.Deserialize reads the body; a short body falls through to the
                    // handlers below.
                    response = TaggedValue.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new TaggedValue();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new TaggedValue();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 74 exchange: a BlobRecord3 saved through Save, answered with an OptionsPacket.
    /// </summary>
    public OptionsPacket ExchangeCommand74(BlobRecord3 request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 74 is written as 4A 00 00 00.
                writer.Write(74u);
                request.Save(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        OptionsPacket response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                // Plain-listed codes skip EncryptAndSign, so their frame is neither signed nor
                // tied to the sequence counter.
                if (!GetPlainRequestCodes().Contains(74u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                // This fallback uses the same mode and description as every other failure path in
                // this method.
                response = new OptionsPacket();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(74u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // The reply must echo this request's revision in its flags, so a reply for another
                // revision is turned into InvalidResponse.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new OptionsPacket();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // OptionsPacket.Deserialize parses the plain or decrypted body.
                    response = OptionsPacket.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new OptionsPacket();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new OptionsPacket();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 75 exchange: a BatchPayload written through WriteTo, answered with a ValueRecord2.
    /// </summary>
    public ValueRecord2 ExchangeCommand75(BatchPayload request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 75 is written as 4B 00 00 00.
                writer.Write(75u);
                request.WriteTo(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        ValueRecord2 response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(75u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            // A null reply leaves sequenceNumber as it was, so the next encrypted request reuses
            // it.
            if (returnValue == null)
            {
                response = new ValueRecord2();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(75u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // With sequenceNumber 0, the reply must carry length 1 to be accepted.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new ValueRecord2();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // Moves the counter, for example from 0 to 1, only after all three checks have
                // passed.
                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // ValueRecord2.ReadFrom parses the body.
                    response = ValueRecord2.ReadFrom(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new ValueRecord2();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new ValueRecord2();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Code 76 exchange: an ItemListRecord serialized with its Serialize method, answered with a
    /// SavedState.
    /// </summary>
    public SavedState ExchangeCommand76(ItemListRecord request)
    {
        byte[] serialized = null;
        using (MemoryStream ms = new MemoryStream(0x0))
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 76 is written as 4C 00 00 00.
                writer.Write(76u);
                request.Serialize(writer);
                writer.Flush();
                writer.Close();
                ms.Flush();
                serialized = ms.ToArray();
            }
        }
        SavedState response = null;
        byte[] returnValue = null;
        var lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                Monitor.Enter(this.syncLock, ref lockTaken);
                // The encrypted path for code 76 holds syncLock from here until the finally block
                // runs.
                if (!GetPlainRequestCodes().Contains(76u))
                    serialized = AesPayloadCodec.EncryptAndSign(serialized, GetSendKey(), GetReceiveKey(), request.GetRevision(), this.sequenceNumber);
                else
                {
                    byte[] padded = new byte[serialized.Length + 0x4];
                    serialized.CopyTo(padded, 0x4);
                    padded[0x0] = padded[0x1] = padded[0x2] = padded[0x3] = 0x0;
                    serialized = padded;
                }
            }

            // Transmit runs under the lock only when encryption is on; otherwise calls are not
            // serialized here.
            returnValue = Transmit(serialized, ConnectionOperation.SocketIO);
            if (returnValue == null)
            {
                response = new SavedState();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(76u))
            {
                DataBlock metaInfo = AesPayloadCodec.DecryptAndVerify(returnValue, GetSendKey(), GetReceiveKey());
                // A failed check returns before the increment, so the counter still holds the
                // value used for this request.
                if (metaInfo == null || metaInfo.GetFlags() != request.GetRevision() || metaInfo.GetLength() != this.sequenceNumber + 0x1)
                {
                    response = new SavedState();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // The counter is updated while the lock is still held, before the decrypted
                // payload is taken.
                ++this.sequenceNumber;
                returnValue = metaInfo.GetData();
            }
        }
        finally
        {
            if (lockTaken)
                Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(returnValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                try
                {
                    // SavedState.Read parses the body; the EndOfStreamException and IOException it
                    // raises become InvalidResponse below.
                    response = SavedState.Read(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new SavedState();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new SavedState();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        // Returns the parsed SavedState or the InvalidResponse fallback.
        return response;
    }
    #endregion
}
