using RaltaLor.Model;
using System;
using System.Collections.Generic;
using System.Xml;

namespace RaltaLor.FormatItem
{
    public class FormatItemMSR : IFormatItem, IFormatItemSerialisation
    {
        public const string ElementName = "MSR";

        string _value;
        MsrDataType _dataType;

        static Dictionary<MsrDataType, string> _mapDataTypeName;

        /// <summary>
        /// Leaves the data type unset until Value is assigned, as LoadFromXml does.
        /// </summary>
        public FormatItemMSR()
        {
        }

        public FormatItemMSR(MsrDataType dataType)
        {
            _value = Enum.GetName(typeof(MsrDataType), dataType);
            _dataType = dataType;
        }

        public IFormatItem Clone()
        {
            return new FormatItemMSR(_dataType);
        }

        #region IFormatItem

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
                // Throws for null, empty or unknown names; _value changes only after the parse
                // succeeds.
                _dataType = (MsrDataType)Enum.Parse(typeof(MsrDataType), value);
                _value = value;
            }
        }

        public ValueFormat Format
        {
            get
            {
                // Only the expiry date reports Date, although GetFormattedValue returns its text
                // exactly as read.
                if (_dataType == MsrDataType.ExpiryDate)
                {
                    return ValueFormat.Date;
                }
                return ValueFormat.String;
            }
        }

        /// <summary>
        /// No MSR field has options, which matches SaveToXml writing only Value.
        /// </summary>
        public bool IsConfigurable => false;

        public int Level { get; set; }

        public ReaderDataType ReaderDataType => ReaderDataType.MSR;

        static Dictionary<MsrDataType, string> MapDataTypeName
        {
            get
            {
                if (_mapDataTypeName == null)
                {
                    _mapDataTypeName = EnumItemMap.Build<MsrDataType>();
                }
                return _mapDataTypeName;
            }
        }

        #endregion

        //Overload function for not obfuscating the MSR data
        public string GetFormattedValue(MsrRawData msrRawData, MsrData msrData)
        {
            return GetFormattedValue(msrRawData, msrData, false);
        }

        public string GetFormattedValue(MsrRawData msrRawData, MsrData msrData, bool obfuscate)
        {
            string val = string.Empty;
            // A null msrData or msrRawData throws NullReferenceException on member access. The
            // catch leaves val as the empty string, so such a call returns "" instead of failing.
            try
            {
                switch (_dataType)
                {
                    case MsrDataType.AccountNumber:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(msrData.AccountNumber) : msrData.AccountNumber;
                            break;
                        }
                    case MsrDataType.CardHolder:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(msrData.CardHolder) : msrData.CardHolder;
                            break;
                        }
                    case MsrDataType.DiscretionaryData:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(msrData.DiscretionaryData) : msrData.DiscretionaryData;
                            break;
                        }
                    case MsrDataType.ExpiryDate:
                        {
                            val = msrData.ExpiryDate;
                            break;
                        }
                    case MsrDataType.LineOne:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(msrRawData.LineOneData) : msrRawData.LineOneData;
                            break;
                        }
                    case MsrDataType.LineTwo:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(msrRawData.LineTwoData) : msrRawData.LineTwoData;
                            break;
                        }
                    case MsrDataType.LineThree:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(msrRawData.LineThreeData) : msrRawData.LineThreeData;
                            break;
                        }
                    case MsrDataType.PVV:
                        {
                            val = obfuscate ? DataObfuscation.Obfuscate(msrData.PVV) : msrData.PVV;
                            break;
                        }
                    case MsrDataType.RawMSR:
                        {
                            // Joins the three tracks with no separator; string concatenation
                            // treats a null track as empty.
                            string result = msrRawData.LineOneData + msrRawData.LineTwoData + msrRawData.LineThreeData;
                            val = obfuscate ? DataObfuscation.Obfuscate(result) : result;
                            break;
                        }
                    case MsrDataType.ServiceCode:
                        {
                            val = msrData.ServiceCode;
                            break;
                        }
                }
            }
            catch (NullReferenceException)
            {
            }

            return val;
        }

        #region IFormatItemSerialisation

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            // Only Value is stored. An empty or unknown name throws from the setter, and the
            // serialiser's catch turns that into a null item.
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
