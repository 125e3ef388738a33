// Stand-in for the MQTTnet 2.4 client (MQTTnet.Core.Client.IMqttClient), which the registry does not serve for .NET
// Framework: the members 010 iDataLogMQTT calls, speaking MQTT 3.1.1 over plain TCP. ConnectAsync sends CONNECT (client
// id, user name and password, clean session) and waits for the broker's CONNACK; SubscribeAsync sends SUBSCRIBE and
// waits for its SUBACK. Each PUBLISH from the broker raises ApplicationMessageReceived on the receive thread, and a
// QoS 1 message is acknowledged (PUBACK) once the handlers have run. PINGREQ keeps the connection alive. No TLS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Core.Packets;

namespace MQTTnet.Core.Client
{
    public interface IMqttClient
    {
        event EventHandler<MqttApplicationMessageReceivedEventArgs> ApplicationMessageReceived;

        Task ConnectAsync(IMqttClientOptions options);

        Task SubscribeAsync(IEnumerable<TopicFilter> topicFilters);
    }

    public class MqttClient : IMqttClient
    {
        private const byte Connect = 0x10, ConnAck = 0x20, Publish = 0x30, PubAck = 0x40, Subscribe = 0x82, SubAck = 0x90,
            PingReq = 0xC0;
        /// <summary>
        /// The keep-alive is fixed at 15 seconds whatever the options say, while MQTTnet takes it
        /// from the client options.
        /// </summary>
        private const int KeepAliveSeconds = 15;

        private readonly object sendLock = new object();
        private readonly Dictionary<ushort, TaskCompletionSource<byte[]>> pending = new Dictionary<ushort, TaskCompletionSource<byte[]>>();
        private TcpClient tcpClient;
        private Stream stream;
        private Timer keepAlive;
        private ushort lastPacketId;

        public event EventHandler<MqttApplicationMessageReceivedEventArgs> ApplicationMessageReceived;

        public async Task ConnectAsync(IMqttClientOptions options)
        {
            var tcpOptions = (MqttClientTcpOptions)options;
            // A TLS request is refused here, where MQTTnet would open the connection over TLS.
            if (tcpOptions.TlsOptions != null && tcpOptions.TlsOptions.UseTls)
                throw new NotSupportedException("This MQTT client speaks plain TCP only.");
            tcpClient = new TcpClient();
            await tcpClient.ConnectAsync(tcpOptions.Server, tcpOptions.Port);
            stream = tcpClient.GetStream();

            bool withUser = !string.IsNullOrEmpty(options.UserName), withPassword = withUser && options.Password != null;
            var body = new MemoryStream();
            WriteString(body, "MQTT");
            body.WriteByte((byte)options.ProtocolVersion);
            body.WriteByte((byte)((withUser ? 0x80 : 0) | (withPassword ? 0x40 : 0) | (options.CleanSession ? 0x02 : 0)));
            body.WriteByte(0);
            body.WriteByte(KeepAliveSeconds);
            WriteString(body, options.ClientId ?? "");
            if (withUser) WriteString(body, options.UserName);
            if (withPassword) WriteString(body, options.Password);
            Send(Connect, body.ToArray());

            var (header, answer) = await Task.Run(() => Receive());
            if (header != ConnAck || answer.Length < 2 || answer[1] != 0)
            {
                tcpClient.Close();
                throw new IOException(header == ConnAck && answer.Length >= 2
                    ? $"The MQTT broker refused the connection (return code {answer[1]})."
                    : "The MQTT broker did not answer CONNECT.");
            }
            keepAlive = new Timer(_ => Send(PingReq, new byte[0]), null, KeepAliveSeconds * 500, KeepAliveSeconds * 500);
            new Thread(ReceiveLoop) { IsBackground = true, Name = "MQTT receive" }.Start();
        }

        public async Task SubscribeAsync(IEnumerable<TopicFilter> topicFilters)
        {
            var answer = new TaskCompletionSource<byte[]>(TaskCreationOptions.RunContinuationsAsynchronously);
            ushort packetId;
            lock (pending)
            {
                packetId = lastPacketId = (ushort)(lastPacketId % ushort.MaxValue + 1);
                pending[packetId] = answer;
            }
            var body = new MemoryStream();
            body.WriteByte((byte)(packetId >> 8));
            body.WriteByte((byte)packetId);
            foreach (var filter in topicFilters)
            {
                WriteString(body, filter.Topic);
                body.WriteByte((byte)filter.QualityOfServiceLevel);
            }
            Send(Subscribe, body.ToArray());

            byte[] returnCodes = await answer.Task;
            if (returnCodes.Any(code => code == 0x80))
                throw new IOException("The MQTT broker refused the subscription.");
        }

        private void ReceiveLoop()
        {
            Exception failure = null;
            try
            {
                while (true)
                {
                    var (header, body) = Receive();
                    if ((header & 0xF0) == Publish)
                    {
                        int qos = (header >> 1) & 3;
                        int offset = 2 + (body[0] << 8 | body[1]) + (qos > 0 ? 2 : 0);
                        var payload = new byte[body.Length - offset];
                        Array.Copy(body, offset, payload, 0, payload.Length);
                        ApplicationMessageReceived?.Invoke(this, new MqttApplicationMessageReceivedEventArgs(new MqttApplicationMessage(payload)));
                        // Only QoS 1 is acknowledged here; a QoS 2 message gets no PUBREC, which
                        // MQTTnet would send.
                        if (qos == 1) Send(PubAck, new[] { body[offset - 2], body[offset - 1] });
                    }
                    else if (header == SubAck)
                    {
                        TaskCompletionSource<byte[]> answer;
                        lock (pending)
                        {
                            ushort packetId = (ushort)(body[0] << 8 | body[1]);
                            if (pending.TryGetValue(packetId, out answer)) pending.Remove(packetId);
                        }
                        answer?.TrySetResult(body.Skip(2).ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                failure = ex;
            }
            keepAlive.Dispose();
            tcpClient.Close();
            lock (pending)
            {
                foreach (var answer in pending.Values) answer.TrySetException(failure);
                pending.Clear();
            }
        }

        /// <summary>Reads one packet: the first byte of its fixed header and the rest after the remaining length.</summary>
        private (byte header, byte[] body) Receive()
        {
            byte header = ReadByte();
            int length = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte digit = ReadByte();
                length |= (digit & 0x7F) << shift;
                if ((digit & 0x80) == 0) break;
            }
            var body = new byte[length];
            for (int read = 0; read < length;)
            {
                int count = stream.Read(body, read, length - read);
                if (count <= 0) throw new EndOfStreamException("The MQTT broker closed the connection.");
                read += count;
            }
            return (header, body);
        }

        private byte ReadByte()
        {
            int value = stream.ReadByte();
            if (value < 0) throw new EndOfStreamException("The MQTT broker closed the connection.");
            return (byte)value;
        }

        private void Send(byte header, byte[] body)
        {
            var packet = new MemoryStream();
            packet.WriteByte(header);
            int length = body.Length;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                packet.WriteByte(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            packet.Write(body, 0, body.Length);
            try
            {
                lock (sendLock) stream.Write(packet.GetBuffer(), 0, (int)packet.Length);
            }
            catch (Exception) when (header == PingReq || header == PubAck)
            {
                // The connection is gone; the receive loop ends on it.
            }
        }

        private static void WriteString(Stream target, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            target.WriteByte((byte)(bytes.Length >> 8));
            target.WriteByte((byte)bytes.Length);
            target.Write(bytes, 0, bytes.Length);
        }
    }
}
