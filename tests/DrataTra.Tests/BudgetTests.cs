using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The budget screens opened from their start in local mode: each load goes through
    /// DelegateBridge and the wait dialog to RecordService and comes back with the database's
    /// error for its hidden SQL, which the screen shows.
    /// </summary>
    public class BudgetTests
    {
        private const int UserId = 21;
        private static readonly byte[] Token = new byte[] { 3, 1, 4, 1, 5 };

        /// <summary>
        /// Local mode as MainForm.Shell sets it up on a new database file, with a logged-in
        /// administrator in AppContext and registered in RecordService as login leaves it; the
        /// windows open without a main window.
        /// </summary>
        private static void StartLocalSession()
        {
            DbHelper helper = new DbHelper();
            helper.SetConnectionString("Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));
            DelegateBridge.SetDelay(helper, 5, TimeSpan.FromMinutes(1));
            object network = typeof(DelegateBridge).GetField("facade", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object facade = typeof(NetworkFacade).GetField("theDriver", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(network);
            object query = typeof(ServiceFacade).GetField("queryFacade", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(facade);
            RecordService service = (RecordService)typeof(QueryFacade).GetField("service", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(query);

            Account account = new Account();
            account.id = UserId;
            account.login = "budget";
            account.administrator = true;
            account.ownerId = Token;
            RecordService.UserSession session = new RecordService.UserSession(account);
            session.SetSendBuffer(new byte[64]);
            session.SetReceiveBuffer(Token);
            session.SetAuthenticated(true);
            session.SetState(RecordService.SessionState.In);
            ConcurrentDictionary<int, RecordService.UserSession> sessions = (ConcurrentDictionary<int, RecordService.UserSession>)typeof(RecordService).GetField("sessionsById", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            sessions[UserId] = session;
            AppContext.SetSession(account);
            AppContext.SetMainForm(null);
        }

        /// <summary>
        /// Runs the action while a timer closes each modal window it opens on this thread (message
        /// boxes, pickers) except the wait dialog; inspect sees each one first. Returns the texts each window held.
        /// </summary>
        private static List<string> RunClosingDialogs(Action action, Action<Form> inspect = null)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.Modal || form is BusyForm || form.InvokeRequired)
                    {
                        continue;
                    }
                    inspect?.Invoke(form);
                    shown.Add(DescribeDialog(form));
                    form.DialogResult = DialogResult.Cancel;
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return shown;
        }

        /// <summary>
        /// The window's title and every string it holds (a message box keeps its text in a field).
        /// </summary>
        private static string DescribeDialog(Form form)
        {
            List<string> texts = new List<string>();
            texts.Add(form.Text);
            for (Type type = form.GetType(); type != typeof(Form); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType == typeof(string) && field.GetValue(form) != null)
                    {
                        texts.Add((string)field.GetValue(form));
                    }
                }
            }
            return string.Join("\n", texts);
        }

        private static PageRecord Page()
        {
            return new PageRecord(3, "page", null, null, null, null, true);
        }

        private static Listing Listing()
        {
            return new Listing(4, "listing", null, null, null, null, null, null, true);
        }

        [Fact]
        public void BudgetWindowLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            BudgetLoadRequest request = new BudgetLoadRequest();
            request.SetPage(Page());
            request.SetListing(Listing());
            request.SetTitle("November");
            request.SetYear(2015);
            request.SetMonth(11);
            BudgetForm opened = null;

            List<string> shown = RunClosingDialogs(() => opened = BudgetForm.OpenOrActivate(request, true));

            DataModel reply = DelegateBridge.ConvertIndexedRecord4ToDataModel(new IndexedRecord4(UserId, Token, 4, 3, 2015, 11, false, false, null));
            Assert.Null(opened);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Single(shown);
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void BatchSummaryLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            BatchKey2 key = new BatchKey2();
            key.SetPage(Page());
            key.SetYear(2015);
            key.SetMonth(11);

            List<string> shown = RunClosingDialogs(() => BudgetForm.ShowBatch(key, true));

            DataModel reply = DelegateBridge.ConvertScheduleRecordToDataModel(new ScheduleRecord(UserId, Token, 2015, 11, 3, false));
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Single(shown);
            Assert.Contains(reply.GetDescription(), shown[0]);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is BudgetForm);
        }

        [Fact]
        public void MonthlyEntriesLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            bool chosen = true;

            List<string> shown = RunClosingDialogs(() =>
            {
                using (BudgetForm owner = new BudgetForm())
                {
                    chosen = MonthlyEntriesForm.ShowForPeriod(2015, 11, true, false, owner, true, new int[0]);
                }
            });

            Assert.False(chosen);
            Assert.Single(shown);
        }

        [Fact]
        public void TemplateCatalogsLoadComeBackWithTheDatabaseError()
        {
            StartLocalSession();
            BatchKey2 picked = new BatchKey2();

            List<string> templates = RunClosingDialogs(BudgetTemplateListForm.ShowOrFocus);
            List<string> groups = RunClosingDialogs(FmaSearchForm.ShowForm);
            List<string> notes = RunClosingDialogs(() => picked = YearPickerDialog.ShowYearPicker(false));

            Assert.NotEmpty(templates);
            Assert.NotEmpty(groups);
            Assert.NotEmpty(notes);
            Assert.Null(picked);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is CatalogPickerForm);
        }

        [Fact]
        public void TemplateEditorLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            bool saved = true;

            List<string> shown = RunClosingDialogs(() => saved = EditDialog.ShowById(7));

            Assert.False(saved);
            Assert.Single(shown);
        }

        [Fact]
        public void SeriesChartDrawsOneSeriesPerNodeWithItsHistory()
        {
            Node income = new Node("income", 30m, null, false, null, 6m);
            income.SetHistory(new decimal[] { 10m, -20m, 30m });
            Node costs = new Node("costs", 5m, null, false, null, 1m);
            costs.SetHistory(new decimal[] { 1m, 2m, 3m });
            List<string> legends = new List<string>();
            List<double[]> points = new List<double[]>();

            RunClosingDialogs(() => ChartForm.ShowSeriesChart("chart", new Node[] { income, costs }, true, 2015, null, true, true), form =>
            {
                // The chart types live in System.Windows.Forms.DataVisualization, which this project
                // does not reference, so they are read by reflection.
                object chart = typeof(ChartForm).GetMethod("GetChart").Invoke(form, null);
                foreach (object series in (System.Collections.IEnumerable)chart.GetType().GetProperty("Series").GetValue(chart))
                {
                    legends.Add((string)series.GetType().GetProperty("LegendText").GetValue(series));
                    List<double> xs = new List<double>();
                    List<double> ys = new List<double>();
                    foreach (object point in (System.Collections.IEnumerable)series.GetType().GetProperty("Points").GetValue(series))
                    {
                        xs.Add((double)point.GetType().GetProperty("XValue").GetValue(point));
                        ys.Add(((double[])point.GetType().GetProperty("YValues").GetValue(point))[0]);
                    }
                    points.Add(xs.Concat(ys).ToArray());
                }
            });

            Assert.Equal(new string[] { "income", "costs" }, legends);
            Assert.Equal(new double[] { 0, 1, 2, 3, 6, 10, 20, 30 }, points[0]);
            Assert.Equal(new double[] { 0, 1, 2, 3, 1, 1, 2, 3 }, points[1]);
        }
    }
}
