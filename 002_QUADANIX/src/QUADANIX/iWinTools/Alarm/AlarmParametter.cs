namespace QUADANIX.iWinTools.Alarm
{
    /// <summary>
    /// What an AlarmTag watches. Each text is a tag name ("Task.Tag") or a value written between two quotation
    /// marks, as the iAlarmData properties take them.
    /// </summary>
    public class AlarmParametter
    {
        public string Tracking { get; set; }
        public string LowLevel { get; set; }
        public string HighLevel { get; set; }
    }
}
