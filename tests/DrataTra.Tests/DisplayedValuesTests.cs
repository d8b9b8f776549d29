using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// Screens that show what the service hands back, in local mode: the rows the database would
    /// give (hidden SQL here) are handed to RecordService in the store's place, built as
    /// RecordRepository builds them, and the contractor list and the entry editor show their values;
    /// the dashboard gets the reply the service builds, carried over the wire as in server mode.
    /// </summary>
    public class DisplayedValuesTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private const int UserId = 61;
        private static readonly byte[] Token = new byte[] { 6, 1, 5, 3, 9 };

        [Fact]
        public void ContractorListShowsTheRequisitesInHoldingFlagAndCommentTheServiceReturns()
        {
            // As SelectEntityRows reads a row: id, name, group id and name, requisites, comment, code, flags.
            AccountChoice acme = new AccountChoice(7, "Acme", null, null, "Acme Trading Ltd", "7707083893", "773601001", "Moscow", "Sberbank", "044525225",
                "40702810038000000001", "30101810400000000225", "pays in advance", "C-7", true, false);
            TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token));
            Dictionary<string, Func<object[], object>> rows = new Dictionary<string, Func<object[], object>>
            {
                { "SelectEntityRows", args => new ItemsResult6(new AccountChoice[] { acme }) },
                { "SelectEntityList", args => new ContractorGroupResponse(new NavigationNode[0]) }
            };
            List<object> cells = new List<object>();
            bool ok;

            TestSession.WithStore(rows, () => TestSession.RunClosingDialogs(() => ContractorForm.SelectItem(null, null, out ok), form =>
            {
                RecordGrid grid = (RecordGrid)typeof(CatalogPickerForm).GetField("Grid", Private).GetValue(form);
                foreach (DataGridViewCell cell in grid.GetRootRows()[0].GetCells())
                {
                    cells.Add(cell.Value);
                }
                return DialogResult.Cancel;
            }));

            Assert.Equal(new object[] { "Acme", "Acme Trading Ltd", "7707083893", "773601001", "Moscow", "Sberbank", "044525225",
                "40702810038000000001", "30101810400000000225", AppContext.BoolToText(true), "pays in advance" }, cells.GetRange(0, 11));
        }

        [Fact]
        public void ContractorListKeepsTheChosenContractorInsideItsGroupSelectedWhenItReloads()
        {
            AccountChoice acme = new AccountChoice(7, "Acme", 3, "Clients", "Acme Trading Ltd", "7707083893", "773601001", "Moscow", "Sberbank", "044525225",
                "40702810038000000001", "30101810400000000225", "pays in advance", "C-7", true, false);
            TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token));
            Dictionary<string, Func<object[], object>> rows = new Dictionary<string, Func<object[], object>>
            {
                { "SelectEntityRows", args => new ItemsResult6(new AccountChoice[] { acme }) },
                { "SelectEntityList", args => new ContractorGroupResponse(new NavigationNode[] { new NavigationNode(3, "Clients", null, null, null, false) }) }
            };
            object current = null;

            TestSession.WithStore(rows, () =>
            {
                ContractorForm.ShowForm();
                Form form = (Form)typeof(ContractorForm).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                RecordGrid grid = (RecordGrid)typeof(CatalogPickerForm).GetField("Grid", Private).GetValue(form);
                // The user opens the group, clicks the contractor and opens the list again from the menu.
                grid.ExpandRow(grid.GetRootRows()[0]);
                grid.SetCurrentCell(grid.GetRootRows()[0].GetChildRows()[0].GetCells()[0]);
                ContractorForm.ShowForm();
                current = grid.GetCurrentRow().Tag;
                form.Close();
            });

            Assert.Equal(7, Assert.IsType<AccountChoice>(current).GetId());
        }

        [Fact]
        public void EntryEditorShowsTheNameGroupContractorAndNotesTheServiceLoads()
        {
            // As SelectRecord reads the entry: id, name, group id and name, contractor id and name, notes.
            TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token));
            Dictionary<string, Func<object[], object>> rows = new Dictionary<string, Func<object[], object>>
            {
                { "SelectRecord", args => new ProjectRequestException(new ConfigRecord(true, null, 12, "Rent", 3, "Office", 7, "Acme", "monthly")) }
            };
            string[] shown = null;

            TestSession.WithStore(rows, () => TestSession.RunClosingDialogs(() => EntryEditForm.ShowById(12), form =>
            {
                if (form is EntryEditForm)
                {
                    ValuePicker group = (ValuePicker)typeof(EntryEditForm).GetField("groupPicker", Private).GetValue(form);
                    ValuePicker contractor = (ValuePicker)typeof(EntryEditForm).GetField("contractorPicker", Private).GetValue(form);
                    shown = new string[]
                    {
                        ((TextBox)typeof(EntryEditForm).GetField("nameTextBox", Private).GetValue(form)).Text,
                        group.GetSelectedId() + " " + group.GetText(),
                        contractor.GetSelectedId() + " " + contractor.GetText(),
                        ((TextBox)typeof(EntryEditForm).GetField("notesTextBox", Private).GetValue(form)).Text
                    };
                }
                return DialogResult.Cancel;
            }));

            Assert.Equal(new string[] { "Rent", "3 Office", "7 Acme", "monthly" }, shown);
        }

        [Fact]
        public void DashboardShowsTheAmountsTheServiceSetsForAnAccount()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token));
            // As BuildMonthlyReport fills the reply for account 5, then written and read as server mode does.
            AccountSummary summary = new AccountSummary(5);
            summary.SetTodayUsed(40m);
            summary.SetTodayIncome(100m);
            summary.SetMonthUsed(900m);
            summary.SetMonthIncome(1500m);
            ReportRecord built = new ReportRecord(ResultCode.Success, null, false, false, false, false, false, DateTime.MinValue, -1, null);
            built.SetAdjustments(new RecordSummary[0]);
            built.SetTransactions(new RecordSummary[0]);
            built.SetTiers(new AccountSummary[] { summary });
            built.SetNodes(new ReportNode[0]);
            built.SetDetails(new ItemDetails[] { new ItemDetails(5, "Sales", null, null, null, null, true, null, null, null, null, false) });
            built.SetWeights(new decimal[0]);
            built.SetRates(new decimal[0]);
            MemoryStream wire = new MemoryStream();
            built.Serialize(new BinaryWriter(wire));
            wire.Position = 0;
            ReportRecord reply = ReportRecord.Deserialize(new BinaryReader(wire));

            using (MainForm main = new MainForm())
            {
                main.Show();
                TestSession.WithGateway(new Dictionary<string, Func<object[], object>> { { "ExchangeCommand66", args => reply } }, () => MonthlyReportForm.ShowInstance());
                MonthlyReportForm form = (MonthlyReportForm)typeof(MonthlyReportForm).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                RecordGrid grid = (RecordGrid)typeof(MonthlyReportForm).GetField("balancesGrid", Private).GetValue(form);
                DataGridViewCellCollection row = grid.GetRootRows()[0].GetCells();

                Assert.Equal(new object[] { "Sales", 100m, 40m, 1500m, 900m }, new object[] { row[0].Value, row[1].Value, row[2].Value, row[3].Value, row[4].Value });
                main.Close();
            }
        }
    }
}
