using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A flat, light quarter dial, tied to one driver tag.
    /// </summary>
    public class iGauge90FlatLight : iGaugeBase
    {
        public iGauge90FlatLight()
        {
            Dial(180, 90, Color.WhiteSmoke, Color.Gray, NeedleColorEnum.Gray);
            Size = new Size(210, 192);
        }
    }
}
