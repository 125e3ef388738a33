/*
 * Builds a time → group → device tree from a power report table and totals it. GetReportData reads
 * each row's start, end, group, device, value and type from columns 0 to 5 and reaches the device
 * through find-or-create indexers. Calculate then rolls energy, price and counts up from groups to
 * periods to the whole report.
 */
using System.Collections.Generic;
using System.Data;

namespace QUADANIX.iEnergyTools.Power.Reporter
{
    public class PowerReportController
    {
        public ReportData GetReportData(DataTable dataTable)
        {
            // A null table gives null; an empty table gives a report whose totals are zero.
            if (dataTable == null) return null;
            var reportData = new ReportData();

            // Rows whose value or type text doesn't parse are skipped without error, including
            // DBNull cells that become empty strings.
            foreach (DataRow row in dataTable.Rows)
            {
                // Get value
                if (!(double.TryParse(row[4].ToString(), out var value) && int.TryParse(row[5].ToString(), out var type))) continue;

                // Get information
                var startTime = row[0].ToString();
                var endTime = row[1].ToString();
                var groupName = row[2].ToString();
                var deviceName = row[3].ToString();

                // Get time data
                var timeData = reportData[startTime, endTime];
                // Get group data
                var groupData = timeData[groupName];
                // Get device data
                var deviceData = groupData[deviceName];

                // Update device data
                deviceData.Update((PowerDataType)type, value);
            }

            // Totals are computed once, after every row has been added.
            reportData.Calculate();
            return reportData;
        }
    }

    public class ReportData
    {
        public List<TimeData> TimeDataCollection { get; }

        public double TotalEnergy { get; set; }

        public double TotalPrice { get; set; }

        public int Count { get; private set; }

        /// <summary>
        /// Find-or-create by a linear search. The first request for a start and end pair adds a new
        /// TimeData, and later requests with the same strings return it, so rows of one period
        /// collect together.
        /// </summary>
        public TimeData this[string startTime, string endTime]
        {
            get
            {
                var timeData = TimeDataCollection.Find(x => x.StartTime == startTime && x.EndTime == endTime);
                if (timeData == null)
                {
                    timeData = new TimeData(startTime, endTime);
                    TimeDataCollection.Add(timeData);
                }
                return timeData;
            }
        }
        
        public ReportData()
        {
            TimeDataCollection = new List<TimeData>();
        }

        /// <summary>
        /// Resets the totals before summing, so a second call gives the same result instead of
        /// doubling. Each TimeData is recalculated before it is added in.
        /// </summary>
        public void Calculate()
        {
            TotalEnergy = 0;
            TotalPrice = 0;
            Count = 0;

            foreach (var timeData in TimeDataCollection)
            {
                timeData.Calculate();
                TotalEnergy += timeData.TotalEnergy;
                TotalPrice += timeData.TotalPrice;
                Count += timeData.Count;
            }
        }
    }

    public class TimeData
    {
        public string StartTime { get; }

        public string EndTime { get; }

        public double TotalEnergy { get; private set; }

        public double TotalPrice { get; private set; }

        public int Count { get; private set; }

        public List<GroupData> GroupDataCollection { get; }
        
        /// <summary>
        /// Find-or-create lookup by group name, in the same way as ReportData's indexer.
        /// </summary>
        public GroupData this[string groupName]
        {
            get
            {
                var groupData = GroupDataCollection.Find(x => x.GroupName == groupName);
                if (groupData == null)
                {
                    groupData = new GroupData(groupName);
                    GroupDataCollection.Add(groupData);
                }
                return groupData;
            }
        }
        
        public TimeData(string startTime, string endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
            GroupDataCollection = new List<GroupData>();
        }

        /// <summary>
        /// Recalculates each group first, then sums the groups' energy, price and count.
        /// </summary>
        public void Calculate()
        {
            TotalEnergy = 0;
            TotalPrice = 0;
            Count = 0;

            foreach (var groupData in GroupDataCollection)
            {
                groupData.Calculate();
                TotalEnergy += groupData.TotalEnergy;
                TotalPrice += groupData.TotalPrice;
                Count += groupData.Count;
            }
        }
    }
}
