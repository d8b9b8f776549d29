/*
 * Sends eleven kinds of request over the connection and turns each reply into a typed result. Each
 * public method writes a fixed uint code from 88 to 98, then its argument's own serialization.
 * When encryptionEnabled is set, the bytes either go through AesPayloadCodec or get four zero
 * bytes in front, depending on whether the code is in the plain request set. Every method sends
 * through Transmit with ConnectionOperation.ActionExecution. In encrypted mode all of them share
 * syncLock and the sequenceNumber counter, which each accepted encrypted reply advances by one. A
 * missing, rejected or unreadable reply becomes a fresh result object marked
 * ResultCode.InvalidResponse with errorSource as its description, instead of an exception.
 */
#region Extensions

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using TortaRo;

#endregion

// ReSharper disable CheckNamespace
internal sealed partial class ProtocolClient : IQueryGateway
{
    #region Instance Methods

    /// <summary>
    /// Builds a request from code 88 and e's WriteTo bytes, optionally wraps it, sends it, then
    /// optionally unwraps and checks the reply before parsing an EntryList. Failures come back as
    /// an EntryList whose mode is InvalidResponse, so callers must check the mode rather than rely
    /// on exceptions.
    /// </summary>
    public EntryList ExchangeHandshake(KindRecord e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                // BinaryWriter writes a uint as four little-endian bytes, so 88 goes out as 58 00
                // 00 00 ahead of the body. The same code is the value looked up in the plain
                // request and plain response sets below.
                target.Write((uint)88);
                e.WriteTo(target);
                target.Flush();
                // Closing the writer also closes the MemoryStream, but MemoryStream.ToArray still
                // returns the written bytes afterwards, so request holds code plus body.
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        EntryList response;
        // Declared outside the try so the bytes Transmit returns, or their decrypted form, are
        // still reachable for parsing after the finally block has run.
        byte[] array = null;
        // Monitor.Enter sets this to true only once the lock is actually held. The finally block
        // tests it, so Exit is never called on a lock this call did not take, including when
        // encryption is off and Enter is skipped.
        bool flag = false;
        try
        {
            // The lock is taken only in encrypted mode, the only path that reads and writes
            // sequenceNumber. It is held through Transmit and reply verification, so two encrypted
            // exchanges cannot interleave and sign with the same counter value. Without
            // encryption, calls run unlocked and the request goes out exactly as serialized.
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                if (!GetPlainRequestCodes().Contains((uint)88))
                {
                    // EncryptAndSign receives both keys, the request's revision and the current
                    // sequenceNumber. The reply check below expects that same revision back and a
                    // counter one higher.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    // On an encrypted connection, plain codes are still sent with a four-byte
                    // prefix that is always zero. For example, a 14-byte request (4-byte code plus
                    // 10-byte body) becomes 18 bytes, with bytes 0 to 3 zero and the code starting
                    // at offset 4.
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            // Transmit receives the final bytes, and a null result is treated as a failed
            // transfer. In encrypted mode this call runs while syncLock is held.
            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new EntryList();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                // Returning from inside the try still runs the finally block, so the lock is
                // released on this path too.
                return response;
            }

            // The reply side consults its own plain code set, independent of the request side. So
            // a code can be sent plainly yet have its reply decrypted, or the reverse. When the
            // reply code is plain, array is parsed exactly as received, with no prefix removed.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)88))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                // A reply is accepted only if it decodes to a non-null block, its flags equal the
                // revision that was sent, and its length field equals sequenceNumber + 1. For
                // example, with sequenceNumber at 41 the reply must carry 42. Any mismatch rejects
                // the whole reply and leaves the counter unchanged.
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new EntryList();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // Adopting the reply's counter moves sequenceNumber forward by exactly one per
                // accepted exchange, 41 to 42 in the example, so the next encrypted request is
                // signed with 42.
                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        // Parsing happens after the lock is released, so a slow or failing parse does not hold up
        // other exchanges on this client.
        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // Load reads from the start of the buffer. This method does not check for
                    // bytes left over once Load returns.
                    response = EntryList.Load(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new EntryList();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new EntryList();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Follows the same steps as ExchangeHandshake under code 89, sending an ItemRecord3 and
    /// parsing a NameNode. Every failure yields a NameNode marked InvalidResponse.
    /// </summary>
    public NameNode ExchangeStatus(ItemRecord3 e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)89);
                e.WriteTo(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        NameNode response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                // Every method here locks the same syncLock object, so this blocks while any other
                // encrypted exchange on the client is in flight.
                System.Threading.Monitor.Enter(syncLock, ref flag);
                if (!GetPlainRequestCodes().Contains((uint)89))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            // Whatever Transmit returns is trusted only as far as the checks below go. In plain
            // mode it is parsed directly.
            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new NameNode();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)89))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                // e.GetRevision() is read a second time here, so the comparison uses the value it
                // returns at reply time, not a saved copy of the value that was signed.
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new NameNode();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // The counter and the payload are both taken from the verified block. array now
                // holds only the inner data, without any wrapping.
                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // NameNode exposes Deserialize where EntryList used Load; both take the
                    // BinaryReader positioned at the first payload byte.
                    response = NameNode.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new NameNode();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new NameNode();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Sends code 90 with a ListRequest4 and parses a TypedValue2. ExchangeItem takes the same
    /// argument type, so in the request bytes only the leading code tells the two apart.
    /// </summary>
    public TypedValue2 ExchangeList(ListRequest4 e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)90);
                e.WriteTo(target);
                target.Flush();
                target.Close();
                source.Flush();
                // ToArray copies the buffer into a new array, so request stays valid after the
                // using blocks dispose the stream.
                request = source.ToArray();
            }
        }

        TypedValue2 response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                if (!GetPlainRequestCodes().Contains((uint)90))
                {
                    // sequenceNumber is read here and compared again after Transmit without
                    // releasing syncLock in between, so no other exchange can advance it within
                    // that window.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new TypedValue2();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                // On this early return the result carries errorSource, a field this method reads
                // but never sets.
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)90))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                // A null block from DecryptAndVerify is rejected before GetFlags or GetLength is
                // called, because the || chain stops at the first true test.
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new TypedValue2();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // Any reply that passes verification but holds fewer bytes than TypedValue2
                    // expects ends in the EndOfStreamException branch below.
                    response = TypedValue2.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new TypedValue2();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new TypedValue2();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Sends code 91 with the same ListRequest4 type as ExchangeList but parses a KeyedTextEntry.
    /// ExchangeReset returns this type too, so the result type alone does not show which request
    /// produced it.
    /// </summary>
    public KeyedTextEntry ExchangeItem(ListRequest4 e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)91);
                e.WriteTo(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        KeyedTextEntry response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                // The plain set is consulted per call, so whether code 91 is wrapped follows
                // whatever GetPlainRequestCodes returns at that moment.
                if (!GetPlainRequestCodes().Contains((uint)91))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            array = Transmit(request, ConnectionOperation.ActionExecution);
            // A null array covers any transfer that yields no bytes. Nothing here tells a
            // transport failure apart from an empty answer.
            if (array == null)
            {
                response = new KeyedTextEntry();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)91))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                // The ordering rule is strict equality, not "greater than". A reply that skips
                // ahead by two, say 41 to 43, is rejected just like a repeated 41.
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new KeyedTextEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // The parsed KeyedTextEntry is returned as-is. Its own mode field carries
                    // whatever status the reply encoded.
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
    /// Sends code 92 with a PayloadRecord4 and parses a RuleSet, following the same wrap, send,
    /// verify and parse steps.
    /// </summary>
    public RuleSet ExchangeToken(PayloadRecord4 e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)92);
                e.WriteTo(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        RuleSet response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                // In encrypted mode both branches run inside the lock, even the plain prefix
                // branch, because Transmit and the reply check that follow must not interleave
                // with another exchange.
                if (!GetPlainRequestCodes().Contains((uint)92))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new RuleSet();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)92))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                // The reply is checked against this request's own revision, so a reply signed for
                // another revision fails even if its counter is right.
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new RuleSet();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // The RuleSet parse runs on the decrypted payload when the reply was verified,
                    // or on the raw bytes when the reply code is plain or encryption is off.
                    response = RuleSet.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new RuleSet();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new RuleSet();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Sends code 93 with a FlaggedBlobEntry and parses a TableTypeDefinition. The argument writes
    /// itself through Serialize rather than WriteTo, but the framing around it is the same.
    /// </summary>
    public TableTypeDefinition ExchangeClose(FlaggedBlobEntry e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)93);
                // Whatever Serialize writes follows directly after the 4-byte code, with no length
                // field added here.
                e.Serialize(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        TableTypeDefinition response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                if (!GetPlainRequestCodes().Contains((uint)93))
                {
                    // GetRevision on the FlaggedBlobEntry supplies the value that is signed here
                    // and later compared with the reply's flags.
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new TableTypeDefinition();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            // Once encryption is on, decryption depends only on the response code set. Code 93
            // must be absent from it for the reply to be verified.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)93))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new TableTypeDefinition();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // As in the other methods, a successful parse replaces the response local, so
                    // the error branches only run when reading fails.
                    response = TableTypeDefinition.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new TableTypeDefinition();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new TableTypeDefinition();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Sends code 94 with a FlaggedRecord and parses a KeyedTextEntry, the same result type as
    /// ExchangeItem.
    /// </summary>
    public KeyedTextEntry ExchangeReset(FlaggedRecord e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                // Code 94 sits between ExchangeClose's 93 and ExchangeSync's 95. Each method's
                // code appears both in this Write and in its two set lookups, so all three places
                // must change together.
                target.Write((uint)94);
                e.Serialize(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        KeyedTextEntry response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                if (!GetPlainRequestCodes().Contains((uint)94))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new KeyedTextEntry();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)94))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                // A failed check returns before sequenceNumber is assigned, so after a rejected
                // reply the next request is still signed with the old value.
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new KeyedTextEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // KeyedTextEntry.Deserialize is the same reader ExchangeItem uses, so both
                    // reply codes are parsed with one layout.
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
    /// Sends code 95 with a FlaggedItemsRecord and parses a ValueRecord through its static Load.
    /// </summary>
    public ValueRecord ExchangeSync(FlaggedItemsRecord e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)95);
                e.Serialize(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        ValueRecord response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                // When encryption is enabled and 95 is not in the plain set, the serialized bytes
                // are replaced wholesale by EncryptAndSign's output.
                if (!GetPlainRequestCodes().Contains((uint)95))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new ValueRecord();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)95))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                // Any of the three failures gives the same InvalidResponse result, so callers
                // cannot tell a decode failure from a counter or revision mismatch.
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new ValueRecord();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // ValueRecord.Load consumes the reply from offset zero. An empty array fails
                    // at the first read and lands in the EndOfStreamException branch.
                    response = ValueRecord.Load(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new ValueRecord();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new ValueRecord();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Sends code 96 with a FlaggedRecord3 and parses a ScalarCell through Load.
    /// </summary>
    public ScalarCell ExchangePing(FlaggedRecord3 e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)96);
                e.Serialize(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        ScalarCell response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                if (!GetPlainRequestCodes().Contains((uint)96))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            // Every method in this class uses the same ActionExecution operation when calling
            // Transmit.
            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new ScalarCell();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)96))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new ScalarCell();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // This assignment happens under syncLock, which the finally block releases right
                // after, so the new counter is visible to the next exchange that takes the lock.
                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // A ScalarCell built by Load is returned directly, with no further checks.
                    response = ScalarCell.Load(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new ScalarCell();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new ScalarCell();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Sends code 97 with a SizedMessage written through WriteTo and parses an EntryListResponse.
    /// </summary>
    public EntryListResponse ExchangeQuery(SizedMessage e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)97);
                e.WriteTo(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        EntryListResponse response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                if (!GetPlainRequestCodes().Contains((uint)97))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            // Transmit can throw. In that case the finally block still releases syncLock, and the
            // exception reaches the caller unchanged.
            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new EntryListResponse();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)97))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new EntryListResponse();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                // After this point array refers to the decrypted payload, not the bytes that came
                // off the wire.
                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // The EntryListResponse parse uses Deserialize, unlike ExchangeHandshake's
                    // EntryList.Load, even though the names are similar.
                    response = EntryListResponse.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new EntryListResponse();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new EntryListResponse();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        return response;
    }

    /// <summary>
    /// Sends code 98, the highest code in this class, with a PayloadRecord6, and parses a
    /// FlaggedEntry.
    /// </summary>
    public FlaggedEntry ExchangeUpdate(PayloadRecord6 e)
    {
        byte[] request;
        using (var source = new MemoryStream())
        {
            using (var target = new BinaryWriter(source))
            {
                target.Write((uint)98);
                // The argument's Serialize output follows the code, and in plain mode the whole
                // buffer is sent unchanged.
                e.Serialize(target);
                target.Flush();
                target.Close();
                source.Flush();
                request = source.ToArray();
            }
        }

        FlaggedEntry response;
        byte[] array = null;
        bool flag = false;
        try
        {
            if (encryptionEnabled)
            {
                System.Threading.Monitor.Enter(syncLock, ref flag);
                if (!GetPlainRequestCodes().Contains((uint)98))
                {
                    request = AesPayloadCodec.EncryptAndSign(request, GetSendKey(), GetReceiveKey(), e.GetRevision(), sequenceNumber);
                }
                else
                {
                    var dst = new byte[request.Length + 4];
                    request.CopyTo(dst, 4);
                    dst[0] = 0;
                    dst[1] = 0;
                    dst[2] = 0;
                    dst[3] = 0;
                    request = dst;
                }
            }

            array = Transmit(request, ConnectionOperation.ActionExecution);
            if (array == null)
            {
                response = new FlaggedEntry();
                response.SetMode(ResultCode.InvalidResponse);
                response.SetDescription(errorSource);
                return response;
            }

            if (encryptionEnabled && !GetPlainResponseCodes().Contains((uint)98))
            {
                var block = AesPayloadCodec.DecryptAndVerify(array, GetSendKey(), GetReceiveKey());
                // If the peer answers with the counter unchanged, for example 41 when 42 is
                // expected, the reply is refused and this call returns InvalidResponse.
                if (block == null || block.GetFlags() != e.GetRevision() || block.GetLength() != sequenceNumber + 1)
                {
                    response = new FlaggedEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                    return response;
                }

                sequenceNumber = block.GetLength();
                array = block.GetData();
            }
        }
        finally
        {
            if (flag)
            {
                System.Threading.Monitor.Exit(syncLock);
            }
        }

        using (var input = new MemoryStream(array))
        {
            using (var reader = new BinaryReader(input))
            {
                try
                {
                    // FlaggedEntry.Deserialize reads the verified payload. Truncation or IO errors
                    // fall into the two catch blocks below.
                    response = FlaggedEntry.Deserialize(reader);
                }
                catch (EndOfStreamException)
                {
                    response = new FlaggedEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
                catch (IOException)
                {
                    response = new FlaggedEntry();
                    response.SetMode(ResultCode.InvalidResponse);
                    response.SetDescription(errorSource);
                }
            }
        }

        // The result is either the parsed FlaggedEntry or a fresh one carrying InvalidResponse and
        // errorSource. This method never returns null.
        return response;
    }

    #endregion
}
