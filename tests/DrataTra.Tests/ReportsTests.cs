using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TortaRo.Common;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The report rules of ReportColumnInfo, a period picker and the list editor of report node
    /// options.
    /// </summary>
    public class ReportsTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private const int UserId = 41;
        private static readonly byte[] Token = new byte[] { 4, 1, 5, 9, 2 };

        /// <summary>
        /// An administrator who may view reports, logged in in local mode.
        /// </summary>
        private static void StartLocalSession()
        {
            Account account = TestSession.Administrator(UserId, "reports", Token);
            account.viewReports = true;
            TestSession.StartLocal(account);
        }

        [Fact]
        public void ReportAndAccessScreensLoadThroughRecordServiceAndShowTheDatabaseError()
        {
            StartLocalSession();
            TableDefinition profiles = DelegateBridge.ConvertFlaggedRecord2ToTableDefinitionAlt(new FlaggedRecord2(UserId, Token));
            Assert.Equal(ResultCode.DBAccessError, profiles.GetMode());

            bool picked = true;
            List<string> shown = TestSession.RunClosingDialogs(() => ReportPicker.PickProfile(null, null, out picked, null));
            Assert.False(picked);
            Assert.Single(shown);
            Assert.Contains(profiles.GetDescription(), shown[0]);

            ReportPackage package = DelegateBridge.ConvertAccessCheckRequestToReportPackage(new AccessCheckRequest(UserId, Token, 4, false, true));
            Assert.Equal(ResultCode.DBAccessError, package.GetMode());
            bool opened = true;
            shown = TestSession.RunClosingDialogs(() => opened = ReportEditorForm.ShowNewReport(3));
            Assert.False(opened);
            Assert.Single(shown);
            Assert.Contains(package.GetDescription(), shown[0]);

            int createdId = 0;
            shown = TestSession.RunClosingDialogs(() => opened = ShareDialog.ShowCreateDialog(out createdId));
            Assert.False(opened);
            Assert.Equal(-1, createdId);
            Assert.Single(shown);
            Assert.Contains(profiles.GetDescription().Split(' ')[0], shown[0]);
        }

        [Fact]
        public void DashboardUserListAndAccountDefinitionsLoadThroughRecordServiceAndShowTheDatabaseError()
        {
            StartLocalSession();
            ListResponse users = DelegateBridge.ConvertPlainDataRecordToListResponse(new PlainDataRecord(UserId, Token));
            Assert.Equal(ResultCode.DBAccessError, users.GetMode());
            using (MainForm main = new MainForm())
            {
                main.Show();
                List<string> shown = TestSession.RunClosingDialogs(() => MonthlyReportForm.ShowInstance());
                Assert.Single(shown);
                Assert.Contains(users.GetDescription(), shown[0]);

                shown = TestSession.RunClosingDialogs(() => SegmentListForm.ShowOrActivate());
                Assert.Single(shown);
                Assert.Contains(users.GetDescription(), shown[0]);

                shown = TestSession.RunClosingDialogs(() => EntryListForm.ShowEditor(true));
                Assert.Single(shown);
                Assert.Contains(users.GetDescription(), shown[0]);
                main.Close();
            }
        }

        [Fact]
        public void DashboardHidesAHiddenTopNodeWhoseItemsAreAllZero()
        {
            StartLocalSession();
            ReportNode node = new ReportNode(1, "Closed", null, null, null, true);
            node.SetChildren(new ReportNode[0]);
            node.SetItems(new ItemDetails[] { new ItemDetails(5, "Old account", null, null, null, null, true, null, null, null, null, false) });
            ReportRecord reply = new ReportRecord(ResultCode.Success, null, false, false, false, false, false, DateTime.MinValue, -1, null);
            reply.SetAdjustments(new RecordSummary[0]);
            reply.SetTransactions(new RecordSummary[0]);
            reply.SetTiers(new AccountSummary[0]);
            reply.SetNodes(new ReportNode[] { node });
            reply.SetDetails(new ItemDetails[0]);
            reply.SetWeights(new decimal[0]);
            reply.SetRates(new decimal[0]);
            using (MainForm main = new MainForm())
            {
                main.Show();
                TestSession.WithGateway(new Dictionary<string, Func<object[], object>> { { "ExchangeCommand66", args => reply } }, () => MonthlyReportForm.ShowInstance());
                MonthlyReportForm form = (MonthlyReportForm)typeof(MonthlyReportForm).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                RecordGrid grid = (RecordGrid)typeof(MonthlyReportForm).GetField("balancesGrid", Private).GetValue(form);
                Assert.False(grid.GetRootRows()[0].Visible);
                main.Close();
            }
        }

        [Fact]
        public void ContentEditDialogRefusesTwoDifferentPasswordsAndReturnsTheHashOfAConfirmedOne()
        {
            bool refused = false;
            byte[] hash = null;
            HashSet<Form> typed = new HashSet<Form>();
            TestSession.RunAnswering(() => hash = ContentEditDialog.Edit("user"), form =>
            {
                ContentEditDialog dialog = form as ContentEditDialog;
                if (dialog == null)
                {
                    // The confirmation asked after the passwords match.
                    form.DialogResult = DialogResult.Yes;
                    form.Close();
                    return true;
                }
                if (typed.Contains(dialog))
                {
                    return false;
                }
                typed.Add(dialog);
                PasswordConfirmBox box = (PasswordConfirmBox)typeof(ContentEditDialog).GetField("passwordBox", Private).GetValue(dialog);
                Button import = (Button)typeof(ContentEditDialog).GetField("importButton", Private).GetValue(dialog);
                TextBox password = (TextBox)typeof(PasswordConfirmBox).GetField("passwordTextBox", Private).GetValue(box);
                TextBox confirm = (TextBox)typeof(PasswordConfirmBox).GetField("confirmTextBox", Private).GetValue(box);
                password.Text = "secret";
                confirm.Text = "secreT";
                import.PerformClick();
                refused = dialog.Visible && dialog.DialogResult == DialogResult.None;
                confirm.Text = "secret";
                // Posted, so the confirmation it asks runs in the dialog's own loop, where the
                // timer can answer it.
                dialog.BeginInvoke(new Action(() => import.PerformClick()));
                return false;
            });
            Assert.True(refused);
            using (System.Security.Cryptography.SHA1Managed sha = new System.Security.Cryptography.SHA1Managed())
            {
                Assert.Equal(sha.ComputeHash(System.Text.Encoding.Unicode.GetBytes("secret")), hash);
            }
        }

        [Fact]
        public void ReportColumnInfoChecksSegmentationColumnTypeAndPeriod()
        {
            Assert.True(ReportColumnInfo.IsValidSegmentationIndex(0));
            Assert.True(ReportColumnInfo.IsValidSegmentationIndex(4));
            Assert.False(ReportColumnInfo.IsValidSegmentationIndex(-1));
            Assert.False(ReportColumnInfo.IsValidSegmentationIndex(5));

            Assert.True(ReportColumnInfo.IsValidSegmentationType(ReportColumnSegmentationType.ByMonthsWithTotalColumn));
            Assert.False(ReportColumnInfo.IsValidSegmentationType((ReportColumnSegmentationType)5));
            Assert.False(ReportColumnInfo.IsValidSegmentationType((ReportColumnSegmentationType)(-1)));

            foreach (ReportColumnType type in Enum.GetValues(typeof(ReportColumnType)))
            {
                Assert.Equal(type, ReportColumnInfo.ToColumnType(ReportColumnInfo.ToColumnTypeValue(type)));
            }
            Assert.Equal(ReportColumnType.MonthPlan, ReportColumnInfo.ToColumnType(-3));
            Assert.Equal(ReportColumnType.MonthPlan, ReportColumnInfo.ToColumnType(9));
            Assert.Equal(ReportColumnType.YearPrediction, new ReportColumnInfo(1, "c", 0, 3, false, true, ReportColumnSegmentationType.NoSegmentation).GetColumnType());

            Assert.False(ReportColumnInfo.IsPeriodApplicable(PeriodType.Date, ReportColumnType.YearPlan));
            Assert.False(ReportColumnInfo.IsPeriodApplicable(PeriodType.DateRange, ReportColumnType.YearPlan));
            Assert.True(ReportColumnInfo.IsPeriodApplicable(PeriodType.Month, ReportColumnType.YearPlan));
            Assert.True(ReportColumnInfo.IsPeriodApplicable(PeriodType.Date, ReportColumnType.Fact));
        }

        [Fact]
        public void DatePickerSetToADayReportsThatDay()
        {
            using (DateRangePicker picker = new DateRangePicker())
            {
                picker.SetMinDate(new DateTime(2015, 1, 1));
                picker.SetMaxDate(new DateTime(2015, 12, 31));
                picker.SetSelectedDate(new DateTime(2015, 6, 15, 13, 30, 0));
                DateRange2 range = ((IPeriodProvider)picker).GetPeriodOwner();
                Assert.True(picker.HasPeriod());
                Assert.Equal(new DateTime(2015, 6, 15), range.GetStart());
                Assert.Equal(new DateTime(2015, 6, 15), range.GetEnd());
                Assert.Equal(PeriodType.Date, range.GetPeriodType());

                // A date past the range is clamped to its end.
                picker.SetSelectedDate(new DateTime(2016, 3, 1));
                Assert.Equal(new DateTime(2015, 12, 31), picker.GetPeriodOwner().GetStart());
            }
        }

        [Fact]
        public void ListEditorAddsEditsAndDeletesAnOption()
        {
            List<ReportOptions2> data = new List<ReportOptions2>();
            int changes = 0;
            using (ListEditorForm form = new ListEditorForm())
            {
                typeof(ListEditorForm).GetField("_data", Private).SetValue(form, data);
                typeof(ListEditorForm).GetField("_onChange", Private).SetValue(form, new ListEditorForm.ChangedCallback(() => changes++));
                form.Show();
                DataGridView grid = (DataGridView)typeof(ListEditorForm).GetField("dataGrid", Private).GetValue(form);

                TestSession.RunAnswering(() => typeof(ListEditorForm).GetMethod("AddRecord", Private).Invoke(form, null), dialog => FillRecordEditor(dialog, "first", "one"));
                Assert.Single(data);
                Assert.Equal("first", data[0].Title);
                Assert.Equal("one", grid.Rows[0].Cells[0].Value);

                grid.CurrentCell = grid.Rows[0].Cells[0];
                TestSession.RunAnswering(() => typeof(ListEditorForm).GetMethod("EditSelected", Private).Invoke(form, null), dialog => FillRecordEditor(dialog, "second", "two"));
                Assert.Single(data);
                Assert.Equal("second", data[0].Title);
                Assert.Equal("two", grid.Rows[0].Cells[0].Value);

                grid.CurrentCell = grid.Rows[0].Cells[0];
                TestSession.RunAnswering(() => typeof(ListEditorForm).GetMethod("DeleteSelected", Private).Invoke(form, null), dialog => { dialog.DialogResult = DialogResult.Yes; dialog.Close(); return true; });
                Assert.Empty(data);
                Assert.Equal(0, grid.Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow));
                Assert.Equal(3, changes);
                form.Close();
            }
        }

        /// <summary>
        /// Types the title and comment into the record editor and presses its save button.
        /// </summary>
        private static bool FillRecordEditor(Form dialog, string title, string comment)
        {
            if (!(dialog is RecordEditorForm))
            {
                return false;
            }
            ((TextBox)typeof(RecordEditorForm).GetField("titleTextBox", Private).GetValue(dialog)).Text = title;
            ((TextBox)typeof(RecordEditorForm).GetField("commentTextBox", Private).GetValue(dialog)).Text = comment;
            ((Button)typeof(RecordEditorForm).GetField("saveButton", Private).GetValue(dialog)).PerformClick();
            return true;
        }
    }
}
