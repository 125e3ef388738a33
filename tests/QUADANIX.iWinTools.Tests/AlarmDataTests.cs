/*
 * Tests iAlarmData through a driver on a new tag file. Start writes the Plant tags, sets the alarm
 * up and returns the driver. The tests then read the record that the alarm writes into Plant.Data
 * and check its last line, its values or Plant.Content. A level in quotes is a constant, while a
 * bare name refers to a tag.
 */
using QUADANIX.iWinTools.Alarm;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    public class AlarmDataTests
    {
        // A driver on a new tag file and an iAlarmData set as the designer sets it; the driver starts it.
        static iDriver Start(string value, string low, string high)
        {
            // Content and Data start empty, so whatever they hold later was written by the alarm.
            string tagFile = WriteTagFile(NewFolder(), "Plant", "Temp=" + value, "High=" + high, "Content=", "Data=");
            var driver = NewDriver(tagFile);
            // The alarm is not kept: it works through the driver's tags. Its low level and content
            // are quoted constants, while its high level, content tag and record tag are tags.
            new iAlarmData
            {
                Driver = driver,
                Tracking = "Plant.Temp",
                LowLevel = "\"" + low + "\"",
                HighLevel = "Plant.High",
                AlarmContent = "Plant.Content",
                Content = "\"Tank 1 temperature\"",
                AlarmData = "Plant.Data",
                Alias = "Tank1",
            };
            return driver;
        }

        /// <summary>
        /// The record's lines are separated by "\n ", and its last line is the status.
        /// </summary>
        static string Record(iDriver driver) => driver.GetTagByName("Plant.Data").Value;

        [Fact]
        public void WritesContentAndRecordOnEveryStatusChange()
        {
            var driver = Start("50", "20", "80");
            Assert.True(WaitUntil(() => Record(driver).EndsWith("\n Status: Normal"), 5000));
            Assert.Contains(" Tag: Tank1\n Value: 50\n High Level: 80\n Low Level: 20\n", Record(driver));
            Assert.Equal("Tank 1 temperature", driver.GetTagByName("Plant.Content").Value);

            driver.GetTagByName("Plant.Temp").ASynWrite("95");
            // Checked without waiting, so the record is expected to be updated by the time
            // ASynWrite returns.
            Assert.EndsWith(" Value: 95\n High Level: 80\n Low Level: 20\n Status: High Alarm", Record(driver));

            // A level tag that changes judges the same value again.
            driver.GetTagByName("Plant.High").ASynWrite("100");
            Assert.EndsWith(" Value: 95\n High Level: 100\n Low Level: 20\n Status: Normal", Record(driver));
        }

        [Theory]
        [InlineData("50", "20", "80", "Normal")]
        [InlineData("20", "20", "80", "Normal")]
        [InlineData("80", "20", "80", "Normal")]
        [InlineData("19.9", "20", "80", "Low Alarm")]
        [InlineData("80.1", "20", "80", "High Alarm")]
        [InlineData("50", "80", "20", "HighSetPoint < LowSetPoint")]
        [InlineData("Bad", "20", "80", "Alarm")]
        [InlineData("50", "20", "", "Alarm")]
        public void StatusFollowsTheLevels(string value, string low, string high, string status)
        {
            // Traced cases: the bounds are inclusive, so 20 and 80 are Normal, while 19.9 is Low
            // Alarm and 80.1 is High Alarm. A low level above the high level gives the comparison
            // message. A value that is not a number, or an empty high level, gives "Alarm".
            var driver = Start(value, low, high);
            Assert.True(WaitUntil(() => Record(driver).EndsWith("\n Status: " + status), 5000), Record(driver));
        }
    }
}
