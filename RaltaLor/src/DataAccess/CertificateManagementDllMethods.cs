using System.Runtime.InteropServices;

namespace RaltaLor.DataAccess
{
  /// <summary>
  /// Managed entry points to the native certificate import component; InitialiseCertificateImport
  /// must run before the others and CertificateImportRelease on quit.
  /// </summary>
  public static class CertificateManagementDllMethods
  {
    #region Methods

    /// <summary>
    /// Common method to start the Certificate Import
    /// </summary>
    public static void InitialiseCertificateImport()
    {
      NativeMethods.InitialiseCertificateImport();
    }

    /// <summary>
    /// Common method to release primary Certificate Import
    /// Must always be called on quit
    /// </summary>
    public static void CertificateImportRelease()
    {
      NativeMethods.CertificateImportRelease();
    }

    /// <summary>
    /// Method to open the primary Certificate Import database
    /// </summary>
    /// <param name="certificateDatabaseDirectory"></param>
    /// <returns></returns>
    public static bool OpenCertificateDatabase(string certificateDatabaseDirectory)
    {
      return NativeMethods.OpenCertificateDatabase(certificateDatabaseDirectory);
    }

    /// <summary>
    /// Method to facilitate import of certificates
    /// </summary>
    /// <param name="certificateDirectory"></param>
    /// <returns></returns>
    public static bool ImportCertificates(string certificateDirectory)
    {      
      return NativeMethods.ImportCertificates(certificateDirectory);
    }

    /// <summary>
    /// Method to facilitate import of Master List
    /// </summary>
    /// <param name="masterListDirectory"></param>
    /// <returns></returns>
    public static bool ImportMasterList(string masterListDirectory)
    {      
      return NativeMethods.ImportMasterList(masterListDirectory);
    }

    /// <summary>
    /// Method to facilitate import of revocation lists
    /// </summary>
    /// <param name="revocationListDirectory"></param>
    /// <returns></returns>
    public static bool ImportRevocationList(string revocationListDirectory)
    {      
      return NativeMethods.ImportRevocationList(revocationListDirectory);
    }
    #endregion

    #region Native Methods
    private static class NativeMethods
    {
      #region Constants
      /// <summary>
      /// Resolved through the normal DLL search path at the first call; a missing file throws
      /// DllNotFoundException then, not at load.
      /// </summary>
      private const string DLL_LOCATION = "SydeVanCi.dll";
      #endregion

      #region Methods
      /// <summary>
      /// Start and put into "memory" database
      /// Call before any other method
      /// </summary>
      [DllImport(DLL_LOCATION, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "initialiseCertificateImport")]
      internal static extern void InitialiseCertificateImport();

      /// <summary>
      /// Call to shutdown CertificateImporter
      /// </summary>
      [DllImport(DLL_LOCATION, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "certificateImportRelease")]
      internal static extern void CertificateImportRelease();

      /// <summary>
      /// Call to open the certificate database
      /// </summary>
      [DllImport(DLL_LOCATION, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "openCertificateDatabase", BestFitMapping = false, ThrowOnUnmappableChar = true)]
      internal static extern bool OpenCertificateDatabase([MarshalAs(UnmanagedType.LPStr)]string certificateDatabaseDirectory);

      /// <summary>
      /// Call to import certificates
      /// </summary>
      [DllImport(DLL_LOCATION, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "importCertificates", BestFitMapping = false, ThrowOnUnmappableChar = true)]
      internal static extern bool ImportCertificates([MarshalAs(UnmanagedType.LPStr)]string certificateDirectory);

      /// <summary>
      /// Call to Import Master Lists
      /// </summary>
      [DllImport(DLL_LOCATION, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "importMasterList", BestFitMapping = false, ThrowOnUnmappableChar = true)]
      internal static extern bool ImportMasterList([MarshalAs(UnmanagedType.LPStr)]string masterListDirectory);

      /// <summary>
      /// call to import revocation lists
      /// </summary>
      [DllImport(DLL_LOCATION, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "importRevocationList", BestFitMapping = false, ThrowOnUnmappableChar = true)]
      internal static extern bool ImportRevocationList([MarshalAs(UnmanagedType.LPStr)]string revocationListDirectory);

      #endregion
    }
    #endregion
  }
}
