/*
 * Defines the JSON shape of a gateway's MQTT payload and the sensor readings inside it.
 * ProcessMqttMessage deserializes each payload into MqttMessage and matches each Sensor's Flag
 * against the configured mappings. It then converts Value by the mapped ATDataType and inserts the
 * converted values under AddTime.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace iDataLogMQTT
{
    public class MqttMessage
    {
        [JsonProperty("sensorDatas")]
        public List<Sensor> SensorDatas { get; set; }

        [JsonProperty("gateway_indentify")]
        public string GatewayIdentify { get; set; }

        [JsonProperty("time")]
        public string Time { get; set; }

        [JsonProperty("addTime")]
        public string AddTime { get; set; }

        [JsonProperty("seq")]
        public string Seq { get; set; }
    }
    public class Sensor
    {
        [JsonProperty("flag")]
        public string Flag { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; } = String.Empty;

        [JsonProperty("switcher")]
        public byte? Switcher { get; set; }

        [JsonProperty("lng")]
        public string Longitude { get; set; } = String.Empty;

        [JsonProperty("lat")]
        public string Latitude { get; set; } = String.Empty;

        [JsonIgnore]
        public DateTime TimeStamp { get; set; }

        [JsonIgnore]
        public DataType DataType
        {
            get
            {
                // Switcher wins over Value, and Value wins over coordinates: a sensor with
                // switcher 1 and value "5" reports Switcher, and GPS needs both lng and lat
                // non-empty.
                if (Switcher != null) return DataType.Switcher;
                else if (!string.IsNullOrEmpty(Value)) return DataType.Value;
                else if (!string.IsNullOrEmpty(Longitude) && !string.IsNullOrEmpty(Latitude)) return DataType.GPS;
                else return DataType.None;
            }
        }

        public Sensor(string flag)
        {
            this.Flag = flag;
        }

        public void Update(Sensor sensor)
        {
            // Ignores a reading for another flag; otherwise copies every payload field but leaves
            // Flag and TimeStamp unchanged.
            if (!string.Equals(Flag, sensor.Flag)) return;
            this.Value = sensor.Value;
            this.Switcher = sensor.Switcher;
            this.Longitude = sensor.Longitude;
            this.Latitude = sensor.Latitude;
        }
    }

    /// <summary>
    /// Names are matched case-insensitively against the third part of each mapping; Long converts
    /// to a 32-bit int, Word to ushort and DWord to uint.
    /// </summary>
    public enum ATDataType
    {
        Bool,
        Word,
        Short,
        DWord,
        Long,
        Float,
        Double,
        String
    }

    public enum DataType
    {
        None,
        Switcher,
        Value,
        GPS
    };
}
