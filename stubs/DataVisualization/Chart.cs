// Stand-in for the chart control of System.Windows.Forms.DataVisualization (Mono's copy lacks most of
// its members): draws the first chart area's column, line or pie series, their axes with custom
// labels, and the legend; prints and saves the same drawing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = new Color[] {
            Color.SteelBlue, Color.Orange, Color.SeaGreen, Color.IndianRed, Color.MediumPurple,
            Color.Goldenrod, Color.Teal, Color.SlateGray, Color.Crimson, Color.OliveDrab };

        private readonly ChartAreaCollection chartAreas = new ChartAreaCollection();
        private readonly LegendCollection legends = new LegendCollection();
        private readonly SeriesCollection series = new SeriesCollection();
        private readonly PrintingManager printing;

        public Chart()
        {
            printing = new PrintingManager(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public ChartAreaCollection ChartAreas { get { return chartAreas; } }
        public LegendCollection Legends { get { return legends; } }
        public SeriesCollection Series { get { return series; } }
        public PrintingManager Printing { get { return printing; } }

        public void BeginInit() { }

        public void EndInit() { Invalidate(); }

        /// <summary>
        /// Saves the chart as drawn at its current size.
        /// </summary>
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Draw(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                }
                ImageFormat imageFormat = ImageFormat.Png;
                if (format == ChartImageFormat.Jpeg) imageFormat = ImageFormat.Jpeg;
                else if (format == ChartImageFormat.Bmp) imageFormat = ImageFormat.Bmp;
                else if (format == ChartImageFormat.Tiff) imageFormat = ImageFormat.Tiff;
                else if (format == ChartImageFormat.Gif) imageFormat = ImageFormat.Gif;
                bitmap.Save(imageFileName, imageFormat);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        internal void Draw(Graphics g, Rectangle bounds)
        {
            g.FillRectangle(Brushes.White, bounds);
            List<Series> shown = new List<Series>();
            foreach (Series item in series)
            {
                if (item.ChartArea == null || chartAreas.Count == 0 || item.ChartArea == chartAreas[0].Name)
                    shown.Add(item);
            }
            List<KeyValuePair<string, Color>> entries = new List<KeyValuePair<string, Color>>();
            Series pie = shown.Find(s => s.ChartType == SeriesChartType.Pie);
            if (pie != null)
            {
                for (int i = 0; i < pie.Points.Count; i++)
                    entries.Add(new KeyValuePair<string, Color>(pie.Points[i].LegendText ?? pie.Points[i].Label ?? string.Empty, Palette[i % Palette.Length]));
            }
            else
            {
                for (int i = 0; i < shown.Count; i++)
                {
                    if (shown[i].Legend != null || legends.Count > 0)
                        entries.Add(new KeyValuePair<string, Color>(shown[i].LegendText ?? shown[i].Name, ColorOf(shown[i], i)));
                }
            }
            Rectangle plot = Rectangle.Inflate(bounds, -8, -8);
            if (legends.Count > 0 && entries.Count > 0)
                plot = DrawLegend(g, plot, entries, LegendOf(shown));
            if (pie != null)
                DrawPie(g, plot, pie);
            else if (chartAreas.Count > 0)
                DrawAxes(g, plot, chartAreas[0], shown);
        }

        private Legend LegendOf(List<Series> shown)
        {
            foreach (Series item in shown)
            {
                if (item.Legend != null && legends.FindByName(item.Legend) != null)
                    return legends[item.Legend];
            }
            return legends[0];
        }

        private static Color ColorOf(Series item, int index)
        {
            return item.Color.IsEmpty ? Palette[index % Palette.Length] : item.Color;
        }

        private Rectangle DrawLegend(Graphics g, Rectangle plot, List<KeyValuePair<string, Color>> entries, Legend legend)
        {
            float lineHeight = Font.GetHeight(g) + 2;
            float width = 0;
            float height = 0;
            foreach (KeyValuePair<string, Color> entry in entries)
            {
                SizeF size = g.MeasureString(entry.Key, Font);
                width = Math.Max(width, size.Width + 16);
                height += Math.Max(lineHeight, size.Height);
            }
            RectangleF area;
            if (legend.Docking == Docking.Bottom || legend.Docking == Docking.Top)
            {
                height = lineHeight * ((entries.Count + 2) / 3);
                float y = legend.Docking == Docking.Bottom ? plot.Bottom - height : plot.Top;
                area = new RectangleF(plot.Left, y, plot.Width, height);
                plot = legend.Docking == Docking.Bottom
                    ? new Rectangle(plot.Left, plot.Top, plot.Width, plot.Height - (int)height - 4)
                    : new Rectangle(plot.Left, plot.Top + (int)height + 4, plot.Width, plot.Height - (int)height - 4);
                float columnWidth = area.Width / 3;
                for (int i = 0; i < entries.Count; i++)
                    DrawLegendEntry(g, area.Left + (i % 3) * columnWidth, area.Top + (i / 3) * lineHeight, entries[i]);
                return plot;
            }
            width = Math.Min(width, plot.Width / 2);
            float x = legend.Docking == Docking.Left ? plot.Left : plot.Right - width;
            plot = legend.Docking == Docking.Left
                ? new Rectangle(plot.Left + (int)width + 4, plot.Top, plot.Width - (int)width - 4, plot.Height)
                : new Rectangle(plot.Left, plot.Top, plot.Width - (int)width - 4, plot.Height);
            float top = plot.Top;
            foreach (KeyValuePair<string, Color> entry in entries)
            {
                DrawLegendEntry(g, x, top, entry);
                top += Math.Max(lineHeight, g.MeasureString(entry.Key, Font).Height);
            }
            return plot;
        }

        private void DrawLegendEntry(Graphics g, float x, float y, KeyValuePair<string, Color> entry)
        {
            using (SolidBrush brush = new SolidBrush(entry.Value))
            {
                g.FillRectangle(brush, x, y + 2, 10, 10);
            }
            g.DrawString(entry.Key, Font, Brushes.Black, x + 14, y);
        }

        private void DrawPie(Graphics g, Rectangle plot, Series pie)
        {
            double total = 0;
            foreach (DataPoint point in pie.Points)
                total += Math.Abs(point.YValues[0]);
            int side = Math.Max(1, Math.Min(plot.Width, plot.Height) - 8);
            Rectangle circle = new Rectangle(plot.Left + (plot.Width - side) / 2, plot.Top + (plot.Height - side) / 2, side, side);
            if (total <= 0)
            {
                g.DrawEllipse(Pens.Gray, circle);
                return;
            }
            float start = -90;
            for (int i = 0; i < pie.Points.Count; i++)
            {
                float sweep = (float)(360 * Math.Abs(pie.Points[i].YValues[0]) / total);
                using (SolidBrush brush = new SolidBrush(Palette[i % Palette.Length]))
                {
                    g.FillPie(brush, circle, start, sweep);
                }
                g.DrawPie(Pens.White, circle, start, sweep);
                if (pie.Points[i].Label != null && sweep > 10)
                {
                    double angle = (start + sweep / 2) * Math.PI / 180;
                    SizeF size = g.MeasureString(pie.Points[i].Label, Font);
                    float cx = circle.Left + side / 2f + (float)(Math.Cos(angle) * side / 3) - size.Width / 2;
                    float cy = circle.Top + side / 2f + (float)(Math.Sin(angle) * side / 3) - size.Height / 2;
                    g.DrawString(pie.Points[i].Label, Font, Brushes.Black, cx, cy);
                }
                start += sweep;
            }
        }

        private void DrawAxes(Graphics g, Rectangle plot, ChartArea area, List<Series> shown)
        {
            double minX = 0, maxX = 1, minY = 0, maxY = 0;
            bool any = false;
            foreach (Series item in shown)
            {
                foreach (DataPoint point in item.Points)
                {
                    maxX = Math.Max(maxX, point.XValue + (item.ChartType == SeriesChartType.Line ? 0 : 0.5));
                    minX = Math.Min(minX, point.XValue);
                    if (!any && !area.AxisY.IsStartedFromZero) { minY = maxY = point.YValues[0]; }
                    minY = Math.Min(minY, point.YValues[0]);
                    maxY = Math.Max(maxY, point.YValues[0]);
                    any = true;
                }
            }
            int rows = 1;
            foreach (CustomLabel label in area.AxisX.CustomLabels)
            {
                maxX = Math.Max(maxX, label.ToPosition);
                minX = Math.Min(minX, label.FromPosition);
                rows = Math.Max(rows, label.RowIndex + 1);
            }
            if (maxY - minY <= 0)
                maxY = minY + 1;
            string format = area.AxisY.LabelStyle.Format;
            float lineHeight = Font.GetHeight(g) + 2;
            float left = g.MeasureString((-Math.Max(Math.Abs(maxY), Math.Abs(minY))).ToString(format), Font).Width + 8;
            float bottom = lineHeight * rows + (area.AxisX.Title != null ? lineHeight : 0) + 4;
            RectangleF inner = new RectangleF(plot.Left + left, plot.Top + 4, Math.Max(1, plot.Width - left - 8), Math.Max(1, plot.Height - bottom - 8));
            Func<double, float> px = x => (float)(inner.Left + (x - minX) / (maxX - minX) * inner.Width);
            Func<double, float> py = y => (float)(inner.Bottom - (y - minY) / (maxY - minY) * inner.Height);

            for (int i = 0; i <= 4; i++)
            {
                double value = minY + (maxY - minY) * i / 4;
                float y = py(value);
                g.DrawLine(Pens.Gainsboro, inner.Left, y, inner.Right, y);
                string text = value.ToString(format);
                SizeF size = g.MeasureString(text, Font);
                g.DrawString(text, Font, Brushes.Black, inner.Left - size.Width - 4, y - size.Height / 2);
            }
            foreach (CustomLabel label in area.AxisX.CustomLabels)
            {
                float from = px(label.FromPosition);
                float to = px(label.ToPosition);
                if ((label.GridTicks & GridTickTypes.Gridline) != 0)
                    g.DrawLine(Pens.Gainsboro, from, inner.Top, from, inner.Bottom);
                if (!string.IsNullOrEmpty(label.Text))
                {
                    SizeF size = g.MeasureString(label.Text, Font);
                    g.DrawString(label.Text, Font, Brushes.Black, (from + to - size.Width) / 2, inner.Bottom + 2 + label.RowIndex * lineHeight);
                }
            }
            g.DrawLine(Pens.Black, inner.Left, inner.Top, inner.Left, inner.Bottom);
            g.DrawLine(Pens.Black, inner.Left, py(Math.Max(minY, Math.Min(maxY, 0))), inner.Right, py(Math.Max(minY, Math.Min(maxY, 0))));
            if (area.AxisX.Title != null)
            {
                SizeF size = g.MeasureString(area.AxisX.Title, Font);
                g.DrawString(area.AxisX.Title, Font, Brushes.Black, inner.Left + (inner.Width - size.Width) / 2, inner.Bottom + 4 + rows * lineHeight);
            }

            List<Series> columns = shown.FindAll(s => s.ChartType == SeriesChartType.Column);
            float slot = (float)(inner.Width / (maxX - minX));
            float barWidth = Math.Max(1, slot * 0.8f / Math.Max(1, columns.Count));
            for (int i = 0; i < shown.Count; i++)
            {
                Series item = shown[i];
                Color color = ColorOf(item, i);
                if (item.ChartType == SeriesChartType.Line)
                {
                    if (item.Points.Count < 2)
                        continue;
                    PointF[] line = new PointF[item.Points.Count];
                    for (int j = 0; j < line.Length; j++)
                        line[j] = new PointF(px(item.Points[j].XValue), py(item.Points[j].YValues[0]));
                    using (Pen pen = new Pen(color, Math.Max(1, item.BorderWidth)))
                    {
                        if (item.BorderDashStyle == ChartDashStyle.Dash) pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        else if (item.BorderDashStyle == ChartDashStyle.Dot) pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        g.DrawLines(pen, line);
                    }
                    continue;
                }
                int columnIndex = columns.IndexOf(item);
                using (SolidBrush brush = new SolidBrush(color))
                {
                    foreach (DataPoint point in item.Points)
                    {
                        float x = px(point.XValue) - barWidth * columns.Count / 2 + barWidth * columnIndex;
                        float y0 = py(Math.Max(minY, Math.Min(maxY, 0)));
                        float y1 = py(point.YValues[0]);
                        g.FillRectangle(brush, x, Math.Min(y0, y1), barWidth, Math.Max(1, Math.Abs(y1 - y0)));
                        string text = point.IsValueShownAsLabel ? point.YValues[0].ToString(point.LabelFormat) : point.Label;
                        if (!string.IsNullOrEmpty(text))
                        {
                            SizeF size = g.MeasureString(text, Font);
                            g.DrawString(text, Font, Brushes.Black, x + (barWidth - size.Width) / 2, Math.Min(y0, y1) - size.Height);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prints the chart's drawing on one page.
    /// </summary>
    public class PrintingManager
    {
        private readonly Chart chart;

        internal PrintingManager(Chart chart)
        {
            this.chart = chart;
        }

        private PrintDocument CreateDocument()
        {
            PrintDocument document = new PrintDocument();
            document.PrintPage += (sender, e) =>
            {
                chart.Draw(e.Graphics, e.MarginBounds);
                e.HasMorePages = false;
            };
            return document;
        }

        public void Print(bool showPrintDialog)
        {
            using (PrintDocument document = CreateDocument())
            {
                if (showPrintDialog)
                {
                    using (PrintDialog dialog = new PrintDialog())
                    {
                        dialog.Document = document;
                        if (dialog.ShowDialog() != DialogResult.OK)
                            return;
                    }
                }
                document.Print();
            }
        }

        public void PrintPreview()
        {
            using (PrintDocument document = CreateDocument())
            {
                using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                {
                    dialog.Document = document;
                    dialog.ShowDialog();
                }
            }
        }
    }
}
