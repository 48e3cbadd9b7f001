/*
 * Reports a chip's access protocol and EAC version, whether it supports active authentication, and
 * whether PaceCam was performed.
 */
using System;

namespace EPassportAPI
{
    public class PassportInfo
    {
        public AccessProtocol AccessProtocol;
        public EACVersion EACVersion;
        public Boolean SupportsActiveAuthentication;
        public Boolean PaceCamPerformed;
    }
}
