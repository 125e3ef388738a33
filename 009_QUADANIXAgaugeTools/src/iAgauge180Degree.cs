/*
 * Sets up a half dial in its constructor and then binds it to a single driver tag. Setting Driver
 * moves the ConstructionCompleted handler from the old driver to the new one. When the driver
 * raises that event, the gauge finds the tag named by TagName, subscribes to its changes and
 * copies its value into Value through SynchronizedInvokeAction. Every later change of the tag's
 * value repeats that copy. TagName must already be set when the event fires, because it is not
 * read again.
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
    /// <summary>
    /// A half dial tied to one driver tag, showing the tag's value on a 0 to 50 scale.
    /// </summary>
    public class iAgauge180Degree : AGauge
    {
        #region Fields...

        /// <summary>
        /// Null until ConstructionCompleted finds the named tag; it remains null when the lookup
        /// fails.
        /// </summary>
        private ITag tag;
        private iDriver driver;
        /// <summary>
        /// Made in InitializeComponent and released in Dispose; it holds no components.
        /// </summary>
        private IContainer components = null;

        #endregion

        #region Constructors...

        public iAgauge180Degree()
        {
            InitializeComponent();

            BaseArcColor = Color.Gray;
            BaseArcRadius = 40;
            // Start 180 and sweep 180 run clockwise from the left of Center through the top to the
            // right, so the dial is the upper half.
            BaseArcStart = 180;
            BaseArcSweep = 180;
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
            // Around (70, 70) the arc spans x 30 to 110 and y 30 to 70, and numbers at radius 62
            // reach x 8 to 132 and y 8, inside the 143 by 95 size.
            Center = new Point(70, 70);
            Location = new Point(27, 200);
            // Fifty units over 180 degrees gives 3.6 degrees per unit: Value 25 draws at 180 + 25
            // × 180 / 50 = 270, straight up, and the starting Value 0 lies at the left end.
            MaxValue = 50F;
            MinValue = 0F;
            Name = "iAgauge180Degree1";
            NeedleColor1 = NeedleColorEnum.Green;
            NeedleColor2 = Color.White;
            NeedleRadius = 40;
            NeedleType = 0;
            // A width of 3 gives a hub circle of radius 3 and a tail reaching 6 pixels behind
            // Center.
            NeedleWidth = 3;
            // Range_Idx 1 points the single Range setters at slot 1. The arrays assigned after
            // this replace those slots, and every slot is disabled, so no coloured range is drawn.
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
            // Major lines every 10 give six of them, from 0 to 50.
            ScaleLinesMajorStepValue = 10F;
            ScaleLinesMajorWidth = 2;
            ScaleLinesMinorColor = Color.Gray;
            ScaleLinesMinorInnerRadius = 43;
            // The single minor line meets 2 × 1 == 1 + 1, so it is drawn at +5 with the Inter
            // settings. After 50 it would fall at 55, past MaxValue, and is not drawn.
            ScaleLinesMinorNumOf = 1;
            ScaleLinesMinorOuterRadius = 50;
            ScaleLinesMinorWidth = 1;
            ScaleNumbersColor = Color.Black;
            ScaleNumbersFormat = null;
            ScaleNumbersRadius = 62;
            // Each number turns by its line's angle plus 90; the one at 20 lies at 180 + 72 = 252
            // degrees and is rotated to 342.
            ScaleNumbersRotation = 90;
            // A major line's number here equals its index, and step 2 labels only even indices: 0,
            // 20 and 40, leaving 10, 30 and 50 bare.
            ScaleNumbersStartScaleLine = 1;
            ScaleNumbersStepScaleLines = 2;
            Size = new Size(143, 95);
            TabIndex = 6;
            Text = "iAgauge180Degree1";
            Value = 0F;
        }

        #endregion

        #region Parameters...

        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            set
            {
                // The handler leaves the previous driver before the new one is stored, so only the
                // current driver can update this gauge.
                if (driver != null) driver.ConstructionCompleted -= new ConstructionCompletedHandler(Driver_ConstructionCompleted);
                driver = value;
                if (driver != null) driver.ConstructionCompleted += new ConstructionCompletedHandler(Driver_ConstructionCompleted);
            }
        }

        /// <summary>
        /// Only read when ConstructionCompleted fires, so changing it later leaves the gauge on the
        /// old tag.
        /// </summary>
        [Category("QUADANIX Settings"), Description("Select tag for QUADANIX control."), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string TagName { get; set; }

        #endregion

        #region Methods...

        void Driver_ConstructionCompleted()
        {
            tag = driver.GetTagByName(TagName);
            if (tag == null) return;
            tag.TagValueChanged += (sender,e)=>UpdateDisplay();
            // Pushes the tag's current value at once instead of waiting for its first change.
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            // An exception that reaches this block is dropped instead of leaving the tag's event.
            try
            {
                this.SynchronizedInvokeAction(() =>
                {
                    // Convert.ToSingle turns a null tag value into 0. A value that cannot convert
                    // throws before Value is set, so the needle keeps its last position.
                    Value = (float)Convert.ToSingle(tag.Value);
                });
            }
            catch { }
        }

        /// <summary>
        /// The container is disposed only on an explicit dispose, before the base control cleans
        /// up.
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
