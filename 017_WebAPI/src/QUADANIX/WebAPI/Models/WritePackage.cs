/*
 * Write request naming a tag as "Task.Tag" and the string value to send.
 */
namespace QUADANIX.WebAPI.Models
{
    public class WritePackage
    {
        public string Name { get; set; }

        public string ValueToWrite { get; set; }
    }
}
