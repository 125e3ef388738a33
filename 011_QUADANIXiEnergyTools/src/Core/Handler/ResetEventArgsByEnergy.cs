using System;

namespace QUADANIX.iEnergyTools.Core.Handler
{
    /// <summary>
    /// Event data for a reset: a name, the start and end times, and a RecordByEnergy.
    /// </summary>
    public class ResetEventArgsByEnergy : EventArgs
    {
        public string Name { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public RecordByEnergy Record { get; set; }
    }
}
