/*
 * Main window view model for a document reader: it builds the shared configuration and reader
 * wrapper, creates the tab view models around them, and routes stripe-reader, MRZ and smart-card
 * updates to itself, the image view and the data store. The reader reports through custom window
 * messages. OnLoaded hooks them and WndProc turns each one into a background colour, status text
 * and clearing of the shown document. One static one-shot timer, touched only on the UI thread,
 * delays clearing after a document leaves or after drip-fed data. _ProcessBothSides and
 * _isSecondScan track two-sided scans. Dispose undoes the wiring and shuts the reader down.
 */
using RaltaLor.DataAccess;
using RaltaLor.ViewModel;
using VelraVan.Model;
using VelraVan.View;
using NLog;
using System;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Diagnostics;
using VelraVan.Properties;
using System.Reflection;
using System.Timers;
using System.Threading;
using System.Windows.Controls;
using System.Text;
using System.IO;
using Microsoft.Win32;

namespace VelraVan.ViewModel
{
    /// <summary>
    /// Creates every child view model and disposes them in Dispose. The finalizer only forwards to
    /// Dispose(false).
    /// </summary>
    public sealed class MainWindowViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// One logger for the class. The StatusText setter writes every status assignment to it at
        /// Info level.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region Fields

        /// <summary>
        /// The single reader wrapper built in the constructor and passed to most child view models,
        /// so they all act on the same reader.
        /// </summary>
        private VideoOCRWrapper     _videoOCRWrapper;
        /// <summary>
        /// The message id that WndProc handles. Any other message is left unhandled and answered
        /// with IntPtr.Zero.
        /// </summary>
        private const int WM_USER = 0x0465;
        private IntPtr _windowHandle;

        // Define the Video OCR message values.
        private const int VO_DOCUMENT_PRESENT = 0;
        /// <summary>
        /// These values arrive in wParam of that message. WndProc switches on them, and a wParam
        /// outside 0 to 8 still marks the message handled but changes no state.
        /// </summary>
        private const int VO_DOCUMENT_REMOVED = 1;
        private const int VO_MRZDECODE_COMPLETE = 2;
        private const int VO_MRZDECODE_FAILED = 3;
        private const int VO_PROCESSING_COMPLETE = 4;
        private const int VO_CAMERA_CONNECT = 5;
        private const int VO_CAMERA_DISCONNECT = 6;
        private const int VO_CAMERA_FATAL = 7;
        private const int VO_INIT_COMPLETE = 8;


        /// <summary>
        /// The constructor adds the image, details, history and configuration view models to
        /// ViewModels in that order, ahead of any optional tab.
        /// </summary>
        private ImageViewModel      _imageViewModel;
        private DetailedImagesViewModel _detailsViewModel;
        private HistoryViewModel _historyViewModel;
        private ConfigurationViewModel _configurationViewModel;
        private MsrViewModel        _msrViewModel;
        private SmartCardViewModel  _smartCardViewModel;
        /// <summary>
        /// The optional tabs are null while hidden. Their toggle methods create them and add them
        /// to ViewModels, or remove, dispose and null them.
        /// </summary>
        private RfidLogFileViewModel _rfidLogFileViewModel;
        private VideoLogFileViewModel _videoLogFileViewModel;
        private ePassportViewModel  _ePassportViewModel;
        /// <summary>
        /// _loaded becomes true only once the window hook is in place, which makes
        /// InitializeViewModelCommand unavailable.
        /// </summary>
        private bool                _loaded;
        /// <summary>
        /// Starts false and is set true when processing completes for a present document.
        /// </summary>
        private bool                _initialised;
        /// <summary>
        /// Set on VO_DOCUMENT_PRESENT and cleared on VO_DOCUMENT_REMOVED. It gates the
        /// processing-complete handling and decides whether Cancel schedules a clear.
        /// </summary>
        private bool                _documentPresent;
        /// <summary>
        /// _hardwareString caches the reader type plus the ready suffix. While
        /// _hardwareStringAvailable is false, the next successful start or camera connect rebuilds
        /// it, and both the disconnect and fatal messages set it false.
        /// </summary>
        private bool                _hardwareStringAvailable;
        private string              _hardwareString;
        /// <summary>
        /// The flip dialog window. Its DataContext is this view model, so its bindings use the
        /// commands and properties declared here.
        /// </summary>
        private InputDialogView     _inputDialogView;
        /// <summary>
        /// The single configuration instance, read from the XML file and shared with the wrapper
        /// and several child view models.
        /// </summary>
        private ConfigurationData   _configData;
        /// <summary>
        /// Static, so one pending clear is shared by all instances. Null means no clear is pending,
        /// and the callback compares its state with this field to know whether it is still current.
        /// </summary>
        private static System.Threading.Timer _timer;
        /// <summary>
        /// Created only when the configuration has Engineering set; otherwise both stay null.
        /// </summary>
        private EngWindowView       _engWindow;
        private EngWindowViewModel  _engViewModel;
        /// <summary>
        /// Restarted each time a document arrives, alongside the wrapper's own timer.
        /// </summary>
        private readonly Stopwatch  _stopWatch;
        private DocumentDataStore   _documentDataStore;
        /// <summary>
        /// _ProcessBothSides is true while the flip dialog asks for the other side. _isSecondScan
        /// is true once a first side has been removed with the other side still to come. At each
        /// removal _keepBarcode copies _isSecondScan.
        /// </summary>
        private bool                _isSecondScan;
        private bool                _keepBarcode;
        private bool                _ProcessBothSides;

        #endregion

        #region Properties

        private object _selectedTab;
        public object SelectedTab
        {
            get { return _selectedTab; }
            // Leaving the configuration tab with unsaved changes asks first. Answering No keeps
            // the old tab, yet PropertyChanged is still raised, so a bound tab control reads back
            // the unchanged value.
            set
            {
                // If the dialog has changes, then give the user a chance to save them
                if (_selectedTab is ConfigurationViewModel && _configurationViewModel.HasChanged)
                {
                    System.Windows.Forms.DialogResult res = System.Windows.Forms.MessageBox.Show(Resources.StatusText_WindowsConfigChanges, System.Windows.Application.Current.MainWindow.Title, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Error);
                    if (res == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Change the main window tabs
                        _selectedTab = value;
                    }
                }
                else
                {
                    _selectedTab = value;
                }
                OnPropertyChanged("SelectedTab");
            }
        }

