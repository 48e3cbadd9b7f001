using System.Collections.Generic;
using System.Xml;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// A format item that reads and writes its settings on its own template XML element.
    /// </summary>
    public interface IFormatItemSerialisation
    {
        bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions);

        bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser);
    }
}
