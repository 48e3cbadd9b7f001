/*
 * Declares the settings contract: methods that fold settings into values for the driver or persist
 * them, plus one read-write property per setting. VideoOCRWrapper reads these properties at the
 * moment it pushes a setting to the driver, and it keeps no copy. A changed property therefore
 * reaches the reader only when the matching wrapper method, or InitialiseReader, runs again.
 */
using System.Collections.Generic;
using RaltaLor.Model;

namespace RaltaLor.DataAccess
{
  /// <summary>
  /// The configuration settings and methods that the reader wrapper, the view models and the
  /// output templates use; ConfigurationData implements it.
  /// </summary>
  public interface IConfigurableData
  {
    /// <summary>
    /// The result goes unchanged to voSetDataGroupsRequired through the wrapper's
    /// setRFIDDataGroups, as the single integer naming the data groups to read.
    /// </summary>
    uint ConstructDataGroupInt();
    /// <summary>
    /// Goes unchanged to voSetBarcodeStateMachine through BarCodeIlluminationOrder.
    /// </summary>
    int GetIlluminationPreference();
    void UpdateConfigurationFile();
    bool HasChanged();
    bool ShowTiming { get; set; }
    int TimeDelay { get; set; }
    bool RotateImage { get; set; }
    bool InfraRedImage { get; set; }
    bool ColourImage { get; set; }
    bool UltravioletImage { get; set; }
    bool RfidImage { get; set; }
    bool AutoStop { get; set; }
    bool BDInfraRedImage { get; set; }
    bool BDColourImage { get; set; }
    bool BDUltravioletImage { get; set; }
    bool BDGreyImage { get; set; }
    bool RegisterImageCallback { get; set; }
    bool RegisterMrzCallback { get; set; }
    bool RegisterRfidDataCallback { get; set; }
    bool SaveRfidDataGroups { get; set; }
    bool RegisterValidationCallback { get; set; }
    bool RegisterValidationFlipCallback { get; set; }
    /// <summary>
    /// ConfigXML updates these entries in place when reading, so the list must already hold every
    /// data group before a file is read.
    /// </summary>
    List<DataGroup> RfidDataGroups { get; set; }
    bool RegisterFaceDetectImageCallback { get; set; }
    bool RegisterBadDecodeCallback { get; set; }
    bool PassiveAuthentication { get; set; }
    bool ActiveAuthentication { get; set; }
    /// <summary>
    /// Goes unchanged to voAccessControl through SetAccessControlProtocol.
    /// </summary>
    ushort AccessControlProtocol { get; set; }
    bool EAC { get; set; }
    bool MrzHistoryCountEnabled { get; set; }
    int MrzHistoryCount { get; set; }
    bool SetDetectionBorder { get; set; }
    ushort XFaceDetectionBorder { get; set; }
    ushort YFaceDetectionBorder { get; set; }
    bool StartReader { get; set; }
    bool AddUserComment_MSR { get; set; }
    bool AddUserComment_SmartCard { get; set; }
    bool AddUserComment_BarCodes { get; set; }
    bool AddUserComment_MRZ { get; set; }
    bool MrzValidation { get; set; }
    bool AdditionalDocDecode { get; set; }
    bool EnableSounder { get; set; }
    /// <summary>
    /// SetSounderDirect narrows this to a byte before sending it, so only values from 0 to 255 pass
    /// through unchanged.
    /// </summary>
    ushort SounderDirect { get; set; }
    ushort MinimumAge { get; set; }
    bool IncludeImages { get; set; }
    /// <summary>
    /// Its IsRequired alone decides whether all three multiple-image callbacks are registered. The
    /// RFID and face formats below contribute only their format masks.
    /// </summary>
    MultipleFormat MultipleImageFormat { get; set; }
    bool MultipleImageColour { get; set; }
    bool MultipleImageIR { get; set; }
    bool MultipleImageUV { get; set; }
    bool MultipleImageRFID { get; set; }
    bool MultipleImageFaceDetect { get; set; }
    MultipleFormat MultipleRfidImageFormat { get; set; }
    MultipleFormat MultipleFaceDetectImageFormat { get; set; }
    /// <summary>
    /// A value that contains the text Default anywhere makes the wrapper save into a fixed folder
    /// under the user's Personal folder instead.
    /// </summary>
    string LocationOfMultipleImages { get; set; }
    string LocationOfRfidDataGroups { get; set; }
    string LocationOfPDFImages { get; set; }
    /// <summary>
    /// Chooses between the document-number naming (with or without nationality) and the default
    /// naming by names and time in CreateFileName.
    /// </summary>
    ImageFilenameFormat ImageFilenameFormat { get; set; }
    bool EnableBarCoding { get; set; }
    bool EnableMultiBarcodes { get; set; }
    bool EnableBarcodeOnly { get; set; }
    string FirstIllumination { get; set; }
    /// <summary>
    /// The decode order sent to the driver. EnableBarcodeOnly set to true sends 0 in its place.
    /// </summary>
    ushort DecodePreference { get; set; }
    bool AutomaticStartup { get; set; }
    bool SavePDFByDefault { get; set; }
    bool PdfSaveColourImage { get; set; }
    bool PdfSaveIRImage { get; set; }
    bool PdfSaveUVImage { get; set; }
    bool PdfSaveRFIDImage { get; set; }
    bool PdfSaveFaceDetectImage { get; set; }
    string ImagesFolder { get; set; }
    ImageFileExtension ImageFileFormat { get; set; }
    DestinationApplicationSelection DestinationApplication { get; set; }
    string SelectedOpenDocument { get; set; }
    bool SelectedOpenDocumentHasFocus { get; set; }
    string ApplicationName { get; set; }
    bool getWindowsCommands { get; set; }
  }
}
