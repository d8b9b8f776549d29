using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

/// <summary>
/// Small pie chart of the cash-flow dashboard under a caption: the incoming or outgoing amounts of
/// the entries whose date falls in a day range, summed per entry title.
/// </summary>
public sealed class ReportChart : UserControl
{
    private readonly Label captionLabel;
    private readonly Chart chart;
    private readonly Series series;

    public ReportChart()
    {
        this.captionLabel = new Label();
        this.captionLabel.Dock = DockStyle.Top;
        this.captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.chart = new Chart();
        this.chart.Dock = DockStyle.Fill;
        ChartArea area = new ChartArea();
        area.Name = "area";
        this.chart.ChartAreas.Add(area);
        this.chart.Legends.Add("legend");
        this.series = this.chart.Series.Add("series");
        this.series.ChartType = SeriesChartType.Pie;
        this.series.ChartArea = area.Name;
        this.series.Legend = "legend";
        this.Controls.Add(this.chart);
        this.Controls.Add(this.captionLabel);
    }

    /// <summary>
    /// Sets the caption shown above the chart.
    /// </summary>
    public void SetCaption(string caption)
    {
        this.captionLabel.Text = caption;
    }

    /// <summary>
    /// Shows the entries dated from 'from' to 'to' (whole days, both included) with a positive
    /// amount when incoming is true, or a negative one when it is false, as one slice per title.
    /// </summary>
    public void ShowSummaries(string caption, RecordSummary[] summaries, DateTime from, DateTime to, bool incoming)
    {
        this.captionLabel.Text = caption;
        this.series.Points.Clear();
        if (summaries != null)
        {
            Dictionary<string, decimal> totals = new Dictionary<string, decimal>();
            List<string> order = new List<string>();
            foreach (RecordSummary summary in summaries)
            {
                if (summary == null || summary.GetCreated().Date < from.Date || summary.GetCreated().Date > to.Date)
                {
                    continue;
                }
                decimal amount = summary.GetAmount();
                if (incoming ? amount <= 0 : amount >= 0)
                {
                    continue;
                }
                string key = summary.GetTitle() ?? string.Empty;
                if (!totals.ContainsKey(key))
                {
                    totals[key] = 0;
                    order.Add(key);
                }
                totals[key] += Math.Abs(amount);
            }
            for (int i = 0; i < order.Count; i++)
            {
                DataPoint point = new DataPoint(i, (double)totals[order[i]]);
                point.LegendText = order[i];
                point.ToolTip = order[i];
                this.series.Points.Add(point);
            }
        }
        this.chart.Invalidate();
    }
}
