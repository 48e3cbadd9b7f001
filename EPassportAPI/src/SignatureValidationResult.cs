/*
 * Collects the outcome of a document signature check: signer certificate trust and signature
 * status, file signature and message digest checks, and validity of both certificates.
 */
namespace EPassportAPI
{
    public class SignatureValidationResult
    {
        public CheckResult DocumentSignerCertificateTrustStatus;
        public CheckResult DocumentSignerCertificateSignatureCheck;
        public CheckResult FileSignatureCheck;
        public CheckResult FileMessageDigestCheck;

        public CertificateValidity DocumentSignerCertificateValidity;
        public CertificateValidity CountrySignerCertificateValidity;
    }
}
