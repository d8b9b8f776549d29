using System;
using System.IO;
using System.Linq;
using System.Threading;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{
	private System.Net.IPAddress RemoteAddress;

	private ushort RemotePort;

	private TortaRo.Client client;

	/// <summary>
	/// Holds the last accepted reply number. It is used to sign the next encrypted request and must
	/// be matched by that reply plus one. It is read and written only while syncLock is held.
	/// </summary>
	private long sequenceNumber;

	private bool encryptionEnabled;

	private byte[] receiveBuffer;

	private byte[] receiveKey;

	private readonly string errorSource = StatusMessages.StatusMessage001();

	/// <summary>
	/// Guards sequenceNumber and the encrypt, transmit and verify sequence while encryption is on.
	/// </summary>
	private object syncLock = new object();

	private readonly string connectionTag = StatusMessages.StatusMessage002();

	public ProtocolClient()
	{
	}

	/// <summary>
	/// This list holds the same values as CoreOpcodes, plus 108.
	/// </summary>
	private static readonly uint[] ExtendedOpcodes = new uint[5]
	{
		0u, 1u, 2u, 107u, 108u
	};

	internal static readonly uint[] CoreOpcodes = new uint[4]
	{
		0u, 1u, 2u, 107u
	};

	/// <summary>
	/// Builds one request frame, sends it, and turns any missing, unverifiable or unparsable reply
	/// into a result whose mode is InvalidResponse and whose description is errorSource. Every
	/// SendRequestCodeN below follows the same steps and differs only in opcode, payload type,
	/// reply type and the transmit operation.
	/// </summary>
	public ByteTripleItem SendRequestCode0(BlobRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				// Only this method writes an extra 4-byte zero before the opcode when encryption
				// is off. BinaryWriter writes a uint as 4 little-endian bytes, so the frame starts
				// with 8 zero bytes, then the body. With encryption on and opcode 0 in the plain
				// list, the zero prefix at 80 produces the same 8 leading zero bytes.
				if (!encryptionEnabled)
				{
					binaryWriter.Write(0u);
				}
				binaryWriter.Write(0u);
				request.Write(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ByteTripleItem result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				// The lock is taken only while encryption is on, and it stays held through
				// signing, Transmit and reply verification. That keeps the sequence number used to
				// sign a request together with the reply check and the update at 107, so two
				// concurrent calls cannot sign with the same number or advance it out of order.
				// With encryption off no lock is taken and sequenceNumber is not touched.
				Monitor.Enter(syncLock, ref lockTaken);
				// Whether this opcode is sent unencrypted is decided by GetPlainRequestCodes. That
				// is separate from the reply side at 97, so a request can go out plain while its
				// reply is still decrypted and verified, or the other way round.
				if (!GetPlainRequestCodes().Contains(0u))
				{
					// The revision and the current sequence number go into the signature. The
					// reply is later checked against both values.
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					// Requests listed as plain are not encrypted while encryption is on, but they
					// get four zero bytes in front. A 12-byte frame is sent as 16 bytes, with the
					// opcode starting at offset 4.
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			// Opcode 0 uses ReadAndWrite. The other requests in this class use Write.
			responseBytes = Transmit(requestBytes, ConnectionOperation.ReadAndWrite);
			// A null from Transmit is reported as InvalidResponse and is not thrown. Because this
			// happens before verification, sequenceNumber is left unchanged.
			if (responseBytes == null)
			{
				result = new ByteTripleItem();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			// A reply for an opcode listed in GetPlainResponseCodes is parsed as received. It gets
			// no revision or sequence check, and sequenceNumber is not advanced.
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(0u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				// A reply is accepted only if it decrypts and verifies, carries the request's
				// revision in its flags, and carries a length of exactly sequenceNumber + 1. For
				// example, with sequenceNumber at 41 only a reply numbered 42 passes. A reply
				// numbered 41 or 43 is rejected and sequenceNumber stays at 41.
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ByteTripleItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				// The counter advances only after every check has passed, so a rejected reply
				// leaves it unchanged for the next request. After a reply numbered 42, the next
				// request is signed with 42.
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			// Early returns inside the try still pass through here. lockTaken is false whenever
			// encryption was off, and also when Enter did not complete, so Exit runs only for a
			// lock this call actually holds.
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		// Parsing runs after the lock is released, because it no longer reads or writes shared
		// state. Only end-of-stream and other IO exceptions become InvalidResponse. Any other
		// exception thrown by the reader escapes to the caller.
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = ByteTripleItem.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ByteTripleItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ByteTripleItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public ResourceBundle SendRequestCode1(ClientVersionRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				// Opcode 1 as a 4-byte little-endian prefix, followed by the request body. Unlike
				// opcode 0, no extra zero word is written here when encryption is off.
				binaryWriter.Write(1u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ResourceBundle result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				// Same steps as SendRequestCode0, keyed on opcode 1.
				if (!GetPlainRequestCodes().Contains(1u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new ResourceBundle();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(1u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				// Same acceptance rule as opcode 0: the flags must equal the request revision and
				// the length must equal sequenceNumber + 1.
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ResourceBundle();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = ResourceBundle.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ResourceBundle();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ResourceBundle();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public DataResponse SendRequestCode2(FileChunkRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(2u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DataResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(2u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new DataResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(2u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DataResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = DataResponse.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DataResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DataResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public InfoResponse SendRequestCode3(IndexedRecord2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(3u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		InfoResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(3u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new InfoResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(3u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new InfoResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = InfoResponse.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new InfoResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new InfoResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public HierarchyTable SendRequestCode4(BinaryPacket request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(4u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		HierarchyTable result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(4u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new HierarchyTable();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(4u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new HierarchyTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = HierarchyTable.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new HierarchyTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new HierarchyTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public ScalarRecord SendRequestCode5(CountRecord2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(5u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ScalarRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(5u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new ScalarRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(5u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ScalarRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = ScalarRecord.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ScalarRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ScalarRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public KeyedTextEntry SendRequestCode6(CountRecord2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(6u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		KeyedTextEntry result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(6u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(6u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = KeyedTextEntry.Deserialize(reader);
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

	public ResultValue SendRequestCode7(SerializableEntry request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(7u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ResultValue result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(7u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new ResultValue();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(7u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ResultValue();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = ResultValue.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ResultValue();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ResultValue();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public GroupResponse SendRequestCode8(OutgoingRequest8 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(8u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		GroupResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(8u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new GroupResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(8u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new GroupResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = GroupResponse.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new GroupResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new GroupResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public ReferenceEntry SendRequestCode9(SequencedMessage2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(9u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ReferenceEntry result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(9u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new ReferenceEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(9u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ReferenceEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = ReferenceEntry.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ReferenceEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ReferenceEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}

	public TableDefinition2 SendRequestCode10(EntryListRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(10u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		TableDefinition2 result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(10u))
				{
					requestBytes = AesPayloadCodec.EncryptAndSign(requestBytes, GetSendKey(), GetReceiveKey(), request.GetRevision(), sequenceNumber);
				}
				else
				{
					byte[] framed = new byte[requestBytes.Length + 4];
					requestBytes.CopyTo(framed, 4);
					framed[0] = 0;
					framed[1] = 0;
					framed[2] = 0;
					framed[3] = 0;
					requestBytes = framed;
				}
			}
			responseBytes = Transmit(requestBytes, ConnectionOperation.Write);
			if (responseBytes == null)
			{
				result = new TableDefinition2();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(10u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new TableDefinition2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}
				sequenceNumber = decoded.GetLength();
				responseBytes = decoded.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(syncLock);
			}
		}
		using (MemoryStream input = new MemoryStream(responseBytes))
		{
			using (BinaryReader reader = new BinaryReader(input))
			{
				try
				{
					result = TableDefinition2.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new TableDefinition2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new TableDefinition2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}
}
