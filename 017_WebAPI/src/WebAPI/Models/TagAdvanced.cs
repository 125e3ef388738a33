/*
 * Pairs a driver tag with its access-right and type strings.
 */
using QUADANIX;

namespace WebAPI.Models
{
    public class TagAdvanced
    {
        public ITag Itag { get; set; }
        public string AccessWrite { get; set; }
        public string DataType { get; set; }
    }
}
