/*
 * Holds one parsed square row: the on and off durations in milliseconds, the on value (Amplitude),
 * the off value (HSG) and the tag.
 */
namespace SimulatorDriverInternalMeMory
{
    using QUADANIX;
    using QUADANIX.ToolExtensions.Data;

    public class SimulationSquareTag
    {
        public double TON { get; set; }
        public double TOFF { get; set; }
        public double Amplitude { get; set; }
        public double HSG { get; set; }
        public DataTool Data { get; set; }
        public string TagName { get; set; }
    }
}
