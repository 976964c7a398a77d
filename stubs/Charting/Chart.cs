// Stand-in for System.Windows.Forms.DataVisualization.Charting (in Mono's assembly, Chart's BeginInit, the collections' Add and Points.AddXY throw NotImplementedException): the members FeedV2 uses, drawing each series as a line.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea
    {
        public string Name { get; set; }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double YValue { get; set; }

        /// <summary>
        /// Only the first value is kept, whereas the library's SetValueY stores every value given
        /// in the point's YValues.
        /// </summary>
        public void SetValueY(params object[] yValue)
        {
            YValue = Convert.ToDouble(yValue[0]);
        }
    }

    /// <summary>
    /// The points of a series; every change redraws the chart that shows it.
    /// </summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        internal Chart Chart { get; set; }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint { XValue = xValue, YValue = yValue });
            return Count - 1;
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            Chart?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Chart?.Invalidate();
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class SeriesCollection : Collection<Series>
    {
        private readonly Chart mChart;

        internal SeriesCollection(Chart chart)
        {
            mChart = chart;
        }

        protected override void InsertItem(int index, Series item)
        {
            item.Points.Chart = mChart;
            base.InsertItem(index, item);
            mChart.Invalidate();
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        private const int MARGIN = 60;

        public Chart()
        {
            ChartAreas = new Collection<ChartArea>();
            Series = new SeriesCollection(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Collection<ChartArea> ChartAreas { get; private set; }

        public SeriesCollection Series { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Axes from the smallest to the largest x, and from 0 to the largest y; one line per series.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var points = Series.SelectMany(t => t.Points).ToList();
            // ChartArea names are ignored and every series is drawn into this one plot area,
            // whereas the library draws each series in the chart area that its ChartArea property
            // names.
            var area = new Rectangle(MARGIN, MARGIN / 2, Width - MARGIN * 3 / 2, Height - MARGIN * 3 / 2);
            if (points.Count == 0 || area.Width <= 0 || area.Height <= 0)
            {
                return;
            }
            double minX = points.Min(t => t.XValue), maxX = Math.Max(points.Max(t => t.XValue), minX + 1);
            double maxY = Math.Max(points.Max(t => t.YValue), 1);
            Func<DataPoint, PointF> map = t => new PointF(
                area.Left + (float)((t.XValue - minX) / (maxX - minX) * area.Width),
                area.Bottom - (float)(t.YValue / maxY * area.Height));
            var g = e.Graphics;
            g.DrawLine(Pens.Black, area.Left, area.Top, area.Left, area.Bottom);
            g.DrawLine(Pens.Black, area.Left, area.Bottom, area.Right, area.Bottom);
            g.DrawString(maxY.ToString(), Font, Brushes.Black, 2, area.Top - 6);
            g.DrawString("0", Font, Brushes.Black, area.Left - 14, area.Bottom - 6);
            g.DrawString(minX.ToString(), Font, Brushes.Black, area.Left, area.Bottom + 4);
            g.DrawString(maxX.ToString(), Font, Brushes.Black, area.Right - 20, area.Bottom + 4);
            using (var pen = new Pen(Color.SteelBlue, 2))
            {
                // Every series is drawn as a line here, whereas the library's default chart type
                // for a series is Column.
                foreach (var series in Series.Where(t => t.Points.Count > 1))
                {
                    g.DrawLines(pen, series.Points.Select(map).ToArray());
                }
            }
        }
    }
}
