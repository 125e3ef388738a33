/*
 * Pairs one output row's name and unit with the driver tag supplying its value.
 */
namespace QUADANIX.iFTPTools.Writer
{
    public class ParamModel
    {
        #region Properties
        public string Name { get; set; }
        public ITag Tag { get; set; }
        public string Unit { get; set; }
        #endregion
    }
}
