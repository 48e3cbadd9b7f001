/*
 * Implements IConfigurableData with plain auto-properties, so tests can build a configuration in
 * memory and set only what they need through object initialisers. Every property starts at its
 * type's default except the three MultipleFormat ones, which the constructor fills. The four
 * methods return fixed values or do nothing, so no configuration file is read or written.
 */
using System.Collections.Generic;
using RaltaLor.DataAccess;
using RaltaLor.Model;

namespace VelraVan.Tests
{
    /// <summary>
    /// The configuration as the program's classes see it, without ConfigurationData (whose data
    /// groups hold WPF brushes that Mono cannot load).
    /// </summary>
    public class TestConfiguration : IConfigurableData
    {
        public TestConfiguration()
        {
            // Each MultipleFormat is created with its key and false, so code reading these formats
            // gets an object rather than null.
            MultipleImageFormat = new MultipleFormat("multipleImageFormat", false);
            MultipleRfidImageFormat = new MultipleFormat("multipleRfidImagesFormat", false);
            MultipleFaceDetectImageFormat = new MultipleFormat("multipleFaceDetectImagesFormat", false);
        }

        /// <summary>
        /// The tests set AutomaticStartup, RegisterMrzCallback, RegisterBadDecodeCallback,
        /// RegisterValidationCallback, EnableBarCoding, ColourImage and ImageFilenameFormat; every
        /// other property keeps its default.
        /// </summary>
        public bool ShowTiming { get; set; }
        public int TimeDelay { get; set; }
        public bool RotateImage { get; set; }
        public bool InfraRedImage { get; set; }
        public bool ColourImage { get; set; }
        public bool UltravioletImage { get; set; }
        public bool RfidImage { get; set; }
        public bool AutoStop { get; set; }
        public bool BDInfraRedImage { get; set; }
        public bool BDColourImage { get; set; }
        public bool BDUltravioletImage { get; set; }
        public bool BDGreyImage { get; set; }
        public bool RegisterImageCallback { get; set; }
        public bool RegisterMrzCallback { get; set; }
        public bool RegisterRfidDataCallback { get; set; }
        public bool SaveRfidDataGroups { get; set; }
        public bool RegisterValidationCallback { get; set; }
        public bool RegisterValidationFlipCallback { get; set; }
        /// <summary>
        /// Stays null, since none of the tests here set it.
        /// </summary>
        public List<DataGroup> RfidDataGroups { get; set; }
        public bool RegisterFaceDetectImageCallback { get; set; }
        public bool RegisterBadDecodeCallback { get; set; }
        public bool PassiveAuthentication { get; set; }
        public bool ActiveAuthentication { get; set; }
        public ushort AccessControlProtocol { get; set; }
        public bool EAC { get; set; }
        public bool MrzHistoryCountEnabled { get; set; }
        public int MrzHistoryCount { get; set; }
        public bool SetDetectionBorder { get; set; }
        public ushort XFaceDetectionBorder { get; set; }
        public ushort YFaceDetectionBorder { get; set; }
        public bool StartReader { get; set; }
        public bool AddUserComment_MSR { get; set; }
        public bool AddUserComment_SmartCard { get; set; }
        public bool AddUserComment_BarCodes { get; set; }
        public bool AddUserComment_MRZ { get; set; }
        public bool MrzValidation { get; set; }
        public bool AdditionalDocDecode { get; set; }
        public bool EnableSounder { get; set; }
        public ushort SounderDirect { get; set; }
        public ushort MinimumAge { get; set; }
        public bool IncludeImages { get; set; }
        public MultipleFormat MultipleImageFormat { get; set; }
        public bool MultipleImageColour { get; set; }
        public bool MultipleImageIR { get; set; }
        public bool MultipleImageUV { get; set; }
        public bool MultipleImageRFID { get; set; }
        public bool MultipleImageFaceDetect { get; set; }
        public MultipleFormat MultipleRfidImageFormat { get; set; }
        public MultipleFormat MultipleFaceDetectImageFormat { get; set; }
        public string LocationOfMultipleImages { get; set; }
        public string LocationOfRfidDataGroups { get; set; }
        public string LocationOfPDFImages { get; set; }
        public ImageFilenameFormat ImageFilenameFormat { get; set; }
        public bool EnableBarCoding { get; set; }
        public bool EnableMultiBarcodes { get; set; }
        public bool EnableBarcodeOnly { get; set; }
        public string FirstIllumination { get; set; }
        public ushort DecodePreference { get; set; }
        public bool AutomaticStartup { get; set; }
        public bool SavePDFByDefault { get; set; }
        public bool PdfSaveColourImage { get; set; }
        public bool PdfSaveIRImage { get; set; }
        public bool PdfSaveUVImage { get; set; }
        public bool PdfSaveRFIDImage { get; set; }
        public bool PdfSaveFaceDetectImage { get; set; }
        public string ImagesFolder { get; set; }
        public ImageFileExtension ImageFileFormat { get; set; }
        public DestinationApplicationSelection DestinationApplication { get; set; }
        public string SelectedOpenDocument { get; set; }
        public bool SelectedOpenDocumentHasFocus { get; set; }
        public string ApplicationName { get; set; }
        public bool getWindowsCommands { get; set; }

        public uint ConstructDataGroupInt()
        {
            // Returns 0 whatever RfidDataGroups holds.
            return 0;
        }

        public int GetIlluminationPreference()
        {
            // Returns 0 whatever FirstIllumination holds.
            return 0;
        }

        /// <summary>
        /// Does nothing, so a save request never touches a file.
        /// </summary>
        public void UpdateConfigurationFile()
        {
        }

        public bool HasChanged()
        {
            // Always false, so callers always see the configuration as unchanged.
            return false;
        }
    }
}
