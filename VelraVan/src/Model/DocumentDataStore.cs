/*
 * Collects MSR, MRZ, smart card, barcode, barcode parser and validation data and releases each
 * kind through its own event, optionally after the user types a comment in an InputCommentView
 * window. Standalone reads (UpdateMsrDetails, the three-argument UpdateMrzDetails,
 * UpdateSmartCardDetails) first flush any earlier pending read, then either flush at once or show
 * the window and wait. A document scan runs from DocumentPresent to ProcessingComplete or
 * ProcessingCancelled, while VideoOCRWrapper events fill the barcode, parser and validation
 * buffers. ProcessDocument is the main flush: it empties the buffers, raises events with the
 * current UserComment and closes the window. UserComment_Okay, UserComment_Cancel and the window's
 * Closed event all lead back into that flush.
 */
using System;
using System.Collections.Generic;

using NLog;
using NLog.Targets;

using RaltaLor.DataAccess;
using RaltaLor.Model;

using VelraVan.View;

namespace VelraVan.Model
{
    public class DocumentDataStore : IDisposable
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Raised by ProcessMsr after the MSR read has been saved, with the comment current at that
        /// moment, which may be null.
        /// </summary>
        public delegate void MsrDetailsUpdatedEvent(MsrRawData msrRawData, MsrData msrData, String userComment);
        public event MsrDetailsUpdatedEvent MsrDetailsUpdated;

        public delegate void SmartCardDetailsUpdatedEvent(DeviceCardType cardType, String atr, string userComment);
        public event SmartCardDetailsUpdatedEvent SmartCardDetailsUpdated;

        /// <summary>
        /// Raised from two places: by ProcessMrz for a standalone MRZ read with _mrzSpan, and by
        /// ProcessDocument for the document's MRZ with _mrzDetailsListSpan.
        /// </summary>
        public delegate void MrzDataUpdatedEvent(MrzData data, String userComment, TimeSpan span);
        public event MrzDataUpdatedEvent MrzDataUpdated;

        public delegate void CanDataUpdatedEvent(MrzData data);
        public event CanDataUpdatedEvent CanDataUpdated;

        public delegate void IDLDataUpdatedEvent(MrzData data);
        public event IDLDataUpdatedEvent IDLDataUpdated;

        /// <summary>
        /// Both barcode events receive the store's own lists, and ProcessDocument clears them right
        /// after raising, so a handler that keeps the reference sees it emptied.
        /// </summary>
        public delegate void BarCodeDetailsUpdatedEvent(List<BarCodeInfo> data, String userComment);
        public event BarCodeDetailsUpdatedEvent BarCodeDetailsUpdated;

        public delegate void BarcodeParserUpdateEvent(List<BarCodeParserData> data, String userComment);
        public event BarcodeParserUpdateEvent BarcodeParserUpdated;

        public delegate void ValidationUpdateEvent(ValidationClass data, String userComment);
        public event ValidationUpdateEvent ValidationUpdated;

        /// <summary>
        /// Created by CreateWindow and reset to null by HideUserCommentDialog and
        /// UserComment_Closed; non-null and visible means a comment is awaited.
        /// </summary>
        private InputCommentView _inputCommentView = null;

        /// <summary>
        /// Each of these three is true while its standalone read is held back for the comment
        /// window; ProcessNonIDCardData uses them to cancel that window when a newer read arrives.
        /// </summary>
        private bool _processingSmartCard;
        private bool _processingMrz;
        private bool _processingMsr;
        /// <summary>
        /// True from DocumentPresent until ProcessDocument clears it; while set, standalone reads
        /// flush at once and ProcessDocument also flushes the document buffers.
        /// </summary>
        private bool _processingDocument;
        /// <summary>
        /// Set by ProcessingComplete or ProcessingCancelled; lets UserComment_Okay flush a document
        /// only after its scan has ended.
        /// </summary>
        private bool _processingComplete;

        /// <summary>
        /// Pending standalone MRZ read, held until ProcessMrz saves and raises it.
        /// </summary>
        private MsrRawData _mrzRawData;
        private MrzData _mrzData;
        private AdditionalMrzData _additionalData;
        private TimeSpan _mrzSpan;

        /// <summary>
        /// NONE means no smart card read is pending.
        /// </summary>
        private DeviceCardType _cardType;
        private String _atr;

