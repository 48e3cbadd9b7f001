/*
 * Turns a ConfigurationData into XML and back by reflecting over its public properties.
 * ConfigToXmlText builds a document under a ConfigurationData root, with one element per writable
 * property that is not null. UpdateConfigurationFile writes that text to the path given to the
 * constructor. ReadConfigurationFile loads the file and sets every property whose name matches a
 * child element. WriteProperties and ReadProperties mirror each other branch by branch, so a new
 * kind of property needs a branch in both. A MultipleFormat value recurses into its own
 * properties, and each call reads or writes the whole file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using RaltaLor.Model;

namespace RaltaLor.DataAccess
{
    /// <summary>
    /// Reads and writes the configuration file: one element per ConfigurationData setting, named
    /// after its property. Enums are kept by name, the data groups by name with their DataGroupReq,
    /// the image formats as one element per flag and the selected templates as one Item each.
    /// </summary>
    public class ConfigXML
    {
        /// <summary>
        /// Used only when writing. Reading takes the document element whatever its name is.
        /// </summary>
        private const string RootElementName = "ConfigurationData";

        private readonly string _fullPath;

        /// <summary>
        /// The path is only stored here; the file itself is opened on each read or write.
        /// </summary>
        public ConfigXML(string fullPath)
        {
            _fullPath = fullPath;
        }

        /// <summary>
        /// Writes the settings to the file and returns the text written.
        /// </summary>
        public string UpdateConfigurationFile(ConfigurationData configurationData)
        {
            // The text is built before the file is opened, so a failure while building it leaves
            // the existing file untouched.
            string text = ConfigToXmlText(configurationData);
            // File.WriteAllText creates or overwrites the file. A missing folder makes it throw,
            // and that exception reaches the caller.
            File.WriteAllText(_fullPath, text);
            return text;
        }

        /// <summary>
        /// Reads the settings back from the file. Settings the file does not hold keep their
        /// values; false when the file is absent or unreadable.
        /// </summary>
        public bool ReadConfigurationFile(ConfigurationData configurationData)
        {
            // Any failure is caught and turned into false: a missing file, malformed XML or a
            // value that fails to parse. Properties set before the failing element keep their new
            // values, so a partly read file leaves the target partly updated.
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(_fullPath);
                ReadProperties(document.DocumentElement, configurationData);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The text UpdateConfigurationFile would write, without writing it.
        /// </summary>
        public string ConfigToXmlText(ConfigurationData configurationData)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement(RootElementName);
            document.AppendChild(root);
            WriteProperties(document, root, configurationData);

            StringBuilder text = new StringBuilder();
            // The writer is disposed before ToString, which flushes its buffered output into the
            // builder. The text is indented and has no XML declaration.
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                document.Save(writer);
            }
            return text.ToString();
        }

        private static void WriteProperties(XmlDocument document, XmlElement parent, object source)
        {
            // Every public instance property is visited, including read-only ones, which the next
            // check drops. GetProperties returns them in no guaranteed order, so the element order
            // in the file may differ between runs.
            foreach (PropertyInfo property in source.GetType().GetProperties())
            {
                object value = property.GetValue(source, null);
                // A null value writes no element. Reading that file later leaves the property at
                // whatever value the target already holds.
                if (!property.CanWrite || value == null)
                {
                    continue;
                }
                XmlElement element = document.CreateElement(property.Name);
                parent.AppendChild(element);

                // Example: a DataGroup whose DataGroupText were DG2 with DataGroupReq true becomes
                // a DataGroup element with Name DG2 and text True. bool.ToString gives True or
                // False, which bool.Parse reads back.
                if (value is List<DataGroup>)
                {
                    foreach (DataGroup dataGroup in (List<DataGroup>)value)
                    {
                        XmlElement child = document.CreateElement("DataGroup");
                        child.SetAttribute("Name", dataGroup.DataGroupText);
                        child.InnerText = dataGroup.DataGroupReq.ToString();
                        element.AppendChild(child);
                    }
                }
                else if (value is List<string>)
                {
                    foreach (string item in (List<string>)value)
                    {
                        XmlElement child = document.CreateElement("Item");
                        child.InnerText = item;
                        element.AppendChild(child);
                    }
                }
                else if (value is MultipleFormat)
                {
                    WriteProperties(document, element, value);
                }
                else
                {
                    // The invariant culture keeps numbers culture-neutral, so ReadProperties
                    // parses the same text on any machine. An enum comes out as its member name.
                    element.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
        }

        private static void ReadProperties(XmlNode parent, object target)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                // Elements are matched to properties by exact, case-sensitive name. An element
                // with no matching writable property is skipped.
                PropertyInfo property = target.GetType().GetProperty(node.Name);
                if (property == null || !property.CanWrite)
                {
                    continue;
                }
                Type type = property.PropertyType;

                if (type == typeof(List<DataGroup>))
                {
                    // Data groups are never replaced. Each element updates the DataGroupReq of the
                    // existing entry with the same text, so the list must already hold its
                    // entries, and names in the file with no match are ignored. An element without
                    // a Name attribute throws, and the read returns false.
                    List<DataGroup> dataGroups = (List<DataGroup>)property.GetValue(target, null);
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        DataGroup dataGroup = dataGroups.Find(item => item.DataGroupText == child.Attributes["Name"].Value);
                        if (dataGroup != null)
                        {
                            dataGroup.DataGroupReq = bool.Parse(child.InnerText);
                        }
                    }
                }
                else if (type == typeof(List<string>))
                {
                    // A new list replaces the old one, so the file's items, in their order, become
                    // the whole selection. An empty element gives an empty list.
                    List<string> items = new List<string>();
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        items.Add(child.InnerText);
                    }
                    property.SetValue(target, items, null);
                }
                else if (type == typeof(MultipleFormat))
                {
                    // Reads into the existing MultipleFormat object in place. A null property
                    // value makes the recursive call throw, and the whole read fails.
                    ReadProperties(node, property.GetValue(target, null));
                }
                else if (type.IsEnum)
                {
                    // Enum.Parse is case-sensitive here. An unknown name throws, and the read
                    // returns false.
                    property.SetValue(target, Enum.Parse(type, node.InnerText), null);
                }
                else
                {
                    // Text such as 250 or True is converted back to the property's type. A value
                    // out of range throws, for example 70000 for a ushort, and the read returns
                    // false.
                    property.SetValue(target, Convert.ChangeType(node.InnerText, type, CultureInfo.InvariantCulture), null);
                }
            }
        }
    }
}
