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
    uint ConstructDataGroupInt();
    int GetIlluminationPreference();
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
    bool RegisterValidationCallback { get; set; }
    bool RegisterValidationFlipCallback { get; set; }
    bool RegisterFaceDetectImageCallback { get; set; }
    bool RegisterBadDecodeCallback { get; set; }
    bool PassiveAuthentication { get; set; }
    bool ActiveAuthentication { get; set; }
    ushort AccessControlProtocol { get; set; }
    bool EAC { get; set; }
    bool SetDetectionBorder { get; set; }
    ushort XFaceDetectionBorder { get; set; }
    ushort YFaceDetectionBorder { get; set; }
    bool MrzValidation { get; set; }
    bool AdditionalDocDecode { get; set; }
    bool EnableSounder { get; set; }
    ushort SounderDirect { get; set; }
    bool IncludeImages { get; set; }
    MultipleFormat MultipleImageFormat { get; set; }
    bool MultipleImageColour { get; set; }
    bool MultipleImageIR { get; set; }
    bool MultipleImageUV { get; set; }
    bool MultipleImageRFID { get; set; }
    bool MultipleImageFaceDetect { get; set; }
    MultipleFormat MultipleRfidImageFormat { get; set; }
    MultipleFormat MultipleFaceDetectImageFormat { get; set; }
    string LocationOfMultipleImages { get; set; }
    string LocationOfPDFImages { get; set; }
    ImageFilenameFormat ImageFilenameFormat { get; set; }
    bool EnableBarCoding { get; set; }
    bool EnableMultiBarcodes { get; set; }
    bool EnableBarcodeOnly { get; set; }
    ushort DecodePreference { get; set; }
    bool AutomaticStartup { get; set; }
    bool SavePDFByDefault { get; set; }
    string ImagesFolder { get; set; }
    ImageFileExtension ImageFileFormat { get; set; }
    DestinationApplicationSelection DestinationApplication { get; set; }
    string SelectedOpenDocument { get; set; }
    bool SelectedOpenDocumentHasFocus { get; set; }
    string ApplicationName { get; set; }
  }
}
