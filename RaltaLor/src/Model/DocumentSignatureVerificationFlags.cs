namespace RaltaLor.Model
{
    /// <summary>
    /// Index of a document signature check in voGetSignatureValidationValues.
    /// </summary>
    public enum DocumentSignatureVerificationFlags
    {
        TrustChainVerificationFlag = 0,
        CertificateSignatureVerificationFlag = 1,
        SignatureVerificationFlag = 2,
        MessageDigestVerificationFlag = 3
    }
}
