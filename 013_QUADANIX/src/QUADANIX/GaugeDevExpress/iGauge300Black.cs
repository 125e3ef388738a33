using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A round dial with a 300 degree scale on a black face, tied to one driver tag.
    /// </summary>
    public class iGauge300Black : iGaugeBase
    {
        public iGauge300Black()
        {
            Dial(120, 300, Color.FromArgb(45, 45, 48), Color.White, NeedleColorEnum.Red);
            Size = new Size(204, 173);
        }
    }
}
