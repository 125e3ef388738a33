/*
 * Holds one parameter's statistics over a time window: its tag, its name, its average, maximum and
 * minimum, and the time unit the window was cut by.
 */
using QUADANIX.iEnergyTools.Core;

namespace QUADANIX.iEnergyTools.Parameter
{
    public class ParameterField
    {
        public System.DateTime StartTime { get; set; }

        public System.DateTime EndTime { get; set; }

        public string ParameterTagName { get; set; }

        public string ParameterName { get; set; }

        public double Average { get; set; }

        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public TimeUnit TimeUnit { get; set; }
    }
}
