using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A half dial on a white face, tied to one driver tag.
    /// </summary>
    public class iGauge180White : iGaugeBase
    {
        public iGauge180White()
        {
            Dial(180, 180, Color.White, Color.Black, NeedleColorEnum.Red);
            Size = new Size(204, 155);
        }
    }
}
