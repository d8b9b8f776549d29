using System;
using System.Collections.Generic;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The group editors that the FMA, folder and page catalogs open, run in local mode: the name is
    /// typed, OK pressed, and the save goes through DelegateBridge to RecordService and comes back
    /// with the database's error for its hidden SQL, which the editor shows; nothing is saved.
    /// </summary>
    public class CatalogGroupEditorTests
    {
        private const int UserId = 41;
        private static readonly byte[] Token = new byte[] { 4, 1, 4, 2, 1 };

        [Fact]
        public void NewFmaCategoryComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed1", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = TestSession.SaveNamed(() => saved = GroupRules.TryGetNextId(out id), "name");

            ObjectReferenceItem reply = DelegateBridge.ConvertAddRequestToObjectReferenceItem(new AddRequest(UserId, Token, "name", null, string.Empty));
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void NewPageGroupComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed1", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = TestSession.SaveNamed(() => saved = PageRules.Create(out id), "name");

            InfoResult reply = DelegateBridge.ConvertInsertKeyRequestToInfoResult(new InsertKeyRequest(UserId, Token, "name", null, string.Empty));
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void NewAccountFolderComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed1", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = TestSession.SaveNamed(() => saved = FolderRules.ShowNew(out id), "name");

            OutgoingRequest8 request = new OutgoingRequest8();
            request.name = "name";
            request.revision = UserId;
            request.payload = Token;
            GroupResponse reply = DelegateBridge.ConvertOutgoingRequest8ToGroupResponse(request);
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void NewFmaAccountComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed1", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = TestSession.SaveNamed(() => saved = RecordRules.TryGetSelectedId(out id), "name");

            CallResult reply = DelegateBridge.ConvertLockRequestToCallResultAlt(new LockRequest(UserId, Token));
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }


    }
}
