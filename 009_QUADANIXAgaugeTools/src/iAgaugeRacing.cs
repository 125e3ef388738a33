/*
 * Builds a wide AGauge control whose scale runs from -300 to 300 and whose needle follows a tag
 * supplied by a driver object. Setting Driver hooks the driver's ConstructionCompleted event. When
 * it fires, the handler resolves TagName, subscribes to the tag's TagValueChanged event and pushes
 * the current reading immediately. Each push converts the tag value to a float and assigns it to
 * Value through SynchronizedInvokeAction, discarding any exception. TagName and Driver may be set
 * in either order, but both must be in place before the driver signals completion.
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
    public class iAgaugeRacing : AGauge
    {
        #region Fields...

        /// <summary>
        /// Remains null until the driver's completion event resolves it; every UpdateDisplay call
        /// happens after that null check.
        /// </summary>
        private ITag tag;
        private iDriver driver;
        /// <summary>
        /// Filled by InitializeComponent at the start of the constructor and disposed in
        /// Dispose(true).
        /// </summary>
        private IContainer components = null;

        #endregion

        #region Constructors...

        public iAgaugeRacing()
        {
            InitializeComponent();

            BaseArcColor = Color.Gray;
            BaseArcRadius = 150;
            BaseArcStart = 215;
            BaseArcSweep = 110;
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
            Center = new Point(150, 180);
            Location = new Point(315, 3);
            MaxValue = 300F;
            MinValue = -300F;
            Name = "aGauge4";
            NeedleColor1 = NeedleColorEnum.Green;
            NeedleColor2 = Color.DimGray;
            NeedleRadius = 150;
            NeedleType = 0;
            NeedleWidth = 2;
            // Range_Idx 1 matches the single Range values here: the colour (255, 128, 128), start
            // 300, end 400 and radii 10 and 40 are entry 1 of the Ranges arrays. Keep them in step
            // when editing.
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
            // All five range entries are disabled, as is RangeEnabled.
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
            ScaleLinesInterColor = Color.Red;
            ScaleLinesInterInnerRadius = 145;
            ScaleLinesInterOuterRadius = 150;
            ScaleLinesInterWidth = 2;
            ScaleLinesMajorColor = Color.Black;
            ScaleLinesMajorInnerRadius = 140;
            ScaleLinesMajorOuterRadius = 150;
            ScaleLinesMajorStepValue = 100F;
            ScaleLinesMajorWidth = 2;
            ScaleLinesMinorColor = Color.Gray;
            ScaleLinesMinorInnerRadius = 145;
            ScaleLinesMinorNumOf = 9;
            ScaleLinesMinorOuterRadius = 150;
            ScaleLinesMinorWidth = 1;
            ScaleNumbersColor = Color.Black;
            ScaleNumbersFormat = null;
            ScaleNumbersRadius = 162;
            ScaleNumbersRotation = 90;
            ScaleNumbersStartScaleLine = 1;
            ScaleNumbersStepScaleLines = 2;
            Size = new Size(297, 121);
            TabIndex = 7;
            Text = "aGauge4";
            // 0 sits midway between MinValue -300 and MaxValue 300.
            Value = 0F;
        }

        #endregion

        #region Parameters...

        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            // Unsubscribes from the old driver before storing the new one, so only the current
            // driver can trigger a tag lookup; null just detaches.
            set
            {
                if (driver != null) driver.ConstructionCompleted -= new ConstructionCompletedHandler(Driver_ConstructionCompleted);
                driver = value;
                if (driver != null) driver.ConstructionCompleted += new ConstructionCompletedHandler(Driver_ConstructionCompleted);
            }
        }

        /// <summary>
        /// Consulted only when ConstructionCompleted fires; changing it afterwards does not rebind
        /// the gauge.
        /// </summary>
        [Category("QUADANIX Settings"), Description("Select tag for QUADANIX control."), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string TagName { get; set; }

        #endregion

        #region Methods...

        /// <summary>
        /// When TagName matches no tag, the method returns without subscribing, and the gauge keeps
        /// showing its last Value.
        /// </summary>
        void Driver_ConstructionCompleted()
        {
            tag = driver.GetTagByName(TagName);
            if (tag == null) return;
            // Every later change rereads tag.Value; the event arguments are not used.
            tag.TagValueChanged += (sender,e)=>UpdateDisplay();
            // Pushes the reading the tag already holds so the needle is correct before any change
            // arrives.
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            try
            {
                // Convert.ToSingle returns 0 for null and converts numbers or parsable strings: a
                // double -120.5 becomes -120.5f. A value it cannot convert throws, and whatever
                // exception reaches the empty catch is dropped, so Value keeps its previous
                // setting.
                this.SynchronizedInvokeAction(() =>
                {
                    Value = (float)Convert.ToSingle(tag.Value);
                });
            }
            catch { }
        }

        /// <summary>
        /// Disposes the container only on explicit disposal, then always passes the call to the
        /// base class.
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
