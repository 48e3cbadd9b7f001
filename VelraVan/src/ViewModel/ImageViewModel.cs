namespace VelraVan.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using RaltaLor.DataAccess;
    using RaltaLor.Model;
    using RaltaLor.ViewModel;
    using NLog;
    using VelraVan.View;
    using System.Globalization;

    /// <summary>
    /// ImageViewModel class is the view model for Images tab.
    /// </summary>
    public class ImageViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// Logger object.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region RFID Details
        private bool _showRfidData;
        private bool _showRfidInfoData;
        private bool _showMRZData;
        private string _rfidDocType;
        private string _rfidDocNumber;
        private string _rfidNationality;
        private string _rfidSurname;
        private string _rfidFirstNames;
        private string _rfidOptional1;
        private string _rfidOptional2;
        private string _rfidGender;
        private string _rfidIssuer;
        private string _rfidDobDay;
        private string _rfidDobMonth;
        private string _rfidDobYear;
        private string _rfidDoeDay;
        private string _rfidDoeMonth;
        private string _rfidDoeYear;
        private string _rfidDocNoCheck;
        private string _rfidDobCheck;
        private string _rfidDoeCheck;
        private string _rfidOptCheck;
        private string _rfidCompCheck;
        private string _rfidLine1;
        private string _rfidLine2;
        private string _rfidLine3;
        private string _rfidValidFrom;
        private string _rfidValidUntil;
        private string _rfidCommonName;
        private string _rfidCountryName;
        private string _rfidOrganisationName;
        private string _rfidOrganisationUnitName;
        private string _rfidLdsVersionNumber;
        private string _rfidUnicodeVersionNumber;
        private string _rfidDataGroupNumber;
        private string _rfidDataGroupList;
        #endregion

        /// <summary>
        /// Instance of VideoOCRWrapper class.
        /// </summary>
        private readonly VideoOCRWrapper _videoOCRWrapper;

        /// <summary>
        /// Collection of data group instances which are used to update the UI.
        /// </summary>
        private ObservableCollection<DataGroup> _dataGroups;

        /// <summary>
        /// Configurable data instance.
        /// </summary>
        private IConfigurableData _configData;

        /// <summary>
        /// Gray colour.
        /// </summary>
        private SolidColorBrush _gray = null;

        /// <summary>
        /// Black colour.
        /// </summary>
        private SolidColorBrush _black = null;
        
        /// <summary>
        /// Red colour.
        /// </summary>
        private SolidColorBrush _red = null;

        /// <summary>
        /// Start time for moving to the second page.
        /// </summary>
        private TimeSpan _mrzStartTime;

        #region +ve items
        /// <summary>
        /// User age.
        /// </summary>
        private string _age;

        /// <summary>
        /// TextBox to hold face match state.
        /// </summary>
        private string _faceMatchForTextBox;

        /// <summary>
        /// Image object type of document id card.
        /// </summary>
        private BitmapImage _documentImageID;

        /// <summary>
        /// Image object type of passport document.
        /// </summary>
        private BitmapImage _documentImagePassport;

        /// <summary>
        /// Image object type of driving license document.
        /// </summary>
        private BitmapImage _documentImageDL;

        /// <summary>
        /// Image object type of bank card document.
        /// </summary>
        private BitmapImage _documentImageBankCard;

        /// <summary>
        /// Image object type of swipe card document.
        /// </summary>
        private BitmapImage _documentImageSwipeCard;

        /// <summary>
        /// Selected index for the document type image shown on the document tab.
        /// </summary>
        private int _documentInfoSelectedIndex;
        #endregion

        #region -ve Items

        /// <summary>
        /// Image object of age check.
        /// </summary>
        private BitmapImage _ageLogo;

        /// <summary>
        /// Image object of MRZ check.
        /// </summary>
        private BitmapImage _mrzLogo;

        /// <summary>
        /// Image object of RFID check.
        /// </summary>
        private BitmapImage _rfidLogo;

        /// <summary>
        /// Image object of face match check.
        /// </summary>
        private BitmapImage  _faceMatchLogo;

        /// <summary>
        /// Opacity for age check.
        /// </summary>
        private double _ageOpac;

        /// <summary>
        /// Opacity for MRZ check.
        /// </summary>
        private double _mrzOpac;

        /// <summary>
        /// Opacity for RFID check.
        /// </summary>
        private double _rfidOpac;

        /// <summary>
        /// Opacity for face match check.
        /// </summary>
        private double _faceMatchOpac;
        #endregion

        /// <summary>
        /// Display the barcode details tab.
        /// </summary>
        private bool _showBarcode;

        /// <summary>
        /// Is a document present?
        /// </summary>
        private bool _documentPresent;

        #region Images Data

        /// <summary>
        /// BitmapImage object of colour image.
        /// </summary>
        private BitmapImage _imageColour;

        /// <summary>
        /// BitmapImage object of colour image ID1.
        /// </summary>
        private BitmapImage _imageColour_Id1;

        /// <summary>
        /// BitmapImage object of infrared image.
        /// </summary>
        private BitmapImage _imageIr;

        /// <summary>
        /// BitmapImage object of infrared image ID1.
        /// </summary>
        private BitmapImage _imageIr_Id1;

        /// <summary>
        /// BitmapImage object of ultra violet image.
        /// </summary>
        private BitmapImage _imageUv;

        /// <summary>
        /// BitmapImage object of ultra violet image ID1.
        /// </summary>
        private BitmapImage _imageUv_id1;

        /// <summary>
        /// BitmapImage object of RFID image.
        /// </summary>
        private BitmapImage _imageRfid;

        /// <summary>
        /// BitmapImage object of face detect image.
        /// </summary>
        private BitmapImage _imageFaceDetect;

        /// <summary>
        /// BitmapImage object of extracted left finger image.
        /// </summary>
        private BitmapImage _imageLeftFinger;

        /// <summary>
        /// BitmapImage object of extracted right finger image.
        /// </summary>
        private BitmapImage _imageRightFinger;

        /// <summary>
        /// BitmapImage object of bad decode image.
        /// </summary>
        private BitmapImage _imageBadDecode;

        /// <summary>
        /// BitmapImage object of bad decode image ID1
        /// </summary>
        private BitmapImage _imageBadDecode_id1;
        #endregion

        #region Document Data

        /// <summary>
        /// Document type read from MRZ data.
        /// </summary>
        private string _docType;

        /// <summary>
        /// Document country code.
        /// </summary>
        private string _docCode;

        /// <summary>
        /// Document number read from MRZ data.
        /// </summary>
        private string _docNumber;

        /// <summary>
        /// First name of the document owner extracted from MRZ data.
        /// </summary>
        private string _docFirstName;

        /// <summary>
        /// Surname of document owner extracted from MRZ data.
        /// </summary>
        private string _docSurname;
        /// <summary>
        /// Nationality of the document owner extracted from MRZ data.
        /// </summary>
        private string _docNationality;

        /// <summary>
        /// DOB of document owner extracted from MRZ data.
        /// </summary>
        private string _docDOB;

        /// <summary>
        /// DOB Day.
        /// </summary>
        private string _docDobDay;

        /// <summary>
        /// DOB Month.
        /// </summary>
        private string _docDobMonth;

        /// <summary>
        /// DOB Year.
        /// </summary>
        private string _docDobYear;

        /// <summary>
        /// DOE Day.
        /// </summary>
        private string _docDoeDay;

        /// <summary>
        /// DOE Month.
        /// </summary>
        private string _docDoeMonth;

        /// <summary>
        /// DOE Year.
        /// </summary>
        private string _docDoeYear;

        /// <summary>
        /// Gender of document owner extracted form MRZ data.
        /// </summary>
        private string _docGender;

        /// <summary>
        /// Date of expiry of document extracted from MRZ data.
        /// </summary>
        private string _docExpiry;

        /// <summary>
        /// First line of MRZ data.
        /// </summary>
        private string _docMRZ1;

        /// <summary>
        /// Second line of MRZ data.
        /// </summary>
        private string _docMRZ2;

        /// <summary>
        /// Third line of MRZ data.
        /// </summary>
        private string _docMRZ3;

        /// <summary>
        /// Optional data part one extracted from MRZ data.
        /// </summary>
        private string _docOptional1;

        /// <summary>
        /// Optional data part two extracted from MRZ data.
        /// </summary>
        private string _docOptional2;

        /// <summary>
        /// Issuer extracted from MRZ data.
        /// </summary>
        private string _docIssuer;

        /// <summary>
        /// Document Number Check.
        /// </summary>
        private string _docNumberCheck;

        /// <summary>
        /// DOB Check.
        /// </summary>
        private string _docDobCheck;

        /// <summary>
        /// DOE Check.
        /// </summary>
        private string _docDoeCheck;

        /// <summary>
        /// Optional Check.
        /// </summary>
        private string _docOptCheck;

        /// <summary>
        /// Composite Check.
        /// </summary>
        private string _docCompCheck;

        /// <summary>
        /// Colour for DN.
        /// </summary>
        private Brush _dnCheckColour;

        /// <summary>
        /// Colour for DOE.
        /// </summary>
        private Brush _doeCheckColour;

        /// <summary>
        /// Colour for DOB.
        /// </summary>
        private Brush _dobCheckColour;

        /// <summary>
        /// Colour for Opt.
        /// </summary>
        private Brush _optCheckColour;

        /// <summary>
        /// Colour for Comp.
        /// </summary>
        private Brush _compCheckColour;

        /// <summary>
        /// Colour for out of data cert.
        /// </summary>
        private Brush _outOfDateCertificate;

        /// <summary>
        /// MRZ tooltip;
        /// </summary>
        private String _mrzTooltip;

        /// <summary>
        /// Auth tooltip;
        /// </summary>
        private String _authTooltip;

        /// <summary>
        /// AAMVA number.
        /// </summary>
        private string _aamvaNumber;

        /// <summary>
        /// First name.
        /// </summary>
        private string _aamvaFirstName;

        /// <summary>
        /// Surname.
        /// </summary>
        private string _aamvaSurname;

        /// <summary>
        /// DOB.
        /// </summary>
        private string _aamvaDOB;

        /// <summary>
        /// Issue date.
        /// </summary>
        private string _aamvaIssue;

        /// <summary>
        /// Jurisdiction.
        /// </summary>
        private string _aamvaJurisdiction;

        /// <summary>
        /// Eye Colour.
        /// </summary>
        private string _aamvaEyes;

        /// <summary>
        /// Height.
        /// </summary>
        private string _aamvaHeight;

        /// <summary>
        /// Gender.
        /// </summary>
        private string _aamvaGender;

        /// <summary>
        /// Expiry.
        /// </summary>
        private string _aamvaExpiry;

        /// <summary>
        /// Class.
        /// </summary>
        private string _aamvaClass;

        /// <summary>
        /// Endorsements.
        /// </summary>
        private string _aamvaEndorsements;

        /// <summary>
        /// Restrictions.
        /// </summary>
        private string _aamvaRestrictions;

        /// <summary>
        /// Address line 1.
        /// </summary>
        private string _aamvaAddress1;

        /// <summary>
        /// Address line 2.
        /// </summary>
        private string _aamvaAddress2;

        /// <summary>
        /// Postal Code.
        /// </summary>
        private string _aamvaPostalCode;

        /// <summary>
        /// Address City.
        /// </summary>
        private string _aamvaAddressCity;

        /// <summary>
        /// Address Country.
        /// </summary>
        private string _aamvaAddressCountry;

        /// <summary>
        /// Address State.
        /// </summary>
        private string _aamvaAddressState;

        /// <summary>
        /// Address Street.
        /// </summary>
        private string _aamvaAddressStreet;

        /// <summary>
        /// Middle name.
        /// </summary>
        private string _aamvaMiddleName;

        /// <summary>
        /// Name suffix
        /// </summary>
        private string _aamvaNameSuffix;

        /// <summary>
        /// Hair Colour
        /// </summary>
        private string _aamvaHairColour;

        /// <summary>
        /// Weight
        /// </summary>
        private string _aamvaWeight;

        /// <summary>
        /// Short gender.
        /// </summary>
        private string _aamvaShortGender;

        /// <summary>
        /// Country of issuance.
        /// </summary>
        private string _aamvaCountryOfIssuance;

        /// <summary>
        /// Document Discriminator.
        /// </summary>
        private string _aamvaDocumentDiscriminator;

        /// <summary>
        /// EXpiry Colour.
        /// </summary>
        private SolidColorBrush _expiryColour;
        #endregion
        #region MSR data
        /// <summary>
        /// MSR account number as single string.
        /// </summary>
        private string _msrAccountNumber;
        /// <summary>
        /// MSR account number as multiple fields to display in groups of 4.
        /// </summary>
        private ObservableCollection<string> _msrAccountNumberFields = new ObservableCollection<string>();

        /// <summary>
        /// MSR account holder name.
        /// </summary>
        private string _msrAccountHolder;

        /// <summary>
        /// MSR card expiry date.
        /// </summary>
        private string _msrExpiry;

        /// <summary>
        /// MSR track 1 data.
        /// </summary>
        private string _msr1;

        /// <summary>
        /// MSR track 2 data.
        /// </summary>
        private string _msr2;

        /// <summary>
        /// MSR track 3 data.
        /// </summary>
        private string _msr3;
        #endregion

        #region Smart Card - whether it's contact or contactless, also store the ATR
        /// <summary>
        /// Type of smart card connection: contact or contactless
        /// </summary>
        private DeviceCardType _smartCardType = DeviceCardType.NONE;

        /// <summary>
        /// Contact / contactless
        /// </summary>
        private string _smartCardConnection;

        /// <summary>
        /// String representation of the card ATR
        /// </summary>
        private string _smartCardAtr;
        #endregion
        #region Barcode Data

        /// <summary>
        /// Index of the selected barcode item to display.
        /// </summary>
        private int _barcodeTabItemsSelected;

        /// <summary>
        /// Collection of barcode items read from barcode scanning.
        /// </summary>
        private ObservableCollection<BarCodeData> _barcodeItems;

        /// <summary>
        /// Barcode image opacity.
        /// </summary>
        private double _barcodeOpacity;

        #endregion

        #region Visitor ID Data

        /// <summary>
        /// Visitor Forename.
        /// </summary>
        private string _spForname;

        /// <summary>
        /// Visitor Surname.
        /// </summary>
        private string _spSurname;

        /// <summary>
        /// Visitor FathersName.
        /// </summary>
        private string _spFathersName;

        /// <summary>
        /// Visitor MothersName.
        /// </summary>
        private string _spMothersName;

        /// <summary>
        /// Visitor DOB.
        /// </summary>
        private string _spDOB;

        /// <summary>
        /// Visitor POB.
        /// </summary>
        private string _spPOB;

        /// <summary>
        /// Visitor IssueDate.
        /// </summary>
        private string _spIssueDate;

        /// <summary>
        /// Visitor ExpiryDate.
        /// </summary>
        private string _spExpiryDate;

        /// <summary>
        /// Visitor DocumentNumber1.
        /// </summary>
        private string _spDocumentNumber1;

        /// <summary>
        /// Visitor DocumentNumber2.
        /// </summary>
        private string _spDocumentNumber2;

        /// <summary>
        /// Visitor NationalNumber.
        /// </summary>
        private string _spNationalNumber;

        /// <summary>
        /// Passport number.
        /// </summary>
        private string _spPassportNumber;

        /// <summary>
        /// Visitor Nationality.
        /// </summary>
        private string _spNationality;

        /// <summary>
        /// Visitor IdNumber.
        /// </summary>
        private string _spIdNumber;

        /// <summary>
        /// Visitor Gender.
        /// </summary>
        private string _spGender;

        /// <summary>
        /// Visitor Authority.
        /// </summary>
        private string _spAuthority;

        /// <summary>
        /// Visitor BookletNumber.
        /// </summary>
        private string _spBookletNumber;

        /// <summary>
        /// Visitor CountryCode.
        /// </summary>
        private string _spCountryCode;

        /// <summary>
        /// Visitor TrackingNumber.
        /// </summary>
        private string _spTrackingNumber;

        /// <summary>
        /// Visitor Data.
        /// </summary>
        private string _spData;

        /// <summary>
        /// Visitor IssuingOffice.
        /// </summary>
        private string _spIssuingOffice;

        /// <summary>
        /// Visitor Type.
        /// </summary>
        private string _spType;

        /// <summary>
        /// Visitor MRZ data.
        /// </summary>
        private string _spMRZ;

        /// <summary>
        /// Visitor MRZ Line1 data.
        /// </summary>
        private string _spLine1;

        /// <summary>
        /// Visitor MRZ Line2 data.
        /// </summary>
        private string _spLine2;

        /// <summary>
        /// Visitor MRZ Line3 data.
        /// </summary>
        private string _spLine3;

        /// <summary>
        /// Visitor Header
        /// </summary>
        private string _spHeader;

        /// <summary>
        /// Visitor Body
        /// </summary>
        private string _spBody;

        /// <summary>
        /// Visitor Footer
        /// </summary>
        private string _spFooter;

        /// <summary>
        /// Visitor Face BitmapImage.
        /// </summary>
        private BitmapImage _spImageFaceDetect;

        #endregion

        /// <summary>
        /// Command object to save a document.
        /// </summary>
        private RelayCommand _savePDFCommand;

        /// <summary>
        /// Base time for first anti stoke picture.
        /// </summary>
        private TimeSpan _imageBaseTime;

        /// <summary>
        /// Command object to get colour image from the view.
        /// </summary>
        private RelayCommand _getColourCommand;

        /// <summary>
        /// Command object to get UV image from the view.
        /// </summary>
        private RelayCommand _getUVCommand;

        /// <summary>
        /// Command object to get IR image on command.
        /// </summary>
        private RelayCommand _getIrCommand;

        /// <summary>
        /// Command object to get RFID image on command.
        /// </summary>
        private RelayCommand _getRFIDCommand;

        /// <summary>
        /// String representing the colour image time.
        /// </summary>
        private string _tbColourTime;

        /// <summary>
        /// String representing the IR image time.
        /// </summary>
        private string _tbIrTime;

        /// <summary>
        /// String representing the UV image time.
        /// </summary>
        private string _tbUVTime;

        /// <summary>
        /// String representing the RFID image time.
        /// </summary>
        private string _tbRFIDTime;

        /// <summary>
        /// String representing the face detection image time.
        /// </summary>
        private string _tbFaceDetectTime;

        /// <summary>
        /// String representing the MRZ time.
        /// </summary>
        private string _tbMrzTime;

        /// <summary>
        /// Showing the timing on the image tab or not.
        /// </summary>
        private bool _showTiming;

        /// <summary>
        /// Selected document type read in from scanning.
        /// </summary>
        private SelectedDocumentType _selectedDocument;

        /// <summary>
        /// Show passport details.
        /// </summary>
        private bool _showPassport;

        /// <summary>
        /// Show ID card details.
        /// </summary>
        private bool _showIdCard;

        /// <summary>
        /// Show driving licence details.
        /// </summary>
        private bool _showAAMVA;

        /// <summary>
        /// Show bank card details.
        /// </summary>
        private bool _showBankCard;

        /// <summary>
        /// Show swipe card details.
        /// </summary>
        private bool _showSwipeCard;

        /// <summary>
        /// Show smart card details.
        /// </summary>
        private bool _showSmartCard;

        /// <summary>
        /// Show special barcode details.
        /// </summary>
        private bool _showSpecialBarcode;

        /// <summary>
        /// Show special barcode extra details.
        /// </summary>
        private bool _showSpecialBarcodeExtra;

        /// <summary>
        /// Active authentication colour.
        /// </summary>
        private SolidColorBrush _ActiveAuthBrush;

        /// <summary>
        /// Chip authentication colour.
        /// </summary>
        private SolidColorBrush _ChipAuthBrush;

        /// <summary>
        /// Terminal authentication colour.
        /// </summary>
        private SolidColorBrush _TerminalAuthBrush;

        /// <summary>
        /// DS certificate validity colour.
        /// </summary>
        private SolidColorBrush _DSCertValidBrush;

        /// <summary>
        /// CS certificate validity colour.
        /// </summary>
        private SolidColorBrush _CSCertValidBrush;

        /// <summary>
        /// DS certificate trust colour.
        /// </summary>
        private SolidColorBrush _DSCertTrustBrush;

        /// <summary>
        /// DS certificate signature colour.
        /// </summary>
        private SolidColorBrush _DSCertSigBrush;

        /// <summary>
        /// File signature colour.
        /// </summary>
        private SolidColorBrush _FileSigBrush;

        /// <summary>
        /// File message digest colour.
        /// </summary>
        private SolidColorBrush _FileMessDigest;

        /// <summary>
        /// Access control colour.
        /// </summary>
        private SolidColorBrush _accessControlBrush;

        /// <summary>
        /// Access control status text.
        /// </summary>
        private string _accessControlStatus;

        /// <summary>
        /// PACE CAM status colour.
        /// </summary>
        private SolidColorBrush _paceCamStatusBrush;

        /// <summary>
        /// PACE CAM status text.
        /// </summary>
        private string _paceCamStatus;

        /// <summary>
        /// Flip image option.
        /// </summary>
        private bool _rhFlipEnabled;

        /// <summary>
        /// Mrz is bad decode.
        /// </summary>
        private bool _badMrzDecode;

        /// <summary>
        /// Layout row and column sizes.
        /// </summary>
        private GridLength _firstRowHeight = new GridLength(4, GridUnitType.Star);
        /// <summary>
        /// Star sizes are proportions. Among these four rows, with a total of 17, the first takes
        /// 4/17 (about 23.5%), the second 6/17 (about 35.3%), the third 3/17 (about 17.6%) and the
        /// fourth 4/17.
        /// </summary>
        private GridLength _secondRowHeight = new GridLength(6, GridUnitType.Star);
        private GridLength _thirdRowHeight = new GridLength(3, GridUnitType.Star);
        private GridLength _fourthRowHeight = new GridLength(4, GridUnitType.Star);
        /// <summary>
        /// The two columns share a total of 32, so the first takes 15/32 (about 46.9%) and the
        /// second 17/32 (about 53.1%).
        /// </summary>
        private GridLength _firstColumnWidth = new GridLength(15, GridUnitType.Star);
        private GridLength _secondColumnWidth = new GridLength(17, GridUnitType.Star);

        /// <summary>
        /// CAN number used for the last SAC access.
        /// </summary>
        private string canNumber = "";

        #endregion
        #region Public enums

        /// <summary>
        /// Document types selector for the bottom information panel.
        /// </summary>
        public enum SelectedDocumentType
        {
            /// <summary>
            /// No document - default.
            /// </summary>
            None = -1,

            /// <summary>
            /// Passport document details.
            /// </summary>
            Passport = 0,

            /// <summary>
            /// ID card details.
            /// </summary>
            IDCard = 1,

            /// <summary>
            /// AAMVA document data.
            /// </summary>
            DrivingLicence = 2,

            /// <summary>
            /// Bank Card document data.
            /// </summary>
            BankCard = 3,

            /// <summary>
            /// SwipeCard document data.
            /// </summary>
            SwipeCard = 4,

            /// <summary>
            /// Contact/less smart card
            /// </summary>
            SmartCard = 5,

            /// <summary>
            /// Special barcode document data.
            /// </summary>
            SpecialBarcode = 6,

            /// <summary>
            /// Special barcode extra information
            /// </summary>
            SpecialBarcodeExtra = 7,
        };

        #endregion

        /// <summary>
        /// Status change event.
        /// </summary>
        public event VideoOCRWrapper.StatusEventHandler Changed;

        /// <summary>
        /// Creates the view model and registers for scanner events.
        /// </summary>
        /// <param name="videoOCRWrapper">Scanner wrapper instance.</param>
        public ImageViewModel(VideoOCRWrapper videoOCRWrapper)
        {
            // The wrapper is required, because every handler, command and check goes through it.
            if (null == videoOCRWrapper)
            {
                throw new ArgumentNullException("VideoOCRWrapper");
            }

            _videoOCRWrapper = videoOCRWrapper;
            // The configuration is fetched once and kept. Later reads of ShowTiming, MinimumAge,
            // the data groups and the save options all use this instance.
            _configData = _videoOCRWrapper.GetConfiguration();

            _videoOCRWrapper.MrzDataUpdated += this.UpdateMrzDetails;
            _videoOCRWrapper.MrzRawDataUpdated += this.UpdateMrzRawData;
            _videoOCRWrapper.CanDataUpdated += this.UpdateCanDetails;
            _videoOCRWrapper.CanNumberUpdated += this.UpdateCanNumber;
            _videoOCRWrapper.RfidDg1Updated += this.UpdateRfidDetails;
            _videoOCRWrapper.IDLDataUpdated += this.UpdateIDLDetails;
            _videoOCRWrapper.BarCodeDetailsUpdated += this.UpdateBarCodeDetails;
            _videoOCRWrapper.SpecialBarCodeUpdated += this.UpdateSpecialBarCode;
            _videoOCRWrapper.UpdateImage += this.UpdateImage;
            _videoOCRWrapper.UpdateRfidStatus += this.UpdateRfidStatus;
            _videoOCRWrapper.UpdateRfidComSodStatus += this.UpdateRfidComSodStatus;
            _videoOCRWrapper.UpdateBarcodeParserData += this.UpdateBarcodeParserData;
            _videoOCRWrapper.UpdateFaceMatchStatus += this.UpdateFaceMatchStatus;
            _videoOCRWrapper.UpdateAccessControlStatus += this.UpdateAccessControlStatus;

            Initialise();
        }

        /// <summary>
        /// Sets the initial state of the view model.
        /// </summary>
        private void Initialise()
        {
            // Every check starts as a dimmed cross at opacity 0.2 and rises to 1.0 once it has a
            // result. Initialise sets most fields directly without change notifications, since it
            // runs from the constructor.
            _faceMatchLogo = GlobImages.CrossBitmapImage;
            _rfidLogo = GlobImages.CrossBitmapImage;
            _ageLogo = GlobImages.CrossBitmapImage;
            _mrzLogo = GlobImages.CrossBitmapImage;
            _ageOpac = 0.2;
            _rfidOpac = 0.2;
            _mrzOpac = 0.2;
            _faceMatchOpac = 0.2;
            _age = Properties.Resources.Header_Age;
            _faceMatchForTextBox = Properties.Resources.Face_Match;

            // The data groups are copied into a new collection, so later adding or removing groups
            // here does not change the configuration's list.
            _dataGroups = new ObservableCollection<DataGroup>();
            foreach (DataGroup group in _configData.RfidDataGroups)
            {
                _dataGroups.Add(group);
            }

            _showBarcode = false;
            _imageBaseTime = TimeSpan.Zero;
            _mrzStartTime = TimeSpan.Zero;

            // These three brushes are shared by every property that uses gray, black or red, and
            // ClearDisplay assigns the same instances back.
            _gray = new SolidColorBrush(Colors.Gray);
            _black = new SolidColorBrush(Colors.Black);
            _red = new SolidColorBrush(Colors.Red);
            _expiryColour = _black;

            _ActiveAuthBrush = _gray;
            _ChipAuthBrush = _gray;
            _TerminalAuthBrush = _gray;
            _DSCertValidBrush = _gray;
            _FileMessDigest = _gray;
            _FileSigBrush = _gray;
            _DSCertSigBrush = _gray;
            _DSCertTrustBrush = _gray;
            _CSCertValidBrush = _gray;
            AccessControlBrush = _black;
            _rhFlipEnabled = false;

            _docType = _docCode = _docNumber = _docFirstName = _docSurname = _docNationality = "";
            _docDOB = _docGender = DocumentExpiry = _docMRZ1 = _docMRZ2 = _docMRZ3 = "";
            _aamvaIssue = _aamvaEyes = _aamvaHeight = _aamvaJurisdiction = "";
            _aamvaClass = _aamvaEndorsements = _aamvaRestrictions = _aamvaAddress1 = _aamvaAddress2 = "";

            BarcodeItems = null;
            _barcodeOpacity = 0.5;
            _showTiming = _configData.ShowTiming;
            _mrzTooltip = null;
            // This text stays until ClearDisplay replaces it according to
            // RegisterValidationCallback.
            _authTooltip = "Contact your account manager for more information about this option";
            _showIdCard = false;
            _showAAMVA = false;
            _documentImageID = null;
            _documentImageDL = null;
            // The passport, driving licence, bank card and swipe card graphics are set only here.
            // Only the ID graphic changes later, between the ID card graphic and the second
            // driving licence graphic.
            DocumentImagePassport = GlobImages.PassportGraphic;
            DocumentImageDL = GlobImages.AAMVAGraphic;
            DocumentImageBankCard = GlobImages.BankCardGraphic;
            DocumentImageSwipeCard = GlobImages.SwipeCardGraphic;
            _imageFaceDetect = null;
            SelectedDocument = SelectedDocumentType.None;
            AccessControlStatus = "";
        }

        #region Layout sizes

        /// <summary>
        /// Height of the first layout row.
        /// </summary>
        public GridLength FirstRowHeight
        {
            get { return _firstRowHeight; }
            set
            {
                _firstRowHeight = value;
                OnPropertyChanged("FirstRowHeight");
            }
        }

        /// <summary>
        /// Height of the second layout row.
        /// </summary>
        public GridLength SecondRowHeight
        {
            get { return _secondRowHeight; }
            set
            {
                _secondRowHeight = value;
                OnPropertyChanged("SecondRowHeight");
            }
        }

        /// <summary>
        /// Height of the third layout row.
        /// </summary>
        public GridLength ThirdRowHeight
        {
            get { return _thirdRowHeight; }
            set
            {
                _thirdRowHeight = value;
                OnPropertyChanged("ThirdRowHeight");
            }
        }

        /// <summary>
        /// Height of the fourth layout row.
        /// </summary>
        public GridLength FourthRowHeight
        {
            get { return _fourthRowHeight; }
            set
            {
                _fourthRowHeight = value;
                OnPropertyChanged("FourthRowHeight");
            }
        }

        /// <summary>
        /// Width of the first layout column.
        /// </summary>
        public GridLength FirstColumnWidth
        {
            get { return _firstColumnWidth; }
            set
            {
                _firstColumnWidth = value;
                OnPropertyChanged("FirstColumnWidth");
            }
        }

        /// <summary>
        /// Width of the second layout column.
        /// </summary>
        public GridLength SecondColumnWidth
        {
            get { return _secondColumnWidth; }
            set
            {
                _secondColumnWidth = value;
                OnPropertyChanged("SecondColumnWidth");
            }
        }
        #endregion

        /// <summary>
        /// Raise the status changed event.
        /// </summary>
        /// <param name="s">Status text.</param>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnStatusChanged(string s, EventArgs e)
        {
            if (Changed != null)
            {
                // Only the status text is passed on, not e. With no subscribers nothing happens.
                Changed(s);
            }
        }

        /// <summary>
        /// Clear the display and the scanner details.
        /// </summary>
        /// <param name="ClearBarcodes">Clear the barcodes too.</param>
        public void ClearAllData(bool ClearBarcodes)
        {
            // The display is cleared before the wrapper's own details, with the same choice about
            // barcodes.
            ClearDisplay(ClearBarcodes);
            _videoOCRWrapper.ClearAllDetails(ClearBarcodes);
        }

        /// <summary>
        /// Reset all displayed data.
        /// </summary>
        /// <param name="ClearBarcodes">Clear the barcodes too.</param>
        public void ClearDisplay(bool ClearBarcodes)
        {
            DocumentPresent = false;
            // Keeping barcodes also turns the barcode panel on, even when no barcode has been
            // read. Clearing them hides the panel and sets the list to null rather than to an
            // empty collection.
            ShowBarcode = !ClearBarcodes;
            if (ClearBarcodes)
            {
                BarcodeItems = null;
            }

            ShowIDCard = false;
            ShowPassport = false;
            ShowAAMVA = false;
            ShowBankCard = false;
            ShowSwipeCard = false;
            ShowSmartCard = false;
            ShowRfidData = false;
            ShowRfidInfoData = false;
            ShowMRZData = false;
            ShowSpecialBarcode = false;
            ShowSpecialBarcodeExtra = false;
            // SelectedDocument is reset here explicitly because the Show setters above only change
            // it when they are set to true.
            SelectedDocument = SelectedDocumentType.None;
            DocumentImageID = GlobImages.IdCardGraphic;

            ImageFaceDetect = null;
            _imageBaseTime = TimeSpan.Zero;
            _mrzStartTime = TimeSpan.Zero;
            ImageInfraRed = null;
            ImageUltraViolet = null;
            ImageColour = null;
            ImageInfraRed_ID1 = null;
            ImageUltraViolet_ID1 = null;
            ImageColour_ID1 = null;
            ImageRfid = null;
            ImageBadDecode = null;
            ImageBadDecode_ID1 = null;
            ImageLeftFinger = null;
            ImageRightFinger = null;
            SpImageFaceDetect = null;

            // When timing is off, cbisTimingEnabled has already cleared the time texts, so they
            // are cleared here only when it is on.
            if (_configData.ShowTiming)
            {
                tbMrzTime = null;
                tbFaceDetectTime = null;
                tbRFIDTime = null;
                tbColourTime = null;
                tbUVTime = null;
                tbIrTime = null;
            }

            ExpiryColour = _black;
            ActiveAuthBrush = _gray;
            ChipAuthBrush = _gray;
            TerminalAuthBrush = _gray;
            DSCertValidBrush = _gray;
            FileMessDigestBrush = _gray;
            FileSigBrush = _gray;
            DSCertSigBrush = _gray;
            DSCertTrustBrush = _gray;
            CSCertValidBrush = _gray;
            PaceCamStatusBrush = _gray;
            AccessControlBrush = _black;
            PaceCamStatus = null;

            AgeLogo = GlobImages.CrossBitmapImage;
            MrzLogo = GlobImages.CrossBitmapImage;
            RfidLogo = GlobImages.CrossBitmapImage;
            RfidOpacity = 0.2;
            AgeOpacity = 0.2;
            MrzOpacity = 0.2;
            FaceMatchOpacity = 0.2;
            AgeForTextBox = Properties.Resources.Header_Age;
            FaceMatchLogo = GlobImages.CrossBitmapImage;
            BarcodeOpacity = 0.5;

            // Every data group returns to requested and gray, and in this class only
            // UpdateRfidStatus turns one green again.
            foreach (DataGroup group in _dataGroups)
            {
                group.DataGroupReq = true;
                group.ColourValidity = _gray;
            }

            DocumentType = DocumentCode = DocumentNumber = "";
            DocumentFirstName = DocumentSurname = DocumentNationality = "";
            DocumentDOB = DocumentGender = DocumentExpiry = "";
            DocumentOptional1 = DocumentOptional2 = DocumentIssuer = "";
            DocumentDobDay = DocumentDobMonth = DocumentDobYear = "";
            DocumentDoeDay = DocumentDoeMonth = DocumentDoeYear = "";

            AAMVAJurisdiction = "";
            AAMVANumber = "";
            AAMVAFirstName = "";
            AAMVASurname = "";
            AAMVAAddress1 = "";
            AAMVAAddress2 = "";
            AAMVADOB = "";
            AAMVAGender = "";
            AAMVAEyes = "";
            AAMVAHeight = "";
            AAMVAExpiry = "";
            AAMVAIssue = "";
            AAMVAClass = "";
            AAMVAEndorsements = "";
            AAMVARestrictions = "";

            MRZ1 = MRZ2 = MRZ3 = "";
            MrzTooltip = null;
            // With a validation callback registered there is no authentication tooltip. Without
            // one, the account manager text is shown.
            if (_configData.RegisterValidationCallback)
            {
                AuthTooltip = null;
            }
            else
            {
                AuthTooltip = "Contact your account manager for more information about this option";
            }
            BadMrzDecode = false;
            AccessControlStatus = "";
        }

        /// <summary>
        /// Update the display with the MRZ details.
        /// </summary>
        /// <param name="mrzData">MRZ data.</param>
        /// <param name="ts">Time of the MRZ read.</param>
        /// <param name="additionalData">Checksum data.</param>
        public void UpdateMrzDetails(MrzData mrzData, TimeSpan ts, AdditionalMrzData additionalData)
        {
            if (_configData.ShowTiming)
            {
                // Only the Seconds and Milliseconds parts of the read time are shown, so a read at
                // 4 s 812 ms reads 4.812s.
                tbMrzTime = String.Format("{0}.{1:000}s", ts.Seconds, ts.Milliseconds);
            }

            // The age check goes back to a cross before MrzDOB below may set a tick. The MRZ check
            // starts as a tick and turns to a cross further down if the decoder reported a
            // failure.
            AgeLogo = GlobImages.CrossBitmapImage;
            MrzLogo = GlobImages.TickBitmapImage;
            MrzOpacity = 1.0;

            // Types starting with P or V share the passport panel. Every other type uses the ID
            // card panel with the ID card graphic. Each branch sets the hidden flag false and the
            // shown flag true, so the setter that selects the panel is the true one.
            if (mrzData.Type.StartsWith("P") || mrzData.Type.StartsWith("V"))
            {
                ShowPassport = true;
                ShowIDCard = false;
            }
            else
            {
                DocumentImageID = GlobImages.IdCardGraphic;
                ShowPassport = false;
                ShowIDCard = true;
            }
            ShowBankCard = false;
            ShowSwipeCard = false;
            // A smart card panel shown by UpdateSmartCardDetails stays visible next to the MRZ
            // data. It is hidden here only when no card is present.
            if (DeviceCardType.NONE == _smartCardType)
            {
                ShowSmartCard = false;
            }

            DocumentType = mrzData.Type;
            DocumentCode = mrzData.IssuingState;
            DocumentNumber = mrzData.DocumentNumber;
            DocumentFirstName = mrzData.FirstName;
            DocumentSurname = mrzData.LastName;
            DocumentNationality = mrzData.Nationality;

            if (false == string.IsNullOrEmpty(mrzData.DateOfBirth))
            {
                MrzDOB = mrzData.DateOfBirth;
                string dob = mrzData.DateOfBirth;
                // MRZ dates are six characters in YYMMDD order, so "850317" gives day "17", month
                // "03" and year "85". The value must be at least six characters long, or Substring
                // throws.
                DocumentDobDay = dob.Substring(4, 2);
                DocumentDobMonth = dob.Substring(2, 2);
                DocumentDobYear = dob.Substring(0, 2);
            }

            DocumentGender = mrzData.Gender;

            if (false == string.IsNullOrEmpty(mrzData.DateOfExpiry))
            {
                DateTime expiry = DateTimeSpan.MakeDateTimeFrom2DigitYear(mrzData.DateOfExpiry);
                // The expiry is shown as dd MMM yy, so "150130" reads 30 Jan 15 whichever century
                // DateTimeSpan chooses.
                DocumentExpiry = expiry.ToString("dd MMM yy");
                string doe = mrzData.DateOfExpiry;
                DocumentDoeDay = doe.Substring(4, 2);
                DocumentDoeMonth = doe.Substring(2, 2);
                DocumentDoeYear = doe.Substring(0, 2);
            }

            MRZ1 = mrzData.LineOne;
            MRZ2 = mrzData.LineTwo;
            MRZ3 = mrzData.LineThree;

            // Any non-empty failure text overrides the tick set above and becomes the tooltip.
            // When there is no failure the tooltip is left as it was, and ClearDisplay sets it
            // back to null.
            if (false == string.IsNullOrEmpty(mrzData.FailureStatus))
            {
                MrzTooltip = mrzData.FailureStatus;
                MrzLogo = GlobImages.CrossBitmapImage;
            }

            DocumentOptional1 = mrzData.OptionalDataOne;
            DocumentOptional2 = mrzData.OptionalDataTwo;
            DocumentIssuer = mrzData.IssuingState;
            DocumentNumberCheck = additionalData.DNChecksum;
            DocumentDobCheck = additionalData.DOBChecksum;
            DocumentDoeCheck = additionalData.DOEChecksum;
            DocumentOptCheck = additionalData.OCChecksum;
            DocumentCompCheck = additionalData.CCChecksum;
            // Each checksum colour is black when its check passed and red when it failed.
            DocumentNumberCheckColour = setStatusColour(additionalData.DNChecksumFail);
            DocumentDobCheckColour = setStatusColour(additionalData.DOBChecksumFail);
            DocumentDoeCheckColour = setStatusColour(additionalData.DOEChecksumFail);
            DocumentOptCheckColour = setStatusColour(additionalData.OCChecksumFail);
            DocumentCompCheckColour = setStatusColour(additionalData.CCChecksumFail);

            // The MRZ time is stored only after every field has been updated. UpdateImage measures
            // the RFID image time from it, and ClearDisplay resets it to zero.
            _mrzStartTime = ts;
            ShowMRZData = true;
        }

        /// <summary>
        /// Colour for a checksum status.
        /// </summary>
        /// <param name="status">True if the check failed.</param>
        /// <returns>Red on failure, black otherwise.</returns>
        private Brush setStatusColour(bool status)
        {
            // A true status means the check failed, so true gives red and false gives black.
            // Brushes.Black and Brushes.Red are frozen, so one instance can be shared by every
            // binding and thread.
            if (false == status)
            {
                return Brushes.Black;
            }
            return Brushes.Red;
        }

        /// <summary>
        /// Update the display with the MRZ details from the raw data.
        /// </summary>
        /// <param name="mrzRawData">Raw MRZ lines.</param>
        /// <param name="mrzData">MRZ data.</param>
        /// <param name="span">Time of the read.</param>
        public void UpdateMrzDetails(MsrRawData mrzRawData, MrzData mrzData, TimeSpan span)
        {
            // This overload starts from a cleared display, including the barcode list, so nothing
            // from the previous document remains.
            ClearDisplay(true);

            // Here only types starting with P use the passport panel, so a visa type or an empty
            // type shows the ID card panel. The length test keeps an empty type from throwing on
            // the index.
            if (mrzData.Type.Length > 0 && mrzData.Type[0] == 'P')
            {
                ShowPassport = true;
            }
            else
            {
                ShowIDCard = true;
            }

            DocumentType = mrzData.Type;
            DocumentCode = mrzData.IssuingState;
            DocumentNumber = mrzData.DocumentNumber;
            DocumentFirstName = mrzData.FirstName;
            DocumentSurname = mrzData.LastName;
            DocumentNationality = mrzData.Nationality;
            DocumentGender = mrzData.Gender;

            if (false == string.IsNullOrEmpty(mrzData.DateOfBirth))
            {
                MrzDOB = mrzData.DateOfBirth;
                string dob = mrzData.DateOfBirth;
                DocumentDobDay = dob.Substring(4, 2);
                DocumentDobMonth = dob.Substring(2, 2);
                DocumentDobYear = dob.Substring(0, 2);
            }

            if (false == string.IsNullOrEmpty(mrzData.DateOfExpiry))
            {
                DocumentExpiry = DateTimeSpan.MakeDateTimeFrom2DigitYear(mrzData.DateOfExpiry).ToString("dd MMM yy");
                string doe = mrzData.DateOfExpiry;
                DocumentDoeDay = doe.Substring(4, 2);
                DocumentDoeMonth = doe.Substring(2, 2);
                DocumentDoeYear = doe.Substring(0, 2);
            }

            // The displayed lines come from the raw reader data, not from the parsed MRZ.
            MRZ1 = mrzRawData.LineOneData;
            MRZ2 = mrzRawData.LineTwoData;
            MRZ3 = mrzRawData.LineThreeData;
            // The failure status goes through MrzFailureStatus, so a null status shows a tick and
            // anything else a cross. No checksum fields or colours are set on this path.
            MrzFailureStatus = mrzData.FailureStatus;
        }

        /// <summary>
        /// Raw MRZ data received.
        /// </summary>
        /// <param name="mrzRawData">Raw MRZ lines.</param>
        /// <param name="isBadDecode">MRZ could not be decoded.</param>
        private void UpdateMrzRawData(MsrRawData mrzRawData, bool isBadDecode)
        {
            // Only the bad decode flag is kept from the raw data.
            BadMrzDecode = isBadDecode;
        }

        /// <summary>
        /// Update the display with the CAN document details.
        /// </summary>
        /// <param name="mrzData">MRZ data.</param>
        public void UpdateCanDetails(MrzData mrzData)
        {
            DocumentImageID = GlobImages.IdCardGraphic;
            // A CAN read always uses the passport panel, whatever its document type, while showing
            // the ID card graphic. Only the date of birth feeds the age check, and no date parts
            // or checksums are set here.
            ShowPassport = true;
            ShowIDCard = false;
            ShowBankCard = false;
            ShowSwipeCard = false;
            if (DeviceCardType.NONE == _smartCardType)
            {
                ShowSmartCard = false;
            }

            DocumentType = mrzData.Type;
            DocumentCode = mrzData.IssuingState;
            DocumentNumber = mrzData.DocumentNumber;
            DocumentFirstName = mrzData.FirstName;
            DocumentSurname = mrzData.LastName;
            DocumentNationality = mrzData.Nationality;

            if (false == string.IsNullOrEmpty(mrzData.DateOfBirth))
            {
                MrzDOB = mrzData.DateOfBirth;
            }

            DocumentGender = mrzData.Gender;

            if (false == string.IsNullOrEmpty(mrzData.DateOfExpiry))
            {
                DateTime expiry = DateTimeSpan.MakeDateTimeFrom2DigitYear(mrzData.DateOfExpiry);
                DocumentExpiry = expiry.ToString("dd MMM yy");
            }

            MRZ1 = mrzData.LineOne;
            MRZ2 = mrzData.LineTwo;
            MRZ3 = mrzData.LineThree;
        }

        /// <summary>
        /// Store the CAN number.
        /// </summary>
        /// <param name="canValue">CAN number.</param>
        public void UpdateCanNumber(string canValue)
        {
            // The value is only stored here. The next SAC status in UpdateAccessControlStatus
            // shows it and then clears it.
            canNumber = canValue;
        }

        /// <summary>
        /// Update the display with the IDL document details.
        /// </summary>
        /// <param name="mrzData">MRZ data.</param>
        public void UpdateIDLDetails(MrzData mrzData)
        {
            DocumentImageID = GlobImages.IdCardGraphic;
            ShowPassport = false;
            ShowIDCard = true;
            ShowBankCard = false;
            ShowSwipeCard = false;

            DocumentType = mrzData.Type;
            DocumentCode = mrzData.IssuingState;
            DocumentNumber = mrzData.DocumentNumber;
            DocumentFirstName = mrzData.FirstName;
            DocumentSurname = mrzData.LastName;
            DocumentNationality = mrzData.Nationality;

            if (false == string.IsNullOrEmpty(mrzData.DateOfBirth))
            {
                // IDL dates carry a four-digit year and go through
                // DateTimeSpan.MakeDateTimeFrom4DigitYear, unlike the MRZ paths. This block
                // repeats the MrzDOB age check for that format.
                DateTime dateOfBirth = DateTimeSpan.MakeDateTimeFrom4DigitYear(mrzData.DateOfBirth);
                DocumentDOB = dateOfBirth.ToString("dd MMM yy");
                string age = DateTimeSpan.CalculateAge(dateOfBirth);
                // The header is looked up for CurrentCulture, the formatting culture, not for the
                // UI culture that Properties.Resources uses by default.
                string header_age = Properties.Resources.ResourceManager.GetString("Header_Age",
                    CultureInfo.GetCultureInfo(CultureInfo.CurrentCulture.Name));
                this.AgeForTextBox = header_age + age;
                short ageNo = short.Parse(age);
                // The same rule as MrzDOB applies: an age equal to MinimumAge gives a tick, and
                // anything lower gives a cross.
                if (ageNo < _configData.MinimumAge)
                {
                    this.AgeLogo = GlobImages.CrossBitmapImage;
                }
                else
                {
                    this.AgeLogo = GlobImages.TickBitmapImage;
                }
                this.AgeOpacity = 1.0;
            }

            DocumentGender = mrzData.Gender;

            if (false == string.IsNullOrEmpty(mrzData.DateOfExpiry))
            {
                DateTime expiry = DateTimeSpan.MakeDateTimeFrom4DigitYear(mrzData.DateOfExpiry);
                DocumentExpiry = expiry.ToString("dd MMM yy");
            }

            MRZ1 = mrzData.LineOne;
            MRZ2 = mrzData.LineTwo;
            MRZ3 = mrzData.LineThree;

            // The same data also fills the RFID fields. ShowRfidData below shows them without the
            // extra information panel that UpdateRfidDetails turns on.
            RFIDMrzDocumentType = mrzData.Type;
            RFIDMrzDocumentNumber = mrzData.DocumentNumber;
            RFIDMrzNationality = mrzData.Nationality;
            RFIDMrzSurname = mrzData.LastName;
            RFIDMrzFirstNames = mrzData.FirstName;
            RFIDMrzOptional1 = mrzData.OptionalDataOne;
            RFIDMrzOptional2 = mrzData.OptionalDataTwo;
            RFIDMrzGender = mrzData.Gender;
            RFIDMrzIssuer = mrzData.IssuingState;
            RFIDMrzLine1 = mrzData.LineOne;
            RFIDMrzLine2 = mrzData.LineTwo;
            RFIDMrzLine3 = mrzData.LineThree;

            // IDL dates carry a four-digit year, so the parts come from the date read as above,
            // in the two-digit form the MRZ fields show.
            string date = mrzData.DateOfBirth;
            if (false == string.IsNullOrEmpty(mrzData.DateOfBirth))
            {
                DateTime dateOfBirth = DateTimeSpan.MakeDateTimeFrom4DigitYear(date);
                RFIDMrzDobYear = dateOfBirth.ToString("yy");
                RFIDMrzDobMonth = dateOfBirth.ToString("MM");
                RFIDMrzDobDay = dateOfBirth.ToString("dd");
            }

            date = mrzData.DateOfExpiry;
            if (false == string.IsNullOrEmpty(mrzData.DateOfExpiry))
            {
                DateTime expiry = DateTimeSpan.MakeDateTimeFrom4DigitYear(date);
                RFIDMrzDoeYear = expiry.ToString("yy");
                RFIDMrzDoeMonth = expiry.ToString("MM");
                RFIDMrzDoeDay = expiry.ToString("dd");
            }

            ShowRfidData = true;
        }

        /// <summary>
        /// Update the display with the RFID DG1 details.
        /// </summary>
        /// <param name="mrzData">MRZ data read from the chip.</param>
        /// <param name="additionalData">Checksum data.</param>
        public void UpdateRfidDetails(MrzData mrzData, AdditionalMrzData additionalData)
        {
            RFIDMrzDocumentType = mrzData.Type;
            RFIDMrzDocumentNumber = mrzData.DocumentNumber;
            RFIDMrzNationality = mrzData.Nationality;
            RFIDMrzSurname = mrzData.LastName;
            RFIDMrzFirstNames = mrzData.FirstName;
            RFIDMrzOptional1 = mrzData.OptionalDataOne;
            RFIDMrzOptional2 = mrzData.OptionalDataTwo;
            RFIDMrzGender = mrzData.Gender;
            RFIDMrzIssuer = mrzData.IssuingState;
            RFIDMrzLine1 = mrzData.LineOne;
            RFIDMrzLine2 = mrzData.LineTwo;
            RFIDMrzLine3 = mrzData.LineThree;

            // This method expects both dates to be present. A null date, or one shorter than six
            // characters, throws here after the text fields above have already been set.
            string date = mrzData.DateOfBirth;
            RFIDMrzDobYear = date.Substring(0, 2);
            RFIDMrzDobMonth = date.Substring(2, 2);
            RFIDMrzDobDay = date.Substring(4, 2);

            date = mrzData.DateOfExpiry;
            RFIDMrzDoeYear = date.Substring(0, 2);
            RFIDMrzDoeMonth = date.Substring(2, 2);
            RFIDMrzDoeDay = date.Substring(4, 2);

            RFIDMrzDocNoCheck = additionalData.DNChecksum;
            RFIDMrzDobCheck = additionalData.DOBChecksum;
            RFIDMrzDoeCheck = additionalData.DOEChecksum;
            RFIDMrzOptCheck = additionalData.OCChecksum;
            RFIDMrzCompCheck = additionalData.CCChecksum;

            // Both RFID panels are shown here: the DG1 fields and the extra information panel.
            ShowRfidData = true;
            ShowRfidInfoData = true;
        }

        /// <summary>
        /// Update the display with the MSR details.
        /// </summary>
        /// <param name="msrRawData">Raw track data.</param>
        /// <param name="msrData">Parsed card data.</param>
        public void UpdateMsrDetails(MsrRawData msrRawData, MsrData msrData)
        {
            ClearDisplay(true);

            // Any parsed bank card field makes this a bank card, and an empty or null field counts
            // as absent. When the parser found none, the card is shown as a plain swipe card with
            // only its raw tracks.
            if (false == string.IsNullOrEmpty(msrData.AccountNumber)
                || false == string.IsNullOrEmpty(msrData.CardHolder)
                || false == string.IsNullOrEmpty(msrData.ExpiryDate)
                || false == string.IsNullOrEmpty(msrData.ServiceCode)
                || false == string.IsNullOrEmpty(msrData.PVV)
                || false == string.IsNullOrEmpty(msrData.DiscretionaryData))
            {
                ShowBankCard = true;
            }
            else
            {
                ShowSwipeCard = true;
            }

            MsrAccountNumber = msrData.AccountNumber;
            MsrAccountHolder = msrData.CardHolder;
            MsrExpiry = msrData.ExpiryDate;
            MSR1 = msrRawData.LineOneData;
            MSR2 = msrRawData.LineTwoData;
            MSR3 = msrRawData.LineThreeData;
        }

        /// <summary>
        /// Update the display with the smart card details.
        /// </summary>
        /// <param name="cardType">Type of card connection.</param>
        /// <param name="atr">Card ATR.</param>
        public void UpdateSmartCardDetails(DeviceCardType cardType, string atr)
        {
            // The card type is stored even for NONE, because UpdateMrzDetails and UpdateCanDetails
            // read it to decide whether to hide the smart card panel. A NONE report leaves every
            // panel as it is.
            _smartCardType = cardType;
            if (DeviceCardType.NONE != cardType)
            {
                ShowBankCard = false;
                ShowSwipeCard = false;
                if (DeviceCardType.CONTACT == cardType)
                {
                    ShowBarcode = false;
                }
                ShowAAMVA = false;
                // This flag is set after the other panels are hidden. It still takes the selection
                // only when no passport or ID card panel is in front.
                ShowSmartCard = true;
                // Once NONE is excluded, any type other than CONTACT is shown as contactless.
                SmartCardConnection = DeviceCardType.CONTACT == cardType ? "Contact" : "Contactless";
                SmartCardAtr = atr;
            }
        }

        /// <summary>
        /// Tab name.
        /// </summary>
        public string Name
        {
            get { return Properties.Resources.Main_Tab1; }
        }

        /// <summary>
        /// Update the barcode items read from scanning.
        /// </summary>
        /// <param name="data">Barcode information.</param>
        public void UpdateBarCodeDetails(List<BarCodeInfo> data)
        {
            // Opacity follows the raw entry count, not the number of complete items. A list whose
            // entries form no pair still shows the barcode icon at full strength, while
            // ShowBarcode below stays false.
            if (data.Count > 0)
            {
                BarcodeOpacity = 1.0;
            }
            else
            {
                BarcodeOpacity = 0.5;
            }

            ObservableCollection<BarCodeData> items = new ObservableCollection<BarCodeData>();
            BarCodeData barcode = null;
            // Entries come as a type followed by its data. A "BarCodeType" entry opens a new item
            // and replaces any item still waiting for its data. The next "BarCode" entry completes
            // that item and adds it. A "BarCode" entry with no open item is dropped, and entries
            // with any other name are ignored. For example, type A, data 1, data 2, type B, type
            // C, data 3 gives two items: A with 1 and C with 3.
            foreach (BarCodeInfo info in data)
            {
                switch (info.Name)
                {
                    case "BarCodeType":
                        barcode = new BarCodeData();
                        barcode.Type = info.Item;
                        break;
                    case "BarCode":
                        if (barcode != null)
                        {
                            barcode.Data = info.Item;
                            items.Add(barcode);
                            barcode = null;
                        }
                        break;
                }
            }

            // The panel shows only when at least one complete type and data pair was found.
            ShowBarcode = items.Count > 0;
            // A new collection replaces the old one, so the view rebinds instead of receiving
            // changes item by item. The first item is selected only when there is one; with none,
            // the previous selected index is kept.
            BarcodeItems = items;
            if (BarcodeItems.Count > 0)
            {
                SelectedBarcodeItem = 0;
            }
        }

        /// <summary>
        /// Update the visitor details from the special barcode.
        /// </summary>
        /// <param name="data">Barcode information.</param>
        public void UpdateSpecialBarCode(List<BarCodeInfo> data)
        {
            ShowSpecialBarcode = true;
            // Fields are read by position, so the list must hold at least 26 entries in exactly
            // this order. A shorter list throws ArgumentOutOfRangeException from the list indexer
            // partway through, after ShowSpecialBarcode and the earlier fields have already been
            // set.
            SpHeader = data[0].Item.ToString();
            SpFooter = data[1].Item.ToString();
            SpForname = data[2].Item.ToString();
            SpSurname = data[3].Item.ToString();
            SpFathersName = data[4].Item.ToString();
            SpMothersName = data[5].Item.ToString();
            SpPOB = data[6].Item.ToString();
            SpNationalNumber = data[7].Item.ToString();
            SpDocumentNumber1 = data[8].Item.ToString();
            SpDocumentNumber2 = data[9].Item.ToString();
            SpDOB = data[10].Item.ToString();
            SpIssueDate = data[11].Item.ToString();
            SpExpiryDate = data[12].Item.ToString();
            SpBody = data[13].Item.ToString();
            SpPassportNumber = data[14].Item.ToString();
            SpType = data[15].Item.ToString();
            SpNationality = data[16].Item.ToString();
            SpIdNumber = data[17].Item.ToString();
            SpGender = data[18].Item.ToString();
            SpAuthority = data[19].Item.ToString();
            SpBookletNumber = data[20].Item.ToString();
            SpCountryCode = data[21].Item.ToString();
            SpTrackingNumber = data[22].Item.ToString();
            SpData = data[23].Item.ToString();
            SpMRZ = data[24].Item.ToString();
            SpIssuingOffice = data[25].Item.ToString();
            // The extra panel is shown only when the barcode carried MRZ text, and in this class
            // only ClearDisplay hides it again. Both ShowSpecialBarcode and
            // ShowSpecialBarcodeExtra select SelectedDocumentType.SpecialBarcode, so showing it
            // does not move the selection.
            if (SpMRZ.Length > 0)
            {
                ShowSpecialBarcodeExtra = true;
            }
        }

        /// <summary>
        /// Update the RFID status and data group validity.
        /// </summary>
        /// <param name="dataGroupEnabled">Data group number.</param>
        /// <param name="Mrz_v_DG1">Comparison of MRZ and DG1.</param>
        public void UpdateRfidStatus(int dataGroupEnabled, int Mrz_v_DG1)
        {
            // Only a data group 1 report drives the chip check icon. A Mrz_v_DG1 of 0 gives a tick
            // and a value above 0 gives a cross. A negative value dims the icon back to 0.2 and
            // keeps whichever logo it already had. Reports for other data groups only colour their
            // own data group.
            if (dataGroupEnabled == 1)
            {
                RfidOpacity = 1.0;
                if (Mrz_v_DG1 == 0)
                {
                    RfidLogo = GlobImages.TickBitmapImage;
                }
                else if (Mrz_v_DG1 > 0)
                {
                    RfidLogo = GlobImages.CrossBitmapImage;
                }
                else
                {
                    RfidOpacity = 0.2;
                }
            }

            // Data group numbers arrive counting from 1, as the DG1 branch above shows by testing
            // for 1, but each DataGroup is matched on Power counting from 0. After the decrement,
            // a report for data group 2 lights the group whose Power is 1, and a report for data
            // group 1 lights Power 0.
            dataGroupEnabled--;
            if (Application.Current != null)
            {
                // The brush is created inside the dispatcher call because an unfrozen
                // SolidColorBrush belongs to the thread that made it, and the data groups are
                // bound to the UI. Dispatcher.Invoke blocks this caller until the UI thread has
                // run the loop. With no WPF Application, no group is coloured, but the icon and
                // opacity set above still change.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Every group whose Power matches turns lime green, and a number that matches
                    // no group changes nothing. Within this class, nothing turns a group back to
                    // gray except ClearDisplay.
                    foreach (DataGroup group in _dataGroups)
                    {
                        if (group.Power == dataGroupEnabled)
                        {
                            group.ColourValidity = new SolidColorBrush(Colors.LimeGreen);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Update the COM / SOD details.
        /// </summary>
        /// <param name="currentComSodData">COM / SOD data.</param>
        /// <param name="comDataStatus">True for COM data, false for SOD data.</param>
        public void UpdateRfidComSodStatus(ComSodData currentComSodData, bool comDataStatus)
        {
            if (false == comDataStatus)
            {
                // On the SOD path a true ValidUntilFlag shows the certificate in red. The two
                // paths touch separate fields, so a SOD report leaves the COM fields as they were,
                // and a COM report leaves the SOD fields alone.
                OutOfDateCertificate = setStatusColour(currentComSodData.ValidUntilFlag);
                RFIDValidFrom = currentComSodData.ValidFrom;
                RFIDValidUntil = currentComSodData.ValidUntil;
                RFIDCommonName = currentComSodData.CommonName;
                RFIDCountryName = currentComSodData.CountryName;
                RFIDOrganisationName = currentComSodData.OrganisationName;
                RFIDOrganisationUnitName = currentComSodData.OrganisationUnitName;
                return;
            }

            RFIDLdsVersionNumber = currentComSodData.LdsVersionNumber;
            RFIDUnicodeVersionNumber = currentComSodData.UnicodeVersionNumber;
            RFIDDataGroupNumber = currentComSodData.NumberOfDataGroups;
            RFIDDataGroupList = currentComSodData.DataGroups;
        }

        /// <summary>
        /// Update the face match status.
        /// </summary>
        /// <param name="matchStatus">Faces matched.</param>
        /// <param name="matchScore">Match score.</param>
        public void UpdateFaceMatchStatus(bool matchStatus, float matchScore)
        {
            // The tick or cross follows matchStatus alone, and the match score is not shown.
            FaceMatchLogo = matchStatus ? GlobImages.TickBitmapImage : GlobImages.CrossBitmapImage;
            FaceMatchOpacity = 1.0;
        }

        /// <summary>
        /// Update the access control status.
        /// </summary>
        /// <param name="accessControl">Access control used.</param>
        public void UpdateAccessControlStatus(int accessControl)
        {
            string status;
            switch (accessControl)
            {
                case 0:
                    // The leading spaces are part of the displayed text.
                    status = "     NONE";
                    break;
                case 1:
                    status = "     BAC";
                    break;
                case 2:
                    status = "     SAC";
                    // A CAN number reported before a SAC access is appended once and then cleared.
                    // A later SAC status without a new CAN shows SAC on its own.
                    if (canNumber.Length > 0)
                    {
                        status = status + "    CAN: " + canNumber;
                        canNumber = "";
                    }
                    break;
                case 3:
                    status = "     BAP";
                    break;
                // Unknown access control values show an empty status.
                default:
                    status = "";
                    break;
            }

            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // The brush is created on the UI thread because an unfrozen SolidColorBrush
                    // can only be used on the thread that created it. Without an Application, the
                    // brush is left alone but the status text still changes.
                    AccessControlBrush = new SolidColorBrush(Colors.Black);
                });
            }
            AccessControlStatus = status;
        }

        #region UI Elements
        #region RFID UI Details
        /// <summary>
        /// Show rfid mrz details
        /// </summary>
        public bool ShowRfidData
        {
            get { return _showRfidData; }
            set
            {
                _showRfidData = value;
                OnPropertyChanged("ShowRfidData");
            }
        }

        /// <summary>
        /// Show rfid mrz/extra details
        /// </summary>
        public bool ShowRfidInfoData
        {
            get { return _showRfidInfoData; }
            set
            {
                _showRfidInfoData = value;
                OnPropertyChanged("ShowRfidInfoData");
            }
        }

        /// <summary>
        /// Show com/sod details
        /// </summary>
        public bool ShowMRZData
        {
            get { return _showMRZData; }
            set
            {
                _showMRZData = value;
                OnPropertyChanged("ShowMRZData");
            }
        }
        #region MRZ
        /// <summary>
        /// RFID Mrz document type
        /// </summary>
        public string RFIDMrzDocumentType
        {
            get { return _rfidDocType; }
            set
            {
                _rfidDocType = value;
                OnPropertyChanged("RFIDMrzDocumentType");
            }
        }

        /// <summary>
        /// RFID Mrz document number
        /// </summary>
        public string RFIDMrzDocumentNumber
        {
            get { return _rfidDocNumber; }
            set
            {
                _rfidDocNumber = value;
                OnPropertyChanged("RFIDMrzDocumentNumber");
            }
        }

        /// <summary>
        /// RFID Mrz nationality
        /// </summary>
        public string RFIDMrzNationality
        {
            get { return _rfidNationality; }
            set
            {
                _rfidNationality = value;
                OnPropertyChanged("RFIDMrzNationality");
            }
        }

        /// <summary>
        /// RFID Mrz last name
        /// </summary>
        public string RFIDMrzSurname
        {
            get { return _rfidSurname; }
            set
            {
                _rfidSurname = value;
                OnPropertyChanged("RFIDMrzSurname");
            }
        }

        /// <summary>
        /// RFID Mrz first names
        /// </summary>
        public string RFIDMrzFirstNames
        {
            get { return _rfidFirstNames; }
            set
            {
                _rfidFirstNames = value;
                OnPropertyChanged("RFIDMrzFirstNames");
            }
        }

        /// <summary>
        /// RFID Mrz optional one
        /// </summary>
        public string RFIDMrzOptional1
        {
            get { return _rfidOptional1; }
            set
            {
                _rfidOptional1 = value;
                OnPropertyChanged("RFIDMrzOptional1");
            }
        }

        /// <summary>
        /// RFID Mrz optional two
        /// </summary>
        public string RFIDMrzOptional2
        {
            get { return _rfidOptional2; }
            set
            {
                _rfidOptional2 = value;
                OnPropertyChanged("RFIDMrzOptional2");
            }
        }

        /// <summary>
        /// RFID Mrz gender
        /// </summary>
        public string RFIDMrzGender
        {
            get { return _rfidGender; }
            set
            {
                _rfidGender = value;
                OnPropertyChanged("RFIDMrzGender");
            }
        }

        /// <summary>
        /// RFID Mrz issuer
        /// </summary>
        public string RFIDMrzIssuer
        {
            get { return _rfidIssuer; }
            set
            {
                _rfidIssuer = value;
                OnPropertyChanged("RFIDMrzIssuer");
            }
        }

        /// <summary>
        /// RFID Mrz dob day
        /// </summary>
        public string RFIDMrzDobDay
        {
            get { return _rfidDobDay; }
            set
            {
                _rfidDobDay = value;
                OnPropertyChanged("RFIDMrzDobDay");
            }
        }

        /// <summary>
        /// RFID Mrz dob month
        /// </summary>
        public string RFIDMrzDobMonth
        {
            get { return _rfidDobMonth; }
            set
            {
                _rfidDobMonth = value;
                OnPropertyChanged("RFIDMrzDobMonth");
            }
        }

        /// <summary>
        /// RFID Mrz dob year
        /// </summary>
        public string RFIDMrzDobYear
        {
            get { return _rfidDobYear; }
            set
            {
                _rfidDobYear = value;
                OnPropertyChanged("RFIDMrzDobYear");
            }
        }

        /// <summary>
        /// RFID Mrz doe day
        /// </summary>
        public string RFIDMrzDoeDay
        {
            get { return _rfidDoeDay; }
            set
            {
                _rfidDoeDay = value;
                OnPropertyChanged("RFIDMrzDoeDay");
            }
        }

        /// <summary>
        /// RFID Mrz doe month
        /// </summary>
        public string RFIDMrzDoeMonth
        {
            get { return _rfidDoeMonth; }
            set
            {
                _rfidDoeMonth = value;
                OnPropertyChanged("RFIDMrzDoeMonth");
            }
        }

        /// <summary>
        /// RFID Mrz doe year
        /// </summary>
        public string RFIDMrzDoeYear
        {
            get { return _rfidDoeYear; }
            set
            {
                _rfidDoeYear = value;
                OnPropertyChanged("RFIDMrzDoeYear");
            }
        }

        /// <summary>
        /// RFID Mrz doc number check
        /// </summary>
        public string RFIDMrzDocNoCheck
        {
            get { return _rfidDocNoCheck; }
            set
            {
                _rfidDocNoCheck = value;
                OnPropertyChanged("RFIDMrzDocNoCheck");
            }
        }

        /// <summary>
        /// RFID Mrz dob check
        /// </summary>
        public string RFIDMrzDobCheck
        {
            get { return _rfidDobCheck; }
            set
            {
                _rfidDobCheck = value;
                OnPropertyChanged("RFIDMrzDobCheck");
            }
        }

        /// <summary>
        /// RFID Mrz doe check
        /// </summary>
        public string RFIDMrzDoeCheck
        {
            get { return _rfidDoeCheck; }
            set
            {
                _rfidDoeCheck = value;
                OnPropertyChanged("RFIDMrzDoeCheck");
            }
        }

        /// <summary>
        /// RFID Mrz opt check
        /// </summary>
        public string RFIDMrzOptCheck
        {
            get { return _rfidOptCheck; }
            set
            {
                _rfidOptCheck = value;
                OnPropertyChanged("RFIDMrzOptCheck");
            }
        }

        /// <summary>
        /// RFID Mrz comp check
        /// </summary>
        public string RFIDMrzCompCheck
        {
            get { return _rfidCompCheck; }
            set
            {
                _rfidCompCheck = value;
                OnPropertyChanged("RFIDMrzCompCheck");
            }
        }

        /// <summary>
        /// RFID Mrz line one
        /// </summary>
        public string RFIDMrzLine1
        {
            get { return _rfidLine1; }
            set
            {
                _rfidLine1 = value;
                OnPropertyChanged("RFIDMrzLine1");
            }
        }

        /// <summary>
        /// RFID Mrz line two
        /// </summary>
        public string RFIDMrzLine2
        {
            get { return _rfidLine2; }
            set
            {
                _rfidLine2 = value;
                OnPropertyChanged("RFIDMrzLine2");
            }
        }

        /// <summary>
        /// RFID Mrz line three
        /// </summary>
        public string RFIDMrzLine3
        {
            get { return _rfidLine3; }
            set
            {
                _rfidLine3 = value;
                OnPropertyChanged("RFIDMrzLine3");
            }
        }

        /// <summary>
        /// RFID Valid from
        /// </summary>
        public string RFIDValidFrom
        {
            get { return _rfidValidFrom; }
            set
            {
                _rfidValidFrom = value;
                OnPropertyChanged("RFIDValidFrom");
            }
        }

        /// <summary>
        /// RFID Valid until
        /// </summary>
        public string RFIDValidUntil
        {
            get { return _rfidValidUntil; }
            set
            {
                _rfidValidUntil = value;
                OnPropertyChanged("RFIDValidUntil");
            }
        }

        /// <summary>
        /// RFID Common name
        /// </summary>
        public string RFIDCommonName
        {
            get { return _rfidCommonName; }
            set
            {
                _rfidCommonName = value;
                OnPropertyChanged("RFIDCommonName");
            }
        }

        /// <summary>
        /// RFID Country name
        /// </summary>
        public string RFIDCountryName
        {
            get { return _rfidCountryName; }
            set
            {
                _rfidCountryName = value;
                OnPropertyChanged("RFIDCountryName");
            }
        }

        /// <summary>
        /// RFID Organisation name
        /// </summary>
        public string RFIDOrganisationName
        {
            get { return _rfidOrganisationName; }
            set
            {
                _rfidOrganisationName = value;
                OnPropertyChanged("RFIDOrganisationName");
            }
        }

        /// <summary>
        /// RFID Organisation unit name
        /// </summary>
        public string RFIDOrganisationUnitName
        {
            get { return _rfidOrganisationUnitName; }
            set
            {
                _rfidOrganisationUnitName = value;
                OnPropertyChanged("RFIDOrganisationUnitName");
            }
        }

        /// <summary>
        /// RFID LDS Version number
        /// </summary>
        public string RFIDLdsVersionNumber
        {
            get { return _rfidLdsVersionNumber; }
            set
            {
                _rfidLdsVersionNumber = value;
                OnPropertyChanged("RFIDLdsVersionNumber");
            }
        }

        /// <summary>
        /// RFID Unicode Version number
        /// </summary>
        public string RFIDUnicodeVersionNumber
        {
            get { return _rfidUnicodeVersionNumber; }
            set
            {
                _rfidUnicodeVersionNumber = value;
                OnPropertyChanged("RFIDUnicodeVersionNumber");
            }
        }

        /// <summary>
        /// RFID number of data groups
        /// </summary>
        public string RFIDDataGroupNumber
        {
            get { return _rfidDataGroupNumber; }
            set
            {
                _rfidDataGroupNumber = value;
                OnPropertyChanged("RFIDDataGroupNumber");
            }
        }

        /// <summary>
        /// RFID list of data groups
        /// </summary>
        public string RFIDDataGroupList
        {
            get { return _rfidDataGroupList; }
            set
            {
                _rfidDataGroupList = value;
                OnPropertyChanged("RFIDDataGroupList");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Collection of data group instances.
        /// </summary>
        public ObservableCollection<DataGroup> DataGroupDetails
        {
            get { return _dataGroups; }
            set
            {
                // Replacing the collection changes the groups that ClearDisplay and
                // UpdateRfidStatus work on.
                _dataGroups = value;
                OnPropertyChanged("DataGroupDetails");
            }
        }

        /// <summary>
        /// TextBox for the age.
        /// </summary>
        public string AgeForTextBox
        {
            get { return _age; }
            set
            {
                _age = value;
                OnPropertyChanged("AgeForTextBox");
            }
        }

        /// <summary>
        /// Face matching state for the label.
        /// </summary>
        public string FaceMatchForTextBox
        {
            get { return _faceMatchForTextBox; }
            set
            {
                _faceMatchForTextBox = value;
                OnPropertyChanged("FaceMatchForTextBox");
            }
        }

        /// <summary>
        /// Document image as id card.
        /// </summary>
        public BitmapImage DocumentImageID
        {
            get { return _documentImageID; }
            set
            {
                _documentImageID = value;
                OnPropertyChanged("DocumentImageID");
            }
        }

        /// <summary>
        /// Document image as passport.
        /// </summary>
        public BitmapImage DocumentImagePassport
        {
            get { return _documentImagePassport; }
            set
            {
                _documentImagePassport = value;
                OnPropertyChanged("DocumentImagePassport");
            }
        }

        /// <summary>
        /// Document image as driving license.
        /// </summary>
        public BitmapImage DocumentImageDL
        {
            get { return _documentImageDL; }
            set
            {
                _documentImageDL = value;
                OnPropertyChanged("DocumentImageDL");
            }
        }

        /// <summary>
        /// Document image as bank card.
        /// </summary>
        public BitmapImage DocumentImageBankCard
        {
            get { return _documentImageBankCard; }
            set
            {
                _documentImageBankCard = value;
                OnPropertyChanged("DocumentImageBankCard");
            }
        }

        /// <summary>
        /// Document image as swipe card.
        /// </summary>
        public BitmapImage DocumentImageSwipeCard
        {
            get { return _documentImageSwipeCard; }
            set
            {
                _documentImageSwipeCard = value;
                OnPropertyChanged("DocumentImageSwipeCard");
            }
        }

        /// <summary>
        /// Selected index of the document type.
        /// </summary>
        public int DocumentInfoSelectedIndex
        {
            get { return _documentInfoSelectedIndex; }
            set
            {
                _documentInfoSelectedIndex = value;
                OnPropertyChanged("DocumentInfoSelectedIndex");
            }
        }

        /// <summary>
        /// Logo for the checking age.
        /// </summary>
        public BitmapImage AgeLogo
        {
            get { return _ageLogo; }
            set
            {
                _ageLogo = value;
                OnPropertyChanged("AgeLogo");
            }
        }

        /// <summary>
        /// Logo for the checking mrz.
        /// </summary>
        public BitmapImage MrzLogo
        {
            get { return _mrzLogo; }
            set
            {
                _mrzLogo = value;
                OnPropertyChanged("MrzLogo");
            }
        }

        /// <summary>
        /// Logo for the checking rfid.
        /// </summary>
        public BitmapImage RfidLogo
        {
            get { return _rfidLogo; }
            set
            {
                _rfidLogo = value;
                OnPropertyChanged("RfidLogo");
            }
        }

        /// <summary>
        /// Logo for the checking the face match.
        /// </summary>
        public BitmapImage FaceMatchLogo
        {
            get { return _faceMatchLogo; }
            set
            {
                _faceMatchLogo = value;
                OnPropertyChanged("FaceMatchLogo");
            }
        }

        /// <summary>
        /// Opacity value for age.
        /// </summary>
        public double AgeOpacity
        {
            get { return _ageOpac; }
            set
            {
                _ageOpac = value;
                OnPropertyChanged("AgeOpacity");
            }
        }

        /// <summary>
        /// Opacity value for MRZ.
        /// </summary>
        public double MrzOpacity
        {
            get { return _mrzOpac; }
            set
            {
                _mrzOpac = value;
                OnPropertyChanged("MrzOpacity");
            }
        }

        /// <summary>
        /// Opacity value for RFID.
        /// </summary>
        public double RfidOpacity
        {
            get { return _rfidOpac; }
            set
            {
                _rfidOpac = value;
                OnPropertyChanged("RfidOpacity");
            }
        }

        /// <summary>
        /// Opacity value for face match.
        /// </summary>
        public double FaceMatchOpacity
        {
            get { return _faceMatchOpac; }
            set
            {
                _faceMatchOpac = value;
                OnPropertyChanged("FaceMatchOpacity");
            }
        }

        /// <summary>
        /// Show barcode details or not.
        /// </summary>
        public bool ShowBarcode
        {
            get { return _showBarcode; }
            set
            {
                _showBarcode = value;
                OnPropertyChanged("ShowBarcode");
            }
        }

        /// <summary>
        /// Mrz Failure status.
        /// </summary>
        public string MrzFailureStatus
        {
            set
            {
                this.MrzOpacity = 1.0;
                
                // Only null counts as success, giving a tick and an empty tooltip. Any other
                // value, including an empty string, gives a cross and becomes the tooltip. The MRZ
                // icon is shown at full opacity either way.
                if (null == value)
                {
                    this.MrzTooltip = "";
                    this.MrzLogo = GlobImages.TickBitmapImage;
                    return;
                }

                this.MrzTooltip = value;
                this.MrzLogo = GlobImages.CrossBitmapImage;
            }
        }

        /// <summary>
        /// Is document present?
        /// </summary>
        public bool DocumentPresent
        {
            get { return _documentPresent; }
            set
            {
                _documentPresent = value;
                OnPropertyChanged("DocumentPresent");
            }
        }

        /// <summary>
        /// Colour image from scanner
        /// </summary>
        public BitmapImage ImageColour
        {
            get { return _imageColour; }
            set
            {
                _imageColour = value;
                OnPropertyChanged("ImageColour");
            }
        }

        /// <summary>
        /// Colour image ID1 from scanner
        /// </summary>
        public BitmapImage ImageColour_ID1
        {
            get { return _imageColour_Id1; }
            set
            {
                _imageColour_Id1 = value;
                OnPropertyChanged("ImageColour_ID1");
            }
        }

        /// <summary>
        /// IR image from scanner
        /// </summary>
        public BitmapImage ImageInfraRed
        {
            get { return _imageIr; }
            set
            {
                _imageIr = value;
                OnPropertyChanged("ImageInfraRed");
            }
        }

        /// <summary>
        /// IR image ID1 from scanner.
        /// </summary>
        public BitmapImage ImageInfraRed_ID1
        {
            get { return _imageIr_Id1; }
            set
            {
                _imageIr_Id1 = value;
                OnPropertyChanged("ImageInfraRed_ID1");
            }
        }

        /// <summary>
        /// UV image from scanner.
        /// </summary>
        public BitmapImage ImageUltraViolet
        {
            get { return _imageUv; }
            set
            {
                _imageUv = value;
                OnPropertyChanged("ImageUltraViolet");
            }
        }

        /// <summary>
        /// UV image ID1 from scanner.
        /// </summary>
        public BitmapImage ImageUltraViolet_ID1
        {
            get { return _imageUv_id1; }
            set
            {
                _imageUv_id1 = value;
                OnPropertyChanged("ImageUltraViolet_ID1");
            }
        }

        /// <summary>
        /// RFID image from scanner.
        /// </summary>
        public BitmapImage ImageRfid
        {
            get { return _imageRfid; }
            set
            {
                _imageRfid = value;
                OnPropertyChanged("ImageRfid");
            }
        }

        /// <summary>
        /// Face detection image from scanner.
        /// </summary>
        public BitmapImage ImageFaceDetect
        {
            get { return _imageFaceDetect; }
            set
            {
                _imageFaceDetect = value;
                OnPropertyChanged("ImageFaceDetect");
            }
        }

        /// <summary>
        /// Extracted left finger image.
        /// </summary>
        public BitmapImage ImageLeftFinger
        {
            get { return _imageLeftFinger; }
            set
            {
                _imageLeftFinger = value;
                OnPropertyChanged("ImageLeftFinger");
            }
        }

        /// <summary>
        /// Extracted right finger image.
        /// </summary>
        public BitmapImage ImageRightFinger
        {
            get { return _imageRightFinger; }
            set
            {
                _imageRightFinger = value;
                OnPropertyChanged("ImageRightFinger");
            }
        }

        /// <summary>
        /// Bad decdoe image from scanner.
        /// </summary>
        public BitmapImage ImageBadDecode
        {
            get { return _imageBadDecode; }
            set
            {
                _imageBadDecode = value;
                OnPropertyChanged("ImageBadDecode");
            }
        }

        /// <summary>
        /// ID1 Bad decdoe image from scanner.
        /// </summary>
        public BitmapImage ImageBadDecode_ID1
        {
            get { return _imageBadDecode_id1; }
            set
            {
                _imageBadDecode_id1 = value;
                OnPropertyChanged("ImageBadDecode_ID1");
            }
        }

        /// <summary>
        /// Document Type (Passport or ID or VISA)
        /// </summary>
        public string DocumentType
        {
            get
            {
                return _docType;
            }
            set
            {
                _docType = value;
                OnPropertyChanged("DocumentType");
            }
        }

        /// <summary>
        /// First three digits of MRZ (Document Code)
        /// </summary>
        public string DocumentCode
        {
            get
            {
                return _docCode;
            }
            set
            {
                _docCode = value;
                OnPropertyChanged("DocumentCode");
            }
        }

        /// <summary>
        /// Document number from MRZ
        /// </summary>
        public string DocumentNumber
        {
            get
            {
                return _docNumber;
            }
            set
            {
                _docNumber = value;
                OnPropertyChanged("DocumentNumber");
            }
        }

        /// <summary>
        /// Document bearer's first name from MRZ
        /// </summary>
        public string DocumentFirstName
        {
            get
            {
                return _docFirstName;
            }
            set
            {
                _docFirstName = value;
                OnPropertyChanged("DocumentFirstName");
            }
        }

        /// <summary>
        /// Document bearer's surname from MRZ
        /// </summary>
        public string DocumentSurname
        {
            get
            {
                return _docSurname;
            }
            set
            {
                _docSurname = value;
                OnPropertyChanged("DocumentSurname");
            }
        }

        /// <summary>
        /// Document bearer's nationality from MRZ
        /// </summary>
        public string DocumentNationality
        {
            get
            {
                return _docNationality;
            }
            set
            {
                _docNationality = value;
                OnPropertyChanged("DocumentNationality");
            }
        }

        /// <summary>
        /// Document bearer's DOB from MRZ
        /// </summary>
        public string DocumentDOB
        {
            get
            {
                return _docDOB;
            }
            set
            {
                _docDOB = value;
                OnPropertyChanged("DocumentDOB");
            }
        }

        /// <summary>
        /// Gets or sets day of birth.
        /// </summary>
        public string DocumentDobDay
        {
            get { return _docDobDay; }
            set
            {
                _docDobDay = value;
                OnPropertyChanged("DocumentDobDay");
            }
        }

        /// <summary>
        /// Gets or sets month for the dob.
        /// </summary>
        public string DocumentDobMonth
        {
            get { return _docDobMonth; }
            set
            {
                _docDobMonth = value;
                OnPropertyChanged("DocumentDobMonth");
            }
        }

        /// <summary>
        /// Gets or sets year of birth.
        /// </summary>
        public string DocumentDobYear
        {
            get { return _docDobYear; }
            set
            {
                _docDobYear = value;
                OnPropertyChanged("DocumentDobYear");
            }
        }

        /// <summary>
        /// Gets or sets day of expiry
        /// </summary>
        public string DocumentDoeDay
        {
            get { return _docDoeDay; }
            set
            {
                _docDoeDay = value;
                OnPropertyChanged("DocumentDoeDay");
            }
        }

        /// <summary>
        /// Gets or sets month of expiry
        /// </summary>
        public string DocumentDoeMonth
        {
            get { return _docDoeMonth; }
            set
            {
                _docDoeMonth = value;
                OnPropertyChanged("DocumentDoeMonth");
            }
        }

        /// <summary>
        /// Gets or sets year of expiry
        /// </summary>
        public string DocumentDoeYear
        {
            get { return _docDoeYear; }
            set
            {
                _docDoeYear = value;
                OnPropertyChanged("DocumentDoeYear");
            }
        }

        /// <summary>
        /// Document bearer's gender from MRZ
        /// </summary>
        public string DocumentGender
        {
            get
            {
                return _docGender;
            }
            set
            {
                _docGender = value;
                OnPropertyChanged("DocumentGender");
            }
        }

        /// <summary>
        /// Document's expiry date from MRZ
        /// </summary>
        public string DocumentExpiry
        {
            get
            {
                return _docExpiry;
            }
            set
            {
                _docExpiry = value;
                OnPropertyChanged("DocumentExpiry");
            }
        }

        /// <summary>
        /// Document's MRZ line 1
        /// </summary>
        public string MRZ1
        {
            get
            {
                return _docMRZ1;
            }
            set
            {
                _docMRZ1 = value;
                OnPropertyChanged("MRZ1");
            }
        }

        /// <summary>
        /// Document's MRZ line 2
        /// </summary>
        public string MRZ2
        {
            get
            {
                return _docMRZ2;
            }
            set
            {
                _docMRZ2 = value;
                OnPropertyChanged("MRZ2");
            }
        }

        /// <summary>
        /// Document's MRZ line 3
        /// </summary>
        public string MRZ3
        {
            get
            {
                return _docMRZ3;
            }
            set
            {
                _docMRZ3 = value;
                OnPropertyChanged("MRZ3");
            }
        }

        /// <summary>
        /// Document's MRZ third line - optional numeric data
        /// </summary>
        public string DocumentOptional1
        {
            get
            {
                return _docOptional1;
            }
            set
            {
                _docOptional1 = value;
                OnPropertyChanged("DocumentOptional1");
            }
        }

        /// <summary>
        /// Document's MRZ third line - optional data
        /// </summary>
        public string DocumentOptional2
        {
            get
            {
                return _docOptional2;
            }
            set
            {
                _docOptional2 = value;
                OnPropertyChanged("DocumentOptional2");
            }
        }

        /// <summary>
        /// Document's MRZ first line - issuing country
        /// </summary>
        public string DocumentIssuer
        {
            get
            {
                return _docIssuer;
            }
            set
            {
                _docIssuer = value;
                OnPropertyChanged("DocumentIssuer");
            }
        }

        /// <summary>
        /// Document Number Checksum
        /// </summary>
        public string DocumentNumberCheck
        {
            get
            {
                return _docNumberCheck;
            }
            set
            {
                _docNumberCheck = value;
                OnPropertyChanged("DocumentNumberCheck");
            }
        }

        /// <summary>
        /// Document DOB Checksum
        /// </summary>
        public string DocumentDobCheck
        {
            get
            {
                return _docDobCheck;
            }
            set
            {
                _docDobCheck = value;
                OnPropertyChanged("DocumentDobCheck");
            }
        }

        /// <summary>
        /// Document DOE Checksum
        /// </summary>
        public string DocumentDoeCheck
        {
            get
            {
                return _docDoeCheck;
            }
            set
            {
                _docDoeCheck = value;
                OnPropertyChanged("DocumentDoeCheck");
            }
        }

        /// <summary>
        /// Document Optional data Checksum
        /// </summary>
        public string DocumentOptCheck
        {
            get
            {
                return _docOptCheck;
            }
            set
            {
                _docOptCheck = value;
                OnPropertyChanged("DocumentOptCheck");
            }
        }

        /// <summary>
        /// Document Composite Checksum
        /// </summary>
        public string DocumentCompCheck
        {
            get
            {
                return _docCompCheck;
            }
            set
            {
                _docCompCheck = value;
                OnPropertyChanged("DocumentCompCheck");
            }
        }

        /// <summary>
        /// Colour for DN.
        /// </summary>
        public Brush DocumentNumberCheckColour
        {
            get { return _dnCheckColour; }
            set
            {
                _dnCheckColour = value;
                OnPropertyChanged("DocumentNumberCheckColour");
            }
        }

        /// <summary>
        /// Colour for DOE.
        /// </summary>
        public Brush DocumentDoeCheckColour
        {
            get { return _doeCheckColour; }
            set
            {
                _doeCheckColour = value;
                OnPropertyChanged("DocumentDoeCheckColour");
            }
        }

        /// <summary>
        /// Colour for DOB.
        /// </summary>
        public Brush DocumentDobCheckColour
        {
            get { return _dobCheckColour; }
            set
            {
                _dobCheckColour = value;
                OnPropertyChanged("DocumentDobCheckColour");
            }
        }

        /// <summary>
        /// Colour for Opt.
        /// </summary>
        public Brush DocumentOptCheckColour
        {
            get { return _optCheckColour; }
            set
            {
                _optCheckColour = value;
                OnPropertyChanged("DocumentOptCheckColour");
            }
        }

        /// <summary>
        /// Colour for Comp.
        /// </summary>
        public Brush DocumentCompCheckColour
        {
            get { return _compCheckColour; }
            set
            {
                _compCheckColour = value;
                OnPropertyChanged("DocumentCompCheckColour");
            }
        }

        /// <summary>
        /// Colour for out of data cert.
        /// </summary>
        public Brush OutOfDateCertificate
        {
            get { return _outOfDateCertificate; }
            set
            {
                _outOfDateCertificate = value;
                OnPropertyChanged("OutOfDateCertificate");
            }
        }

        /// <summary>
        /// Mrz tooltip.
        /// </summary>
        public String MrzTooltip
        {
            get
            {
                return _mrzTooltip;
            }
            set
            {
                _mrzTooltip = value;
                OnPropertyChanged("MrzTooltip");
            }
        }

        /// <summary>
        /// Auth tooltip.
        /// </summary>
        public String AuthTooltip
        {
            get
            {
                return _authTooltip;
            }
            set
            {
                _authTooltip = value;
                OnPropertyChanged("AuthTooltip");
            }
        }

        /// <summary>
        /// AAMVA number
        /// </summary>
        public string AAMVANumber
        {
            get
            {
                return _aamvaNumber;
            }
            set
            {
                _aamvaNumber = value;
                OnPropertyChanged("AAMVANumber");
            }
        }

        /// <summary>
        /// AAMVA First Name
        /// </summary>
        public string AAMVAFirstName
        {
            get
            {
                return _aamvaFirstName;
            }
            set
            {
                _aamvaFirstName = value;
                OnPropertyChanged("AAMVAFirstName");
            }
        }

        /// <summary>
        /// AAMVA Surname
        /// </summary>
        public string AAMVASurname
        {
            get
            {
                return _aamvaSurname;
            }
            set
            {
                _aamvaSurname = value;
                OnPropertyChanged("AAMVASurname");
            }
        }

        /// <summary>
        /// AAMVA Date Of Birth
        /// </summary>
        public string AAMVADOB
        {
            get
            {
                return _aamvaDOB;
            }
            set
            {
                _aamvaDOB = value;
                OnPropertyChanged("AAMVADOB");
            }
        }

        /// <summary>
        /// AAMVA Document Issue Date
        /// </summary>
        public string AAMVAIssue
        {
            get
            {
                return _aamvaIssue;
            }
            set
            {
                _aamvaIssue = value;
                OnPropertyChanged("AAMVAIssue");
            }
        }

        /// <summary>
        /// AAMVA Jurisdiction
        /// </summary>
        public string AAMVAJurisdiction
        {
            get
            {
                return _aamvaJurisdiction;
            }
            set
            {
                _aamvaJurisdiction = value;
                OnPropertyChanged("AAMVAJurisdiction");
            }
        }

        /// <summary>
        /// AAMVA Eye colour
        /// </summary>
        public string AAMVAEyes
        {
            get
            {
                return _aamvaEyes;
            }
            set
            {
                _aamvaEyes = value;
                OnPropertyChanged("AAMVAEyes");
            }
        }

        /// <summary>
        /// AAMVA Height
        /// </summary>
        public string AAMVAHeight
        {
            get
            {
                return _aamvaHeight;
            }
            set
            {
                _aamvaHeight = value;
                OnPropertyChanged("AAMVAHeight");
            }
        }

        /// <summary>
        /// AAMVA Gender
        /// </summary>
        public string AAMVAGender
        {
            get
            {
                return _aamvaGender;
            }
            set
            {
                _aamvaGender = value;
                OnPropertyChanged("AAMVAGender");
            }
        }

        /// <summary>
        /// AAMVA DL expiry
        /// </summary>
        public string AAMVAExpiry
        {
            get
            {
                return _aamvaExpiry;
            }
            set
            {
                _aamvaExpiry = value;
                OnPropertyChanged("AAMVAExpiry");
            }
        }

        /// <summary>
        /// AAMVA class
        /// </summary>
        public string AAMVAClass
        {
            get
            {
                return _aamvaClass;
            }
            set
            {
                _aamvaClass = value;
                OnPropertyChanged("AAMVAClass");
            }
        }

        /// <summary>
        /// AAMVA Endorsements
        /// </summary>
        public string AAMVAEndorsements
        {
            get
            {
                return _aamvaEndorsements;
            }
            set
            {
                _aamvaEndorsements = value;
                OnPropertyChanged("AAMVAEndorsements");
            }
        }

        /// <summary>
        /// AAMVA Restrictions
        /// </summary>
        public string AAMVARestrictions
        {
            get
            {
                return _aamvaRestrictions;
            }
            set
            {
                _aamvaRestrictions = value;
                OnPropertyChanged("AAMVARestrictions");
            }
        }

        /// <summary>
        /// AAMVA Address line 1
        /// </summary>
        public string AAMVAAddress1
        {
            get
            {
                return _aamvaAddress1;
            }
            set
            {
                _aamvaAddress1 = value;
                OnPropertyChanged("AAMVAAddress1");
            }
        }

        /// <summary>
        /// AAMVA Address line 2
        /// </summary>
        public string AAMVAAddress2
        {
            get
            {
                return _aamvaAddress2;
            }
            set
            {
                _aamvaAddress2 = value;
                OnPropertyChanged("AAMVAAddress2");
            }
        }

        /// <summary>
        /// AAMVA Postal Code
        /// </summary>
        public string AAMVAPostalCode
        {
            get
            {
                return _aamvaPostalCode;
            }
            set
            {
                _aamvaPostalCode = value;
                OnPropertyChanged("AAMVAPostalCode");
            }
        }

        /// <summary>
        /// AAMVA Address City
        /// </summary>
        public string AAMVAAddressCity
        {
            get
            {
                return _aamvaAddressCity;
            }
            set
            {
                _aamvaAddressCity = value;
                OnPropertyChanged("AAMVAAddressCity");
            }
        }

        /// <summary>
        /// AAMVA Address Country
        /// </summary>
        public string AAMVAAddressCountry
        {
            get
            {
                return _aamvaAddressCountry;
            }
            set
            {
                _aamvaAddressCountry = value;
                OnPropertyChanged("AAMVAAddressCountry");
            }
        }

        /// <summary>
        /// AAMVA Address State
        /// </summary>
        public string AAMVAAddressState
        {
            get
            {
                return _aamvaAddressState;
            }
            set
            {
                _aamvaAddressState = value;
                OnPropertyChanged("AAMVAAddressState");
            }
        }

        /// <summary>
        /// AAMVA Address Street
        /// </summary>
        public string AAMVAAddressStreet
        {
            get
            {
                return _aamvaAddressStreet;
            }
            set
            {
                _aamvaAddressStreet = value;
                OnPropertyChanged("AAMVAAddressStreet");
            }
        }

        /// <summary>
        /// AAMVA Middle Name
        /// </summary>
        public string AAMVAMiddleName
        {
            get
            {
                return _aamvaMiddleName;
            }
            set
            {
                _aamvaMiddleName = value;
                OnPropertyChanged("AAMVAMiddleName");
            }
        }

        /// <summary>
        /// AAMVA Name Suffix
        /// </summary>
        public string AAMVANameSuffix
        {
            get
            {
                return _aamvaNameSuffix;
            }
            set
            {
                _aamvaNameSuffix = value;
                OnPropertyChanged("AAMVANameSuffix");
            }
        }

        /// <summary>
        /// AAMVA Hair Colour
        /// </summary>
        public string AAMVAHairColour
        {
            get
            {
                return _aamvaHairColour;
            }
            set
            {
                _aamvaHairColour = value;
                OnPropertyChanged("AAMVAHairColour");
            }
        }

        /// <summary>
        /// AAMVA Weight
        /// </summary>
        public string AAMVAWeight
        {
            get
            {
                return _aamvaWeight;
            }
            set
            {
                _aamvaWeight = value;
                OnPropertyChanged("AAMVAWeight");
            }
        }

        /// <summary>
        /// AAMVA Short gender.
        /// </summary>
        public string AAMVAShortGender
        {
            get
            {
                return _aamvaShortGender;
            }
            set
            {
                _aamvaShortGender = value;
                OnPropertyChanged("AAMVAShortGender");
            }
        }

        /// <summary>
        /// AAMVA Country Of Issuance
        /// </summary>
        public string AAMVACountryOfIssuance
        {
            get
            {
                return _aamvaCountryOfIssuance;
            }
            set
            {
                _aamvaCountryOfIssuance = value;
                OnPropertyChanged("AAMVACountryOfIssuance");
            }
        }

        /// <summary>
        /// AAMVA Document Discriminator
        /// </summary>
        public string AAMVADocumentDiscriminator
        {
            get
            {
                return _aamvaDocumentDiscriminator;
            }
            set
            {
                _aamvaDocumentDiscriminator = value;
                OnPropertyChanged("AAMVADocumentDiscriminator");
            }
        }

        /// <summary>
        /// Expiry colure.
        /// </summary>
        public SolidColorBrush ExpiryColour
        {
            get { return _expiryColour; }
            set
            {
                _expiryColour = value;
                OnPropertyChanged("ExpiryColour");
            }
        }

        /// <summary>
        /// Date of birth from MRZ
        /// </summary>
        public string MrzDOB
        {
            set
            {
                if (false == string.IsNullOrEmpty(value))
                {
                    // MRZ dates carry a two-digit year, so DateTimeSpan.MakeDateTimeFrom2DigitYear
                    // decides the century. The shown date uses dd MMM yy, so 17 March 1985 reads
                    // 17 Mar 85. A null or empty value changes nothing.
                    DateTime dateOfBirth = DateTimeSpan.MakeDateTimeFrom2DigitYear(value);
                    DocumentDOB = dateOfBirth.ToString("dd MMM yy");

                    string age = DateTimeSpan.CalculateAge(dateOfBirth);
                    string header_age = Properties.Resources.ResourceManager.GetString("Header_Age",
                        CultureInfo.GetCultureInfo(CultureInfo.CurrentCulture.Name));
                    this.AgeForTextBox = header_age + age;
                    short ageNo = short.Parse(age);
                    // An age equal to MinimumAge passes. With a minimum of 18, an age of 18 gives
                    // a tick and 17 gives a cross. short.Parse throws if the age text is not a
                    // whole number within the short range.
                    if (ageNo < _configData.MinimumAge)
                    {
                        this.AgeLogo = GlobImages.CrossBitmapImage;
                    }
                    else
                    {
                        this.AgeLogo = GlobImages.TickBitmapImage;
                    }
                    this.AgeOpacity = 1.0;
                }
            }
        }
        
        /// <summary>
        /// MSR account number 
        /// </summary>
        public ObservableCollection<string> MsrAccountNumberFields
        {
            get { return _msrAccountNumberFields; }
            set
            {
                _msrAccountNumberFields = value;
                OnPropertyChanged("MsrAccountNumberFields");
            }
        }

        /// <summary>
        /// MSR account number 
        /// </summary>
        public string MsrAccountNumber
        {
            get { return _msrAccountNumber; }
            set
            {
                _msrAccountNumber = value;
                OnPropertyChanged("MsrAccountNumber");
                ObservableCollection<string> fields = new ObservableCollection<string>();
                // The number is shown in four groups of four taken from its first 16 characters.
                // For example, "1234567890123456" gives "1234", "5678", "9012" and "3456". A
                // longer number shows only its first 16 characters in the groups, while
                // MsrAccountNumber keeps the whole value. A shorter or null value gives no groups.
                if (value != null && value.Length >= 16)
                {
                    fields.Add(value.Substring(0, 4));
                    fields.Add(value.Substring(4, 4));
                    fields.Add(value.Substring(8, 4));
                    fields.Add(value.Substring(12, 4));
                }
                // A new collection is assigned instead of changing the old one, so the view learns
                // of it through the property change.
                MsrAccountNumberFields = fields;
            }
        }

        /// <summary>
        /// MSR account holder name
        /// </summary>
        public string MsrAccountHolder
        {
            get { return _msrAccountHolder; }
            set
            {
                _msrAccountHolder = value;
                OnPropertyChanged("MsrAccountHolder");
            }
        }

        /// <summary>
        /// MSR expiry date
        /// </summary>
        public string MsrExpiry
        {
            get { return _msrExpiry; }
            set
            {
                _msrExpiry = value;
                OnPropertyChanged("MsrExpiry");
            }
        }

        /// <summary>
        /// MSR track 1
        /// </summary>
        public string MSR1
        {
            get
            {
                return _msr1;
            }
            set
            {
                _msr1 = value;
                OnPropertyChanged("MSR1");
            }
        }

        /// <summary>
        /// MSR track 2
        /// </summary>
        public string MSR2
        {
            get
            {
                return _msr2;
            }
            set
            {
                _msr2 = value;
                OnPropertyChanged("MSR2");
            }
        }

        /// <summary>
        /// MSR track 3
        /// </summary>
        public string MSR3
        {
            get
            {
                return _msr3;
            }
            set
            {
                _msr3 = value;
                OnPropertyChanged("MSR3");
            }
        }

        /// <summary>
        /// Type of smart card connection: contact / contactless
        /// </summary>
        public string SmartCardConnection
        {
            get { return _smartCardConnection; }
            set
            {
                _smartCardConnection = value;
                OnPropertyChanged("SmartCardConnection");
            }
        }

        /// <summary>
        /// String representation of the card ATR
        /// </summary>
        public string SmartCardAtr
        {
            get { return _smartCardAtr; }
            set
            {
                _smartCardAtr = value;
                OnPropertyChanged("SmartCardAtr");
            }
        }

        /// <summary>
        /// Index of the selected barcode item to display.
        /// </summary>
        public int SelectedBarcodeItem
        {
            get
            {
                return _barcodeTabItemsSelected;
            }
            set
            {
                _barcodeTabItemsSelected = value;
                OnPropertyChanged("SelectedBarcodeItem");

            }
        }

        /// <summary>
        /// Barcode item collection
        /// </summary>
        public ObservableCollection<BarCodeData> BarcodeItems
        {
            get { return _barcodeItems; }
            set
            {
                _barcodeItems = value;
                OnPropertyChanged("BarcodeItems");
            }
        }

        /// <summary>
        /// Barcode opacity.
        /// </summary>
        public double BarcodeOpacity
        {
            get
            {
                return _barcodeOpacity;
            }
            set
            {
                _barcodeOpacity = value;
                OnPropertyChanged("BarcodeOpacity");
            }
        }

        /// <summary>
        /// Visitor Forename.
        /// </summary>
        public string SpForname
        {
            get { return _spForname; }
            set { _spForname = value; OnPropertyChanged("SpForname"); }
        }

        /// <summary>
        /// Visitor Surname.
        /// </summary>
        public string SpSurname
        {
            get { return _spSurname; }
            set
            {
                _spSurname = value;
                OnPropertyChanged("SpSurname");
            }
        }

        /// <summary>
        /// Visitor FathersName.
        /// </summary>
        public string SpFathersName
        {
            get
            {
                return _spFathersName;
            }
            set
            {
                _spFathersName = value;
                OnPropertyChanged("SpFathersName");
            }
        }

        /// <summary>
        /// Visitor MothersName.
        /// </summary>
        public string SpMothersName
        {
            get
            {
                return _spMothersName;
            }
            set
            {
                _spMothersName = value;
                OnPropertyChanged("SpMothersName");
            }
        }

        /// <summary>
        /// Visitor DOB.
        /// </summary>
        public string SpDOB
        {
            get
            {
                return _spDOB;
            }
            set
            {
                _spDOB = value;
                OnPropertyChanged("SpDOB");
            }
        }

        /// <summary>
        /// Visitor POB.
        /// </summary>
        public string SpPOB
        {
            get
            {
                return _spPOB;
            }
            set
            {
                _spPOB = value;
                OnPropertyChanged("SpPOB");
            }
        }

        /// <summary>
        /// Visitor IssueDate.
        /// </summary>
        public string SpIssueDate
        {
            get
            {
                return _spIssueDate;
            }
            set
            {
                _spIssueDate = value;
                OnPropertyChanged("SpIssueDate");
            }
        }

        /// <summary>
        /// Visitor ExpiryDate.
        /// </summary>
        public string SpExpiryDate
        {
            get
            {
                return _spExpiryDate;
            }
            set
            {
                _spExpiryDate = value;
                OnPropertyChanged("SpExpiryDate");
            }
        }

        /// <summary>
        /// Visitor DocumentNumber1.
        /// </summary>
        public string SpDocumentNumber1
        {
            get
            {
                return _spDocumentNumber1;
            }
            set
            {
                _spDocumentNumber1 = value;
                OnPropertyChanged("SpDocumentNumber1");
            }
        }

        /// <summary>
        /// Visitor DocumentNumber2.
        /// </summary>
        public string SpDocumentNumber2
        {
            get
            {
                return _spDocumentNumber2;
            }
            set
            {
                _spDocumentNumber2 = value;
                OnPropertyChanged("SpDocumentNumber2");
            }
        }

        /// <summary>
        /// Visitor NationalNumber.
        /// </summary>
        public string SpNationalNumber
        {
            get
            {
                return _spNationalNumber;
            }
            set
            {
                _spNationalNumber = value;
                OnPropertyChanged("SpNationalNumber");
            }
        }

        /// <summary>
        /// Passport number.
        /// </summary>
        public string SpPassportNumber
        {
            get
            {
                return _spPassportNumber;
            }
            set
            {
                _spPassportNumber = value;
                OnPropertyChanged("SpPassportNumber");
            }
        }

        /// <summary>
        /// Visitor Nationality.
        /// </summary>
        public string SpNationality
        {
            get
            {
                return _spNationality;
            }
            set
            {
                _spNationality = value;
                OnPropertyChanged("SpNationality");
            }
        }

        /// <summary>
        /// Visitor IdNumber.
        /// </summary>
        public string SpIdNumber
        {
            get
            {
                return _spIdNumber;
            }
            set
            {
                _spIdNumber = value;
                OnPropertyChanged("SpIdNumber");
            }
        }

        /// <summary>
        /// Visitor Gender.
        /// </summary>
        public string SpGender
        {
            get
            {
                return _spGender;
            }
            set
            {
                _spGender = value;
                OnPropertyChanged("SpGender");
            }
        }

        /// <summary>
        /// Visitor Authority.
        /// </summary>
        public string SpAuthority
        {
            get
            {
                return _spAuthority;
            }
            set
            {
                _spAuthority = value;
                OnPropertyChanged("SpAuthority");
            }
        }

        /// <summary>
        /// Visitor BookletNumber.
        /// </summary>
        public string SpBookletNumber
        {
            get
            {
                return _spBookletNumber;
            }
            set
            {
                _spBookletNumber = value;
                OnPropertyChanged("SpBookletNumber");
            }
        }

        /// <summary>
        /// Visitor CountryCode.
        /// </summary>
        public string SpCountryCode
        {
            get
            {
                return _spCountryCode;
            }
            set
            {
                _spCountryCode = value;
                OnPropertyChanged("SpCountryCode");
            }
        }

        /// <summary>
        /// Visitor TrackingNumber.
        /// </summary>
        public string SpTrackingNumber
        {
            get
            {
                return _spTrackingNumber;
            }
            set
            {
                _spTrackingNumber = value;
                OnPropertyChanged("SpTrackingNumber");
            }
        }

        /// <summary>
        /// Visitor Data.
        /// </summary>
        public string SpData
        {
            get
            {
                return _spData;
            }
            set
            {
                _spData = value;
                OnPropertyChanged("SpData");
            }
        }

        /// <summary>
        /// Visitor IssuingOffice.
        /// </summary>
        public string SpIssuingOffice
        {
            get
            {
                return _spIssuingOffice;
            }
            set
            {
                _spIssuingOffice = value;
                OnPropertyChanged("SpIssuingOffice");
            }
        }

        /// <summary>
        /// Visitor Type.
        /// </summary>
        public string SpType
        {
            get
            {
                return _spType;
            }
            set
            {
                _spType = value;
                OnPropertyChanged("SpType");
            }
        }

        /// <summary>
        /// Visitor MZR details.
        /// </summary>
        public string SpMRZ
        {
            get
            {
                return _spMRZ;
            }
            set
            {
                _spMRZ = value;
                // SpLine1 to SpLine3 change only when getMRZLine recognised the length. In that
                // case the list always has three entries, so indexes 0 to 2 are in range. For any
                // other length the three lines keep their previous values.
                List<string> list = getMRZLine(value);
                if(list.Count > 0)
                {
                    this.SpLine1 = list[0];
                    this.SpLine2 = list[1];
                    this.SpLine3 = list[2];
                }
            }
        }

        /// <summary>
        /// Visitor MRZ line1.
        /// </summary>
        public string SpLine1
        {
            get
            {
                return _spLine1;
            }
            set
            {
                _spLine1 = value;
                OnPropertyChanged("SpLine1");
            }
        }

        /// <summary>
        /// Visitor MRZ line2.
        /// </summary>
        public string SpLine2
        {
            get
            {
                return _spLine2;
            }
            set
            {
                _spLine2 = value;
                OnPropertyChanged("SpLine2");
            }
        }

        /// <summary>
        /// Visitor MRZ line3.
        /// </summary>
        public string SpLine3
        {
            get
            {
                return _spLine3;
            }
            set
            {
                _spLine3 = value;
                OnPropertyChanged("SpLine3");
            }
        }

        /// <summary>
        /// Split up the data into multi parts
        /// </summary>
        /// <param name="data">data value</param>
        /// <returns>List<string></returns>
        private List<string> getMRZLine(string data)
        {
            List<string> list = new List<string>();

            // An 88-character MRZ is split into two 44-character lines plus an empty third line. A
            // 90-character MRZ is split into three 30-character lines. These match the two-line
            // and three-line machine-readable zone layouts. Any other length, including empty,
            // gives an empty list.
            if(data.Length == 88)
            {
                list.Add(data.Substring(0, 44));
                list.Add(data.Substring(44));
                list.Add("");
            }
            else if(data.Length == 90)
            {
                list.Add(data.Substring(0,30));
                list.Add(data.Substring(30, 30));
                list.Add(data.Substring(60, 30));
            }
            return list;
        }
        /// <summary>
        /// Visitor Header
        /// </summary>
        public string SpHeader
        {
            get
            {
                return _spHeader;
            }
            set
            {
                _spHeader = value;
                OnPropertyChanged("SpHeader");
            }
        }

        /// <summary>
        /// Visitor Body
        /// </summary>
        public string SpBody
        {
            get
            {
                return _spBody;
            }
            set
            {
                _spBody = value;
                OnPropertyChanged("SpBody");
            }
        }

        /// <summary>
        /// Visitor Footer
        /// </summary>
        public string SpFooter
        {
            get
            {
                return _spFooter;
            }
            set
            {
                _spFooter = value;
                OnPropertyChanged("SpFooter");
            }
        }

        /// <summary>
        /// Visitor Face BitmapImage.
        /// </summary>
        public BitmapImage SpImageFaceDetect
        {
            get { return _spImageFaceDetect; }
            set
            {
                _spImageFaceDetect = value;
                OnPropertyChanged("SpImageFaceDetect");
            }
        }
        #endregion

        /// <summary>
        /// Dispose image view model object.
        /// </summary>
        /// <param name="disposing">Dispose called.</param>
        protected override void Dispose(bool disposing)
        {
            // The _disposed guard skips detaching on a repeat call. Handlers are removed before
            // the base class disposes.
            if (false == _disposed)
            {
                _videoOCRWrapper.MrzDataUpdated -= this.UpdateMrzDetails;
                _videoOCRWrapper.UpdateImage -= this.UpdateImage;
                _videoOCRWrapper.UpdateRfidStatus -= this.UpdateRfidStatus;
                _videoOCRWrapper.UpdateRfidComSodStatus -= this.UpdateRfidComSodStatus;
                _videoOCRWrapper.BarCodeDetailsUpdated -= this.UpdateBarCodeDetails;
                _videoOCRWrapper.UpdateBarcodeParserData -= this.UpdateBarcodeParserData;
                _videoOCRWrapper.MrzRawDataUpdated -= this.UpdateMrzRawData;
                _videoOCRWrapper.CanDataUpdated -= this.UpdateCanDetails;
                _videoOCRWrapper.CanNumberUpdated -= this.UpdateCanNumber;
                _videoOCRWrapper.RfidDg1Updated -= this.UpdateRfidDetails;
                _videoOCRWrapper.IDLDataUpdated -= this.UpdateIDLDetails;
                _videoOCRWrapper.SpecialBarCodeUpdated -= this.UpdateSpecialBarCode;
                _videoOCRWrapper.UpdateFaceMatchStatus -= this.UpdateFaceMatchStatus;
                _videoOCRWrapper.UpdateAccessControlStatus -= this.UpdateAccessControlStatus;

                base.Dispose(disposing);
            }
        }

        #region MVVM Command object

        /// <summary>
        /// SavePDF command object.
        /// </summary>
        public ICommand SavePDF
        {
            get
            {
                // Each command is created on first use and then reused, so the view always binds
                // to the same instance.
                if (this._savePDFCommand == null)
                {
                    this._savePDFCommand = new RelayCommand(
                        param => this.SavePDFCommandExecute(),
                        param => this.SavePDFCommandCanExecute);
                }
                return this._savePDFCommand;
            }
        }
        
        /// <summary>
        /// Save the document in PDF format. (file name generated)
        /// </summary>
        private void SavePDFCommandExecute()
        {
            this._videoOCRWrapper.SaveTheDocument(true, null);
        }

        /// <summary>
        /// Can the PDF document be saved?
        /// </summary>
        private bool SavePDFCommandCanExecute
        {
            get { return true; }
        }
        #endregion

        /// <summary>
        /// Check the authentication results and stop streaming.
        /// </summary>
        public void CheckAndSave()
        {
            // Authentication results are read before streaming stops.
            AuthenticationCheck();
            _videoOCRWrapper.Streaming(false);
        }

        void AuthenticationCheck()
        {
            //if it's not an ID card, then we wouldn't bother checking
            if (ImageRfid != null)
            {
                ActiveAuthBrush = GetStatusColour(_videoOCRWrapper.CheckActiveAuthenticationStatus());
                ChipAuthBrush = GetStatusColour(_videoOCRWrapper.CheckChipAuthenticationStatus());
                TerminalAuthBrush = GetStatusColour(_videoOCRWrapper.CheckTerminalAuthenticationStatus());

                DSCertValidBrush = GetStatusColour(_videoOCRWrapper.GetDSCertificateValidity());
                CSCertValidBrush = GetStatusColour(_videoOCRWrapper.GetCSCertificateValidity());

                DSCertTrustBrush = GetStatusColour(_videoOCRWrapper.GetSignatureValidationValues(DocumentSignatureVerificationFlags.TrustChainVerificationFlag)); // set cert color
                DSCertSigBrush = GetStatusColour(_videoOCRWrapper.GetSignatureValidationValues(DocumentSignatureVerificationFlags.CertificateSignatureVerificationFlag));                      //set signature color
                FileSigBrush = GetStatusColour(_videoOCRWrapper.GetSignatureValidationValues(DocumentSignatureVerificationFlags.SignatureVerificationFlag));                        //set sig file color
                FileMessDigestBrush = GetStatusColour(_videoOCRWrapper.GetSignatureValidationValues(DocumentSignatureVerificationFlags.MessageDigestVerificationFlag));                   //set binary file color
            }

            // The PACE CAM status is read for every document, with or without an RFID image.
            var newCamStatus = _videoOCRWrapper.GetCamStatus();
            SetPaceCamStatus(newCamStatus);
            // The CAM colour follows the numeric value of the CamStatus enum, while
            // SetPaceCamStatus follows its names. Reordering that enum therefore changes the
            // colour without changing the text.
            PaceCamStatusBrush = GetStatusColour((int)newCamStatus);
        }

        /// <summary>
        /// Source of the delegate event function.
        /// </summary>
        /// <param name="imageDetails">BitmapImage data.</param>
        public void UpdateImage(BitmapImageData imageDetails)
        {
            if (imageDetails.Type == BitmapImageData.BitmapType.InfraRed)
            {
                this.ImageInfraRed = imageDetails.Bitmap;
                if(_configData.ShowTiming == true)
                {
                    this.tbIrTime = CalculateDeltaTime(_imageBaseTime, imageDetails.Duration);
                }
            }
            else if (imageDetails.Type == BitmapImageData.BitmapType.Ultraviolet)
            {
                this.ImageUltraViolet = imageDetails.Bitmap;
                if(_configData.ShowTiming == true)
                {
                    this.tbUVTime = CalculateDeltaTime(_imageBaseTime, imageDetails.Duration);
                }
            }
            else if(imageDetails.Type == BitmapImageData.BitmapType.Colour)
            {
                this.ImageColour = imageDetails.Bitmap;
                // The colour image sets the base for the IR, UV and face timings. An IR, UV or
                // face image that arrives before any colour image since the last ClearDisplay
                // finds a zero base and shows its own Duration instead of a delta.
                _imageBaseTime = imageDetails.Duration;
                if(_configData.ShowTiming == true)
                {
                    
                    // The colour time is the image's own Duration, not a delta, because it is the
                    // base for the other timings.
                    this.tbColourTime = String.Format("{0}.{1:000}s",
                    imageDetails.Duration.Seconds, imageDetails.Duration.Milliseconds);
                }
            }
            else if(imageDetails.Type == BitmapImageData.BitmapType.Rfid)
            {
                this.ImageRfid = imageDetails.Bitmap;
                if(_configData.ShowTiming == true)
                {
                    // The RFID time is measured from the MRZ read time stored at the end of
                    // UpdateMrzDetails, not from the colour image. It is the gap between the MRZ
                    // read and this image.
                    this.tbRFIDTime = CalculateDeltaTime(_mrzStartTime, imageDetails.Duration);
                }
            }
            else if(imageDetails.Type == BitmapImageData.BitmapType.FaceDetect)
            {
                this.ImageFaceDetect = imageDetails.Bitmap;
                if(_configData.ShowTiming == true)
                {
                    this.tbFaceDetectTime = CalculateDeltaTime(_imageBaseTime, imageDetails.Duration);
                }
            }
            else if(imageDetails.Type == BitmapImageData.BitmapType.LeftFingerPrint)
            {
                // Finger, ID1 and visitor images carry no timing, and BitmapType values not listed
                // in this chain are ignored.
                this.ImageLeftFinger = imageDetails.Bitmap;
            }
            else if (imageDetails.Type == BitmapImageData.BitmapType.RightFingerPrint)
            {
                this.ImageRightFinger = imageDetails.Bitmap;
            }
            else if(imageDetails.Type == BitmapImageData.BitmapType.InfraRed_Sec)
            {
                this.ImageInfraRed_ID1 = imageDetails.Bitmap;
            }
            else if (imageDetails.Type == BitmapImageData.BitmapType.Ultraviolet_Sec)
            {
                this.ImageUltraViolet_ID1 = imageDetails.Bitmap;
            }
            else if (imageDetails.Type == BitmapImageData.BitmapType.Colour_Sec)
            {
                this.ImageColour_ID1 = imageDetails.Bitmap;
            }
            else if (imageDetails.Type == BitmapImageData.BitmapType.BadDecode_Sec)
            {
                this.ImageBadDecode_ID1 = imageDetails.Bitmap;
            }
            else if(imageDetails.Type == BitmapImageData.BitmapType.Visitor)
            {
                this.SpImageFaceDetect = imageDetails.Bitmap;
            }
        }

        /// <summary>
        /// Calculate the delta time.
        /// </summary>
        /// <param name="baseTime">Base start time.</param>
        /// <param name="imageDuration">End time.</param>
        /// <returns>String representing the delta.</returns>
        private string CalculateDeltaTime(
             TimeSpan baseTime, TimeSpan imageDuration)
        {
            string computedDifference = "00:00:00";

            // A timing is shown relative to the base time when one exists. With a base of 2.100 s
            // and an image at 3.350 s the text is 1.250s. With no base yet, the image's own time
            // is shown, so 3.350 s gives 3.350s. With neither, the text is 00:00:00. Only the
            // Seconds and Milliseconds components of the TimeSpan are formatted.
            if (baseTime.TotalMilliseconds > 0)
            {
                TimeSpan ts = imageDuration.Subtract(baseTime);
                computedDifference = String.Format("{0}.{1:000}s", ts.Seconds, ts.Milliseconds);
            }
            else if (imageDuration.TotalMilliseconds > 0)
            {
                // This changes only the local parameter. Apart from resets to zero, _imageBaseTime
                // changes only when a colour image arrives.
                baseTime = imageDuration;
                computedDifference = String.Format("{0}.{1:000}s", baseTime.Seconds, baseTime.Milliseconds);
            }

            return computedDifference;
        }

 
        #region MVVM GetColour Command object

        /// <summary>
        /// GetColourCommand command object.
        /// </summary>
        public ICommand GetColourCommand
        {
            get
            {
                if (this._getColourCommand == null)
                {
                    this._getColourCommand = new RelayCommand(
                        param => this.GetColourCommandExecute(),
                        param => this.GetColourCommandCanExecute);
                }
                return this._getColourCommand;
            }
        }

        /// <summary>
        /// Gets a colour image on command.
        /// </summary>
        private void GetColourCommandExecute()
        {
            this._videoOCRWrapper.GetImageOnCommand(BitmapImageData.BitmapType.Colour, true);
        }

        /// <summary>
        /// Can a colour image be requested?
        /// </summary>
        private bool GetColourCommandCanExecute
        {
            get { return true; }
        }
        #endregion

        #region MVVM GetUV Command object

        /// <summary>
        /// Getting a UV image on comamnd.
        /// </summary>
        public ICommand GetUVCommand
        {
            get
            {
                if (this._getUVCommand == null)
                {
                    this._getUVCommand = new RelayCommand(
                        param => this.GetUVCommandExecute(),
                        param => this.GetUVCommandCanExecute);
                }
                return this._getUVCommand;
            }
        }

        /// <summary>
        /// Gets a UV image on command.
        /// </summary>
        private void GetUVCommandExecute()
        {
            this._videoOCRWrapper.GetImageOnCommand(BitmapImageData.BitmapType.Ultraviolet, true);
        }

        /// <summary>
        /// Can a UV image be requested?
        /// </summary>
        private bool GetUVCommandCanExecute
        {
            get { return true; }
        }
        #endregion

        #region MVVM GetIR Command object

        /// <summary>
        /// Command object to get IR image on command.
        /// </summary>
        public ICommand GetIRCommand
        {
            get
            {
                if (this._getIrCommand == null)
                {
                    this._getIrCommand = new RelayCommand(
                        param => this.GetIrCommandExecute(),
                        param => this.GetIrCommandCanExecute);
                }
                return this._getIrCommand;
            }
        }

        /// <summary>
        /// Gets a IR image on command.
        /// </summary>
        private void GetIrCommandExecute()
        {
            this._videoOCRWrapper.GetImageOnCommand(BitmapImageData.BitmapType.InfraRed, true);
        }

        /// <summary>
        /// Can an IR image be requested?
        /// </summary>
        private bool GetIrCommandCanExecute
        {
            get { return true; }
        }
        #endregion

        #region MVVM GetRFID Command object

        /// <summary>
        /// Get RFID image on command.
        /// </summary>
        public ICommand GetRFIDCommand 
        { 
            get
            {
                if (this._getRFIDCommand == null)
                {
                    this._getRFIDCommand = new RelayCommand(
                        param => this.GetRFIDCommandExecute(),
                        param => this.GetRFIDCommandCanExecute);
                }
                return this._getRFIDCommand;
            }
        }

        /// <summary>
        /// Gets a RFIDimage on command.
        /// </summary>
        private void GetRFIDCommandExecute()
        {
            this._videoOCRWrapper.GetImageOnCommand(BitmapImageData.BitmapType.Rfid, true);
        }

        /// <summary>
        /// Can an RFID image be requested?
        /// </summary>
        private bool GetRFIDCommandCanExecute
        {
            get { return true; }
        }
        #endregion

        public bool IsSavePDFVisible
        {
            get
            {
                // The save button is hidden when the configuration saves a PDF by default.
                return !_configData.SavePDFByDefault;
            }
        }

        public bool IsSaveCommandVisible
        {
            get
            {
                // The save command is hidden when StartReader is set in the configuration.
                return !_configData.StartReader;
            }
        }
        
        
        /// <summary>
        /// Colour image time.
        /// </summary>
        public string tbColourTime 
        { 
            get
            {
                return _tbColourTime;
            }
            set
            {
                _tbColourTime = value;
                OnPropertyChanged("tbColourTime");
            }
        }

        /// <summary>
        /// IR image time.
        /// </summary>
        public string tbIrTime 
        {
            get
            {
                return _tbIrTime;
            }
            set
            {
                _tbIrTime = value;
                OnPropertyChanged("tbIrTime");
            }
        }

        /// <summary>
        /// UV image time.
        /// </summary>
        public string tbUVTime 
        {
            get
            {
                return _tbUVTime;
            }
            set
            {
                _tbUVTime = value;
                OnPropertyChanged("tbUVTime");
            }
        }

        /// <summary>
        /// RFID image time.
        /// </summary>
        public string tbRFIDTime 
        {
            get
            {
                return _tbRFIDTime;
            }
            set
            {
                _tbRFIDTime = value;
                OnPropertyChanged("tbRFIDTime");
            }
        }

        /// <summary>
        /// Gets or sets face detection timeing.
        /// </summary>
        public string tbFaceDetectTime 
        {
            get
            {
                return _tbFaceDetectTime;
            }
            set
            {
                _tbFaceDetectTime = value;
                OnPropertyChanged("tbFaceDetectTime");
            }
        }

        /// <summary>
        /// MRZ time.
        /// </summary>
        public string tbMrzTime 
        {
            get
            {
                return _tbMrzTime;
            }
            set
            {
                _tbMrzTime = value;
                OnPropertyChanged("tbMrzTime");
            }
        }

        /// <summary>
        /// Check box for showing timing or not.
        /// </summary>
        public bool cbisTimingEnabled 
        {
            get { return _showTiming; }
            set
            {
                _showTiming = value;
                // Timing is written back to the configuration so that ClearDisplay and
                // UpdateImage, which read _configData.ShowTiming, follow the checkbox. Turning
                // timing off clears every time text.
                this.HideTimingInfo = _showTiming;
                _configData.ShowTiming = _showTiming;
                if (false == _configData.ShowTiming)
                {
                    tbMrzTime = null;
                    tbFaceDetectTime = null;
                    tbRFIDTime = null;
                    tbColourTime = null;
                    tbUVTime = null;
                    tbIrTime = null;
                }
                OnPropertyChanged("cbisTimingEnabled");
            }
        }

        /// <summary>
        /// Gets or sets selected document type read in from scanning.
        /// </summary>
        public SelectedDocumentType SelectedDocument
        {
            get { return _selectedDocument; }
            set
            {
                _selectedDocument = value;
                OnPropertyChanged("SelectedDocument");
            }
        }

        /// <summary>
        /// Show passport details or not.
        /// </summary>
        public bool ShowPassport
        {
            get { return _showPassport; }
            set
            {
                _showPassport = value;
                OnPropertyChanged("ShowPassport");
                // Each Show setter moves SelectedDocument only when set to true. Setting a flag
                // false leaves SelectedDocument pointing at a panel that may now be hidden. So
                // when several flags change together, the one set true last decides the selection,
                // and ClearDisplay sets SelectedDocument to None itself.
                if (value)
                {
                    SelectedDocument = SelectedDocumentType.Passport;
                }
            }
        }

        /// <summary>
        /// Show ID Card details or not.
        /// </summary>
        public bool ShowIDCard
        {
            get { return _showIdCard; }
            set
            {
                _showIdCard = value;
                OnPropertyChanged("ShowIDCard");
                if (value)
                {
                    SelectedDocument = SelectedDocumentType.IDCard;
                }
            }
        }

        /// <summary>
        /// Show driving licence details or not.
        /// </summary>
        public bool ShowAAMVA
        {
            get { return _showAAMVA; }
            set
            {
                _showAAMVA = value;
                OnPropertyChanged("ShowAAMVA");
                // A driving licence never takes the selection while the ID card panel is shown.
                // When both flags are true, the ID card stays selected whichever of the two was
                // set first.
                if (value && false == this.ShowIDCard)
                {
                    SelectedDocument = SelectedDocumentType.DrivingLicence;
                }
            }
        }

        /// <summary>
        /// Show bank card details or not.
        /// </summary>
        public bool ShowBankCard
        {
            get { return _showBankCard; }
            set
            {
                _showBankCard = value;
                OnPropertyChanged("ShowBankCard");
                if (value)
                {
                    SelectedDocument = SelectedDocumentType.BankCard;
                }
            }
        }

        /// <summary>
        /// Show swipe card details or not.
        /// </summary>
        public bool ShowSwipeCard
        {
            get { return _showSwipeCard; }
            set
            {
                _showSwipeCard = value;
                OnPropertyChanged("ShowSwipeCard");
                if (value)
                {
                    SelectedDocument = SelectedDocumentType.SwipeCard;
                }
            }
        }

        /// <summary>
        /// Show contact/less smart card.
        /// </summary>
        public bool ShowSmartCard
        {
            get { return _showSmartCard; }
            set
            {
                _showSmartCard = value;
                OnPropertyChanged("ShowSmartCard");
                // A smart card becomes the selected panel only when the passport is not selected
                // and the ID card panel is not shown. After an MRZ read followed by a card report,
                // the passport or ID card stays in front. A smart card on its own, or after a bank
                // or swipe card, takes the selection.
                if (value && SelectedDocumentType.Passport != SelectedDocument && false == this.ShowIDCard)
                {
                    SelectedDocument = SelectedDocumentType.SmartCard;
                }
            }
        }

        /// <summary>
        /// Show special barcode details or not.
        /// </summary>
        public bool ShowSpecialBarcode
        {
            get { return _showSpecialBarcode; }
            set
            {
                _showSpecialBarcode = value;
                OnPropertyChanged("ShowSpecialBarcode");
                if (value)
                {
                    SelectedDocument = SelectedDocumentType.SpecialBarcode;
                }
            }
        }

        public bool ShowSpecialBarcodeExtra
        {
            get { return _showSpecialBarcodeExtra; }
            set
            {
                _showSpecialBarcodeExtra = value;
                OnPropertyChanged("ShowSpecialBarcodeExtra");
                // The extra panel uses the same selection value as the special barcode panel, so
                // showing it never moves the selection away from that panel.
                if (value)
                {
                    SelectedDocument = SelectedDocumentType.SpecialBarcode;
                }
            }
        }

        /// <summary>
        /// Hide timing info or not.
        /// </summary>
        public bool HideTimingInfo
        {
            // This property reads and writes the same field as cbisTimingEnabled, so true here
            // means timing is shown. Setting it does not update the configuration.
            get { return _showTiming; }
            set
            {
                _showTiming = value;
                OnPropertyChanged("HideTimingInfo");
            }
        }

        /// <summary>
        /// Colour value for active authentication status.
        /// </summary>
        public SolidColorBrush ActiveAuthBrush
        {
            get { return _ActiveAuthBrush; }
            set
            {
                _ActiveAuthBrush = value;
                OnPropertyChanged("ActiveAuthBrush");
            }
        }

        /// <summary>
        /// Colour value for chip authentication status.
        /// </summary>
        public SolidColorBrush ChipAuthBrush
        {
            get { return _ChipAuthBrush; }
            set
            {
                _ChipAuthBrush = value;
                OnPropertyChanged("ChipAuthBrush");
            }
        }

        /// <summary>
        /// Colour value for terminal authentication status.
        /// </summary>

        public SolidColorBrush TerminalAuthBrush
        {
            get { return _TerminalAuthBrush; }
            set
            {
                _TerminalAuthBrush = value;
                OnPropertyChanged("TerminalAuthBrush");
            }
        }

        /// <summary>
        /// Colour value for DS Cert Valid Check.
        /// </summary>
        public SolidColorBrush DSCertValidBrush
        {
            get { return _DSCertValidBrush; }
            set
            {
                _DSCertValidBrush = value;
                OnPropertyChanged("DSCertValidBrush");
            }
        }

        /// <summary>
        /// Colour value for CS Cert Valid Check.
        /// </summary>
        public SolidColorBrush CSCertValidBrush
        {
            get { return _CSCertValidBrush; }
            set
            {
                _CSCertValidBrush = value;
                OnPropertyChanged("CSCertValidBrush");
            }
        }

        /// <summary>
        /// Colour value for DS Cert Trust Verification.
        /// </summary>
        public SolidColorBrush DSCertTrustBrush 
        {
            get { return _DSCertTrustBrush; }
            set
            {
                _DSCertTrustBrush = value;
                OnPropertyChanged("DSCertTrustBrush");
            }
        }

        /// <summary>
        /// Colour value for DS Cert Signature Verification
        /// </summary>
        public SolidColorBrush DSCertSigBrush
        {
            get { return _DSCertSigBrush; }
            set
            {
                _DSCertSigBrush = value;
                OnPropertyChanged("DSCertSigBrush");
            }
        }

        /// <summary>
        /// Colour value for Signature File Verification
        /// </summary>
        public SolidColorBrush FileSigBrush 
        {
            get { return _FileSigBrush; }
            set
            {
                _FileSigBrush = value;
                OnPropertyChanged("FileSigBrush");
            }
        }

        /// <summary>
        /// Colour value for Message Digest Verification
        /// </summary>
        public SolidColorBrush FileMessDigestBrush
        {
            get { return _FileMessDigest; }
            set
            {
                _FileMessDigest = value;
                OnPropertyChanged("FileMessDigestBrush");
            }
        }

        private SolidColorBrush GetStatusColour(int value)
        {
            switch (value)
            {
                // A value of 0 is green and 1 is maroon. A value of 2, and any other value, is
                // gray, the same gray used before a check has run. A new brush is returned on
                // every call.
                case 0: return new SolidColorBrush(Colors.LimeGreen);
                case 1: return new SolidColorBrush(Colors.Maroon);
                case 2: return new SolidColorBrush(Colors.Gray);
            }
            return new SolidColorBrush(Colors.Gray);
           
        }

        /// <summary>
        /// Colour value for access control status.
        /// </summary>

        public SolidColorBrush AccessControlBrush
        {
            get { return _accessControlBrush; }
            set
            {
                _accessControlBrush = value;
                OnPropertyChanged("AccessControlBrush");
            }
        }

        public string AccessControlStatus
        {
            get { return _accessControlStatus; }
            set
            {
                _accessControlStatus = value;
                OnPropertyChanged("AccessControlStatus");
            }
        }

        public SolidColorBrush PaceCamStatusBrush
        {
            get { return _paceCamStatusBrush; }
            set { _paceCamStatusBrush = value; OnPropertyChanged("PaceCamStatusBrush"); }
        }

        public string PaceCamStatus
        {
            get { return _paceCamStatus; }
            set { _paceCamStatus = value; OnPropertyChanged("PaceCamStatus"); }
        }

        void SetPaceCamStatus(VideoOCRWrapper.CamStatus status)
        {
            // Any status other than the three named values shows "[-]".
            string statusString = "[-]";
            switch(status)
            {
                case VideoOCRWrapper.CamStatus.VALID: 
                    statusString = "Valid";
                    break;
                case VideoOCRWrapper.CamStatus.INVALID:
                    statusString= "Invalid";
                    break;
                case VideoOCRWrapper.CamStatus.NOT_CHECKED:
                    statusString = "Not Checked";
                    break;
            }
            PaceCamStatus = statusString;
        }

        /// <summary>
        /// For flip image option.
        /// </summary>
        public bool rhFlipEnabled
        {
            get { return _rhFlipEnabled; }
            set { _rhFlipEnabled = value; OnPropertyChanged("rhFlipEnabled"); }
        }
        
        #region Barcode parser data

        public void UpdateBarcodeParserData(List<BarCodeParserData> data)
        {
            ShowPassport = false;
            // ShowAAMVA is set after ShowPassport is cleared, so the driving licence panel is
            // selected unless the ID card panel is shown. Clearing ShowSmartCard afterwards does
            // not move the selection.
            ShowAAMVA = true;
            ShowBankCard = false;
            ShowSwipeCard = false;
            ShowSmartCard = false;

            // All parser fields are applied on the UI thread, and Dispatcher.Invoke blocks the
            // caller until that is done. With no WPF Application, only the panel flags above
            // change and no field is read.
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(() =>
                {
                    foreach (BarCodeParserData info in data)
                    {

                        // Each field has its own try block, so a value that fails to parse is
                        // skipped and the remaining fields are still applied.
                        try
                        {
                            switch (info.ParserField)
                            {

                                case "Document Type":
                                    // Any document type containing "ID" swaps the ID graphic for
                                    // the second driving licence graphic. Other types leave the
                                    // graphic unchanged.
                                    if (info.ParserValue.Contains("ID"))
                                    {
                                        DocumentImageID = GlobImages.AAMVAGraphic2;
                                    }
                                    break;
                                case "Document Id":
                                    AAMVANumber = info.ParserValue;
                                    break;
                                case "Name":
                                    AAMVAFirstName = info.ParserValue;
                                    break;
                                case "Family Name":
                                    AAMVASurname = info.ParserValue;
                                    break;
                                case "Date Of Birth":
                                    // The age and the shown date come from the same parse. A
                                    // value it rejects leaves both unchanged. Failures here are
                                    // logged at debug level.
                                    if(!string.IsNullOrEmpty(info.ParserValue))
                                        try
                                        {
                                            // Read month first, else year first, as AamvaData
                                            // reads it.
                                            DateTime dateOfBirth = DateTime.ParseExact(info.ParserValue, new[] { "MMddyyyy", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
                                            //check age
                                            string age = DateTimeSpan.CalculateAge(dateOfBirth);
                                            // Properties.Resources.Header_Age follows the UI
                                            // culture. MrzDOB and UpdateIDLDetails instead look
                                            // the header up by CurrentCulture, the formatting
                                            // culture. The two can differ when a machine's display
                                            // and format languages differ.
                                            this.AgeForTextBox = Properties.Resources.Header_Age + age;
                                            short ageNo = short.Parse(age);
                                            // The age rule matches the MRZ paths: reaching
                                            // MinimumAge exactly passes.
                                            if (ageNo < _configData.MinimumAge)
                                            {
                                                this.AgeLogo = GlobImages.CrossBitmapImage;
                                            }
                                            else
                                            {
                                                this.AgeLogo = GlobImages.TickBitmapImage;
                                            }
                                            this.AgeOpacity = 1.0;

                                            AAMVADOB = dateOfBirth.ToShortDateString();
                                        }
                                        catch (Exception ex) 
                                        {
                                            logger.Debug("Age calculation from BarcodeParser data failed, " + ex.Message);
                                        }
                                    break;
                                case "Gender":
                                    AAMVAGender = info.ParserValue;
                                    break;
                                case "Expiry Date":
                                    if (!string.IsNullOrEmpty(info.ParserValue))
                                    {
                                        // Parser dates are expected as yyyyMMdd and are read with
                                        // the invariant culture, so the machine's locale cannot
                                        // change how they parse. For example, "20300115" becomes
                                        // 15 January 2030. ToShortDateString then formats the date
                                        // in the current culture.
                                        DateTime expiryDate = DateTime.ParseExact(info.ParserValue, "yyyyMMdd", CultureInfo.InvariantCulture);
                                        DateTime today = DateTime.Now;
                                        // The expiry shows red when DateTimeSpan.MonthDiff between
                                        // the expiry and today is zero or less, and black
                                        // otherwise. ClearDisplay resets it to black.
                                        if (DateTimeSpan.MonthDiff(expiryDate, today) <= 0)
                                        {
                                            ExpiryColour = _red;
                                        }
                                        else
                                        {
                                            ExpiryColour = _black;
                                        }
                                        AAMVAExpiry = expiryDate.ToShortDateString();
                                    }
                                    break;
                                case "Issue Date":
                                    if (!string.IsNullOrEmpty(info.ParserValue))
                                    {
                                        DateTime issueDate = DateTime.ParseExact(info.ParserValue, "yyyyMMdd", CultureInfo.InvariantCulture);
                                        AAMVAIssue = issueDate.ToShortDateString();
                                    }
                                    break;
                                case "Vehicle Class":
                                    AAMVAClass = info.ParserValue;
                                    break;
                                case "Endorsement Code":
                                    AAMVAEndorsements = info.ParserValue;
                                    break;
                                case "Restriction Code":
                                    AAMVARestrictions = info.ParserValue;
                                    break;
                                case "Jurisdiction":
                                    AAMVAJurisdiction = info.ParserValue;
                                    break;
                                case "Eye Colour":
                                    AAMVAEyes = info.ParserValue;
                                    break;
                                case "Height":
                                    AAMVAHeight = info.ParserValue;
                                    break;
                                case "Address":
                                    if (info.ParserValue.Length > 0)
                                    {
                                        // first part of address till ,
                                        int commaIndex = info.ParserValue.IndexOf(',');
                                        if (commaIndex < 0)
                                        {
                                            // An address with no comma is all first line.
                                            AAMVAAddress1 = info.ParserValue;
                                            AAMVAAddress2 = "";
                                            break;
                                        }
                                        // The comma stays at the end of the first line and the
                                        // character after it is skipped. For example, "12 Main St,
                                        // Springfield" gives "12 Main St," and "Springfield".
                                        commaIndex++;
                                        AAMVAAddress1 = info.ParserValue.Substring(0, commaIndex);
                                        AAMVAAddress2 = info.ParserValue.Substring(commaIndex + 1);
                                    }
                                    break;
                                case "Address PostalCode":
                                    AAMVAPostalCode = info.ParserValue;
                                    break;
                                case "Address City":
                                    AAMVAAddressCity = info.ParserValue;
                                    break;
                                case "Address Country":
                                    AAMVAAddressCountry = info.ParserValue;
                                    break;
                                case "Address State":
                                    AAMVAAddressState = info.ParserValue;
                                    break;
                                case "Address Street":
                                    AAMVAAddressStreet = info.ParserValue;
                                    break;
                                case "Middle Name":
                                    AAMVAMiddleName = info.ParserValue;
                                    break;
                                case "Name Suffix":
                                    AAMVANameSuffix = info.ParserValue;
                                    break;
                                case "Hair Colour":
                                    AAMVAHairColour = info.ParserValue;
                                    break;
                                case "Weight KGS":
                                    // Kilograms take precedence over pounds. This case always
                                    // overwrites the weight, while the pounds case below only
                                    // fills an empty weight. So when the weight starts empty, the
                                    // kilogram value wins in either order. An empty value leaves
                                    // the weight empty with no unit.
                                    AAMVAWeight = info.ParserValue;
                                    if (AAMVAWeight.Length > 0)
                                    {
                                        AAMVAWeight = AAMVAWeight + " kgs";
                                    }
                                    break;
                                case "Weight PDS":
                                    if (string.IsNullOrEmpty(AAMVAWeight))
                                    {
                                        AAMVAWeight = info.ParserValue;
                                        if (AAMVAWeight.Length > 0)
                                        {
                                            AAMVAWeight = AAMVAWeight + " lbs";
                                        }
                                    }
                                    break;
                                case "Short Gender":
                                    AAMVAShortGender = info.ParserValue;
                                    break;
                                case "Country Of Issuance":
                                    AAMVACountryOfIssuance = info.ParserValue;
                                    break;
                                case "Document Discriminator":
                                    AAMVADocumentDiscriminator = info.ParserValue;
                                    break;
                            }
                        }
                        catch (Exception) { }
                    }
                });
        }
        #endregion


        public bool BadMrzDecode
        {
            get { return _badMrzDecode; }
            set
            {
                _badMrzDecode = value;
                OnPropertyChanged("BadMrzDecode");
            }
        }
        /// <summary>
        /// open MRZ edit window to modify MRZ for invalid data.
        /// </summary>
        public void EditMrz()
        {
            EditMrzWindowViewModel editVM = new EditMrzWindowViewModel(_videoOCRWrapper);
            EditMrzWindowView window = new EditMrzWindowView();
            // The edit window is owned by the main window and opened modally, so this call returns
            // only after the window closes. It needs a running WPF Application with a main window.
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            window.DataContext = editVM;
            editVM.LineOneData = MRZ1;
            editVM.LineTwoData = MRZ2;
            editVM.LineThreeData = MRZ3;
            window.ShowDialog();
        }
    }
}
