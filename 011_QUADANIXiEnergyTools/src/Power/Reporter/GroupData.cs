/*
 * Collects per-device data under one group name and totals their energy and price. Reading the
 * indexer with an unknown name creates and appends a new device, so lookups can grow the list.
 * TotalEnergy, TotalPrice and Count change only when Calculate runs, so they go stale after later
 * additions until it is called again.
 */
using System.Collections.Generic;

namespace QUADANIX.iEnergyTools.Power.Reporter
{
    public class GroupData
    {
        public string GroupName { get; }
        public double TotalEnergy { get; private set; }
        public double TotalPrice { get; private set; }
        public int Count { get; private set; }

        public List<DeviceData> PowerDataCollection { get; }

        public DeviceData this[string powerName]
        {
            get
            {
                // A linear search that returns the first device whose name matches with ordinal
                // equality.
                var powerData = PowerDataCollection.Find(x => x.DeviceName == powerName);
                if (powerData == null)
                {
                    powerData = new DeviceData(powerName);
                    PowerDataCollection.Add(powerData);
                }
                return powerData;
            }
        }

        public GroupData(string groupName)
        {
            GroupName = groupName;
            PowerDataCollection = new List<DeviceData>();
        }

        /// <summary>
        /// Resets everything before summing, so repeated calls don't accumulate. An empty list
        /// gives 0, 0 and 0.
        /// </summary>
        public void Calculate()
        {
            TotalEnergy = 0;
            TotalPrice = 0;
            Count = 0;

            foreach (var powerData in PowerDataCollection)
            {
                TotalEnergy += powerData.Energy;
                TotalPrice += powerData.Price;
            }
            Count = PowerDataCollection.Count;
        }
    }
}
