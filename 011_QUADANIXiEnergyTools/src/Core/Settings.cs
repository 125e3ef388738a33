using System;
using System.ComponentModel;
using QUADANIX.ToolExtensions.Converter;

namespace QUADANIX.iEnergyTools.Core
{
    /// <summary>
    /// What a statist samples and how: the tag, the sampling time, the period and the range of
    /// good values. Edited through a property grid; the tag is set in code.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ClassConverter<Settings>))]
    public class Settings
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [field: NonSerialized]
        public ITag Tag { get; set; }

        [Description("Sampling time (ms).")]
        public uint SamplingTime { get; set; } = 5000;

        [Description("Select time unit.")]
        public TimeUnit TimeUnit { get; set; }

        [Description("Values below it are bad points.")]
        public double LowThreshold { get; set; }

        [Description("Values above it are bad points.")]
        public double HighThreshold { get; set; }

        public override string ToString() => "Settings";
    }
}
