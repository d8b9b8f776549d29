/*
 * Sends numbered requests to a remote endpoint and turns each reply into a typed result object,
 * with one method for each request code from 165 to 175. Each method writes the code as a
 * four-byte unsigned integer, then the request's own fields. When encryption is on, it either
 * seals those bytes with AesPayloadCodec or, for codes on the plain-request list, puts four zero
 * bytes in front. Transmit sends the payload; an encrypted reply is opened, checked against the
 * request's revision and the next sequence number, and that number is stored in the shared
 * sequenceNumber field. Sealing, sending and the sequence update run under syncLock, and parsing
 * runs after the lock is released.
 */
using System;
using System.IO;
using TortaRo;

internal sealed partial class ProtocolClient : IQueryGateway
{
	/// <summary>
	/// Sends request code 165 with a RecordListRequest and returns the reply as an ItemSource. A
	/// missing, unverifiable or too-short reply gives an ItemSource marked InvalidResponse with
	/// errorSource as its description, rather than an exception. Every method below repeats these
	/// steps; they differ in code, request and result types, and serializer method names.
	/// </summary>
	public ItemSource Exchange165(RecordListRequest requestData)
	{
		byte[] stream = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				// BinaryWriter writes a uint as four little-endian bytes, so 165 goes out as A5 00
				// 00 00 ahead of the request fields, and the far side must read the code before
				// the body.
				binaryWriter.Write(165u);
				requestData.Serialize(binaryWriter);
				binaryWriter.Flush();
				// Closing the writer also closes memoryStream, but MemoryStream.ToArray still
				// returns the written bytes of a closed stream, so the copy taken next is
				// complete.
				binaryWriter.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		ItemSource result = null;
		byte[] response = null;
		// lockTaken stays false when encryption is off, so the finally block calls Monitor.Exit
		// only if this call really entered syncLock.
		bool lockTaken = false;
		try
		{
			if (this.encryptionEnabled)
			{
				// The lock is held from here through Transmit and the sequence update, so two
				// encrypted exchanges on this client cannot both seal with the same
				// sequenceNumber. With encryption off, no lock is taken.
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				// GetPlainRequestCodes lists request codes that are sent unsealed even while
				// encryption is on; Contains scans it on every call.
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 165u))
				{
					// The sealed payload carries the request's revision and the current
					// sequenceNumber, the same two values the reply is checked against further
					// down.
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					// A plain request on an encrypted connection gets four zero bytes in front of
					// the unchanged payload. For example, a 20-byte body becomes a 24-byte array,
					// with the original bytes starting at index 4.
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			// On an encrypted connection syncLock is still held here. A null reply is the
			// transport failure handled in this method; any exception from Transmit reaches the
			// caller after finally releases the lock.
			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new ItemSource();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			// The reply is decrypted only when encryption is on and 165 is not on the
			// plain-response list; otherwise the raw bytes are parsed as they are. The request and
			// response lists are checked separately, so a code can go out sealed and come back
			// plain, or the reverse.
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 165u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				// The reply is accepted only if it opens and verifies, echoes the request's
				// revision, and carries exactly sequenceNumber + 1. Example: with sequenceNumber
				// 41 at sealing time, the reply must report 42; a reply reporting 41 or 43 is
				// rejected and sequenceNumber stays 41.
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new ItemSource();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				// Taking the reply's value moves the counter up by one for each accepted encrypted
				// reply, from 41 to 42 in the example, and the next sealed request uses 42.
				// Rejected replies, and replies on the plain-response list, leave the counter
				// unchanged.
				this.sequenceNumber = fileData.GetLength();
				// From here on response holds the decrypted body, so the parser sees the same
				// layout whether or not the reply was sealed.
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}
		
		// Parsing runs after syncLock is released, so a slow or failing parser does not hold up
		// other exchanges on this client.
		using (MemoryStream memoryStream2 = new MemoryStream(response))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream2))
			{
				try
				{
					result = ItemSource.Deserialize(binaryReader);
				}
				catch (EndOfStreamException)
				{
					result = new ItemSource();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new ItemSource();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Request 166 takes a RecordIdRequest and yields a SingleResult, following the same seal,
	/// send, verify and parse sequence as Exchange165.
	/// </summary>
	public SingleResult Exchange166(RecordIdRequest requestData)
	{
		byte[] stream = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(166u);
				requestData.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		SingleResult result = null;
		byte[] response = null;
		bool lockTaken = false;
		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				// Whether 166 is sealed depends on its presence in the plain-request list, which
				// is read again on every call.
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 166u))
				{
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			// A null reply returns before any decryption, so sequenceNumber does not advance when
			// nothing came back.
			if (response == null)
			{
				result = new SingleResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 166u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				// A reply that decrypts but reports a different revision than
				// requestData.GetRevision() is still rejected, as is a reply whose sequence value
				// is not one above the stored counter.
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new SingleResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				response = fileData.GetData();
			}
		}
		finally
		{
			// Because the release sits in finally, syncLock is freed on the early InvalidResponse
			// returns and on exceptions alike.
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}
		
		using (MemoryStream memoryStream2 = new MemoryStream(response))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream2))
			{
				try
				{
					// SingleResult.Deserialize reads from the plain or decrypted body; if it needs
					// more bytes than the reply holds, the handlers below turn that into
					// InvalidResponse.
					result = SingleResult.Deserialize(binaryReader);
				}
				catch (EndOfStreamException)
				{
					result = new SingleResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new SingleResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Request 167 takes the same RecordIdRequest type as 166 but parses the reply as a
	/// KeyedTextEntry.
	/// </summary>
	public KeyedTextEntry Exchange167(RecordIdRequest requestData)
	{
		byte[] stream = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(167u);
				requestData.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		KeyedTextEntry result = null;
		byte[] response = null;
		bool lockTaken = false;
		try
		{
			if (this.encryptionEnabled)
			{
				// Entering syncLock here serialises this exchange with every other encrypted
				// exchange on the same client, including the methods for other codes.
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 167u))
				{
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 167u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				// A null result from DecryptAndVerify is checked first, so a reply that fails to
				// open never reaches GetFlags or GetLength.
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				// Replacing response with the decrypted data means the KeyedTextEntry parser never
				// sees the sealed wrapper.
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}
		
		using (MemoryStream memoryStream2 = new MemoryStream(response))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream2))
			{
				try
				{
					// The reader is positioned at the start of the body, so
					// KeyedTextEntry.Deserialize must read its fields in the order the far side
					// wrote them.
					result = KeyedTextEntry.Deserialize(binaryReader);
				}
				catch (EndOfStreamException)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Request 168 sends a ModifyRequest and parses the reply through ModifyResult.Read rather than
	/// a Deserialize method.
	/// </summary>
	public ModifyResult Exchange168(ModifyRequest requestData)
	{
		byte[] stream = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(168u);
				requestData.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		ModifyResult result = null;
		byte[] response = null;
		bool lockTaken = false;
		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 168u))
				{
					// The revision passed here comes from the ModifyRequest itself, so the reply
					// check further down compares against the same request object.
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new ModifyResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 168u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				// If the reply's sequence value is off by any amount, the stored counter is left
				// as it was and the caller gets InvalidResponse.
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new ModifyResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}

		using (MemoryStream memoryStream2 = new MemoryStream(response))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream2))
			{
				try
				{
					// ModifyResult.Read is this type's parsing entry point; a short body still
					// falls into the catch blocks below.
					result = ModifyResult.Read(binaryReader);
				}
				catch (EndOfStreamException)
				{
					result = new ModifyResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new ModifyResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Request 169 sends an AddRequest2 and returns a ReferenceEntry2.
	/// </summary>
	public ReferenceEntry2 Exchange169(AddRequest2 requestData)
	{
		byte[] stream = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(169u);
				requestData.Serialize(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		ReferenceEntry2 result = null;
		byte[] response = null;
		bool lockTaken = false;
		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 169u))
				{
					// sequenceNumber is read here without being changed; it changes only when an
					// accepted encrypted reply is stored after Transmit.
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new ReferenceEntry2();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 169u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				// All three reply conditions must hold together; failing any one returns a new
				// ReferenceEntry2 marked InvalidResponse.
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new ReferenceEntry2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}
		
		using (MemoryStream memoryStream2 = new MemoryStream(response))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream2))
			{
				try
				{
					// ReferenceEntry2.Deserialize builds the result from the body bytes after any
					// decryption.
					result = ReferenceEntry2.Deserialize(binaryReader);
				}
				catch (EndOfStreamException)
				{
					result = new ReferenceEntry2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new ReferenceEntry2();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sends request 170. The reply is read as a AttachmentDeleteResult.
	/// </summary>
	public AttachmentDeleteResult Exchange170(RemoveRequest requestData)
	{
		byte[] stream = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				binaryWriter.Write(170u);
				// RemoveRequest writes its fields through Write rather than Serialize; the request
				// code 170 still comes first.
				requestData.Write(binaryWriter);
				binaryWriter.Flush();
				binaryWriter.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		AttachmentDeleteResult result = null;
		byte[] response = null;
		bool lockTaken = false;
		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 170u))
				{
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new AttachmentDeleteResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 170u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				// The revision checked here is the one RemoveRequest reported when the payload was
				// sealed, since GetRevision is called on the same object both times.
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new AttachmentDeleteResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}

		using (MemoryStream memoryStream2 = new MemoryStream(response))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream2))
			{
				try
				{
					// A reply body that ends early makes BinaryReader throw EndOfStreamException,
					// which becomes an AttachmentDeleteResult marked InvalidResponse.
					result = AttachmentDeleteResult.Deserialize(binaryReader);
				}
				catch (EndOfStreamException)
				{
					result = new AttachmentDeleteResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new AttachmentDeleteResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Request 171 sends a RangeMessage and builds a TreeNode5 through its Load method.
	/// </summary>
	public TreeNode5 Exchange171(RangeMessage requestData)
	{
		byte[] stream = null;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(memoryStream))
			{
				writer.Write(171u);
				requestData.Serialize(writer);
				writer.Flush();
				writer.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		TreeNode5 result = null;
		byte[] response = null;
		bool lockTaken = false;

		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 171u))
				{
					// RangeMessage supplies the revision that the reply must echo for this request
					// to succeed.
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new TreeNode5();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 171u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new TreeNode5();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				// The TreeNode5 parser below receives the decrypted bytes, or the raw reply when
				// 171 is on the plain-response list.
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}

		using (MemoryStream responsePaket = new MemoryStream(response))
		{
			using (BinaryReader reader = new BinaryReader(responsePaket))
			{
				try
				{
					// TreeNode5.Load reads the whole result from the reader; I/O errors from it
					// become InvalidResponse results, and exceptions of other types propagate.
					result = TreeNode5.Load(reader);
				}
				catch (EndOfStreamException)
				{
					result = new TreeNode5();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new TreeNode5();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Request 172 sends a VersionedBlobRecord and returns a ContractorInfoResult.
	/// </summary>
	public ContractorInfoResult Exchange172(VersionedBlobRecord requestData)
	{
		#region <Write content.>

		byte[] stream = null;

		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(memoryStream))
			{
				writer.Write(172u);
				// VersionedBlobRecord serializes through Write, after the four-byte code 172.
				requestData.Write(writer);
				writer.Flush();
				writer.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		#endregion

		ContractorInfoResult result = null;

		byte[] response = null;
		bool lockTaken = false;

		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 172u))
				{
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new ContractorInfoResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 172u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				// A verified reply from an earlier exchange carries an older sequence value, so it
				// fails the sequenceNumber + 1 test and is not accepted as this call's answer.
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new ContractorInfoResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}

		using (MemoryStream responsePaket = new MemoryStream(response))
		{
			using (BinaryReader reader = new BinaryReader(responsePaket))
			{
				try
				{
					// ContractorInfoResult.Deserialize parses the body; an empty or truncated
					// reply ends up in the handlers below.
					result = ContractorInfoResult.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new ContractorInfoResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new ContractorInfoResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Request 173 takes the same VersionedBlobRecord as 172 but returns a KeyedTextEntry, like
	/// 167.
	/// </summary>
	public KeyedTextEntry Exchange173(VersionedBlobRecord requestData)
	{
		#region <Write content.>

		byte[] stream = null;

		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(memoryStream))
			{
				writer.Write(173u);
				// Both 172 and 173 serialize the record with Write, so only the leading code tells
				// the far side which request this is.
				requestData.Write(writer);
				writer.Flush();
				writer.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		#endregion

		KeyedTextEntry result = null;

		byte[] response = null;
		bool lockTaken = false;

		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 173u))
				{
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 173u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				// After this assignment the next sealed request on this client, whatever its code,
				// uses the updated counter.
				this.sequenceNumber = fileData.GetLength();
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}

		using (MemoryStream responsePaket = new MemoryStream(response))
		{
			using (BinaryReader reader = new BinaryReader(responsePaket))
			{
				try
				{
					// The same KeyedTextEntry parser as in Exchange167 reads this reply.
					result = KeyedTextEntry.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Request 174 sends a NullableLabelRecord and returns an EditApplyResult.
	/// </summary>
	public EditApplyResult Exchange174(NullableLabelRecord requestData)
	{
		#region <Write content.>

		byte[] stream = null;

		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(memoryStream))
			{
				writer.Write(174u);
				// NullableLabelRecord writes its fields through WriteTo, after the four-byte code
				// 174.
				requestData.WriteTo(writer);
				writer.Flush();
				writer.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		#endregion

		EditApplyResult result = null;

		byte[] response = null;
		bool lockTaken = false;

		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 174u))
				{
					// The sealing step needs both the send and receive keys, and the reply is
					// opened further down with the same pair in the same order.
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new EditApplyResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 174u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new EditApplyResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				// When 174 is on the plain-response list, this block is skipped and the raw reply
				// is parsed with no revision or sequence check.
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}

		using (MemoryStream responsePaket = new MemoryStream(response))
		{
			using (BinaryReader reader = new BinaryReader(responsePaket))
			{
				try
				{
					// EditApplyResult.Deserialize turns the body into the result that is returned.
					result = EditApplyResult.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new EditApplyResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new EditApplyResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Sends request 175. The reply is read as a CheckOutResult.
	/// </summary>
	public CheckOutResult Exchange175(CreateRequest2 requestData)
	{
		#region <Write content.>

		byte[] stream = null;

		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(memoryStream))
			{
				writer.Write(175u);
				// CreateRequest2 serializes through Serialize, following the four-byte code 175.
				requestData.Serialize(writer);
				writer.Flush();
				writer.Close();
				memoryStream.Flush();
				stream = memoryStream.ToArray();
			}
		}

		#endregion

		CheckOutResult result = null;

		byte[] response = null;
		bool lockTaken = false;

		try
		{
			if (this.encryptionEnabled)
			{
				System.Threading.Monitor.Enter(this.syncLock, ref lockTaken);
				if (!System.Linq.Enumerable.Contains<uint>(this.GetPlainRequestCodes(), 175u))
				{
					// If 175 is on the plain-request list, this branch is skipped and the
					// zero-prefixed plain payload goes out instead.
					stream = AesPayloadCodec.EncryptAndSign(stream, this.GetSendKey(), this.GetReceiveKey(), requestData.GetRevision(), this.sequenceNumber);
				}
				else
				{
					byte[] s_32 = new byte[stream.Length + 4];
					stream.CopyTo(s_32, 4);
					s_32[0] = 0;
					s_32[1] = 0;
					s_32[2] = 0;
					s_32[3] = 0;
					stream = s_32;
				}
			}

			response = this.Transmit(stream, ConnectionOperation.Normal);
			if (response == null)
			{
				result = new CheckOutResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(this.errorSource);

				return result;
			}
			if (this.encryptionEnabled && !System.Linq.Enumerable.Contains<uint>(this.GetPlainResponseCodes(), 175u))
			{
				DataBlock fileData = AesPayloadCodec.DecryptAndVerify(response, this.GetSendKey(), this.GetReceiveKey());
				// As in every method here, a rejected reply does not move the counter, so the next
				// sealed request reuses the current value.
				if (fileData == null || fileData.GetFlags() != requestData.GetRevision() || fileData.GetLength() != this.sequenceNumber + 1L)
				{
					result = new CheckOutResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);

					return result;
				}
				this.sequenceNumber = fileData.GetLength();
				// Only after all three checks pass does the decrypted CheckOutResult body replace
				// the sealed reply.
				response = fileData.GetData();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncLock);
			}
		}

		using (MemoryStream responsePaket = new MemoryStream(response))
		{
			using (BinaryReader reader = new BinaryReader(responsePaket))
			{
				try
				{
					// CheckOutResult.Deserialize reads the reply body after syncLock has been
					// released.
					result = CheckOutResult.Deserialize(reader);
				}
				catch (EndOfStreamException)
				{
					result = new CheckOutResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
				catch (System.IO.IOException)
				{
					result = new CheckOutResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(this.errorSource);
				}
			}
		}

		// The caller gets either the parsed CheckOutResult or one marked InvalidResponse, and must
		// check its mode to tell them apart.
		return result;
	}
}
