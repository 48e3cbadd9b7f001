/*
 * Bridges the reader's native driver and the application. The constructor binds one delegate per
 * driver callback into readonly fields. InitialiseReader then initialises the driver, registers
 * the delegates the configuration asks for and pushes each setting; StartReader and StopReader
 * switch reading on and off. When the driver invokes a delegate, the callback decodes native
 * memory into model objects, keeps the MRZ, validation, images and barcodes of the current
 * document, and raises the matching event. ClearAllDetails resets that state between documents,
 * SaveTheDocument hands it to SaveDocument, and Dispose stops and shuts down the driver once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media.Imaging;
using RaltaLor.Model;
using NLog;

namespace RaltaLor.DataAccess
{
    /// <summary>
    /// Wrapper over the document reader's driver (NativeMethods). It owns the native callback
    /// delegates for its whole life, turns the driver's callbacks into the events below, pushes the
    /// configuration to the driver, and keeps what was read of the current document for saving.
    /// </summary>
    public class VideoOCRWrapper : IDisposable
    {
        #region Constants

        /// <summary>
        /// Validation data constants, the information types of voGetDocumentInformation and the
        /// indexes of ValidationClass.Data.
        /// </summary>
        public const int Validation_Type = NativeMethods.Validation_Type;
        public const int Validation_Issue = NativeMethods.Validation_Issue;
        public const int Validation_FullName = NativeMethods.Validation_FullName;
        public const int Validation_FirstName = NativeMethods.Validation_FirstName;
        public const int Validation_LastName = NativeMethods.Validation_LastName;
        public const int Validation_Address = NativeMethods.Validation_Address;
        public const int Validation_DateOfBirth = NativeMethods.Validation_DateOfBirth;
        public const int Validation_PlaceOfBirth = NativeMethods.Validation_PlaceOfBirth;
        public const int Validation_Nationality = NativeMethods.Validation_Nationality;
        public const int Validation_Number = NativeMethods.Validation_Number;
        public const int Validation_Expiry = NativeMethods.Validation_Expiry;
        public const int Validation_Class = NativeMethods.Validation_Class;
        public const int Validation_Code = NativeMethods.Validation_Code;
        public const int Validation_Result = NativeMethods.Validation_Result;

        /// <summary>
        /// Checksum source of the voGet..Checksum calls: the optical MRZ or the chip's DG1.
        /// </summary>
        private const int ChecksumMrz = 0;
        private const int ChecksumRfid = 1;

        /// <summary>
        /// Data group numbers of the RFID data callback count from 1, so COM (power 19) and SOD
        /// (power 20) arrive as 20 and 21.
        /// </summary>
        private const int DataGroupCom = 20;
        private const int DataGroupSod = 21;

        /// <summary>
        /// Capacity of the StringBuilder buffers for version text. The getters that take a size by
        /// reference are also given it.
        /// </summary>
        private const int VersionLength = 256;

        #endregion

        #region Native callback delegates

        /// <summary>
        /// The signatures the driver calls back through. Each takes the registration parameter by
        /// reference, and string parameters are marshalled from ANSI text.
        /// </summary>
        public delegate void MrzDelegate(ref uint parameter, IntPtr mrzData);
        public delegate void CanDelegate(ref uint parameter, IntPtr mrzData, [MarshalAs(UnmanagedType.LPStr)] string canNumber);
        /// <summary>
        /// imageType carries a BitmapImageData.BitmapType value. imageData points to size bytes of
        /// an encoded image, which AddImage copies out before decoding.
        /// </summary>
        public delegate void ImageDelegate(ref uint parameter, int imageType, IntPtr imageData, int size);
        public delegate void BadDecodeDelegate(ref uint parameter);
        public delegate void FaceDetectDelegate(ref uint parameter, IntPtr imageData, int size);
        /// <summary>
        /// dataGroup counts from 1 (see DataGroupCom). mrzVersusDg1 is kept as _mrzVersusDg1 when
        /// dataGroup is 1 and is later passed to SaveDocument.
        /// </summary>
        public delegate void RfidDataDelegate(ref uint parameter, int dataGroup, int mrzVersusDg1);
        public delegate void ValidationDataDelegate(ref uint parameter);
        public delegate void ValidationFlipDelegate(ref uint parameter);
        public delegate void StatusDelegate(ref uint parameter, [MarshalAs(UnmanagedType.LPStr)] string status);
        public delegate void MultiImageDelegate(ref uint parameter, int imageType, int imageFormat, IntPtr imageData, int size);
        public delegate void MultiImageFaceDelegate(ref uint parameter, int imageFormat, IntPtr imageData, int size);
        public delegate void FaceRecognitionDelegate(ref uint parameter, float matchScore);
        public delegate void BarCodeDelegate(ref uint parameter, int barCodeType, IntPtr barCodeData, int size);
        public delegate void SpecialBarCodeDelegate(ref uint parameter);

        #endregion

        #region Event delegates and events

        /// <summary>
        /// Every List argument is a new list or a copy, except the barcode parser list, which the
        /// wrapper also keeps. The ValidationClass given to listeners is likewise the instance the
        /// wrapper stores.
        /// </summary>
        public delegate void StatusEventHandler(string status);
        public delegate void ShowFlipDialogEvent(bool showDialog);
        public delegate void StatusUpdateEvent(List<StatFlags> flags);
        public delegate void MrzDataUpdatedEvent(MrzData mrzData, TimeSpan timeTaken, AdditionalMrzData additionalData);
        public delegate void MrzRawDataUpdatedEvent(MsrRawData mrzRawData, bool isBadDecode);
        public delegate void MrzDataEvent(MrzData mrzData);
        public delegate void CanNumberUpdatedEvent(string canNumber);
        public delegate void RfidDg1UpdatedEvent(MrzData mrzData, AdditionalMrzData additionalData);
        public delegate void BarCodeDetailsUpdatedEvent(List<BarCodeInfo> barCodes);
        public delegate void BarcodeParserUpdateEvent(List<BarCodeParserData> barCodeParserData);
        public delegate void ValidationUpdateEvent(ValidationClass validationData);
        public delegate void UpdateImageEvent(BitmapImageData imageData);
        public delegate void UpdateRfidStatusEvent(int dataGroup, int mrzVersusDg1);
        public delegate void UpdateRfidComSodStatusEvent(ComSodData comSodData, bool isCom);
        public delegate void UpdateFaceMatchStatusEvent(bool matchStatus, float matchScore);
        public delegate void UpdateAccessControlStatusEvent(int accessControl);

        /// <summary>
        /// Raised by StatusCallback with the driver's status text.
        /// </summary>
        public event StatusEventHandler Changed;
        /// <summary>
        /// Raised only from CheckForFlip, with true when a flip was requested since the last check.
        /// </summary>
        public event ShowFlipDialogEvent ShowFlipDialog;
        public event StatusUpdateEvent StatusUpdated;
        public event MrzDataUpdatedEvent MrzDataUpdated;
        public event MrzRawDataUpdatedEvent MrzRawDataUpdated;
        /// <summary>
        /// CanDataUpdated and IDLDataUpdated share this signature: one carries the MRZ read along
        /// with a CAN, the other the driving licence fields.
        /// </summary>
        public event MrzDataEvent CanDataUpdated;
        public event CanNumberUpdatedEvent CanNumberUpdated;
        public event RfidDg1UpdatedEvent RfidDg1Updated;
        public event MrzDataEvent IDLDataUpdated;
        public event BarCodeDetailsUpdatedEvent BarCodeDetailsUpdated;
        /// <summary>
        /// Shares the barcode signature, but carries the special barcode's named fields rather than
        /// the running list of barcode records.
        /// </summary>
        public event BarCodeDetailsUpdatedEvent SpecialBarCodeUpdated;
        public event BarcodeParserUpdateEvent UpdateBarcodeParserData;
        public event ValidationUpdateEvent UpdateValidation;
        public event UpdateImageEvent UpdateImage;
        public event UpdateRfidStatusEvent UpdateRfidStatus;
        public event UpdateRfidComSodStatusEvent UpdateRfidComSodStatus;
        public event UpdateFaceMatchStatusEvent UpdateFaceMatchStatus;
        public event UpdateAccessControlStatusEvent UpdateAccessControlStatus;

        /// <summary>
        /// GetCamStatus casts the driver's integer to this enum, so VALID is 0, INVALID is 1 and
        /// NOT_CHECKED is 2. Any other integer gives an unnamed CamStatus rather than an error.
        /// </summary>
        public enum CamStatus
        {
            VALID,
            INVALID,
            NOT_CHECKED
        }

        #endregion

        #region Fields

        /// <summary>
        /// Dispose, AddImage and WriteImageFile log the exceptions they catch here instead of
        /// throwing them.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The settings object passed to the constructor, also returned by GetConfiguration.
        /// Settings are read from it each time they are pushed.
        /// </summary>
        private readonly IConfigurableData _configData;
        /// <summary>
        /// Makes the shutdown run only once, whether Dispose or the finalizer reaches it first.
        /// </summary>
        private bool _disposed;

        // The driver keeps only function pointers, so every delegate it is given lives here.
        private readonly MrzDelegate _mrzDelegate;
        /// <summary>
        /// Same signature as _mrzDelegate, but bound to RfidMrzCallback, which handles the chip's
        /// DG1.
        /// </summary>
        private readonly MrzDelegate _rfidMrzDelegate;
        private readonly CanDelegate _canDelegate;
        private readonly ImageDelegate _imageDelegate;
        private readonly BadDecodeDelegate _badDecodeDelegate;
        private readonly FaceDetectDelegate _faceDetectDelegate;
        private readonly RfidDataDelegate _rfidDataDelegate;
        private readonly ValidationDataDelegate _validationDataDelegate;
        private readonly ValidationFlipDelegate _validationFlipDelegate;
        private readonly StatusDelegate _statusDelegate;
        private readonly MultiImageDelegate _multiImageDelegate;
        private readonly MultiImageFaceDelegate _multiImageFaceDelegate;
        private readonly FaceRecognitionDelegate _faceRecognitionDelegate;
        private readonly BarCodeDelegate _barCodeDelegate;
        private readonly SpecialBarCodeDelegate _specialBarCodeDelegate;

        /// <summary>
        /// Times the current document from StartTimer; the reads are stamped with it.
        /// </summary>
        private readonly Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Set by ValidationFlipCallback. Cleared when CheckForFlip reads it and by
        /// CancelValidation. The callback itself raises nothing.
        /// </summary>
        private bool _flipRequested;

        // What was read of the current document, for SaveTheDocument and the details tab. The
        // image list is made with the first image, so the wrapper runs where WPF does not.
        private readonly object _imagesLock = new object();
        /// <summary>
        /// Null until a document's first image arrives, and null again after ClearAllDetails. Every
        /// access goes through _imagesLock.
        /// </summary>
        private List<BitmapImageData> _images;
        /// <summary>
        /// Grows by three records per barcode read. Only ClearAllDetails(true) empties it.
        /// </summary>
        private readonly List<BarCodeInfo> _barCodes = new List<BarCodeInfo>();
        /// <summary>
        /// Replaced, not extended, by each parsed barcode, so it holds the latest barcode's parser
        /// fields.
        /// </summary>
        private List<BarCodeParserData> _barCodeParserData = new List<BarCodeParserData>();
        /// <summary>
        /// The last optical MRZ read. WriteImageFile also builds the individual image file names
        /// from it.
        /// </summary>
        private MrzData _mrzData;
        private ValidationClass _validation;
        /// <summary>
        /// -1 means no DG1 has arrived for the current document. RfidDataCallback sets it when data
        /// group 1 arrives.
        /// </summary>
        private int _mrzVersusDg1 = -1;

        #endregion

        #region Constructor and Dispose

        /// <summary>
        /// Each delegate is created once, so the same instances are handed to the driver on every
        /// registration and stay reachable for this object's whole life.
        /// </summary>
        public VideoOCRWrapper(IConfigurableData configData)
        {
            _configData = configData;

            // Each method group conversion makes a delegate bound to this instance. These fields
            // are the only delegates the class passes to the driver.
            _mrzDelegate = MrzCallback;
            _rfidMrzDelegate = RfidMrzCallback;
            _canDelegate = CanCallback;
            _imageDelegate = ImageCallback;
            _badDecodeDelegate = BadDecodeCallback;
            _faceDetectDelegate = FaceDetectCallback;
            _rfidDataDelegate = RfidDataCallback;
            _validationDataDelegate = ValidationDataCallback;
            _validationFlipDelegate = ValidationFlipCallback;
            _statusDelegate = StatusCallback;
            _multiImageDelegate = MultiImageCallback;
            _multiImageFaceDelegate = MultiImageFaceCallback;
            _faceRecognitionDelegate = FaceRecognitionCallback;
            _barCodeDelegate = BarCodeCallback;
            _specialBarCodeDelegate = SpecialBarCodeCallback;
        }

        /// <summary>
        /// Runs the same shutdown as Dispose when the object is collected without being disposed.
        /// </summary>
        ~VideoOCRWrapper()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the reader, shuts the driver down and closes the validation service, once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            // Set before the shutdown calls, so a failure partway through still counts as disposed
            // and a second call does nothing.
            _disposed = true;
            // The steps are stopping, terminating, then closing the validation service. An
            // exception from any of them skips the rest and is only logged.
            try
            {
                StopReader();
                Terminate();
                NativeMethods.voCloseValidationService();
            }
            catch (Exception ex)
            {
                logger.Error("VideoOCRWrapper.Dispose: " + ex.Message);
            }
        }

        #endregion

        #region Reader control

        /// <summary>
        /// Initialises the driver with the configured image kinds, registers the callbacks the
        /// configuration asks for, and pushes the settings.
        /// </summary>
        public bool InitialiseReader()
        {
            // The initialisation result is returned, but callbacks and settings are pushed even
            // when it is false.
            bool result = Initialise();
            // The same zero parameter goes by reference to every registration. No callback in this
            // class reads it.
            uint parameter = 0;

            // The status callback is registered whatever the configuration says.
            NativeMethods.voRegisterStatusCallback(_statusDelegate, ref parameter);
            RegisterMrzCallback(_configData.RegisterMrzCallback);
            RegisterImageCallback(_configData.RegisterImageCallback);
            RegisterBadDecodeCallback(_configData.RegisterBadDecodeCallback);
            RegisterRfidDataCallback(_configData.RegisterRfidDataCallback);
            // The validation and flip callbacks are registered here inline rather than through a
            // Register method, so in this class they are set only during InitialiseReader.
            NativeMethods.voRegisterValidationCallback(_configData.RegisterValidationCallback ? _validationDataDelegate : null, ref parameter);
            NativeMethods.voRegisterValidationFlipCallback(_configData.RegisterValidationFlipCallback ? _validationFlipDelegate : null, ref parameter);
            RegisterMultiImageCallback();

            // Registers both barcode callbacks regardless of the settings, then pushes the barcode
            // settings.
            EnableBarcoding();
            EnableSounder();
            SetMRZValidation();
            SetBadDecodeImages();
            setRFIDDataGroups();
            SetPassiveAuthentication();
            SetActiveAuthentication();
            SetEAC();
            SetAccessControlProtocol();
            // When SetDetectionBorder is false, no border call is made at all.
            if (_configData.SetDetectionBorder)
            {
                NativeMethods.voSetFaceDetectionBorder(_configData.XFaceDetectionBorder, _configData.YFaceDetectionBorder);
            }
            // The driver takes the rotation as 1 or 0 rather than as a bool.
            NativeMethods.voRotateGetImage(_configData.RotateImage ? 1 : 0);
            NativeMethods.voSetAdditionalDocumentDecode(_configData.AdditionalDocDecode);

            return result;
        }

        /// <summary>
        /// Initialises the driver with the configured image kinds only.
        /// </summary>
        public bool Initialise()
        {
            // The five bools are positional: infrared, colour, ultraviolet, RFID, auto-stop. Their
            // order must match the driver's parameter order.
            return NativeMethods.voInitialiseReader(_configData.InfraRedImage, _configData.ColourImage,
                _configData.UltravioletImage, _configData.RfidImage, _configData.AutoStop);
        }

        public bool Terminate()
        {
            return NativeMethods.voTerminate();
        }

        /// <summary>
        /// The driver posts its WM_USER messages to this window.
        /// </summary>
        public bool SethWnd(IntPtr windowHandle)
        {
            return NativeMethods.voSethWnd(windowHandle);
        }

        public bool StartReader()
        {
            return NativeMethods.voStartRead();
        }

        public bool StopReader()
        {
            return NativeMethods.voStopRead();
        }

        /// <summary>
        /// Queries the reader state and raises StatusUpdated with one flag per DLL_STATUS field.
        /// </summary>
        public bool UpdateScannerStatus()
        {
            // The driver fills the structure through the ref argument. The flags are built and the
            // event raised even when the query fails, from whatever the structure then holds.
            videoOCR.DLL_STATUS status = new videoOCR.DLL_STATUS();
            bool result = NativeMethods.voQueryReaderState(ref status);

            // Each flag pairs a fixed name with the DLL_STATUS field of the same name. A new
            // status field needs a line here.
            List<StatFlags> flags = new List<StatFlags>
            {
                StatFlags.CreateFlags("CameraPresent", status.CameraPresent),
                StatFlags.CreateFlags("PassportPresent", status.PassportPresent),
                StatFlags.CreateFlags("RFIDPresent", status.RFIDPresent),
                StatFlags.CreateFlags("Active", status.Active),
                StatFlags.CreateFlags("Busy", status.Busy),
                StatFlags.CreateFlags("MRZDecoded", status.MRZDecoded),
                StatFlags.CreateFlags("RFIDDecoded", status.RFIDDecoded),
                StatFlags.CreateFlags("UVEnabled", status.UVEnabled),
                StatFlags.CreateFlags("RFIDEnabled", status.RFIDEnabled),
                StatFlags.CreateFlags("ColourEnabled", status.ColourEnabled),
                StatFlags.CreateFlags("AutoStopEnabled", status.AutoStopEnabled),
                StatFlags.CreateFlags("InfraredEnabled", status.InfraredEnabled),
                StatFlags.CreateFlags("BadDecode", status.BadDecode),
                StatFlags.CreateFlags("DocumentPresent", status.DocumentPresent)
            };
            // Listeners run synchronously, before the query result is returned.
            if (StatusUpdated != null)
            {
                StatusUpdated(flags);
            }
            return result;
        }

        public void SetCaptureResolution(CaptureResolution resolution)
        {
            NativeMethods.voSetCaptureResolution(resolution);
        }

        /// <summary>
        /// Switches the reader's live video on or off.
        /// </summary>
        public void Streaming(bool enable)
        {
            // Only passes the value on to SetVideoSwitching.
            SetVideoSwitching(enable);
        }

        /// <summary>
        /// A removed document stops the timing of its reads.
        /// </summary>
        public bool DocumentPresent
        {
            set
            {
                // Setting true does nothing. A stopped Stopwatch keeps its Elapsed value, so reads
                // arriving later carry the time up to removal until StartTimer runs again.
                if (!value)
                {
                    _stopwatch.Stop();
                }
            }
        }

        /// <summary>
        /// Starts timing a new document; the reads that follow carry the time since this call.
        /// </summary>
        public void StartTimer()
        {
            // Restart zeroes the stopwatch and starts it in one step, so no time from a previous
            // document carries over.
            _stopwatch.Restart();
        }

        /// <summary>
        /// Asks the driver for one image now; it arrives through the image callback.
        /// </summary>
        public void GetImageOnCommand(BitmapImageData.BitmapType imageType, bool fullSize)
        {
            // The BitmapType goes to the driver as its integer. ImageCallback casts the integer
            // back the same way.
            NativeMethods.voGetImage((int)imageType, fullSize);
        }

        public IConfigurableData GetConfiguration()
        {
            // Returns the live settings object. A change made to it reaches the driver only when
            // the matching setting method runs.
            return _configData;
        }

        /// <summary>
        /// Forgets what was read of the document; the barcodes only when asked, so that they
        /// stay over the second side of a document.
        /// </summary>
        public void ClearAllDetails(bool clearBarcodes)
        {
            // Only the image list is guarded by _imagesLock. The other fields are reset without
            // it.
            lock (_imagesLock)
            {
                // With the list gone, GetImages returns an empty array until the next image
                // creates a new list.
                _images = null;
            }
            _mrzData = null;
            _validation = null;
            _mrzVersusDg1 = -1;
            if (clearBarcodes)
            {
                _barCodes.Clear();
                // A new list rather than Clear, because the old one is the same instance already
                // given to UpdateBarcodeParserData listeners.
                _barCodeParserData = new List<BarCodeParserData>();
            }
        }

        public IEnumerable<BitmapImageData> GetMyBitmapImages()
        {
            // Returns a snapshot array, so the caller can enumerate it while images keep arriving.
            return GetImages();
        }

        private BitmapImageData[] GetImages()
        {
            lock (_imagesLock)
            {
                // ToArray under the lock copies the list. With no image yet, the result is an
                // empty array, never null.
                return _images == null ? new BitmapImageData[0] : _images.ToArray();
            }
        }

        /// <summary>
        /// Saves what was read of the document through SaveDocument, with the images of the kinds
        /// the PDF settings tick.
        /// </summary>
        public void SaveTheDocument(bool manualSave, string userComment)
        {
            // A SaveDocument is made for each save and disposed when Save returns.
            using (SaveDocument saveDocument = new SaveDocument(_configData))
            {
                // Images are filtered through IsPdfImage. The barcode records are copied, while
                // the parser list, MRZ and validation objects are passed as they stand.
                saveDocument.Save(manualSave, Array.FindAll(GetImages(), image => IsPdfImage(image.Type)), _mrzData, _validation, _mrzVersusDg1,
                    new List<BarCodeInfo>(_barCodes), _barCodeParserData, userComment);
            }
        }

        private bool IsPdfImage(BitmapImageData.BitmapType type)
        {
            // A kind with no PDF setting, such as Visitor, is always included.
            switch (type)
            {
                case BitmapImageData.BitmapType.Colour: return _configData.PdfSaveColourImage;
                case BitmapImageData.BitmapType.InfraRed: return _configData.PdfSaveIRImage;
                case BitmapImageData.BitmapType.Ultraviolet: return _configData.PdfSaveUVImage;
                case BitmapImageData.BitmapType.Rfid: return _configData.PdfSaveRFIDImage;
                case BitmapImageData.BitmapType.FaceDetect: return _configData.PdfSaveFaceDetectImage;
                default: return true;
            }
        }

        #endregion

        #region Flip and validation

        /// <summary>
        /// Shows the flip dialog when the driver asked for the other side of the document, and
        /// hides it otherwise.
        /// </summary>
        public void CheckForFlip()
        {
            // Read-then-clear means each request from ValidationFlipCallback opens the dialog at
            // most once. Later calls pass false until the driver asks again.
            bool flip = _flipRequested;
            _flipRequested = false;
            if (ShowFlipDialog != null)
            {
                ShowFlipDialog(flip);
            }
        }

        public void CancelValidation()
        {
            // The pending request is cleared before the driver is told, so the next CheckForFlip
            // passes false.
            _flipRequested = false;
            NativeMethods.voCancelDocumentFlip();
        }

        #endregion

        #region Getters

        /// <summary>
        /// The reader's model name, from the driver's hardware type number.
        /// </summary>
        public string GetHardwareType()
        {
            // The driver's number is appended as decimal text to a fixed prefix.
            return "ZENRENEX" + NativeMethods.voGetHardwareType();
        }

        /// <summary>
        /// Version lines for the About box.
        /// </summary>
        public string GetVersioninfo()
        {
            // Each line is a tab-aligned label followed by its value. A getter that fails gives an
            // empty value rather than stopping the text.
            StringBuilder info = new StringBuilder();
            info.Append("Firmware version:\t\t").Append(GetFirmwareinfo());
            info.Append("\nVideo version:\t\t").Append(GetVideoVersion());
            info.Append("\nSerial number:\t\t").Append(GetSerialNumber());
            // These four getters go through GetDllVersion and give no failure signal.
            info.Append("\nRFID DLL version:\t\t").Append(GetDllVersion(NativeMethods.voGetRfidDLLVersion));
            info.Append("\nValidation DLL version:\t").Append(GetDllVersion(NativeMethods.voGetValidationDLLVersion));
            info.Append("\nBarcode DLL version:\t\t").Append(GetDllVersion(NativeMethods.voGetBarcodeDLLVersion));
            info.Append("\nUpdater DLL version:\t\t").Append(GetDllVersion(NativeMethods.voGetFirmwareUpdaterDLLVersion));
            return info.ToString();
        }

        /// <summary>
        /// For driver getters that take only a buffer: the result is whatever they wrote, or empty
        /// if they wrote nothing.
        /// </summary>
        private static string GetDllVersion(Action<StringBuilder> getVersion)
        {
            StringBuilder version = new StringBuilder(VersionLength);
            getVersion(version);
            return version.ToString();
        }

        private delegate bool VersionGetter(StringBuilder version, ref uint size);

        /// <summary>
        /// For getters that take the buffer size by reference: false from the driver gives an empty
        /// string, and the size written back is not used.
        /// </summary>
        private static string GetVersion(VersionGetter getVersion)
        {
            StringBuilder version = new StringBuilder(VersionLength);
            uint size = VersionLength;
            return getVersion(version, ref size) ? version.ToString() : string.Empty;
        }

        public string GetFirmwareinfo()
        {
            return GetVersion(NativeMethods.voGetFirmwareVersion);
        }

        public string GetVideoVersion()
        {
            return GetVersion(NativeMethods.voGetVideoVersion);
        }

        public string GetSerialNumber()
        {
            return GetVersion(NativeMethods.voGetSerialNumber);
        }

        /// <summary>
        /// Seconds the driver took to read the MRZ.
        /// </summary>
        public double GetMrzTime()
        {
            return NativeMethods.voGetMrzTime();
        }

        /// <summary>
        /// Text for the bits of voGetMrzFailureStatus (see MrzFailureStatus), one phrase per set
        /// bit; bits with no meaning are ignored.
        /// </summary>
        public string InterpretBadMrz(int failure)
        {
            // Example: failure 0x1003 (4099) gives "Document number check digit failed, Date of
            // birth check digit failed, Document not recognised". A value of 0, or only unlisted
            // bits, gives an empty string.
            List<string> reasons = new List<string>();
            if ((failure & 0x0001) != 0) reasons.Add("Document number check digit failed");
            if ((failure & 0x0002) != 0) reasons.Add("Date of birth check digit failed");
            if ((failure & 0x0004) != 0) reasons.Add("Date of expiry check digit failed");
            if ((failure & 0x0008) != 0) reasons.Add("Composite check digit failed");
            if ((failure & 0x0010) != 0) reasons.Add("Optional data check digit failed");
            if ((failure & 0x1000) != 0) reasons.Add("Document not recognised");
            if ((failure & 0x8000) != 0) reasons.Add("Invalid number");
            return string.Join(", ", reasons.ToArray());
        }

        public bool GetMRZValidation()
        {
            return NativeMethods.voGetMRZValidation();
        }

        public int CheckActiveAuthenticationStatus()
        {
            return NativeMethods.voCheckActiveAuthenticationStatus();
        }

        public int CheckChipAuthenticationStatus()
        {
            return NativeMethods.voCheckChipAuthenticationStatus();
        }

        public int CheckTerminalAuthenticationStatus()
        {
            return NativeMethods.voCheckTerminalAuthenticationStatus();
        }

        public int GetDSCertificateValidity()
        {
            return NativeMethods.voGetDSCertificateValidity();
        }

        public int GetCSCertificateValidity()
        {
            return NativeMethods.voGetCSCertificateValidity();
        }

        public int GetSignatureValidationValues(DocumentSignatureVerificationFlags flag)
        {
            // The flag enum is passed to the driver as its integer value.
            return NativeMethods.voGetSignatureValidationValues((int)flag);
        }

        public CamStatus GetCamStatus()
        {
            return (CamStatus)NativeMethods.voGetCamStatus();
        }

        /// <summary>
        /// 0 when the reader decodes barcodes.
        /// </summary>
        public int CheckBarCodingEnabled()
        {
            return NativeMethods.voIsBarcodeEnabled();
        }

        #endregion

        #region Settings

        /// <summary>
        /// Registers the barcode callbacks and pushes the barcode settings.
        /// </summary>
        public void EnableBarcoding()
        {
            // Registering the callbacks does not depend on EnableBarCoding; that setting only
            // switches decoding itself on or off.
            uint parameter = 0;
            NativeMethods.voRegisterBarcodeCallback(_barCodeDelegate, ref parameter);
            NativeMethods.voRegisterSpecialBarcodeCallback(_specialBarCodeDelegate, ref parameter);
            ChangeBarCoding(_configData.EnableBarCoding);
            NativeMethods.voSetReportAllBarcodes(_configData.EnableMultiBarcodes);
            // EnableBarcodeOnly and BarCodingOrder both set the decode order, so whichever runs
            // last decides it.
            EnableBarcodeOnly(_configData.EnableBarcodeOnly);
            BarCodeIlluminationOrder();
        }

        public void ChangeBarCoding(bool enable)
        {
            NativeMethods.voEnableBarcode(enable);
        }

        /// <summary>
        /// Barcode only is decode order 0; otherwise the configured decode preference applies.
        /// </summary>
        public void EnableBarcodeOnly(bool enable)
        {
            // Example: with DecodePreference 2, EnableBarcodeOnly(true) sends 0 and
            // EnableBarcodeOnly(false) sends 2.
            NativeMethods.voSetDecodeOrder(enable ? 0 : _configData.DecodePreference);
        }

        public void BarCodingOrder()
        {
            // Sends the configured order whatever EnableBarcodeOnly says, replacing a barcode-only
            // order of 0.
            NativeMethods.voSetDecodeOrder(_configData.DecodePreference);
        }

        public void BarCodeIlluminationOrder()
        {
            NativeMethods.voSetBarcodeStateMachine(_configData.GetIlluminationPreference());
        }

        public void EnableSounder()
        {
            NativeMethods.voSetSounder(_configData.EnableSounder);
        }

        public bool SetSounderDirect()
        {
            // The ushort is narrowed without checking, so 300 is sent as 44 (300 minus 256).
            return NativeMethods.voSounderDirect((byte)_configData.SounderDirect);
        }

        public void SetMRZValidation()
        {
            NativeMethods.voSetMRZValidation(_configData.MrzValidation);
        }

        public void SetBadDecodeImages()
        {
            // The bad-decode image kinds go in the order infrared, colour, ultraviolet, grey.
            NativeMethods.voBadDecodeImageType(_configData.BDInfraRedImage, _configData.BDColourImage,
                _configData.BDUltravioletImage, _configData.BDGreyImage);
        }

        public void setRFIDDataGroups()
        {
            // The whole data group selection goes as one integer. A change to RfidDataGroups
            // reaches the reader only when this runs again.
            NativeMethods.voSetDataGroupsRequired(_configData.ConstructDataGroupInt());
        }

        public void SetVideoSwitching(bool enable)
        {
            NativeMethods.voSetVideoSwitching(enable);
        }

        public void SetPassiveAuthentication()
        {
            NativeMethods.voEnablePassiveAuthentication(_configData.PassiveAuthentication);
        }

        public void SetActiveAuthentication()
        {
            NativeMethods.voEnableActiveAuthentication(_configData.ActiveAuthentication);
        }

        public void SetEAC()
        {
            // The EAC setting switches the driver's terminal authentication.
            NativeMethods.voEnableTerminalAuthentication(_configData.EAC);
        }

        public void SetAccessControlProtocol()
        {
            NativeMethods.voAccessControl(_configData.AccessControlProtocol);
        }

        public void SetCanValue(string canNumber)
        {
            // A null canNumber gives an empty StringBuilder, so an empty value is sent.
            NativeMethods.voSetCanValue(new StringBuilder(canNumber));
        }

        /// <summary>
        /// Gives the driver an MRZ entered by hand, for the chip's access key.
        /// </summary>
        public void SetMrzData(string lineOne, string lineTwo, string lineThree)
        {
            // The lines are joined with no separator, so two 44-character lines give one
            // 88-character string. A null line adds nothing.
            NativeMethods.voSetMrzData(new StringBuilder(lineOne + lineTwo + lineThree));
        }

        #endregion

        #region Callback registration

        public void RegisterMrzCallback(bool register)
        {
            uint parameter = 0;
            // The CAN callback follows the MRZ flag, so the two are on or off together.
            NativeMethods.voRegisterMrzCallback(register ? _mrzDelegate : null, ref parameter);
            NativeMethods.voRegisterCanDataCallback(register ? _canDelegate : null, ref parameter);
        }

        public void RegisterImageCallback(bool register)
        {
            uint parameter = 0;
            NativeMethods.voRegisterImageCallback(register ? _imageDelegate : null, ref parameter);
            // The face detect callback needs both this argument and
            // RegisterFaceDetectImageCallback. That setting is re-read on every call.
            NativeMethods.voRegisterFaceDetectImageCallback(register && _configData.RegisterFaceDetectImageCallback ? _faceDetectDelegate : null, ref parameter);
        }

        public void RegisterBadDecodeCallback(bool register)
        {
            uint parameter = 0;
            NativeMethods.voRegisterBadDecodeCallback(register ? _badDecodeDelegate : null, ref parameter);
        }

        public void RegisterRfidDataCallback(bool register)
        {
            uint parameter = 0;
            // One flag switches the RFID data, chip DG1 and face recognition callbacks together.
            NativeMethods.voRegisterRFIDDataCallback(register ? _rfidDataDelegate : null, ref parameter);
            NativeMethods.voRegisterRfidMrzCallback(register ? _rfidMrzDelegate : null, ref parameter);
            NativeMethods.voRegisterFaceRecognitionCallback(register ? _faceRecognitionDelegate : null, ref parameter);
        }

        /// <summary>
        /// Asks for the individual image files in the configured formats, when saving them is on.
        /// </summary>
        public void RegisterMultiImageCallback()
        {
            uint parameter = 0;
            // Only the main format's IsRequired decides. All three format masks below are sent on
            // every call, whatever it says.
            bool register = _configData.MultipleImageFormat.IsRequired;
            NativeMethods.voRegisterImageFormats(_configData.MultipleImageFormat.ConstructImageFormatInt());
            NativeMethods.voRegisterRFIDImageFormats(_configData.MultipleRfidImageFormat.ConstructImageFormatInt());
            NativeMethods.voRegisterFaceImageFormats(_configData.MultipleFaceDetectImageFormat.ConstructImageFormatInt());
            NativeMethods.voRegisterMultipleImageCallback(register ? _multiImageDelegate : null, ref parameter);
            // RFID images share the main multiple-image delegate. MultiImageCallback tells the
            // kinds apart by imageType.
            NativeMethods.voRegisterMultipleRFIDImageCallback(register ? _multiImageDelegate : null, ref parameter);
            NativeMethods.voRegisterMultipleFaceImageCallback(register ? _multiImageFaceDelegate : null, ref parameter);
        }

        #endregion

        #region File names

        /// <summary>
        /// Builds the name, without folder or extension, of the files saved for a document, in the
        /// configured ImageFilenameFormat. The obfuscated name has '#' for each character of
        /// personal data.
        /// </summary>
        public static void CreateFileName(IConfigurableData configData, StringBuilder fileName, MrzData mrzData, StringBuilder fileNameObfuscated)
        {
            // A null MRZ is replaced by an empty one, so the parts become empty strings instead of
            // throwing.
            if (mrzData == null)
            {
                mrzData = new MrzData();
            }
            // Local time to the second, with an underscore between date and time. Two saves with
            // the same names in the same second get the same name.
            string dateAndTime = DateTime.Now.ToString("yyyyMMdd_HHmmss");

            switch (configData.ImageFilenameFormat)
            {
                // Example: document number N, names L and F, and dates B and E give N^L^F^B^E. The
                // nationality format appends ^ and the nationality. Neither includes a time.
                case ImageFilenameFormat.ImageFormatWithRecordingDirAndDocNo:
                case ImageFilenameFormat.ImageFormatWithRecordingDirAndDocNoAndNat:
                    AppendPart(fileName, fileNameObfuscated, "", mrzData.DocumentNumber, true);
                    AppendPart(fileName, fileNameObfuscated, "^", mrzData.LastName, true);
                    AppendPart(fileName, fileNameObfuscated, "^", mrzData.FirstName, true);
                    AppendPart(fileName, fileNameObfuscated, "^", mrzData.DateOfBirth, true);
                    AppendPart(fileName, fileNameObfuscated, "^", mrzData.DateOfExpiry, true);
                    if (configData.ImageFilenameFormat == ImageFilenameFormat.ImageFormatWithRecordingDirAndDocNoAndNat)
                    {
                        AppendPart(fileName, fileNameObfuscated, "^", mrzData.Nationality, true);
                    }
                    break;
                default:
                    AppendPart(fileName, fileNameObfuscated, "", mrzData.LastName, true);
                    AppendPart(fileName, fileNameObfuscated, "_", mrzData.FirstName, true);
                    AppendPart(fileName, fileNameObfuscated, "_", dateAndTime, false);
                    break;
            }
        }

        private static void AppendPart(StringBuilder fileName, StringBuilder fileNameObfuscated, string separator, string part, bool obfuscate)
        {
            part = (part ?? string.Empty).Trim();
            fileName.Append(separator).Append(part);
            fileNameObfuscated.Append(separator).Append(obfuscate ? new string('#', part.Length) : part);
        }

        #endregion

        #region Driver callbacks

        private static string ReadBstr(IntPtr structure, int field)
        {
            // The structure is read as an array of pointer-sized BSTR fields, so field n sits n
            // pointer widths in. In a 64-bit process, field 3 is at offset 24.
            IntPtr bstr = Marshal.ReadIntPtr(structure, field * IntPtr.Size);
            // A null BSTR becomes an empty string, so no MRZ field read here is null.
            return bstr == IntPtr.Zero ? string.Empty : Marshal.PtrToStringBSTR(bstr);
        }

        private static string ReadAnsi(IntPtr text)
        {
            // A null pointer becomes an empty string. Otherwise the text is read as ANSI up to its
            // terminating zero.
            return text == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(text);
        }

        /// <summary>
        /// Reads a videoOCR.DLL_MRZDATA field by field, in its declared order.
        /// </summary>
        private static MrzData ReadMrzData(IntPtr mrzDataPointer)
        {
            // Field 0 holds the raw MRZ lines as one string. MsrRawData.Decode splits it into the
            // line values given to the constructor.
            MsrRawData lines = MsrRawData.Decode(ReadBstr(mrzDataPointer, 0));
            return new MrzData(lines.LineOneData, lines.LineTwoData, lines.LineThreeData)
            {
                DocumentNumber = ReadBstr(mrzDataPointer, 1),
                DateOfBirth = ReadBstr(mrzDataPointer, 2),
                DateOfExpiry = ReadBstr(mrzDataPointer, 3),
                IssuingState = ReadBstr(mrzDataPointer, 4),
                Nationality = ReadBstr(mrzDataPointer, 5),
                LastName = ReadBstr(mrzDataPointer, 6),
                FirstName = ReadBstr(mrzDataPointer, 7),
                Type = ReadBstr(mrzDataPointer, 8),
                OptionalDataOne = ReadBstr(mrzDataPointer, 9),
                OptionalDataTwo = ReadBstr(mrzDataPointer, 10),
                Gender = ReadBstr(mrzDataPointer, 11)
            };
        }

        /// <summary>
        /// source selects the optical MRZ or the chip's DG1. The five check digits come back as
        /// ANSI text, and failure is handed to AdditionalMrzData to interpret.
        /// </summary>
        private static AdditionalMrzData ReadChecksums(int source, int failure)
        {
            AdditionalMrzData additionalData = new AdditionalMrzData
            {
                OCChecksum = ReadAnsi(NativeMethods.voGetOCChecksum(source)),
                CCChecksum = ReadAnsi(NativeMethods.voGetCCChecksum(source)),
                DNChecksum = ReadAnsi(NativeMethods.voGetDNChecksum(source)),
                DOBChecksum = ReadAnsi(NativeMethods.voGetDOBChecksum(source)),
                DOEChecksum = ReadAnsi(NativeMethods.voGetDOEChecksum(source))
            };
            additionalData.InterpretBadChecksum(failure);
            return additionalData;
        }

        private void MrzCallback(ref uint parameter, IntPtr mrzDataPointer)
        {
            MrzData mrzData = ReadMrzData(mrzDataPointer);
            // A zero status leaves FailureStatus null. Any other status stores InterpretBadMrz's
            // text, which is empty when only unlisted bits are set.
            int failure = NativeMethods.voGetMrzFailureStatus();
            mrzData.FailureStatus = failure == 0 ? null : InterpretBadMrz(failure);
            // Stored before the events fire, so listeners, and a save started from them, see this
            // MRZ.
            _mrzData = mrzData;

            if (MrzRawDataUpdated != null)
            {
                // The raw lines go out first, as a new MsrRawData with isBadDecode false. Then the
                // parsed data follows, with the elapsed time and the MRZ checksums.
                MrzRawDataUpdated(new MsrRawData { LineOneData = mrzData.LineOne, LineTwoData = mrzData.LineTwo, LineThreeData = mrzData.LineThree }, false);
            }
            if (MrzDataUpdated != null)
            {
                // Elapsed is the time since StartTimer, or the frozen time once the document has
                // been removed.
                MrzDataUpdated(mrzData, _stopwatch.Elapsed, ReadChecksums(ChecksumMrz, failure));
            }
        }

        private void RfidMrzCallback(ref uint parameter, IntPtr mrzDataPointer)
        {
            if (RfidDg1Updated != null)
            {
                // Unlike MrzCallback, the chip's MRZ is not kept in _mrzData, so saves and file
                // names use the optical MRZ. Its checksums are read with failure 0.
                RfidDg1Updated(ReadMrzData(mrzDataPointer), ReadChecksums(ChecksumRfid, 0));
            }
        }

        private void CanCallback(ref uint parameter, IntPtr mrzDataPointer, string canNumber)
        {
            // The CAN number goes out before the MRZ read with it. The MRZ structure is decoded
            // only when someone listens.
            if (CanNumberUpdated != null)
            {
                CanNumberUpdated(canNumber);
            }
            if (CanDataUpdated != null)
            {
                CanDataUpdated(ReadMrzData(mrzDataPointer));
            }
        }

        /// <summary>
        /// The MRZ could not be decoded: the driver's raw text goes out with the bad decode flag.
        /// </summary>
        private void BadDecodeCallback(ref uint parameter)
        {
            if (MrzRawDataUpdated != null)
            {
                // The raw text is fetched only when someone listens, and nothing is stored.
                MrzRawDataUpdated(MsrRawData.Decode(ReadAnsi(NativeMethods.voGetBadMrzData())), true);
            }
        }

        private void ImageCallback(ref uint parameter, int imageType, IntPtr imageData, int size)
        {
            // The driver's image type integer is cast straight to BitmapType.
            AddImage((BitmapImageData.BitmapType)imageType, imageData, size);
        }

        private void FaceDetectCallback(ref uint parameter, IntPtr imageData, int size)
        {
            AddImage(BitmapImageData.BitmapType.FaceDetect, imageData, size);
        }

        private static byte[] ReadBytes(IntPtr data, int size)
        {
            // Copies size bytes out of native memory. A negative size makes the array allocation
            // throw.
            byte[] bytes = new byte[size];
            Marshal.Copy(data, bytes, 0, size);
            return bytes;
        }

        /// <summary>
        /// Decodes an encoded image from the driver, keeps it for the document and raises
        /// UpdateImage.
        /// </summary>
        private void AddImage(BitmapImageData.BitmapType imageType, IntPtr imageData, int size)
        {
            try
            {
                // The bytes are copied out first, so the driver's buffer is needed only during
                // this call.
                BitmapImage bitmap = new BitmapImage();
                using (MemoryStream stream = new MemoryStream(ReadBytes(imageData, size)))
                {
                    bitmap.BeginInit();
                    // OnLoad decodes the whole image during EndInit, so the stream can be disposed
                    // when the using block ends.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.StreamSource = stream;
                    bitmap.EndInit();
                }
                // Freezing makes the bitmap read-only, so it can be used from threads other than
                // the one that created it.
                bitmap.Freeze();

                BitmapImageData image = new BitmapImageData(bitmap, _stopwatch.Elapsed, imageType);
                lock (_imagesLock)
                {
                    // The list is created lazily here. ClearAllDetails sets it back to null.
                    if (_images == null)
                    {
                        _images = new List<BitmapImageData>();
                    }
                    _images.Add(image);
                }
                // The event is raised outside the lock, so listeners never run while holding it.
                if (UpdateImage != null)
                {
                    UpdateImage(image);
                }
            }
            catch (Exception ex)
            {
                // An image that fails to decode is logged and dropped. Neither the list nor the
                // event sees it.
                logger.Error("Image " + imageType + " could not be decoded: " + ex.Message);
            }
        }

        /// <summary>
        /// A data group was read from the chip. DG1 also carries the MRZ comparison, the access
        /// control used and, for a driving licence, its data; COM and SOD carry their details.
        /// </summary>
        private void RfidDataCallback(ref uint parameter, int dataGroup, int mrzVersusDg1)
        {
            // For data group 1, the comparison is stored and the access control status reported
            // before the generic status event.
            if (dataGroup == 1)
            {
                _mrzVersusDg1 = mrzVersusDg1;
                if (UpdateAccessControlStatus != null)
                {
                    UpdateAccessControlStatus(NativeMethods.voGetAccessControlStatus());
                }
                // voGetIDLStatus is asked even when nobody listens. The licence fields are read
                // only when it is true and a listener exists.
                if (NativeMethods.voGetIDLStatus() && IDLDataUpdated != null)
                {
                    IDLDataUpdated(ReadIdlData());
                }
            }
            // Every data group, COM and SOD included, is reported here before any details.
            if (UpdateRfidStatus != null)
            {
                UpdateRfidStatus(dataGroup, mrzVersusDg1);
            }
            if (dataGroup == DataGroupCom && UpdateRfidComSodStatus != null)
            {
                StringBuilder dataGroups = new StringBuilder();
                int count = NativeMethods.voGetNumberOfDataGroups();
                // Example: a count of 3 with numbers 1, 2 and 14 gives "DG1, DG2, DG14". A count
                // of 0 gives an empty string.
                for (int index = 0; index < count; index++)
                {
                    dataGroups.Append(index == 0 ? "DG" : ", DG").Append(NativeMethods.voGetDataGroupNumber(index));
                }
                UpdateRfidComSodStatus(new ComSodData
                {
                    LdsVersionNumber = ReadAnsi(NativeMethods.voGetLdsVersionNumber()),
                    UnicodeVersionNumber = ReadAnsi(NativeMethods.voGetUnicodeVersionNumber()),
                    NumberOfDataGroups = count.ToString(),
                    DataGroups = dataGroups.ToString()
                }, true);
            }
            else if (dataGroup == DataGroupSod && UpdateRfidComSodStatus != null)
            {
                // SOD details go out with isCom false and COM details with true, so listeners tell
                // the two apart by that flag.
                UpdateRfidComSodStatus(new ComSodData
                {
                    ValidUntilFlag = NativeMethods.voGetNotAfterStatus(),
                    ValidFrom = ReadAnsi(NativeMethods.voGetValidFrom()),
                    ValidUntil = ReadAnsi(NativeMethods.voGetValidUntil()),
                    CountryName = ReadAnsi(NativeMethods.voGetCountryName()),
                    CommonName = ReadAnsi(NativeMethods.voGetCommonName()),
                    OrganisationName = ReadAnsi(NativeMethods.voGetOrganisationName()),
                    OrganisationUnitName = ReadAnsi(NativeMethods.voGetOrganisationUnitName())
                }, false);
            }
        }

        private static MrzData ReadIdlData()
        {
            // The licence fields are mapped onto MrzData: the licence number goes into
            // OptionalDataOne and Type is fixed to IDL.
            return new MrzData
            {
                Type = "IDL",
                DocumentNumber = ReadAnsi(NativeMethods.voGetIDLDocumentNumber()),
                OptionalDataOne = ReadAnsi(NativeMethods.voGetIDLLicenseNumber()),
                LastName = ReadAnsi(NativeMethods.voGetIDLFamilyName()),
                FirstName = ReadAnsi(NativeMethods.voGetIDLGivenNames()),
                DateOfBirth = ReadAnsi(NativeMethods.voGetIDLDateOfBirth()),
                DateOfExpiry = ReadAnsi(NativeMethods.voGetIDLDateOfExpiry()),
                Gender = ReadAnsi(NativeMethods.voGetIDLGender()),
                IssuingState = ReadAnsi(NativeMethods.voGetIDLIssuingCountry()),
                Nationality = ReadAnsi(NativeMethods.voGetIDLNationality())
            };
        }

        private void FaceRecognitionCallback(ref uint parameter, float matchScore)
        {
            if (UpdateFaceMatchStatus != null)
            {
                // The match status comes from the driver. The score arrives with the callback.
                UpdateFaceMatchStatus(NativeMethods.voGetFaceMatchStatus(), matchScore);
            }
        }

        /// <summary>
        /// Reads the driver's validation of the document, one field per information type.
        /// </summary>
        private void ValidationDataCallback(ref uint parameter)
        {
            ValidationClass validation = new ValidationClass();
            // The entries come from ClearAndInitialiseData. For each one, the driver is asked for
            // the text of its information type.
            validation.ClearAndInitialiseData();
            foreach (ValidationData data in validation.Data)
            {
                // The buffer holds one more than the reported size, leaving room for a terminating
                // zero.
                StringBuilder information = new StringBuilder(NativeMethods.voGetDocumentInformationSize(data.InformationType) + 1);
                NativeMethods.voGetDocumentInformation(data.InformationType, information);
                data.AuthValue = information.ToString();
            }
            // A new ValidationClass replaces the stored one, and that same instance goes to
            // listeners.
            _validation = validation;
            if (UpdateValidation != null)
            {
                UpdateValidation(validation);
            }
        }

        private void ValidationFlipCallback(ref uint parameter)
        {
            // Only records the request. The dialog appears when CheckForFlip is next called.
            _flipRequested = true;
        }

        private void StatusCallback(ref uint parameter, string status)
        {
            if (Changed != null)
            {
                Changed(status);
            }
        }

        /// <summary>
        /// Writes an individual image file, in the format the driver encoded it in, when the
        /// configuration asks for that kind of image.
        /// </summary>
        private void MultiImageCallback(ref uint parameter, int imageType, int imageFormat, IntPtr imageData, int size)
        {
            string kind;
            bool wanted;
            // Face detect and other kinds return here without writing. Face images arrive through
            // MultiImageFaceCallback.
            switch ((BitmapImageData.BitmapType)imageType)
            {
                case BitmapImageData.BitmapType.Colour: kind = "_Colour"; wanted = _configData.MultipleImageColour; break;
                case BitmapImageData.BitmapType.InfraRed: kind = "_InfraRed"; wanted = _configData.MultipleImageIR; break;
                case BitmapImageData.BitmapType.Ultraviolet: kind = "_Ultraviolet"; wanted = _configData.MultipleImageUV; break;
                case BitmapImageData.BitmapType.Rfid: kind = "_Rfid"; wanted = _configData.MultipleImageRFID; break;
                default: return;
            }
            // Each kind's flag is checked after the driver has sent the image, so unticked kinds
            // are dropped without being written.
            if (wanted)
            {
                WriteImageFile(kind, imageFormat, imageData, size);
            }
        }

        private void MultiImageFaceCallback(ref uint parameter, int imageFormat, IntPtr imageData, int size)
        {
            if (_configData.MultipleImageFaceDetect)
            {
                WriteImageFile("_FaceDetect", imageFormat, imageData, size);
            }
        }

        private void WriteImageFile(string kind, int imageFormat, IntPtr imageData, int size)
        {
            string extension;
            // Any format other than bitmap, JPEG or PNG is saved with a .tif extension.
            switch (imageFormat)
            {
                case MultipleFormat.ImageBitFlagBitmap: extension = ".bmp"; break;
                case MultipleFormat.ImageBitFlagJpeg: extension = ".jpg"; break;
                case MultipleFormat.ImageBitFlagPng: extension = ".png"; break;
                default: extension = ".tif"; break;
            }

            StringBuilder folder = new StringBuilder();
            // Any location containing the text Default anywhere selects a fixed folder under the
            // user's Personal folder.
            if (_configData.LocationOfMultipleImages.Contains("Default"))
            {
                folder.Append(Environment.GetFolderPath(Environment.SpecialFolder.Personal)).Append("/My SydeVan Data/Images");
            }
            else
            {
                folder.Append(_configData.LocationOfMultipleImages);
            }

            StringBuilder fileName = new StringBuilder();
            CreateFileName(_configData, fileName, _mrzData, new StringBuilder());
            // Asterisks become underscores before the kind and extension are added. Example: name
            // N^L with kind _Colour as JPEG gives N^L_Colour.jpg.
            fileName.Replace("*", "_").Append(kind).Append(extension);
            try
            {
                // CreateDirectory makes any missing folders and does nothing when the folder
                // exists. A failure here or while writing is logged, not thrown.
                Directory.CreateDirectory(folder.ToString());
                // WriteAllBytes overwrites an existing file of the same name.
                File.WriteAllBytes(Path.Combine(folder.ToString(), fileName.ToString()), ReadBytes(imageData, size));
            }
            catch (Exception ex)
            {
                logger.Error("Image file " + fileName + " could not be written: " + ex.Message);
            }
        }

        /// <summary>
        /// One barcode was read: its record (document type "Bar Code", type, text) joins the
        /// document's barcodes, then the parser fields when the driver parsed it.
        /// </summary>
        private void BarCodeCallback(ref uint parameter, int barCodeType, IntPtr barCodeData, int size)
        {
            // Each barcode adds three records to the running list, so two barcodes leave six, in
            // the order read.
            _barCodes.Add(new BarCodeInfo("DocType", "Bar Code"));
            _barCodes.Add(new BarCodeInfo("BarCodeType", BarCodeData.GetString(barCodeType)));
            // The barcode bytes are turned into text with Encoding.Default, so the result depends
            // on the platform's default encoding.
            _barCodes.Add(new BarCodeInfo("BarCode", Encoding.Default.GetString(ReadBytes(barCodeData, size))));
            if (BarCodeDetailsUpdated != null)
            {
                // Listeners get a copy, so later barcodes do not change a list they hold.
                BarCodeDetailsUpdated(new List<BarCodeInfo>(_barCodes));
            }

            if (NativeMethods.voBarcodeParseDataAvailable())
            {
                BarCodeParserClass parser = new BarCodeParserClass();
                parser.ClearAndInitialiseData();
                foreach (BarCodeParserData data in parser.Data)
                {
                    StringBuilder information = new StringBuilder(NativeMethods.voGetBarcodeInformationSize(data.InformationType) + 1);
                    NativeMethods.voGetBarcodeParserInformation(data.InformationType, information);
                    data.ParserValue = information.ToString();
                }
                // The parser list replaces the stored one and is also the very list listeners
                // receive.
                _barCodeParserData = parser.Data;
                if (UpdateBarcodeParserData != null)
                {
                    UpdateBarcodeParserData(parser.Data);
                }
            }
        }

        /// <summary>
        /// Names of the special barcode's fields, in the driver's information type order.
        /// </summary>
        private static readonly string[] SpecialBarCodeFields =
        {
            "Header", "Footer", "Forename", "Surname", "Father's Name", "Mother's Name", "Place Of Birth",
            "National Number", "Document Number 1", "Document Number 2", "Date Of Birth", "Issue Date",
            "Expiry Date", "Body", "Passport Number", "Type", "Nationality", "ID Number", "Gender",
            "Authority", "Booklet Number", "Country Code", "Tracking Number", "Data", "MRZ", "Issuing Office"
        };

        /// <summary>
        /// A special (visitor) barcode was read: its fields, then the visitor photo it carries.
        /// </summary>
        private void SpecialBarCodeCallback(ref uint parameter)
        {
            List<BarCodeInfo> fields = new List<BarCodeInfo>();
            // Indexes 0 to 25 are requested, one for each name in SpecialBarCodeFields.
            for (int index = 0; index < SpecialBarCodeFields.Length; index++)
            {
                // The char array is one longer than the reported size. Trailing zeros are trimmed
                // off the resulting text.
                char[] information = new char[NativeMethods.voGetSpecialBarcodeInformationSize(index) + 1];
                NativeMethods.voGetSpecialBarcodeParserInformation(index, information);
                fields.Add(new BarCodeInfo(SpecialBarCodeFields[index], new string(information).TrimEnd('\0')));
            }
            if (SpecialBarCodeUpdated != null)
            {
                SpecialBarCodeUpdated(fields);
            }

            // A size of 0 or less means no photo, so nothing is added.
            int imageSize = NativeMethods.voGetBarcodeImageSize();
            if (imageSize > 0)
            {
                byte[] image = new byte[imageSize];
                NativeMethods.voGetBarcodeImageData(image);
                // The managed array is pinned so AddImage can read it through a pointer, like
                // driver memory. Free in finally unpins it even if AddImage throws.
                GCHandle handle = GCHandle.Alloc(image, GCHandleType.Pinned);
                try
                {
                    // The photo joins the document's images as the Visitor kind, which IsPdfImage
                    // always includes.
                    AddImage(BitmapImageData.BitmapType.Visitor, handle.AddrOfPinnedObject(), imageSize);
                }
                finally
                {
                    handle.Free();
                }
            }
        }

        #endregion
    }
}
