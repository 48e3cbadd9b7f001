using System.Collections.Generic;
using System.Xml;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Creates format items from template XML elements and writes them back.
    /// </summary>
    public interface IFormatItemSerialiser
    {
        string ReadAttribute(XmlNode xmlNode, string name, string defaultValue = "");

        void AddAttribute(XmlDocument xmlDocument, XmlElement xmlElement, string name, string value);

        IFormatItem LoadFromXmlDocument(XmlNode node, List<Region> Regions);

        void SaveToXmlDocument(IFormatItem item, XmlDocument xmlDocument, XmlElement xmlParentElement);
    }
}
