/*
 * Sends eleven request kinds, codes 11 through 21, to a remote peer and turns each reply into a
 * typed result, with one public method per code. Each method follows the same path: it writes the
 * code as a 4-byte unsigned integer followed by the request body, optionally encrypts under
 * syncLock, calls Transmit, optionally decrypts and checks the reply, then parses it with the
 * result type's reader. The methods share encryptionEnabled, the send and receive keys,
 * sequenceNumber and errorSource. sequenceNumber advances only after an encrypted reply passes its
 * checks. A missing, rejected or truncated reply yields a result marked ResultCode.InvalidResponse
 * rather than a thrown exception.
 */
using System.IO;
using System.Linq;
using System.Threading;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{
    /// <summary>
    /// Sends code 11 with a DeleteRequest2 body and returns the reply as a TemplateRecord2. Every
    /// method below repeats this sequence with only a different code, request type and reader, so a
    /// change to framing, locking or reply checks has to be made in each of them.
    /// </summary>
    public TemplateRecord2 ExchangeCommand11(DeleteRequest2 e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // BinaryWriter writes the uint little-endian, so code 11 becomes the bytes 0B 00
                // 00 00 ahead of whatever e.Write emits. Closing the writer also closes the
                // MemoryStream, but ToArray still returns the buffered bytes after that.
                writer.Write((uint) 11); e.Write(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            // These are declared outside the try so the finally block and the parsing step after
            // it can see them. lockTaken stays false when encryption is off, so the finally never
            // exits a monitor that was not entered.
            TemplateRecord2 result = null; byte[] response = null; bool lockTaken = false; try
            {
                // With encryption off, the serialized bytes go out unchanged, neither code list is
                // consulted, and this method takes no lock.
                if (encryptionEnabled)
                {
                    // The lock is taken before the plain-code check and held through Transmit and
                    // the reply check. The sequenceNumber used to encrypt and the one compared
                    // against the reply therefore belong to the same exchange. Codes listed in
                    // GetPlainRequestCodes skip encryption.
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 11))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        // A plain request sent while encryption is on gets four zero bytes in
                        // front. A 12-byte request becomes 16 bytes, and CopyTo places the
                        // original at offset 4.
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                // Transmit runs inside the try, so a held lock is released on every exit,
                // including an exception or this early return. A null reply gives an
                // InvalidResponse result whose description is the errorSource field.
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new TemplateRecord2(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                // Reply decryption is decided independently of request encryption. Depending on
                // the two code lists, a code may be sent encrypted and answered in plain, or the
                // reverse.
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 11))
                {
                    // A reply is accepted only if the codec returns a block, its flags equal the
                    // request's revision, and its length field is exactly one past the current
                    // sequenceNumber. With sequenceNumber at 7 the reply must carry 8. A reply
                    // still carrying 7, or one carrying 9, is rejected.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new TemplateRecord2(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        // Only an accepted encrypted reply moves sequenceNumber, to the value the
                        // reply carried (8 in the example above). response is then replaced by the
                        // decrypted payload, which is what gets parsed.
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                // The lock is released before parsing. It covers only the round trip and the
                // counter update, not deserialization.
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                // Parsing starts at the first byte of either the decrypted payload or the raw
                // reply. A null reply never reaches this point because it returned above.
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        // ReadTemplateRecord reads the reply body. Exceptions other than the two
                        // caught below propagate to the caller.
                        result = TemplateRecord2.ReadTemplateRecord(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            // EndOfStreamException derives from IOException, so this handler takes
                            // truncated replies and the next one takes any other read failure.
                            // Both produce the same result.
                            result = new TemplateRecord2(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            // This replaces anything the reader built before failing. A caller
                            // cannot tell a parse failure from a transport or verification
                            // failure, because every path sets the same mode and errorSource
                            // description.
                            result = new TemplateRecord2(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
        /// <summary>
        /// Sends code 12 with the same DeleteRequest2 type that ExchangeCommand11 takes but reads a
        /// KeyedTextEntry. Apart from the reader, the leading code is the only difference between
        /// the two requests.
        /// </summary>
        public KeyedTextEntry ExchangeCommand12(DeleteRequest2 e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // Code 12 leads as 0C 00 00 00. The body bytes from e.Write match what command 11
                // would send for the same request object.
                writer.Write((uint) 12); e.Write(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            KeyedTextEntry result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    // Both the encryption choice here and the decryption choice later key on 12,
                    // so adding 12 to either code list changes only this method's framing.
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 12))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                // When encryption is on, syncLock is still held here. A slow Transmit therefore
                // holds up every other method here that encrypts.
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 12))
                {
                    // e.GetRevision() is called again for this check, so the request's revision
                    // has to stay the same between encryption and this comparison, or a valid
                    // reply is rejected.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        // KeyedTextEntry.Deserialize is the reader shared by codes 12, 16, 17, 18,
                        // 19 and 20.
                        result = KeyedTextEntry.Deserialize(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
        /// <summary>
        /// Sends code 13 with an ExtendedRecord3 body and parses the reply with ItemValue.ReadFrom.
        /// Everything between serialization and parsing matches ExchangeCommand11.
        /// </summary>
        public ItemValue ExchangeCommand13(ExtendedRecord3 e) 
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // The prefix 0D 00 00 00 comes from this method, not from ExtendedRecord3's own
                // Write, which adds only the body after it.
                writer.Write((uint) 13); e.Write(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            ItemValue result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    // All methods here read and advance the one sequenceNumber. If it is 0, the
                    // first accepted encrypted reply from any command must carry 1, and the next
                    // exchange, whatever its code, must then see 2.
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 13))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new ItemValue(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 13))
                {
                    // The expected value is computed as sequenceNumber + 1L, so the addition and
                    // comparison are done in 64-bit arithmetic.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new ItemValue(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        // ItemValue.ReadFrom is the reader only this method uses among those here.
                        result = ItemValue.ReadFrom(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new ItemValue(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new ItemValue(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
        /// <summary>
        /// Sends code 14 with a ContactRecord and returns a TypedValueField. The body is written by
        /// e.Serialize rather than e.Write, but framing, locking and checks follow
        /// ExchangeCommand11.
        /// </summary>
        public TypedValueField ExchangeCommand14(ContactRecord e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // Code 14 becomes 0E 00 00 00. An empty body would still give a 4-byte request,
                // and an 8-byte one after the zero prefix on the plain path.
                writer.Write((uint) 14); e.Serialize(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            TypedValueField result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 14))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                // Every method here passes ConnectionOperation.Xml, so the operation does not vary
                // with the command code.
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new TypedValueField(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 14))
                {
                    // A null block stands for the codec rejecting the reply. Because ||
                    // short-circuits, the flags and length tests run only on a non-null block.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new TypedValueField(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        // TypedValueField.Read is this method's reader. A reply that ends early
                        // lands in the EndOfStreamException handler below.
                        result = TypedValueField.Read(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new TypedValueField(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new TypedValueField(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
    /// <summary>
    /// Sends code 15 with a CountedRecord2 body, written by e.Serialize, and returns a
    /// LabeledSourceRecord through the same exchange as ExchangeCommand11.
    /// </summary>
    public LabeledSourceRecord ExchangeCommand15(CountedRecord2 e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // Code 15 is prefixed as 0F 00 00 00.
                writer.Write((uint) 15); e.Serialize(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            LabeledSourceRecord result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    // Monitor.Enter with ref lockTaken sets the flag only once the lock is really
                    // held. The finally relies on that flag, not on encryptionEnabled, to decide
                    // whether to exit.
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 15))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new LabeledSourceRecord(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 15))
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new LabeledSourceRecord(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        // Each accepted reply raises the counter by exactly one. Two accepted
                        // encrypted exchanges in a row move it from 3 to 4 and then to 5.
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        // LabeledSourceRecord.Deserialize reads the payload, which is the
                        // decrypted data when code 15 is not in the plain response list.
                        result = LabeledSourceRecord.Deserialize(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new LabeledSourceRecord(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new LabeledSourceRecord(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
    /// <summary>
    /// Sends code 16 with a StatusRequest and returns a KeyedTextEntry, following the exchange of
    /// ExchangeCommand11.
    /// </summary>
    public KeyedTextEntry ExchangeCommand16(StatusRequest e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // 16 is 0x10, so the request starts 10 00 00 00 before the StatusRequest body.
                writer.Write((uint) 16); e.Write(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            KeyedTextEntry result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 16))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                // A null reply returns before any decryption, so sequenceNumber is left unchanged
                // and the next exchange still expects the same next value.
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 16))
                {
                    // If code 16 is in the plain response list, the reply skips this block
                    // entirely. No revision or sequence test applies, and the counter stays where
                    // it was.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        // Only EndOfStreamException and IOException are turned into an
                        // InvalidResponse result. Any other exception from Deserialize reaches the
                        // caller.
                        result = KeyedTextEntry.Deserialize(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
        /// <summary>
        /// Sends code 17 with an IndexedRecord4, written by e.Serialize, and returns a
        /// KeyedTextEntry through the same exchange as ExchangeCommand11.
        /// </summary>
        public KeyedTextEntry ExchangeCommand17(IndexedRecord4 e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // 17 is 0x11, so the leading bytes are 11 00 00 00.
                writer.Write((uint) 17); e.Serialize(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            KeyedTextEntry result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    // The code lists are fetched on each call and searched with LINQ Contains, so
                    // a change to a list applies from the next request onward.
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 17))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 17))
                {
                    // The send and receive keys are fetched again for decryption, after Transmit
                    // has returned.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        result = KeyedTextEntry.Deserialize(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
        /// <summary>
        /// Sends code 18 with a CounterRecord and returns a KeyedTextEntry. Its path matches
        /// ExchangeCommand11.
        /// </summary>
        public KeyedTextEntry ExchangeCommand18(CounterRecord e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // 18 is 0x12, so the request opens with 12 00 00 00.
                writer.Write((uint) 18); e.Serialize(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            KeyedTextEntry result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 18))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        // On the plain path, a 20-byte request becomes a 24-byte buffer whose
                        // first four bytes are zero and whose remaining bytes are the request
                        // unchanged.
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 18))
                {
                    // A reply rejected here also leaves sequenceNumber unchanged. The lock is
                    // still released by the finally on this return.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        result = KeyedTextEntry.Deserialize(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
    /// <summary>
    /// Sends code 19 with a PrioritizedRecord2, written by e.Write, and returns a KeyedTextEntry
    /// through the exchange used by ExchangeCommand11.
    /// </summary>
    public KeyedTextEntry ExchangeCommand19(PrioritizedRecord2 e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // 19 is 0x13, so the first four request bytes are 13 00 00 00.
                writer.Write((uint) 19); e.Write(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            KeyedTextEntry result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 19))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 19))
                {
                    // The revision comes from the PrioritizedRecord2 passed in, so the reply has
                    // to echo that same revision in its flags.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        result = KeyedTextEntry.Deserialize(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
    /// <summary>
    /// Sends code 20 with a VersionedMessage, whose body is written by e.WriteTo, and returns a
    /// KeyedTextEntry through the ExchangeCommand11 exchange.
    /// </summary>
    public KeyedTextEntry ExchangeCommand20(VersionedMessage e)
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // 20 is 0x14, so the request opens with 14 00 00 00.
                writer.Write((uint) 20); e.WriteTo(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            KeyedTextEntry result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 20))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                // When encryption is off, this call runs without syncLock. Calls made from several
                // threads then overlap freely.
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 20))
                {
                    // sequenceNumber is passed to EncryptAndSign and checked here while the same
                    // lock is held, so another method cannot advance it between the two.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        result = KeyedTextEntry.Deserialize(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new KeyedTextEntry(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
        /// <summary>
        /// Sends code 21 with a TaggedBlock, whose body is written by e.Save, and returns a
        /// PricedLineItemsMessage. This is the only method here with that request and result pair.
        /// </summary>
        public PricedLineItemsMessage ExchangeCommand21(TaggedBlock e) 
    {
        byte[] request;
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                // 21 is 0x15, so the request begins 15 00 00 00.
                writer.Write((uint) 21); e.Save(writer); writer.Flush(); writer.Close(); stream.Flush(); request = stream.ToArray();
            }
        }
        {
            PricedLineItemsMessage result = null; byte[] response = null; bool lockTaken = false; try
            {
                if (encryptionEnabled)
                {
                    Monitor.Enter(syncLock, ref lockTaken); if (!GetPlainRequestCodes().Contains((uint) 21))
                        request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber); else
                    {
                        byte[] padded = new byte[request.Length + 4]; request.CopyTo(padded, 4); padded[0] = 0; padded[1] = 0; padded[2] = 0; padded[3] =
                        0; request = padded;
                    }
                }
                response = Transmit(request, ConnectionOperation.Xml); if (response == null)
                {
                    {
                        result = new PricedLineItemsMessage(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                }
                if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint) 21))
                {
                    // The codec receives the key pair in the same order used to encrypt this
                    // method's request.
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey()); if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1L)
                    {
                        result = new PricedLineItemsMessage(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource); return result;
                    }
                    else
                    {
                        // After this assignment, the next exchange by any method must present a
                        // reply one higher than the value stored here.
                        sequenceNumber = block.GetLength(); response = block.GetData();
                    }
                }
            } finally
            {
                if (lockTaken)
                    Monitor.Exit(syncLock);
            } using (MemoryStream responseStream = new MemoryStream(response)) {
                using (BinaryReader reader = new BinaryReader(responseStream))
                {
                    try
                    {
                        // PricedLineItemsMessage.ReadFrom reads the reply. A truncated or
                        // unreadable body falls back to an InvalidResponse result described by
                        // errorSource.
                        result = PricedLineItemsMessage.ReadFrom(reader);
                    }
                    catch (EndOfStreamException)
                    {
                        {
                            result = new PricedLineItemsMessage(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                    catch (IOException)
                    {
                        {
                            result = new PricedLineItemsMessage(); result.SetMode(ResultCode.InvalidResponse); result.SetDescription(errorSource);
                        }
                    }
                }
            } return result;
        } 
    }
}
