/*
 * Turns one field of an AamvaData record into display text and keeps that choice in XML. The field
 * is held twice: as the DataType enum and as its name in Value. The Value setter keeps the two in
 * step by parsing the name. GetFormattedValue switches on DataType. Whole dates go through
 * ParseAAMVADateString, and day, month or year parts go through PartFormat. Both treat the string
 * at FormatStrings[0] as a marker meaning culture defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
    public class FormatItemAAMVA : IFormatItem, IFormatItemSerialisation
    {
        /// <summary>
        /// Leaves DataType at the enum's zero value and the backing _value null, so Value reads
        /// null until something sets it.
        /// </summary>
        public FormatItemAAMVA()
        {
            // Both constructors start with the "/" separator and with DateFormat holding the
            // marker string from FormatStrings[0], so output follows the current culture until a
            // pattern is chosen.
            DateSeparator = DefaultDateSeparator;
            DateFormat = FormatStrings[0]; // Default locale
        }

        public FormatItemAAMVA(PDF417_AAMVA_DataType dataType)
        {
            // Writes the backing field directly with the enum's name instead of going through the
            // setter. GetName returns a string that Enum.Parse turns back into the same value, so
            // a saved Value reloads to the same field.
            _value = Enum.GetName(typeof (PDF417_AAMVA_DataType), dataType);
            DataType = dataType;

            DateSeparator = DefaultDateSeparator;
            DateFormat = FormatStrings[0]; // Default locale
        }

        /// <summary>
        /// The object initializer runs in written order, so the copy's DataType is parsed from
        /// Value before the date settings are copied over.
        /// </summary>
        public IFormatItem Clone()
        {
            return new FormatItemAAMVA{Value = Value, DateSeparator = DateSeparator, DateFormat = DateFormat};
        }

        public const string ElementName = "AAMVA";
        /// <summary>
        /// Looks the name up in the shared map by the current DataType, so it follows any change
        /// made through Value.
        /// </summary>
        public string Description { get { return MapDataTypeName[DataType]; } }
        public string Type { get { return ElementName; } }
        private string _value;
        public string Value
        {
            get { return _value; }
            set
            {
                // Enum.Parse here is case-sensitive and throws on a null or unknown name. It runs
                // before the store, so a failed set leaves both DataType and Value unchanged. For
                // example, "IssueDate" gives DataType IssueDate and Format Date.
                DataType = (PDF417_AAMVA_DataType)Enum.Parse(typeof (PDF417_AAMVA_DataType), value);
                _value = value;
            }
        }
        /// <summary>
        /// Only the three whole-date fields report Date; the day, month and year part fields report
        /// String even though their text also comes from a date.
        /// </summary>
        public ValueFormat Format
        {
            get
            {
                if(DataType == PDF417_AAMVA_DataType.DateOfBirth ||
                    DataType == PDF417_AAMVA_DataType.ExpiryDate ||
                    DataType == PDF417_AAMVA_DataType.IssueDate)
                {
                    return ValueFormat.Date;
                }
                return ValueFormat.String;
            }
        }
        /// <summary>
        /// True for the three whole dates and the nine day, month and year parts. These are exactly
        /// the fields whose DateFormat LoadFromXml and SaveToXml handle, so this list and those
        /// conditions have to change together.
        /// </summary>
        public bool IsConfigurable
        {
            get
            {
                return Format == ValueFormat.Date ||
                    DataType == PDF417_AAMVA_DataType.DateOfBirthDay ||
                    DataType == PDF417_AAMVA_DataType.ExpiryDateDay ||
                    DataType == PDF417_AAMVA_DataType.IssueDateDay ||
                    DataType == PDF417_AAMVA_DataType.DateOfBirthMonth ||
                    DataType == PDF417_AAMVA_DataType.ExpiryDateMonth ||
                    DataType == PDF417_AAMVA_DataType.IssueDateMonth ||
                    DataType == PDF417_AAMVA_DataType.IssueDateYear ||
                    DataType == PDF417_AAMVA_DataType.DateOfBirthYear ||
                    DataType == PDF417_AAMVA_DataType.ExpiryDateYear;
            }
        }
        public int Level { get; set; }
        public ReaderDataType ReaderDataType { get { return ReaderDataType.AAMVA; } }
        public PDF417_AAMVA_DataType DataType { get; set; }
        
        /// <summary>
        /// Built on first use of Description and shared by every instance.
        /// </summary>
        private static Dictionary<PDF417_AAMVA_DataType, string> _mapDataTypeName;
        private static Dictionary<PDF417_AAMVA_DataType, string> MapDataTypeName
        {
            get
            {
                if(_mapDataTypeName == null)
                {
                    _mapDataTypeName = EnumItemMap.Build<PDF417_AAMVA_DataType>();
                }
                return _mapDataTypeName;
            }
        }

        /// <summary>
        /// Parses with the current culture's rules. A null or unparseable string throws, and
        /// GetFormattedValue catches that and returns an empty string.
        /// </summary>
        private string ParseAAMVADateString(string dateString)
        {
            DateTime dt = DateTime.Parse(dateString);
            // The marker is not a usable pattern, so it is replaced by the culture's short date
            // pattern "d"; any other DateFormat is applied as a custom pattern. Under en-US,
            // "05/03/1990" with "dd MMMM yyyy" gives "03 May 1990".
            return dt.ToString(DateFormat == FormatStrings[0] ? "d" : DateFormat);
        }

        /// <summary>
        /// A day, month or year part formats with its own DateFormat, or with the first format of
        /// its part list while DateFormat is still the index-0 marker.
        /// </summary>
        private string PartFormat(List<string> partFormats)
        {
            // The test compares string values, so a DateFormat loaded from XML that spells the
            // marker exactly is treated as the marker too.
            return DateFormat == FormatStrings[0] ? partFormats[0] : DateFormat;
        }

        public string GetFormattedValue(AamvaData aamvaData)
        {
            return GetFormattedValue(aamvaData, false);
        }

        /// <summary>
        /// Returns an empty string for null data, for a DataType with no case below, and whenever
        /// any step throws. With the flag true, names, address, document number, eye colour,
        /// height, gender and the birth-date fields pass through the static helper. Document type,
        /// issue and expiry dates and the last four fields come back as they stand.
        /// </summary>
        public string GetFormattedValue(AamvaData aamvaData, bool obfuscate)
        {
            // Assigned only after a case's value is fully computed, so an exception partway
            // through leaves the result empty.
            string sReturn = string.Empty;
            if(aamvaData != null)
            {
                try
                {
	                switch(DataType)
	                {
		                case PDF417_AAMVA_DataType.DocumentType:
		                    sReturn = aamvaData.DocumentType;
		                    break;
	                    case PDF417_AAMVA_DataType.DocumentNumber:
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(aamvaData.DocumentNumber) : aamvaData.DocumentNumber;
		                    break;
		           
		                case PDF417_AAMVA_DataType.Surname:
                            // " ".ToList() is a List<char> holding one space. Names and the
                            // address pass it to the helper, while the other single-value fields
                            // use its one-argument form.
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(aamvaData.LastNames, " ".ToList()) : aamvaData.LastNames;
		                    break;
		                
		                case PDF417_AAMVA_DataType.FirstNames:
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(aamvaData.FirstNames, " ".ToList()) : aamvaData.FirstNames;
		                    break;
		                
		                case PDF417_AAMVA_DataType.Address:
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(aamvaData.Address, " ".ToList()) : aamvaData.Address;
		                    break;

		                case PDF417_AAMVA_DataType.DateOfBirth:
		                {
		                    // The birth date is formatted first, and that formatted text, not the
		                    // raw field, goes to the helper together with the characters in "
		                    // /-:,.".
		                    string parsed = ParseAAMVADateString(aamvaData.DOB);
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(parsed, " /-:,.".ToList()) : parsed;
		                }
			                break;
                        case PDF417_AAMVA_DataType.DateOfBirthDay:
                        {
                            // A part item formats the whole date with its own DateFormat. With
                            // "%d", "%M" or "yyyy" it yields only that part; for example
                            // 05/03/1990 with "%M" gives "5". The locale marker gives "%d", "%M"
                            // or "yy".
                            string parsed = DateTime.Parse(aamvaData.DOB).ToString(PartFormat(FormatStringsDay));
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(parsed) : parsed;
                        }
                            break;
                        case PDF417_AAMVA_DataType.DateOfBirthMonth:
                        {
                            string parsed = DateTime.Parse(aamvaData.DOB).ToString(PartFormat(FormatStringsMonth));
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(parsed) : parsed;
                        }
                            break;
                        case PDF417_AAMVA_DataType.DateOfBirthYear:
                        {
                            // For 05/03/1990 under en-US, the marker default gives "90" here and a
                            // DateFormat of "yyyy" gives "1990".
                            string parsed = DateTime.Parse(aamvaData.DOB).ToString(PartFormat(FormatStringsYear));
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(parsed) : parsed;
                        }
			                break;
		                case PDF417_AAMVA_DataType.EyeColour:
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(aamvaData.EyeColour) : aamvaData.EyeColour;
		                    break;
		                
		                case PDF417_AAMVA_DataType.Height:
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(aamvaData.Height) : aamvaData.Height;
		                    break;
		                
		                case PDF417_AAMVA_DataType.Gender:
                            sReturn = obfuscate ? DataObfuscation.Obfuscate(aamvaData.Gender) : aamvaData.Gender;
		                    break;

		                case PDF417_AAMVA_DataType.IssueDate:
		                    // Issue and expiry dates use the same formatting path as the birth
		                    // date.
		                    sReturn = ParseAAMVADateString(aamvaData.IssueDate);
		                    break;
                        case PDF417_AAMVA_DataType.IssueDateDay:
                            sReturn = DateTime.Parse(aamvaData.IssueDate).ToString(PartFormat(FormatStringsDay));
                            break;
                        case PDF417_AAMVA_DataType.IssueDateMonth:
                            sReturn = DateTime.Parse(aamvaData.IssueDate).ToString(PartFormat(FormatStringsMonth));
                            break;
                        case PDF417_AAMVA_DataType.IssueDateYear:
                            sReturn = DateTime.Parse(aamvaData.IssueDate).ToString(PartFormat(FormatStringsYear));
			                break;
		                case PDF417_AAMVA_DataType.ExpiryDate:
		                    sReturn = ParseAAMVADateString(aamvaData.Expiry);
		                    break;
                        case PDF417_AAMVA_DataType.ExpiryDateDay:
                            sReturn = DateTime.Parse(aamvaData.Expiry).ToString(PartFormat(FormatStringsDay));
                            break;
                        case PDF417_AAMVA_DataType.ExpiryDateMonth:
                            sReturn = DateTime.Parse(aamvaData.Expiry).ToString(PartFormat(FormatStringsMonth));
                            break;
                        case PDF417_AAMVA_DataType.ExpiryDateYear:
                            sReturn = DateTime.Parse(aamvaData.Expiry).ToString(PartFormat(FormatStringsYear));
                            break;

		                case PDF417_AAMVA_DataType.VehicleClass:
		                    sReturn = aamvaData.VehicleClass;
		                    break;
		                case PDF417_AAMVA_DataType.EndorsementCodes:
		                    sReturn = aamvaData.EndorsementCodes;
		                    break;
		                case PDF417_AAMVA_DataType.RestrictionCodes:
		                    sReturn = aamvaData.RestrictionCodes;
		                    break;
		                case PDF417_AAMVA_DataType.Jurisdiction:
                            sReturn = aamvaData.Jurisdiction;
		                    break;
	                }
                }
                catch(Exception ex)
                {
                    // Logged at Trace with the field name and message. Nothing is rethrown, so the
                    // caller sees only the empty result.
                    _logger.Trace("RaltaLor.FormatItem.FormatItemAAMVA.GetFormattedValue() caught an exception parsing '" + DataType +
                        "' : " + ex.Message);
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Index 0 is the year pattern used while DateFormat holds the marker.
        /// </summary>
        public static List<string> FormatStringsYear
        {
            get
            {
                if(_formatStringsYear == null)
                {
                    _formatStringsYear = new List<string> {"yy", "yyyy"};
                }
                return _formatStringsYear;
            }
        }
        /// <summary>
        /// The single-letter patterns carry a "%" prefix because .NET reads a lone "d" or "M" as a
        /// standard pattern (short date, month-day) rather than as the day or month number.
        /// </summary>
        public static List<string> FormatStringsDay
        {
            get
            {
                if(_formatStringsDay == null)
                {
                    _formatStringsDay = new List<string> {"%d", "dd"};
                }
                return _formatStringsDay;
            }
        }
        /// <summary>
        /// Index 0, "%M", is the month default under the marker; "MMM" and "MMMM" give the
        /// culture's month names, such as "May".
        /// </summary>
        public static List<string> FormatStringsMonth
        {
            get
            {
                if (_formatStringsMonth == null)
                {
                    _formatStringsMonth = new List<string> { "%M", "MM", "MMM", "MMMM" };
                }
                return _formatStringsMonth;
            }
        }
        /// <summary>
        /// Index 0 is not a .NET pattern but the marker that DateFormat is compared against, so it
        /// must stay first and unchanged. The remaining entries go straight to DateTime.ToString as
        /// custom patterns. The list is built once and shared.
        /// </summary>
        public static List<string> FormatStrings
        {
            get
            {
                if(_formatStrings == null)
                {
                    _formatStrings = new List<string>
                    {
                        "{locale default}",
                        "MM/dd/yyyy",
                        "dd/MM/yyyy",
                        "yyyy/MM/dd",
                        "dddd, dd MMMM yyyy",
                        "dd MMMM yyyy"
                    };
                }
                return _formatStrings;
                /* formats
                    dd - Day as number with leading zeros
                    %d - Day as number without leading zeros
                    MM - Month as number with leading zeros
                    %M - Month as number without leading zeros
                    MMM - Month as Abreviated text
                    MMMM - Month long text
                    yy - Year as number with last two digits
                    yyyy - Year as number with four digits
                */
            }
        }

        private static List<string> _formatStringsYear;
        private static List<string> _formatStringsDay;
        private static List<string> _formatStringsMonth;
        private static List<string> _formatStrings;
        public const string DefaultDateSeparator = "/";

        public string DateSeparator { get; set; }
        /// <summary>
        /// Holds either the marker or a custom pattern. A pattern that DateTime.ToString rejects
        /// throws FormatException, which GetFormattedValue turns into an empty result.
        /// </summary>
        public string DateFormat { get; set; }

        #region IFormatItemSerialisation

        /// <summary>
        /// Value is read first because Format and DataType, which decide the attributes to read
        /// next, come from it. Whole dates read both date attributes, part fields read only
        /// DateFormat, and other fields keep the constructor's settings.
        /// </summary>
        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            Value = formatItemSerialiser.ReadAttribute(xmlNode, "Value");
            if(Format == ValueFormat.Date)
            {
                DateSeparator = formatItemSerialiser.ReadAttribute(xmlNode, "DateSeparator");
                DateFormat = formatItemSerialiser.ReadAttribute(xmlNode, "DateFormat");
            }
            else if (DataType == PDF417_AAMVA_DataType.IssueDateDay ||
                        DataType == PDF417_AAMVA_DataType.DateOfBirthDay ||
                        DataType == PDF417_AAMVA_DataType.ExpiryDateDay ||
                        DataType == PDF417_AAMVA_DataType.IssueDateMonth ||
                        DataType == PDF417_AAMVA_DataType.DateOfBirthMonth ||
                        DataType == PDF417_AAMVA_DataType.ExpiryDateMonth ||
                        DataType == PDF417_AAMVA_DataType.IssueDateYear ||
                        DataType == PDF417_AAMVA_DataType.DateOfBirthYear ||
                        DataType == PDF417_AAMVA_DataType.ExpiryDateYear)
            {
                DateFormat = formatItemSerialiser.ReadAttribute(xmlNode, "DateFormat");
                
            }
            return true;
        }

        /// <summary>
        /// Writes the same attributes under the same conditions that LoadFromXml reads them, Value
        /// first, so a saved item reloads with the same field and date settings.
        /// </summary>
        public bool SaveToXml(System.Xml.XmlDocument xmlDocument, System.Xml.XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
            if(Format == ValueFormat.Date)
            {
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "DateSeparator", DateSeparator);
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "DateFormat", DateFormat);
            }
            else if (DataType == PDF417_AAMVA_DataType.IssueDateDay ||
                DataType == PDF417_AAMVA_DataType.DateOfBirthDay ||
                DataType == PDF417_AAMVA_DataType.ExpiryDateDay ||
                DataType == PDF417_AAMVA_DataType.IssueDateMonth ||
                DataType == PDF417_AAMVA_DataType.DateOfBirthMonth ||
                DataType == PDF417_AAMVA_DataType.ExpiryDateMonth ||
                DataType == PDF417_AAMVA_DataType.IssueDateYear ||
                DataType == PDF417_AAMVA_DataType.DateOfBirthYear ||
                DataType == PDF417_AAMVA_DataType.ExpiryDateYear)
            {
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "DateFormat", DateFormat);
                
            }

            return true;
        }
        #endregion
        #region Logging
        /// <summary>
        /// Per-instance NLog logger named after this class by GetCurrentClassLogger;
        /// GetFormattedValue's catch writes to it.
        /// </summary>
        protected NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion
    }
}
