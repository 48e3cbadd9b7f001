/*
 * Holds a configurable barcode field item whose Value and Item survive cloning and an XML round
 * trip; the class itself has no method that formats barcode data.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows;
using System.Xml;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
    public class FormatItemBarCodeInfo : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "BarCodeInfo";

        public IFormatItem Clone()
        {
            return new FormatItemBarCodeInfo{Value = Value, Item = Item};
        }

        public string Description { get { return "Field"; } }
        public string Type { get { return ElementName; } }
        public string Value { get; set; }
        public ValueFormat Format { get { return ValueFormat.String; } }
        public bool IsConfigurable { get { return true; } }
        public int Level { get; set; }
        public ReaderDataType ReaderDataType { get { return ReaderDataType.Barcode; } }
        public string Item { get; set; }

        #region IFormatItemSerialisation

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            Value = formatItemSerialiser.ReadAttribute(xmlNode, "Value");
            // InnerText joins the text of every descendant node, so nested markup in the element
            // collapses into one string.
            Item = xmlNode.InnerText;
            return true;
        }

        public bool SaveToXml(System.Xml.XmlDocument xmlDocument, System.Xml.XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
            // Setting InnerText replaces the element's child nodes with a single text node. The
            // Value attribute written just above is kept because attributes are not child nodes.
            xmlElement.InnerText = Item;

            return true;
        }

        #endregion
    }
}
