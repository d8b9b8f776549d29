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
            TestSession.StartLocal(TestSession.Administrator(UserId, "budget", Token));
            BudgetLoadRequest request = new BudgetLoadRequest();
            request.SetPage(Page());
            request.SetListing(Listing());
            request.SetTitle("November");
            request.SetYear(2015);
            request.SetMonth(11);
            BudgetForm opened = null;

            List<string> shown = TestSession.RunClosingDialogs(() => opened = BudgetForm.OpenOrActivate(request, true));

            DataModel reply = DelegateBridge.ConvertIndexedRecord4ToDataModel(new IndexedRecord4(UserId, Token, 4, 3, 2015, 11, false, false, null));
            Assert.Null(opened);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Single(shown);
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void BatchSummaryLoadComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "budget", Token));
            BatchKey2 key = new BatchKey2();
            key.SetPage(Page());
            key.SetYear(2015);
            key.SetMonth(11);

            List<string> shown = TestSession.RunClosingDialogs(() => BudgetForm.ShowBatch(key, true));

            DataModel reply = DelegateBridge.ConvertScheduleRecordToDataModel(new ScheduleRecord(UserId, Token, 2015, 11, 3, false));
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Single(shown);
            Assert.Contains(reply.GetDescription(), shown[0]);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is BudgetForm);
        }

        [Fact]
        public void MonthlyEntriesLoadComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "budget", Token));
            bool chosen = true;

            List<string> shown = TestSession.RunClosingDialogs(() =>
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
            TestSession.StartLocal(TestSession.Administrator(UserId, "budget", Token));
            BatchKey2 picked = new BatchKey2();

            List<string> templates = TestSession.RunClosingDialogs(BudgetTemplateListForm.ShowOrFocus);
            List<string> groups = TestSession.RunClosingDialogs(FmaSearchForm.ShowForm);
            List<string> notes = TestSession.RunClosingDialogs(() => picked = YearPickerDialog.ShowYearPicker(false));

            Assert.NotEmpty(templates);
            Assert.NotEmpty(groups);
            Assert.NotEmpty(notes);
            Assert.Null(picked);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is CatalogPickerForm);
        }

        [Fact]
        public void TemplateEditorLoadComesBackWithTheDatabaseError()
        {
            TestSession.StartLocal(TestSession.Administrator(UserId, "budget", Token));
            bool saved = true;

            List<string> shown = TestSession.RunClosingDialogs(() => saved = EditDialog.ShowById(7));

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

            TestSession.RunClosingDialogs(() => ChartForm.ShowSeriesChart("chart", new Node[] { income, costs }, true, 2015, null, true, true), form =>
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
                return null;
            });

            Assert.Equal(new string[] { "income", "costs" }, legends);
            Assert.Equal(new double[] { 0, 1, 2, 3, 6, 10, 20, 30 }, points[0]);
            Assert.Equal(new double[] { 0, 1, 2, 3, 1, 1, 2, 3 }, points[1]);
        }

        [Fact]
        public void YearPredictionDateOfThePeriodsLastMonthIsItsLastDay()
        {
            // Month mode on a period that ends in November 2015, the month the picker starts on; the
            // server counts actuals up to the date and the plan from the day after.
            DateRangePicker2 picker = new DateRangePicker2(new DateTime(2015, 1, 1), FileHelpers.GetMonthEnd(2015, 11), 1, "year", true);
            bool valid = false;

            List<string> shown = TestSession.RunClosingDialogs(() => valid = picker.Validate());

            Assert.True(valid);
            Assert.Empty(shown);
            Assert.Equal(new DateTime(2015, 11, 30), picker.GetSelectedDate());
        }
    }
}
