/*
 * Read result for one tag: its "Task.Tag" name plus value, status and timestamp.
 */
namespace QUADANIX.WebAPI.Models
{
    public class ReadPackage
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Status { get; set; }

        public string TimeStamp { get; set; }
    }
}
