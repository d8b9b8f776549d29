using System;
using System.IO;
using System.Linq;
using System.Threading;
using TortaRo;

/// <summary>
/// The exchanges for opcodes 44-65, 77-87, 132-153 and 220-230, built on the same steps as
/// SendRequestCode1: the opcode and request body, the plain prefix or AesPayloadCodec with the
/// current sequence number while encryption is on, and a reply that fails transport,
/// verification or parsing returned as InvalidResponse.
/// </summary>
internal sealed partial class ProtocolClient : IQueryGateway
{
	public DeleteResult SendRequest44(CodePacket request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(44u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DeleteResult result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(44u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new DeleteResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(44u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DeleteResult();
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
					result = DeleteResult.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DeleteResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DeleteResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public SingleItemRecord SendRequest45(NamedRecord2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(45u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		SingleItemRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(45u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new SingleItemRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(45u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new SingleItemRecord();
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
					result = SingleItemRecord.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new SingleItemRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new SingleItemRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ScalarResult SendRequest46(ConfigRequest3 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(46u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ScalarResult result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(46u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ScalarResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(46u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ScalarResult();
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
					result = ScalarResult.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ScalarResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ScalarResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public BinaryPayloadEntry SendRequest47(BlobRecord4 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(47u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		BinaryPayloadEntry result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(47u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new BinaryPayloadEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(47u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new BinaryPayloadEntry();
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
					result = BinaryPayloadEntry.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new BinaryPayloadEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new BinaryPayloadEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public KeyedTextEntry SendRequest48(BalanceRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(48u);
				request.Serialize(binaryWriter);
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
				if (!GetPlainRequestCodes().Contains(48u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(48u))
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


	public SaveResponse SendRequest49(StatusRecord2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(49u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		SaveResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(49u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new SaveResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(49u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new SaveResponse();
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
					result = SaveResponse.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new SaveResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new SaveResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public EntryCollection SendRequest50(OffsetRecord2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(50u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		EntryCollection result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(50u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new EntryCollection();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(50u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new EntryCollection();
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
					result = EntryCollection.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new EntryCollection();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new EntryCollection();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public DataModel SendRequest51(DateRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(51u);
				request.Write(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DataModel result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(51u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new DataModel();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(51u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DataModel();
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
					result = DataModel.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DataModel();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DataModel();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public KeyedTextEntry SendRequest52(PositionedPayload request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(52u);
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
				if (!GetPlainRequestCodes().Contains(52u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(52u))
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


	public ResourceState SendRequest53(CodedRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(53u);
				request.Write(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ResourceState result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(53u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ResourceState();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(53u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ResourceState();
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
					result = ResourceState.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ResourceState();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ResourceState();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public DataModel SendRequest54(IndexedRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(54u);
				request.Save(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DataModel result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(54u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new DataModel();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(54u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DataModel();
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
					result = DataModel.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DataModel();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DataModel();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public TableResult4 SendRequest55(ConfigRequest4 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(55u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		TableResult4 result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(55u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new TableResult4();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(55u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new TableResult4();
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
					result = TableResult4.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new TableResult4();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new TableResult4();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public DataModel SendRequest56(BatchAltRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(56u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DataModel result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(56u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new DataModel();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(56u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DataModel();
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
					result = DataModel.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DataModel();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DataModel();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public DataModel SendRequest57(ExtendedDataRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(57u);
				request.WriteFields(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DataModel result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(57u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new DataModel();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(57u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DataModel();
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
					result = DataModel.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DataModel();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DataModel();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public DetailTable SendRequest58(LookupRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(58u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DetailTable result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(58u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new DetailTable();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(58u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DetailTable();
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
					result = DetailTable.ReadTable(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DetailTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DetailTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ScalarEntry SendRequest59(DocumentPayload request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(59u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ScalarEntry result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(59u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ScalarEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(59u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ScalarEntry();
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
					result = ScalarEntry.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ScalarEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ScalarEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public RecordSnapshot SendRequest60(FlagRecord2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(60u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		RecordSnapshot result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(60u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new RecordSnapshot();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(60u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new RecordSnapshot();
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
					result = RecordSnapshot.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new RecordSnapshot();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new RecordSnapshot();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public FileSegment SendRequest61(FileRequest2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(61u);
				request.Write(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		FileSegment result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(61u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new FileSegment();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(61u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new FileSegment();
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
					result = FileSegment.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new FileSegment();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new FileSegment();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ReportPackage SendAccessCheckRequest(AccessCheckRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(62u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ReportPackage result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(62u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ReportPackage();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(62u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ReportPackage();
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
					result = ReportPackage.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ReportPackage();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ReportPackage();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ScalarNode SendReportLayoutRequest(ReportLayoutRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(63u);
				request.WriteLayout(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ScalarNode result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(63u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ScalarNode();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(63u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ScalarNode();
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
					result = ScalarNode.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ScalarNode();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ScalarNode();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ReportSegmentation SendSegmentationRequest(ListRequest3 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(64u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ReportSegmentation result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(64u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ReportSegmentation();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(64u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ReportSegmentation();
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
					result = ReportSegmentation.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ReportSegmentation();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ReportSegmentation();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ExchangeReply68 SendPeriodSnapshotRequest(PeriodSnapshot request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(65u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ExchangeReply68 result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(65u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ExchangeReply68();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(65u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ExchangeReply68();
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
					result = ExchangeReply68.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ExchangeReply68();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ExchangeReply68();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public CallResult ExchangeOpcode77(LockRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(77u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		CallResult result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(77u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new CallResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(77u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new CallResult();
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
					result = CallResult.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new CallResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new CallResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public CallResult ExchangeOpcode78(LockRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(78u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		CallResult result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(78u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new CallResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(78u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new CallResult();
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
					result = CallResult.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new CallResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new CallResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public SchemaDefinition ExchangeOpcode79(PayloadRecord4 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(79u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		SchemaDefinition result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(79u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new SchemaDefinition();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(79u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new SchemaDefinition();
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
					result = SchemaDefinition.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new SchemaDefinition();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new SchemaDefinition();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public DatabaseSchema ExchangeOpcode80(PayloadRecord4 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(80u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DatabaseSchema result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(80u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new DatabaseSchema();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(80u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DatabaseSchema();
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
					result = DatabaseSchema.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DatabaseSchema();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DatabaseSchema();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public SchemaDefinition2 ExchangeOpcode81(PayloadRecord4 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(81u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		SchemaDefinition2 result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(81u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new SchemaDefinition2();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(81u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new SchemaDefinition2();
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
					result = SchemaDefinition2.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new SchemaDefinition2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new SchemaDefinition2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public TableDescriptor2 ExchangeOpcode82(PayloadRecord4 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(82u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		TableDescriptor2 result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(82u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new TableDescriptor2();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(82u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new TableDescriptor2();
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
					result = TableDescriptor2.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new TableDescriptor2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new TableDescriptor2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ItemResult3 ExchangeOpcode83(PayloadRecord4 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(83u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ItemResult3 result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(83u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ItemResult3();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(83u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ItemResult3();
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
					result = ItemResult3.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ItemResult3();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ItemResult3();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ColumnTable ExchangeOpcode84(DatedBlob request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(84u);
				request.Save(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ColumnTable result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(84u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ColumnTable();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(84u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ColumnTable();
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
					result = ColumnTable.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ColumnTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ColumnTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public RecordWithItems ExchangeOpcode85(ListPacket request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(85u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		RecordWithItems result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(85u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new RecordWithItems();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(85u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new RecordWithItems();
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
					result = RecordWithItems.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new RecordWithItems();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new RecordWithItems();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public TableDescriptor ExchangeOpcode86(FlagPayload request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(86u);
				request.Save(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		TableDescriptor result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(86u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new TableDescriptor();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(86u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new TableDescriptor();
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
					result = TableDescriptor.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new TableDescriptor();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new TableDescriptor();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public IntArrayRecord ExchangeOpcode87(DataRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(87u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		IntArrayRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(87u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new IntArrayRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(87u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new IntArrayRecord();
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
					result = IntArrayRecord.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new IntArrayRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new IntArrayRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public StatusResponse ExchangeConfigure(SerializedRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(132u);
				request.Write(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		StatusResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(132u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new StatusResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(132u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new StatusResponse();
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
					result = StatusResponse.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new StatusResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new StatusResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public SerializedValue ExchangeCatalog(CatalogRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(133u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		SerializedValue result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(133u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new SerializedValue();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(133u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new SerializedValue();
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
					result = SerializedValue.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new SerializedValue();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new SerializedValue();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ParameterEntry ExchangeSession(TaggedBlob2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(134u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ParameterEntry result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(134u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ParameterEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(134u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ParameterEntry();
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
					result = ParameterEntry.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ParameterEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ParameterEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public RecordSetTable ExchangeDeviceInfo(DataBlockRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(135u);
				request.WriteBody(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		RecordSetTable result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(135u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new RecordSetTable();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(135u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new RecordSetTable();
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
					result = RecordSetTable.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new RecordSetTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new RecordSetTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public DetailResponse ExchangeConfig(Chunk request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(136u);
				request.Save(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		DetailResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(136u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new DetailResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(136u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new DetailResponse();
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
					result = DetailResponse.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new DetailResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new DetailResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public KeyedTextEntry ExchangeStatus(Chunk request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(137u);
				request.Save(binaryWriter);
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
				if (!GetPlainRequestCodes().Contains(137u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(137u))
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


	public KeyEntry ExchangeProfile(ProfileRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(138u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		KeyEntry result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(138u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new KeyEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(138u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new KeyEntry();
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
					result = KeyEntry.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new KeyEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new KeyEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ObjectReferenceItem ExchangeTelemetry(AddRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(139u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ObjectReferenceItem result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(139u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ObjectReferenceItem();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(139u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ObjectReferenceItem();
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
					result = ObjectReferenceItem.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ObjectReferenceItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ObjectReferenceItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ItemRecord ExchangeChannel(ChannelRequest2 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(140u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ItemRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(140u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ItemRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(140u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ItemRecord();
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
					result = ItemRecord.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ItemRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ItemRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public NestedGraphRecord ExchangeFirmware(ChunkBlob request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(141u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		NestedGraphRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(141u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new NestedGraphRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(141u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new NestedGraphRecord();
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
					result = NestedGraphRecord.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new NestedGraphRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new NestedGraphRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public FieldSetResult ExchangeFrame142(NumberedRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(142u);
				request.Save(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		FieldSetResult result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(142u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new FieldSetResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(142u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new FieldSetResult();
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
					result = FieldSetResult.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new FieldSetResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new FieldSetResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public KeyedTextEntry ExchangeFrame143(NumberedRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(143u);
				request.Save(binaryWriter);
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
				if (!GetPlainRequestCodes().Contains(143u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(143u))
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


	public NamedRecord ExchangeExport144(ExportRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(144u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		NamedRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(144u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new NamedRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(144u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new NamedRecord();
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
					result = NamedRecord.ReadNamedRecord(reader);
				}
				catch (EndOfStreamException)
				{
					result = new NamedRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new NamedRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public StatusQueryResponse ExchangeStatus145(FileRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(145u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		StatusQueryResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(145u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new StatusQueryResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(145u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new StatusQueryResponse();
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
					result = StatusQueryResponse.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new StatusQueryResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new StatusQueryResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ConfigResponse ExchangeConfig146(SerializedChunk request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(146u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ConfigResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(146u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ConfigResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(146u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ConfigResponse();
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
					result = ConfigResponse.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ConfigResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ConfigResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public RecordTable ExchangeProbe147(PayloadRecord3 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(147u);
				request.Write(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		RecordTable result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(147u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new RecordTable();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(147u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new RecordTable();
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
					result = RecordTable.ReadTree(reader);
				}
				catch (EndOfStreamException)
				{
					result = new RecordTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new RecordTable();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ReferenceRecord4 ExchangeScan148(BinaryBlobItem request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(148u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ReferenceRecord4 result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(148u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ReferenceRecord4();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(148u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ReferenceRecord4();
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
					result = ReferenceRecord4.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ReferenceRecord4();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ReferenceRecord4();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public KeyedTextEntry ExchangeScan149(BinaryBlobItem request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(149u);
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
				if (!GetPlainRequestCodes().Contains(149u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(149u))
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


	public SingleItemEntry ExchangeRead150(ReadRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(150u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		SingleItemEntry result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(150u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new SingleItemEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(150u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new SingleItemEntry();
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
					result = SingleItemEntry.ReadState(reader);
				}
				catch (EndOfStreamException)
				{
					result = new SingleItemEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new SingleItemEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public WriteResponse ExchangeWrite151(IdentityInsertRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(151u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		WriteResponse result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(151u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new WriteResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(151u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new WriteResponse();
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
					result = WriteResponse.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new WriteResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new WriteResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ValueEntry ExchangeList152(ListRequest request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(152u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ValueEntry result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(152u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ValueEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(152u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ValueEntry();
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
					result = ValueEntry.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ValueEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ValueEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ViewSchema ExchangeReset153(ByteBlobRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(153u);
				request.WriteBlob(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ViewSchema result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(153u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ViewSchema();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(153u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ViewSchema();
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
					result = ViewSchema.ReadView(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ViewSchema();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ViewSchema();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ParameterItem ExchangeOpcode220(IndexedBlob request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(220u);
				request.Write(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ParameterItem result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(220u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ParameterItem();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(220u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ParameterItem();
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
					result = ParameterItem.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ParameterItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ParameterItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public KeyedTextEntry ExchangeOpcode221(IndexedBlob request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(221u);
				request.Write(binaryWriter);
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
				if (!GetPlainRequestCodes().Contains(221u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(221u))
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


	public ObjectRefRecord ExchangeOpcode222(CountedNamedMessage request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(222u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ObjectRefRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(222u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ObjectRefRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(222u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ObjectRefRecord();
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
					result = ObjectRefRecord.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ObjectRefRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ObjectRefRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ReferenceRecord ExchangeOpcode223(NamedAmountRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(223u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ReferenceRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(223u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ReferenceRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(223u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ReferenceRecord();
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
					result = ReferenceRecord.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ReferenceRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ReferenceRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public SensorReport ExchangeOpcode224(TaggedBlob request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(224u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		SensorReport result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(224u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new SensorReport();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(224u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new SensorReport();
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
					result = SensorReport.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new SensorReport();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new SensorReport();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public TableSchema ExchangeOpcode225(BinaryPayloadPacket request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(225u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		TableSchema result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(225u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new TableSchema();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(225u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new TableSchema();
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
					result = TableSchema.ReadSchema(reader);
				}
				catch (EndOfStreamException)
				{
					result = new TableSchema();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new TableSchema();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public ExtendedRecord ExchangeOpcode226(VersionedRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(226u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		ExtendedRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(226u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new ExtendedRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(226u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new ExtendedRecord();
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
					result = ExtendedRecord.ReadData(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ExtendedRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new ExtendedRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public KeyedTextEntry ExchangeOpcode227(VersionedRecord request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(227u);
				request.Serialize(binaryWriter);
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
				if (!GetPlainRequestCodes().Contains(227u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(227u))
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


	public HolderNode ExchangeOpcode228(ExtendedPayload request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(228u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		HolderNode result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(228u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new HolderNode();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(228u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new HolderNode();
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
					result = HolderNode.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new HolderNode();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new HolderNode();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public RefItem ExchangeOpcode229(DetailedRecord3 request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(229u);
				request.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		RefItem result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(229u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new RefItem();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(229u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new RefItem();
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
					result = RefItem.ReadFrom(reader);
				}
				catch (EndOfStreamException)
				{
					result = new RefItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new RefItem();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}


	public TextRefRecord ExchangeOpcode230(DiagnosticsCommand request)
	{
		byte[] requestBytes = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(230u);
				request.WriteTo(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				requestBytes = memoryStream.ToArray();
			}
		}
		TextRefRecord result = null;
		byte[] responseBytes = null;
		bool lockTaken = false;
		try
		{
			if (encryptionEnabled)
			{
				Monitor.Enter(syncLock, ref lockTaken);
				if (!GetPlainRequestCodes().Contains(230u))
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
			responseBytes = Transmit(requestBytes, default(ConnectionOperation));
			if (responseBytes == null)
			{
				result = new TextRefRecord();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;
			}
			if (encryptionEnabled && !GetPlainResponseCodes().Contains(230u))
			{
				DataBlock decoded = AesPayloadCodec.DecryptAndVerify(responseBytes, GetSendKey(), GetReceiveKey());
				if (decoded == null || decoded.GetFlags() != request.GetRevision() || decoded.GetLength() != sequenceNumber + 1)
				{
					result = new TextRefRecord();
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
					result = TextRefRecord.Read(reader);
				}
				catch (EndOfStreamException)
				{
					result = new TextRefRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
				catch (IOException)
				{
					result = new TextRefRecord();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
				}
			}
		}
		return result;
	}
}
