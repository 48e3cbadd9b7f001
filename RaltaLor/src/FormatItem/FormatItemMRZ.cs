using RaltaLor.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace RaltaLor.FormatItem
{
    public class FormatItemMRZ : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "MRZ";

        /// <summary>
        /// _value holds the enum member name as text and _dataType holds its parsed value; the
        /// Value setter and the typed constructor assign both together so they stay in step.
        /// </summary>
        string _value;
        MrzDataType _dataType;

        /// <summary>
        /// Stays null until MapDataTypeName is first read, which then builds and keeps it for all
        /// instances.
        /// </summary>
        static Dictionary<MrzDataType, string> _mapDataTypeName;

        #region Date formatting

        /// <summary>
        /// The culture's short date pattern with any four-digit year shortened to two;
        /// ProcessDateString uses it when DateFormat is the placeholder.
        /// </summary>
        static readonly string DefaultDateFormat;
        /// <summary>
        /// Backing fields for the lazily built format lists further down; each stays null until its
        /// property is first read.
        /// </summary>
        static List<string> _formatStringsDay;
        static List<string> _formatStringsMonth;
        static List<string> _formatStringsYear;
        static List<string> _formatStrings;

        public const string DefaultDateSeparator = "/";

        static FormatItemMRZ()
        {
            // Reads the culture in effect when the type is first used, so a later culture change
            // does not alter it. Example: a pattern "M/d/yyyy" becomes "M/d/yy", and a pattern
            // that already uses "yy" is left unchanged.
            DefaultDateFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern.Replace("yyyy", "yy");
        }

        /// <summary>
        /// Leaves _value null and _dataType at its default value until Value is assigned, as
        /// LoadFromXml does; DateFormat starts on the placeholder entry.
        /// </summary>
        public FormatItemMRZ()
        {
            IsRFID = false;
            DateSeparator = DefaultDateSeparator;
            DateFormat = FormatStrings[0];
            OutputCountryName = false;
        }

        public FormatItemMRZ(MrzDataType dataType, bool isRFID, MRZFormat mrzFormat = MRZFormat.Unformatted)
        {
            // Enum.GetName gives the member name, so this text parses back to the same value in
            // the Value setter.
            _value = Enum.GetName(typeof(MrzDataType), dataType);
            _dataType = dataType;
            IsRFID = isRFID;
            MRZFormat = mrzFormat;
            DateSeparator = DefaultDateSeparator;
            DateFormat = FormatStrings[0];
            OutputCountryName = false;
        }

        public IFormatItem Clone()
        {
            // Builds the copy through the typed constructor, then copies the date and country
            // options onto the new instance.
            return new FormatItemMRZ(_dataType, IsRFID, MRZFormat)
            {
                DateSeparator = DateSeparator,
                DateFormat = DateFormat,
                OutputCountryName = OutputCountryName,
            };
        }

        #endregion

        #region IFormatItem

        /// <summary>
        /// Looks up the display text for the current data type in the shared map, so it reflects
        /// the overrides made in MapDataTypeName.
        /// </summary>
        public string Description => MapDataTypeName[_dataType];

        public string Type => ElementName;

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Enum.Parse here is case-sensitive and throws for null, empty or unknown names.
                // _value is assigned only after the parse succeeds, so a failed set leaves both
                // fields as they were.
                _dataType = (MrzDataType)Enum.Parse(typeof(MrzDataType), value);
                _value = value;
            }
        }

        public ValueFormat Format
        {
            get
            {
                // Only the two full dates report Date; their day, month and year parts report
                // String even though they are taken from dates.
                if (_dataType == MrzDataType.DateOfBirth ||
                    _dataType == MrzDataType.DateOfExpiry)
                {
                    return ValueFormat.Date;
                }
                return ValueFormat.String;
            }
        }

        public MRZFormat MRZFormat { get; set; }

        public bool IsConfigurable
        {
            get
            {
                // Full dates qualify through Format. The second switch adds the date parts, the
                // whole MRZ and the two country fields, which are the same types for which
                // SaveToXml writes an extra attribute.
                switch (Format)
                {
                    case ValueFormat.Date:
                        return true;
                }
                switch (_dataType)
                {
                    case MrzDataType.DateOfBirthDay:
                    case MrzDataType.DateOfExpiryDay:
                    case MrzDataType.DateOfBirthMonth:
                    case MrzDataType.DateOfExpiryMonth:
                    case MrzDataType.DateOfBirthYear:
                    case MrzDataType.DateOfExpiryYear:
                    case MrzDataType.RawMRZ:
                    case MrzDataType.IssuingState:
                    case MrzDataType.Nationality:
                        return true;
                }
                return false;
            }
        }

        public int Level { get; set; }

        public ReaderDataType ReaderDataType
        {
            get
            {
                // The flag only selects which reader source is reported; GetFormattedValue
                // produces the same text either way.
                if (IsRFID)
                {
                    return ReaderDataType.RFID_MRZ;
                }
                return ReaderDataType.MRZ;
            }
        }

        public MrzDataType DataType => _dataType;

        static Dictionary<MrzDataType, string> MapDataTypeName
        {
            get
            {
                // Starts from EnumItemMap.Build and then sets the listed entries; indexer
                // assignment overwrites a key that is already present and adds one that is
                // missing.
                if (_mapDataTypeName == null)
                {
                    _mapDataTypeName = EnumItemMap.Build<MrzDataType>();
                    _mapDataTypeName[MrzDataType.RawMRZ] = "Entire MRZ";
                    _mapDataTypeName[MrzDataType.FirstNames] = "First Name(s)";
                    _mapDataTypeName[MrzDataType.LastNames] = "Last Name(s)";
                    _mapDataTypeName[MrzDataType.FirstFirstName] = "1st First Name";
                    _mapDataTypeName[MrzDataType.SecondFirstName] = "2nd First Name";
                    _mapDataTypeName[MrzDataType.ThirdFirstName] = "3rd First Name";
                    _mapDataTypeName[MrzDataType.FirstLastName] = "1st Last Name";
                    _mapDataTypeName[MrzDataType.SecondLastName] = "2nd Last Name";
                    _mapDataTypeName[MrzDataType.ThirdLastName] = "3rd Last Name";
                }
                return _mapDataTypeName;
            }
        }
        #endregion

        /// <summary>
        /// Splits on single spaces and returns the word at index, or an empty string when name is
        /// null or empty or has too few words. Example: "ANNA MARIA" gives "MARIA" for index 1 and
        /// "" for index 2. A double space yields an empty word, so "ANNA  MARIA" gives "" for index
        /// 1.
        /// </summary>
        static string ParseName(string name, int index)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }
            string[] result = name.Split(' ');
            if(result.Length<(index+1))
            {
                return "";
            }
            return result[index];
        }

        /// <summary>
        /// Cuts the code to its first three characters before the lookup, so "GBR&lt;" becomes
        /// "GBR". The cut code is returned when OutputCountryName is off or the map has no entry
        /// for it, and null or empty input is returned unchanged.
        /// </summary>
        string GetCountryText(string countryCode)
        {
            if (!string.IsNullOrEmpty(countryCode))
            {
                if (countryCode.Length > 3)
                {
                    countryCode = countryCode.Substring(0, 3);
                }
                if (OutputCountryName && CountryCodes.CountryCodeToNameMap.ContainsKey(countryCode))
                {
                    return CountryCodes.CountryCodeToNameMap[countryCode];
                }
            }
            return countryCode;
        }

        /// <summary>
        /// Swaps the placeholder for DefaultDateFormat and passes any other DateFormat through
        /// unchanged. The dob flag goes straight on to DateConverters.YYMMDDToDateString.
        /// </summary>
        string ProcessDateString(string date, bool dob)
        {
            string format = DateFormat;
            if (format == FormatStrings[0])
            {
                format = DefaultDateFormat;
            }
            return DateConverters.YYMMDDToDateString(date, format, dob);
        }

        /// <summary>
        /// A day or month part formats with its own DateFormat, or with the first format of its
        /// part list while DateFormat is still the placeholder.
        /// </summary>
        string PartFormat(List<string> partFormats)
        {
            return DateFormat == FormatStrings[0] ? partFormats[0] : DateFormat;
        }

        //Overload function for not obfuscating the MRZ data
        public string GetFormattedValue(MrzData mrzData)
        {
            return GetFormattedValue(mrzData, false);
        }

        public string GetFormattedValue(MrzData mrzData, bool obfuscate)
        {
            string val = string.Empty;
            if (mrzData != null)
            {
                switch (_dataType)
                {
                    case MrzDataType.DateOfBirth:
                        {
                            // Unlike the day, month and year parts, the full date has no
                            // six-character check, so any string, including null or empty, goes to
                            // the converter.
                            string result = ProcessDateString(mrzData.DateOfBirth, true);
                            val = obfuscate ? DataObfuscation.Obfuscate(result, " /-:,.".ToList()) : result;
                            break;
                        }
                    case MrzDataType.DateOfBirthDay:
                        {
                            string result = "-";
                            // Only a six-character YYMMDD value is converted. Anything else
                            // outputs "-". The same DateFormat is used as for the full date, so a
                            // day-only format such as "%d" or "dd" is what limits the output to
                            // the day; the locale placeholder gives "%d" here and "%M" for a month.
                            if (!string.IsNullOrEmpty(mrzData.DateOfBirth) && mrzData.DateOfBirth.Length == 6)
                            {
                                result = DateConverters.YYMMDDToDateString(mrzData.DateOfBirth, PartFormat(FormatStringsDay), true);
                            }
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.DateOfBirthMonth:
                        {
                            string result = "-";
                            if (!string.IsNullOrEmpty(mrzData.DateOfBirth) && mrzData.DateOfBirth.Length == 6)
                            {
                                result = DateConverters.YYMMDDToDateString(mrzData.DateOfBirth, PartFormat(FormatStringsMonth), true);
                            }
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.DateOfBirthYear:
                        {
                            string result = "-";
                            if (!string.IsNullOrEmpty(mrzData.DateOfBirth) && mrzData.DateOfBirth.Length == 6)
                            {
                                // The first two characters of YYMMDD are the year. Example:
                                // "850312" gives "85", unless DateFormat contains "yyyy", in which
                                // case 85 goes to NormaliseYear with the birth flag set. The
                                // placeholder contains no "yyyy", so it gives two digits even
                                // where the locale pattern has four.
                                string rawResult = mrzData.DateOfBirth.Substring(0, 2);
                                if (DateFormat.Contains("yyyy"))
                                {
                                    // A year that is not two digits keeps the "-" placeholder.
                                    int year;
                                    if (int.TryParse(rawResult, out year))
                                        result = DateConverters.NormaliseYear(year, true).ToString();
                                }
                                else
                                {
                                    result = rawResult;
                                }
                            }
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.DateOfExpiry:
                        {
                            val = ProcessDateString(mrzData.DateOfExpiry, false);
                            break;
                        }
                    case MrzDataType.DateOfExpiryDay:
                        {
                            val = "-";
                            if (!string.IsNullOrEmpty(mrzData.DateOfExpiry) && mrzData.DateOfExpiry.Length == 6)
                            {
                                val = DateConverters.YYMMDDToDateString(mrzData.DateOfExpiry, PartFormat(FormatStringsDay), true);
                            }
                            break;
                        }
                    case MrzDataType.DateOfExpiryMonth:
                        {
                            val = "-";
                            if (!string.IsNullOrEmpty(mrzData.DateOfExpiry) && mrzData.DateOfExpiry.Length == 6)
                            {
                                val = DateConverters.YYMMDDToDateString(mrzData.DateOfExpiry, PartFormat(FormatStringsMonth), true);
                            }
                            break;
                        }
                    case MrzDataType.DateOfExpiryYear:
                        {
                            val = "-";
                            if (!string.IsNullOrEmpty(mrzData.DateOfExpiry) && mrzData.DateOfExpiry.Length == 6)
                            {
                                // Uses the same two-digit extraction as the birth year, but passes
                                // false to NormaliseYear.
                                string rawResult = mrzData.DateOfExpiry.Substring(0, 2);
                                if (DateFormat.Contains("yyyy"))
                                {
                                    int year;
                                    if (int.TryParse(rawResult, out year))
                                        val = DateConverters.NormaliseYear(year, false).ToString();
                                }
                                else
                                {
                                    val = rawResult;
                                }
                            }
                            break;
                        }
                    case MrzDataType.DocumentNumber:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(mrzData.DocumentNumber) : mrzData.DocumentNumber;
                            break;
                        }
                    case MrzDataType.FailureStatus:
                        {
                            val = mrzData.FailureStatus;
                            break;
                        }
                    case MrzDataType.FirstNames:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(mrzData.FirstName, " ".ToList()) : mrzData.FirstName;
                            break;
                        }
                    case MrzDataType.Gender:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(mrzData.Gender) : mrzData.Gender;
                            break;
                        }
                    case MrzDataType.IssuingState:
                        {
                            val = GetCountryText(mrzData.IssuingState);
                            break;
                        }
                    case MrzDataType.LastNames:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(mrzData.LastName, " ".ToList()) : mrzData.LastName;
                            break;
                        }
                    case MrzDataType.LineOne:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(mrzData.LineOne, " <".ToList()) : mrzData.LineOne;
                            break;
                        }
                    case MrzDataType.LineTwo:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(mrzData.LineTwo, " <".ToList()) : mrzData.LineTwo;
                            break;
                        }
                    case MrzDataType.LineThree:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(mrzData.LineThree, " <".ToList()) : mrzData.LineThree;
                            break;
                        }
                    case MrzDataType.Nationality:
                        {
                            string result = GetCountryText(mrzData.Nationality);
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.OptionalDataOne:
                        {
                            if (!string.IsNullOrEmpty(mrzData.OptionalDataOne))
                            {
                                // Removes every '<' filler. Example: "AB12<<<<" gives "AB12". A
                                // null or empty value leaves val as the empty string.
                                string result = mrzData.OptionalDataOne.Replace("<", "");
                                val = obfuscate ? DataObfuscation.Obfuscate(result, " ".ToList()) : result;
                            }
                            break;
                        }
                    case MrzDataType.OptionalDataTwo:
                        {
                            if (!string.IsNullOrEmpty(mrzData.OptionalDataTwo))
                            {
                                string result = mrzData.OptionalDataTwo.Replace("<", "");
                                val = obfuscate ? DataObfuscation.Obfuscate(result, " ".ToList()) : result;
                            }
                            break;
                        }
                    case MrzDataType.RawMRZ:
                        {
                            // MRZFormat affects only this case; the other data types ignore it.
                            switch (MRZFormat)
                            {
                                case MRZFormat.LF: // Line Feed formatted
                                    {
                                        // Line one is always written and followed by "\n", even
                                        // when it is null or empty. Lines two and three are added
                                        // only when non-empty, each with its own "\n". Example:
                                        // lines "P<A" and "123" with no third line give
                                        // "P<A\n123\n".
                                        StringBuilder sbFormatted = new StringBuilder(mrzData.LineOne + "\n");
                                        if (!string.IsNullOrEmpty(mrzData.LineTwo))
                                        {
                                            sbFormatted.Append(mrzData.LineTwo + "\n");
                                        }
                                        if (!string.IsNullOrEmpty(mrzData.LineThree))
                                        {
                                            sbFormatted.Append(mrzData.LineThree + "\n");
                                        }

                                        val = obfuscate ? DataObfuscation.Obfuscate(sbFormatted.ToString(), " <\n".ToList()) : sbFormatted.ToString();
                                        break;
                                    }
                                case MRZFormat.CR: // Carriage Return formatted
                                    {
                                        // Joins the lines with no separator and ends with a single
                                        // "\r". Example: "P<A" and "123" give "P<A123\r".
                                        string result = mrzData.LineOne + mrzData.LineTwo + mrzData.LineThree + "\r";
                                        val = obfuscate ? DataObfuscation.Obfuscate(result, " <\r".ToList()) : result;
                                        break;
                                    }
                                default: // Unformatted
                                    {
                                        // Returns RawMrz as stored rather than rebuilding it from
                                        // the separate lines.
                                        val = obfuscate ? DataObfuscation.Obfuscate(mrzData.RawMrz, " <".ToList()) : mrzData.RawMrz;
                                        break;
                                    }
                            }
                            break;
                        }
                    case MrzDataType.FirstFirstName:
                        {
                            // The single-name fields take word 0, 1 or 2 of the space-separated
                            // full name through ParseName, which returns an empty string when that
                            // word does not exist.
                            string result = ParseName(mrzData.FirstName, 0);
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.SecondFirstName:
                        {
                            string result = ParseName(mrzData.FirstName, 1);
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.ThirdFirstName:
                        {
                            string result = ParseName(mrzData.FirstName, 2);
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.FirstLastName:
                        {
                            string result = ParseName(mrzData.LastName, 0);
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.SecondLastName:
                        {
                            string result = ParseName(mrzData.LastName, 1);
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.ThirdLastName:
                        {
                            string result = ParseName(mrzData.LastName, 2);
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MrzDataType.Type:
                        {
                            val = mrzData.Type;
                            break;
                        }
                }
            }
            return val;
        }
        
        public bool IsRFID { get; set; }

        /// <summary>
        /// Each list is built on first read, and the same instance is returned after that, so a
        /// change made to it through one caller is seen everywhere.
        /// </summary>
        public static List<string> FormatStringsDay
        {
            get
            {
                if (_formatStringsDay == null)
                {
                    _formatStringsDay = new List<string>();
                    _formatStringsDay.Add("%d");
                    _formatStringsDay.Add("dd");
                }
                return _formatStringsDay;
            }
        }

        public static List<string> FormatStringsMonth
        {
            get
            {
                if (_formatStringsMonth == null)
                {
                    _formatStringsMonth = new List<string>();
                    _formatStringsMonth.Add("%M");
                    _formatStringsMonth.Add("MM");
                    _formatStringsMonth.Add("MMM");
                    _formatStringsMonth.Add("MMMM");
                }
                return _formatStringsMonth;
            }
        }

        public static List<string> FormatStringsYear
        {
            get
            {
                if (_formatStringsYear == null)
                {
                    _formatStringsYear = new List<string>();
                    _formatStringsYear.Add("yy");
                    _formatStringsYear.Add("yyyy");
                }
                return _formatStringsYear;
            }
        }

        /// <summary>
        /// Entry 0 is a placeholder, not a .NET format string. The constructors, ProcessDateString
        /// and PartFormat compare DateFormat against it, so it has to stay first. The entries that
        /// contain "yyyy" make the year parts output four digits.
        /// </summary>
        public static List<string> FormatStrings
        {
            get
            {
                if (_formatStrings == null)
                {
                    _formatStrings = new List<string>();
                    _formatStrings.Add("{locale default}");
                    _formatStrings.Add("MM/dd/yy");
                    _formatStrings.Add("dd/MM/yy");
                    _formatStrings.Add("yy/MM/dd");
                    _formatStrings.Add("dddd, dd MMMM yy");
                    _formatStrings.Add("dd MMMM yy");
                    _formatStrings.Add("MM/dd/yyyy");
                    _formatStrings.Add("dd/MM/yyyy");
                    _formatStrings.Add("yyyy/MM/dd");
                    _formatStrings.Add("dddd, dd MMMM yyyy");
                    _formatStrings.Add("dd MMMM yyyy");
                }
                return _formatStrings;
            }
        }

        public string DateSeparator { get; set; }
        /// <summary>
        /// Holds either the FormatStrings placeholder or a date format string that is handed
        /// directly to DateConverters.
        /// </summary>
        public string DateFormat { get; set; }
        public bool OutputCountryName { get; set; }

        #region IFormatItemSerialisation

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            // Value is read first because the switch below depends on DataType. A missing Value
            // gives "", which Enum.Parse rejects by throwing;
            // FormatItemSerialiser.LoadFromXmlDocument catches that and returns null.
            Value = formatItemSerialiser.ReadAttribute(xmlNode, "Value", "");
            // Convert.ToBoolean accepts "true" or "false" in any case, so the "True" that
            // SaveToXml writes reads back correctly; any other text throws FormatException.
            IsRFID = Convert.ToBoolean(formatItemSerialiser.ReadAttribute(xmlNode, "IsRFID", "false"));
            // Read for every data type, although SaveToXml writes it only for the whole MRZ; when
            // absent it falls back to Unformatted.
            MRZFormat = (MRZFormat)Enum.Parse(typeof(MRZFormat), formatItemSerialiser.ReadAttribute(xmlNode, "MRZFormat", MRZFormat.Unformatted.ToString()));
            switch (DataType)
            {
                case MrzDataType.IssuingState:
                case MrzDataType.Nationality:
                    // SaveToXml writes this attribute only when the option is on, so a missing
                    // attribute reads as "false".
                    OutputCountryName = Convert.ToBoolean(formatItemSerialiser.ReadAttribute(xmlNode, "CountryName", "false"));
                    break;
                case MrzDataType.DateOfBirth:
                case MrzDataType.DateOfExpiry:
                    // An absent DateFormat reads as "" rather than the placeholder the constructor
                    // set, and that empty string is what reaches the converter.
                    DateSeparator = formatItemSerialiser.ReadAttribute(xmlNode, "DateSeparator", "");
                    DateFormat = formatItemSerialiser.ReadAttribute(xmlNode, "DateFormat", "");
                    break;
                case MrzDataType.DateOfBirthDay:
                case MrzDataType.DateOfExpiryDay:
                    DateFormat = formatItemSerialiser.ReadAttribute(xmlNode, "DateFormat", "");
                    break;
                case MrzDataType.DateOfBirthMonth:
                case MrzDataType.DateOfExpiryMonth:
                    DateFormat = formatItemSerialiser.ReadAttribute(xmlNode, "DateFormat", "");
                    break;
                case MrzDataType.DateOfBirthYear:
                case MrzDataType.DateOfExpiryYear:
                    DateFormat = formatItemSerialiser.ReadAttribute(xmlNode, "DateFormat", "");
                    break;
            }
            return true;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
            // Written only when true; LoadFromXml reads a missing attribute as false.
            if (IsRFID)
            {
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "IsRFID", "True");
            }
            // Only the options that matter for this data type are written, and they match the
            // attributes LoadFromXml reads back for the same type.
            switch (DataType)
            {
                case MrzDataType.RawMRZ:
                    formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "MRZFormat", MRZFormat.ToString());
                    break;

                case MrzDataType.DateOfBirth:
                case MrzDataType.DateOfExpiry:
                    formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "DateSeparator", DateSeparator);
                    formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "DateFormat", DateFormat);
                    break;
                case MrzDataType.DateOfBirthDay:
                case MrzDataType.DateOfExpiryDay:
                    formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "DateFormat", DateFormat);
                    break;
                case MrzDataType.DateOfBirthMonth:
                case MrzDataType.DateOfExpiryMonth:
                    formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "DateFormat", DateFormat);
                    break;
                case MrzDataType.DateOfBirthYear:
                case MrzDataType.DateOfExpiryYear:
                    formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "DateFormat", DateFormat);
                    break;
                case MrzDataType.IssuingState:
                case MrzDataType.Nationality:
                    if (OutputCountryName)
                    {
                        formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "CountryName", "true");
                    }
                    break;
            }
            return true;
        }

        #endregion

    }

}
