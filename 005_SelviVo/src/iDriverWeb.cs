/*
 * Adapts a web-service client to the IDriverWeb interface used by the iWebTools controls. Reads go
 * through GetTag and writes through WriteTagValue.
 */
using QUADANIX.iWebTools;
using SelviVo.ATWebPortServiceReference;

namespace SelviVo
{
    public class iDriverWeb : IDriverWeb
    {
        /// <summary>
        /// Static, so every iDriverWeb instance and every page share one client.
        /// </summary>
        public static InterfaceWebPortClient Driver = new InterfaceWebPortClient();

        public string GetTagValue(string TagName)
        {
            // Any exception yields an empty string, so the caller cannot tell a failed call from
            // an empty value.
            try { return Driver.GetTag(TagName).Value; }
            catch { return string.Empty; }
        }

        public string GetTagStatus(string TagName)
        {
            try { return Driver.GetTag(TagName).Status; }
            catch { return string.Empty; }
        }

        public void WriteTag(string TagName, string Value)
        {
            // Has no catch, so a failed write reaches the caller.
            Driver.WriteTagValue(TagName, Value);
        }
    }
}
