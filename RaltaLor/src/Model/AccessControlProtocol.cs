namespace RaltaLor.Model
{
    /// <summary>
    /// Chip access control protocol, with the values the driver reports in its access control
    /// status (stored in the configuration as a ushort).
    /// </summary>
    public enum AccessControlProtocol : ushort
    {
        NONE = 0,
        BAC = 1,
        SAC = 2,
        BAP = 3
    }
}
