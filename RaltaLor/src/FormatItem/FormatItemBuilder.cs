/*
 * Supplies the format items offered for each data source: extracted text, field codes, key
 * presses, conditionals, barcodes, AAMVA, MRZ, MSR, images, image paths and smart cards. Most
 * lists are built on first call and cached in static fields, so every caller gets the same list
 * and the same item instances. An independent item comes from its Clone. Image and image-path
 * lists are cached but emptied and refilled on each call, while extracted-text and barcode lists
 * are new every time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaltaLor.DataAccess;
using RaltaLor.Model;

namespace RaltaLor.FormatItem
{
    public static class FormatItemBuilder
    {
        /// <summary>
        /// Makes one extracted-text item per template region, in region order, and copies the
        /// region's Id onto the item so each item stays matched to its region.
        /// </summary>
        public static List<IFormatItem> GetExtractedTextItems(Template template)
        {
            List<IFormatItem> listItems = new List<IFormatItem>();
            foreach(Region region in template.Regions)
            {
                FormatItemExtractedText formatItem = new FormatItemExtractedText();
                formatItem.Region = region;
                formatItem.Id = region.Id;

                listItems.Add(formatItem);
            }
            return listItems;
        }

        private static List<IFormatItem> _fieldCodeItems;
        /// <summary>
        /// Builds thirteen items once, in this order. First comes free text with a placeholder,
        /// then time and date items set to index 0 of their own FormatStrings lists. Last come ten
        /// field codes, whose Value strings go to FormatItemFieldCode as they stand.
        /// </summary>
        public static List<IFormatItem> GetFieldCodeItems()
        {
            if(_fieldCodeItems == null)
            {
                _fieldCodeItems = new List<IFormatItem>();

                IFormatItem item = new FormatItemText();
                item.Value = "[Enter text here]";
                _fieldCodeItems.Add(item);

                item = new FormatItemTime();
                item.Value = FormatItemTime.FormatStrings[0];
                _fieldCodeItems.Add(item);

                item = new FormatItemDate();
                item.Value = FormatItemDate.FormatStrings[0];
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Year"; 
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Long Month Name"; 
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Short Month Name";
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Month Number"; 
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Long Day Name"; 
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Short Day Name"; 
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Day Number"; 
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Workstation"; 
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "User"; 
                _fieldCodeItems.Add(item);

                item = new FormatItemFieldCode();
                item.Value = "Domain";
                _fieldCodeItems.Add(item);
            }
            return _fieldCodeItems;
        }

        private static List<IFormatItem> _keyPressItems;
        /// <summary>
        /// Wraps one key as a key-press item; every call is in the palette builder below.
        /// </summary>
        private static void Add(List<IFormatItem> list, Keys key)
        {
            list.Add(new FormatItemKeyPress(key));
        }
        /// <summary>
        /// Twenty-six keys, built once, in the order added: Space, Tab, Return, Backspace and
        /// Delete, then the arrows, Page Up, Home, End, Caps Lock, Escape and F1 to F12.
        /// </summary>
        public static List<IFormatItem> GetKeyPressItems()
        {
            if(_keyPressItems == null)
            {
                _keyPressItems = new List<IFormatItem>();

                Add(_keyPressItems, Keys.Space);
                Add(_keyPressItems, Keys.Tab);
                Add(_keyPressItems, Keys.Return);
                Add(_keyPressItems, Keys.Back);

                Add(_keyPressItems, Keys.Delete);

                Add(_keyPressItems, Keys.Left);
                Add(_keyPressItems, Keys.Right);
                Add(_keyPressItems, Keys.Up);
                Add(_keyPressItems, Keys.Down);

                Add(_keyPressItems, Keys.Prior); // Page Up
                Add(_keyPressItems, Keys.Home);

                Add(_keyPressItems, Keys.End);
                Add(_keyPressItems, Keys.Capital); // Caps Lock

                Add(_keyPressItems, Keys.Escape);

                Add(_keyPressItems, Keys.F1);
                Add(_keyPressItems, Keys.F2);
                Add(_keyPressItems, Keys.F3);
                Add(_keyPressItems, Keys.F4);
                Add(_keyPressItems, Keys.F5);
                Add(_keyPressItems, Keys.F6);
                Add(_keyPressItems, Keys.F7);
                Add(_keyPressItems, Keys.F8);
                Add(_keyPressItems, Keys.F9);
                Add(_keyPressItems, Keys.F10);
                Add(_keyPressItems, Keys.F11);
                Add(_keyPressItems, Keys.F12);

            }
            return _keyPressItems;
        }

        /// <summary>
        /// The three conditional markers, cached in If, Else, EndIf order; being shared instances,
        /// they are the same objects on every call.
        /// </summary>
        public static List<IFormatItem> GetConditionalItems()
        {
            if(_conditionalItems == null)
            {
                _conditionalItems = new List<IFormatItem>
                {
                    new FormatItemConditionalIf(),
                    new FormatItemConditionalElse(),
                    new FormatItemConditionalEndIf()
                };
            }
            return _conditionalItems;
        }

        private static List<IFormatItem> _conditionalItems;

        /// <summary>
        /// Not cached: each call returns a new list holding new type and content items. The
        /// configurable field item FormatItemBarCodeInfo is not in it.
        /// </summary>
        public static List<IFormatItem> GetBarCodeItems()
        {
            return new List<IFormatItem>
            {
                new FormatItemBarCodeType(),
                new FormatItemBarCodeContent()
            };
        }

        private static List<IFormatItem> _aamvaItems;
        /// <summary>
        /// One item per AAMVA field in Enum.GetValues order, which sorts by underlying value; the
        /// FormatItemAAMVA constructor sets each item's Value to the field's enum name.
        /// </summary>
        public static List<IFormatItem> GetAAMVAItems()
        {
            if(_aamvaItems == null)
            {
                _aamvaItems = new List<IFormatItem>();
                foreach(PDF417_AAMVA_DataType field in Enum.GetValues(typeof(PDF417_AAMVA_DataType)))
                {
                    _aamvaItems.Add(new FormatItemAAMVA(field));
                }
            }
            return _aamvaItems;
        }

        private static List<IFormatItem> _mrzItems;
        /// <summary>
        /// One item per MrzDataType value, built once. It differs from GetRfidMrzItems only in the
        /// second constructor argument, false here and true there; both use MRZFormat.Unformatted.
        /// </summary>
        public static List<IFormatItem> GetMrzItems()
        {
            if(_mrzItems == null)
            {
                _mrzItems = new List<IFormatItem>();
                foreach(MrzDataType field in Enum.GetValues(typeof(MrzDataType)))
                {
                    _mrzItems.Add(new FormatItemMRZ(field, false, MRZFormat.Unformatted));
                }
            }
            return _mrzItems;
        }

        private static List<IFormatItem> _msrItems;
        /// <summary>
        /// One item per MsrDataType value, built once.
        /// </summary>
        public static List<IFormatItem> GetMsrItems()
        {
            if(_msrItems == null)
            {
                _msrItems = new List<IFormatItem>();
                foreach(MsrDataType field in Enum.GetValues(typeof(MsrDataType)))
                {
                    _msrItems.Add(new FormatItemMSR(field));
                }
            }
            return _msrItems;
        }

        private static List<IFormatItem> _rfidMrzItems;
        public static List<IFormatItem> GetRfidMrzItems()
        {
            if(_rfidMrzItems == null)
            {
                _rfidMrzItems = new List<IFormatItem>();
                foreach(MrzDataType field in Enum.GetValues(typeof(MrzDataType)))
                {
                    _rfidMrzItems.Add(new FormatItemMRZ(field, true, MRZFormat.Unformatted));
                }
            }
            return _rfidMrzItems;
        }

        private static List<IFormatItem> _imageItems;
        /// <summary>
        /// Passes ReaderDataType.All, so each image kind whose flag All includes is listed.
        /// </summary>
        public static List<IFormatItem> GetImageItems()
        {
            return GetImageItems(ReaderDataType.All);
        }

        /// <summary>
        /// The cached list is cleared and refilled rather than replaced, so a list from an earlier
        /// call changes to match the latest flags. Kinds are tested one flag at a time in a fixed
        /// order. For example, ColourImage | RFIDImage gives two items, colour first, and a value
        /// with none of the five flags gives an empty list.
        /// </summary>
        public static List<IFormatItem> GetImageItems(ReaderDataType readerDataTypes)
        {
            if (_imageItems == null)
            {
                _imageItems = new List<IFormatItem>();
            }
            else
            {
                _imageItems.Clear();
            }

            if (readerDataTypes.HasFlag(ReaderDataType.ColourImage))
            {
                _imageItems.Add(new FormatItemImage(ReaderDataType.ColourImage));
            }
            if (readerDataTypes.HasFlag(ReaderDataType.InfraRedImage))
            {
                _imageItems.Add(new FormatItemImage(ReaderDataType.InfraRedImage));
            }
            if (readerDataTypes.HasFlag(ReaderDataType.UltraVioletImage))
            {
                _imageItems.Add(new FormatItemImage(ReaderDataType.UltraVioletImage));
            }
            if (readerDataTypes.HasFlag(ReaderDataType.FaceDetectImage))
            {
                _imageItems.Add(new FormatItemImage(ReaderDataType.FaceDetectImage));
            }
            if (readerDataTypes.HasFlag(ReaderDataType.RFIDImage))
            {
                _imageItems.Add(new FormatItemImage(ReaderDataType.RFIDImage));
            }            
            return _imageItems;
        }

        private static List<IFormatItem> _imagePathItems;
        public static List<IFormatItem> GetImagePathItems()
        {
            return GetImagePathItems(null, ReaderDataType.All);
        }

        /// <summary>
        /// Every path item starts with the same folder: the configuration's ImagesFolder, or an
        /// empty string when no configuration is passed, as the parameterless overload does. Like
        /// GetImageItems, it refills one shared list on each call, in a fixed order of kinds.
        /// </summary>
        public static List<IFormatItem> GetImagePathItems(IConfigurableData configurationData, ReaderDataType readerDataTypes)
        {
            string defaultPath = string.Empty;
            if (configurationData != null)
            {
                defaultPath = configurationData.ImagesFolder;
            }

            if (_imagePathItems == null)
            {
                _imagePathItems = new List<IFormatItem>();
            }
            else
            {
                _imagePathItems.Clear();
            }

            if (readerDataTypes.HasFlag(ReaderDataType.ColourImagePath))
            {
                _imagePathItems.Add(new FormatItemImagePath(defaultPath, ReaderDataType.ColourImagePath));
            }
            if (readerDataTypes.HasFlag(ReaderDataType.InfraRedImagePath))
            {
                _imagePathItems.Add(new FormatItemImagePath(defaultPath, ReaderDataType.InfraRedImagePath));
            }
            if (readerDataTypes.HasFlag(ReaderDataType.UltraVioletImagePath))
            {
                _imagePathItems.Add(new FormatItemImagePath(defaultPath, ReaderDataType.UltraVioletImagePath));
            }
            if (readerDataTypes.HasFlag(ReaderDataType.FaceDetectImagePath))
            {
                _imagePathItems.Add(new FormatItemImagePath(defaultPath, ReaderDataType.FaceDetectImagePath));
            }
            if (readerDataTypes.HasFlag(ReaderDataType.RFIDImagePath))
            {
                _imagePathItems.Add(new FormatItemImagePath(defaultPath, ReaderDataType.RFIDImagePath));
            }
            return _imagePathItems;
        }

        private static List<IFormatItem> _smartCardItems;
        /// <summary>
        /// Two items, card type then ATR, built once.
        /// </summary>
        public static List<IFormatItem> GetSmartCardItems()
        {
            if(_smartCardItems == null)
            {
                _smartCardItems = new List<IFormatItem>();
                _smartCardItems.Add(new FormatItemSmartCard(SmartCardDataType.CardType));
                _smartCardItems.Add(new FormatItemSmartCard(SmartCardDataType.ATR));
            }
            return _smartCardItems;
        }
    }
}
