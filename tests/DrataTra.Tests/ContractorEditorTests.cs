using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The contractor group and contractor editors that ContractorForm and ItemListForm open through
    /// GroupService and ItemService, in local mode: a new record filled in and saved, and a record
    /// opened by id, each come back with the database's error for the hidden SQL, which the editor
    /// shows, and answer false with no id.
    /// </summary>
    public class ContractorEditorTests
    {
        private const int UserId = 52;
        private static readonly byte[] Token = new byte[] { 5, 2, 9, 4, 6 };


        [Fact]
        public void ContractorGroupEditorSavesThroughTheServiceAndShowsTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed2", Token));
            int id = 0;
            bool saved = true;

            List<string> created = TestSession.SaveNamed(() => saved = GroupService.Create(out id), "Suppliers");

            WriteResponse insert = DelegateBridge.ConvertIdentityInsertRequestToWriteResponse(new IdentityInsertRequest(UserId, Token, "Suppliers", null, null));
            Assert.Equal(ResultCode.DBAccessError, insert.GetMode());
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Contains(created, text => text.Contains(insert.GetDescription()));

            List<string> opened = TestSession.RunClosingDialogs(() => saved = GroupService.EditById(7));

            // The service keeps the lock of 7 when its connection fails, so the reply is read for 8.
            Assert.False(saved);
            Assert.Single(opened);
            Assert.Contains(DelegateBridge.ConvertBinaryBlobItemToReferenceRecord4(new BinaryBlobItem(UserId, Token, 8)).GetDescription(), opened[0]);
        }

        [Fact]
        public void ContractorEditorSavesThroughTheServiceAndShowsTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "ed2", Token));
            int id = 0;
            bool saved = true;

            List<string> created = TestSession.SaveNamed(() => saved = ItemService.Create(out id), "Acme");

            AmountRecord2 insert = DelegateBridge.ConvertExtendedRecord5ToAmountRecord2(new ExtendedRecord5(UserId, Token, "Acme", null, "", "", "", "", "", "", "", "", "", null, false));
            Assert.Equal(ResultCode.DBAccessError, insert.GetMode());
            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Contains(created, text => text.Contains(insert.GetDescription()));

            List<string> opened = TestSession.RunClosingDialogs(() => saved = ItemService.EditById(7));

            // The service keeps the lock of 7 when its connection fails, so the reply is read for 8.
            Assert.False(saved);
            Assert.Single(opened);
            Assert.Contains(DelegateBridge.ConvertIndexedChunkBlobToExtendedRecord4(new IndexedChunkBlob(UserId, Token, 8)).GetDescription(), opened[0]);
        }
    }
}
