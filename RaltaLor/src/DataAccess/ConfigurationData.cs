using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RaltaLor.Model;
using System.IO;

namespace RaltaLor.DataAccess
{
  #region Configuration Data class and its sub-classes
  /// <summary>
  /// Configuration Data class containing sub-classes
  /// </summary>
  public class ConfigurationData : IConfigurableData
  {
    #region Constructors
    /// <summary>
    /// Defaults are set first, then overwritten by whatever the file holds; values missing from the
    /// file keep these defaults.
    /// </summary>
    public ConfigurationData(string filename)
    {
      //Default setup
      Configuration = "Default";
      Engineering = false;
      ShowFirmwareVersion = true;
      ShowVideoVersion = true;
      ShowHardwareVersion = true;
      ShowSerialNumber = true;
      InfraRedImage = true;
      ColourImage = true;
      UltravioletImage = true;
      RfidImage = true;
      AutoStop = false;
      BDInfraRedImage = true;
      BDColourImage = true;
      BDUltravioletImage = true;
      BDGreyImage = false;
      ActiveAuthentication = true;
      PassiveAuthentication = true;
      // Overrides the true set above, so the effective default is false.
      ActiveAuthentication = false;
      AccessControlProtocol = 1;
      EAC = true;
      MrzHistoryCountEnabled = false;
      MrzHistoryCount = 100;
      RegisterImageCallback = true;
      RegisterMrzCallback = true;
      RegisterRfidDataCallback = true;
      RegisterValidationCallback = false;
      RegisterValidationFlipCallback = false;
      RegisterChineseCharacterCallback = false;
      RegisterBadDecodeCallback = true;
      SaveRfidDataGroups = false;
      SetDetectionBorder = true;
      RegisterFaceDetectImageCallback = true;
      // Must exist before PopulateDefaultDataGroups adds to it.
      RfidDataGroups = new List<DataGroup>();
      XFaceDetectionBorder = 10;
      YFaceDetectionBorder = 30;
      StartReader = true;
      ShowTiming = false;
      RotateImage = false;
      MrzValidation = true;
      EnableSounder = false;
      SounderDirect = 1;
      EnableCropAndRotate = true;
      MinimumAge = 18;
      AdditionalDocDecode = false;
      IncludeImages = true;
      TimeDelay = 3;

      LocationOfMultipleImages = "Default";
      LocationOfPDFImages = "Default";

      MultipleImageFormat = new MultipleFormat("multipleImageFormat", false);
      MultipleImageFormat.Jpeg = true;

      MultipleImageColour = true;
      MultipleImageIR = true;
      MultipleImageUV = true;
      MultipleImageRFID = false;
      MultipleImageFaceDetect = false;

      MultipleRfidImageFormat = new MultipleFormat("multipleRfidImagesFormat", false);
      MultipleRfidImageFormat.Jpeg = true;

      MultipleFaceDetectImageFormat = new MultipleFormat("multipleFaceDetectImagesFormat", false);
      MultipleFaceDetectImageFormat.Jpeg = true;

      PopulateDefaultDataGroups();
      LocationOfRfidDataGroups = "Default";

      EnableBarCoding = true;
      EnableMultiBarcodes = true;
      EnableBarcodeOnly = false;
      FirstIllumination = "IR";
      ObfuscateData = true;
      ConnectionTimeout = 10;
      AutomaticStartup = true;
      FlatFieldCorrectionExpiryInDays = 180;
      DisplayNotifications = true;

      SelectedTemplates = new List<string>();

      DestinationApplication = DestinationApplicationSelection.WithFocus;
      SelectedOpenDocumentHasFocus = false;
      ImageFileFormat = ImageFileExtension.PNG;
      ImageFilenameFormat = ImageFilenameFormat.Default;

      InterTemplateGapEnabled = false;
      InterTemplateGapMode = 0;
      InterTemplateGapUnits = 0;
      InterTemplateGap = 5000;

      WindowState = 0;
      SavePDFByDefault = false;

      getWindowsCommands = true;
      //Read configuration from file
      ReadConfigurationFile(filename);

      //Set the DecodePreference
      DecodePreference = 4;

      //Update configuration file to new format (if it was in old format)
      UpdateConfigurationFile();

    }

