/*
 * Produces a system field value chosen by the name in Value: a part of today's date, or the
 * machine, user or domain name. The bool overload with true passes the machine, user and domain
 * names through a static helper call before returning them. The name is stored as the single Value
 * attribute.
 */
using System;
using RaltaLor.Model;
using System.Xml;
using System.Collections.Generic;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Format item for Field Codes (system fields)
    /// </summary>      
    public class FormatItemFieldCode : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "Field";

        public IFormatItem Clone()
        {
            // Only Value is copied, so Level starts at zero.
            return new FormatItemFieldCode() { Value = this.Value };           
        }

        public string Description
        {
            get { return Value; }
        }

        public ValueFormat Format
        {
            get { return ValueFormat.None; }
        }

        public string Type
        {
            get { return ElementName; }
        }

        public string Value { get; set; }       

        public bool IsConfigurable
        {
            get { return false; }
        }

        public int Level { get; set; }

        public ReaderDataType ReaderDataType
        {
            get { return ReaderDataType.None; }
        }

        public string GetFormattedValue()
        {
            return GetFormattedValue(false);
        }

        /// <summary>
        /// Value is matched exactly and case-sensitively; any other name, including an empty one,
        /// leaves the result as "-".
        /// </summary>
        public string GetFormattedValue(bool obfuscate)
        {
            string result = "-";

            switch (Value)
            {
                case "Year":
                    // Numeric parts are not padded, so the third month gives "3", not "03".
                    result = DateTime.Today.Year.ToString();
                    break;

                case "Long Month Name":
                    // Month and day names use the invariant culture, so they come out in English
                    // whatever the user's locale; MMMM gives the full name and MMM the
                    // three-letter one.
                    result = DateTime.Today.ToString(@"MMMM", System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "Short Month Name":
                    result = DateTime.Today.ToString(@"MMM", System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "Month Number":
                    result = DateTime.Today.Month.ToString();
                    break;

                case "Long Day Name":
                    result = DateTime.Today.ToString(@"dddd", System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "Short Day Name":
                    result = DateTime.Today.ToString(@"ddd", System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "Day Number":
                    result = DateTime.Today.Day.ToString();
                    break;

                case "Workstation":
                    // Only these three fields depend on the flag; date parts come out the same
                    // either way.
                    result = !obfuscate ? Environment.MachineName : DataObfuscation.Obfuscate(Environment.MachineName);
                    break;

                case "User":
                    result = !obfuscate ? Environment.UserName : DataObfuscation.Obfuscate(Environment.UserName);
                    break;

                case "Domain":
                    result = !obfuscate ? Environment.UserDomainName : DataObfuscation.Obfuscate(Environment.UserDomainName);
                    break;
            }

            return result;
        }

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            // A missing attribute loads as empty, which then formats as "-".
            Value = formatItemSerialiser.ReadAttribute(xmlNode, "Value", "");
            return true;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
            return true;
        }
    }
}
