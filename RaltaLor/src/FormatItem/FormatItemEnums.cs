using System;

namespace RaltaLor.FormatItem
{
    /// <summary>
    /// How a format item's value is shaped: plain text or a date that takes a date format.
    /// </summary>
    public enum ValueFormat
    {
        None,
        String,
        Date
    }

    /// <summary>
    /// The kind of reader data a format item takes its value from; one bit each.
    /// </summary>
    [Flags]
    public enum ReaderDataType
    {
        None = 0,
        All = 1 << 0,
        MRZ = 1 << 1,
        RFID_MRZ = 1 << 2,
        MSR = 1 << 3,
        Barcode = 1 << 4,
        AAMVA = 1 << 5,
        SmartCard = 1 << 6,
        ColourImage = 1 << 7,
        InfraRedImage = 1 << 8,
        UltraVioletImage = 1 << 9,
        FaceDetectImage = 1 << 10,
        RFIDImage = 1 << 11,
        ColourImagePath = 1 << 12,
        InfraRedImagePath = 1 << 13,
        UltraVioletImagePath = 1 << 14,
        FaceDetectImagePath = 1 << 15,
        RFIDImagePath = 1 << 16
    }

    /// <summary>
    /// The MRZ fields a format item can output; the declaration order is the palette order.
    /// </summary>
    public enum MrzDataType
    {
        Type,
        IssuingState,
        LastNames,
        FirstNames,
        FirstLastName,
        SecondLastName,
        ThirdLastName,
        FirstFirstName,
        SecondFirstName,
        ThirdFirstName,
        DocumentNumber,
        Nationality,
        DateOfBirth,
        DateOfBirthDay,
        DateOfBirthMonth,
        DateOfBirthYear,
        Gender,
        DateOfExpiry,
        DateOfExpiryDay,
        DateOfExpiryMonth,
        DateOfExpiryYear,
        OptionalDataOne,
        OptionalDataTwo,
        LineOne,
        LineTwo,
        LineThree,
        RawMRZ,
        ReverseRawContent,
        FailureStatus
    }

    /// <summary>
    /// The magnetic stripe fields a format item can output.
    /// </summary>
    public enum MsrDataType
    {
        RawMSR,
        LineOne,
        LineTwo,
        LineThree,
        AccountNumber,
        CardHolder,
        ExpiryDate,
        ServiceCode,
        PVV,
        DiscretionaryData
    }

    public enum SmartCardDataType
    {
        CardType,
        ATR
    }

    /// <summary>
    /// Line endings of the entire MRZ: as read, each line ended by a line feed, or joined and ended
    /// by one carriage return.
    /// </summary>
    public enum MRZFormat
    {
        Unformatted,
        LF,
        CR
    }
}
