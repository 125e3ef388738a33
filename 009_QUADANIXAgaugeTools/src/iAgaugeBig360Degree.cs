/*
 * A three-quarter dial control that shows one tag's value on a -100 to 400 scale with three
 * coloured bands and two captions, all fixed in the constructor. Setting Driver hooks that
 * driver's ConstructionCompleted event. The handler resolves TagName to a tag, attaches a change
 * handler and pushes the current reading. UpdateDisplay converts each reading to a float and sets
 * Value through SynchronizedInvokeAction.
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
    /// A large three-quarter dial tied to one driver tag, showing the tag's value on a -100 to 400
    /// scale with three coloured bands and a "Speed" caption.
    /// </summary>
    public class iAgaugeBig360Degree : AGauge
    {
        #region Fields...

        private ITag tag;
        private iDriver driver;
        private IContainer components = null;

        #endregion

        #region Constructors...

        public iAgaugeBig360Degree()
        {
            InitializeComponent();

            BaseArcColor = Color.Gray;
            // Start 135 and sweep 270 leave a quarter of the circle open; with 500 units from
            // MinValue to MaxValue that is 0.54 degrees per unit if spread evenly.
            BaseArcRadius = 130;
            BaseArcStart = 135;
            BaseArcSweep = 270;
            BaseArcWidth = 2;
            // Index 2 is the slot the single Cap values repeat: CapPosition (102, 200) and CapText
            // equal entry 2 of CapsPosition and CapsText.
            Cap_Idx = 2;
            CapColors = new Color[] {
                Color.Black,
                Color.Black,
                Color.Black,
                Color.Black,
                Color.Black};
            CapPosition = new Point(102, 200);
            // Slot 1 places the "Speed" caption and slot 2 the unit line further down at y 200;
            // slots 0, 3 and 4 hold empty text.
            CapsPosition = new Point[] {
                new Point(10, 10),
                new Point(142, 100),
                new Point(102, 200),
                new Point(10, 10),
                new Point(10, 10)};
            CapsText = new String[] {
                "",
                "Speed",
                "x 1000000 [m/s]",
                "",
                ""};
            CapText = "x 1000000 [m/s]";
            Center = new Point(170, 170);
            Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            Location = new Point(250, 169);
            MaxValue = 400F;
            MinValue = -100F;
            Name = "iAgaugeBig360Degree1";
            NeedleColor1 = NeedleColorEnum.Yellow;
            NeedleColor2 = Color.DimGray;
            NeedleRadius = 130;
            NeedleType = 0;
            NeedleWidth = 5;
            // The single Range values repeat slot 2: 290 to 400, radii 100 to 130, enabled, with
            // the same colour as RangesColor[2].
            Range_Idx = 2;
            RangeColor = Color.FromArgb(((Int32)(((Byte)(128)))), ((Int32)(((Byte)(128)))), ((Int32)(((Byte)(255)))));
            RangeEnabled = true;
            RangeEndValue = 400F;
            RangeInnerRadius = 100;
            RangeOuterRadius = 130;
            RangesColor = new Color[] {
                Color.FromArgb(((Int32)(((Byte)(192)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(192))))),
                Color.FromArgb(((Int32)(((Byte)(192)))), ((Int32)(((Byte)(192)))), ((Int32)(((Byte)(255))))),
                Color.FromArgb(((Int32)(((Byte)(128)))), ((Int32)(((Byte)(128)))), ((Int32)(((Byte)(255))))),
                SystemColors.Control,
                SystemColors.Control};
            // Three slots are on and together cover the whole scale without gaps: -100 to 100, 100
            // to 290 and 290 to 400, each between radii 100 and 130. Moving a shared boundary
            // means changing one slot's end and the next slot's start.
            RangesEnabled = new Boolean[] {
                true,
                true,
                true,
                false,
                false};
            RangesEndValue = new Single[] {
                100F,
                290F,
                400F,
                0F,
                0F};
            RangesInnerRadius = new Int32[] {
                100,
                100,
                100,
                70,
                70};
            RangesOuterRadius = new Int32[] {
                130,
                130,
                130,
                80,
                80};
            RangesStartValue = new Single[] {
                -100F,
                100F,
                290F,
                0F,
                0F};
            RangeStartValue = 290F;
            ScaleLinesInterColor = Color.Black;
            ScaleLinesInterInnerRadius = 130;
            ScaleLinesInterOuterRadius = 140;
            ScaleLinesInterWidth = 2;
            ScaleLinesMajorColor = Color.Black;
            ScaleLinesMajorInnerRadius = 130;
            ScaleLinesMajorOuterRadius = 142;
            // A step of 50 over -100 to 400 gives ten major intervals, with eleven major lines
            // from -100 to 400.
            ScaleLinesMajorStepValue = 50F;
            ScaleLinesMajorWidth = 3;
            ScaleLinesMinorColor = Color.Gray;
            ScaleLinesMinorInnerRadius = 130;
            ScaleLinesMinorNumOf = 9;
            ScaleLinesMinorOuterRadius = 140;
            ScaleLinesMinorWidth = 1;
            ScaleNumbersColor = Color.Black;
            ScaleNumbersFormat = null;
            // Numbers sit at radius 160, outside the tick lines that end at 142, so they clear the
            // 130-radius needle and bands.
            ScaleNumbersRadius = 160;
            ScaleNumbersRotation = 0;
            ScaleNumbersStartScaleLine = 0;
            ScaleNumbersStepScaleLines = 1;
            Size = new Size(354, 299);
            TabIndex = 3;
            Text = "iAgaugeBig360Degree1";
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
                // Detaching from the previous driver first keeps at most one subscription;
                // delegate equality by target and method lets the newly built delegate remove the
                // earlier one.
                if (driver != null) driver.ConstructionCompleted -= new ConstructionCompletedHandler(Driver_ConstructionCompleted);
                driver = value;
                if (driver != null) driver.ConstructionCompleted += new ConstructionCompletedHandler(Driver_ConstructionCompleted);
            }
        }

        [Category("QUADANIX Settings"), Description("Select tag for QUADANIX control."), Editor(typeof(SmartTagEditor), typeof(UITypeEditor))]
        public string TagName { get; set; }

        #endregion

        #region Methods...

        void Driver_ConstructionCompleted()
        {
            // TagName must already be set when the driver raises ConstructionCompleted; a missing
            // tag ends the wiring here.
            tag = driver.GetTagByName(TagName);
            if (tag == null) return;
            tag.TagValueChanged += (sender,e)=>UpdateDisplay();
            UpdateDisplay();
        }

        private void UpdateDisplay()
        {
            // Exceptions escaping this call are swallowed, so UpdateDisplay never throws into the
            // tag's change event or the construction handler.
            try
            {
                this.SynchronizedInvokeAction(() =>
                {
                    Value = (float)Convert.ToSingle(tag.Value);
                });
            }
            catch { }
        }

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
