/*
 * Gives the data text of a scanned barcode as a plain string item that cannot be configured. Only
 * the first entry of the barcode list is read. The item keeps no settings of its own, so loading
 * and saving XML change nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Xml;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
    public class FormatItemBarCodeContent : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "BarCodeContent";
        public IFormatItem Clone()
        {
            return new FormatItemBarCodeContent{Value = Value};
        }

        public string Description { get { return "Content"; } }
        public string Type { get { return ElementName; } }
        public string Value { get; set; }
        public ValueFormat Format { get { return ValueFormat.String; } }
        public bool IsConfigurable { get { return false; } }
        public int Level { get; set; }
        public ReaderDataType ReaderDataType { get { return ReaderDataType.Barcode; } }
        public string Item { get; set; }

        public string GetFormattedValue(List<BarCodeData> barCodeData)
        {
            return GetFormattedValue(barCodeData, false);
        }

        /// <summary>
        /// Returns an empty string for a null or empty list. Otherwise it returns the first entry's
        /// Data, or, with the flag true, that Data passed to the static helper with space, carriage
        /// return and line feed characters.
        /// </summary>
        public string GetFormattedValue(List<BarCodeData> barCodeData, bool obfuscate)
        {
            string sReturn = string.Empty;
            if(barCodeData != null && barCodeData.Count > 0)
            {
                sReturn = obfuscate ? DataObfuscation.Obfuscate(barCodeData[0].Data, " \r\n".ToList()) : barCodeData[0].Data;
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
