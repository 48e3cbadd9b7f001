/*
 * Describes one virtual keystroke, with modifier flags and a repeat count, and turns it into a
 * SendKeys string. Value keeps the key's name as text and KeyCode the parsed Keys value; the
 * constructors and SetValueAndKeycode set the two together. FormatItemHelpers.CompressKeyPresses
 * merges equal neighbouring presses by adding up their KeyCount, and GetFormattedValue expands
 * that count back into repeats. Modifiers and KeyCount are saved as attributes only when they
 * differ from the load defaults.
 */
using System.Collections.Generic;
using System;
using RaltaLor.Model;
using System.Windows.Forms;
using System.Xml;
using System.Text;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Format item for virtual keystrokes
    /// </summary>    
    public class FormatItemKeyPress : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "KeyPress";

        /// <summary>
        /// Leaves KeyCount at zero and Value null until LoadFromXml fills them, and a zero count
        /// formats as an empty string.
        /// </summary>
        public FormatItemKeyPress()
        {
        }

        public FormatItemKeyPress(string keyCodeString)
        {
            SetValueAndKeycode(keyCodeString);
            KeyCount = 1;
        }

        public FormatItemKeyPress(Keys key)
        {
            KeyCode = key;
            Value = key.ToString();          
            KeyCount = 1;
        }

        public IFormatItem Clone()
        {
            // The constructor sets Value from KeyCode, then the initialiser overwrites it with
            // this Value, so a Value that failed to parse is kept. Level is copied too.
            return new FormatItemKeyPress(KeyCode) 
            { 
                Value = this.Value, 
                KeyCount = this.KeyCount, 
                Level = this.Level, 
                Alt = this.Alt,
                Control = this.Control,
                Shift = this.Shift,
                Windows = this.Windows,
            };
        }

        public string Description
        {
            get
            {
                string value = Value;

                // Caps Lock replaces the key name, and modifiers are appended after it in a fixed
                // order; for example, Value A with Control and Shift reads A+Ctrl+Shift.
                if (KeyCode == Keys.Capital)
                {
                    value = @"Caps Lock";
                }
                if (Control)
                {
                    value += @"+Ctrl";
                }

                if (Shift)
                {
                    value += @"+Shift";
                }

                if (Alt)
                {
                    value += @"+Alt";
                }

                if (Windows)
                {
                    value += @"+Windows";
                }

                return value;
            }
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

        public Keys KeyCode
        {
            get;
            set;
        }

        public void SetValueAndKeycode(string keyCodeString)
        {
            try
            {
                // Value is assigned before parsing, so an unknown name is still kept as Value; the
                // exception is swallowed, and KeyCode keeps its earlier value, which is Keys.None
                // for a new item.
                Value = keyCodeString;
                KeyCode = (Keys)Enum.Parse(typeof(Keys), keyCodeString);
            }
            catch (Exception)
            {
            }
        }

        public bool IsConfigurable
        {
            get { return true; }
        }

        public int Level { get; set; }
        public int KeyCount { get; set; }
        public bool Control { get; set; }
        public bool Alt { get; set; }
        public bool Shift { get; set; }
        public bool Windows { get; set; }

        public ReaderDataType ReaderDataType
        {
            get { return ReaderDataType.None; }
        }

        // SendKeys format
        public string GetFormattedValue()
        {
            // combine keycount and modifiers
            StringBuilder sb = new StringBuilder();
            // Each press gets its own modifier prefixes, so Control with Value A and KeyCount 2
            // gives ^{A}^{A}. A KeyCount of zero or less gives an empty string.
            for (int i = 0; i < KeyCount; ++i)
            {
                if (Control)
                {
                    sb.Append("^");
                }

                if (Shift)
                {
                    sb.Append("+");
                }

                if (Alt)
                {
                    sb.Append("%");
                }

                if (Windows)
                {
                    sb.Append("#");
                }

                // Keys whose output differs from the enum name are mapped here; every other key is
                // sent as Value in braces, so those keys depend on Value matching a SendKeys code.
                switch(KeyCode)
                {
                    case Keys.Space:
                        // Space is sent as a literal space, not in braces.
                        sb.Append(" ");
                        break;

                    case Keys.Return:
                        sb.Append("{ENTER}");
                        break;

                    case Keys.Back:
                        sb.Append("{BACKSPACE}");
                        break;

                    case Keys.PageUp:
                        sb.Append("{PGUP}");
                        break;

                    case Keys.PageDown:
                        sb.Append("{PGDN}");
                        break;

                    case Keys.Capital:
                        sb.Append("{CAPSLOCK}");
                        break;

                    default:
                        sb.Append("{");
                        sb.Append(Value);
                        sb.Append("}");
                        break;
                }
            }            

            return sb.ToString();
        }

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            // Value is required; without it the item is left unset and false is returned.
            XmlAttribute xmlAttributeValue = xmlNode.Attributes.GetNamedItem("Value") as XmlAttribute;
            if (xmlAttributeValue != null)
            {
                SetValueAndKeycode(xmlAttributeValue.Value);

                // Missing modifier attributes read as false and a missing KeyCount as 1, and text
                // that is not a boolean or an integer makes Convert throw.
                Control = Convert.ToBoolean(formatItemSerialiser.ReadAttribute(xmlNode, "Control", @"false"));
                Alt = Convert.ToBoolean(formatItemSerialiser.ReadAttribute(xmlNode, "Alt", @"false"));
                Shift = Convert.ToBoolean(formatItemSerialiser.ReadAttribute(xmlNode, "Shift", @"false"));
                Windows = Convert.ToBoolean(formatItemSerialiser.ReadAttribute(xmlNode, "Windows", @"false"));
                KeyCount = Convert.ToInt32(formatItemSerialiser.ReadAttribute(xmlNode, "KeyCount", @"1"));
                return true;
            }

            return false;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, @"Value", Value);

            if (Control)
            {
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, @"Control", @"true");
            }

            if (Alt)
            {
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, @"Alt", @"true");
            }

            if (Shift)
            {
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, @"Shift", @"true");
            }

            if (Windows)
            {
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, @"Windows", @"true");
            }

            // A count of 1 is left out because load defaults to 1; by the same rule, a count of
            // zero saves without the attribute and reloads as 1.
            if (KeyCount > 1)
            {
                formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, @"KeyCount", KeyCount.ToString());
            }

            return true;
        }
    }
}
