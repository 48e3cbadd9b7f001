/*
 * Plain data holder for one PACE setup: protocol OID, parameter id, domain parameters and version.
 */
using System;

namespace EPassportAPI
{
    public class PaceConfig
    {
        public String ProtocolOid;
        public Byte[] ParameterId;
        public Byte[] DomainParameters;
        public Int32 Version;
    }
}
