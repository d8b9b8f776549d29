using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// Jobs run through the program's own path: an entry document
    /// exported and imported with one profile, a contractor's properties opened from the contractor
    /// window, and the server started on a host name.
    /// </summary>
    public class WorkflowTests
    {
        private const int UserId = 61;
        private static readonly byte[] Token = new byte[] { 6, 1, 8, 0, 3 };
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Answers the windows of an export or import: the profile picker takes its one profile, the
        /// file dialog takes file in its folder, every other window is closed.
        /// </summary>
        private static DialogResult? PickProfileAndFile(Form form, string file)
        {
            if (form is ProfilePicker)
            {
                RecordGrid grid = (RecordGrid)typeof(CatalogPickerForm).GetField("Grid", Private).GetValue(form);
                grid.SetCurrentCell(grid.GetRootRows()[0].GetCells()[0]);
                return DialogResult.OK;
            }
            FieldInfo owner = form.GetType().GetField("owner", Private);
            FileDialog dialog = owner != null ? owner.GetValue(form) as FileDialog : null;
            if (dialog != null)
            {
                // The user goes to the file's folder first: the dialog starts in one that may not exist.
                object view = typeof(FileDialog).GetField("mwfFileView", Private).GetValue(dialog);
                view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(file) });
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = Path.GetFileName(file);
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Private).Invoke(dialog, new object[] { null, EventArgs.Empty });
                return DialogResult.OK;
            }
            return null;
        }

        [Fact]
        public void EntriesExportedAndImportedWithOneProfileKeepPriceAndQuantity()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token));
            // Price in field 1 (Depth), quantity in field 2 (Offset), fields separated by ';'.
            DetailRecord profile = new DetailRecord(true, "profile", 0, null, null, null, null, 1, ";", null, null, null, CodePage.UTF8,
                0, 0, 1, 2, 0, 0, 0, 0, 0, 0, 0, null, 0, false);
            // The profile list and the chosen profile's settings.
            Dictionary<string, Func<object[], object>> profiles = new Dictionary<string, Func<object[], object>>
            {
                { "ExchangeOpcode225", args => new TableSchema(ResultCode.Success, null, new ValidatedValue[] { new ValidatedValue(7, "bank", null, null, null, false) }, new HierarchyNode[0]) },
                { "ExchangeOutgoingRequest", args => new ExtendedRecord(ResultCode.Success, null, profile) }
            };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            List<OrderLine> lines = null;
            try
            {
                // One row with a price of 12.5 and a quantity of 4, in the columns that LoadRows fills
                // from an entry's balance (the price) and amount (the quantity).
                EntryForm form = new EntryForm(1, "budget");
                DataTable table = (DataTable)typeof(EntryForm).GetField("changeTable", Private).GetValue(form);
                DataRow row = table.NewRow();
                row[ResourceStore.ResolveString(-415504601)] = 3;
                row[ResourceStore.ResolveString(-415504657)] = 12.5m;
                row[ResourceStore.ResolveString(-415504656)] = 4m;
                table.Rows.Add(row);
                ((DataGridView)typeof(EntryForm).GetField("entryGrid", Private).GetValue(form)).DataSource = table;
                MethodInfo export = typeof(EntryForm).GetMethod("OnExportClick", Private);

                TestSession.WithGateway(profiles, () =>
                {
                    TestSession.RunClosingDialogs(() => export.Invoke(form, new object[] { null, EventArgs.Empty }), shown => PickProfileAndFile(shown, file));
                    TestSession.RunClosingDialogs(() => lines = EntryForm.ImportEntriesFromFile(null, null), shown => PickProfileAndFile(shown, file));
                });
                form.Dispose();
            }
            finally
            {
                File.Delete(file);
            }

            Assert.Single(lines);
            Assert.Equal(12.5m, lines[0].Price);
            Assert.Equal(4m, lines[0].Quantity);
        }

        [Fact]
        public void ContractorPropertiesOpenTheContractorForEditing()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "user", Token));
            // The contractor's lock and load brings back a contractor with the id asked for.
            int loadedId = -1;
            Dictionary<string, Func<object[], object>> load = new Dictionary<string, Func<object[], object>>
            {
                { "ExchangeConfig", args =>
                    {
                        loadedId = ((IndexedChunkBlob)args[0]).GetIndex();
                        FilterCriteria loaded = new FilterCriteria();
                        loaded.Priority = loadedId;
                        return new ExtendedRecord4(ResultCode.Success, null, loaded);
                    }
                }
            };
            CatalogPickerForm form = (CatalogPickerForm)typeof(ContractorForm).GetMethod("MakeForm2", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { CatalogPickerForm.FormMode.TaskList });
            RecordGrid grid = (RecordGrid)typeof(CatalogPickerForm).GetField("Grid", Private).GetValue(form);
            AccountChoice contractor = new AccountChoice();
            contractor.id = 7;
            TreeGridRow row = grid.GetRootRows().AddTextRow("Acme");
            row.Tag = contractor;
            grid.SetCurrentCell(row.GetCells()[0]);
            // The properties button and menu item hand the selected row to OnRowDoubleClick.
            MethodInfo properties = typeof(CatalogPickerForm).GetMethod("OpenRowProperties", Private);
            List<string> shown = null;

            TestSession.Answering gateway = TestSession.WithGateway(load, () => shown = TestSession.SaveNamed(() => properties.Invoke(form, null), "Acme Ltd"));
            form.Dispose();

            // Contractor 7 is asked for to edit, and the editor saves it as an update, not an insert:
            // the service refuses it, as the lock the load would have taken is not held.
            Assert.Equal(7, loadedId);
            Assert.DoesNotContain(gateway.Calls, call => call.Key == "ExchangeFirmware");
            PayloadRecord update = (PayloadRecord)gateway.Calls.Single(call => call.Key == "ExchangeLog").Value;
            Assert.Equal(ResultCode.NoLockError, update.GetMode());
            Assert.Contains(shown, text => text.Contains(update.GetDescription()));
        }

        [Fact]
        public void ServerStartsOnTheHostNameOfTheServerNameSetting()
        {
            TortaRo.Presentation.Properties.Settings settings = TortaRo.Presentation.Properties.Settings.Default;
            string serverName = settings.ServerName;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Exception failure = null;
            ByteTripleItem package = null;
            settings.ServerName = "localhost";
            try
            {
                // The server runs as the start runs it, until the test run ends.
                Thread server = new Thread(() =>
                {
                    try
                    {
                        ServerListener.Run(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"), port);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                });
                server.IsBackground = true;
                server.Start();
                NetworkFacade client = new NetworkFacade();
                client.Connect(IPAddress.Loopback, (ushort)port);
                for (int attempt = 0; attempt < 50 && failure == null && (package == null || package.GetMode() != ResultCode.Success); attempt++)
                {
                    Thread.Sleep(100);
                    package = client.SendRequestCode0(new BlobRecord(KeyMaterial.FirstSalt));
                }
            }
            finally
            {
                settings.ServerName = serverName;
            }

            Assert.Null(failure);
            Assert.Equal(ResultCode.Success, package.GetMode());
            Assert.Equal(KeyMaterial.SecondSalt, package.GetData());
        }
    }
}
