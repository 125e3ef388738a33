using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A half dial on a blue face, tied to one driver tag.
    /// </summary>
    public class iGauge180Blue : iGaugeBase
    {
        public iGauge180Blue()
        {
            Dial(180, 180, Color.FromArgb(28, 58, 110), Color.White, NeedleColorEnum.Yellow);
            Size = new Size(204, 155);
        }
    }
}
