using RaltaLor.Model;
using System;
using System.Collections.Generic;
using System.Xml;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Maps XML element names to format item types and reads and writes item attributes.
    /// </summary>
    public class FormatItemSerialiser : IFormatItemSerialiser
    {
        /// <summary>
        /// Returns defaultValue when the attribute is absent. An attribute that is present but
        /// empty returns "", not the default.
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
            XmlAttribute attribute = xmlDocument.CreateAttribute(name);
            attribute.InnerText = value;
            xmlElement.Attributes.Append(attribute);
        }

        /// <summary>
        /// Returns null for a null node, for an element name it does not recognise, or when
        /// LoadFromXml returns false.
        /// </summary>
        public IFormatItem LoadFromXmlDocument(XmlNode node, List<Region> Regions)
        {
            if (node == null)
            {
                return null;
            }
            IFormatItemSerialisation formatItemSerilisation = null;
            try
            {
                // These element names must match each item's Type, because SaveToXmlDocument names
                // the element after item.Type.
                if (node.Name == "Input")
                {
                    formatItemSerilisation = new FormatItemExtractedText();
                }
                else if (node.Name == "KeyPress")
                {
                    formatItemSerilisation = new FormatItemKeyPress();
                }
                else if (node.Name == "Date")
                {
                    formatItemSerilisation = new FormatItemDate();
                }
                else if (node.Name == "Time")
                {
                    formatItemSerilisation = new FormatItemTime();
                }
                else if (node.Name == "Text")
                {
                    formatItemSerilisation = new FormatItemText();
                }
                else if (node.Name == "Field")
                {
                    formatItemSerilisation = new FormatItemFieldCode();
                }
                else if (node.Name == "Image")
                {
                    formatItemSerilisation = new FormatItemImage(ReaderDataType.ColourImage);
                }
                else if (node.Name == "ImagePath")
                {
                    formatItemSerilisation = new FormatItemImagePath();
                }
                else if (node.Name == FormatItemMRZ.ElementName)
                {
                    formatItemSerilisation = new FormatItemMRZ();
                }
                else if (node.Name == FormatItemMSR.ElementName)
                {
                    formatItemSerilisation = new FormatItemMSR();
                }
                else if (node.Name == "AAMVA")
                {
                    formatItemSerilisation = new FormatItemAAMVA();
                }
                else if (node.Name == "BarCodeType")
                {
                    formatItemSerilisation = new FormatItemBarCodeType();
                }
                else if (node.Name == "BarCodeContent")
                {
                    formatItemSerilisation = new FormatItemBarCodeContent();
                }
                else if (node.Name == "BarCodeInfo")
                {
                    formatItemSerilisation = new FormatItemBarCodeInfo();
                }
                else if (node.Name == "SmartCard")
                {
                    formatItemSerilisation = new FormatItemSmartCard();
                }
                else if (node.Name == "If")
                {
                    formatItemSerilisation = new FormatItemConditionalIf();
                }
                else if (node.Name == "Else")
                {
                    formatItemSerilisation = new FormatItemConditionalElse();
                }
                else if (node.Name == "EndIf")
                {
                    formatItemSerilisation = new FormatItemConditionalEndIf();
                }
                if (formatItemSerilisation != null)
                {
                    if (!formatItemSerilisation.LoadFromXml(node, this, Regions))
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
            return formatItemSerilisation as IFormatItem;
        }

        public void SaveToXmlDocument(IFormatItem item, XmlDocument xmlDocument, XmlElement xmlParentElement)
        {
            // The element is attached to the parent before any attributes are written. Items that
            // don't support serialisation are saved as a bare element.
            XmlElement xmlNode = xmlDocument.CreateElement(item.Type);
            xmlParentElement.AppendChild(xmlNode);
            if (item is IFormatItemSerialisation )
            {
                ((IFormatItemSerialisation)item).SaveToXml(xmlDocument, xmlNode, this);
            }
        }
    }
}