    /// <summary>
    /// Powers 0 to 15 map DG1 to DG16; COM and SOD use powers 19 and 20, leaving 16 to 18 unset.
    /// </summary>
    private void PopulateDefaultDataGroups()
    {

      RfidDataGroups.Add(new DataGroup("DG1", true, 0));
      RfidDataGroups.Add(new DataGroup("DG2", true, 1));
      RfidDataGroups.Add(new DataGroup("DG3", true, 2));
      RfidDataGroups.Add(new DataGroup("DG4", true, 3));
      RfidDataGroups.Add(new DataGroup("DG5", true, 4));
      RfidDataGroups.Add(new DataGroup("DG6", true, 5));
      RfidDataGroups.Add(new DataGroup("DG7", true, 6));
      RfidDataGroups.Add(new DataGroup("DG8", true, 7));
      RfidDataGroups.Add(new DataGroup("DG9", true, 8));
      RfidDataGroups.Add(new DataGroup("DG10", true, 9));
      RfidDataGroups.Add(new DataGroup("DG11", true, 10));
      RfidDataGroups.Add(new DataGroup("DG12", true, 11));
      RfidDataGroups.Add(new DataGroup("DG13", true, 12));
      RfidDataGroups.Add(new DataGroup("DG14", true, 13));
      RfidDataGroups.Add(new DataGroup("DG15", true, 14));
      RfidDataGroups.Add(new DataGroup("DG16", true, 15));
      RfidDataGroups.Add(new DataGroup("COM", true, 19));
      RfidDataGroups.Add(new DataGroup("SOD", true, 20));
    }
    #endregion

    #region Methods
    /// <summary>
    /// Constructs the DataGroup integer from the current format of configuration paramters
    /// </summary>
    /// <returns>The new integer value for the DataGroup</returns>
    public uint ConstructDataGroupInt()
    {
      // Bit mask of requested groups; for example, DG1 and DG3 alone give 1 | 4 = 5.
      uint dataGroupValue = 0;

      foreach (var item in RfidDataGroups)
      {
        if (item.DataGroupReq)
        {
          // Math.Pow returns a double; powers above 31 would not fit a uint.
          dataGroupValue |= (uint)Math.Pow(2, item.Power);
        }
      }

      return dataGroupValue;
    }

    /// <summary>
    /// Returns integer value for the illumination preference for Barcode scanning
    /// </summary>
    /// <returns>0 for Visible, 1 for None, -1 otherwise</returns>
    public int GetIlluminationPreference()
    {

      if (FirstIllumination.ToLower().Contains("visible"))
      {
        return 0;
      }
      else if (FirstIllumination.ToLower().Contains("none"))
      {
        return 1;
      }
      return -1;
    }

