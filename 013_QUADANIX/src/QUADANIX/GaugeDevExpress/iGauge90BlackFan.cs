using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A quarter dial opening upwards like a fan, on a black face, tied to one driver tag.
    /// </summary>
    public class iGauge90BlackFan : iGaugeBase
    {
        public iGauge90BlackFan()
        {
            Dial(225, 90, Color.FromArgb(45, 45, 48), Color.White, NeedleColorEnum.Yellow);
            Size = new Size(204, 155);
        }
    }
}
