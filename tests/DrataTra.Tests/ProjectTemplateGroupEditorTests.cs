using System;
using System.Collections.Generic;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The group editors that the project and payment-register template catalogs open, run in local
    /// mode: the name is typed, OK pressed, and the save goes through DelegateBridge to RecordService
    /// and comes back with the database's error for its hidden SQL, which the editor shows; nothing
    /// is saved.
    /// </summary>
    public class ProjectTemplateGroupEditorTests
    {
        private const int UserId = 43;
        private static readonly byte[] Token = new byte[] { 4, 3, 4, 3, 1 };

        [Fact]
        public void NewProjectGroupComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed3", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = TestSession.SaveNamed(() => saved = SelectionRules.TryGetDefaultId(out id), "name");

            ObjectRecord2 reply = DelegateBridge.ConvertInsertRequestToObjectRecord2(new InsertRequest(UserId, Token, "name", null, null));
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void NewTemplateGroupComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed3", Token));
            int id = 0;
            bool saved = true;

            List<string> shown = TestSession.SaveNamed(() => saved = TemplateGroupRules.Create(out id), "name");

            ConfigReply reply = DelegateBridge.ConvertFileRequestToConfigReply(new FileRequest(UserId, Token, "name", null, null));
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Contains(reply.GetDescription(), shown[0]);
        }


    }
}
