/*
 * Turns a template's flat list of format items into output text segments, inserting images and
 * writing image files along the way. CreateTree must run first: it folds the list into a tree
 * where each If item owns its true and false branches, and stores that tree in _tree for reuse.
 * Each public FormatData call clears the image-path cache, walks the tree depth-first, and has
 * GetFormattedOutput render each plain item from the document data passed in. Text gathers in one
 * StringBuilder that is cut into a new segment at each displayed image, while a parallel list
 * collects a masked copy of the same text.
 */
namespace RaltaLor.FormatItem
{
    using RaltaLor.DataAccess;
    using RaltaLor.Model;
    using RaltaLor;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Media.Imaging;

    public class DataParser
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Supplies the filename settings and image file format used when an image-path item writes
        /// a file; it stays null with the parameterless constructor, so templates with image-path
        /// items need the other constructor.
        /// </summary>
        private readonly IConfigurableData _configurationData;
        /// <summary>
        /// For each image channel, holds the (real path, masked path) pairs written during the
        /// current FormatData call, so a later item for the same channel and folder reuses that
        /// file instead of writing another; Tuple compares by value, so a repeated pair is stored
        /// once.
        /// </summary>
        private Dictionary<ReaderDataType, HashSet<Tuple<string, string>>> _imagePaths;
        /// <summary>
        /// Root nodes built by CreateTree; null until then, and reused by each later FormatData
        /// call.
        /// </summary>
        private List<FormatItemTreeNode> _tree;
        #region Constructor
        /// <summary>
        /// Fills the image-path cache with its five empty channel sets before any lookup can
        /// happen.
        /// </summary>
        public DataParser() {
            ResetImagePaths();
        }

