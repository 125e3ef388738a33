namespace QUADANIX.iEnergyTools.Core
{
    /// <summary>
    /// What a statist by energy samples: a meter's cumulative energy tag, the sampling time, the
    /// period, the range of good readings and the type of the reading.
    /// </summary>
    public class SettingsByEnergy
    {
        public ITag Tag { get; set; }

        public uint SamplingTime { get; set; } = 5000;

        public TimeUnit TimeUnit { get; set; }

        public double HighThreshold { get; set; }

        public double LowThreshold { get; set; }

        public DataType dataType { get; set; }
    }
}
