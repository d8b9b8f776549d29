/*
 * Shows a chart in a modal window with a toolbar that saves it as a PNG, prints it, previews the
 * print, or closes the window. Each of three static builders creates a form, fills in the chart
 * from the data it is given, shows the form with ShowDialog, and disposes it in a finally block.
 * The builders and the toolbar handlers all work on the one chart field that InitializeComponent
 * creates, so the constructor must run before GetChart or any handler is used. Printer errors and
 * failures to save the image go to AppContext.ShowError and are not thrown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using System.ComponentModel;

public sealed class ChartForm : Form {
    private IContainer components;
    private ToolStrip toolStrip;
    private ToolStripButton saveImageButton;
    private ToolStripSplitButton printButton;
    private ToolStripMenuItem printPreviewItem;
    /// <summary>
    /// The only chart control, created in InitializeComponent. The builders read ChartAreas[0] from
    /// it, which is the area added there.
    /// </summary>
    private Chart chart;
    private ToolStripSeparator separator;
    private ToolStripButton closeButton;

    public ChartForm() {
        InitializeComponent();
    }

    /// <summary>
    /// Returns the live control, so callers change the displayed chart directly. The builders
    /// depend on this to fill the form before showing it.
    /// </summary>
    public Chart GetChart() {
        return chart;
    }

    /// <summary>
    /// Printer problems are shown to the user rather than thrown. Other exceptions still propagate.
    /// </summary>
    private void PrintPreviewItem_Click(object sender, System.EventArgs args) {
        try {
            // An invalid or missing printer raises InvalidPrinterException. Its message is
            // inserted into the UiText.PrinterErrorFormat text.
            chart.Printing.PrintPreview();
        } catch (InvalidPrinterException ex) {
            AppContext.ShowError(string.Format(UiText.PrinterErrorFormat(), ex.Message));
        }
    }

    private void PrintButton_Click(object sender, System.EventArgs args) {
        try {
            // The true argument makes the chart show the print dialog before it prints.
            chart.Printing.Print(true);
        } catch (InvalidPrinterException ex) {
            AppContext.ShowError(string.Format(UiText.PrinterErrorFormat(), ex.Message));
        }
    }

    private void CloseButton_Click(object sender, System.EventArgs args) {
        // Closing a form shown with ShowDialog makes ShowDialog return. The builder's finally
        // block then disposes the form.
        Close();
    }

    /// <summary>
    /// Builds and shows a modal chart of each node's history, one series per node. The form is
    /// always disposed, even if building the chart throws.
    /// </summary>
    internal static void ShowSeriesChart(string title, Node[] nodes, bool byMonth, int year, string periodName, bool absolute, bool asLine) {
        // The form is created before the try, so if the constructor throws there is nothing to
        // dispose.
        ChartForm form = new ChartForm();
        try {
            form.Width = 1200;
            form.Text = title;
            // Index 0 exists only because InitializeComponent adds one chart area. Without it this
            // index throws.
            ChartArea area = form.GetChart().ChartAreas[0];
            Axis axisX = area.AxisX;
            if (byMonth) {
                axisX.Title = string.Format(UiText.MonthAxisTitleFormat(), year.ToString());
            } else {
                axisX.Title = string.Format(UiText.PeriodAxisTitleFormat(), periodName, year.ToString());
            }
            // Keeps x = 0 on the axis, where the custom labels begin and the line chart's total
            // point sits.
            axisX.IsStartedFromZero = true;
            area.AxisY.LabelStyle.Format = DateComboHelper.GetNumberFormat(false);
            // The designer has already added a legend. This one is added in addition, and each
            // series is bound to it by name.
            Legend legend = form.GetChart().Legends.Add(ResourceStore.ResolveString(-415531410));
            legend.Docking = Docking.Bottom;
            // Month or period labels come from the first node's history length only. Every node is
            // assumed to have the same number of entries. An empty array throws here.
            Node first = nodes[0];
            // With 12 history entries, i runs from 0 to 11 and adds 24 custom labels: a wide grid
            // label and a text label for each slot.
            for (int i = 0; i < first.GetHistory().Length; i++) {
                double gridFrom = i;
                // Each grid label spans two slots, from i to i + 2, while the text label below
                // spans only i to i + 1 in row 1. The wide grid labels only draw tick and grid
                // lines; their text is empty.
                double gridTo = gridFrom + 2;
                double labelFrom = i;
                double labelTo = i + 1;
                CustomLabel gridLabel = axisX.CustomLabels.Add(gridFrom, gridTo, string.Empty);
                gridLabel.GridTicks = GridTickTypes.All;
                int number = i + 1;
                string text = string.Empty;
                if (byMonth) {
                    text = DateComboHelper.GetMonthName(number);
                } else {
                    text = number.ToString();
                }
                // Row index 1 puts the month or period text on a label row separate from the
                // grid-only labels, which use the default row.
                axisX.CustomLabels.Add(labelFrom, labelTo, text, 1, LabelMarkStyle.None, GridTickTypes.None);
            }
            int seriesIndex = 0;
            foreach (Node node in nodes) {
                // Series names get a running index, so two nodes with the same name still get
                // distinct series. The visible name comes from LegendText.
                Series series = form.GetChart().Series.Add(ResourceStore.ResolveString(-415531400) + seriesIndex.ToString());
                series.Legend = legend.Name;
                series.LegendText = node.GetName();
                if (asLine) {
                    series.ChartType = SeriesChartType.Line;
                    // For a line series, BorderWidth sets the thickness of the drawn line.
                    series.BorderWidth = 4;
                }
                // Columns sit at j + 0.5, centred in the [j, j+1] label slot. Lines start at 1
                // because x = 0 holds the total point, so month j is drawn at j + 1.
                double offset = 0.5;
                if (asLine) {
                    offset = 1;
                }
                double x = 0;
                double y = 0;
                // Only line charts get a leading point at x = 0 from the node's total. With 12
                // months the line has 13 points, x = 0..12.
                if (asLine) {
                    x = 0;
                    // The total is cast to double for plotting. The tooltip below formats the
                    // original total value.
                    y = (double)node.GetTotal();
                    // Absolute mode flips only the plotted value; the tooltip still shows the
                    // signed amount.
                    if (absolute) {
                        y = System.Math.Abs(y);
                    }
                    DataPoint totalPoint = new DataPoint(x, y);
                    totalPoint.ToolTip = node.GetTotal().ToString(DateComboHelper.GetNumberFormat(false));
                    series.Points.Add(totalPoint);
                }
                // Example: history entry 2 is drawn at x = 2.5 as a column or at x = 3 on a line,
                // after the total point at 0.
                for (int j = 0; j < node.GetHistory().Length; j++) {
                    x = j + offset;
                    y = (double)node.GetHistory()[j];
                    if (absolute) {
                        y = System.Math.Abs(y);
                    }
                    DataPoint point = new DataPoint(x, y);
                    point.ToolTip = node.GetHistory()[j].ToString(DateComboHelper.GetNumberFormat(false));
                    series.Points.Add(point);
                }
                seriesIndex++;
            }
            // ShowDialog blocks until the window closes. The finally clause then disposes the form
            // and its chart.
            form.ShowDialog();
        } finally {
            ((IDisposable)form).Dispose();
        }
    }

    internal static void ShowPieChart(string title, Node[] nodes) {
        ChartForm form = new ChartForm();
        try {
            // Unlike the other builders, this one sets the height as well, giving the pie a
            // near-square area.
            form.Width = 1000;
            form.Height = 800;
            form.Text = title;
            Legend legend = form.GetChart().Legends.Add(ResourceStore.ResolveString(-415531410));
            legend.Docking = Docking.Right;
            // One pie series holds every slice, and slices follow the order of the nodes array. An
            // empty array leaves the pie with no points.
            Series series = form.GetChart().Series.Add(ResourceStore.ResolveString(-415531512));
            series.Legend = legend.Name;
            series.ChartType = SeriesChartType.Pie;
            foreach (Node node in nodes) {
                // Pie slices cannot be negative, so amounts are always drawn as absolute values.
                // The tooltip, label and legend all show the absolute amount, not the signed one.
                double amount = System.Math.Abs((double)node.GetAmount());
                // Every point shares x = 0, because a pie sizes its slices by Y alone.
                DataPoint point = new DataPoint(0, amount);
                point.ToolTip = node.GetName() + Environment.NewLine + amount.ToString(DateComboHelper.GetNumberFormat(false));
                point.Label = amount.ToString(DateComboHelper.GetNumberFormat(false)) + Environment.NewLine + ResourceStore.ResolveString(-415531496);
                point.LegendText = node.GetName() + Environment.NewLine + amount.ToString(DateComboHelper.GetNumberFormat(false)) + Environment.NewLine + ResourceStore.ResolveString(-415531496);
                series.Points.Add(point);
            }
            form.ShowDialog();
        } finally {
            ((IDisposable)form).Dispose();
        }
    }

    /// <summary>
    /// Plots one column series with a text label per value. Unlike the pie, signed values are
    /// plotted as they are, so negatives fall below zero. An empty array shows an empty chart and
    /// does not throw.
    /// </summary>
    internal static void ShowLabeledChart(string title, LabeledValue[] values) {
        ChartForm form = new ChartForm();
        try {
            form.Width = 1200;
            form.Text = title;
            ChartArea area = form.GetChart().ChartAreas[0];
            Axis axisX = area.AxisX;
            axisX.IsStartedFromZero = true;
            area.AxisY.LabelStyle.Format = DateComboHelper.GetNumberFormat(false);
            Legend legend = form.GetChart().Legends.Add(ResourceStore.ResolveString(-415531410));
            legend.Docking = Docking.Right;
            Series series = form.GetChart().Series.Add(ResourceStore.ResolveString(-415531473));
            series.Legend = legend.Name;
            series.LegendText = UiText.AmountLegend();
            for (int i = 0; i < values.Length; i++) {
                double gridFrom = i;
                double gridTo = gridFrom + 2;
                double labelFrom = i;
                double labelTo = i + 1;
                CustomLabel gridLabel = axisX.CustomLabels.Add(gridFrom, gridTo, string.Empty);
                gridLabel.GridTicks = GridTickTypes.All;
                axisX.CustomLabels.Add(labelFrom, labelTo, values[i].Label, 1, LabelMarkStyle.None, GridTickTypes.None);
                // Same layout as the series chart without a total point. Bar i is centred at i +
                // 0.5 under its label.
                double x = i + 0.5;
                // There is no absolute mode here; the tooltip and the bar use the same signed
                // value.
                double y = (double)values[i].Value;
                DataPoint point = new DataPoint(x, y);
                point.ToolTip = values[i].Value.ToString(DateComboHelper.GetNumberFormat(false));
                series.Points.Add(point);
            }
            form.ShowDialog();
        } finally {
            ((IDisposable)form).Dispose();
        }
    }

    /// <summary>
    /// Disposes the designer container before the form itself is torn down.
    /// </summary>
    protected override void Dispose(bool disposing) {
        // The base call always runs, even when components is null.
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the toolbar and the chart with layout suspended and resumes it at the end. The save
    /// button first asks for a path in a dialog that is disposed before anything is written;
    /// cancelling returns without saving. SaveImage always writes PNG whatever extension was
    /// chosen. If it throws, the error text from FileHelpers is shown and FilePathDialog is
    /// skipped; on success the saved path is shown. The main part of the split button prints, and
    /// its drop-down item opens the preview.
    /// </summary>
    private void InitializeComponent() {
        ChartArea chartArea = new ChartArea();
        Legend chartLegend = new Legend();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartForm));
        toolStrip = new ToolStrip();
        saveImageButton = new ToolStripButton();
        printButton = new ToolStripSplitButton();
        printPreviewItem = new ToolStripMenuItem();
        separator = new ToolStripSeparator();
        closeButton = new ToolStripButton();
        chart = new Chart();
        toolStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)chart).BeginInit();
        SuspendLayout();
        toolStrip.Items.AddRange(new ToolStripItem[]{
            saveImageButton,
            printButton,
            separator,
            closeButton
        });
        toolStrip.Location = new Point(0, 0);
        toolStrip.Name = ResourceStore.ResolveString(-415535337);
        toolStrip.Size = new Size(692, 25);
        toolStrip.TabIndex = 0;
        toolStrip.Text = ResourceStore.ResolveString(-415535337);
        saveImageButton.Image = (Image)Images.SaveIcon();
        saveImageButton.ImageTransparentColor = Color.Transparent;
        saveImageButton.Name = ResourceStore.ResolveString(-415531462);
        saveImageButton.Size = new Size(120, 22);
        saveImageButton.Text = UiText.SaveAsImage();
        saveImageButton.Click += new EventHandler((object sender, System.EventArgs args) => {
            string fileName = null;
            SaveFileDialog dialog = new SaveFileDialog();
            try {
                dialog.DefaultExt = ResourceStore.ResolveString(-415531095);
                dialog.AddExtension = true;
                dialog.CheckPathExists = true;
                dialog.CreatePrompt = false;
                string suggestedName = DateComboHelper.MakeSafeFileName(this.Text, ResourceStore.ResolveString(-415531095));
                dialog.FileName = suggestedName;
                dialog.Filter = ResourceStore.ResolveFilter(-415531076);
                if (dialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                fileName = dialog.FileName;
            } finally {
                ((IDisposable)dialog).Dispose();
            }
            try {
                chart.SaveImage(fileName, ChartImageFormat.Png);
            } catch (System.Exception ex) {
                string message = FileHelpers.ToErrorMessage(ex);
                AppContext.ShowError(message);
                return;
            }
            FilePathDialog.ShowPath(fileName);
        });
        printButton.DropDownItems.AddRange(new ToolStripItem[]{
            printPreviewItem
        });
        printButton.Image = (Image)Images.PrintIcon();
        printButton.ImageTransparentColor = Color.Transparent;
        printButton.Name = ResourceStore.ResolveString(-415535125);
        printButton.Size = new Size(76, 22);
        printButton.Text = UiText.Print();
        printButton.ButtonClick += new EventHandler(PrintButton_Click);
        printPreviewItem.Name = ResourceStore.ResolveString(-415535115);
        printPreviewItem.Size = new Size(229, 22);
        printPreviewItem.Text = UiText.PrintPreview();
        printPreviewItem.Click += new EventHandler(PrintPreviewItem_Click);
        separator.Name = ResourceStore.ResolveString(-415536204);
        separator.Size = new Size(6, 25);
        closeButton.Image = (Image)Images.CloseIcon();
        closeButton.ImageTransparentColor = Color.Transparent;
        closeButton.Name = ResourceStore.ResolveString(-415536299);
        closeButton.Size = new Size(71, 22);
        closeButton.Text = UiText.Close();
        closeButton.Click += new EventHandler(CloseButton_Click);
        chartArea.Name = ResourceStore.ResolveString(-415531327);
        chart.ChartAreas.Add(chartArea);
        chart.Dock = DockStyle.Fill;
        chartLegend.Name = ResourceStore.ResolveString(-415531310);
        chart.Legends.Add(chartLegend);
        chart.Location = new Point(0, 25);
        chart.Name = ResourceStore.ResolveString(-415531296);
        chart.Size = new Size(692, 341);
        chart.TabIndex = 1;
        chart.Text = ResourceStore.ResolveString(-415531280);
        AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(692, 366);
        Controls.Add(chart);
        Controls.Add(toolStrip);
        Icon = (Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
        MinimumSize = new Size(700, 400);
        Name = ResourceStore.ResolveString(-415531387);
        Text = UiText.ChartWindowTitle();
        toolStrip.ResumeLayout(false);
        toolStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)chart).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
