using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using std;
using static EPassportAPI.NativeMethods;


namespace EPassportAPI
{
    public partial class Passport : IDisposable
    {
        private DisconnectMode m_dismode;

        unsafe private ho* m_passport;
        private Boolean m_idl;
        private PaceConfigSelectionDelegate m_paceConfigSelection;
        private CaConfigSelectionDelegate m_caConfigSelection;
        unsafe private SelectPaceInfoHandler* m_selectPaceInfoHandler;
        unsafe private SelectCaInfoHandler* m_selectCaInfoHandler;

        /// <summary>
        /// Releases the PACE handler and then disconnects the chip.
        /// </summary>
        private void disposeHandlers()
        {
            unsafe
            {
                SelectPaceInfoHandler* iph = m_selectPaceInfoHandler;
                if (iph != null)
                {
                    // The handler is invalidated before it is deleted, so native code no longer
                    // refers to it once its memory is gone; the field is cleared so a second
                    // Dispose finds nothing to release.
                    jj* obj = (jj*)iph;
                    EPassportAPI_invalidate_pace_info_handler(obj);
                    delete((void*)iph, 4U);
                    m_selectPaceInfoHandler = null;
                }
            }

            Disconnect();
        }

        /// <summary>
        /// This path is called from Dispose(false) and runs the same steps as disposeHandlers.
        /// </summary>
        private void finalizeHandlers()
        {
            unsafe
            {
                SelectPaceInfoHandler* iph = m_selectPaceInfoHandler;
                if (iph != null)
                {
                    jj* obj = (jj*)iph;
                    EPassportAPI_invalidate_pace_info_handler(obj);
                    delete((void*)iph, 4U);
                    m_selectPaceInfoHandler = null;
                }
            }

            Disconnect();
        }

        public PaceConfigSelectionDelegate SelectPaceConfigCallback
        {
            get { return m_paceConfigSelection; }
        }

        public CaConfigSelectionDelegate SelectCaConfigCallback
        {
            get { return m_caConfigSelection; }
        }

        /// <summary>
        /// The mode is read only inside Disconnect, so a change takes effect at the next
        /// disconnect, including the one made by Dispose.
        /// </summary>
        public DisconnectMode DisconnectMode
        {
            get { return m_dismode; }
            set { m_dismode = value; }
        }


        /// <summary>
        /// The size goes straight to the native library with no range check here.
        /// </summary>
        public void SetMaxAPDUSize(Int32 size)
        {
            unsafe
            {
                CheckError(ePassportAPISetMaxAPDUSize(m_passport, size));
            }
        }

        public void FinishChipAuthenticationMapping()
        {
            unsafe
            {
                CheckError(ePassportAPIFinishChipAuthenticationMapping(m_passport));
            }
        }

        public void PerformActiveAuthentication()
        {
            unsafe
            {
                CheckError(ePassportAPIPerformActiveAuthentication(m_passport));
            }
        }

        public void PerformChipAuthentication()
        {
            unsafe
            {
                CheckError(ePassportAPIPerformChipAuthentication(m_passport));
            }
        }

        /// <summary>
        /// Bit 2 enforces static binding and bit 4 uses DG1 for the IDPICC. For example, passing
        /// true and true gives flags 6.
        /// </summary>
        public void PerformTerminalAuthentication([MarshalAs(UnmanagedType.U1)] bool enforceStaticBinding, [MarshalAs(UnmanagedType.U1)] bool useDg1ForIDPICC)
        {
            unsafe
            {
                UInt32 flags = 0;
                if (enforceStaticBinding)
                    flags |= 2U;
                if (useDg1ForIDPICC)
                    flags |= 4U;

                CheckError(ePassportAPIPerformTerminalAuthentication2(m_passport, flags));
            }
        }

        /// <summary>
        /// Runs terminal authentication with neither option set, which gives flags 0.
        /// </summary>
        public void PerformTerminalAuthentication()
        {
            PerformTerminalAuthentication(false, false);
        }

        /*
         * Retrieve list of available document datagroups.
         */
        public Int32[] GetAvailableDatagroups()
        {
            return GetAvailableDatagroups(FileType.Unknwon);
        }

        /*
           Verify if the signature of <data> (which can be an EF_SOD or EF_COM container) matches the included data.
           if fetchCSCACertificate is true, this function will perform the following steps:
           - Fetch the Country Signing CA certificate via LDAP
           - Verify if the Country Signing CA certificate was used to sign the Document Signer Certificate
           - Perform a Certificate Revocation List lookup on the Document Signer Certificate

           If fetchCSCACertificate is false, the function will return a SignatureValidationResult in which unchecked results are marked as CheckResult.Unchecked 
        */
        public static SignatureValidationResult CheckFileSignature(FileType type, byte[] data, [MarshalAs(UnmanagedType.U1)] bool fetchCSCACertificate)
        {
            // Non-IDL variant. CheckIdlFileSignature differs only by passing true as the last
            // argument.
            return CheckFileSignature(type, data, fetchCSCACertificate, false);
        }

        public static SignatureValidationResult CheckIdlFileSignature(FileType type, byte[] data, [MarshalAs(UnmanagedType.U1)] bool fetchCSCACertificate)
        {
            return CheckFileSignature(type, data, fetchCSCACertificate, true);
        }

        /// <summary>
        /// The handle is nulled after it is freed, so a repeat call does nothing.
        /// </summary>
        unsafe internal void Disconnect()
        {
            if (m_passport != null)
            {
                // The mode is read here rather than cached, so the current DisconnectMode value
                // applies.
                EPassportAPIDisconnectMode mode = GetDisconnectMode();
                ePassportAPIFreePassport(m_passport, mode);
                m_passport = null;
            }
        }

        /// <summary>
        /// Maps the public enum to the native one. Any unlisted value falls back to leaving the
        /// card powered.
        /// </summary>
        internal EPassportAPIDisconnectMode GetDisconnectMode()
        {
            switch (m_dismode)
            {
                case DisconnectMode.LeaveCardPowered:
                    return EPassportAPIDisconnectMode.EPassportAPIDisconnectModeLeaveCardPowered;
                case DisconnectMode.ResetCard:
                    return EPassportAPIDisconnectMode.EPassportAPIDisconnectModeResetCard;
                case DisconnectMode.UnpowerCard:
                    return EPassportAPIDisconnectMode.EPassportAPIDisconnectModeUnpowerCard;
                case DisconnectMode.EjectCard:
                    return EPassportAPIDisconnectMode.EPassportAPIDisconnectModeEjectCard;
                default:
                    // default: do nothing
                    return EPassportAPIDisconnectMode.EPassportAPIDisconnectModeLeaveCardPowered;
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                disposeHandlers();
            else
            {
                finalizeHandlers();
            }
        }

        /// <summary>
        /// SuppressFinalize comes after cleanup, so the GC does not run a finalizer on this object
        /// later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
