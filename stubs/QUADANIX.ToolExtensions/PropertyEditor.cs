// Stand-in for QUADANIX.ToolExtensions.PropertyEditor of the maker's helper library, and for the same editors under
// the library's older name ATPropertyEditor.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace QUADANIX.ToolExtensions.PropertyEditor
{
    // Control is also the name of the namespace QUADANIX.ToolExtensions.Control, which is nearer than the using above.
    using Control = System.Windows.Forms.Control;

    /// <summary>
    /// A property editor built from one edit control: a form is shown modally, any other control as a drop-down;
    /// then GetEditedValue gives the new value.
    /// </summary>
    public abstract class PropertyEditorBase : UITypeEditor
    {
        private IWindowsFormsEditorService service;

        protected abstract Control GetEditControl(string PropertyName, object CurrentValue);

        protected abstract object GetEditedValue(Control EditControl, string PropertyName, object OldValue);

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            string name = context?.PropertyDescriptor?.Name;
            service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            Control control = GetEditControl(name, value);
            if (control is Form form)
            {
                if (service != null) service.ShowDialog(form);
                else form.ShowDialog();
            }
            else
                service?.DropDownControl(control);
            return GetEditedValue(control, name, value);
        }

        protected void CloseDropDownWindow()
        {
            service?.CloseDropDown();
        }
    }
}

namespace ATPropertyEditor
{
    public abstract class PropertyEditorBase : QUADANIX.ToolExtensions.PropertyEditor.PropertyEditorBase
    {
    }

    /// <summary>A drop-down list of the items GetItemsArray gives; a click picks one.</summary>
    public abstract class PopupListBoxEditor : PropertyEditorBase
    {
        private ITypeDescriptorContext context;

        public abstract string[] GetItemsArray(ITypeDescriptorContext context);

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            this.context = context;
            return base.EditValue(context, provider, value);
        }

        protected override Control GetEditControl(string PropertyName, object CurrentValue)
        {
            var list = new ListBox { BorderStyle = BorderStyle.None };
            list.Items.AddRange(GetItemsArray(context));
            list.SelectedIndex = list.FindStringExact(CurrentValue as string);
            list.Height = list.PreferredHeight;
            list.Click += (sender, e) => CloseDropDownWindow();
            return list;
        }

        protected override object GetEditedValue(Control EditControl, string PropertyName, object OldValue)
        {
            return ((ListBox)EditControl).SelectedItem ?? OldValue;
        }
    }
}
