using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

/// <summary>
/// Small pie chart of the cash-flow dashboard: the incoming or outgoing amounts of the entries
/// whose date falls in a day range, summed per entry title.
/// </summary>
public sealed class ReportChart : Chart
{
    private readonly ChartArea area;
    private readonly Series series;
    private readonly Title title;

    public ReportChart()
    {
        this.area = this.ChartAreas.Add("area");
        this.series = this.Series.Add("series");
        this.series.ChartType = SeriesChartType.Pie;
        this.series.ChartArea = this.area.Name;
        this.series.IsValueShownAsLabel = true;
        this.title = this.Titles.Add(string.Empty);
        this.BackColor = SystemColors.Control;
        this.area.BackColor = SystemColors.Control;
    }

    /// <summary>
    /// Sets the text shown above the chart until the first ShowSummaries.
    /// </summary>
    public void SetCaption(string caption)
    {
        this.title.Text = caption;
    }

    /// <summary>
    /// Shows the entries dated from 'from' to 'to' (whole days, both included) with a positive
    /// amount when incoming is true, or a negative one when it is false, as one slice per title.
    /// </summary>
    public void ShowSummaries(string caption, RecordSummary[] summaries, DateTime from, DateTime to, bool incoming)
    {
        this.title.Text = caption;
        this.series.Points.Clear();
        if (summaries == null)
        {
            return;
        }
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
        foreach (string key in order)
        {
            int index = this.series.Points.AddY((double)totals[key]);
            this.series.Points[index].LegendText = key;
            this.series.Points[index].ToolTip = key;
        }
    }
}
