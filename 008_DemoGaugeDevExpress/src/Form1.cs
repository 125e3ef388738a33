/*
 * Builds a fixed-size window that lays out a grid of gauge controls and a pie chart. Each control
 * points its Driver at the shared iDriver1 and names one or more tags from "NewChannelNewDevice".
 * InitializeComponent creates everything, sets ranges, ticks and positions while layout is
 * suspended, then adds the controls to the form. Dispose releases the components container, which
 * the pie chart was constructed with.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DemoGaugeDevExpress
{
    public class Form1 : Form
    {
        private QUADANIX.GaugeDevExpress.iGauge180Black iGauge180Black1;
        /// <summary>
        /// Single driver instance that every gauge and the pie chart reference through their Driver
        /// property.
        /// </summary>
        private QUADANIX.iDriver iDriver1;
        private QUADANIX.GaugeDevExpress.iGauge180Blue iGauge180Blue1;
        private QUADANIX.GaugeDevExpress.iGauge180White iGauge180White1;
        private QUADANIX.GaugeDevExpress.iGauge300Black iGauge300Black1;
        private QUADANIX.GaugeDevExpress.iGauge300White iGauge300White1;
        private QUADANIX.GaugeDevExpress.iGauge360Blue iGauge360Blue1;
        private QUADANIX.GaugeDevExpress.iGauge360FlatLight iGauge360FlatLight1;
        private QUADANIX.GaugeDevExpress.iGauge360Orange iGauge360Orange1;
        private QUADANIX.GaugeDevExpress.iGauge90Black iGauge90Black1;
        private QUADANIX.GaugeDevExpress.iGauge90BlackFan iGauge90BlackFan1;
        private QUADANIX.GaugeDevExpress.iGauge90Blue iGauge90Blue1;
        private QUADANIX.GaugeDevExpress.iGauge90FlatLight iGauge90FlatLight1;
        private QUADANIX.GaugeDevExpress.iGauge90White iGauge90White1;
        private QUADANIX.GaugeDevExpress.iGaugeTH iGaugeTH1;
        private QUADANIX.GaugeDevExpress.iRadialGauge iRadialGauge1;
        private QUADANIX.GaugeDevExpress.iGaugeLinearBlueH iGaugeLinearBlueH1;
        private QUADANIX.GaugeDevExpress.iGaugeLinearRedH iGaugeLinearRedH1;
        private QUADANIX.GaugeDevExpress.iGaugeRacingWhite iGaugeRacingWhite1;
        private QUADANIX.GaugeDevExpress.iLinearFlatLight iLinearFlatLight1;
        private QUADANIX.GaugeDevExpress.iPieChart iPieChart1;
        private QUADANIX.GaugeDevExpress.iLinearFlatLight iLinearFlatLight2;
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The disposing flag is false on the finalizer path, where managed objects must not be
            // touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The chart, series and view are wrapped in BeginInit/EndInit so their settings apply
        /// together, and EndInit runs in reverse order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint("Value1", new object[] {
            ((object)(20d))}, 0);
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint("Value2", new object[] {
            ((object)(30d))}, 1);
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint("Value3", new object[] {
            ((object)(40d))}, 2);
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint("Value4", new object[] {
            ((object)(10d))}, 3);
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();


            this.iGauge180Black1 = new QUADANIX.GaugeDevExpress.iGauge180Black();
            this.iDriver1 = new QUADANIX.iDriver();
            this.iGauge180Blue1 = new QUADANIX.GaugeDevExpress.iGauge180Blue();
            this.iGauge180White1 = new QUADANIX.GaugeDevExpress.iGauge180White();
            this.iGauge300Black1 = new QUADANIX.GaugeDevExpress.iGauge300Black();
            this.iGauge300White1 = new QUADANIX.GaugeDevExpress.iGauge300White();
            this.iGauge360Blue1 = new QUADANIX.GaugeDevExpress.iGauge360Blue();
            this.iGauge360FlatLight1 = new QUADANIX.GaugeDevExpress.iGauge360FlatLight();
            this.iGauge360Orange1 = new QUADANIX.GaugeDevExpress.iGauge360Orange();
            this.iGauge90Black1 = new QUADANIX.GaugeDevExpress.iGauge90Black();
            this.iGauge90BlackFan1 = new QUADANIX.GaugeDevExpress.iGauge90BlackFan();
            this.iGauge90Blue1 = new QUADANIX.GaugeDevExpress.iGauge90Blue();
            this.iGauge90FlatLight1 = new QUADANIX.GaugeDevExpress.iGauge90FlatLight();
            this.iGauge90White1 = new QUADANIX.GaugeDevExpress.iGauge90White();
            this.iGaugeTH1 = new QUADANIX.GaugeDevExpress.iGaugeTH();
            this.iRadialGauge1 = new QUADANIX.GaugeDevExpress.iRadialGauge();
            this.iGaugeLinearBlueH1 = new QUADANIX.GaugeDevExpress.iGaugeLinearBlueH();
            this.iGaugeLinearRedH1 = new QUADANIX.GaugeDevExpress.iGaugeLinearRedH();
            this.iGaugeRacingWhite1 = new QUADANIX.GaugeDevExpress.iGaugeRacingWhite();
            this.iLinearFlatLight1 = new QUADANIX.GaugeDevExpress.iLinearFlatLight();
            this.iPieChart1 = new QUADANIX.GaugeDevExpress.iPieChart(this.components);
            this.iLinearFlatLight2 = new QUADANIX.GaugeDevExpress.iLinearFlatLight();

           ((System.ComponentModel.ISupportInitialize)(this.iPieChart1)).BeginInit();

            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            this.SuspendLayout();
            // 
            // iGauge180Black1
            // 
            this.iGauge180Black1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge180Black1.Driver = this.iDriver1;
            this.iGauge180Black1.GaugeValue = 20F;
            this.iGauge180Black1.Location = new System.Drawing.Point(12, -6);
            this.iGauge180Black1.MainorTickCount = 4;
            this.iGauge180Black1.MajorTickCount = 7;
            this.iGauge180Black1.MaxValue = 80F;
            this.iGauge180Black1.MinValue = 20F;
            this.iGauge180Black1.Name = "iGauge180Black1";
            this.iGauge180Black1.Size = new System.Drawing.Size(204, 155);
            this.iGauge180Black1.TabIndex = 0;
            this.iGauge180Black1.TagName = "NewChannelNewDevice.Tag1";
            // 
            // iDriver1
            // 
            this.iDriver1.Designmode = false;
            this.iDriver1.GetTaskTimeOut = ((ulong)(5000ul));
            this.iDriver1.MaxTagWriteTimes = 10;
            this.iDriver1.ProjectFile = null;
            this.iDriver1.WaitingTime = 3000;
            // 
            // iGauge180Blue1
            // 
            this.iGauge180Blue1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge180Blue1.Driver = this.iDriver1;
            this.iGauge180Blue1.GaugeValue = 40F;
            this.iGauge180Blue1.Location = new System.Drawing.Point(213, -6);
            this.iGauge180Blue1.MainorTickCount = 4;
            this.iGauge180Blue1.MajorTickCount = 7;
            this.iGauge180Blue1.MaxValue = 100F;
            this.iGauge180Blue1.MinValue = 40F;
            this.iGauge180Blue1.Name = "iGauge180Blue1";
            this.iGauge180Blue1.Size = new System.Drawing.Size(204, 155);
            this.iGauge180Blue1.TabIndex = 1;
            this.iGauge180Blue1.TagName = "NewChannelNewDevice.Tag1";
            // 
            // iGauge180White1
            // 
            this.iGauge180White1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge180White1.Driver = this.iDriver1;
            this.iGauge180White1.GaugeValue = 22F;
            this.iGauge180White1.Location = new System.Drawing.Point(422, -6);
            this.iGauge180White1.MainorTickCount = 4;
            this.iGauge180White1.MajorTickCount = 6;
            this.iGauge180White1.MaxValue = 100F;
            this.iGauge180White1.MinValue = 0F;
            this.iGauge180White1.Name = "iGauge180White1";
            this.iGauge180White1.RangeColor1 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#9EC968")));
            this.iGauge180White1.RangeColor2 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#FED96D")));
            this.iGauge180White1.RangeColor3 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#EF8C75")));
            this.iGauge180White1.RangeEnd1 = 33F;
            this.iGauge180White1.RangeEnd2 = 66F;
            this.iGauge180White1.RangeEnd3 = 100F;
            this.iGauge180White1.RangStart1 = 0F;
            this.iGauge180White1.RangStart2 = 33F;
            this.iGauge180White1.RangStart3 = 66F;
            this.iGauge180White1.Size = new System.Drawing.Size(204, 155);
            this.iGauge180White1.TabIndex = 2;
            this.iGauge180White1.TagName = "NewChannelNewDevice.Tag1";
            // 
            // iGauge300Black1
            // 
            this.iGauge300Black1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge300Black1.Driver = this.iDriver1;
            this.iGauge300Black1.GaugeValue = 20F;
            this.iGauge300Black1.Location = new System.Drawing.Point(12, 137);
            this.iGauge300Black1.MainorTickCount = 4;
            this.iGauge300Black1.MajorTickCount = 6;
            this.iGauge300Black1.MaxValue = 100F;
            this.iGauge300Black1.MinValue = 0F;
            this.iGauge300Black1.Name = "iGauge300Black1";
            this.iGauge300Black1.Size = new System.Drawing.Size(204, 173);
            this.iGauge300Black1.TabIndex = 3;
            this.iGauge300Black1.TagName = "NewChannelNewDevice.Tag1";
            // 
            // iGauge300White1
            // 
            this.iGauge300White1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge300White1.Driver = this.iDriver1;
            this.iGauge300White1.GaugeValue = 50F;
            this.iGauge300White1.Location = new System.Drawing.Point(206, 137);
            this.iGauge300White1.MainorTickCount = 4;
            this.iGauge300White1.MajorTickCount = 6;
            this.iGauge300White1.MaxValue = 100F;
            this.iGauge300White1.MinValue = 0F;
            this.iGauge300White1.Name = "iGauge300White1";
            this.iGauge300White1.Size = new System.Drawing.Size(204, 173);
            this.iGauge300White1.TabIndex = 4;
            this.iGauge300White1.TagName = "NewChannelNewDevice.Tag1";
            // 
            // iGauge360Blue1
            // 
            this.iGauge360Blue1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge360Blue1.Driver = this.iDriver1;
            this.iGauge360Blue1.GaugeValue = 0F;
            this.iGauge360Blue1.Location = new System.Drawing.Point(416, 137);
            this.iGauge360Blue1.MainorTickCount = 4;
            this.iGauge360Blue1.MajorTickCount = 10;
            this.iGauge360Blue1.MaxValue = 180F;
            this.iGauge360Blue1.MinValue = 0F;
            this.iGauge360Blue1.Name = "iGauge360Blue1";
            this.iGauge360Blue1.Size = new System.Drawing.Size(204, 173);
            this.iGauge360Blue1.TabIndex = 5;
            this.iGauge360Blue1.TagName = "NewChannelNewDevice.Tag1";
            // 
            // iGauge360FlatLight1
            // 
            this.iGauge360FlatLight1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge360FlatLight1.Driver = this.iDriver1;
            this.iGauge360FlatLight1.Location = new System.Drawing.Point(607, 123);
            this.iGauge360FlatLight1.MainorTickCount = 4;
            this.iGauge360FlatLight1.MajorTickCount = 11;
            this.iGauge360FlatLight1.MaxValue = 100F;
            this.iGauge360FlatLight1.MinValue = 0F;
            this.iGauge360FlatLight1.Name = "iGauge360FlatLight1";
            this.iGauge360FlatLight1.NumberLabelColor = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#999999")));
            this.iGauge360FlatLight1.RangeColor1 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Lime")));
            this.iGauge360FlatLight1.RangeColor2 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Yellow")));
            this.iGauge360FlatLight1.RangeColor3 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Red")));
            this.iGauge360FlatLight1.RangeEnd1 = 33F;
            this.iGauge360FlatLight1.RangeEnd2 = 66F;
            this.iGauge360FlatLight1.RangeEnd3 = 100F;
            this.iGauge360FlatLight1.RangStart1 = 0F;
            this.iGauge360FlatLight1.RangStart2 = 33F;
            this.iGauge360FlatLight1.RangStart3 = 66F;
            this.iGauge360FlatLight1.Size = new System.Drawing.Size(204, 187);
            this.iGauge360FlatLight1.TabIndex = 6;
            this.iGauge360FlatLight1.TagName = "NewChannelNewDevice.Tag1";
            this.iGauge360FlatLight1.Value = 50F;
            // 
            // iGauge360Orange1
            // 
            this.iGauge360Orange1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge360Orange1.Driver = this.iDriver1;
            this.iGauge360Orange1.GaugeValue = 5F;
            this.iGauge360Orange1.Location = new System.Drawing.Point(806, 125);
            this.iGauge360Orange1.MainorTickCount = 4;
            this.iGauge360Orange1.MajorTickCount = 10;
            this.iGauge360Orange1.MaxValue = 20F;
            this.iGauge360Orange1.MinValue = 0F;
            this.iGauge360Orange1.Name = "iGauge360Orange1";
            this.iGauge360Orange1.Size = new System.Drawing.Size(180, 162);
            this.iGauge360Orange1.TabIndex = 7;
            this.iGauge360Orange1.TagName = "NewChannelNewDevice.Tag1";
            // 
            // iGauge90Black1
            // 
            this.iGauge90Black1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge90Black1.Driver = this.iDriver1;
            this.iGauge90Black1.GaugeValue = 60F;
            this.iGauge90Black1.Location = new System.Drawing.Point(2, 328);
            this.iGauge90Black1.MainorTickCount = 4;
            this.iGauge90Black1.MajorTickCount = 4;
            this.iGauge90Black1.MaxValue = 100F;
            this.iGauge90Black1.MinValue = 50F;
            this.iGauge90Black1.Name = "iGauge90Black1";
            this.iGauge90Black1.Size = new System.Drawing.Size(204, 155);
            this.iGauge90Black1.TabIndex = 8;
            this.iGauge90Black1.TagName = "NewChannelNewDevice.Tag2";
            // 
            // iGauge90BlackFan1
            // 
            this.iGauge90BlackFan1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge90BlackFan1.Driver = this.iDriver1;
            this.iGauge90BlackFan1.GaugeValue = 50F;
            this.iGauge90BlackFan1.Location = new System.Drawing.Point(206, 328);
            this.iGauge90BlackFan1.MainorTickCount = 3;
            this.iGauge90BlackFan1.MajorTickCount = 3;
            this.iGauge90BlackFan1.MaxValue = 50F;
            this.iGauge90BlackFan1.MinValue = 0F;
            this.iGauge90BlackFan1.Name = "iGauge90BlackFan1";
            this.iGauge90BlackFan1.Size = new System.Drawing.Size(204, 155);
            this.iGauge90BlackFan1.TabIndex = 9;
            this.iGauge90BlackFan1.TagName = "NewChannelNewDevice.Tag2";
            // 
            // iGauge90Blue1
            // 
            this.iGauge90Blue1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge90Blue1.Driver = this.iDriver1;
            this.iGauge90Blue1.GaugeValue = 60F;
            this.iGauge90Blue1.Location = new System.Drawing.Point(411, 301);
            this.iGauge90Blue1.MainorTickCount = 4;
            this.iGauge90Blue1.MajorTickCount = 4;
            this.iGauge90Blue1.MaxValue = 80F;
            this.iGauge90Blue1.MinValue = 50F;
            this.iGauge90Blue1.Name = "iGauge90Blue1";
            this.iGauge90Blue1.Size = new System.Drawing.Size(224, 182);
            this.iGauge90Blue1.TabIndex = 10;
            this.iGauge90Blue1.TagName = "NewChannelNewDevice.Tag2";
            // 
            // iGauge90FlatLight1
            // 
            this.iGauge90FlatLight1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge90FlatLight1.Driver = this.iDriver1;
            this.iGauge90FlatLight1.Location = new System.Drawing.Point(622, 291);
            this.iGauge90FlatLight1.MainorTickCount = 4;
            this.iGauge90FlatLight1.MajorTickCount = 4;
            this.iGauge90FlatLight1.MaxValue = 50F;
            this.iGauge90FlatLight1.MinValue = 20F;
            this.iGauge90FlatLight1.Name = "iGauge90FlatLight1";
            this.iGauge90FlatLight1.NumberLabelColor = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#999999")));
            this.iGauge90FlatLight1.RangeColor1 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Blue")));
            this.iGauge90FlatLight1.RangeColor2 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#00C000")));
            this.iGauge90FlatLight1.RangeColor3 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Yellow")));
            this.iGauge90FlatLight1.RangeEnd1 = 30F;
            this.iGauge90FlatLight1.RangeEnd2 = 40F;
            this.iGauge90FlatLight1.RangeEnd3 = 50F;
            this.iGauge90FlatLight1.RangStart1 = 19.8F;
            this.iGauge90FlatLight1.RangStart2 = 30F;
            this.iGauge90FlatLight1.RangStart3 = 40F;
            this.iGauge90FlatLight1.Size = new System.Drawing.Size(210, 192);
            this.iGauge90FlatLight1.TabIndex = 11;
            this.iGauge90FlatLight1.TagName = "NewChannelNewDevice.Tag2";
            this.iGauge90FlatLight1.Value = 30F;
            // 
            // iGauge90White1
            // 
            this.iGauge90White1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGauge90White1.Driver = this.iDriver1;
            this.iGauge90White1.GaugeValue = 30F;
            this.iGauge90White1.Location = new System.Drawing.Point(802, 302);
            this.iGauge90White1.MainorTickCount = 4;
            this.iGauge90White1.MajorTickCount = 6;
            this.iGauge90White1.MaxValue = 50F;
            this.iGauge90White1.MinValue = 0F;
            this.iGauge90White1.Name = "iGauge90White1";
            this.iGauge90White1.Size = new System.Drawing.Size(174, 182);
            this.iGauge90White1.TabIndex = 13;
            this.iGauge90White1.TagName = "NewChannelNewDevice.Tag2";
            // 
            // iGaugeTH1
            // 
            this.iGaugeTH1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGaugeTH1.Driver = this.iDriver1;
            this.iGaugeTH1.EndHumidityAngle = 90F;
            this.iGaugeTH1.EndTempAngle = 306F;
            this.iGaugeTH1.FontColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.iGaugeTH1.Humidity = "NewChannelNewDevice.Tag1";
            this.iGaugeTH1.IconGauge = ((System.Drawing.Image)(resources.GetObject("iGaugeTH1.IconGauge")));
            this.iGaugeTH1.LabelColor = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#FF8000")));
            this.iGaugeTH1.Location = new System.Drawing.Point(812, -12);
            this.iGaugeTH1.MaxHumidityValue = 100F;
            this.iGaugeTH1.MaxTempValue = 100F;
            this.iGaugeTH1.MinHumidityValue = 0F;
            this.iGaugeTH1.MinTempValue = 0F;
            this.iGaugeTH1.Name = "iGaugeTH1";
            this.iGaugeTH1.Size = new System.Drawing.Size(177, 155);
            this.iGaugeTH1.StartHumidityAngle = -270F;
            this.iGaugeTH1.StartTempAngle = 90F;
            this.iGaugeTH1.TabIndex = 14;
            this.iGaugeTH1.Temperature = "NewChannelNewDevice.Tag2";
            this.iGaugeTH1.ValueHumidity = 40.5F;
            this.iGaugeTH1.ValueTemp = 70.5F;
            // 
            // iRadialGauge1
            // 
            this.iRadialGauge1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iRadialGauge1.Driver = this.iDriver1;
            this.iRadialGauge1.EndAngle = 0F;
            this.iRadialGauge1.FontColor = System.Drawing.Color.Blue;
            this.iRadialGauge1.GaugeValue = 40F;
            this.iRadialGauge1.LabelColor = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Red")));
            this.iRadialGauge1.Location = new System.Drawing.Point(626, -13);
            this.iRadialGauge1.MaxValue = 100F;
            this.iRadialGauge1.MinValue = 0F;
            this.iRadialGauge1.Name = "iRadialGauge1";
            this.iRadialGauge1.Size = new System.Drawing.Size(204, 155);
            this.iRadialGauge1.StartAngle = -180F;
            this.iRadialGauge1.StartOffset = 60F;
            this.iRadialGauge1.TabIndex = 15;
            this.iRadialGauge1.TagName = "NewChannelNewDevice.Tag1";
            // 
            // iGaugeLinearBlueH1
            // 
            this.iGaugeLinearBlueH1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGaugeLinearBlueH1.Driver = this.iDriver1;
            this.iGaugeLinearBlueH1.GaugeValue = 25F;
            this.iGaugeLinearBlueH1.Location = new System.Drawing.Point(2, 489);
            this.iGaugeLinearBlueH1.MainorTickCount = 4;
            this.iGaugeLinearBlueH1.MajorTickCount = 6;
            this.iGaugeLinearBlueH1.MaxValue = 100F;
            this.iGaugeLinearBlueH1.MinValue = 0F;
            this.iGaugeLinearBlueH1.Name = "iGaugeLinearBlueH1";
            this.iGaugeLinearBlueH1.Orientation = DevExpress.XtraGauges.Core.Model.ScaleOrientation.Horizontal;
            this.iGaugeLinearBlueH1.Size = new System.Drawing.Size(216, 115);
            this.iGaugeLinearBlueH1.TabIndex = 16;
            this.iGaugeLinearBlueH1.TagName = "NewChannelNewDevice.Tag3";
            // 
            // iGaugeLinearRedH1
            // 
            this.iGaugeLinearRedH1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGaugeLinearRedH1.Driver = this.iDriver1;
            this.iGaugeLinearRedH1.GaugeValue = 50F;
            this.iGaugeLinearRedH1.Location = new System.Drawing.Point(224, 489);
            this.iGaugeLinearRedH1.MainorTickCount = 4;
            this.iGaugeLinearRedH1.MajorTickCount = 6;
            this.iGaugeLinearRedH1.MaxValue = 100F;
            this.iGaugeLinearRedH1.MinValue = 0F;
            this.iGaugeLinearRedH1.Name = "iGaugeLinearRedH1";
            this.iGaugeLinearRedH1.Orientation = DevExpress.XtraGauges.Core.Model.ScaleOrientation.Horizontal;
            this.iGaugeLinearRedH1.Size = new System.Drawing.Size(216, 115);
            this.iGaugeLinearRedH1.TabIndex = 17;
            this.iGaugeLinearRedH1.TagName = "NewChannelNewDevice.Tag3";
            // 
            // iGaugeRacingWhite1
            // 
            this.iGaugeRacingWhite1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iGaugeRacingWhite1.Driver = this.iDriver1;
            this.iGaugeRacingWhite1.GaugeValue = 50F;
            this.iGaugeRacingWhite1.Location = new System.Drawing.Point(14, 592);
            this.iGaugeRacingWhite1.MainorTickCount = 4;
            this.iGaugeRacingWhite1.MajorTickCount = 7;
            this.iGaugeRacingWhite1.MaxValue = 80F;
            this.iGaugeRacingWhite1.MinValue = 20F;
            this.iGaugeRacingWhite1.Name = "iGaugeRacingWhite1";
            this.iGaugeRacingWhite1.Size = new System.Drawing.Size(226, 155);
            this.iGaugeRacingWhite1.TabIndex = 18;
            this.iGaugeRacingWhite1.TagName = "NewChannelNewDevice.Tag3";
            // 
            // iLinearFlatLight1
            // 
            this.iLinearFlatLight1.BackGroundColor = System.Drawing.Color.Transparent;
            this.iLinearFlatLight1.Driver = this.iDriver1;
            this.iLinearFlatLight1.Location = new System.Drawing.Point(224, 592);
            this.iLinearFlatLight1.MainorTickCount = 4;
            this.iLinearFlatLight1.MajorTickCount = 6;
            this.iLinearFlatLight1.MaxValue = 50F;
            this.iLinearFlatLight1.MinValue = 0F;
            this.iLinearFlatLight1.Name = "iLinearFlatLight1";
            this.iLinearFlatLight1.NumberLabelColor = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:DarkGray")));
            this.iLinearFlatLight1.Orientation = DevExpress.XtraGauges.Core.Model.ScaleOrientation.Horizontal;
            this.iLinearFlatLight1.RangeColor1 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Lime")));
            this.iLinearFlatLight1.RangeColor2 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Yellow")));
            this.iLinearFlatLight1.RangeColor3 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Red")));
            this.iLinearFlatLight1.RangeEnd1 = 40F;
            this.iLinearFlatLight1.RangeEnd2 = 40F;
            this.iLinearFlatLight1.RangeEnd3 = 50F;
            this.iLinearFlatLight1.RangStart1 = 0F;
            this.iLinearFlatLight1.RangStart2 = 30F;
            this.iLinearFlatLight1.RangStart3 = 40F;
            this.iLinearFlatLight1.Size = new System.Drawing.Size(248, 142);
            this.iLinearFlatLight1.TabIndex = 19;
            this.iLinearFlatLight1.TagName = "NewChannelNewDevice.Tag3";
            this.iLinearFlatLight1.Value = 40F;
            // 
            // iPieChart1
            // 
            this.iPieChart1.BackColor = System.Drawing.Color.Transparent;
            this.iPieChart1.BorderOptions.Color = System.Drawing.Color.Transparent;
            this.iPieChart1.Collection = "|NewChannelNewDevice.Tag1&Tag1&Blue|NewChannelNewDevice.Tag2&Tag2&Green|NewChannel" +
                "NewDevice.Tag3&Tag3&OrangeRed";
            this.iPieChart1.Driver = this.iDriver1;
            this.iPieChart1.Legend.Name = "Default Legend";
            this.iPieChart1.Location = new System.Drawing.Point(569, 489);
            this.iPieChart1.Name = "iPieChart1";
            series1.Name = "Series 1";
            seriesPoint1.ColorSerializable = "Blue";
            seriesPoint2.ColorSerializable = "Red";
            seriesPoint3.ColorSerializable = "Green";
            seriesPoint4.ColorSerializable = "Yellow";
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2,
            seriesPoint3,
            seriesPoint4});
            series1.View = pieSeriesView1;
            this.iPieChart1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            this.iPieChart1.Size = new System.Drawing.Size(393, 252);
            this.iPieChart1.TabIndex = 26;
            chartTitle1.Text = "Pie Chart";
            chartTitle1.TextColor = System.Drawing.Color.Black;
            this.iPieChart1.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            // 
            // iLinearFlatLight2
            // 
            this.iLinearFlatLight2.BackGroundColor = System.Drawing.Color.Transparent;
            this.iLinearFlatLight2.Driver = this.iDriver1;
            this.iLinearFlatLight2.Location = new System.Drawing.Point(446, 489);
            this.iLinearFlatLight2.MainorTickCount = 4;
            this.iLinearFlatLight2.MajorTickCount = 6;
            this.iLinearFlatLight2.MaxValue = 50F;
            this.iLinearFlatLight2.MinValue = 0F;
            this.iLinearFlatLight2.Name = "iLinearFlatLight2";
            this.iLinearFlatLight2.NumberLabelColor = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:DarkGray")));
            this.iLinearFlatLight2.Orientation = DevExpress.XtraGauges.Core.Model.ScaleOrientation.Vertical;
            this.iLinearFlatLight2.RangeColor1 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Lime")));
            this.iLinearFlatLight2.RangeColor2 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Yellow")));
            this.iLinearFlatLight2.RangeColor3 = ((DevExpress.XtraGauges.Core.Drawing.BrushObject)(new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:Red")));
            this.iLinearFlatLight2.RangeEnd1 = 40F;
            this.iLinearFlatLight2.RangeEnd2 = 40F;
            this.iLinearFlatLight2.RangeEnd3 = 50F;
            this.iLinearFlatLight2.RangStart1 = 0F;
            this.iLinearFlatLight2.RangStart2 = 30F;
            this.iLinearFlatLight2.RangStart3 = 40F;
            this.iLinearFlatLight2.Size = new System.Drawing.Size(151, 231);
            this.iLinearFlatLight2.TabIndex = 27;
            this.iLinearFlatLight2.TagName = "NewChannelNewDevice.Tag3";
            this.iLinearFlatLight2.Value = 40F;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(991, 729);
            this.Controls.Add(this.iLinearFlatLight2);
            this.Controls.Add(this.iPieChart1);
            this.Controls.Add(this.iLinearFlatLight1);
            this.Controls.Add(this.iGaugeRacingWhite1);
            this.Controls.Add(this.iGaugeLinearRedH1);
            this.Controls.Add(this.iGaugeLinearBlueH1);
            this.Controls.Add(this.iRadialGauge1);
            this.Controls.Add(this.iGaugeTH1);
            this.Controls.Add(this.iGauge90White1);
            this.Controls.Add(this.iGauge90FlatLight1);
            this.Controls.Add(this.iGauge90Blue1);
            this.Controls.Add(this.iGauge90BlackFan1);
            this.Controls.Add(this.iGauge90Black1);
            this.Controls.Add(this.iGauge360Orange1);
            this.Controls.Add(this.iGauge360FlatLight1);
            this.Controls.Add(this.iGauge360Blue1);
            this.Controls.Add(this.iGauge300White1);
            this.Controls.Add(this.iGauge300Black1);
            this.Controls.Add(this.iGauge180White1);
            this.Controls.Add(this.iGauge180Blue1);
            this.Controls.Add(this.iGauge180Black1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gauge DevExpress Example";

            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iPieChart1)).EndInit();

            this.ResumeLayout(false);

        }
    }
}
