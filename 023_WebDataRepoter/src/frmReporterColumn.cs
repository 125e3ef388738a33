using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace WebDataRepoter
{
    /// <summary>
    /// The column/colour dialog of DataReporterFormEditor: iWinTools' Data_Reporter_Settings offering the given
    /// colours, starting from the given aliases (each White until another colour is picked). OK gives the new
    /// ColumnSettings in myReportColumn.
    /// </summary>
    public class frmReporterColumn : QUADANIX.iWinTools.Data_Reporter_Settings
    {
        public frmReporterColumn(KnownColor[] colors, List<string> aliases)
            : base(colors)
        {
            SerializeString = string.Join("|", aliases.Where(a => a != "").Select(a => a + "," + KnownColor.White));
        }

        public string myReportColumn
        {
            get { return SerializeString; }
        }
    }
}
