namespace RaltaLor.Model
{
    /// <summary>
    /// Fields of a licence barcode. Values 0 to 14 are the barcode parser's information types;
    /// 15 and 16 are the parser's version and jurisdiction details, which have no field here; the
    /// day, month and year parts of the three dates follow.
    /// </summary>
    public enum PDF417_AAMVA_DataType
    {
        DocumentType = 0,
        DocumentNumber = 1,
        Surname = 2,
        FirstNames = 3,
        Address = 4,
        DateOfBirth = 5,
        EyeColour = 6,
        Height = 7,
        Gender = 8,
        IssueDate = 9,
        ExpiryDate = 10,
        VehicleClass = 11,
        EndorsementCodes = 12,
        RestrictionCodes = 13,
        Jurisdiction = 14,
        DateOfBirthDay = 17,
        DateOfBirthMonth,
        DateOfBirthYear,
        IssueDateDay,
        IssueDateMonth,
        IssueDateYear,
        ExpiryDateDay,
        ExpiryDateMonth,
        ExpiryDateYear
    }
}