        public ObservableCollection<ViewModelBase> _viewModels;
        /// <summary>
        /// Created on first access. The constructor fills it with the fixed tabs, and the toggle
        /// commands add or remove the optional ones later.
        /// </summary>
        public ObservableCollection<ViewModelBase> ViewModels
        {
            get
            {
                if (_viewModels == null)
                    _viewModels = new ObservableCollection<ViewModelBase>();
                return _viewModels;
            }
        }

        private string _summaryText;
        public string SummaryText
        {
            get { return _summaryText; }
            set
            {
                _summaryText = value;
                OnPropertyChanged("SummaryText");
            }
        }
        private string _versionText;
        public string VersionText
        {
            get { return _versionText; }
            set
            {
                _versionText = value;
                OnPropertyChanged("VersionText");
            }
        }

        private string _totalTimeText;
        public string TotalTimeText
        {
            get { return _totalTimeText; }
            set
            {
                _totalTimeText = value;
                OnPropertyChanged("TotalTimeText");
            }
        }

        private string _statusText;
        public string StatusText
        {
            get { return _statusText; }
            // Every assignment is logged and notified, even when the text has not changed.
            set
            {
                _statusText = value;
                // Log output to file for debug purposes
                logger.Info(_statusText);
                OnPropertyChanged("StatusText");
            }
        }


        /// <summary>
        /// _msrDeviceConnected is set by MsrDeviceConnectedHandler. _msrDeviceStatusText keeps the
        /// ready text shown at that time, so VO_CAMERA_DISCONNECT can restore it.
        /// </summary>
        private bool _msrDeviceConnected;
        private string _msrDeviceStatusText;
        private bool _videoOcrConnected;
        /// <summary>
        /// Set true only when VO_CAMERA_CONNECT starts the reader. It is set false by OnLoaded, by
        /// every status change from the wrapper, and by the connect failure, disconnect, fatal and
        /// init messages.
        /// </summary>
        public bool VideoOcrConnected
        {
            get { return _videoOcrConnected; }
            set
            {
                _videoOcrConnected = value;
                OnPropertyChanged("VideoOcrConnected");
            }
        }

        private Brush _bgBrush;
        /// <summary>
        /// The code shows states by colour: light steel blue for ready, yellow-green while a
        /// document is present, light pink for errors or a reader that is not running, and light
        /// blue only at construction.
        /// </summary>
        public Brush BackgroundBrush
        {
            get
            {
                return _bgBrush;
            }
            set
            {
                _bgBrush = value;
                OnPropertyChanged("BackgroundBrush");
            }
        }

        #endregion

        #region Constructor and Destructor, Dispose

        /// <summary>
        /// Builds the configuration and wrapper first, because the command-line flags and every
        /// child view model below depend on them. It then wires events and sets the initial UI
        /// state.
        /// </summary>
        public MainWindowViewModel()
        {
            logger.Info("**************Application  Started*******************");

            // Intialise the data from the XML. This is a single instance of the data and is shared across the application.
            _configData = new ConfigurationData("ConfigurationFile.xml");

            // Create the wrapper class to the ZENRENEX DLL
            _videoOCRWrapper = new VideoOCRWrapper(_configData);

            // Runs after the wrapper exists but before InitialiseReader, so the validation flags
            // are already in the shared configuration when the reader initialises.
            ParseCommandLine();

            // Forces the hardware string to be built on the first successful start in OnLoaded or
            // on a camera connect.
            _hardwareStringAvailable = false;

            // A failed initialisation is only logged. Construction carries on, so the window still
            // opens and a later camera connect can initialise the reader again.
            if (!_videoOCRWrapper.InitialiseReader())
            {
                logger.Error("Call to initialise Document Reader failed");
            }
            else
            {
                StatusText = Resources.StatusText_InitDocReader;
            }
            
            _initialised = false;

            // Create an ImageViewModel object.
            _imageViewModel = new ImageViewModel(_videoOCRWrapper);

            // Create the detailed image view model
            _detailsViewModel = new DetailedImagesViewModel(_videoOCRWrapper);

            // Save transaction data
            _documentDataStore = new DocumentDataStore(_videoOCRWrapper, _configData);

            // Create the transaction view model
            _historyViewModel = new HistoryViewModel(_documentDataStore);

            // Create the configuration view model
            _configurationViewModel = new ConfigurationViewModel(_videoOCRWrapper);

            // Add an MSR Device connected event handler
            _msrViewModel = new MsrViewModel(_videoOCRWrapper, MsrDeviceConnectedHandler);

            _smartCardViewModel = new SmartCardViewModel();

            // Create a dialog view
            _inputDialogView = new VelraVan.View.InputDialogView();
            _inputDialogView.DataContext = this;

            // Add the view models from all the different views so they can be separately displayed in the main window tabs.
            ViewModels.Add(_imageViewModel);
            ViewModels.Add(_detailsViewModel);
            ViewModels.Add(_historyViewModel);
            ViewModels.Add(_configurationViewModel);

            // Engineering mode adds the engineering window, any log tab whose registry entry can
            // be read, and the ePassport tab.
            if (_configData.Engineering)
            {
                // Create the engineering window
                _engWindow = new EngWindowView();
                _engWindow.IsVisibleChanged += _engWindow_IsVisibleChanged;
                _engViewModel = new EngWindowViewModel(_videoOCRWrapper);
                _engWindow.DataContext = _engViewModel;

                // Both log fields are still null here, so each toggle adds its tab if its registry
                // entry parses and adds nothing otherwise.
                ToggleVideoLogFilesView();
                ToggleRfidLogFilesView();

                _ePassportViewModel = new ePassportViewModel(_configData, _videoOCRWrapper);

                // This subscription is removed when the tab is toggled off, and in Dispose while
                // _ePassportViewModel is non-null.
                _msrViewModel.MrzDetailsUpdated += _ePassportViewModel.UpdateMrzDetails;
                ViewModels.Add(_ePassportViewModel);
            }
            // Handle events from the Document Reader

            _videoOCRWrapper.Changed += StatusChanged;
            // The wrapper's handlers use the dispatcher for their UI changes, because these events
            // may be raised off the UI thread.
            _videoOCRWrapper.ShowFlipDialog += ShowFlipDialog;

            // Each details event reaches this view model, the image view and the data store in
            // subscription order. Dispose removes the same handlers.
            _msrViewModel.MsrDetailsUpdated += UpdateMsrDetails;
            _msrViewModel.MsrDetailsUpdated += _imageViewModel.UpdateMsrDetails;
            _msrViewModel.MsrDetailsUpdated += _documentDataStore.UpdateMsrDetails;

            _msrViewModel.MrzDetailsUpdated += UpdateMrzDetails;
            _msrViewModel.MrzDetailsUpdated += _imageViewModel.UpdateMrzDetails;
            _msrViewModel.MrzDetailsUpdated += _documentDataStore.UpdateMrzDetails;

            _smartCardViewModel.SmartCardDetailsUpdated += UpdateSmartCardDetails;
            _smartCardViewModel.SmartCardDetailsUpdated += _imageViewModel.UpdateSmartCardDetails;
            _smartCardViewModel.SmartCardDetailsUpdated += _documentDataStore.UpdateSmartCardDetails;
            
            // Initial state before OnLoaded runs: reader not connected and a light blue
            // background.
            VideoOcrConnected = false;
            BackgroundBrush = new SolidColorBrush(System.Windows.Media.Colors.LightBlue);

            _stopWatch = new Stopwatch();

            _ProcessBothSides = false;
            _isSecondScan = false;
            _keepBarcode = false;

            // Assigned through the field, so no change notice is raised. The binding reads the
            // value when the window first binds.
            _versionText = Resources.Version_Tag + " 5.1.0.0";

            // Starts on the image tab without going through the setter, so the unsaved-changes
            // prompt cannot run here.
            _selectedTab = _imageViewModel;
        }