        private MsrRawData _msrRawData;
        private MsrData _msrData;

        /// <summary>
        /// Document buffers; duplicates are skipped on insert, and only ProcessDocument empties
        /// them.
        /// </summary>
        private List<BarCodeInfo> _barCodeInfoList;
        private List<BarCodeParserData> _barCodeParserDataList;
        /// <summary>
        /// Set by the UpdateMrzDetails overload that takes AdditionalMrzData and raised only by
        /// ProcessDocument.
        /// </summary>
        private MrzData _documentMrzData;
        private TimeSpan _mrzDetailsListSpan;
        private ValidationClass _validationData;
        private VideoOCRWrapper _videoOCRWrapper;
        private IConfigurableData _configData;

        private bool _disposed = false;

        /// <summary>
        /// Sets _disposed first so a second call does nothing, then detaches the four
        /// VideoOCRWrapper handlers the constructor attached, so the wrapper no longer calls into
        /// this store.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
                _videoOCRWrapper.MrzDataUpdated -= UpdateMrzDetails;
                _videoOCRWrapper.BarCodeDetailsUpdated -= UpdateBarCodeDetails;
                _videoOCRWrapper.UpdateBarcodeParserData -= UpdateBarcodeParserData;
                _videoOCRWrapper.UpdateValidation -= UpdateValidation;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds the comment window up front without showing it, then subscribes to the wrapper;
        /// Dispose removes the same four subscriptions.
        /// </summary>
        public DocumentDataStore(VideoOCRWrapper videoOCRWrapper, IConfigurableData configData)
        {
            _configData = configData;

            _videoOCRWrapper = videoOCRWrapper;
            _barCodeInfoList = new List<BarCodeInfo>();
            _barCodeParserDataList = new List<BarCodeParserData>();
            _msrData = null;

            _processingComplete = false;
            _processingSmartCard = false;
            _processingMrz = false;
            _processingMsr = false;
            _processingDocument = false;

            _cardType = DeviceCardType.NONE;

            CreateWindow();

            _videoOCRWrapper.MrzDataUpdated += new VideoOCRWrapper.MrzDataUpdatedEvent(UpdateMrzDetails);
            _videoOCRWrapper.BarCodeDetailsUpdated += new VideoOCRWrapper.BarCodeDetailsUpdatedEvent(UpdateBarCodeDetails);
            _videoOCRWrapper.UpdateBarcodeParserData += new VideoOCRWrapper.BarcodeParserUpdateEvent(UpdateBarcodeParserData);
            _videoOCRWrapper.UpdateValidation += new VideoOCRWrapper.ValidationUpdateEvent(UpdateValidation);

        }

