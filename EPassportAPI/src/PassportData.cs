/*
 * Plain data holders for data read from a passport chip: a biometric image, plus optional personal
 * and document details. Text comes as strings, name lists as string arrays, and images or proof of
 * citizenship as raw bytes, all left for callers to decode.
 */
using System;

namespace EPassportAPI
{
    public class BiometricImage
    {
        public Byte[] ImageData;
        public ImageFormat Format;
        public Int32 Subtype;
        /// <summary>
        /// Timestamp is a string, not a parsed date.
        /// </summary>
        public String Timestamp;
    }

    public class AdditionalPersonalDetails
    {
        public String FullName;

        public String[] OtherNames;

        public String PersonalNumber;

        public String DateOfBirth;

        public String PlaceOfBirth;

        public String PermanentAddress;

        public String TelephoneNumber;

        public String Profession;

        public String Title;

        public String PersonalSummary;

        public Byte[] ProofOfCitizenship;

        public String TDNumbers;
        
        public String CustodyInformation;
    }

    public class AdditionalDocumentDetails
    {
        public String IssuingAuthority;

        public String DateOfIssue;

        public String[] OtherPeopleNames;

        public String Endorsements;

        public String TaxExitRequirements;

        public Byte[] FrontImage;

        public Byte[] RearImage;

        public String PersonalizationTime;

        public String SerialNumberOfPersonalizationSystem;
    }
}
