/*
 * Connects an engineering window's controls to a reader reached through VideoOCRWrapper, and to
 * the configuration object that wrapper returns. Most check boxes and radio buttons write straight
 * into that configuration and then call a wrapper method. Buttons are RelayCommand objects, each
 * created the first time it is asked for; their results show as text in APICallReturnValue,
 * HardwareReturnValue or tbVersionInfo. Reader status arrives through the wrapper's StatusUpdated
 * event and becomes background brushes for a set of indicator text boxes. The constructor must run
 * before anything else: it stores the wrapper, fetches the configuration, subscribes to status
 * events and sends the saved barcode preferences back through the wrapper, and Dispose removes
 * that subscription.
 */
using System;
using System.Collections.Generic;
using RaltaLor.DataAccess;
using RaltaLor.ViewModel;
using RaltaLor.Model;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;

namespace VelraVan.ViewModel
{
    /*******************************************************************************
     * View Model
     * This class is a minimal mediator between the UI and the data/business layers
     */
    internal sealed class EngWindowViewModel : ViewModelBase, IDisposable
    {
        /* attributes */
        // lowest level object for wrapping the C# interface to the ZENRENEX
        private VideoOCRWrapper _videoOCRWrapper = null;
        // ZENRENEX configurable data
        private IConfigurableData _configData = null;

        #region Variables for ToolbarScanner
        /// <summary>
        /// The image type used by the get-image command. It changes only when IrIsChecked,
        /// ColourIsChecked or UVIsChecked is set to true, so until one of them is checked it holds
        /// the enum's default value.
        /// </summary>
        private BitmapImageData.BitmapType _singleImageSelected;
        /// <summary>
        /// Backs cbHighResolution. It is kept in this view model, not in the configuration, and the
        /// constructor overwrites this false initialiser with true.
        /// </summary>
        private bool _highResolution = false;
        /// <summary>
        /// The text for the last API call. It is written only through APICallReturnValue so that
        /// change notification is raised.
        /// </summary>
        private string _apiCallReturn;
        /// <summary>
        /// Each command is built on the first read of its property and reused after that, so the
        /// view always binds to the same instance.
        /// </summary>
        private RelayCommand _voInitialiseCommand, _voTerminateCommand, _startCommand, _stopCommand, _getStatusCommand;

        /// <summary>
        /// The indicator backgrounds. StatusUpdated sets them through their public properties so
        /// each change reaches the view.
        /// </summary>
        private Brush _tbBgCameraPresent;

        private Brush _tbBgPassportPresent;

        private Brush _tbBgRFIDPresent;

        private Brush _tbBgDocumentPresent;

        private Brush _tbBgMRZDecoded;

        private Brush _tbBgRFIDDecoded;

        private Brush _tbBgActive;

        private Brush _tbBgBusy;

        private Brush _tbBgBadDecode;

        private Brush _tbBgUVEnabled;

        private Brush _tbBgColourEnabled;

        private Brush _tbBgIREnabled;

        private Brush _tbBgRFIDEnabled;

        private Brush _tbBgAutostopEnabled;

        private Brush _tbBgOCRBAligned;

        private Brush _tbBgOCRBValid;
        #endregion

        #region Variables for BarcodesAndMRZscanning
        /// <summary>
        /// Decode-order radio buttons. Setting one to true writes a DecodePreference code from 0 to
        /// 4: barcode only 0, MRZ only 1, barcode then MRZ 2, MRZ then barcode 3, barcode and MRZ
        /// 4.
        /// </summary>
        private bool _BarcodeOnlyIsChecked;
        private bool _MRZOnlyIsChecked;
        private bool _BarCode_MrzIsChecked;
        private bool _MRZ_BarCodeIsChecked;
        private bool _BarcodeAndMRZIsChecked;
        /// <summary>
        /// Illumination radio buttons. They pair with the FirstIllumination strings "visible",
        /// "none" and "ir" in that order.
        /// </summary>
        private bool _BarCodeVisibleIlluminationChecked;
        private bool _BarCodeNoneIlluminationChecked;
        private bool _BarCodeDefaultIlluminationChecked;
        private RelayCommand _bBarcodeDisable;
        #endregion

        #region Window Message Handling
        /// <summary>
        /// Backs WindowMessageValue. Its setter raises notification only when the text really
        /// changes.
        /// </summary>
        private string _WindowMessageValue;
        #endregion

        #region Variables for Hardware Info
        /// <summary>
        /// The string the hardware-type query returned, shown as it is.
        /// </summary>
        private string _HardwareReturnValue;
        private RelayCommand _bvoGetHardwareType;
        #endregion

        #region Variables for callbacks
        /// <summary>
        /// One status line shared by all four callback check boxes, so each toggle overwrites the
        /// message left by the one before.
        /// </summary>
        private string _tbCallbackEnabledText;
        #endregion

        #region Variables for Images

        /// <summary>
        /// Image-type radio buttons. Their setters also choose _singleImageSelected.
        /// </summary>
        private bool _IrIsChecked;
        private bool _ColourIsChecked;
        private bool _UVIsChecked;
        private RelayCommand _bvoGetImage;
        #endregion

        #region Variables for Sounder
        /// <summary>
        /// Sounder radio buttons. Setting one to true writes a SounderDirect code from 1 to 5.
        /// </summary>
        private bool _HighBeepIsChecked;
        private bool _High_LowIsChecked;
        private bool _Low_High_MidBeepIsChecked;
        private bool _Low_Mid_HighBeepIsChecked;
        private bool _Low_HighIsChecked;
        #endregion

        #region Variables for version information area
        /// <summary>
        /// The shared output of the firmware, video version and serial number commands. Each query
        /// replaces the text of the previous one.
        /// </summary>
        private string _tbVersionInfo;
        private RelayCommand _bvoGetFirmwareVersion, _bvoGetVideoVersion, _bvoGetSerialNumber;
        private RelayCommand _bvoGetMRZValidation, _bvoSetMRZValidation;
        #endregion

        #region Variables for RFID groups
        /// <summary>
        /// The RFID data-group buttons. Reset sits with them but reinitialises the reader instead
        /// of changing groups.
        /// </summary>
        private RelayCommand _bDeselectAll, _bSelectAll, _bReset;
        /// <summary>
        /// Backs VideoSwitchingEnabled. It starts false and is flipped by SetVideoSwitching.
        /// </summary>
        private bool _videoSwitchingEnabled;
        #endregion

