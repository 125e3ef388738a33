/*
 * Sets up a three-quarter dial in its constructor and then ties it to one tag of a driver.
 * Assigning Driver moves the ConstructionCompleted subscription to the new driver. When that event
 * fires, the tag named by TagName is looked up and subscribed to. Its value is then copied into
 * Value through SynchronizedInvokeAction, and each change of the tag's value repeats that copy.
 * TagName is read only at that moment, so it has to be set before the driver raises the event.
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
    /// A three-quarter dial tied to one driver tag, showing the tag's value on a -100 to 400 scale
    /// with a red band from 300 to 400.
    /// </summary>
    public class iAGauge360Drgree : AGauge
    {
        #region Fields...

        /// <summary>
        /// Stays null until ConstructionCompleted finds a tag of that name, and stays null if none
        /// is found.
        /// </summary>
        private ITag tag;
        private iDriver driver;
        /// <summary>
        /// Created in InitializeComponent and disposed with the control; nothing is added to it
        /// here.
        /// </summary>
        private IContainer components = null;

        #endregion

        #region Constructors...

        public iAGauge360Drgree()
        {
            InitializeComponent();

            BackColor = SystemColors.Control;
            BaseArcColor = Color.LightSlateGray;
            BaseArcRadius = 80;
            BaseArcStart = 135;
            BaseArcSweep = 270;
            BaseArcWidth = 1;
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
            // With radius 80 around (100, 105) the scale spans x 20 to 180 and y 25 to 185, and
            // the numbers at radius 95 reach x 5 to 195, inside the 204 by 191 size.
            Center = new Point(100, 105);
            Location = new Point(5, 12);
            // A span of 500 over 270 degrees gives 0.54 degrees per unit, so the starting Value 50
            // draws at 135 + 150 × 270 / 500 = 216 degrees.
            MaxValue = 400F;
            MinValue = -100F;
            Name = "iAGauge360Drgree1";
            NeedleColor1 = NeedleColorEnum.Gray;
            NeedleColor2 = Color.Maroon;
            NeedleRadius = 80;
            NeedleType = 0;
            NeedleWidth = 2;
            // Range_Idx 1 makes the single Range setters write slot 1. The whole arrays assigned
            // after this replace those arrays, so slot 1 ends up red from 300 to 400 between radii
            // 2 and 80, and RangeStartValue then writes 300 into the new array.
            Range_Idx = 1;
            RangeColor = Color.Red;
            RangeEnabled = true;
            RangeEndValue = 400F;
            RangeInnerRadius = 2;
            RangeOuterRadius = 80;
            RangesColor = new Color[] {
                Color.LightGreen,
                Color.Red,
                SystemColors.Control,
                SystemColors.Control,
                SystemColors.Control};
            // Slot 0 is a light green ring from -100 to 300 between radii 70 and 75; slots 2 to 4
            // are disabled, and with start and end both 0 they would have no sweep anyway.
            RangesEnabled = new Boolean[] {
                true,
                true,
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
                2,
                70,
                70,
                70};
            RangesOuterRadius = new Int32[] {
                75,
                80,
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
            ScaleLinesInterInnerRadius = 76;
            ScaleLinesInterOuterRadius = 80;
            ScaleLinesInterWidth = 1;
            ScaleLinesMajorColor = Color.Black;
            ScaleLinesMajorInnerRadius = 70;
            ScaleLinesMajorOuterRadius = 80;
            // Major lines every 50 from -100 give eleven lines up to 400. Nine minor lines split
            // each step into tenths of 5, and the fifth one, at +25, is drawn as the inter line.
            ScaleLinesMajorStepValue = 50F;
            ScaleLinesMajorWidth = 2;
            ScaleLinesMinorColor = Color.Gray;
            ScaleLinesMinorInnerRadius = 76;
            ScaleLinesMinorNumOf = 9;
            ScaleLinesMinorOuterRadius = 80;
            ScaleLinesMinorWidth = 1;
            ScaleNumbersColor = Color.Black;
            ScaleNumbersFormat = null;
            ScaleNumbersRadius = 95;
            ScaleNumbersRotation = 0;
            // With 0 here a major line's number is its index plus 1, which the step of 1 always
            // divides, so every major line from -100 to 400 is labelled.
            ScaleNumbersStartScaleLine = 0;
            ScaleNumbersStepScaleLines = 1;
            Size = new Size(204, 191);
            TabIndex = 0;
            Text = "iAGauge360Drgree1";
            Value = 50F;
        }

        #endregion

        #region Parameters...

        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            set
            {
                // The old driver's handler is removed before the swap, so a replaced driver no
                // longer updates this gauge; assigning null only detaches.
                if (driver != null) driver.ConstructionCompleted -= new ConstructionCompletedHandler(Driver_ConstructionCompleted);
                driver = value;
                if (driver != null) driver.ConstructionCompleted += new ConstructionCompletedHandler(Driver_ConstructionCompleted);
            }
        }

        /// <summary>
        /// Read only when ConstructionCompleted fires; a later change does not rebind the gauge.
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
            // Shows the current value at once rather than waiting for the first change.
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            // Any exception reaching here is dropped, so a bad value does not escape the tag's
            // event.
            try
            {
                this.SynchronizedInvokeAction(() =>
                {
                    // A null tag value converts to 0; a value that cannot convert throws before
                    // Value is assigned, so the needle stays where it was.
                    Value = (float)Convert.ToSingle(tag.Value);
                });
            }
            catch { }
        }

        /// <summary>
        /// Disposes the component container only when disposing from code, then lets the base
        /// control release its own resources.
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
