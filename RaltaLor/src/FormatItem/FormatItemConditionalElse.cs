/*
 * Marks the Else point of a conditional block in a list of format items and holds no settings of
 * its own. Its XML load and save do nothing but return true, so it round-trips as a bare element,
 * and Clone copies only Value.
 */
using System.Diagnostics;
using System.Collections.Generic;
using RaltaLor.Model;
using System.Xml;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Format item for an Conditional Else item
    /// </summary>
    public class FormatItemConditionalElse : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "Else";

        public IFormatItem Clone()
        {
            return new FormatItemConditionalElse() { Value = this.Value };
        }

        public string Description
        {
            get { return ElementName; }
        }

        public string Type
        {
            get { return ElementName; }
        }

        public string Value { get; set; }

        public ValueFormat Format
        {
            get { return ValueFormat.None; }
        }

        public bool IsConfigurable
        {
            get { return false; }
        }

        /// <summary>
        /// Set by FormatItemHelpers.UpdateLevels to one less than the current If depth, never below
        /// zero, without changing that depth for the items that follow.
        /// </summary>
        public int Level { get; set; }

        public ReaderDataType ReaderDataType
        {
            get { return ReaderDataType.None; }
        }

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            return true;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            return true;
        }
    }
}
