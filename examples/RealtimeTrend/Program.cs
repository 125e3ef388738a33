// The SCADA runtime's part for the 002 iRealtimeTrend control: a window with a driver on the tag file of the working
// folder and a trend of its two tags, its properties set as the designer sets them (LocalApp's RealTimeTrend window).
using System;
using System.Windows.Forms;
using QUADANIX.iWinTools.Trend;

namespace QUADANIX.Examples
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var form = new Form { Text = "iRealtimeTrend", ClientSize = new System.Drawing.Size(815, 454) };
            var trend = new iRealtimeTrend
            {
                Driver = new iDriver(),
                Collection = "|NewChannelNewDevice.Tag1&Tag1&Blue|NewChannelNewDevice.Tag2&Tag2&Red",
                DateTimeAxisTitle = "Time",
                FormatDateTime = "dd/MM/yyyy \n HH:mm:ss",
                FormatValue = "0.00",
                Location = new System.Drawing.Point(12, 12),
                SampleNumInTrend = 100,
                Size = new System.Drawing.Size(790, 426),
                TimerRate = 100,
                Title = "Realtime Trend",
                UpdateType = UpdateType.Wipe,
                ValueAxisTitle = "Value",
            };
            form.Controls.Add(trend);
            Application.Run(form);
        }
    }
}