        public DataParser(IConfigurableData configurationData) : this() {
            this._configurationData = configurationData;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// One dictionary is kept for the object's life; Clear must come before the Adds because
        /// Dictionary.Add throws on a key already present, and channels not added here have no set,
        /// which GetFormattedOutput logs as unsupported.
        /// </summary>
        private void ResetImagePaths() {
            if (this._imagePaths == null) {
                this._imagePaths = new Dictionary<ReaderDataType, HashSet<Tuple<string, string>>>();
            }
            _imagePaths.Clear();
            _imagePaths.Add(ReaderDataType.ColourImagePath, new HashSet<Tuple<string, string>>());
            _imagePaths.Add(ReaderDataType.InfraRedImagePath, new HashSet<Tuple<string, string>>());
            _imagePaths.Add(ReaderDataType.UltraVioletImagePath, new HashSet<Tuple<string, string>>());
            _imagePaths.Add(ReaderDataType.FaceDetectImagePath, new HashSet<Tuple<string, string>>());
            _imagePaths.Add(ReaderDataType.RFIDImagePath, new HashSet<Tuple<string, string>>());
        }
        /// <summary>
        /// Consumes items from the shared enumerator into tree until it meets an Else or EndIf,
        /// leaving that marker as Current for the caller, and returns true on every path. The
        /// enumerator goes by ref because List&lt;T&gt;.Enumerator is a struct, so a copy would
        /// advance only the nested call's own position. Example: If, A, Else, B, EndIf, C gives an
        /// If node with TrueNodes [A] and FalseNodes [B], then C as its sibling.
        /// </summary>
        static private bool BuildTree(List<FormatItemTreeNode> tree, ref List<IFormatItem>.Enumerator iterator) {
            while (iterator.MoveNext()) {

                // Else and EndIf are markers, never stored as nodes; at the root, one with no open
                // If ends the whole build and the items after it are dropped.
                if (iterator.Current is FormatItemConditionalElse)
                    return true;

                if (iterator.Current is FormatItemConditionalEndIf)
                    return true;

                FormatItemTreeNode node = new FormatItemTreeNode(iterator.Current);
                tree.Add(node);

                if (iterator.Current is FormatItemConditionalIf) {
                    // The true branch runs until its closing marker; if that marker is EndIf, the
                    // while below is skipped.
                    BuildTree(node.TrueNodes, ref iterator);

                    // Each Else met before EndIf builds further into the same FalseNodes; once the
                    // items run out, Current is no longer an Else and the loop ends.
                    while (iterator.Current is FormatItemConditionalElse) {
                        BuildTree(node.FalseNodes, ref iterator);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Renders one non-conditional item, returning its plain text and writing the masked form
        /// through the ref parameter. Types are tested in order and the first match wins; types
        /// with no masked variant copy the plain result, and unmatched items fall through to their
        /// raw Value.
        /// </summary>
        private string GetFormattedOutput(IFormatItem formatItem, Dictionary<ReaderDataType, BitmapImageData> imagePathData, MrzData mrzData, MsrRawData msrRawData, MsrData msrData
                                            , List<BarCodeData> barCodeData, AamvaData aamvaData, DeviceCardType currentCardType, string ATR, MrzData rfidMrzData, List<ExtractedTextDetails> data, ref string obfuscatedOutput) {
            string result = string.Empty;

            if (formatItem is FormatItemExtractedText) {
                result = (formatItem as FormatItemExtractedText).GetFormattedValue(data);
            }
            else if (formatItem is FormatItemMRZ) {
                var MRZFormatItem = (formatItem as FormatItemMRZ);
                // IsRFID chooses which of the two MRZ sources is read; the second call passes true
                // to get the masked text.
                result = MRZFormatItem.GetFormattedValue(MRZFormatItem.IsRFID ? rfidMrzData : mrzData);
                obfuscatedOutput = MRZFormatItem.GetFormattedValue(MRZFormatItem.IsRFID ? rfidMrzData : mrzData, true);
                // Both forms are trimmed except for ReverseRawContent, whose spacing is kept as
                // produced.
                if (MRZFormatItem.DataType != MrzDataType.ReverseRawContent && !String.IsNullOrEmpty(result)) {
                    result = result.Trim();
                    obfuscatedOutput = obfuscatedOutput.Trim();
                }
            }
            else if (formatItem is FormatItemMSR) {
                result = (formatItem as FormatItemMSR).GetFormattedValue(msrRawData, msrData);
                obfuscatedOutput = (formatItem as FormatItemMSR).GetFormattedValue(msrRawData, msrData, true);
                // Unlike MRZ, MSR output is trimmed whenever it is non-empty.
                if (!String.IsNullOrEmpty(result)) {
                    result = result.Trim();
                    obfuscatedOutput = obfuscatedOutput.Trim();
                }
            }
            else if (formatItem is FormatItemBarCodeType) {
                result = (formatItem as FormatItemBarCodeType).GetFormattedValue(barCodeData);
                // Barcode type names get no masking, so both outputs match.
                obfuscatedOutput = result;
            }
            else if (formatItem is FormatItemBarCodeContent) {
                result = (formatItem as FormatItemBarCodeContent).GetFormattedValue(barCodeData);
                obfuscatedOutput = (formatItem as FormatItemBarCodeContent).GetFormattedValue(barCodeData, true);
            }
            else if (formatItem is FormatItemAAMVA) {
                result = (formatItem as FormatItemAAMVA).GetFormattedValue(aamvaData);
                obfuscatedOutput = (formatItem as FormatItemAAMVA).GetFormattedValue(aamvaData, true);
            }
            else if (formatItem is FormatItemDate) {
                result = (formatItem as FormatItemDate).GetFormattedValue();
                obfuscatedOutput = result;
            }
            else if (formatItem is FormatItemFieldCode) {
                result = (formatItem as FormatItemFieldCode).GetFormattedValue();
                obfuscatedOutput = (formatItem as FormatItemFieldCode).GetFormattedValue(true);
            }
            else if (formatItem is FormatItemKeyPress) {
                result = (formatItem as FormatItemKeyPress).GetFormattedValue();
                obfuscatedOutput = result;
            }
            else if (formatItem is FormatItemText) {
                result = (formatItem as FormatItemText).Value;
                obfuscatedOutput = result;
            }
            else if (formatItem is FormatItemSmartCard) {
                result = (formatItem as FormatItemSmartCard).GetFormattedValue(currentCardType, ATR);
                obfuscatedOutput = result;
            }
            else if (formatItem is FormatItemTime) {
                result = (formatItem as FormatItemTime).GetFormattedValue();
                obfuscatedOutput = result;
            }
            else if (formatItem is FormatItemImagePath) {  // For screen and file based output
                FormatItemImagePath imgPath = (formatItem as FormatItemImagePath);
                var imgEncoder = new PngBitmapEncoder();
                BitmapImage currentImage = null;
                // Plain and masked names are built side by side so both paths share folder,
                // channel suffix and extension.
                StringBuilder fileName = new StringBuilder();
                StringBuilder fileNameObfuscated = new StringBuilder();
                string fullPath = string.Empty;
                string fullPathObfuscated = string.Empty;

                // Get the correct image to create
                try {
                    // Looks for a file already written in this call for the same channel and
                    // folder; the loop has no break, so the last match wins. A channel missing
                    // from _imagePaths throws KeyNotFoundException, which is logged and treated as
                    // no match.
                    foreach (Tuple<string, string> pair in _imagePaths[formatItem.ReaderDataType]) {
                        // Case-insensitive folder match against the directory part of a stored
                        // path, which was formed by combining FolderPath with a file name.
                        if (string.Compare(Path.GetDirectoryName(pair.Item1), imgPath.FolderPath, true) == 0) {
                            fullPath = pair.Item1;
                            fullPathObfuscated = pair.Item2;
                        }
                    }
                }
                catch {
                    _logger.Error("{0} is not supported for image paths", formatItem.ReaderDataType.ToString());
                }

                // Did we match the folder ?
                if (fullPath == string.Empty) {
                    // No cached file for this channel and folder: build a new name, record it and
                    // write the image.
                    string colourString = string.Empty;
                    string fileExtension = string.Empty;

                    // Create the filename
                    RaltaLor.DataAccess.VideoOCRWrapper.CreateFileName(this._configurationData, fileName, mrzData, fileNameObfuscated);
                    fileName.Replace("*", "_");     // remove any asterisks from the filename        
                    fileNameObfuscated.Replace("*", "_");   // number of asterisks reflects obfuscation
                    fileNameObfuscated.Replace("#", "*");   // Obfuscation asterisks, use fileNameObfuscated here
                    // Work out the image channel
                    switch (formatItem.ReaderDataType) {
                        // Each channel adds its suffix, so a base name "scan" for the colour
                        // channel becomes "scan_Colour" before the extension; other channels add
                        // nothing.
                        case ReaderDataType.ColourImagePath: colourString = "_Colour"; break;
                        case ReaderDataType.InfraRedImagePath: colourString = "_InfraRed"; break;
                        case ReaderDataType.UltraVioletImagePath: colourString = "_Ultraviolet"; break;
                        case ReaderDataType.FaceDetectImagePath: colourString = "_FaceDetect"; break;
                        case ReaderDataType.RFIDImagePath: colourString = "_Rfid"; break;
                    }

                    // The extension is the configured format's enum member name after a dot, so
                    // its letter case follows that name.
                    fileExtension = "." + this._configurationData.ImageFileFormat.ToString();

                    fileName.Append(colourString);
                    fileName.Append(fileExtension);
                    fileNameObfuscated.Append(colourString);
                    fileNameObfuscated.Append(fileExtension);
                    // Form the final path
                    fullPath = Path.Combine(imgPath.FolderPath, fileName.ToString());
                    // The masked path uses the same folder, so only the file-name part differs
                    // from fullPath.
                    fullPathObfuscated = Path.Combine(imgPath.FolderPath, fileNameObfuscated.ToString());

                    // Get the image to write
                    try {
                        // A channel missing from imagePathData throws here; the failure is logged
                        // and currentImage stays null rather than the exception being rethrown.
                        currentImage = imagePathData[formatItem.ReaderDataType].Bitmap;
                    }
                    catch (Exception) {
                        _logger.Warn("No image data found for data type {0}", formatItem.ReaderDataType.ToString());
                        currentImage = null;
                    }

                    // The path is recorded before encoding, so a later item for the same channel
                    // and folder reuses it even if this write fails.
                    try {
                        //add new path
                        _imagePaths[formatItem.ReaderDataType].Add(new Tuple<string, string>(fullPath, fullPathObfuscated));

                        imgEncoder.Frames.Add(BitmapFrame.Create(currentImage));

                        // FileMode.Create replaces any file already at fullPath.
                        using (var saveStream = new FileStream(fullPath, FileMode.Create)) {
                            imgEncoder.Save(saveStream);
                        }

                    }
                    catch (Exception Exc) {
                        // Write errors are only logged; the item still outputs the computed path.
                        _logger.Error("Error while writing image file for {0}. {1}", formatItem.Value, Exc.Message);
                    }
                }

                // The item's text is the file path, not image data; the masked path goes to the
                // masked output.
                result = fullPath;
                obfuscatedOutput = fullPathObfuscated;
            }
            else {
                // We'll hit text formats here and return the input text
                result = formatItem.Value;
                // The raw Value is used unchanged for both outputs.
                obfuscatedOutput = result;
            }

            return result;
        }
        /// <summary>
        /// Recursive walk over one tree level that appends rendered text to stringBuilder and emits
        /// a (text so far, image) pair for each displayed image. Conditional branches recurse with
        /// the same builder and lists, so their output lands inline. The masked-strings list holds
        /// one entry per segment, and its last entry is the one still being filled.
        /// </summary>
        void FormatData(StringBuilder stringBuilder, List<KeyValuePair<string, BitmapImage>> stringImagePairs, Dictionary<ReaderDataType, BitmapImageData> images, Dictionary<ReaderDataType, BitmapImageData> imagePathData
                                    , List<FormatItemTreeNode> tree, MrzData mrzData, MsrRawData msrRawData, MsrData msrData, List<BarCodeData> barCodeData, AamvaData aamvaData, DeviceCardType currentCardType, string ATR, MrzData rfidMrzData, List<ExtractedTextDetails> data, ref List<string> obfuscatedStrings) {

            // A null result list or an empty level produces nothing, which is how an empty branch
            // returns.
            if (stringImagePairs == null || tree == null || tree.Count == 0)
                return;

            foreach (var node in tree) {
                IFormatItem item = node.FormatItem;
                if (item is FormatItemConditionalIf) {
                    bool valid = false;
                    FormatItemConditionalIf formatItemConditionalIf = item as FormatItemConditionalIf;
                    // Get the left hand side (LHS) of the comparison operator
                    IFormatItem LHSFormat = formatItemConditionalIf.LHS;
                    // With no LHS, the If node and both of its branches are skipped entirely.
                    if (LHSFormat != null) {
                        // Set to false for an unknown operator or LHS format, in which case
                        // neither branch is rendered.
                        bool supportedComparisonType = true;
                        // Check the type of LHS of the comparison operator
                        if (formatItemConditionalIf.LHS.Format == ValueFormat.String) {
                            string LHSStringOutput = string.Empty;
                            // The LHS is rendered like any other item and its masked form is
                            // discarded, so comparisons always see the plain text.
                            string LHSString = GetFormattedOutput(LHSFormat, imagePathData, mrzData, msrRawData, msrData, barCodeData, aamvaData, currentCardType, ATR, rfidMrzData, data, ref LHSStringOutput);
                            if (formatItemConditionalIf.ComparisonOperator == "=") {
                                // String operators compare ordinally and case-sensitively; for
                                // example LHS "GBR" with Contains and RHS "gb" gives false.
                                valid = LHSString == formatItemConditionalIf.RHS;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == "!=") {
                                valid = LHSString != formatItemConditionalIf.RHS;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == "Contains") {
                                valid = LHSString.Contains(formatItemConditionalIf.RHS);
                            }
                            else {
                                supportedComparisonType = false;
                            }
                        }
                        else if (formatItemConditionalIf.LHS.Format == ValueFormat.Date) {
                            string LHSStringOutput = string.Empty;
                            // The left side is parsed under the current culture; a date the
                            // document lacks, or one that can't be read, meets no condition.
                            DateTime LHSDateTime;
                            bool LHSIsDate = DateTime.TryParse(GetFormattedOutput(formatItemConditionalIf.LHS, imagePathData, mrzData, msrRawData, msrData, barCodeData, aamvaData, currentCardType, ATR, rfidMrzData, data, ref LHSStringOutput), out LHSDateTime);
                            DateTime RHSDateTime;
                            // Check for no RHS formatted date
                            if (String.IsNullOrEmpty(formatItemConditionalIf.RHS))
                                RHSDateTime = DateTime.Today;
                            else {
                                // Try to convert RHS from string to DateTime
                                try {
                                    // RHS is read as ddMMyyyy, so "01062024" gives 1 June 2024;
                                    // any other length gives today, and non-digits or an invalid
                                    // day or month throw and also fall back to today.
                                    RHSDateTime = DateConverters.DDMMYYYYConversion(formatItemConditionalIf.RHS);
                                }
                                catch (Exception) {
                                    RHSDateTime = DateTime.Today;
                                }
                            }
                            // Carry out comparison operator for DateTimes
                            if (formatItemConditionalIf.ComparisonOperator == "=") {
                                // Equality compares the whole DateTime, so an LHS text that
                                // carries a time of day will not equal the midnight RHS.
                                valid = LHSDateTime == RHSDateTime;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == "!=") {
                                valid = LHSDateTime != RHSDateTime;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == ">") {
                                valid = LHSDateTime > RHSDateTime;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == "<") {
                                valid = LHSDateTime < RHSDateTime;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == "Check Age >=") {
                                // Here RHS holds a number of years, not a date. With birth date
                                // 2000-06-01 and RHS 18, the condition is true from 2018-06-01.
                                short age = System.Convert.ToInt16(formatItemConditionalIf.RHS);
                                var validDate = LHSDateTime.Date.AddYears(age);
                                valid = validDate <= DateTime.Today;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == "Check Age <") {
                                // Opposite of the check above: true while the anniversary of that
                                // age still lies after today.
                                short age = System.Convert.ToInt16(formatItemConditionalIf.RHS);
                                var validDate = LHSDateTime.Date.AddYears(age);
                                valid = validDate > DateTime.Today;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == "Check Validity >=") {
                                // RHS must be a whole number that fits in a short, as for the age
                                // checks above; Convert.ToInt16 throws otherwise.
                                short expMonth = System.Convert.ToInt16(formatItemConditionalIf.RHS);
                                // Here RHS holds a number of months. RHS 6 means the left-hand
                                // date must fall six months or more from today.
                                DateTime validDate = System.DateTime.Today.AddMonths(expMonth);
                                valid = LHSDateTime >= validDate;
                            }
                            else if (formatItemConditionalIf.ComparisonOperator == "Check Validity <") {
                                // True when the LHS date falls before today plus RHS months, for
                                // example RHS 3 with an expiry next month.
                                short expMonth = System.Convert.ToInt16(formatItemConditionalIf.RHS);
                                DateTime validDate = System.DateTime.Today.AddMonths(expMonth);
                                valid = LHSDateTime < validDate;
                            }
                            else {
                                supportedComparisonType = false;
                            }
                            // An LHS that failed to parse holds DateTime.MinValue; this line
                            // forces the result false for every operator, so FalseNodes is what
                            // gets rendered.
                            valid = valid && LHSIsDate;
                        }
                        else {
                            supportedComparisonType = false;
                        }
                        // Carry out new tree comparison for valid comparisons and add nodes when comparison is true
                        if (supportedComparisonType) {
                            // Only the chosen branch is rendered, using the same builders and
                            // lists as this level.
                            FormatData(stringBuilder, stringImagePairs, images, imagePathData, valid ? node.TrueNodes : node.FalseNodes, mrzData, msrRawData, msrData, barCodeData, aamvaData, currentCardType, ATR, rfidMrzData, data, ref obfuscatedStrings);
                        }
                    }
                }
                else if (item is FormatItemImage) {
                    FormatItemImage imgItem = item as FormatItemImage;
                    BitmapImage image = null;
                    // Displayed images come from images, not imagePathData; a missing key or null
                    // bitmap leaves the item with no effect.
                    if (images != null && images.ContainsKey(imgItem.ReaderDataType))
                        image = images[imgItem.ReaderDataType].Bitmap;

                    if (image != null) {
                        // Pending text is closed off with this image and the builder cleared, so
                        // each pair's text is what came after the previous image.
                        var pair = new KeyValuePair<string, BitmapImage>(stringBuilder.ToString(), image);
                        stringBuilder.Clear();
                        stringImagePairs.Add(pair);
                        // A new empty masked entry starts the segment that follows this image,
                        // keeping indexes aligned with stringImagePairs; an image with no text
                        // before it first gets the empty entry of its own segment.
                        if (obfuscatedStrings != null) {
                            if (obfuscatedStrings.Count == 0) {
                                obfuscatedStrings.Add(string.Empty);
                            }
                            obfuscatedStrings.Add(string.Empty);
                        }
                    }
                }
                else {
                    string obfuscatedOutput = string.Empty;
                    string formattedItem = GetFormattedOutput(item, imagePathData, mrzData, msrRawData, msrData, barCodeData, aamvaData, currentCardType, ATR, rfidMrzData, data, ref obfuscatedOutput);
                    stringBuilder.Append(formattedItem);
                    // Masked text is appended to the open segment's entry, or starts the first
                    // entry when the list is empty.
                    if (obfuscatedStrings != null) {
                        if (obfuscatedStrings.Count == 0) {
                            obfuscatedStrings.Add(obfuscatedOutput);
                        }
                        else {
                            obfuscatedStrings[obfuscatedStrings.Count - 1] += obfuscatedOutput;
                        }
                    }
                }
            }
        }
        #endregion

        #region Public Methods        
        /// <summary>
        /// Rebuilds _tree from the template's format list and must run before the public
        /// FormatData; if building throws it returns false, leaving _tree with whatever nodes were
        /// added before the failure.
        /// </summary>
        public bool CreateTree(Template template)
        {
            _tree = new List<FormatItemTreeNode>();

            try {
                var inputIterator = template.Format.GetEnumerator();
                BuildTree(_tree, ref inputIterator);
            }
            catch {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Renders the current tree against one set of document data and returns text segments,
        /// each paired with the image that followed it, or null when no tree is built. The
        /// masked-strings list is optional; when non-null it is not cleared first, so the first
        /// masked text joins its existing last entry.
        /// </summary>
        public List<KeyValuePair<string, BitmapImage>> FormatData(Dictionary<ReaderDataType, BitmapImageData> images, Dictionary<ReaderDataType, BitmapImageData> imagePathData
            , MrzData mrzData, MsrRawData msrRawData, MsrData msrData, List<BarCodeData> barCodeData, List<BarCodeParserData> barCodeParserData, DeviceCardType currentCardType, string ATR
            , MrzData rfidMrzData, List<ExtractedTextDetails> data, ref List<string> obfuscatedStrings) {  // Multiple outputs for data and possible images (depending on input)

            if (_tree == null || _tree.Count == 0)
                return null;

            List<KeyValuePair<string, BitmapImage>> returnlist = new List<KeyValuePair<string, BitmapImage>>();

            // AAMVA fields are built from the parsed barcode data once per call and shared by
            // every item in the tree.
            AamvaData aamva = new RaltaLor.Model.AamvaData(barCodeParserData);
            StringBuilder stringBuilder = new StringBuilder();
            // Clearing the cache confines file reuse to this call, so each new scan writes its own
            // images.
            ResetImagePaths();
            FormatData(stringBuilder, returnlist, images, imagePathData, _tree, mrzData, msrRawData, msrData, barCodeData, aamva, currentCardType, ATR, rfidMrzData, data, ref obfuscatedStrings);

            // Text after the last image becomes a final pair with a null image; when the output
            // ends with an image, no such pair is added.
            if (stringBuilder.Length > 0) {
                KeyValuePair<string, BitmapImage> pair = new KeyValuePair<string, BitmapImage>(stringBuilder.ToString(), null);
                returnlist.Add(pair);
            }

            return returnlist;
        }
        #endregion
    }
}
