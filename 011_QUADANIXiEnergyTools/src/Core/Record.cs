namespace QUADANIX.iEnergyTools.Core
{
    /// <summary>
    /// Statistics of one period: the integral (times the gain), the time-weighted average, and
    /// the maximum and minimum of the good points.
    /// </summary>
    public class Record
    {
        public double Integral { get; set; }

        public double Average { get; set; }

        public double Maximum { get; set; }

        public double Minimum { get; set; }

        internal Record Copy() => (Record)MemberwiseClone();
    }
}
