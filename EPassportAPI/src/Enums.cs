/*
 * Declares the library's public enums as plain named sets, and Gender has no members yet. No
 * member is given an explicit value, so each takes its position counted from zero: Unknown, Ok,
 * Plain, UnknownEACVersion, Unchecked and None are all 0. Inserting or reordering a member
 * therefore shifts the number of every member after it.
 */
namespace EPassportAPI
{
    /// <summary>
    /// The library's public enums, with the members that Module1.cs maps to and from the native codes.
    /// </summary>
    public enum CertificateHolderRole
    {
        /// <summary>
        /// Unknown is 0, so it is also the value a field of this type holds before anything sets
        /// it.
        /// </summary>
        Unknown,
        Terminal,
        ForeignDV,
        DomesticDV,
        CVCA
    }

    public enum TerminalType
    {
        Unknown,
        InspectionSystem,
        AuthenticationTerminal,
        ExtendedTerminal
    }

    public enum ErrorCode
    {
        /// <summary>
        /// Ok is 0, and each later code is one more than the one before it, up to
        /// RemoteServiceCommunicationError at 27.
        /// </summary>
        Ok,
        FunctionFailed,
        NotSupported,
        NoValidLicense,
        NotInitialized,
        InvalidParameter,
        InvalidReference,
        FileNotFound,
        WriteFailed,
        DecodingFailed,
        EncodingFailed,
        ItemExists,
        CardError,
        CardErrorCommunicationFailure,
        CardErrorInvalidCommand,
        CardErrorInvalidParameter,
        CardErrorInvalidReference,
        CardErrorFileNotFound,
        CardErrorAccessDenied,
        UnknownCertificateHolderReference,
        UnknownCertificateAuthorityReference,
        BuildCertificateChainFailed,
        InvalidKeyReference,
        InvalidCertificate,
        SelectApplicationFailed,
        RemoteServiceNoResponse,
        RemoteServiceAuthenticationError,
        RemoteServiceCommunicationError
    }

    /// <summary>
    /// Typed field of IDL.OptionalLicenseHolderDetails; no code names a member.
    /// </summary>
    public enum Gender
    {
    }

    public enum ImageFormat
    {
        Unknown,
        Bmp,
        Png,
        Jpeg,
        Jpeg2000,
        Wsq,
        LosslessJpeg
    }

    public enum AccessProtocol
    {
        Plain,
        BAC,
        PACE,
        BAP
    }

    public enum EACVersion
    {
        UnknownEACVersion,
        EAC1_11,
        EAC2
    }

    public enum CheckResult
    {
        /// <summary>
        /// Unchecked is 0, the default of any CheckResult field. NotChecked is a separate member
        /// with the value 1.
        /// </summary>
        Unchecked,
        NotChecked,
        Valid,
        Invalid
    }

    public enum CertificateValidity
    {
        Unknown,
        Valid,
        Expired,
        NotYetValid
    }

    public enum SSLImplementation
    {
        None,
        OpenSSL,
        WindowsINetAPI
    }
}
