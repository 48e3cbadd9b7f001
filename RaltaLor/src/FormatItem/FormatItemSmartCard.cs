/*
 * Describes one smart card field in a format template and renders it. Setting Value parses the
 * text as a SmartCardDataType name and fills Description from a static map built once for the
 * class. The constructor, Clone and LoadFromXml all go through that setter. GetFormattedValue then
 * picks its output from the parsed type: the card type as a word, the ATR string, or a dash.
 */
using RaltaLor.Model;
using System;
using System.Collections.Generic;
using System.Xml;

namespace RaltaLor.FormatItem
{
  public class FormatItemSmartCard : IFormatItem, IFormatItemSerialisation
  {
    #region Constants
    public const string ElementName = "SmartCard";
    #endregion

    #region Variables
    private static Dictionary<SmartCardDataType, string> _map;
    #endregion

    #region Properties
    public string Description { get; set; }

    public ValueFormat Format
    {
      get { return ValueFormat.String; }
    }

    public string Type
    {
      get { return ElementName; }
    }
    
    public string Value
    {
      get { return _value; }
      set
      {
        // Enum.Parse throws on any name that is not a SmartCardDataType member, and on an empty
        // string. Loading an element with no Value attribute (default "") therefore fails here,
        // before _value is stored.
        DataType = (SmartCardDataType)Enum.Parse(typeof(SmartCardDataType), value);
        Description = _map[DataType];
        _value = value;
      }
    }

    private string _value;

    //Public property to store whether the format items are configurable
    public bool IsConfigurable
    {
      get { return false; }
    }

    /// <summary>
    /// Level of indentation in the rule builder
    /// </summary>
    public int Level { get; set; }

    public ReaderDataType ReaderDataType
    {
      get { return ReaderDataType.SmartCard; }
    }

    private SmartCardDataType DataType { get; set; }
    #endregion

    #region Methods
    static FormatItemSmartCard()
    {
      _map = EnumItemMap.Build<SmartCardDataType>();
    }

    public FormatItemSmartCard()
    {
    }

    public FormatItemSmartCard(SmartCardDataType dataType)
    {
      // Stores the enum member's name, e.g. CardType becomes "CardType", which the Value setter
      // parses back into DataType.
      Value = Enum.GetName(typeof(SmartCardDataType), dataType);
    }

    public IFormatItem Clone()
    {
      FormatItemSmartCard clone = new FormatItemSmartCard();
      clone.Value = Value;

      return clone;
    }

    public string GetFormattedValue(DeviceCardType currentCardType, string ATR)
    {
      // A dash is returned for any data type other than CardType and ATR. It is also returned for
      // a card type outside the three listed cases.
      string value = "-";
      switch (DataType)
      {
        case SmartCardDataType.CardType:
          switch (currentCardType)
          {
            case DeviceCardType.CONTACT:
              value = "Contact";
              break;
            case DeviceCardType.CONTACTLESS:
              value = "Contactless";
              break;
            case DeviceCardType.NONE:
              value = "None";
              break;
          }
          break;
        case SmartCardDataType.ATR:
          value = ATR;
          break;
      }
      return value;
    }

    public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
    {
      Value = formatItemSerialiser.ReadAttribute(xmlNode, "Value", "");
      return true;
    }

    public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
    {
      formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
      return true;
    }
    #endregion
  }
}
