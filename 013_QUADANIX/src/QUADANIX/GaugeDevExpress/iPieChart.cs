/*
 * A DevExpress pie chart whose slices follow tag values read through a driver. The parameterless
 * constructor shows four fixed sample slices. When the assigned driver raises
 * ConstructionCompleted, the Collection string is parsed into one slice, legend item and colour
 * per known tag, and the chart's series is rebuilt from them. Each tag's change event then writes
 * its new value into the slice recorded for it in a tag-to-index map. Parsing has to run before
 * the colour, legend and subscription loops, because it fills the lists those loops read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using QUADANIX;
using QUADANIX.ToolExtensions.ExtensionMethods;
using QUADANIX.Chart;
using QUADANIX.iLEANTools.License;

namespace QUADANIX.GaugeDevExpress
{
    public class iPieChart : ChartControl
    {

        private iDriver driver = null;
        [Category("QUADANIX Settings"), Description("Point collection of chart."), Editor(typeof(BarChartSettingsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Collection { get; set; } = "";
        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            set
            {
                // Unhooking the previous driver keeps a replaced driver from rebuilding this
                // chart.
                if (driver != null)
                    driver.ConstructionCompleted -= Driver_ConstructionCompleted;

                driver = value;

                if (driver != null)
                    driver.ConstructionCompleted += Driver_ConstructionCompleted;
            }
        }
        /// <summary>
        /// Maps each tag to its slice index. It is filled during parsing and read by the
        /// value-change handlers.
        /// </summary>
        private Dictionary<ITag, int> dictionaries = new Dictionary<ITag, int>();
        public Series series1 = new Series();
        public SeriesPoint seriesPoint1 = new SeriesPoint();
        public SeriesPoint seriesPoint2 = new SeriesPoint();
        public SeriesPoint seriesPoint3 = new SeriesPoint();
        public SeriesPoint seriesPoint4 = new SeriesPoint();
        /// <summary>
        /// Holds the names of the tags that were found, in slice order, so position i here belongs
        /// to point i.
        /// </summary>
        List<string> _tagName = new List<string>();
        /// <summary>
        /// Maps a slice index to the colour name given in Collection.
        /// </summary>
        Dictionary<int, string> ColorCake = new Dictionary<int, string>();
        /// <summary>
        /// _Legend and _LegendColor are parallel lists: legend item i takes colour i.
        /// </summary>
        List<CustomLegendItem> _Legend = new List<CustomLegendItem>();
        List<Color> _LegendColor = new List<Color>();
        private IContainer components = null;

        public iPieChart()
        {
            InitializeComponent();
            series1 = new Series();
            seriesPoint1 = new SeriesPoint("Value1", new object[] { 20D }, 0);
            seriesPoint2 = new SeriesPoint("Value2", new object[] { 30D }, 1);
            seriesPoint3 = new SeriesPoint("Value3", new object[] { 40D }, 2);
            seriesPoint4 = new SeriesPoint("Value4", new object[] { 10D }, 3);
            PieSeriesView pieSeriesView1 = new PieSeriesView();
            ChartTitle chartTitle1 = new ChartTitle();
            seriesPoint1.ColorSerializable = "Blue";
            seriesPoint2.ColorSerializable = "Red";
            seriesPoint3.ColorSerializable = "Green";
            seriesPoint4.ColorSerializable = "Yellow";
            Legend.Name = "Default Legend";
            Location = new Point(213, 30);
            Name = "iPieChart1";
            series1.Name = "Series 1";
            series1.Points.AddRange(new SeriesPoint[] { seriesPoint1, seriesPoint2, seriesPoint3, seriesPoint4 });
            series1.View = pieSeriesView1;
            SeriesSerializable = new Series[] { series1 };
            Size = new Size(393, 336);
            TabIndex = 26;
            Titles.Clear();
            chartTitle1.Text = "Pie Chart";
            chartTitle1.TextColor = Color.Black;
            Titles.AddRange(new ChartTitle[] { chartTitle1 });
            BorderOptions.Color = Color.Transparent;
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// This overload only registers with the container and does not build the sample series.
        /// </summary>
        public iPieChart(IContainer container)
        {
            InitializeComponent();
            container.Add(this);
        }

        #region Driver Communication  
        /// <summary>
        /// เหตุการณ์เริ่มต้นการทำงาน
        /// </summary>
        private void Driver_ConstructionCompleted()
        {
            LicenseManagement.Instance.Start();
            try
            {
                // Synchronize with the UI thread.
                this.SynchronizedInvokeAction(() =>
                {
                    // This fresh series replaces the design-time sample series once
                    // SeriesSerializable is assigned below.
                    series1 = new Series();
                    PieSeriesView pieSeriesView1 = new PieSeriesView();
                    ChartTitle chartTitle1 = new ChartTitle();
                    CustomLegendItem customLegendItem1 = new CustomLegendItem();
                    CustomLegendItem customLegendItem2 = new CustomLegendItem();
                    BorderOptions.Color = Color.Transparent;
                    BackColor = Color.Transparent;

                    List<SeriesPoint> SeriesPoint = Deserialization();
                    
                    // The keys match list positions, because the parse index only advances when a
                    // point is added.
                    foreach (var item in ColorCake)
                    {
                        SeriesPoint[item.Key].ColorSerializable = item.Value;
                    }
                    int Legendindex = 0;
                    foreach(var _legend in _Legend)
                    {
                        // Both lists grow in the same parse step, so Legendindex picks the
                        // matching colour.
                        _legend.MarkerColor = _LegendColor[Legendindex];
                        _legend.Text = _legend.Name;
                        Legendindex += 1;
                    }
                    Legend.CustomItems.AddRange(_Legend.ToArray());
                    series1.Points.AddRange(SeriesPoint.ToArray());
                 
                    series1.View = pieSeriesView1;
                    SeriesSerializable = new Series[] { series1 };
                    TabIndex = 26;
                    Invalidate();
                    // After the SeriesSerializable assignment this is series1. The handlers below
                    // capture it.
                    DevExpress.XtraCharts.Series datapoint = Series[0];
                    int count = 0;

                    // count walks _tagName in the same order as the points, so the tag looked up
                    // belongs to the current slice.
                    foreach (var item in SeriesPoint)
                    {
                        ITag tag = driver.GetTagByName(_tagName[count]);
                        count+=1;
                        if (tag == null) continue;

                        tag.TagValueChanged += (sender, e) => this.SynchronizedInvokeAction(() =>
                        {
                            foreach (var items in dictionaries)
                            {
                                if (items.Key == tag)
                                {
                                    datapoint.Points[items.Value].Values = new double[] { Convert.ToDouble(tag.Value) };

                                    break;
                                }
                            }
                        });
                    }
                });

            }
            catch { }
        }
       
        private List<SeriesPoint> Deserialization()
        {
            try
            {
                string[] collection = Collection.Split('|');
                int length = collection.Length;
                List<SeriesPoint> ser = new List<SeriesPoint>();
                int index = 0;

                if (length == 0) return null;

                for (int i = 0; i < length; i++)
                {
                    string[] _collection = collection[i].Split('&');

                    // Entries that do not have exactly three parts are skipped, including the
                    // single empty entry produced by an empty Collection.
                    if (_collection.Length != 3) continue;

                    // An unknown tag adds no slice either: it has no value to show.
                    ITag itemTag = driver.GetTagByName(_collection[0]);
                    if (itemTag == null) continue;
                    _tagName.Add(_collection[0]);
                    string tagvalue = itemTag.Value;
                    // The label becomes the point's argument, and the tag's current Value becomes
                    // its value.
                    ser.Add(new SeriesPoint(_collection[1], new object[] { itemTag.Value }, index));
                    _Legend.Add(new CustomLegendItem(_collection[1]));
                    _LegendColor.Add(Color.FromName(_collection[2]));
                    ColorCake.Add(index, _collection[2]);
                    // Dictionary.Add throws if a tag appears twice. The catch then makes the whole
                    // parse return null.
                    dictionaries.Add(itemTag, index);
                    index += 1;
                }

                return ser;
            }
            catch { return null; }

        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The only owned resource is the container created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

    }
}
