/*
 * Builds the history tab's three lists of read documents (MRZ, MSR and smart card), each with
 * newest entries first. It fills them from the events raised by the DocumentDataStore passed to
 * the constructor. MRZ-style entries come from MRZ, validation, barcode and barcode-parser events,
 * all through PopulateHistory. PopulateHistory inserts each entry on the UI dispatcher and also
 * writes it as one comma-separated Trace line under the header logged at construction. MSR and
 * smart card entries are only inserted into their lists. Dispose detaches every event handler from
 * the store. GridLengthConverter lets a bound double drive a grid row or column size.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using RaltaLor.Model;
using RaltaLor.View;
using RaltaLor.ViewModel;
using VelraVan.Model;
using VelraVan.Properties;
using VelraVan.ViewModel;
using NLog;


namespace VelraVan.ViewModel
{
    /// <summary>
    /// Maps a double from the view model to a pixel-sized GridLength and back. For example, 120.0
    /// becomes a 120-pixel length, and ConvertBack of that length gives 120.0 again.
    /// </summary>
    public sealed class GridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a boxed double. An int or string value throws
            // InvalidCastException rather than being converted.
            double val = (double)value;
            return new GridLength(val);
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // Only the numeric part comes back and the unit is dropped. A star length of 2* and a
            // pixel length of 2 both return 2.0.
            return ((GridLength)value).Value;
        }

    }
    /// <summary>
    /// HistoryViewModel class.
    /// This class represents HistoryViewModel
    /// </summary>
    public sealed class HistoryViewModel : ViewModelBase
    {
        /// <summary>
        /// One logger is shared by all instances. Its Trace output is the comma-separated history
        /// log, and the constructor writes its header line.
        /// </summary>
        static Logger logger = LogManager.GetCurrentClassLogger();
        private readonly DocumentDataStore _documentDataStore;
        /// <summary>
        /// Each pair starts as 1* and 1*, so the two rows share the available height equally until
        /// a binding writes a new length.
        /// </summary>
        private GridLength _generalFirstRowHeight = new GridLength(1, GridUnitType.Star);
        private GridLength _generalSecondRowHeight = new GridLength(1, GridUnitType.Star);
        private GridLength _msrFirstRowHeight = new GridLength(1, GridUnitType.Star);
        private GridLength _msrSecondRowHeight = new GridLength(1, GridUnitType.Star);
        private GridLength _smartCardFirstRowHeight = new GridLength(1, GridUnitType.Star);
        private GridLength _smartCardSecondRowHeight = new GridLength(1, GridUnitType.Star);


        /// <summary>
        /// The collections are created before the handlers are attached, so an event raised right
        /// after subscription always finds them. A null store is rejected before any state is set.
        /// </summary>
        public HistoryViewModel(DocumentDataStore documentDataStore)
        {
            if (documentDataStore == null)
            {
                throw new System.ArgumentNullException("DocumentDataStore");
            }
            this._documentDataStore = documentDataStore;
            _count = 0;
            _mrzHistory = new System.Collections.ObjectModel.ObservableCollection<MrzHistoryDetails>();
            _msrHistory = new System.Collections.ObjectModel.ObservableCollection<MsrHistoryDetails>();
            _smartCardHistory = new System.Collections.ObjectModel.ObservableCollection<SmartCardHistoryDetails>();
            // The store raises these events, and the handlers below move collection changes onto
            // the UI dispatcher themselves.
            _documentDataStore.MrzDataUpdated += new DocumentDataStore.MrzDataUpdatedEvent(UpdateMrzDetails);
            _documentDataStore.MsrDetailsUpdated += new DocumentDataStore.MsrDetailsUpdatedEvent(UpdateMsrDetails);
            _documentDataStore.SmartCardDetailsUpdated += new DocumentDataStore.SmartCardDetailsUpdatedEvent(UpdateSmartCardDetails);
            _documentDataStore.BarCodeDetailsUpdated += new DocumentDataStore.BarCodeDetailsUpdatedEvent(UpdateBarCodeDetails);
            _documentDataStore.ValidationUpdated += new DocumentDataStore.ValidationUpdateEvent(UpdateValidation);
            _documentDataStore.BarcodeParserUpdated += new DocumentDataStore.BarcodeParserUpdateEvent(UpdateBarcodeParserData);


            // These column names must stay in the same order as the fields written in
            // PopulateHistory, or the log columns stop lining up.
            logger.Trace
            (
                "Count, Date/Time, Type, First Names, Last Names, Date Of Birth, Gender, Document Number, Issuer, Nationality, BarCodeType, BarCode, MRZ, Validation Result, Expiry Date, Issue Date, Address, Additional, User Comment"
            );
        }

        public string Name
        {
            // The display name comes from the localized resource file, so it follows the UI
            // culture.
            get { return Resources.Main_Tab3; }
        }

        public void DocumentPresent()
        {
            // Going through the property raises PropertyChanged for Count. This count is separate
            // from _historyCounter, which numbers the MRZ entries.
            this.Count = this.Count + 1;
        }

        protected override void Dispose(bool disposing)
        {
            // The _disposed guard makes a second Dispose a no-op. Unsubscribing removes the
            // store's references to this object's handlers.
            if (!this._disposed)
            {
                _msrHistory.Clear();
                _mrzHistory.Clear();
                _documentDataStore.MrzDataUpdated -= UpdateMrzDetails;
                _documentDataStore.MsrDetailsUpdated -= UpdateMsrDetails;
                _documentDataStore.SmartCardDetailsUpdated -= UpdateSmartCardDetails;
                _documentDataStore.BarCodeDetailsUpdated -= UpdateBarCodeDetails;
                _documentDataStore.ValidationUpdated -= UpdateValidation;
                _documentDataStore.BarcodeParserUpdated -= UpdateBarcodeParserData;
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Count property
        /// </summary>
        /// 
        private int _count;
        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
                // Change notification is raised on every set, even when the value is unchanged.
                OnPropertyChanged("Count");
            }
        }

        /// <summary>
        /// SelectedTabIndex property
        /// </summary>
        /// 
        private int _selectedTabIndex;
        public int SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }
            set
            {
                _selectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");
            }
        }

        /// <summary>
        /// GeneralFirstRowHeight property
        /// </summary>
        /// 
        public GridLength GeneralFirstRowHeight
        {
            get
            {
                return _generalFirstRowHeight;
            }
            set
            {
                _generalFirstRowHeight = value;
                OnPropertyChanged("GeneralFirstRowHeight");
            }
        }

        /// <summary>
        /// GeneralSecondRowHeight property
        /// </summary>
        /// 
        public GridLength GeneralSecondRowHeight
        {
            get
            {
                return _generalSecondRowHeight;
            }
            set
            {
                _generalSecondRowHeight = value;
                OnPropertyChanged("GeneralSecondRowHeight");
            }
        }

        /// <summary>
        /// MsrFirstRowHeight property
        /// </summary>
        /// 
        public GridLength MsrFirstRowHeight
        {
            get
            {
                return _msrFirstRowHeight;
            }
            set
            {
                _msrFirstRowHeight = value;
                OnPropertyChanged("MsrFirstRowHeight");
            }
        }
        /// <summary>
        /// MsrSecondRowHeight property
        /// </summary>
        /// 
        public GridLength MsrSecondRowHeight
        {
            get
            {
                return _msrSecondRowHeight;
            }
            set
            {
                _msrSecondRowHeight = value;
                OnPropertyChanged("MsrSecondRowHeight");
            }
        }

        /// <summary>
        /// SmartCardFirstRowHeight property
        /// </summary>
        /// 
        public GridLength SmartCardFirstRowHeight
        {
            get
            {
                return _smartCardFirstRowHeight;
            }
            set
            {
                _smartCardFirstRowHeight = value;
                OnPropertyChanged("SmartCardFirstRowHeight");
            }
        }
        /// <summary>
        /// SmartCardSecondRowHeight property
        /// </summary>
        /// 
        public GridLength SmartCardSecondRowHeight
        {
            get
            {
                return _smartCardSecondRowHeight;
            }
            set
            {
                _smartCardSecondRowHeight = value;
                OnPropertyChanged("SmartCardSecondRowHeight");
            }
        }


        /// <summary>
        /// Adds one MRZ-style entry to the list and selects it, then writes it to the Trace log.
        /// Dispatcher.Invoke runs synchronously, so the insert has finished before the log line is
        /// built.
        /// </summary>
        private void PopulateHistory(MrzHistoryDetails details)
        {
            // Without a running WPF Application, nothing is inserted, but the entry is still
            // logged below.
            if (System.Windows.Application.Current != null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(delegate ()
                {
                    // Inserting at index 0 keeps the newest entry at the top. The selection is
                    // moved to it in the same dispatcher call.
                    _mrzHistory.Insert(0, details);
                    SelectedMrzHistoryItem = details;
                });
            }

            String firstname = details.FirstNames;
            // First names are written to the log unquoted, so embedded commas become spaces to
            // keep the column count. For example, "A,B" is logged as "A B". The entry itself keeps
            // its commas.
            if (details.FirstNames != null)
            {
                firstname = details.FirstNames.Replace(',', ' ');
            }
            string tempMrz = details.RawMrz;
            // Only a single trailing "\n" is removed. For example, "ABC\n\n" becomes "ABC\n".
            if (!String.IsNullOrEmpty(tempMrz) && tempMrz.EndsWith("\n"))
            {
                /*
                 The remove of one tailing new line, since NLog always creates a new line at end of 
                 the trace and this will result in 2 new lines in the log file
                 */
                details.RawMrz = tempMrz.Substring(0, tempMrz.Length - 1);
            }

            // RawMrz, Address, AdditionalData and UserComment are wrapped in double quotes. All
            // other fields are written bare after ", ".
            logger.Trace
            (
                details.Count + ", "
                + details.Datetime + ", "
                + details.Type + ", "
                + firstname + ", "
                + details.LastNames + ", "
                + details.DOB + ", "
                + details.Gender + ", "
                + details.DocumentNumber + ", "
                + details.Issuer + ", "
                + details.Nationality + ", "
                + details.BarCodeType + ", "
                + details.BarCode + ",\"" //RawMrz can contain whitespaces, commas, etc. That's why using "
                + details.RawMrz + "\", "
                + details.ValidationResult + ", "
                + details.Expiry + ", "
                + details.IssueDate + ",\""
                + details.Address + "\",\""
                + details.AdditionalData + "\",\""
                + details.UserComment +"\""
            );
        }


        public void UpdateValidation(ValidationClass data, string userComment)
        {
            // An empty validation result adds nothing and does not advance the counter.
            if (data.Data.Count == 0)
            {
                return;
            }
            MrzHistoryDetails details = new MrzHistoryDetails(data, userComment, ++_historyCounter);
            PopulateHistory(details);
        }

        public void UpdateMrzDetails(MrzData data, string userComment, TimeSpan ts)
        {
            // Pre-increment gives the first entry of the session the number 1.
            MrzHistoryDetails details = new MrzHistoryDetails(data, userComment, ++_historyCounter);
            PopulateHistory(details);
        }

        public void UpdateBarCodeDetails(System.Collections.Generic.List<BarCodeInfo> listData, string userComment)
        {
            if (listData.Count == 0)
            {
                return;
            }
            // Parse receives the counter by reference and advances it for each entry it creates.
            // Each entry is inserted at the top in turn, so the last one parsed ends up first and
            // selected.
            foreach (MrzHistoryDetails details in MrzHistoryDetails.Parse(listData, userComment, ref _historyCounter))
            {
                PopulateHistory(details);
            }
        }


        /// <summary>
        /// MrzHistory property
        /// </summary>
        /// 
        private System.Collections.ObjectModel.ObservableCollection<MrzHistoryDetails> _mrzHistory;
        public System.Collections.ObjectModel.ObservableCollection<MrzHistoryDetails> MrzHistory
        {
            get
            {
                return _mrzHistory;
            }
            set
            {
                _mrzHistory = value;
                OnPropertyChanged("MrzHistory");
            }
        }

        /// <summary>
        /// SelectedMrzHistoryItem property
        /// </summary>
        /// 
        private MrzHistoryDetails _selectedMrzHistoryItem;
        /// <summary>
        /// Shared numbering for the MRZ, validation, barcode and barcode-parser entries. It only
        /// increases, and nothing in this class resets it.
        /// </summary>
        private int _historyCounter = 0;

        public MrzHistoryDetails SelectedMrzHistoryItem
        {
            get
            {
                return _selectedMrzHistoryItem;
            }
            set
            {
                _selectedMrzHistoryItem = value;
                OnPropertyChanged("SelectedMrzHistoryItem");
            }
        }

        /// <summary>
        /// UpdateMsrDetails method
        /// </summary>
        /// 
        public void UpdateMsrDetails(MsrRawData msrRawData, MsrData msrData, string userComment)
        {
            MsrHistoryDetails MsrHistoryDetails = new MsrHistoryDetails();
            // The number is taken from the current list size. An entry that is not inserted,
            // because no Application is running, leaves the next entry with the same number.
            MsrHistoryDetails.Count = _msrHistory.Count + 1;
            // DateTime.ToString() uses the current culture's short date and long time format.
            MsrHistoryDetails.Datetime = System.DateTime.Now.ToString();
            MsrHistoryDetails.RawData = msrRawData.Clone();
            MsrHistoryDetails.Data = msrData.Clone();
            MsrHistoryDetails.UserComment = userComment;

            // Unlike MRZ entries, MSR entries are not logged and do not change the selection.
            if (System.Windows.Application.Current != null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(delegate ()
                {
                    MsrHistory.Insert(0, MsrHistoryDetails);
                });
            }


        }



        /// <summary>
        /// MsrHistory property
        /// </summary>
        /// 
        System.Collections.ObjectModel.ObservableCollection<MsrHistoryDetails> _msrHistory;
        public System.Collections.ObjectModel.ObservableCollection<MsrHistoryDetails> MsrHistory
        {
            get
            {
                return _msrHistory;
            }
            set
            {
                _msrHistory = value;
                OnPropertyChanged("MsrHistory");
            }
        }

        /// <summary>
        /// SelectedMsrHistoryItem property
        /// </summary>
        /// 
        MsrHistoryDetails _selectedMsrHistoryItem;
        public MsrHistoryDetails SelectedMsrHistoryItem
        {
            get
            {
                return _selectedMsrHistoryItem;
            }
            set
            {
                _selectedMsrHistoryItem = value;
                OnPropertyChanged("SelectedMsrHistoryItem");
            }
        }


        /// <summary>
        /// UpdateSmartCardDetails method
        /// </summary>
        /// 
        public void UpdateSmartCardDetails(DeviceCardType cardType, string atr, string userComment)
        {
            // A NONE card type records nothing.
            if (cardType == DeviceCardType.NONE)
            {
                return;
            }

            SmartCardHistoryDetails details = new SmartCardHistoryDetails();
            // As with MSR, the number is the list size plus one, so it depends on earlier inserts
            // having happened.
            details.Count = SmartCardHistory.Count + 1;
            details.Datetime = System.DateTime.Now.ToString();
            // Any card type other than CONTACT is labelled "Contactless".
            details.Connection = (cardType == DeviceCardType.CONTACT) ? "Contact" : "Contactless";
            details.ATR = atr;
            details.UserComment = userComment;
            if (System.Windows.Application.Current != null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(delegate ()
                {
                    SmartCardHistory.Insert(0, details);
                });
            }
        }


        /// <summary>
        /// SmartCardHistory property
        /// </summary>
        /// 
        private System.Collections.ObjectModel.ObservableCollection<SmartCardHistoryDetails> _smartCardHistory;
        public System.Collections.ObjectModel.ObservableCollection<SmartCardHistoryDetails> SmartCardHistory
        {
            get
            {
                return _smartCardHistory;
            }
            set
            {
                _smartCardHistory = value;
                OnPropertyChanged("SmartCardHistory");
            }
        }

        /// <summary>
        /// SelectedSmartCardHistoryItem property
        /// </summary>
        /// 
        private SmartCardHistoryDetails _selectedSmartCardHistoryItem;
        public SmartCardHistoryDetails SelectedSmartCardHistoryItem
        {
            get
            {
                return _selectedSmartCardHistoryItem;
            }
            set
            {
                _selectedSmartCardHistoryItem = value;
                OnPropertyChanged("SelectedSmartCardHistoryItem");
            }
        }
        
        /// <summary>
        /// UpdateBarcodeParserData method
        /// </summary>
        /// 
        public void UpdateBarcodeParserData(System.Collections.Generic.List<BarCodeParserData> listData, string userComment)
        {
            // Each entry, when one is made, is built from the whole list, not from the single
            // matching field.
            if (listData.Count == 0)
            {
                return;
            }

            foreach (BarCodeParserData data in listData)
            {
                // The field name must match exactly, including case. A list with no "Document Id"
                // field adds nothing.
                if (data.ParserField.Equals("Document Id"))
                {
                    // An empty value adds an entry marked with error text and the loop continues.
                    // A later "Document Id" field can then add further entries.
                    if (data.ParserValue.Length <= 0) //case the serial number was not decoded correctly
                    {
                        MrzHistoryDetails details = new MrzHistoryDetails(listData, userComment, ++_historyCounter);
                        details.AdditionalData = "Error while reading document details ";
                        PopulateHistory(details);
                    }
                    else
                    {
                        // The first non-empty "Document Id" adds one entry and ends the scan.
                        PopulateHistory(new MrzHistoryDetails(listData, userComment, ++_historyCounter));
                        return;
                    }
                }
            }
        }
    }
}
