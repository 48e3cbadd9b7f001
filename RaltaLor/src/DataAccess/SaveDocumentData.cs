/*
 * Gathers everything about one scanned document into a single object built through the public
 * constructor: images, MRZ and card data, validation results, barcodes and a user comment. Barcode
 * lists and validation data are copied at construction, while the MRZ, MSR and raw data objects
 * are held by reference. Dispose only empties the image array, and SaveMultiImageToFile alongside
 * it just logs on disposal.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using RaltaLor.Model;
using NLog;

namespace RaltaLor.DataAccess
{
    /// <summary>
    /// This class allows the user to save an individual image or all images (some image combinations) 
    /// As an image, a single SDK structure or as PDF file
    /// </summary>
    public sealed class SaveDocumentData : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Private constructors block parameterless and copy construction from outside, leaving the
        /// full constructor as the only way to create an instance.
        /// </summary>
        private SaveDocumentData()
        { }

        private SaveDocumentData(SaveDocumentData data)
        { }

        public SaveDocumentData(BitmapImageData[] images, MrzData mrzData, MsrRawData mrzRawData, bool includeImages, string locationOfPDFFiles,
            ValidationClass validationData, int mrz_v_DG1, List<BarCodeInfo> barCodes,
            MsrRawData msrRawData, MsrData msrData, List<BarCodeParserData> barCodeParserData, string userComment)
        {
            // Null entries are dropped, so {a, null, b} is stored as {a, b}; indexes in ImageArray
            // need not match the caller's array, and a null array stays null.
            _images = images != null ? Array.FindAll(images, item => item != null) : null;
            _mrzData = mrzData;
            _mrzRawData = mrzRawData;

            _includeImages = includeImages;
            _locationOfPDFFiles = locationOfPDFFiles;
            // Copied through the ValidationClass copy constructor, so later changes to the
            // caller's object are not seen here.
            CloneValidationDetails(validationData);
            Mrz_v_DG1 = mrz_v_DG1;
            // Each barcode is cloned into a new list; a null list stays null rather than becoming
            // empty.
            _barCodes = barCodes != null ? barCodes.ConvertAll(barcode => barcode.Clone()) : null;

            // Unlike the barcodes, these objects are stored by reference and reflect any later
            // change the caller makes to them.
            _msrRawData = msrRawData;
            _msrData = msrData;
            _barCodeParserData = barCodeParserData != null ? barCodeParserData.ConvertAll(barcode => barcode.Clone()) : null;

            _userComment = userComment;
        }
        #endregion

        #region Properties

        public int Mrz_v_DG1
        {
            get { return _iMrz_v_DG1; }
            set { _iMrz_v_DG1 = value; }
        }

        public bool IncludeImages
        {
            get { return _includeImages; }
            set { _includeImages = value; }
        }

        public string LocationOfPDFFiles
        {
            get { return _locationOfPDFFiles; }
            set { _locationOfPDFFiles = value; }
        }

        public BitmapImageData[] ImageArray
        {
            get { return _images; }
            // The setter stores the array as given, without the null filtering that the
            // constructor applies.
            set { _images = value; }
        }

        public MrzData MrzData
        {
            get { return _mrzData; }
            set { _mrzData = value; }
        }

        public MsrRawData MrzRawData
        {
            get { return _mrzRawData; }
            set { _mrzRawData = value; }
        }
        public ValidationClass ValidationClass
        {
            get { return _validationData; }
            // The setter takes the reference without copying, unlike the constructor.
            set { _validationData = value; }
        }

        /// <summary>
        /// The property is read-only, but it returns the internal list, so callers can still change
        /// its contents.
        /// </summary>
        public List<BarCodeInfo> BarCodes
        {
            get { return _barCodes; }
        }

        public List<BarCodeParserData> BarCodeParserData
        {
            get { return _barCodeParserData; }
        }

        public MsrRawData MsrRawData
        {
            get { return _msrRawData; }
        }

        public MsrData MsrData
        {
            get { return _msrData; }
        }

        public string UserComment
        {
            get { return _userComment; }
        }


        #endregion
        #region Private Methods

        private void CloneValidationDetails(ValidationClass validData)
        {
            _validationData = validData != null ? new ValidationClass(validData) : null;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            logger.Info("SaveDocumentData  disposed");
            // Array.Clear sets each slot to null and keeps the length; the bitmaps themselves are
            // not disposed here, and a second Dispose simply clears again.
            if (_images != null)
            {
                System.Array.Clear(_images, 0, _images.Length);
            }
        }

        #endregion

        #region Private Fields

        private BitmapImageData[] _images;

        private MrzData _mrzData;
        private MsrRawData _mrzRawData;

        private ValidationClass _validationData;

        private List<BarCodeInfo> _barCodes;

        private MsrRawData _msrRawData;
        private MsrData _msrData;

        private List<BarCodeParserData> _barCodeParserData;

        private string _userComment;

        private int _iMrz_v_DG1;

        private bool _includeImages;
        private string _locationOfPDFFiles;


        //
        // Static Fields
        //
        private static Logger logger = LogManager.GetCurrentClassLogger();
        #endregion
    }

    /// <summary>
    /// This class allows the user to save an individual image or all images (some image combinations) 
    /// As an image, a single SDK structure or as PDF file
    /// </summary>
    public sealed class SaveMultiImageToFile : IDisposable
    {
        #region Constructors

        private SaveMultiImageToFile()
        { }

        private SaveMultiImageToFile(SaveMultiImageToFile data)
        { }

        public SaveMultiImageToFile(BitmapImageData.BitmapType bitmapType, IntPtr handle, int imageSize,
            BitmapImageData.FormatType formatType, string locationPath)
        {
        }
        #endregion


        #region IDisposable

        /// <summary>
        /// Only writes a log entry; the class holds no other state.
        /// </summary>
        public void Dispose()
        {
            logger.Info("SaveMultiImageToFile  disposed");
        }


        #endregion

        //
        // Static Fields
        //
        private static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
