/*
 * Each public method sends one request and returns a typed reply. It builds a frame from a 32-bit
 * request code followed by the request object's own serialization, passes the frame to SendData
 * with the same code, and deserializes the reply bytes. If SendData returns null, or reading the
 * reply fails with an IO error, the method returns a new result object marked InvalidResponse with
 * errorSource as its description instead of throwing. SendData is the shared path. When
 * encryptionEnabled is set, it holds syncLock for the whole round trip, encrypts or zero-prefixes
 * the frame, transmits it, and checks the encrypted reply against sequenceNumber before advancing
 * that counter.
 */
using System.IO;
using System.Linq;
using System.Threading;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway {
    /// <summary>
    /// Sends request code 0x6e (110) with the payload written by WriteTo and reads a GenericReply.
    /// The shape of this method (write code, serialize, SendData, deserialize, fall back to
    /// InvalidResponse) is repeated by every other public method here; only the code, the
    /// serializer call and the reply type change.
    /// </summary>
    public GenericReply ExchangeCode110 (SegmentedPayload e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                // BinaryWriter writes a uint as four little-endian bytes, so the frame begins 6E
                // 00 00 00. The same value must be passed to SendData below, because SendData
                // looks the code up in its plain-code lists to decide whether to encrypt.
                binaryWriter.Write((uint)0x6e);
                e.WriteTo(binaryWriter);
                binaryWriter.Flush();
                // Closing the writer also closes the MemoryStream, but ToArray still returns the
                // bytes written so far, so the frame is complete when it is captured.
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        GenericReply ret = null;
        // The request object is passed along with the bytes so SendData can read its revision for
        // encryption and reply checking.
        var responseData = this.SendData(data, 0x6e, e);
        // A null reply covers both a failed Transmit and an encrypted reply that failed
        // decryption, revision or sequence checks; callers cannot tell these apart from the
        // result.
        if (responseData == null) {
            ret = new GenericReply();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    // A truncated reply raises EndOfStreamException and other stream faults raise
                    // IOException; both yield the same InvalidResponse result. Any other exception
                    // type from the deserializer is not caught here and reaches the caller.
                    ret = GenericReply.Deserialize(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new GenericReply();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new GenericReply();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Same exchange shape with code 0x6f (111), serializing the request through SerializePayload
    /// and reading a TableRecord.
    /// </summary>
    public TableRecord ExchangeCode111 (PayloadRecord5 e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                // 0x6f is 111, matching the method name and the code passed to SendData on the
                // send call below.
                binaryWriter.Write((uint)0x6f);
                e.SerializePayload(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        TableRecord ret = null;
        var responseData = this.SendData(data, 0x6f, e);
        if (responseData == null) {
            ret = new TableRecord();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    // Only EndOfStreamException and IOException are turned into InvalidResponse;
                    // anything else from Read propagates.
                    ret = TableRecord.Read(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new TableRecord();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new TableRecord();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x70 (112) with an AmountRecord3 request; the reply is read as a StructRecord.
    /// </summary>
    public StructRecord ExchangeCode112 (AmountRecord3 e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                // ExchangeCode113 sends the same request type, so the code written here is the
                // only thing in the frame that tells the two requests apart.
                binaryWriter.Write((uint)0x70);
                e.WriteTo(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        StructRecord ret = null;
        var responseData = this.SendData(data, 0x70, e);
        if (responseData == null) {
            ret = new StructRecord();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = StructRecord.Read(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new StructRecord();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new StructRecord();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x71 (113) with the same AmountRecord3 request type as ExchangeCode112; the reply is
    /// read as a KeyedTextEntry.
    /// </summary>
    public KeyedTextEntry ExchangeCode113 (AmountRecord3 e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                binaryWriter.Write((uint)0x71);
                e.WriteTo(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        KeyedTextEntry ret = null;
        var responseData = this.SendData(data, 0x71, e);
        if (responseData == null) {
            ret = new KeyedTextEntry();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = KeyedTextEntry.Deserialize(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new KeyedTextEntry();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new KeyedTextEntry();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x72 (114); the request is written with Save and the reply is read as a ModifyResult.
    /// </summary>
    public ModifyResult ExchangeCode114 (RecordEntry3 e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                // 0x72 is 114; keep it identical to the code given to SendData below.
                binaryWriter.Write((uint)0x72);
                e.Save(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        ModifyResult ret = null;
        var responseData = this.SendData(data, 0x72, e);
        if (responseData == null) {
            ret = new ModifyResult();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = ModifyResult.Read(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new ModifyResult();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new ModifyResult();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x73 (115) with a FileRequest; the reply is read as a ConfigReply.
    /// </summary>
    public ConfigReply ExchangeCode115 (FileRequest e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                binaryWriter.Write((uint)0x73);
                e.Serialize(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        ConfigReply ret = null;
        var responseData = this.SendData(data, 0x73, e);
        if (responseData == null) {
            ret = new ConfigReply();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = ConfigReply.Deserialize(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new ConfigReply();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new ConfigReply();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x74 (116) with a BinaryRecord; the reply is read as an ObjectNode.
    /// </summary>
    public ObjectNode ExchangeCode116 (BinaryRecord e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                binaryWriter.Write((uint)0x74);
                e.Serialize(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        ObjectNode ret = null;
        var responseData = this.SendData(data, 0x74, e);
        if (responseData == null) {
            ret = new ObjectNode();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = ObjectNode.Deserialize(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new ObjectNode();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new ObjectNode();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x75 (117) with a ByteArrayRecord; the reply is read as a TableDefinition4.
    /// </summary>
    public TableDefinition4 ExchangeCode117 (ByteArrayRecord e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                binaryWriter.Write((uint)0x75);
                e.Serialize(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        TableDefinition4 ret = null;
        var responseData = this.SendData(data, 0x75, e);
        if (responseData == null) {
            ret = new TableDefinition4();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = TableDefinition4.Read(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new TableDefinition4();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new TableDefinition4();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x76 (118) with a BlobRecord2 written by Write; the reply is read as a FetchResult.
    /// </summary>
    public FetchResult ExchangeCode118 (BlobRecord2 e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                binaryWriter.Write((uint)0x76);
                e.Write(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        FetchResult ret = null;
        var responseData = this.SendData(data, 0x76, e);
        if (responseData == null) {
            ret = new FetchResult();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = FetchResult.Deserialize(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new FetchResult();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new FetchResult();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x77 (119) with the same BlobRecord2 request type as ExchangeCode118, but the reply is
    /// read as a KeyedTextEntry.
    /// </summary>
    public KeyedTextEntry ExchangeCode119 (BlobRecord2 e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                // 0x77 is 119. The payload is written exactly as in ExchangeCode118, so only this
                // code distinguishes the two requests on the wire.
                binaryWriter.Write((uint)0x77);
                e.Write(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        KeyedTextEntry ret = null;
        var responseData = this.SendData(data, 0x77, e);
        if (responseData == null) {
            ret = new KeyedTextEntry();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = KeyedTextEntry.Deserialize(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new KeyedTextEntry();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new KeyedTextEntry();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Code 0x78 (120) with an ExtendedRecordPacket; the reply is read as an ObjectResponse.
    /// </summary>
    public ObjectResponse ExchangeCode120 (ExtendedRecordPacket e) {
        byte[] data = null;
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                // 0x78 is 120, the last code in this group; it must match the value passed to
                // SendData below.
                binaryWriter.Write((uint)0x78);
                e.Serialize(binaryWriter);
                binaryWriter.Flush();
                binaryWriter.Close();
                memoryStream.Flush();
                data = memoryStream.ToArray();
            }
        }
        ObjectResponse ret = null;
        var responseData = this.SendData(data, 0x78, e);
        if (responseData == null) {
            ret = new ObjectResponse();
            ret.SetMode (ResultCode.InvalidResponse);
            ret.SetDescription (errorSource);
            return ret;
        }

        using (MemoryStream memoryStream = new MemoryStream(responseData)) {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream)) {
                try {
                    ret = ObjectResponse.Deserialize(binaryReader);
                } catch (EndOfStreamException) {
                    ret = new ObjectResponse();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                } catch (IOException) {
                    ret = new ObjectResponse();
                    ret.SetMode (ResultCode.InvalidResponse);
                    ret.SetDescription (errorSource);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns the reply payload ready for deserialization, or null on transport or verification
    /// failure. When encryption is enabled, request is dereferenced for its revision unless
    /// requestCode is in both plain lists, so it must not be null then. Whenever the lock is taken,
    /// the sequence read, the transmit and the sequence update all happen under it.
    /// </summary>
    private byte[] SendData (byte[] data, uint requestCode, BinaryPayload2 request) {
        // Monitor.Enter with a ref flag sets lockTaken only once the lock is held, so the finally
        // block never exits a monitor this call did not enter.
        bool lockTaken = false;
        try {
            // With encryption off, no lock is taken, the frame is sent unchanged, the reply is
            // returned as is, and sequenceNumber is never touched.
            if (encryptionEnabled) {
                Monitor.Enter(syncLock, ref lockTaken);
                // Codes listed as plain are not encrypted but still get a four-byte zero header,
                // so both kinds of frame start with a four-byte field.
                if (!GetPlainRequestCodes().Contains(requestCode)) {
                    // The current sequenceNumber goes into the encrypted frame. The reply is later
                    // required to carry this value plus one, which is why the lock must stay held
                    // until the check and update below.
                    data = AesPayloadCodec.EncryptAndSign(data, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                } else {
                    // Example: a 10-byte frame (4-byte code plus 6 payload bytes) becomes 14
                    // bytes, with bytes 0 to 3 zero and the original frame copied from offset 4.
                    byte[] prefixed = new byte[data.Length + 4];
                    data.CopyTo(prefixed, 4);
                    prefixed[0] = 0;
                    prefixed[1] = 0;
                    prefixed[2] = 0;
                    prefixed[3] = 0;
                    data = prefixed;
                }
            }
            // Transmit runs while the lock is still held, so concurrent callers cannot interleave
            // their sequence numbers between send and reply.
            byte[] responseData = Transmit(data, ConnectionOperation.Request);
            if (responseData == null) {
                return null;
            }
            // Reply decryption is decided by a separate plain-response list. A request sent in
            // plain form can still expect an encrypted reply, and an encrypted request can get a
            // plain one.
            if (encryptionEnabled && !GetPlainResponseCodes().Contains(requestCode)) {
                DataBlock block = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());
                // The reply is rejected unless it decrypts, its flags equal the request revision,
                // and its length field is exactly one past the counter. For example, with
                // sequenceNumber at 41, only a block reporting 42 is accepted; 41 or 43 yields
                // null and leaves the counter at 41.
                if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1L) {
                    return null;
                }
                // Advancing only after every check passes keeps the counter unchanged on rejected
                // replies, so the next request reuses the same base value.
                sequenceNumber = block.GetLength();
                // Only the decrypted inner data is returned, so callers deserialize the same
                // layout whether or not encryption was used.
                responseData = block.GetData();
            }
            return responseData;
        } finally {
            // Released in finally so an exception from encryption, Transmit or decryption does not
            // leave syncLock held.
            if (lockTaken) {
                Monitor.Exit(syncLock);
            }
        }
    }
}
