/*
 * Event data pairing a name with a text value and its timestamp.
 */
using System;

namespace QUADANIX.iEnergyTools.Core.Handler
{
    public class ChangingEventArgs : EventArgs
    {
        public string Name { get; set; }

        public DateTime TimeStamp { get; set; }

        public string Value { get; set; }
    }
}
