using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Reflection;
using System.Security.Cryptography;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The protocol: AesPayloadCodec, and ProtocolClient talking to the server listener on
    /// 127.0.0.1 through NetworkFacade.
    /// </summary>
    public class NetworkTests
    {
        [Fact]
        public void AesPayloadCodecRoundTripsAndRefusesAChangedFrame()
        {
            byte[] encryptionKey = RandomBytes(32);
            byte[] signingKey = RandomBytes(32);
            byte[] data = RandomBytes(1000);

            byte[] frame = AesPayloadCodec.EncryptAndSign(data, encryptionKey, signingKey, 42, 7L);
            DataBlock block = AesPayloadCodec.DecryptAndVerify(frame, encryptionKey, signingKey);

            Assert.NotNull(block);
            Assert.Equal(data, block.GetData());
            Assert.Equal(42, block.GetFlags());
            Assert.Equal(7L, block.GetLength());

            frame[30] ^= 1;
            Assert.Null(AesPayloadCodec.DecryptAndVerify(frame, encryptionKey, signingKey));
        }

        [Fact]
        public void ClientLogsInThroughTheListenerAndExchangesEncryptedRequests()
        {
            string databaseFile = Path.Combine(Path.GetTempPath(), "DrataTra.NetworkTests." + Guid.NewGuid().ToString("N") + ".sdf");
            ServerListener server = new ServerListener(databaseFile, IPAddress.Loopback, 0);
            server.Start();
            try
            {
                NetworkFacade client = new NetworkFacade();
                client.Connect(IPAddress.Loopback, (ushort)server.GetPort());

                // Opcode 0: the handshake salts.
                ByteTripleItem package = client.SendRequestCode0(new BlobRecord(KeyMaterial.FirstSalt));
                Assert.Equal(ResultCode.Success, package.GetMode());
                Assert.Equal(KeyMaterial.SecondSalt, package.GetData());

                // Opcode 107: Login reaches the database and brings back its answer.
                BinaryPayloadResponse login = client.ExchangeLogRequest(new KeyedBlobMessage(0, null, "user", new byte[] { 1, 2, 3 }, false));
                Assert.NotEqual(ResultCode.Success, login.GetMode());
                Assert.NotEqual(ResultCode.InvalidResponse, login.GetMode());

                // The session Login registers once the database has accepted the user.
                const int accountId = 7;
                RSAParameters rsa;
                using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider(1024))
                {
                    rsa = provider.ExportParameters(true);
                }
                Account account = new Account();
                account.id = accountId;
                RecordService.UserSession session = new RecordService.UserSession(account);
                session.SetKeyPair(new RecordService.KeyParameters(ToInteger(rsa.Modulus), ToInteger(rsa.Exponent), ToInteger(rsa.D), rsa.Modulus, rsa.Exponent, rsa.D));
                GetSessions(server)[accountId] = session;

                // Opcode 108: the client's keys go to the server under the public key, are set on
                // the client, and the encrypted reply carries sequence number 1.
                byte[] encryptionKey = RandomBytes(32);
                byte[] signingKey = RandomBytes(32);
                byte[] keys = encryptionKey.Concat(signingKey).ToArray();
                BigInteger cipher = BigInteger.ModPow(ToInteger(keys), ToInteger(rsa.Exponent), ToInteger(rsa.Modulus));
                byte[] encryptedKeys = cipher.ToByteArray().Reverse().ToArray();
                client.SendBytes(encryptionKey, signingKey);
                client.SetFlag(true);
                VersionedBlob completed = client.ExchangeAuthRequest(new AuthRequest(accountId, encryptedKeys));
                Assert.Equal(ResultCode.Success, completed.GetMode());
                byte[] token = completed.GetData();
                Assert.NotNull(token);

                // An encrypted request whose reply passes the sequence check.
                ScheduleState messages = client.SendRequest22(new RawDataRecord(accountId, token));
                Assert.Equal(ResultCode.Success, messages.GetMode());

                // Setting the keys again starts the client's count at 0 again: the server
                // refuses the request and the client reports an invalid response.
                client.SendBytes(encryptionKey, signingKey);
                ScheduleState refused = client.SendRequest22(new RawDataRecord(accountId, token));
                Assert.Equal(ResultCode.InvalidResponse, refused.GetMode());
            }
            finally
            {
                server.Stop();
                File.Delete(databaseFile);
            }
        }

        [Fact]
        public void ARequestFailingAfterTheWaitDialogShowsBringsItsErrorBackToTheCaller()
        {
            // The connection fails only after the second after which the wait dialog shows. A wait
            // dialog still open after ten seconds is closed, so a lost error fails instead of hanging.
            IOException failure = new IOException("connection lost");
            Exception caught = null;
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            TestSession.WithGateway(new Dictionary<string, Func<object[], object>> { { "SendSegmentationRequest", args => { System.Threading.Thread.Sleep(1500); throw failure; } } },
                () => TestSession.RunAnswering(() => caught = Xunit.Record.Exception(() => DelegateBridge.ConvertListRequest3ToReportSegmentation(new ListRequest3(1, null, 1))), form =>
                {
                    if (!(form is BusyForm) || watch.ElapsedMilliseconds < 10000)
                    {
                        return false;
                    }
                    form.Close();
                    return true;
                }));

            Assert.Same(failure, caught);
        }

        private static ConcurrentDictionary<int, RecordService.UserSession> GetSessions(ServerListener server)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            QueryFacade queryFacade = (QueryFacade)typeof(ServerListener).GetField("queryFacade", flags).GetValue(server);
            RecordService service = (RecordService)typeof(QueryFacade).GetMethod("GetService", flags).Invoke(queryFacade, null);
            return (ConcurrentDictionary<int, RecordService.UserSession>)typeof(RecordService).GetField("sessionsById", flags).GetValue(service);
        }

        /// <summary>
        /// Big-endian unsigned bytes as a non-negative BigInteger.
        /// </summary>
        private static BigInteger ToInteger(byte[] bigEndian)
        {
            return new BigInteger(bigEndian.Reverse().Concat(new byte[] { 0 }).ToArray());
        }

        private static byte[] RandomBytes(int count)
        {
            byte[] bytes = new byte[count];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return bytes;
        }
    }
}
