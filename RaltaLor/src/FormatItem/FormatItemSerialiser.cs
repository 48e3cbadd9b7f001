/*
 * Reads and writes format items as XML, one element per item, where the element name selects the
 * item class. LoadFromXmlDocument creates an empty item for the element name and lets it read its
 * own attributes through ReadAttribute, passing this serialiser in. SaveToXmlDocument does the
 * reverse: it names a new element after the item's Type and lets the item add attributes through
 * AddAttribute.
 */
using RaltaLor.Model;
using System;
using System.Collections.Generic;
using System.Xml;

namespace RaltaLor.FormatItem
{
    public class FormatItemSerialiser : IFormatItemSerialiser
    {
        /// <summary>
        /// Returns defaultValue only when the attribute is absent; an attribute that is present but
        /// empty gives "". XML attribute names match case-sensitively.
        /// </summary>
        public string ReadAttribute(XmlNode xmlNode, string name, string defaultValue = "")
        {
            string result = defaultValue;
            XmlAttribute attribute = xmlNode.Attributes.GetNamedItem(name) as XmlAttribute;
            if (attribute != null)
            {
                result = attribute.Value;
            }
            return result;
        }

        public void AddAttribute(XmlDocument xmlDocument, XmlElement xmlElement, string name, string value)
        {
            // If the element already has an attribute with this name, appending replaces it rather
            // than adding a duplicate.
            XmlAttribute attribute = xmlDocument.CreateAttribute(name);
            attribute.InnerText = value;
            xmlElement.Attributes.Append(attribute);
        }

        public IFormatItem LoadFromXmlDocument(XmlNode node, List<Region> Regions)
        {
            if (node == null)
            {
                return null;
            }
            IFormatItemSerialisation formatItemSerialisation = null;
            try
            {
                // Each element name maps to a new, empty item. MRZ and MSR use the classes'
                // ElementName constants, so they match the Type those items write on save. An
                // unknown name leaves the variable null, and null is returned.
                if (node.Name == "Input")
                {
                    formatItemSerialisation = new FormatItemExtractedText();
                }
                else if (node.Name == "KeyPress")
                {
                    formatItemSerialisation = new FormatItemKeyPress();
                }
                else if (node.Name == "Date")
                {
                    formatItemSerialisation = new FormatItemDate();
                }
                else if (node.Name == "Time")
                {
                    formatItemSerialisation = new FormatItemTime();
                }
                else if (node.Name == "Text")
                {
                    formatItemSerialisation = new FormatItemText();
                }
                else if (node.Name == "Field")
                {
                    formatItemSerialisation = new FormatItemFieldCode();
                }
                else if (node.Name == "Image")
                {
                    formatItemSerialisation = new FormatItemImage(ReaderDataType.ColourImage);
                }
                else if (node.Name == "ImagePath")
                {
                    formatItemSerialisation = new FormatItemImagePath();
                }
                else if (node.Name == FormatItemMRZ.ElementName)
                {
                    formatItemSerialisation = new FormatItemMRZ();
                }
                else if (node.Name == FormatItemMSR.ElementName)
                {
                    formatItemSerialisation = new FormatItemMSR();
                }
                else if (node.Name == "AAMVA")
                {
                    formatItemSerialisation = new FormatItemAAMVA();
                }
                else if (node.Name == "BarCodeType")
                {
                    formatItemSerialisation = new FormatItemBarCodeType();
                }
                else if (node.Name == "BarCodeContent")
                {
                    formatItemSerialisation = new FormatItemBarCodeContent();
                }
                else if (node.Name == "BarCodeInfo")
                {
                    formatItemSerialisation = new FormatItemBarCodeInfo();
                }
                else if (node.Name == "SmartCard")
                {
                    formatItemSerialisation = new FormatItemSmartCard();
                }
                else if (node.Name == "If")
                {
                    formatItemSerialisation = new FormatItemConditionalIf();
                }
                else if (node.Name == "Else")
                {
                    formatItemSerialisation = new FormatItemConditionalElse();
                }
                else if (node.Name == "EndIf")
                {
                    formatItemSerialisation = new FormatItemConditionalEndIf();
                }
                if (formatItemSerialisation != null)
                {
                    // An item whose LoadFromXml reports false is dropped rather than returned
                    // partly filled.
                    if (!formatItemSerialisation.LoadFromXml(node, this, Regions))
                    {
                        return null;
                    }
                }
            }
            catch (Exception)
            {
                // An item that failed part way through loading is not returned.
                return null;
            }
            // The as cast gives null for a loaded object that does not also implement IFormatItem.
            return formatItemSerialisation as IFormatItem;
        }

        public void SaveToXmlDocument(IFormatItem item, XmlDocument xmlDocument, XmlElement xmlParentElement)
        {
            // The element is attached before the item writes its attributes. An item without
            // IFormatItemSerialisation still leaves an empty element named after its Type.
            XmlElement xmlNode = xmlDocument.CreateElement(item.Type);
            xmlParentElement.AppendChild(xmlNode);
            if (item is IFormatItemSerialisation )
            {
                ((IFormatItemSerialisation)item).SaveToXml(xmlDocument, xmlNode, this);
            }
        }
    }
}
