using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUADANIX.ToolExtensions.TagCollection;

namespace QUADANIX.iWinTools
{
    /// <summary>The tags an alarm reporter offers in its tag list: "Task.Tag|Task.Tag|...".</summary>
    public class Alarm_Reporter_Settings : ListSettingsForm
    {
        public Alarm_Reporter_Settings()
            : base("Alarm Reporter Settings", new[] { "Tag" }, new Control[] { new SmartTagComboBox { Name = "cbxTagName" } })
        {
        }
    }

    /// <summary>The columns of the data log that a historical trend draws: "Column|Column|...".</summary>
    public class Historical_Trend_Settings : ListSettingsForm
    {
        public Historical_Trend_Settings()
            : base("Historical Trend Settings", new[] { "Column" }, new Control[] { new TextBox { Name = "txtColumn" } })
        {
        }
    }

    /// <summary>The columns of a data report with their colours: "Alias,Colour|Alias,Colour|...", the colours
    /// named as KnownColor names.</summary>
    public class Data_Reporter_Settings : ListSettingsForm
    {
        public Data_Reporter_Settings()
            : this((KnownColor[])Enum.GetValues(typeof(KnownColor)))
        {
        }

        protected Data_Reporter_Settings(KnownColor[] colors)
            : base("Data Reporter Settings", new[] { "Alias", "Colour" }, new Control[]
            {
                new TextBox { Name = "txtAlias" },
                new ComboBox { Name = "cbbColour", DropDownStyle = ComboBoxStyle.DropDownList, DataSource = colors.Select(c => c.ToString()).ToList() },
            })
        {
        }
    }

    /// <summary>The tags an alarm logger watches, each with its alias and its high and low levels (a tag name or a
    /// value between quotation marks, as iAlarmData takes them): "Tag,Alias,High,Low|...".</summary>
    public class Alarm_Logger_Settings : ListSettingsForm
    {
        public Alarm_Logger_Settings()
            : base("Alarm Logger Settings", new[] { "Tag", "Alias", "High Level", "Low Level" }, new Control[]
            {
                new SmartTagComboBox { Name = "cbxTagName" }, new TextBox { Name = "txtAlias" },
                new TextBox { Name = "txtHighLevel" }, new TextBox { Name = "txtLowLevel" },
            })
        {
        }
    }
}
