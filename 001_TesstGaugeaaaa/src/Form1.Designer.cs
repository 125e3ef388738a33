namespace TesstGaugeaaaa
{
    partial class Form1
    {
        private QUADANIX.iDriver iDriver1;
        private QUADANIX.AgaugeTools.iAgauge180Degree iAgauge180Degree1;
        private QUADANIX.AgaugeTools.iAGauge360Drgree iAGauge360Drgree1;
        private QUADANIX.AgaugeTools.iAgauge90Degree iAgauge90Degree1;
        private QUADANIX.AgaugeTools.iAgaugeBig360Degree iAgaugeBig360Degree1;
        private QUADANIX.AgaugeTools.iAgaugeCircle iAgaugeCircle1;
        private QUADANIX.AgaugeTools.iAGaugeLeft90Degree iAGaugeLeft90Degree1;
        private QUADANIX.AgaugeTools.iAgaugeRight90Degree iAgaugeRight90Degree1;
        private QUADANIX.AgaugeTools.iAgaugeSmall360Degree iAgaugeSmall360Degree1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.iDriver1 = new QUADANIX.iDriver();
            this.iAgauge180Degree1 = new QUADANIX.AgaugeTools.iAgauge180Degree();
            this.iAGauge360Drgree1 = new QUADANIX.AgaugeTools.iAGauge360Drgree();
            this.iAgauge90Degree1 = new QUADANIX.AgaugeTools.iAgauge90Degree();
            this.iAgaugeBig360Degree1 = new QUADANIX.AgaugeTools.iAgaugeBig360Degree();
            this.iAgaugeCircle1 = new QUADANIX.AgaugeTools.iAgaugeCircle();
            this.iAGaugeLeft90Degree1 = new QUADANIX.AgaugeTools.iAGaugeLeft90Degree();
            this.iAgaugeRight90Degree1 = new QUADANIX.AgaugeTools.iAgaugeRight90Degree();
            this.iAgaugeSmall360Degree1 = new QUADANIX.AgaugeTools.iAgaugeSmall360Degree();
            this.SuspendLayout();
            // 
            // iDriver1
            // 
            this.iDriver1.Designmode = false;
            this.iDriver1.GetTaskTimeOut = ((uint)(5000u));
            this.iDriver1.MaxTagWriteTimes = 10;
            this.iDriver1.ProjectFile = null;
            this.iDriver1.WaitingTime = 3000;
            // 
            // iAgauge180Degree1
            // 
            this.iAgauge180Degree1.BaseArcColor = System.Drawing.Color.Gray;
            this.iAgauge180Degree1.BaseArcRadius = 40;
            this.iAgauge180Degree1.BaseArcStart = 180;
            this.iAgauge180Degree1.BaseArcSweep = 180;
            this.iAgauge180Degree1.BaseArcWidth = 2;
            this.iAgauge180Degree1.Cap_Idx = ((byte)(1));
            this.iAgauge180Degree1.CapColors = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.iAgauge180Degree1.CapPosition = new System.Drawing.Point(10, 10);
            this.iAgauge180Degree1.CapsPosition = new System.Drawing.Point[] {
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10)};
            this.iAgauge180Degree1.CapsText = new string[] {
        "",
        "",
        "",
        "",
        ""};
            this.iAgauge180Degree1.CapText = "";
            this.iAgauge180Degree1.Center = new System.Drawing.Point(70, 70);
            this.iAgauge180Degree1.Driver = this.iDriver1;
            this.iAgauge180Degree1.Location = new System.Drawing.Point(27, 200);
            this.iAgauge180Degree1.MaxValue = 50F;
            this.iAgauge180Degree1.MinValue = 0F;
            this.iAgauge180Degree1.Name = "iAgauge180Degree1";
            this.iAgauge180Degree1.NeedleColor1 = QUADANIX.AgaugeTools.AGauge.NeedleColorEnum.Green;
            this.iAgauge180Degree1.NeedleColor2 = System.Drawing.Color.White;
            this.iAgauge180Degree1.NeedleRadius = 40;
            this.iAgauge180Degree1.NeedleType = 0;
            this.iAgauge180Degree1.NeedleWidth = 3;
            this.iAgauge180Degree1.Range_Idx = ((byte)(1));
            this.iAgauge180Degree1.RangeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.iAgauge180Degree1.RangeEnabled = false;
            this.iAgauge180Degree1.RangeEndValue = 400F;
            this.iAgauge180Degree1.RangeInnerRadius = 10;
            this.iAgauge180Degree1.RangeOuterRadius = 40;
            this.iAgauge180Degree1.RangesColor = new System.Drawing.Color[] {
        System.Drawing.Color.LightGreen,
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))),
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control};
            this.iAgauge180Degree1.RangesEnabled = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.iAgauge180Degree1.RangesEndValue = new float[] {
        300F,
        400F,
        0F,
        0F,
        0F};
            this.iAgauge180Degree1.RangesInnerRadius = new int[] {
        70,
        10,
        70,
        70,
        70};
            this.iAgauge180Degree1.RangesOuterRadius = new int[] {
        80,
        40,
        80,
        80,
        80};
            this.iAgauge180Degree1.RangesStartValue = new float[] {
        -100F,
        300F,
        0F,
        0F,
        0F};
            this.iAgauge180Degree1.RangeStartValue = 300F;
            this.iAgauge180Degree1.ScaleLinesInterColor = System.Drawing.Color.Black;
            this.iAgauge180Degree1.ScaleLinesInterInnerRadius = 42;
            this.iAgauge180Degree1.ScaleLinesInterOuterRadius = 50;
            this.iAgauge180Degree1.ScaleLinesInterWidth = 1;
            this.iAgauge180Degree1.ScaleLinesMajorColor = System.Drawing.Color.Black;
            this.iAgauge180Degree1.ScaleLinesMajorInnerRadius = 40;
            this.iAgauge180Degree1.ScaleLinesMajorOuterRadius = 50;
            this.iAgauge180Degree1.ScaleLinesMajorStepValue = 10F;
            this.iAgauge180Degree1.ScaleLinesMajorWidth = 2;
            this.iAgauge180Degree1.ScaleLinesMinorColor = System.Drawing.Color.Gray;
            this.iAgauge180Degree1.ScaleLinesMinorInnerRadius = 43;
            this.iAgauge180Degree1.ScaleLinesMinorNumOf = ((byte)(1));
            this.iAgauge180Degree1.ScaleLinesMinorOuterRadius = 50;
            this.iAgauge180Degree1.ScaleLinesMinorWidth = 1;
            this.iAgauge180Degree1.ScaleNumbersColor = System.Drawing.Color.Black;
            this.iAgauge180Degree1.ScaleNumbersFormat = null;
            this.iAgauge180Degree1.ScaleNumbersRadius = 62;
            this.iAgauge180Degree1.ScaleNumbersRotation = 90;
            this.iAgauge180Degree1.ScaleNumbersStartScaleLine = 1;
            this.iAgauge180Degree1.ScaleNumbersStepScaleLines = 2;
            this.iAgauge180Degree1.Size = new System.Drawing.Size(143, 95);
            this.iAgauge180Degree1.TabIndex = 6;
            this.iAgauge180Degree1.TagName = "NewChannelNewDevice.Tag2";
            this.iAgauge180Degree1.Text = "iAgauge180Degree1";
            this.iAgauge180Degree1.Value = 0F;
            // 
            // iAGauge360Drgree1
            // 
            this.iAGauge360Drgree1.BackColor = System.Drawing.SystemColors.Control;
            this.iAGauge360Drgree1.BaseArcColor = System.Drawing.Color.LightSlateGray;
            this.iAGauge360Drgree1.BaseArcRadius = 80;
            this.iAGauge360Drgree1.BaseArcStart = 135;
            this.iAGauge360Drgree1.BaseArcSweep = 270;
            this.iAGauge360Drgree1.BaseArcWidth = 1;
            this.iAGauge360Drgree1.Cap_Idx = ((byte)(1));
            this.iAGauge360Drgree1.CapColors = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.iAGauge360Drgree1.CapPosition = new System.Drawing.Point(10, 10);
            this.iAGauge360Drgree1.CapsPosition = new System.Drawing.Point[] {
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10)};
            this.iAGauge360Drgree1.CapsText = new string[] {
        "",
        "",
        "",
        "",
        ""};
            this.iAGauge360Drgree1.CapText = "";
            this.iAGauge360Drgree1.Center = new System.Drawing.Point(100, 105);
            this.iAGauge360Drgree1.Driver = this.iDriver1;
            this.iAGauge360Drgree1.Location = new System.Drawing.Point(5, 12);
            this.iAGauge360Drgree1.MaxValue = 400F;
            this.iAGauge360Drgree1.MinValue = -100F;
            this.iAGauge360Drgree1.Name = "iAGauge360Drgree1";
            this.iAGauge360Drgree1.NeedleColor1 = QUADANIX.AgaugeTools.AGauge.NeedleColorEnum.Gray;
            this.iAGauge360Drgree1.NeedleColor2 = System.Drawing.Color.Maroon;
            this.iAGauge360Drgree1.NeedleRadius = 80;
            this.iAGauge360Drgree1.NeedleType = 0;
            this.iAGauge360Drgree1.NeedleWidth = 2;
            this.iAGauge360Drgree1.Range_Idx = ((byte)(1));
            this.iAGauge360Drgree1.RangeColor = System.Drawing.Color.Red;
            this.iAGauge360Drgree1.RangeEnabled = true;
            this.iAGauge360Drgree1.RangeEndValue = 400F;
            this.iAGauge360Drgree1.RangeInnerRadius = 2;
            this.iAGauge360Drgree1.RangeOuterRadius = 80;
            this.iAGauge360Drgree1.RangesColor = new System.Drawing.Color[] {
        System.Drawing.Color.LightGreen,
        System.Drawing.Color.Red,
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control};
            this.iAGauge360Drgree1.RangesEnabled = new bool[] {
        true,
        true,
        false,
        false,
        false};
            this.iAGauge360Drgree1.RangesEndValue = new float[] {
        300F,
        400F,
        0F,
        0F,
        0F};
            this.iAGauge360Drgree1.RangesInnerRadius = new int[] {
        70,
        2,
        70,
        70,
        70};
            this.iAGauge360Drgree1.RangesOuterRadius = new int[] {
        75,
        80,
        80,
        80,
        80};
            this.iAGauge360Drgree1.RangesStartValue = new float[] {
        -100F,
        300F,
        0F,
        0F,
        0F};
            this.iAGauge360Drgree1.RangeStartValue = 300F;
            this.iAGauge360Drgree1.ScaleLinesInterColor = System.Drawing.Color.Black;
            this.iAGauge360Drgree1.ScaleLinesInterInnerRadius = 76;
            this.iAGauge360Drgree1.ScaleLinesInterOuterRadius = 80;
            this.iAGauge360Drgree1.ScaleLinesInterWidth = 1;
            this.iAGauge360Drgree1.ScaleLinesMajorColor = System.Drawing.Color.Black;
            this.iAGauge360Drgree1.ScaleLinesMajorInnerRadius = 70;
            this.iAGauge360Drgree1.ScaleLinesMajorOuterRadius = 80;
            this.iAGauge360Drgree1.ScaleLinesMajorStepValue = 50F;
            this.iAGauge360Drgree1.ScaleLinesMajorWidth = 2;
            this.iAGauge360Drgree1.ScaleLinesMinorColor = System.Drawing.Color.Gray;
            this.iAGauge360Drgree1.ScaleLinesMinorInnerRadius = 76;
            this.iAGauge360Drgree1.ScaleLinesMinorNumOf = ((byte)(9));
            this.iAGauge360Drgree1.ScaleLinesMinorOuterRadius = 80;
            this.iAGauge360Drgree1.ScaleLinesMinorWidth = 1;
            this.iAGauge360Drgree1.ScaleNumbersColor = System.Drawing.Color.Black;
            this.iAGauge360Drgree1.ScaleNumbersFormat = null;
            this.iAGauge360Drgree1.ScaleNumbersRadius = 95;
            this.iAGauge360Drgree1.ScaleNumbersRotation = 0;
            this.iAGauge360Drgree1.ScaleNumbersStartScaleLine = 0;
            this.iAGauge360Drgree1.ScaleNumbersStepScaleLines = 1;
            this.iAGauge360Drgree1.Size = new System.Drawing.Size(204, 191);
            this.iAGauge360Drgree1.TabIndex = 0;
            this.iAGauge360Drgree1.TagName = "NewChannelNewDevice.Tag1";
            this.iAGauge360Drgree1.Text = "iAGauge360Drgree1";
            this.iAGauge360Drgree1.Value = 50F;
            // 
            // iAgauge90Degree1
            // 
            this.iAgauge90Degree1.BackColor = System.Drawing.SystemColors.Control;
            this.iAgauge90Degree1.BaseArcColor = System.Drawing.Color.Gray;
            this.iAgauge90Degree1.BaseArcRadius = 40;
            this.iAgauge90Degree1.BaseArcStart = 180;
            this.iAgauge90Degree1.BaseArcSweep = 90;
            this.iAgauge90Degree1.BaseArcWidth = 2;
            this.iAgauge90Degree1.Cap_Idx = ((byte)(1));
            this.iAgauge90Degree1.CapColors = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.iAgauge90Degree1.CapPosition = new System.Drawing.Point(10, 10);
            this.iAgauge90Degree1.CapsPosition = new System.Drawing.Point[] {
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10)};
            this.iAgauge90Degree1.CapsText = new string[] {
        "",
        "",
        "",
        "",
        ""};
            this.iAgauge90Degree1.CapText = "";
            this.iAgauge90Degree1.Center = new System.Drawing.Point(70, 70);
            this.iAgauge90Degree1.Driver = this.iDriver1;
            this.iAgauge90Degree1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iAgauge90Degree1.Location = new System.Drawing.Point(641, 36);
            this.iAgauge90Degree1.MaxValue = 50F;
            this.iAgauge90Degree1.MinValue = 0F;
            this.iAgauge90Degree1.Name = "iAgauge90Degree1";
            this.iAgauge90Degree1.NeedleColor1 = QUADANIX.AgaugeTools.AGauge.NeedleColorEnum.Blue;
            this.iAgauge90Degree1.NeedleColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.iAgauge90Degree1.NeedleRadius = 40;
            this.iAgauge90Degree1.NeedleType = 0;
            this.iAgauge90Degree1.NeedleWidth = 3;
            this.iAgauge90Degree1.Range_Idx = ((byte)(0));
            this.iAgauge90Degree1.RangeColor = System.Drawing.Color.LightGreen;
            this.iAgauge90Degree1.RangeEnabled = false;
            this.iAgauge90Degree1.RangeEndValue = 300F;
            this.iAgauge90Degree1.RangeInnerRadius = 70;
            this.iAgauge90Degree1.RangeOuterRadius = 80;
            this.iAgauge90Degree1.RangesColor = new System.Drawing.Color[] {
        System.Drawing.Color.LightGreen,
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))),
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control};
            this.iAgauge90Degree1.RangesEnabled = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.iAgauge90Degree1.RangesEndValue = new float[] {
        300F,
        400F,
        0F,
        0F,
        0F};
            this.iAgauge90Degree1.RangesInnerRadius = new int[] {
        70,
        10,
        70,
        70,
        70};
            this.iAgauge90Degree1.RangesOuterRadius = new int[] {
        80,
        40,
        80,
        80,
        80};
            this.iAgauge90Degree1.RangesStartValue = new float[] {
        -100F,
        300F,
        0F,
        0F,
        0F};
            this.iAgauge90Degree1.RangeStartValue = -100F;
            this.iAgauge90Degree1.ScaleLinesInterColor = System.Drawing.Color.RosyBrown;
            this.iAgauge90Degree1.ScaleLinesInterInnerRadius = 42;
            this.iAgauge90Degree1.ScaleLinesInterOuterRadius = 50;
            this.iAgauge90Degree1.ScaleLinesInterWidth = 1;
            this.iAgauge90Degree1.ScaleLinesMajorColor = System.Drawing.Color.RoyalBlue;
            this.iAgauge90Degree1.ScaleLinesMajorInnerRadius = 40;
            this.iAgauge90Degree1.ScaleLinesMajorOuterRadius = 50;
            this.iAgauge90Degree1.ScaleLinesMajorStepValue = 10F;
            this.iAgauge90Degree1.ScaleLinesMajorWidth = 2;
            this.iAgauge90Degree1.ScaleLinesMinorColor = System.Drawing.Color.DarkSalmon;
            this.iAgauge90Degree1.ScaleLinesMinorInnerRadius = 43;
            this.iAgauge90Degree1.ScaleLinesMinorNumOf = ((byte)(1));
            this.iAgauge90Degree1.ScaleLinesMinorOuterRadius = 50;
            this.iAgauge90Degree1.ScaleLinesMinorWidth = 1;
            this.iAgauge90Degree1.ScaleNumbersColor = System.Drawing.Color.RoyalBlue;
            this.iAgauge90Degree1.ScaleNumbersFormat = null;
            this.iAgauge90Degree1.ScaleNumbersRadius = 62;
            this.iAgauge90Degree1.ScaleNumbersRotation = 90;
            this.iAgauge90Degree1.ScaleNumbersStartScaleLine = 1;
            this.iAgauge90Degree1.ScaleNumbersStepScaleLines = 2;
            this.iAgauge90Degree1.Size = new System.Drawing.Size(84, 85);
            this.iAgauge90Degree1.TabIndex = 16;
            this.iAgauge90Degree1.TagName = "NewChannelNewDevice.Tag1";
            this.iAgauge90Degree1.Text = "iAgauge90Degree1";
            this.iAgauge90Degree1.Value = 22F;
            // 
            // iAgaugeBig360Degree1
            // 
            this.iAgaugeBig360Degree1.BaseArcColor = System.Drawing.Color.Gray;
            this.iAgaugeBig360Degree1.BaseArcRadius = 130;
            this.iAgaugeBig360Degree1.BaseArcStart = 135;
            this.iAgaugeBig360Degree1.BaseArcSweep = 270;
            this.iAgaugeBig360Degree1.BaseArcWidth = 2;
            this.iAgaugeBig360Degree1.Cap_Idx = ((byte)(2));
            this.iAgaugeBig360Degree1.CapColors = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.iAgaugeBig360Degree1.CapPosition = new System.Drawing.Point(102, 200);
            this.iAgaugeBig360Degree1.CapsPosition = new System.Drawing.Point[] {
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(142, 100),
        new System.Drawing.Point(102, 200),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10)};
            this.iAgaugeBig360Degree1.CapsText = new string[] {
        "",
        "Speed",
        "x 1000000 [m/s]",
        "",
        ""};
            this.iAgaugeBig360Degree1.CapText = "x 1000000 [m/s]";
            this.iAgaugeBig360Degree1.Center = new System.Drawing.Point(170, 170);
            this.iAgaugeBig360Degree1.Driver = this.iDriver1;
            this.iAgaugeBig360Degree1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iAgaugeBig360Degree1.Location = new System.Drawing.Point(250, 169);
            this.iAgaugeBig360Degree1.MaxValue = 400F;
            this.iAgaugeBig360Degree1.MinValue = -100F;
            this.iAgaugeBig360Degree1.Name = "iAgaugeBig360Degree1";
            this.iAgaugeBig360Degree1.NeedleColor1 = QUADANIX.AgaugeTools.AGauge.NeedleColorEnum.Yellow;
            this.iAgaugeBig360Degree1.NeedleColor2 = System.Drawing.Color.DimGray;
            this.iAgaugeBig360Degree1.NeedleRadius = 130;
            this.iAgaugeBig360Degree1.NeedleType = 0;
            this.iAgaugeBig360Degree1.NeedleWidth = 5;
            this.iAgaugeBig360Degree1.Range_Idx = ((byte)(2));
            this.iAgaugeBig360Degree1.RangeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.iAgaugeBig360Degree1.RangeEnabled = true;
            this.iAgaugeBig360Degree1.RangeEndValue = 400F;
            this.iAgaugeBig360Degree1.RangeInnerRadius = 100;
            this.iAgaugeBig360Degree1.RangeOuterRadius = 130;
            this.iAgaugeBig360Degree1.RangesColor = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255))))),
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control};
            this.iAgaugeBig360Degree1.RangesEnabled = new bool[] {
        true,
        true,
        true,
        false,
        false};
            this.iAgaugeBig360Degree1.RangesEndValue = new float[] {
        100F,
        290F,
        400F,
        0F,
        0F};
            this.iAgaugeBig360Degree1.RangesInnerRadius = new int[] {
        100,
        100,
        100,
        70,
        70};
            this.iAgaugeBig360Degree1.RangesOuterRadius = new int[] {
        130,
        130,
        130,
        80,
        80};
            this.iAgaugeBig360Degree1.RangesStartValue = new float[] {
        -100F,
        100F,
        290F,
        0F,
        0F};
            this.iAgaugeBig360Degree1.RangeStartValue = 290F;
            this.iAgaugeBig360Degree1.ScaleLinesInterColor = System.Drawing.Color.Black;
            this.iAgaugeBig360Degree1.ScaleLinesInterInnerRadius = 130;
            this.iAgaugeBig360Degree1.ScaleLinesInterOuterRadius = 140;
            this.iAgaugeBig360Degree1.ScaleLinesInterWidth = 2;
            this.iAgaugeBig360Degree1.ScaleLinesMajorColor = System.Drawing.Color.Black;
            this.iAgaugeBig360Degree1.ScaleLinesMajorInnerRadius = 130;
            this.iAgaugeBig360Degree1.ScaleLinesMajorOuterRadius = 142;
            this.iAgaugeBig360Degree1.ScaleLinesMajorStepValue = 50F;
            this.iAgaugeBig360Degree1.ScaleLinesMajorWidth = 3;
            this.iAgaugeBig360Degree1.ScaleLinesMinorColor = System.Drawing.Color.Gray;
            this.iAgaugeBig360Degree1.ScaleLinesMinorInnerRadius = 130;
            this.iAgaugeBig360Degree1.ScaleLinesMinorNumOf = ((byte)(9));
            this.iAgaugeBig360Degree1.ScaleLinesMinorOuterRadius = 140;
            this.iAgaugeBig360Degree1.ScaleLinesMinorWidth = 1;
            this.iAgaugeBig360Degree1.ScaleNumbersColor = System.Drawing.Color.Black;
            this.iAgaugeBig360Degree1.ScaleNumbersFormat = null;
            this.iAgaugeBig360Degree1.ScaleNumbersRadius = 160;
            this.iAgaugeBig360Degree1.ScaleNumbersRotation = 0;
            this.iAgaugeBig360Degree1.ScaleNumbersStartScaleLine = 0;
            this.iAgaugeBig360Degree1.ScaleNumbersStepScaleLines = 1;
            this.iAgaugeBig360Degree1.Size = new System.Drawing.Size(354, 299);
            this.iAgaugeBig360Degree1.TabIndex = 3;
            this.iAgaugeBig360Degree1.TagName = "NewChannelNewDevice.Tag1";
            this.iAgaugeBig360Degree1.Text = "iAgaugeBig360Degree1";
            this.iAgaugeBig360Degree1.Value = 0F;
            // 
            // iAgaugeCircle1
            // 
            this.iAgaugeCircle1.BackColor = System.Drawing.SystemColors.Control;
            this.iAgaugeCircle1.BaseArcColor = System.Drawing.Color.Gray;
            this.iAgaugeCircle1.BaseArcRadius = 40;
            this.iAgaugeCircle1.BaseArcStart = -90;
            this.iAgaugeCircle1.BaseArcSweep = 360;
            this.iAgaugeCircle1.BaseArcWidth = 2;
            this.iAgaugeCircle1.Cap_Idx = ((byte)(1));
            this.iAgaugeCircle1.CapColors = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.iAgaugeCircle1.CapPosition = new System.Drawing.Point(10, 10);
            this.iAgaugeCircle1.CapsPosition = new System.Drawing.Point[] {
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10)};
            this.iAgaugeCircle1.CapsText = new string[] {
        "",
        "",
        "",
        "",
        ""};
            this.iAgaugeCircle1.CapText = "";
            this.iAgaugeCircle1.Center = new System.Drawing.Point(70, 70);
            this.iAgaugeCircle1.Driver = this.iDriver1;
            this.iAgaugeCircle1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iAgaugeCircle1.Location = new System.Drawing.Point(347, 15);
            this.iAgaugeCircle1.MaxValue = 10F;
            this.iAgaugeCircle1.MinValue = 0F;
            this.iAgaugeCircle1.Name = "iAgaugeCircle1";
            this.iAgaugeCircle1.NeedleColor1 = QUADANIX.AgaugeTools.AGauge.NeedleColorEnum.Green;
            this.iAgaugeCircle1.NeedleColor2 = System.Drawing.Color.Black;
            this.iAgaugeCircle1.NeedleRadius = 40;
            this.iAgaugeCircle1.NeedleType = 0;
            this.iAgaugeCircle1.NeedleWidth = 10;
            this.iAgaugeCircle1.Range_Idx = ((byte)(0));
            this.iAgaugeCircle1.RangeColor = System.Drawing.Color.LightGreen;
            this.iAgaugeCircle1.RangeEnabled = false;
            this.iAgaugeCircle1.RangeEndValue = 300F;
            this.iAgaugeCircle1.RangeInnerRadius = 70;
            this.iAgaugeCircle1.RangeOuterRadius = 80;
            this.iAgaugeCircle1.RangesColor = new System.Drawing.Color[] {
        System.Drawing.Color.LightGreen,
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))),
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control};
            this.iAgaugeCircle1.RangesEnabled = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.iAgaugeCircle1.RangesEndValue = new float[] {
        300F,
        400F,
        0F,
        0F,
        0F};
            this.iAgaugeCircle1.RangesInnerRadius = new int[] {
        70,
        10,
        70,
        70,
        70};
            this.iAgaugeCircle1.RangesOuterRadius = new int[] {
        80,
        40,
        80,
        80,
        80};
            this.iAgaugeCircle1.RangesStartValue = new float[] {
        -100F,
        300F,
        0F,
        0F,
        0F};
            this.iAgaugeCircle1.RangeStartValue = -100F;
            this.iAgaugeCircle1.ScaleLinesInterColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.iAgaugeCircle1.ScaleLinesInterInnerRadius = 42;
            this.iAgaugeCircle1.ScaleLinesInterOuterRadius = 50;
            this.iAgaugeCircle1.ScaleLinesInterWidth = 1;
            this.iAgaugeCircle1.ScaleLinesMajorColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.iAgaugeCircle1.ScaleLinesMajorInnerRadius = 40;
            this.iAgaugeCircle1.ScaleLinesMajorOuterRadius = 50;
            this.iAgaugeCircle1.ScaleLinesMajorStepValue = 1F;
            this.iAgaugeCircle1.ScaleLinesMajorWidth = 2;
            this.iAgaugeCircle1.ScaleLinesMinorColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.iAgaugeCircle1.ScaleLinesMinorInnerRadius = 43;
            this.iAgaugeCircle1.ScaleLinesMinorNumOf = ((byte)(1));
            this.iAgaugeCircle1.ScaleLinesMinorOuterRadius = 50;
            this.iAgaugeCircle1.ScaleLinesMinorWidth = 1;
            this.iAgaugeCircle1.ScaleNumbersColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.iAgaugeCircle1.ScaleNumbersFormat = null;
            this.iAgaugeCircle1.ScaleNumbersRadius = 62;
            this.iAgaugeCircle1.ScaleNumbersRotation = 0;
            this.iAgaugeCircle1.ScaleNumbersStartScaleLine = 2;
            this.iAgaugeCircle1.ScaleNumbersStepScaleLines = 2;
            this.iAgaugeCircle1.Size = new System.Drawing.Size(149, 148);
            this.iAgaugeCircle1.TabIndex = 15;
            this.iAgaugeCircle1.TagName = "NewChannelNewDevice.Tag2";
            this.iAgaugeCircle1.Text = "iAgaugeCircle1";
            this.iAgaugeCircle1.Value = 0F;
            // 
            // iAGaugeLeft90Degree1
            // 
            this.iAGaugeLeft90Degree1.BackColor = System.Drawing.SystemColors.Control;
            this.iAGaugeLeft90Degree1.BaseArcColor = System.Drawing.Color.Gray;
            this.iAGaugeLeft90Degree1.BaseArcRadius = 40;
            this.iAGaugeLeft90Degree1.BaseArcStart = 180;
            this.iAGaugeLeft90Degree1.BaseArcSweep = 90;
            this.iAGaugeLeft90Degree1.BaseArcWidth = 2;
            this.iAGaugeLeft90Degree1.Cap_Idx = ((byte)(1));
            this.iAGaugeLeft90Degree1.CapColors = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.iAGaugeLeft90Degree1.CapPosition = new System.Drawing.Point(20, 75);
            this.iAGaugeLeft90Degree1.CapsPosition = new System.Drawing.Point[] {
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(20, 75),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10)};
            this.iAGaugeLeft90Degree1.CapsText = new string[] {
        "",
        "% Fuel",
        "",
        "",
        ""};
            this.iAGaugeLeft90Degree1.CapText = "% Fuel";
            this.iAGaugeLeft90Degree1.Center = new System.Drawing.Point(70, 70);
            this.iAGaugeLeft90Degree1.Driver = this.iDriver1;
            this.iAGaugeLeft90Degree1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iAGaugeLeft90Degree1.Location = new System.Drawing.Point(664, 169);
            this.iAGaugeLeft90Degree1.MaxValue = 100F;
            this.iAGaugeLeft90Degree1.MinValue = 0F;
            this.iAGaugeLeft90Degree1.Name = "iAGaugeLeft90Degree1";
            this.iAGaugeLeft90Degree1.NeedleColor1 = QUADANIX.AgaugeTools.AGauge.NeedleColorEnum.Gray;
            this.iAGaugeLeft90Degree1.NeedleColor2 = System.Drawing.Color.Black;
            this.iAGaugeLeft90Degree1.NeedleRadius = 40;
            this.iAGaugeLeft90Degree1.NeedleType = 0;
            this.iAGaugeLeft90Degree1.NeedleWidth = 2;
            this.iAGaugeLeft90Degree1.Range_Idx = ((byte)(0));
            this.iAGaugeLeft90Degree1.RangeColor = System.Drawing.Color.LightGreen;
            this.iAGaugeLeft90Degree1.RangeEnabled = false;
            this.iAGaugeLeft90Degree1.RangeEndValue = 300F;
            this.iAGaugeLeft90Degree1.RangeInnerRadius = 70;
            this.iAGaugeLeft90Degree1.RangeOuterRadius = 80;
            this.iAGaugeLeft90Degree1.RangesColor = new System.Drawing.Color[] {
        System.Drawing.Color.LightGreen,
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))),
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control};
            this.iAGaugeLeft90Degree1.RangesEnabled = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.iAGaugeLeft90Degree1.RangesEndValue = new float[] {
        300F,
        400F,
        0F,
        0F,
        0F};
            this.iAGaugeLeft90Degree1.RangesInnerRadius = new int[] {
        70,
        10,
        70,
        70,
        70};
            this.iAGaugeLeft90Degree1.RangesOuterRadius = new int[] {
        80,
        40,
        80,
        80,
        80};
            this.iAGaugeLeft90Degree1.RangesStartValue = new float[] {
        -100F,
        300F,
        0F,
        0F,
        0F};
            this.iAGaugeLeft90Degree1.RangeStartValue = -100F;
            this.iAGaugeLeft90Degree1.ScaleLinesInterColor = System.Drawing.Color.Black;
            this.iAGaugeLeft90Degree1.ScaleLinesInterInnerRadius = 42;
            this.iAGaugeLeft90Degree1.ScaleLinesInterOuterRadius = 50;
            this.iAGaugeLeft90Degree1.ScaleLinesInterWidth = 2;
            this.iAGaugeLeft90Degree1.ScaleLinesMajorColor = System.Drawing.Color.Black;
            this.iAGaugeLeft90Degree1.ScaleLinesMajorInnerRadius = 40;
            this.iAGaugeLeft90Degree1.ScaleLinesMajorOuterRadius = 50;
            this.iAGaugeLeft90Degree1.ScaleLinesMajorStepValue = 50F;
            this.iAGaugeLeft90Degree1.ScaleLinesMajorWidth = 2;
            this.iAGaugeLeft90Degree1.ScaleLinesMinorColor = System.Drawing.Color.Black;
            this.iAGaugeLeft90Degree1.ScaleLinesMinorInnerRadius = 43;
            this.iAGaugeLeft90Degree1.ScaleLinesMinorNumOf = ((byte)(9));
            this.iAGaugeLeft90Degree1.ScaleLinesMinorOuterRadius = 50;
            this.iAGaugeLeft90Degree1.ScaleLinesMinorWidth = 2;
            this.iAGaugeLeft90Degree1.ScaleNumbersColor = System.Drawing.Color.Black;
            this.iAGaugeLeft90Degree1.ScaleNumbersFormat = null;
            this.iAGaugeLeft90Degree1.ScaleNumbersRadius = 62;
            this.iAGaugeLeft90Degree1.ScaleNumbersRotation = 90;
            this.iAGaugeLeft90Degree1.ScaleNumbersStartScaleLine = 1;
            this.iAGaugeLeft90Degree1.ScaleNumbersStepScaleLines = 2;
            this.iAGaugeLeft90Degree1.Size = new System.Drawing.Size(91, 108);
            this.iAGaugeLeft90Degree1.TabIndex = 13;
            this.iAGaugeLeft90Degree1.TagName = "NewChannelNewDevice.Tag2";
            this.iAGaugeLeft90Degree1.Text = "iAGaugeLeft90Degree1";
            this.iAGaugeLeft90Degree1.Value = 0F;
            // 
            // iAgaugeRight90Degree1
            // 
            this.iAgaugeRight90Degree1.BackColor = System.Drawing.SystemColors.Control;
            this.iAgaugeRight90Degree1.BaseArcColor = System.Drawing.Color.Gray;
            this.iAgaugeRight90Degree1.BaseArcRadius = 40;
            this.iAgaugeRight90Degree1.BaseArcStart = 0;
            this.iAgaugeRight90Degree1.BaseArcSweep = -90;
            this.iAgaugeRight90Degree1.BaseArcWidth = 2;
            this.iAgaugeRight90Degree1.Cap_Idx = ((byte)(1));
            this.iAgaugeRight90Degree1.CapColors = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.iAgaugeRight90Degree1.CapPosition = new System.Drawing.Point(10, 10);
            this.iAgaugeRight90Degree1.CapsPosition = new System.Drawing.Point[] {
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10)};
            this.iAgaugeRight90Degree1.CapsText = new string[] {
        "",
        "",
        "",
        "",
        ""};
            this.iAgaugeRight90Degree1.CapText = "";
            this.iAgaugeRight90Degree1.Center = new System.Drawing.Point(15, 70);
            this.iAgaugeRight90Degree1.Driver = this.iDriver1;
            this.iAgaugeRight90Degree1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iAgaugeRight90Degree1.Location = new System.Drawing.Point(59, 375);
            this.iAgaugeRight90Degree1.MaxValue = 100F;
            this.iAgaugeRight90Degree1.MinValue = 0F;
            this.iAgaugeRight90Degree1.Name = "iAgaugeRight90Degree1";
            this.iAgaugeRight90Degree1.NeedleColor1 = QUADANIX.AgaugeTools.AGauge.NeedleColorEnum.Red;
            this.iAgaugeRight90Degree1.NeedleColor2 = System.Drawing.Color.Black;
            this.iAgaugeRight90Degree1.NeedleRadius = 40;
            this.iAgaugeRight90Degree1.NeedleType = 0;
            this.iAgaugeRight90Degree1.NeedleWidth = 2;
            this.iAgaugeRight90Degree1.Range_Idx = ((byte)(0));
            this.iAgaugeRight90Degree1.RangeColor = System.Drawing.Color.LightGreen;
            this.iAgaugeRight90Degree1.RangeEnabled = false;
            this.iAgaugeRight90Degree1.RangeEndValue = 300F;
            this.iAgaugeRight90Degree1.RangeInnerRadius = 70;
            this.iAgaugeRight90Degree1.RangeOuterRadius = 80;
            this.iAgaugeRight90Degree1.RangesColor = new System.Drawing.Color[] {
        System.Drawing.Color.LightGreen,
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))),
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control};
            this.iAgaugeRight90Degree1.RangesEnabled = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.iAgaugeRight90Degree1.RangesEndValue = new float[] {
        300F,
        400F,
        0F,
        0F,
        0F};
            this.iAgaugeRight90Degree1.RangesInnerRadius = new int[] {
        70,
        10,
        70,
        70,
        70};
            this.iAgaugeRight90Degree1.RangesOuterRadius = new int[] {
        80,
        40,
        80,
        80,
        80};
            this.iAgaugeRight90Degree1.RangesStartValue = new float[] {
        -100F,
        300F,
        0F,
        0F,
        0F};
            this.iAgaugeRight90Degree1.RangeStartValue = -100F;
            this.iAgaugeRight90Degree1.ScaleLinesInterColor = System.Drawing.Color.DarkRed;
            this.iAgaugeRight90Degree1.ScaleLinesInterInnerRadius = 45;
            this.iAgaugeRight90Degree1.ScaleLinesInterOuterRadius = 50;
            this.iAgaugeRight90Degree1.ScaleLinesInterWidth = 2;
            this.iAgaugeRight90Degree1.ScaleLinesMajorColor = System.Drawing.Color.SaddleBrown;
            this.iAgaugeRight90Degree1.ScaleLinesMajorInnerRadius = 40;
            this.iAgaugeRight90Degree1.ScaleLinesMajorOuterRadius = 50;
            this.iAgaugeRight90Degree1.ScaleLinesMajorStepValue = 50F;
            this.iAgaugeRight90Degree1.ScaleLinesMajorWidth = 2;
            this.iAgaugeRight90Degree1.ScaleLinesMinorColor = System.Drawing.Color.DarkRed;
            this.iAgaugeRight90Degree1.ScaleLinesMinorInnerRadius = 45;
            this.iAgaugeRight90Degree1.ScaleLinesMinorNumOf = ((byte)(9));
            this.iAgaugeRight90Degree1.ScaleLinesMinorOuterRadius = 50;
            this.iAgaugeRight90Degree1.ScaleLinesMinorWidth = 2;
            this.iAgaugeRight90Degree1.ScaleNumbersColor = System.Drawing.Color.Maroon;
            this.iAgaugeRight90Degree1.ScaleNumbersFormat = null;
            this.iAgaugeRight90Degree1.ScaleNumbersRadius = 62;
            this.iAgaugeRight90Degree1.ScaleNumbersRotation = 90;
            this.iAgaugeRight90Degree1.ScaleNumbersStartScaleLine = 1;
            this.iAgaugeRight90Degree1.ScaleNumbersStepScaleLines = 2;
            this.iAgaugeRight90Degree1.Size = new System.Drawing.Size(85, 93);
            this.iAgaugeRight90Degree1.TabIndex = 14;
            this.iAgaugeRight90Degree1.TagName = "NewChannelNewDevice.Tag2";
            this.iAgaugeRight90Degree1.Text = "iAgaugeRight90Degree1";
            this.iAgaugeRight90Degree1.Value = 0F;
            // 
            // iAgaugeSmall360Degree1
            // 
            this.iAgaugeSmall360Degree1.BaseArcColor = System.Drawing.Color.Gray;
            this.iAgaugeSmall360Degree1.BaseArcRadius = 40;
            this.iAgaugeSmall360Degree1.BaseArcStart = 180;
            this.iAgaugeSmall360Degree1.BaseArcSweep = 330;
            this.iAgaugeSmall360Degree1.BaseArcWidth = 2;
            this.iAgaugeSmall360Degree1.Cap_Idx = ((byte)(1));
            this.iAgaugeSmall360Degree1.CapColors = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.iAgaugeSmall360Degree1.CapPosition = new System.Drawing.Point(10, 10);
            this.iAgaugeSmall360Degree1.CapsPosition = new System.Drawing.Point[] {
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10),
        new System.Drawing.Point(10, 10)};
            this.iAgaugeSmall360Degree1.CapsText = new string[] {
        "",
        "",
        "",
        "",
        ""};
            this.iAgaugeSmall360Degree1.CapText = "";
            this.iAgaugeSmall360Degree1.Center = new System.Drawing.Point(70, 70);
            this.iAgaugeSmall360Degree1.Driver = this.iDriver1;
            this.iAgaugeSmall360Degree1.Location = new System.Drawing.Point(638, 326);
            this.iAgaugeSmall360Degree1.MaxValue = 100F;
            this.iAgaugeSmall360Degree1.MinValue = 0F;
            this.iAgaugeSmall360Degree1.Name = "iAgaugeSmall360Degree1";
            this.iAgaugeSmall360Degree1.NeedleColor1 = QUADANIX.AgaugeTools.AGauge.NeedleColorEnum.Gray;
            this.iAgaugeSmall360Degree1.NeedleColor2 = System.Drawing.Color.Black;
            this.iAgaugeSmall360Degree1.NeedleRadius = 45;
            this.iAgaugeSmall360Degree1.NeedleType = 0;
            this.iAgaugeSmall360Degree1.NeedleWidth = 3;
            this.iAgaugeSmall360Degree1.Range_Idx = ((byte)(1));
            this.iAgaugeSmall360Degree1.RangeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.iAgaugeSmall360Degree1.RangeEnabled = false;
            this.iAgaugeSmall360Degree1.RangeEndValue = 400F;
            this.iAgaugeSmall360Degree1.RangeInnerRadius = 10;
            this.iAgaugeSmall360Degree1.RangeOuterRadius = 40;
            this.iAgaugeSmall360Degree1.RangesColor = new System.Drawing.Color[] {
        System.Drawing.Color.LightGreen,
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))),
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control,
        System.Drawing.SystemColors.Control};
            this.iAgaugeSmall360Degree1.RangesEnabled = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.iAgaugeSmall360Degree1.RangesEndValue = new float[] {
        300F,
        400F,
        0F,
        0F,
        0F};
            this.iAgaugeSmall360Degree1.RangesInnerRadius = new int[] {
        70,
        10,
        70,
        70,
        70};
            this.iAgaugeSmall360Degree1.RangesOuterRadius = new int[] {
        80,
        40,
        80,
        80,
        80};
            this.iAgaugeSmall360Degree1.RangesStartValue = new float[] {
        -100F,
        300F,
        0F,
        0F,
        0F};
            this.iAgaugeSmall360Degree1.RangeStartValue = 300F;
            this.iAgaugeSmall360Degree1.ScaleLinesInterColor = System.Drawing.Color.Black;
            this.iAgaugeSmall360Degree1.ScaleLinesInterInnerRadius = 42;
            this.iAgaugeSmall360Degree1.ScaleLinesInterOuterRadius = 50;
            this.iAgaugeSmall360Degree1.ScaleLinesInterWidth = 1;
            this.iAgaugeSmall360Degree1.ScaleLinesMajorColor = System.Drawing.Color.Black;
            this.iAgaugeSmall360Degree1.ScaleLinesMajorInnerRadius = 40;
            this.iAgaugeSmall360Degree1.ScaleLinesMajorOuterRadius = 50;
            this.iAgaugeSmall360Degree1.ScaleLinesMajorStepValue = 10F;
            this.iAgaugeSmall360Degree1.ScaleLinesMajorWidth = 2;
            this.iAgaugeSmall360Degree1.ScaleLinesMinorColor = System.Drawing.Color.Gray;
            this.iAgaugeSmall360Degree1.ScaleLinesMinorInnerRadius = 43;
            this.iAgaugeSmall360Degree1.ScaleLinesMinorNumOf = ((byte)(1));
            this.iAgaugeSmall360Degree1.ScaleLinesMinorOuterRadius = 50;
            this.iAgaugeSmall360Degree1.ScaleLinesMinorWidth = 1;
            this.iAgaugeSmall360Degree1.ScaleNumbersColor = System.Drawing.Color.Black;
            this.iAgaugeSmall360Degree1.ScaleNumbersFormat = null;
            this.iAgaugeSmall360Degree1.ScaleNumbersRadius = 62;
            this.iAgaugeSmall360Degree1.ScaleNumbersRotation = 0;
            this.iAgaugeSmall360Degree1.ScaleNumbersStartScaleLine = 1;
            this.iAgaugeSmall360Degree1.ScaleNumbersStepScaleLines = 2;
            this.iAgaugeSmall360Degree1.Size = new System.Drawing.Size(150, 142);
            this.iAgaugeSmall360Degree1.TabIndex = 18;
            this.iAgaugeSmall360Degree1.TagName = "NewChannelNewDevice.Tag1";
            this.iAgaugeSmall360Degree1.Text = "iAgaugeSmall360Degree1";
            this.iAgaugeSmall360Degree1.Value = 0F;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 496);
            this.Controls.Add(this.iAgaugeSmall360Degree1);
            this.Controls.Add(this.iAgaugeRight90Degree1);
            this.Controls.Add(this.iAGaugeLeft90Degree1);
            this.Controls.Add(this.iAgaugeCircle1);
            this.Controls.Add(this.iAgaugeBig360Degree1);
            this.Controls.Add(this.iAgauge90Degree1);
            this.Controls.Add(this.iAGauge360Drgree1);
            this.Controls.Add(this.iAgauge180Degree1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AGauge Example";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
