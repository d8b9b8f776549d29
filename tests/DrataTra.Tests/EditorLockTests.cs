using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// Editors that lock a record when they open it, in local mode: the lock is taken on the id the
    /// screen sends, so a record another session holds is refused with RecordBlocked, and a lock
    /// taken by an open that then fails is released.
    /// </summary>
    public class EditorLockTests
    {
        private const int UserId = 151;
        private static readonly byte[] Token = new byte[] { 1, 5, 1, 7 };

        /// <summary>
        /// Local mode for the administrator, with a second session holding the lock key.
        /// </summary>
        private static void StartWithLockHeldByOther(EmptyHolder key)
        {
            RecordService service = TestSession.GetService(TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token)));
            RecordService.UserSession other = new RecordService.UserSession(TestSession.Administrator(UserId + 1, "other", new byte[] { 9 }));
            Assert.Null(service.AddOrGetSession(key, other));
        }

        [Fact]
        public void RecordEditorOpenedByIdIsRefusedWhileAnotherSessionHoldsThatRecord()
        {
            StartWithLockHeldByOther(new FormatVersionItem(7));
            bool opened = true;

            List<string> shown = TestSession.RunClosingDialogs(() => opened = RecordEditForm.ShowEditDialogById(7, null, null, false));

            Assert.False(opened);
            Assert.Single(shown);
            Assert.Contains(LocalizedStrings.LocalizedString132(), shown[0]);
        }

        [Fact]
        public void ProjectGroupOpenedByIdIsRefusedWhileAnotherSessionHoldsThatGroup()
        {
            StartWithLockHeldByOther(new RelationLockKey(7));
            bool saved = true;
            int id = 0;

            List<string> shown = TestSession.RunClosingDialogs(() => saved = ProjectGroupDialog.ShowById(7, out id));

            Assert.False(saved);
            Assert.Equal(-1, id);
            Assert.Single(shown);
            Assert.Contains(LocalizedStrings.LocalizedString132(), shown[0]);
        }

        [Fact]
        public void NewReportWhoseConnectionFailsLeavesTheReportUnlocked()
        {
            RecordService service = TestSession.GetService(TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token)));
            Dictionary<string, Func<object[], object>> store = new Dictionary<string, Func<object[], object>>
            {
                { "OpenConnection", args => new PayloadFault(DatabaseErrorCode.OpenConnectionError, new Exception("closed")) }
            };
            bool opened = true;

            TestSession.WithStore(store, () => TestSession.RunClosingDialogs(() => opened = ReportEditorForm.ShowNewReport(7)));

            Assert.False(opened);
            Assert.False(service.ContainsSession(new MaxSizeLimit2(7), service.FindAuthorizedSession(UserId, Token)));
        }
    }
}