        ~MainWindowViewModel()
        {
            // Call the virtual method
            Dispose(false);
        }

        /// <summary>
        /// Disposes only a set reference. This covers the optional tabs, which are null while
        /// hidden.
        /// </summary>
        void SafeDispose(IDisposable disposable)
        {
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// The body runs only when _disposed is false and disposing is true. It detaches the
        /// handlers that the constructor and the ePassport toggle attached, then disposes the
        /// wrapper followed by the child view models.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // From the finalizer the managed view models and handlers are left alone.
            if (!_disposed && disposing)
            {
                try
                {
                    _msrViewModel.MsrDetailsUpdated -= UpdateMsrDetails;
                    _msrViewModel.MsrDetailsUpdated -= _imageViewModel.UpdateMsrDetails;
                    _msrViewModel.MsrDetailsUpdated -= _documentDataStore.UpdateMsrDetails;
                    _msrViewModel.MrzDetailsUpdated -= UpdateMrzDetails;
                    _msrViewModel.MrzDetailsUpdated -= _imageViewModel.UpdateMrzDetails;
                    _msrViewModel.MrzDetailsUpdated -= _documentDataStore.UpdateMrzDetails;

                    _smartCardViewModel.SmartCardDetailsUpdated -= UpdateSmartCardDetails;
                    _smartCardViewModel.SmartCardDetailsUpdated -= _imageViewModel.UpdateSmartCardDetails;
                    _smartCardViewModel.SmartCardDetailsUpdated -= _documentDataStore.UpdateSmartCardDetails;

                    // The ePassport handler is attached only while that tab exists, so it is
                    // detached only when the field is set.
                    if (_ePassportViewModel != null)
                    {
                        _msrViewModel.MrzDetailsUpdated -= _ePassportViewModel.UpdateMrzDetails;
                    }

                    _videoOCRWrapper.Changed -= StatusChanged;
                    _videoOCRWrapper.ShowFlipDialog -= ShowFlipDialog;

                    // Shut down the SDK...
                    _videoOCRWrapper.Dispose();

                    // The engineering view model exists only in engineering mode.
                    if (_configData.Engineering)
                    {
                        _engViewModel.Dispose();
                    }
                    _configurationViewModel.Dispose();
                    _historyViewModel.Dispose();
                    _detailsViewModel.Dispose();
                    _imageViewModel.Dispose();
                    _msrViewModel.Dispose();
                    SafeDispose(_ePassportViewModel);
                    SafeDispose(_ePassportViewModel);
                    SafeDispose(_smartCardViewModel);
                    SafeDispose(_rfidLogFileViewModel);
                    SafeDispose(_videoLogFileViewModel);

                }
                catch (Exception)
                {
                }

                if (disposing)
                {
                    base.Dispose(true);
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Reads a log-file value under a fixed key in HKLM and splits it into a folder and a
        /// file-name prefix. It returns false, with both outputs empty, when the key or value is
        /// missing, the value has no backslash, or any step throws.
        /// </summary>
        private bool ReadRegistryLogSettings(string itemName, out string folder, out string prefix)
        {
            folder = "";
            prefix = "";
            bool success = false;
            // On a 64-bit system the 32-bit registry view is read through the Wow6432Node path.
            string registryKey = Environment.Is64BitOperatingSystem ?
               "SOFTWARE\\Wow6432Node\\Access Ltd\\VideoOCR"
               :
               "SOFTWARE\\Access Ltd\\VideoOCR";

            try
            {
                using (RegistryKey index = Registry.LocalMachine.OpenSubKey(registryKey))
                if (index != null)
                {
                    var value = index.GetValue(itemName);

                    if (value != null)
                    {
                        // "FileName" is the log file path + filename
                        // The "filename" is actually the prefix for ou'r file naming
                        // e.g. log -> log_12310100_00001.txt
                        // need to trim this for optimum viewing
                        string[] splitString = value.ToString().Split(new char[] { '\\' });
                        // Only the first segment becomes a folder under the executable's folder,
                        // and the last becomes the prefix. For example, Logs\log gives <exe
                        // dir>\Logs and log, while a\b\log gives <exe dir>\a and log, so middle
                        // segments are dropped.
                        if (splitString.Length > 1)
                        {
                            folder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), splitString[0]);
                            prefix = splitString[splitString.Length - 1];
                            success = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return success;
        }

        /// <summary>
        /// Location of the video log, taken from the FileName value.
        /// </summary>
        private bool GetVideoLogFilePath(out string folder, out string prefix)
        {
            return ReadRegistryLogSettings("FileName", out folder, out prefix);
        }

        /// <summary>
        /// Location of the RFID log, taken from the RfidFileName value.
        /// </summary>
        private bool GetRfidLogFilePath(out string folder, out string prefix)
        {
            return ReadRegistryLogSettings("RfidFileName", out folder, out prefix);
        }

        /// <summary>
        /// Disposing and nulling the field means a callback already queued finds _timer unequal to
        /// its state and returns without clearing.
        /// </summary>
        private void CancelTimer()
        {
            // The smart-card and stripe readers call this from their drivers' threads: the timer is
            // only ever touched on the UI thread.
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                // Invoke waits for the UI thread, so the timer is gone by the time the caller
                // continues.
                Application.Current.Dispatcher.Invoke(CancelTimer);
                return;
            }
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Replaces any pending clear with one that fires after the given seconds. Every caller
        /// passes zero or more, and the value must be at most 2,147,483 so the milliseconds fit in
        /// an int.
        /// </summary>
        private void RestartTimer(int dueTimeInSeconds)
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.Invoke(() => RestartTimer(dueTimeInSeconds));
                return;
            }
            // Cancelling first means only the newest request can fire.
            CancelTimer();

            // This is a one-shot timer, because a period of Timeout.Infinite fires it once. The
            // due time is in milliseconds, so 5 seconds becomes 5000. A due time of 0 fires at
            // once on a thread pool thread. The timer is its own state, so the callback can tell
            // whether it is still the pending one; it is held in _timer before it is started.
            _timer = new System.Threading.Timer(ProcessTimerEvent);
            _timer.Change(dueTimeInSeconds * 1000, Timeout.Infinite);
        }

        /// <summary>
        /// Called with each smart-card reading. A real card pushes the clear out indefinitely,
        /// while a NONE reading schedules it.
        /// </summary>
        private void UpdateSmartCardDetails(RaltaLor.Model.DeviceCardType cardType, string atr)
        {
            // No card (NONE) is taken to mean no card data is on its way, so the clear is scheduled
            // unless a two-sided scan is in progress.
            if (cardType == RaltaLor.Model.DeviceCardType.NONE)
            {
                // We could be being drip-fed data, e.g. from a mag stripe reader
                if (!_ProcessBothSides)
                {
                    // For example, a TimeDelay of 2 gives a 5 s timer and a TimeDelay of 10 gives
                    // 10 s.
                    RestartTimer(Math.Max(_configData.TimeDelay, 5));    // Use a 5 second minimum
                }
            }
            else
            {
                // New data will be coming - cancel the timer
                CancelTimer();
            }
        }

        /// <summary>
        /// Each stripe update restarts the clear, so a burst of updates clears only after the last
        /// one plus the delay. Unlike the smart-card path, this ignores _ProcessBothSides.
        /// </summary>
        private void UpdateMsrDetails(RaltaLor.Model.MsrRawData msrRawData, RaltaLor.Model.MsrData msrData)
        {
            // We could be being drip-fed data, e.g. from a mag stripe reader
            RestartTimer(Math.Max(_configData.TimeDelay, 5));    // Use a 5 second minimum
        }

        /// <summary>
        /// The same restart applies to each MRZ update, which also carries a TimeSpan that is not
        /// used here.
        /// </summary>
        private void UpdateMrzDetails(RaltaLor.Model.MsrRawData mrzRawData, RaltaLor.Model.MrzData mrzData, TimeSpan span)
        {
            // We could be being drip-fed data, e.g. from a mag stripe reader
            RestartTimer(Math.Max(_configData.TimeDelay, 5));    // Use a 5 second minimum
        }

        /// <summary>
        /// Receives the stripe reader's device name. A null or empty name means no device.
        /// </summary>
        private void MsrDeviceConnectedHandler(string Device)
        {
            _msrDeviceConnected = (string.IsNullOrEmpty(Device) == false);
            _configurationViewModel.MsrDevicePresent = _msrDeviceConnected;

            // Only change the MSR status if the DR is not connected
            if (!VideoOcrConnected)
            {
                if (_msrDeviceConnected)
                {
                    this.StatusText = Device + Resources.StatusText_IsReady;
                    // Kept so that VO_CAMERA_DISCONNECT can bring this ready text back.
                    _msrDeviceStatusText = this.StatusText;
                    BackgroundBrush = new SolidColorBrush(Colors.LightSteelBlue);
                }
                else
                {
                    this.StatusText = Resources.StatusText_ReaderNotStarted;
                }
            }
        }

        /// <summary>
        /// args[0] is the program path, so a length other than 1 means at least one argument. Only
        /// the first argument is checked, and it is compared case-insensitively through ToLower.
        /// </summary>
        private void ParseCommandLine()
        {
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length != 1)
            {
                // For example, "Validation=1" turns both validation callbacks on, "validation=0"
                // or any other first argument turns both off, and no argument leaves the
                // configuration as loaded.
                if (string.Compare(args[1].ToLower(), "validation=1") == 0)
                {
                    _configData.RegisterValidationCallback = true;
                    _configData.RegisterValidationFlipCallback = true;
                }
                else
                {
                    _configData.RegisterValidationCallback = false;
                    _configData.RegisterValidationFlipCallback = false;
                }
            }
        }
        /// <summary>
        /// Any status text from the wrapper is taken to mean the reader is not connected. The brush
        /// becomes steel blue and VideoOcrConnected becomes false on the UI thread, and Invoke
        /// waits for that before the text is set.
        /// </summary>
        private void StatusChanged(string s)
        {
            if (Application.Current != null)
            {
                // Our callback will be from the message handler process (I think it is!), so we need to force this method back to the original GUI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    this.BackgroundBrush = new SolidColorBrush(Colors.LightSteelBlue);
                    this.VideoOcrConnected = false;
                });
            }
            // Set the status bar text to the updated
            this.StatusText = s;
        }

