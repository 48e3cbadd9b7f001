/*
 * Represents the current time in a format template. Value holds one of FormatStrings, whose first
 * entry is a placeholder for the locale's short time pattern. Both GetFormattedValue methods swap
 * that placeholder for the standard "t" specifier before calling DateTime.ToString. Separator is
 * stored, cloned and serialised alongside Value but is not used when formatting here.
 */
using System;
using System.Collections.Generic;
using RaltaLor.Model;
using System.Xml;

namespace RaltaLor.FormatItem
{
  public class FormatItemTime : IFormatItem, IFormatItemSerialisation
  {
    #region Constants
    public const string ElementName = "Time";
    public const string DefaultTimeSeparator = ":";
    #endregion

    #region Constructors
    public FormatItemTime()
    {
      //Set this to current locale 
      Value = FormatStrings[0];
      Separator = DefaultTimeSeparator;
    }
    #endregion

    #region Methods
    public IFormatItem Clone()
    {
      FormatItemTime clone = new FormatItemTime();
      clone.Value = Value;
      clone.Separator = Separator;
      
      return clone;
    }

    public string GetFormattedValue()
    {
      string value = Value;
      
      //Special case, use t so we get the locale setting
      if (value == FormatStrings[0])
      {
        // Example: with Value at the placeholder, a 14:05 clock gives the culture's short time,
        // such as "14:05" or "2:05 PM". With "h:mm tt" it gives "2:05 PM" under an English
        // culture.
        value = "t";
      }
      
      return DateTime.Now.ToString(value);
    }

    public static string GetFormattedValue(DateTime time, string formatString)
    {
      if (formatString == FormatStrings[0])
      {
        formatString = "t";
      }
      return time.ToString(formatString);
    }

    public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
    {
      // A missing Value attribute yields an empty string. DateTime.ToString with an empty format
      // behaves like "G" and outputs both date and time.
      Value = formatItemSerialiser.ReadAttribute(xmlNode, "Value", "");
      Separator = formatItemSerialiser.ReadAttribute(xmlNode, "Separator", DefaultTimeSeparator);
      return true;
    }

    public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
    {
      formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
      formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Separator", Separator);
      return true;
    }
    #endregion

    #region Properties
    public string Description
    {
      get { return "Now"; }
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

    /// <summary>
    /// List of time formats
    /// </summary>
    public static List<string> FormatStrings
    {
      get
      {
        // Built on first access and then shared by all instances. The placeholder must stay at
        // index 0, because the constructor and both formatters compare against FormatStrings[0].
        if (_formatStrings == null)
        {
          _formatStrings = new List<string>();
          _formatStrings.Add("{locale default}");
          _formatStrings.Add("H:mm");
          _formatStrings.Add("HH:mm");
          _formatStrings.Add("h:mm tt");
          _formatStrings.Add("H:mm:ss");
          _formatStrings.Add("HH:mm:ss");
          _formatStrings.Add("h:mm:ss tt");
        }
        return _formatStrings;
      }
    }

    /// <summary>
    /// Level of indentation in the rule builder
    /// </summary>
    public int Level { get; set; }

    public ReaderDataType ReaderDataType
    {
      get { return ReaderDataType.None; }
    }

    public static List<string> TimeSeparators
    {
      get
      {
        if (_timeSeparators == null)
        {
          // Offers the choices for Separator, with the default colon in third place.
          _timeSeparators = new List<string>();
          _timeSeparators.Add(".");
          _timeSeparators.Add(",");
          _timeSeparators.Add(DefaultTimeSeparator);
          _timeSeparators.Add(" ");
        }
        return _timeSeparators;
      }
    }

    #endregion

    #region Variables
    private static List<string> _formatStrings;
    private static List<string> _timeSeparators;
    #endregion


  }
}
