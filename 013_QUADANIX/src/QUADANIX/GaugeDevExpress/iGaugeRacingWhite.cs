using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A wide, shallow racing dial on a white face, tied to one driver tag.
    /// </summary>
    public class iGaugeRacingWhite : iGaugeBase
    {
        public iGaugeRacingWhite()
        {
            Dial(200, 140, Color.White, Color.Black, NeedleColorEnum.Red);
            Size = new Size(226, 155);
        }
    }
}
