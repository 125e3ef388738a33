/*
 * Lets the designer edit the column-settings string in a modal dialog. EditValue splits the
 * current value on '|', keeps the text before the first comma of each entry as an alias, and hands
 * those aliases and every KnownColor value to frmReporterColumn. It returns that form's
 * myReportColumn when the dialog ends with OK; any other result, or a missing editor service,
 * returns the value unchanged.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.UI;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using ATPropertyEditor;
using System.Collections.Generic;

namespace WebDataRepoter
{

    public class DataReporterFormEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            //Indicates that this editor can display a modal dialog when called.
            return UITypeEditorEditStyle.Modal;
        }


        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            List<string> mylist = new List<string>();
            try
            {
                string[] _mylist = value.ToString().Split('|');
                foreach (string s in _mylist)
                {
                    // Split always yields at least one part, so an entry with no comma becomes its
                    // own alias; 'A,Red|B,Blue' gives [A, B]. A null value throws on ToString, and
                    // the empty catch leaves the list empty.
                    mylist.Add(s.Split(',')[0]);
                }
            }
            catch { }
            KnownColor[] mycol;
            Array arr = Enum.GetValues(typeof(KnownColor));
            mycol = new KnownColor[arr.Length];
            Array.Copy(arr, mycol, arr.Length);
            frmReporterColumn _tmpFrmReporterColumn = new frmReporterColumn(mycol, mylist);
            //Get a Reference for the Windows Services for controling the UI
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
            if (edSvc != null)
            {
                if (edSvc.ShowDialog(_tmpFrmReporterColumn) == DialogResult.OK)
                {
                    return _tmpFrmReporterColumn.myReportColumn;
                }
            }
            //If the user cancels, return the value passed into this method
            return value;
        }
    }
}
