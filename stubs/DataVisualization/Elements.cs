// Stand-in for the chart model of System.Windows.Forms.DataVisualization (Mono's copy lacks most of
// it): series, points, legends, chart areas, axes and custom labels, with the members the charts set.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum Docking { Top, Right, Bottom, Left }

    public enum SeriesChartType { Column, Line, Pie }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum GridTickTypes { None = 0, TickMark = 1, Gridline = 2, All = 3 }

    public enum LabelMarkStyle { None, SideMark, LineSideMark, Box }

    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif }

    /// <summary>
    /// A chart element found by its name in its collection.
    /// </summary>
    public abstract class ChartNamedElement
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Elements kept in order and looked up by name.
    /// </summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        public T this[string name]
        {
            get
            {
                foreach (T item in this)
                {
                    if (item.Name == name)
                        return item;
                }
                throw new ArgumentException(name);
            }
        }

        public T FindByName(string name)
        {
            foreach (T item in this)
            {
                if (item.Name == name)
                    return item;
            }
            return null;
        }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        public Series Add(string name)
        {
            Series series = new Series();
            series.Name = name;
            Add(series);
            return series;
        }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        public Legend Add(string name)
        {
            Legend legend = new Legend();
            legend.Name = name;
            Add(legend);
            return legend;
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
    }

    public class Series : ChartNamedElement
    {
        private readonly DataPointCollection points = new DataPointCollection();

        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; }
        public string Legend { get; set; }
        public string LegendText { get; set; }
        public int BorderWidth { get; set; } = 1;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public string ChartArea { get; set; }
        public DataPointCollection Points { get { return points; } }
    }

    public class DataPoint
    {
        public DataPoint()
        {
            YValues = new double[] { 0 };
        }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new double[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public string ToolTip { get; set; }
        public string Label { get; set; }
        public string LegendText { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public string LabelFormat { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
    }

    public class Legend : ChartNamedElement
    {
        public Docking Docking { get; set; } = Docking.Right;
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public bool IsClustered { get; set; }
    }

    public class ChartArea : ChartNamedElement
    {
        private readonly Axis axisX = new Axis();
        private readonly Axis axisY = new Axis();
        private readonly ChartArea3DStyle area3DStyle = new ChartArea3DStyle();

        public Axis AxisX { get { return axisX; } }
        public Axis AxisY { get { return axisY; } }
        public ChartArea3DStyle Area3DStyle { get { return area3DStyle; } }
    }

    public class LabelStyle
    {
        public string Format { get; set; }
    }

    public class Axis
    {
        private readonly LabelStyle labelStyle = new LabelStyle();
        private readonly CustomLabelsCollection customLabels = new CustomLabelsCollection();

        public string Title { get; set; }
        public bool IsStartedFromZero { get; set; } = true;
        public LabelStyle LabelStyle { get { return labelStyle; } }
        public CustomLabelsCollection CustomLabels { get { return customLabels; } }
    }

    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; }
        public int RowIndex { get; set; }
        public LabelMarkStyle LabelMark { get; set; }
        public GridTickTypes GridTicks { get; set; }
    }

    public class CustomLabelsCollection : Collection<CustomLabel>
    {
        public CustomLabel Add(double fromPosition, double toPosition, string text)
        {
            return Add(fromPosition, toPosition, text, 0, LabelMarkStyle.None, GridTickTypes.None);
        }

        public CustomLabel Add(double fromPosition, double toPosition, string text, int rowIndex, LabelMarkStyle markStyle, GridTickTypes gridTick)
        {
            CustomLabel label = new CustomLabel();
            label.FromPosition = fromPosition;
            label.ToPosition = toPosition;
            label.Text = text;
            label.RowIndex = rowIndex;
            label.LabelMark = markStyle;
            label.GridTicks = gridTick;
            Add(label);
            return label;
        }
    }
}