    public bool ReadConfigurationFile(string filename)
    {
      StringBuilder locationString = new StringBuilder();
      // Stored per user under local application data; the folder is created on first use.
      locationString.Append(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
      locationString.Append("/My SydeVan Data");
      if (!Directory.Exists(locationString.ToString()))
      {
        Directory.CreateDirectory(locationString.ToString());
      }
      locationString.Append("/");
      locationString.Append(filename);
      _fileName = locationString.ToString();

      _configXML = new ConfigXML(_fileName);                                          

      // if file does not exist
      if (!File.Exists(_fileName))
      {
        // A new file is written from the current in-memory defaults, so the read below always has
        // a file to load.
        _configXML.UpdateConfigurationFile(this);
      }
      return (_configXML.ReadConfigurationFile(this));
    }

    public void UpdateConfigurationFile()
    {
      _lastSavedConfiguration = _configXML.UpdateConfigurationFile(this);
    }

    /// <summary>
    /// Compares the current settings, serialised the same way, with the text last written by
    /// UpdateConfigurationFile.
    /// </summary>
    public bool HasChanged()
    {
      return (_configXML.ConfigToXmlText(this) != _lastSavedConfiguration);
    }
    #endregion

    #region Class Variables

    private ConfigXML _configXML;
    private string _lastSavedConfiguration;
    private string _fileName;

    #endregion

    #region Properties

    /// <summary>
    /// Name of the configuration
    /// </summary>
    public string Configuration { get; set; }
    /// <summary>
    /// Engineering mode selection
    /// </summary>
    public bool Engineering { get; set; }
    /// <summary>
    /// Show firmware version
    /// </summary>
    public bool ShowFirmwareVersion { get; set; }
    /// <summary>
    /// Show video version
    /// </summary>
    public bool ShowVideoVersion { get; set; }
    /// <summary>
    /// Show hardware version
    /// </summary>
    public bool ShowHardwareVersion { get; set; }
    /// <summary>
    /// Show serial number
    /// </summary>
    public bool ShowSerialNumber { get; set; }
    /// <summary>
    /// Show timing versions
    /// </summary>
    public bool ShowTiming { get; set; }
    /// <summary>
    /// Delay between screen changing after card removal
    /// </summary>
    public int TimeDelay { get; set; }
    /// <summary>
    /// Rotate image to display the correct way up (if not sensed correctly)
    /// </summary>
    public bool RotateImage { get; set; }
    /// <summary>
    /// InfraRed illumination image flash
    /// </summary>
    public bool InfraRedImage { get; set; }
    /// <summary>
    /// Colour illumination image flash
    /// </summary>
    public bool ColourImage { get; set; }
    /// <summary>
    /// Ultraviolet illumination image flash
    /// </summary>
    public bool UltravioletImage { get; set; }
    /// <summary>
    /// RFID image flash
    /// </summary>
    public bool RfidImage { get; set; }
    /// <summary>
    /// Auto stop after all images captured
    /// </summary>
    public bool AutoStop { get; set; }
    /// <summary>
    /// Back bit image lighting IR
    /// </summary>
    public bool BDInfraRedImage { get; set; }
    /// <summary>
    /// Back bit image lighting Colour
    /// </summary>
    public bool BDColourImage { get; set; }
    /// <summary>
    /// Back bit image lighting UV
    /// </summary>
    public bool BDUltravioletImage { get; set; }
    /// <summary>
    /// Back bit image lighting Grey scale
    /// </summary>
    public bool BDGreyImage { get; set; }
    /// <summary>
    /// Image callback enable
    /// </summary>
    public bool RegisterImageCallback { get; set; }
    /// <summary>
    /// MRZ callback enable
    /// </summary>
    public bool RegisterMrzCallback { get; set; }
    /// <summary>
    /// RfidData callback enable
    /// </summary>
    public bool RegisterRfidDataCallback { get; set; }
    /// <summary>
    /// Save RFID data goups in OS
    /// </summary>
    public bool SaveRfidDataGroups { get; set; }
    /// <summary>
    /// Validation Callback Enable
    /// </summary>
    public bool RegisterValidationCallback { get; set; }
    /// <summary>
    /// Validation Flip Image Callback Enable
    /// </summary>
    public bool RegisterValidationFlipCallback { get; set; }
    /// <summary>
    /// List of data group selections
    /// </summary>
    public List<DataGroup> RfidDataGroups { get; set; }
    /// <summary>
    /// Chinese Character callback enable
    /// </summary>
    public bool RegisterChineseCharacterCallback { get; set; }
    /// <summary>
    /// Face Detection callback enable
    /// </summary>
    public bool RegisterFaceDetectImageCallback { get; set; }
    /// <summary>
    /// Bad Decode image callback enable
    /// </summary>
    public bool RegisterBadDecodeCallback { get; set; }
    /// <summary>
    /// Passive Authentication enable
    /// </summary>
    public bool PassiveAuthentication { get; set; }
    /// <summary>
    /// Active Authentication enable
    /// </summary>
    public bool ActiveAuthentication { get; set; }
    /// <summary>
    /// Chosen Access Control Protocol (ACP)
    /// </summary>
    public ushort AccessControlProtocol { get; set; }
    /// <summary>
    /// Extended Access Control (EAC) enable
    /// </summary>
    public bool EAC { get; set; }
    /// <summary>
    /// Specifying the total count of MRZ records in the history database
    /// </summary>
    public bool MrzHistoryCountEnabled { get; set; }
    /// <summary>
    /// The total count of MRZ records in the history database
    /// </summary>
    public int MrzHistoryCount { get; set; }
    /// <summary>
    /// Enable setting of the face detection border
    /// </summary>
    public bool SetDetectionBorder { get; set; }
    /// <summary>
    /// x border of face detection
    /// </summary>
    public ushort XFaceDetectionBorder { get; set; }
    /// <summary>
    /// y border of face detection
    /// </summary>
    public ushort YFaceDetectionBorder { get; set; }
    /// <summary>
    /// Reader to startup automatically (if not engineering)
    /// </summary>
    public bool StartReader { get; set; }
    /// <summary>
    /// Add user comments to MSR data
    /// </summary>
    public bool AddUserComment_MSR { get; set; }
    /// <summary>
    /// Add user comments to SmartCard data
    /// </summary>
    public bool AddUserComment_SmartCard { get; set; }
    /// <summary>
    /// Add user comments to Barcode data
    /// </summary>
    public bool AddUserComment_BarCodes { get; set; }
    /// <summary>
    /// Add user comments to MRZ data
    /// </summary>
    public bool AddUserComment_MRZ { get; set; }
    /// <summary>
    /// MRZ validation enable
    /// </summary>
    public bool MrzValidation { get; set; }
    /// <summary>
    /// Additional Document Decode enable
    /// </summary>
    public bool AdditionalDocDecode { get; set; }
    /// <summary>       
    /// Enable sounder
    /// </summary>
    public bool EnableSounder { get; set; }
    /// <summary>
    /// Sounder direction (GiveOut=1, TakeIn)
    /// </summary>
    public ushort SounderDirect { get; set; }
    /// <summary>
    /// Minimum age of document holder
    /// </summary>
    public ushort MinimumAge { get; set; }
    /// <summary>
    /// Document decode cropping and rotation enable
    /// </summary>
    public bool EnableCropAndRotate { get; set; }
    /// <summary>
    /// Bitmap image setting
    /// </summary>
    public bool BmpImageFormat { get; set; }
    /// <summary>
    /// Jpeg image setting
    /// </summary>
    public bool JpegImageFormat { get; set; }
    /// <summary>
    /// Png image setting
    /// </summary>
    public bool PngImageformat { get; set; }
    /// <summary>
    /// Tiff image setting
    /// </summary>
    public bool TiffImageFormat { get; set; }
    /// <summary>
    /// Include the images inside the xml data file
    /// </summary>
    public bool IncludeImages { get; set; }
    /// <summary>
    /// Image file format for individual image files
    /// </summary>
    public MultipleFormat MultipleImageFormat { get; set; }
    /// <summary>
    /// Show colour images in individual image files
    /// </summary>
    public bool MultipleImageColour { get; set; }
    /// <summary>
    /// Show IR images in individual image files
    /// </summary>
    public bool MultipleImageIR { get; set; }
    /// <summary>
    /// Show UV images in individual image files
    /// </summary>
    public bool MultipleImageUV { get; set; }
    /// <summary>
    /// Show RFID images in individual image files
    /// </summary>
    public bool MultipleImageRFID { get; set; }
    /// <summary>
    /// Show face detect image individual image files
    /// </summary>
    public bool MultipleImageFaceDetect { get; set; }
    /// <summary>
    /// Image file format for rfid data images
    /// </summary>
    public MultipleFormat MultipleRfidImageFormat { get; set; }
    /// <summary>
    /// Image file format for face detect images
    /// </summary>
    public MultipleFormat MultipleFaceDetectImageFormat { get; set; }
    /// <summary>
    /// Path to store the individual image files
    /// </summary>
    public string LocationOfMultipleImages { get; set; }
    /// <summary>
    /// Path to store the rfid data group binary files
    /// </summary>
    public string LocationOfRfidDataGroups { get; set; }
    /// <summary>
    /// Path to store the pdf report file
    /// </summary>
    public string LocationOfPDFImages { get; set; }
    /// <summary>
    /// Filename format for individual image and data files
    /// </summary>
    public ImageFilenameFormat ImageFilenameFormat { get; set; }
    /// <summary>
    /// BarCoding on/off switch
    /// </summary> 
    public bool EnableBarCoding { get; set; }
    /// <summary>
    /// Enable decoding of multiple barcodes
    /// </summary>
    public bool EnableMultiBarcodes { get; set; }
    /// <summary>
    /// Read barcodes only, without the MRZ
    /// </summary>
    public bool EnableBarcodeOnly { get; set; }
    /// <summary>
    /// First Illumination strobe selection. Either IR or Visible
    /// </summary> 
    public string FirstIllumination { get; set; }
    /// <summary>
    /// Obfuscate data on data screen
    /// </summary>
    public bool ObfuscateData { get; set; }
    /// <summary> 
    /// Connection timeout (in seconds)
    /// </summary>
    public int ConnectionTimeout { get; set; }

    /// <summary>
    /// DecodePreference to be sent to the Reader
    /// </summary>
    public ushort DecodePreference { get; set; }

    /// <summary>
    /// Automatically start this application incase of device re-connection
    /// </summary>
    public bool AutomaticStartup { get; set; }

    /// <summary>
    /// Save PDF automatically on detecting removal of the document, if the pdf option is available 
    /// </summary>
    public bool SavePDFByDefault { get; set; }

    public bool PdfSaveColourImage { get; set; }
    public bool PdfSaveIRImage { get; set; }
    public bool PdfSaveUVImage { get; set; }
    public bool PdfSaveRFIDImage { get; set; }
    public bool PdfSaveFaceDetectImage { get; set; }

    public int FlatFieldCorrectionExpiryInDays { get; set; }

    /// <summary>
    /// Show notification for information for devices
    /// </summary>
    public bool DisplayNotifications { get; set; }



    /// <summary>
    /// Directory where submitted images are stored
    /// </summary>
    public string ImagesFolder { get; set; }

    /// <summary>
    /// File format of submitted images
    /// </summary>
    public ImageFileExtension ImageFileFormat { get; set; }

    /// <summary>
    /// Directory where templates are stored
    /// </summary>
    public string TemplatesFolder { get; set; }

    /// <summary>
    /// List of template files the use has selected
    /// </summary>
    public List<string> SelectedTemplates { get; set; }

    /// <summary>
    /// Is the Inter Template Gap enabled
    /// </summary>
    public bool InterTemplateGapEnabled { get; set; }

    /// <summary>
    /// Manner in which we identify if the gap has occurred
    /// </summary>
    public int InterTemplateGapMode { get; set; }

    /// <summary>
    /// Units of the inter template gap to use
    /// </summary>
    public int InterTemplateGapUnits { get; set; }

    /// <summary>
    /// The inter template gap
    /// </summary>
    public int InterTemplateGap { get; set; }

    public int WindowState { get; set; }

    public bool OverrideTemplateDestinationApplication { get; set; }

    public DestinationApplicationSelection DestinationApplication { get; set; }

    /// <summary>
    /// Name of the selected Open Document
    /// </summary>
    public string SelectedOpenDocument { get; set; }
    /// <summary>
    /// Whether the selected Open Document has focus
    /// </summary>
    public bool SelectedOpenDocumentHasFocus { get; set; }

    public string ApplicationName { get; set; }

    public bool getWindowsCommands { get; set; }

    #endregion
  }
  #endregion
}
