/*
 * Holds one condition of a conditional block: a left-hand format item, an operator string and a
 * right-hand text. ConditionalOperators offers the operator choices for a value format, and the If
 * takes its ReaderDataType from its LHS item. LoadFromXml and SaveToXml use the child elements
 * LHS, Operator and RHS, and hand the LHS item to the serialiser, so any item type can sit there.
 * FormatItemHelpers.UpdateLevels raises the nesting depth after each If.
 */
using System.Diagnostics;
using System;
using RaltaLor.Model;
using System.Xml;
using System.Collections.Generic;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Format item for an Conditional If item
    /// </summary>
    public class FormatItemConditionalIf : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "If";

        /// <summary>
        /// Built on first use and then shared by every caller, so a change to a returned list
        /// changes the offered operators everywhere.
        /// </summary>
        private static List<string> _conditionalOperatorsString;
        private static List<string> _conditionalOperatorsDate;

        public const string EqualsOperator = @"=";
        public const string NotEqualsOperator = @"!=";
        public const string ContainsOperator = @"Contains";
        public const string GreaterThanOperator = @">";
        public const string LessThanOperator = @"<";
        public const string AgeOperator = @"Check Age >=";
        public const string LessThanAgeOperator = @"Check Age <";
        public const string ValidityOperator = @"Check Validity >=";
        public const string LessThanValidityOperator = @"Check Validity <";

        public IFormatItem Clone()
        {
            // LHS is assigned rather than cloned, so the copy and the original refer to the same
            // left-hand item.
            return new FormatItemConditionalIf() { Value = this.Value, LHS = this.LHS, ComparisonOperator = this.ComparisonOperator, RHS = this.RHS };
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
            get { return true; }
        }

        public IFormatItem LHS { get; set; }

        public string ComparisonOperator { get; set; }

        public string RHS { get; set; }

        public int Level { get; set; }

        public ReaderDataType ReaderDataType
        {
            get
            {
                if (LHS == null)
                {
                    return ReaderDataType.None;
                }

                return LHS.ReaderDataType;
            }
        }

        /// <summary>
        /// Returns the string list for ValueFormat.String and the date list for ValueFormat.Date;
        /// any other format, such as None, gives null, so callers must check before use.
        /// </summary>
        public static List<string> ConditionalOperators(ValueFormat valueFormat)
        {
            if (_conditionalOperatorsString == null)
            {
                _conditionalOperatorsString = new List<string>();

                // Same text as EqualsOperator.
                _conditionalOperatorsString.Add(@"=");
                _conditionalOperatorsString.Add(NotEqualsOperator);
                _conditionalOperatorsString.Add(ContainsOperator);
            }

            if (_conditionalOperatorsDate == null)
            {
                _conditionalOperatorsDate = new List<string>();

                _conditionalOperatorsDate.Add(@"=");
                _conditionalOperatorsDate.Add(NotEqualsOperator);
                _conditionalOperatorsDate.Add(GreaterThanOperator);
                _conditionalOperatorsDate.Add(LessThanOperator);
                _conditionalOperatorsDate.Add(AgeOperator);
                _conditionalOperatorsDate.Add(LessThanAgeOperator);
                _conditionalOperatorsDate.Add(ValidityOperator);
                _conditionalOperatorsDate.Add(LessThanValidityOperator);
            }

            if (valueFormat == ValueFormat.String)
            {
                return _conditionalOperatorsString;
            }
            else if (valueFormat == ValueFormat.Date)
            {
                return _conditionalOperatorsDate;
            }
            else
            {
                return null;
            }
        }

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            // Children are matched by name; any other child is ignored, and a missing one leaves
            // its property unchanged.
            foreach (Object obj in xmlNode.ChildNodes)
            {
                XmlNode node = obj as XmlNode;

                if (node.Name == @"LHS")
                {
                    if (node.FirstChild != null)
                    {
                        XmlNode firstChild = node.FirstChild;

                        // Whitespace nodes kept by the XML reader can come before the item
                        // element, so they are stepped over to reach it.
                        while (firstChild.Name == @"#whitespace")
                        {
                            firstChild = firstChild.NextSibling;
                        }

                        // No region list is passed, so the LHS item is loaded without one.
                        LHS = formatItemSerialiser.LoadFromXmlDocument(firstChild, null);
                    }
                }
                else if (node.Name == @"Operator")
                {
                    ComparisonOperator = node.InnerText;
                }
                else if (node.Name == @"RHS")
                {
                    RHS = node.InnerText;
                }
            }

            return true;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            // The LHS element is always written; when LHS is null it stays empty, and on load an
            // empty LHS has no first child, which leaves LHS unset.
            XmlElement xmlElementLHS = xmlDocument.CreateElement(@"LHS");
            xmlElement.AppendChild(xmlElementLHS);
            if (LHS != null)
            {
                formatItemSerialiser.SaveToXmlDocument(LHS, xmlDocument, xmlElementLHS);
            }

            XmlElement xmlOperator = xmlDocument.CreateElement(@"Operator");
            xmlOperator.InnerText = ComparisonOperator;
            xmlElement.AppendChild(xmlOperator);

            // Value is not written, so only LHS, Operator and RHS survive a save and load.
            XmlElement xmlElementRHS = xmlDocument.CreateElement(@"RHS");
            xmlElement.AppendChild(xmlElementRHS);
            xmlElementRHS.InnerText = RHS;

            return true;
        }        
    }
}
