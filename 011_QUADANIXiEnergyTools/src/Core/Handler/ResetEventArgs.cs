using System;

namespace QUADANIX.iEnergyTools.Core.Handler
{
    /// <summary>
    /// Event data for a reset: a name, the start and end times, and a Record.
    /// </summary>
    public class ResetEventArgs : EventArgs
    {
        public string Name { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public Record Record { get; set; }
    }
}
