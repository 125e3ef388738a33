// Stand-in for QUADANIX.ToolExtensions.TagCollection of the maker's helper library: the designer-time tag pickers.
// Without a running driver they list the tag file of the working folder (Tag_file.XML, the driver stand-in's file).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;

namespace QUADANIX.ToolExtensions.TagCollection
{
    public static class TagCollectionAccess
    {
        /// <summary>Every "Task.Tag" name of the tag file, or null when there is none.</summary>
        public static List<string> Convert()
        {
            const string file = "Tag_file.XML";
            if (!File.Exists(file)) return null;
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(file);
            var names = new List<string>();
            foreach (XmlElement task in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                var children = task.ChildNodes.OfType<XmlElement>().ToList();
                if (children.Count == 0) continue;
                string attribute = task.Name == "InternalTask" ? "InternalTagName" : "TagName";
                names.AddRange(children.Skip(2).Select(tag => children[0].GetAttribute("Value") + "." + tag.GetAttribute(attribute)));
            }
            return names;
        }
    }

    /// <summary>Edits a tag name property with a drop-down list of the tag names.</summary>
    public class SmartTagEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null) return value;
            var list = new ListBox();
            list.Items.AddRange((TagCollectionAccess.Convert() ?? new List<string>()).ToArray());
            list.SelectedItem = value;
            list.Click += (sender, e) => service.CloseDropDown();
            service.DropDownControl(list);
            return list.SelectedItem ?? value;
        }
    }

    /// <summary>A combo box of the tag names; TagName is the chosen or typed name.</summary>
    public class SmartTagComboBox : UserControl
    {
        private readonly ComboBox comboBox = new ComboBox { Dock = DockStyle.Fill };

        public SmartTagComboBox()
        {
            Controls.Add(comboBox);
            comboBox.Items.AddRange((TagCollectionAccess.Convert() ?? new List<string>()).ToArray());
        }

        public bool InRuntime { get; set; }

        public string TagName
        {
            get { return comboBox.Text; }
            set { comboBox.Text = value; }
        }
    }
}
