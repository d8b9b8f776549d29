/*
 * Sends typed requests to a remote peer and turns the replies into typed result objects; it also
 * defines several ResultBase result classes. Each Exchange method writes a uint operation code
 * followed by the request's own serialization. It optionally wraps those bytes with
 * AesPayloadCodec, sends them through Transmit to the Client that Connect creates, then unwraps
 * and deserializes the reply. When encryption is on, syncLock is held from wrapping through
 * verification, so the shared sequenceNumber is read, checked and advanced by one exchange at a
 * time. Transport and parse failures come back as results marked InvalidResponse, with errorSource
 * as the description, rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{

	/// <summary>
	/// Sends operation 231 with the request written by WriteTo and parses the reply with
	/// TableResult.Deserialize. The other Exchange methods below repeat these steps and differ only
	/// in the code, the request writer and the result reader.
	/// </summary>
	public TableResult ExchangeOutboundRequestToTableResult(OutboundRequest request)
	{

		byte[] requestBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				// The operation code goes first as a 4-byte little-endian uint, which is
				// BinaryWriter's format. The same literal is looked up in the plain-code lists
				// below, so the three uses must change together.
				bw.Write((uint)231);
				request.WriteTo(bw);

				// Closing the writer also closes ms, but MemoryStream.ToArray still returns the
				// written bytes after close, so requestBytes holds the full message.
				bw.Flush();
				bw.Close();

				ms.Flush();
				requestBytes = ms.ToArray();
			}
		}

		TableResult result = null;
		byte[] responseBytes = null;
		// Monitor.Enter sets this only once the lock is actually acquired, so the finally block
		// releases syncLock only when this call holds it.
		Boolean lockTaken = false;

        try
        {
            // With encryption off, no lock is taken and no framing is added: the raw
            // opcode-plus-body bytes go straight to Transmit, and the raw reply goes straight to
            // the parser.
            if (encryptionEnabled == true)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                // Opcodes listed by GetPlainRequestCodes skip encryption even while encryption is
                // enabled.
                if (GetPlainRequestCodes().Contains((uint)231) == false)
                {
                    // Signs with both keys, the request's revision and the current sequenceNumber.
                    // sequenceNumber itself is not advanced here, only after a verified reply.
                    requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                }
                else
                {
                    // Plain requests still get a 4-byte header of zeros in front of the body. For
                    // example, a 12-byte body becomes 16 bytes, with bytes 0 to 3 zero and the
                    // body starting at index 4.
                    byte[] tmp = new byte[requestBytes.Length + 4];
                    requestBytes.CopyTo(tmp, 4);
                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;
                    requestBytes = tmp;
                }
            }

            // While encryption is on this runs with syncLock still held, so a second encrypted
            // exchange waits until this reply is verified.
            responseBytes = Transmit(requestBytes, default(ConnectionOperation));

            // A null reply is reported as InvalidResponse. Returning here still passes through
            // finally, which releases the lock.
            if (responseBytes == null)
            {
                result = new TableResult();
                result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled == true)
            {
                // Opcodes in GetPlainResponseCodes are parsed as received: no decryption, no
                // sequence check and no change to sequenceNumber. The request and response lists
                // are different arrays, so one opcode can be encrypted in one direction and plain
                // in the other.
                if (GetPlainResponseCodes().Contains((uint)231) == false)
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
                    // The reply is accepted only if it decrypts and verifies, its flags echo the
                    // request revision, and its counter is exactly one past the value used to sign
                    // the request. For example, a request signed with sequenceNumber 5 needs
                    // GetLength() to return 6.
                    if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1)
                    {
                        result = new TableResult();
                        result.SetMode(ResultCode.InvalidResponse);
                        result.SetDescription(errorSource);
                        return result;
                    }
                    // Adopting the reply's counter moves the shared sequence on, so after 5 the
                    // next request is signed with 6. On any rejection above, the value stays where
                    // it was.
                    sequenceNumber = block.GetLength();
                    responseBytes = block.GetData();
                }
            }
        }
        finally
        {
            // Runs on every exit path, including the early returns, so a failed exchange never
            // leaves syncLock held.
            if (lockTaken == true)
            {
                Monitor.Exit(syncLock);
            }
        }

		// Parsing happens after the lock is released, because it touches only the local reply
		// bytes.
		using (MemoryStream stream = new MemoryStream(responseBytes))
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				try
				{
					// A truncated or unreadable body is mapped to InvalidResponse. Exception types
					// other than the two caught below are not handled and reach the caller.
					result = TableResult.Deserialize(br);
				}
				catch (EndOfStreamException)
				{
					result = new TableResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new TableResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Same exchange pattern as ExchangeOutboundRequestToTableResult, with operation code 232. The payload is written with
	/// Save.
	/// </summary>
	public RecordEntry ExchangeBinaryPayloadToRecordEntry(BinaryPayload request)
	{

		byte[] requestBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				bw.Write((uint)232);
				request.Save(bw);

				bw.Flush();
				bw.Close();

				ms.Flush();
				requestBytes = ms.ToArray();
			}
		}

		RecordEntry result = null;
		byte[] responseBytes = null;
		Boolean lockTaken = false;

        try
        {
            if (encryptionEnabled == true)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (GetPlainRequestCodes().Contains((uint)232) == false)
                {
                    requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] tmp = new byte[requestBytes.Length + 4];
                    requestBytes.CopyTo(tmp, 4);
                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;
                    requestBytes = tmp;
                }
            }

			responseBytes = Transmit(requestBytes, default(ConnectionOperation));

			if (responseBytes == null)
			{
				result = new RecordEntry();
				result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
			}

            if (encryptionEnabled == true)
            {
                if (GetPlainResponseCodes().Contains((uint)232) == false)
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
                    // Here the revision comes from the BinaryPayload, so the reply's flags must
                    // match that payload's revision.
                    if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1)
                    {
						result = new RecordEntry();
						result.SetMode(ResultCode.InvalidResponse);
                        result.SetDescription(errorSource);
                        return result;
                    }
                    sequenceNumber = block.GetLength();
                    responseBytes = block.GetData();
                }
            }
        }
        finally
        {
            if (lockTaken == true)
            {
                Monitor.Exit(syncLock);
            }
        }

		using (MemoryStream stream = new MemoryStream(responseBytes))
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				try
				{
					result = RecordEntry.Read(br);
				}
				catch (EndOfStreamException)
				{
					result = new RecordEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new RecordEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Operation 233 writes the same BinaryPayload type as the 232 exchange, also with Save, but
	/// reads the reply as a KeyedTextEntry. Only the opcode tells the peer which answer is wanted.
	/// </summary>
	public KeyedTextEntry ExchangeBinaryPayloadToKeyedTextEntry(BinaryPayload request)
	{

		byte[] requestBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				bw.Write((uint)233);
				request.Save(bw);

				bw.Flush();
				bw.Close();

				ms.Flush();
				requestBytes = ms.ToArray();
			}
		}

		KeyedTextEntry result = null;
		byte[] responseBytes = null;
		Boolean lockTaken = false;

        try
        {
            if (encryptionEnabled == true)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (GetPlainRequestCodes().Contains((uint)233) == false)
                {
                    requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] tmp = new byte[requestBytes.Length + 4];
                    requestBytes.CopyTo(tmp, 4);
                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;
                    requestBytes = tmp;
                }
            }

			responseBytes = Transmit(requestBytes, default(ConnectionOperation));

			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
			}

            if (encryptionEnabled == true)
            {
                if (GetPlainResponseCodes().Contains((uint)233) == false)
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
                    if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1)
                    {
						result = new KeyedTextEntry();
						result.SetMode(ResultCode.InvalidResponse);
                        result.SetDescription(errorSource);
                        return result;
                    }
                    sequenceNumber = block.GetLength();
                    responseBytes = block.GetData();
                }
            }
        }
        finally
        {
            if (lockTaken == true)
            {
                Monitor.Exit(syncLock);
            }
        }

		using (MemoryStream stream = new MemoryStream(responseBytes))
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				try
				{
					result = KeyedTextEntry.Deserialize(br);
				}
				catch (EndOfStreamException)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Operation 234 sends an IndexedRecord5 written with WriteTo and reads the answer with
	/// SerializedDetailRecord.Read. Failure handling and sequence rules match the 231 exchange.
	/// </summary>
	public SerializedDetailRecord ExchangeIndexedRecord5ToSerializedDetailRecord(IndexedRecord5 request)
	{

		byte[] requestBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				bw.Write((uint)234);
				request.WriteTo(bw);

				bw.Flush();
				bw.Close();

				ms.Flush();
				requestBytes = ms.ToArray();
			}
		}

		SerializedDetailRecord result = null;
		byte[] responseBytes = null;
		Boolean lockTaken = false;

        try
        {
            if (encryptionEnabled == true)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (GetPlainRequestCodes().Contains((uint)234) == false)
                {
                    requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] tmp = new byte[requestBytes.Length + 4];
                    requestBytes.CopyTo(tmp, 4);
                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;
                    requestBytes = tmp;
                }
            }

			responseBytes = Transmit(requestBytes, default(ConnectionOperation));

			if (responseBytes == null)
			{
				result = new SerializedDetailRecord();
				result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled == true)
            {
                if (GetPlainResponseCodes().Contains((uint)234) == false)
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
                    if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1)
                    {
						result = new SerializedDetailRecord();
						result.SetMode(ResultCode.InvalidResponse);
                        result.SetDescription(errorSource);
                        return result;
                    }
                    sequenceNumber = block.GetLength();
                    responseBytes = block.GetData();
                }
            }
        }
        finally
        {
            if (lockTaken == true)
            {
                Monitor.Exit(syncLock);
            }
        }

		using (MemoryStream stream = new MemoryStream(responseBytes))
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				try
				{
					result = SerializedDetailRecord.Read(br);
				}
				catch (EndOfStreamException)
				{
					result = new SerializedDetailRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new SerializedDetailRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Operation 235 sends a TransferRequest2 and parses the reply with GroupRefNode.Deserialize.
	/// </summary>
	public GroupRefNode ExchangeTransferGroup(TransferRequest2 request)
	{

		byte[] requestBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				bw.Write((uint)235);
				request.WriteTo(bw);

				bw.Flush();
				bw.Close();

				ms.Flush();
				requestBytes = ms.ToArray();
			}
		}

		GroupRefNode result = null;
		byte[] responseBytes = null;
		Boolean lockTaken = false;

        try
        {
            if (encryptionEnabled == true)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (GetPlainRequestCodes().Contains((uint)235) == false)
                {
                    requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] tmp = new byte[requestBytes.Length + 4];
                    requestBytes.CopyTo(tmp, 4);
                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;
                    requestBytes = tmp;
                }
            }

			responseBytes = Transmit(requestBytes, default(ConnectionOperation));

			if (responseBytes == null)
			{
				result = new GroupRefNode();
				result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled == true)
            {
                if (GetPlainResponseCodes().Contains((uint)235) == false)
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
                    if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1)
                    {
						result = new GroupRefNode();
						result.SetMode(ResultCode.InvalidResponse);
                        result.SetDescription(errorSource);
                        return result;
                    }
                    sequenceNumber = block.GetLength();
                    responseBytes = block.GetData();
                }
            }
        }
        finally
        {
            if (lockTaken == true)
            {
                Monitor.Exit(syncLock);
            }
        }

		using (MemoryStream stream = new MemoryStream(responseBytes))
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				try
				{
					result = GroupRefNode.Deserialize(br);
				}
				catch (EndOfStreamException)
				{
					result = new GroupRefNode();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new GroupRefNode();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Operation 236 sends a CountedRecord out and reads an OwnedLabelMessage back through
	/// ReadFrom.
	/// </summary>
	public OwnedLabelMessage ExchangeCountedRecordToOwnedLabelMessage(CountedRecord request)
	{

		byte[] requestBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				bw.Write((uint)236);
				request.WriteTo(bw);

				bw.Flush();
				bw.Close();

				ms.Flush();
				requestBytes = ms.ToArray();
			}
		}

		OwnedLabelMessage result = null;
		byte[] responseBytes = null;
		Boolean lockTaken = false;

        try
        {
            if (encryptionEnabled == true)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (GetPlainRequestCodes().Contains((uint)236) == false)
                {
                    requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] tmp = new byte[requestBytes.Length + 4];
                    requestBytes.CopyTo(tmp, 4);
                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;
                    requestBytes = tmp;
                }
            }

			responseBytes = Transmit(requestBytes, default(ConnectionOperation));

			if (responseBytes == null)
			{
				result = new OwnedLabelMessage();
				result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled == true)
            {
                if (GetPlainResponseCodes().Contains((uint)236) == false)
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
                    if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1)
                    {
						result = new OwnedLabelMessage();
						result.SetMode(ResultCode.InvalidResponse);
                        result.SetDescription(errorSource);
                        return result;
                    }
                    sequenceNumber = block.GetLength();
                    responseBytes = block.GetData();
                }
            }
        }
        finally
        {
            if (lockTaken == true)
            {
                Monitor.Exit(syncLock);
            }
        }

		using (MemoryStream stream = new MemoryStream(responseBytes))
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				try
				{
					result = OwnedLabelMessage.ReadFrom(br);
				}
				catch (EndOfStreamException)
				{
					result = new OwnedLabelMessage();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new OwnedLabelMessage();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Operation 237 sends a LedgerRequest and parses the reply as a CompositeTypeDefinition.
	/// </summary>
	public CompositeTypeDefinition ExchangeLedgerRequestToCompositeTypeDefinition(LedgerRequest request)
	{

		byte[] requestBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				bw.Write((uint)237);
				request.WriteTo(bw);

				bw.Flush();
				bw.Close();

				ms.Flush();
				requestBytes = ms.ToArray();
			}
		}

		CompositeTypeDefinition result = null;
		byte[] responseBytes = null;
		Boolean lockTaken = false;

        try
        {
            if (encryptionEnabled == true)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (GetPlainRequestCodes().Contains((uint)237) == false)
                {
                    requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] tmp = new byte[requestBytes.Length + 4];
                    requestBytes.CopyTo(tmp, 4);
                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;
                    requestBytes = tmp;
                }
            }

			responseBytes = Transmit(requestBytes, default(ConnectionOperation));

			if (responseBytes == null)
			{
				result = new CompositeTypeDefinition();
				result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled == true)
            {
                if (GetPlainResponseCodes().Contains((uint)237) == false)
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
                    if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1)
                    {
						result = new CompositeTypeDefinition();
						result.SetMode(ResultCode.InvalidResponse);
                        result.SetDescription(errorSource);
                        return result;
                    }
                    sequenceNumber = block.GetLength();
                    responseBytes = block.GetData();
                }
            }
        }
        finally
        {
            if (lockTaken == true)
            {
                Monitor.Exit(syncLock);
            }
        }

		using (MemoryStream stream = new MemoryStream(responseBytes))
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				try
				{
					result = CompositeTypeDefinition.Deserialize(br);
				}
				catch (EndOfStreamException)
				{
					result = new CompositeTypeDefinition();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new CompositeTypeDefinition();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Operation 238 writes the request with Serialize and reads the reply with DetailRecord4.Load.
	/// </summary>
	public DetailRecord4 ExchangeBalanceRequestToDetailRecord4(BalanceRequest request)
	{

		byte[] requestBytes = null;

		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter bw = new BinaryWriter(ms))
			{
				bw.Write((uint)238);
				request.Serialize(bw);

				bw.Flush();
				bw.Close();

				ms.Flush();
				requestBytes = ms.ToArray();
			}
		}

		DetailRecord4 result = null;
		byte[] responseBytes = null;
		Boolean lockTaken = false;

        try
        {
            if (encryptionEnabled == true)
            {
                Monitor.Enter(syncLock, ref lockTaken);

                if (GetPlainRequestCodes().Contains((uint)238) == false)
                {
                    requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
                }
                else
                {
                    byte[] tmp = new byte[requestBytes.Length + 4];
                    requestBytes.CopyTo(tmp, 4);
                    tmp[0] = 0;
                    tmp[1] = 0;
                    tmp[2] = 0;
                    tmp[3] = 0;
                    requestBytes = tmp;
                }
            }

			responseBytes = Transmit(requestBytes, default(ConnectionOperation));

			if (responseBytes == null)
			{
				result = new DetailRecord4();
				result.SetMode(ResultCode.InvalidResponse);
                result.SetDescription(errorSource);
                return result;
            }

            if (encryptionEnabled == true)
            {
                if (GetPlainResponseCodes().Contains((uint)238) == false)
                {
                    DataBlock block = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
                    // This is the same acceptance rule as in the other exchanges; a DetailRecord4
                    // reply that fails it leaves sequenceNumber unchanged.
                    if (block == null || block.GetFlags() != request.GetRevision() || block.GetLength() != sequenceNumber + 1)
                    {
						result = new DetailRecord4();
						result.SetMode(ResultCode.InvalidResponse);
                        result.SetDescription(errorSource);
                        return result;
                    }
                    sequenceNumber = block.GetLength();
                    responseBytes = block.GetData();
                }
            }
        }
        finally
        {
            if (lockTaken == true)
            {
                Monitor.Exit(syncLock);
            }
        }

		using (MemoryStream stream = new MemoryStream(responseBytes))
		{
			using (BinaryReader br = new BinaryReader(stream))
			{
				try
				{
					result = DetailRecord4.Load(br);
				}
				catch (EndOfStreamException)
				{
					result = new DetailRecord4();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DetailRecord4();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Lists the opcodes whose requests bypass encryption. The list is backed by ExtendedOpcodes
	/// and searched with LINQ Contains on each encrypted exchange.
	/// </summary>
	private uint[] GetPlainRequestCodes()
	{
		return ExtendedOpcodes;
	}

	/// <summary>
	/// Lists the opcodes whose replies bypass decryption. It is backed by CoreOpcodes, a different
	/// array from the request list.
	/// </summary>
	private uint[] GetPlainResponseCodes()
	{
		return CoreOpcodes;
	}

	/// <summary>
	/// The send key is stored in the receiveBuffer field, and SetSendKey writes that same field, so
	/// this getter and its setter stay paired.
	/// </summary>
	private byte[] GetSendKey()
	{
		return receiveBuffer;
	}

	private void SetSendKey(byte[] key)
	{
		receiveBuffer = key;
	}

	/// <summary>
	/// The receive key lives in receiveKey. Both keys are passed to every EncryptAndSign and
	/// DecryptAndVerify call.
	/// </summary>
	private byte[] GetReceiveKey()
	{
		return receiveKey;
	}

	private void SetReceiveKey(byte[] key)
	{
		receiveKey = key;
	}

	/// <summary>
	/// Creates a new Client for the address and port and turns encryption off, so an exchange right
	/// after Connect goes out unframed. Keys and sequenceNumber are not touched here.
	/// </summary>
	public void Connect(IPAddress address, ushort port)
	{
		RemoteAddress = address;
		RemotePort = port;
		encryptionEnabled = false;
		client = new Client(address, RemotePort);
	}

	/// <summary>
	/// Installs both keys and restarts the sequence at 0. The first encrypted request after this is
	/// signed with 0, and its reply must carry 1.
	/// </summary>
	public void SetKeys(byte[] sendKeyBytes, byte[] receiveKeyBytes)
	{
		SetSendKey(sendKeyBytes);
		SetReceiveKey(receiveKeyBytes);
		sequenceNumber = 0L;
	}

	/// <summary>
	/// Only flips the flag. As soon as it is true, the next exchange uses GetSendKey and
	/// GetReceiveKey, so SetKeys is expected to have run first.
	/// </summary>
	public void SetEncryptionEnabled(bool enabled)
	{
		encryptionEnabled = enabled;
	}

	public void ApplyOptions(DbHelper helper, int count, TimeSpan interval)
	{
        // Not supported in net version - thats why this method is empty
	}

	/// <summary>
	/// Answers at once with NotSupportedInNetVersion and connectionTag. Nothing is sent and the
	/// request is not read.
	/// </summary>
	public FallbackValueProvider CreateNotSupportedForSerializedBlob(SerializedBlob request)
	{
		return new FallbackValueProvider(ResultCode.NotSupportedInNetVersion, connectionTag);
	}

	/// <summary>
	/// Like the method above, this returns a NotSupportedInNetVersion result tagged with
	/// connectionTag without contacting the peer.
	/// </summary>
	public ExtendedResult CreateNotSupportedForConnectionCheckRequest(ConnectionCheckRequest request)
	{
		return new ExtendedResult(ResultCode.NotSupportedInNetVersion, connectionTag);
	}

	/// <summary>
	/// Also returns immediately with NotSupportedInNetVersion and connectionTag. The request
	/// argument is unused.
	/// </summary>
	public DefaultProvider CreateNotSupportedForNotSupportedRequest(NotSupportedRequest request)
	{
		return new DefaultProvider(ResultCode.NotSupportedInNetVersion, connectionTag);
	}

	/// <summary>
	/// Hands the bytes to the Client that Connect built. A null return is what the Exchange methods
	/// treat as an invalid response. Called directly, it sends bytes with no opcode, framing,
	/// encryption or sequence handling added.
	/// </summary>
	public byte[] Transmit(byte[] message, ConnectionOperation operation)
	{
		return client.SendMessage(message, operation);
	}
}


/// <summary>
/// Result with no payload: GetData is null, the view is Table, and the operation and scope are the
/// internal ones. The parameterless constructor gives a NoError result with no exception.
/// </summary>
internal sealed class TableException : ResultBase
{
	public TableException(DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{ }

	public TableException()
	: base(DatabaseErrorCode.NoError, null)
	{}

	public override object GetData()
    {
        return null;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Table;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.Iternal;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.Internal;
	}
}

/// <summary>
/// Result carrying an Account and, optionally, a raw byte payload. A NoDataLoadedError code counts
/// as expected rather than as a real failure.
/// </summary>
internal sealed class NoDataException : ResultBase
{
	private Account account;
	/// <summary>
	/// Set only by the (record, data) constructor. The error constructors leave it null, so
	/// GetPayload returns null for them.
	/// </summary>
	private byte[] payload;

	public Account GetRecord()
	{
		return account;
	}

	public NoDataException(DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{
		account = null;
	}

	/// <summary>
	/// Success constructor: uses NoError with no exception and stores both the account and the
	/// payload.
	/// </summary>
	public NoDataException(Account record, byte[] data)
	: base(DatabaseErrorCode.NoError, null)
	{
		account = record;
		payload = data;
	}

	public byte[] GetPayload()
	{
		return payload;
	}


	/// <summary>
	/// Keeps the account alongside an error, while payload stays null.
	/// </summary>
	public NoDataException(Account record, DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{
		account = record;
	}

	public override object GetData()
    {
        return account;
	}

	public override object[] GetParameters()
    {
        return null;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.Iternal;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.Internal;
	}

	/// <summary>
	/// True only for NoDataLoadedError. Any other code, including NoError, returns false, which
	/// leaves the base class's view of the error unchanged.
	/// </summary>
	public override bool IsExpectedError()
	{
		return GetErrorCode() == DatabaseErrorCode.NoDataLoadedError;
	}
}

/// <summary>
/// Result holding a LookupItem. Unlike the internal results, it reports the
/// BudgetTemplateGroupRequestEdit operation and the BudgetTemplateGroupEdit scope.
/// </summary>
internal sealed class BudgetTemplateGroupEditException : ResultBase
{
	private LookupItem group;

	public BudgetTemplateGroupEditException(DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{
		group = null;
	}

	public BudgetTemplateGroupEditException(LookupItem item)
	: base(DatabaseErrorCode.NoError, null)
	{
		group = item;
	}

	public LookupItem GetGroup()
	{
		return group;
	}

	public BudgetTemplateGroupEditException(LookupItem item, DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{
		group = item;
	}

	public override object GetData()
    {
        return group;
	}

	public override object[] GetParameters()
    {
        return null;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.BudgetTemplateGroupRequestEdit;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.BudgetTemplateGroupEdit;
	}
}

/// <summary>
/// A SaltedKey whose offset is fixed. The int given to the constructor is passed to SaltedKey
/// unchanged.
/// </summary>
internal sealed class MessageSizeLimit : SaltedKey
{
	public MessageSizeLimit(int value) : base(value){}

	/// <summary>
	/// Returns the same constant for every instance, whatever value the constructor received.
	/// </summary>
	public override int KeyOffset()
	{
		return 40000000;
	}
}

/// <summary>
/// Result carrying an EmptyRecord4, tied to the AccountSave operation and the AccountEdit scope.
/// The error-only constructor leaves the record null.
/// </summary>
internal sealed class AccountSaveException : ResultBase
{
	private EmptyRecord4 account;

	public AccountSaveException(DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{
		account = null;
	}

	public AccountSaveException(EmptyRecord4 record)
	: base(DatabaseErrorCode.NoError, null)
	{
		account = record;
	}

	public EmptyRecord4 GetAccount()
	{
		return account;
	}

	public AccountSaveException(EmptyRecord4 record, DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{
		account = record;
	}

	public override object GetData()
    {
        return account;
	}

	public override object[] GetParameters()
    {
        return null;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.AccountSave;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.AccountEdit;
	}
}

/// <summary>
/// Result carrying an array of SlotRange, shown in Table view. The error-only constructor leaves
/// the array null.
/// </summary>
internal sealed class RecordArrayException : ResultBase
{
	private SlotRange[] records;

	public SlotRange[] GetRecords()
	{
		return records;
	}

	public RecordArrayException(DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{
		records = null;
	}

	public RecordArrayException(SlotRange[] items)
	: base(DatabaseErrorCode.NoError, null)
	{
		records = items;
	}

	public RecordArrayException(SlotRange[] items, DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{
		records = items;
	}

	public override object GetData()
    {
        return records;
	}

	/// <summary>
	/// Returns the same array as GetData, typed as object[] through array covariance. Storing a
	/// non-SlotRange value through this reference throws ArrayTypeMismatchException at run time.
	/// </summary>
	public override object[] GetParameters()
    {
        return records;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Table;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.Iternal;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.Internal;
	}
}

/// <summary>
/// Catch-all result that has only an error constructor: no data, no parameters, Single view, and
/// the internal operation and scope.
/// </summary>
internal sealed class UnknownException : ResultBase
{
	public UnknownException(DatabaseErrorCode errorCode, Exception exception)
	: base(errorCode, exception)
	{ }

	public override object GetData()
    {
        return null;
	}

	public override object[] GetParameters()
    {
        return null;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.Iternal;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.Internal;
	}
}
