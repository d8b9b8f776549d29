/*
 * Each public method sends one request type to the server and returns its typed reply, and all
 * follow the same sequence. The request is written to a memory buffer behind a four-byte unsigned
 * code (99 through 109, one per method). When encryption is on, the buffer is either sealed by
 * AesPayloadCodec with the request's revision and the shared sequenceNumber, or given a four-byte
 * zero prefix if its code is in the plain-request set. Transmit carries the bytes, and the reply
 * is verified and decrypted unless its code is in the plain-response set; sequenceNumber then
 * takes the counter the server returned. Parsing runs after syncLock is released, and transport,
 * verification and short-read failures all become reply objects marked InvalidResponse carrying
 * errorSource.
 */
using System; 
using System.IO;
using System.Linq; 
using System.Threading;
using TortaRo;

/// <summary>
/// Client that exchanges protocol requests with the server
/// </summary>
sealed partial class ProtocolClient : IQueryGateway
{
    #region public methods

    /// <summary>
    /// Execute outgoing request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public ExtendedRecord ExchangeOutgoingRequest(VersionedRecord rq)
    {
        // The using blocks cover only serialization of the request; the response is parsed from a
        // separate stream opened at the end, after any lock taken here has been released.
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // The operation code goes first as a little-endian uint, so 99 becomes the bytes 0x63
            // 0x00 0x00 0x00 at the start of the buffer; the same literal is looked up in the
            // plain request and response sets below, so all three occurrences must change
            // together.
            bw.Write(99u);
            // The request body follows the code directly; no length or framing field is written
            // here.
            rq.Serialize(bw);
            bw.Flush();
            // Closing the writer also closes ms, but MemoryStream.ToArray still returns the
            // written bytes after close, so the order Flush, Close, ToArray yields the full
            // buffer.
            bw.Close();
            ms.Flush();
            // result holds code plus body; it may be replaced below by the sealed or zero-prefixed
            // frame before it is sent.
            byte[] result = ms.ToArray();
            ExtendedRecord res = null;
            byte[] bytesResult = null;
            // locked is passed by reference to Monitor.Enter so the finally block releases
            // syncLock only if it was acquired; with encryption off the lock is never taken and
            // exchanges run without it.
            Boolean locked = false;
            try
            {
                // sequenceNumber is shared by all exchanges on this client, so with encryption on
                // the lock is held from sealing through Transmit and reply verification; two
                // concurrent calls cannot both seal with the same sequenceNumber.
                if (this.encryptionEnabled)
                {
                    Monitor.Enter(this.syncLock, ref locked);
                    // Codes in the plain-request set are sent unencrypted even in encryption mode;
                    // all other codes are sealed with the send and receive keys, the request's
                    // revision and the current sequenceNumber.
                    if (!GetPlainRequestCodes().Contains(99u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        // Plain frames in encryption mode get four zero bytes in front of the
                        // unchanged code and body: a 12-byte buffer becomes a 16-byte array with
                        // the original copied to offset 4. Without encryption no prefix is added
                        // at all.
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // Transmit runs while syncLock is still held in encryption mode; a null return is
                // reported as a failed exchange, and sequenceNumber is left as it was.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    // Returning from inside the try still runs the finally block, so the lock is
                    // released on this early exit.
                    res = new ExtendedRecord();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                // Verification is skipped when encryption is off or when code 99 is listed as a
                // plain response; in those cases the raw bytes are parsed as received and
                // sequenceNumber is unchanged.
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(99u))
                {
                    // DecryptAndVerify gets the same key pair, in the same order, that sealing
                    // used; its result carries the payload together with the flags and counter
                    // checked next.
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    // The reply is accepted only if it decrypted, its flags equal the request
                    // revision, and its counter is exactly one past the value sent. Example: a
                    // request sealed with sequenceNumber 41 needs a reply carrying 42; a reply
                    // carrying 41 or 43 is turned into InvalidResponse.
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new ExtendedRecord();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // sequenceNumber is assigned from the reply instead of being incremented
                    // locally; after the example above it is 42, so the next sealed request goes
                    // out with 42 and expects 43.
                    this.sequenceNumber = decrypted.GetLength();
                    // From here bytesResult holds only the decrypted payload, which is what the
                    // parser below reads.
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                // Exit runs only when Enter succeeded, which covers both the encryption-off path
                // and an exception thrown before the lock was taken.
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            // Parsing happens outside the lock and reads only bytesResult, which is non-null here
            // because the null case returned earlier.
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // ReadData reads the reply from the start of the payload; bytes left after it
                    // finishes are not checked by this method.
                    res = ExtendedRecord.ReadData(br);
                }
                catch (EndOfStreamException)
                {
                    // A payload shorter than the reply layout lands here and is reported like a
                    // transport failure; exceptions other than I/O exceptions propagate to the
                    // caller.
                    res = new ExtendedRecord();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    // EndOfStreamException derives from IOException and is caught first, so this
                    // clause handles the remaining I/O errors the reader raises.
                    res = new ExtendedRecord();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            // res is either the parsed reply or one of the InvalidResponse objects built above.
            return res;
        }
    }

    /// <summary>
    /// Execute balance request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public DetailRecord4 ExchangeControlRequest(BalanceRequest rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 100 identifies this request and is repeated in both plain-set lookups below;
            // the three values must stay equal.
            bw.Write(100u);
            rq.Serialize(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            DetailRecord4 res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    // Same locking as the other exchanges: held across sealing, Transmit and
                    // verification, so sequenceNumber is read and advanced by one exchange at a
                    // time.
                    Monitor.Enter(this.syncLock, ref locked);
                    if (!GetPlainRequestCodes().Contains(100u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        // Zero prefix for a plain request, placed before code 100 and the balance
                        // request body.
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // A null reply here means no usable bytes came back; the DetailRecord4 placeholder
                // reports it with errorSource.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new DetailRecord4();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(100u))
                {
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    // Verification compares against rq.GetRevision(), so the request must report
                    // the same revision it was sealed with.
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new DetailRecord4();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // The counter advances only after all three checks pass; a rejected reply
                    // leaves sequenceNumber at its old value.
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // DetailRecord4.Load consumes the decrypted or raw payload; a truncated
                    // payload falls into the catches below.
                    res = DetailRecord4.Load(br);
                }
                catch (EndOfStreamException)
                {
                    res = new DetailRecord4();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new DetailRecord4();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute report snapshot request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public ExchangeReply68 ExchangeProfileRequest(ReportSnapshot rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 101, then the snapshot written by its Save method; apart from that writer call
            // and the reply type, this exchange matches its neighbours.
            bw.Write(101u);
            rq.Save(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            ExchangeReply68 res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    // The lock is entered only in encryption mode, before the plain-code check, so
                    // zero-prefixed frames also go out under the lock.
                    Monitor.Enter(this.syncLock, ref locked);
                    if (!GetPlainRequestCodes().Contains(101u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // Failure from Transmit is mapped to an ExchangeReply68 marked InvalidResponse
                // instead of an exception.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new ExchangeReply68();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(101u))
                {
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    // Null, wrong revision, and a counter that is not sequenceNumber + 1 are all
                    // rejected the same way, with no detail about which check failed.
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new ExchangeReply68();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // The accepted counter replaces sequenceNumber while the lock is still held,
                    // before the payload is parsed.
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // Deserialize reads the snapshot reply from the payload; short data produces
                    // the placeholder result below.
                    res = ExchangeReply68.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    res = new ExchangeReply68();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new ExchangeReply68();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute selection request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public KeyedTextEntry ExchangeSyncRequest(SelectionRequest rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 102 precedes the selection request body and must match the two GetPlain...Codes
            // lookups in this method.
            bw.Write(102u);
            rq.Serialize(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            KeyedTextEntry res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    // locked stays false when encryption is disabled, so the finally block below
                    // skips Monitor.Exit.
                    Monitor.Enter(this.syncLock, ref locked);
                    if (!GetPlainRequestCodes().Contains(102u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // The frame passed to Transmit is sealed, zero-prefixed, or the bare code plus
                // body, depending on encryption mode and the plain-request set.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new KeyedTextEntry();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(102u))
                {
                    // The reply is decrypted with the same send and receive keys used for the
                    // request.
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new KeyedTextEntry();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // After this assignment the next exchange seals with the counter this reply
                    // returned.
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // KeyedTextEntry.Deserialize parses the payload outside the lock.
                    res = KeyedTextEntry.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    res = new KeyedTextEntry();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new KeyedTextEntry();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute catalog request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public TableDocument ExchangeCatalogRequest(CatalogRequest2 rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 103, followed by the catalog request body written by Serialize.
            bw.Write(103u);
            rq.Serialize(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            TableDocument res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    // With encryption on, only one exchange at a time can be between this point
                    // and the finally block.
                    Monitor.Enter(this.syncLock, ref locked);
                    if (!GetPlainRequestCodes().Contains(103u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // A null result returns early; the finally block still releases the lock.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new TableDocument();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(103u))
                {
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    // The revision echoed in the reply flags must equal the revision the catalog
                    // request reported when it was sealed.
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new TableDocument();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // Only a verified reply moves sequenceNumber forward.
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // TableDocument.Deserialize reads from the payload start; an exhausted stream
                    // maps to InvalidResponse.
                    res = TableDocument.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    res = new TableDocument();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new TableDocument();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute selection record request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public KeyedTextValue ExchangeConfigRequest(SelectionRequestRecord rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 104, then the record body written by WriteFields rather than Serialize.
            bw.Write(104u);
            rq.WriteFields(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            KeyedTextValue res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    Monitor.Enter(this.syncLock, ref locked);
                    // Plain-request membership is checked only in encryption mode; without
                    // encryption the buffer is sent as written.
                    if (!GetPlainRequestCodes().Contains(104u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // Transmit receives the default ConnectionOperation value, as in every exchange
                // here.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new KeyedTextValue();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(104u))
                {
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    // Example: with sequenceNumber at 7 the reply must carry 8, and its flags must
                    // equal rq.GetRevision().
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new KeyedTextValue();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // sequenceNumber becomes 8 in that example; a failed check above leaves it at
                    // 7.
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // KeyedTextValue.Deserialize parses the payload once the lock is released.
                    res = KeyedTextValue.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    res = new KeyedTextValue();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new KeyedTextValue();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute transfer request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public SegmentItem ExchangeTransferRequest(TransferRequest rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 105 identifies the transfer request written by Serialize.
            bw.Write(105u);
            rq.Serialize(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            SegmentItem res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    // The lock guards the send keys' use together with sequenceNumber for the
                    // whole round trip.
                    Monitor.Enter(this.syncLock, ref locked);
                    if (!GetPlainRequestCodes().Contains(105u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // Transport failure returns a SegmentItem marked InvalidResponse without touching
                // sequenceNumber.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new SegmentItem();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(105u))
                {
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    // Any failed check discards the reply; the caller sees only InvalidResponse
                    // and errorSource.
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new SegmentItem();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // The reply's counter is kept as the new sequenceNumber for the next sealed
                    // request.
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // SegmentItem.Read parses the payload; I/O errors during the read are
                    // converted, not rethrown.
                    res = SegmentItem.Read(br);
                }
                catch (EndOfStreamException)
                {
                    res = new SegmentItem();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new SegmentItem();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute detailed record request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public RecordLink ExchangeHeartbeatRequest(DetailedRecord2 rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 106, then the request body written by WriteTo.
            bw.Write(106u);
            rq.WriteTo(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            RecordLink res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    Monitor.Enter(this.syncLock, ref locked);
                    // Membership of 106 in the plain-request set decides between sealing and the
                    // zero prefix.
                    if (!GetPlainRequestCodes().Contains(106u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // Transmit blocks while syncLock is held in encryption mode, so other encrypted
                // exchanges on this client wait for it.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new RecordLink();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(106u))
                {
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    // The counter must be exactly sequenceNumber + 1; a larger value is rejected
                    // just like a smaller one.
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new RecordLink();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // The assignment happens only on the accepted path, inside the lock.
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // RecordLink.Read parses the payload; the two catch clauses turn short or
                    // unreadable data into InvalidResponse.
                    res = RecordLink.Read(br);
                }
                catch (EndOfStreamException)
                {
                    res = new RecordLink();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new RecordLink();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute keyed blob request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public BinaryPayloadResponse ExchangeLogRequest(KeyedBlobMessage rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 107 precedes the keyed blob body written by WriteTo.
            bw.Write(107u);
            rq.WriteTo(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            BinaryPayloadResponse res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    Monitor.Enter(this.syncLock, ref locked);
                    // Sealing uses sequenceNumber as it stands; it is not changed until a verified
                    // reply arrives.
                    if (!GetPlainRequestCodes().Contains(107u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // A null reply is reported through a BinaryPayloadResponse marked InvalidResponse.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new BinaryPayloadResponse();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                // Both conditions must hold to verify; if 107 is a plain response code the bytes
                // are parsed as received.
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(107u))
                {
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new BinaryPayloadResponse();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // BinaryPayloadResponse.Deserialize reads the payload after the lock is
                    // released.
                    res = BinaryPayloadResponse.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    res = new BinaryPayloadResponse();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new BinaryPayloadResponse();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute authentication request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public VersionedBlob ExchangeAuthRequest(AuthRequest rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 108 precedes the authentication request body.
            bw.Write(108u);
            rq.Serialize(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            VersionedBlob res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    Monitor.Enter(this.syncLock, ref locked);
                    // The authentication request goes through the same seal-or-prefix choice as
                    // the other codes.
                    if (!GetPlainRequestCodes().Contains(108u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // A null reply returns InvalidResponse before the single-byte check below is
                // reached.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new VersionedBlob();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                // Unlike the other exchanges, the encryption branch here first looks for a bare
                // rejection reply before any plain-code or decryption step.
                if (this.encryptionEnabled)
                {
                    // A reply of exactly one zero byte returns NoUserOrPassword with
                    // StatusMessage003 and null fields, leaving sequenceNumber unchanged; a reply
                    // of 0x00 0x01 goes on to decryption. With encryption off this check is
                    // skipped and a lone zero byte goes to VersionedBlob.Deserialize.
                    if (bytesResult.Length == 1 && bytesResult[0] == 0x00)
                        return new VersionedBlob(ResultCode.NoUserOrPassword, StatusMessages.StatusMessage003(), null, null, null);
                    // Only after that check does the plain-response set decide whether the reply
                    // is decrypted.
                    if (!GetPlainResponseCodes().Contains(108u))
                    {
                        DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                        // Same three-way acceptance test as the other exchanges: decrypted,
                        // matching revision, counter exactly one ahead.
                        if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                        {
                            res = new VersionedBlob();
                            res.SetMode(ResultCode.InvalidResponse);
                            res.SetDescription(errorSource);
                            return res;
                        }
                        // The accepted counter becomes sequenceNumber, and the payload replaces
                        // the raw reply for parsing.
                        this.sequenceNumber = decrypted.GetLength();
                        bytesResult = decrypted.GetData();
                    }
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // VersionedBlob.Deserialize parses the payload; short data becomes
                    // InvalidResponse below.
                    res = VersionedBlob.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    res = new VersionedBlob();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new VersionedBlob();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Execute payload record request
    /// </summary>
    /// <param name="rq">request</param>
    /// <returns>response</returns>
    public TypedValue ExchangeStatusRequest(PayloadRecord2 rq)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms))
        {
            // Code 109 precedes the payload record body written by Serialize.
            bw.Write(109u);
            rq.Serialize(bw);
            bw.Flush();
            bw.Close();
            ms.Flush();
            byte[] result = ms.ToArray();
            TypedValue res = null;
            byte[] bytesResult = null;
            Boolean locked = false;
            try
            {
                if (this.encryptionEnabled)
                {
                    Monitor.Enter(this.syncLock, ref locked);
                    // Taking the lock before the plain-code check means both frame kinds are sent
                    // under it in encryption mode.
                    if (!GetPlainRequestCodes().Contains(109u))
                        result = AesPayloadCodec.EncryptAndSign(result, GetSendKey(), GetReceiveKey(), rq.GetRevision(), this.sequenceNumber);
                    else
                    {
                        Byte[] newResult = new Byte[result.Length + 4];
                        result.CopyTo(newResult, 4);
                        newResult[0] = 0x00;
                        newResult[1] = 0x00;
                        newResult[2] = 0x00;
                        newResult[3] = 0x00;
                        result = newResult;
                    }
                }
                // Transmit's null result is turned into a TypedValue marked InvalidResponse.
                bytesResult = Transmit(result, default(ConnectionOperation));
                if (bytesResult == null)
                {
                    res = new TypedValue();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                    return res;
                }
                if (this.encryptionEnabled && !GetPlainResponseCodes().Contains(109u))
                {
                    DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(bytesResult, GetSendKey(), GetReceiveKey());
                    // Checking the counter against sequenceNumber + 1 rejects replies that do not
                    // match the request just sealed.
                    if (decrypted == null || decrypted.GetFlags() != rq.GetRevision() || decrypted.GetLength() != (this.sequenceNumber + 1))
                    {
                        res = new TypedValue();
                        res.SetMode(ResultCode.InvalidResponse);
                        res.SetDescription(errorSource);
                        return res;
                    }
                    // sequenceNumber advances to the reply's counter only here, on the verified
                    // path.
                    this.sequenceNumber = decrypted.GetLength();
                    bytesResult = decrypted.GetData();
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(this.syncLock);
            }
            using (MemoryStream msOut = new MemoryStream(bytesResult))
            using (BinaryReader br = new BinaryReader(msOut))
            {
                try
                {
                    // TypedValue.ReadFrom parses the payload outside the lock.
                    res = TypedValue.ReadFrom(br);
                }
                catch (EndOfStreamException)
                {
                    res = new TypedValue();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    res = new TypedValue();
                    res.SetMode(ResultCode.InvalidResponse);
                    res.SetDescription(errorSource);
                }
            }
            // The caller receives the parsed TypedValue or an InvalidResponse object carrying
            // errorSource.
            return res;
        }
    }

    #endregion
}
