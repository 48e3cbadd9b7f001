namespace RaltaLor.Model
{
    /// <summary>
    /// Kind of smart card in the reader, as the smart-card driver reports it (an int).
    /// </summary>
    public enum DeviceCardType
    {
        NONE = 0,
        CONTACT = 1,
        CONTACTLESS = 2
    }
}
