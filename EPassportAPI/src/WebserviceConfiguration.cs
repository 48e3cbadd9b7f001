/*
 * Describes how to reach a web service: URL, connect timeout, and which SSL implementation to use
 * along with its settings. Each of the three factory methods fills every field, setting the fields
 * that belong to the other implementations to null or false, so the resulting object carries only
 * the settings of its chosen SSLImplementation. An object built with new and filled by hand skips
 * that clearing, so stale fields from another implementation can remain set.
 */
using System.Runtime.InteropServices;

namespace EPassportAPI
{
    public class WebserviceConfiguration
    {
        public string Url;
        public SSLImplementation SSLImplementation;

        public string OpenSSLClientKeyFilename;
        public string OpenSSLClientKeyPassword;
        public string OpenSSLServerCertificateFilename;
        /// <summary>
        /// Only the OpenSSL factory sets this to anything but false.
        /// </summary>
        public bool OpenSSLSkipHostnameCheck;

        public string WindowsINetAPIClientCertificateSubjectName;
        public string WindowsINetAPIClientCertificateIssuerName;

        /// <summary>
        /// Passed through unchanged by every factory; no unit is recorded here.
        /// </summary>
        public int ServiceConnectTimeout;

        /// <summary>
        /// Plain HTTP: SSLImplementation.None, with all client key, server certificate and Windows
        /// certificate fields null and hostname skipping off.
        /// </summary>
        public static WebserviceConfiguration CreateHttpConfiguration(string url, int timeout)
        {
            WebserviceConfiguration cfg = new WebserviceConfiguration();
            cfg.Url = url;
            cfg.SSLImplementation = SSLImplementation.None;
            cfg.OpenSSLClientKeyFilename = null;
            cfg.OpenSSLClientKeyPassword = null;
            cfg.OpenSSLServerCertificateFilename =  null;
            cfg.OpenSSLSkipHostnameCheck = false;
            cfg.WindowsINetAPIClientCertificateSubjectName = null;
            cfg.WindowsINetAPIClientCertificateIssuerName = null;
            cfg.ServiceConnectTimeout = timeout;
            return cfg;
        }

        /// <summary>
        /// OpenSSL: takes the client key file and password, the server certificate file and the
        /// hostname-check switch, and clears the Windows certificate names.
        /// </summary>
        public static WebserviceConfiguration CreateOpenSSLConfiguration(
            string url,
            string clientKeyFilename,
            string clientKeyPassword,
            string serverCertificateFilename,
            [MarshalAs(UnmanagedType.U1)] bool skipHostnameCheck,
            int timeout)
        {
            WebserviceConfiguration cfg = new WebserviceConfiguration();
            cfg.Url = url;
            cfg.SSLImplementation = SSLImplementation.OpenSSL;
            cfg.OpenSSLClientKeyFilename = clientKeyFilename;
            cfg.OpenSSLClientKeyPassword = clientKeyPassword;
            cfg.OpenSSLServerCertificateFilename = serverCertificateFilename;
            cfg.OpenSSLSkipHostnameCheck = skipHostnameCheck;
            cfg.WindowsINetAPIClientCertificateSubjectName = null;
            cfg.WindowsINetAPIClientCertificateIssuerName = null;
            cfg.ServiceConnectTimeout = timeout;
            return cfg;
        }

        /// <summary>
        /// WindowsINetAPI: names the client certificate by subject and issuer, and clears every
        /// OpenSSL field.
        /// </summary>
        public static WebserviceConfiguration CreateWindowsINetAPIConfiguration(
            string url,
            string clientCertificateSubjectName,
            string clientCertificateIssuerName,
            int timeout)
        {
            WebserviceConfiguration cfg = new WebserviceConfiguration();
            cfg.Url = url;
            cfg.SSLImplementation = SSLImplementation.WindowsINetAPI;
            cfg.OpenSSLClientKeyFilename = null;
            cfg.OpenSSLClientKeyPassword = null;
            cfg.OpenSSLServerCertificateFilename = null;
            cfg.OpenSSLSkipHostnameCheck = false;
            cfg.WindowsINetAPIClientCertificateSubjectName = clientCertificateSubjectName;
            cfg.WindowsINetAPIClientCertificateIssuerName = clientCertificateIssuerName;
            cfg.ServiceConnectTimeout = timeout;
            return cfg;
        }
    }
}
