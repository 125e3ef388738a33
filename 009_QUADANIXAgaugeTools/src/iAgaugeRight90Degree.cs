/*
 * Builds a small AGauge control with a red needle and dark-red scale, reading 0 to 100. Its Value
 * follows a tag provided by a driver object. Assigning Driver subscribes to the driver's
 * ConstructionCompleted event. On that event the gauge looks up TagName, subscribes to the tag's
 * TagValueChanged event and immediately shows the current reading. Each update converts the tag
 * value with Convert.ToSingle and sets Value inside SynchronizedInvokeAction, swallowing any
 * exception. Driver and TagName must both be set before the driver completes construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUADANIX.ToolExtensions;
using QUADANIX.ToolExtensions.TagCollection;
using QUADANIX.ToolExtensions.ExtensionMethods;
using System.Drawing.Design;

namespace QUADANIX.AgaugeTools
{
    public class iAgaugeRight90Degree : AGauge
    {
        #region Fields...

        /// <summary>
        /// Null until ConstructionCompleted finds a tag for TagName; UpdateDisplay runs only once
        /// the tag is non-null.
        /// </summary>
        private ITag tag;
        private iDriver driver;
        /// <summary>
        /// Created at the top of the constructor by InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components = null;

        #endregion

        #region Constructors...

        public iAgaugeRight90Degree()
        {
            InitializeComponent();

            BackColor = SystemColors.Control;
            BaseArcColor = Color.Gray;
            BaseArcRadius = 40;
            BaseArcStart = 0;
            BaseArcSweep = -90;
            BaseArcWidth = 2;
            Cap_Idx = 1;
            CapColors = new Color[] {
                Color.Black,
                Color.Black,
                Color.Black,
                Color.Black,
                Color.Black};
            CapPosition = new Point(10, 10);
            CapsPosition = new Point[] {
                new Point(10, 10),
                new Point(10, 10),
                new Point(10, 10),
                new Point(10, 10),
                new Point(10, 10)};
            CapsText = new String[] {
                "",
                "",
                "",
                "",
                ""};
            CapText = "";
            Center = new Point(15, 70);
            Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            Location = new Point(695, 167);
            MaxValue = 100F;
            MinValue = 0F;
            Name = "aGauge10";
            NeedleColor1 = NeedleColorEnum.Red;
            NeedleColor2 = Color.Black;
            NeedleRadius = 40;
            NeedleType = 0;
            NeedleWidth = 2;
            // The single Range values (LightGreen, start -100, end 300, radii 70 and 80) repeat
            // entry 0 of the Ranges arrays, the index Range_Idx holds. Change both together.
            Range_Idx = 0;
            RangeColor = Color.LightGreen;
            RangeEnabled = false;
            RangeEndValue = 300F;
            RangeInnerRadius = 70;
            RangeOuterRadius = 80;
            RangesColor = new Color[] {
                Color.LightGreen,
                Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(128)))), ((Int32)(((Byte)(128))))),
                SystemColors.Control,
                SystemColors.Control,
                SystemColors.Control};
            // No range entry is enabled, and RangeEnabled is false too.
            RangesEnabled = new Boolean[] {
                false,
                false,
                false,
                false,
                false};
            RangesEndValue = new Single[] {
                300F,
                400F,
                0F,
                0F,
                0F};
            RangesInnerRadius = new Int32[] {
                70,
                10,
                70,
                70,
                70};
            RangesOuterRadius = new Int32[] {
                80,
                40,
                80,
                80,
                80};
            RangesStartValue = new Single[] {
                -100F,
                300F,
                0F,
                0F,
                0F};
            RangeStartValue = -100F;
            ScaleLinesInterColor = Color.DarkRed;
            ScaleLinesInterInnerRadius = 45;
            ScaleLinesInterOuterRadius = 50;
            ScaleLinesInterWidth = 2;
            ScaleLinesMajorColor = Color.SaddleBrown;
            ScaleLinesMajorInnerRadius = 40;
            ScaleLinesMajorOuterRadius = 50;
            ScaleLinesMajorStepValue = 50F;
            ScaleLinesMajorWidth = 2;
            ScaleLinesMinorColor = Color.DarkRed;
            ScaleLinesMinorInnerRadius = 45;
            ScaleLinesMinorNumOf = 9;
            ScaleLinesMinorOuterRadius = 50;
            ScaleLinesMinorWidth = 2;
            ScaleNumbersColor = Color.Maroon;
            ScaleNumbersFormat = null;
            ScaleNumbersRadius = 62;
            ScaleNumbersRotation = 90;
            ScaleNumbersStartScaleLine = 1;
            ScaleNumbersStepScaleLines = 2;
            Size = new Size(85, 93);
            TabIndex = 14;
            Text = "aGauge10";
            // The needle starts at 0, equal to MinValue.
            Value = 0F;
        }

        #endregion

        #region Parameters...

        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            // Removes the handler from the old driver before swapping, so a previous driver cannot
            // trigger a lookup on this gauge; assigning null only detaches.
            set
            {
                if (driver != null) driver.ConstructionCompleted -= new ConstructionCompletedHandler(Driver_ConstructionCompleted);
                driver = value;
                if (driver != null) driver.ConstructionCompleted += new ConstructionCompletedHandler(Driver_ConstructionCompleted);
            }
        }

        /// <summary>
        /// Only read when the driver raises ConstructionCompleted, so later edits are ignored until
        /// the driver raises the event again.
        /// </summary>
        [Category("QUADANIX Settings"), Description("Select tag for QUADANIX control."), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string TagName { get; set; }

        #endregion

        #region Methods...

        /// <summary>
        /// Returns without subscribing when TagName matches no tag, leaving the needle at its
        /// current Value.
        /// </summary>
        void Driver_ConstructionCompleted()
        {
            tag = driver.GetTagByName(TagName);
            if (tag == null) return;
            // The sender and event data are discarded; each notification rereads tag.Value.
            tag.TagValueChanged += (sender,e)=>UpdateDisplay();
            // Displays the tag's present value right away rather than waiting for it to change.
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            try
            {
                // Convert.ToSingle yields 0 for null and converts numbers or parsable strings, so
                // a byte 75 gives 75f. An unconvertible value throws; any exception reaching the
                // empty catch is ignored and Value stays unchanged.
                this.SynchronizedInvokeAction(() =>
                {
                    Value = (float)Convert.ToSingle(tag.Value);
                });
            }
            catch { }
        }

        /// <summary>
        /// The container is disposed only when disposing is true; base.Dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
