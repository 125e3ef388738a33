using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A quarter dial on a blue face, tied to one driver tag.
    /// </summary>
    public class iGauge90Blue : iGaugeBase
    {
        public iGauge90Blue()
        {
            Dial(180, 90, Color.FromArgb(28, 58, 110), Color.White, NeedleColorEnum.Yellow);
            Size = new Size(224, 182);
        }
    }
}
