// Stand-in for the DevExpress gauge types that 008 sets on the gauges of 013: a solid brush given as "Color:<name or
// #RRGGBB>" and the orientation of a linear scale. The gauges themselves are 013's own controls.
using System.Drawing;

namespace DevExpress.XtraGauges.Core.Drawing
{
    public abstract class BrushObject
    {
    }

    public class SolidBrushObject : BrushObject
    {
        /// <summary>Takes "Color:Lime" or "Color:#9EC968".</summary>
        public SolidBrushObject(string text)
        {
            string color = text ?? "";
            if (color.StartsWith("Color:")) color = color.Substring("Color:".Length);
            Color = ColorTranslator.FromHtml(color.Trim());
        }

        public Color Color { get; }
    }
}

namespace DevExpress.XtraGauges.Core.Model
{
    public enum ScaleOrientation
    {
        Horizontal,
        Vertical
    }
}
