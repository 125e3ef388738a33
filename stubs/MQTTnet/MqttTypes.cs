// Stand-in for the MQTTnet 2.4 client library (namespaces MQTTnet, MQTTnet.Core.*), which the registry serves only
// in versions for .NET 8 and later: the factory, options, message and subscription types that 010 iDataLogMQTT uses.
// The client itself is in MqttClient.cs.
using System;
using MQTTnet.Core.Client;

namespace MQTTnet
{
    public class MqttClientFactory
    {
        public IMqttClient CreateMqttClient()
        {
            return new MqttClient();
        }
    }
}

namespace MQTTnet.Core
{
    public class MqttApplicationMessage
    {
        public MqttApplicationMessage(byte[] payload)
        {
            Payload = payload;
        }

        public byte[] Payload { get; }
    }

    public class MqttApplicationMessageReceivedEventArgs : EventArgs
    {
        public MqttApplicationMessageReceivedEventArgs(MqttApplicationMessage applicationMessage)
        {
            ApplicationMessage = applicationMessage;
        }

        public MqttApplicationMessage ApplicationMessage { get; }
    }
}

namespace MQTTnet.Core.Packets
{
    using MQTTnet.Core.Protocol;

    public class TopicFilter
    {
        public TopicFilter(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel)
        {
            Topic = topic;
            QualityOfServiceLevel = qualityOfServiceLevel;
        }

        public string Topic { get; }
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; }
    }
}

namespace MQTTnet.Core.Protocol
{
    public enum MqttQualityOfServiceLevel : byte
    {
        AtLeastOnce = 1
    }
}

namespace MQTTnet.Core.Serializer
{
    /// <summary>The value is the protocol level sent in CONNECT.</summary>
    public enum MqttProtocolVersion : byte
    {
        V311 = 4
    }
}

namespace MQTTnet.Core.Client
{
    using MQTTnet.Core.Serializer;

    public interface IMqttClientOptions
    {
        string ClientId { get; }
        string UserName { get; }
        string Password { get; }
        bool CleanSession { get; }
        MqttProtocolVersion ProtocolVersion { get; }
    }

    /// <summary>A connection over TCP to Server:Port.</summary>
    public class MqttClientTcpOptions : IMqttClientOptions
    {
        public string Server { get; set; }
        public int Port { get; set; } = 1883;
        public string ClientId { get; set; } = Guid.NewGuid().ToString("N");
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool CleanSession { get; set; } = true;
        public MqttProtocolVersion ProtocolVersion { get; set; } = MqttProtocolVersion.V311;
        public MqttClientTlsOptions TlsOptions { get; set; } = new MqttClientTlsOptions();
    }

    public class MqttClientTlsOptions
    {
        public bool UseTls { get; set; }
    }
}
