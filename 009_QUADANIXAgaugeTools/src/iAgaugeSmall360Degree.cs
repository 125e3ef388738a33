/*
 * Builds an AGauge control that reads 0 to 100, with major scale lines every 10 and one minor line
 * between them. Its Value is driven by a tag obtained from a driver object. Setting Driver hooks
 * the driver's ConstructionCompleted event. When the event fires, the gauge resolves TagName,
 * listens for TagValueChanged and pushes the current reading once. Updates convert the tag value
 * to a float and assign Value through SynchronizedInvokeAction, discarding any exception. Both
 * properties must be set before the driver raises the event.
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
    public class iAgaugeSmall360Degree : AGauge
    {
        #region Fields...

        /// <summary>
        /// Unset until the completion handler resolves TagName; UpdateDisplay is called only after
        /// the handler's null check.
        /// </summary>
        private ITag tag;
        private iDriver driver;
        /// <summary>
        /// Created by InitializeComponent before any other constructor step and disposed in
        /// Dispose(true).
        /// </summary>
        private IContainer components = null;

        #endregion

        #region Constructors...

        public iAgaugeSmall360Degree()
        {
            InitializeComponent();

            BaseArcColor = Color.Gray;
            BaseArcRadius = 40;
            BaseArcStart = 180;
            BaseArcSweep = 330;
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
            Center = new Point(70, 70);
            Location = new Point(611, 266);
            MaxValue = 100F;
            MinValue = 0F;
            Name = "aGauge12";
            NeedleColor1 = NeedleColorEnum.Gray;
            NeedleColor2 = Color.Black;
            NeedleRadius = 45;
            NeedleType = 0;
            NeedleWidth = 3;
            // The single Range values repeat entry 1 of the Ranges arrays (colour (255, 128, 128),
            // start 300, end 400, radii 10 and 40), the index Range_Idx holds. Keep them aligned.
            Range_Idx = 1;
            RangeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(128)))), ((Int32)(((Byte)(128)))));
            RangeEnabled = false;
            RangeEndValue = 400F;
            RangeInnerRadius = 10;
            RangeOuterRadius = 40;
            RangesColor = new Color[] {
                Color.LightGreen,
                Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(128)))), ((Int32)(((Byte)(128))))),
                SystemColors.Control,
                SystemColors.Control,
                SystemColors.Control};
            // Every range entry is disabled, matching RangeEnabled.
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
            RangeStartValue = 300F;
            ScaleLinesInterColor = Color.Black;
            ScaleLinesInterInnerRadius = 42;
            ScaleLinesInterOuterRadius = 50;
            ScaleLinesInterWidth = 1;
            ScaleLinesMajorColor = Color.Black;
            ScaleLinesMajorInnerRadius = 40;
            ScaleLinesMajorOuterRadius = 50;
            ScaleLinesMajorStepValue = 10F;
            ScaleLinesMajorWidth = 2;
            ScaleLinesMinorColor = Color.Gray;
            ScaleLinesMinorInnerRadius = 43;
            ScaleLinesMinorNumOf = 1;
            ScaleLinesMinorOuterRadius = 50;
            ScaleLinesMinorWidth = 1;
            ScaleNumbersColor = Color.Black;
            ScaleNumbersFormat = null;
            ScaleNumbersRadius = 62;
            ScaleNumbersRotation = 0;
            ScaleNumbersStartScaleLine = 1;
            ScaleNumbersStepScaleLines = 2;
            Size = new Size(150, 142);
            TabIndex = 18;
            Text = "aGauge12";
            // Starts the needle at 0, which is MinValue.
            Value = 0F;
        }

        #endregion

        #region Parameters...

        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            // Detaches from the old driver before storing the new one, so only the current driver
            // can bind a tag; null simply detaches.
            set
            {
                if (driver != null) driver.ConstructionCompleted -= new ConstructionCompletedHandler(Driver_ConstructionCompleted);
                driver = value;
                if (driver != null) driver.ConstructionCompleted += new ConstructionCompletedHandler(Driver_ConstructionCompleted);
            }
        }

        /// <summary>
        /// Used only inside Driver_ConstructionCompleted, so changing it later has no effect until
        /// the event fires again.
        /// </summary>
        [Category("QUADANIX Settings"), Description("Select tag for QUADANIX control."), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string TagName { get; set; }

        #endregion

        #region Methods...

        /// <summary>
        /// Returns with nothing subscribed if TagName matches no tag; the needle stays where it
        /// was.
        /// </summary>
        void Driver_ConstructionCompleted()
        {
            tag = driver.GetTagByName(TagName);
            if (tag == null) return;
            // Each change rereads tag.Value; the sender and event arguments are unused.
            tag.TagValueChanged += (sender,e)=>UpdateDisplay();
            // Pushes the current value at once so the needle does not wait for the first change.
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            try
            {
                // Convert.ToSingle turns null into 0 and converts numbers or parsable strings, so
                // a decimal 33.3m becomes 33.3f. Anything it cannot convert throws, and any
                // exception reaching the empty catch is swallowed, leaving Value unchanged.
                this.SynchronizedInvokeAction(() =>
                {
                    Value = (float)Convert.ToSingle(tag.Value);
                });
            }
            catch { }
        }

        /// <summary>
        /// Releases the container only on explicit disposal, then always calls the base class.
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
