/*
 * Eleven request methods, one for each code from 22 through 32, turn a message into a binary
 * packet, send it through Transmit and parse the reply into a typed result. Each packet starts
 * with the request code as a little-endian uint, followed by the message's own serialization. When
 * encryptionEnabled is set, the packet is either encrypted and signed with the send and receive
 * keys, the message revision and the current sequenceNumber, or, for codes in
 * GetPlainRequestCodes, given four leading zero bytes. The encryption step, Transmit and the reply
 * check run under syncLock, which is taken only while encryption is enabled. A decrypted reply
 * must carry the request's revision in its flags and sequenceNumber + 1 as its length; on success
 * sequenceNumber moves to that value, so each accepted reply advances the shared counter by one.
 * No reply, a rejected reply or a reply too short to parse each produce a new result object with
 * mode InvalidResponse and errorSource as its description.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{
    /// <summary>
    /// Sends code 22 with a RawDataRecord written by its WriteTo and returns the reply parsed by
    /// ScheduleState.ReadSchedule. If sending, checking or parsing fails, it returns a
    /// ScheduleState marked InvalidResponse instead.
    /// </summary>
    public ScheduleState SendRequest22(RawDataRecord msg)
    {
        // Holds the serialized request; when encryption is on it is replaced by the encrypted or
        // zero-prefixed form before Transmit sees it.
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // BinaryWriter writes a uint as four little-endian bytes, so the packet begins
                // 0x16 0x00 0x00 0x00 for code 22, and the record's bytes follow directly after.
                writer.Write(22u);
                msg.WriteTo(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                // MemoryStream.ToArray still returns the contents after writer.Close has closed
                // ms, so this copy holds the whole packet. The Flush calls above ensure nothing is
                // left buffered in the writer.
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        ScheduleState responseMsg = null;
        Byte[] responseBuffer = null;
        // Tells the finally block whether syncLock was actually acquired; with encryption off it
        // stays false and nothing is released.
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                // The ref overload of Monitor.Enter sets lockTaken only once the lock is held, so
                // finally never exits a lock this call does not own. The lock spans encryption,
                // Transmit and the reply check, so sequenceNumber is read and advanced by one
                // exchange at a time.
                Monitor.Enter(syncLock, ref lockTaken);
                // Codes returned by GetPlainRequestCodes go out unencrypted; any other code is
                // encrypted and signed.
                if (!GetPlainRequestCodes().Contains(22u))
                {
                    // The current sequenceNumber and the message revision are bound into the
                    // packet here. The reply is later required to echo the revision and to carry
                    // sequenceNumber + 1.
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    // An unencrypted packet still gets a four-byte header, all zero here. For
                    // example, a 12-byte packet becomes 16 bytes, with the original bytes at
                    // offsets 4 to 15.
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            // The same ConnectionOperation.Request is used whether the packet was encrypted,
            // zero-prefixed or left as built. A null result is treated as a failed exchange.
            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                // With no reply, the result carries InvalidResponse and the shared errorSource
                // text. The return inside try still runs finally, so the lock is released.
                responseMsg = new ScheduleState();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            // The response list is consulted separately from the request list, so a code may be
            // sent encrypted and answered in plain form, or the other way round.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(22u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // The reply is refused when decryption or verification yields null, when its flags
                // differ from the request's revision, or when its length is not exactly one past
                // the counter. Example: with sequenceNumber 7, only a reply carrying 8 passes, and
                // one carrying 7 or 9 is rejected.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new ScheduleState();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // Accepting the reply moves the counter to the value it carried, so in the example
                // above the next request is signed with 8.
                sequenceNumber = decrypted.GetLength();
                // From here on responseBuffer holds the decrypted payload, and that payload is
                // what gets parsed below.
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            // The lock is released before parsing, so a slow or failing parse does not hold up
            // other exchanges.
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        // Parsing runs outside the lock, on either the raw reply or the decrypted payload.
        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // Any exception other than the two caught below passes straight to the caller.
                    responseMsg = ScheduleState.ReadSchedule(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    // A reply shorter than ReadSchedule expects ends up here and becomes an
                    // InvalidResponse result instead of an exception.
                    responseMsg = new ScheduleState();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    // Other IOException read errors get the same result. The EndOfStreamException
                    // clause must stay above this one, because C# rejects a catch for a derived
                    // type placed after a catch for its base.
                    responseMsg = new ScheduleState();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        // Holds either the parsed reply or the InvalidResponse result built in a catch block.
        return responseMsg;
    }

    /// <summary>
    /// Sends code 23 with a PayloadRecord5 written by SerializePayload and parses the reply with
    /// SerializedModel.Read. Apart from these types and the code, its steps match SendRequest22.
    /// </summary>
    public SerializedModel SendRequest23(PayloadRecord5 msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // The same literal 23u is also checked against GetPlainRequestCodes and
                // GetPlainResponseCodes below, so all three must change together.
                writer.Write(23u);
                msg.SerializePayload(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        SerializedModel responseMsg = null;
        Byte[] responseBuffer = null;
        // Stays false when encryption is off, so the finally block then skips Monitor.Exit.
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                // Without encryption no lock is taken, and Transmit and the parse run with
                // sequenceNumber neither read nor changed.
                Monitor.Enter(syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(23u))
                {
                    // msg.GetRevision() is the value that the reply's flags must match in the
                    // check further down.
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            // A null buffer here ends the call before any decryption or parsing is attempted.
            if (responseBuffer == null)
            {
                responseMsg = new SerializedModel();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            // When encryption is off, the raw reply skips the revision and sequence checks
            // entirely.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(23u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // Example: if sequenceNumber is 0 when this request goes out, only a reply
                // carrying 1 is accepted, and afterwards sequenceNumber is 1.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new SerializedModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // The counter is updated only after every check has passed, so a rejected reply
                // leaves it unchanged.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // SerializedModel.Read consumes the payload from its first byte; no code or
                    // header is stripped before it.
                    responseMsg = SerializedModel.Read(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new SerializedModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new SerializedModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        // Holds the parsed model, or the InvalidResponse result built in a catch block.
        return responseMsg;
    }

    /// <summary>
    /// Sends code 24 for an IndexedRecord4 and returns a DataModel loaded from the reply. Codes 26
    /// and 29 also return DataModel through the same DataModel.Load.
    /// </summary>
    public DataModel SendRequest24(IndexedRecord4 msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // This write puts the code as the packet's first four bytes; msg.Serialize appends
                // the record after it.
                writer.Write(24u);
                msg.Serialize(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        DataModel responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                // All eleven methods here share syncLock and sequenceNumber, so with encryption on
                // this call waits for any other exchange in progress.
                Monitor.Enter(syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(24u))
                {
                    // The send and receive keys are passed together, the same pair later used for
                    // DecryptAndVerify.
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    // Example: a 9-byte packet becomes a 13-byte array; CopyTo at offset 4 leaves
                    // bytes 0 to 3 for the zero header.
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            // Transmit gets the final bytes, whichever of the three forms applies.
            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                responseMsg = new DataModel();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains(24u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // One null or mismatch check covers every way the reply can fail here; each
                // failure gives the same InvalidResponse result.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                sequenceNumber = decrypted.GetLength();
                // Replaces the encrypted bytes with the verified plaintext before the lock is
                // dropped.
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                // Runs on every exit from the try, including the early returns, so the lock is
                // never left held.
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // DataModel.Load reads the whole reply; a truncated buffer raises
                    // EndOfStreamException, which is handled below.
                    responseMsg = DataModel.Load(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        return responseMsg;
    }

    /// <summary>
    /// Sends code 25 for a SchemaDefinition3 serialized with WriteTo and returns a
    /// FlaggedTextRecord from its Load. On failure it returns a FlaggedTextRecord set to
    /// InvalidResponse.
    /// </summary>
    public FlaggedTextRecord SendRequest25(SchemaDefinition3 msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Code 25 goes out as bytes 0x19 0x00 0x00 0x00, ahead of the definition's own
                // fields.
                writer.Write(25u);
                msg.WriteTo(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        FlaggedTextRecord responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);
                // A code listed as plain takes the zero-prefix branch, and the revision and
                // sequence values are then not written into the packet.
                if (!GetPlainRequestCodes().Contains(25u))
                {
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                // Every failure path builds a new object, so a failed call here still returns a
                // non-null FlaggedTextRecord.
                responseMsg = new FlaggedTextRecord();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains(25u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // The flags are compared with the revision of this request's msg, so a reply tied
                // to a different revision is refused even when its sequence fits.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new FlaggedTextRecord();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // The new counter value comes from the reply itself, which the check above has
                // just pinned to the old value plus one.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // Parse failures other than EndOfStreamException and IOException are not
                    // caught here.
                    responseMsg = FlaggedTextRecord.Load(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new FlaggedTextRecord();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new FlaggedTextRecord();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        return responseMsg;
    }

    /// <summary>
    /// Sends code 26 for a PrioritizedRecord and returns a DataModel; only the code and the request
    /// type differ from SendRequest24.
    /// </summary>
    public DataModel SendRequest26(PrioritizedRecord msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // The code written here is what tells this request apart from 24 and 29, which
                // return the same DataModel type.
                writer.Write(26u);
                msg.Serialize(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        DataModel responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(26u))
                {
                    // The packet is signed with the counter as it stands before this exchange; the
                    // counter changes only when a valid reply arrives.
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    // Example: a 20-byte serialized request becomes a 24-byte packet whose first
                    // four bytes are zero.
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                responseMsg = new DataModel();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            // This decrypts only when both encryption is on and code 26 is missing from the
            // plain-response list.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(26u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // Both checks are needed: the flags tie the reply to this request's revision, and
                // the length ties it to this point in the sequence.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // sequenceNumber moves forward only here, inside the lock, so no two exchanges can
                // both accept the same counter value.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // The buffer given to DataModel.Load has no code prefix, because the reply
                    // starts directly with the model.
                    responseMsg = DataModel.Load(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        return responseMsg;
    }

    /// <summary>
    /// Sends code 27 for a ConfigRequest4 and parses a TableCell. SendRequest28 sends the same
    /// request type under code 28 and expects a TableResult4.
    /// </summary>
    public TableCell SendRequest27(ConfigRequest4 msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // Only this code tells this call apart from SendRequest28, since both serialize a
                // ConfigRequest4 the same way.
                writer.Write(27u);
                msg.Serialize(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        TableCell responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(27u))
                {
                    // The plain lists are looked up on every call, so this code's treatment
                    // follows whatever GetPlainRequestCodes returns at that moment.
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            // The call blocks while holding syncLock when encryption is on, so other encrypted
            // requests wait until this reply is handled.
            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                responseMsg = new TableCell();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains(27u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // If sequenceNumber is 41, the reply must carry 42; anything else, or a null from
                // DecryptAndVerify, yields an InvalidResponse TableCell.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new TableCell();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // After this, the next encrypted request from any of these methods is signed with
                // 42 in the example above.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // TableCell.Load receives either the raw reply or the verified plaintext,
                    // never the encrypted form.
                    responseMsg = TableCell.Load(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new TableCell();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new TableCell();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        return responseMsg;
    }

    /// <summary>
    /// Sends code 28 for a ConfigRequest4 and returns a TableResult4 read by its Deserialize, going
    /// through the same encrypt, transmit, verify and parse steps.
    /// </summary>
    public TableResult4 SendRequest28(ConfigRequest4 msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(28u);
                msg.Serialize(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        TableResult4 responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);
                // Because the response is checked against its own list, code 28 may be plain in
                // one direction only.
                if (!GetPlainRequestCodes().Contains(28u))
                {
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                responseMsg = new TableResult4();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            // With encryption off the reply is parsed as received, and sequenceNumber stays where
            // it was.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(28u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // The length is compared as a long: sequenceNumber + 1L keeps the addition in 64
                // bits.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new TableResult4();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // The counter is stored before the payload is taken, but both happen before the
                // lock is released.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                // Releasing here, rather than after parsing, limits the locked section to the
                // network exchange and its checks.
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // TableResult4.Deserialize sees only the body; any header the codec used has
                    // already been removed.
                    responseMsg = TableResult4.Deserialize(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new TableResult4();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new TableResult4();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        return responseMsg;
    }

    /// <summary>
    /// Sends code 29 for a ScheduleRecord and loads a DataModel from the reply.
    /// </summary>
    public DataModel SendRequest29(ScheduleRecord msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                // The first four bytes are 0x1D 0x00 0x00 0x00, the little-endian form of 29.
                writer.Write(29u);
                msg.Serialize(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        DataModel responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(29u))
                {
                    // The returned array replaces packet, so the unencrypted bytes are not sent.
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            // Transmit's result is kept in responseBuffer, which is later swapped for the
            // decrypted payload when decryption applies.
            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                responseMsg = new DataModel();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains(29u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // Example: after ten accepted encrypted replies starting from 0, sequenceNumber is
                // 10, so this reply must carry 11.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // Keeping the counter in step with the peer depends on this assignment running
                // once for each accepted reply.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // The same DataModel.Load serves codes 24, 26 and 29, so a change to
                    // DataModel's layout affects all three.
                    responseMsg = DataModel.Load(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new DataModel();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        return responseMsg;
    }

    /// <summary>
    /// Sends code 30 for a RecordRequest and returns an ErrorResult from its Deserialize. When the
    /// exchange fails, the ErrorResult itself carries InvalidResponse.
    /// </summary>
    public ErrorResult SendRequest30(RecordRequest msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(30u);
                msg.Serialize(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        ErrorResult responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);
                // The plain-request lookup happens inside the lock, so the choice and the use of
                // sequenceNumber belong to the same locked step.
                if (!GetPlainRequestCodes().Contains(30u))
                {
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            // No reply gives an InvalidResponse result built the same way as a rejected or
            // unreadable reply.
            if (responseBuffer == null)
            {
                responseMsg = new ErrorResult();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains(30u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // Any one failing condition short-circuits the rest; GetFlags and GetLength are
                // read only when decrypted is not null.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new ErrorResult();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // Taking the counter from the verified reply keeps both sides in step for the next
                // exchange.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // The two catch blocks below give the same InvalidResponse result as the
                    // earlier failure paths.
                    responseMsg = ErrorResult.Deserialize(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new ErrorResult();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new ErrorResult();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        return responseMsg;
    }

    /// <summary>
    /// Sends code 31 for a RangeRecord3 written by its Save method and returns an
    /// EntryListResponse.
    /// </summary>
    public EntryListResponse SendRequest31(RangeRecord3 msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(31u);
                // Save appends the range record after the code; the packet has no length field of
                // its own here.
                msg.Save(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        EntryListResponse responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);
                if (!GetPlainRequestCodes().Contains(31u))
                {
                    // The revision comes from the RangeRecord3 itself, so requests with different
                    // revisions expect replies with matching flags.
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                responseMsg = new EntryListResponse();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            // A reply for a plain-response code is parsed directly, even though the request may
            // have been encrypted.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(31u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new EntryListResponse();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // This line runs only after both the revision and the sequence checks have passed.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // A reply cut short during deserialization is caught below and returned as an
                    // InvalidResponse EntryListResponse.
                    responseMsg = EntryListResponse.Deserialize(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new EntryListResponse();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new EntryListResponse();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        return responseMsg;
    }

    /// <summary>
    /// Sends code 32 for a VersionedMessage and returns a GroupNode2; the codes handled here run
    /// from 22 to 32 without gaps.
    /// </summary>
    public GroupNode2 SendRequest32(VersionedMessage msg)
    {
        Byte[] packet;
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write(32u);
                msg.WriteTo(writer);

                writer.Flush();
                writer.Close();

                ms.Flush();
                packet = ms.ToArray();
            }
        }

        // Hashing and sequence code.
        GroupNode2 responseMsg = null;
        Byte[] responseBuffer = null;
        bool lockTaken = false;
        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);
                // Like every method here, this decides plain or encrypted for each call by looking
                // up the literal code in the plain list.
                if (!GetPlainRequestCodes().Contains(32u))
                {
                    packet = AesPayloadCodec.EncryptAndSign(packet, GetSendKey(), GetReceiveKey(), msg.GetRevision(), sequenceNumber);
                }
                else
                {
                    Byte[] temp = new Byte[packet.Length + 4];
                    packet.CopyTo(temp, 4);
                    temp[0] = 0;
                    temp[1] = 0;
                    temp[2] = 0;
                    temp[3] = 0;
                    packet = temp;
                }
            }

            responseBuffer = Transmit(packet, ConnectionOperation.Request);
            if (responseBuffer == null)
            {
                responseMsg = new GroupNode2();
                responseMsg.SetMode(ResultCode.InvalidResponse);
                responseMsg.SetDescription(errorSource);
                return responseMsg;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains(32u))
            {
                // Decryption
                DataBlock decrypted = AesPayloadCodec.DecryptAndVerify(responseBuffer, GetSendKey(), GetReceiveKey());
                // The revision checked here is msg.GetRevision(), read again after the exchange
                // from the same message object.
                if (decrypted == null || decrypted.GetFlags() != msg.GetRevision() || decrypted.GetLength() != sequenceNumber + 1L)
                {
                    responseMsg = new GroupNode2();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                    return responseMsg;
                }
                // The last successful encrypted exchange sets the counter that the next call in
                // any of these methods starts from.
                sequenceNumber = decrypted.GetLength();
                responseBuffer = decrypted.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                // Exit runs only if Enter succeeded, so a call made with encryption off never
                // touches syncLock.
                Monitor.Exit(syncLock);
            }
        }

        using (MemoryStream responseMs = new MemoryStream(responseBuffer))
        {
            using (BinaryReader responseBinReader = new BinaryReader(responseMs))
            {
                try
                {
                    // GroupNode2.Load reads from the start of the buffer; both catch blocks below
                    // turn a read failure into an InvalidResponse GroupNode2.
                    responseMsg = GroupNode2.Load(responseBinReader);
                }
                catch (EndOfStreamException)
                {
                    responseMsg = new GroupNode2();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    responseMsg = new GroupNode2();
                    responseMsg.SetMode(ResultCode.InvalidResponse);
                    responseMsg.SetDescription(errorSource);
                }
            }
        }

        // Holds the loaded node, or the InvalidResponse result from a catch block.
        return responseMsg;
    }
}
