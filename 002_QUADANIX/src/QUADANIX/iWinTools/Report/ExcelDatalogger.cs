using System.Drawing;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace QUADANIX.iWinTools
{
    /// <summary>
    /// Writes a report workbook to SetPath + ReportName + ".xls": the title over the columns A to SetColRange, the
    /// header row under it, then SetRowRange rows of the data array. The workbook is the one EPPlus writes (Excel
    /// 2007 and later, what "xlExcel12" and "xlOpenXMLWorkbook" name), whatever ExcelVer names.
    /// </summary>
    public class ExcelDatalogger
    {
        #region Properties
        /// <summary>The report folder; it ends in the path separator, as the name is appended to it.</summary>
        public string SetPath { get; set; } = "";
        public string ReportName { get; set; } = "Report";
        public string ExcelVer { get; set; } = "xlExcel12";
        /// <summary>The letter of the last column, e.g. "H" for eight columns.</summary>
        public string SetColRange { get; set; } = "A";
        /// <summary>How many rows of the data array are written.</summary>
        public uint SetRowRange { get; set; }
        public string Title { get; set; } = "";
        #endregion

        #region Export
        public void DataExport(string[] header, object[,] data)
        {
            using (ExcelPackage package = new ExcelPackage())
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add(ReportName);
                sheet.Cells["A1"].Value = Title;
                using (ExcelRange r = sheet.Cells["A1:" + SetColRange + "1"])
                {
                    r.Merge = true;
                    r.Style.Font.Bold = true;
                    r.Style.Font.Name = "Cambria";
                    r.Style.Font.Size = 18;
                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                }
                for (int c = 0; c < header.Length; c++)
                    sheet.Cells[2, c + 1].Value = header[c];
                using (ExcelRange r = sheet.Cells["A2:" + SetColRange + "2"])
                {
                    r.Style.Font.Bold = true;
                    r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                    r.Style.Fill.BackgroundColor.SetColor(Color.LightBlue);
                }
                // Row i of the array goes to sheet row i + 3, under the title and the header.
                for (int i = 0; i < SetRowRange; i++)
                    for (int j = 0; j < data.GetLength(1); j++)
                        sheet.Cells[i + 3, j + 1].Value = data[i, j];
                sheet.Cells["A2:" + SetColRange + (SetRowRange + 2)].AutoFitColumns();
                package.SaveAs(new FileInfo(SetPath + ReportName + ".xls"));
            }
        }
        #endregion
    }
}
