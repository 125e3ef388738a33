/*
 * Holds two serializable groups of settings whose Description attributes give each property a help
 * text. A ClassConverter handles type conversion for each class. Both start with a 5000 ms
 * sampling time and ignore any assignment below 1000 ms. PowerSettings also keeps a capacity of
 * 1000 by default and ignores zero or negative values. The unit properties accept any enum value.
 */
using System;
using System.ComponentModel;

using QUADANIX.ToolExtensions.Converter;
using QUADANIX.iEnergyTools.Core.Database;
using QUADANIX.iEnergyTools.Core;

namespace QUADANIX.iEnergyTools.Power
{
    [Serializable]
    [TypeConverter(typeof(ClassConverter<PowerSettings>))]
    public class EnergySettings
    {
        private uint samplingTime = 5000;

        [Description("Sampling time (ms).")]
        public uint SamplingTime
        {
            get => samplingTime;
            set
            {
                // Setting 500 keeps the previous value, while 1000 is accepted; no error is
                // raised.
                if (value < 1000) return;
                samplingTime = value;
            }
        }

        [Description("Select the energy unit.")]
        public EnergyUnit EnergyUnit { get; set; } = EnergyUnit.kWh;

        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value.
        /// </summary>
        [Description("Select time unit.")]
        public TimeUnit TimeUnit { get; set; }

        public override string ToString()
        {
            return "Power Settings";
        }
    }

    [Serializable]
    [TypeConverter(typeof(ClassConverter<PowerSettings>))]
    public class PowerSettings
    {
        private uint samplingTime = 5000;

        private double capatity = 1000;

        [Description("Sampling time (ms).")]
        public uint SamplingTime
        {
            get => samplingTime;
            set
            {
                if (value < 1000) return;
                samplingTime = value;
            }
        }

        [Description("Installed capcity power.")]
        public double Capacity
        {
            get => capatity;
            set
            {
                // Values of 0 or -5 are dropped silently, while 0.5 is stored.
                if (value <= 0) return;
                capatity = value;
            }
        }

        [Description("Select the power unit.")]
        public PowerUnit PowerUnit { get; set; } = PowerUnit.W;

        [Description("Select the energy unit.")]
        public EnergyUnit EnergyUnit { get; set; } = EnergyUnit.kWh;

        [Description("Select time unit.")]
        public TimeUnit TimeUnit { get; set; }
        

        public override string ToString()
        {
            return "Power Settings";
        }
    }
}
