/*
 * Gives the type name of a scanned barcode as a plain string item that cannot be configured and
 * has no settings to load or save.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows;
using System.Xml;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
    public class FormatItemBarCodeType : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "BarCodeType";
        public IFormatItem Clone()
        {
            return new FormatItemBarCodeType{Value = Value};
        }

        public string Description { get { return "Type"; } }
        public string Type { get { return ElementName; } }
        public string Value { get; set; }
        public ValueFormat Format { get { return ValueFormat.String; } }
        public bool IsConfigurable { get { return false; } }
        public int Level { get; set; }
        public ReaderDataType ReaderDataType { get { return ReaderDataType.Barcode; } }
        public string Item { get; set; }

        /// <summary>
        /// Reads only the first entry's Type and returns an empty string for a null or empty list.
        /// Unlike the content item, it has no overload taking a flag, so the type always comes back
        /// as it stands.
        /// </summary>
        public string GetFormattedValue(List<BarCodeData> barCodeData)
        {
            string sReturn = string.Empty;
            if (barCodeData != null && barCodeData.Count > 0)
            {
                sReturn = barCodeData[0].Type;
            }
            return sReturn;
        }

        #region IFormatItemSerialisation

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            // Nothing to do here
            return true;
        }

        public bool SaveToXml(System.Xml.XmlDocument xmlDocument, System.Xml.XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            // Nothing to do here
            return true;
        }

        #endregion
    }
}
