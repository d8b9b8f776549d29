/*
 * Sends eleven request kinds, codes 33 through 43, through Transmit and turns each reply into a
 * typed result object. Every method follows the same order. It serializes the code and the message
 * into one byte frame. When encryptionEnabled is set, it takes syncLock and either encrypts and
 * signs the frame with sequenceNumber or prefixes it with four zero bytes, then transmits it. An
 * encrypted reply is decrypted, its flags are compared with message.GetRevision() and its counter
 * is checked against sequenceNumber; only then does the counter advance and the lock get released.
 * Parsing runs outside the lock, and a missing, rejected or truncated reply becomes a result set
 * to ResultCode.InvalidResponse whose description is errorSource.
 */
using ExporterLib;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway {

    /// <summary>
    /// Sends request 33 with a DatedRecord and reads a ReferenceNode. A reply that is missing,
    /// fails verification or cannot be parsed is returned as an InvalidResponse carrying errorSource. No
    /// exception is thrown for those cases.
    /// </summary>
    public ReferenceNode SendRequest33(DatedRecord message) {
        // payload stays null until the frame is built. The frame is the request code as a
        // four-byte unsigned integer followed by whatever message.Serialize writes.
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // BinaryWriter writes a uint as four little-endian bytes, so 33 becomes 21 00 00
                // 00 at the start of the frame, ahead of the message body.
                writer.Write((uint)33);
                message.Serialize(writer);
                writer.Flush();
                // Closing the writer also closes buffer. MemoryStream.ToArray still returns the
                // written bytes after the stream is closed, so the copy on the next lines does not
                // fail.
                writer.Close();
                buffer.Flush();
                // payload is a separate copy of the buffer contents, so it remains valid after
                // both finally blocks dispose the writer and the stream.
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        // This default is never returned. Every path below either assigns a fresh result before
        // returning or lets an exception propagate.
        ReferenceNode response = default(ReferenceNode);
        byte[] reply = null;
        // Monitor.Enter sets lockTaken to true only once the lock is actually held. The finally
        // block relies on that flag rather than on encryptionEnabled.
        bool lockTaken = false;
        try {
            // When encryptionEnabled is false there is no lock, no encryption, no zero prefix and no sequence
            // check. The bare payload goes out and the reply is parsed as received.
            if (encryptionEnabled) {
                // The lock is held from encrypting the request through checking the reply. This
                // keeps the sequenceNumber value used to sign a request paired with the reply that must
                // answer it. Concurrent calls would otherwise sign with the same counter and
                // reject each other's replies.
                Monitor.Enter(syncLock, ref lockTaken);
                // A code listed by GetPlainRequestCodes is sent unencrypted even when encryption
                // is on. It still runs under the lock, because its reply may still be encrypted
                // and checked against sequenceNumber.
                if (!GetPlainRequestCodes().Contains(33u)) {
                    // The request is signed with the current sequenceNumber, which is not changed here. It
                    // only advances once a matching reply has been verified.
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // The new array is four bytes longer than payload; the - 1 + 1 cancels out. A
                    // 12-byte payload, for example, gives a 16-byte array.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    // The whole frame, including the leading request code, is copied from index 4
                    // on. For a 12-byte payload that fills indices 4 through 15 and leaves 0
                    // through 3 for the prefix.
                    payload.CopyTo(padded, 4);
                    // The four prefix bytes are all zero, so the frame starts with 00 00 00 00 and
                    // then the code bytes 21 00 00 00.
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // Transmit runs inside the lock when encryptionEnabled is set, so one call's request/reply round
            // trip is never interleaved with another's.
            reply = Transmit(payload, ConnectionOperation.Request);
            // A null reply returns from inside the try, so the finally block still releases the
            // lock. sequenceNumber stays unchanged, and the next request is signed with the same counter.
            if (reply == null) {
                // The result carries the errorSource value as it stands at this moment. No
                // exception reaches the caller for a missing reply.
                response = new ReferenceNode();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                ReferenceNode result = response;
                return result;
            }
            // The && short-circuits, so GetPlainResponseCodes is only consulted with encryption
            // on. A code in that set is parsed as received, and sequenceNumber does not advance
            // for it even if the request was signed.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(33u)) {
                // A null block is treated as a failed decryption or verification by the check
                // below.
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // Three conditions reject a reply: it fails to decrypt or verify, it carries flags
                // other than those of this request, or its counter is not exactly one past sequenceNumber. If
                // sequenceNumber is 5, only a reply counted 6 is accepted. A replayed or skipped reply is
                // refused, and sequenceNumber is left unchanged.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new ReferenceNode();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    ReferenceNode result = response;
                    return result;
                }
                // sequenceNumber moves to the reply's counter, one past the value the request was signed
                // with. The next request is signed with this new value.
                sequenceNumber = block.GetLength();
                // From here reply holds the decrypted body, so the parser below sees the same
                // format whether or not encryption was used.
                reply = block.GetData();
            }
        }
        finally {
            // lockTaken is false when encryptionEnabled is not set, or when Enter did not complete. In either
            // case Exit must not be called.
            if (lockTaken) {
                // Exceptions thrown by EncryptAndSign, Transmit or DecryptAndVerify are not caught
                // in this method. They propagate after this finally block has released the lock.
                Monitor.Exit(syncLock);
            }
        }
        // Parsing happens after the lock is released. reply is a local array, and sequenceNumber has already
        // been updated, so a slow or failing parse does not block other requests.
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // ReferenceNode.Deserialize reads from the start of the reply body. Any bytes it
                // leaves unread are ignored.
                response = ReferenceNode.Deserialize(reader);
            }
            catch (EndOfStreamException) {
                response = new ReferenceNode();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new ReferenceNode();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        // At this point response is either the parsed ReferenceNode or an InvalidResponse built by
        // one of the catch clauses.
        return response;
    }
    /// <summary>
    /// Sends request 34 with a DocumentRecord and returns a TicketResult. It follows the same
    /// frame, lock, counter and parse steps as SendRequest33, and reports a missing, rejected or
    /// unparsable reply as an InvalidResponse carrying errorSource rather than throwing.
    /// </summary>
    public TicketResult SendRequest34(DocumentRecord message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 34 is written as 22 00 00 00, followed by the body that message.Save
                // writes.
                writer.Write((uint)34);
                message.Save(writer);
                writer.Flush();
                // The writer closes buffer as well; ToArray on the closed MemoryStream still
                // returns the bytes.
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        TicketResult response = default(TicketResult);
        byte[] reply = null;
        // lockTaken stays false when encryptionEnabled is off, so the finally block skips
        // Monitor.Exit.
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // The sign, transmit and verify steps must stay under one lock so sequenceNumber pairs with
                // this request's reply.
                Monitor.Enter(syncLock, ref lockTaken);
                // This branch signs with message.GetRevision() as flags and the current
                // sequenceNumber. The reply check below requires the same flags and a counter one
                // higher.
                if (!GetPlainRequestCodes().Contains(34u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // This plain-code branch prefixes four zero bytes. For example, a 20-byte
                    // frame becomes 24 bytes, with code 34 starting at index 4.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // With encryption on, this call runs while syncLock is held, so one request's round
            // trip cannot interleave with another's.
            reply = Transmit(payload, ConnectionOperation.Request);
            // A null reply leaves sequenceNumber as it was. The return inside the try still runs
            // the finally block that releases the lock.
            if (reply == null) {
                response = new TicketResult();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                TicketResult result = response;
                return result;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(34u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // The reply counter must be exactly sequenceNumber + 1 and its flags must match the request.
                // Otherwise sequenceNumber stays unchanged.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new TicketResult();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    TicketResult result = response;
                    return result;
                }
                // Storing the reply's counter rather than incrementing gives the same value,
                // because the check above accepted only sequenceNumber + 1.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        // Parsing is outside the lock, so a slow TicketResult.Read does not hold up other callers.
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // TicketResult.Read consumes the body that follows; there is no request code in
                // the reply for it to check.
                response = TicketResult.Read(reader);
            }
            catch (EndOfStreamException) {
                response = new TicketResult();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new TicketResult();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 35 with a DeleteRequest and returns a LoginResponse, using the shared
    /// sequence: build the frame, optionally lock and encrypt, transmit, verify and advance
    /// sequenceNumber, then parse outside the lock.
    /// </summary>
    public LoginResponse SendRequest35(DeleteRequest message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 35 goes out as 23 00 00 00, followed by message.WriteTo's bytes.
                writer.Write((uint)35);
                message.WriteTo(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                // The copy is taken after both flushes, so it holds every byte the writer
                // produced.
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        LoginResponse response = default(LoginResponse);
        byte[] reply = null;
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Held until the reply is verified and sequenceNumber advanced, so concurrent calls cannot
                // share a counter value.
                Monitor.Enter(syncLock, ref lockTaken);
                // Only codes missing from GetPlainRequestCodes are encrypted and signed; 35 in
                // that set would take the zero-prefix branch instead.
                if (!GetPlainRequestCodes().Contains(35u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // Four zero bytes go ahead of the frame; a 9-byte frame becomes 13 bytes.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // Transmit is called whether or not encryption is on. Only the lock and the frame
            // shape differ between the two modes.
            reply = Transmit(payload, ConnectionOperation.Request);
            if (reply == null) {
                response = new LoginResponse();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                LoginResponse result = response;
                return result;
            }
            // Without encryption, or for a plain response code, reply goes straight to parsing and
            // sequenceNumber is untouched.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(35u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // A reply that fails verification, carries other flags or is not counted sequenceNumber + 1
                // is rejected without moving sequenceNumber.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new LoginResponse();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    LoginResponse result = response;
                    return result;
                }
                // If sequenceNumber is 11 and the reply's counter is 12, it becomes 12 and the
                // next signed request uses 12.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        // reply is the decrypted body or the raw reply, never null here.
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // LoginResponse.ReadFrom parses the body. A short body raises
                // EndOfStreamException, which the clause below converts.
                response = LoginResponse.ReadFrom(reader);
            }
            catch (EndOfStreamException) {
                response = new LoginResponse();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                // IOException also covers EndOfStreamException, but the earlier clause catches
                // that first; either way the result is the same.
                response = new LoginResponse();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 36 with a PrioritizedRecord2 and returns a RecordSnapshot. Its steps match
    /// SendRequest33's, and it uses the same reply parser as SendRequest39.
    /// </summary>
    public RecordSnapshot SendRequest36(PrioritizedRecord2 message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 36 is written as 24 00 00 00 before message.Write adds the body.
                writer.Write((uint)36);
                message.Write(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        RecordSnapshot response = default(RecordSnapshot);
        byte[] reply = null;
        // lockTaken is set only by Monitor.Enter, so the finally block releases exactly what was
        // acquired.
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Serialises the whole round trip against sequenceNumber.
                Monitor.Enter(syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(36u)) {
                    // The current sequenceNumber is used without change, and it only moves after a
                    // matching reply is verified below.
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // The zero prefix is four bytes long; a 30-byte frame becomes 34 bytes.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // An exception from Transmit propagates to the caller after the finally block releases
            // the lock, and sequenceNumber stays as it was.
            reply = Transmit(payload, ConnectionOperation.Request);
            if (reply == null) {
                response = new RecordSnapshot();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                RecordSnapshot result = response;
                return result;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(36u)) {
                // DecryptAndVerify receives both keys, the same pair used to sign the request.
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // sequenceNumber only advances past this check, and only by exactly one.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new RecordSnapshot();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    RecordSnapshot result = response;
                    return result;
                }
                // The counter advances only after the flags and counter checks pass, so a rejected
                // reply never shifts later requests out of step.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        // Parsing happens after the lock is released.
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // RecordSnapshot.ReadFrom reads the decrypted or raw body from its first byte.
                response = RecordSnapshot.ReadFrom(reader);
            }
            catch (EndOfStreamException) {
                response = new RecordSnapshot();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new RecordSnapshot();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 37 with a TableSnapshotRecord and returns a ScalarEntry, using the same
    /// framing, locking, counter checks and InvalidResponse handling as the other request methods.
    /// </summary>
    public ScalarEntry SendRequest37(TableSnapshotRecord message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 37 becomes 25 00 00 00 at the head of the frame.
                writer.Write((uint)37);
                message.WriteTo(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        // This initial value is overwritten on every path that returns normally.
        ScalarEntry response = default(ScalarEntry);
        byte[] reply = null;
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Serialises the whole round trip against sequenceNumber.
                Monitor.Enter(syncLock, ref lockTaken);
                // A signed request carries message.GetRevision() as its flags, and the reply must
                // echo the same value to be accepted.
                if (!GetPlainRequestCodes().Contains(37u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // With code 37 in the plain set, the frame is sent with four zero bytes in
                    // front; a 16-byte frame becomes 20 bytes.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            reply = Transmit(payload, ConnectionOperation.Request);
            // A missing reply gives an InvalidResponse result; there is no retry here, and the
            // counter is unchanged.
            if (reply == null) {
                response = new ScalarEntry();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                ScalarEntry result = response;
                return result;
            }
            // Decryption and the counter check apply only when encryption is on and 37 is not in
            // GetPlainResponseCodes.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(37u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // sequenceNumber only advances past this check, and only by exactly one.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new ScalarEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    ScalarEntry result = response;
                    return result;
                }
                // From here on the next signed request uses this counter value.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // ScalarEntry.Load reads the body; only EndOfStreamException and IOException are
                // turned into InvalidResponse.
                response = ScalarEntry.Load(reader);
            }
            catch (EndOfStreamException) {
                response = new ScalarEntry();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new ScalarEntry();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 38 with a PrioritizedRecord and returns a DataModel, following the shared
    /// round trip: serialize, sign or zero-prefix under syncLock, transmit, verify and advance
    /// sequenceNumber, then parse.
    /// </summary>
    public DataModel SendRequest38(PrioritizedRecord message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 38 is written as 26 00 00 00, followed by message.Serialize's bytes.
                writer.Write((uint)38);
                message.Serialize(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        DataModel response = default(DataModel);
        byte[] reply = null;
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Serialises the whole round trip against sequenceNumber.
                Monitor.Enter(syncLock, ref lockTaken);
                // Encryption wraps the whole frame, including the code bytes written above.
                if (!GetPlainRequestCodes().Contains(38u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // The zero-prefix frame is the original frame shifted by four bytes; a 10-byte
                    // frame becomes 14.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // The lock, when held, spans this call so that the reply read back belongs to this
            // request's counter.
            reply = Transmit(payload, ConnectionOperation.Request);
            if (reply == null) {
                response = new DataModel();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                DataModel result = response;
                return result;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(38u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // sequenceNumber only advances past this check, and only by exactly one.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new DataModel();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    DataModel result = response;
                    return result;
                }
                // The counter moves by exactly one per accepted encrypted reply.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        // The lock is already released before parsing begins.
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // DataModel.Load failures other than EndOfStreamException and IOException are not
                // caught here.
                response = DataModel.Load(reader);
            }
            catch (EndOfStreamException) {
                response = new DataModel();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new DataModel();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 39 with a FlaggedPayload and returns a RecordSnapshot, parsed the same way as
    /// SendRequest36's reply. The lock, signing and counter rules are those of SendRequest33.
    /// </summary>
    public RecordSnapshot SendRequest39(FlaggedPayload message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 39 goes out as 27 00 00 00, followed by message.Write's output.
                writer.Write((uint)39);
                message.Write(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        RecordSnapshot response = default(RecordSnapshot);
        byte[] reply = null;
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Serialises the whole round trip against sequenceNumber.
                Monitor.Enter(syncLock, ref lockTaken);
                // Codes not listed by GetPlainRequestCodes are encrypted and signed with
                // sequenceNumber.
                if (!GetPlainRequestCodes().Contains(39u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // The plain path adds four zero bytes; a 25-byte frame becomes 29 bytes.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // Transmit gets either the signed frame, the zero-prefixed frame or, without
            // encryption, the bare frame.
            reply = Transmit(payload, ConnectionOperation.Request);
            if (reply == null) {
                response = new RecordSnapshot();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                RecordSnapshot result = response;
                return result;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(39u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // sequenceNumber only advances past this check, and only by exactly one.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new RecordSnapshot();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    RecordSnapshot result = response;
                    return result;
                }
                // sequenceNumber is written while syncLock is still held, so the next caller sees
                // the updated value.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // This uses the same parser as SendRequest36.
                response = RecordSnapshot.ReadFrom(reader);
            }
            catch (EndOfStreamException) {
                response = new RecordSnapshot();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new RecordSnapshot();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 40 with a PlainDataRecord and returns a ListResponse. It uses the same round
    /// trip and failure handling as the other request methods.
    /// </summary>
    public ListResponse SendRequest40(PlainDataRecord message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 40 is written as 28 00 00 00, and message.WriteFields appends the body.
                writer.Write((uint)40);
                message.WriteFields(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        ListResponse response = default(ListResponse);
        byte[] reply = null;
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Serialises the whole round trip against sequenceNumber.
                Monitor.Enter(syncLock, ref lockTaken);
                // Whether this frame is encrypted depends on GetPlainRequestCodes. Whether the
                // reply is decrypted depends separately on GetPlainResponseCodes.
                if (!GetPlainRequestCodes().Contains(40u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // The zero prefix makes the frame four bytes longer; an 8-byte frame becomes
                    // 12.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // Without encryption there is no lock, so concurrent calls may reach this point
            // together.
            reply = Transmit(payload, ConnectionOperation.Request);
            if (reply == null) {
                response = new ListResponse();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                ListResponse result = response;
                return result;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(40u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // sequenceNumber only advances past this check, and only by exactly one.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new ListResponse();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    ListResponse result = response;
                    return result;
                }
                // The new counter is in place before the lock is released in the finally block.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // ListResponse.ReadFrom consumes the body, and a short body becomes
                // InvalidResponse.
                response = ListResponse.ReadFrom(reader);
            }
            catch (EndOfStreamException) {
                response = new ListResponse();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new ListResponse();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 41 with a CounterRecord and returns a CheckOutResult, with the same framing,
    /// signing, counter and parsing rules as SendRequest33.
    /// </summary>
    public CheckOutResult SendRequest41(CounterRecord message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 41 is written as 29 00 00 00 before message.Serialize's body.
                writer.Write((uint)41);
                message.Serialize(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        CheckOutResult response = default(CheckOutResult);
        byte[] reply = null;
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Serialises the whole round trip against sequenceNumber.
                Monitor.Enter(syncLock, ref lockTaken);
                // The signing step reads sequenceNumber under the lock, so no other call can sign
                // with the same value in the meantime.
                if (!GetPlainRequestCodes().Contains(41u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // In the plain branch the frame gets four leading zero bytes; a 40-byte frame
                    // becomes 44.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            reply = Transmit(payload, ConnectionOperation.Request);
            // When Transmit yields nothing, the caller gets InvalidResponse with errorSource and
            // no exception.
            if (reply == null) {
                response = new CheckOutResult();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                CheckOutResult result = response;
                return result;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(41u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // sequenceNumber only advances past this check, and only by exactly one.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new CheckOutResult();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    CheckOutResult result = response;
                    return result;
                }
                // For example, 7 becomes 8 here, and the next signed request carries 8.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // CheckOutResult.Deserialize reads the body; only truncation and other I/O errors
                // are converted below.
                response = CheckOutResult.Deserialize(reader);
            }
            catch (EndOfStreamException) {
                response = new CheckOutResult();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new CheckOutResult();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 42 with a CatalogItemData and returns a TaggedPayload, using the shared
    /// serialize, lock, transmit, verify and parse sequence.
    /// </summary>
    public TaggedPayload SendRequest42(CatalogItemData message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 42 is written as 2A 00 00 00, followed by message.WriteTo's output.
                writer.Write((uint)42);
                message.WriteTo(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        TaggedPayload response = default(TaggedPayload);
        byte[] reply = null;
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Serialises the whole round trip against sequenceNumber.
                Monitor.Enter(syncLock, ref lockTaken);
                // The signing call takes the send and receive keys, the revision flags and the
                // unchanged sequenceNumber.
                if (!GetPlainRequestCodes().Contains(42u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // In the plain branch, a 6-byte frame becomes 10 bytes with zero bytes 0
                    // through 3.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // The reply is read while the lock is still held, so the verification below matches
            // this request's counter.
            reply = Transmit(payload, ConnectionOperation.Request);
            if (reply == null) {
                response = new TaggedPayload();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                TaggedPayload result = response;
                return result;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(42u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // sequenceNumber only advances past this check, and only by exactly one.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new TaggedPayload();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    TaggedPayload result = response;
                    return result;
                }
                // This assignment and the check above happen together under syncLock, so no other
                // call can see the counter between them.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // TaggedPayload.ReadFrom parses the body; a short or unreadable body becomes
                // InvalidResponse.
                response = TaggedPayload.ReadFrom(reader);
            }
            catch (EndOfStreamException) {
                response = new TaggedPayload();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new TaggedPayload();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        return response;
    }
    /// <summary>
    /// Sends request 43 with a PageDocument and returns a LinkRecord. It follows the same steps as
    /// SendRequest33, reporting missing, rejected or unparsable replies as InvalidResponse with
    /// errorSource.
    /// </summary>
    public LinkRecord SendRequest43(PageDocument message) {
        byte[] payload = null;
        MemoryStream buffer = new MemoryStream();
        try {
            BinaryWriter writer = new BinaryWriter(buffer);
            try {
                // Code 43 is written as 2B 00 00 00, and message.WriteTo appends the body.
                writer.Write((uint)43);
                message.WriteTo(writer);
                writer.Flush();
                writer.Close();
                buffer.Flush();
                payload = buffer.ToArray();
            }
            finally {
                ((IDisposable)writer).Dispose();
            }
        }
        finally {
            ((IDisposable)buffer).Dispose();
        }
        LinkRecord response = default(LinkRecord);
        byte[] reply = null;
        bool lockTaken = false;
        try {
            if (encryptionEnabled) {
                // Serialises the whole round trip against sequenceNumber.
                Monitor.Enter(syncLock, ref lockTaken);
                // Signing uses sequenceNumber as it stands; the counter moves only after a
                // verified reply.
                if (!GetPlainRequestCodes().Contains(43u)) {
                    payload = AesPayloadCodec.EncryptAndSign(payload, GetSendKey(), GetReceiveKey(), message.GetRevision(), sequenceNumber);
                } else {
                    // In the plain branch, a 14-byte frame becomes 18 bytes with four zero bytes
                    // in front.
                    byte[] padded = new byte[payload.Length + 4 - 1 + 1];
                    payload.CopyTo(padded, 4);
                    padded[0] = 0;
                    padded[1] = 0;
                    padded[2] = 0;
                    padded[3] = 0;
                    payload = padded;
                }
            }
            // Exceptions from Transmit are not caught here; they propagate after the lock is
            // released.
            reply = Transmit(payload, ConnectionOperation.Request);
            if (reply == null) {
                response = new LinkRecord();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                LinkRecord result = response;
                return result;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(43u)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(reply, GetSendKey(), GetReceiveKey());
                // sequenceNumber only advances past this check, and only by exactly one.
                if (block == null || block.GetFlags() != message.GetRevision() || block.GetLength() != sequenceNumber + 1) {
                    response = new LinkRecord();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    LinkRecord result = response;
                    return result;
                }
                // The reply's counter becomes the value used to sign the next request.
                sequenceNumber = block.GetLength();
                reply = block.GetData();
            }
        }
        finally {
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
        MemoryStream replyStream = new MemoryStream(reply);
        try {
            BinaryReader reader = new BinaryReader(replyStream);
            try {
                // LinkRecord.ReadFrom parses the body outside the lock.
                response = LinkRecord.ReadFrom(reader);
            }
            catch (EndOfStreamException) {
                response = new LinkRecord();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
            catch (IOException) {
                response = new LinkRecord();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
            }
        }
        finally {
            ((IDisposable)replyStream).Dispose();
        }
        // The caller receives either the parsed LinkRecord or an InvalidResponse produced by a
        // catch clause.
        return response;
    }
}
