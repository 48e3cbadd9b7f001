/*
 * Backs an ePassport settings screen: it holds a history of entered MRZ lines, exposes
 * authentication and access-control options kept in the injected configuration, and opens the
 * certificate database and import dialogs. Option setters write the configuration, save it to file
 * and push the change to the VideoOCRWrapper. The wrapper's MrzRawDataUpdated event feeds
 * recognised lines back into the three editable line properties. MRZ history is an observable list
 * loaded from a text file when the object is built, trimmed to the history limit, and rewritten
 * each time lines are entered. Certificate import state is set up once and released on dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using RaltaLor.DataAccess;
using RaltaLor.Model;
using RaltaLor.ViewModel;
using System.Windows.Forms;

namespace VelraVan.ViewModel
{
    public class ePassportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Shared with the rest of the program: this class subscribes to its MRZ event and calls
        /// its Set* methods after each option change.
        /// </summary>
        private readonly VideoOCRWrapper _videoOCRWrapper;
        private readonly IConfigurableData _configData;

        private string _canNumber;

        /// <summary>
        /// Oldest entry sits at index 0, so every trim removes from the front.
        /// </summary>
        private ObservableCollection<MsrRawData> _previousMRZItems;
        private MsrRawData _selectedMrzItem;
        private string _lineOneData;
        private string _lineTwoData;
        private string _lineThreeData;

        /// <summary>
        /// These three remember the last folder used by each import dialog, so the next dialog
        /// opens there.
        /// </summary>
        private string _importCertificatesFolder;
        private string _importMasterListFolder;
        private string _importRevocationListFolder;

        /// <summary>
        /// Guards the one-time native import initialisation in OpenCertificateDatabase.
        /// </summary>
        private bool _isCertificateDatabaseInitialised;
        private bool _isCertificateDatabaseOpen;
        private string _certificateDatabaseFolder;
        public string Name { get { return "ePassport Settings"; } }

        /// <summary>
        /// Each read rebuilds the path under the user's Personal folder and creates the directory,
        /// which does nothing if it already exists, so callers can write the file without checking.
        /// </summary>
        private string PreviousMrzItemsFilePath
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\My SydeVan Data";
                Directory.CreateDirectory(folder);

                return folder + "\\PreviousMRZItems.txt";
            }
        }

        #region Constructor

        public ePassportViewModel(IConfigurableData configData, VideoOCRWrapper videoOCRWrapper)
        {
            _configData = configData;
            _videoOCRWrapper = videoOCRWrapper;

            // Recognised MRZ lines from the OCR wrapper overwrite the three editable lines; this
            // subscription is undone in Dispose.
            _videoOCRWrapper.MrzRawDataUpdated += MrzRawDataEvent;

            PreviousMRZItems = new ObservableCollection<MsrRawData>();

            string previousMrzItemsFilePath = PreviousMrzItemsFilePath;

            if (File.Exists(previousMrzItemsFilePath))
            {
                // Only lines that split into exactly three comma-separated fields are loaded; any
                // other line is skipped without error.
                foreach (string line in File.ReadAllLines(previousMrzItemsFilePath))
                {
                    string[] parts = line.Split(',');

                    if (parts.Length == 3)
                    {
                        MsrRawData mrzItem = new MsrRawData {LineOneData = parts[0], LineTwoData = parts[1], LineThreeData = parts[2]};

                        // Going through AddPreviousMrz applies the history limit while loading,
                        // dropping the oldest entries first.
                        AddPreviousMrz(mrzItem);
                    }
                }
            }

            // Preselects the oldest entry, or nothing when the history is empty.
            SelectedMrzItem = PreviousMRZItems.Count > 0 ? PreviousMRZItems[0] : null;

            // Assigning through the setters, not the fields, trims the loaded list to the limit
            // and rewrites the configuration file with the same values.
            MrzHistoryCount = _configData.MrzHistoryCount;
            MrzHistoryCountEnabled = _configData.MrzHistoryCountEnabled;

            // The import dialogs start in the folder that holds the running assembly.
            _importCertificatesFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            _importMasterListFolder = Path.Combine(_importCertificatesFolder, "*");

            _importRevocationListFolder = _importMasterListFolder;
        }

        ~ePassportViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the certificate import state and detaches from the wrapper event on both the
        /// finalizer and Dispose paths; any exception here is swallowed so teardown always
        /// continues. The base class is disposed only on the explicit Dispose path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    CertificateManagementDllMethods.CertificateImportRelease();

                    _videoOCRWrapper.MrzRawDataUpdated -= MrzRawDataEvent;
                }
                catch (Exception)
                {
                }

                if (disposing)
                    base.Dispose(true);
            }
        }

        #endregion

        #region Enable/Disable Passive Authentication

        /// <summary>
        /// Changing passive authentication also switches active authentication off, so both values
        /// are pushed to the wrapper before saving. Both properties raise change notifications
        /// because the active value may have changed too.
        /// </summary>
        public bool PassiveAuthenticationEnabled
        {
            get { return _configData.PassiveAuthentication; }
            set
            {
                if (value != _configData.PassiveAuthentication)
                {
                    _configData.PassiveAuthentication = value;

                    _videoOCRWrapper.SetPassiveAuthentication();

                    _configData.ActiveAuthentication = false;

                    _videoOCRWrapper.SetActiveAuthentication();

                    _configData.UpdateConfigurationFile();

                    OnPropertyChanged("PassiveAuthenticationEnabled");
                    OnPropertyChanged("ActiveAuthenticationEnabled");
                }
            }
        }

        #endregion

        #region Enable/Disable Active Authentication

        /// <summary>
        /// Only a real change saves the configuration and updates the wrapper; setting the current
        /// value does nothing.
        /// </summary>
        public bool ActiveAuthenticationEnabled
        {
            get { return _configData.ActiveAuthentication; }
            set
            {
                if (value != _configData.ActiveAuthentication)
                {
                    _configData.ActiveAuthentication = value;

                    _configData.UpdateConfigurationFile();

                    _videoOCRWrapper.SetActiveAuthentication();

                    OnPropertyChanged("ActiveAuthenticationEnabled");
                }
            }
        }

        #endregion

        #region CAN Number

        public string CanNumber
        {
            get { return _canNumber; }
            set
            {
                _canNumber = value;
                OnPropertyChanged("CanNumber");
            }
        }

        /// <summary>
        /// The setter only stores the CAN; this call is what sends the current value to the
        /// wrapper, so CanNumber must be set first.
        /// </summary>
        public void SetCanNumber()
        {
            _videoOCRWrapper.SetCanValue(CanNumber);
        }

        #endregion

        #region Access Control

        /// <summary>
        /// The configuration keeps the protocol as a ushort; it is cast to and from the enum, and
        /// the comparison is done on the stored number.
        /// </summary>
        public AccessControlProtocol AccessControl
        {
            get { return (AccessControlProtocol) _configData.AccessControlProtocol; }
            set
            {
                if (_configData.AccessControlProtocol != ((ushort) value))
                {
                    _configData.AccessControlProtocol = (ushort) value;

                    _configData.UpdateConfigurationFile();

                    _videoOCRWrapper.SetAccessControlProtocol();

                    OnPropertyChanged("AccessControl");
                }
            }
        }

        public bool EAC
        {
            get { return _configData.EAC; }
            set
            {
                if (_configData.EAC != value)
                {
                    _configData.EAC = value;

                    _configData.UpdateConfigurationFile();

                    _videoOCRWrapper.SetEAC();

                    OnPropertyChanged("EAC");
                }
            }
        }

        /// <summary>
        /// Unlike the other options, this setter saves and notifies even when the value does not
        /// change.
        /// </summary>
        public bool SaveDataGroupsEnabled
        {
            get { return _configData.SaveRfidDataGroups; }
            set
            {
                _configData.SaveRfidDataGroups = value;

                _configData.UpdateConfigurationFile();

                OnPropertyChanged("SaveDataGroupsEnabled");
            }
        }

        public ObservableCollection<MsrRawData> PreviousMRZItems
        {
            get { return _previousMRZItems; }
            set
            {
                _previousMRZItems = value;
                OnPropertyChanged("PreviousMRZItems");
            }
        }

        public MsrRawData SelectedMrzItem
        {
            get
            {
                return _selectedMrzItem;
            }
            set
            {
                _selectedMrzItem = value;
                OnPropertyChanged("SelectedMrzItem");
            }
        }

        /// <summary>
        /// Appends to the end and then removes at most one entry from the front. With limit 3 and 3
        /// items, adding a fourth gives 4 &gt; 3, so index 0 goes and 3 remain. With limit 0 the
        /// entry just added is itself removed.
        /// </summary>
        private void AddPreviousMrz(MsrRawData mrzRawData)
        {
            PreviousMRZItems.Add(mrzRawData);

            if (_configData.MrzHistoryCountEnabled && PreviousMRZItems.Count > _configData.MrzHistoryCount)
            {
                PreviousMRZItems.RemoveAt(0);
            }
        }

        /// <summary>
        /// Returns early only when all three lines are null or empty. A partly filled set is still
        /// stored, selected and sent to the wrapper.
        /// </summary>
        public void EnterMRZ()
        {
            if ((LineOneData == null || LineOneData.Length == 0) && (LineTwoData == null || LineTwoData.Length == 0) &&
                (LineThreeData == null || LineThreeData.Length == 0))
                return;

            MsrRawData msrRawData = new MsrRawData
            {
                LineOneData = LineOneData,
                LineTwoData = LineTwoData,
                LineThreeData = LineThreeData
            };

            AddPreviousMrz(msrRawData);

            SelectedMrzItem = msrRawData;
            
            _videoOCRWrapper.SetMrzData(LineOneData, LineTwoData, LineThreeData);

            // The whole history, not just the new entry, overwrites the file. Loading expects
            // three comma-separated fields per line, so the format DisplayString produces decides
            // which entries survive a restart.
            List < string > outputLines = PreviousMRZItems.Select(arg => arg.DisplayString).ToList();

            File.WriteAllLines(PreviousMrzItemsFilePath, outputLines);
        }

        /// <summary>
        /// Copies the selected history entry back into the editable lines; it does nothing when
        /// nothing is selected.
        /// </summary>
        public void LoadPreviousMRZ()
        {
            if (SelectedMrzItem != null)
            {
                LineOneData = SelectedMrzItem.LineOneData;
                LineTwoData = SelectedMrzItem.LineTwoData;
                LineThreeData = SelectedMrzItem.LineThreeData;
            }
        }

        public string LineOneData
        {
            get { return _lineOneData; }
            set
            {
                _lineOneData = value;
                OnPropertyChanged("LineOneData");
            }
        }

        public string LineTwoData
        {
            get { return _lineTwoData; }
            set
            {
                _lineTwoData = value;
                OnPropertyChanged("LineTwoData");
            }
        }

        public string LineThreeData
        {
            get { return _lineThreeData; }
            set
            {
                _lineThreeData = value;
                OnPropertyChanged("LineThreeData");
            }
        }

        public bool MrzHistoryCountEnabled
        {
            get { return _configData.MrzHistoryCountEnabled; }
            set
            {
                // Trimming happens only when the limit goes from disabled to enabled. For example,
                // 7 items with a limit of 5 lose their 2 oldest. Turning the limit off never
                // restores removed entries.
                if (value)
                {
                    if (!_configData.MrzHistoryCountEnabled)
                    {
                        while (PreviousMRZItems.Count > MrzHistoryCount)
                        {
                            PreviousMRZItems.RemoveAt(0);
                        }
                    }
                }

                _configData.MrzHistoryCountEnabled = value;

                _configData.UpdateConfigurationFile();

                OnPropertyChanged("MrzHistoryCountEnabled");
            }
        }

        public int MrzHistoryCount
        {
            get { return _configData.MrzHistoryCount; }
            set
            {
                // The new limit is stored before trimming, because the loop reads MrzHistoryCount
                // back from the configuration.
                _configData.MrzHistoryCount = value;

                if (MrzHistoryCountEnabled)
                {
                    while (PreviousMRZItems.Count > MrzHistoryCount)
                    {
                        PreviousMRZItems.RemoveAt(0);
                    }
                }

                _configData.UpdateConfigurationFile();

                OnPropertyChanged("MrzHistoryCount");
            }
        }

        /// <summary>
        /// Whatever the decode outcome, the three received lines replace the current editable
        /// lines.
        /// </summary>
        private void MrzRawDataEvent(MsrRawData mrzRawData, bool isBadDecode)
        {
            LineOneData = mrzRawData.LineOneData;
            LineTwoData = mrzRawData.LineTwoData;
            LineThreeData = mrzRawData.LineThreeData;
        }

        /// <summary>
        /// Does the same as the event handler: only the raw lines are copied into the editable
        /// fields.
        /// </summary>
        public void UpdateMrzDetails(MsrRawData mrzRawData, MrzData mrzData, TimeSpan ts)
        {
            LineOneData = mrzRawData.LineOneData;
            LineTwoData = mrzRawData.LineTwoData;
            LineThreeData = mrzRawData.LineThreeData;
        }

        public bool IsCertificateDatabaseOpen 
        {
            get
            {
                return _isCertificateDatabaseOpen; 
            }
            set
            {
                _isCertificateDatabaseOpen = value;
                OnPropertyChanged("IsCertificateDatabaseOpen");
            }
        }

        public string CertificateDatabaseFolder
        {
            get
            {
                return _certificateDatabaseFolder;
            }
            set
            {
                _certificateDatabaseFolder = value;
                OnPropertyChanged("CertificateDatabaseFolder");
            }
        }

        /// <summary>
        /// The first time, the dialog starts in a Certificates folder beside the executable; after
        /// that it starts in the last database folder. Cancelling changes nothing.
        /// </summary>
        public void OpenCertificateDatabase()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (!_isCertificateDatabaseInitialised)
                folderBrowserDialog.SelectedPath = Path.Combine(_importCertificatesFolder, "Certificates");
            else
                folderBrowserDialog.SelectedPath = CertificateDatabaseFolder;

            folderBrowserDialog.Description = "Select the folder containing the certificate database";

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The native import state is initialised once, only after the user confirms a
                // folder, and before the first database open.
                if (!_isCertificateDatabaseInitialised)
                {
                    CertificateManagementDllMethods.InitialiseCertificateImport();
                    _isCertificateDatabaseInitialised = true;
                }

                CertificateDatabaseFolder = folderBrowserDialog.SelectedPath;

                // Shows whether the native open call succeeded for the chosen folder.
                IsCertificateDatabaseOpen = CertificateManagementDllMethods.OpenCertificateDatabase(CertificateDatabaseFolder);
            }
        }

        public void ImportCertificates()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
            {
                SelectedPath = _importCertificatesFolder,
                Description = "Select a folder containing certificates to import"
            };

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder is remembered even when the import then fails.
                _importCertificatesFolder = folderBrowserDialog.SelectedPath;

                try
                {
                    // A false result and an exception both end in a message box; neither is passed
                    // on to the caller.
                    if (!CertificateManagementDllMethods.ImportCertificates(_importCertificatesFolder))
                        MessageBox.Show("Unable to import certificates!");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Unable to import certificates: " + ex.Message);
                }
            }
        }

        public void ImportMasterList()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                FileName = "*.*",
                InitialDirectory = _importMasterListFolder,
                Title = "Select the master list"
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the folder of the chosen file is kept; it becomes the next starting folder
                // and is what gets passed to the import call.
                _importMasterListFolder = Path.GetDirectoryName(openFileDialog.FileName);

                try
                {
                    if (!CertificateManagementDllMethods.ImportMasterList(_importMasterListFolder))
                        MessageBox.Show("Unable to import master list!");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Unable to import master list: " + ex.Message);
                }

            }
        }

        public void ImportRevocationList()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                FileName = "*.*",
                InitialDirectory = _importRevocationListFolder,
                Title = "Select the revocation list"
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // As with the master list, the chosen file's folder is both remembered and passed
                // to the native import.
                _importRevocationListFolder = Path.GetDirectoryName(openFileDialog.FileName);

                try
                {
                    if (!CertificateManagementDllMethods.ImportRevocationList(_importRevocationListFolder))
                        MessageBox.Show("Unable to import revocation list!");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Unable to import revocation list: " + ex.Message);
                }
            }
        }

        #endregion
    }
}