        /* public methods */
        /***************************************************************************
         * Constructor 
         */
        public EngWindowViewModel(VideoOCRWrapper videoOCRWrapper)
        {
            // sanity check
            if (videoOCRWrapper == null)
            {
                // Throws before any field is set or any subscription is made, so a failed
                // construction leaves nothing attached to a wrapper.
                throw new ArgumentNullException("VideoOCRWrapper");
            }

            // store off the video interface object
            _videoOCRWrapper = videoOCRWrapper;

            // get configurable data
            _configData = _videoOCRWrapper.GetConfiguration();
            // subscribe to status changes
            _videoOCRWrapper.StatusUpdated += new VideoOCRWrapper.StatusUpdateEvent(StatusUpdated);

            // Must run after _configData is assigned, because the radio-button setters it calls
            // write into _configData and call the wrapper's BarCodingOrder and
            // BarCodeIlluminationOrder. Building the view model therefore already sends the saved
            // preferences to the wrapper. For example, DecodePreference 3 with illumination
            // preference 1 checks MRZ_BarCodeIsChecked and BarCodeNoneIlluminationChecked, making
            // one call of each wrapper method.
            PopulateBarCodePreference(_configData.DecodePreference, _configData.GetIlluminationPreference());

            // Set after the preference calls, so the high-resolution box starts checked and image
            // requests ask for high resolution until the user clears it.
            _highResolution = true;
        }

        /// <summary>
        /// Stops handling the wrapper's status changes. The wrapper is passed in by the caller, so
        /// it is not terminated here.
        /// </summary>
        public void Dispose()
        {
            // Removes the same handler method the constructor added. No other field is cleared and
            // the wrapper is left as it is.
            _videoOCRWrapper.StatusUpdated -= StatusUpdated;
        }

        /***************************************************************************
         * Returns the API call value
         */
        public string APICallReturnValue
        {
            get { return _apiCallReturn; }
            set
            {
                // Raises PropertyChanged only on a real change. If two commands in a row both
                // return TRUE, the second leaves the text alone and raises nothing.
                if (value != _apiCallReturn)
                {
                    _apiCallReturn = value;
                    // The notified name must match the property name exactly, or bound controls
                    // will not refresh.
                    OnPropertyChanged("APICallReturnValue");
                }
            }
        }
        /***************************************************************************
         * Write value out to the API call textbox
         */
        public void WriteReturnValue(bool value)
        {
            // Turns the wrapper's bool results into the upper-case strings shown in the return
            // box; every command that returns a bool goes through here.
            if (value == true)
            {
                APICallReturnValue = "TRUE";
            }
            else
            {
                APICallReturnValue = "FALSE";
            }
        }

