/*
 * Holds one parsed ramp row: the peak value, the cycle length in milliseconds, the resolved tag
 * and its name.
 */
namespace SimulatorDriverInternalMeMory
{
    using QUADANIX;
    using QUADANIX.ToolExtensions.Data;

    public class SimulationRampTag
    {
        public double Amplitude { get; set; }

        public double HSG { get; set; }

        public double CycleTime { get; set; }

        public DataTool Data { get; set; }

        public string TagName { get; set; }
    }
}
