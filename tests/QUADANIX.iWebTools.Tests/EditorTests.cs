/*
 * Drives the designer's property editors through their dialogs with no designer present.
 * EditorHost stands in for the designer: it creates an editor from its type and calls EditValue,
 * offering itself as the editor service. Each dialog test passes two things to WithDialog: the
 * edit, and a script that acts on the dialog the edit opens. Select, Click and Type find the
 * dialog's controls by name and act on them, and the test then checks the string that Edit
 * returns. Drop-down editors show nothing; instead a DropDown callback inspects and changes the
 * ListBox they hand over.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QUADANIX.iWinTools;
using QUADANIX.ToolExtensions.TagCollection;
using Xunit;
using static QUADANIX.Tests.TestSupport;

namespace QUADANIX.Tests
{
    /// <summary>The designer's part in editing a property: it shows the editor's dialog or drop-down list.</summary>
    internal class EditorHost : IServiceProvider, IWindowsFormsEditorService
    {
        /// <summary>
        /// Receives the control that an editor passes to DropDownControl. A test sets it to read
        /// and change that control in place. When it is null, the drop-down does nothing and the
        /// editor keeps its own result.
        /// </summary>
        public Action<Control> DropDown;

        /// <summary>
        /// Only the editor service is offered, and it is this host. A request for any other service
        /// gets null.
        /// </summary>
        public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;

        /// <summary>
        /// Shows the dialog modally, so the call returns only once a script has closed it with OK
        /// or Cancel.
        /// </summary>
        public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog();

        public void DropDownControl(Control control) => DropDown?.Invoke(control);

        /// <summary>
        /// Nothing to close, because DropDownControl never opens a window; the editor goes on as
        /// soon as the callback returns.
        /// </summary>
        public void CloseDropDown()
        {
        }

        /// <summary>
        /// Creates the editor through its parameterless constructor and edits with a null context.
        /// Passing this host as the provider lets the editor reach ShowDialog and DropDownControl.
        /// The result is whatever EditValue returns.
        /// </summary>
        public object Edit(Type editor, object value) => ((UITypeEditor)Activator.CreateInstance(editor)).EditValue(null, this, value);
    }

    /// <summary>The designer editors of the report controls (016) and of iDataReporter (023), with their dialogs.</summary>
    public class EditorTests
    {
        /// <summary>
        /// Rows are counted from zero, in the order the list view currently shows them.
        /// </summary>
        private static void Select(ListSettingsForm dialog, int row) => Find<ListView>(dialog, "lstvSettings").Items[row].Selected = true;

        private static void Click(ListSettingsForm dialog, string button) => Find<Button>(dialog, button).PerformClick();

        private static void Type(ListSettingsForm dialog, string input, string text)
        {
            Control control = Find<Control>(dialog, input);
            // Tag pickers take their text through TagName; every other input takes it through
            // Text.
            if (control is SmartTagComboBox tag) tag.TagName = text;
            else control.Text = text;
        }

        [Theory]
        [InlineData(typeof(QUADANIX.iWebTools.AlarmReporterFormEditor), "cbxTagName")]
        [InlineData(typeof(QUADANIX.iWebTools.HistoricalTrendFormEditor), "txtColumn")]
        public void TagListEditors_EditTheList(Type editor, string input)
        {
            object result = null;

            // Starting from "T.A|T.B|T.C", removing row 0 leaves T.B and T.C. Selecting row 1
            // (T.C) and moving it up gives T.C, T.B. Add/Update with the new tag then appends T.D,
            // so OK returns "T.C|T.B|T.D".
            WithDialog<ListSettingsForm>(() => result = new EditorHost().Edit(editor, "T.A|T.B|T.C"), dialog =>
            {
                Select(dialog, 0);
                Click(dialog, "btnRemove");
                Select(dialog, 1);
                Click(dialog, "btnUp");
                Type(dialog, input, "T.D");
                Click(dialog, "btnAddUpdate");
                Click(dialog, "btnOK");
            });

            Assert.Equal("T.C|T.B|T.D", result);
        }

        [Fact]
        public void TagListEditor_CancelKeepsTheValue()
        {
            object result = null;

            // Cancel must return the value passed in, even after a row was removed in the dialog.
            WithDialog<ListSettingsForm>(() => result = new EditorHost().Edit(typeof(QUADANIX.iWebTools.AlarmReporterFormEditor), "T.A|T.B"), dialog =>
            {
                Select(dialog, 0);
                Click(dialog, "btnRemove");
                Click(dialog, "btnCancel");
            });

            Assert.Equal("T.A|T.B", result);
        }

        /// <summary>iWinTools' dialog keeps the colours it is given; 023's editor hands its dialog the aliases only.</summary>
        [Theory]
        [InlineData(typeof(QUADANIX.iWebTools.DataReporterFormEditor), "T1,Red|T2,Blue|T3,Yellow")]
        [InlineData(typeof(WebDataRepoter.DataReporterFormEditor), "T1,White|T2,Blue|T3,Yellow")]
        public void ColumnEditors_EditAliasesAndColours(Type editor, string expected)
        {
            object result = null;

            // Selecting row 1 loads T2. Giving it Blue under the same alias updates it in place,
            // and T3 with Yellow, a new alias, is appended. Only T1's colour differs between the
            // two editors.
            WithDialog<Data_Reporter_Settings>(() => result = new EditorHost().Edit(editor, "T1,Red|T2,Green"), dialog =>
            {
                Select(dialog, 1);
                Type(dialog, "cbbColour", "Blue");
                Click(dialog, "btnAddUpdate");
                Type(dialog, "txtAlias", "T3");
                Type(dialog, "cbbColour", "Yellow");
                Click(dialog, "btnAddUpdate");
                Click(dialog, "btnOK");
            });

            Assert.Equal(expected, result);
        }

        /// <summary>Entries of another field count are dropped; Add/Update updates the entry of the same key, appends a
        /// new one, and refuses an empty field or one holding a separator.</summary>
        [Fact]
        public void SettingsDialog_AddsOrUpdatesByKeyAndRefusesSeparators()
        {
            // "T.X,broken" has two fields where the others have four, so the dialog opens with
            // rows T.A and T.B.
            var settings = new Alarm_Logger_Settings { SerializeString = "T.A,Level,\"80\",\"20\"|T.X,broken|T.B,Motor,T.High,\"0\"" };

            WithDialog<Alarm_Logger_Settings>(() => settings.ShowDialog(), dialog =>
            {
                Select(dialog, 0);
                Type(dialog, "txtAlias", "Tank level");
                Click(dialog, "btnAddUpdate");
                // Both "a,b" and "a|b" are refused, and so is Pump with an empty low level. Low
                // level 1 is then appended as T.C, keeping the "80" high level still in the box
                // from T.A. Moving row 1 (T.B) down puts T.C before it.
                Type(dialog, "cbxTagName", "T.C");
                Type(dialog, "txtAlias", "a,b");
                Click(dialog, "btnAddUpdate");
                Type(dialog, "txtAlias", "a|b");
                Click(dialog, "btnAddUpdate");
                Type(dialog, "txtAlias", "Pump");
                Type(dialog, "txtLowLevel", "");
                Click(dialog, "btnAddUpdate");
                Type(dialog, "txtLowLevel", "1");
                Click(dialog, "btnAddUpdate");
                Select(dialog, 1);
                Click(dialog, "btnDown");
                Click(dialog, "btnOK");
            });

            Assert.False(settings.IsCanceled);
            Assert.Equal("T.A,Tank level,\"80\",\"20\"|T.C,Pump,\"80\",1|T.B,Motor,T.High,\"0\"", settings.SerializeString);
        }

        [Theory]
        [InlineData(typeof(WebDataRepoter.DataReporterListboxEditor1), "None", "Line")]
        [InlineData(typeof(WebDataRepoter.DataReporterListboxEditor2), "xlExcel9795", "xlExcel12")]
        [InlineData(typeof(QUADANIX.iWebTools.DataReporterListboxEditor2), "xlExcel12", "xlOpenXMLWorkbook")]
        public void ChartAndExcelVersionDropDowns_PickAnItem(Type editor, string current, string pick)
        {
            var host = new EditorHost();
            // Stands in for the user: it checks that the list opened on the current value, then
            // selects the pick, which Edit returns.
            host.DropDown = control =>
            {
                var list = (ListBox)control;
                Assert.Equal(current, list.SelectedItem);
                list.SelectedItem = pick;
            };

            Assert.Equal(pick, host.Edit(editor, current));
        }
    }
}
