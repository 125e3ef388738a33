/*
 * Carries a tag name and the value to write, as text.
 */
namespace WebAPI.Models
{
    public class WritePackage
    {
        public string Name { get; set; }
        public string ValueToWrite { get; set; }
    }
}
