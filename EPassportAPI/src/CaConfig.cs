/*
 * Plain data holder for one chip authentication setup: protocol OID, key id, domain parameters and
 * version.
 */
using System;

namespace EPassportAPI
{
    public class CaConfig
    {
        public String ProtocolOid;
        public Byte[] KeyId;
        public String DomainParametersOid;
        public Byte[] DomainParameters;
        public Int32 Version;
    }
}
