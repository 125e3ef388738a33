using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A quarter dial on a white face, tied to one driver tag.
    /// </summary>
    public class iGauge90White : iGaugeBase
    {
        public iGauge90White()
        {
            Dial(180, 90, Color.White, Color.Black, NeedleColorEnum.Red);
            Size = new Size(174, 182);
        }
    }
}
