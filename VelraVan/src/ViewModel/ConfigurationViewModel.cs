/*
 * Backs the configuration tab: its bindable properties read and write almost entirely through one
 * IConfigurableData object fetched from the VideoOCRWrapper in the constructor, so the view edits
 * that configuration in place. After each property change the overridden OnPropertyChanged asks
 * the configuration whether it has changed and republishes HasChanged, which decides whether the
 * Save command can run. A few setters also act on the wrapper at once (barcode-only mode, MRZ
 * validation). The two validation-callback flags are held in fields and copied into the
 * configuration only by the reinitialise command. Both the reinitialise and save commands write
 * the configuration file and clear HasChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Input;
using RaltaLor.DataAccess;
using RaltaLor.Model;
using RaltaLor.ViewModel;

namespace VelraVan.ViewModel
{
    internal class ConfigurationViewModel : ViewModelBase
    {
        private readonly VideoOCRWrapper _videoOCRWrapper;
        /// <summary>
        /// Configuration object returned by the wrapper, kept for the life of this view model; the
        /// pass-through properties read it on every get rather than caching values, and their
        /// changes reach disk only when UpdateConfigurationFile is called by reinitialise or save.
        /// </summary>
        private readonly IConfigurableData _configData;
        private bool _hasChanged;
        /// <summary>
        /// Backs rbDocModeStackPanel: 1.0 while barcoding is enabled and 0.5 otherwise, set both in
        /// the constructor and in the cbIsBarCodingEnabled setter.
        /// </summary>
        private double _rbDocModeStackPanel;
        /// <summary>
        /// Backs tBarcodeStatus; it stays empty until ReinitialiseCommandExecute fills it with one
        /// of two resource strings.
        /// </summary>
        private string _barcodingAvailable;
        private RelayCommand _bInitialiseReader;
        private bool _contactSmartCardDevicePresent;
        private bool _msrDevicePresent;
        private RelayCommand _bOpenFolderDialog;
        private string _selectedImageFilenameFormat;
        /// <summary>
        /// Maps each file-name template shown in the drop-down to the ImageFilenameFormat value
        /// stored in the configuration; the keys are the display text itself.
        /// </summary>
        private Dictionary<string, ImageFilenameFormat> _mapImageFilenameFormats;
        private ObservableCollection<string> _imageFilenameFormats;
        private bool _isVisibleAdditionalDecode;
        private bool _isVisibleAssureTec;
        private RelayCommand _bOpenFolderImageDialog;
        private RelayCommand _bSaveConfiguration;
        /// <summary>
        /// Working copies of the two validation-callback settings; the checkboxes edit these, and
        /// the configuration only receives them in ReinitialiseCommandExecute.
        /// </summary>
        private bool _registerValidationCb;
        private bool _registerFlipValidationCb;
        private RelayCommand _bOpenImagesFolderCommand;

        public ConfigurationViewModel(VideoOCRWrapper videoOCRWrapper)
        {
            _videoOCRWrapper = videoOCRWrapper;
            _configData = _videoOCRWrapper.GetConfiguration();
            _barcodingAvailable = "";
            _isVisibleAdditionalDecode = true;
            // Visibility of the validation options follows the stored callback flag at
            // construction only; nothing in this class recomputes it when cbisValidationEnabled
            // changes.
            _isVisibleAssureTec = _configData.RegisterValidationCallback;

            // The literal "Default" is replaced by a concrete folder under the user's Personal
            // (Documents) folder, e.g. <Personal>\My SydeVan Data\Images, created if absent;
            // Equals is called on the stored value, so it must not be null. The PDF and RFID
            // blocks below repeat this with their own subfolders.
            if (_configData.LocationOfMultipleImages.Equals("Default"))
            {
                StringBuilder LocationMultipleImages = new StringBuilder();
                LocationMultipleImages.Append(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                LocationMultipleImages.Append(@"\My SydeVan Data\Images");
                // CreateDirectory also creates the intermediate My SydeVan Data folder when it
                // does not exist yet.
                if (!Directory.Exists(LocationMultipleImages.ToString()))
                {
                    Directory.CreateDirectory(LocationMultipleImages.ToString());
                }
                _configData.LocationOfMultipleImages = LocationMultipleImages.ToString();
            }
            if (_configData.LocationOfPDFImages.Equals("Default"))
            {
                StringBuilder pdfImages = new StringBuilder();
                pdfImages.Append(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                pdfImages.Append(@"\My SydeVan Data\PDFs");
                if (!Directory.Exists(pdfImages.ToString()))
                {
                    Directory.CreateDirectory(pdfImages.ToString());
                }
                _configData.LocationOfPDFImages = pdfImages.ToString();
            }
            if (_configData.LocationOfRfidDataGroups.Equals("Default"))
            {
                StringBuilder locationOfRfidDataGroups = new StringBuilder();
                locationOfRfidDataGroups.Append(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                locationOfRfidDataGroups.Append(@"\My SydeVan Data\RFID_data");
                if (!Directory.Exists(locationOfRfidDataGroups.ToString()))
                {
                    Directory.CreateDirectory(locationOfRfidDataGroups.ToString());
                }
                _configData.LocationOfRfidDataGroups = locationOfRfidDataGroups.ToString();
            }
            // Same mapping as the cbIsBarCodingEnabled setter; the field is assigned directly
            // here, so no change notification fires during construction.
            if (_configData.EnableBarCoding)
            {
                _rbDocModeStackPanel = 1.0;
            }
            else
            {
                _rbDocModeStackPanel = 0.5;
            }
            _registerValidationCb = _configData.RegisterValidationCallback;

            _registerFlipValidationCb = _configData.RegisterValidationFlipCallback;

            _mapImageFilenameFormats = new Dictionary<string, ImageFilenameFormat>();
            // Assigned while the map is still empty, so the setter's ContainsKey test fails and
            // the configuration is left alone; this only makes the first template the fallback
            // selection if the loop below finds no match.
            SelectedImageFilenameFormat = "{Last Names}_{First Names}_{Date and Time}.ext";
            _mapImageFilenameFormats[SelectedImageFilenameFormat] = ImageFilenameFormat.ImageFormatWithConfiguredDirAndDateTime;
            _mapImageFilenameFormats["{Document Number}^{Last Names}^{First Names}^{Date Of Birth}^{Expiry Date}.ext"] =
                ImageFilenameFormat.ImageFormatWithRecordingDirAndDocNo;
            _mapImageFilenameFormats["{Document Number}^{Last Names}^{First Names}^{Date Of Birth}^{Expiry Date}^{Nationality}.ext"] =
                ImageFilenameFormat.ImageFormatWithRecordingDirAndDocNoAndNat;
            // The drop-down list is built from the map's keys, so offering another template only
            // needs another map entry above.
            _imageFilenameFormats = new ObservableCollection<string>(_mapImageFilenameFormats.Keys);
            // Attempt to select the user's preference.
            foreach (KeyValuePair<string, ImageFilenameFormat> kvPair in _mapImageFilenameFormats)
            {
                // The first key whose enum value equals the stored format is selected; assigning
                // it through the setter writes that same value back. If nothing matches, the first
                // template stays selected and the stored format is unchanged.
                if (kvPair.Value == _configData.ImageFilenameFormat)
                {
                    SelectedImageFilenameFormat = kvPair.Key;
                    break;
                }
            }

            // Forced false so the default folder paths and the selection made above do not enable
            // the Save command when the view opens.
            HasChanged = false;
        }

        public string Name
        {
            get { return VelraVan.Properties.Resources.Main_Tab4; }
        }

        /// <summary>
        /// Every notification raised through this override recomputes HasChanged from the
        /// configuration's own HasChanged() after the base class has raised it. Settings kept only
        /// in fields of this class, such as the validation flags, therefore affect it only if the
        /// configuration reports a change.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            HasChanged = _configData.HasChanged();
        }

        public bool HasChanged
        {
            get { return _hasChanged; }
            // Calls base.OnPropertyChanged directly; going through the override would recompute
            // HasChanged and set it again, recursing without end.
            set
            {
                _hasChanged = value;
                base.OnPropertyChanged("HasChanged");
            }
        }

        /// <summary>
        /// Only stored here; the reader is started or stopped to match it when
        /// ReinitialiseCommandExecute runs.
        /// </summary>
        public bool cbIsReaderEnabled
        {
            get { return _configData.StartReader; }
            set
            {
                _configData.StartReader = value;
                OnPropertyChanged("cbIsReaderEnabled");
            }
        }

        public bool cbIsBarCodingEnabled
        {
            get { return _configData.EnableBarCoding; }
            set
            {
                _configData.EnableBarCoding = value;
                // Keeps rbDocModeStackPanel in step with the flag, e.g. false sets 0.5; that
                // assignment raises its own notification before this property's.
                if (_configData.EnableBarCoding)
                {
                    rbDocModeStackPanel = 1.0;
                }
                else
                {
                    rbDocModeStackPanel = 0.5;
                }
                OnPropertyChanged("cbIsBarCodingEnabled");      
            }
        }

        public double rbDocModeStackPanel
        {
            get { return _rbDocModeStackPanel; }
            set
            {
                _rbDocModeStackPanel = value;
                OnPropertyChanged("rbDocModeStackPanel");
            }
        }

        public bool cbIsSounderEnabled
        {
            get { return _configData.EnableSounder; }
            set
            {
                _configData.EnableSounder = value;
                OnPropertyChanged("cbIsSounderEnabled");
            }
        }

        public bool cbIsBarcodeOnly
        {
            get { return _configData.EnableBarcodeOnly; }
            set
            {
                _configData.EnableBarcodeOnly = value;
                OnPropertyChanged("cbIsBarcodeOnly");
                // Unlike most settings, this one is pushed to the wrapper straight away as well as
                // stored, so it takes effect before any save.
                _videoOCRWrapper.EnableBarcodeOnly(value); 
            }
        }


        public string tBarcodeStatus
        {
            get { return _barcodingAvailable; }
            set
            {
                _barcodingAvailable = value;
                OnPropertyChanged("tBarcodeStatus");
            }
        }

        public ICommand bInitialiseReader
        {
            get
            {
                // Created on first get and reused afterwards, so the view always binds to one
                // instance; it can always execute.
                if (_bInitialiseReader == null)
                {
                    _bInitialiseReader = new RelayCommand(
                        param => ReinitialiseCommandExecute(),
                        param => ReinitialiseCommandCanExecute
                        );
                }
                return _bInitialiseReader;
            }
        }

        public bool AddUserComment_MSR
        {
            get
            {
                return _configData.AddUserComment_MSR;
            }
            set
            {
                _configData.AddUserComment_MSR = value;
                OnPropertyChanged("AddUserComment_MSR");
            }
        }

        public bool AddUserComment_SmartCard
        {
            get
            {
                return _configData.AddUserComment_SmartCard;
            }
            set
            {
                _configData.AddUserComment_SmartCard = value;
                OnPropertyChanged("AddUserComment_SmartCard");
            }
        }

        public bool AddUserComment_BarCodes
        {
            get
            {
                return _configData.AddUserComment_BarCodes;
            }
            set
            {
                _configData.AddUserComment_BarCodes = value;
                OnPropertyChanged("AddUserComment_BarCodes");
            }
        }

        public bool AddUserComment_MRZ
        {
            get
            {
                return _configData.AddUserComment_MRZ;
            }
            set
            {
                _configData.AddUserComment_MRZ = value;
                OnPropertyChanged("AddUserComment_MRZ");
            }
        }

        public bool ContactSmartCardDevicePresent
        {
            get { return true; }
            set
            {
                _contactSmartCardDevicePresent = value;
                OnPropertyChanged("ContactSmartCardDevicePresent");
            }
        }

       
        public bool MsrDevicePresent
        {
            get { return true; }
            set
            {
                _msrDevicePresent = value;
                OnPropertyChanged("MsrDevicePresent");
            }
        }

        /// <summary>
        /// Applies the current settings and persists them in this order: sets the decode
        /// preference, enables barcoding and reports whether it took, starts or stops the reader to
        /// match cbIsReaderEnabled, enables the sounder, copies the validation flags into the
        /// configuration, writes the configuration file, clears HasChanged and finally calls
        /// InitialiseReader.
        /// </summary>
        public void ReinitialiseCommandExecute()
        {
            _configData.DecodePreference = 4;
            _videoOCRWrapper.EnableBarcoding();
            // Check if Device 1 supports Barcoding.
            if (_videoOCRWrapper.CheckBarCodingEnabled() == 0)
            {
                // A return of zero from CheckBarCodingEnabled selects the enabled message; any
                // other value selects the disabled one.
                tBarcodeStatus = VelraVan.Properties.Resources.Configuration_Group1BCEnabled;
            }
            else
            {
                tBarcodeStatus = VelraVan.Properties.Resources.Configuration_Group1BCDisabled; 
            }
            
            // Switch off the Scanners if required.
            if (cbIsReaderEnabled)
            {
                _videoOCRWrapper.StartReader();
            }
            else
            {
                _videoOCRWrapper.StopReader();
            }

            _videoOCRWrapper.EnableSounder();
                                                
            // Switch on callback handler.
            if(_registerValidationCb)
            {
                // The flip callback can only be on while the main validation callback is: for
                // example, validation off with flip checked stores false for both.
                _configData.RegisterValidationCallback = true;
                if (_registerFlipValidationCb)
                {
                    _configData.RegisterValidationFlipCallback = true;                  
                }
                else
                {
                    _configData.RegisterValidationFlipCallback = false;
                }
            }
            else
            {
                _configData.RegisterValidationCallback = false;
                _configData.RegisterValidationFlipCallback = false;
            }

            // Written after the flags above so the file includes them; HasChanged is cleared
            // before InitialiseReader runs.
            _configData.UpdateConfigurationFile();
            HasChanged = false;
            _videoOCRWrapper.InitialiseReader();
        }

        private bool ReinitialiseCommandCanExecute
        {
            get { return true; }
        }

        
        public bool cbSavePDF
        {
            get
            {
                return _configData.SavePDFByDefault;
            }
            set
            {
                _configData.SavePDFByDefault = value;
                OnPropertyChanged("cbSavePDF");
            }
        }

        public bool cbPDFIncludeImages
        {
            get { return _configData.IncludeImages; }
            set
            {
                _configData.IncludeImages = value;
                OnPropertyChanged("cbPDFIncludeImages");
            }
        }

        public bool PdfSaveColourImage
        {
            get { return _configData.PdfSaveColourImage; }
            set
            {
                _configData.PdfSaveColourImage = value;
                OnPropertyChanged("PdfSaveColourImage");
            }
        }

        public bool PdfSaveIRImage
        {
            get { return _configData.PdfSaveIRImage; }
            set
            {
                _configData.PdfSaveIRImage = value;
                OnPropertyChanged("PdfSaveIRImage");
            }
        }

        public bool PdfSaveUVImage
        {
            get { return _configData.PdfSaveUVImage; }
            set
            {
                _configData.PdfSaveUVImage = value;
                OnPropertyChanged("PdfSaveUVImage");
            }
        }

        public bool PdfSaveRFIDImage
        {
            get { return _configData.PdfSaveRFIDImage; }
            set
            {
                _configData.PdfSaveRFIDImage = value;
                OnPropertyChanged("PdfSaveRFIDImage");
            }
        }

        public bool PdfSaveFaceDetectImage
        {
            get { return _configData.PdfSaveFaceDetectImage; }
            set
            {
                _configData.PdfSaveFaceDetectImage = value;
                OnPropertyChanged("PdfSaveFaceDetectImage");
            }
        }

        /// <summary>
        /// Set by the PDF folder dialog; the new path reaches disk with the next save or
        /// reinitialise.
        /// </summary>
        public string PDFFolderPath
        {
            get { return _configData.LocationOfPDFImages; }
            set
            {
                _configData.LocationOfPDFImages = value; 
                OnPropertyChanged("PDFFolderPath");
            }
        }

        /// <summary>
        /// Process.Start with a folder as FileName opens it in the shell, because UseShellExecute
        /// defaults to true on .NET Framework. InvalidOperationException, and Win32Exception for a
        /// folder that is missing or cannot be opened, are reported in a message box; any other
        /// exception reaches the caller.
        /// </summary>
        public void OpenPDFFolder()
        {
            // The path is read when the method runs, so a folder picked in the dialog is opened
            // even before it is saved.
            string folderPath = _configData.LocationOfPDFImages;
            try
            {
               using (var p = new System.Diagnostics.Process { StartInfo = { FileName = folderPath } })
                   p.Start();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(string.Format("Error starting explorer: {0} ", ex.ToString()));
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show(string.Format("Error starting explorer: {0} ", ex.ToString()));
            }
        }

        public ICommand bOpenFolderDialog
        {
            get
            {
                // Created on first get and reused; it can always execute.
                if (_bOpenFolderDialog == null)
                {
                    _bOpenFolderDialog = new RelayCommand(
                        param => BrowsePDFFolderCommandExecute(),
                        param => BrowsePDFFolderCanExecute
                        );
                }
                return _bOpenFolderDialog;
            }
        }

        private void BrowsePDFFolderCommandExecute()
        {
            
                // The dialog opens at the current PDF folder; only OK assigns through
                // PDFFolderPath, which raises a notification and recomputes HasChanged, while
                // Cancel leaves the path unchanged. The using block disposes the dialog either
                // way.
                using (var folderDialog = new FolderBrowserDialog())
                {
                    //User can choose a different folder through the dialog
                    folderDialog.SelectedPath = _configData.LocationOfPDFImages;
                    if (folderDialog.ShowDialog() == DialogResult.OK)
                    {
                        PDFFolderPath = folderDialog.SelectedPath;
                    }
                }
            

        }

        private bool BrowsePDFFolderCanExecute
        {
            get { return true; }
        }

        
        public bool JpegIsChecked
        {
            get { return _configData.MultipleImageFormat.Jpeg; }
            set
            {
                // Each format flag is written to three configuration objects, the main, RFID and
                // face-detect image formats, so all three stay identical; the getter reads only
                // the main one.
                _configData.MultipleImageFormat.Jpeg = value;
                _configData.MultipleRfidImageFormat.Jpeg = value;
                _configData.MultipleFaceDetectImageFormat.Jpeg = value;
                // Checking a format clears the other three in each object, making the choice
                // exclusive; unchecking touches nothing else, so all four can end up false.
                if (value == true)
                {
                    _configData.MultipleImageFormat.Bmp = false;
                    _configData.MultipleImageFormat.Png = false;
                    _configData.MultipleImageFormat.Tiff = false;

                    _configData.MultipleRfidImageFormat.Bmp = false;
                    _configData.MultipleRfidImageFormat.Png = false;
                    _configData.MultipleRfidImageFormat.Tiff = false;

                    _configData.MultipleFaceDetectImageFormat.Bmp = false;
                    _configData.MultipleFaceDetectImageFormat.Png = false;
                    _configData.MultipleFaceDetectImageFormat.Tiff = false;
                }
                OnPropertyChanged("JpegIsChecked");
            }
        }

        public bool PngIsChecked
        {
            get { return _configData.MultipleImageFormat.Png; }
            set
            {
                // Same pattern as JpegIsChecked: written to all three format objects, and checking
                // it clears the other formats.
                _configData.MultipleImageFormat.Png = value;
                _configData.MultipleRfidImageFormat.Png = value;
                _configData.MultipleFaceDetectImageFormat.Png = value;
                if (value == true)
                {
                    _configData.MultipleImageFormat.Jpeg = false;
                    _configData.MultipleImageFormat.Bmp = false;
                    _configData.MultipleImageFormat.Tiff = false;

                    _configData.MultipleRfidImageFormat.Jpeg = false;
                    _configData.MultipleRfidImageFormat.Bmp = false;
                    _configData.MultipleRfidImageFormat.Tiff = false;

                    _configData.MultipleFaceDetectImageFormat.Jpeg = false;
                    _configData.MultipleFaceDetectImageFormat.Bmp = false;
                    _configData.MultipleFaceDetectImageFormat.Tiff = false;
                }
                OnPropertyChanged("PngIsChecked");
            }
        }

        public bool BmpIsChecked
        {
            get { return _configData.MultipleImageFormat.Bmp; }
            set
            {
                // Same pattern as JpegIsChecked, with Bmp as the kept format.
                _configData.MultipleImageFormat.Bmp = value;
                _configData.MultipleRfidImageFormat.Bmp = value;
                _configData.MultipleFaceDetectImageFormat.Bmp = value;
                if (value == true)
                {
                    _configData.MultipleImageFormat.Jpeg = false;
                    _configData.MultipleImageFormat.Png = false;
                    _configData.MultipleImageFormat.Tiff = false;

                    _configData.MultipleRfidImageFormat.Jpeg = false;
                    _configData.MultipleRfidImageFormat.Png = false;
                    _configData.MultipleRfidImageFormat.Tiff = false;

                    _configData.MultipleFaceDetectImageFormat.Jpeg = false;
                    _configData.MultipleFaceDetectImageFormat.Png = false;
                    _configData.MultipleFaceDetectImageFormat.Tiff = false;
                }
                OnPropertyChanged("BmpIsChecked");
            }
        }

        public bool TiffIsChecked
        {
            get { return _configData.MultipleImageFormat.Tiff; }
            set
            {
                // Same pattern as JpegIsChecked, with Tiff as the kept format.
                _configData.MultipleImageFormat.Tiff = value;
                _configData.MultipleRfidImageFormat.Tiff = value;
                _configData.MultipleFaceDetectImageFormat.Tiff = value;
                if (value == true)
                {
                    _configData.MultipleImageFormat.Jpeg = false;
                    _configData.MultipleImageFormat.Bmp = false;
                    _configData.MultipleImageFormat.Png = false;

                    _configData.MultipleRfidImageFormat.Jpeg = false;
                    _configData.MultipleRfidImageFormat.Bmp = false;
                    _configData.MultipleRfidImageFormat.Png = false;

                    _configData.MultipleFaceDetectImageFormat.Jpeg = false;
                    _configData.MultipleFaceDetectImageFormat.Bmp = false;
                    _configData.MultipleFaceDetectImageFormat.Png = false;
                }
                OnPropertyChanged("TiffIsChecked");
            }
        }

        public bool cbSaveImagesEnabled
        {
            get {return _configData.MultipleImageFormat.IsRequired; }
            set
            {
                _configData.MultipleImageFormat.IsRequired = value;
                OnPropertyChanged("cbSaveImagesEnabled");
            }
        }

        public bool cbSaveColourImageEnabled
        {
            get { return _configData.MultipleImageColour; }
            set
            {
                _configData.MultipleImageColour = value;
                // when colour image is not available then rfid must not be affected.
                OnPropertyChanged("cbSaveColourImageEnabled");
            }
        }

        public bool cbSaveIRImageEnabled
        {
            get { return _configData.MultipleImageIR; }
            set
            {
                _configData.MultipleImageIR = value;
                OnPropertyChanged("cbSaveIRImageEnabled");
            }
        }

        public bool cbSaveUVImageEnabled
        {
            get { return _configData.MultipleImageUV; }
            set
            {
                _configData.MultipleImageUV = value;
                OnPropertyChanged("cbSaveUVImageEnabled");
            }
        }

        public bool cbSaveRFIDImageEnabled
        {
            get { return _configData.MultipleImageRFID; }
            set
            {
                _configData.MultipleImageRFID = value;
                OnPropertyChanged("cbSaveRFIDImageEnabled");
            }
        }

        public bool cbSaveFaceDetectImageEnabled
        {
            get { return _configData.MultipleImageFaceDetect; }
            set
            {
                _configData.MultipleImageFaceDetect = value;
                OnPropertyChanged("cbSaveFaceDetectImageEnabled");
            }
        }

        /// <summary>
        /// Set by the images folder dialog and read by the open-folder command; persisted with the
        /// next save or reinitialise.
        /// </summary>
        public string ImagesFolderPath
        {
            get { return _configData.LocationOfMultipleImages; }
            set
            {
                _configData.LocationOfMultipleImages = value;
                OnPropertyChanged("ImagesFolderPath");
            }
        }

        public String SelectedImageFilenameFormat
        {
            get { return _selectedImageFilenameFormat; }
            set
            {
                _selectedImageFilenameFormat = value;
                // Only known templates update the configuration; any other string is kept as the
                // selection without changing the stored format. A null value makes ContainsKey
                // throw ArgumentNullException.
                if (_mapImageFilenameFormats.ContainsKey(value))
                {
                    _configData.ImageFilenameFormat = _mapImageFilenameFormats[value];
                }
                OnPropertyChanged("SelectedImageFilenameFormat");
            }
        }
        public ObservableCollection<String> ImageFilenameFormats
        {
            get { return _imageFilenameFormats; }
            set 
            {
                // Replacing the list does not touch the map, so a new entry is only written to the
                // configuration if it is also a key of _mapImageFilenameFormats.
                _imageFilenameFormats = value;
                OnPropertyChanged("ImageFilenameFormats");
            }
        }

        public bool isVisibleAdditionalDecode
        {
            get { return _isVisibleAdditionalDecode;}
            set 
            {
                _isVisibleAdditionalDecode = value;
                OnPropertyChanged("isVisibleAdditionalDecode");
            }
        }

        public bool isVisibleAssureTec
        {
            get { return _isVisibleAssureTec; }
            set 
            {
                _isVisibleAssureTec = value;
                OnPropertyChanged("isVisibleAssureTec");
            }
        }

        

        public ICommand bOpenFolderImageDialog
        {
            get
            {
                // Created on first get and reused; it can always execute.
                if (_bOpenFolderImageDialog == null)
                {
                    _bOpenFolderImageDialog = new RelayCommand(
                        param => BrowseImageFolderCommandExecute(),
                        param => BrowseImageFolderCanExecute
                        );
                }
                return _bOpenFolderImageDialog;
            }
        }

        private void BrowseImageFolderCommandExecute()
        {
            // Same flow as BrowsePDFFolderCommandExecute, but for the multiple-images folder
            // through ImagesFolderPath.
            using (var folderDialog = new FolderBrowserDialog())
            {
                //User can choose a different folder through the dialog
                folderDialog.SelectedPath = _configData.LocationOfMultipleImages;
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    ImagesFolderPath = folderDialog.SelectedPath;
                }
            }
        }

        private bool BrowseImageFolderCanExecute
        {
            get { return true; }
        }

        public ICommand bSaveConfiguration
        {
            get
            {
                if (_bSaveConfiguration == null)
                {
                    // Its can-execute test reads _hasChanged, so the command is only available
                    // while there are changes to save.
                    _bSaveConfiguration = new RelayCommand(
                        param => SaveConfigCommandExecute(),
                        param => SaveConfigCanExecute
                        );
                }
                return _bSaveConfiguration;
            }
        }

        private void SaveConfigCommandExecute()
        {
            // Registers the multi-image callback with the wrapper before writing the file; unlike
            // ReinitialiseCommandExecute, the reader is not reinitialised and the validation flags
            // are not copied into the configuration.
            _videoOCRWrapper.RegisterMultiImageCallback(); 
            _configData.UpdateConfigurationFile();
            HasChanged = false;
        }

        // Can save Configuration if not already selected.
        private bool SaveConfigCanExecute
        {
            get
            {
                // True from a property change the configuration reports as changed until the next
                // save or reinitialise clears it.
                return _hasChanged;
            }
        }

        public int tbTimeDelay
        {
            get { return _configData.TimeDelay; }
            set
            {
                _configData.TimeDelay = value;
                OnPropertyChanged("tbTimeDelay");
            }
        }

        public bool cbisMrzValidationEnabled
        {
            get { return _configData.MrzValidation; }
            set
            {
                _configData.MrzValidation = value;
                // The configuration is updated first, and SetMRZValidation, which takes no
                // argument, is called after it.
                _videoOCRWrapper.SetMRZValidation();
                OnPropertyChanged("cbisMrzValidationEnabled");
            }
        }

        public bool cbisValidationEnabled
        {
            get { return _registerValidationCb; }
            set
            {
                // Stored only in this field; ReinitialiseCommandExecute copies it into the
                // configuration.
                _registerValidationCb = value;
                OnPropertyChanged("cbisValidationEnabled");
            }
        }

        public bool cbisFlipEnabled
        {
            get { return _registerFlipValidationCb; }
            set
            {
                // Only takes effect while validation is also enabled; ReinitialiseCommandExecute
                // stores false for it otherwise.
                _registerFlipValidationCb = value;
                OnPropertyChanged("cbisFlipEnabled");
            }
        }

        public ICommand bOpenImagesFolderCommand
        {
            get
            {
                if (_bOpenImagesFolderCommand == null)
                {
                    _bOpenImagesFolderCommand = new RelayCommand(
                        param => BrowseCommandExecute(),
                        param => BrowseCanExecute
                        );
                }
                return _bOpenImagesFolderCommand;
            }
        }

        private void BrowseCommandExecute()
        {
            // The images folder is read at click time and opened in the shell; a start failure is
            // shown in a message box with the exception text.
            var folderPath = _configData.LocationOfMultipleImages;
            try
            {
                using (var p = new System.Diagnostics.Process { StartInfo = { FileName = folderPath } })
                    p.Start();
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(string.Format("Error starting explorer: {0} ", ex.ToString()));
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show(string.Format("Error starting explorer: {0} ", ex.ToString()));
            }
        }
        private bool BrowseCanExecute
        {
            get { return true; }
        }

        public bool cbisAdditionalDocDecode
        {
            get { return _configData.AdditionalDocDecode; }
            set
            {
                _configData.AdditionalDocDecode = value;
                OnPropertyChanged("cbisAdditionalDocDecode");
            }
        }

        public ushort tbMinimumAge
        {
            get { return _configData.MinimumAge; }
            set
            {
                // As a ushort the value stays within 0 to 65535, so a binding cannot store a
                // negative age.
                _configData.MinimumAge = value;
                OnPropertyChanged("tbMinimumAge");
            }
        }


    }
}
