using System;

namespace QUADANIX.iEnergyTools.Core.Handler
{
    /// <summary>
    /// Event data for a value change: a name, a timestamp, the start and end times, and the
    /// RecordByEnergy before and after.
    /// </summary>
    public class ValueChangedEventArgsbyEnergy : EventArgs
    {
        public string Name { get; set; }

        public DateTime TimeStamp { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public RecordByEnergy OldRecord { get; set; }

        public RecordByEnergy NewRecord { get; set; }
    }
}
