/*
 * Each public method here builds one binary request, made of a four-byte request code followed by
 * the argument's own serialized fields, sends it through Transmit, and turns the reply into a
 * typed result object. When encryptionEnabled is set, the method holds syncLock from wrapping the
 * request until the reply has been checked. Wrapping, sending and updating the shared
 * sequenceNumber therefore happen as one step per call. Codes returned by GetPlainRequestCodes and
 * GetPlainResponseCodes skip encryption in that one direction only. A missing, rejected or
 * truncated reply produces a fresh result carrying ResultCode.InvalidResponse and errorSource
 * rather than an exception.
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
    /// Sends request code 0x79 followed by the fields of e, and parses the reply as a
    /// ReferenceResponse. The revision of e is used both to sign the request and to check the
    /// reply.
    /// </summary>
    public ReferenceResponse ExchangePing121(ExtendedBlobRecord e)
    {
        // Filled only inside the using block below, from the stream contents once the writer is
        // done.
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        // Disposing the writer also closes memoryStream. MemoryStream.ToArray still returns the
        // written bytes after the stream is closed, so taking the array inside the block works.
        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // BinaryWriter writes the uint as four little-endian bytes, so the fields of e begin
            // at offset 4 of the request.
            binaryWriter.Write((uint)0x79);
            e.WriteFields(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        ReferenceResponse result;
        byte[] response;
        // Monitor.Enter sets this only once the lock is really held. The finally block therefore
        // releases syncLock only when this call owns it, and with encryption off no lock is taken
        // at all.
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                // The lock spans encryption, Transmit, reply checking and the sequenceNumber
                // update. Without it, two calls could sign with the same sequence number or both
                // try to advance it.
                Monitor.Enter(syncLock, ref lockTaken);

                // A code in the plain request list is sent unencrypted but still gets the
                // four-byte header built below. With encryption off entirely, no header is added
                // and the raw request is sent.
                if (!GetPlainRequestCodes().Contains((uint)0x79))
                {
                    // The signed request binds the revision of e and the current sequenceNumber,
                    // and the reply is later checked against both values.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    // Example: a 12-byte request becomes 16 bytes, with bytes 0 to 3 zero and the
                    // original request copied to offset 4.
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            // If the reply is null, the return inside the try block still runs the finally block,
            // so the lock is released on this path too.
            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new ReferenceResponse();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            // The response list is checked separately from the request list. A code may therefore
            // go out plain and still expect an encrypted reply, or the reverse.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x79))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // The reply is rejected if it fails to decrypt or verify, if its flags differ from
                // the revision of e, or if its length value is not exactly one more than
                // sequenceNumber. Example: with sequenceNumber 41, only a block reporting 42 is
                // accepted.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new ReferenceResponse();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // sequenceNumber advances only on an accepted encrypted reply. After a rejection
                // it keeps its old value for the next call.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        ReferenceResponse failure;

        // Parsing runs after the lock has been released, because response is now a local array
        // that no longer touches shared state.
        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // Reads the result from either the decrypted inner data or the raw reply. This
                // method does not check for bytes left over after the read.
                result = ReferenceResponse.Deserialize(binaryReader);
            }

            catch (EndOfStreamException)
            {
                // Raised when the reply is shorter than the fields being read; it becomes the same
                // InvalidResponse result as a missing reply.
                failure = new ReferenceResponse();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                // EndOfStreamException derives from IOException and is caught first, so this
                // branch covers other read errors. Exceptions of any other type are not caught and
                // reach the caller.
                failure = new ReferenceResponse();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // Reached only when parsing succeeded, so the mode and description are those read from the
        // reply.
        return result;
    }

    /// <summary>
    /// Sends request code 0x7A with e serialized by its Save method, and reads a ChoiceEntry from
    /// the reply. Locking, framing and sequence checks match the other methods in this class.
    /// </summary>
    public ChoiceEntry ExchangeStatus122(FlaggedPayload2 e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // The code must be written before e.Save, because the receiver reads the first four
            // bytes as the request code.
            binaryWriter.Write((uint)0x7A);
            e.Save(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        ChoiceEntry result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                // The ref overload of Monitor.Enter sets lockTaken correctly even if entry is
                // interrupted, which is what the finally block relies on.
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x7A))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    // A new byte array starts zeroed, so the header is four zero bytes and the
                    // original request sits at offset 4.
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            // Transmit is called with ConnectionOperation.Readout. A null return is the only
            // transport failure checked here.
            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new ChoiceEntry();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x7A))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // All three checks must pass. A block with the right sequence value but a
                // different revision is rejected like a failed decryption.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new ChoiceEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // Once accepted, response is replaced by the inner data of the block, so the
                // parser never sees the encryption envelope.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        ChoiceEntry failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // ChoiceEntry.Deserialize consumes the reply from offset 0. Unlike requests,
                // replies carry no code prefix that this method reads.
                result = ChoiceEntry.Deserialize(binaryReader);
            }

            catch (EndOfStreamException)
            {
                // A short or truncated reply ends here, with errorSource copied into the
                // description.
                failure = new ChoiceEntry();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new ChoiceEntry();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // The parsed entry is returned unchanged.
        return result;
    }

    /// <summary>
    /// Sends request code 0x7B with e written by its Write method, and reads the reply through
    /// QueryTable.Read.
    /// </summary>
    public QueryTable ExchangeConfig123(BinaryBlob e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // Request code and payload share one stream, so the signed request covers both.
            binaryWriter.Write((uint)0x7B);
            e.Write(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        QueryTable result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                // The lock is taken before either branch below, so even a plain request is sent
                // while holding it.
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x7B))
                {
                    // GetSendKey and GetReceiveKey are both passed when encrypting, and
                    // DecryptAndVerify is passed them in the same order for the reply.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            // The request sent here is the encrypted form, the zero-prefixed form, or the raw
            // bytes, depending on the two checks above.
            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new QueryTable();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            // A plain reply skips decryption and sequence checking, so sequenceNumber stays
            // unchanged for this call.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x7B))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // A null block means DecryptAndVerify could not decrypt or verify the reply.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new QueryTable();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // Stores the value the reply reported, which by the check above equals the old
                // value plus one.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            // Runs on every exit from the try block, including the early returns for a null or
            // rejected reply.
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        QueryTable failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // QueryTable.Read parses the decrypted or raw reply bytes.
                result = QueryTable.Read(binaryReader);
            }

            catch (EndOfStreamException)
            {
                // Builds a new QueryTable rather than returning a partly read one.
                failure = new QueryTable();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new QueryTable();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // Only a fully parsed table reaches this return.
        return result;
    }

    /// <summary>
    /// Sends request code 0x7C with an EntryQuery written by WriteTo, and reads a DetailedRecord
    /// from the reply. ExchangeFetch125 sends the same argument type under a different code.
    /// </summary>
    public DetailedRecord ExchangeQuery124(EntryQuery e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // The code alone distinguishes this request from ExchangeFetch125, whose payload is
            // encoded the same way.
            binaryWriter.Write((uint)0x7C);
            e.WriteTo(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        DetailedRecord result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                // With encryption disabled this block is skipped, so concurrent calls then run
                // without sharing the lock.
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x7C))
                {
                    // The revision passed here must come back in the reply flags, or the reply is
                    // refused.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            // The call blocks under the lock when encryption is on, so other encrypted calls wait
            // until this reply returns.
            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new DetailedRecord();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x7C))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // Example: if a reply reports sequence 43 while sequenceNumber is 41, the check
                // fails because 43 is not 41 plus 1.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new DetailedRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // Keeping this update inside the lock ensures the next call signs with the
                // advanced value.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        DetailedRecord failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // DetailedRecord.ReadFrom is given a reader over the decrypted or raw reply.
                result = DetailedRecord.ReadFrom(binaryReader);
            }

            catch (EndOfStreamException)
            {
                // An end-of-stream error during parsing yields a DetailedRecord carrying
                // InvalidResponse.
                failure = new DetailedRecord();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new DetailedRecord();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // Returned only after ReadFrom completed without an IO error.
        return result;
    }

    /// <summary>
    /// Sends request code 0x7D with the same EntryQuery encoding as ExchangeQuery124, but expects a
    /// KeyedTextEntry in reply. ExchangeFetchAlt131 yields the same result type from a different
    /// argument.
    /// </summary>
    public KeyedTextEntry ExchangeFetch125(EntryQuery e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // This code decides whether the request and the reply are taken from the plain lists
            // below.
            binaryWriter.Write((uint)0x7D);
            e.WriteTo(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        KeyedTextEntry result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                // The lock stays held from this point until the finally block runs.
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x7D))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    // The zero-prefixed request replaces the unframed one, so Transmit sends the
                    // longer array.
                    request = framed;
                }
            }

            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new KeyedTextEntry();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            // Decryption runs only when encryption is on and this code is absent from the plain
            // response list.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x7D))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // After this point the shared counter has moved, so any later reply must report
                // one more than this value.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        KeyedTextEntry failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // Both this method and ExchangeFetchAlt131 parse their reply with
                // KeyedTextEntry.Deserialize.
                result = KeyedTextEntry.Deserialize(binaryReader);
            }

            catch (EndOfStreamException)
            {
                failure = new KeyedTextEntry();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                // Read errors other than end of stream also end in InvalidResponse instead of
                // being rethrown.
                failure = new KeyedTextEntry();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        return result;
    }

    /// <summary>
    /// Sends request code 0x7E with a DetailedBlob written by its Write method, and reads a
    /// GroupItem from the reply.
    /// </summary>
    public GroupItem ExchangeUpdate126(DetailedBlob e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // The code is a uint, so code and payload are both fixed at byte offsets 0 and 4.
            binaryWriter.Write((uint)0x7E);
            e.Write(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        GroupItem result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x7E))
                {
                    // The reply to this request can only be accepted if it carries sequenceNumber
                    // plus 1 and the same revision.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            // The reply is raw bytes at this point; whether it is decrypted depends on the plain
            // response list.
            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new GroupItem();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x7E))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // A revision mismatch alone is enough to discard an otherwise valid decrypted
                // block.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new GroupItem();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // A rejected reply returns before this line, so the counter changes only on
                // success.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        GroupItem failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // GroupItem.Read reads the decrypted or raw reply.
                result = GroupItem.Read(binaryReader);
            }

            catch (EndOfStreamException)
            {
                failure = new GroupItem();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new GroupItem();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // The parsed GroupItem is returned as read.
        return result;
    }

    /// <summary>
    /// Sends request code 0x7F with an InsertEntryRequest written by WriteTo, and reads a
    /// ReferenceRecord2 from the reply.
    /// </summary>
    public ReferenceRecord2 ExchangeList127(InsertEntryRequest e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            binaryWriter.Write((uint)0x7F);
            // WriteTo appends the request fields after the four code bytes.
            e.WriteTo(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        ReferenceRecord2 result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x7F))
                {
                    // Encrypts the whole request, code included, with the current sequence number.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            // A null reply leads to InvalidResponse without touching sequenceNumber.
            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new ReferenceRecord2();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x7F))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // Any one failed condition rejects the reply.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new ReferenceRecord2();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        ReferenceRecord2 failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // ReferenceRecord2.Deserialize parses the decrypted or raw reply.
                result = ReferenceRecord2.Deserialize(binaryReader);
            }

            catch (EndOfStreamException)
            {
                failure = new ReferenceRecord2();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new ReferenceRecord2();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // Reached only on a complete parse.
        return result;
    }

    /// <summary>
    /// Sends request code 0x80 with an IndexedBlob3 written by WriteTo, and reads a
    /// DescriptorRecord from the reply.
    /// </summary>
    public DescriptorRecord ExchangeDelete128(IndexedBlob3 e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // Written little-endian, the code appears on the wire as the byte 0x80 followed by
            // three zero bytes.
            binaryWriter.Write((uint)0x80);
            e.WriteTo(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        DescriptorRecord result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x80))
                {
                    // The revision of this argument is what the reply flags are compared against
                    // further down.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new DescriptorRecord();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x80))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // A mismatch on flags or sequence returns InvalidResponse while the lock is still
                // held; the finally block then releases it.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new DescriptorRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // Advances the shared counter that the next encrypted call will sign with.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        DescriptorRecord failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // DescriptorRecord.Read parses the decrypted or raw reply.
                result = DescriptorRecord.Read(binaryReader);
            }

            catch (EndOfStreamException)
            {
                failure = new DescriptorRecord();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new DescriptorRecord();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // Returned only after a successful read.
        return result;
    }

    /// <summary>
    /// Sends request code 0x81 with a BlobRecord5 written by WriteBlob, and reads a TableRecord2
    /// from the reply.
    /// </summary>
    public TableRecord2 ExchangeSync129(BlobRecord5 e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            binaryWriter.Write((uint)0x81);
            // WriteBlob emits the fields of e right after the code.
            e.WriteBlob(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        TableRecord2 result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x81))
                {
                    // With encryption on and this code not marked plain, the request is signed
                    // with the revision of e and the current sequenceNumber.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new TableRecord2();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x81))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // The reply must match the revision of e and report exactly one step past
                // sequenceNumber.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new TableRecord2();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // The counter only moves forward by one per accepted encrypted reply.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        TableRecord2 failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // TableRecord2.Deserialize parses the decrypted or raw reply.
                result = TableRecord2.Deserialize(binaryReader);
            }

            catch (EndOfStreamException)
            {
                failure = new TableRecord2();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new TableRecord2();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // Returned only after a complete parse.
        return result;
    }

    /// <summary>
    /// Sends request code 0x82 with an IndexedBlobRecord written by WriteTo, and reads a
    /// TemplateRecord from the reply. ExchangeFetchAlt131 takes the same argument type.
    /// </summary>
    public TemplateRecord ExchangeCount130(IndexedBlobRecord e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // Only this code differs from the request built in ExchangeFetchAlt131 for the same
            // argument.
            binaryWriter.Write((uint)0x82);
            e.WriteTo(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        TemplateRecord result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x82))
                {
                    // The sequenceNumber read here is only safe to use because the lock is held.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new TemplateRecord();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x82))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // Rejects replies whose flags or length do not match the values this call expects.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new TemplateRecord();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // Taken from the accepted block, so the counter matches what the peer reported.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        TemplateRecord failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // TemplateRecord.ReadFrom parses the decrypted or raw reply.
                result = TemplateRecord.ReadFrom(binaryReader);
            }

            catch (EndOfStreamException)
            {
                failure = new TemplateRecord();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new TemplateRecord();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // The parsed record is returned as read.
        return result;
    }

    /// <summary>
    /// Sends request code 0x83 with the same IndexedBlobRecord encoding as ExchangeCount130, and
    /// reads a KeyedTextEntry like ExchangeFetch125.
    /// </summary>
    public KeyedTextEntry ExchangeFetchAlt131(IndexedBlobRecord e)
    {
        byte[] request = null;
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter;

        using (binaryWriter = new BinaryWriter(memoryStream))
        {
            // This code selects which of the plain lists apply to this request and its reply.
            binaryWriter.Write((uint)0x83);
            e.WriteTo(binaryWriter);

            binaryWriter.Flush();
            binaryWriter.Close();

            memoryStream.Flush();
            request = memoryStream.ToArray();
        }

        KeyedTextEntry result;
        byte[] response;
        bool lockTaken = false;

        try
        {
            if (encryptionEnabled)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (!GetPlainRequestCodes().Contains((uint)0x83))
                {
                    // The signed request carries the revision of e, which the reply flags must
                    // match.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] framed = new byte[request.Length + 4];
                    request.CopyTo(framed, 4);
                    framed[0] = 0;
                    framed[1] = 0;
                    framed[2] = 0;
                    framed[3] = 0;
                    request = framed;
                }
            }

            response = Transmit(request, ConnectionOperation.Readout);

            if (response == null)
            {
                result = new KeyedTextEntry();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)0x83))
            {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(response, GetSendKey(), GetReceiveKey());

                // A reply that decrypts but carries a stale or skipped sequence value is refused.
                if (block == null
                    || block.GetFlags() != e.GetRevision()
                    || block.GetLength() != sequenceNumber + 1L)
                {
                    result = new KeyedTextEntry();
                    result.SetMode(ResultCode.InvalidResponse);
                    result.SetDescription(errorSource);
                    return result;
                }

                // This counter is shared with the other methods, so each accepted encrypted reply
                // from any of them moves it by one.
                sequenceNumber = block.GetLength();
                response = block.GetData();
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(syncLock);
            }
        }

        KeyedTextEntry failure;

        using (MemoryStream responseStream = new MemoryStream(response))
        using (BinaryReader binaryReader = new BinaryReader(responseStream))
        {
            try
            {
                // KeyedTextEntry.Deserialize parses the decrypted or raw reply.
                result = KeyedTextEntry.Deserialize(binaryReader);
            }

            catch (EndOfStreamException)
            {
                failure = new KeyedTextEntry();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }

            catch (IOException)
            {
                failure = new KeyedTextEntry();
                failure.SetMode(ResultCode.InvalidResponse);
                failure.SetDescription(errorSource);
                return failure;
            }
        }

        // Returned only when Deserialize finished without an IO error.
        return result;
    }
}
