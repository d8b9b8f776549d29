/*
 * Each public method here runs one request/response exchange: it serializes a request behind a
 * fixed UInt32 operation code, optionally seals it with AesPayloadCodec, sends it through
 * Transmit, then unseals, checks and parses the reply into a typed record. The methods differ only
 * in the code (0x9A through 0xA4, one per method), the request and response types, and the
 * serializer calls they use. When encryptionEnabled is set, they share syncLock and the
 * sequenceNumber counter, and each sealed reply must advance that counter by exactly one. Every
 * failure they catch comes back as a new response object marked ResultCode.InvalidResponse with
 * errorSource as its description, never as an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TortaRo;

#region class ProtocolClient

internal sealed partial class ProtocolClient : IQueryGateway
{
    #region proxy method declarations
    #region ExtendedRecord4 ExchangeConfig( IndexedChunkBlob request )
    /// <summary>
    /// Sends a request under code 0x9A and returns the parsed ExtendedRecord4. A null reply, a
    /// sealed reply that fails its checks, or a body too short or unreadable each produce an
    /// ExtendedRecord4 marked InvalidResponse instead of an exception.
    /// </summary>
    public ExtendedRecord4 ExchangeConfig( IndexedChunkBlob request )
    {
        // The plaintext frame is the 4-byte UInt32 code, written little-endian by BinaryWriter,
        // followed by whatever request.WriteTo emits. The same code is later looked up in the
        // plain request and plain response lists.
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                bw.Write( ( UInt32 )0x9A );
                request.WriteTo( bw );
                // Flushing before ToArray makes sure every byte buffered by the writer has reached
                // the MemoryStream. ToArray still returns the content after Close because a closed
                // MemoryStream keeps its buffer readable.
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        ExtendedRecord4 response = null;
        byte[] inBuffer = null;
        // lockTaken is passed by ref to Monitor.Enter, so the finally block releases syncLock only
        // if it was actually acquired. That includes the case where encryption is off and the lock
        // is never requested.
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                // The lock spans sealing, the Transmit call and the reply check. This keeps the
                // sequenceNumber used to seal this request, and the value expected back, from
                // being changed by another locked exchange in between. It is taken only when
                // encryption is enabled.
                Monitor.Enter( syncLock, ref lockTaken );

                // Codes listed by GetPlainRequestCodes skip sealing. All other codes are encrypted
                // and signed with both session keys, the request's revision and the current
                // sequenceNumber.
                if( !GetPlainRequestCodes().Contains( ( UInt32 )0x9A ) )
                {
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    // On an encrypted connection, a plain request gets a 4-byte all-zero prefix
                    // ahead of the unchanged frame. For example, a 12-byte frame becomes 16 bytes:
                    // bytes 0 to 3 are zero and the frame is copied to offsets 4 to 15.
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            // The frame goes out exactly as built above: raw when encryption is disabled,
            // otherwise sealed or zero-prefixed.
            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            // A null buffer from Transmit means no usable reply. The return inside the try still
            // runs the finally block, so syncLock is released.
            if( inBuffer is null )
            {
                response = new ExtendedRecord4();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            // A reply is unsealed only when encryption is on and the code is absent from
            // GetPlainResponseCodes; otherwise the bytes from Transmit are parsed as received. The
            // request and response lists are checked separately, so a code may travel plain in one
            // direction and sealed in the other.
            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0x9A ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // A sealed reply is accepted only if three things hold: DecryptAndVerify returns a
                // non-null block, its flags equal the request's revision, and its length field is
                // exactly one past sequenceNumber. For example, with sequenceNumber 41 the reply
                // must carry 42; a reply carrying 41 or 43 is rejected and the counter stays at
                // 41.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new ExtendedRecord4();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                // The counter moves only here, taken from the accepted reply rather than
                // incremented locally. The next sealed request therefore uses the new value (42 in
                // the example above).
                sequenceNumber = crypt.GetLength();

                // From here on, inBuffer holds the decrypted payload, which the parser below reads
                // instead of the wire bytes.
                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            // Parsing runs after the lock is released because it touches only the local inBuffer.
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                // EndOfStreamException derives from IOException, so both handlers cover a body
                // shorter than ExtendedRecord4.ReadFrom needs. Any other exception type from the
                // parser reaches the caller.
                try
                {
                    response = ExtendedRecord4.ReadFrom( br );
                }
                catch( EndOfStreamException )
                {
                    response = new ExtendedRecord4();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new ExtendedRecord4();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        // On success this is the object ReadFrom produced, returned without further checks of its
        // contents.
        return response;
    }
    #endregion
    #region KeyedTextEntry ExchangeStatus( IndexedChunkBlob request )
    /// <summary>
    /// Runs the same exchange as ExchangeConfig under code 0x9B and returns a KeyedTextEntry built
    /// by KeyedTextEntry.Deserialize. ExchangeControlStatus produces the same response type from a
    /// ControlRequest under another code.
    /// </summary>
    public KeyedTextEntry ExchangeStatus( IndexedChunkBlob request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // The leading UInt32 0x9B serves two purposes: it is sent on the wire, and it is
                // the key tested against both plain-code lists below.
                bw.Write( ( UInt32 )0x9B );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        KeyedTextEntry response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                // Monitor.Enter sets lockTaken only after acquiring syncLock, so an exception
                // thrown while waiting leaves the finally block with nothing to release.
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0x9B ) )
                {
                    // The revision handed to EncryptAndSign comes from this IndexedChunkBlob and
                    // is the value the reply's flags must later equal.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            // Whenever encryption is on, Transmit runs with syncLock held, so exchanges that lock
            // syncLock send and await their replies one at a time.
            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            if( inBuffer is null )
            {
                response = new KeyedTextEntry();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0x9B ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // This check ties the reply to this request through its revision and to the
                // session through sequenceNumber + 1. On a mismatch the method returns
                // InvalidResponse, and finally releases the lock.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new KeyedTextEntry();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                // A rejected or missing reply never reaches this assignment, so the next sealed
                // request reuses the same sequenceNumber.
                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // Deserialize reads the reply body. A truncated body raises
                    // EndOfStreamException and maps to the same InvalidResponse result as a
                    // missing reply.
                    response = KeyedTextEntry.Deserialize( br );
                }
                catch( EndOfStreamException )
                {
                    response = new KeyedTextEntry();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new KeyedTextEntry();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region PayloadRecord ExchangeLog( LogRequest request )
    /// <summary>
    /// Exchanges a LogRequest under code 0x9C for a PayloadRecord, following the same steps, lock
    /// use and failure mapping as ExchangeConfig.
    /// </summary>
    public PayloadRecord ExchangeLog( LogRequest request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // The code occupies the first four bytes, so the LogRequest fields start at offset
                // 4 of the plaintext frame.
                bw.Write( ( UInt32 )0x9C );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        PayloadRecord response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0x9C ) )
                {
                    // The sealed frame replaces the plaintext one entirely; only the sealed bytes
                    // are passed to Transmit.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    // The zero prefix is added only on the encrypted path. With encryption
                    // disabled, a 0x9C frame is neither prefixed nor locked.
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            if( inBuffer is null )
            {
                response = new PayloadRecord();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0x9C ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // If a reply decrypts but its flags differ from the LogRequest's revision, it is
                // rejected even when its sequence value is correct. For example, revision 3
                // against flags 2 fails although the length is sequenceNumber + 1.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new PayloadRecord();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                // The counter takes the reply's length value directly; given the check just above,
                // this equals the old value plus one.
                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // PayloadRecord.Deserialize reads from the start of the payload, which is the
                    // decrypted data when the reply was sealed and the raw buffer otherwise.
                    response = PayloadRecord.Deserialize( br );
                }
                catch( EndOfStreamException )
                {
                    response = new PayloadRecord();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new PayloadRecord();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region AmountRecord2 ExchangeFirmware( ExtendedRecord5 request )
    /// <summary>
    /// Sends an ExtendedRecord5 under code 0x9D and parses the reply with
    /// AmountRecord2.Deserialize. Failures map to an AmountRecord2 marked InvalidResponse.
    /// </summary>
    public AmountRecord2 ExchangeFirmware( ExtendedRecord5 request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // With BinaryWriter's little-endian layout, this frame starts with the bytes 9D 00
                // 00 00 before the ExtendedRecord5 fields.
                bw.Write( ( UInt32 )0x9D );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        AmountRecord2 response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                // The lock is requested only when encryptionEnabled is true. With encryption off,
                // nothing in this method touches sequenceNumber or syncLock.
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0x9D ) )
                {
                    // Both session keys are passed to EncryptAndSign and to DecryptAndVerify in
                    // the same order (send key, then receive key), so sealing and unsealing use
                    // the same pair.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            // The failure object is created fresh on each path, so callers never receive a shared
            // or partially parsed AmountRecord2.
            if( inBuffer is null )
            {
                response = new AmountRecord2();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0x9D ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // The sequence comparison uses sequenceNumber + 1L, so the expected value is
                // computed in 64-bit arithmetic.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new AmountRecord2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // AmountRecord2.Deserialize is the only step after the lock; if it succeeds,
                    // its result is returned as is.
                    response = AmountRecord2.Deserialize( br );
                }
                catch( EndOfStreamException )
                {
                    response = new AmountRecord2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new AmountRecord2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region CalibrationResponse ExchangeCalibration( IndexedPayload2 request )
    /// <summary>
    /// Sends an IndexedPayload2 under code 0x9E and builds a CalibrationResponse with
    /// CalibrationResponse.ReadFrom.
    /// </summary>
    public CalibrationResponse ExchangeCalibration( IndexedPayload2 request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // The code is written before the payload, so the leading four bytes are 9E 00 00
                // 00 and the IndexedPayload2 fields follow at offset 4.
                bw.Write( ( UInt32 )0x9E );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        CalibrationResponse response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0x9E ) )
                {
                    // The IndexedPayload2's revision is sealed into the request and must come back
                    // as the reply's flags.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            // A null reply returns at once. No sequence update happens on this path, and the
            // finally block releases the lock.
            if( inBuffer is null )
            {
                response = new CalibrationResponse();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0x9E ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // A non-null but mismatched block is treated exactly like a block that failed to
                // decrypt: both return InvalidResponse.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new CalibrationResponse();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                // The new sequenceNumber is stored while syncLock is still held, before the
                // finally block releases it.
                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // If ReadFrom throws anything not derived from IOException, it passes out of
                    // the method unchanged; only stream-end and I/O errors become InvalidResponse.
                    response = CalibrationResponse.ReadFrom( br );
                }
                catch( EndOfStreamException )
                {
                    response = new CalibrationResponse();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new CalibrationResponse();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region DataResponse2 ExchangeBinaryBlob( BinaryBlob2 request )
    /// <summary>
    /// Sends a BinaryBlob2 under code 0x9F and returns a DataResponse2. Unlike the other methods,
    /// the request body is written with WriteBlob rather than WriteTo.
    /// </summary>
    public DataResponse2 ExchangeBinaryBlob( BinaryBlob2 request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                bw.Write( ( UInt32 )0x9F );
                // WriteBlob emits the BinaryBlob2 body after the 4-byte code, exactly where
                // WriteTo output sits in the sibling methods.
                request.WriteBlob( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        DataResponse2 response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0x9F ) )
                {
                    // The revision sealed here comes from BinaryBlob2.GetRevision(), and the
                    // reply's flags must echo it.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            // A null result from Transmit returns a DataResponse2 marked InvalidResponse whether
            // or not encryption is enabled.
            if( inBuffer is null )
            {
                response = new DataResponse2();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0x9F ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // The reply's length field must be sequenceNumber + 1; for example, 7 is expected
                // after 6, and anything else is rejected.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new DataResponse2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // DataResponse2.ReadFrom parses the plaintext; truncated input falls into the
                    // handlers below.
                    response = DataResponse2.ReadFrom( br );
                }
                catch( EndOfStreamException )
                {
                    response = new DataResponse2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new DataResponse2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region AltValueRecord ExchangeControl( ControlRequest request )
    /// <summary>
    /// Sends a ControlRequest under code 0xA0 and parses an AltValueRecord with
    /// AltValueRecord.Read.
    /// </summary>
    public AltValueRecord ExchangeControl( ControlRequest request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // 0xA0 is checked on its own in both plain-code lists, independently of 0xA1,
                // which ExchangeControlStatus uses for the same request type.
                bw.Write( ( UInt32 )0xA0 );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        AltValueRecord response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0xA0 ) )
                {
                    // EncryptAndSign receives the sequenceNumber value as it stands while syncLock
                    // is held; this method does not change the counter before sending.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            if( inBuffer is null )
            {
                response = new AltValueRecord();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            // When encryption is disabled, this branch is skipped and inBuffer goes to
            // AltValueRecord.Read exactly as Transmit returned it.
            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0xA0 ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new AltValueRecord();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                // After this assignment, the next sealed exchange expects a reply carrying this
                // value plus one.
                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // AltValueRecord.Read builds the response; an EndOfStreamException or
                    // IOException from it becomes InvalidResponse.
                    response = AltValueRecord.Read( br );
                }
                catch( EndOfStreamException )
                {
                    response = new AltValueRecord();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new AltValueRecord();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region KeyedTextEntry ExchangeControlStatus( ControlRequest request )
    /// <summary>
    /// Sends the same ControlRequest type as ExchangeControl, but under code 0xA1, and parses the
    /// reply as a KeyedTextEntry. The two codes are looked up independently in the plain-code
    /// lists.
    /// </summary>
    public KeyedTextEntry ExchangeControlStatus( ControlRequest request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // Only this code distinguishes the frame from an ExchangeControl frame built from
                // the same ControlRequest.
                bw.Write( ( UInt32 )0xA1 );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        KeyedTextEntry response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0xA1 ) )
                {
                    // The request's revision, not the code, is what the reply's flags are compared
                    // against below.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            if( inBuffer is null )
            {
                response = new KeyedTextEntry();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0xA1 ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // A reply sealed for another exchange fails here when its sequence value is not
                // exactly one past the current counter.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new KeyedTextEntry();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // The reply is parsed with KeyedTextEntry.Deserialize, the same routine
                    // ExchangeStatus uses for code 0x9B.
                    response = KeyedTextEntry.Deserialize( br );
                }
                catch( EndOfStreamException )
                {
                    response = new KeyedTextEntry();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new KeyedTextEntry();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region TemplateResponse ExchangeScan( TimedRecord request )
    /// <summary>
    /// Sends a TimedRecord under code 0xA2 and returns a TemplateResponse from
    /// TemplateResponse.ReadFrom, with the same sealing and failure rules as the other exchanges.
    /// </summary>
    public TemplateResponse ExchangeScan( TimedRecord request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // The frame is the code 0xA2 followed by the TimedRecord fields written by
                // WriteTo.
                bw.Write( ( UInt32 )0xA2 );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        TemplateResponse response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0xA2 ) )
                {
                    // The TimedRecord's revision is sealed into the frame, and the reply's flags
                    // must equal it.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            // A null reply produces a TemplateResponse marked InvalidResponse before any
            // decryption is attempted.
            if( inBuffer is null )
            {
                response = new TemplateResponse();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0xA2 ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new TemplateResponse();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                // The counter advances only on an accepted 0xA2 reply; a rejected one leaves it
                // unchanged.
                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // TemplateResponse.ReadFrom parses the payload after the lock has been
                    // released.
                    response = TemplateResponse.ReadFrom( br );
                }
                catch( EndOfStreamException )
                {
                    response = new TemplateResponse();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new TemplateResponse();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region ObjectRecord2 ExchangeTransfer( InsertRequest request )
    /// <summary>
    /// Sends an InsertRequest under code 0xA3 and returns an ObjectRecord2 read by
    /// ObjectRecord2.ReadRecord.
    /// </summary>
    public ObjectRecord2 ExchangeTransfer( InsertRequest request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // The InsertRequest body follows the 4-byte code 0xA3 in the plaintext frame.
                bw.Write( ( UInt32 )0xA3 );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        ObjectRecord2 response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0xA3 ) )
                {
                    // The InsertRequest's revision and the current counter are both bound into the
                    // sealed frame.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            if( inBuffer is null )
            {
                response = new ObjectRecord2();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0xA3 ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // Any failed condition here (null block, wrong flags or wrong sequence value)
                // returns an ObjectRecord2 marked InvalidResponse.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new ObjectRecord2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // ObjectRecord2.ReadRecord parses the reply; a truncated body maps to
                    // InvalidResponse.
                    response = ObjectRecord2.ReadRecord( br );
                }
                catch( EndOfStreamException )
                {
                    response = new ObjectRecord2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new ObjectRecord2();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #region AttachmentLink ExchangeReset( SavedRecord request )
    /// <summary>
    /// Sends a SavedRecord under code 0xA4, the last code in this range, and returns an
    /// AttachmentLink from AttachmentLink.Read.
    /// </summary>
    public AttachmentLink ExchangeReset( SavedRecord request )
    {
        byte[] outRequest = null;
        using( MemoryStream ms = new MemoryStream() )
        {
            using( BinaryWriter bw = new BinaryWriter( ms ) )
            {
                // The leading four bytes of this frame are A4 00 00 00, followed by the
                // SavedRecord fields.
                bw.Write( ( UInt32 )0xA4 );
                request.WriteTo( bw );
                bw.Flush();
                bw.Close();
                ms.Flush();
                outRequest = ms.ToArray();
            }
        }
        AttachmentLink response = null;
        byte[] inBuffer = null;
        bool lockTaken = false;
        try
        {
            if( encryptionEnabled )
            {
                Monitor.Enter( syncLock, ref lockTaken );

                if( !GetPlainRequestCodes().Contains( ( UInt32 )0xA4 ) )
                {
                    // Unless 0xA4 is in the plain request list, the SavedRecord frame is sealed
                    // with its revision and the current sequenceNumber.
                    outRequest = AesPayloadCodec.EncryptAndSign( outRequest, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber );
                }
                else
                {
                    var tmp = new byte[outRequest.Length + 4];
                    outRequest.CopyTo( tmp, 4 );

                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;

                    outRequest = tmp;
                }
            }

            inBuffer = Transmit( outRequest, ConnectionOperation.OneWay );
            if( inBuffer is null )
            {
                response = new AttachmentLink();
                response.SetMode( ResultCode.InvalidResponse );
                response.SetDescription( errorSource );
                return response;
            }

            if( encryptionEnabled && !GetPlainResponseCodes().Contains( ( UInt32 )0xA4 ) )
            {
                DataBlock crypt = AesPayloadCodec.DecryptAndVerify( inBuffer, GetSendKey(), GetReceiveKey() );

                // A sealed 0xA4 reply must decrypt, echo the SavedRecord's revision and carry
                // sequenceNumber + 1.
                if( crypt is null || crypt.GetFlags() != request.GetRevision() || crypt.GetLength() != ( sequenceNumber + 1L ) )
                {
                    response = new AttachmentLink();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }

                // The accepted reply's sequence value becomes the new counter for the next sealed
                // exchange.
                sequenceNumber = crypt.GetLength();

                inBuffer = crypt.GetData();
            }
        }
        finally
        {
            if( lockTaken )
                Monitor.Exit( syncLock );
        }
        using( var ms = new MemoryStream( inBuffer ) )
        {
            using( var br = new BinaryReader( ms ) )
            {
                try
                {
                    // AttachmentLink.Read produces the result; only stream-end and I/O errors turn
                    // into InvalidResponse.
                    response = AttachmentLink.Read( br );
                }
                catch( EndOfStreamException )
                {
                    response = new AttachmentLink();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
                catch( IOException )
                {
                    response = new AttachmentLink();
                    response.SetMode( ResultCode.InvalidResponse );
                    response.SetDescription( errorSource );
                    return response;
                }
            }
        }
        return response;
    }
    #endregion
    #endregion
}
#endregion
