/*
 * A string type converter that offers a fixed drop-down list of "task.tag" names read from an XML
 * tag file. GetStandardValues rebuilds the list on every call by running Task_Convert, which
 * clears the shared TagCol list and refills it from the Root/Task and Root/InternalTask elements.
 * The overload that takes a path does the same parsing for a file the caller names. Both overloads
 * report the outcome as a status string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.IO;

namespace QUADANIX.iWebTools
{
    public class TaskConverter : StringConverter
    {
        #region Class Variables

        /// <summary>
        /// Shared result list that GetStandardValues hands to the property grid. It is cleared only
        /// once a file has been found, so when no file exists it keeps whatever the previous load
        /// put in it.
        /// </summary>
        public List<string> TagCol = new List<string>();

        #endregion

        #region Methods and profuedures

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Implements GetStandardValues; as a result, the loaded tag names are treated as a value list.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The status string is discarded. After a parse error the list may be empty or hold
            // only the entries added before the failure.
            Task_Convert();
            return new TypeConverter.StandardValuesCollection(TagCol);
        }

        /// <summary>
        /// Only the values specified in the source are valid for this property.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Looks for the tag file at the first path, then at the second. It returns "" when neither
        /// exists, "Good" after a full load, and "Could not load ConfigFile" when any exception is
        /// thrown.
        /// </summary>
        public string Task_Convert()
        {
            try
            {
                string constr = @"C:\Program Files\CalreZa\QUADANIX\DesignerFiles\Tag_file.XML";
                if (!File.Exists(constr))
                {
                    constr = @"C:\Program Files (x86)\ATPro\QUADANIX\DesignerFiles\Tag_file.XML";
                    if (!File.Exists(constr))
                    {
                        return "";
                    }
                }
                TagCol.Clear();
                // The file was already found above, so the else branch is reached only if the file
                // disappears between the two checks.
                if (File.Exists(constr))
                {
                    XmlNodeList xnl, xni;
                    XmlDocument XmlDoc_IO = new XmlDocument();
                    XmlDocument XmlDoc_Int = new XmlDocument();
                    // A null resolver stops Load from fetching external resources such as DTDs
                    // that the file refers to.
                    XmlDoc_IO.XmlResolver = null;
                    XmlDoc_Int.XmlResolver = null;
                    XmlDoc_IO.Load(constr);
                    XmlDoc_Int.Load(constr);
                    //Root Node reference.
                    xnl = XmlDoc_IO.SelectNodes("/Root/Task");
                    xni = XmlDoc_Int.SelectNodes("/Root/InternalTask");
                    //Reading the contents of Xml file.
                    foreach (XmlNode ocNodes in xnl)
                    {
                        // Child 0 carries the task name in its Value attribute, child 1 is
                        // skipped, and each child from index 2 on gives one tag. For example,
                        // Value "Pump" with a third child whose TagName is "Speed" adds
                        // "Pump.Speed". A child without the attribute throws, and the catch then
                        // returns the error string.
                        String oTaskName = ocNodes.ChildNodes.Item(0).Attributes.GetNamedItem("Value").Value;
                        for (int j = 2; j < ocNodes.ChildNodes.Count; j++)
                        {
                            String oToAdd = oTaskName + "." + ocNodes.ChildNodes.Item(j).Attributes.GetNamedItem("TagName").Value;
                            TagCol.Add(oToAdd);
                        }
                    }
                    foreach (XmlNode ocNodes in xni)
                    {
                        // Same layout as the Task elements, except that the tag name is read from
                        // the InternalTagName attribute.
                        String oTaskName = ocNodes.ChildNodes.Item(0).Attributes.GetNamedItem("Value").Value;
                        for (int j = 2; j < ocNodes.ChildNodes.Count; j++)
                        {
                            String oToAdd = oTaskName + "." + ocNodes.ChildNodes.Item(j).Attributes.GetNamedItem("InternalTagName").Value;
                            TagCol.Add(oToAdd);
                        }
                    }
                    return "Good";
                }
                else
                {
                    return "No Config File Available";
                }
            }
            catch
            {
                return "Could not load ConfigFile";
            }
        }

        /// <summary>
        /// Same parsing as the parameterless overload, but only the given path is tried and there
        /// is no fallback location.
        /// </summary>
        public string Task_Convert(string TagFile)
        {
            try
            {
                string constr = TagFile;
                if (!File.Exists(constr))
                {
                    // The path is missing, so "" is returned and TagCol keeps its earlier
                    // contents.
                    return "";
                }
                TagCol.Clear();
                if (File.Exists(constr))
                {
                    XmlNodeList xnl, xni;
                    XmlDocument XmlDoc_IO = new XmlDocument();
                    XmlDocument XmlDoc_Int = new XmlDocument();
                    XmlDoc_IO.XmlResolver = null;
                    XmlDoc_Int.XmlResolver = null;
                    XmlDoc_IO.Load(constr);
                    XmlDoc_Int.Load(constr);
                    //Root Node reference.
                    xnl = XmlDoc_IO.SelectNodes("/Root/Task");
                    xni = XmlDoc_Int.SelectNodes("/Root/InternalTask");
                    //Reading the contents of Xml file.
                    foreach (XmlNode ocNodes in xnl)
                    {
                        String oTaskName = ocNodes.ChildNodes.Item(0).Attributes.GetNamedItem("Value").Value;
                        for (int j = 2; j < ocNodes.ChildNodes.Count; j++)
                        {
                            String oToAdd = oTaskName + "." + ocNodes.ChildNodes.Item(j).Attributes.GetNamedItem("TagName").Value;
                            TagCol.Add(oToAdd);
                        }
                    }
                    foreach (XmlNode ocNodes in xni)
                    {
                        String oTaskName = ocNodes.ChildNodes.Item(0).Attributes.GetNamedItem("Value").Value;
                        for (int j = 2; j < ocNodes.ChildNodes.Count; j++)
                        {
                            String oToAdd = oTaskName + "." + ocNodes.ChildNodes.Item(j).Attributes.GetNamedItem("InternalTagName").Value;
                            TagCol.Add(oToAdd);
                        }
                    }
                    return "Good";
                }
                else
                {
                    return "No Config File Available";
                }
            }
            catch
            {
                return "Could not load ConfigFile";
            }
        }
        #endregion
    }
}
