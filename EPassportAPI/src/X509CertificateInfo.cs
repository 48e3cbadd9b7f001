/*
 * Holds an X.509 certificate's subject, issuer and country code as strings.
 */
using System;

namespace EPassportAPI
{
    public class X509CertificateInfo
    {
        public String Subject;
        public String Issuer;
        public String CountryCode;
    }
}
