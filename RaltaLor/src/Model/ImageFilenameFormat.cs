namespace RaltaLor.Model
{
    /// <summary>
    /// How VideoOCRWrapper.CreateFileName names the files saved for a document; the display texts
    /// are those the configuration screen offers.
    /// </summary>
    public enum ImageFilenameFormat
    {
        [EnumMember("Default")]
        Default,
        [EnumMember("{Last Names}_{First Names}_{Date and Time}.ext")]
        ImageFormatWithConfiguredDirAndDateTime,
        [EnumMember("{Document Number}^{Last Names}^{First Names}^{Date Of Birth}^{Expiry Date}.ext")]
        ImageFormatWithRecordingDirAndDocNo,
        [EnumMember("{Document Number}^{Last Names}^{First Names}^{Date Of Birth}^{Expiry Date}^{Nationality}.ext")]
        ImageFormatWithRecordingDirAndDocNoAndNat
    }
}
