using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A flat, light straight scale, tied to one driver tag.
    /// </summary>
    public class iLinearFlatLight : iLinearGaugeBase
    {
        public iLinearFlatLight()
        {
            BarColor = Color.SlateGray;
            ScaleLinesMajorColor = ScaleLinesMinorColor = ScaleNumbersColor = Color.Gray;
            Size = new Size(248, 142);
        }
    }
}
