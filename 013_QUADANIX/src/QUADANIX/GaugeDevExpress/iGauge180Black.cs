using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A half dial on a black face, tied to one driver tag.
    /// </summary>
    public class iGauge180Black : iGaugeBase
    {
        public iGauge180Black()
        {
            Dial(180, 180, Color.FromArgb(45, 45, 48), Color.White, NeedleColorEnum.Red);
            Size = new Size(204, 155);
        }
    }
}
