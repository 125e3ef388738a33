using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A straight scale with a blue bar, tied to one driver tag.
    /// </summary>
    public class iGaugeLinearBlueH : iLinearGaugeBase
    {
        public iGaugeLinearBlueH()
        {
            BarColor = Color.RoyalBlue;
            ScaleLinesMajorColor = ScaleLinesMinorColor = ScaleNumbersColor = Color.Black;
            Size = new Size(216, 115);
        }
    }
}
