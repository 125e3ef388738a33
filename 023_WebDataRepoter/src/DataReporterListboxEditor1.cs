/*
 * Returns the four fixed chart-type choices, in this order, that the ExcelChartType property
 * offers through its Editor attribute; that property's own default is None.
 */
using System.Collections.Generic;
using ATPropertyEditor;

namespace WebDataRepoter
{
    public class DataReporterListboxEditor1 : PopupListBoxEditor
    {
        public override string[] GetItemsArray(System.ComponentModel.ITypeDescriptorContext context)
        {
            List<string> _tmpList = new List<string>();
            _tmpList.Add("Bar");
            _tmpList.Add("Line");
            _tmpList.Add("Scatter");
            _tmpList.Add("None");
            return _tmpList.ToArray();
        }
    }
}
