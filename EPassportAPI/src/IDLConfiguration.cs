/*
 * Data holders for licence contents: the mandatory licence text elements, an EU978 variant with
 * its own field names and extra fields, category restriction entries, and optional holder and
 * issuing authority details. Every field is a public string, integer, enum or array with no
 * validation or parsing, so null or empty values pass through unchanged.
 */
using System;

namespace EPassportAPI
{
    namespace IDL
    {
        /// <summary>
        /// One licence category with its validity window and a restriction code, sign and value;
        /// the dates are kept as unparsed strings.
        /// </summary>
        public class CategoryRestrictionCondition
        {
            public String Category;
            public String ValidFrom;
            public String ValidTo;
            public String Code;
            public String Sign;
            public String Value;
        }

        public class MandatoryTextElements
        {
            /* Mandatory data elements for licenses */
            public String FamilyName;
            public String GivenNames;
            public String DateOfBirth;
            public String DateOfIssue;
            public String DateOfExpiry;
            public String IssuingCountry;
            public String IssuingAuthority;
            public String LicenseNumber;

            /* Optional data elements for licenses */
            public CategoryRestrictionCondition [] CategoryRestrictionCondition;
        }

        /// <summary>
        /// Differs from MandatoryTextElements in naming (Surname and OtherNames rather than
        /// FamilyName and GivenNames) and adds type approval number, issuing member state,
        /// administrative number, document number and place of residence.
        /// </summary>
        public class EUIDLTextElements
        {
            /* EU978 mandatory data elements */
            public String TypeApprovalNumber;
            public String IssuingMemberState;
            public String Surname;
            public String OtherNames;
            public String DateOfBirth;
            public String PlaceOfBirth;
            public String Nationality;
            public String Gender;
            public String DateOfIssue;
            public String DateOfExpiry;
            public String IssuingAuthority;
            public String AdministrativeNumber;

            /* EU978 additional data elements */
            public String DocumentNumber;
            public String PlaceOfResidence;

            /* EU978 Optional Data Elements */
            public CategoryRestrictionCondition[] CategoryRestrictionCondition;
        }

        public class OptionalLicenseHolderDetails
        {
            public Gender Gender;
            /// <summary>
            /// Height and Weight are bare integers; no unit is stored with them.
            /// </summary>
            public Int32 Height;
            public Int32 Weight;
            public String EyeColor;
            public String HairColor;
            public String PlaceOfBirth;
            public String NormalPlaceOfResidence;
        }

        public class OptionalIssuingAuthorityDetails
        {
            public String AdministrativeNumber;
            /// <summary>
            /// The discriminators and issuer ID are kept as integers, while AdministrativeNumber
            /// stays a string.
            /// </summary>
            public Int32 DocumentDiscriminator;
            public Int32 DataDiscriminator;
            public Int32 IssuerIDNumber;
        }
    }
}
