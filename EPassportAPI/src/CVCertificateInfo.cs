/*
 * Plain data holder for a card-verifiable certificate; both dates are typed as ValueType, so they
 * arrive boxed and must be cast.
 */
using System;

namespace EPassportAPI
{
    public class CVCertificateInfo
    {
        public String AuthorityReference;
        public String HolderReference;
        public String CountryCode;
        public ValueType EffectiveDate;
        public ValueType ExpirationDate;
        public CertificateHolderRole HolderRole;
        public TerminalType TerminalType;
        public String HashAlgorithm;
        public Int32 KeyLength;

    }
}
