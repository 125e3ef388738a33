using System.Drawing;

namespace QUADANIX.GaugeDevExpress
{
    /// <summary>
    /// A flat, light round dial with a scale almost all round, tied to one driver tag.
    /// </summary>
    public class iGauge360FlatLight : iGaugeBase
    {
        public iGauge360FlatLight()
        {
            Dial(100, 340, Color.WhiteSmoke, Color.Gray, NeedleColorEnum.Gray);
            Size = new Size(204, 187);
        }
    }
}
