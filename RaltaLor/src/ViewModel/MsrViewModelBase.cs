/*
 * Wraps a native magnetic stripe and MRZ reader for data binding. The constructor registers two
 * callbacks with MsrDllMethods and may enable the reader at once. The connection callback tracks
 * the connected and enabled flags and reports device names. The data callback clears the previous
 * read, asks the library for the packet type, and then pulls either card track fields or passport
 * MRZ fields into bindable properties. Each read then raises MsrDetailsUpdated or
 * MrzDetailsUpdated. Dispose unregisters both callbacks by registering null.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using RaltaLor.Model;
using RaltaLor.DataAccess;
using NLog;

namespace RaltaLor.ViewModel
{
    public class MsrViewModelBase : ViewModelBase, IDisposable
    {
        public delegate void DeviceConnected(string deviceName);

        public delegate void MrzDetailsUpdatedEvent(MsrRawData mrzRawData, MrzData mrzData, TimeSpan timeTaken);

        public delegate void MsrDetailsUpdatedEvent(MsrRawData msrRawData, MsrData msrData);

        private bool _readerEnabled;
        /// <summary>
        /// Like every property here, the setter raises OnPropertyChanged on each assignment, even
        /// when the value does not change.
        /// </summary>
        public bool ReaderEnabled
        {
            get { return _readerEnabled; }
            set
            {
                _readerEnabled = value;
                OnPropertyChanged("ReaderEnabled");
            }
        }

        private bool _readerConnected;
        public bool ReaderConnected
        {
            get { return _readerConnected; }
            set
            {
                _readerConnected = value;
                OnPropertyChanged("ReaderConnected");
            }
        }

        /// <summary>
        /// Set once by the constructor from initialiseReader; false means setup threw and the
        /// callbacks may not be registered.
        /// </summary>
        public readonly bool Initialised;

        private string _status;
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        public event DeviceConnected DeviceConnectedEvent;

        private string _dataType;

        public string DataType
        {
            get { return _dataType; }
            set
            {
                _dataType = value;
                OnPropertyChanged("DataType");
            }
        }

        private MsrRawData _msrRawData = new MsrRawData();

        public MsrRawData MsrRawData
        {
            get { return _msrRawData; }
            set
            {
                _msrRawData = value;
                OnPropertyChanged("MsrRawData");
            }
        }

        /// <summary>
        /// Public field; writing it directly, rather than through MsrData, sends no change
        /// notification.
        /// </summary>
        public MsrData _msrData = new MsrData();

        public MsrData MsrData
        {
            get { return _msrData; }
            set
            {
                _msrData = value;
                OnPropertyChanged("MsrData");
            }
        }

        public MrzData _mrzData = new MrzData();

        public MrzData MrzData
        {
            get { return _mrzData; }
            set
            {
                _mrzData = value;
                OnPropertyChanged("MrzData");
            }
        }

        private MrzFailureStatus _mrzFailureStatus;
        public MrzFailureStatus MrzFailureStatus
        {
            get { return _mrzFailureStatus; }
            set
            {
                _mrzFailureStatus = value;
                OnPropertyChanged("MrzFailureStatus");
            }
        }

        private bool _showMSR;
        public bool ShowMSR
        {
            get { return _showMSR; }
            set
            {
                _showMSR = value;
                OnPropertyChanged("ShowMSR");
            }
        }

        private bool _showMRZ;
        public bool ShowMRZ
        {
            get { return _showMRZ; }
            set
            {
                _showMRZ = value;
                OnPropertyChanged("ShowMRZ");
            }
        }

        public event MrzDetailsUpdatedEvent MrzDetailsUpdated;

        public event MsrDetailsUpdatedEvent MsrDetailsUpdated;

        private Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Held in fields so the delegate objects passed to the native registration calls stay
        /// referenced for this object's lifetime; a temporary delegate could be collected while
        /// native code still calls it.
        /// </summary>
        private MsrDllMethods.MsrDelegate _msrDelegate;
        private MsrDllMethods.MsrConnectionDelegate _msrConnectionDelegate;

        // Video OCR
        private readonly VideoOCRWrapper _videoOCRWrapper;

        // Constructor, called by VideoOCR.
        public MsrViewModelBase(VideoOCRWrapper videoOCRWrapper, DeviceConnected deviceConnected)
        {

            // The wrapper must be set before initialiseReader, which reads its configuration and
            // later supplies MRZ timing and failure text.
            _videoOCRWrapper = videoOCRWrapper;
            DeviceConnectedEvent = deviceConnected;
            _msrDelegate = msrCallback;
            _msrConnectionDelegate = msrConnectionCallback;
            // Gives every bound property a non-null empty value before any callback can fire.
            ClearData();
            Initialised = initialiseReader();
        }

        public bool initialiseReader()
        {
            _logger.Info("initialiseReader()+");
            var result = false;
            try
            {
                uint parameter = 0;
                // Must run before the callbacks are registered and before EnableMsr.
                MsrDllMethods.InitialiseMsr(true); //433971 - changed the sound available to true, so sound options appear in the software.
                MsrDllMethods.RegisterMsrCallback(_msrDelegate, ref parameter);
                MsrDllMethods.RegisterMsrConnectionCallback(_msrConnectionDelegate, ref parameter);

                if (_videoOCRWrapper.GetConfiguration().AutomaticStartup)
                {
                    ReaderEnabled = MsrDllMethods.EnableMsr();
                    // Calls the connection callback by hand, using the enable result as the
                    // connection status. A failed enable therefore runs the disconnected path:
                    // DeviceConnectedEvent receives null and the data is cleared.
                    msrConnectionCallback(ref parameter, ReaderEnabled);
                }
                result = true;
            }
            catch (Exception ex)
            {
                // Any failure is only logged, so the constructor still completes, with Initialised
                // left false.
                _logger.Info("initialiseReader(), error: " + ex.Message);
            }
            _logger.Info("initialiseReader()-");
            return result;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against a second Dispose call unregistering the callbacks again.
            if (!_disposed)
            {
                _disposed = true;
                // Dropped first so that no connection notice reaches the subscriber during or
                // after teardown.
                DeviceConnectedEvent = null;
                uint parameter = 0;
                try
                {
                    // Registering null replaces the handlers, so the native side stops calling
                    // into this object. Errors here are swallowed so teardown always reaches the
                    // base Dispose.
                    MsrDllMethods.RegisterMsrCallback(null, ref parameter);
                    MsrDllMethods.RegisterMsrConnectionCallback(null, ref parameter);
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

        private void ClearData()
        {
            ShowMRZ = false;
            ShowMSR = false;
            // Resetting both Show flags ensures that only the section filled by the next read
            // becomes visible.
            DataType = "";
            MsrRawData = new MsrRawData();
            MsrData = new MsrData();
            MrzData = new MrzData();
            MrzFailureStatus = new MrzFailureStatus();
        }
        private void UpdateMsrData()
        {
            ShowMSR = true;
            MsrRawData = new MsrRawData
            {
                LineOneData = MsrDllMethods.GetTrackOneData(),
                LineTwoData = MsrDllMethods.GetTrackTwoData(),
                LineThreeData = MsrDllMethods.GetTrackThreeData()
            };

            var msrData = new MsrData
            {
                AccountNumber = MsrDllMethods.GetAccountNumber(),
                CardHolder = MsrDllMethods.GetCardHolder(),
                ExpiryDate = MsrDllMethods.GetExpiryDate(),
                ServiceCode = MsrDllMethods.GetServiceCode(),
                PVV = MsrDllMethods.GetPvv(),
                DiscretionaryData = MsrDllMethods.GetDiscretionaryData()
            };

            //Fix for ZENRENEX-49, strip off multiple spaces from the cardholder name
            msrData.CardHolder = MsrData.ParseCardHolder(msrData.CardHolder);

            // The ExpiryDate != null check comes first so that Length is not read on a null value.
            if (msrData.ExpiryDate != null && msrData.ExpiryDate.Length >= 2)
            {
                // Moves the last two characters in front of the rest with a slash between, so
                // "2512" becomes "12/25". A null value, or one shorter than two characters, is
                // kept as it came.
                msrData.ExpiryDate = msrData.ExpiryDate.Substring(2) + "/" +  msrData.ExpiryDate.Substring(0, msrData.ExpiryDate.Length - 2);
            }

            MsrData = msrData;

            // Passes the backing fields, which hold the values assigned just above.
            if (MsrDetailsUpdated != null) MsrDetailsUpdated(_msrRawData, _msrData);
        }

        private void UpdateMrzData()
        {
            ShowMRZ = true;
            MsrRawData = new MsrRawData
            {
                LineOneData = MsrDllMethods.GetLineOneData(),
                LineTwoData = MsrDllMethods.GetLineTwoData(),
                LineThreeData = MsrDllMethods.GetLineThreeData()
            };

            // The three raw lines go to the constructor, and the parsed fields from the library
            // are then set over them.
            MrzData = new MrzData(MsrRawData.LineOneData, MsrRawData.LineTwoData, MsrRawData.LineThreeData)
            {
                Type = MsrDllMethods.GetDocumentType(),
                DocumentNumber = MsrDllMethods.GetDocumentNumber(),
                FirstName = MsrDllMethods.GetFirstName(),
                LastName = MsrDllMethods.GetLastName(),
                DateOfBirth = MsrDllMethods.GetDateOfBirth(),
                DateOfExpiry = MsrDllMethods.GetDateOfExpiry(),
                IssuingState = MsrDllMethods.GetIssuingState(),
                Nationality = MsrDllMethods.GetNationality(),
                Gender = MsrDllMethods.GetGender(),
                OptionalDataOne = MsrDllMethods.GetOptionalDataOne(),
                OptionalDataTwo = MsrDllMethods.GetOptionalDataTwo()
            };

            // The failure status is a bit mask. Each flag below is true when its bit is set, so
            // several flags can be true for one read.
            var iFailure = MsrDllMethods.GetMrzFailureStatus();

            MrzFailureStatus = new MrzFailureStatus
            {
                InvalidNumber = ((iFailure & 0x0008000) != 0),
                Unrecognised = ((iFailure & 0x00001000) != 0),
                DocumentNumber = ((iFailure & 0x00000001) != 0),
                DateOfBirth = ((iFailure & 0x00000002) != 0),
                DateOfExpiry = ((iFailure & 0x00000004) != 0),
                Overall = ((iFailure & 0x00000008) != 0)
            };
            
            if (iFailure == 0)
            {
                // A zero mask means no failure bits are set, so no failure text is attached.
                MrzData.FailureStatus = null;
            }
            else 
            {
                MrzData.FailureStatus =  _videoOCRWrapper.InterpretBadMrz(iFailure);
            }

            // The value is read as seconds; for example, 1.5 becomes a TimeSpan of 1.5 seconds in
            // the event.
            double timeTaken = _videoOCRWrapper.GetMrzTime();

            if (MrzDetailsUpdated != null) MrzDetailsUpdated(_msrRawData, _mrzData, TimeSpan.FromSeconds(timeTaken));
        }

        public void ReaderEnable ()
        {
            
            // Does nothing when the reader is already flagged enabled. Otherwise the flag takes
            // the library's result, so it stays false if enabling fails.
            if (!ReaderEnabled)
            {
                ReaderEnabled = MsrDllMethods.EnableMsr();
            }
        }

        public void ReaderDisable()
        {

            if (ReaderEnabled)
            {

                // A successful DisableMsr returns true, which makes the flag false. The data is
                // cleared whether or not the disable succeeded.
                ReaderEnabled = !MsrDllMethods.DisableMsr();
                ClearData();
            }
        }

        /// <summary>
        /// Runs when the native library reports a change in the connection, and also once from
        /// initialiseReader.
        /// </summary>
        private void msrConnectionCallback(ref uint Parameter, bool connectionStatus)
        {
            ReaderConnected = connectionStatus;

            if (ReaderConnected)
            {
                // Get the Device Name
                if (DeviceConnectedEvent != null)
                {
                    string deviceName = MsrDllMethods.GetDeviceName();
                    // The name is upper-cased before the check, so any device name containing
                    // "atom" in any case raises no event.
                    if (!deviceName.ToUpper().Contains("ATOM"))
                    {
                        DeviceConnectedEvent(deviceName);
                    }
                }
            }
            else 
            {
                // A disconnect also clears the enabled flag, so ReaderEnable will call EnableMsr
                // again after the device reconnects.
                ReaderEnabled = false;
                // A null device name tells the subscriber that the reader is gone.
                if (DeviceConnectedEvent != null) DeviceConnectedEvent(null);
                ClearData();
            }
        }
        private void msrCallback(ref uint Parameter, [MarshalAs(UnmanagedType.LPStr)] StringBuilder data, Int32 dataSize)
        {
            // Cleared before the new packet is read, so fields from a card read never linger
            // beside MRZ fields, and the reverse.
            ClearData();
            var packetType = MsrDllMethods.GetPacketType();
            // Exposes the enum member name, for example "MRZ".
            DataType = packetType.ToString();

            // Every packet type other than MRZ is treated as card stripe data.
            if (packetType == MsrDllMethods.PacketType.MRZ)
            {
                UpdateMrzData();
            }
            else 
            {
                UpdateMsrData();
            }
        }

        public string DeviceName
        {
            // Asks the library on every read, and raises no change notification when the device
            // changes.
            get { return MsrDllMethods.GetDeviceName(); }
        }

    }
}
