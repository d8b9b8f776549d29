using System;
using System.Collections.Generic;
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

                RunAnswering(() => typeof(ListEditorForm).GetMethod("AddRecord", Private).Invoke(form, null), dialog => FillRecordEditor(dialog, "first", "one"));
                Assert.Single(data);
                Assert.Equal("first", data[0].Title);
                Assert.Equal("one", grid.Rows[0].Cells[0].Value);

                grid.CurrentCell = grid.Rows[0].Cells[0];
                RunAnswering(() => typeof(ListEditorForm).GetMethod("EditSelected", Private).Invoke(form, null), dialog => FillRecordEditor(dialog, "second", "two"));
                Assert.Single(data);
                Assert.Equal("second", data[0].Title);
                Assert.Equal("two", grid.Rows[0].Cells[0].Value);

                grid.CurrentCell = grid.Rows[0].Cells[0];
                RunAnswering(() => typeof(ListEditorForm).GetMethod("DeleteSelected", Private).Invoke(form, null), dialog => { dialog.DialogResult = DialogResult.Yes; dialog.Close(); return true; });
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

        /// <summary>
        /// Runs the action while a timer hands each modal window it opens to answer once.
        /// </summary>
        private static void RunAnswering(Action action, Func<Form, bool> answer)
        {
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.Modal && !answered.Contains(form) && answer(form))
                    {
                        answered.Add(form);
                    }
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
        }
    }
}
