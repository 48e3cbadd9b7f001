/*
 * Stands for the file path of one reader image, picked by a single image-path flag, together with
 * the folder it is saved to. GlobalFolderPath is the folder given at construction and serves as
 * the fallback whenever FolderPath is empty on load or save. As with the image item, the private
 * ReaderDataType setter keeps Description and Value in step with the flag through a name map built
 * once.
 */
using System.Diagnostics;
using System;
using RaltaLor.Model;
using System.Collections.Generic;
using System.Xml;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// Format item for an image path
    /// </summary>
    public class FormatItemImagePath : IFormatItem, IFormatItemSerialisation
    {
        private static Dictionary<ReaderDataType, string> _mapEnumNames;
        public const string ElementName = "ImagePath";

        private ReaderDataType _readerDataType;

        /// <summary>
        /// Fixed at construction; the parameterless constructor makes it empty, so such an item has
        /// no fallback folder.
        /// </summary>
        private string GlobalFolderPath
        {
            get;
            set;
        }

        static FormatItemImagePath()
        {
            _mapEnumNames = EnumItemMap.Build<ReaderDataType>();
        }

        public FormatItemImagePath() : this(string.Empty, ReaderDataType.ColourImagePath)
        {
        }

        public FormatItemImagePath(string globalFolderPath, ReaderDataType readerDataType = ReaderDataType.ColourImagePath)
        {
            // The asserts require the argument to hold only image-path flags and at least one of
            // them.
            ReaderDataType flags = readerDataType & (ReaderDataType.ColourImagePath | ReaderDataType.InfraRedImagePath | ReaderDataType.UltraVioletImagePath | ReaderDataType.FaceDetectImagePath | ReaderDataType.RFIDImagePath);
            Trace.Assert(flags != 0);
            Trace.Assert(flags == readerDataType);
            ReaderDataType = flags;
            
            FolderPath = GlobalFolderPath = globalFolderPath;
        }

        public IFormatItem Clone()
        {
            // The clone gets the same fallback folder and type, and then Value and FolderPath are
            // copied over what the constructor set.
            return new FormatItemImagePath(GlobalFolderPath, ReaderDataType) { Value = this.Value, FolderPath = this.FolderPath };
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

        public string FolderPath { get; set; }

        public bool IsConfigurable
        {
            get { return true; }
        }
        
        public int Level { get; set; }

        public ReaderDataType ReaderDataType
        {
            get { return _readerDataType; }

            private set
            {
                // The fallback is the colour image path flag, so a fallen-back item still
                // matches the path flags.
                if (!_mapEnumNames.ContainsKey(value))
                {
                    // make it safe if it's an invalid image path type
                    value = ReaderDataType.ColourImagePath;
                }

                _readerDataType = value;
                Description = _mapEnumNames[value];
                Value = _readerDataType.ToString();
            }
        }

        public bool LoadFromXml(XmlNode xmlNode, IFormatItemSerialiser formatItemSerialiser, List<Region> Regions)
        {
            string type = formatItemSerialiser.ReadAttribute(xmlNode, "Value", "");
            string folder = formatItemSerialiser.ReadAttribute(xmlNode, "Folder", "");

            // Enum.Parse throws on an empty or unknown name, so a missing Value attribute ends the
            // load with an exception.
            ReaderDataType = (ReaderDataType)System.Enum.Parse(typeof(ReaderDataType), type);

            // An empty or missing Folder attribute takes the fallback folder given at
            // construction.
            if (!string.IsNullOrEmpty(folder))
            {
                FolderPath = folder;                
            }
            else
            {
                FolderPath = GlobalFolderPath;
            }                        

            return true;
        }

        public bool SaveToXml(XmlDocument xmlDocument, XmlElement xmlElement, IFormatItemSerialiser formatItemSerialiser)
        {
            // The same fallback applies on save, so the Folder attribute holds the fallback when
            // FolderPath is empty, and it is still empty if both are.
            String folder = !string.IsNullOrEmpty(FolderPath) ? FolderPath : GlobalFolderPath;
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Value", Value);
            formatItemSerialiser.AddAttribute(xmlDocument, xmlElement, "Folder", folder);
           
            return true;
        }
    }
}
