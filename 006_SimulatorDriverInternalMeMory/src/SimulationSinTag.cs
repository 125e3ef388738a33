/*
 * Holds one parsed sine row: the amplitude, the cycle time in milliseconds, the phase in radians,
 * the resolved tag and its name.
 */
namespace SimulatorDriverInternalMeMory
{
    using QUADANIX;
    using QUADANIX.ToolExtensions.Data;

    public class SimulationSinTag
    {
        public double Amplitude { get; set; }

        public double CycleTime { get; set; }

        public double PhaseDeviation { get; set; }

        public DataTool Data { get; set; }

        public string TagName { get; set; }
    }
}
