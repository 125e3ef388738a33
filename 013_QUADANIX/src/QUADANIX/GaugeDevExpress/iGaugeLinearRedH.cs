using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A straight scale with a red bar, tied to one driver tag.
    /// </summary>
    public class iGaugeLinearRedH : iLinearGaugeBase
    {
        public iGaugeLinearRedH()
        {
            BarColor = Color.Crimson;
            ScaleLinesMajorColor = ScaleLinesMinorColor = ScaleNumbersColor = Color.Black;
            Size = new Size(216, 115);
        }
    }
}
