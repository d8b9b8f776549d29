using System.Reflection;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// Saving a catalog record opened for editing in its record card (RecordEditorForm2), in local
    /// mode: the update goes through DelegateBridge to RecordService, passes the request check and
    /// comes back with the database's error for its hidden SQL.
    /// </summary>
    public class RecordCardTests
    {
        private const int UserId = 51;
        private static readonly byte[] Token = new byte[] { 1, 5, 5, 1 };

        /// <summary>
        /// The card itself can't be built here: its encoding box binds by hidden member names, which
        /// Windows Forms refuses (as in ShareDialog), so this sends what its save sends.
        /// </summary>
        [Fact]
        public void SavingAnEditedCatalogRecordComesBackWithTheDatabaseError()
        {
            RecordService service = TestSession.GetService(TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token)));
            DetailRecord4 load = DelegateBridge.ConvertBalanceRequestToDetailRecord4(new BalanceRequest(UserId, Token, 5));
            // Held as the card's load leaves it on success.
            Assert.Null(service.AddOrGetSession(new BoundedRecordList(5), service.FindAuthorizedSession(UserId, Token)));

            // RecordEditorForm2's save of an edited catalog record: id, name, owner catalog, comment,
            // inner code, address, BIK, bank, account, encoding, chart code and properties.
            SegmentItem reply = DelegateBridge.ConvertTransferRequestToSegmentItem(new TransferRequest(UserId, Token, 5, "name", null, "comment", 1, "address", "bik", "bank", "account", CodePage.UTF8, "chart", new KindValue[0]));

            Assert.Equal(ResultCode.DBAccessError, load.GetMode());
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Equal(load.GetDescription(), reply.GetDescription());
        }
    }
}
