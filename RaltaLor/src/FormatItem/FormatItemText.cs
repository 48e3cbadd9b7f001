/*
 * Holds a fixed piece of literal text in a format template. Value is both the text and the
 * Description. It is saved and loaded as the element's inner text rather than as an attribute, so
 * the serialiser is not used for it.
 */
using System;
using System.Collections.Generic;
using RaltaLor.Model;
using System.Xml;

namespace RaltaLor.FormatItem
{
  public class FormatItemText : IFormatItem, IFormatItemSerialisation
  {
    #region Constants
    public const string ElementName = "Text";
    #endregion

    #region Methods
    public IFormatItem Clone()
    {
      FormatItemText clone = new FormatItemText();
      clone.Value = Value;

      return clone;
    }

    public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
    {
      // InnerText joins the text of all child nodes, so any markup inside the element is flattened
      // to plain text.
      Value = xmlNode.InnerText;
      return true;
    }

    public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
    {
      xmlElement.InnerText = Value;
      return true;
    }
    #endregion

    #region Properties
    public string Description
    {
      get { return Value; }
    }

    public string Type
    {
      get { return ElementName; }
    }

    public string Value { get; set; }

    public ValueFormat Format
    {
      get { return ValueFormat.String; }
    }

    public bool IsConfigurable
    {
      get { return true; }
    }

    /// <summary>
    /// Level of indentation in the rule builder
    /// </summary>
    public int Level { get; set; }

    public ReaderDataType ReaderDataType
    {
      get { return ReaderDataType.None; }
    }
    #endregion
  }
}
