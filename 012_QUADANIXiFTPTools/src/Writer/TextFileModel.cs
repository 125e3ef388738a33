/*
 * Settings a TextFileController needs: file name prefix, poll interval in milliseconds, boundary
 * interval and the rows to write.
 */
using System.Collections.Generic;

namespace QUADANIX.iFTPTools.Writer
{
    public class TextFileModel
    {
        #region Properties

        public string FileName { get; set; }

        public uint TimeRate { get; set; }

        public TimeUnit TimeUnit { get; set; }

        public IEnumerable<ParamModel> Params { get; set; }

        #endregion
    }
}
