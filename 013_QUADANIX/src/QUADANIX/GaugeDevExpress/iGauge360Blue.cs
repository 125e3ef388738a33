using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A round dial with a scale almost all round, on a blue face, tied to one driver tag.
    /// </summary>
    public class iGauge360Blue : iGaugeBase
    {
        public iGauge360Blue()
        {
            Dial(100, 340, Color.FromArgb(28, 58, 110), Color.White, NeedleColorEnum.Yellow);
            Size = new Size(204, 173);
        }
    }
}
