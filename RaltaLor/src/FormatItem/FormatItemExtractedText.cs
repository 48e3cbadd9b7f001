/*
 * Outputs text read from a region, looked up by Id in a list of extracted results and optionally
 * narrowed by a regular expression. LoadFromXml binds the item to a Region from the list it is
 * given. Value and Description read that Region's name, so an item must be loaded or have Region
 * set before most members work.
 */
using RaltaLor.Model;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using System;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Format item for Extracted Text (previously known as "Input")
    /// </summary>    
    public class FormatItemExtractedText : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "Input";

        /// <summary>
        /// Public field set by LoadFromXml to the matching region; both Value and Clone read it.
        /// </summary>
        public Region Region;

        public IFormatItem Clone()
        {
            // Throws if Region is null.
            return new FormatItemExtractedText() { Id = this.Id, Region = this.Region.Clone(), RegularExpression = this.RegularExpression };
            
        }

        public string Description
        {
            get { return Value; }
        }

        public string Type
        {
            get { return ElementName; }
        }

        public string Value
        {
            get { return Region.Name; }
            // Value comes only from the Region name, so any set throws.
            set { throw new Exception(ElementName + " - Attempted to set the Value property"); }
        }        

        public ValueFormat Format
        {
            get { return ValueFormat.String; }
        }

        public string Id { get; set; }
        
        public string RegularExpression { get; set; }

        public bool IsConfigurable
        {
            get { return true; }
        }

        public int Level { get; set; }

        public ReaderDataType ReaderDataType
        {
            get { return ReaderDataType.None; }
        }

        /// <summary>
        /// Walks data for entries whose Id equals this Id. Without a regular expression the first
        /// such entry's text is returned; with one, its first capture group is returned, e.g.
        /// pattern No: (\d+) on text No: 42 gives 42. No match, or a match with no group, moves on
        /// to the next entry with that Id, and null data or no usable entry gives an empty string.
        /// </summary>
        public string GetFormattedValue(List<ExtractedTextDetails> data)
        {
            if (data != null)
            {
                bool useRegEx = !string.IsNullOrEmpty(RegularExpression);

                foreach (ExtractedTextDetails ocrResult in data)
                {
                    if (ocrResult.Id == Id)
                    {
                        if (!useRegEx)
                        {
                            return ocrResult.Text;
                        }
                        else
                        {
                            try
                            {
                                // An invalid pattern throws here and yields the error text
                                // instead.
                                Regex rx = new Regex(RegularExpression);
                                Match m = rx.Match(ocrResult.Text);

                                if (m.Success && m.Groups.Count > 1)
                                {
                                    return m.Groups[1].Value;
                                }
                            }
                            catch (Exception)
                            {                                
                                return "[Error: invalid regular expression]";
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            // The Id attribute must name a region in Regions; without it, or with no such region,
            // nothing is set and false is returned.
            XmlAttribute xmlAttributeId = xmlNode.Attributes.GetNamedItem("Id") as XmlAttribute;
            if (xmlAttributeId != null)
            {
                foreach (Region region in Regions)
                {
                    if (region.Id == xmlAttributeId.Value)
                    {
                        Region = region;
                        Id = xmlAttributeId.Value;

                        XmlAttribute xmlAttributeRegEx = xmlNode.Attributes.GetNamedItem("RegEx") as XmlAttribute;
                        if (xmlAttributeRegEx != null)
                        {
                            // RegEx is optional; when it is absent, RegularExpression keeps its
                            // current value.
                            RegularExpression = xmlAttributeRegEx.InnerText;
                        } 

                        return true;
                    }
                }
            }

            return false;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            // The region name goes in the inner text, but loading finds the region by the Id
            // attribute alone.
            xmlElement.InnerText = Value;
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Id", Id);
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "RegEx", RegularExpression);

            return true;
        }      
    }
}