        /// <summary>
        /// Does nothing when a window already exists. The window is built on the WPF dispatcher
        /// thread; Dispatcher.Invoke runs the lambda there and blocks until it finishes, so
        /// _inputCommentView is set when this returns.
        /// </summary>
        private void CreateWindow()
        {
            logger.Trace("DocumentDataStore.CreateWindow()");

            if (_inputCommentView == null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() => {
                    // Create the window
                    _inputCommentView = new InputCommentView();
                    // The window gets this store as its DataContext, and its Closed event routes
                    // to UserComment_Closed.
                    _inputCommentView.DataContext = this;
                    _inputCommentView.Closed += new EventHandler(UserComment_Closed);
                });
            }
        }

        private string _userComment;
        public string UserComment
        {
            get { return _userComment; }
            set { _userComment = value; }
        }

        /// <summary>
        /// True only while the window exists and is shown.
        /// </summary>
        private bool WaitingForUserComment()
        {
            return (_inputCommentView != null) && (_inputCommentView.IsVisible);
        }

        private void HideUserCommentDialog()
        {
            logger.Trace("DocumentDataStore.HideUserCommentDialog()");
            // Invoke is synchronous, so the close has finished before the field is cleared below.
            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                if (_inputCommentView != null)
                {
                    // The window is closed without its Closed handler, so closing never re-enters
                    // UserComment_Closed and the window is released.
                    _inputCommentView.Closed -= UserComment_Closed;
                    _inputCommentView.Close();
                }
            });
            // The field is cleared so the next Show builds a fresh window.
            _inputCommentView = null;
        }

        /// <summary>
        /// Used when a flush ends the comment step: hides the window and drops any typed comment so
        /// it cannot attach to the next read.
        /// </summary>
        private void CancelUserCommentDialog()
        {
            logger.Trace("DocumentDataStore.CancelUserCommentDialog()");
            HideUserCommentDialog();
            UserComment = null;
        }

        /// <summary>
        /// Reuses the existing window or builds one, shows it on the dispatcher thread, then clears
        /// UserComment so the new read starts with no comment text.
        /// </summary>
        private void ShowUserCommentDialog()
        {
            logger.Trace("DocumentDataStore.ShowUserCommentDialog()");
            CreateWindow();
            System.Windows.Application.Current.Dispatcher.Invoke(() => {
                _inputCommentView.Show();
            });
            UserComment = null;
        }


        /// <summary>
        /// Clears the comment and flushes anything still pending from an earlier read or document
        /// before marking a new document as started. The flags are set after the flush because
        /// ProcessDocument resets _processingDocument and _processingComplete.
        /// </summary>
        public void DocumentPresent()
        {
            logger.Trace("DocumentDataStore.DocumentPresent()");
            UserComment = null;
            ProcessDocument();
            _processingComplete = false;
            _processingDocument = true;
        }

        /// <summary>
        /// Ends a scan by either asking for a comment, which leaves the flush to UserComment_Okay
        /// or the window closing, or flushing at once. Example: AddUserComment_BarCodes on and one
        /// barcode buffered shows the window; both settings off runs ProcessDocument here.
        /// </summary>
        public void ProcessingComplete()
        {
            logger.Trace("DocumentDataStore.ProcessingComplete()");
            _processingComplete = true;

            // If nothing is being processed, then don't do anything
            if (!_processingDocument)
            {
                logger.Trace("Nothing to process!");
                return;
            }

            // The MRZ only counts when it has raw text. _documentMrzData is filled by the
            // three-argument UpdateMrzDetails overload, which does not flush. Without a comment
            // setting, the record is flushed right away.
            if ((_configData.AddUserComment_MRZ && _documentMrzData != null && !String.IsNullOrEmpty(_documentMrzData.RawMrz)) ||
                (_configData.AddUserComment_BarCodes && (_barCodeInfoList.Count > 0 || _barCodeParserDataList.Count > 0)))
            {
                ShowUserCommentDialog();
            }
            else
            {
                ProcessDocument();
                
            }
        }

        public void ProcessingCancelled()
        {
            // While a finished document waits on an open comment window, a cancel is ignored so
            // the window is not closed under the user; its OK or close will flush.
            if (_processingDocument && _processingComplete && WaitingForUserComment())
            {
                return;
            }
            _processingComplete = true;

            // If nothing is being processed, then don't do anything
            if (!_processingDocument)
            {
                logger.Trace("Nothing to process!");
                return;
            }

            ProcessDocument();
        }

        /// <summary>
        /// Saves through SaveDocument only when raw or parsed data exists, then raises
        /// MsrDetailsUpdated; the buffers and _processingMsr are reset in every case, so a call
        /// with nothing pending only resets state.
        /// </summary>
        private void ProcessMsr()
        {
            logger.Trace("DocumentDataStore.ProcessMsr()");
            if ((_msrRawData != null) || (_msrData != null))
            {
                // Save the data for later viewing
                ISaveDocument savedDocument = new SaveDocument(_configData);
                savedDocument.Save(_msrRawData, _msrData, _userComment);

                if (MsrDetailsUpdated != null)
                {
                    MsrDetailsUpdated(_msrRawData, _msrData, UserComment);
                }
            }
            _msrRawData = null;
            _msrData = null;
            _processingMsr = false;
        }

        /// <summary>
        /// Same pattern as ProcessMsr, for the standalone MRZ read.
        /// </summary>
        private void ProcessMrz()
        {
            logger.Trace("DocumentDataStore.ProcessMrz()");
            if ((_mrzRawData != null) || (_mrzData != null))
            {
                // Save the data for later viewing
                ISaveDocument savedDocument = new SaveDocument(_configData);
                savedDocument.Save(_mrzRawData, _mrzData, _userComment);

                if (MrzDataUpdated != null)
                {
                    MrzDataUpdated(_mrzData, UserComment, _mrzSpan);
                }
            }
            _mrzRawData = null;
            _mrzData = null;
            _processingMrz = false;
        }

        /// <summary>
        /// Raises the event only for a real card type; nothing is saved here.
        /// </summary>
        private void ProcessSmartCard()
        {
            logger.Trace("DocumentDataStore.ProcessSmartCard()");
            if ((_cardType != DeviceCardType.NONE) && (SmartCardDetailsUpdated != null))
            {
                SmartCardDetailsUpdated(_cardType, _atr, UserComment);
            }

            _cardType = DeviceCardType.NONE;
            _atr = null;
            _processingSmartCard = false;
        }

        /// <summary>
        /// Flushes the standalone buffers first, then, only inside a document, raises barcodes,
        /// parser data, document MRZ and validation in that order, optionally saves a PDF and
        /// clears each buffer. It ends by closing the window and clearing the comment, so every
        /// event above still sees the comment.
        /// </summary>
        private void ProcessDocument()
        {
            logger.Trace("DocumentDataStore.ProcessDocument()");

            ProcessMsr();
            ProcessMrz();
            ProcessSmartCard();

            if (_processingDocument)
            {
                _processingDocument = false;
                if ((BarCodeDetailsUpdated != null) && (_barCodeInfoList.Count > 0))
                {
                   BarCodeDetailsUpdated(_barCodeInfoList,  UserComment);
                }
                _barCodeInfoList.Clear();

                if ((BarcodeParserUpdated != null) && (_barCodeParserDataList.Count > 0))
                {
                    BarcodeParserUpdated(_barCodeParserDataList, UserComment);
                }
                _barCodeParserDataList.Clear();

                if ((MrzDataUpdated != null) && (_documentMrzData != null))
                {
                    MrzDataUpdated(_documentMrzData, UserComment, _mrzDetailsListSpan);
                }
                _documentMrzData = null;

               
                if ((ValidationUpdated != null) && (_validationData != null))
                {
                    ValidationUpdated(_validationData, _userComment);
                }

                // SaveTheDocument receives the comment before CancelUserCommentDialog clears it
                // below.
                if (_configData.SavePDFByDefault)
                    _videoOCRWrapper.SaveTheDocument(false, _userComment);

                _validationData = null;

            }

            // Hide the window
            CancelUserCommentDialog();

            _processingComplete = false;
        }

        /// <summary>
        /// Called before a new standalone read is stored. If an earlier read still waits for a
        /// comment, its window is cancelled, so that read is flushed with a null comment; the three
        /// flushes then empty all standalone buffers.
        /// </summary>
        private void ProcessNonIDCardData()
        {
            if (_processingSmartCard || _processingMsr || _processingMrz)
            {
                CancelUserCommentDialog();
            }

            ProcessSmartCard();
            ProcessMsr();
            ProcessMrz();
        }

        /// <summary>
        /// While a document is in progress, or the MSR comment setting is off, the read is flushed
        /// at once; otherwise it is held and the window is shown. The window is cancelled only
        /// outside a document, since during a document it may be waiting for the document's
        /// comment.
        /// </summary>
        public void UpdateMsrDetails(MsrRawData msrRawData, MsrData msrData)
        {
            logger.Trace("DocumentDataStore.UpdateMsrDetails()");
            ProcessNonIDCardData();
            _msrRawData = msrRawData;
            _msrData = msrData;
            if (_processingDocument || !_configData.AddUserComment_MSR)
            {
                if (!_processingDocument)
                {
                    CancelUserCommentDialog();
                }
                ProcessMsr();
            }
            else
            {
                ShowUserCommentDialog();
                _processingMsr = true;
            }
        }

        /// <summary>
        /// Same flow as UpdateMsrDetails, for a standalone MRZ read, with the span kept for
        /// MrzDataUpdated.
        /// </summary>
        public void UpdateMrzDetails(MsrRawData mrzRawData, MrzData mrzData, TimeSpan span)
        {
            logger.Trace("DocumentDataStore.UPdateMrzDetails(MsrRawData mrzRawData, MrzData mrzData, TimeSpan span)");
            ProcessNonIDCardData();
            _mrzRawData = mrzRawData;
            _mrzData = mrzData;
            _mrzSpan = span;
            if (_processingDocument || !_configData.AddUserComment_MRZ)
            {
                if (!_processingDocument)
                {
                    CancelUserCommentDialog();
                }
                ProcessMrz();
            }
            else
            {
                ShowUserCommentDialog();
                _processingMrz = true;
            }
        }

        public void UpdateSmartCardDetails(DeviceCardType cardType, String atr)
        {
            logger.Trace("DocumentDataStore.UpdateSmartCardDetails()");
            // A NONE card type or empty ATR returns before anything is flushed, so such an update
            // leaves pending reads untouched.
            if ((cardType == DeviceCardType.NONE) || (String.IsNullOrEmpty(atr)))
            {
                return;
            }

            ProcessNonIDCardData();
            _cardType = cardType;
            _atr = atr;
            if (_processingDocument || !_configData.AddUserComment_SmartCard)
            {
                if (!_processingDocument)
                {
                    CancelUserCommentDialog();
                }
                ProcessSmartCard();
            }
            else
            {
                ShowUserCommentDialog();
                _processingSmartCard = true;

            }
        }

        /// <summary>
        /// This only stores the document's data, apart from a standalone MRZ read, with no flush
        /// and no dialog. The data waits for ProcessDocument.
        /// </summary>
        public void UpdateMrzDetails(MrzData mrzData, TimeSpan span, AdditionalMrzData additionalData)
        {
            logger.Trace("DocumentDataStore.UpdateMrzDetails(MrzData mrzData, TimeSpan span)");

            _documentMrzData = mrzData;
            _mrzDetailsListSpan = span;
        }

        public void UpdateFaceReqInfo(bool matchStatus, float matchScore)
        {
        }

        /// <summary>
        /// Merges new barcodes into the document buffer, checking each against the growing list
        /// with Contains, which uses the type's Equals, so repeats within one call or across calls
        /// are added once. Example: buffer [A] and input [A, B, B] give [A, B].
        /// </summary>
        public void UpdateBarCodeDetails(List<BarCodeInfo> barCodeInfoList)
        {
            logger.Trace("DocumentDataStore.UpdateBarCodeDetails()");
            foreach (BarCodeInfo barCodeInfo in barCodeInfoList)
            {
                if (!_barCodeInfoList.Contains(barCodeInfo))
                {
                    _barCodeInfoList.Add(barCodeInfo);
                }
            }
        }

        /// <summary>
        /// Same merge as UpdateBarCodeDetails, for parser results.
        /// </summary>
        public void UpdateBarcodeParserData(List<BarCodeParserData> barCodeParserDataList)
        {
            logger.Trace("DocumentDataStore.UpdateBarcodeParserData()");
            foreach (BarCodeParserData data in barCodeParserDataList)
            {
                if (!_barCodeParserDataList.Contains(data))
                {
                    _barCodeParserDataList.Add(data);
                }
            }
        }

        /// <summary>
        /// Only the latest validation result is kept; ProcessDocument raises and clears it.
        /// </summary>
        public void UpdateValidation(ValidationClass validationData)
        {
            logger.Trace("DocumentDataStore.UpdateValidation()");
            _validationData = validationData;
        }
        #region User Comment Interface
        /// <summary>
        /// Flushes when the read is standalone or the document scan has ended; while a scan is
        /// still running the window is only hidden and the flush waits for ProcessingComplete. If
        /// the flush already closed the window, HideUserCommentDialog finds the field null and
        /// closes nothing.
        /// </summary>
        public void UserComment_Okay()
        {
            logger.Trace("DocumentDataStore.UserComment_Okay(): UserComment = '" + UserComment + "'");
            if (!_processingDocument || _processingComplete)
            {
                ProcessDocument();
            }

            HideUserCommentDialog();
        }

        /// <summary>
        /// The comment is cleared before the OK path, so the flush proceeds with a null comment.
        /// </summary>
        public void UserComment_Cancel()
        {
            UserComment = null;
            UserComment_Okay();
        }

        public void UserComment_Closed(object sender, EventArgs e)
        {
            // A closed WPF window cannot be shown again, so the field is dropped first (nothing
            // closes it twice) and CreateWindow builds a new one. The flush below runs whatever
            // the document state.
            _inputCommentView = null;
            // When UserComment_Cancel has already flushed, ProcessDocument finds every buffer
            // empty and raises no event a second time.
            UserComment_Cancel();
            ProcessDocument();
        }
        #endregion
    }
}
