using QUADANIX.WebAPI.Repository;
using System.ComponentModel;
using System.Linq;

namespace QUADANIX.WebAPI
{
    public class iWebAPI : Component
    {
        private iDriver driver;

        [Category("QUADANIX Settings")]
        [Description("Select driver object.")]
        public iDriver Driver
        {
            get => driver;
            set
            {
                if (driver != null)
                    driver.ConstructionCompleted -= Driver_ConstructionCompleted;

                driver = value;
                if (driver != null)
                    driver.ConstructionCompleted += Driver_ConstructionCompleted;
            }
        }

        [Category("QUADANIX Settings")]
        public string Host { get; set; } = "localhost";

        [Category("QUADANIX Settings")]
        public uint Port { get; set; } = 80;

        private IContainer components = null;

        public iWebAPI()
        {
            InitializeComponent();
        }

        public iWebAPI(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        private void Driver_ConstructionCompleted()
        {
            if (driver == null)
                return;

            // An invalid host or port 0 leaves the server unstarted, and no error is raised.
            if (!ValidateIPv4(Host) || Port == 0)
                return;

            DataRepository.Instance.SetDriver(driver);
            var baseAddress = $"http://{Host}:{Port}/";
            Microsoft.Owin.Hosting.WebApp.Start<Startup>(url: baseAddress);
        }

        private bool ValidateIPv4(string ipString)
        {
            if (ipString == "localhost")
                return true;

            if (string.IsNullOrWhiteSpace(ipString))
                return false;

            string[] splitValues = ipString.Split('.');
            if (splitValues.Length != 4)
                return false;

            return splitValues.All(r => byte.TryParse(r, out byte tempForParsing));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
