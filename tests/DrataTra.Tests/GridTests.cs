using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The shared screen parts: the tree grid, the date field, find in a grid and the edit dialogs'
    /// save flow.
    /// </summary>
    public class GridTests
    {
        private static RecordGrid CreateGrid(Form form)
        {
            RecordGrid grid = new RecordGrid();
            grid.Columns.Add(new NameColumn());
            grid.Columns.Add(new DataGridViewTextBoxColumn());
            form.Controls.Add(grid);
            form.Show();
            return grid;
        }

        private static List<string> ShownRows(RecordGrid grid)
        {
            List<string> texts = new List<string>();
            foreach (DataGridViewRow row in grid.GetRows())
            {
                texts.Add((string)row.Cells[0].Value);
            }
            return texts;
        }

        [Fact]
        public void TreeGridExpandsCollapsesAndReportsRowsInOrder()
        {
            using (Form form = new Form())
            {
                RecordGrid grid = CreateGrid(form);
                TreeGridRow groupA = grid.GetRootRows().AddTextRow("A");
                TreeGridRow groupA1 = groupA.GetChildRows().AddTextRow("A1");
                groupA1.GetChildRows().AddTextRow("A11");
                groupA.GetChildRows().AddValuesRow(new object[] { "A2", "x" });
                TreeGridRow groupB = grid.GetRootRows().AddTextRow("B");
                groupB.GetChildRows().AddTextRow("B1");

                Assert.Equal(new[] { "A", "B" }, ShownRows(grid));

                grid.ExpandAll();
                Assert.Equal(new[] { "A", "A1", "A11", "A2", "B", "B1" }, ShownRows(grid));

                grid.CollapseRow(groupA1);
                Assert.Equal(new[] { "A", "A1", "A2", "B", "B1" }, ShownRows(grid));

                grid.CollapseAll();
                Assert.Equal(new[] { "A", "B" }, ShownRows(grid));

                TreeGridRow leaf = groupA1.GetChildRows()[0];
                grid.ExpandToRow(leaf);
                Assert.Equal(new[] { "A", "A1", "A11", "A2", "B" }, ShownRows(grid));
                Assert.Equal(3, leaf.GetDepth());
                Assert.Same(groupA1, leaf.GetParentRow());
            }
        }

        [Fact]
        public void GridFinderFindsTheCellHoldingTheText()
        {
            using (Form form = new Form())
            {
                RecordGrid grid = CreateGrid(form);
                grid.GetRootRows().AddValuesRow(new object[] { "Alpha", "one" });
                grid.GetRootRows().AddValuesRow(new object[] { "Beta", "two" });
                grid.GetRootRows().AddValuesRow(new object[] { "Gamma", "three" });

                DataGridViewCell cell = GridFinder.FindNext(grid, "TWO");
                Assert.NotNull(cell);
                Assert.Equal(1, cell.RowIndex);
                Assert.Equal(1, cell.ColumnIndex);
                Assert.Null(GridFinder.FindNext(grid, "delta"));
            }
        }

        [Fact]
        public void DateFieldRaisesOneChangeForEachNewDate()
        {
            using (Form form = new Form())
            {
                DatePickerField field = new DatePickerField();
                form.Controls.Add(field);
                form.Show();
                int changes = 0;
                field.AddDateChangedHandler((sender, e) => changes++);

                field.SetSelectedDate(new DateTime(2020, 3, 1));
                field.SetSelectedDate(new DateTime(2020, 3, 2));
                // As when the user picks a date in the calendar.
                ((DateTimePicker)typeof(DatePickerField).GetField("datePicker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(field)).Value = new DateTime(2020, 3, 5, 10, 30, 0);

                Assert.Equal(3, changes);
                Assert.Equal(new DateTime(2020, 3, 5), field.GetSelectedDate());
            }
        }

        /// <summary>
        /// An edit dialog with one required field, saving through the DialogBase flow.
        /// </summary>
        private sealed class NameDialog : DialogBase
        {
            public readonly TextBox NameBox = new TextBox();
            public int SaveCount;

            public NameDialog()
            {
                Label nameLabel = new Label();
                nameLabel.AutoSize = true;
                nameLabel.Text = "Name";
                nameLabel.Location = new System.Drawing.Point(5, 13);
                NameBox.Location = new System.Drawing.Point(5, 10);
                NameBox.TextChanged += OnInputChanged;
                labelPanel.Controls.Add(nameLabel);
                inputPanel.Controls.Add(NameBox);
                ArrangeRows();
                RegisterInput(NameBox);
            }

            public void ClickOk()
            {
                okButton.PerformClick();
            }

            protected override bool SaveChanges()
            {
                if (!BeginValidation())
                {
                    return false;
                }
                ValidateRequired(NameBox, "Name");
                if (!EndValidation())
                {
                    return false;
                }
                if (HasErrors())
                {
                    return false;
                }
                SaveCount++;
                DataModified = false;
                return true;
            }

            protected override bool HasChanges()
            {
                return false;
            }

            protected override void DeleteRecord()
            {
            }
        }

        [Fact]
        public void DialogRefusesToSaveAnEmptyRequiredFieldAndSavesWhenFilled()
        {
            using (NameDialog dialog = new NameDialog())
            {
                dialog.Show();
                dialog.ClickOk();
                Assert.Equal(0, dialog.SaveCount);
                Assert.NotEqual(DialogResult.OK, dialog.DialogResult);

                dialog.NameBox.Text = "Filled";
                dialog.ClickOk();
                Assert.Equal(1, dialog.SaveCount);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }
    }
}
