/*
 * Declares managed entry points, through P/Invoke, into the native library videoocr.dll, so the
 * rest of the program can drive the reader by calling static methods. Some methods register a
 * managed delegate with a uint passed by reference so the library can call back into managed code;
 * some fill a buffer the caller supplies; some hand back a raw IntPtr the caller must convert; the
 * rest pass or return plain numbers and flags. The managed side keeps no state between calls, so
 * any sequencing rules belong to the native library.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace RaltaLor.DataAccess
{
    /// <summary>
    /// Being static, the class can't be instantiated, and holds only constants and extern
    /// declarations, so no field here is shared between calls.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Holds the same library file name that each DllImport below writes out as a literal.
        /// </summary>
        private const String DllLocation = "videoocr.dll";

        #region "Constants"
        /// <summary>
        /// Validation data constants
        /// </summary>
        public const int Validation_Type = 0;
        /// <summary>
        /// The index values run from 0 up in steps of one, one per named field, and are plain ints,
        /// so the compiler accepts any integer where these are expected.
        /// </summary>
        public const int Validation_Issue = 1;
        public const int Validation_FullName = 2;
        public const int Validation_FirstName = 3;
        public const int Validation_LastName = 4;
        public const int Validation_Address = 5;
        public const int Validation_DateOfBirth = 6;
        public const int Validation_PlaceOfBirth = 7;
        public const int Validation_Nationality = 8;
        public const int Validation_Number = 9;
        public const int Validation_Expiry = 10;
        public const int Validation_Class = 11;
        public const int Validation_Code = 12;
        /// <summary>
        /// Validation_Result is the highest index, so the set spans 14 values, 0 through 13.
        /// </summary>
        public const int Validation_Result = 13;
        #endregion

        /// <summary>
        /// All five parameters are bool, so swapping two arguments still compiles; by default each
        /// bool, and the result, is marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voInitialiseReader(bool infraRed, bool colour, bool uv, bool rFID, bool autoStop);

        [DllImport("videoocr.dll")]
        public static extern bool voStartRead();

        [DllImport("videoocr.dll")]
        public static extern bool voStopRead();

        /// <summary>
        /// An IntPtr is pointer-sized, so the same declaration passes a window handle in both
        /// 32-bit and 64-bit processes.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voSethWnd(IntPtr aIntPtr);

        /// <summary>
        /// The struct is passed by address, so its managed field layout has to match what the
        /// native side reads and writes.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voQueryReaderState(ref videoOCR.DLL_STATUS status);

        /// <summary>
        /// The library keeps only a function pointer, so the caller must hold a reference to the
        /// delegate for as long as callbacks can arrive, or the garbage collector may reclaim it.
        /// The uint is forced to 4-byte unsigned and passed by address.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voRegisterMrzCallback(VideoOCRWrapper.MrzDelegate callback, [MarshalAs(UnmanagedType.U4)] ref uint parameter);

        /// <summary>
        /// Takes the same delegate type as voRegisterMrzCallback, so one handler method can be
        /// registered for both.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voRegisterRfidMrzCallback(VideoOCRWrapper.MrzDelegate callback, [MarshalAs(UnmanagedType.U4)] ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterCanDataCallback(VideoOCRWrapper.CanDelegate callback, [MarshalAs(UnmanagedType.U4)] ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern IntPtr voGetBadMrzData();

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterImageCallback(VideoOCRWrapper.ImageDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterBadDecodeCallback(VideoOCRWrapper.BadDecodeDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voBadDecodeImageType(bool IR, bool Colour, bool UV, bool Grey);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterFaceDetectImageCallback(VideoOCRWrapper.FaceDetectDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterRFIDDataCallback(VideoOCRWrapper.RfidDataDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterValidationCallback(VideoOCRWrapper.ValidationDataDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterValidationFlipCallback(VideoOCRWrapper.ValidationFlipDelegate callback, ref uint parameter);

        /// <summary>
        /// Unlike the bool-returning registrations above, this returns nothing, so the caller gets
        /// no success flag; voRegisterBarcodeCallback and voRegisterSpecialBarcodeCallback behave
        /// the same way.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern void voRegisterStatusCallback(VideoOCRWrapper.StatusDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern void voRotateGetImage(int setRotation);

        [DllImport("videoocr.dll")]
        public static extern bool voTerminate();

        [DllImport("videoocr.dll")]
        public static extern void voSetSounder(bool setSounder);

        [DllImport("videoocr.dll")]
        public static extern bool voGetImage(int imageType, bool fullSize);

        /// <summary>
        /// A byte argument limits the value to 0 through 255.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voSounderDirect(byte setSounder);

        [DllImport("videoocr.dll")]
        public static extern bool voSetFaceDetectionBorder(float xPercentage, float yPercentage);

        [DllImport("videoocr.dll")]
        public static extern bool voSetMRZValidation(bool onOrOff);

        [DllImport("videoocr.dll")]
        public static extern bool voGetMRZValidation();

        /// <summary>
        /// The uint is passed by value as a 32-bit unsigned number; no interpretation of its bits
        /// is made here.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voSetDataGroupsRequired(uint dataGroupRequired);

        /// <summary>
        /// The marshaller passes a buffer sized from the StringBuilder's capacity, so the caller
        /// must set that capacity first. LPStr makes the text single-byte ANSI, and size goes by
        /// address so the native side can read and write it.
        /// </summary>
        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern bool voGetFirmwareVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder version, ref uint size);

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern bool voGetVideoVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder version, ref uint size);

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern bool voGetSerialNumber([MarshalAs(UnmanagedType.LPStr)] StringBuilder version, ref uint size);

        /// <summary>
        /// No size argument accompanies the buffer, so the StringBuilder's capacity is the only
        /// bound on what the native side writes; the same holds for the three version getters that
        /// follow.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern void voGetRfidDLLVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder version);

        [DllImport("videoocr.dll")]
        public static extern void voGetValidationDLLVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder version);

        [DllImport("videoocr.dll")]
        public static extern void voGetBarcodeDLLVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder version);

        [DllImport("videoocr.dll")]
        public static extern void voGetFirmwareUpdaterDLLVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder version);

        [DllImport("videoocr.dll")]
        public static extern int voGetHardwareType();

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterMultipleImageCallback(VideoOCRWrapper.MultiImageDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterMultipleRFIDImageCallback(VideoOCRWrapper.MultiImageDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterMultipleFaceImageCallback(VideoOCRWrapper.MultiImageFaceDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern bool voRegisterFaceRecognitionCallback(VideoOCRWrapper.FaceRecognitionDelegate callback, ref uint parameter);

        /// <summary>
        /// Only the uint value crosses here; no delegate or buffer is involved, and nothing is
        /// returned.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern void voRegisterImageFormats(uint imageFormats);

        [DllImport("videoocr.dll")]
        public static extern void voRegisterRFIDImageFormats(uint imageFormats);

        [DllImport("videoocr.dll")]
        public static extern void voRegisterFaceImageFormats(uint imageFormats);

        [DllImport("videoocr.dll")]
        public static extern void voRegisterBarcodeCallback(VideoOCRWrapper.BarCodeDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern void voRegisterSpecialBarcodeCallback(VideoOCRWrapper.SpecialBarCodeDelegate callback, ref uint parameter);

        [DllImport("videoocr.dll")]
        public static extern void voEnableBarcode(bool state);

        [DllImport("videoocr.dll")]
        public static extern void voSetDecodeOrder(int index);

        [DllImport("videoocr.dll")]
        public static extern int voIsBarcodeEnabled();

        [DllImport("videoocr.dll")]
        public static extern void voSetBarcodeStateMachine(int index);

        /// <summary>
        /// This takes no length, so the caller sizes the StringBuilder;
        /// voGetDocumentInformationSize below takes the same kind of informationType argument and
        /// returns an int.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern void voGetDocumentInformation(int informationType, [MarshalAs(UnmanagedType.LPStr)] StringBuilder info);

        [DllImport("videoocr.dll")]
        public static extern int voGetDocumentInformationSize(int informationType);

        [DllImport("videoocr.dll")]
        public static extern bool voCancelDocumentFlip();

        [DllImport("videoocr.dll")]
        public static extern bool voCloseValidationService();

        [DllImport("videoocr.dll")]
        public static extern void voEnablePassiveAuthentication(bool state);

        [DllImport("videoocr.dll")]
        public static extern int voCheckPassiveAuthenticationStatus(int index);

        [DllImport("videoocr.dll")]
        public static extern void voEnableActiveAuthentication(bool state);

        [DllImport("videoocr.dll")]
        public static extern int voCheckActiveAuthenticationStatus();

        [DllImport("videoocr.dll")]
        public static extern int voCheckChipAuthenticationStatus();

        [DllImport("videoocr.dll")]
        public static extern void voEnableTerminalAuthentication(bool state);

        [DllImport("videoocr.dll")]
        public static extern int voCheckTerminalAuthenticationStatus();

        /// <summary>
        /// Here the StringBuilder carries text into the library, marshalled as an ANSI string
        /// pointer.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern void voSetCanValue([MarshalAs(UnmanagedType.LPStr)] StringBuilder data);

        [DllImport("videoocr.dll")]
        public static extern void voAccessControl(int data);

        [DllImport("videoocr.dll")]
        public static extern int voGetCamStatus();

        [DllImport("videoocr.dll")]
        public static extern int voGetSignatureValidationValues(int index);

        [DllImport("videoocr.dll")]
        public static extern int voGetCSCertificateValidity();

        [DllImport("videoocr.dll")]
        public static extern int voGetDSCertificateValidity();

        /// <summary>
        /// Each of these timing getters returns a 64-bit double; no unit is stated in this
        /// declaration.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern double voGetMrzTime();

        [DllImport("videoocr.dll")]
        public static extern double voGetColourImageTime();

        [DllImport("videoocr.dll")]
        public static extern double voGetIRImageTime();

        [DllImport("videoocr.dll")]
        public static extern double voGetUVImageTime();

        [DllImport("videoocr.dll")]
        public static extern double voGetRFIDImageTime();

        [DllImport("videoocr.dll")]
        public static extern double voGetFaceDetectTime();

        [DllImport("videoocr.dll")]
        public static extern bool voSetAdditionalDocumentDecode(bool enable);

        /// <summary>
        /// As with voSetCanValue, the StringBuilder passes text inward as an ANSI string.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern void voSetMrzData([MarshalAs(UnmanagedType.LPStr)] StringBuilder value);

        [DllImport("videoocr.dll")]
        public static extern int voGetMrzFailureStatus();

        [DllImport("videoocr.dll")]
        public static extern int voGetMrzValidity();

        [DllImport("videoocr.dll")]
        public static extern int voGetDocumentType();

        [DllImport("videoocr.dll")]
        public static extern bool voSetReportAllBarcodes(bool status);

        [DllImport("videoocr.dll")]
        public static extern int voGetNumberOfBarcodes();

        [DllImport("videoocr.dll")]
        public static extern int voGetBarcodeSize();

        /// <summary>
        /// A short argument is 16-bit signed, so values outside -32768 to 32767 cannot be passed.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voSetScannerReadingMode(short readerMode);

        [DllImport("videoocr.dll")]
        public static extern bool voBarcodeParseDataAvailable();

        [DllImport("videoocr.dll")]
        public static extern void voGetBarcodeParserInformation(int informationType, [MarshalAs(UnmanagedType.LPStr)] StringBuilder info);

        [DllImport("videoocr.dll")]
        public static extern int voGetBarcodeInformationSize(int informationType);

        /// <summary>
        /// With CharSet.Unicode and [In, Out], the char array goes across as 2-byte UTF-16 units
        /// and the native writes are copied back into it; no length is passed, so the array must be
        /// large enough beforehand.
        /// </summary>
        [DllImport("videoocr.dll", CharSet = CharSet.Unicode)]
        public static extern void voGetSpecialBarcodeParserInformation(int informationType, [In, Out] char[] documentInformation);

        [DllImport("videoocr.dll")]
        public static extern int voGetSpecialBarcodeInformationSize(int informationType);

        /// <summary>
        /// The byte array is copied in and back out like the char array above, again with no length
        /// argument; the int result is handed back unchanged.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern int voGetBarcodeImageData([In, Out] byte[] documentInformation);

        [DllImport("videoocr.dll")]
        public static extern int voGetBarcodeImageSize();

        [DllImport("videoocr.dll")]
        public static extern void voSetIRFaceDetect(int enable);

        [DllImport("videoocr.dll")]
        public static extern int voSetVideoSwitching(bool enableState);

        /// <summary>
        /// The enum is marshalled as a 4-byte signed integer. The I1 return tells the marshaller
        /// the native result is one byte, whereas without it a 4-byte BOOL would be read.
        /// </summary>
        [DllImport("videoocr.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool voSetCaptureResolution([MarshalAs(UnmanagedType.I4)]RaltaLor.Model.CaptureResolution res);

        /// <summary>
        /// Like voSetCaptureResolution, this reads a one-byte result rather than the default 4-byte
        /// BOOL.
        /// </summary>
        [DllImport("videoocr.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool voGetFaceMatchStatus();

        [DllImport("videoocr.dll")]
        public static extern int voGetAccessControlStatus();

        /// <summary>
        /// CharSet has no effect on an IntPtr return; the caller gets a bare pointer and must
        /// convert it, for example with Marshal.PtrToStringAnsi, before using it as text.
        /// </summary>
        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetMrz(int type);

        /// <summary>
        /// One-byte return, in contrast to voGetNotAfterStatus, which keeps the default 4-byte
        /// BOOL.
        /// </summary>
        [DllImport("videoocr.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool voGetIDLStatus();

        /// <summary>
        /// Each of the IDL getters from here takes no argument and returns its own raw pointer,
        /// converted the same way as voGetMrz.
        /// </summary>
        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLLicenseNumber();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLDocumentNumber();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLDateOfBirth();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLDateOfExpiry();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLFamilyName();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLGivenNames();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLGender();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLIssuingCountry();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLIssuingMemberState();

        [DllImport("videoocr.dll", CharSet= CharSet.Ansi)]
        public static extern System.IntPtr voGetIDLNationality();

        /// <summary>
        /// Unlike its neighbours this returns an int directly, so no pointer conversion is needed.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern int voGetIDLType();

        /// <summary>
        /// The checksum getters take an int type argument, like voGetMrz, and also return a raw
        /// pointer.
        /// </summary>
        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetOCChecksum(int type);

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetCCChecksum(int type);

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetDNChecksum(int type);

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetDOBChecksum(int type);

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetDOEChecksum(int type);

        /// <summary>
        /// These certificate and version getters follow the same pattern: no arguments and an
        /// IntPtr result the caller turns into text.
        /// </summary>
        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetValidFrom();

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetValidUntil();

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetCommonName();

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetOrganisationName();

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetCountryName();

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetOrganisationUnitName();

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetLdsVersionNumber();

        [DllImport("videoocr.dll", CharSet = CharSet.Ansi)]
        public static extern System.IntPtr voGetUnicodeVersionNumber();

        /// <summary>
        /// Returns a count as an int; voGetDataGroupNumber takes an int index and returns an int,
        /// and the valid index range is decided by the native side.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern int voGetNumberOfDataGroups();

        [DllImport("videoocr.dll")]
        public static extern int voGetDataGroupNumber(int index);

        /// <summary>
        /// Declared without a return MarshalAs, so the result is read as a 4-byte BOOL.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern bool voGetNotAfterStatus();

        /// <summary>
        /// The int result is passed through as is; its meaning is not interpreted here.
        /// </summary>
        [DllImport("videoocr.dll")]
        public static extern int voGetFingerPosition();
    }
}
