/*
 * A component that, once its driver signals construction is complete, opens an MQTT connection and
 * subscribes to Topic. It hands every received payload, decoded as UTF-8, to DataLogMQTTCommon
 * together with the current Collection mapping and DatabaseLog settings. Collection is edited at
 * design time through DataLoggerSettingsEditor, which opens frmDataLoggerSettings. DatabaseLog is
 * serialized by content so its individual settings persist with the designer. The handler reads
 * Collection and DatabaseLog on each message, so later changes to them apply to the messages that
 * follow.
 */
using System.Threading.Tasks;
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MQTTnet;
using MQTTnet.Core;
using MQTTnet.Core.Client;
using MQTTnet.Core.Packets;
using MQTTnet.Core.Protocol;
using MQTTnet.Core.Serializer;
using Newtonsoft.Json;
using QUADANIX;
using QUADANIX.ToolExtensions.PropertyEditor;
using iDataLogMQTT.Database;
using System.ComponentModel.Design.Serialization;

namespace iDataLogMQTT
{
    [System.Drawing.ToolboxBitmap(typeof(DataGridView))]
    public class iDataLogMQTT : Component
    {

        private IMqttClient _mqttClient;

        private iDriver driver;
        [Category("QUADANIX Settings"), Description("Select driver object.")]
        public iDriver Driver
        {
            get { return driver; }
            // Unhooks the previous driver first so only the current driver's ConstructionCompleted
            // starts a connection; assigning null clears the link.
            set
            {
                if (driver != null)
                    driver.ConstructionCompleted -= Driver_ConstructionCompleted;
                driver = value;
                if (driver != null)
                    driver.ConstructionCompleted += Driver_ConstructionCompleted;
            }
        }

        [Category("QUADANIX Settings"), Editor(typeof(DataLoggerSettingsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Choose tags for data logging.")]
        public string Collection { get; set; } = "";

        [Category("MQTT Settings"), Description("The MQTT broker host address.")]
        public string Host { get; set; }

        [Category("MQTT Settings"), Description("The MQTT broker port.")]
        public int Port { get; set; } = 1883;

        [Category("MQTT Settings"), Description("The username for MQTT authentication.")]
        public string Username { get; set; }

        [Category("MQTT Settings"), Description("The password for MQTT authentication.")]
        public string Password { get; set; }

        [Category("MQTT Settings"), Description("The MQTT topic to subscribe to.")]
        public string Topic { get; set; }

        /// <summary>
        /// Content serialization writes each DatabaseParametter property into the designer code
        /// instead of a single object reference.
        /// </summary>
        [Category("QUADANIX Settings"), Description("Settings of database."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DatabaseParametter DatabaseLog { get; set; } = new DatabaseParametter
        {
            ServerName = "localhost",
            UserID = "root",
            Password = "<db-password>",
            DatabaseName = "QUADANIX",
            TableName = "datalog",
            Port = 3306
        };

        private DataLogMQTTCommon dataLogMQTTCommon = new DataLogMQTTCommon();

        private System.ComponentModel.IContainer components = null;

        public iDataLogMQTT()
        {
            InitializeComponent();
        }

        private async void Driver_ConstructionCompleted()
        {
            // Khởi tạo client MQTT
            var MQTTFactory = new MqttClientFactory();
            // Replaces _mqttClient with a new client each time the event fires, then connects and
            // subscribes through StartAsync.
            _mqttClient = MQTTFactory.CreateMqttClient();
            // The returned task is awaited, so a failed connect or subscribe is reported here.
            try
            {
                await StartAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MQTT", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public async Task StartAsync()
        {
            // SubscribeAsync needs an established connection, so ConnectAsync is awaited first; a
            // failure in either step propagates to the caller.
            await ConnectAsync();
            await SubscribeAsync();
        }

        private async Task ConnectAsync()
        {
            // The random client id is 32 hex digits ("N" format, no hyphens). With a clean session
            // the broker keeps no subscriptions between connects, so SubscribeAsync has to run
            // after every connect.
            var options = new MqttClientTcpOptions
            {
                Server = Host,
                Port = Port,
                ClientId = Guid.NewGuid().ToString("N"),
                UserName = Username,
                Password = Password,
                ProtocolVersion = MqttProtocolVersion.V311,
                TlsOptions = new MqttClientTlsOptions { UseTls = false },
                CleanSession = true
            };

            await _mqttClient.ConnectAsync(options);

            // The handler runs once per received message; ProcessMqttMessage catches its own
            // errors and shows them in a message box.
            _mqttClient.ApplicationMessageReceived += (sender, e) =>
            {
                var message = System.Text.Encoding.UTF8.GetString(e.ApplicationMessage.Payload);
                dataLogMQTTCommon.ProcessMqttMessage(message, Collection, DatabaseLog);
            };
        }

        private async Task SubscribeAsync()
        {
            // At-least-once delivery can repeat a message. LogSensorDataToMySQL skips a row whose
            // DateTime already exists, so a repeat with the same addTime is not inserted twice.
            var topicFilters = new[]
            {
            new TopicFilter(Topic, MqttQualityOfServiceLevel.AtLeastOnce)
        };
            await _mqttClient.SubscribeAsync(topicFilters);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Connects the property grid to frmDataLoggerSettings: the form is built with the current
    /// Collection text, and its result is read back after editing.
    /// </summary>
    class DataLoggerSettingsEditor : PropertyEditorBase
    {
        private frmDataLoggerSettings control;

        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            control = new frmDataLoggerSettings
            {
                DataSerialization = (string)CurrentValue
            };
            return control;
        }

        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            // Keeps the old value when no form was created or the user cancelled; otherwise
            // returns the rebuilt mapping string.
            return control == null ? OldValue : control.IsCanceled ? OldValue : control.DataSerialization;
        }
    }
}
