/*
 * Implements eleven request/response exchanges, for opcodes 0xbb through 0xc5. Each method writes
 * a 32-bit opcode and then the request object's own serialized form, sends the bytes through
 * Transmit as a query, and parses the reply into a typed result record. When encryptionEnabled is
 * set, the method holds syncLock from before the request is sealed until the reply has been
 * checked. This keeps the shared sequenceNumber used for signing and the value checked on the
 * reply within one exchange, for callers that take that lock. Opcodes listed by
 * GetPlainRequestCodes or GetPlainResponseCodes skip sealing or unsealing in that direction. The
 * failures these methods detect come back as a new result with ResultCode.InvalidResponse and
 * errorSource as its description, not as an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{
    /// <summary>
    /// Sends opcode 0xbb (187) with a PackedRecord body and returns the reply as a
    /// ReferenceRecord3. A missing reply, a rejected reply or a truncated body is reported through
    /// a ReferenceRecord3 marked InvalidResponse rather than thrown; exceptions from Transmit or
    /// from the codec still propagate.
    /// </summary>
    public ReferenceRecord3 ExchangeCommand187(PackedRecord e)
    {

        // The request bytes are built completely before any lock is taken, so serializing e never
        // happens inside the critical section.
        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // BinaryWriter writes a uint little-endian, so the frame starts with the bytes BB
                // 00 00 00, followed by whatever PackedRecord.WriteTo emits.
                bw.Write((uint)0xbb);
                e.WriteTo(bw);
                bw.Flush();
                // Closing the writer also closes ms, but MemoryStream.ToArray still returns the
                // written bytes from a closed stream, so request is complete after this block.
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        // On the success path result stays null and the parsed object is returned directly; each
        // failure branch creates its own new instance.
        ReferenceRecord3 result = null;


        byte[] data = null;
        // lockTaken records whether syncLock was actually acquired, so the finally block exits the
        // monitor only when it was entered; with encryption off the flag stays false and no lock
        // is used.
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // The lock is held across signing, Transmit and the reply checks. Another exchange
                // using syncLock therefore cannot read or advance sequenceNumber between this
                // request being signed and its reply being verified.
                Monitor.Enter(this.syncLock, ref lockTaken);
                // The query is an identity projection followed by Contains, so this is only a
                // membership test of 0xbb in the plain-request list, which is fetched again on
                // every call.
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xbb))
                {
                    // EncryptAndSign is given both keys, the request's revision and the current
                    // sequenceNumber. The reply is later required to echo that revision and to
                    // carry sequenceNumber + 1.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain opcodes still get a four-byte prefix when encryption is on. For
                    // example, a 20-byte request becomes 24 bytes, with indices 0–3 zero and the
                    // payload starting at index 4. With encryption off, no prefix is added.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    // A new byte array is already zero-filled, so these four assignments only make
                    // the zero prefix explicit.
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // Transmit runs inside the try, so if it throws, the finally block still releases
            // syncLock and the exception reaches the caller unchanged.
            data = this.Transmit(request, ConnectionOperation.Query);
            // A null reply is not an exception here. It becomes InvalidResponse with errorSource
            // as the description, and the lock is released by the finally on the way out.
            if (data == null)
            {
                result = new ReferenceRecord3();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // Whether the reply is decrypted is decided separately from whether the request was
            // encrypted. When 0xbb is a plain response code, data is parsed as received and
            // sequenceNumber is not advanced.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xbb))
            {
                // Both keys are passed in the same order as for EncryptAndSign; the resulting
                // block supplies the flags, the sequence value and the body checked below.
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                // A null block from DecryptAndVerify ends the exchange as InvalidResponse before
                // any field of it is read.
                if (block == null)
                {
                    result = new ReferenceRecord3();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The reply's flags must equal the revision that was signed into the request;
                // otherwise the reply is rejected and sequenceNumber is left unchanged.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new ReferenceRecord3();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // If sequenceNumber was 5 when the request was signed, the reply must carry 6. Any
                // other value, including a repeated 5, is rejected and sequenceNumber stays at 5.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new ReferenceRecord3();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // In the example, sequenceNumber becomes 6, so the next sealed request is signed
                // with 6 and expects 7. The field is updated only after both checks have passed.
                this.sequenceNumber = block.GetLength();

                // From here, data holds the decrypted body, so the parsing below sees the same
                // layout whether or not the reply was encrypted.
                data = block.GetData();

            }
        }
        finally
        {
            // This runs on every exit from the try, including the early InvalidResponse returns,
            // so parsing below happens without holding syncLock.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // ReferenceRecord3.Read consumes the reply body. BinaryReader throws
                    // EndOfStreamException when the body ends before a field is complete, and that
                    // case is handled below.
                    return ReferenceRecord3.Read(br);
                }
                catch (EndOfStreamException)
                {
                    // A truncated body is reported the same way as a rejected reply, so callers
                    // cannot tell the two apart from the result alone.
                    result = new ReferenceRecord3();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // EndOfStreamException derives from IOException and is caught first, so this
                    // branch receives only other read errors; exceptions of any other type from
                    // Read are not caught.
                    result = new ReferenceRecord3();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xbc (188) with a VersionedBlobRecord2 written by its WriteBinary method and
    /// parses the reply as a SourceNode. It uses the same sealing, sequence checks and error
    /// reporting as the 0xbb exchange above.
    /// </summary>
    public SourceNode ExchangeCommand188(VersionedBlobRecord2 e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // The opcode goes out as BC 00 00 00, ahead of the body that WriteBinary appends.
                bw.Write((uint)0xbc);
                e.WriteBinary(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        SourceNode result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            // Only the encrypted path takes the lock; with encryption off the request is sent
            // exactly as serialized, with no prefix and no sequence bookkeeping.
            if (this.encryptionEnabled)
            {
                // The Enter overload that takes lockTaken by reference sets the flag together with
                // acquiring the monitor, so the finally block neither skips an exit nor exits a
                // monitor it does not hold.
                Monitor.Enter(this.syncLock, ref lockTaken);
                // 0xbc is looked up in the plain-request list; if it is listed, the request is
                // framed with zeros instead of being sealed.
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xbc))
                {
                    // GetRevision is read here for signing and again at the flags check; both
                    // reads must give the same value, or the reply is rejected.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Under encryption the plain form still has a fixed four-byte header: the
                    // payload is copied to offset 4 and bytes 0–3 stay zero.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // The reply comes back as raw bytes; null means no usable reply and is handled
            // immediately.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new SourceNode();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // Only replies that are decrypted go through the revision and sequence checks; a plain
            // reply for 0xbc skips them.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xbc))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new SourceNode();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The revision comes from the VersionedBlobRecord2 that was sent, so a reply
                // carrying another revision is rejected.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new SourceNode();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // A reply whose sequence value is not exactly one past the stored value is
                // refused, and the stored value stays as it was.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new SourceNode();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // Advancing the counter here, while still under the lock, is what lets the next
                // exchange expect the following number.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // Releasing only when lockTaken is true keeps the unencrypted path, which never
            // entered the monitor, from calling Exit.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // SourceNode.Deserialize reads the body from its start; bytes left after it
                    // finishes are not checked.
                    return SourceNode.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A body that ends too early yields a SourceNode marked InvalidResponse.
                    result = new SourceNode();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Other IOExceptions during parsing are reported the same way; errors of any
                    // other type propagate.
                    result = new SourceNode();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xbd (189) with a LimitedRecord written by its Serialize method and turns the
    /// reply into a TableDefinition5.
    /// </summary>
    public TableDefinition5 ExchangeCommand189(LimitedRecord e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // The frame starts BD 00 00 00, then the LimitedRecord fields in the order its
                // Serialize writes them.
                bw.Write((uint)0xbd);
                e.Serialize(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        TableDefinition5 result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // The lock is entered before the plain-code lookup, so the choice between sealing
                // and zero-prefixing is also made under the lock.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xbd))
                {
                    // The signature covers the current sequenceNumber; the reply check below
                    // expects exactly that value plus one.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // For a plain 0xbd request under encryption, the array grows by four bytes to
                    // hold the zero prefix.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // Transmit is called for both the sealed and the plain framing; with encryption on,
            // the lock is still held.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new TableDefinition5();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // The response list is checked separately from the request list, so 0xbd may be sent
            // sealed but answered plain, or the reverse.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xbd))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new TableDefinition5();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // A mismatch between the reply flags and LimitedRecord's revision rejects the
                // reply before the sequence is looked at.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new TableDefinition5();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // With sequenceNumber at 0 when signing, only a reply carrying 1 is accepted.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new TableDefinition5();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // After this assignment, the stored counter equals the value the accepted reply
                // carried.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // Every return inside the try passes through here, so no InvalidResponse path leaves
            // syncLock held.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // TableDefinition5.Deserialize parses either the decrypted body or the raw
                    // reply, depending on the response-code check above.
                    return TableDefinition5.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A short body produces a TableDefinition5 marked InvalidResponse.
                    result = new TableDefinition5();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Other I/O failures while reading map to the same result; other exception
                    // types are not caught.
                    result = new TableDefinition5();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xbe (190) with an IndexedPayload written by Save and parses the reply as a
    /// SessionResult. The 0xbf exchange below takes the same request type and differs only in
    /// opcode and result type.
    /// </summary>
    public SessionResult ExchangeCommand190(IndexedPayload e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // Writes BE 00 00 00 before the IndexedPayload body; this opcode is what
                // distinguishes the request from the 0xbf one.
                bw.Write((uint)0xbe);
                e.Save(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        SessionResult result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // Holding syncLock across the round trip means another exchange using this lock
                // waits for the whole send and verification, not just for signing.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xbe))
                {
                    // Sealing binds the request to the IndexedPayload revision and the current
                    // sequence value.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // This is a plain 0xbe request sent with encryption on; it is prefixed with
                    // four zero bytes.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // A null return from Transmit is reported as InvalidResponse with no further
            // processing.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new SessionResult();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // When encryption is on and 0xbe is not a plain response code, the reply must be
            // decrypted and verified before it is parsed.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xbe))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new SessionResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // A reply whose flags differ from the payload's revision yields a SessionResult
                // marked InvalidResponse.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new SessionResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // A sequence value of sequenceNumber + 1 is the only one accepted; with a stored
                // 9, only 10 passes.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new SessionResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // Stored only after the flags and sequence checks have succeeded, so a rejected
                // reply never moves the counter.
                this.sequenceNumber = block.GetLength();

                // Replaces the sealed bytes with the inner body for parsing.
                data = block.GetData();

            }
        }
        finally
        {
            // Exits the monitor only if it was entered above.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // SessionResult.Deserialize parses the body; a body that is too short is
                    // caught below.
                    return SessionResult.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A truncated body is reported with the same InvalidResponse code and
                    // errorSource description used for transport failures.
                    result = new SessionResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Remaining IOExceptions map to InvalidResponse as well; other exception types
                    // propagate.
                    result = new SessionResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xbf (191) with an IndexedPayload written by Save and parses the reply as a
    /// KeyedTextEntry; 0xc5 at the end of the file returns the same result type from an
    /// OrdinalMessage.
    /// </summary>
    public KeyedTextEntry ExchangeCommand191(IndexedPayload e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // BF 00 00 00 marks this request; the body is the same Save output that 0xbe
                // sends.
                bw.Write((uint)0xbf);
                e.Save(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        KeyedTextEntry result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // When encryption is enabled, the monitor is entered before the plain-code lookup
                // and held until the reply checks are done.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xbf))
                {
                    // The request is sealed unless 0xbf appears in the plain-request list.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Four extra bytes are allocated in front of the serialized request and left
                    // zero.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // The request goes out through the query path; with encryption on, the lock is still
            // held.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new KeyedTextEntry();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // 0xbf replies are decrypted unless listed as plain responses; plain replies skip the
            // revision and sequence checks.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xbf))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The reply must carry the IndexedPayload's revision in its flags.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // Accepts only the next sequence value after the one the request was signed with.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The new counter value takes effect for the next sealed exchange.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // The lock is released here before KeyedTextEntry parsing begins.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // Parses the reply body into a KeyedTextEntry.
                    return KeyedTextEntry.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A reply that ends early yields a KeyedTextEntry marked InvalidResponse.
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Any other IOException from the reader is handled the same way.
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xc0 (192) with a BatchKey written by WriteTo and parses the reply as an
    /// ObjectRecord.
    /// </summary>
    public ObjectRecord ExchangeCommand192(BatchKey e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // The frame begins C0 00 00 00.
                bw.Write((uint)0xc0);
                e.WriteTo(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        ObjectRecord result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // The monitor is entered only on the encrypted path; lockTaken reports whether it
                // was acquired.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xc0))
                {
                    // The BatchKey revision and the current sequence value are bound into the
                    // sealed request.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // For a plain 0xc0 request under encryption, the zero prefix shifts the
                    // serialized bytes four places to the right.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // A null reply ends the exchange as InvalidResponse.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new ObjectRecord();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // Only sealed replies are decrypted; a plain-listed 0xc0 reply is parsed directly.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xc0))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new ObjectRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The flags check ties the reply to this BatchKey's revision.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new ObjectRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // A stale or skipped sequence value rejects the reply without changing
                // sequenceNumber.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new ObjectRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The counter advances by one on each accepted sealed reply.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // Runs for normal completion, the early returns and exceptions alike.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // Parses an ObjectRecord from the body; truncation is reported below rather
                    // than thrown.
                    return ObjectRecord.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A body too short for an ObjectRecord is reported as InvalidResponse.
                    result = new ObjectRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Other read-side I/O errors give the same InvalidResponse result.
                    result = new ObjectRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xc1 (193) with a DetailedRecord4 written by WriteTo and parses the reply as an
    /// UpdateResult2.
    /// </summary>
    public UpdateResult2 ExchangeCommand193(DetailedRecord4 e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // The opcode bytes C1 00 00 00 come before the DetailedRecord4 body.
                bw.Write((uint)0xc1);
                e.WriteTo(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        UpdateResult2 result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // Entering syncLock here keeps sequenceNumber stable until this reply has been
                // checked.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xc1))
                {
                    // Sealed with the DetailedRecord4 revision and the current sequence value.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // For a plain 0xc1 request under encryption, the original bytes start at index
                    // 4 of the new array.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // Transmit is called as a query; if it throws, the finally block releases the lock.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new UpdateResult2();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // The response lookup uses 0xc1 against the plain-response list.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xc1))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new UpdateResult2();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The revision echoed in the reply must match the one taken from e.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new UpdateResult2();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The sequence value must be exactly one past the stored counter.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new UpdateResult2();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // This write is the only place the method changes sequenceNumber.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // Releases the monitor if it was taken.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // UpdateResult2.Deserialize reads the decrypted or raw body.
                    return UpdateResult2.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A truncated reply gives an UpdateResult2 marked InvalidResponse.
                    result = new UpdateResult2();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Any other IOException also maps to InvalidResponse.
                    result = new UpdateResult2();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xc2 (194) with a VersionedChunk written by WriteTo and parses the reply as a
    /// ValueTextRecord.
    /// </summary>
    public ValueTextRecord ExchangeCommand194(VersionedChunk e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // Emits C2 00 00 00 ahead of the chunk data.
                bw.Write((uint)0xc2);
                e.WriteTo(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        ValueTextRecord result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // With encryption on, the whole seal, send and verify sequence runs under
                // syncLock.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xc2))
                {
                    // The VersionedChunk revision goes into the seal and must come back in the
                    // reply flags.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // Plain 0xc2 requests are framed with a zeroed four-byte header when
                    // encryption is on.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // No reply means InvalidResponse, with errorSource as the description.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new ValueTextRecord();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // A sealed 0xc2 reply is opened and checked before parsing; a plain-listed one is not.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xc2))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new ValueTextRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // A reply carrying a different revision is refused.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new ValueTextRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // With a stored counter of 41, only a reply carrying 42 is accepted.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new ValueTextRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // After an accepted reply, the counter holds the reply's value, 42 in that
                // example.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // The lock is not held while the ValueTextRecord is parsed.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // ValueTextRecord.Deserialize consumes the body from its first byte.
                    return ValueTextRecord.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // Running out of bytes mid-record returns InvalidResponse.
                    result = new ValueTextRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Other reader I/O errors return InvalidResponse as well.
                    result = new ValueTextRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xc3 (195) with a SelectableRecord written by Serialize and parses the reply as
    /// a LoadResult.
    /// </summary>
    public LoadResult ExchangeCommand195(SelectableRecord e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // C3 00 00 00 comes first, then the SelectableRecord bytes.
                bw.Write((uint)0xc3);
                e.Serialize(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        LoadResult result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // Entered only when encryption is on, and released in the finally block.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xc3))
                {
                    // The seal includes the revision of the SelectableRecord and the current
                    // sequence value.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // The zero prefix adds exactly four bytes to a plain 0xc3 request.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // With the lock held, Transmit waits for the reply before any sequence check can run.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new LoadResult();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // Decryption applies only if 0xc3 is absent from the plain-response list.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xc3))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new LoadResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The revision check compares the reply flags with e.GetRevision() as read now.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new LoadResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // A reply whose sequence value is not the stored value plus one is rejected.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new LoadResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The counter is advanced here, still under the lock.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // The lock is released before parsing.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // LoadResult.Deserialize parses the reply body.
                    return LoadResult.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A body that ends early is reported as InvalidResponse.
                    result = new LoadResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Other IOExceptions are reported the same way; other exception types
                    // propagate.
                    result = new LoadResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xc4 (196) with an OrdinalMessage written by WriteTo and parses the reply as a
    /// StreamResult. The 0xc5 exchange after it takes the same request type.
    /// </summary>
    public StreamResult ExchangeCommand196(OrdinalMessage e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // C4 00 00 00 is the only part of the frame that distinguishes this request from
                // the 0xc5 one.
                bw.Write((uint)0xc4);
                e.WriteTo(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        StreamResult result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // The monitor is entered for the duration of the encrypted exchange.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xc4))
                {
                    // Sealed with the OrdinalMessage revision and the current sequence value.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // A plain 0xc4 request under encryption is placed at offset 4 behind zero
                    // bytes.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // Sends the framed request; a null result is caught just below.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new StreamResult();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // 0xc4 replies are decrypted unless listed as plain responses.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xc4))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new StreamResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The reply must report the OrdinalMessage's revision.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new StreamResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The sequence value must follow the stored one by exactly one.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new StreamResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The advanced counter applies to the next sealed exchange.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // Leaves the monitor if it was entered.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // StreamResult.Deserialize reads the body.
                    return StreamResult.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A truncated body gives a StreamResult marked InvalidResponse.
                    result = new StreamResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Other I/O errors during parsing give the same result.
                    result = new StreamResult();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

    /// <summary>
    /// Sends opcode 0xc5 (197) with an OrdinalMessage written by WriteTo and returns the reply as a
    /// KeyedTextEntry, the same result type as the 0xbf exchange.
    /// </summary>
    public KeyedTextEntry ExchangeCommand197(OrdinalMessage e)
    {

        byte[] request = null;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                // The frame starts C5 00 00 00; 0xc5 is the highest opcode in this set.
                bw.Write((uint)0xc5);
                e.WriteTo(bw);
                bw.Flush();
                bw.Close();
                ms.Flush();
                request = ms.ToArray();
            }

        }

        KeyedTextEntry result = null;


        byte[] data = null;
        bool lockTaken = false;
        try
        {
            if (this.encryptionEnabled)
            {
                // The lock covers sealing, the send and the reply checks.
                Monitor.Enter(this.syncLock, ref lockTaken);
                if (!(from code in (IEnumerable<UInt32>)this.GetPlainRequestCodes() select code).Contains<uint>((uint)0xc5))
                {
                    // The OrdinalMessage revision and the current sequence value are bound into
                    // the seal.
                    request = AesPayloadCodec.EncryptAndSign(request, this.GetSendKey(), this.GetReceiveKey(), e.GetRevision(), this.sequenceNumber);
                }
                else
                {
                    // For a plain 0xc5 request under encryption, four zero bytes precede the
                    // payload.
                    byte[] prefixed = new byte[request.Length + 4];
                    request.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    request = prefixed;
                }
            }

            // If Transmit throws, the exception propagates after the finally releases the lock.
            data = this.Transmit(request, ConnectionOperation.Query);
            if (data == null)
            {
                result = new KeyedTextEntry();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(this.errorSource);
                return result;
            }

            // The plain-response list decides whether a 0xc5 reply is decrypted.
            if (this.encryptionEnabled && !(from code in (IEnumerable<UInt32>)this.GetPlainResponseCodes() select code).Contains<uint>((uint)0xc5))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(data, this.GetSendKey(), this.GetReceiveKey());

                if (block == null)
                {
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // A reply whose flags differ from the message revision is rejected.
                if (block.GetFlags() != e.GetRevision())
                {
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The sequence value must be the stored value plus one, or the reply is rejected.
                if (block.GetLength() != this.sequenceNumber + 1)
                {
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }

                // The counter is updated only after the reply has passed both checks.
                this.sequenceNumber = block.GetLength();

                data = block.GetData();

            }
        }
        finally
        {
            // The lock is released before parsing the KeyedTextEntry.
            if (lockTaken) Monitor.Exit(this.syncLock);
        }

        using (MemoryStream ms = new MemoryStream(data))
        {
            using (BinaryReader br = new BinaryReader(ms))
            {
                try
                {
                    // Parses the reply into a KeyedTextEntry, as the 0xbf exchange does.
                    return KeyedTextEntry.Deserialize(br);
                }
                catch (EndOfStreamException)
                {
                    // A short body is reported as InvalidResponse.
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
                catch (IOException)
                {
                    // Remaining IOExceptions also become InvalidResponse; nothing else is caught.
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(this.errorSource);
                    return result;
                }
            }
        }
    }

}
