/*
 * Returns the eleven fixed file-format names that the ExcelVersion property offers through its
 * Editor attribute. The list is built anew on each call, and that property reads as xlExcel9795
 * until a value is set.
 */
using System.Collections.Generic;
using ATPropertyEditor;

namespace WebDataRepoter
{
    public class DataReporterListboxEditor2 : PopupListBoxEditor
    {
        public override string[] GetItemsArray(System.ComponentModel.ITypeDescriptorContext context)
        {
            List<string> _tmpList = new List<string>();
            _tmpList.Add("xlExcel8");
            _tmpList.Add("xlExcel9795");
            _tmpList.Add("xlDBF3");
            _tmpList.Add("xlExcel12");
            _tmpList.Add("xlExcel2");
            _tmpList.Add("xlExcel2FarEast");
            _tmpList.Add("xlExcel3");
            _tmpList.Add("xlExcel4");
            _tmpList.Add("xlExcel5");
            _tmpList.Add("xlExcel9");
            _tmpList.Add("xlWorkbookNormal");
            return _tmpList.ToArray();
        }
    }
}