        #endregion

        #region Commands

        /// <summary>
        /// True until the window hook is in place, so a failed OnLoaded can be run again.
        /// </summary>
        private bool LoadedCanExecute
        {
            get
            {
                if (_loaded)
                {
                    return false;
                }
                return true;
            }
        }
        private RelayCommand _loadedCommand;
        /// <summary>
        /// Created on first access. It runs OnLoaded only while LoadedCanExecute allows it.
        /// </summary>
        public ICommand InitializeViewModelCommand
        {
            get
            {
                if (_loadedCommand == null)
                {
                    _loadedCommand = new RelayCommand(param => this.OnLoaded(), param => this.LoadedCanExecute);
                }
                return _loadedCommand;
            }
        }

        /// <summary>
        /// Gives the wrapper the main window handle for its messages, starts the reader, then hooks
        /// WndProc into the window so the reader's messages are handled.
        /// </summary>
        private void OnLoaded()
        {
            // Start the OCR reader. First we need to get the window rectangle to display into.
            WindowInteropHelper wih = new WindowInteropHelper(Application.Current.MainWindow);
            _windowHandle = wih.Handle;

            BackgroundBrush = new SolidColorBrush(Colors.LightSteelBlue);
            VideoOcrConnected = false;

            // Without a handle the reader is neither given a window nor started, but the hook is
            // still attempted below.
            if (_windowHandle != IntPtr.Zero)
            {
                // A failed SethWnd is reported in pink, yet the reader is still started.
                if (!_videoOCRWrapper.SethWnd(_windowHandle))
                {
                    BackgroundBrush = new SolidColorBrush(Colors.LightPink);
                    StatusText = Resources.StatusText_WindowsHandleError;
                    logger.Error("Could not set Windows Handle for windows messages...");
                }

                //Turn on and display our driver images
                if (_videoOCRWrapper.StartReader())
                {
                    // The cached string is reused unless a disconnect or fatal message has cleared
                    // it.
                    if (!_hardwareStringAvailable || String.IsNullOrEmpty(_hardwareString))
                    {
                        _hardwareString = _videoOCRWrapper.GetHardwareType() + Resources.StatusText_IsReady;
                        _hardwareStringAvailable = true;
                    }

                    StatusText = _hardwareString;
                }
                else
                {
                    // When a stripe reader is attached it keeps its own status, so the pink
                    // not-started state appears only without one.
                    if (!_msrDeviceConnected)
                    {
                        BackgroundBrush = new SolidColorBrush(Colors.LightPink);
                        StatusText = Resources.StatusText_ReaderNotStarted;
                    }
                }
            }

            // If getting the source or adding the hook throws, _loaded stays false and the command
            // stays available.
            try
            {
                HwndSource source = HwndSource.FromHwnd(_windowHandle);
                source.AddHook(WndProc);
                _loaded = true;
            }
            catch
            {
                logger.Error("Unable to get the handle for the window to hook the messages");
            }

        }

