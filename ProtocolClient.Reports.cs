/*
 * Sends typed requests over one shared channel and turns the replies into typed result objects,
 * with one method for each request code from 198 to 208. Each method writes its 4-byte code and
 * then the request's own serialization. When encryptionEnabled is set, it takes syncLock and
 * either encrypts and signs those bytes with both keys, the request revision and the current
 * sequenceNumber, or, for codes listed by GetPlainRequestCodes, puts four zero bytes in front of
 * them. An encrypted reply must decrypt, match the request revision and carry sequenceNumber + 1;
 * only then does sequenceNumber advance to that value. A null reply, a failed check, or a
 * truncated or unreadable reply returns a new result marked ResultCode.InvalidResponse with
 * errorSource as its description.
 */
using System;
using System.Collections.Generic;
using TortaRo;
using System.IO;
using System.Linq;
using System.Threading;

internal sealed partial class ProtocolClient : IQueryGateway
{

	/// <summary>
	/// Sends request code 198 with a ModelPacket body and decodes the reply as a ValueReference;
	/// the other methods here repeat these steps with their own code and types, so a change to the
	/// framing or the checks must be made in all of them.
	/// </summary>
	public ValueReference SendAckRequest(ModelPacket contractRequest)
	{
		System.Byte[] requestData = null;

		// The writer wraps the memory stream so the code and the body land in one contiguous
		// buffer.
		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// BinaryWriter writes a UInt32 as four little-endian bytes, so code 198 takes the
			// first four bytes and the body starts at offset 4.
			requestWriter.Write((UInt32)198);
			// The body layout is whatever ModelPacket.Serialize writes; this method does not
			// inspect it.
			contractRequest.Serialize(requestWriter);
			requestWriter.Flush();
			// Closing the writer also closes requestStream, but MemoryStream.ToArray still works
			// on a closed stream, so the copy below is valid.
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		// Every path that leaves the method assigns result first.
		ValueReference result = null;
		System.Byte[] responseData = null;
		// Monitor.Enter sets lockTaken only once the lock is actually held, so the finally block
		// never exits a lock that was not acquired, even if Enter itself throws.
		System.Boolean lockTaken = false;


		try
		{
			// The lock is taken only when encryption is on; with encryption off the bytes go to
			// Transmit unchanged, and sequenceNumber is neither read nor changed.
			if (encryptionEnabled == true)
			{
				// Holding syncLock from signing through verification makes the read of
				// sequenceNumber, the exchange and the update one unit, so two callers cannot sign
				// with the same number.
				Monitor.Enter(syncLock, ref lockTaken);

				// The same code, 198, is looked up in both plain-code lists; if the code written
				// above changes, these lookups must change with it.
				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)198))
				{
					// The current sequenceNumber is bound into the signed request, and the reply
					// is expected to carry this number plus one.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					// Plain-listed requests in encrypted mode still get a 4-byte prefix of zeros;
					// for example, a 10-byte request becomes 14 bytes, with the original bytes
					// starting at index 4.
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			// Transmit runs inside the try, so the lock is released even if it throws.
			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			// A null reply from Transmit ends the call with InvalidResponse; the early return
			// still runs the finally block, which releases the lock.
			if (responseData == null)
			{
				result = new ValueReference();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			// The reply decision uses the plain response list, which is separate from the request
			// list, so a reply is decrypted here even when the request went out with the zero
			// prefix, unless 198 is also listed as a plain response.
			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)198))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// The reply is rejected if it failed to decrypt or verify, if its flags differ
				// from the request's revision, or if its length is not exactly one more than
				// sequenceNumber. For example, with sequenceNumber 5, a reply carrying 5 or 7
				// fails and only 6 passes.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new ValueReference();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;

				}

				// The counter moves to the value the reply carried, so 5 becomes 6 and the next
				// request is signed with 6; a rejected reply returns above and leaves the counter
				// as it was.
				sequenceNumber = securedResponse.GetLength();



				// From here on only the decrypted payload is parsed; the raw reply bytes are
				// dropped.
				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		// Parsing happens after the lock is released, because it uses only these local bytes.
		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			// The reader is not disposed separately; disposing responseStream in the finally block
			// releases the buffer.
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// ValueReference.Read defines the reply layout; reading past the end of the
				// payload raises EndOfStreamException.
				result = ValueReference.Read(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				// A truncated reply lands here; EndOfStreamException derives from IOException, so
				// it has to be caught before the general case below.
				result = new ValueReference();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				// Any other IOException gives the same InvalidResponse result, while exceptions of
				// other types propagate to the caller.
				result = new ValueReference();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 199 with a NamedBlobEntry body and decodes a QueryReply, using the same
	/// framing, locking, sequence and error rules as SendAckRequest.
	/// </summary>
	public QueryReply SendQueryRequest(NamedBlobEntry contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// Code 199 is also the value looked up in both plain-code lists below, so the three
			// uses must stay equal.
			requestWriter.Write((UInt32)199);
			contractRequest.Serialize(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		QueryReply result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				// Only the encrypted mode serializes callers here; with encryption off, concurrent
				// calls reach Transmit without this lock.
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)199))
				{
					// The request's revision is signed in, and the reply's flags must later equal
					// that same revision.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					// The new array is four bytes longer, and CopyTo places the request at offset
					// 4 behind the zero prefix.
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new QueryReply();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)199))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// A failed check returns before sequenceNumber changes, so the next request is
				// signed with the same number again.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new QueryReply();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// The new counter value comes from the verified reply, which must equal the
				// previous value plus one.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// QueryReply.Deserialize reads the decrypted payload, or the raw reply when 199 is
				// plain-listed or encryption is off.
				result = QueryReply.Deserialize(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new QueryReply();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new QueryReply();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 200 with a ListRequest2 body and decodes an ItemResponse, following the
	/// same steps as the methods above.
	/// </summary>
	public ItemResponse SendListRequest(ListRequest2 contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// The 4-byte code 200 comes before the body that ListRequest2.Serialize writes.
			requestWriter.Write((UInt32)200);
			contractRequest.Serialize(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		ItemResponse result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				// If 200 appears in the plain request list, the request goes out with a zero
				// prefix instead of being encrypted, but it still holds the lock.
				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)200))
				{
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new ItemResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)200))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// Both the revision echo and the counter step of exactly one must hold before the
				// payload is accepted.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new ItemResponse();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// Only a reply that passes all three checks advances the shared counter.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// Truncated or unreadable payloads are turned into InvalidResponse by the two
				// catch blocks below.
				result = ItemResponse.Deserialize(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new ItemResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new ItemResponse();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 201 with a FlaggedRecord2 body and decodes a TableDefinition; the body is
	/// written through Write rather than Serialize.
	/// </summary>
	public TableDefinition SendItemRequest(FlaggedRecord2 contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// Code 201 goes first, as four little-endian bytes.
			requestWriter.Write((UInt32)201);
			// FlaggedRecord2 writes itself through its Write method onto the same writer, directly
			// after the code.
			contractRequest.Write(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		TableDefinition result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)201))
				{
					// The signing takes the sequenceNumber current under the lock; the reply must
					// come back with that number plus one.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new TableDefinition();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)201))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// For example, with a request revision of 3 and sequenceNumber 8, the reply must
				// carry flags 3 and length 9 to pass.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new TableDefinition();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;

				}

				// After this assignment sequenceNumber is 9 in that example.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// TableDefinition.Read builds the result; a stream error during the read falls
				// back to InvalidResponse.
				result = TableDefinition.Read(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new TableDefinition();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new TableDefinition();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 202 with a SequencedRecord body and decodes a ComplexResult.
	/// </summary>
	public ComplexResult SendRecordRequest(SequencedRecord contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// Code 202 leads the buffer; SendRecordSummaryRequest sends the same request type
			// under code 203.
			requestWriter.Write((UInt32)202);
			contractRequest.Serialize(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		ComplexResult result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)202))
				{
					// The returned array replaces the plain bytes, so Transmit only ever sees the
					// signed form.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new ComplexResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)202))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// A null result from DecryptAndVerify is checked first, so the flags and length
				// are never read from a missing block.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new ComplexResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// The counter update stays inside the locked region, before the finally block
				// releases syncLock.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// ComplexResult.Deserialize reads from the start of the payload; the request code
				// is not repeated in the reply.
				result = ComplexResult.Deserialize(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new ComplexResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new ComplexResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 203 with a SequencedRecord body and decodes a KeyedTextEntry; apart from
	/// the code and the result type, it matches SendRecordRequest.
	/// </summary>
	public KeyedTextEntry SendRecordSummaryRequest(SequencedRecord contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// Code 203 is what separates this request on the wire from the 202 request that
			// carries the same body type.
			requestWriter.Write((UInt32)203);
			contractRequest.Serialize(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		KeyedTextEntry result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)203))
				{
					// The revision passed here comes from the request object, so requests with
					// different revisions expect different flags in their replies.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)203))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// A mismatch in any of the three checks returns InvalidResponse; no partial
				// payload is parsed.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new KeyedTextEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// Together with the check above, this makes the counter increase by exactly one
				// for each accepted encrypted reply.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// KeyedTextEntry.Deserialize consumes the payload; the catch blocks map
				// EndOfStreamException and IOException to InvalidResponse.
				result = KeyedTextEntry.Deserialize(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new KeyedTextEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 204 with a TransferRequest3 body and decodes a StatusResult.
	/// </summary>
	public StatusResult SendTransferRequest(TransferRequest3 contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// Code 204 is the request code written before the TransferRequest3 body.
			requestWriter.Write((UInt32)204);
			contractRequest.Serialize(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		StatusResult result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)204))
				{
					// This branch runs only when encryption is on and 204 is not plain-listed.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new StatusResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)204))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// The same three-part check as in the other methods; for example, with
				// sequenceNumber 0 the first accepted reply must carry 1.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new StatusResult();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// In that example the counter becomes 1.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// StatusResult.Read parses the result; the stream is disposed in the finally block
				// whether or not parsing succeeds.
				result = StatusResult.Read(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new StatusResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new StatusResult();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 205 with a ConfigRequest2 body and decodes a TargetedMessage.
	/// </summary>
	public TargetedMessage SendConfigRequest(ConfigRequest2 contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// The 205 code is written first, and the ConfigRequest2 body follows it.
			requestWriter.Write((UInt32)205);
			contractRequest.Serialize(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		TargetedMessage result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)205))
				{
					// The send and receive keys are both passed in, as they are for decryption
					// below.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new TargetedMessage();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)205))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// A reply that does not match this request's revision or the expected counter
				// value is rejected before its contents are used.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new TargetedMessage();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// The counter advances only after verification, while syncLock is still held.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// TargetedMessage.ReadFrom decodes the reply; only stream exceptions are caught,
				// and other exceptions propagate.
				result = TargetedMessage.ReadFrom(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new TargetedMessage();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new TargetedMessage();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 206 with a ChunkRecord body and decodes a TargetNode; the body is written
	/// through WriteTo.
	/// </summary>
	public TargetNode SendSyncRequest(ChunkRecord contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// Code 206 comes before the body that ChunkRecord.WriteTo emits.
			requestWriter.Write((UInt32)206);
			contractRequest.WriteTo(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		TargetNode result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)206))
				{
					// The signed bytes depend on sequenceNumber, so this call must stay inside the
					// locked region.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new TargetNode();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)206))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// A failed check returns from inside the try, and the finally block still exits
				// syncLock.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new TargetNode();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// Subsequent requests on this client are signed with this new value.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// TargetNode.Load builds the result from the payload.
				result = TargetNode.Load(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new TargetNode();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new TargetNode();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 207 with a BaseMessage body and decodes a ControlReply, using the same
	/// framing and checks as the methods above.
	/// </summary>
	public ControlReply SendControlRequest(BaseMessage contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// Code 207 is written before the body from BaseMessage.WriteTo.
			requestWriter.Write((UInt32)207);
			contractRequest.WriteTo(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		ControlReply result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)207))
				{
					// The request is encrypted only when 207 is absent from the plain request
					// list.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new ControlReply();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)207))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// Both the revision echo and the counter step must hold; with sequenceNumber 12,
				// only a reply carrying 13 is accepted.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new ControlReply();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// The counter moves to 13 in that example.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// ControlReply.Read decodes the result; a truncated payload ends in the
				// EndOfStreamException branch.
				result = ControlReply.Read(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new ControlReply();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new ControlReply();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		return result;
	}

	/// <summary>
	/// Sends request code 208 with a ConfigRequest body and decodes a DetailedEntry; 208 is the
	/// highest code in this set.
	/// </summary>
	public DetailedEntry SendStateRequest(ConfigRequest contractRequest)
	{
		System.Byte[] requestData = null;

		using (var requestStream = new MemoryStream())

		using (System.IO.BinaryWriter requestWriter = new System.IO.BinaryWriter(requestStream))
		{
			// The 208 code is written before the ConfigRequest body.
			requestWriter.Write((UInt32)208);
			contractRequest.Serialize(requestWriter);
			requestWriter.Flush();
			requestWriter.Close();
			requestStream.Flush();

			requestData = requestStream.ToArray();
		}
		DetailedEntry result = null;
		System.Byte[] responseData = null;
		System.Boolean lockTaken = false;


		try
		{
			if (encryptionEnabled == true)
			{
				Monitor.Enter(syncLock, ref lockTaken);

				if (!Enumerable.Contains<UInt32>(GetPlainRequestCodes(), (UInt32)208))
				{
					// As in every method here, the revision and sequenceNumber are bound into the
					// encrypted request.
					requestData = AesPayloadCodec.EncryptAndSign(requestData, GetSendKey(), GetReceiveKey(), contractRequest.GetRevision(), sequenceNumber);

				}
				else
				{
					System.Byte[] paddedData = new System.Byte[requestData.Length + 4];
					requestData.CopyTo(paddedData, 4);
					paddedData[0] = 0;
					paddedData[1] = 0;
					paddedData[2] = 0;
					paddedData[3] = 0;
					requestData = paddedData;

				}


			}

			responseData = Transmit(requestData, TortaRo.ConnectionOperation.Unspecified);



			if (responseData == null)
			{
				result = new DetailedEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);
				return result;

			}

			if (encryptionEnabled == true && !Enumerable.Contains<UInt32>(GetPlainResponseCodes(), (UInt32)208))
			{
				DataBlock securedResponse = AesPayloadCodec.DecryptAndVerify(responseData, GetSendKey(), GetReceiveKey());

				// If DecryptAndVerify returns null or either value differs, the call returns
				// InvalidResponse and sequenceNumber is unchanged.
				if (securedResponse == null || securedResponse.GetFlags() != contractRequest.GetRevision() || securedResponse.GetLength() != sequenceNumber + 1)
				{
					result = new DetailedEntry();
					result.SetMode(ResultCode.InvalidResponse);
					result.SetDescription(errorSource);
					return result;
				}

				// The stored counter now equals the value carried by the verified reply.
				sequenceNumber = securedResponse.GetLength();



				responseData = securedResponse.GetData();



			}


		}
		finally
		{
			if (lockTaken == true)
			{
				Monitor.Exit(syncLock);

			}
		}





		MemoryStream responseStream = new MemoryStream(responseData);
		try
		{
			System.IO.BinaryReader responseReader = new System.IO.BinaryReader(responseStream);

			try
			{
				// DetailedEntry.Read decodes the result, and a stream failure while reading
				// becomes InvalidResponse.
				result = DetailedEntry.Read(responseReader);
			}
			catch (System.IO.EndOfStreamException)
			{
				result = new DetailedEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}
			catch (System.IO.IOException)
			{
				result = new DetailedEntry();
				result.SetMode(ResultCode.InvalidResponse);
				result.SetDescription(errorSource);

			}

		}
		finally
		{
			responseStream.Dispose();
		}

		// The returned object is either the decoded reply or an InvalidResponse result set in a
		// catch block.
		return result;
	}

}
