/*
 * Formats today's date for output using a chosen pattern and separator. Value holds either one of
 * the FormatStrings patterns or the first entry, a marker that means the culture's short date. The
 * instance GetFormattedValue puts Separator in place of the culture's separator, while the static
 * overload ignores Separator. Value and Separator are stored as XML attributes, with the same
 * defaults a new item has.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using RaltaLor.Model;
using System.Xml;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Format item for Today's date
    /// </summary>    
    public class FormatItemDate : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "Date";

        public const string DefaultDateSeparator = "/";
        /// <summary>
        /// Both lists are built on first use and shared by all callers; entry zero of FormatStrings
        /// is the marker, not a .NET pattern, and it is compared by value throughout.
        /// </summary>
        private static List<string> _formatStrings;
        private static List<string> _dateSeparators;

        public FormatItemDate()
        {
            Value = FormatStrings[0];
            Separator = DefaultDateSeparator;
        }

        public IFormatItem Clone()
        {
            return new FormatItemDate() { Value = Value, Separator = Separator };
        }

        public string Description
        {
            get { return "Today"; } // "Date" implies Form Design Date rather than Today's date
        }

        public string Type
        {
            get { return ElementName; }
        }

        public string Value { get; set; }

        public ValueFormat Format
        {
            get { return ValueFormat.Date; }
        }

        public string Separator { get; set; }

        public bool IsConfigurable
        {
            get { return true; }
        }


        public static List<string> FormatStrings
        {
            get
            {
                if (_formatStrings == null)
                {
                    _formatStrings = new List<string>();

                    _formatStrings.Add("{locale default}");
                    _formatStrings.Add("MM/dd/yyyy");
                    _formatStrings.Add("dd/MM/yyyy");
                    _formatStrings.Add("yyyy/MM/dd");
                    _formatStrings.Add("dddd, dd MMMM yyyy");
                    _formatStrings.Add("dd MMMM yyyy");
                }

                return _formatStrings;
            }
        }

        public static List<string> DateSeparators
        {
            get
            {
                if (_dateSeparators == null)
                {
                    _dateSeparators = new List<string>();

                    _dateSeparators.Add("-");
                    _dateSeparators.Add("/");
                    _dateSeparators.Add(":");
                    _dateSeparators.Add(" ");
                }

                return _dateSeparators;
            }
        }

        public int Level { get; set; }

        public ReaderDataType ReaderDataType
        {
            get { return ReaderDataType.None; }
        }

        public string GetFormattedValue()
        {
            if (Value == FormatStrings[0])
            {
                // Use default short date format    
                return System.DateTime.Today.ToString(@"d");
            }
            else
            {
                // The chosen Separator stands for each "/" of the pattern, in place of the
                // culture's.
                DateTimeFormatInfo dateFormat = (DateTimeFormatInfo)DateTimeFormatInfo.CurrentInfo.Clone();
                // The current culture's info is read-only, so a writable clone is changed instead.
                // For example, pattern yyyy/MM/dd with Separator "-" gives year, month and day
                // joined by hyphens, while patterns with no "/", such as dd MMMM yyyy, are
                // unaffected.
                dateFormat.DateSeparator = Separator;
                return System.DateTime.Today.ToString(Value, dateFormat);
            }
        }

        /// <summary>
        /// Formats with the current culture as it stands, so "/" in the pattern becomes the
        /// culture's own separator and never an item's Separator.
        /// </summary>
        public static string GetFormattedValue(string formatString)
        {
            if (formatString == FormatStrings[0])
            {
                // Use default short date format    
                formatString = @"d";
            }
            return System.DateTime.Today.ToString(formatString);
        }

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            // A missing Value loads as the locale-default marker, as a new item has.
            Value = formatItemSerialiser.ReadAttribute(xmlNode, "Value", FormatStrings[0]);
            // A missing Separator falls back to "/", matching the constructor.
            Separator = formatItemSerialiser.ReadAttribute(xmlNode, "Separator", DefaultDateSeparator);

            return true;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            // Both attributes are always written, so a saved item reloads with the same pattern
            // and separator.
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Separator", Separator);
            return true;
        }
    }
}
