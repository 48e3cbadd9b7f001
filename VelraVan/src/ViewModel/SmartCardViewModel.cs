using System;
using System.Runtime.InteropServices;
using RaltaLor.DataAccess;
using RaltaLor.Model;
using RaltaLor.ViewModel;

namespace VelraVan.ViewModel
{
    /// <summary>
    /// Listens to the smart-card reader's driver: a card put in raises SmartCardDetailsUpdated with
    /// its kind and its ATR as hex text, a card taken out raises it with NONE and no ATR.
    /// </summary>
    public sealed class SmartCardViewModel : ViewModelBase, IDisposable
    {
        public delegate void SmartCardDetailsUpdatedEvent(DeviceCardType cardType, string atr);

        public event SmartCardDetailsUpdatedEvent SmartCardDetailsUpdated;

        /// <summary>
        /// The driver keeps only a pointer to the callback, so the delegate lives in this field.
        /// </summary>
        private readonly SmartCardDllMethods.ScDelegate _scDelegate;

        public SmartCardViewModel()
        {
            _scDelegate = SmartCardCallback;
            uint parameter = 0;
            SmartCardDllMethods.InitialiseSc();
            SmartCardDllMethods.RegisterScCallback(_scDelegate, ref parameter);
        }

        private void SmartCardCallback(ref uint parameter, bool connectionStatus, DeviceCardType currentCardType)
        {
            string atr = string.Empty;
            if (connectionStatus)
            {
                byte[] atrBytes = new byte[SmartCardDllMethods.GetAtrDataLength()];
                Marshal.Copy(SmartCardDllMethods.GetAtrData(), atrBytes, 0, atrBytes.Length);
                atr = BitConverter.ToString(atrBytes).Replace('-', ' ');
            }
            if (SmartCardDetailsUpdated != null)
            {
                SmartCardDetailsUpdated(connectionStatus ? currentCardType : DeviceCardType.NONE, atr);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                SmartCardDetailsUpdated = null;
                SmartCardDllMethods.ScRelease();
                base.Dispose(disposing);
            }
        }
    }
}
