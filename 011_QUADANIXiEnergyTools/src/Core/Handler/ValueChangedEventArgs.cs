using System;

namespace QUADANIX.iEnergyTools.Core.Handler
{
    /// <summary>
    /// Event data for a value change: a name, a timestamp, the start and end times, and the Record
    /// before and after.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public string Name { get; set; }

        public DateTime TimeStamp { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public Record OldRecord { get; set; }

        public Record NewRecord { get; set; }
    }
}
