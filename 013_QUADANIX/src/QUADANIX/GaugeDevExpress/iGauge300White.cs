using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A round dial with a 300 degree scale on a white face, tied to one driver tag.
    /// </summary>
    public class iGauge300White : iGaugeBase
    {
        public iGauge300White()
        {
            Dial(120, 300, Color.White, Color.Black, NeedleColorEnum.Red);
            Size = new Size(204, 173);
        }
    }
}
