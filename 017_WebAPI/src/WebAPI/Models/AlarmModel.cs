/*
 * Plain data shape for one alarm record: the tag's name and alias, its value, high and low limits,
 * and status and acknowledgement as text.
 */
namespace WebAPI.Models
{
    public class AlarmModel
    {
        public string DateTime { get; set; }
        public string TagName { get; set; }
        public string TagAlias { get; set; }
        public double Value { get; set; }
        public double HighLevel { get; set; }
        public double LowLevel { get; set; }
        public string Status { get; set; }
        public string Acknowledged { get; set; }
    }
}
