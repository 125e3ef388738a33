namespace QUADANIX.iEnergyTools.Core
{
    /// <summary>
    /// Energy of one period, taken from a meter's cumulative reading.
    /// </summary>
    public class RecordByEnergy
    {
        public double Value { get; set; }

        internal RecordByEnergy Copy() => (RecordByEnergy)MemberwiseClone();
    }
}
