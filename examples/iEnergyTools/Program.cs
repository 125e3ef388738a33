// The SCADA designer's and runtime's part for the 011 library: a form that holds a driver on the tag file of the
// working folder and the components with their properties set as the designer sets them (periods of one minute),
// the two reports, and a property grid to edit the energy calculator. Arguments: MySQL server, user, password.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using QUADANIX.iEnergyTools.Core;
using QUADANIX.iEnergyTools.Core.Database;
using QUADANIX.iEnergyTools.Energy.Calculator;
using QUADANIX.iEnergyTools.Energy.Logger;
using QUADANIX.iEnergyTools.Parameter.Logger;
using QUADANIX.iEnergyTools.Parameter.Reporter;
using QUADANIX.iEnergyTools.Power;
using QUADANIX.iEnergyTools.Power.Price.ThreeRate.Logger;
using QUADANIX.iEnergyTools.Power.Reporter;
using QUADANIX.iEnergyTools.Price.ThreeRate.Calculator;

namespace QUADANIX.Examples
{
    /// <summary>
    /// A window whose constructor builds the energy components on one shared iDriver and shows two
    /// reports and a property grid in tabs.
    /// </summary>
    class HostForm : Form
    {
        /// <summary>
        /// Holds the components constructed with it, so that Dispose below frees them together with
        /// the form.
        /// </summary>
        readonly Container components = new Container();

        public HostForm(string server, string user, string password)
        {
            // Each call returns a new DatabaseSettings object, so no two components share one;
            // only the table name differs (power_log or parameter_log).
            DatabaseSettings Database(string table) =>
                new DatabaseSettings { ServerName = server, UserID = user, Password = password, DatabaseName = "quadanix_energy", TableName = table };
            // Each call gives a component its own PowerSettings: SamplingTime 1000, Capacity 100,
            // kW and kWh, and one-minute periods.
            PowerSettings Power() => new PowerSettings { SamplingTime = 1000, Capacity = 100, PowerUnit = PowerUnit.kW, EnergyUnit = EnergyUnit.kWh, TimeUnit = TimeUnit.Minute };

            var driver = new iDriver();
            // Kept in a variable because the property grid tab edits this same object.
            var calculator = new iEnergyCalculatorbyPower(components)
            {
                Driver = driver, PowerTagName = "Plant.Pump", CurrentEnergyTagName = "Plant.PumpEnergy",
                LastEnergyTagNameCollection = "|Plant.PumpEnergy1|Plant.PumpEnergy2", PowerSettings = Power()
            };
            // Unlike the others, this one is not given the container and no reference to it is
            // kept, so components.Dispose does not reach it.
            new iEnergyCalculatorforPM
            {
                Driver = driver, CurrentEnergyTagName = "Plant.Meter", CaculatorEnergyTagName = "Plant.MeterEnergy",
                LastEnergyTagNameCollection = "|Plant.MeterEnergy1", SampleTime = 1000, TimeUnit = TimeUnit.Minute
            };
            // The three rates are written as quoted strings, in the same form the price loggers
            // below use.
            new iThreeRatePriceCalculator(components)
            {
                Driver = driver, PowerTagName = "Plant.Pump", CurrentPriceTagName = "Plant.PumpPrice", LastPriceTagNameCollection = "|Plant.PumpPrice1",
                OffPeakHourRate = "\"1000\"", StandardHourRate = "\"1800\"", PeakHourRate = "\"3200\"", PowerSettings = Power()
            };
            // Each of the two tags gets an energy logger and a price logger. Their group names,
            // Pumps and Fans, are the ones the power reporter lists in GroupNames, so both devices
            // appear in that report.
            foreach (var (tag, device, group) in new[] { ("Plant.Pump", "Pump 1", "Pumps"), ("Plant.Fan", "Fan 1", "Fans") })
            {
                new iEnergyLogger(components)
                {
                    Driver = driver, PowerTagName = tag, DeviceName = device, GroupName = group, Direction = Direction.Positive,
                    PowerSettings = Power(), DatabaseLog = Database("power_log")
                };
                new iThreeRatePriceLogger(components)
                {
                    Driver = driver, PowerTagName = tag, DeviceName = device, GroupName = group, Direction = Direction.Positive,
                    OffPeakHourRate = "\"1000\"", StandardHourRate = "\"1800\"", PeakHourRate = "\"3200\"",
                    PowerSettings = Power(), DatabaseLog = Database("power_log")
                };
            }
            // The parameter name Temperature matches ParameterNames of the parameter reporter,
            // which reads the same parameter_log table.
            new iParameterLogger(components)
            {
                Driver = driver, ParameterTagName = "Plant.Temperature", ParameterName = "Temperature",
                ParameterSettings = new Settings { SamplingTime = 1000, TimeUnit = TimeUnit.Minute, LowThreshold = 0, HighThreshold = 1000 },
                DatabaseLog = Database("parameter_log")
            };

            // The templates are looked up in Reports under the program's own folder, not under the
            // working folder.
            string reports = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");
            // The range runs from midnight today to the last minute of today. For example, Today
            // 00:00 plus one day minus one minute gives 23:59 of the same day.
            var powerReporter = new iPowerReporter
            {
                Dock = DockStyle.Fill, GroupNames = new[] { "Pumps", "Fans" }, TimeUnit = TimeUnit.Minute,
                DatabaseLog = Database("power_log"), TemplateFilePath = Path.Combine(reports, "iEnergyTool_EnergyTemplate.xlsm"),
                FromDateTime = DateTime.Today, ToDateTime = DateTime.Today.AddDays(1).AddMinutes(-1)
            };
            var parameterReporter = new iParameterReporter
            {
                Dock = DockStyle.Fill, ParameterNames = new[] { "Temperature" }, TimeUnit = TimeUnit.Minute,
                DatabaseLog = Database("parameter_log"), TemplateFilePath = Path.Combine(reports, "iEnergyTool_ParameterTemplate.xlsm"),
                FromDateTime = DateTime.Today, ToDateTime = DateTime.Today.AddDays(1).AddMinutes(-1)
            };
            // Each tab adds its control through a collection initializer, which calls Add on the
            // page's existing Controls collection.
            var tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(new TabPage("Power report") { Controls = { powerReporter } });
            tabs.TabPages.Add(new TabPage("Parameter report") { Controls = { parameterReporter } });
            // The grid sets properties on the running calculator object itself, so an edit reaches
            // the live component.
            tabs.TabPages.Add(new TabPage("Energy calculator") { Controls = { new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = calculator } } });
            Controls.Add(tabs);
            Text = "QUADANIX iEnergyTools";
            ClientSize = new System.Drawing.Size(840, 700);
        }

        /// <summary>
        /// The container's components are disposed before the form's own resources are released by
        /// the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) components.Dispose();
            base.Dispose(disposing);
        }
    }

    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the thread that runs the message
        /// loop.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // A failing handler is reported and the window stays. Under Mono the reports' Export ends so: after writing
            // the workbook, Process.Start cannot open it (Mono opens no document with a program).
            Application.ThreadException += (sender, e) => Console.WriteLine(e.Exception.Message);
            Application.Run(new HostForm(args.Length > 0 ? args[0] : "127.0.0.1", args.Length > 1 ? args[1] : "root", args.Length > 2 ? args[2] : ""));
        }
    }
}
