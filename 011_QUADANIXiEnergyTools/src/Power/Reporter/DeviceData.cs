/*
 * Keeps running energy and price totals for one named device, and Update adds each reported value
 * to the total that matches its data type.
 */
namespace QUADANIX.iEnergyTools.Power.Reporter
{
    public class DeviceData
    {
        public string DeviceName { get; }

        public double Energy { get; set; }

        public double Price { get; set; }

        public DeviceData(string deviceName)
        {
            DeviceName = deviceName;
        }

        public void Update(PowerDataType dataType, double value)
        {
            // Any other data type matches no case and has no default, so both totals stay
            // unchanged.
            switch (dataType)
            {
                case PowerDataType.Energy:
                    Energy += value;
                    break;
                case PowerDataType.Price:
                    Price += value;
                    break;
            }
        }
    }
}
