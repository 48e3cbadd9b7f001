/*
 * Stands for one image from the reader, picked by a single image flag of ReaderDataType. The
 * private ReaderDataType setter keeps Description, Value and the type in step by using a name map
 * built once from the enum. Value is therefore the flag's enum name, and it is what the XML Value
 * attribute stores.
 */
using System.Diagnostics;
using RaltaLor.Model;
using System.Xml;
using System.Collections.Generic;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Format item for images
    /// </summary>
    public class FormatItemImage : IFormatItem, IFormatItemSerialisation
    {
        private static Dictionary<ReaderDataType, string> _mapEnumNames;
        public const string ElementName = "Image";

        private ReaderDataType _readerDataType;

        static FormatItemImage()
        {
            _mapEnumNames = EnumItemMap.Build<ReaderDataType>();
        }

        public FormatItemImage(ReaderDataType readerDataType = ReaderDataType.ColourImage)
        {
            // Only image flags pass the mask, and the asserts require a non-zero result equal to
            // the input, so the argument must hold image flags and nothing else.
            ReaderDataType flags = readerDataType & (ReaderDataType.ColourImage | ReaderDataType.InfraRedImage | ReaderDataType.UltraVioletImage | ReaderDataType.FaceDetectImage | ReaderDataType.RFIDImage);
            Trace.Assert(flags != 0);
            Trace.Assert(flags == readerDataType);
            ReaderDataType = flags;
        }

        /// <summary>
        /// Only the type is carried over; Value and Description are rebuilt from it, and Level
        /// starts at zero.
        /// </summary>
        public IFormatItem Clone()
        {
            return new FormatItemImage(ReaderDataType);
        }

        public string Description { get; private set; }    

        public ValueFormat Format
        {
            get { return ValueFormat.None; }
        }

        public string Type
        {
            get { return ElementName; }
        }

        public string Value { get; set; }          

        public bool IsConfigurable
        {
            get { return false; }
        }

        public int Level { get; set; }

        public ReaderDataType ReaderDataType
        {
            get { return _readerDataType; }

            private set
            {
                // A value with no entry in the name map becomes ColourImage, so Description always
                // has a name.
                if (!_mapEnumNames.ContainsKey(value))
                {
                    // make it safe if it's an invalid image type
                    value = ReaderDataType.ColourImage;
                }

                _readerDataType = value;
                Description = _mapEnumNames[value];
                Value = _readerDataType.ToString();
            }
        }

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            string type = formatItemSerialiser.ReadAttribute(xmlNode, "Value", "");
            // Enum.Parse throws on an empty or unknown name, so a missing Value attribute fails
            // the load by an exception rather than by returning false.
            ReaderDataType = (ReaderDataType)System.Enum.Parse(typeof(ReaderDataType), type);

            return true;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
            return true;
        }
    }
}
