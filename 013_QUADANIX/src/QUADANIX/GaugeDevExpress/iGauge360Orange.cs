using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A round dial with a scale almost all round, in orange, tied to one driver tag.
    /// </summary>
    public class iGauge360Orange : iGaugeBase
    {
        public iGauge360Orange()
        {
            Dial(100, 340, Color.White, Color.DarkOrange, NeedleColorEnum.Red);
            Size = new Size(180, 162);
        }
    }
}
