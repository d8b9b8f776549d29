/*
 * Sends numbered requests, codes 176 through 186, to a remote peer and turns each reply into a
 * typed result object. Every method follows the same path: it writes the unsigned code and the
 * request body with a BinaryWriter, then either encrypts and signs the frame or prefixes it with
 * four zero bytes while holding syncLock, hands it to Transmit, verifies and decrypts the reply,
 * and parses it with the result type's reader. The methods share encryptionEnabled, syncLock,
 * sequenceNumber and errorSource with the rest of the class, and sequenceNumber moves forward by
 * one on each verified encrypted reply. A missing, rejected or unreadable reply comes back as a
 * new result marked ResultCode.InvalidResponse with errorSource as its description, not as an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{
    /// <summary>
    /// Sends request code 176 with a DestroyRequest body and returns the parsed AttachmentRecord.
    /// If nothing comes back, the reply fails verification, or it cannot be read, it returns a new
    /// AttachmentRecord marked InvalidResponse instead.
    /// </summary>
    public AttachmentRecord ExchangeStatus176(DestroyRequest e)
    {
        byte[] bytes = null;
        // BinaryWriter writes the uint code as four little-endian bytes ahead of the body, so a
        // 10-byte body gives a 14-byte frame with the code in bytes 0 to 3.
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(176u);
                e.Serialize(writer);
                writer.Flush();
                // Closing the writer also closes the MemoryStream, but ToArray still returns a
                // closed MemoryStream's contents, so the frame is captured correctly before the
                // usings dispose both objects.
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        AttachmentRecord ret = null;
        byte[] response = null;
        // Monitor.Enter sets this flag only once the lock is actually held, and the finally block
        // releases the lock only in that case.
        bool lokTaken = false;
        try {
            // The lock is taken only when encryption is on. It is then held across encryption,
            // Transmit and reply verification, so sequenceNumber is read, checked and advanced by
            // one exchange at a time.
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                // Codes in the plain request set skip encryption but still get a four-byte zero
                // prefix. The encrypted path seals the frame with the request's revision and the
                // current sequenceNumber.
                if (!GetPlainRequestCodes().Contains(176u)) {
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    // Worked example: a 14-byte frame becomes 18 bytes, with bytes 0 to 3 zero and
                    // the code moved to bytes 4 to 7. A new byte array already starts zeroed, so
                    // the four assignments below only make the prefix explicit.
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            // Every method here passes ConnectionOperation.PingOperation to Transmit, whatever its
            // request code. When encryption is off, the frame goes out with neither envelope nor
            // zero prefix.
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            // A null reply is reported at once. The description is errorSource as it stands after
            // Transmit returns, and the lock, if held, is released by the finally block.
            if (response == null) {
                ret = new AttachmentRecord();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            // When encryption is on, a reply whose code is in the plain response set is parsed
            // exactly as received. It gets no verification and leaves sequenceNumber unchanged.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(176u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // The reply is accepted only if it decrypts and verifies, its flags echo the
                // request's revision, and its length field carries the next sequence value. For
                // example, with sequenceNumber at 7 the reply must report 8.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new AttachmentRecord();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                // Adopting the reply's value keeps the counter in step: in the example above, the
                // next encrypted request is sealed with 8 and must get 9 back.
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        // Parsing runs after the lock has been released, because from here on only the local
        // response buffer is touched.
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    ret = AttachmentRecord.ReadFrom(reader);
                }
                catch (EndOfStreamException) {
                    ret = new AttachmentRecord();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new AttachmentRecord();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 177 makes the same exchange with a FlaggedAmountRecord body, written through WriteTo,
    /// and parses the reply as a TableSchema2.
    /// </summary>
    public TableSchema2 ExchangeDevice177(FlaggedAmountRecord e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(177u);
                // The body follows the four-byte code directly in the same stream, so the code
                // always occupies the first four bytes of the unencrypted frame.
                e.WriteTo(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        TableSchema2 ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                // The lock and the later sequenceNumber update happen only on the encrypted path.
                // With encryption off, the exchange runs without syncLock.
                Monitor.Enter(syncLock, ref lokTaken);
                if (!GetPlainRequestCodes().Contains(177u)) {
                    // The envelope takes e.GetRevision(), and the reply's flags are compared with
                    // that same call, so one request object supplies both sides of the revision
                    // check.
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            // Transmit gets the frame in whichever form the branch above produced: sealed,
            // zero-prefixed, or raw when encryption is off.
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new TableSchema2();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(177u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // Any of the three failures gives the same result, so a caller cannot tell a
                // failed decryption from a revision or sequence mismatch.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new TableSchema2();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                // sequenceNumber changes only after every check passes, so a rejected reply leaves
                // it at its old value for the next exchange.
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // TableSchema2.Deserialize reads from the start of the decrypted or plain
                    // buffer. A read that runs past its end yields the InvalidResponse result
                    // below, not a partly filled object.
                    ret = TableSchema2.Deserialize(reader);
                }
                catch (EndOfStreamException) {
                    ret = new TableSchema2();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new TableSchema2();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 178 sends a ChannelRequest and parses a ConfigResponse2. Code 179 below takes the same
    /// request type but returns a different result.
    /// </summary>
    public ConfigResponse2 ExchangeChannel178(ChannelRequest e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                // The code is written as an unsigned literal, so it takes exactly four bytes, and
                // the same constant reappears in both plain-set lookups below.
                writer.Write(178u);
                e.Serialize(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        ConfigResponse2 ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                // Each method checks the plain request set on every call, so whether code 178 is
                // sealed depends on that set at the moment of sending.
                if (!GetPlainRequestCodes().Contains(178u)) {
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    // Plain-request prefix example: a frame of 4 code bytes plus 6 body bytes
                    // becomes a 14-byte array, with four zeros followed by the original 10 bytes.
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new ConfigResponse2();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(178u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // Because the check requires exactly sequenceNumber + 1, a reply carrying the
                // current value, an older one, or one that skips ahead is rejected.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new ConfigResponse2();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                // Assigning sequenceNumber from the reply, rather than incrementing it, gives the
                // same result here, since the check above guarantees the two are equal.
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // Only EndOfStreamException and IOException from ConfigResponse2.Deserialize
                    // are turned into an InvalidResponse result.
                    ret = ConfigResponse2.Deserialize(reader);
                }
                catch (EndOfStreamException) {
                    ret = new ConfigResponse2();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new ConfigResponse2();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 179 sends the same ChannelRequest type as 178 but returns a KeyedTextEntry. Code 185
    /// also returns KeyedTextEntry, built from a BinaryRecord2 request.
    /// </summary>
    public KeyedTextEntry ExchangeConfig179(ChannelRequest e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(179u);
                e.Serialize(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        KeyedTextEntry ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                // The request and response plain sets are consulted separately, so code 179 may be
                // sent sealed and answered plain, or the reverse.
                if (!GetPlainRequestCodes().Contains(179u)) {
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            // Transmit is called while the lock is held when encryption is on, so a slow reply
            // keeps other encrypted exchanges in this class waiting.
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new KeyedTextEntry();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(179u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // GetFlags and GetLength are read from the decrypted block only after the null
                // test, which short-circuits first.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new KeyedTextEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // KeyedTextEntry.Deserialize is the same reader that code 185 uses, so both
                    // codes share one reply layout.
                    ret = KeyedTextEntry.Deserialize(reader);
                }
                catch (EndOfStreamException) {
                    ret = new KeyedTextEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new KeyedTextEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 180 serializes an AlertData body and parses the reply as a ReferenceDefinition.
    /// </summary>
    public ReferenceDefinition ExchangeAlert180(AlertData e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(180u);
                e.Serialize(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        ReferenceDefinition ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                if (!GetPlainRequestCodes().Contains(180u)) {
                    // Sealing uses both keys returned by GetSendKey and GetReceiveKey, and
                    // verification below takes the same pair in the same order.
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            // A null response here returns before any decryption, so sequenceNumber is untouched.
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new ReferenceDefinition();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(180u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // A reply that verifies but belongs to a request with a different revision fails
                // the flags test, even when its sequence value is correct.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new ReferenceDefinition();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // ReferenceDefinition.Deserialize sees only the payload returned by GetData,
                    // never the envelope fields already checked above.
                    ret = ReferenceDefinition.Deserialize(reader);
                }
                catch (EndOfStreamException) {
                    ret = new ReferenceDefinition();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new ReferenceDefinition();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 181 sends a ScheduledRecordPacket and reads back a RecordPacket, following the same
    /// steps as the other codes.
    /// </summary>
    public RecordPacket ExchangePower181(ScheduledRecordPacket e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(181u);
                e.Serialize(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        RecordPacket ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                // When encryption is off, this whole block is skipped, and the request revision
                // and sequenceNumber are not used at all.
                if (!GetPlainRequestCodes().Contains(181u)) {
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new RecordPacket();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            // A reply exempt from decryption is read as raw bytes from Transmit, so its layout
            // must match RecordPacket directly.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(181u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new RecordPacket();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                // From this point the payload replaces the envelope in response, and the parsing
                // below never sees the sequence or flags fields.
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // Each exception path builds a fresh RecordPacket, so nothing from a partly
                    // read reply leaks into the returned object.
                    ret = RecordPacket.Deserialize(reader);
                }
                catch (EndOfStreamException) {
                    ret = new RecordPacket();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new RecordPacket();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 182 writes its IndexedBlob2 body through WriteIndexedBlob and reads an OwnerRecord
    /// through ReadFrom. Only the serializer calls differ from the other methods.
    /// </summary>
    public OwnerRecord ExchangeNetwork182(IndexedBlob2 e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(182u);
                e.WriteIndexedBlob(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        OwnerRecord ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                if (!GetPlainRequestCodes().Contains(182u)) {
                    // The revision sealed here comes from the IndexedBlob2 request, and the
                    // reply's flags must match it.
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new OwnerRecord();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(182u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // A zero or stale length in the reply fails the sequence test unless
                // sequenceNumber is one below it.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new OwnerRecord();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // OwnerRecord.ReadFrom consumes the reply from offset zero. Trailing bytes it
                    // does not read are ignored, because nothing checks for them.
                    ret = OwnerRecord.ReadFrom(reader);
                }
                catch (EndOfStreamException) {
                    ret = new OwnerRecord();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new OwnerRecord();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 183 sends a PriorityMessage written with WriteTo and parses a DiagnosticReply.
    /// </summary>
    public DiagnosticReply ExchangeDiagnostic183(PriorityMessage e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(183u);
                e.WriteTo(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        DiagnosticReply ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                // Sealing passes sequenceNumber as it stands before the reply arrives, and the
                // reply is expected to carry that value plus one.
                if (!GetPlainRequestCodes().Contains(183u)) {
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new DiagnosticReply();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(183u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // Failing this check returns early inside the try block, and the finally block
                // still releases syncLock.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new DiagnosticReply();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // Unlike the early returns above, a result built here comes after the lock has
                    // already been released.
                    ret = DiagnosticReply.Deserialize(reader);
                }
                catch (EndOfStreamException) {
                    ret = new DiagnosticReply();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new DiagnosticReply();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 184 sends a BinaryRecord2 body and parses the reply with ValueRecord3.Read. Code 185
    /// sends the same request type.
    /// </summary>
    public ValueRecord3 ExchangeConfig184(BinaryRecord2 e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(184u);
                e.Serialize(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        ValueRecord3 ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                // Code 184 is looked up in the plain request set. A match only means the frame
                // gets a zero prefix instead of a sealed envelope.
                if (!GetPlainRequestCodes().Contains(184u)) {
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            // The frame sent here is the sealed envelope, the zero-prefixed copy, or the raw
            // frame, depending on encryptionEnabled and the plain set.
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new ValueRecord3();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(184u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // With sequenceNumber at 0 before this exchange, the reply must report 1, and
                // afterwards sequenceNumber is 1.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new ValueRecord3();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // ValueRecord3.Read is the only reader call in this file named Read. Its
                    // exceptions are handled like those of the other readers.
                    ret = ValueRecord3.Read(reader);
                }
                catch (EndOfStreamException) {
                    ret = new ValueRecord3();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new ValueRecord3();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 185 takes the same BinaryRecord2 request as 184, but its reply is read as a
    /// KeyedTextEntry, like code 179.
    /// </summary>
    public KeyedTextEntry ExchangeConfigReply185(BinaryRecord2 e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(185u);
                e.Serialize(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        KeyedTextEntry ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                // Codes 184 and 185 look up different entries in the plain sets, so the same
                // request type can be sealed under one code and sent plain under the other.
                if (!GetPlainRequestCodes().Contains(185u)) {
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new KeyedTextEntry();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(185u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // The revision compared here is the BinaryRecord2's own, so identical request
                // objects sent under 184 and 185 expect the same flags.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new KeyedTextEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // The same KeyedTextEntry reader as code 179 is used, and its failures map to
                    // InvalidResponse here as well.
                    ret = KeyedTextEntry.Deserialize(reader);
                }
                catch (EndOfStreamException) {
                    ret = new KeyedTextEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new KeyedTextEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Code 186 writes an OptionalRecord with Save and parses a BindingEntry, completing the run of
    /// codes from 176 to 186.
    /// </summary>
    public BindingEntry ExchangeBinding186(OptionalRecord e)
    {
        byte[] bytes = null;
        using (MemoryStream memory = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(memory)) {
                writer.Write(186u);
                e.Save(writer);
                writer.Flush();
                writer.Close();
                memory.Flush();
                bytes = memory.ToArray();
            }
        }
        BindingEntry ret = null;
        byte[] response = null;
        bool lokTaken = false;
        try {
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lokTaken);
                // As in every method here, only the four code bytes and the Save output make up
                // the plain frame before any prefix or sealing.
                if (!GetPlainRequestCodes().Contains(186u)) {
                    bytes = AesPayloadCodec.EncryptAndSign(bytes, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else {
                    byte[] tmpbytes = new byte[bytes.Length + 4];
                    bytes.CopyTo(tmpbytes, 4);
                    tmpbytes[0] = 0;
                    tmpbytes[1] = 0;
                    tmpbytes[2] = 0;
                    tmpbytes[3] = 0;
                    bytes = tmpbytes;
                }
            }
            response = Transmit(bytes, ConnectionOperation.PingOperation);
            if (response == null) {
                ret = new BindingEntry();
                ret.SetMode(ResultCode.InvalidResponse);
                ret.SetDescription(errorSource);
                return ret;
            }
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(186u)) {
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());
                // Passing this check is what allows sequenceNumber to advance. A failed check
                // leaves it for the next call to try again from the same value.
                if (decrypted == null || decrypted.GetFlags() != e.GetRevision() || decrypted.GetLength() != sequenceNumber + 1) {
                    ret = new BindingEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                    return ret;
                }
                sequenceNumber = decrypted.GetLength();
                response = decrypted.GetData();
            }
        }
        finally {
            if (lokTaken) {
                Monitor.Exit(syncLock);
            }
        }
        using (MemoryStream memory = new MemoryStream(response)) {
            using (BinaryReader reader = new BinaryReader(memory)) {
                try {
                    // BindingEntry.Deserialize reads the verified payload, or the raw reply when
                    // code 186 is in the plain response set or encryption is off.
                    ret = BindingEntry.Deserialize(reader);
                }
                catch (EndOfStreamException) {
                    ret = new BindingEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
                catch (IOException) {
                    ret = new BindingEntry();
                    ret.SetMode(ResultCode.InvalidResponse);
                    ret.SetDescription(errorSource);
                }
            }
        }
        return ret;
    }

}
