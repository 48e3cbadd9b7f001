using System;
using System.Linq;
using System.Runtime.InteropServices;
using std;
using static EPassportAPI.NativeMethods;

namespace EPassportAPI
{
    public partial class Framework : IDisposable
    {

        unsafe private LoggingHandler* m_logger;
        unsafe private hp* m_custom_readers;
        unsafe private TerminalAuthenticationHandler* m_ta_handler;
        private bool m_initialized;

        /// <summary>
        /// m_initialized is cleared before Init runs, and Init receives the callback, the flags and
        /// 0.
        /// </summary>
        unsafe public Framework(LoggingCallback log, LoggingFlags flags)
        {
            m_initialized = false;
            Init(log, flags, 0);
        }

        private void disposeHandlers()
        {
            finalizeHandlers();
        }

        // C#-style public methods

        public void InitTerminalAuthenticationLocalStorage()
        {
            unsafe
            {
                CheckError(ePassportAPIInitTerminalAuthenticationLocalStorage());
            }
        }

        public void InitTerminalAuthenticationCallbackInterface(TerminalAuthenticationCallback cb)
        {
            // Calls the two-argument overload with false as the second argument.
            InitTerminalAuthenticationCallbackInterface(cb, false);
        }

        public void ClearTerminalAuthenticationInterface()
        {
            unsafe
            {
                CheckError(ePassportAPIClearTerminalAuthenticationInterface());
            }
        }

        /* Init the local storage for certificates and CRLs needed for passive authentication.
         * Fetching of CSCA certificates and CRLs can still be disabled with
         * EPassportAPIPassiveAuthFeatures function
         */
        public void InitPassiveAuthenticationLocalStorage()
        {
            unsafe
            {
                CheckError(ePassportAPIInitPassiveAuthenticationLocalStorage());
            }
        }

        public void ClearPassiveAuthenticationInterface()
        {
            unsafe
            {
                CheckError(ePassportAPIClearPassiveAuthenticationInterface());
            }
        }

        /* Returns an interface to a CertificateDatabase, which can be used to
         * fetch Master Lists, Certificates and Revocation Lists from the database.
         *
         * Requires: PassiveAuthentication interface must be initialized with
         * EPassportAPIInitPassiveAuthenticationLocalStorage and either
         * EPassportAPICreateLDAPPassiveAuthRecordHandler or
         * EPassportAPICreateSSLPassiveAuthRecordHandler
         */

        public CertificateDatabase GetCertificateDatabase()
        {
            // Each call creates a new CertificateDatabase bound to this Framework, and nothing is
            // cached.
            return new CertificateDatabase(this);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call finalizeHandlers, so cleanup is the same whether it comes from
            // Dispose or from the finalizer.
            if (disposing)
                finalizeHandlers();
            else
            {
                finalizeHandlers();
            }
        }

        /// <summary>
        /// SuppressFinalize comes after cleanup, so no finalizer runs on this object later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