        /// <summary>
        /// Windows Message Handler
        /// </summary>
        private IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only the one message id is handled. For it the wParam value is returned; every other
            // message returns zero with handled left untouched.
            if (msg == WM_USER)
            {
                handled = true;
                // Convert wParam into a a Video OCR Message number.
                switch (wParam.ToInt32())
                {
                    // A new document: the screen turns yellow-green and the flip dialog is closed.
                    // Both timers restart. Whether the previous data is cleared depends on whether
                    // this is part of a two-sided scan.
                    case VO_DOCUMENT_PRESENT:
                        {
                            logger.Trace("VO_DOCUMENT_PRESENT");
                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_DOCUMENT_PRESENT";
                            }

                            BackgroundBrush = new SolidColorBrush(Colors.YellowGreen);

                            // Ensure flip dialog is closed
                            if (_ProcessBothSides)
                            {
                                ShowFlipDialog(false);
                            }
                            
                            _documentPresent = true;
                            StatusText = Resources.StatusText_Scanning;
                            SummaryText = Resources.StatusText_DocumentDetected;
                            TotalTimeText = "";
                            _videoOCRWrapper.DocumentPresent = true;
                            _imageViewModel.DocumentPresent = true;

                            // On the second side of a two-sided scan the data store is not told
                            // about a new document again.
                            if (!_isSecondScan)
                            {
                                _documentDataStore.DocumentPresent();
                            }
                            // In a single-sided scan, a pending timer means the last document's
                            // data is still on show, waiting for its delayed clear. It is cleared
                            // now, with false passed to ClearAllData, and history is told a
                            // document arrived.
                            if (!_ProcessBothSides)
                            {
                                if (_timer != null)
                                {
                                    _timer.Dispose();
                                    _timer = null;
                                    _imageViewModel.ClearAllData(false);
                                    _detailsViewModel.ClearMyBitmapImages();
                                    _imageViewModel.rhFlipEnabled = false;
                                    _isSecondScan = false;
                                }
                                _historyViewModel.DocumentPresent();
                            }
                            else
                            {
                                // In a two-sided scan only the pending timer is dropped, so the
                                // first side's data stays for the second.
                                if (_timer != null)
                                {
                                    _timer.Dispose();
                                    _timer = null;
                                }
                            }
                            _videoOCRWrapper.StartTimer();
                            _stopWatch.Restart();
                            logger.Trace("VO_DOCUMENT_PRESENT: Done");

                        }
                        break;
                    // The document left: the hardware status returns, then the view is cleared at
                    // once, cleared later, or kept for a second side.
                    case VO_DOCUMENT_REMOVED:
                        {
                            logger.Trace("VO_DOCUMENT_REMOVED");
                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_DOCUMENT_REMOVED";
                            }

                            BackgroundBrush = new SolidColorBrush(Colors.LightSteelBlue);
                            _documentPresent = false;
                            StatusText = _hardwareString;
                            SummaryText = Resources.StatusText_NoDocument;
                            TotalTimeText = "";

                            {
                                // A TimeDelay of zero or less clears the view immediately. A
                                // positive one starts a timer; for example, 3 clears three seconds
                                // later. In either branch, a first side of a two-sided scan
                                // instead enables flip and marks the next document as its second
                                // side.
                                if (_configData.TimeDelay <= 0)
                                {
                                    if (!_ProcessBothSides || _isSecondScan)
                                    {
                                        _imageViewModel.ClearAllData(true);
                                        _detailsViewModel.ClearMyBitmapImages();
                                        _imageViewModel.rhFlipEnabled = false;
                                        _isSecondScan = false;
                                        _videoOCRWrapper.DocumentPresent = false;
                                        _imageViewModel.DocumentPresent = false;
                                    }
                                    else
                                    {
                                        _imageViewModel.rhFlipEnabled = true;
                                        _isSecondScan = true;
                                    }
                                }
                                else
                                {
                                    // The document is marked absent right away, even though the
                                    // view clears only when the timer fires.
                                    if (!_ProcessBothSides || _isSecondScan)
                                    {
                                        RestartTimer(_configData.TimeDelay);
                                        _videoOCRWrapper.DocumentPresent = false;
                                        _imageViewModel.DocumentPresent = false;
                                    }
                                    else
                                    {
                                        _imageViewModel.rhFlipEnabled = true;
                                        _isSecondScan = true;
                                    }
                                }

                                // Records whether this removal leaves a second side still to come.
                                if (_isSecondScan)
                                {
                                    _keepBarcode = true;
                                }
                                else
                                {
                                    _keepBarcode = false;
                                }
                            }
                            
                            // The store is told processing was cancelled unless a two-sided scan
                            // is in progress.
                            if (!_ProcessBothSides)
                            {
                                _documentDataStore.ProcessingCancelled();
                            }
                            logger.Trace("VO_DOCUMENT_REMOVED: Done");

                        }
                        break;
                    case VO_MRZDECODE_COMPLETE:
                        {
                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_MRZDECODE_COMPLETE";
                            }
                        }
                        break;
                    // Shows the MRZ failure without touching the document flags or the timer.
                    case VO_MRZDECODE_FAILED:
                        {
                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_MRZDECODE_FAILED";
                            }

                            BackgroundBrush = new SolidColorBrush(Colors.LightPink);
                            StatusText = Resources.StatusText_MRZDecodeFailed;
                        }
                        break;
                    case VO_PROCESSING_COMPLETE:
                        {
                            logger.Trace("VO_PROCESSING_COMPLETE");

                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_PROCESSING_COMPLETE";
                            }

                            // A completion that arrives after the document has been removed
                            // changes nothing.
                            if (_documentPresent)
                            {
                                BackgroundBrush = new SolidColorBrush(Colors.LightSteelBlue);
                                StatusText = _videoOCRWrapper.GetHardwareType() + " " + Resources.StatusText_ProcessingComplete;
                                SummaryText = Resources.StatusText_DocumentDetected;
                                _initialised = true;

                                // If required, save the data to disk for off-line processing.
                                _imageViewModel.CheckAndSave();

                                _videoOCRWrapper.CheckForFlip();

                                // Check if user confirmation is required, if so ask now
                                if (_inputDialogView == null || !_inputDialogView.IsVisible)
                                {
                                    // Reached only while the input dialog is hidden. While it is
                                    // visible, the store's completion and the reset of
                                    // _isSecondScan are skipped.
                                    _documentDataStore.ProcessingComplete();
                                    _isSecondScan = false;
                                }
                                _detailsViewModel.PopulateMyBitmapImages();
                            }
                            logger.Trace("VO_PROCESSING_COMPLETE: Done");
                        }
                        break;
                    case VO_CAMERA_CONNECT:
                        {
                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_CAMERA_CONNECT";
                            }

                            // The hardware string is built once per connection. Re-initialisation
                            // with infrared forced off runs only when that string contains the
                            // model name checked below.
                            if (!_hardwareStringAvailable || String.IsNullOrEmpty(_hardwareString))
                            {
                                _hardwareString = _videoOCRWrapper.GetHardwareType() + Resources.StatusText_IsReady;
                                _hardwareStringAvailable = true;

                                // ZENRENEX100s can not convert to B&W in the capture process
                                if (_hardwareString.Contains("ZENRENEX100"))
                                {
                                    // Infrared is switched off only for this Initialise call and
                                    // then restored, so the configured setting is unchanged
                                    // afterwards.
                                    bool IRImageSetting = _configData.InfraRedImage;
                                    _configData.InfraRedImage = false;
                                    _videoOCRWrapper.Initialise();
                                    _configData.InfraRedImage = IRImageSetting;
                                }
                            }

                            BackgroundBrush = new SolidColorBrush(Colors.LightSteelBlue);

                            // Redetect and connect to all hardware
                            _videoOCRWrapper.InitialiseReader();

                            // Set the maximum camera size and start processing the capture video.
                            _videoOCRWrapper.SetCaptureResolution(RaltaLor.Model.CaptureResolution.eCapture_Scan);

                            // The reader counts as connected only when the configuration allows
                            // starting it and StartReader succeeds. With StartReader off,
                            // StartReader is never called and the pink state is shown.
                            if (_configData.StartReader && _videoOCRWrapper.StartReader())
                            {
                                VideoOcrConnected = true;
                                StatusText = _hardwareString;
                            }
                            else
                            {
                                VideoOcrConnected = false;
                                BackgroundBrush = new SolidColorBrush(Colors.LightPink);
                                StatusText = Resources.StatusText_ReaderNotStarted;
                            }

                            // Runs the configuration tab's reinitialise command after every
                            // connect, whatever the start result.
                            _configurationViewModel.ReinitialiseCommandExecute();
                        }
                        break;
                    case VO_CAMERA_DISCONNECT:
                        {
                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_CAMERA_DISCONNECT";
                            }

                            VideoOcrConnected = false;
                            // With a stripe reader still attached, its saved ready text and steel
                            // blue are restored instead of the error state.
                            if (_msrDeviceConnected)
                            {
                                BackgroundBrush = new SolidColorBrush(Colors.LightSteelBlue);
                                StatusText = _msrDeviceStatusText;
                            }
                            else
                            {
                                BackgroundBrush = new SolidColorBrush(Colors.LightPink);
                                StatusText = Resources.StatusText_NoReaderConnected;
                            }

                            // Clear the string so we will display the right value when the application is restarted
                            _hardwareStringAvailable = false;

                            // update GUI
                            SummaryText = "";
                            TotalTimeText = "";

                        }
                        break;
                    // Unlike a disconnect, this shows the pink failure state even when a stripe
                    // reader is attached, and it leaves the summary text as it was.
                    case VO_CAMERA_FATAL:
                        {
                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_CAMERA_FATAL";
                            }

                            // Camera should be reconnected, so no need to reinitialise video class
                            VideoOcrConnected = false;
                            BackgroundBrush = new SolidColorBrush(Colors.LightPink);
                            StatusText = Resources.StatusText_ReaderFailed;

                            // Clear the string so we will display the right value when the application is restarted
                            _hardwareStringAvailable = false;

                        }
                        break;
                    // Initialisation is reported in pink with the reader marked not connected. A
                    // later VO_CAMERA_CONNECT moves it to the ready state.
                    case VO_INIT_COMPLETE:
                        {
                            if (_configData.Engineering)
                            {
                                _engViewModel.WindowMessageValue = "VO_INIT_COMPLETE";
                            }

                            VideoOcrConnected = false;
                            BackgroundBrush = new SolidColorBrush(Colors.LightPink);
                            StatusText = Resources.StatusText_Initialised;
                        }
                        break;
                }
                // The handled message answers with the same Video OCR message number it carried in
                // wParam.
                return new IntPtr(wParam.ToInt32());
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// The clear at the end of a delay. Invoke blocks the pool thread until the UI thread has
        /// run it.
        /// </summary>
        private void ProcessTimerEvent(object state)
        {
            // The work is done on the UI thread, where the document messages use the same timer
            // and view models.
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.Invoke(() => ProcessTimerEvent(state));
                return;
            }
            // The timer that fired is disposed and nulled so the next RestartTimer or document
            // event starts from no pending timer. A timer cancelled or replaced before its turn
            // does nothing.
            if (_timer != state)
            {
                return;
            }
            _timer.Dispose();
            _timer = null;

            // A single-sided scan clears the image and detail views. During a two-sided scan the
            // data is kept and flip is enabled for the other side.
            if (!_ProcessBothSides)
            {
                _imageViewModel.ClearAllData(true);  // Remove all of the images.
                _detailsViewModel.ClearMyBitmapImages();  // Remove all of the images.
                _imageViewModel.rhFlipEnabled = false;
                _isSecondScan = false;
            }
            else
            {
                //Document was removed but there is another side to process
                _imageViewModel.rhFlipEnabled = true;
                _isSecondScan = true;
            }
        }

        /// <summary>
        /// Show the About Box for the application...
        /// </summary>
        private RelayCommand _aboutBoxCommand;
        /// <summary>
        /// Always executable. Each use rebuilds the about window.
        /// </summary>
        public ICommand AboutBox
        {
            get
            {
                if (_aboutBoxCommand == null)
                {
                    _aboutBoxCommand = new RelayCommand(param => this.AboutBoxCommandExecute(), param => true);
                }
                return _aboutBoxCommand;
            }
        }

        Window _wnd;
        /// <summary>
        /// Only one about window is kept: any earlier one is closed before a new one is built.
        /// </summary>
        private void AboutBoxCommandExecute()
        {
            if (_wnd != null)
            {
                _wnd.Close();
            }

            _wnd = new Window();
            CreateDialog(_wnd);
        }

        /// <summary>
        /// Builds the about window in code: a star-sized row holding the splash image above an
        /// auto-height row holding read-only version text.
        /// </summary>
        private void CreateDialog(Window wnd)
        {
            wnd.Height = 400;
            wnd.Width = 412;
            wnd.Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#DCE8F3"));

            Grid      m_pGrid = new Grid();
            m_pGrid.Margin = new Thickness(6);
            wnd.Content = m_pGrid;

            System.Windows.Controls.Image m_pAbout = new System.Windows.Controls.Image();
            m_pAbout.Margin = new Thickness(0);
            m_pAbout.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/SydeVan_Splash_Screen_Application.png"));
            m_pGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            Grid.SetRow(m_pAbout, 0);

            TextBox m_pText = new TextBox();
            m_pText.IsReadOnly = true;
            // The text is the wrapper's version info followed, on a new line, by the entry
            // assembly's version.
            Version version = Assembly.GetEntryAssembly().GetName().Version;
            StringBuilder      versiontext = new StringBuilder(_videoOCRWrapper.GetVersioninfo());
            versiontext.Append("\nZENRENEX version:\t\t");
            versiontext.Append(version.ToString());
            m_pText.Text = versiontext.ToString();

            m_pGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            Grid.SetRow(m_pText, 1);

            m_pGrid.Children.Add(m_pAbout);
            m_pGrid.Children.Add(m_pText);

            wnd.Title = "About SydeVan Document Reader Software";
            // The window opens at the screen's top-left corner, and the resize mode is set after
            // Show.
            wnd.Top = 0;
            wnd.Left = 0;
            wnd.Icon = new BitmapImage(new Uri("pack://application:,,,/Resources/SydeVan.ico"));
            wnd.Show();
            wnd.ResizeMode = System.Windows.ResizeMode.CanResize;
        }

        public bool Engineering
        {
            get
            {
                return _configData.Engineering;
            }
        }

        /// <summary>
        /// True only in engineering mode with the window shown. _engWindow_IsVisibleChanged raises
        /// its change notice.
        /// </summary>
        public bool EngineeringViewVisible
        {
            get
            {
                return _configData.Engineering && _engWindow != null && _engWindow.IsVisible;
            }
        }

        /// <summary>
        /// The registry is read on every get, so visibility follows the current log setting.
        /// Outside engineering mode the &amp;&amp; stops before the registry is read.
        /// </summary>
        public bool VideoLogFileViewVisible
        {
            get
            {
                string folder;
                string prefix;
                return _configData.Engineering && GetVideoLogFilePath(out folder, out prefix);
            }
        }

        /// <summary>
        /// Same rule as the video log, using the RFID log value.
        /// </summary>
        public bool RfidLogFileViewVisible
        {
            get
            {
                string folder;
                string prefix;
                return _configData.Engineering && GetRfidLogFilePath(out folder, out prefix);
            }
        }

        private void _engWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnPropertyChanged("EngineeringViewVisible");
        }

        private RelayCommand _exitCommand;
        public ICommand ExitCommand
        {
            get
            {
                if (_exitCommand == null)
                {
                    _exitCommand = new RelayCommand(param => this.ExitCommandExecute(), param => true);
                }
                return _exitCommand;
            }
        }

        /// <summary>
        /// Disposes first, so the reader is shut down before any window closes. It then closes
        /// every window whose title is not exactly the fixed title and calls Shutdown.
        /// </summary>
        private void ExitCommandExecute()
        {
            // Help the app close down normally without the main thread blocking and stopping the app from closing..
            this.Dispose();

            foreach (Window window in Application.Current.Windows)
            {
                if (!window.Title.Equals("SydeVan Document Reader Software"))
                {
                    window.Close();
                }
            }
            System.Windows.Application.Current.Shutdown();
        }

        private RelayCommand _videoLogFilesCommand;
        public ICommand VideoLogFilesCommand
        {
            get
            {
                if (_videoLogFilesCommand == null)
                {
                    _videoLogFilesCommand = new RelayCommand(param => this.ToggleVideoLogFilesView(), param => this.VideoLogFilesCommandCanExecute);
                }
                return _videoLogFilesCommand;
            }
        }

        /// <summary>
        /// When the registry entry cannot be read, toggling on does nothing and the field stays
        /// null, so the next toggle tries again.
        /// </summary>
        private void ToggleVideoLogFilesView()
        {
            if (_videoLogFileViewModel == null)
            {
                // Find the log file path - read from the registry?
                string folder;
                string prefix;
                if (GetVideoLogFilePath(out folder, out prefix))
                {
                    _videoLogFileViewModel = new VideoLogFileViewModel(folder, prefix);
                    this.ViewModels.Add(_videoLogFileViewModel);
                }
            }
            else
            {
                // The tab is taken out of ViewModels before its view model is disposed and the
                // field nulled.
                this.ViewModels.Remove(_videoLogFileViewModel);
                _videoLogFileViewModel.Dispose();
                _videoLogFileViewModel = null;
            }
        }

        /// <summary>
        /// Offered only in engineering mode.
        /// </summary>
        private bool VideoLogFilesCommandCanExecute
        {
            get
            {
                return _configData.Engineering;  // Only available if registered in
            }
        }

        private RelayCommand _rfidLogFilesCommand;
        public ICommand RfidLogFilesCommand
        {
            get
            {
                if (_rfidLogFilesCommand == null)
                {
                    _rfidLogFilesCommand = new RelayCommand(param => this.ToggleRfidLogFilesView(), param => this.RfidLogFilesCommandCanExecute);
                }
                return _rfidLogFilesCommand;
            }
        }

        /// <summary>
        /// Same toggle as the video log, using the RFID registry value and view model.
        /// </summary>
        private void ToggleRfidLogFilesView()
        {
            if (_rfidLogFileViewModel == null)
            {
                // Find the log file path - read from the registry?
                string folder;
                string prefix;
                if (GetRfidLogFilePath(out folder, out prefix))
                {
                    _rfidLogFileViewModel = new RfidLogFileViewModel(folder, prefix);
                    ViewModels.Add(_rfidLogFileViewModel);
                }
            }
            else
            {
                ViewModels.Remove(_rfidLogFileViewModel);
                _rfidLogFileViewModel.Dispose();
                _rfidLogFileViewModel = null;
            }
        }

        private bool RfidLogFilesCommandCanExecute
        {
            get
            {
                return _configData.Engineering;  // Only available if registered in
            }
        }

        private RelayCommand _ePassportCommand;
        public ICommand ePassportCommand
        {
            get
            {
                if (_ePassportCommand == null)
                {
                    _ePassportCommand = new RelayCommand(param => this.ePassportCommandExecute(), param => this.ePassportCommandCanExecute);
                }
                return _ePassportCommand;
            }
        }

        /// <summary>
        /// The MRZ subscription is added with the tab and removed before the tab is disposed, so a
        /// closed tab no longer receives MRZ updates.
        /// </summary>
        private void ePassportCommandExecute()
        {
            // Toggle the ePassport tab
            if (_ePassportViewModel == null)
            {
                _ePassportViewModel = new ePassportViewModel(_configData, _videoOCRWrapper);
                _msrViewModel.MrzDetailsUpdated += _ePassportViewModel.UpdateMrzDetails;
                ViewModels.Add(_ePassportViewModel);
            }
            else
            {
                ViewModels.Remove(_ePassportViewModel);
                _msrViewModel.MrzDetailsUpdated -= _ePassportViewModel.UpdateMrzDetails;
                _ePassportViewModel.Dispose();
                _ePassportViewModel = null;
            }
        }

        private bool ePassportCommandCanExecute
        {
            get
            {
                return _configData.Engineering;
            }
        }
        private RelayCommand _engineeringCommand;
        public ICommand EngineeringCommand
        {
            get
            {
                if (_engineeringCommand == null)
                {
                    _engineeringCommand = new RelayCommand(param => this.EngineeringCommandExecute(), param => this.EngineeringCommandCanExecute);
                }
                return _engineeringCommand;
            }
        }

        /// <summary>
        /// Shows the engineering window when it is hidden and not active, and hides it when it is
        /// visible. _engWindow is set only in engineering mode.
        /// </summary>
        private void EngineeringCommandExecute()
        {
            if (_engWindow.IsVisible == false)
            {
                if (_engWindow.IsActive == false)
                {
                    _engWindow.Show();
                }
            }
            else
            {
                _engWindow.Hide();
            }
        }

        private bool EngineeringCommandCanExecute
        {
            get
            {
                return true;
            }
        }

        private ICommand closeWindowCommand;
        public ICommand CloseWindowCommand
        {
            get
            {
                if (closeWindowCommand == null)
                {
                    closeWindowCommand = new RelayCommand(param => this.CloseWindow());
                }
                return closeWindowCommand;

            }
        }

        /// <summary>
        /// Same shutdown order as ExitCommandExecute: dispose, close the other windows, then shut
        /// the application down.
        /// </summary>
        private void CloseWindow()
        {
            // Help the app close down normally without the main thread blocking and stopping the app from closing..
            this.Dispose();

            // Close down any other widow stuff.
            foreach (Window window in Application.Current.Windows)
            {
                if (!window.Title.Equals("SydeVan Document Reader Software"))
                {
                    window.Close();
                }
            }
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// true starts a two-sided scan and shows the dialog. false ends it only when the dialog is
        /// visible, so a second close leaves _ProcessBothSides as it is.
        /// </summary>
        void ShowFlipDialog(bool showDialog)
        {
            if (Application.Current != null)
            {
                // Our callback will be from the message handler process (I think it is!), so we need to force this method back to the original GUI thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (showDialog)
                    {
                        logger.Trace("ShowFlipDialog(true)");
                        _ProcessBothSides = true;
                        _inputDialogView.Show();
                    }
                    else if (_inputDialogView.Visibility == Visibility.Visible)
                    {
                        logger.Trace("ShowFlipDialog(false)");
                        _ProcessBothSides = false;
                        _inputDialogView.Hide();
                    }
                });
            }
        }
        //==============================================================================
        private RelayCommand _CancelPressed;
        public ICommand CancelPressed
        {
            get
            {
                if (_CancelPressed == null)
                {
                    _CancelPressed = new RelayCommand(param => this.GetCancelDialogCommandExecute());
                }
                return _CancelPressed;
            }
        }

        /// <summary>
        /// Leaves two-sided mode and hides the dialog, then has the wrapper cancel validation and
        /// the store record a cancelled scan.
        /// </summary>
        private void GetCancelDialogCommandExecute()
        {
            _ProcessBothSides = false;
            _isSecondScan = false;
            _imageViewModel.rhFlipEnabled = false;
            _inputDialogView.Hide();

            _videoOCRWrapper.CancelValidation();
            _documentDataStore.ProcessingCancelled();

            // While the document is still on the reader nothing is scheduled, because the later
            // removal message handles the clear. Otherwise, for example, a TimeDelay of 4 clears
            // after 4 s.
            if (!_documentPresent)
            {
                // A negative delay clears at once, as on removal.
                RestartTimer(Math.Max(_configData.TimeDelay, 0));
            }
        }
        private ImageSource _icon;
        /// <summary>
        /// Converted once from the resource icon. An empty Int32Rect takes the whole icon, and the
        /// result is cached in _icon for later gets.
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                if (_icon == null)
                {
                    System.Drawing.Icon m_icon = VelraVan.Properties.Resources.SydeVan;
                    _icon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(m_icon.Handle, new Int32Rect(), BitmapSizeOptions.FromEmptyOptions());
                }
                return _icon;
            }
        }
        #endregion
    }
}