        /***************************************************************************
         * Getter and Setter functions for the IR image check box
         */
        public bool cbIRImage
        {
            // The IR, colour, UV, RFID and autostop boxes read and write configuration flags
            // directly and make no wrapper call. Their setters raise notification on every
            // assignment, even when the value is unchanged.
            get { return _configData.InfraRedImage; }
            set
            {
                _configData.InfraRedImage = value;
                OnPropertyChanged("cbIRImage");
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the colour image check box
         */
        public bool cbColourImage
        {
            get { return _configData.ColourImage; }
            set
            {
                _configData.ColourImage = value;
                OnPropertyChanged("cbColourImage");
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the UV image check box
         */
        public bool cbUVImage
        {
            get { return _configData.UltravioletImage; }
            set
            {
                _configData.UltravioletImage = value;
                OnPropertyChanged("cbUVImage");
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the RFID image check box
         */
        public bool cbRFIDImage
        {
            // RfidImage is a plain configuration flag. Unlike the RFID data-group boxes further
            // down, it is not tied to any index of RfidDataGroups.
            get { return _configData.RfidImage; }
            set
            {
                _configData.RfidImage = value;
                OnPropertyChanged("cbRFIDImage");
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the autostop check box
         */
        public bool cbAutostop
        {
            // AutoStop is only stored here. The reader's own autostop state shows separately
            // through the AutoStopEnabled status flag.
            get { return _configData.AutoStop; }
            set
            {
                _configData.AutoStop = value;
                OnPropertyChanged("cbAutostop");
            }
        }
        /***************************************************************************
         * Declares the delegate function called when the bvoInitialiseCommand object is clicked
         */
        public ICommand bvoInitialiseCommand
        {
            get
            {
                if (_voInitialiseCommand == null)
                {
                    // The command parameter is ignored, and the can-execute predicate always
                    // returns true, so this view model never disables the button. Most of the
                    // commands below follow the same pattern.
                    _voInitialiseCommand = new RelayCommand(param => this.GetvoInitialiseCommandExecute(), param => GetvoInitialiseCommandCanExecute);
                }
                return _voInitialiseCommand;
            }
        }

        /***************************************************************************
        * Runs the Initialise function to initialise the reader
        */
        private void GetvoInitialiseCommandExecute()
        {
            // The status query after it also goes through WriteReturnValue, so after a click the
            // return box shows the status query's result, not Initialise's.
            WriteReturnValue(_videoOCRWrapper.Initialise());
            // Called directly, not through the command object, so it runs whether or not that
            // command has been created yet.
            GetStatusCommandExecute();
        }
        /***************************************************************************
        * Deciphers whether the initialisation can be executed
        */
        private bool GetvoInitialiseCommandCanExecute
        {
            get
            {
                return true;
            }
        }
        /***************************************************************************
         * Declares the delegate function called when the bvoTerminate object is clicked
         */
        public ICommand bvoTerminate
        {
            get
            {
                if (_voTerminateCommand == null)
                {
                    _voTerminateCommand = new RelayCommand(param => this.GetTerminateCommandExecute(), param => GetTerminateCommandCanExecute);
                }
                return _voTerminateCommand;
            }
        }

        /***************************************************************************
        * Runs the Terminate function to terminate the reader
        */
        private void GetTerminateCommandExecute()
        {
            // As with Initialise, the status query that follows overwrites the box, so it ends up
            // showing UpdateScannerStatus's result.
            WriteReturnValue(_videoOCRWrapper.Terminate());
            GetStatusCommandExecute();
        }
        /***************************************************************************
        * Deciphers whether the termination can be executed
        */
        private bool GetTerminateCommandCanExecute
        {
            get
            {
                return true;
            }
        }
        /***************************************************************************
         * Declares the delegate function called when the bvoStartRead object is clicked
         */
        public ICommand bvoStartRead
        {
            get
            {
                if (_startCommand == null)
                {
                    _startCommand = new RelayCommand(param => this.GetStartCommandExecute(), param => GetStartCommandCanExecute);
                }
                return _startCommand;
            }
        }

        /***************************************************************************
        * Runs the StartReader function to start scanning documents
        */
        private void GetStartCommandExecute()
        {
            // No status refresh follows here, so the box shows StartReader's own result.
            WriteReturnValue(_videoOCRWrapper.StartReader());
        }
        /***************************************************************************
        * Deciphers whether the start can be executed
        */
        private bool GetStartCommandCanExecute
        {
            get
            {
                return true;
            }
        }
        /***************************************************************************
         * Declares the delegate function called when the bvoStopRead object is clicked
         */
        public ICommand bvoStopRead
        {
            get
            {
                if (_stopCommand == null)
                {
                    _stopCommand = new RelayCommand(param => this.GetStopCommandExecute(), param => GetStopCommandCanExecute);
                }
                return _stopCommand;
            }
        }

        /***************************************************************************
        * Runs the StopReader function to stop scanning documents
        */
        private void GetStopCommandExecute()
        {
            // Also shows its own result, with no status query afterwards.
            WriteReturnValue(_videoOCRWrapper.StopReader());
        }
        /***************************************************************************
        * Deciphers whether the stop can be executed
        */
        private bool GetStopCommandCanExecute
        {
            get
            {
                return true;
            }
        }
        /***************************************************************************
         * Declares the delegate function called when the bvoStatus object is clicked
         */
        public ICommand bvoQueryReaderState
        {
            get
            {
                if (_getStatusCommand == null)
                {
                    // This command can be clicked on its own, and Initialise and Terminate also
                    // run its execute method directly.
                    _getStatusCommand = new RelayCommand(param => this.GetStatusCommandExecute(), param => GetStatusCommandCanExecute);
                }
                return _getStatusCommand;
            }
        }

        /***************************************************************************
        * Get reader state
        */
        private void GetStatusCommandExecute()
        {
            // Only the bool result is shown. The indicator colours change only when the wrapper
            // raises StatusUpdated, which is handled below.
            WriteReturnValue(_videoOCRWrapper.UpdateScannerStatus());
        }
        /***************************************************************************
        * Deciphers whether the state query can be executed
        */
        private bool GetStatusCommandCanExecute
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// These background properties notify on every set, because StatusUpdated assigns a brush
        /// on every matching flag even when the colour is the same.
        /// </summary>
        public Brush tbBgCameraPresent
        {
            get
            {
                return _tbBgCameraPresent;
            }
            set
            {
                _tbBgCameraPresent = value;
                OnPropertyChanged("tbBgCameraPresent");
            }
        }

        public Brush tbBgPassportPresent
        {
            get
            {
                return _tbBgPassportPresent;
            }
            set
            {
                _tbBgPassportPresent = value;
                OnPropertyChanged("tbBgPassportPresent");
            }
        }

        public Brush tbBgRFIDPresent
        {
            get
            {
                return _tbBgRFIDPresent;
            }
            set
            {
                _tbBgRFIDPresent = value;
                OnPropertyChanged("tbBgRFIDPresent");
            }
        }

        public Brush tbBgDocumentPresent
        {
            get
            {
                return _tbBgDocumentPresent;
            }
            set
            {
                _tbBgDocumentPresent = value;
                OnPropertyChanged("tbBgDocumentPresent");
            }
        }

        public Brush tbBgMRZDecoded
        {
            get
            {
                return _tbBgMRZDecoded;
            }
            set
            {
                _tbBgMRZDecoded = value;
                OnPropertyChanged("tbBgMRZDecoded");
            }
        }

        public Brush tbBgRFIDDecoded
        {
            get
            {
                return _tbBgRFIDDecoded;
            }
            set
            {
                _tbBgRFIDDecoded = value;
                OnPropertyChanged("tbBgRFIDDecoded");
            }
        }

        public Brush tbBgActive
        {
            get
            {
                return _tbBgActive;
            }
            set
            {
                _tbBgActive = value;
                OnPropertyChanged("tbBgActive");
            }
        }

        public Brush tbBgBusy
        {
            get
            {
                return _tbBgBusy;
            }
            set
            {
                _tbBgBusy = value;
                OnPropertyChanged("tbBgBusy");
            }
        }

        public Brush tbBgBadDecode
        {
            get
            {
                return _tbBgBadDecode;
            }
            set
            {
                _tbBgBadDecode = value;
                OnPropertyChanged("tbBgBadDecode");
            }
        }

        public Brush tbBgUVEnabled
        {
            get
            {
                return _tbBgUVEnabled;
            }
            set
            {
                _tbBgUVEnabled = value;
                OnPropertyChanged("tbBgUVEnabled");
            }
        }

        public Brush tbBgColourEnabled
        {
            get
            {
                return _tbBgColourEnabled;
            }
            set
            {
                _tbBgColourEnabled = value;
                OnPropertyChanged("tbBgColourEnabled");
            }
        }

        public Brush tbBgIREnabled
        {
            get
            {
                return _tbBgIREnabled;
            }
            set
            {
                _tbBgIREnabled = value;
                OnPropertyChanged("tbBgIREnabled");
            }
        }

        public Brush tbBgRFIDEnabled
        {
            get
            {
                return _tbBgRFIDEnabled;
            }
            set
            {
                _tbBgRFIDEnabled = value;
                OnPropertyChanged("tbBgRFIDEnabled");
            }
        }

        public Brush tbBgAutostopEnabled
        {
            get
            {
                return _tbBgAutostopEnabled;
            }
            set
            {
                _tbBgAutostopEnabled = value;
                OnPropertyChanged("tbBgAutostopEnabled");
            }
        }

        public Brush tbBgOCRBAligned
        {
            get
            {
                return _tbBgOCRBAligned;
            }
            set
            {
                _tbBgOCRBAligned = value;
                OnPropertyChanged("tbBgOCRBAligned");
            }
        }

        public Brush tbBgOCRBValid
        {
            get
            {
                return _tbBgOCRBValid;
            }
            set
            {
                _tbBgOCRBValid = value;
                OnPropertyChanged("tbBgOCRBValid");
            }
        }

        /***************************************************************************
        * Event handler for status changed
        */
        private void StatusUpdated(List<StatFlags> flags)
        {
            // The hex string is the colour of the false state, parsed below through
            // ColorConverter.
            string col = "#DCE8F3";
            // Fresh brushes are created on every event and shared by all indicators set during
            // that event. A true flag gets a light pink background, a false flag the parsed
            // default colour.
            SolidColorBrush thisErrorBrush = new SolidColorBrush(Colors.LightPink);
            // ColorConverter.ConvertFromString returns an object, so the cast to Color is needed
            // before it can go into a SolidColorBrush.
            SolidColorBrush thisDefaultBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(col));

            // Loop through the flags, changing the background for the textboxes appropriately
            foreach (StatFlags flag in flags)
            {
                // Names are matched exactly and with case. For example, a flag with Name "Busy"
                // and Flag true turns tbBgBusy pink, while "busy" falls to the default case and
                // changes nothing.
                switch (flag.Name)
                {
                    // Each case sets the single indicator named in it and leaves the others at
                    // whatever the last event gave them.
                    case "CameraPresent":
                        if (flag.Flag == true)
                        {
                            tbBgCameraPresent = thisErrorBrush;
                        }
                        else
                        {
                            tbBgCameraPresent = thisDefaultBrush;
                        }
                        break;
                    case "PassportPresent":
                        if (flag.Flag == true)
                        {
                            tbBgPassportPresent = thisErrorBrush;
                        }
                        else
                        {
                            tbBgPassportPresent = thisDefaultBrush;
                        }
                        break;
                    case "Active":
                        if (flag.Flag == true)
                        {
                            tbBgActive = thisErrorBrush;
                        }
                        else
                        {
                            tbBgActive = thisDefaultBrush;
                        }
                        break;
                    // The AutoStopEnabled flag drives tbBgAutostopEnabled. It is separate from the
                    // cbAutostop configuration box, so the two can show different states.
                    case "AutoStopEnabled":
                        if (flag.Flag == true)
                        {
                            tbBgAutostopEnabled = thisErrorBrush;
                        }
                        else
                        {
                            tbBgAutostopEnabled = thisDefaultBrush;
                        }
                        break;
                    case "BadDecode":
                        if (flag.Flag == true)
                        {
                            tbBgBadDecode = thisErrorBrush;
                        }
                        else
                        {
                            tbBgBadDecode = thisDefaultBrush;
                        }
                        break;
                    case "DocumentPresent":
                        if (flag.Flag == true)
                        {
                            tbBgDocumentPresent = thisErrorBrush;
                        }
                        else
                        {
                            tbBgDocumentPresent = thisDefaultBrush;
                        }
                        break;
                    case "MRZDecoded":
                        if (flag.Flag == true)
                        {
                            tbBgMRZDecoded = thisErrorBrush;
                        }
                        else
                        {
                            tbBgMRZDecoded = thisDefaultBrush;
                        }
                        break;
                    case "ColourEnabled":
                        if (flag.Flag == true)
                        {
                            tbBgColourEnabled = thisErrorBrush;
                        }
                        else
                        {
                            tbBgColourEnabled = thisDefaultBrush;
                        }
                        break;
                    // The flag is named "InfraredEnabled" but sets tbBgIREnabled. A maintainer
                    // adding cases has to match the flag strings, not the property names.
                    case "InfraredEnabled":
                        if (flag.Flag == true)
                        {
                            tbBgIREnabled = thisErrorBrush;
                        }
                        else
                        {
                            tbBgIREnabled = thisDefaultBrush;
                        }
                        break;
                    case "UVEnabled":
                        if (flag.Flag == true)
                        {
                            tbBgUVEnabled = thisErrorBrush;
                        }
                        else
                        {
                            tbBgUVEnabled = thisDefaultBrush;
                        }
                        break;
                    case "RFIDEnabled":
                        if (flag.Flag == true)
                        {
                            tbBgRFIDEnabled = thisErrorBrush;
                        }
                        else
                        {
                            tbBgRFIDEnabled = thisDefaultBrush;
                        }
                        break;
                    case "RFIDPresent":
                        if (flag.Flag == true)
                        {
                            tbBgRFIDPresent = thisErrorBrush;
                        }
                        else
                        {
                            tbBgRFIDPresent = thisDefaultBrush;
                        }
                        break;
                    case "RFIDDecoded":
                        if (flag.Flag == true)
                        {
                            tbBgRFIDDecoded = thisErrorBrush;
                        }
                        else
                        {
                            tbBgRFIDDecoded = thisDefaultBrush;
                        }
                        break;
                    case "Busy":
                        if (flag.Flag == true)
                        {
                            tbBgBusy = thisErrorBrush;
                        }
                        else
                        {
                            tbBgBusy = thisDefaultBrush;
                        }
                        break;
                    // Flag names with no case here are ignored without error.
                    default:
                        break;
                }
            }

        }

        /***************************************************************************
        * Barcode scanning radio buttons
        */
        public bool BarCodeOnlyIsChecked
        {
            get { return _BarcodeOnlyIsChecked; }
            set
            {
                // The field is stored for any value, but only true writes DecodePreference and
                // calls the wrapper. Clearing this button leaves the configuration unchanged, so
                // the setter of whichever button becomes true decides the stored order.
                _BarcodeOnlyIsChecked = value;
                if (value == true)
                {
                    // Code 0 is the one PopulateBarCodePreference reads back as barcode only. The
                    // five setters' codes must stay in step with that switch, or a saved
                    // preference would come back checking the wrong button.
                    _configData.DecodePreference = 0;
                    // Called after the code is stored, since BarCodingOrder takes no argument.
                    _videoOCRWrapper.BarCodingOrder();
                }
                OnPropertyChanged("BarCodeOnlyIsChecked");
            }
        }

        public bool MRZOnlyIsChecked
        {
            get { return _MRZOnlyIsChecked; }
            set
            {
                _MRZOnlyIsChecked = value;
                if (value == true)
                {
                    // Code 1 is MRZ only. PopulateBarCodePreference case 1 sets this property back
                    // on start-up.
                    _configData.DecodePreference = 1;
                    _videoOCRWrapper.BarCodingOrder();
                }
                OnPropertyChanged("MRZOnlyIsChecked");
            }
        }

        public bool BarCode_MrzIsChecked
        {
            get { return _BarCode_MrzIsChecked; }
            set
            {
                _BarCode_MrzIsChecked = value;
                if (value == true)
                {
                    // Code 2 is barcode first, then MRZ, matching case 2 of the start-up switch.
                    _configData.DecodePreference = 2;
                    _videoOCRWrapper.BarCodingOrder();
                }
                OnPropertyChanged("BarCode_MrzIsChecked");
            }
        }

        public bool MRZ_BarCodeIsChecked
        {
            get { return _MRZ_BarCodeIsChecked; }
            set
            {
                _MRZ_BarCodeIsChecked = value;
                if (value == true)
                {
                    // Code 3 is MRZ first, then barcode, matching case 3 of the start-up switch.
                    _configData.DecodePreference = 3;
                    _videoOCRWrapper.BarCodingOrder();
                }
                OnPropertyChanged("MRZ_BarCodeIsChecked");
            }
        }

        public bool BarcodeAndMRZIsChecked
        {
            get { return _BarcodeAndMRZIsChecked; }
            set
            {
                _BarcodeAndMRZIsChecked = value;
                if (value == true)
                {
                    // Code 4 is the highest code the start-up switch accepts. Anything above it
                    // falls back to 0.
                    _configData.DecodePreference = 4;
                    _videoOCRWrapper.BarCodingOrder();
                }
                OnPropertyChanged("BarcodeAndMRZIsChecked");
            }
        }

        public bool BarCodeVisibleIlluminationChecked
        {
            get { return _BarCodeVisibleIlluminationChecked; }
            set
            {
                _BarCodeVisibleIlluminationChecked = value;
                // Like the decode setters, only true writes the configuration and calls the
                // wrapper. Clearing the button changes only the field.
                if (value == true)
                {
                    // Written as a string, unlike DecodePreference. "visible" matches illumination
                    // preference 0 in PopulateBarCodePreference.
                    _configData.FirstIllumination = "visible";
                    _videoOCRWrapper.BarCodeIlluminationOrder();
                }
                OnPropertyChanged("BarCodeVisibleIlluminationChecked");
            }
        }

        public bool BarCodeNoneIlluminationChecked
        {
            get { return _BarCodeNoneIlluminationChecked; }
            set
            {
                _BarCodeNoneIlluminationChecked = value;
                if (value == true)
                {
                    // "none" matches illumination preference 1 at start-up.
                    _configData.FirstIllumination = "none";
                    _videoOCRWrapper.BarCodeIlluminationOrder();
                }
                OnPropertyChanged("BarCodeNoneIlluminationChecked");
            }
        }

        public bool BarCodeDefaultIlluminationChecked
        {
            get { return _BarCodeDefaultIlluminationChecked; }
            set
            {
                _BarCodeDefaultIlluminationChecked = value;
                if (value == true)
                {
                    // The default button writes "ir", the same string the start-up fallback uses
                    // for any unrecognised preference.
                    _configData.FirstIllumination = "ir";
                    _videoOCRWrapper.BarCodeIlluminationOrder();
                }
                OnPropertyChanged("BarCodeDefaultIlluminationChecked");
            }
        }

        /// <summary>
        /// Turns the saved codes back into radio-button state by setting the matching property.
        /// That setter then rewrites the configuration and calls the wrapper, so one decode button
        /// and one illumination button end up checked. It is called only from the constructor.
        /// </summary>
        private void PopulateBarCodePreference(int decodePref, int illuminationPref)
        {
            switch (decodePref)
            {
                case 0:
                    BarCodeOnlyIsChecked = true;
                    break;
                case 1:
                    MRZOnlyIsChecked = true;
                    break;
                case 2:
                    BarCode_MrzIsChecked = true;
                    break;
                case 3:
                    MRZ_BarCodeIsChecked = true;
                    break;
                case 4:
                    BarcodeAndMRZIsChecked = true;
                    break;
                // Out-of-range codes fall back to barcode only. For decodePref 9, the
                // configuration is set to 0 here and again by the setter, which then calls
                // BarCodingOrder once.
                default:
                    _configData.DecodePreference = 0;
                    BarCodeOnlyIsChecked = true;
                    break;
            }
            // The illumination code comes from GetIlluminationPreference as an int, while the
            // setters write FirstIllumination as a string.
            switch (illuminationPref)
            {
                case 0:
                    BarCodeVisibleIlluminationChecked = true;
                    break;
                case 1:
                    BarCodeNoneIlluminationChecked = true;
                    break;
                // Any illumination code other than 0 or 1, including negative ones, falls back to
                // "ir" with the default button checked. The wrapper is called once, through that
                // setter.
                default:
                    _configData.FirstIllumination = "ir";
                    BarCodeDefaultIlluminationChecked = true;
                    break;
            }
        }

        public ICommand bBarcodeDisable
        {
            get
            {
                if (_bBarcodeDisable == null)
                {
                    // Unlike the other commands, this one is given no can-execute predicate.
                    _bBarcodeDisable = new RelayCommand(param => this.GetBarcodeDisableCommandExecute(), null);
                }
                return _bBarcodeDisable;
            }
        }
        /***************************************************************************
        * Turn off barcode decoding
        */
        private void GetBarcodeDisableCommandExecute()
        {
            // ChangeBarCoding returns nothing, so the box is set to the literal "void" to show
            // that the call ran. No command in this view model passes true to it.
            _videoOCRWrapper.ChangeBarCoding(false);
            APICallReturnValue = "void";
        }

        /***************************************************************************
         * Getter and Setter functions for the IR bad decode image check box
         */
        public bool cbIRBadDecode
        {
            // Each bad-decode box stores its flag and then calls the argument-free
            // SetBadDecodeImages, once per toggle. Reordering the two lines would make the call
            // run before the new flag is stored.
            get { return _configData.BDInfraRedImage; }
            set
            {
                _configData.BDInfraRedImage = value;
                _videoOCRWrapper.SetBadDecodeImages();
                OnPropertyChanged("cbIRBadDecode");
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the colour bad decode image check box
         */
        public bool cbColourBadDecode
        {
            get { return _configData.BDColourImage; }
            set
            {
                _configData.BDColourImage = value;
                _videoOCRWrapper.SetBadDecodeImages();
                OnPropertyChanged("cbColourBadDecode");
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the UV bad decode image check box
         */
        public bool cbUVBadDecode
        {
            get { return _configData.BDUltravioletImage; }
            set
            {
                _configData.BDUltravioletImage = value;
                _videoOCRWrapper.SetBadDecodeImages();
                OnPropertyChanged("cbUVBadDecode");
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the grey bad decode image check box
         */
        public bool cbGreyBadDecode
        {
            get { return _configData.BDGreyImage; }
            set
            {
                // The grey flag has no matching normal-image box above. It exists only for
                // bad-decode images.
                _configData.BDGreyImage = value;
                _videoOCRWrapper.SetBadDecodeImages();
                OnPropertyChanged("cbGreyBadDecode");
            }
        }

        /***************************************************************************
        * Getter and Setter functions for the window message text
        */
        public string WindowMessageValue
        {
            get { return _WindowMessageValue; }
            set
            {
                // Like APICallReturnValue, this notifies only when the text really changes.
                if (value != _WindowMessageValue)
                {
                    _WindowMessageValue = value;
                    OnPropertyChanged("WindowMessageValue");
                }
            }
        }

        /***************************************************************************
         * Getter and Setter functions for if windows command messages are permitted
         */
        public bool bGetWindowMessages
        {
            // Reads and writes the configuration's getWindowsCommands flag and makes no wrapper
            // call.
            get { return _configData.getWindowsCommands; }
            set
            {
                _configData.getWindowsCommands = value;
                OnPropertyChanged("bGetWindowMessages");
            }
        }

        /***************************************************************************
        * Getter and Setter functions for the hardware info text
        */
        public string HardwareReturnValue
        {
            get { return _HardwareReturnValue; }
            set
            {
                // Unlike APICallReturnValue, this always notifies, so repeating the same hardware
                // query still raises PropertyChanged.
                _HardwareReturnValue = value;
                OnPropertyChanged("HardwareReturnValue");
            }
        }
        /***************************************************************************
         * Declares the delegate function called when the bvoGetHardware object is clicked
         */
        public ICommand bvoGetHardwareType
        {
            get
            {
                if (_bvoGetHardwareType == null)
                {
                    _bvoGetHardwareType = new RelayCommand(param => this.GetHardwareCommandExecute(), param => GetHardwareCommandCanExecute);
                }
                return _bvoGetHardwareType;
            }
        }

        /***************************************************************************
        * Get hardware type
        */
        private void GetHardwareCommandExecute()
        {
            // The wrapper's string is shown as returned, without the TRUE/FALSE mapping, and the
            // API return box is left untouched.
            HardwareReturnValue = _videoOCRWrapper.GetHardwareType();
        }
        /***************************************************************************
        * Deciphers whether the hardware query can be executed
        */
        private bool GetHardwareCommandCanExecute
        {
            get
            {
                return true;
            }
        }

        /***************************************************************************
         * Getter and Setter function for callback enable text
         */
        public string tbCallbackEnabledText
        {
            get
            {
                return _tbCallbackEnabledText;
            }
            set
            {
                _tbCallbackEnabledText = value;
                OnPropertyChanged("tbCallbackEnabledText");
            }
        }

        /***************************************************************************
        * Getter and Setter functions for the MRZ callback check box
        */
        public bool EnableMrzCallback
        {
            get
            {
                return _configData.RegisterMrzCallback;
            }
            set
            {
                // The configuration is written first and read back for the wrapper call, so the
                // wrapper gets the new value. Notification comes before the status text is
                // updated.
                _configData.RegisterMrzCallback = value;
                _videoOCRWrapper.RegisterMrzCallback(_configData.RegisterMrzCallback);
                OnPropertyChanged("EnableMrzCallback");
                // All four callback setters write the same tbCallbackEnabledText, so it reports
                // only the latest change. For example, enabling the MRZ callback and then
                // disabling the image callback leaves "Image callback disabled" even though the
                // MRZ callback is still on.
                if (value == true)
                {
                    tbCallbackEnabledText = "MRZ callback enabled";
                }
                else
                {
                    tbCallbackEnabledText = "MRZ callback disabled";
                }
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the image callback check box
         */
        public bool EnableImageCallback
        {
            get
            {
                return _configData.RegisterImageCallback;
            }
            set
            {
                _configData.RegisterImageCallback = value;
                // Same pattern as the MRZ callback: store, pass the stored value to the wrapper,
                // notify, then update the shared message.
                _videoOCRWrapper.RegisterImageCallback(_configData.RegisterImageCallback);
                OnPropertyChanged("EnableImageCallback");
                if (value == true)
                {
                    tbCallbackEnabledText = "Image callback enabled";
                }
                else
                {
                    tbCallbackEnabledText = "Image callback disabled";
                }
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the bad decode callback check box
         */
        public bool EnableBadDecodeCallback
        {
            get
            {
                return _configData.RegisterBadDecodeCallback;
            }
            set
            {
                _configData.RegisterBadDecodeCallback = value;
                // The bad-decode callback is registered separately from the bad-decode image flags
                // above. Toggling it does not call SetBadDecodeImages.
                _videoOCRWrapper.RegisterBadDecodeCallback(_configData.RegisterBadDecodeCallback);
                OnPropertyChanged("EnableBadDecodeCallback");
                if (value == true)
                {
                    tbCallbackEnabledText = "Bad decode callback enabled";
                }
                else
                {
                    tbCallbackEnabledText = "Bad decode callback disabled";
                }
            }
        }
        /***************************************************************************
         * Getter and Setter functions for the RFID data callback check box
         */
        public bool EnableRFIDDataCallback
        {
            get
            {
                return _configData.RegisterRfidDataCallback;
            }
            set
            {
                _configData.RegisterRfidDataCallback = value;
                // The last of the four callbacks, and it also overwrites the shared message.
                _videoOCRWrapper.RegisterRfidDataCallback(_configData.RegisterRfidDataCallback);
                OnPropertyChanged("EnableRFIDDataCallback");
                if (value == true)
                {
                    tbCallbackEnabledText = "RFID data callback enabled";
                }
                else
                {
                    tbCallbackEnabledText = "RFID data callback disabled";
                }
            }
        }

        /***************************************************************************
         * Getter and Setter functions for the image type radio buttons
         */
        public bool IrIsChecked
        {
            get { return _IrIsChecked; }
            set
            {
                _IrIsChecked = value;
                // Only true changes the selected type. Setting false leaves _singleImageSelected
                // on whatever was chosen last.
                if (value == true)
                {
                    _singleImageSelected = BitmapImageData.BitmapType.InfraRed;
                }
                OnPropertyChanged("IrIsChecked");
            }
        }

        public bool ColourIsChecked
        {
            get { return _ColourIsChecked; }
            set
            {
                _ColourIsChecked = value;
                if (value == true)
                {
                    // Picks the colour bitmap type for the next image request. Nothing is sent to
                    // the wrapper until the get-image command runs.
                    _singleImageSelected = BitmapImageData.BitmapType.Colour;
                }
                OnPropertyChanged("ColourIsChecked");
            }
        }

        public bool UVIsChecked
        {
            get { return _UVIsChecked; }
            set
            {
                _UVIsChecked = value;
                if (value == true)
                {
                    // Picks the ultraviolet bitmap type. The type is independent of the cbUVImage
                    // configuration flag.
                    _singleImageSelected = BitmapImageData.BitmapType.Ultraviolet;
                }
                OnPropertyChanged("UVIsChecked");
            }
        }

        /***************************************************************************
         * Getter and Setter functions for the high resolution image check box (not stored in configuration data)
         */
        public bool cbHighResolution
        {
            get { return _highResolution; }
            set
            {
                // Read only by ImageCommandExecute. It is not stored in the configuration, so it
                // returns to true each time a view model is built.
                _highResolution = value;
                OnPropertyChanged("cbHighResolution");
            }
        }

        /***************************************************************************
         * Declares the delegate function called when the bvoGetImage object is clicked
         */
        public ICommand bvoGetImage
        {
            get
            {
                if (_bvoGetImage == null)
                {
                    _bvoGetImage = new RelayCommand(param => this.ImageCommandExecute(), param => ImageCommandCanExecute);
                }
                return _bvoGetImage;
            }
        }
        /***************************************************************************
         * Run the Image API call
         */
        private void ImageCommandExecute()
        {
            // The type and resolution come from fields set by the radio buttons and
            // cbHighResolution. Nothing is written to the return box.
            _videoOCRWrapper.GetImageOnCommand(_singleImageSelected, _highResolution);
        }
        /***************************************************************************
        * Deciphers whether the image query can be executed
        */
        private bool ImageCommandCanExecute
        {
            get
            {
                return true;
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the sounder check box
        */
        public bool cbEnableSounder
        {
            get { return _configData.EnableSounder; }
            set
            {
                // The flag is stored before the argument-free EnableSounder call, and that call's
                // result is not shown.
                _configData.EnableSounder = value;
                _videoOCRWrapper.EnableSounder();
                OnPropertyChanged("cbEnableSounder");
            }
        }

        /***************************************************************************
         * Getter and Setter functions for the sounder direct radio buttons
         */
        public bool HighBeepIsChecked
        {
            get { return _HighBeepIsChecked; }
            set
            {
                _HighBeepIsChecked = value;
                // Only true writes a code and calls SetSounderDirect, whose bool result goes to
                // the return box. The codes run from 1 for HighBeep to 5 for Low_High.
                if (value == true)
                {
                    _configData.SounderDirect = 1;
                    WriteReturnValue(_videoOCRWrapper.SetSounderDirect());
                }
                OnPropertyChanged("HighBeepIsChecked");
            }
        }

        public bool High_LowIsChecked
        {
            get { return _High_LowIsChecked; }
            set
            {
                _High_LowIsChecked = value;
                if (value == true)
                {
                    // Code 2. The configuration field must be written before SetSounderDirect,
                    // which takes no argument.
                    _configData.SounderDirect = 2;
                    WriteReturnValue(_videoOCRWrapper.SetSounderDirect());
                }
                OnPropertyChanged("High_LowIsChecked");
            }
        }

        public bool Low_High_MidBeepIsChecked
        {
            get { return _Low_High_MidBeepIsChecked; }
            set
            {
                _Low_High_MidBeepIsChecked = value;
                if (value == true)
                {
                    // Code 3, with the same order of steps and the result shown as TRUE or FALSE.
                    _configData.SounderDirect = 3;
                    WriteReturnValue(_videoOCRWrapper.SetSounderDirect());
                }
                OnPropertyChanged("Low_High_MidBeepIsChecked");
            }
        }

        public bool Low_Mid_HighBeepIsChecked
        {
            get { return _Low_Mid_HighBeepIsChecked; }
            set
            {
                _Low_Mid_HighBeepIsChecked = value;
                if (value == true)
                {
                    // Code 4.
                    _configData.SounderDirect = 4;
                    WriteReturnValue(_videoOCRWrapper.SetSounderDirect());
                }
                OnPropertyChanged("Low_Mid_HighBeepIsChecked");
            }
        }

        public bool Low_HighIsChecked
        {
            get { return _Low_HighIsChecked; }
            set
            {
                _Low_HighIsChecked = value;
                if (value == true)
                {
                    // Code 5 is the highest sounder code these buttons write.
                    _configData.SounderDirect = 5;
                    WriteReturnValue(_videoOCRWrapper.SetSounderDirect());
                }
                OnPropertyChanged("Low_HighIsChecked");
            }
        }

        /***************************************************************************
        * Getter and Setter functions for the version information text box
        */
        public string tbVersionInfo
        {
            get { return _tbVersionInfo; }
            set
            {
                // Always notifies, so asking for the same version twice still refreshes the box.
                _tbVersionInfo = value;
                OnPropertyChanged("tbVersionInfo");
            }
        }
        /***************************************************************************
         * Declares the delegate function called when the bvoGetFirmware object is clicked
         */
        public ICommand bvoGetFirmwareVersion
        {
            get
            {
                if (_bvoGetFirmwareVersion == null)
                {
                    _bvoGetFirmwareVersion = new RelayCommand(param => this.FirmwareVersionCommandExecute(), param => FirmwareVersionCommandCanExecute);
                }
                return _bvoGetFirmwareVersion;
            }
        }
        /***************************************************************************
         * Get firmware version info
         */
        private void FirmwareVersionCommandExecute()
        {
            // The three version queries all write the same tbVersionInfo, so it shows only the one
            // asked for last.
            tbVersionInfo = _videoOCRWrapper.GetFirmwareinfo();
        }
        /***************************************************************************
        * Deciphers whether the firmware query can be executed
        */
        private bool FirmwareVersionCommandCanExecute
        {
            get
            {
                return true;
            }
        }

        /***************************************************************************
         * Declares the delegate function called when the bvoGetVideo object is clicked
         */
        public ICommand bvoGetVideoVersion
        {
            get
            {
                if (_bvoGetVideoVersion == null)
                {
                    _bvoGetVideoVersion = new RelayCommand(param => this.VideoVersionCommandExecute(), param => VideoVersionCommandCanExecute);
                }
                return _bvoGetVideoVersion;
            }
        }
        /***************************************************************************
         * Get Video version info
         */
        private void VideoVersionCommandExecute()
        {
            tbVersionInfo = _videoOCRWrapper.GetVideoVersion();
        }
        /***************************************************************************
        * Deciphers whether the video version query can be executed
        */
        private bool VideoVersionCommandCanExecute
        {
            get
            {
                return true;
            }
        }

        /***************************************************************************
         * Declares the delegate function called when the bvoGetSerial object is clicked
         */
        public ICommand bvoGetSerialNumber
        {
            get
            {
                if (_bvoGetSerialNumber == null)
                {
                    _bvoGetSerialNumber = new RelayCommand(param => this.SerialNumberCommandExecute(), param => SerialNumberCommandCanExecute);
                }
                return _bvoGetSerialNumber;
            }
        }
        /***************************************************************************
         * Get Serial number info
         */
        private void SerialNumberCommandExecute()
        {
            tbVersionInfo = _videoOCRWrapper.GetSerialNumber();
        }
        /***************************************************************************
        * Deciphers whether the serial query can be executed
        */
        private bool SerialNumberCommandCanExecute
        {
            get
            {
                return true;
            }
        }

        public bool cbEnableMRZValidation
        {
            get { return _configData.MrzValidation; }
            set
            {
                // Here the notification comes before the wrapper call, the reverse of the sounder
                // setter. Nothing from SetMRZValidation is shown.
                _configData.MrzValidation = value;
                OnPropertyChanged("cbEnableMRZValidation");
                _videoOCRWrapper.SetMRZValidation();
            }
        }

        /***************************************************************************
         * Declares the delegate function called when the bvoGetMRZValidation object is clicked
         */
        public ICommand bvoGetMRZValidation
        {
            get
            {
                if (_bvoGetMRZValidation == null)
                {
                    _bvoGetMRZValidation = new RelayCommand(param => this.GetMRZCommandExecute(), param => GetMRZCommandCanExecute);
                }
                return _bvoGetMRZValidation;
            }
        }
        /***************************************************************************
         * Get MRZ validation
         */
        private void GetMRZCommandExecute()
        {
            // Shows the wrapper's bool answer as TRUE or FALSE in the shared return box.
            WriteReturnValue(_videoOCRWrapper.GetMRZValidation());
        }
        /***************************************************************************
        * Deciphers whether the MRZ validation query can be executed
        */
        private bool GetMRZCommandCanExecute
        {
            get
            {
                return true;
            }
        }
        /***************************************************************************
         * Declares the delegate function called when the bvoSetMRZValidation object is clicked
         */
        public ICommand bvoSetMRZValidation
        {
            get
            {
                if (_bvoSetMRZValidation == null)
                {
                    _bvoSetMRZValidation = new RelayCommand(param => this.SetMRZCommandExecute(), param => SetMRZCommandCanExecute);
                }
                return _bvoSetMRZValidation;
            }
        }
        /***************************************************************************
         * Set MRZ validation
         */
        private void SetMRZCommandExecute()
        {
            // Calls the same method as the cbEnableMRZValidation setter, using whatever value is
            // now in the configuration. The return box is not updated.
            _videoOCRWrapper.SetMRZValidation();
        }
        /***************************************************************************
        * Deciphers whether the MRZ validation can be set
        */
        private bool SetMRZCommandCanExecute
        {
            get
            {
                return true;
            }
        }

        #region Getters and Setters for RFID group checkboxes
        /***************************************************************************
        * Getter and Setter functions for the cbDG1 RFID read group
        */
        public bool cbDG1
        {
            get
            {
                // DG1 to DG16 map to RfidDataGroups indices 0 to 15, so the collection must hold
                // at least 16 entries for every box to bind. A single box changes only the
                // configuration; setRFIDDataGroups is called only by select all and deselect all.
                return _configData.RfidDataGroups[0].DataGroupReq;
            }
            set
            {
                // The element at index 0 is changed in place through its DataGroupReq member.
                _configData.RfidDataGroups[0].DataGroupReq = value;
                OnPropertyChanged("cbDG1");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG2 RFID read group
        */
        public bool cbDG2
        {
            get
            {
                return _configData.RfidDataGroups[1].DataGroupReq;
            }
            set
            {
                // Index 1 holds DG2. Each box's index is its number minus one, all the way to DG16
                // at index 15.
                _configData.RfidDataGroups[1].DataGroupReq = value;
                OnPropertyChanged("cbDG2");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG3 RFID read group
        */
        public bool cbDG3
        {
            get
            {
                return _configData.RfidDataGroups[2].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[2].DataGroupReq = value;
                OnPropertyChanged("cbDG3");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG4 RFID read group
        */
        public bool cbDG4
        {
            get
            {
                return _configData.RfidDataGroups[3].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[3].DataGroupReq = value;
                OnPropertyChanged("cbDG4");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG5 RFID read group
        */
        public bool cbDG5
        {
            get
            {
                return _configData.RfidDataGroups[4].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[4].DataGroupReq = value;
                OnPropertyChanged("cbDG5");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG6 RFID read group
        */
        public bool cbDG6
        {
            get
            {
                return _configData.RfidDataGroups[5].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[5].DataGroupReq = value;
                OnPropertyChanged("cbDG6");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG7 RFID read group
        */
        public bool cbDG7
        {
            get
            {
                return _configData.RfidDataGroups[6].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[6].DataGroupReq = value;
                OnPropertyChanged("cbDG7");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG8 RFID read group
        */
        public bool cbDG8
        {
            get
            {
                return _configData.RfidDataGroups[7].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[7].DataGroupReq = value;
                OnPropertyChanged("cbDG8");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG9 RFID read group
        */
        public bool cbDG9
        {
            get
            {
                return _configData.RfidDataGroups[8].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[8].DataGroupReq = value;
                OnPropertyChanged("cbDG9");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG10 RFID read group
        */
        public bool cbDG10
        {
            get
            {
                return _configData.RfidDataGroups[9].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[9].DataGroupReq = value;
                OnPropertyChanged("cbDG10");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG11 RFID read group
        */
        public bool cbDG11
        {
            get
            {
                return _configData.RfidDataGroups[10].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[10].DataGroupReq = value;
                OnPropertyChanged("cbDG11");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG12 RFID read group
        */
        public bool cbDG12
        {
            get
            {
                return _configData.RfidDataGroups[11].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[11].DataGroupReq = value;
                OnPropertyChanged("cbDG12");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG13 RFID read group
        */
        public bool cbDG13
        {
            get
            {
                return _configData.RfidDataGroups[12].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[12].DataGroupReq = value;
                OnPropertyChanged("cbDG13");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG14 RFID read group
        */
        public bool cbDG14
        {
            get
            {
                return _configData.RfidDataGroups[13].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[13].DataGroupReq = value;
                OnPropertyChanged("cbDG14");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG15 RFID read group
        */
        public bool cbDG15
        {
            get
            {
                return _configData.RfidDataGroups[14].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[14].DataGroupReq = value;
                OnPropertyChanged("cbDG15");
            }
        }
        /***************************************************************************
        * Getter and Setter functions for the cbDG16 RFID read group
        */
        public bool cbDG16
        {
            get
            {
                return _configData.RfidDataGroups[15].DataGroupReq;
            }
            set
            {
                _configData.RfidDataGroups[15].DataGroupReq = value;
                OnPropertyChanged("cbDG16");
            }
        }

        public ICommand bDeselectAll
        {
            get
            {
                if (_bDeselectAll == null)
                {
                    _bDeselectAll = new RelayCommand(param => this.DeselectAllCommandExecute(), param => DeselectAllCommandCanExecute);
                }
                return _bDeselectAll;
            }
        }
        /***************************************************************************
        * Deselects all RFID read group check boxes
        */
        private void DeselectAllCommandExecute()
        {
            // Each box is set through its property, so sixteen PropertyChanged notifications go
            // out before a single setRFIDDataGroups call with the finished set.
            cbDG1 = false;
            cbDG2 = false;
            cbDG3 = false;
            cbDG4 = false;
            cbDG5 = false;
            cbDG6 = false;
            cbDG7 = false;
            cbDG8 = false;
            cbDG9 = false;
            cbDG10 = false;
            cbDG11 = false;
            cbDG12 = false;
            cbDG13 = false;
            cbDG14 = false;
            cbDG15 = false;
            cbDG16 = false;
            // Called once, after all sixteen flags are written.
            _videoOCRWrapper.setRFIDDataGroups();
        }
        /***************************************************************************
        * Deciphers whether the deselection of RFID group checkboxes query can be executed
        */
        private bool DeselectAllCommandCanExecute
        {
            get
            {
                return true;
            }
        }

        public ICommand bSelectAll
        {
            get
            {
                if (_bSelectAll == null)
                {
                    _bSelectAll = new RelayCommand(param => this.SelectAllCommandExecute(), param => SelectAllCommandCanExecute);
                }
                return _bSelectAll;
            }
        }
        /***************************************************************************
        * Selects all RFID read group check boxes
        */
        private void SelectAllCommandExecute()
        {
            // Mirrors deselect all: sixteen property sets, each notifying the view, then one
            // wrapper call.
            cbDG1 = true;
            cbDG2 = true;
            cbDG3 = true;
            cbDG4 = true;
            cbDG5 = true;
            cbDG6 = true;
            cbDG7 = true;
            cbDG8 = true;
            cbDG9 = true;
            cbDG10 = true;
            cbDG11 = true;
            cbDG12 = true;
            cbDG13 = true;
            cbDG14 = true;
            cbDG15 = true;
            cbDG16 = true;
            // Like deselect all, it sends the groups only after every flag is set.
            _videoOCRWrapper.setRFIDDataGroups();
        }
        /***************************************************************************
        * Deciphers whether the selection of RFID group checkboxes query can be executed
        */
        private bool SelectAllCommandCanExecute
        {
            get
            {
                return true;
            }
        }


        public ICommand bReset
        {
            get
            {
                if (_bReset == null)
                {
                    _bReset = new RelayCommand(param => this.ResetCommandExecute(), param => ResetCommandCanExecute);
                }
                return _bReset;
            }
        }
        /***************************************************************************
        * Resets the reader
        */
        private void ResetCommandExecute()
        {
            // Reset calls InitialiseReader, not Initialise, and unlike the initialise command it
            // does not refresh status afterwards.
            WriteReturnValue(_videoOCRWrapper.InitialiseReader());
        }
        /***************************************************************************
        * Deciphers whether the reset of reader can be executed
        */
        private bool ResetCommandCanExecute
        {
            get
            {
                return true;
            }
        }
        #endregion

        /***************************************************************************
        * Getter and Setter functions for the video switching check box
        */
        public bool VideoSwitchingEnabled
        {
            get
            {
                // Held only in this view model. The wrapper learns the value only through
                // SetVideoSwitching.
                return (_videoSwitchingEnabled);
            }
            set
            {
                // Setting this property directly changes only the field and the view, with no
                // wrapper call.
                _videoSwitchingEnabled = value;
                OnPropertyChanged("VideoSwitchingEnabled");
            }
        }

        /***************************************************************************
        * Sets video switching
        */
        public void SetVideoSwitching()
        {
            // Flips the value through the property so the check box is notified, then passes the
            // new value on. Starting from false, the first call sends true and the second sends
            // false.
            VideoSwitchingEnabled = !VideoSwitchingEnabled;
            _videoOCRWrapper.SetVideoSwitching(_videoSwitchingEnabled);
        }
    }
}
