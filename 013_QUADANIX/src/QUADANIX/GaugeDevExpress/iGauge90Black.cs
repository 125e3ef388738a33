using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A quarter dial on a black face, tied to one driver tag.
    /// </summary>
    public class iGauge90Black : iGaugeBase
    {
        public iGauge90Black()
        {
            Dial(180, 90, Color.FromArgb(45, 45, 48), Color.White, NeedleColorEnum.Red);
            Size = new Size(204, 155);
        }
    }
}
